#define DESIGN_USE_BOLD

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Reflection;

using SELROTEC.ACLibrary.Windows.Forms;
using SELROTEC.ACLibrary.Util;

namespace SELROTEC.ACSystem.ACCommon.BaseClass
{
    /// <summary>
    /// SSFormBase 
    /// </summary>
    /// <remarks>
    /// ACCommonライブラリの<see cref="SSFormIn"/>および<see cref="SSFormInEx"/>クラスの基底クラス
    /// 本クラスはシステム開発に於いて直接使用してはならない
    /// スク-ル演習システム専規(バージョン4.0)
    /// </remarks>
    /// <vsep_versionHistory>
    /// Created on 2006/10/5
    /// Modify on 2009/12/25
    /// [List] for Ver1.3.1 ライブラリの次バージョンでコンパイル済み''
    /// 　1.(ｂ)授業スク-ルのKeepAlive画面対応。非表示で保持後、Showでバリデート、初期化も行われるよう修正。
    /// Modify on 2010/1/2
    /// [List] for Ver1.32 ライブラリの次バージョンでコンパイル済み
    /// 　1.DataGridのフォントなどのスケール変更対応
    /// Modify on 2010/4/12
    /// [List] for Ver1.4.0 ライブラリの次バージョンでコンパイル済み
    /// 　1.SystemCommandClosing プロパティの追加。FormClosing 時により正確に、[×]によるクローズか区別
    /// Modify on 2010/9/23
    /// [List] for Ver1.4.1 ライブラリの次バージョンでコンパイル済み
    /// 　1.DataGridコンポーネント撤去
    /// Modify on 2010/9/23
    /// [List] for Ver1.6 ライブラリの次バージョンでコンパイル済み
    /// 　1.フォーム関連Enterイベント等をControlBase（ライブラリ側）へ移行
    /// Modify on 2011/6/14
    /// [List] for Ver1.7 ライブラリの次バージョンでコンパイル済み
    /// 　1.ModalForm関連変更
    /// Modify on 2011/8/17
    /// [List] for Ver1.85 ライブラリの次バージョンでコンパイル済み
    /// 　1.KeepAlive画面対応。非表示ではなく、Validate+Disposeにした
    /// Modify on 2012/8/14
    /// [List] for Ver2.0.2 ライブラリの次バージョンでコンパイル済み
    /// 　1.StatusStripの削除
    /// Modify on 2013/10/10
    /// [List] for Ver2.1.0 ライブラリの次バージョンでコンパイル済み
    /// 　1.フォント設定による表示変更対応(OnResize時、デザイナ上の値を強制的にロードするよう変更)
    /// 　  注意：OnResize時、v1.5前後では最大化、最小化ボタン押下のみ処理を行うようしてたため、
    /// 　  Disposeされる子コントロールが発生するメソッドが実行される可能性がある
    /// 　2.SelectNextControlメソッドをオーバーライドを廃止
    /// Modify on 2014/5/17
    /// [List] for Ver2.2.1 ライブラリの次バージョンでコンパイル済み
    /// 　1.シェアードなインスタンスではerrors occurred during execution of thread proc.となる問題の修正
    /// Modify on 2020/01/15
    /// [List] for Ver2.4.4.2 
    /// 　1.フォントサイズがFormの生成途中で変更されてしまうことによるズレに対応
    /// </vsep_versionHistory>
    public class SSFormBase : Form
    {
        /// <summary>
        /// このフォームのコンポーネントを保持する集合を取得または設定する
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// initializeformイベントを取得または設定する
        /// </summary>
        internal event EventHandler InitializeForm;

        /// <summary>
        /// デフォルトの画面サイズ
        /// </summary>
        private Size _defaultFormSize;

        /// <summary>
        /// 自身のコントロール終了済みなら
        /// </summary>
        private bool _IsDummyClosed;

        /// <summary>
        /// フォームはロード済みならtrue
        /// </summary>
        internal bool FormLoaded;

        /// <summary>
        /// 自身のコントロールを終了中ならtrue
        /// </summary>
        internal bool _NowDummyClosing;

        /// <summary>
        /// クローズする時にバリデートするかどうかを設定・取得する
        /// </summary>
        private bool _ValidateOnClose;

        /// <summary>
        /// trueの場合、閉じられても非表示状態で保持されます
        /// </summary>
        private bool _KeepAlive;

        /// <summary>
        /// フォーム拡大/縮小完了後
        /// </summary>
        [Category("動作")]
        [Description("フォームの拡大縮小処理完了後のイベント")]
        public event EventHandler FormScaleComplete;

        private static readonly float _defaultFontSize = 12f;
        private float _lastApplicationFontSize = _defaultFontSize;
        private bool _isBoldStyle;
        private readonly System.Drawing.SizeF _baseAutoScaleDimensions = new SizeF(8F, 16F);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SSFormBase()
            : base()
        {
            InitializeComponent();

            ACModalFormActivator.AddFormActivatorInner(this);
        }

        public SSFormBase(System.ComponentModel.Component owner)
            : base()
        {
            InitializeComponent();

            ACModalFormActivator.AddFormActivatorInner(this);
        }

        /// <summary>
        /// このフォームの全てのリソースをクリーンアップ
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region InitializeComponentセクション

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SSFormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.KeyPreview = true;
            this.Name = "SSFormBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SSFormBase(継承不可）";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 【プロパティ】
        /// 設計デザインにて割り当てられたフォントを取得または設定する
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        #endregion

        #region InitializeFormイベント

        /// <summary>
        /// コントロール生成時にInitializeFormイベントを発生させる
        /// </summary>
        protected override void OnCreateControl()
        {
            this.OnInitializeForm(System.EventArgs.Empty);
            base.OnCreateControl();
        }

        /// <summary>
        /// InitializeForm
        /// </summary>
        /// <param name="e"></param>
        internal virtual void OnInitializeForm(System.EventArgs e)
        {
            if (this.InitializeForm != null)
            {
                this.InitializeForm(this, e);
            }
        }

        #endregion

        #region システム系イベント

        /// <summary>
        /// システムメニュー[×]か？
        /// </summary>
        public bool SystemCommandClosing { get; protected set; }

        /// <summary>
        /// メッセージ監視・制御
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            bool isSystemCloseM = (m.Msg == SSWin32.WM_SYSCOMMAND) && (m.WParam.ToInt32() == SSWin32.SC_CLOSE);
            try
            {
                if (isSystemCloseM) this.SystemCommandClosing = true;
                base.WndProc(ref m);
            }
            finally
            {
                // Mono は[×]に SC_CLOSE と別に WM_CLOSE を後から送るため、WM_CLOSE の処理が済むまで立てておく
                if (m.Msg == SSWin32.WM_CLOSE) this.SystemCommandClosing = false;
            }
        }

        #endregion

        #region (再)表示/(再)可視切り替えセクション

        /// <summary>
        /// (再)表示メソッド
        /// </summary>
        public new void Show()
        {
            Show(null);
        }

        /// <summary>
        /// (再)表示メソッド
        /// </summary>
        /// <param name="owner"></param>
        public new void Show(IWin32Window owner)
        {
            //デフォルトの画面サイズを保持
            SetDefaultWindowSize();

            if (this._IsDummyClosed)
            {
                this._IsDummyClosed = false;

                this.OnInitializeForm(System.EventArgs.Empty);
                this.OnLoad(System.EventArgs.Empty);

                if (this._NowDummyClosing)
                {
                    this.OnActivated(System.EventArgs.Empty);
                }
            }

            // 表示前にフォントサイズを展開する
            this.ChangeApplicationFontSize(SSFormControl.FormControl.ApplicationFontSize);

            if (SSFormControl.FormControl.IsMaximizeWindow)
            {
                SetWindowMaximize(owner, SSFormControl.FormControl.IsMaximizeWindow);
            }

            if (this.WindowState == FormWindowState.Maximized
                && this.StartPosition != FormStartPosition.Manual)
            {
                IntPtr handle = GetCallerWindowHandle(owner);
                
                if (handle != IntPtr.Zero)
                {
                    Screen screen = Screen.FromHandle(handle);
                    if (screen != null)
                    {
                        this.StartPosition = FormStartPosition.Manual;
                        this.Location = screen.WorkingArea.Location;
                    }
                }
            }

            if (owner != null)
                base.Show(owner);
            else
                base.Show();
        }

        /// <summary>
        /// (再)表示メソッド
        /// </summary>
        public new DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        /// <summary>
        /// (再)表示メソッド
        /// </summary>
        /// <param name="owner"></param>
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            //デフォルトの画面サイズを保持
            SetDefaultWindowSize();

            if (this._IsDummyClosed)
            {
                this._IsDummyClosed = false;

                this.OnInitializeForm(System.EventArgs.Empty);
                this.OnLoad(System.EventArgs.Empty);

                if (this._NowDummyClosing)
                {
                    this.OnActivated(System.EventArgs.Empty);
                }
            }

            // 表示前にフォントサイズを展開する
            this.ChangeApplicationFontSize(SSFormControl.FormControl.ApplicationFontSize);

            if (SSFormControl.FormControl.IsMaximizeWindow)
            {
                SetWindowMaximize(owner, SSFormControl.FormControl.IsMaximizeWindow);
            }

            if (this.WindowState == FormWindowState.Maximized
                && this.StartPosition != FormStartPosition.Manual)
            {
                IntPtr handle = GetCallerWindowHandle(owner);
                if (handle != IntPtr.Zero)
                {
                    Screen screen = Screen.FromHandle(handle);
                    if (screen != null)
                    {
                        this.StartPosition = FormStartPosition.Manual;
                        this.Location = screen.WorkingArea.Location;
                    }
                }
            }

            if (owner != null)
                return base.ShowDialog(owner);
            else
                return base.ShowDialog();
        }

        private static IntPtr GetCallerWindowHandle(IWin32Window owner)
        {
            if (owner != null && owner.Handle != IntPtr.Zero)
            {
                return owner.Handle;
            }

            Form activeForm = Form.ActiveForm;
            if (activeForm != null)
            {
                return activeForm.Handle;
            }

            uint threadId = UnsafeNativeMethods.GetCurrentThreadId();
            WindowInfo info = new WindowInfo();
            GCHandle infoHandle = GCHandle.Alloc(info);

            try
            {
                UnsafeNativeMethods.EnumThreadWindows(threadId,
                    new EnumThreadWndProc(EnumWindowsProc), GCHandle.ToIntPtr(infoHandle));
            }
            finally
            {
                infoHandle.Free();
            }

            return info.Handle;
        }

        private static bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam)
        {
            if (lParam == IntPtr.Zero)
                return false;

            GCHandle infoHandle = GCHandle.FromIntPtr(lParam);
            WindowInfo info;

            info = infoHandle.Target as WindowInfo;

            if (info == null)
                return false;

            info.Handle = hWnd;
            return false;
        }

        private sealed class WindowInfo
        {
            public IntPtr Handle
            {
                get { return _handle; }
                set { _handle = value; }
            }
            private IntPtr _handle = IntPtr.Zero;
        }
        #endregion

        #region (非)最大化処理

        /// <summary>
        /// S/Sシステムで規定された最大化処理を行う
        /// ※最大化ボタンを禁止しても、本メソッドでの最大化処理は有効
        /// </summary>
        /// <remarks></remarks>
        public void SetWindowMaximize(bool isMaximize)
        {
            SetWindowMaximize(Owner, isMaximize);
        }

        /// <summary>
        /// S/Sシステムで規定された最大化処理を行う
        /// ※最大化ボタンを禁止しても、本メソッドでの最大化処理は有効
        /// </summary>
        /// <remarks>
        /// 対象フォームから親フォームを取得する。このときマルチスクリーンの対象モニタまで
        /// 取得することは出来ないので、対象フォームがPrimaryMonitor上にのっているか非表示
        /// ならPrimaryMonitorWorkingAreaを、それ以外なら親フォームが存在すればそのフォームが
        /// 存在しているスクリーンのワーキングエリアを取得し代替する。
        /// </remarks>
        private void SetWindowMaximize(System.Windows.Forms.IWin32Window owner, bool isMaximize)
        {
            if (this.DesignMode)
                return;

            //2010/2/10 ShowInTaskBarを変更しても画面サイズが取得できてしまう問題があり、対策
            if (this.MaximizeBox == false)
                return;

            //デフォルトの画面サイズを保持
            SetDefaultWindowSize();

            if (isMaximize) 
            {
                if (this.WindowState == FormWindowState.Maximized) 
                    return;

                //アクティブなフォームの確保(プロパティを使用することでIntPtrを返す)
                Form activeForm = ActiveForm;
                
                Rectangle targetRectangle;
                if (this.Visible || this.Location != Point.Empty)
                {
                    // 対象フォームが表示されているか、初期座標指定が有る場合
                    targetRectangle = Screen.GetWorkingArea(this);
                }
                else if (Owner != null)
                {
                    // 親フォームが有る場合
                    targetRectangle = Screen.GetWorkingArea(Owner);
                }
                else
                {
                    if (activeForm != null 
                        && !activeForm.InvokeRequired 
                        && activeForm.Visible)
                        // アクティブフォームが有る場合（同一スレッド、表示中）
                        targetRectangle = Screen.GetWorkingArea(activeForm);
                    else
                        // プライマリよりワーキングエリアをもらう
                        targetRectangle = Screen.PrimaryScreen.WorkingArea;
                }

                //フォームサイズ設定
                Size = new Size(targetRectangle.Width, targetRectangle.Height);

                //フォーム位置を左上にセット（X、Yディスプレイサイズではなく、ワーキングエリア座標）
                this.StartPosition = FormStartPosition.Manual;
                this.Location = new Point(targetRectangle.Left, targetRectangle.Top);
            }
        }

        /// <summary>
        /// デフォルトの画面サイズを設定する
        /// </summary>
        private void SetDefaultWindowSize()
        {
            if (_defaultFormSize.IsEmpty)
            {
                _defaultFormSize = new Size(this.Width, this.Height);
            }
        }
        #endregion

        #region ロード/クローズ/終了イベント

        /// <summary>
        /// 資源使用処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            if (this.DesignMode)
                return;

            // ログ収集中なら、最初の画面の前に確認ダイアログを表示する
            SSLogCollectConfirmStarter.ShowIfNeeded();

            // フォームを管理リストに追加
            SSFormControl.FormControl.FormList.Add(this);

            // フォームはロード済みとする
            this.FormLoaded = true;

            // ライフサイクルログ出力
            InternalLogCollectHelper.OutputOperationLog("Load", this);

            base.OnLoad(e);
        }

        /// <summary>
        /// 資源確認処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            //フォームがロードされていないうちに閉じられる場合には何も処理しない
            if (this.FormLoaded == false)
                return;

            if (this.ValidateOnClose == false)
            {
                e.Cancel = false;
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// 資源消失処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
        {
            //フォームがロードされていないうちに閉じられる場合には何も処理しない
            if (this.FormLoaded == false)
            {
                if (this.KeepAlive)
                {
                    e.Cancel = true;
                }
                return;
            }

            base.OnFormClosing(e);

            // ライフサイクルログ出力
            InternalLogCollectHelper.OutputOperationLog("FormClosing", this, false, InternalLogCollectHelper.RemarkKind.None, e);

            if(e.Cancel)
                return;

            if (this.KeepAlive)
            {
                this._NowDummyClosing = true;
                try
                {
                    //画面を閉じたときに、自身のオブジェクトを終了(画面は隠すだけ)
                    e.Cancel = true;
                    this._IsDummyClosed = true;

                    // 画面位置及びサイズを保存する必要無し（残る為）

                    this.OnClosed(System.EventArgs.Empty);
                    this.OnFormClosed(new FormClosedEventArgs(e.CloseReason));

                    if (this._IsDummyClosed)
                    {
                        this.Hide();
                    }
                }
                finally
                {
                    this._NowDummyClosing = false;
                }
            }
        }

        /// <summary>
        /// 資源削除処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(System.EventArgs e)
        {
            if (this.FormLoaded == false)
                return;   
            
            base.OnClosed(e);
        }

        /// <summary>
        /// 資源削除処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            //フォームがロードされていないうちに閉じられる場合には何も処理しない
            if (this.FormLoaded == false)
                return;

            this.FormLoaded = false;

            // ライフサイクルログ出力
            InternalLogCollectHelper.OutputOperationLog("FormClosed", this);

            base.OnFormClosed(e);

            //フォームを登録リストから削除
            SSFormControl.FormControl.FormList.Remove(this);
        }

        #endregion

        #region アクティベートプロパティメソッド

        /// <summary>
        /// クローズする時にバリデートするかどうかを設定・取得する
        /// </summary>
        [Category("動作")]
        [Description("FormのClose時にValidateを行うかどうかを指定します")]
        [DefaultValue(false)]
        public bool ValidateOnClose
        {
            get { return _ValidateOnClose; }
            set { _ValidateOnClose = value; }
        }

        /// <summary>
        /// trueの場合、閉じられても非表示状態で保持されます
        /// </summary>
        [Category("動作")]
        [Description("CloseしたFormを再表示できるようにするかどうかを指定します")]
        [DefaultValue(false)]
        public bool KeepAlive
        {
            get { return _KeepAlive; }
            set { _KeepAlive = value; }
        }

        /// <summary>
        /// クローズする
        /// </summary>
        public void CloseForce()
        {
            this._KeepAlive = false;
            this.Close();
        }

        /// <summary>
        /// 【イベント】
        /// キーの押下が発生した時にキーイベントを発生させる処理。
        /// </summary>
        /// <param name="e">発生したキーイベントを再形成したkeyPressイベント</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (this.Enabled == false)
            {
                e.Handled = true;
                return;
            }
            else
            {
                base.OnKeyPress(e);
                return;
            }
        }

        /// <summary>
        /// 【イベント】
        /// キーの押下が発生した時にキーイベントを発生させる処理。
        /// OnKeyDownイベントを発生させる。
        /// </summary>
        /// <param name="e">発生したキーイベントを再形成したkeyDownイベント</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (this.Enabled == false)
            {
                e.Handled = true;
                return;
            }
            else
            {
                base.OnKeyDown(e);
                return;
            }
        }

        #endregion

        #region スケールメソッド

        private void ChangeGridColumnSize(Control c, double x)
        {
            foreach (Control child in c.Controls)
            {
                if (child is DataGrid)
                {
                    ChangeDataGridColumnSize((child as DataGrid), x);
                }
                this.ChangeGridColumnSize(child, x);
            }
        }

        private void ChangeDataGridColumnSize(DataGrid c, double x)
        {
            foreach (DataGridTableStyle style in c.TableStyles)
            {
                foreach (DataGridColumnStyle columnStyle in style.GridColumnStyles)
                {
                    columnStyle.Width = (int)(columnStyle.Width * x);
                }
            }
        }

        private void ChangeToolBarSize(Control c, double x)
        {
            int height;
            int width;
            foreach (Control child in c.Controls)
            {
                if (child is ToolBar)
                {
                    height = (child as ToolBar).ButtonSize.Height;
                    width = (child as ToolBar).ButtonSize.Width;
                    (child as ToolBar).ButtonSize = new Size((int)(width * x), (int)(height  * x));
                }
                this.ChangeToolBarSize(child, x);
            }
        }


        /// <summary>
        /// OnFormScaleCompleteイベントによる処理(子コントロールのリサイズ処理）
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnFormScaleComplete(System.EventArgs e)
        {
#if DESIGN_USE_BOLD

            if (SSFormControl.FormControl.FontStyleBoldSupported
                && SSFormControl.FormControl.UseBoldStyle)
            {
                foreach (Control target in DescendantControls(this))
                {
                    SSTextBox textBox = target as SSTextBox;
                    if (textBox != null
                        && textBox.MaxLineDispLimit != 0
                        && textBox.MaxLines > 1
                        && (target.Font.Style & FontStyle.Bold) == FontStyle.Bold)
                    {
                        target.Font = new Font(target.Font, target.Font.Style ^ FontStyle.Bold);
                    }
                }
            }
#endif //DESIGN_USE_BOLD

            if (this.FormScaleComplete != null)
            {
                this.FormScaleComplete(this, e);
            }
        }

        private static IEnumerable<Control> DescendantControls(Control control)
        {
            foreach (Control c in DescendantControls(control, control))
            {
                yield return c;
            }
        }

        private static IEnumerable<Control> DescendantControls(Control control, Control root)
        {
            if (control != root)
            {
                yield return control;
            }

            if (control.HasChildren == false)
            {
                yield break;
            }

            foreach (Control child in control.Controls)
            {
                foreach (Control c in DescendantControls(child, root))
                {
                    yield return c;
                }
            }
        }

        #endregion

        #region SelectNextControlメソッド

        /// <summary>
        /// コンテナ内のTabインデックス順でコントロールを選択しフォーカスを設定するメソッド
        /// </summary>
        /// <param name="ctl"></param>
        /// <param name="forward"></param>
        /// <param name="tabStopOnly"></param>
        /// <param name="nested"></param>
        /// <param name="wrap"></param>
        /// <returns></returns>
        public bool SelectNextControl(Control ctl, bool forward, bool tabStopOnly, bool nested, bool wrap)
        {
            if (nested == false)
            {
                return base.SelectNextControl(ctl, forward, tabStopOnly, nested, wrap);
            }

            Control sourceCtl = this.GetSourceActiveControl(ctl);
            if (this.DoSelectNextControl(sourceCtl, forward, tabStopOnly, nested, wrap))
            {
                return true;
            }
            else
            {
                return base.SelectNextControl(this.ActiveControl, forward, tabStopOnly, nested, wrap);
            }
        }

        /// <summary>
        /// 引数で渡されたコントロール内部のコンテナ内のTabインデックス順でコントロールを選択しフォーカスを設定する前の初期化メソッド
        /// </summary>
        /// <param name="sourceCtl"></param>
        /// <returns></returns>
        private Control GetSourceActiveControl(Control sourceCtl)
        {
            if ((sourceCtl is IContainerControl) && ((IContainerControl)sourceCtl).ActiveControl != null)
            {
                return GetSourceActiveControl(((IContainerControl)sourceCtl).ActiveControl);
            }
            else
            {
                return sourceCtl;
            }
        }

        /// <summary>
        /// 引数で渡されたコントロール内部のコンテナ内のTabインデックス順でコントロールを選択しフォーカスを設定するメソッド
        /// </summary>
        /// <param name="sourceCtl"></param>
        /// <param name="forward"></param>
        /// <param name="tabStopOnly"></param>
        /// <param name="nested"></param>
        /// <param name="wrap"></param>
        /// <returns></returns>
        private bool DoSelectNextControl(Control sourceCtl, bool forward, bool tabStopOnly, bool nested, bool wrap)
        {
            if (sourceCtl == null || sourceCtl.Parent == null)
            {
                return false;
            }

            Control nearestContainerControl = sourceCtl.Parent.GetContainerControl() as Control;   // 自分の型がControl、ContainerControl、UserControlのいずれかになる

            if (nearestContainerControl == null)
            {
                return false;
            }

            if (nearestContainerControl.SelectNextControl(sourceCtl, forward, tabStopOnly, nested, wrap
                    && !(nearestContainerControl is UserControl)))
            {
                return true;
            }
            else
            {
                return DoSelectNextControl(nearestContainerControl, forward, tabStopOnly, nested, wrap);
            }
        }

        #endregion

        #region フォントサイズ変更メソッド

        /// <summary>
        /// フォントサイズを変更する
        /// </summary>
        /// <param name="newFontSize"></param>
        public virtual void ChangeApplicationFontSize(float newFontSize)
        {
            bool useBoldStyle = SSFormControl.FormControl.UseBoldStyle;
            this.ChangeApplicationFontSize(newFontSize, false, useBoldStyle);
        }

        public bool IsBoldStyle
        {
            get { return this._isBoldStyle; }
        }

        internal void ChangeApplicationFontSize(float newFontSize, bool forceChange, bool useBoldStyle)
        {
            if (this.DesignMode)
                return;
            //デフォルトの画面サイズを保持
            this.SetDefaultWindowSize();

            //以前指定されたフォントサイズと変更されたら再度フォントを修正する
            if (this._lastApplicationFontSize != newFontSize
                || this._isBoldStyle != useBoldStyle
                || forceChange)
            {
                if (this.WindowState == FormWindowState.Maximized)
                {
                    // 拡大を解除しないと処理が誤作動する
                    this.WindowState = FormWindowState.Normal;
                }

                if (SSFormControl.FormControl.FontStyleBoldSupported
                    && this._isBoldStyle)
                {
                    AutoScaleMode oldMode = this.AutoScaleMode;
                    try
                    {
                        if (!this.AutoScaleInBoldStyle)
                        {
                            // AutoScaleで字体に合わせて大きさを変動させない(AutoScaleDimensionsがデザイン時のサイズになる)
                            this.AutoScaleMode = AutoScaleMode.None;
                        }
                        ChangeChildAssignedFontForBoldStyle(this, false);
                    }
                    finally
                    {
                        this.AutoScaleMode = oldMode;
                    }
                }

                float currentFontSize = this.Font.Size;

                // 一旦デザイン時はずされたフォントを呼び戻し、フォントを再設定させる
                this.Font = new System.Drawing.Font(
                    this.Font.FontFamily,
                    _defaultFontSize,
                    this.Font.Style,
                    this.Font.Unit,
                    this.Font.GdiCharSet,
                    this.Font.GdiVerticalFont);

                if (this.MaximizeBox)
                {
                    this.Size = this._defaultFormSize;
                }

                // 子コントロールから設定されているフォントを探し、一旦デフォルトで割り当てられているフォントのサイズに戻す
                ChangeChildAssignedFont(this, _defaultFontSize / currentFontSize);

                // 上記の値を利用し、実際のフォントサイズを変更してみる
                // ※フォントサイズとフォームサイズを指定の値に変更対応(v2.1.0)
                float changeRatio = newFontSize / this.Font.Size;

                this.Font = new System.Drawing.Font(
                    this.Font.FontFamily,
                    newFontSize,
                    this.Font.Style,
                    this.Font.Unit,
                    this.Font.GdiCharSet,
                    this.Font.GdiVerticalFont);

                // 子コントロールのフォントが設定がされていれば、再度その比に合わせて再設定を行う
                ChangeChildAssignedFont(this, changeRatio);

                this._lastApplicationFontSize = newFontSize;

                if (SSFormControl.FormControl.FontStyleBoldSupported)
                {
                    if (useBoldStyle)
                    {
                        AutoScaleMode oldMode = this.AutoScaleMode;
                        try
                        {
                            if (!this.AutoScaleInBoldStyle)
                            {
                                // AutoScaleで字体に合わせて大きさを変動させない(AutoScaleDimensionsがデザイン時のサイズになる)
                                this.AutoScaleMode = AutoScaleMode.None;
                            }
                            ChangeChildAssignedFontForBoldStyle(this, useBoldStyle);
                        }
                        finally
                        {
                            this.AutoScaleMode = oldMode;
                        }
                    }
                    this._isBoldStyle = useBoldStyle;
                }
            }

            //フォームの拡大縮小が完了したため、イベント呼び出し
            this.OnFormScaleComplete(System.EventArgs.Empty);
        }

        /// <summary>
        /// 子コントロールを再帰的に走査し、フォントサイズを修正します
        /// </summary>
        /// <param name="c"></param>
        /// <param name="scale"></param>
        private void ChangeChildAssignedFont(Control c, float scale)
        {
            Font assignedFont;
            
            foreach (Control child in c.Controls)
            {
                assignedFont = ChildAssignedFont.GetFont(child);
                if (assignedFont != null)
                {
                    child.Font = new Font(
                        child.Font.FontFamily,
                        child.Font.Size * scale,
                        child.Font.Style,
                        child.Font.Unit,
                        child.Font.GdiCharSet,
                        child.Font.GdiVerticalFont);
                }
                this.ChangeChildAssignedFont(child, scale);
            }
        }

        /// <summary>
        /// 子コントロールを再帰的に走査し、太字指定を修正します
        /// </summary>
        /// <param name="target"></param>
        /// <param name="useBoldStyle"></param>
        private void ChangeChildAssignedFontForBoldStyle(Control target, bool useBoldStyle)
        {
            if(!SSFormControl.FormControl.FontStyleBoldSupported)
                return;

            Font originalFont = ChildAssignedFont.GetFont(target);
            if (originalFont != null)
            {
                FontStyle newStyle = originalFont.Style;
                if (useBoldStyle)
                {
                    newStyle |= FontStyle.Bold;
                }
                else if((newStyle & FontStyle.Bold) == FontStyle.Bold)
                {
                    newStyle ^= FontStyle.Bold;
                }

                if (originalFont.Style != newStyle)
                {
                    target.Font = new Font(originalFont, newStyle);
                }
            }

            foreach (Control child in target.Controls)
            {
                this.ChangeChildAssignedFontForBoldStyle(child, useBoldStyle);
            }
        }


        private static class ChildAssignedFont
        {
            static PropertyInfo propertiesInfo;
            static FieldInfo propFontInfo;
            static MethodInfo getObjectInfo;
            // Mono の Control は割り当てられたフォントをフィールド font に保持する
            static FieldInfo fontInfo;

            public static Font GetFont(Control c)
            {
                if (propertiesInfo == null && fontInfo == null)
                {
                    Type controlType = typeof(Control);
                    propertiesInfo = controlType.GetProperty("Properties", BindingFlags.NonPublic | BindingFlags.Instance);
                    propFontInfo = controlType.GetField("PropFont", BindingFlags.NonPublic | BindingFlags.Static);

                    if (propertiesInfo == null)
                    {
                        fontInfo = controlType.GetField("font", BindingFlags.NonPublic | BindingFlags.Instance);
                    }
                    else
                    {
                        Type propertiesType = propertiesInfo.PropertyType;
                        getObjectInfo = propertiesType.GetMethod("GetObject", new Type[] { typeof(int) });
                    }
                }
                if (fontInfo != null)
                {
                    return fontInfo.GetValue(c) as Font;
                }
                object properties = propertiesInfo.GetValue(c, null);
                object propFont = propFontInfo.GetValue(c);

                return getObjectInfo.Invoke(properties, new object[] { propFont })
                    as Font;
            }
        }

        /// <summary>
        /// フォームの文字を太字に変更する場合に、フォームの幅を自動で拡大するかどうかを取得または設定します。
        /// </summary>
        [Description("フォームの文字を太字に変更する場合に、フォームの幅を自動で拡大するかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool AutoScaleInBoldStyle { get; set; }

        #endregion

        private static class LayoutSuspendCountWatcher
        {
            static FieldInfo _layoutSuspendFieldInfo;

            public static byte GetLayoutSuspendCount(Control c)
            {
                if (_layoutSuspendFieldInfo == null)
                {
                    Type controlType = typeof(Control);
                    _layoutSuspendFieldInfo = controlType.GetField("layoutSuspendCount", BindingFlags.NonPublic | BindingFlags.Instance)
                        ?? controlType.GetField("layout_suspended", BindingFlags.NonPublic | BindingFlags.Instance); // Mono(int)
                }

                return Convert.ToByte(_layoutSuspendFieldInfo.GetValue(c));
            }
        }

        /// <summary>
        /// デザイン時からの拡大率を示す値を取得します
        /// </summary>
        [Description("デザイン時からの拡大率を示す値を取得します")]
        public SizeF CurrentScaleFactor
        {
            get
            {
                // 親Container中のLayout中なら
                if (LayoutSuspendCountWatcher.GetLayoutSuspendCount(this) > 0)
                {
                    return new SizeF(1, 1);
                }

                SizeF currentAutoScaleSize = CurrentAutoScaleDimensions;
                return new SizeF(
                    currentAutoScaleSize.Width / _baseAutoScaleDimensions.Width,
                    CurrentAutoScaleDimensions.Height / _baseAutoScaleDimensions.Height);
            }
        }

        #region メッセージ関連イベント

        protected override void CreateHandle()
        {
            base.CreateHandle();

            if (!this.DesignMode)
            {
                SSWin7Uty.DisablePinning(this.Handle);
                SSWin7Uty.SetAppID(Application.ExecutablePath);
            }
        }
        
        protected override void DestroyHandle()
        {
            if (!this.DesignMode)
            {
                SSWin7Uty.ClearPinning(this.Handle);
            }

            base.DestroyHandle();
        }
        #endregion

        #region ライフサイクルログのみ出力イベント

        /// <summary>
        /// 【プロテクトメソッド】
        /// 【コントロールイベント処理メソッド】
        /// コントロールが更新された時のイベント処理メソッド。
        /// </summary>
        /// <param name="e">更新イベントpropertyChanged</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // ライフサイクルログ出力
            InternalLogCollectHelper.OutputOperationLog("VisibleChanged", this);
            base.OnVisibleChanged(e);
        }

        #endregion

        /// <summary>
        /// 【プロテクトメソッド】
        /// 【コントロールイベント処理メソッド】
        /// アクティベートされた時のイベント処理メソッド。
        /// コントロールにフォーカスがあたっている時の処理を行うメソッド
        /// </summary>
        /// <param name="e">アクティベートイベント</param>
        protected override void OnActivated(EventArgs e)
        {
            // ライフサイクルログ出力
            InternalLogCollectHelper.OutputOperationLog("Activated", this);

            base.OnActivated(e);
        }

        /// <summary>
        /// 【プロテクトメソッド】
        /// 【コントロールイベント処理メソッド】
        /// ディアクティベートした時のイベント処理メソッド。
        /// コントロールにフォーカスがあたっていない時の処理を行うメソッド
        /// </summary>
        /// <param name="e">ディアクティベートイベント</param>
        protected override void OnDeactivate(EventArgs e)
        {
            // ライフサイクルログ出力
            InternalLogCollectHelper.OutputOperationLog("Deactivate", this);

            base.OnDeactivate(e);
        }

        /// <summary>
        /// 【イベント処理メソッド】
        /// ショウのイベントコントロールが更新された時のイベント処理メソッド。
        /// </summary>
        /// <param name="e">ショウイベントshown</param>
        protected override void OnShown(EventArgs e)
        {
            // ライフサイクルログ出力
            InternalLogCollectHelper.OutputOperationLog("Shown", this);

            base.OnShown(e);

            if (this.Disposing == false && this.IsDisposed == false)
            {
                using (Process currentProcess = Process.GetCurrentProcess())
                {
                    if (currentProcess.MainWindowHandle == this.Handle
                        && SSFormControl.FormControl.IsMaximizeWindow)
                    {
                        this.SetWindowMaximize(SSFormControl.FormControl.IsMaximizeWindow);
                    }
                }
            }
        }
    }
}
