/*
 * Extends the WinForms PropertyGrid with the standard grid's toolbox bitmap and a components
 * container. InitializeComponent creates the container in both constructors, and Dispose releases
 * it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace SELROTEC.ACLibrary.Windows.Forms {
	[ToolboxBitmap(typeof(PropertyGrid))]
	public class SSPropertyGrid : System.Windows.Forms.PropertyGrid {
        private System.ComponentModel.IContainer components;

        #region コンストラクタ

		public SSPropertyGrid() {
			InitializeComponent();
		}
		public SSPropertyGrid(IContainer container) {
			InitializeComponent();
		}

		/// <summary>
		/// The container is released only when disposing is true, before base cleanup.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion コンストラクタ

		#region Component Designer Initialize Code
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

    }   // class
}
