/*
 * A web browser control carrying the designer's component container, which is created on
 * construction and disposed with the control.
 */
namespace SELROTEC.ACLibrary.Windows.Forms
{
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	[ToolboxBitmap(typeof(WebBrowser))]
	public class SSWebBrowser : System.Windows.Forms.WebBrowser
	{

		#region コンポーネント デザイナで生成されたコード
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				#region コンポーネント デザイナ サポートに必要です。
				// The container exists only after InitializeComponent, so it is checked before
				// disposing. base.Dispose runs whether or not disposing is true.
				if (components != null) 
				{
					components.Dispose();
				}
				#endregion
			}
			base.Dispose( disposing );
		}

		public SSWebBrowser()
		{
			// この呼び出しは、Windows.Forms コンポーネント デザイナで必要です。
			InitializeComponent();
		}
		public SSWebBrowser(System.ComponentModel.IContainer container)
		{
			// この呼び出しは、Windows.Forms コンポーネント デザイナで必要です。
			InitializeComponent();
		}
	}
}
