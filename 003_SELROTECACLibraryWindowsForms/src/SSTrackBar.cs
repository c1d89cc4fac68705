/*
 * Wraps the Windows Forms track bar so that click, double-click, enter, leave, mouse down, preview
 * key down, scroll, validating and validated each write an operation log entry. Each override logs
 * first and then calls the base, so event handlers run after the entry is written; Validating is
 * the exception.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// TrackBarコントロール(SSコントロール)
	/// .NET Framework 2.0から、インスタンス化されているComponentやControlの削除に、
	/// 直接Disposeを呼ばなくても良くなったので、ローカル変数に入れたインスタンスの削除処理を削除した。
	/// </summary>
	/// <remarks></remarks>
	[ToolboxBitmap(typeof(TrackBar))]
	public class SSTrackBar : TrackBar
	{
		#region " ログ取得"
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
		/// <summary>
		/// The base runs first here, so the log receives the Cancel value that Validating handlers
		/// set.
		/// </summary>
		protected override void OnValidating(CancelEventArgs e)
		{
			base.OnValidating(e);
			InternalLogCollectHelper.OutputOperationLog("Validating", this, false, e);
		}
		protected override void OnDoubleClick(EventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("DoubleClick", this, false);
			base.OnDoubleClick(e);
		}
		protected override void OnScroll(EventArgs e)
		{
			// Scroll is logged for each scroll notification, before the base raises the event.
			InternalLogCollectHelper.OutputOperationLog("Scroll", this, true);
			base.OnScroll(e);
		}

		#endregion




        /// <summary>
        /// Adds no setup beyond the base constructor.
        /// </summary>
        public SSTrackBar()
            : base()
        {
        }


    }
}
