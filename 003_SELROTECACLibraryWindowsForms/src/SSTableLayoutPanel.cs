using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// TableLayoutPanelコントロール(SSコントロール)
	/// .NET Framework 2.0から、インスタンス化されているComponentやControlの削除に、
	/// 直接Disposeを呼ばなくても良くなったので、ローカル変数に入れたインスタンスの削除処理を削除した。
	/// </summary>
	/// <remarks></remarks>
	[ToolboxBitmap(typeof(TableLayoutPanel))]
	public class SSTableLayoutPanel : TableLayoutPanel
	{
		public SSTableLayoutPanel() : base()
		{

			InitializeComponent();



		}

		/// <summary>
		/// The container argument is not used, so the panel is not added to it.
		/// </summary>
		public SSTableLayoutPanel(System.ComponentModel.IContainer container) : base()
		{

			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			// Non-short-circuit &, but both operands are plain bool checks with no side effects.
			if (disposing & components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region " Windows フォーム デザイナで生成されたコード "

		//Windows フォーム デザイナで必要です。
		private System.ComponentModel.IContainer components;

		//メモ : 以下のプロシージャは、Windows Form デザイナで必要です。
		//       修正するには、Windows Form デザイナを使って行ってください。
		//       コード エディタは使わないでください。
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion
	}
}
