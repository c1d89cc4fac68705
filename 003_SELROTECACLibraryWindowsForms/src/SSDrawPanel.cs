/*
 * A panel that starts hidden and can be painted on demand through its SSIDrawControl members.
 * DrawControl passes itself, the target Graphics, the rectangle and the background flag to
 * SSIDrawControlUtils.DrawControl. PerformPaint and PerformPaintBackGround expose the protected
 * OnPaint and OnPaintBackground handlers, so outside code can run them with its own
 * PaintEventArgs. Dispose releases the components container before the base class.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// SSDrawPanel の概要の説明です。
	/// </summary>
	public class SSDrawPanel 
		: SSPanel
		, SSIDrawControl
	{
		private System.ComponentModel.Container components;

		public SSDrawPanel(System.ComponentModel.IContainer container)
		{
			InitializeComponent();
			this.Visible = false;
		}

		public SSDrawPanel()
		{
			InitializeComponent();
			this.Visible = false;
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region SSIDrawControl メンバ

		public void DrawControl(Graphics g, Rectangle drawRect, bool drawBackground)
		{
			SSIDrawControlUtils.DrawControl(this, g, drawRect, drawBackground);
		}

		public void PerformPaint(PaintEventArgs e)
		{
			this.OnPaint(e);
		}

		public void PerformPaintBackGround(PaintEventArgs e)
		{
			this.OnPaintBackground(e);
		}

		#endregion
	}
}
