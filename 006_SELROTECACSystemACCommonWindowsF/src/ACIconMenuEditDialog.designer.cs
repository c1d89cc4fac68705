namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    partial class ACIconMenuEditDialog
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            this.acLabel1 = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACLabel();
            this.iconViewerPanel = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACPanel();
            this.iconViewer = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACIconMenuInfosViewer();
            this.messageBar = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACMessageBar();
            this.acGroupBox1 = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACGroupBox();
            this.titleTextBox = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACTextBox();
            this.filepathTextBox = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACTextBox();
            this.deleteButton = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACButton();
            this.okButton = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACButton();
            this.referenceButton = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACButton();
            this.acLabel4 = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACLabel();
            this.acLabel3 = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACLabel();
            this.acLabel2 = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACLabel();
            this.closeButton = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACButton();
            this.iconViewerPanel.SuspendLayout();
            this.acGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // acLabel1
            // 
            this.acLabel1.AutoSize = true;
            this.acLabel1.Location = new System.Drawing.Point(12, 15);
            this.acLabel1.Name = "acLabel1";
            this.acLabel1.Size = new System.Drawing.Size(368, 19);
            this.acLabel1.TabIndex = 0;
            this.acLabel1.Text = "１．編集するアイコンをクリックしてください。";
            // 
            // iconViewerPanel
            // 
            this.iconViewerPanel.AutoScroll = true;
            this.iconViewerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.iconViewerPanel.Controls.Add(this.iconViewer);
            this.iconViewerPanel.Location = new System.Drawing.Point(12, 37);
            this.iconViewerPanel.Name = "iconViewerPanel";
            this.iconViewerPanel.Size = new System.Drawing.Size(715, 103);
            this.iconViewerPanel.TabIndex = 1;
            this.iconViewerPanel.Enter += new System.EventHandler(this.iconViewerPanel_Enter);
            // 
            // iconViewer
            // 
            this.iconViewer.IconInterval = 10;
            this.iconViewer.Items = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACIconMenuInfo[0];
            this.iconViewer.Location = new System.Drawing.Point(3, 3);
            this.iconViewer.Name = "iconViewer";
            this.iconViewer.SelectedIndex = 0;
            this.iconViewer.Size = new System.Drawing.Size(722, 70);
            this.iconViewer.TabIndex = 2;
            this.iconViewer.TabStop = true;
            this.iconViewer.IndexChanged += new System.EventHandler<SELROTEC.ACSystem.ACCommon.Windows.Forms.ACIconMenuInfosViewerSelectedIndexChangedEventArgs>(this.iconViewer_IndexChanged);
            // 
            // messageBar
            // 
            this.messageBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.messageBar.ImageType = SELROTEC.ACLibrary.Windows.Forms.SSMessageBarImageType.Information;
            this.messageBar.Location = new System.Drawing.Point(0, 296);
            this.messageBar.Name = "messageBar";
            this.messageBar.Size = new System.Drawing.Size(739, 25);
            this.messageBar.TabIndex = 2;
            this.messageBar.Text = "編集するアイコンを選択してください。";
            // 
            // acGroupBox1
            // 
            this.acGroupBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.acGroupBox1.Controls.Add(this.titleTextBox);
            this.acGroupBox1.Controls.Add(this.filepathTextBox);
            this.acGroupBox1.Controls.Add(this.deleteButton);
            this.acGroupBox1.Controls.Add(this.okButton);
            this.acGroupBox1.Controls.Add(this.referenceButton);
            this.acGroupBox1.Controls.Add(this.acLabel4);
            this.acGroupBox1.Controls.Add(this.acLabel3);
            this.acGroupBox1.Controls.Add(this.acLabel2);
            this.acGroupBox1.Location = new System.Drawing.Point(12, 154);
            this.acGroupBox1.Name = "acGroupBox1";
            this.acGroupBox1.Size = new System.Drawing.Size(715, 100);
            this.acGroupBox1.TabIndex = 3;
            this.acGroupBox1.TabStop = false;
            // 
            // titleTextBox
            // 
            this.titleTextBox.Location = new System.Drawing.Point(84, 58);
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.Size = new System.Drawing.Size(428, 23);
            this.titleTextBox.TabIndex = 1;
            this.titleTextBox.TextChanged += new System.EventHandler(this.titleTextBox_TextChanged);
            this.titleTextBox.Enter += new System.EventHandler(this.titleTextBox_Enter);
            // 
            // filepathTextBox
            // 
            this.filepathTextBox.Location = new System.Drawing.Point(84, 26);
            this.filepathTextBox.Name = "filepathTextBox";
            this.filepathTextBox.Size = new System.Drawing.Size(428, 23);
            this.filepathTextBox.TabIndex = 0;
            this.filepathTextBox.TextChanged += new System.EventHandler(this.titleTextBox_TextChanged);
            this.filepathTextBox.Enter += new System.EventHandler(this.filepathTextBox_Enter);
            // 
            // deleteButton
            // 
            this.deleteButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.deleteButton.Location = new System.Drawing.Point(613, 57);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(89, 25);
            this.deleteButton.TabIndex = 4;
            this.deleteButton.Text = "削除";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // okButton
            // 
            this.okButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.okButton.Location = new System.Drawing.Point(518, 57);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(89, 25);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "ＯＫ";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // referenceButton
            // 
            this.referenceButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.referenceButton.Location = new System.Drawing.Point(518, 25);
            this.referenceButton.Name = "referenceButton";
            this.referenceButton.Size = new System.Drawing.Size(89, 25);
            this.referenceButton.TabIndex = 2;
            this.referenceButton.Text = "参照";
            this.referenceButton.UseVisualStyleBackColor = true;
            this.referenceButton.Click += new System.EventHandler(this.referenceButton_Click);
            // 
            // acLabel4
            // 
            this.acLabel4.AutoSize = true;
            this.acLabel4.Location = new System.Drawing.Point(6, 61);
            this.acLabel4.Name = "acLabel4";
            this.acLabel4.Size = new System.Drawing.Size(72, 19);
            this.acLabel4.TabIndex = 2;
            this.acLabel4.Text = "タイトル";
            // 
            // acLabel3
            // 
            this.acLabel3.AutoSize = true;
            this.acLabel3.Location = new System.Drawing.Point(6, 29);
            this.acLabel3.Name = "acLabel3";
            this.acLabel3.Size = new System.Drawing.Size(72, 19);
            this.acLabel3.TabIndex = 1;
            this.acLabel3.Text = "登録ﾌｧｲﾙ";
            // 
            // acLabel2
            // 
            this.acLabel2.AutoSize = true;
            this.acLabel2.Location = new System.Drawing.Point(6, 0);
            this.acLabel2.Name = "acLabel2";
            this.acLabel2.Size = new System.Drawing.Size(105, 19);
            this.acLabel2.TabIndex = 0;
            this.acLabel2.Text = "２．登録内容";
            // 
            // closeButton
            // 
            this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.closeButton.Location = new System.Drawing.Point(625, 262);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(89, 25);
            this.closeButton.TabIndex = 4;
            this.closeButton.Text = "終了";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // ACIconMenuEditDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(739, 321);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.acGroupBox1);
            this.Controls.Add(this.messageBar);
            this.Controls.Add(this.iconViewerPanel);
            this.Controls.Add(this.acLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ACIconMenuEditDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "アイコンの登録と削除";
            this.Load += new System.EventHandler(this.ACIconMenuEditDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACIconMenuEditDialog_KeyDown);
            this.iconViewerPanel.ResumeLayout(false);
            this.acGroupBox1.ResumeLayout(false);
            this.acGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private SELROTEC.ACSystem.ACCommon.Windows.Forms.ACLabel acLabel1;
        private SELROTEC.ACSystem.ACCommon.Windows.Forms.ACPanel iconViewerPanel;
        private ACIconMenuInfosViewer iconViewer;
        private ACMessageBar messageBar;
        private ACGroupBox acGroupBox1;
        private ACButton referenceButton;
        private ACLabel acLabel4;
        private ACLabel acLabel3;
        private ACLabel acLabel2;
        private ACButton deleteButton;
        private ACButton okButton;
        private ACButton closeButton;
        private ACTextBox titleTextBox;
        private ACTextBox filepathTextBox;
    }
}
