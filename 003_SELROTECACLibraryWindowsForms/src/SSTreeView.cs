/*
 * Extends the tree view with a display-only mode that is mapped onto Enabled, keeps a
 * ParentDisplayOnly flag that the DisplayOnly setter flips, and swallows the Enter key in
 * KeyPress. Almost every overridden event handler first writes an operation log entry through
 * InternalLogCollectHelper and then calls the base handler, so the log records the event before
 * any subscriber runs. OnValidating is the exception and logs after the base call. Cancelable,
 * mouse and key events pass their arguments to the logger; the others pass only the event name and
 * the control.
 */
namespace SELROTEC.ACLibrary.Windows.Forms
{
	using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;

	[ToolboxBitmap(typeof(TreeView))]
	public class SSTreeView : TreeView, SSIDisplayOnlyControl
	{
		/// <summary>
		/// Starts true and changes only through ParentDisplayOnly, which the DisplayOnly setter
		/// drives.
		/// </summary>
		private bool _parentDisplayOnly = true;

		#region DisplayOnly
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DisplayOnly
        {
			// Display-only is not a separate state: it is read back as the inverse of Enabled, so
			// disabling the tree elsewhere also makes it report display-only.
			get{ return !this.Enabled; }
			set
			{
				// Setting true clears ParentDisplayOnly unless
				// SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly is set, in which case
				// the flag keeps its value. Setting false always puts the flag back to true. For
				// example, true while that utility flag is false gives Enabled false and
				// ParentDisplayOnly false.
				this.Enabled = !value;
				//親を再表示だけにする
				if(value == true && SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly == false)
				{
                    ParentDisplayOnly = false;
					return;
				}

				//親のDisplayOnly属性を戻す
				if(value == false)
				{
					ParentDisplayOnly = true;
				}

            }
		}
        #endregion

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



        public bool CanFocus
        {
            get
            {
                // A display-only, and so disabled, tree reports that it cannot take focus,
                // whatever the base class says.
                return (DisplayOnly == false && base.CanFocus);
            }
        }


        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The base call runs first, so KeyPress subscribers still receive the Enter key before
            // it is marked handled.
            base.OnKeyPress(e);
			if(e.KeyChar == '\r')
			{
				e.Handled = true;
			}
        }

		#region OnHogeEventプロパティオーバーライド（ログ）
        protected override void OnClick(System.EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Click", this, true);
            base.OnClick(e);
        }

        protected override void OnEnter(System.EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Enter", this, false);
            base.OnEnter(e);
        }

        protected override void OnLeave(System.EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Leave", this, false);
            base.OnLeave(e);
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("MouseDown", this, true, e);
            base.OnMouseDown(e);
        }

        protected override void OnPreviewKeyDown(System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("PreviewKeyDown", this, true, e);
            base.OnPreviewKeyDown(e);
        }

        protected override void OnValidated(System.EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Validated", this, false);
            base.OnValidated(e);
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            // Unlike the other handlers, the base runs first here, so the logged arguments carry
            // whatever Cancel value the Validating subscribers set.
            base.OnValidating(e);
            InternalLogCollectHelper.OutputOperationLog("Validating", this, false, e);
        }


        protected override void OnAfterCheck(System.Windows.Forms.TreeViewEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("AfterCheck", this, true);
            base.OnAfterCheck(e);
        }

        protected override void OnAfterCollapse(System.Windows.Forms.TreeViewEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("AfterCollapse", this, true);
            base.OnAfterCollapse(e);
        }

        protected override void OnAfterExpand(System.Windows.Forms.TreeViewEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("AfterExpand", this, true);
            base.OnAfterExpand(e);
        }

        protected override void OnAfterLabelEdit(System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("AfterLabelEdit", this, true);
            base.OnAfterLabelEdit(e);
        }

        protected override void OnAfterSelect(System.Windows.Forms.TreeViewEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("AfterSelect", this, true);
            base.OnAfterSelect(e);
        }

        protected override void OnBeforeCheck(System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            // Before-events hand their cancelable arguments to the logger, and because logging
            // comes first, the logger sees Cancel before subscribers can change it.
            InternalLogCollectHelper.OutputOperationLog("BeforeCheck", this, true, e);
            base.OnBeforeCheck(e);
        }

        protected override void OnBeforeCollapse(System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("BeforeCollapse", this, true, e);
            base.OnBeforeCollapse(e);
        }

        protected override void OnBeforeExpand(System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("BeforeExpand", this, true, e);
            base.OnBeforeExpand(e);
        }

        protected override void OnBeforeLabelEdit(System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("BeforeLabelEdit", this, true, e);
            base.OnBeforeLabelEdit(e);
        }

        protected override void OnBeforeSelect(System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("BeforeSelect", this, true, e);
            base.OnBeforeSelect(e);
        }

        protected override void OnNodeMouseClick(System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("NodeMouseClick", this, true);
            base.OnNodeMouseClick(e);
        }

        protected override void OnNodeMouseDoubleClick(System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("NodeMouseDoubleClick", this, true);
            base.OnNodeMouseDoubleClick(e);
        }
		#endregion

	}
}
