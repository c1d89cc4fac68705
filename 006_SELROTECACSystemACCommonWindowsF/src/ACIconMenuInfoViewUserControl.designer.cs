namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    partial class ACIconMenuInfoViewUserControl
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

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.focusPanel = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACPanel();
            this.iconPictureBox = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACPictureBox();
            this.numberLabel = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACLabel();
            this.focusPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // focusPanel
            // 
            this.focusPanel.Controls.Add(this.iconPictureBox);
            this.focusPanel.Location = new System.Drawing.Point(0, 20);
            this.focusPanel.Margin = new System.Windows.Forms.Padding(0);
            this.focusPanel.Name = "focusPanel";
            this.focusPanel.Padding = new System.Windows.Forms.Padding(2);
            this.focusPanel.Size = new System.Drawing.Size(40, 40);
            this.focusPanel.TabIndex = 0;
            this.focusPanel.Click += new System.EventHandler(this.ChildControl_Click);
            // 
            // iconPictureBox
            // 
            this.iconPictureBox.BackColor = System.Drawing.Color.White;
            this.iconPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.iconPictureBox.Location = new System.Drawing.Point(2, 2);
            this.iconPictureBox.Margin = new System.Windows.Forms.Padding(5);
            this.iconPictureBox.Name = "iconPictureBox";
            this.iconPictureBox.Size = new System.Drawing.Size(36, 36);
            this.iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.iconPictureBox.TabIndex = 3;
            this.iconPictureBox.TabStop = false;
            this.iconPictureBox.Click += new System.EventHandler(this.ChildControl_Click);
            // 
            // numberLabel
            // 
            this.numberLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.numberLabel.Location = new System.Drawing.Point(0, 0);
            this.numberLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.numberLabel.Name = "numberLabel";
            this.numberLabel.Size = new System.Drawing.Size(40, 19);
            this.numberLabel.TabIndex = 2;
            this.numberLabel.Text = "No";
            this.numberLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.numberLabel.Click += new System.EventHandler(this.ChildControl_Click);
            // 
            // ACIconMenuInfoViewUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numberLabel);
            this.Controls.Add(this.focusPanel);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "ACIconMenuInfoViewUserControl";
            this.Size = new System.Drawing.Size(40, 61);
            this.Enter += new System.EventHandler(this.ACIconMenuInfoViewerUserControl_Enter);
            this.focusPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ACPanel focusPanel;
        private ACLabel numberLabel;
        private ACPictureBox iconPictureBox;
    }
}
