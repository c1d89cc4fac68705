/*
 * A panel of up to ten SSSpeedButton children laid out in a grid of LineCount rows. It raises
 * ButtonClick with a 1-based button number when a button is clicked, or when ProcessFunctionKey
 * receives a matching function key. ButtonCount rebuilds the buttons. SetButtonText stores each
 * text in FunctionButtonTexts and renders it with the prefix chosen by PrefixType, and an empty
 * text disables its button. RealignButtons recomputes the button bounds after a resize, a font
 * change or scaling, then renders each stored text again without touching the button's enabled
 * state or image. Between BeginUpdate and EndUpdate, texts are written to a reserve list instead
 * of the buttons, and EndUpdate applies them all at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SELROTEC.ACLibrary.Windows.Forms {
    /// <summary>
    /// ファンクションボタンを表示するコントロールです。
    /// </summary>
    [ToolboxBitmap(typeof(ToolBar))]
    [DefaultEvent("ButtonClick")]
    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "このフィールドが単体で必要とするdispose はありません。")]
    public class SSFunctionBar : SSPanel {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Images loaded from resources; a button at zero-based position ix uses the image at index
        /// ix when one exists.
        /// </summary>
        private System.Windows.Forms.ImageList ImageList;
        private bool _autoFontAdjustment;
        /// <summary>
        /// Lowest font size passed to every button when font auto-adjustment is on.
        /// </summary>
        private float _autoFontAdjustmentMinimumFontSize = 7; // 最低フォントサイズ
        /// <summary>
        /// One slot per button, null until a text is set; GetButtonText turns null into an empty
        /// string. Setting ButtonCount replaces the array, so any earlier texts are lost.
        /// </summary>
        private string[] FunctionButtonTexts;
        private int _LineCount = 1;
        private SSFunctionBarPrefixType _PrefixType;
        private SSFunctionBarNeedModifierKeys _NeedModifierKeys;
        /// <summary>
        /// Scale factor built up through ScaleControl; RealignButtons multiplies the 25-pixel line
        /// height by its height.
        /// </summary>
        private SizeF _ScaleFactor = new SizeF(1.0F, 1.0F);
        private SSFunctionClickEventHandler _ButtonClick;
        /// <summary>
        /// True between BeginUpdate and EndUpdate; while it is true, text reads and writes go to
        /// _functionButtonReserveTexts.
        /// </summary>
        private bool _isFunctionButtonStopUpdate;
        /// <summary>
        /// Holds one text per button while updating is suspended, indexed by button number minus
        /// one.
        /// </summary>
        private List<string> _functionButtonReserveTexts = new List<string>();

        /// <summary>
        /// SSFunctionBarクラスのコンストラクタです。
        /// </summary>
        public SSFunctionBar() {
            InitializeComponent();
            base.Font = new Font("ＭＳ ゴシック", 9.75F);
            base.TabStop = false;
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "このメソッドは管理が楽になるように分けずにおきます。")]
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();

            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SSFunctionBar));
            this.ImageList = new System.Windows.Forms.ImageList(this.components);
            // 
            // ImageList
            // 
            this.ImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
            this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // SSFunctionBar
            // 
            this.Size = new System.Drawing.Size(904, 40);
        }

        /// <summary>
        /// ボタンの数です(1-10)
        /// </summary>
        [DefaultValue(0)]
        [Description("ボタンの数です")]
        public int ButtonCount {
            // Every child is treated as a button, because this setter and the other members cast
            // Controls entries to SSSpeedButton.
            get { return this.Controls.Count; }
            set {
                if (this.Controls.Count == value)
                    return;

                // A value outside 0 to 10 is ignored without an error; for example, setting 12
                // leaves the current buttons as they are.
                if (value < 0 || 10 < value)
                    return;
                // Disposing a control also removes it from its parent's Controls collection, so
                // the count shrinks on every pass and the loop ends.
                while (0 < this.Controls.Count) {
                    SSSpeedButton btn = (SSSpeedButton)this.Controls[0];
                    btn.Dispose();
                }

                // New buttons start disabled and stay that way until a non-empty text is set. They
                // share the bar's ImageList, and their clicks are routed through
                // FunctionButton_Click.
                for (int ix = 0; ix < value; ix++) {
                    SSSpeedButton btn = new SSSpeedButton();
                    btn.Enabled = false;
                    btn.ImageAlign = ContentAlignment.MiddleLeft;
                    btn.ImageList = this.ImageList;
                    btn.Click += new EventHandler(this.FunctionButton_Click);
                    this.Controls.Add(btn);
                }
                // Copies the current auto-adjust settings onto the newly created buttons.
                this.SetAutoFontAdjustment();
                this.SetAutoFontAdjustmentMinimumFontSize();

                // The text array must exist at the new size before RealignButtons runs, because
                // RealignButtons reads and writes every slot through GetButtonText and
                // SetButtonText.
                FunctionButtonTexts = new string[value];
                this.RealignButtons();
            }
        }

        /// <summary>
        /// コントロール内に文字列が収まるようにフォントサイズを
        /// 自動調整するかどうかを示す値を取得または設定します
        /// </summary>
        [DefaultValue(false)]
        [Description("コントロール内に文字列が収まるようにフォントサイズを " +
           "自動調整するかどうかを示す値を取得または設定します")]
        public bool AutoFontAdjustment {
            get { return this._autoFontAdjustment; }
            set {
                // The value is pushed to the buttons again even when it has not changed.
                this._autoFontAdjustment = value;
                this.SetAutoFontAdjustment();
            }
        }

        /// <summary>
        /// コンテナコントロール内のコントロールのAutoFontAdjustmentプロパティを更新します。
        /// </summary>
        private void SetAutoFontAdjustment() {
            foreach (SSSpeedButton control in this.Controls) {
                control.AutoFontAdjustmentForFunctionBar = this._autoFontAdjustment;
            }
        }

        /// <summary>
        /// コントロール内に文字列が収まるようにフォントサイズを自動調整する
        /// 場合の最低フォントサイズを示す値を取得または設定します
        /// </summary>
        [Description("コントロール内に文字列が収まるようにフォントサイズを自動調整する" +
           "場合の最低フォントサイズを示す値を取得または設定します")]
        [DefaultValue(7.0f)]
        public float AutoFontAdjustmentMinimumFontSize {
            get { return this._autoFontAdjustmentMinimumFontSize; }
            set {
                this._autoFontAdjustmentMinimumFontSize = value;
                this.SetAutoFontAdjustmentMinimumFontSize();
            }
        }

        /// <summary>
        /// コンテナコントロール内のコントロールのAutoFontAdjustmentMinimumFontSize
        /// プロパティを更新します。
        /// </summary>
        private void SetAutoFontAdjustmentMinimumFontSize() {
            foreach (SSSpeedButton control in this.Controls) {
                control.AutoFontAdjustmentMinimumFontSizeForFunctionBar
                   = this._autoFontAdjustmentMinimumFontSize;
            }
        }

        [DefaultValue(1)]
        [Description("表示の行数(段数)です")]
        public int LineCount {
            get { 
                return _LineCount; 
            }
            set {
                // Zero and negative values are ignored, which keeps the column calculation in
                // RealignButtons from dividing by zero.
                if (value <= 0)
                    return;

                _LineCount = value;
                RealignButtons();
            }
        }

        /// <summary>
        /// 表示の種類です。
        /// </summary>
        [Description("ボタンのテキストの前に付ける表示の種類です")]
        [DefaultValue(typeof(SSFunctionBarPrefixType), "None")]
        public SSFunctionBarPrefixType PrefixType {
            get { 
                return _PrefixType; 
            }
            set {
                // Changing the prefix type does not redraw anything; the new prefix appears on the
                // next SetButtonText call or realignment.
                if (value == this._PrefixType)
                    return;

                _PrefixType = value;
            }
        }

        /// <summary>
        /// ボタン押下時に必要となる修飾子キーの種類です。
        /// </summary>
        [Description("ボタン押下時に必要となる修飾子キーの種類です。")]
        [DefaultValue(typeof(SSFunctionBarNeedModifierKeys), "None")]
        public SSFunctionBarNeedModifierKeys NeedModifierKeys {
            get { 
                return _NeedModifierKeys; 
            }
            set { 
                // Read by ProcessFunctionKey to decide which modifier keys must be held.
                _NeedModifierKeys = value; 
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Font Font {
            get { return base.Font; }
            set { base.Font = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Boolean TabStop {
            get { return base.TabStop; }
        }

        /// <summary>
        /// ボタンが押されたときのイベントです
        /// </summary>
        [Description("ボタンが押されたときのイベントです。")]
        public event SSFunctionClickEventHandler ButtonClick {
            // Handlers are kept in _ButtonClick, which OnButtonClick invokes for both mouse clicks
            // and function keys.
            add {
                _ButtonClick += value;
            }
            remove {
                _ButtonClick -= value;
            }
        }

        /// <summary>
        /// The buttons are laid out again before base.OnResize raises the Resize event.
        /// </summary>
        protected override void OnResize(System.EventArgs e) {
            this.RealignButtons();
            base.OnResize(e);
        }

        /// <summary>
        /// 指定したファンクションボタンにTextを設定します
        /// </summary>
        /// <param name="buttonNo">ファンクションボタン</param>
        /// <param name="text">表示用テキスト</param>
        public void SetButtonText(int buttonNo, string text) {
            // The public overload also changes each button's enabled state and image, not just its
            // text.
            this.SetButtonText(buttonNo, text, false);
        }

        /// <summary>
        /// 指定したファンクションボタンにTextを設定します
        /// </summary>
        /// <param name="buttonNo">ファンクションボタン</param>
        /// <param name="text">表示用テキスト</param>
        /// <param name="modifyTextOnly">変更対象をTextのみにするときはTrue、それ以外はFalse</param>
        private void SetButtonText(int buttonNo, string text, bool modifyTextOnly) {
            // Button numbers are 1-based; a number outside 1 to ButtonCount is ignored.
            if (buttonNo < 1 || ButtonCount < buttonNo)
                return;

            // While updating is suspended, only the reserve slot changes and the buttons stay as
            // they are.
            if (this._isFunctionButtonStopUpdate) {
                if (1 <= buttonNo && buttonNo <= this._functionButtonReserveTexts.Count) {
                    this._functionButtonReserveTexts[buttonNo - 1] = text;
                }
                return;
            }

            this.FunctionButtonTexts[buttonNo - 1] = text;

            int ix = buttonNo - 1;
            SSSpeedButton btn = (SSSpeedButton)this.Controls[ix];
            // An empty text blanks the button. Unless only the text is being changed, it also
            // disables the button and removes its image.
            if (text.Equals(String.Empty)) {
                btn.Text = String.Empty;
                if (!modifyTextOnly) {
                    btn.Enabled = false;
                    btn.ImageIndex = -1;
                }
            }
            else {
                if (!modifyTextOnly) {
                    btn.Enabled = true;
                }

                // For example, with FunctionNo, button 3 and the text "Save", the button shows "F3
                // Save" aligned to the left.
                switch (this._PrefixType) {
                    case SSFunctionBarPrefixType.None:
                        if (!modifyTextOnly) {
                            btn.ImageIndex = -1;
                            btn.TextAlign = ContentAlignment.MiddleCenter;
                        }
                        btn.Text = text;
                        break;

                    case SSFunctionBarPrefixType.FunctionNo:
                        if (!modifyTextOnly) {
                            btn.ImageIndex = -1;
                            btn.TextAlign = ContentAlignment.MiddleLeft;
                        }
                        btn.Text = "F" + buttonNo.ToString() + " " + text;
                        break;

                    case SSFunctionBarPrefixType.FunctionImage:
                        if (!modifyTextOnly) {
                            btn.TextAlign = ContentAlignment.MiddleLeft;
                        }
                        // An image is used only when the ImageList has one at this position. The
                        // leading spaces leave room for the image: two spaces at a font size of 12
                        // or more, otherwise three. For example, button 2 at 9.75 points gets
                        // ImageIndex 1 and the text "   Save".
                        if (ix < this.ImageList.Images.Count) {
                            if (!modifyTextOnly) {
                                btn.ImageIndex = ix;
                            }
                            string prefix = "   ";
                            if (this.Font.Size >= 12) {
                                prefix = "  ";
                            }
                            btn.Text = prefix + text;
                        }
                        else {
                            if (!modifyTextOnly) {
                                btn.ImageIndex = -1;
                            }
                            btn.Text = text;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 表示されている全てのボタンのTextを消し、EnabledをFalseにします
        /// </summary>
        [Description("表示されている全てのボタンのTextを消し、EnabledをFalseにします")]
        public void ClearButtonText() {
            // While updating is suspended, the reserve list is set to empty strings so that
            // EndUpdate shows every button blank.
            if (this._isFunctionButtonStopUpdate) {
                this.ClearFunctionButtonReserveTexts(this._functionButtonReserveTexts);
            }
            else {
                // Goes through the public overload so that each button is also disabled and its
                // image is removed.
                for (int ix = 1; ix <= this.Controls.Count; ix++) {
                    this.SetButtonText(ix, String.Empty);
                }
            }
        }

        /// <summary>
        /// ボタンの再配置をします。
        /// </summary>
        private void RealignButtons() {
            if (this.Controls.Count == 0) 
                return;

            // For example, a scale height of 1.5 gives 37.5, which Convert.ToInt32 rounds to 38
            // pixels.
            int lineHeight = Convert.ToInt32((float)(25F * _ScaleFactor.Height));
            // Columns are the ceiling of buttons divided by lines; for example, 10 buttons on 3
            // lines give 4 columns, with only 2 buttons in the last row.
            int colCount = (int)Math.Ceiling((double)this.Controls.Count / (double)_LineCount);
            // Integer division can leave spare pixels at the right edge. At the initial width of
            // 904 and 4 columns, each column is 226 wide, so button index 5 is placed at column 1,
            // row 1, which is (226, 25).
            int colWidth = this.Width / colCount;
            for (int ix = 0; ix < this.Controls.Count; ix++) {
                (this.Controls[ix] as SSSpeedButton).Bounds =
                    new Rectangle((colWidth * (ix % colCount)), 
                        (lineHeight * (ix / colCount)), 
                        colWidth, 
                        lineHeight); 
            }

            // Renders each text again with modifyTextOnly set, so the prefix follows the current
            // PrefixType and font while the enabled state and images stay unchanged.
            for (int i = 1; i <= this.ButtonCount; i++) {
                SetButtonText(i, this.GetButtonText(i), true);
            }
        }

        /// <summary>
        /// 指定したコントロールを押下したときのClickイベントを発生させます。
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        public void PerformClick(int buttonNo) {
            // Only a visible, enabled button is clicked, and that click reaches ButtonClick
            // through FunctionButton_Click.
            if (buttonNo < 1 || ButtonCount < buttonNo)
                return;

            int ix = buttonNo - 1;
            SSSpeedButton btn = (SSSpeedButton)this.Controls[ix];
            if (btn.Visible && btn.Enabled) {
                btn.PerformClick();
            }
        }

        /// <summary>
        /// ファンクションキーに対応するボタンが所有するClickイベントを発生させます。
        /// </summary>
        /// <param name="e">KeyDown用KeyEventArgs</param>
        /// <returns>ボタンへの割り当てがあれば True</returns>
        public bool ProcessFunctionKey(ref KeyEventArgs e) {
            // A key's position in this array is the button index, so F1 maps to button 1. F11 and
            // above always fail the button-count check, because a bar has at most 10 buttons.
            Keys[] fkeys = 
            { 
                Keys.F1, Keys.F2, Keys.F3, Keys.F4, Keys.F5, Keys.F6,
                Keys.F7, Keys.F8, Keys.F9, Keys.F10, Keys.F11, Keys.F12,
                Keys.F13, Keys.F14, Keys.F15, Keys.F16, Keys.F17, Keys.F18,
                Keys.F19, Keys.F20, Keys.F21, Keys.F22, Keys.F23, Keys.F24
            };

            // None requires that no modifier is held, and Ctrl requires Control alone, so
            // Ctrl+Shift is rejected. Any other setting accepts any modifiers.
            switch (this._NeedModifierKeys) {
                case SSFunctionBarNeedModifierKeys.None:
                    if (e.Modifiers != Keys.None)
                        return false;
                    break;
                case SSFunctionBarNeedModifierKeys.Ctrl:
                    if (e.Modifiers != Keys.Control)
                        return false;
                    break;
                default:
                    break;
            }

            int ix = Array.IndexOf<Keys>(fkeys, e.KeyCode);
            // For example, with 4 buttons, F5 gives index 4, which is not less than the count, so
            // the key is not handled.
            if (ix < 0 || this.Controls.Count <= ix)
                return false;

            // Both the bar and the button must be enabled. ButtonClick is raised directly rather
            // than through the button's own click, and Handled is set so that the key is not
            // processed further.
            if ((this.Enabled && this.Controls[ix].Enabled)) {
                this.OnButtonClick(ix + 1);
                e.Handled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The click is logged before the handlers run.
        /// </summary>
        internal void OnButtonClick(int buttonNo) {
            SSFunctionClickEventArgs e = new SSFunctionClickEventArgs(buttonNo);
            InternalLogCollectHelper.OutputOperationLog("ButtonClick", this, false, e);
            if (this._ButtonClick != null) {
                this._ButtonClick(this, e);
            }
        }

        private void FunctionButton_Click(object sender, EventArgs e) {
            // ここのボタン番号でコントロールしているのはファンクションキーボタンだけでよいので、CDがぶれることはないはず。
            int buttonNo = this.Controls.IndexOf(sender as Control) + 1;
            // IndexOf is zero-based, so adding one gives the same numbering as SetButtonText and
            // ProcessFunctionKey.
            this.OnButtonClick(buttonNo);
        }

        #region ボタンコントロール操作

        /// <summary>
        /// ファンクションバーのコントロールにあるボタンを取得する
        /// </summary>
        /// <returns>リファレンス参照</returns>
        public SSSpeedButton[] GetButtons() {
            // Only SSSpeedButton children are collected, and each is returned as a reference to
            // the live control.
            ArrayList buttons = new ArrayList();
            foreach (Control ctl in this.Controls) {
                if (ctl is SSSpeedButton) {
                    buttons.Add(ctl);
                }
            }

            return (SSSpeedButton[])buttons.ToArray(typeof(SSSpeedButton));
        }

        /// <summary>
        /// 指定したボタン番号につけられているテキストを返す
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        /// <returns>テキスト</returns>
        public string GetButtonText(int buttonNo) {
            if (buttonNo < 1 || this.ButtonCount < buttonNo)
                return string.Empty;

            // While updating is suspended, the text comes from the reserve list; a button number
            // past the end of that list reads as empty.
            if (this._isFunctionButtonStopUpdate) {
                if (1 <= buttonNo && buttonNo <= this._functionButtonReserveTexts.Count) {
                    return this._functionButtonReserveTexts[buttonNo - 1];
                }
                return string.Empty;
            }

            string text = FunctionButtonTexts[buttonNo - 1];
            return text == null ? string.Empty : text;
        }

        #endregion

        #region UpdateするScaleContorolのオーバーライド
        /// <summary>
        /// デフォルトコントロールサイズ
        /// </summary>
        protected override Size DefaultSize {
            get {
                // The base control applies this size, and InitializeComponent then sets 904x40
                // during construction.
                return new Size(400, 25);
            }
        }

        /// <summary>
        /// Scale Contorolのオーバーライド
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified) {
            // Factors multiply over successive calls; for example, 1.25 followed by 1.2 gives 1.5,
            // which makes the line height 38.
            _ScaleFactor = new SizeF(_ScaleFactor.Width * factor.Width, _ScaleFactor.Height * factor.Height);

            base.ScaleControl(factor, specified);
            RealignButtons();
        }

        /// <summary>
        /// ScaleChildrenオーバーライド
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override Boolean ScaleChildren {
            get {
                // Returning false stops the base class from scaling the buttons; RealignButtons
                // positions them from _ScaleFactor instead.
                return false;
            }
        }

        /// <summary>
        /// OnFontChangedのオーバーライド
        /// </summary>
        protected override void OnFontChanged(EventArgs e) {
            base.OnFontChanged(e);
            // The text prefix spacing depends on the font size, so the texts are rendered again
            // after a font change.
            RealignButtons();
        }
        #endregion

        internal SizeF ScaleFactor {
            get {
                return _ScaleFactor;
            }
        }

        /// <summary>
        /// ファンクションボタンの更新の停止を知らせるフラグをTrueにします
        /// </summary>
        public void BeginUpdate() {
            // The flag is set first, so from now on SetButtonText, GetButtonText and
            // ClearButtonText all use the reserve list. The list is then filled with one entry per
            // button.
            this._isFunctionButtonStopUpdate = true;
            this.SaveFunctionButtonReserveTexts(this._functionButtonReserveTexts);
        }

        /// <summary>
        /// ファンクションボタンのUP制御をFalseにします
        /// </summary>
        public void EndUpdate() {
            // Calling EndUpdate without a matching BeginUpdate does nothing.
            if (!this._isFunctionButtonStopUpdate) return;
            // The flag is cleared before the texts are displayed, so SetButtonText writes to the
            // buttons rather than back into the reserve list.
            this._isFunctionButtonStopUpdate = false;
            this.DisplayFunctionButtonReserveTexts(this._functionButtonReserveTexts);
        }

        /// <summary>
        /// 現在のファンクションボタンの状態の保存をします
        /// </summary>
        /// <param name="reserveTexts">キャッシュ用の入れ物</param>
        private void SaveFunctionButtonReserveTexts(List<string> reserveTexts) {
            // Cleared and refilled with exactly ButtonCount entries, so each index matches a
            // button number minus one.
            reserveTexts.Clear();
            for (int ix = 0; ix < this.ButtonCount; ix++) {
                reserveTexts.Add(this.GetButtonText(ix + 1));
            }
        }

        /// <summary>
        /// ファンクションボタンのリセット処理をします
        /// </summary>
        /// <param name="reserveTexts">キャッシュ用の入れ物</param>
        private void ClearFunctionButtonReserveTexts(List<string> reserveTexts) {
            reserveTexts.Clear();
            for (int ix = 0; ix < this.ButtonCount; ix++) {
                reserveTexts.Add(String.Empty);
            }
        }

        /// <summary>
        /// ファンクションボタンの表示処理をします
        /// </summary>
        /// <param name="reserveTexts">キャッシュ用の入れ物</param>
        private void DisplayFunctionButtonReserveTexts(List<string> reserveTexts) {
            // Uses the public overload, so buttons are also enabled or disabled according to
            // whether their text is empty.
            for (int ix = 0; ix < reserveTexts.Count; ix++) {
                this.SetButtonText(ix + 1, reserveTexts[ix]);
            }
        }

        #region ログ収集

        /// <summary>
        /// Clickイベントをオーバーライドしてログ出力します。
        /// </summary>
        /// <param name="e">引数</param>
        protected override void OnClick(EventArgs e) {
            // The click is logged before base.OnClick raises the Click event.
            InternalLogCollectHelper.OutputOperationLog("Click", this, true);
            base.OnClick(e);
        }

        /// <summary>
        /// Enterイベントをオーバーライドしてログ出力します。
        /// </summary>
        /// <param name="e">引数</param>
        protected override void OnEnter(EventArgs e) {
            InternalLogCollectHelper.OutputOperationLog("Enter", this, false);
            base.OnEnter(e);
        }

        /// <summary>
        /// Leaveイベントをオーバーライドしてログ出力します。
        /// </summary>
        /// <param name="e">引数</param>
        protected override void OnLeave(EventArgs e) {
            InternalLogCollectHelper.OutputOperationLog("Leave", this, false);
            base.OnLeave(e);
        }

        /// <summary>
        /// MouseDownイベントをオーバーライドしてログ出力します。
        /// </summary>
        /// <param name="e">引数</param>
        protected override void OnMouseDown(MouseEventArgs e) {
            InternalLogCollectHelper.OutputOperationLog("MouseDown", this, true, e);
            base.OnMouseDown(e);
        }

        /// <summary>
        /// PreviewKeyDownイベントをオーバーライドしてログ出力します。
        /// </summary>
        /// <param name="e">引数</param>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e) {
            InternalLogCollectHelper.OutputOperationLog("PreviewKeyDown", this, true, e);
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Validatedイベントをオーバーライドしてログ出力します。
        /// </summary>
        /// <param name="e">引数</param>
        protected override void OnValidated(EventArgs e) {
            InternalLogCollectHelper.OutputOperationLog("Validated", this, false);
            base.OnValidated(e);
        }

        /// <summary>
        /// Validatingイベントをオーバーライドしてログ出力します。
        /// </summary>
        /// <param name="e">引数</param>
        protected override void OnValidating(CancelEventArgs e) {
            // The log entry is written after the base handler, so it records the Cancel value that
            // the Validating handlers left.
            base.OnValidating(e);
            InternalLogCollectHelper.OutputOperationLog("Validating", this, false, e);
        }

        #endregion
    }
}
