/*
 * A rich text box with a display-only mode that swallows mouse and key input, refuses focus and
 * selection, and shows an arrow cursor instead of the I-beam. The DisplayOnly setter controls the
 * Selectable style, the cursor, the WndProc filter, Focus, CanFocus and Select. It updates
 * ParentDisplayOnly by the same rule as the other display-only controls. Scrolling, link clicks
 * and IME changes are logged before the base handler runs.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    [ToolboxBitmap(typeof(RichTextBox))]
    public class SSRichTextBox : RichTextBox,SSIDisplayOnlyControl
    {
        #region Local Variable
        private bool _displayOnly = false;

        /// <summary>
        /// This holds the last filtered message seen while display-only and is used only by the
        /// repeat check in WndProc.
        /// </summary>
        private int _saveMsg = 0;

        #endregion

        #region Override Event

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // DualFont is cleared once the handle exists; the other language option flags are left
            // as they are.
            LanguageOption &= ~RichTextBoxLanguageOptions.DualFont;
        }
        #endregion

        #region Propertys
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool DisplayOnly
        {
            get { return _displayOnly; }
            set
            {
                SetStyle(ControlStyles.Selectable, !value);

                _displayOnly = value;
                if (value)
                    Cursor = Cursors.Arrow;
                else
                    Cursor = Cursors.IBeam;

                if (value)
                {
                    SSDisplayOnlyControlUtils.SelectNextIfFocused(this); 
                }

                // The ParentDisplayOnly rule is the same as elsewhere: it is set false only when
                // DisplayOnly is turned on outside a parent-driven change, and set back to true
                // when DisplayOnly is turned off.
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
        /// This hides rather than overrides the base member, so the DisplayOnly check applies only
        /// through an SSRichTextBox reference.
        /// </summary>
        public new bool CanFocus
        {
            get { return !DisplayOnly && base.CanFocus; }
        }

        #endregion

        #region Overrides
        protected override void WndProc(ref Message m)
        {
            //DisplayOnlyの場合には、イベントをフィルターをかける
            if (DisplayOnly == true)
            {
                // While display-only, the listed messages are dropped, with one exception: a
                // WM_LBUTTONUP that directly follows another WM_LBUTTONUP among these messages is
                // passed to the base. Trace: the button-down (513) is dropped and saved; the
                // button-up (514) is dropped because the saved value was 513; a second 514 with no
                // other listed message in between reaches the base. Only the listed messages
                // update _saveMsg.
                if (
                    m.Msg == 513 || // WM_LBUTTONDOWN
                    m.Msg == 514 || // WM_LBUTTONUP
                    m.Msg == 515 || // WM_LBUTTONDBLCLK
                    m.Msg == 516 || // WM_RBUTTONDOWN
                    m.Msg == 517 || // WM_RBUTTONUP
                    m.Msg == 518 || // WM_RBUTTONDBLCLK
                    m.Msg == 519 || // WM_MBUTTONDOWN
                    m.Msg == 521 || // WM_MBUTTONDBLCLK
                    m.Msg == 256 || // WM_KEYDOWN
                    m.Msg == 257    //WM_KEYUP
                    )
                {
                    //////クリックしでも、マウス押しっぱなしダブルクリックすると
                    //////勝手にスクロールしてしまうため、同じのが続いたら処理しないようにする
                    if (_saveMsg != m.Msg || m.Msg != 514 /*WM_LBUTTONUP*/)
                    {
                        _saveMsg = m.Msg;
                        return;
                    }

                    _saveMsg = m.Msg;
                }

            }

            // base呼出
            base.WndProc(ref m);
        }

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

        /// <summary>
        /// This blocks tab-order and programmatic selection while display-only.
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
        #endregion
        #region Event Overrids

        protected override void OnVScroll(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("VScroll", this, false);
            base.OnVScroll(e);
        }

        protected override void OnLinkClicked(LinkClickedEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("LinkClicked", this, true);
            base.OnLinkClicked(e);
        }

        protected override void OnHScroll(System.EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("HScroll", this, false);
            base.OnHScroll(e);
        }

        protected override void OnImeChange(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("ImeChange", this, true, InternalLogCollectHelper.RemarkKind.ImeMode);
            base.OnImeChange(e);
        }


        #endregion
    }
}
