/*
 * ListView subclass with the same DisplayOnly and ParentDisplayOnly handling as the other
 * display-only controls, plus column scaling and operation logging. ScaleControl runs the base
 * scaling and then scales each column width by the horizontal factor. Most handlers log only while
 * the view holds focus; Enter, Leave, Validated and Validating log regardless.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    [ToolboxBitmap(typeof(ListView))]
    public class SSListView : ListView, SSIDisplayOnlyControl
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
                // If DisplayOnly is set true outside a parent-driven change, ParentDisplayOnly is
                // cleared. If it is set true during one, the flag is kept. If it is set false, the
                // flag is set true.
                if (value && !SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly)
                { this.ParentDisplayOnly = false; }
                else if (!value)
                {
                    this.ParentDisplayOnly = true;
                }

            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
        private bool _parentDisplayOnly = true;

        /// <summary>
        /// Declared with new, so the DisplayOnly test is applied only through references typed as
        /// SSListView.
        /// </summary>
        public new bool CanFocus{get{return !this.DisplayOnly && base.CanFocus;}}



        /// <summary>
        /// Column widths are not part of the base scaling, so each is multiplied here: 100 px at
        /// factor 1.25 becomes 125. Convert.ToInt32 rounds halves to even, so 50 × 1.25 = 62.5
        /// becomes 62.
        /// </summary>
        protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            //Column情報をなおす...
            foreach (ColumnHeader l_col in this.Columns)
            {
                l_col.Width = Convert.ToInt32(l_col.Width * factor.Width);
            }
        }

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
            // Base first so the logged Cancel reflects what Validating handlers decided.
            base.OnValidating(e);  //先に処理しないとスプレットからValidatingが取れなくなる

            InternalLogCollectHelper.OutputOperationLog("Validating", this, false, e);
        }

        protected override void OnBeforeLabelEdit(LabelEditEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("BeforeLabelEdit", this, true);
            base.OnBeforeLabelEdit(e);
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("ColumnClick", this, true);
            base.OnColumnClick(e);
        }

        protected override void OnColumnReordered(ColumnReorderedEventArgs e)
        {
            // ColumnReorderedEventArgs derives from CancelEventArgs, so this call binds to the
            // CancelEventArgs overload and logs only "Cancel=...".
            InternalLogCollectHelper.OutputOperationLog("ColumnReordered", this, true, e);
            base.OnColumnReordered(e);
        }

        protected override void OnItemActivate(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("ItemActivate", this, true);
            base.OnItemActivate(e);
        }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("ItemChecked", this, true);
            base.OnItemChecked(e);
        }

        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("ItemSelectionChanged", this, true);
            base.OnItemSelectionChanged(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("SelectedIndexChanged", this, true);
            base.OnSelectedIndexChanged(e);
        }
    }
}
