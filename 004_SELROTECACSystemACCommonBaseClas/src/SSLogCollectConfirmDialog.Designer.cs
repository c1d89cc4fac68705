namespace SELROTEC.ACSystem.ACCommon.BaseClass
{
    internal partial class SSLogCollectConfirmDialog
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ssPanel1 = new SELROTEC.ACLibrary.Windows.Forms.SSPanel();
            this.ssLabel1 = new SELROTEC.ACLibrary.Windows.Forms.SSLabel();
            this.systemNameTextBox = new SELROTEC.ACLibrary.Windows.Forms.SSTextBox();
            this.purposeTextBox1 = new SELROTEC.ACLibrary.Windows.Forms.SSTextBox();
            this.purposeTextBox2 = new SELROTEC.ACLibrary.Windows.Forms.SSTextBox();
            this.ssLabel3 = new SELROTEC.ACLibrary.Windows.Forms.SSLabel();
            this.ssLabel2 = new SELROTEC.ACLibrary.Windows.Forms.SSLabel();
            this.ssPanel2 = new SELROTEC.ACLibrary.Windows.Forms.SSPanel();
            this.ssLabel5 = new SELROTEC.ACLibrary.Windows.Forms.SSLabel();
            this.ssLabel4 = new SELROTEC.ACLibrary.Windows.Forms.SSLabel();
            this.todayTextBox = new SELROTEC.ACLibrary.Windows.Forms.SSTextBox();
            this.operatorTextBox = new SELROTEC.ACLibrary.Windows.Forms.SSTextBox();
            this.ssPanel3 = new SELROTEC.ACLibrary.Windows.Forms.SSPanel();
            this.ssLabel6 = new SELROTEC.ACLibrary.Windows.Forms.SSLabel();
            this.ssPanel4 = new SELROTEC.ACLibrary.Windows.Forms.SSPanel();
            this.ssLabel7 = new SELROTEC.ACLibrary.Windows.Forms.SSLabel();
            this.ssPanel5 = new SELROTEC.ACLibrary.Windows.Forms.SSPanel();
            this.ssLabel8 = new SELROTEC.ACLibrary.Windows.Forms.SSLabel();
            this.explanationButton = new SELROTEC.ACLibrary.Windows.Forms.SSButton();
            this.okButton = new SELROTEC.ACLibrary.Windows.Forms.SSButton();
            this.ssMessageBar1 = new SELROTEC.ACLibrary.Windows.Forms.SSMessageBar();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.remarksPanel = new SELROTEC.ACLibrary.Windows.Forms.SSPanel();
            this.remarksTextBox = new SELROTEC.ACLibrary.Windows.Forms.SSTextBox();
            this.ssPanel1.SuspendLayout();
            this.ssPanel2.SuspendLayout();
            this.ssPanel3.SuspendLayout();
            this.ssPanel4.SuspendLayout();
            this.ssPanel5.SuspendLayout();
            this.remarksPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ssPanel1
            // 
            this.ssPanel1.BackColor = System.Drawing.Color.Teal;
            this.ssPanel1.Controls.Add(this.ssLabel1);
            this.ssPanel1.Location = new System.Drawing.Point(20, 69);
            this.ssPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.ssPanel1.Name = "ssPanel1";
            this.ssPanel1.Size = new System.Drawing.Size(100, 23);
            this.ssPanel1.TabIndex = 0;
            // 
            // ssLabel1
            // 
            this.ssLabel1.AutoSize = true;
            this.ssLabel1.ForeColor = System.Drawing.Color.White;
            this.ssLabel1.Location = new System.Drawing.Point(6, 3);
            this.ssLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ssLabel1.Name = "ssLabel1";
            this.ssLabel1.Size = new System.Drawing.Size(88, 19);
            this.ssLabel1.TabIndex = 0;
            this.ssLabel1.Text = "システム名";
            // 
            // systemNameTextBox
            // 
            this.systemNameTextBox.Enabled = false;
            this.systemNameTextBox.Location = new System.Drawing.Point(120, 69);
            this.systemNameTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.systemNameTextBox.Name = "systemNameTextBox";
            this.systemNameTextBox.Size = new System.Drawing.Size(450, 23);
            this.systemNameTextBox.TabIndex = 1;
            // 
            // purposeTextBox1
            // 
            this.purposeTextBox1.ImeMode = System.Windows.Forms.ImeMode.On;
            this.purposeTextBox1.Location = new System.Drawing.Point(120, 93);
            this.purposeTextBox1.Margin = new System.Windows.Forms.Padding(4);
            this.purposeTextBox1.Name = "purposeTextBox1";
            this.purposeTextBox1.Size = new System.Drawing.Size(450, 23);
            this.purposeTextBox1.TabIndex = 2;
            // 
            // purposeTextBox2
            // 
            this.purposeTextBox2.ImeMode = System.Windows.Forms.ImeMode.On;
            this.purposeTextBox2.Location = new System.Drawing.Point(120, 116);
            this.purposeTextBox2.Margin = new System.Windows.Forms.Padding(4);
            this.purposeTextBox2.Name = "purposeTextBox2";
            this.purposeTextBox2.Size = new System.Drawing.Size(450, 23);
            this.purposeTextBox2.TabIndex = 3;
            // 
            // ssLabel3
            // 
            this.ssLabel3.AutoSize = true;
            this.ssLabel3.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ssLabel3.Location = new System.Drawing.Point(20, 32);
            this.ssLabel3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ssLabel3.Name = "ssLabel3";
            this.ssLabel3.Size = new System.Drawing.Size(448, 19);
            this.ssLabel3.TabIndex = 2;
            this.ssLabel3.Text = "当システムでは、操作情報を自動的に記録させていただきます。";
            // 
            // ssLabel2
            // 
            this.ssLabel2.AutoSize = true;
            this.ssLabel2.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ssLabel2.Location = new System.Drawing.Point(20, 12);
            this.ssLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ssLabel2.Name = "ssLabel2";
            this.ssLabel2.Size = new System.Drawing.Size(484, 19);
            this.ssLabel2.TabIndex = 1;
            this.ssLabel2.Text = "パイロットユーザにご協力いただきまして、誠にありがとうございます。";
            // 
            // ssPanel2
            // 
            this.ssPanel2.BackColor = System.Drawing.Color.Teal;
            this.ssPanel2.Controls.Add(this.ssLabel5);
            this.ssPanel2.Controls.Add(this.ssLabel4);
            this.ssPanel2.Location = new System.Drawing.Point(20, 93);
            this.ssPanel2.Margin = new System.Windows.Forms.Padding(4);
            this.ssPanel2.Name = "ssPanel2";
            this.ssPanel2.Size = new System.Drawing.Size(100, 46);
            this.ssPanel2.TabIndex = 9;
            // 
            // ssLabel5
            // 
            this.ssLabel5.AutoSize = true;
            this.ssLabel5.ForeColor = System.Drawing.Color.White;
            this.ssLabel5.Location = new System.Drawing.Point(14, 21);
            this.ssLabel5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ssLabel5.Name = "ssLabel5";
            this.ssLabel5.Size = new System.Drawing.Size(72, 19);
            this.ssLabel5.TabIndex = 1;
            this.ssLabel5.Text = "処理目的";
            // 
            // ssLabel4
            // 
            this.ssLabel4.AutoSize = true;
            this.ssLabel4.ForeColor = System.Drawing.Color.White;
            this.ssLabel4.Location = new System.Drawing.Point(14, 3);
            this.ssLabel4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ssLabel4.Name = "ssLabel4";
            this.ssLabel4.Size = new System.Drawing.Size(72, 19);
            this.ssLabel4.TabIndex = 0;
            this.ssLabel4.Text = "今 回 の";
            // 
            // todayTextBox
            // 
            this.todayTextBox.Enabled = false;
            this.todayTextBox.Location = new System.Drawing.Point(120, 140);
            this.todayTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.todayTextBox.MaxLength = 25;
            this.todayTextBox.Name = "todayTextBox";
            this.todayTextBox.Size = new System.Drawing.Size(450, 23);
            this.todayTextBox.TabIndex = 4;
            // 
            // operatorTextBox
            // 
            this.operatorTextBox.ImeMode = System.Windows.Forms.ImeMode.On;
            this.operatorTextBox.Location = new System.Drawing.Point(120, 164);
            this.operatorTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.operatorTextBox.MaxLength = 25;
            this.operatorTextBox.Name = "operatorTextBox";
            this.operatorTextBox.Size = new System.Drawing.Size(450, 23);
            this.operatorTextBox.TabIndex = 5;
            // 
            // ssPanel3
            // 
            this.ssPanel3.BackColor = System.Drawing.Color.Teal;
            this.ssPanel3.Controls.Add(this.ssLabel6);
            this.ssPanel3.Location = new System.Drawing.Point(20, 140);
            this.ssPanel3.Margin = new System.Windows.Forms.Padding(4);
            this.ssPanel3.Name = "ssPanel3";
            this.ssPanel3.Size = new System.Drawing.Size(100, 23);
            this.ssPanel3.TabIndex = 12;
            // 
            // ssLabel6
            // 
            this.ssLabel6.AutoSize = true;
            this.ssLabel6.ForeColor = System.Drawing.Color.White;
            this.ssLabel6.Location = new System.Drawing.Point(25, 3);
            this.ssLabel6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ssLabel6.Name = "ssLabel6";
            this.ssLabel6.Size = new System.Drawing.Size(55, 19);
            this.ssLabel6.TabIndex = 0;
            this.ssLabel6.Text = "日\u3000付";
            // 
            // ssPanel4
            // 
            this.ssPanel4.BackColor = System.Drawing.Color.Teal;
            this.ssPanel4.Controls.Add(this.ssLabel7);
            this.ssPanel4.Location = new System.Drawing.Point(20, 164);
            this.ssPanel4.Margin = new System.Windows.Forms.Padding(4);
            this.ssPanel4.Name = "ssPanel4";
            this.ssPanel4.Size = new System.Drawing.Size(100, 23);
            this.ssPanel4.TabIndex = 13;
            // 
            // ssLabel7
            // 
            this.ssLabel7.AutoSize = true;
            this.ssLabel7.ForeColor = System.Drawing.Color.White;
            this.ssLabel7.Location = new System.Drawing.Point(25, 3);
            this.ssLabel7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ssLabel7.Name = "ssLabel7";
            this.ssLabel7.Size = new System.Drawing.Size(55, 19);
            this.ssLabel7.TabIndex = 0;
            this.ssLabel7.Text = "担当者";
            // 
            // ssPanel5
            // 
            this.ssPanel5.BackColor = System.Drawing.Color.Teal;
            this.ssPanel5.Controls.Add(this.ssLabel8);
            this.ssPanel5.Location = new System.Drawing.Point(20, 188);
            this.ssPanel5.Margin = new System.Windows.Forms.Padding(4);
            this.ssPanel5.Name = "ssPanel5";
            this.ssPanel5.Size = new System.Drawing.Size(100, 69);
            this.ssPanel5.TabIndex = 15;
            // 
            // ssLabel8
            // 
            this.ssLabel8.AutoSize = true;
            this.ssLabel8.ForeColor = System.Drawing.Color.White;
            this.ssLabel8.Location = new System.Drawing.Point(25, 25);
            this.ssLabel8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ssLabel8.Name = "ssLabel8";
            this.ssLabel8.Size = new System.Drawing.Size(55, 19);
            this.ssLabel8.TabIndex = 1;
            this.ssLabel8.Text = "備\u3000考";
            // 
            // explanationButton
            // 
            this.explanationButton.BackColor = System.Drawing.Color.Yellow;
            this.explanationButton.ForeColor = System.Drawing.Color.Blue;
            this.explanationButton.Location = new System.Drawing.Point(517, 32);
            this.explanationButton.Name = "explanationButton";
            this.explanationButton.Size = new System.Drawing.Size(53, 26);
            this.explanationButton.TabIndex = 8;
            this.explanationButton.Text = "解説";
            this.explanationButton.UseVisualStyleBackColor = false;
            this.explanationButton.Click += new System.EventHandler(this.explanationButton_Click);
            // 
            // okButton
            // 
            this.okButton.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.okButton.Location = new System.Drawing.Point(468, 268);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(102, 29);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "ＯＫ";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // ssMessageBar1
            // 
            this.ssMessageBar1.ImageType = SELROTEC.ACLibrary.Windows.Forms.SSMessageBarImageType.Information;
            this.ssMessageBar1.Location = new System.Drawing.Point(20, 308);
            this.ssMessageBar1.Name = "ssMessageBar1";
            this.ssMessageBar1.Size = new System.Drawing.Size(550, 23);
            this.ssMessageBar1.TabIndex = 18;
            this.ssMessageBar1.Text = "今回の処理目的を入力してください。";
            // 
            // notifyIcon
            // 
            this.notifyIcon.Text = "notifyIcon";
            this.notifyIcon.Visible = true;
            // 
            // remarksPanel
            // 
            this.remarksPanel.Controls.Add(this.remarksTextBox);
            this.remarksPanel.Location = new System.Drawing.Point(120, 188);
            this.remarksPanel.Name = "remarksPanel";
            this.remarksPanel.Size = new System.Drawing.Size(450, 69);
            this.remarksPanel.TabIndex = 6;
            // 
            // remarksTextBox
            // 
            this.remarksTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.remarksTextBox.ImeMode = System.Windows.Forms.ImeMode.On;
            this.remarksTextBox.Location = new System.Drawing.Point(0, 0);
            this.remarksTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.remarksTextBox.MaxLength = 81;
            this.remarksTextBox.Multiline = true;
            this.remarksTextBox.Name = "remarksTextBox";
            this.remarksTextBox.Size = new System.Drawing.Size(450, 69);
            this.remarksTextBox.TabIndex = 7;
            // 
            // SSLogCollectConfirmDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 343);
            this.Controls.Add(this.remarksPanel);
            this.Controls.Add(this.ssMessageBar1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.explanationButton);
            this.Controls.Add(this.ssPanel5);
            this.Controls.Add(this.ssPanel4);
            this.Controls.Add(this.ssPanel3);
            this.Controls.Add(this.operatorTextBox);
            this.Controls.Add(this.todayTextBox);
            this.Controls.Add(this.ssPanel2);
            this.Controls.Add(this.purposeTextBox2);
            this.Controls.Add(this.purposeTextBox1);
            this.Controls.Add(this.systemNameTextBox);
            this.Controls.Add(this.ssLabel3);
            this.Controls.Add(this.ssLabel2);
            this.Controls.Add(this.ssPanel1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "SSLogCollectConfirmDialog";
            this.Text = "今回の処理目的の入力";
            this.Load += new System.EventHandler(this.SSLogCollectConfirmDialog_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SSLogCollectConfirmDialog_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SSLogCollectConfirmDialog_KeyDown);
            this.ssPanel1.ResumeLayout(false);
            this.ssPanel1.PerformLayout();
            this.ssPanel2.ResumeLayout(false);
            this.ssPanel2.PerformLayout();
            this.ssPanel3.ResumeLayout(false);
            this.ssPanel3.PerformLayout();
            this.ssPanel4.ResumeLayout(false);
            this.ssPanel4.PerformLayout();
            this.ssPanel5.ResumeLayout(false);
            this.ssPanel5.PerformLayout();
            this.remarksPanel.ResumeLayout(false);
            this.remarksPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private SELROTEC.ACLibrary.Windows.Forms.SSPanel ssPanel1;
        private SELROTEC.ACLibrary.Windows.Forms.SSLabel ssLabel1;
        private SELROTEC.ACLibrary.Windows.Forms.SSTextBox systemNameTextBox;
        private SELROTEC.ACLibrary.Windows.Forms.SSTextBox purposeTextBox1;
        private SELROTEC.ACLibrary.Windows.Forms.SSTextBox purposeTextBox2;
        private SELROTEC.ACLibrary.Windows.Forms.SSLabel ssLabel3;
        private SELROTEC.ACLibrary.Windows.Forms.SSLabel ssLabel2;
        private SELROTEC.ACLibrary.Windows.Forms.SSPanel ssPanel2;
        private SELROTEC.ACLibrary.Windows.Forms.SSLabel ssLabel5;
        private SELROTEC.ACLibrary.Windows.Forms.SSLabel ssLabel4;
        private SELROTEC.ACLibrary.Windows.Forms.SSTextBox todayTextBox;
        private SELROTEC.ACLibrary.Windows.Forms.SSTextBox operatorTextBox;
        private SELROTEC.ACLibrary.Windows.Forms.SSPanel ssPanel3;
        private SELROTEC.ACLibrary.Windows.Forms.SSLabel ssLabel6;
        private SELROTEC.ACLibrary.Windows.Forms.SSPanel ssPanel4;
        private SELROTEC.ACLibrary.Windows.Forms.SSLabel ssLabel7;
        private SELROTEC.ACLibrary.Windows.Forms.SSPanel ssPanel5;
        private SELROTEC.ACLibrary.Windows.Forms.SSLabel ssLabel8;
        private SELROTEC.ACLibrary.Windows.Forms.SSButton explanationButton;
        private SELROTEC.ACLibrary.Windows.Forms.SSButton okButton;
        private SELROTEC.ACLibrary.Windows.Forms.SSMessageBar ssMessageBar1;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private SELROTEC.ACLibrary.Windows.Forms.SSPanel remarksPanel;
        private SELROTEC.ACLibrary.Windows.Forms.SSTextBox remarksTextBox;
    }
}
