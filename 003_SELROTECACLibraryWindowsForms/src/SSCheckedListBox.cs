/*
 * Wraps CheckedListBox with a display-only mode and operation logging. DisplayOnly is just the
 * inverse of Enabled, so a display-only list is fully disabled, and a list disabled by other code
 * also reads as display-only. ParentDisplayOnly follows the same update rule as the other
 * display-only controls. The event overrides log through InternalLogCollectHelper before calling
 * the base, except Validating, which logs after it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// <see cref="System.Windows.Forms.CheckedListBox"/> の継承元
	/// </summary>
	[ToolboxBitmap(typeof(CheckedListBox))]
	public class SSCheckedListBox : CheckedListBox,
		SSIDisplayOnlyControl
	{
		/// <summary>
		/// Starts true; changed only by the DisplayOnly setter or a direct assignment.
		/// </summary>
		private bool _parentDisplayOnly = true;

		/// <summary>
		/// 表示のみコントロールかどうかを取得または設定します。
		/// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DisplayOnly
		{
			get
			{
				return !(this.Enabled);
			}
			set
			{
				this.Enabled = !(value);
				//親コントロールDisplayOnlyプロパティの値が、直接設定された場合
				//更新処理が実行中でない場合にメモリに記録する
				//また、このコントロールの値がTrueに設定された場合
				//親コントロールのDisplayOnlyプロパティをFalseに設定する							
	            if (value && !SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly)
                {
                    // A true value set during a parent-driven change leaves this flag untouched.
                    ParentDisplayOnly = false;
				}
				else if (!value)//表示のみコントロールモードFalse設定時、親コントロールもFalseが設定される
				{
					ParentDisplayOnly = true;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ParentDisplayOnly
		{
			get { return _parentDisplayOnly; }
			set { _parentDisplayOnly = value; }
		}

		/// <summary>
		/// 表示のみコントロールか
		/// を使用してコントロールをフォーカス可能か調べることもできます。
		/// </summary>
		public new bool CanFocus
		{
			get
			{
				// Hides the base CanFocus only for SSCheckedListBox-typed references, because it
				// uses new.
				return !(DisplayOnly) && base.CanFocus;
			}
		}

		#region ログ収集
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

		protected override void OnValidated(EventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("Validated", this, false);

			base.OnValidated(e);
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			base.OnValidating(e);

			// Logs after the base Validating handlers have run on the same CancelEventArgs.
			InternalLogCollectHelper.OutputOperationLog("Validating", this, false, e);
		}

		protected override void OnItemCheck(ItemCheckEventArgs e)
		{
			// Logs before the base raises ItemCheck, which happens before the item's check state
			// changes.
			InternalLogCollectHelper.OutputOperationLog("ItemCheck", this, true, e);

			base.OnItemCheck(e);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("SelectedIndexChanged", this, true);

			base.OnSelectedIndexChanged(e);
		}
		#endregion
	}
}
