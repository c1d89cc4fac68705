namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    partial class ACExportFileForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.allAreaPanel = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACPanel();
            this.cancelButton = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACButton();
            this.saveButton = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACButton();
            this.runExcelCheckBox = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACCheckBox();
            this.selectFileNameButton = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACButton();
            this.fileTypeComboBox = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACComboBox();
            this.fileNameTextBox = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACTextBox();
            this.outputDirTextBox = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACTextBox();
            this.acLabel3 = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACLabel();
            this.acLabel2 = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACLabel();
            this.acLabel1 = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACLabel();
            this.messageBar = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACMessageBar();
            this.allAreaPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "Microsoft Excel ﾌﾞｯｸ(*.xls)|*.XLS|ﾃｷｽﾄﾌｧｲﾙ(*.txt)|*.TXT|CSVﾌｧｲﾙ(*.csv)|*.CSV|" +
                "すべてのﾌｧｲﾙ(*.*)|*.*";
            this.saveFileDialog.OverwritePrompt = false;
            this.saveFileDialog.Title = "切り出し先の指定";
            // 
            // allAreaPanel
            // 
            this.allAreaPanel.Controls.Add(this.cancelButton);
            this.allAreaPanel.Controls.Add(this.saveButton);
            this.allAreaPanel.Controls.Add(this.runExcelCheckBox);
            this.allAreaPanel.Controls.Add(this.selectFileNameButton);
            this.allAreaPanel.Controls.Add(this.fileTypeComboBox);
            this.allAreaPanel.Controls.Add(this.fileNameTextBox);
            this.allAreaPanel.Controls.Add(this.outputDirTextBox);
            this.allAreaPanel.Controls.Add(this.acLabel3);
            this.allAreaPanel.Controls.Add(this.acLabel2);
            this.allAreaPanel.Controls.Add(this.acLabel1);
            this.allAreaPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.allAreaPanel.Location = new System.Drawing.Point( 0, 0 );
            this.allAreaPanel.Name = "allAreaPanel";
            this.allAreaPanel.Size = new System.Drawing.Size(732, 167);
            this.allAreaPanel.TabIndex = 14;
            // 
            // cancelButton
            // 
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cancelButton.Location = new System.Drawing.Point(631, 129);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(89, 25);
            this.cancelButton.TabIndex = 13;
            this.cancelButton.Text = "ｷｬﾝｾﾙ";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // saveButton
            // 
            this.saveButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.saveButton.Location = new System.Drawing.Point(536, 129);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(89, 25);
            this.saveButton.TabIndex = 11;
            this.saveButton.Text = "保存";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // runExcelCheckBox
            // 
            this.runExcelCheckBox.AutoSize = true;
            this.runExcelCheckBox.Location = new System.Drawing.Point( 123, 102 );
            this.runExcelCheckBox.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.runExcelCheckBox.Name = "runExcelCheckBox";
            this.runExcelCheckBox.Size = new System.Drawing.Size(259, 20);
            this.runExcelCheckBox.TabIndex = 9;
            this.runExcelCheckBox.Text = "切り出し後、Excelを起動する。";
            this.runExcelCheckBox.UseVisualStyleBackColor = true;
            // 
            // selectFileNameButton
            // 
            this.selectFileNameButton.CausesValidation = false;
            this.selectFileNameButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.selectFileNameButton.Location = new System.Drawing.Point(656, 12);
            this.selectFileNameButton.Name = "selectFileNameButton";
            this.selectFileNameButton.Size = new System.Drawing.Size(64, 25);
            this.selectFileNameButton.TabIndex = 16;
            this.selectFileNameButton.Text = "参照";
            this.selectFileNameButton.UseVisualStyleBackColor = true;
            this.selectFileNameButton.Click += new System.EventHandler(this.selectFileNameButton_Click);
            // 
            // fileTypeComboBox
            // 
            this.fileTypeComboBox.FormattingEnabled = true;
            this.fileTypeComboBox.Items.AddRange(new object[] {
            "エクセル形式(*.xls)",
            "タブ区切りテキスト形式(*.txt)",
            "CSV形式(*.csv)"});
            this.fileTypeComboBox.Location = new System.Drawing.Point( 123, 70 );
            this.fileTypeComboBox.Name = "fileTypeComboBox";
            this.fileTypeComboBox.Size = new System.Drawing.Size(327, 24);
            this.fileTypeComboBox.TabIndex = 8;
            this.fileTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.fileTypeComboBox_SelectedIndexChanged);
            // 
            // fileNameTextBox
            // 
            this.fileNameTextBox.ImeMode = System.Windows.Forms.ImeMode.On;
            this.fileNameTextBox.Location = new System.Drawing.Point( 123, 41 );
            this.fileNameTextBox.Name = "fileNameTextBox";
            this.fileNameTextBox.Size = new System.Drawing.Size(526, 23);
            this.fileNameTextBox.TabIndex = 7;
            this.fileNameTextBox.ImeModeChanged += new System.EventHandler(this.fileNameTextBox_ImeModeChanged);
            this.fileNameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.fileNameTextBox_Validating);
            this.fileNameTextBox.Validated += new System.EventHandler(this.fileNameTextBox_Validated);
            // 
            // outputDirTextBox
            // 
            this.outputDirTextBox.Location = new System.Drawing.Point( 123, 12 );
            this.outputDirTextBox.Name = "outputDirTextBox";
            this.outputDirTextBox.Size = new System.Drawing.Size(526, 23);
            this.outputDirTextBox.TabIndex = 15;
            this.outputDirTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.outputDirTextBox_Validating);
            // 
            // acLabel3
            // 
            this.acLabel3.AutoSize = true;
            this.acLabel3.Location = new System.Drawing.Point( 12, 73 );
            this.acLabel3.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.acLabel3.Name = "acLabel3";
            this.acLabel3.Size = new System.Drawing.Size(105, 19);
            this.acLabel3.TabIndex = 14;
            this.acLabel3.Text = "切り出し形式";
            // 
            // acLabel2
            // 
            this.acLabel2.AutoSize = true;
            this.acLabel2.Location = new System.Drawing.Point( 12, 44 );
            this.acLabel2.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.acLabel2.Name = "acLabel2";
            this.acLabel2.Size = new System.Drawing.Size(88, 19);
            this.acLabel2.TabIndex = 12;
            this.acLabel2.Text = "ファイル名";
            // 
            // acLabel1
            // 
            this.acLabel1.AutoSize = true;
            this.acLabel1.Location = new System.Drawing.Point( 12, 15 );
            this.acLabel1.Name = "acLabel1";
            this.acLabel1.Size = new System.Drawing.Size(88, 19);
            this.acLabel1.TabIndex = 10;
            this.acLabel1.Text = "切り出し先";
            // 
            // messageBar
            // 
            this.messageBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.messageBar.ImageType = SELROTEC.ACLibrary.Windows.Forms.SSMessageBarImageType.Information;
            this.messageBar.Location = new System.Drawing.Point(0, 167);
            this.messageBar.Name = "messageBar";
            this.messageBar.Size = new System.Drawing.Size(732, 25);
            this.messageBar.TabIndex = 13;
            this.messageBar.Text = "切り出し先を指定してください。";
            // 
            // ACExportFileForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 8F, 16F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(732, 192);
            this.Controls.Add(this.allAreaPanel);
            this.Controls.Add(this.messageBar);
            this.Name = "ACExportFileForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "切り出し先の指定";
            this.Shown += new System.EventHandler(this.ACExportFileForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACExportFileForm_KeyDown);
            this.allAreaPanel.ResumeLayout(false);
            this.allAreaPanel.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion

        private ACMessageBar messageBar;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private ACPanel allAreaPanel;
        private ACButton cancelButton;
        private ACButton saveButton;
        private ACCheckBox runExcelCheckBox;
        private ACButton selectFileNameButton;
        private ACComboBox fileTypeComboBox;
        private ACTextBox fileNameTextBox;
        private ACTextBox outputDirTextBox;
        private ACLabel acLabel3;
        private ACLabel acLabel2;
        private ACLabel acLabel1;
	}
}
