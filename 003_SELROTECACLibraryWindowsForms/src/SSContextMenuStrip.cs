/*
 * Subclasses ContextMenuStrip with a designer-style component container that InitializeComponent
 * creates and Dispose releases. The container constructor also adds the strip to the given
 * container, so that container disposes it along with its other components.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// <see cref="System.Windows.Forms.ContextMenuStrip"/> の継承元
	/// </summary>
	[ToolboxBitmap(typeof(ContextMenuStrip))]
	public class SSContextMenuStrip : ContextMenuStrip
	{
		private System.ComponentModel.IContainer components;

		#region 追加ここから
		public SSContextMenuStrip()
		{
			InitializeComponent();
		}

		public SSContextMenuStrip(System.ComponentModel.IContainer container)
		{
			container.Add(this);

			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion 追加ここまで
	}
}
