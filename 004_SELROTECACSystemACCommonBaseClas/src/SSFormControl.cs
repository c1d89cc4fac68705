/*
 * Tracks the application's open forms and arranges them on screen, and holds the application's
 * font size, bold and maximize settings. A shared instance is created once and reached through
 * FormControl; callers add forms to and remove them from the ArrayList returned by FormList.
 * Cascade and tile layouts use only the SSFormBaseFullSize entries and place them inside the area
 * from GetWorkingArea, which leaves out a strip for MainMenu. Minimizing through
 * SetApplicationWindowState hides the other visible forms and records them, and a later
 * non-minimized call shows them again. Changes to font size or the maximize setting are pushed at
 * once to every open SSFormBase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SELROTEC.ACLibrary.Util;

namespace SELROTEC.ACSystem.ACCommon.BaseClass
{
    /// <summary>
    /// フォーム制御
    /// </summary>
    public class SSFormControl : System.ComponentModel.Component
    {
        /// <summary>
        /// Each member's numeric value is used directly as the font point size, for example Large
        /// gives 14.0 through ApplicationFontSize.
        /// </summary>
        public enum ApplicationFontSizes
        {
            Small = 10,
            Normal = 12,
            Large = 14,
            ExtraLarge = 16,
        }

        /// <summary>
        /// Shared instance, built with the parameterless constructor when the class is first used;
        /// every method that reads FormControl refers to this object rather than to other
        /// instances.
        /// </summary>
        private static SSFormControl _FormControl = new SSFormControl();

        private System.ComponentModel.IContainer components;

        private SSFormBaseMenu _MainMenu;

        // FormList: アプリケーションが保持しているForm
        //     ----------------------
        //       Form       SSFormBase
        //       Form       SSFormBase
        //       Form       SSFormBase
        // ----------------------------------------
        //       Form       SSFormBase
        //       Form       SSFormBase
        //       Form       SSFormBase
        private System.Collections.ArrayList _FormList;

        /// <summary>
        /// Stored by IsMaximizeWindow, whose setter also applies the value to all open SSFormBase
        /// forms.
        /// </summary>
        private bool _isMaximizeWindow;

        /// <summary>開始画面でのフォントサイズ切り替えができるか </summary>
        private bool _fontSizeSmallSupported;

        /// <summary>開始画面でのフォント書体切り替えができるか</summary>
        private bool _fontStyleBoldSupported;

        /// <summary>太字にする </summary>
        private bool _useBoldStyle;

        // Cascade用　右ずらし分
        private int _FormRightOffSet = -1;

        // Cascade用　下がり分
        private int _FormDownOffSet = -1;

        /// <summary>アプリケーションフォント基準サイズ </summary>
        private ApplicationFontSizes _applicationFontSizeType = ApplicationFontSizes.Normal;


        /// <summary>
        /// Show Dialog時に親formを最小化するために隠したformを保存する
        /// </summary>
        private List<Form> _hideList = new List<Form>();

        /// <summary>
        /// 小さいフォントに設定した場合の警告文章のファイルパス。
        /// </summary>
        private string _fontSizeSmallWarningFile = "";

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="container"></param>
        public SSFormControl(IContainer container)
        {
            // Registering with the container ties this component's disposal to the container's.
            container.Add(this);
            InitializeComponent();

            //
            _FormList = new System.Collections.ArrayList();
        }

        /// <summary>
        /// ctor
        /// </summary>
        public SSFormControl()
        {
            // この呼び出しはデザイン コンポーザーに必要です。
            InitializeComponent();

            //
            _FormList = new System.Collections.ArrayList();
        }

        /// <summary>
        /// コンポーネントで使用されているすべてのリソースを解除します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent is empty, so components stays null and only base disposal takes
            // effect.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

        /// <summary>
        /// staticプロパティ
        /// </summary>
        public static SSFormControl FormControl
        {
            // Returns the same object on every call; the instance is created before any caller can
            // read it.
            get { return _FormControl; }
        }

        /// <summary>
        /// MainMenu
        /// </summary>
        public SSFormBaseMenu MainMenu
        {
            get { return _MainMenu; }
            set { this._MainMenu = value; }
        }

        /// <summary>
        /// FormList
        /// </summary>
        public System.Collections.ArrayList FormList
        {
            // The live list itself is returned, so entries added or removed by callers are seen by
            // the layout, hide and count members here.
            get { return _FormList; }
        }

        /// <summary>
        /// フルサイズFormListを返す
        /// </summary>
        /// <returns></returns>
        private ArrayList GetFullSizeFormList()
        {
            // Filtering uses a type test, so entries that are not SSFormBaseFullSize (or are null)
            // are left out; a new list is built on each call.
            System.Collections.ArrayList wkFormList = new System.Collections.ArrayList();

            // フルサイズのFormのみを抽出する
            for (int i = 0; i <= _FormList.Count - 1; i++)
            {
                SSFormBaseFullSize wkForm = _FormList[i] as SSFormBaseFullSize;
                if (wkForm != null)
                {
                    wkFormList.Add(wkForm);
                }
            }

            return wkFormList;
        }

        /// <summary>
        /// 表示されているFormの数を返す
        /// </summary>
        /// <returns></returns>
        public int VisibleFormCount
        {
            get
            {
                // Counts every entry in the list, whether or not the form is currently visible.
                return _FormList.Count;
            }
        }

        /// <summary>
        /// 表示されているフルサイズFormの数を返す
        /// </summary>
        /// <returns></returns>
        public int VisibleFullSizeFormCount
        {
            get
            {
                // Builds a new filtered list on each read, so reading this inside a loop repeats
                // the scan.
                return GetFullSizeFormList().Count;
            }
        }

        /// <summary>
        /// 現在ディスプレイで表示されている領域取得（デスクトップの表示域）を返す
        /// </summary>
        /// <returns></returns>
        public Rectangle GetWorkingArea()
        {
            Rectangle workingAreaRect;

            // アクティブウィンドウが存在するスクリーンのデスクトップ表示域を採用する
            Form activeForm = Form.ActiveForm;
            // Screen.FromControl is used only when the active form exists and is owned by the
            // calling thread; otherwise the fallback below is used.
            if (activeForm != null && activeForm.InvokeRequired == false)
            {
                workingAreaRect = Screen.FromControl(activeForm).WorkingArea;
            }
            else
            {
                // アクティブウィンドウが存在しないスレッドから呼ばれる場合は以下の条件により決定する
                // ・表示したフォームがあれば、最後にリストにいれたformのデスクトップ表示域
                // ・フォームが1つもなければ、プライマリースクリーンのデスクトップ表示域
                if (FormList.Count > 0)
                {
                    // The last entry is taken as the most recently added form.
                    workingAreaRect = Screen.FromControl(FormList[FormList.Count - 1] as Form).WorkingArea;
                }
                else
                {
                    // With no forms recorded, the first entry of Screen.AllScreens is used.
                    workingAreaRect = Screen.AllScreens[0].WorkingArea;
                }
            }

            // On screens wider than 1024 pixels the menu's height is cut from the top; for example
            // an area at (0,0) of 1920x1040 with a 60-pixel menu becomes (0,60) of 1920x980.
            // Narrower screens keep the full area.
            if (this.MainMenu != null && workingAreaRect.Width > 1024)
            {
                // WorkingAreaにメインフォームが含まれるように調整
                Size size = workingAreaRect.Size;
                size.Height -= MainMenu.Height;
                workingAreaRect.Size = size;

                Point point = workingAreaRect.Location;
                point.Y += MainMenu.Height;
                workingAreaRect.Location = point;
            }

            return workingAreaRect;
        }

        /// <summary>
        /// 新しい位置を返す
        /// </summary>
        /// <param name="formNo"></param>
        /// <returns></returns>
        internal Point GetNewLocation(int formNo, Form aForm)
        {
            Point newLocation;

            // X and Y start at 0 and stay 0 on an axis whose step count below works out to zero.
            newLocation = new Point();

            Rectangle workingRect = GetWorkingArea();

            // Screens shorter than 768 pixels get no cascade offset; every form is placed at
            // (0,0).
            if (workingRect.Height < 768)
            {
                newLocation.X = 0;
                newLocation.Y = 0;
                return newLocation;
            }

            //
            int testNo = (workingRect.Width - aForm.Width) / FormRightOffSet + 1;
            // Guards the modulo below against division by zero, which happens when the form is
            // wider than the area by between one and two offsets.
            if (testNo != 0)
            {
                newLocation.X = workingRect.Left + ((((formNo - 1) % testNo) * FormRightOffSet));
            }

            //
            testNo = (workingRect.Height - aForm.Height) / FormDownOffSet + 1;
            if (testNo != 0)
            {
                newLocation.Y = workingRect.Top + ((((formNo - 1) % testNo) * FormDownOffSet));
            }

            // done
            return newLocation;
        }

        /// <summary>
        /// Cascade用、FormLocation　ずらし幅取得
        /// </summary>
        internal int FormRightOffSet
        {
            get
            {
                if (_FormRightOffSet < 0)
                {
                    // Fixed horizontal step of 22 pixels, computed on first read and then cached.
                    _FormRightOffSet = 22;
                }

                return _FormRightOffSet;
            }
        }

        /// <summary>
        /// Cascade用、FormLocation　ずらし幅取得
        /// </summary>
        internal int FormDownOffSet
        {
            get
            {
                if (_FormDownOffSet < 0)
                {
                    // Vertical step is one title bar height plus 3 pixels, so each cascaded form's
                    // caption stays visible below the previous one; cached after first read.
                    _FormDownOffSet = SystemInformation.CaptionHeight + 3;
                }

                return _FormDownOffSet;
            }
        }

        /// <summary>
        /// Cascade表示
        /// 1つずつ位置を下げながらフォームを表示する
        /// </summary>
        public void WindowCascade()
        {
            // フルサイズFormList
            ArrayList wkFormList = GetFullSizeFormList();

            // Forms are taken in list order, so earlier entries end up further back and the last
            // one ends up in front.
            for (int i = 0; i <= wkFormList.Count - 1; i++)
            {
                Form wkForm = wkFormList[i] as Form;

                // 最小化や最大化を解除してから次の処理
                if (wkForm.WindowState != FormWindowState.Normal)
                {
                    // The state is restored to Normal first so the new location applies to the
                    // normal window bounds.
                    wkForm.WindowState = FormWindowState.Normal;
                }

                // Form numbers start at 1 so the first form sits at the working area's top-left
                // corner.
                Point newLoc = GetNewLocation(i + 1, wkForm);
                wkForm.Location = newLoc;
                wkForm.BringToFront();
            }

        }

        /// <summary>
        /// タイル表示
        /// </summary>
        public void WindowTile()
        {
            // 表示している画面がなければ以降の処理を実施しない
            if (VisibleFullSizeFormCount == 0)
            {
                // Without this return, the loop below would leave row at 0 and the height division
                // would throw.
                return;
            }

            // フルサイズFormList
            ArrayList wkFormList = GetFullSizeFormList();

            // タイル表示化するに必要な横と縦の枚数を算出
            int col = 0, row = 0;
            // Column and row counts grow in turn until the grid holds every form; for 3 forms the
            // steps go (1,0),(1,1),(2,1),(2,2), giving 2x2, and for 5 forms the next step gives 3
            // columns by 2 rows.
            do
            {
                if (col <= row)
                {
                    col++;
                }
                else
                {
                    row++;
                }
            } while (col * row < VisibleFullSizeFormCount);

            //表示できるエリアの欄取得
            Rectangle aRect = FormControl.GetWorkingArea();

            // 横幅
            // だいぶ余るが。。スクロールバーとかがあると見栄え悪い
            int width = aRect.Width / col;

            // 縦幅
            int height = aRect.Height / row;

            // 左端
            int left = aRect.Left;

            // 上端
            int top = aRect.Top;

            for (int i = 0; i < wkFormList.Count; i++)
            {
                Form wkForm = wkFormList[i] as Form;

                // 最小化や最大化を解除してから次の処理
                if (wkForm.WindowState != FormWindowState.Normal)
                {
                    // Maximized or minimized forms are restored first so that SetBounds sets their
                    // normal bounds.
                    wkForm.WindowState = FormWindowState.Normal;
                }

                wkForm.SetBounds(left, top, width, height);
                wkForm.BringToFront();

                left = left + width;

                // Moves to the next row when another tile would overflow the right edge of the
                // area.
                if (left + width > aRect.Right)
                {
                    left = aRect.Left;
                    top = top + height;
                }
            }
        }

        /// <summary>
        /// アプリケーション全体のWindow 状態
        /// </summary>
        /// <param name="aState"></param>
        public void SetApplicationWindowState(System.Windows.Forms.FormWindowState aState)
        {
            // Uses the form that is active at call time, which may be null; both overloads accept
            // null.
            SetApplicationWindowState(aState, Form.ActiveForm);
        }

        /// <summary>
        /// アプリケーション全体のWindow 状態
        /// 最前面にしたいFormを指定可能なように
        /// </summary>
        /// <param name="aState"></param>
        /// <param name="aForm"></param>
        public void SetApplicationWindowState(System.Windows.Forms.FormWindowState aState, System.Windows.Forms.Form aForm)
        {
            // Minimizing minimizes only the given form; the other forms are hidden rather than
            // minimized.
            if (aState == FormWindowState.Minimized)
            {
                if (aForm != null)
                {
                    aForm.WindowState = aState;
                }

                // 現在表示されている SSFormBase を全部消す
                HideSubForm(aForm);
            }
            else
            {
                bool activeFormTopMostState = false;
                if (aForm != null)
                {
                    aForm.WindowState = aState;
                    activeFormTopMostState = aForm.TopMost;
                    // TopMost is raised while hidden forms are shown again so that they appear
                    // behind aForm; the previous value is then restored.
                    aForm.TopMost = true;
                }

                // 隠しておいたフォームを再表示
                this.ShowSubForm();

                // aForm は最前面表示で、 他のFormは全部表示
                if (aForm != null)
                {
                    aForm.TopMost = activeFormTopMostState;
                    aForm.BringToFront();
                }
            }
        }

        //-------------------------------
        //再表示したいフォームのリストを保持しておく
        //-------------------------------
        private void HideSubForm(Form aForm)
        {
            // The list is cleared first, so a second minimize before a restore loses the forms
            // recorded by the first one.
            _hideList.Clear();
            // Reads the shared instance's list, not this object's field; the two are the same only
            // on the shared instance.
            System.Collections.ArrayList wkList = SSFormControl.FormControl.FormList;
            for (int i = 0; i < wkList.Count; i++)
            {
                Form wkForm = wkList[i] as Form;
                // The given form and forms already hidden are skipped, so only forms that this
                // call itself hides are shown again later.
                if (wkForm != null && wkForm != aForm && wkForm.Visible == true)
                {
                    wkForm.Visible = false;
                    // The extra handlers are attached only when SSOSVer reports Windows XP or
                    // Vista.
                    if (SSOSVer.IsWinXP() || SSOSVer.IsWinVista())
                    {
                        // Removing each handler before adding it keeps a form from getting
                        // duplicate subscriptions after repeated minimizes.
                        wkForm.VisibleChanged -= new System.EventHandler(subForm_VisibleChanged);
                        wkForm.VisibleChanged += new System.EventHandler(subForm_VisibleChanged);
                        wkForm.Activated -= new EventHandler(subForm_Activated);
                        wkForm.Activated += new EventHandler(subForm_Activated);
                    }

                    _hideList.Add(wkForm);
                }
            }
        }

        /// <summary>
        /// Form.Visible=true → このイベントが発生するが、その時点では IsWindowVisible()==false
        /// が返ってくるので、タスクトレイから復帰直してすぐに HideSubForm() をコールすると失敗する。
        /// </summary>
        private static void subForm_VisibleChanged(object sender, System.EventArgs e)
        {
            Form subForm = sender as Form;
            if (subForm == null)
            {
                return;
            }
            // Handlers stay attached while the form is still hidden; they are detached once the
            // form becomes visible.
            if (!subForm.Visible)
            {
                return;
            }
            subForm.VisibleChanged -= new EventHandler(subForm_VisibleChanged);
            subForm.Activated -= new EventHandler(subForm_Activated);
        }

        private static void subForm_Activated(object sender, EventArgs e)
        {
            Form subForm = sender as Form;
            if (subForm == null)
            {
                return;
            }
            // Both handlers are removed on the first activation so that this check runs only once
            // per hide.
            subForm.VisibleChanged -= new EventHandler(subForm_VisibleChanged);
            subForm.Activated -= new EventHandler(subForm_Activated);
            if (subForm.IsDisposed || subForm.Disposing)
            {
                return;
            }
            System.Runtime.InteropServices.HandleRef handleref = new System.Runtime.InteropServices.HandleRef(subForm, subForm.Handle);
            // Uses the native window's visibility rather than the Visible property; when the
            // native window is visible, Visible is set to true again to match it.
            if (UnsafeNativeMethods.IsWindowVisible(handleref))
            {
                subForm.Visible = true;
            }
        }

        //-------------------------------
        //保持しておいたフォームを再表示
        //-------------------------------
        private void ShowSubForm()
        {
            for (int i = 0; i < _hideList.Count; i++)
            {
                Form wkForm = _hideList[i];
                // Forms closed while hidden are skipped, since setting Visible on a disposed form
                // would throw.
                if (!wkForm.IsDisposed)
                {
                    wkForm.Visible = true;
                }
            }
            // Cleared after showing, so a restore with no earlier minimize shows nothing.
            _hideList.Clear();
        }

        /// <summary>
        /// 現在のアプリケーションフォントサイズを取得する。
        /// </summary>
        /// <remarks>
        /// システムのテーマなどに影響されない値。
        /// </remarks>
        public float ApplicationFontSize
        {
            get
            {
                // The enum value is cast straight to float, so Normal gives 12.0.
                return (float)_applicationFontSizeType;
            }
        }

        /// <summary>
        /// アプリケーションフォントのサイズ。
        /// </summary>
        public ApplicationFontSizes ApplicationFontSizeType
        {
            get
            {
                return _applicationFontSizeType;
            }
            set
            {
                _applicationFontSizeType = value;
                foreach (Form openedForm in Application.OpenForms)
                {
                    SSFormBase ssFormBase = openedForm as SSFormBase;
                    if (ssFormBase != null)
                    {
                        // Every open SSFormBase gets the new size together with the current bold
                        // setting, so UseBoldStyle should be set before this property for both to
                        // apply.
                        ssFormBase.ChangeApplicationFontSize(this.ApplicationFontSize, true, this.UseBoldStyle);
                    }
                }
            }
        }

        /// <summary>
        /// 開いているフォームを画面幅一杯の位置とサイズに置く。
        /// </summary>
        public bool IsMaximizeWindow
        {
            get
            {
                return _isMaximizeWindow;
            }
            set
            {
                _isMaximizeWindow = value;
                foreach (Form openedForm in Application.OpenForms)
                {
                    SSFormBase ssFormBase = openedForm as SSFormBase;
                    if (ssFormBase != null)
                    {
                        // Applied to every open SSFormBase, not only to forms recorded in
                        // FormList.
                        ssFormBase.SetWindowMaximize(this.IsMaximizeWindow);
                    }
                }
            }
        }

        /// <summary>
        /// 開始画面でのフォントサイズ切り替えができるか
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        public bool FontSizeSmallSupported
        {
            get
            {
                return _fontSizeSmallSupported;
            }
            set
            {
                _fontSizeSmallSupported = value;
            }
        }

        /// <summary>
        /// 小さいフォントに設定した場合の警告文章ファイルパス
        /// </summary>
        [DefaultValue("")]
        [Browsable(true)]
        public string FontSizeSmallWarningFile
        {
            get
            {
                return _fontSizeSmallWarningFile;
            }
            set
            {
                _fontSizeSmallWarningFile = value;
            }
        }

        /// <summary>
        /// 開始画面でのフォント書体切り替えができるか
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        public bool FontStyleBoldSupported
        {
            get
            {
                return _fontStyleBoldSupported;
            }
            set
            {
                _fontStyleBoldSupported = value;
            }
        }

        /// <summary>
        /// 太字にする
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        public bool UseBoldStyle
        {
            get
            {
                return _useBoldStyle;
            }
            set
            {
                // Only stored; open forms see the change the next time ApplicationFontSizeType is
                // set.
                _useBoldStyle = value;
            }
        }

        /// <summary>
        /// アプリケーションフォントのサイズを確認するためのダイアログを表示。
        /// </summary>
        /// <param name="ownerControl">親となるForm</param>
        /// <returns></returns>
        public DialogResult ShowFontSizeChangeDialog(Control ownerControl)
        {
            // The using block disposes the dialog after Execute returns.
            using (ACFontSizeChangeDialog dialog = new ACFontSizeChangeDialog(ownerControl))
            {
                dialog.FontStyleBoldVisible = this.FontStyleBoldSupported;
                dialog.FontSizeSmallVisible = this.FontSizeSmallSupported;
                dialog.FontSizeSmallWarningFile = this.FontSizeSmallWarningFile;

                // The dialog is given the current size, maximize and bold values; this method only
                // returns the dialog's result and does not itself apply any changes.
                return dialog.Execute(this.ApplicationFontSizeType, this.IsMaximizeWindow, this.UseBoldStyle);
            }
        }
    }
}
