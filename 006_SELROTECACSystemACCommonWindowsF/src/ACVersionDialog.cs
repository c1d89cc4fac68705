using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Data;
using System.Xml;
using SELROTEC.ACSystem.ACCommon.Util;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {

    /// <summary>
    /// バージョン表示用ダイアログクラスです。
    /// </summary>
    [ToolboxBitmap(typeof(ACVersionDialog), "ACVersionDialog.bmp")]
    public class ACVersionDialog : Component {

        /// <summary>
        /// ソフトウェアコードの初期値
        /// </summary>
        private const string DEFAULT_FREE_SOFT = "SHARPZIPLIB";

        /// <summary>
        /// アイコンの参照を保持するための変数
        /// </summary>
        private Icon _icon;

        /// <summary>
        /// デザイナによって生成された変数
        /// </summary>
        private IContainer components;

        /// <summary>
        /// ACVersionDialog クラスの新しいインスタンスを初期化します。
        /// </summary>
        public ACVersionDialog() {
            InitializeComponent();
            // FreeSoft starts at DEFAULT_FREE_SOFT, matching its DefaultValue, and the other
            // strings start empty. ExtraSoft and SystemName stay null, which later code treats the
            // same as empty. IconIndex and both years default to 0, meaning unset.
            FreeSoft = DEFAULT_FREE_SOFT;
            IconName = string.Empty;
            Msg = string.Empty;
            ProgramID = string.Empty;
            VersionString = string.Empty;
        }

        /// <summary>
        /// 指定したコンテナーを使用して、ACVersionDialog クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="container">このコンポーネントを表す System.ComponentModel.IContainer。</param>
        public ACVersionDialog(IContainer container) {
            container.Add(this);

            InitializeComponent();
            FreeSoft = DEFAULT_FREE_SOFT;
            IconName = string.Empty;
            Msg = string.Empty;
            ProgramID = string.Empty;
            VersionString = string.Empty;
        }

        /// <summary>
        /// 開発元情報を取得します。
        /// </summary>
        [Browsable(false)]
        public string CoName {
            get {
                // The first read of this property loads and caches ACCopyRight.xml. The value is
                // empty when the file has no CoName table.
                return ACCopyrightUtil.GetInstance().CoName;
            }
        }

        /// <summary>
        /// システムで使用しているソフトウェアの情報が格納されているXMLファイル名をフルパスで設定します。
        /// </summary>
        [Description("システムで使用しているソフトウェアの情報が格納されているXMLファイル名をフルパスで指定します。")]
        [DefaultValue("")]
        public string ExtraSoft { get; set; }

        /// <summary>
        /// システムで使用しているフリーウェアの種類を取得または設定します。
        /// </summary>
        [Description("システムで使用しているフリーウェアの種類を取得または設定します。")]
        [DefaultValue(DEFAULT_FREE_SOFT)]
        public string FreeSoft { get; set; }

        /// <summary>
        /// システムアイコンのインデックス取得または設定します。
        /// </summary>
        [Description("システムのアイコン番号を指定します。")]
        [DefaultValue(0)]
        public int IconIndex { get; set; }

        /// <summary>
        /// システムアイコンのファイル名を取得または設定します。
        /// </summary>
        [Description("システムのアイコンが格納されているファイルを設定します。")]
        [DefaultValue("")]
        public string IconName { get; set; }

        /// <summary>
        /// アプリケーションのアイコンを設定します。
        /// </summary>
        /// <param name="icon">System.Drawing.Icon オブジェクト。</param>
        public void PutAppIcon(Icon icon) {
            // This icon is used only when IconName is empty. It is kept by reference and not
            // disposed here.
            _icon = icon;
        }

        /// <summary>
        /// 表示させるテキストファイル名を取得または設定します。
        /// </summary>
        [Description("表示させるテキストファイル名をフルパスで指定します。（テキストそのものではありません）")]
        [DefaultValue("")]
        public string Msg { get; set; }

        /// <summary>
        /// 配布開始年を取得または設定します。
        /// </summary>
        [DefaultValue(0)]
        [Description("システムの現版数提供年を西暦4桁で設定します。")]
        public int NowYear { get; set; }

        /// <summary>
        /// プログラムIDを取得または設定します。
        /// </summary>
        [Description("システムのプログラムIDを設定します。")]
        [DefaultValue("")]
        public string ProgramID { get; set; }

        /// <summary>
        /// 初版提供年を取得または設定します。
        /// </summary>
        [Description("システムの初版提供年を西暦４桁で設定します。")]
        [DefaultValue(0)]
        public int StartYear { get; set; }


        /// <summary>
        /// システム名を取得または設定します。
        /// </summary>
        [Description("システムの名称を設定します。")]
        [DefaultValue("")]
        public string SystemName { get; set; }

        /// <summary>
        /// システムの版数を取得または設定します。
        /// </summary>
        [Description("システムの版数情報を設定します。")]
        [DefaultValue("")]
        public string VersionString { get; set; }

        /// <summary>
        /// ダイアログを実行します。
        /// </summary>
        /// <param name="owner">現在のウインドウを保持するオブジェクト。</param>
        public void Execute(IWin32Window owner){
            // The form exists only for this call and is disposed after the dialog closes, so every
            // setting is applied again on each Execute.
            using(ACVersionDialogForm f = new ACVersionDialogForm()) {
                f.SystemName = SystemName;
                f.VersionString = VersionString;
                // Icon precedence: a file name with IconIndex wins, then an icon given through
                // PutAppIcon. The installed program's icon is used only when neither is set.
                if (!string.IsNullOrEmpty(IconName)) {
                    f.PutAppIcon(IconName, IconIndex);
                } else if(_icon != null) {
                    f.PutAppIcon(_icon);
                }

                // These are local copies, so the ProgramID fallbacks never change StartYear or
                // NowYear themselves.
                int startYear = StartYear;
                int nowYear = NowYear;
                if(!string.IsNullOrEmpty(ProgramID)) {
                    ACAppInfo info = new ACAppInfo(ProgramID);
                    // Values from an installed program fill only the blanks left by the explicit
                    // properties. A program that is not installed is ignored.
                    if(info.IsInstalled) {
                        // ProgramIDによる上書き
                        if(string.IsNullOrEmpty(f.SystemName)) {
                            f.SystemName = info.AppName;
                        }
                        if(string.IsNullOrEmpty(f.VersionString)) {
                            f.VersionString = info.OuterVersion;
                        }
                        if(string.IsNullOrEmpty(IconName) && (_icon == null)) {
                            f.PutAppIcon(info.IconName, info.IconIndex);
                        }
                        string[] ver = info.InnerVersion.Split(new char[] {'.'});
                        int revorr;
                        // The year comes from the first dot-separated part of InnerVersion; for
                        // example, "12.3.0" gives 12. A part that does not parse leaves revorr at
                        // 0, so the years stay unset.
                        int.TryParse(ver[0], out revorr);
                        if(startYear == 0) {
                            startYear = revorr;
                        }
                        if(nowYear == 0) {
                            nowYear = revorr;
                        }
                    }
                }

                // 著作権の取得
                if((startYear > 0) && (nowYear > 0)) {
                    // Example: startYear 3 and nowYear 5 give "3-5 " followed by CoName. Equal
                    // years give just one year.
                    f.Copyright = (startYear == nowYear) ? string.Format("{0} {1}", nowYear, CoName) : string.Format("{0}-{1} {2}", startYear, nowYear, CoName);
                } else if(startYear > 0) {
                    f.Copyright = string.Format("{0} {1}", startYear, CoName);
                } else if(nowYear > 0) {
                    f.Copyright = string.Format("{0} {1}", nowYear, CoName);
                } else {
                    // With neither year known, the current year is shown.
                    f.Copyright = string.Format("{0} {1}", DateTime.Now.Year, CoName);
                }

                // フリーソフトの情報を設定
                PutFreeSoft(f);

                // 追加フリーウエアの情報を設定
                PutExtraSoft(f);

                // ライセンスを設定
                f.PutMsgText(Msg);

                // ダイアログを表示
                f.Execute(owner);
            }
        }

        /// <summary>
        ///  ダイアログのフリーソフト のラベルを設定します。
        /// </summary>
        /// <param name="form">バージョンダイアログのフォーム</param>
        private void PutFreeSoft(ACVersionDialogForm form) {
            // An empty FreeSoft adds no free-software labels.
            if(string.IsNullOrEmpty(FreeSoft)) {
                return;
            }

            // Keys are split on commas without trimming, so each key must match a Key row in
            // ACCopyRight.xml exactly. Unknown keys are skipped, and a key listed twice adds two
            // labels.
            string[] keys = FreeSoft.Split(new char[] {','});
            foreach(string key in keys) {
                if(ACCopyrightUtil.GetInstance().FreeSoft.ContainsKey(key)) {
                    ACFreeExtraSoftInfo.FreeSoftInfo info = ACCopyrightUtil.GetInstance().FreeSoft[key];
                    // Entries that lack a name or a text are left out.
                    if(string.IsNullOrEmpty(info.Name) || string.IsNullOrEmpty(info.Text)) {
                        continue;
                    }

                    // Each label shows the name and the text on two lines.
                    form.AddLabel(string.Format("{0}{1}{2}", info.Name, Environment.NewLine, info.Text));

                }
            }
        }

        /// <summary>
        /// ダイアログの追加フリーウエアのラベルを設定します。
        /// </summary>
        /// <param name="form">バージョンダイアログのフォーム</param>
        private void PutExtraSoft(ACVersionDialogForm form) {
            // With no path or a missing file, nothing is added.
            if(string.IsNullOrEmpty(ExtraSoft)) {
                return;
            }

            // 拡張ファイルがなければ出力しない
            if(!File.Exists(ExtraSoft)) {
                return;
            }

            // 拡張ファイルを読み込んで 
            Dictionary<string, string> extrasoft = new Dictionary<string, string>();
            using(DataSet ds = new DataSet()) {
                try {
                    // DTD processing is prohibited and no resolver is set, so the reader loads no
                    // external entities or documents.
                    XmlReaderSettings settings = new XmlReaderSettings() { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                    using(XmlReader reader = XmlReader.Create(ExtraSoft, settings)) {
                        ds.ReadXml(reader);
                    }
                    // The file must produce a table named ExtraSoft with Name and Text columns;
                    // otherwise nothing is shown.
                    if(!ds.Tables.Contains("ExtraSoft")) {
                        return;
                    }
                    DataTable dt = ds.Tables["ExtraSoft"];
                    if(!dt.Columns.Contains("Name") || !dt.Columns.Contains("Text")) {
                        return;
                    }

                    foreach(DataRow dr in dt.Rows) {
                        // A repeated Name makes Add throw, and the catch then returns before any
                        // label is added, so one duplicate hides the whole file.
                        extrasoft.Add(dr["Name"].ToString(), dr["Text"].ToString());
                    }
                } catch {
                    // Any read or format error is swallowed and adds no labels.
                    return;
                }
            }

            // Labels are added only after the whole file has been read, so a failed read never
            // shows partial results.
            foreach(string name in extrasoft.Keys) {
                form.AddLabel(string.Format("{0}{1}{2}", name, Environment.NewLine, extrasoft[name]));
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポート用メソッド。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

    }

    /// <summary>
    /// フリーソフト と 無償配布情報 を保持するクラス
    /// </summary>
    internal class ACFreeExtraSoftInfo {

        /// <summary>
        /// 開発元
        /// </summary>
        public string CoName { get; set; }

        /// <summary>
        /// フリーソフト配布情報
        /// </summary>
        private Dictionary<string, FreeSoftInfo> _freeSoft;

        /// <summary>
        /// フリーソフト配布情報 を取得します。
        /// </summary>
        public Dictionary<string, FreeSoftInfo> FreeSoft {
            get {
                return _freeSoft;
            }
        }

        /// <summary>
        /// ACFreeExtraSoftInfo の新しいインスタンスを初期化します。
        /// </summary>
        public ACFreeExtraSoftInfo() {
            // The map starts empty and is filled only by ACCopyrightUtil.GetInstance.
            _freeSoft = new Dictionary<string, FreeSoftInfo>();
            CoName = string.Empty;
        }

        /// <summary>
        /// フリーソフトの情報
        /// </summary>
        internal class FreeSoftInfo {
            /// <summary>
            /// 名称
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// 説明
            /// </summary>
            public string Text { get; set; }
        }

    }

    /// <summary>
    /// 開発元、フリーソフト、追加フリーウエアを保持するユーティリティ ACCommon SystemのAssembly 内の ACCopyRight.xmlを格納します。
    /// </summary>
    internal static class ACCopyrightUtil {

        /// <summary>
        /// 開発元、フリーソフト の情報を保持
        /// </summary>
        private static ACFreeExtraSoftInfo _info;

        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        /// <returns>ACFreeExtraSoftInfo のインスタンス</returns>
        public static ACFreeExtraSoftInfo GetInstance() {
            // The data is loaded on the first call only. Later calls return the same instance, so
            // changes to ACCopyRight.xml are not seen within the same process.
            if(_info == null) {
                _info = new ACFreeExtraSoftInfo();
                System.Data.DataSet ds = ReadCopyrightData();

                //開発元 名称の取得
                if(ds.Tables.Contains("CoName") && (ds.Tables["CoName"].Rows.Count > 0)) {
                    // Only the Name of the first CoName row is used.
                    _info.CoName = ds.Tables["CoName"].Rows[0]["Name"].ToString();
                }

                // フリーソフトの取得
                if(ds.Tables.Contains("FreeSoft")) {
                    foreach(DataRow dr in ds.Tables["FreeSoft"].Rows) {
                        ACFreeExtraSoftInfo.FreeSoftInfo info = new ACFreeExtraSoftInfo.FreeSoftInfo() {
                            Name = dr["Name"].ToString(),
                            Text = dr["Text"].ToString()
                        };
                        // Entries are keyed by their Key column, which PutFreeSoft matches against
                        // the comma-separated FreeSoft property. A repeated Key makes Add throw.
                        _info.FreeSoft.Add(dr["Key"].ToString(), info);
                    }
                }
            }
            return _info;
        }

        /// <summary>
        /// 開発者情報を取得
        /// </summary>
        /// <returns>開発者情報</returns>
        private static DataSet ReadCopyrightData() {
            // The stream is closed after reading. XmlReadMode.Auto infers the tables from the
            // document, and the returned DataSet belongs to the caller.
            using(Stream stream = ACLibrary.Util.InternalDatManager.GetDatStream("ACCopyRight.xml")) {
                DataSet ds = new DataSet();
                ds.ReadXml(stream, XmlReadMode.Auto);
                return ds;
            }
        }
    }
}
