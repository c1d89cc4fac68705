/*
 * Modal sticky-note input dialog with a multiline text box above a row of OK, cancel and delete
 * buttons, and a hint bar at the bottom. Each button only sets DialogResult to OK, Cancel or
 * Abort, which closes the modal dialog and hands the choice back to ShowDialog's caller.
 * ACInputFusen fills and reads inputTextBox and binds deleteButton through their internal fields.
 * When the dialog is shown, the caret moves to the start of the text with nothing selected.
 */
namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using SELROTEC.ACLibrary.Windows.Forms;
    using SELROTEC.ACSystem.ACCommon.BaseClass;
    #region ACDialogForm
    /// <summary>
    /// フォームコンポーネント
    /// </summary>
    [Description("フォームコンポーネント")]
    internal class ACInputFusenForm : SSFormBaseDialog
    {
        #region フィールド
        private System.ComponentModel.IContainer components;
        private ACMessageBar acMessageBar1;
        private ACPanel acPanel1;
        private ACPanel acPanel2;
        private ACButton cancelButton;
        private ACButton okButton;
        /// <summary>
        /// Internal so ACInputFusen can preload the note text and font and read the text back after
        /// OK.
        /// </summary>
        internal ACTextBox inputTextBox;
        /// <summary>
        /// Internal so ACInputFusen can bind its Enabled property to EnabledDeleteButton.
        /// </summary>
        internal ACButton deleteButton;
        #endregion フィールド

        #region コンストラクタ
        /// <summary>
        /// フォーム クラスのコンストラクタ
        /// </summary>
        public ACInputFusenForm() : base()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// フォーム クラスのコンストラクタ
        /// </summary>
        /// <param name="components">親コンテナー</param>
        public ACInputFusenForm(System.ComponentModel.IContainer components) : base()
        {
            // The parameter, not the field, is used here: the form joins the caller's container,
            // and a null argument throws.
            components.Add(this);
            this.InitializeComponent();
        }
        #endregion コンストラクタ


        #region Windows フォーム デザイナで生成されたコード

        #region Disposeオーバーライド
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Disposeオーバーライド

        #region InitializeComponent
        /// <summary>
		/// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.acMessageBar1 = new ACMessageBar();
            this.acPanel1 = new ACPanel();
            this.deleteButton = new ACButton();
            this.cancelButton = new ACButton();
            this.okButton = new ACButton();
            this.acPanel2 = new ACPanel();
            this.inputTextBox = new ACTextBox();
            this.acPanel1.SuspendLayout();
            this.acPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // acMessageBar1
            // 
            this.acMessageBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.acMessageBar1.DrillDownBackColor = System.Drawing.SystemColors.Control;
            this.acMessageBar1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acMessageBar1.ImageType = SELROTEC.ACLibrary.Windows.Forms.SSMessageBarImageType.Information;
            this.acMessageBar1.Location = new System.Drawing.Point(0, 158);
            this.acMessageBar1.Margin = new System.Windows.Forms.Padding(4);
            this.acMessageBar1.Name = "acMessageBar1";
            this.acMessageBar1.Size = new System.Drawing.Size(357, 25);
            this.acMessageBar1.TabIndex = 2;
            this.acMessageBar1.Text = "付箋の内容を入力してください。";
            // 
            // acPanel1
            // 
            this.acPanel1.Controls.Add(this.deleteButton);
            this.acPanel1.Controls.Add(this.cancelButton);
            this.acPanel1.Controls.Add(this.okButton);
            this.acPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.acPanel1.Location = new System.Drawing.Point(0, 119);
            this.acPanel1.MaximumSize = new System.Drawing.Size(357, 39);
            this.acPanel1.MinimumSize = new System.Drawing.Size(357, 39);
            this.acPanel1.Name = "acPanel1";
            this.acPanel1.Padding = new System.Windows.Forms.Padding(28, 0, 28, 0);
            this.acPanel1.Size = new System.Drawing.Size(357, 39);
            this.acPanel1.TabIndex = 1;
            // 
            // deleteButton
            // 
            this.deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.deleteButton.Location = new System.Drawing.Point(237, 4);
            this.deleteButton.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(89, 25);
            this.deleteButton.TabIndex = 2;
            this.deleteButton.Text = "削除";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new EventHandler(this.deleteButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(134, 4);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(11, 0, 11, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(89, 25);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "ｷｬﾝｾﾙ";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okButton.Location = new System.Drawing.Point(31, 4);
            this.okButton.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(89, 25);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "ＯＫ";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // acPanel2
            // 
            this.acPanel2.Controls.Add(this.inputTextBox);
            this.acPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.acPanel2.Location = new System.Drawing.Point(0, 0);
            this.acPanel2.Margin = new System.Windows.Forms.Padding(4);
            this.acPanel2.Name = "acPanel2";
            this.acPanel2.Padding = new System.Windows.Forms.Padding(13, 14, 13, 12);
            this.acPanel2.Size = new System.Drawing.Size(357, 119);
            this.acPanel2.TabIndex = 0;
            // 
            // inputTextBox
            // 
            this.inputTextBox.AcceptsReturn = true;
            this.inputTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputTextBox.ImeMode = System.Windows.Forms.ImeMode.On;
            this.inputTextBox.Location = new System.Drawing.Point(13, 14);
            this.inputTextBox.MaximumSize = new System.Drawing.Size(331, 93);
            this.inputTextBox.MaxLength = 0;
            this.inputTextBox.MaxLineDispLimit = 40;
            this.inputTextBox.MaxLines = 5;
            this.inputTextBox.MinimumSize = new System.Drawing.Size(331, 93);
            this.inputTextBox.Multiline = true;
            this.inputTextBox.Name = "inputTextBox";
            this.inputTextBox.Size = new System.Drawing.Size(331, 93);
            this.inputTextBox.TabIndex = 0;
            // 
            // ACInputFusenForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.ClientSize = new System.Drawing.Size(357, 183);
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.acPanel2);
            this.Controls.Add(this.acPanel1);
            this.Controls.Add(this.acMessageBar1);
            this.Name = "ACInputFusenForm";
            this.ShowInTaskbar = false;
            this.Text = "付箋";
            this.Shown += new EventHandler(this.ACInputFusenForm_Shown);
            this.acPanel1.ResumeLayout(false);
            this.acPanel2.ResumeLayout(false);
            this.acPanel2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion InitializeComponent

        #endregion Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Escape also triggers this button, since it is the form's CancelButton, and the button's
        /// own DialogResult is Cancel as well.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Abort is the result that ACInputFusen.Execute treats as clearing the note text.
        /// </summary>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
        }

        private void ACInputFusenForm_Shown(object sender, EventArgs e)
        {
            // Only acts when the sender is this form type; any other sender is ignored.
            var form = sender as ACInputFusenForm;
            if (form == null)
            {
                return;
            }
            // Clearing the selection keeps the preloaded text from appearing highlighted when the
            // dialog opens.
            form.inputTextBox.SelectionStart  = 0;
            form.inputTextBox.SelectionLength = 0;
        }
    }
    #endregion ACDialogForm
}
