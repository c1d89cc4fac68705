/*
 * Holds the settings for exporting tabular data to Excel, CSV or tab-separated text and passes
 * them to an ACExportFileForm. That form is either shown as a dialog through Execute or driven
 * directly by the ExportTo methods. Each call builds a fresh form from this component and disposes
 * it before returning. The static LastOutputDir is shared by every instance. An Execute that ends
 * with OK or Yes writes the output folder back to it, and new instances outside the designer start
 * from it when that folder still exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    [ToolboxBitmap(typeof(ACExportFile), "ACExportFile.bmp")]
    public class ACExportFile : Component {
        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose(true).
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Sets the same values the DefaultValue attributes declare. In the designer OutputDir
        /// stays empty to match its DefaultValue, so no machine-specific folder gets serialized
        /// into the form.
        /// </summary>
        public ACExportFile() {
            InitializeComponent();
            //本コンポーネント新規作成時初期値
            AllQuote = false;
            AutoFit = true;
            FileName = "";
            FileType = ACExportFileType.Excel;
            //出力先ディレクトリ
            if (IsInDesignMode()) {
                this.OutputDir = "";
            } else if (!string.IsNullOrEmpty(LastOutputDir) && Directory.Exists(LastOutputDir)) {
                this.OutputDir = LastOutputDir;
            } else {
                //マイドキュメント
                this.OutputDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            //Excel起動
            RunExcel = false;
            // CsvData starts empty and has a private setter, so callers fill this list in place
            // rather than replacing it.
            CsvData = new List<string[]>();
            //画面表示設定
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Location = new Point(0, 0);
            this.ImeMode = ImeMode.Off;
        }

        /// <summary>
        /// Adding this component to the container ties its disposal to the owning form's
        /// components.
        /// </summary>
        public ACExportFile(IContainer container) : this() {
            container.Add(this);
        }

        /// <summary>
        /// デザインモードであるかどうかの判別を行います
        /// </summary>
        /// <returns>デザインモードならtrue、それ以外はfalse</returns>
        private static bool IsInDesignMode() {
            // Compares the host process name with devenv case-insensitively. The Process object is
            // disposed once its name has been read.
            using (var process = Process.GetCurrentProcess()) {
                return String.Equals(process.ProcessName, "devenv", StringComparison.OrdinalIgnoreCase);
            }
        }

        [DefaultValue(false)]
        [Browsable(true)]
        [Description("ユーザがタブ区切りもしくはCSV形式で切り出しを行う際、文字列以外を含むすべての項目に対して\"(ダブルクォート)を付加するかどうかを指定します。")]
        public bool AllQuote {
            get;
            set;
        }

        [DefaultValue(true)]
        [Browsable(true)]
        [Description("Excelの列幅を自動調整するかどうかを指定します。")]
        public bool AutoFit {
            get;
            set;
        }

        [DefaultValue("")]
        [Browsable(true)]
        [Description("保存するファイル名の初期値を指定します。")]
        public string FileName {
            get;
            set;
        }

        [DefaultValue(typeof(ACExportFileType), "Excel")]
        [Browsable(true)]
        [Description("切り出すファイル形式の初期値を指定します。")]
        public ACExportFileType FileType {
            get;
            set;
        }

        /// <summary>
        /// 最後に使った出力フォルダの値を保持する変数です。
        /// </summary>
        private static string _lastOutputDir = "";

        /// <summary>
        /// 最後に使った出力フォルダの値をデフォルトで表示するための値です
        /// </summary>
        public static string LastOutputDir {
            get {
                return _lastOutputDir;
            }
            set {
                // LastOutputDirChanged is raised only on an actual change, with a null sender
                // because the property is static. Setting the same folder twice raises it once.
                if (_lastOutputDir != value) {
                    _lastOutputDir = value;
                    if (LastOutputDirChanged != null) {
                        LastOutputDirChanged(null, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// 最後に使った出力フォルダの値をデフォルトで表示するための値が変更されたときに発生するイベントです
        /// </summary>
        public static event EventHandler LastOutputDirChanged;

       /// <summary>
       /// Starting folder for the dialog, and the folder that the ExportTo methods combine with
       /// FileName.
       /// </summary>
       [DefaultValue("")]
       [Browsable(true)]
       [Description("切り出し先欄に初期表示するディレクトリ名を指定します。")]
        public string OutputDir {
            get;
            set;
        }

       [DefaultValue(false)]
       [Browsable(true)]
       [Description("「切り出し後、Excelを起動する」のチェックボックスの初期値を指定します。")]
        public bool RunExcel {
            get;
            set;
        }

        /// <summary>
        /// エンコーディング
        /// </summary>
        private Encoding _encoding = Encoding.Default;

        /// <summary>
        /// Starts as Encoding.Default, which on .NET Framework is the system's default code page.
        /// It is hidden from the property grid.
        /// </summary>
        [DefaultValue(typeof(Encoding), "Default")]
        [Browsable(false)]
        public Encoding Encoding {
            get { return _encoding; }
            set { _encoding = value; }
        }

        /// <summary>
        /// CSV出力するデータ
        /// </summary>
        [Browsable(false)]
        public List<string[]> CsvData {
            get;
            private set;
        }

        [DefaultValue(typeof(FormStartPosition), "CenterScreen")]
        [Browsable(true)]
        [Description("「切り出し先指定」ダイアログボックスの表示位置方法を指定します。Manualの場合、Locationに設定した位置に表示されます。")]
        public FormStartPosition StartPosition {
            get;
            set;
        }

        /// <summary>
        /// StartPositionがManualのとき、モードレスダイアログの表示位置を取得または設定するプロパティ値を指定します。
        /// </summary>
        [DefaultValue(typeof(Point), "0,0")]
        [Browsable(true)]
        [Description("StartPosition=Manualのときの、ダイアログボックスの表示位置を指定します。")]
        public Point Location {
            get;
            set;
        }

        [DefaultValue(typeof(ImeMode), "Off")]
        [Browsable(true)]
        [Description("ダイアログ表示時のIME初期動作を指定または終了時のIME状態を取得します。")]
        public System.Windows.Forms.ImeMode ImeMode {
            get;
            set;
        }

        /// <summary>
        /// ACExportFileForm クラスのオブジェクトを生成し、メニューを表示し、ボタンのイベントを実装するメソッドです
        /// </summary>
        /// <param name="owner">親オブジェクト情報を保持したオブジェクト。CSV出力する場合はnullでよい。</param>
        /// <remarks>
        /// 親オブジェクト情報を保持したオブジェクトは、ExcelExportを行うときに必要なオブジェクトです。
        /// 現在有効なオブジェクトを渡すようにしてください。
        /// </remarks>
        public DialogResult Execute(IWin32Window owner) {

            // The form is built from the owner and this component, and it is disposed when Execute
            // returns.
            using (ACExportFileForm form = new ACExportFileForm(owner, this)) {
                // Form表示
                DialogResult result = form.Execute();

                // Only OK or Yes results remember the folder, and only when OutputDir names an
                // existing directory after the dialog closes. Any other result leaves
                // LastOutputDir unchanged.
                if (result == DialogResult.OK || result == DialogResult.Yes) {
                    if (Directory.Exists(OutputDir)) {
                        LastOutputDir = OutputDir;
                    }
                }
                return result;
            }
        }

        // デフォルトに設定して実行
        public DialogResult Execute() {
            // Passes no owner window, although the remarks on Execute(owner) say one is needed for
            // Excel export.
            return Execute(null);
        }

        /// <summary>
        /// Excel出力設定のダイアログを表示せずにExcel出力を行います。(コードで出力条件を設定する時用)。
        /// </summary>
        /// <remarks>
        /// 戻り値には、入力欄のパスと沿うでないパスが混在している可能性があるので使わない方がよい。
        /// </remarks>
        public bool ExportToExcel(IWin32Window owner) {
            using (ACExportFileForm form = new ACExportFileForm(owner, this)) {
                // Path.Combine joins folder and name: OutputDir Out and FileName list.xlsx give
                // Out\list.xlsx, and a rooted FileName replaces the folder entirely. The direct
                // exports never update LastOutputDir.
                return form.ExportToExcel(Path.Combine(OutputDir, FileName));
            }
        }

        /// <summary>
        /// Excel出力設定のダイアログを表示せずにExcel出力を行います。(コードで出力条件を設定する時用)。ExportToExcel()の引数にオーナーウィンドウを設定しない場合に使用する。
        /// </summary>
        /// <remarks>
        /// 戻り値には、入力欄のパスと沿うでないパスが混在している可能性があるので使わない方がよい。
        /// </remarks>
        // デフォルトに設定して実行
        public bool ExportToExcel() {
            return ExportToExcel(null);
        }

        /// <summary>
        /// CSV出力設定のダイアログを表示せずにCSV出力を行います。(コードで出力条件を設定する時用)。ExportToCsv()の引数にオーナーウィンドウを設定する場合に使用する。
        /// </summary>
        /// <remarks>
        /// 戻り値には、入力欄のパスと沿うでないパスが混在している可能性があるので使わない方がよい。
        /// </remarks>
        public bool ExportToCsv(IWin32Window owner) {
            using (ACExportFileForm form = new ACExportFileForm(owner, this)) {
                return form.ExportToCsv(Path.Combine(OutputDir, FileName), this.AllQuote);
            }
        }

        // デフォルトに設定して実行
        public bool ExportToCsv() {
            return ExportToCsv(null);
        }

        /// <summary>
        /// Text出力設定のダイアログを表示せずにText出力を行います。(コードで出力条件を設定する時用)。ExportToTabText()の引数にオーナーウィンドウを設定する場合に使用する。
        /// </summary>
        /// <remarks>
        /// 戻り値には、入力欄のパスと沿うでないパスが混在している可能性があるので使わない方がよい。
        /// </remarks>
        public bool ExportToTabText(IWin32Window owner) {
            using (ACExportFileForm form = new ACExportFileForm(owner, this)) {
                return form.ExportToTabText(Path.Combine(OutputDir, FileName), this.AllQuote);
            }
        }

        /// <summary>
        /// Text出力設定のダイアログを表示せずにText出力を行います。(コードで出力条件を設定する時用)。ExportToTabText()の引数にオーナーウィンドウを設定しない場合に使用する。
        /// </summary>
        /// <remarks>
        /// 戻り値には、入力欄のパスと沿うでないパスが混在している可能性があるので使わない方がよい。
        /// </remarks>
        // デフォルトに設定して実行
        public bool ExportToTabText() {
            return ExportToTabText(null);
        }

        /// <summary>
        /// Releases the designer container before the base component is disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }
    }

}
