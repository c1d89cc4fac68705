/*
 * A date picker that can be switched into a display-only mode. In that mode it swallows mouse and
 * key messages, refuses focus and selection, and changes its cursor. It also writes an operation
 * log entry for each user-facing event before or after the base handler runs. The DisplayOnly
 * setter is the single place that changes the mode, and it keeps ParentDisplayOnly in step with
 * it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SSWindowsConst = SELROTEC.ACLibrary.Windows.Forms.SSWindowsMessage;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    [ToolboxBitmap(typeof(DateTimePicker))]
    public class SSDateTimePicker : System.Windows.Forms.DateTimePicker, SSIDisplayOnlyControl
    {
        /// <summary>
        /// Win32 middle-button-down message, defined here beside the constants taken from
        /// SSWindowsMessage.
        /// </summary>
        private const int WM_MBUTTONDOWN = 0x0207;

        private bool _parentDisplayOnly = true;
        private bool _displayOnly = false;
        /// <summary>
        /// Last filtered message seen while display-only; WndProc compares against it to let a
        /// repeated left-button-up through.
        /// </summary>
        private int _saveMsg = 0;

        #region SSIDisplayOnlyControl メンバー
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool DisplayOnly
        {
            get { return _displayOnly; }
            // With ShowUpDown the control is simply disabled; otherwise it stays enabled but
            // becomes non-selectable, so it keeps its normal look while rejecting input.
            set
            {
                if (ShowUpDown)
                {
                    Enabled = !value;
                }
                else
                {
                    this.SetStyle(ControlStyles.Selectable, !value);
                    if (value == true)
                    {
                        this.Cursor = Cursors.Arrow;
                    }
                    else
                    {
                        this.Cursor = Cursors.IBeam;
                    }

                    if (value == true)
                    {
                        // Moves focus away if the control held it when it became display-only;
                        // this runs before _displayOnly is stored.
                        SSDisplayOnlyControlUtils.SelectNextIfFocused(this);
                    }
                }
                _displayOnly = value;
                // Turning display-only on clears ParentDisplayOnly unless the shared
                // NowChangeParentDisplayOnly flag is set; turning it off always restores
                // ParentDisplayOnly to true.
                if (value == true && SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly == false)
                {
                    this.ParentDisplayOnly = false;
                }
                else if (value == false)
                {
                    this.ParentDisplayOnly = true;
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ParentDisplayOnly
        {
            get { return _parentDisplayOnly; }
            set { _parentDisplayOnly = value; }
        }
        #endregion

        /// <summary>
        /// Hides rather than overrides the base property, so only callers typed as SSDateTimePicker
        /// get the DisplayOnly check.
        /// </summary>
        public bool CanFocus
        {
            get
            { return !DisplayOnly && base.CanFocus; }
        }

        protected override void WndProc(ref Message m)
        {
            if (DisplayOnly == true)
            {
                // Only these six messages are filtered; every other message, including mouse moves
                // and right/middle button-up, reaches the base control.
                if (m.Msg == SSWindowsConst.WM_LBUTTONDOWN ||
                    m.Msg == SSWindowsConst.WM_LBUTTONUP ||
                    m.Msg == SSWindowsConst.WM_RBUTTONDOWN ||
                    m.Msg == WM_MBUTTONDOWN ||
                    m.Msg == SSWindowsConst.WM_KEYDOWN ||
                    m.Msg == SSWindowsConst.WM_KEYUP)
                {
                    // Trace: LBUTTONDOWN is saved and dropped, then LBUTTONUP differs from the
                    // saved value and is dropped too; a second LBUTTONUP with no filtered message
                    // in between matches and passes.
                    if (_saveMsg == m.Msg && m.Msg == SSWindowsConst.WM_LBUTTONUP)
                    {
                        _saveMsg = m.Msg;
                        // OnClickイベントを着火させるため、捨てない
                    }
                    else
                    {
                        _saveMsg = m.Msg;
                        return;
                    }
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Declared with new, so a call through a Control reference bypasses this check.
        /// </summary>
        public new bool Focus()
        {
            if (DisplayOnly == true)
            {
                return false;
            }
            return base.Focus();
        }

        /// <summary>
        /// Returning without calling the base keeps tab and directed selection from landing on the
        /// control while display-only.
        /// </summary>
        protected override void Select(bool directed, bool forward)
        {
            if (DisplayOnly == true)
            {
                return;
            }
            base.Select(directed, forward);
        }

        #region コレクションログ出力部分
        protected override void OnClick(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Click", this, true);
            base.OnClick(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Enter", this, false);
            base.OnEnter(e);
        }

        protected override void OnImeModeChanged(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("ImeModeChanged", this, true);
            base.OnImeModeChanged(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Leave", this, false);
            base.OnLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("MouseDown", this, true, e);
            base.OnMouseDown(e);
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("PreviewKeyDown", this, true, e);
            base.OnPreviewKeyDown(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("TextChanged", this, true);
            base.OnTextChanged(e);
        }

        protected override void OnValidated(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Validated", this, false);
            base.OnValidated(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            // The base handler runs first, so the log entry sees the Cancel value set by any
            // Validating subscribers.
            base.OnValidating(e);
            InternalLogCollectHelper.OutputOperationLog("Validating", this, false, e);
        }
        protected override void OnCloseUp(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("CloseUp", this, true);
            base.OnCloseUp(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("DoubleClick", this, false);
            base.OnDoubleClick(e);
        }

        protected override void OnDropDown(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("DropDown", this, true);
            base.OnDropDown(e);
        }
        #endregion
    }
}
