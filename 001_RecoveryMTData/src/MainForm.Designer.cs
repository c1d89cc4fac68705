namespace RecoveryMTData
{
  partial class MainForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.buttonRun = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.buttonClose = new System.Windows.Forms.Button();
      this.buttonDetail = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // buttonRun
      // 
      this.buttonRun.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
      this.buttonRun.Location = new System.Drawing.Point(510, 254);
      this.buttonRun.Name = "buttonRun";
      this.buttonRun.Size = new System.Drawing.Size(132, 25);
      this.buttonRun.TabIndex = 0;
      this.buttonRun.Text = "復旧処理実行";
      this.buttonRun.UseVisualStyleBackColor = true;
      this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
      // 
      // label1
      // 
      this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
      this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.label1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold);
      this.label1.Location = new System.Drawing.Point(12, 20);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(711, 48);
      this.label1.TabIndex = 1;
      this.label1.Text = "label1";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // label2
      // 
      this.label2.BackColor = System.Drawing.SystemColors.Window;
      this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.label2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
      this.label2.Location = new System.Drawing.Point(12, 66);
      this.label2.Margin = new System.Windows.Forms.Padding(3);
      this.label2.Name = "label2";
      this.label2.Padding = new System.Windows.Forms.Padding(10);
      this.label2.Size = new System.Drawing.Size(711, 150);
      this.label2.TabIndex = 2;
      this.label2.Text = "label2";
      // 
      // buttonClose
      // 
      this.buttonClose.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
      this.buttonClose.Location = new System.Drawing.Point(648, 254);
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Size = new System.Drawing.Size(75, 25);
      this.buttonClose.TabIndex = 3;
      this.buttonClose.Text = "閉じる";
      this.buttonClose.UseVisualStyleBackColor = true;
      this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
      // 
      // buttonDetail
      // 
      this.buttonDetail.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
      this.buttonDetail.Location = new System.Drawing.Point(12, 252);
      this.buttonDetail.Name = "buttonDetail";
      this.buttonDetail.Size = new System.Drawing.Size(173, 25);
      this.buttonDetail.TabIndex = 4;
      this.buttonDetail.Text = "障害の詳細はこちら";
      this.buttonDetail.UseVisualStyleBackColor = true;
      this.buttonDetail.Click += new System.EventHandler(this.buttonDetail_Click);
      // 
      // MainForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(739, 291);
      this.ControlBox = false;
      this.Controls.Add(this.buttonDetail);
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.buttonRun);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "MainForm";
      this.Text = "障害復旧プログラム";
      this.Load += new System.EventHandler(this.MainForm_Load);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Button buttonRun;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button buttonClose;
    private System.Windows.Forms.Button buttonDetail;
  }
}
