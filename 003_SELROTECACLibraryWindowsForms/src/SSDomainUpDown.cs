/*
 * A domain up-down control with a display-only mode that is just the inverse of Enabled. It also
 * takes the parent's BindingContext unless one is assigned, and swallows the Enter key after
 * key-press handlers run. Each user-facing event is written to the operation log before or after
 * the base handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    [ToolboxBitmap(typeof(DomainUpDown))]
    public class SSDomainUpDown : System.Windows.Forms.DomainUpDown, SSIDisplayOnlyControl
    {
        /// <summary>
        /// True only while a non-null BindingContext has been assigned directly to this control.
        /// </summary>
        private bool _IsBindingContextSet = false;
        private bool _parentDisplayOnly = true;

        public override BindingContext BindingContext
        {
            get
            {
                // Until a context is assigned, the parent's context is returned live, so a later
                // change on the parent is followed; with no parent, the base value is used.
                if (_IsBindingContextSet == false && this.Parent != null)
                    return this.Parent.BindingContext;
                else
                    return base.BindingContext;
            }
            set
            {
                // Assigning null clears the flag, so the getter falls back to the parent again.
                _IsBindingContextSet = (value != null);
                base.BindingContext = value;
            }
        }

        #region SSIControl メンバー
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool DisplayOnly
        {
            // No separate field is kept, so disabling the control by any means also makes it read
            // as display-only.
            get { return Enabled == false; }
            set
            {
                Enabled = !value;

                // Same ParentDisplayOnly rule as the other display-only controls: cleared when
                // switched on unless NowChangeParentDisplayOnly is set, and reset to true when
                // switched off.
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
        /// Hides the base property, so the check applies only through an SSDomainUpDown reference.
        /// </summary>
        public bool CanFocus
        {
            get
            { return !DisplayOnly && base.CanFocus; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Checked after the base call, so KeyPress subscribers still see Enter before it is
            // marked handled.
            if (e.KeyChar == '\r')
                e.Handled = true;
        }

        #region コレクションログ出力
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
            // Logged after the base handler so the entry reflects any cancellation set by
            // subscribers.
            base.OnValidating(e);
            InternalLogCollectHelper.OutputOperationLog("Validating", this, false, e);
        }

        /// <summary>
        /// Logs every item change, whether it comes from the user or from code.
        /// </summary>
        protected override void OnChanged(object source, EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Changed", this, true);
            base.OnChanged(source, e);
        }

        #endregion
    }
}
