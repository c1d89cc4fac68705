namespace SELROTEC.ACSystem.ACCommon.BaseClass
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// ダイアログ画面に適した継承元を提供します。
    /// </summary>
    public class SSFormBaseDialog : SSFormBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="SSFormBaseDialog"/> class.
        /// </summary>
        public SSFormBaseDialog()
        {
            // The base layout fixes the border and hides maximize and minimize, so derived dialogs
            // cannot be resized by the user and open centred on the screen.
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing">リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when called from Dispose; on the finalizer path
            // they are left alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoScaleBaseSize = new System.Drawing.Size(8, 16);
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SSFormBaseDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ダイアログ画面の継承元";
        }
    }
}
