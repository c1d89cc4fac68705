namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	partial class ACSelEntryKanyoInputForm
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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
			this.acButton3 = new ACButton();
			this.okButton = new ACButton();
			this.acMessageBar1 = new ACMessageBar();
			this.kanyoNameTextBox = new ACTextBox();
			this.acLabel2 = new ACLabel();
			this.showListButton = new ACButton();
			this.kanyoCodeTextBox = new ACNumTextBox();
			this.acLabel1 = new ACLabel();
			this.SuspendLayout();
			// 
			// acButton3
			// 
			this.acButton3.CausesValidation = false;
			this.acButton3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.acButton3.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.acButton3.Location = new System.Drawing.Point(545, 98);
			this.acButton3.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
			this.acButton3.Name = "acButton3";
			this.acButton3.Size = new System.Drawing.Size(75, 25);
			this.acButton3.TabIndex = 7;
			this.acButton3.Text = "ｷｬﾝｾﾙ";
			this.acButton3.UseVisualStyleBackColor = true;
			// 
			// okButton
			// 
			this.okButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.okButton.Location = new System.Drawing.Point(464, 98);
			this.okButton.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 25);
			this.okButton.TabIndex = 6;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// acMessageBar1
			// 
			this.acMessageBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.acMessageBar1.ImageType = SELROTEC.ACLibrary.Windows.Forms.SSMessageBarImageType.Information;
			this.acMessageBar1.Location = new System.Drawing.Point(0, 140);
			this.acMessageBar1.Name = "acMessageBar1";
			this.acMessageBar1.Size = new System.Drawing.Size(632, 29);
			this.acMessageBar1.TabIndex = 5;
			this.acMessageBar1.Text = "関与先コードを入力してください。";
			// 
			// kanyoNameTextBox
			// 
			this.kanyoNameTextBox.Location = new System.Drawing.Point(124, 64);
			this.kanyoNameTextBox.Name = "kanyoNameTextBox";
			this.kanyoNameTextBox.Size = new System.Drawing.Size(496, 23);
			this.kanyoNameTextBox.TabIndex = 4;
			// 
			// acLabel2
			// 
			this.acLabel2.AutoSize = true;
			this.acLabel2.Location = new System.Drawing.Point(13, 67);
			this.acLabel2.Name = "acLabel2";
			this.acLabel2.Size = new System.Drawing.Size(39, 19);
			this.acLabel2.TabIndex = 3;
			this.acLabel2.Text = "商号";
			// 
			// showListButton
			// 
			this.showListButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.showListButton.Location = new System.Drawing.Point(194, 23);
			this.showListButton.Name = "showListButton";
			this.showListButton.Size = new System.Drawing.Size(75, 25);
			this.showListButton.TabIndex = 2;
			this.showListButton.Text = "一覧";
			this.showListButton.UseVisualStyleBackColor = true;
			this.showListButton.Click += new System.EventHandler(this.showListButton_Click);
			// 
			// kanyoCodeTextBox
			// 
			this.kanyoCodeTextBox.IntFormat = SELROTEC.ACLibrary.Windows.Forms.SSSeisuuFormat.None;
			this.kanyoCodeTextBox.Location = new System.Drawing.Point(124, 24);
			this.kanyoCodeTextBox.MaxDispLimit = 3;
			this.kanyoCodeTextBox.MaxIntLength = 3;
			this.kanyoCodeTextBox.MaxLength = 0;
			this.kanyoCodeTextBox.Name = "kanyoCodeTextBox";
			this.kanyoCodeTextBox.NegativeValueEnable = false;
			this.kanyoCodeTextBox.NumLimitMax = new decimal(new int[] {
			999,
			0,
			0,
			0});
			this.kanyoCodeTextBox.Size = new System.Drawing.Size(64, 23);
			this.kanyoCodeTextBox.TabIndex = 1;
			this.kanyoCodeTextBox.WordWrap = false;
			this.kanyoCodeTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.kanyoCodeTextBox_KeyDown);
			this.kanyoCodeTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.kanyoCodeTextBox_Validating);
			this.kanyoCodeTextBox.Validated += new System.EventHandler(this.kanyoCodeTextBox_Validated);
			// 
			// acLabel1
			// 
			this.acLabel1.AutoSize = true;
			this.acLabel1.Location = new System.Drawing.Point(13, 27);
			this.acLabel1.Name = "acLabel1";
			this.acLabel1.Size = new System.Drawing.Size(105, 19);
			this.acLabel1.TabIndex = 0;
			this.acLabel1.Text = "関与先コード";
			// 
			// ACSelEntryKanyoInputForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.ClientSize = new System.Drawing.Size(632, 169);
			this.Controls.Add(this.acButton3);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.acMessageBar1);
			this.Controls.Add(this.kanyoNameTextBox);
			this.Controls.Add(this.acLabel2);
			this.Controls.Add(this.showListButton);
			this.Controls.Add(this.kanyoCodeTextBox);
			this.Controls.Add(this.acLabel1);
			this.Name = "ACSelEntryKanyoInputForm";
			this.ShowInTaskbar = false;
			this.Text = "関与先コードの入力";
			this.Load += new System.EventHandler(this.ACClientInfSelForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private ACLabel acLabel1;
		private ACNumTextBox kanyoCodeTextBox;
		private ACButton showListButton;
		private ACLabel acLabel2;
		private ACTextBox kanyoNameTextBox;
		private ACMessageBar acMessageBar1;
		private ACButton okButton;
		private ACButton acButton3;
	}
}
