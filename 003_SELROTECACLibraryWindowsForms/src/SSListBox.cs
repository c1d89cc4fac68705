/*
 * ListBox subclass that maps a DisplayOnly state onto Enabled, keeps a ParentDisplayOnly flag, and
 * logs user operations. Setting DisplayOnly true clears ParentDisplayOnly unless
 * SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly is set, and setting it false sets
 * ParentDisplayOnly true. Every handler passes needFocusCheck false, so events are logged whether
 * or not the list holds focus.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    [ToolboxBitmap(typeof(ListBox))]
    public class SSListBox : ListBox, SSIDisplayOnlyControl
    {
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DisplayOnly
        {
            get
            {
                return !this.Enabled;
            }
            set
            {
                this.Enabled = !value;
                // If DisplayOnly is set true while NowChangeParentDisplayOnly is false, the flag
                // is cleared. If it is set true while NowChangeParentDisplayOnly is true, the flag
                // keeps its value. If it is set false, the flag becomes true.
                if (value && !SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly)
                { this.ParentDisplayOnly = false; }
                else if (!value)
                {
                    this.ParentDisplayOnly = true;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ParentDisplayOnly
        {
            get
            {
                return _parentDisplayOnly;
            }
            set
            {
                _parentDisplayOnly = value;
            }
        }
        /// <summary>
        /// Starts true, the same state the DisplayOnly setter gives when a control is made
        /// editable.
        /// </summary>
        private bool _parentDisplayOnly = true;

        /// <summary>
        /// Declared with new, so this check applies only through references typed as SSListBox; a
        /// Control-typed reference gets the base CanFocus.
        /// </summary>
        public new bool CanFocus { get { return !this.DisplayOnly && base.CanFocus; } }

        protected override void OnClick(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Click", this, false);
            base.OnClick(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Enter", this, false);
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Leave", this, false);
            base.OnLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("MouseDown", this, false, e);
            base.OnMouseDown(e);
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("PreviewKeyDown", this, false, e);
            base.OnPreviewKeyDown(e);
        }

        protected override void OnValidated(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Validated", this, false);
            base.OnValidated(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            // Logging after the base call records the Cancel value as Validating handlers left it.
            base.OnValidating(e);  //先に処理しないとスプレットからValidatingが取れなくなる

            InternalLogCollectHelper.OutputOperationLog("Validating", this, false, e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("SelectedIndexChanged", this, false);
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("DoubleClick", this, false);
            base.OnDoubleClick(e);
        }
    }
}
