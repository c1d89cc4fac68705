/*
 * A radio button that can be put into a display-only state, where it drops mouse and key input,
 * refuses focus and selection, and draws its own gray look when it is disabled. The DisplayOnly
 * setter controls the Selectable style, the message filter in WndProc, Focus, CanFocus and Select,
 * and it flips ParentDisplayOnly according to
 * SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly. When the control is disabled,
 * OnPaint lets the base draw first. It then paints two hidden throwaway copies of this control
 * onto the same Graphics: an enabled copy with gray text, and then a disabled copy with no text,
 * sized to the check-mark area. The event overrides write an operation log through
 * InternalLogCollectHelper around the base handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    [ToolboxBitmap(typeof(RadioButton))]
    public class SSRadioButton : RadioButton,SSIDisplayOnlyControl,SSIDrawControl
    {
        #region Local Variable

        private bool _displayOnly = false;

        /// <summary>テキスト描画中判定フラグ</summary>
        private bool _isTextPainting;

        /// <summary>チェックマーク描画中判定フラグ</summary>
        private bool _isCheckPainting;

        /// <summary>見た目を作るためだけの擬似コントロール作成中を表すフラグ</summary>
        private bool _IsInnerDisablePainting = false;

        #endregion
        #region Propertys

        /// <summary>
        /// ラジオボタンのラベルに表示されるテキストを、文字列配列として取得または設定します。
        /// </summary>
        [Category("表示"),
        Description("文字列配列として複数行ラジオボタンのラベルに表示されるテキストの行です")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] Lines
        {
            get
            {
                // The getter splits on LF and removes one trailing CR from each piece, so CRLF and
                // bare LF text both split cleanly. For example, "a\r\nb\nc" gives a, b, c. An
                // empty Text gives one empty string, and a trailing line break gives a final empty
                // line.
                string[] s = this.Text.Split('\n');
                for (int i = 0; i < s.Length; i++)
                {
                    if (s[i].EndsWith("\r"))
                    {
                        s[i] = s[i].Remove(s[i].Length - 1, 1);
                    }
                }

                return s;
            }
            set
            {
                // The setter always joins with CRLF, so reading Lines and writing them back turns
                // bare LF breaks into CRLF.
                this.Text = string.Join("\r\n", value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool DisplayOnly
        {
            get { return _displayOnly; }
            set
            {
                // Selectable is switched off before focus is moved away, and it is switched back
                // on when display-only ends.
                SetStyle(ControlStyles.Selectable,!value);

                _displayOnly = value;

                if (value)
                {
                    SSDisplayOnlyControlUtils.SelectNextIfFocused(this);
                }

                // ParentDisplayOnly becomes false only when DisplayOnly is turned on outside a
                // NowChangeParentDisplayOnly change. Turning DisplayOnly on during such a change
                // leaves it unchanged, and turning DisplayOnly off always sets it back to true.
                if (value && SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly == false)
                {
                    ParentDisplayOnly = false;
                }
                else if (value == false)
                {
                    ParentDisplayOnly = true;
                }
            }
        }

        private bool _parentDisplayOnly = true;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ParentDisplayOnly
        {
            get { return _parentDisplayOnly; }
            set { _parentDisplayOnly = value; }
        }

        /// <summary>
        /// The new keyword hides the base member rather than overriding it. The DisplayOnly check
        /// therefore applies only when the member is reached through an SSRadioButton reference,
        /// and a Control reference still gets the base result.
        /// </summary>
        public new bool CanFocus
        {
            get
            {
                return !DisplayOnly && base.CanFocus;
            }
        }

        protected override Size DefaultSize
        {
            get
            {
                return new Size(144,24);
            }
        }

        #endregion
        #region Public Metod

        /// <summary>
        /// Like CanFocus, this hides the base Focus, so the DisplayOnly refusal applies only
        /// through an SSRadioButton reference.
        /// </summary>
        public new bool Focus()
        {
            if (DisplayOnly)
            {
                return false;
            }
            else
            {
                return base.Focus();
            }
        }

        #endregion
        #region Local Metod

        protected override void WndProc(ref Message m)
        {
            //DisplayOnlyの場合には、イベントをフィルターをかける
            if (DisplayOnly == true)
            {
                // Only the listed messages are swallowed, so clicks and key presses cannot change
                // Checked. Right and middle button-up and every other message, including paint,
                // still reach the base.
                if (
                    m.Msg == 0x201 || // WM_LBUTTONDOWN
                    m.Msg == 0x202 || // WM_LBUTTONUP
                    m.Msg == 0x204 || // WM_RBUTTONDOWN
                    m.Msg == 0x207 || // WM_MBUTTONDOWN
                    m.Msg == 0x100 || // WM_KEYDOWN
                    m.Msg == 0x101 || //WM_KEYUP
                    m.Msg == 0x203    //WM_LBUTTONDBLCLK
                    )
                {
                    return;
                }
            }

            // base呼出
            base.WndProc(ref m);
        }

        /// <summary>
        /// This blocks tab-order and programmatic selection while display-only, together with the
        /// Selectable style cleared in DisplayOnly.
        /// </summary>
        protected override void Select(bool directed, bool forward)
        {
            //DisplayOnlyがTrueなら処理継続しない
            if (DisplayOnly)
            {
                return;
            }

            //base処理
            base.Select(directed, forward);
        }

        #region SSIDrawControl メンバ
        /// <summary>
        /// 任意のコントロールを任意のGraphicsに描画します
        /// </summary>
        /// <param name="g">描画先Graphics</param>
        /// <param name="drawRect">親コントロールの適当な描画矩形</param>
        public void DrawControl(Graphics g,Rectangle drawRect,bool drawBackground)
        {
            // UseCompatibleTextRendering is forced on for the external draw and put back
            // afterwards only if it was off before; if it was already on, it is left on.
            bool usePrevCompatibleSetting = this.UseCompatibleTextRendering;
            if (usePrevCompatibleSetting == false)
                this.UseCompatibleTextRendering = true;

            SSIDrawControlUtils.DrawControl(this,g,drawRect,drawBackground);

            if (usePrevCompatibleSetting == false)
                this.UseCompatibleTextRendering = false;
        }

        /// <summary>
        /// These expose the protected paint methods so that SSIDrawControlUtils can render the
        /// control onto another Graphics.
        /// </summary>
        public void PerformPaint(PaintEventArgs e)
        {
            OnPaint(e);
        }

        public void PerformPaintBackGround(PaintEventArgs e)
        {
            OnPaintBackground(e);
        }

        #endregion

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            // The disabled overlay is painted on top of what the base just drew, on the same
            // Graphics.
            if (!this.Enabled)
            {
                PaintDisableForSELROTEC(pevent);
            }
        }

        /// <summary>
        /// This is set only on the throwaway copies made in PaintDisableForSELROTEC, so that
        /// painting a copy does not start another overlay.
        /// </summary>
        internal bool IsInnerDisablePainting
        {
            get{return _IsInnerDisablePainting;}
            set{_IsInnerDisablePainting = value;}
        }

        private void PaintDisableForSELROTEC(PaintEventArgs pevent)
        {
            // The check-mark copy is disabled, so its OnPaint reaches this method. This early
            // return stops that copy from making copies of its own.
            if (IsInnerDisablePainting)
            {
                return;
            }

            // Only the Normal appearance gets the overlay; the Button appearance keeps the base
            // disabled drawing.
            if (Appearance != Appearance.Normal)
            {
                return;
            }

            if (BackColor.A < 255)
            {
                //////背景色がアルファでないのなら、微妙な見栄えになるので、擬似ラジオボタンの描画を辞める
                return;
            }

            // This flag guards against re-entry on the same instance. If a text pass is already
            // running, the method returns without running the check-mark pass either.
            if (_isTextPainting == false)
            {
                #region テキスト描画

                _isTextPainting = true;
                try
                {
                    // The copy is hidden and has no parent, so it never shows up as a real child.
                    // Because it is enabled with ControlDark text, the whole control is redrawn in
                    // the enabled style with gray text over the base disabled rendering.
                    SSRadioButton dRadioButton = new SSRadioButton();

                    dRadioButton.IsInnerDisablePainting = true;

                    dRadioButton.Visible = false;
                    CopyPropertyForInnerControl(dRadioButton);

                    dRadioButton.Parent = null;

                    dRadioButton.Enabled = true;
                    dRadioButton.ForeColor = SystemColors.ControlDark;

                    // InvokePaint draws the copy onto this control's Graphics with the same clip
                    // rectangle.
                    dRadioButton.InvokePaint(dRadioButton, pevent);

                    dRadioButton.Dispose();
                }
                finally
                {
                    // The flag is reset in finally so that an exception while painting does not
                    // leave it set and block every later overlay.
                    _isTextPainting = false;
                }

                #endregion
            }
            else
            {
                return;
            }


            if (_isCheckPainting == false)
            {
                #region チェックマーク描画

                _isCheckPainting = true;

                try
                {
                    // The second copy is disabled and has no text, so it draws only a disabled
                    // check mark, which is laid over the enabled-looking mark left by the text
                    // pass.
                    SSRadioButton dRadioButton = new SSRadioButton();

                    dRadioButton.IsInnerDisablePainting = true;

                    dRadioButton.Visible = false;
                    CopyPropertyForInnerControl(dRadioButton);

                    dRadioButton.Parent = null;

                    // The copy starts at 0,0 at the full control size and is then narrowed to the
                    // check-mark area according to CheckAlign.
                    dRadioButton.Location = Point.Empty;
                    dRadioButton.AutoSize = false;
                    dRadioButton.Size = this.Size;
                    dRadioButton.Enabled = false;
                    dRadioButton.Text = string.Empty;
                    int checkMarkSize = 13 /*チェックマークサイズ*/;

                    // Worked values for a 144 by 24 control: the left alignments give a 13-wide
                    // strip at 0; the right alignments give Left 144 - 13 = 131; MiddleCenter
                    // gives a 13 by 13 box at (65, 5); BottomCenter gives Height 13 at Top 11;
                    // TopCenter keeps the full width with Height 15 at the top.
                    switch (dRadioButton.CheckAlign)
                    {
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.BottomLeft:
                            dRadioButton.Width = checkMarkSize;
                            break;

                        case ContentAlignment.TopRight:
                        case ContentAlignment.MiddleRight:
                        case ContentAlignment.BottomRight:
                            dRadioButton.Width = checkMarkSize;
                            dRadioButton.Left = this.Width - dRadioButton.Width;
                            break;

                        case ContentAlignment.TopCenter:
                            dRadioButton.Height = checkMarkSize + 2; /*なぜか文字サイズより上下1pix長い*/
                            
                            break;

                        case ContentAlignment.MiddleCenter:
                            dRadioButton.Size = new Size(checkMarkSize, checkMarkSize);
                            dRadioButton.Left = (this.Width - dRadioButton.Width) / 2;
                            dRadioButton.Top = (this.Height - dRadioButton.Height) / 2;
                            break;

                        case ContentAlignment.BottomCenter:
                            dRadioButton.Height = checkMarkSize;
                            dRadioButton.Top = this.Height - dRadioButton.Height;
                            break;
                    }

                    // The copy paints in its own coordinates from 0,0, so the Graphics is shifted
                    // to its Left and Top. It is shifted back afterwards so that later drawing on
                    // this Graphics is not offset.
                    pevent.Graphics.TranslateTransform(dRadioButton.Left, dRadioButton.Top);
                    dRadioButton.InvokePaint(dRadioButton, pevent);
                    pevent.Graphics.TranslateTransform(-dRadioButton.Left, -dRadioButton.Top);

                    dRadioButton.Dispose();
                }
                finally
                {
                    _isCheckPainting = false;
                }

                #endregion
            }
           
        }

        private void CopyPropertyForInnerControl(RadioButton targetRadioButton)
        {
            targetRadioButton.Font = this.Font;
            // AutoSize is cleared before Size is copied, so the copy keeps exactly this control's
            // size instead of sizing itself to its content.
            targetRadioButton.AutoSize = false;
            targetRadioButton.AutoEllipsis = this.AutoEllipsis;
            targetRadioButton.Appearance = Appearance;
            targetRadioButton.BackgroundImage = BackgroundImage;
            targetRadioButton.BackgroundImageLayout = BackgroundImageLayout;
            targetRadioButton.BackColor = this.BackColor;
            targetRadioButton.Checked = this.Checked;
            targetRadioButton.CheckAlign = CheckAlign;
            targetRadioButton.FlatStyle = FlatStyle;
            targetRadioButton.ForeColor = ForeColor;
            targetRadioButton.Image = Image;
            targetRadioButton.ImageAlign = ImageAlign;
            targetRadioButton.ImageList = ImageList;
            targetRadioButton.ImageIndex = ImageIndex;
            targetRadioButton.ImageKey = ImageKey;
            targetRadioButton.Size = this.Size;
            targetRadioButton.Text = this.Text;
            targetRadioButton.TextAlign = TextAlign;
            targetRadioButton.UseCompatibleTextRendering = UseCompatibleTextRendering;
            targetRadioButton.UseVisualStyleBackColor = UseVisualStyleBackColor;
            targetRadioButton.UseMnemonic = UseMnemonic;
        }
        #endregion

        #region Event Overrids
        /// <summary>
        /// Each of these handlers logs before calling the base, so the log entry comes before any
        /// subscribers to the event run.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Click", this, true, InternalLogCollectHelper.RemarkKind.Text);
            base.OnClick(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Enter", this, false, InternalLogCollectHelper.RemarkKind.Text);
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Leave", this, false, InternalLogCollectHelper.RemarkKind.Text);
            base.OnLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("MouseDown", this, true, InternalLogCollectHelper.RemarkKind.Text, e);
            base.OnMouseDown(e);
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("PreviewKeyDown", this, true, InternalLogCollectHelper.RemarkKind.Text, e);
            base.OnPreviewKeyDown(e);
        }

        protected override void OnValidated(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Validated", this, false, InternalLogCollectHelper.RemarkKind.Text);
            base.OnValidated(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            // Validating is logged after the base call, so the logged arguments include any Cancel
            // value set by Validating handlers.
            base.OnValidating(e);
            InternalLogCollectHelper.OutputOperationLog("Validating", this, false, InternalLogCollectHelper.RemarkKind.Text, e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            // This logs the Checked value that is current when the event is raised.
            InternalLogCollectHelper.OutputOperationLog("CheckedChanged", this, true, InternalLogCollectHelper.RemarkKind.Text, Checked);
            base.OnCheckedChanged(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("DoubleClick", this, true, InternalLogCollectHelper.RemarkKind.Text);
            base.OnDoubleClick(e);
        }
        #endregion
    }
}
