using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// ToolStripContainerコントロール(SSコントロール)
	/// .NET Framework 2.0から、インスタンス化されているComponentやControlの削除に、
	/// 直接Disposeを呼ばなくても良くなったので、ローカル変数に入れたインスタンスの削除処理を削除した。
	/// </summary>
	/// <remarks></remarks>
	[ToolboxBitmap(typeof(ToolStripContainer))]
	public class SSToolStripContainer : ToolStripContainer
	{
		public SSToolStripContainer() : base()
		{

			//この呼び出しは、Component デザイナで必要です。
			InitializeComponent();

		}

		/// <summary>
		/// The container argument is not used; the control is not added to it.
		/// </summary>
		public SSToolStripContainer(System.ComponentModel.IContainer container) : base()
		{

			//
			//この呼び出しは、Windows フォーム デザイナで必要です。
			//
			InitializeComponent();
		}

		//コンポーネント デザイナで必要です。

		//メモ : 以下のプロシージャは、コンポーネント デザイナで必要です。
		//メモ : 修正するには、コンポーネント デザイナを使って行ってください。
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The private components container is disposed before the base container.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing & components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
