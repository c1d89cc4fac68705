using System;

namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// 操作ログの収集状態と出力先を管理します。
    /// </summary>
    public static class InternalLogCollector
    {
        /// <summary>操作ログを収集中であるかを取得します。</summary>
        public static bool IsLogCollecting
        {
            get { return false; }
        }

        /// <summary>ログを収集しているシステムの名称を取得します。</summary>
        public static string SystemName
        {
            get { return string.Empty; }
        }

        /// <summary>ログ収集の確認ダイアログが表示済みであるかを取得/設定します。</summary>
        public static bool IsConfirmDialogShown { get; set; }

        /// <summary>操作ログを１行出力します。</summary>
        public static void OutputOperationLog(string eventName, string formName, string formTitle, string className, string systemName, string remarks)
        {
        }
    }
}
