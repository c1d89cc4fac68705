/*
 * Keeps one attached form from being closed by the user: it grays the Close item of the form's
 * system menu and cancels closes that the user starts. Assigning TargetForm drives everything. The
 * setter first detaches from the previous form, which re-enables its Close item and removes the
 * handlers. It then stores the new form and attaches to it by graying the item and hooking Resize,
 * Shown, FormClosing, FormClosed and Disposed. Resize and Shown gray the item again each time they
 * fire, and each hooked event is then re-raised as this component's own event.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{

    /// <summary>
    /// ACDisableCloseButtonExtender コンポーネントは、"閉じる" フォーム ボタンを表示しません。
    /// </summary>
    [Description("対象のフォームを閉じられないようにします。")]
    [ToolboxBitmapAttribute(typeof(ACDisableCloseButtonExtender), "ACDisableCloseButtonExtender.bmp")]
    [ToolboxItemAttribute(true)]
    public class ACDisableCloseButtonExtender : Component
    {

        #region ローカル変数宣言

        #region 定数

        /// <summary>閉じるメニューID</summary>
        private const uint SC_CLOSE = 0xF060;
        /// <summary> By-Position か By-Command のいずれを使用するかを決定する、解釈のフラグ です。</summary>
        private const uint MF_BYCOMMAND = 0x00000000;
        /// <summary>使用可能、非グレー表示 メニュー項目です。</summary>
        private const uint MF_ENABLED = 0x00000000;
        /// <summary>使用できないがグレー表示ではないメニュー項目です。</summary>
        private const uint MF_GRAYED = 0x00000001;
        /// <summary>使用できず、かつ、グレー表示 メニュー項目です。</summary>
        private const uint MF_DISABLED = 0x0000002;

        /// <summary>取得スタイルフラグ</summary>
        private const int GWL_STYLE = unchecked((int)0xfffffff0);
        /// <summary>"閉じる" のスタイル フラグ</summary>
        private const int CS_NOCLOSE = 0x200;

        #endregion

        #region フィールド

        /// <summary>接続対象のフォーム</summary>
        private Form _targetForm;

        /// <summary>デザイナによって生成された変数</summary>
        private IContainer components;

        /// <summary>破棄済みかどうか</summary>
        private bool _disposed;
        #endregion

        #endregion

        #region コンストラクタ & デストラクタ

        /// <summary>ACDisableCloseButtonExtender クラスの新しいインスタンスを初期化します。</summary>
        public ACDisableCloseButtonExtender()
        {
            InitializeComponent();
        }

        /// <summary>指定したコンテナを使用して、新しいインスタンスを初期化します。</summary>
        /// <param name="container">このコンポーネントを格納するコンテナを格納する。</param>
        public ACDisableCloseButtonExtender(IContainer container)
        {
            InitializeComponent();
            // The container is joined after InitializeComponent, so disposing that container also
            // disposes this component and detaches its form.
            container.Add(this);
        }

        #endregion

        #region プロパティ

        /// <summary>"閉じる" フォーム ボタンを表示しない対象フォームを取得または設定します。</summary>
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("閉じるボタンを表示しないようにする対象フォームを、取得または設定します。")]
        public Form TargetForm {
            get {
                // Once the component is disposed, the form is no longer exposed. Dispose depends
                // on this order: it detaches before it sets the flag.
                if(_disposed) {
                    throw new ObjectDisposedException(GetType().Name);
                }
                return _targetForm;
            }
            set {
                if(_disposed) {
                    throw new ObjectDisposedException(GetType().Name);
                }
                // Assigning the same form again does nothing, so no handlers are hooked twice and
                // no events are raised.
                if(_targetForm != value) {
                    // OnTargetFormChanging runs while _targetForm still holds the old form,
                    // because it reads that field to restore the Close item and unhook. It is
                    // skipped when there was no previous form.
                    if(_targetForm != null) {
                        this.OnTargetFormChanging(EventArgs.Empty);
                    }
                    _targetForm = value;
                    // A null assignment stops after detaching. For example, going from form A to
                    // null raises only TargetFormChanging, and going from null to form B raises
                    // only TargetFormChanged.
                    if(_targetForm != null) {
                        this.OnTargetFormChanged(EventArgs.Empty);
                    }
                }
            }
        }

        #endregion

        #region メソッド - プライベート

        /// <summary>閉じるボタンの制御。</summary>
        /// <param name="strforms">対象のフォーム</param>
        /// <param name="flags">閉じるボタン状態</param>
        /// <return>閉じるメニューの状態を変更できた場合は true</return>
        private bool EditColoseButton(Form strforms, uint flags)
        {

            //----フォームのハンドルを取得
            System.Runtime.InteropServices.HandleRef hWnd = new System.Runtime.InteropServices.HandleRef(this, strforms.Handle);

            #region フォーム枠のメニューを制御
            //----フォームのメニューハンドルを取得
            IntPtr hMenu = UnsafeNativeMethods.GetSystemMenu(hWnd, false);
            // Reading strforms.Handle creates the window if it does not exist yet. GetSystemMenu
            // with false returns the window's current system menu, and zero means there is none,
            // so the method reports failure without changing anything.
            if(hMenu == System.IntPtr.Zero) {
                _trace.TraceInformation(GetType().Name + ".EditColoseButtonのGetSystemMenu呼び出しでNULLが返りました。");
                return false;
            }

            System.Runtime.InteropServices.HandleRef handleMenu = new System.Runtime.InteropServices.HandleRef(this, hMenu);

            //----閉じるメニューの使用不能
            if(UnsafeNativeMethods.EnableMenuItem(handleMenu, SC_CLOSE, flags) == -1) {
                // EnableMenuItem returns the item's previous state, or -1 when SC_CLOSE is not in
                // the menu. The -1 case is logged and reported as failure.
                _trace.TraceInformation(GetType().Name + ".EnableMenuItemのGetSystemMenu呼び出しで-1が返りました。");
                return false;
            }
            #endregion
            #region フォーム枠のメニューを制御
            //----フォーム枠のメニューを再描画
            if(UnsafeNativeMethods.DrawMenuBar(hWnd) == false) {
                // A failed redraw is only logged. The method still returns true because the menu
                // item state was already changed.
                _trace.TraceInformation(GetType().Name + ".EnableMenuItemのDrawMenuBar呼び出しでfalseが返りました。エラーコード = " + Marshal.GetLastWin32Error());
            }
            #endregion

            return true;
        }

        #region OnTargetFormClosing
        /// <summary>対象フォームを閉じるときに発生します。</summary>
        [Description("対象フォームを閉じるときに発生します。")]
        public event FormClosingEventHandler TargetFormClosing;

        /// <summary>"TargetFormClosing" イベントを発生させます。</summary>
        /// <param name="e">イベント データ</param>
        protected virtual void OnTargetFormClosing(FormClosingEventArgs e)
        {
            #region コードの説明
            //----ユーザー操作を防ぐ
            if(e.CloseReason == CloseReason.UserClosing) {
                // Only closes with CloseReason.UserClosing are cancelled. Other reasons, such as
                // Windows shutdown or an Application.Exit call, are let through.
                e.Cancel = true;
            }
            //----登録処理を実行
            if(TargetFormClosing != null) {
                // Subscribers run after the cancel flag is set, so they see Cancel already true
                // and can clear it to allow the close.
                TargetFormClosing(this, e);
            }
            #endregion
        }

        /// <summary>OnTargetFormClosingを呼び出します。</summary>
        /// <param name="sender">イベントの発生元。</param>
        /// <param name="e">対象フォームを閉じる時に発生するイベントのデータ</param>
        private void OnTargetFormClosing(object sender, FormClosingEventArgs e)
        {
            //----終了イベントの作成
            this.OnTargetFormClosing(e);
        }
        #endregion
        #region OnTargetFormClosed
        /// <summary>対象フォームが閉じるときに発生するイベントです。</summary>
        /// <param name="sender">イベントの発生元。</param>
        /// <param name="e">対象フォームが閉じる時に発生するイベントのデータ</param>
        private void OnTargetFormClosed(object sender, FormClosedEventArgs e)
        {
            //----接続対象の変数を初期化。
            if(!((Form)sender).Modal) {
                // When a modal form closes, the reference and every hooked handler are kept.
                _targetForm = null;
            }
        }
        #endregion
        #region OnTargetFormDisposed
        /// <summary>対象フォームが破棄するときに発生するイベントです。</summary>
        /// <param name="sender">イベントの発生元。</param>
        /// <param name="e">対象フォームが破棄する時に発生するイベントのデータ</param>
        private void OnTargetFormDisposed(object sender, EventArgs e)
        {
            //----接続対象の変数を初期化。
            _targetForm = null;
        }
        #endregion

        #region OnTargetFormResize
        /// <summary>対象フォームのサイズが変更されると発生します。</summary>
        [Description("対象フォームのサイズが変更されると発生します。")]
        public event EventHandler TargetFormResize;

        /// <summary>ターゲットがリサイズを発生させるときに発生します。</summary>
        /// <param name="e">リサイズの発生に伴い発生するイベントデータ。</param>
        protected virtual void OnTargetFormResize(EventArgs e)
        {
            //----［閉じる］ボタンを再描画。
            EditColoseButton(this.TargetForm, MF_GRAYED);

            //----登録処理を実行
            if(TargetFormResize != null) {
                // The Close item is grayed again before subscribers are notified, so they see the
                // form already locked.
                TargetFormResize(this, e);
            }
        }

        /// <summary>OnTargetFormResizeを呼び出します。</summary>
        /// <param name="sender">イベントの発生元。</param>
        /// <param name="e">リサイズの発生に伴い発生するイベントデータ。</param>
        private void OnTargetFormResize(object sender, EventArgs e)
        {
            //----リサイズイベントの作成
            this.OnTargetFormResize(e);
        }

        #endregion

        #region OnTargetFormShown
        /// <summary>対象フォームが最初に表示されたときに発生します。</summary>
        [Description("対象フォームを変更した後に発生します。")]
        public event EventHandler TargetFormShown;

        /// <summary>対象フォームを、最初に表示されるときに発生します。</summary>
        /// <param name="e">イベント データ</param>
        protected virtual void OnTargetFormShown(EventArgs e)
        {

            //----［閉じる］ボタンを再描画。
            EditColoseButton(this.TargetForm, MF_GRAYED);

            //----登録処理を実行
            if(TargetFormShown != null) {
                // As with Resize, the menu is grayed again before TargetFormShown subscribers run.
                TargetFormShown(this, e);
            }
        }

        /// <summary>OnTargetFormShownを呼び出します。</summary>
        /// <param name="sender">イベントの発生元。</param>
        /// <param name="e">イベント データ</param>
        private void OnTargetFormShown(object sender, EventArgs e)
        {
            //----表示イベントの作成
            this.OnTargetFormShown(e);
        }
        #endregion

        #region OnTargetFormChanging

        /// <summary>TargetFormで"閉じる" ボタンの解除処理を行います。</summary>
        /// <param name="e">イベント データ</param>
        protected virtual void OnTargetFormChanging(EventArgs e)
        {
            #region フォームの接続の解除
            //----［閉じる］ボタンを再描画。
            EditColoseButton(_targetForm, MF_ENABLED);

            //----リサイズ時の処理を解除
            _targetForm.Resize -= new EventHandler(OnTargetFormResize);
            //----表示時の処理を解除
            _targetForm.Shown -= new EventHandler(OnTargetFormShown);
            //----閉じる登録に伝達
            _targetForm.FormClosing -= new FormClosingEventHandler(OnTargetFormClosing);
            //----破棄されたときに実行する設定
            _targetForm.FormClosed -= new FormClosedEventHandler(OnTargetFormClosed);
            // Each removal matches a handler added in OnTargetFormChanged. Delegate equality
            // compares target and method, so a fresh delegate removes the earlier one, and a
            // removal that finds no match does nothing.
            _targetForm.Disposed -= new EventHandler(OnTargetFormDisposed);
            #endregion
            //----登録処理を実行
            if(TargetFormChanging != null) {
                // This is raised after the old form is unhooked but before the field is replaced,
                // so a handler that reads TargetForm still gets the outgoing form.
                TargetFormChanging(this, e);
            }

        }

        /// <summary>対象フォームを変更する前に発生します。</summary>
        [Description("対象フォームを変更した後に発生します。")]
        public event EventHandler TargetFormChanging;
        #endregion

        #region OnTargetFormChanged
        /// <summary>"閉じる" ボタンの設定を行います。</summary>
        /// <param name="e">イベント データ</param>
        protected virtual void OnTargetFormChanged(EventArgs e)
        {

            #region フォームの接続設定
            //----［閉じる］ボタンを再描画。
            EditColoseButton(_targetForm, MF_GRAYED);
            //----リサイズが発生したときにOnTargetFormResizeの処理を実行。
            _targetForm.Resize -= new EventHandler(OnTargetFormResize);
            // Removing before adding keeps exactly one subscription per event. This matters
            // because a modeless form cleared by FormClosed keeps its handlers, and attaching that
            // same form again would otherwise hook them twice.
            _targetForm.Resize += new EventHandler(OnTargetFormResize);
            //----最初に表示されたときに実行する
            _targetForm.Shown -= new EventHandler(OnTargetFormShown);
            _targetForm.Shown += new EventHandler(OnTargetFormShown);
            //----閉じる登録に伝達
            _targetForm.FormClosing -= new FormClosingEventHandler(OnTargetFormClosing);
            _targetForm.FormClosing += new FormClosingEventHandler(OnTargetFormClosing);
            _targetForm.FormClosed -= new FormClosedEventHandler(OnTargetFormClosed);
            // After a modeless form closes, the field is cleared without unhooking anything, because
            // the form is gone.
            _targetForm.FormClosed += new FormClosedEventHandler(OnTargetFormClosed);
            //----破棄されたときに実行する設定
            _targetForm.Disposed -= new EventHandler(OnTargetFormDisposed);
            // When the form is disposed, only the field is cleared. A later TargetForm assignment
            // therefore skips OnTargetFormChanging for that form.
            _targetForm.Disposed += new EventHandler(OnTargetFormDisposed);
            #endregion

            //----登録処理を実行
            if(TargetFormChanged != null) {
                // This is raised with the new form already stored and its Close item grayed.
                TargetFormChanged(this, e);
            }
        }

        /// <summary>対象フォームを変更した後に発生します。</summary>
        [Description("対象フォームを変更した後に発生します。")]
        public event EventHandler TargetFormChanged;
        #endregion

        #endregion

        #region メソッド - 保護された && オーバーライド メソッド
        /// <summary>このインスタンスに関連付けられているすべてのリソースを解放します。</summary>
        /// <param name="disposing">マネージリソースとアンマネージ リソースの解放に true を設定し、アンマネージ リソースだけの解放に false を設定します。</param>
        protected override void Dispose(bool disposing)
        {
            try {
                if(!_disposed) {

                    // Only an explicit Dispose with the designer container present detaches the
                    // form. The null assignment re-enables the Close item and removes every hook.
                    // It must run before _disposed is set, because the setter throws after that.
                    if(disposing && (components != null)) {

                        //----接続の解除
                        TargetForm = null;

                        //----リソース管理者の解除。
                        components.Dispose();
                    }

                }
                // The flag is set on every call, including finalizer calls. Later property access
                // then throws, and repeat calls skip the detach.
                _disposed = true;
            } finally {
                // The base Component.Dispose always runs, even if detaching throws.
                base.Dispose(disposing);
            }
        }
        #endregion

        #region Designer用

        #region InitializeComponent

        /// <summary>デザイナ サポートのメソッドに必要なメソッドあります。</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion

        #region ロガー
        /// <summary>クラスで使用されるトレース</summary>
        private static readonly TraceSource _trace = new TraceSource(typeof(ACDisableCloseButtonExtender).FullName);
        #endregion

    }
}
