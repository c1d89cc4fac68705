/*
 * Appends operation-log records as tab-separated lines to one file per day, but only while a
 * folder named OperationLog exists beside the program; nothing here creates that folder. The
 * folder is checked again on every write, so logging starts or stops as the folder appears or
 * disappears while the program runs. Writes within the process are serialized through one lock.
 * Field values are flattened so each record stays on a single line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// 操作ログの収集状態と出力先を管理します。
    /// </summary>
    /// <remarks>
    /// プログラムのフォルダに操作ログフォルダ（<see cref="LogFolderName"/>）がある間、操作ログを収集します。
    /// 操作ログは、そのフォルダの日付ごとのファイル（yyyyMMdd.log）にタブ区切りで１行ずつ追記します。
    /// </remarks>
    public static class InternalLogCollector
    {
        /// <summary>操作ログフォルダの名前。</summary>
        public const string LogFolderName = "OperationLog";

        /// <summary>ファイル出力の排他用。</summary>
        private static readonly object _syncRoot = new object();

        /// <summary>操作ログフォルダのパスを取得します。</summary>
        public static string LogFolder
        {
            // BaseDirectory is the folder the application was loaded from, so the log location
            // does not follow changes to the working directory.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LogFolderName); }
        }

        /// <summary>操作ログを収集中であるかを取得します。</summary>
        public static bool IsLogCollecting
        {
            get { return Directory.Exists(LogFolder); }
        }

        /// <summary>ログを収集しているシステムの名称を取得します。</summary>
        /// <remarks>起動したプログラムの製品名（なければアセンブリ名）です。</remarks>
        public static string SystemName
        {
            get
            {
                // GetEntryAssembly can return null, for example when called from unmanaged code;
                // the app domain's friendly name is used then.
                Assembly entry = Assembly.GetEntryAssembly();
                if (entry == null)
                {
                    return AppDomain.CurrentDomain.FriendlyName;
                }
                // Fallback order: a non-empty product name, then the entry assembly's simple name.
                AssemblyProductAttribute product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(entry, typeof(AssemblyProductAttribute));
                if (product != null && !string.IsNullOrEmpty(product.Product))
                {
                    return product.Product;
                }
                return entry.GetName().Name;
            }
        }

        /// <summary>ログ収集の確認ダイアログが表示済みであるかを取得/設定します。</summary>
        public static bool IsConfirmDialogShown { get; set; }

        /// <summary>操作ログを１行出力します。収集中でなければ何もしません。</summary>
        /// <param name="eventName">イベント名</param>
        /// <param name="formName">フォーム名</param>
        /// <param name="formTitle">フォームのタイトル</param>
        /// <param name="className">クラス名</param>
        /// <param name="systemName">コントロール名</param>
        /// <param name="remarks">備考</param>
        public static void OutputOperationLog(string eventName, string formName, string formTitle, string className, string systemName, string remarks)
        {
            string folder = LogFolder;
            if (!Directory.Exists(folder))
            {
                return;
            }

            // One timestamp serves both the line and the file name, so a record written around
            // midnight lands in the file matching its own timestamp.
            DateTime now = DateTime.Now;
            // Field order is timestamp with milliseconds, then eventName, formName, formTitle,
            // className, systemName and remarks.
            string line = string.Join("\t", new string[] {
                now.ToString("yyyy/MM/dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                Clean(eventName), Clean(formName), Clean(formTitle), Clean(className), Clean(systemName), Clean(remarks) });

            // The lock only orders writers inside this process.
            lock (_syncRoot)
            {
                File.AppendAllText(Path.Combine(folder, now.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + ".log"), line + Environment.NewLine, Encoding.UTF8);
            }
        }

        /// <summary>１行に収まるよう、タブと改行を空白にします。</summary>
        private static string Clean(string value)
        {
            // Null becomes an empty field. For example, "a\tb\r\nc" becomes "a b  c", with two
            // spaces for the CR LF pair.
            if (value == null)
            {
                return string.Empty;
            }
            return value.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }
    }
}
