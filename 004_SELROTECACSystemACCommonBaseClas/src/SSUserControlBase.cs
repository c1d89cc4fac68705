namespace SELROTEC.ACSystem.ACCommon.BaseClass
{
    using System.Windows.Forms;

    /// <summary>
    /// ユーザーコントロールの継承元を提供します。
    /// </summary>
    /// <remarks>
    /// <see cref="SSFormBase"/>と同じ設計時のフォント(ＭＳ ゴシック 12pt)とスケールの基準(8x16)を持つ。
    /// </remarks>
    public class SSUserControlBase : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="SSUserControlBase"/> class.
        /// </summary>
        public SSUserControlBase()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing">リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "SSUserControlBase";
            this.ResumeLayout(false);
        }
    }
}
