namespace SELROTEC.ACSystem.ACCommon.BaseClass
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// ログ収集の解説ダイアログ
    /// </summary>
    /// <remarks>
    /// <see cref="SSLogCollectConfirmDialog"/>の「解説」ボタンから表示される。
    /// </remarks>
    internal class SSLogCollectExplanationDialog : SSFormBaseDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox explanationTextBox;
        private System.Windows.Forms.Button closeButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="SSLogCollectExplanationDialog"/> class.
        /// </summary>
        public SSLogCollectExplanationDialog()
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
            this.explanationTextBox = new System.Windows.Forms.TextBox();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // explanationTextBox
            // 
            this.explanationTextBox.Location = new System.Drawing.Point(12, 12);
            this.explanationTextBox.Multiline = true;
            this.explanationTextBox.Name = "explanationTextBox";
            this.explanationTextBox.ReadOnly = true;
            this.explanationTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.explanationTextBox.Size = new System.Drawing.Size(520, 200);
            this.explanationTextBox.TabIndex = 1;
            this.explanationTextBox.TabStop = false;
            this.explanationTextBox.Text =
                "ログ管理プログラムは、このシステムで行った操作（画面の表示・切り替え、ボタンの押下、入力など）を" +
                "操作ログとして記録します。" + Environment.NewLine + Environment.NewLine +
                "記録した操作ログは、不具合の調査や操作手順の確認に使用します。" + Environment.NewLine +
                "入力された「処理目的」「担当者」「備考」は、記録の見出しとして操作ログと共に保存されます。" + Environment.NewLine + Environment.NewLine +
                "ログ管理プログラムの動作中は、タスクトレイにアイコンが表示されます。";
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeButton.Location = new System.Drawing.Point(443, 224);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(89, 30);
            this.closeButton.TabIndex = 0;
            this.closeButton.Text = "閉じる";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // SSLogCollectExplanationDialog
            // 
            this.AcceptButton = this.closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(544, 266);
            this.Controls.Add(this.explanationTextBox);
            this.Controls.Add(this.closeButton);
            this.Name = "SSLogCollectExplanationDialog";
            this.ShowInTaskbar = false;
            this.Text = "ログ管理プログラムの解説";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
