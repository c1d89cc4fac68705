namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using SELROTEC.ACSystem.ACCommon.BaseClass;
    using SELROTEC.ACSystem.ACCommon.Windows.Forms;
    #region ACForm
    /// <summary>
    /// 版数情報のフォーム
    /// </summary>
    internal class ACVersionDialogForm : SSFormBaseDialog
    {
        #region フィールド
        /// <summary>
        /// Bottomとラベルの間マージン　
        /// </summary>
        private static readonly int LABELMARGIN = 5;
        /// <summary>
        /// 著作権　
        /// </summary>
        private static readonly string COPYRIGHT = "Copyright(C) ";
        /// <summary>
        /// 右部マージン
        /// </summary>
        private static readonly int MARGINRIGHT = 5;
        /// <summary>
        /// 下部マージン
        /// </summary>
        private static readonly int MARGINBOTTOM = 5;

        private System.ComponentModel.IContainer components;
        private ACPictureBox iconPictureBox;
        private ACLabel systemNameLabel;
        private ACLabel versionStringLabel;
        private ACShapePanel acShapePanel1;
        private ACLabel copyrightLabel;
        /// <summary>
        /// Also the insertion point for AddLabel; its Top moves down with each added label and
        /// feeds the height calculation in Execute.
        /// </summary>
        private ACLabel extraMsgLabel;
        /// <summary>
        /// Its DialogResult is OK, so clicking it closes the modal dialog; anchored bottom-right,
        /// it follows the client area that Execute resizes.
        /// </summary>
        private ACButton okButton;
        #endregion フィールド

        #region コンストラクタ
        /// <summary>
        /// ACVersionDialogForm クラスのコンストラクタ
        /// </summary>
        public ACVersionDialogForm() : base()
        {
            this.InitializeComponent();
            this.systemNameLabel.Text = string.Empty;
            this.versionStringLabel.Text = string.Empty;
            this.copyrightLabel.Text = ACVersionDialogForm.COPYRIGHT;
            this.extraMsgLabel.Text = string.Empty;
        }
        #endregion コンストラクタ

        #region 公開メソッド
        #region フォームメソッド
        /// <summary>
        /// ラベルを追加します。
        /// </summary>
        /// <param name="str">テキスト</param>
        public void AddLabel(string str)
        {
            SELROTEC.ACSystem.ACCommon.Windows.Forms.ACLabel label = new SELROTEC.ACSystem.ACCommon.Windows.Forms.ACLabel();
            // The new label takes extraMsgLabel's current place, so labels appear top to bottom in
            // the order they are added.
            label.Location = new Point(this.extraMsgLabel.Left, this.extraMsgLabel.Top);
            label.AutoSize = true;
            label.Text = str;
            this.Controls.Add(label);
            // Example: with extraMsgLabel at Top 96 and a label 19 pixels high, extraMsgLabel
            // moves to 96 + 19 + 5 = 120.
            this.extraMsgLabel.Top = this.extraMsgLabel.Top + label.Height + ACVersionDialogForm.LABELMARGIN;
        }
        /// <summary>
        /// txtファイルの中身をエキストフィールドに記入していく
        /// </summary>
        /// <param name="fileName">メッセージを記入するファイル名を指定する。</param>
        public void PutMsgText(string fileName)
        {
            // Cleared first, so a missing file leaves no stale message and Execute uses the
            // shorter height.
            this.extraMsgLabel.Text = string.Empty;
            if (!File.Exists(fileName))
            {
                return;
            }
            // Reads the whole file as Shift_JIS, one element per line; read errors propagate to
            // the caller.
            string[] lines = File.ReadAllLines(fileName, Encoding.GetEncoding("shift-jis"));
            this.extraMsgLabel.Lines = lines;
        }
        /// <summary>
        /// 引数で受け取ったEXEファイルのアイコンパスを解凍し、画像にします。
        /// </summary>
        /// <param name="iconName">アイコンパスを解凍するファイル名を指定する。</param>
        /// <param name="index">指定したアイコン(0～)</param>
        public void PutAppIcon(string iconName, int index)
        {
            // A missing file returns early and leaves the current image unchanged.
            if (!File.Exists(iconName))
            {
                return;
            }
            Icon icon = GetIconFromFile(iconName, index);
            if (icon == null)
            {
                return;
            }
            // ToBitmap produces a separate image, so the icon can be disposed right afterwards.
            this.iconPictureBox.Image = icon.ToBitmap();
            icon.Dispose();
        }
        /// <summary>
        /// アプリケーションのアイコン
        /// </summary>
        /// <param name="icon">表示するアイコン</param>
        public void PutAppIcon(Icon icon)
        {
            // Null is ignored; the caller keeps ownership of the icon, which this overload never
            // disposes.
            if (icon == null)
            {
                return;
            }
            this.iconPictureBox.Image = icon.ToBitmap();
        }
        /// <summary>
        /// EXEファイルのアイコンパスを解凍する為にUnsafeNativeMethodsを使用しました。
        /// </summary>
        /// <param name="path">アイコンを取り出すファイル名</param>
        /// <param name="index">取り出すアイコン(0～)</param>
        /// <returns>取り出したアイコン。失敗した場合は null。</returns>
        private Icon GetIconFromFile(string path, int index)
        {
            try
            {
                IntPtr hSmall = IntPtr.Zero;
                IntPtr hLarge = IntPtr.Zero;
                // Requests one icon at the given index, filling both a large and a small handle.
                UnsafeNativeMethods.ExtractIconEx(path, index, out hLarge, out hSmall, 1);
                // Icon.FromHandle wraps the native handle without owning it, so the clone must
                // exist before the handles are destroyed below.
                Icon icon = (Icon)Icon.FromHandle(hLarge).Clone(); //必ずCloneを取る！
                UnsafeNativeMethods.DestroyIcon(hLarge);
                UnsafeNativeMethods.DestroyIcon(hSmall);
                return icon;
            }
            catch (Exception)
            {
                // Any exception yields null, so PutAppIcon keeps the current image.
                return null;
            }
        }
        #endregion フォームメソッド

        #endregion 公開メソッド

        #region 公開プロパティー
        /// <summary>
        /// システム名
        /// </summary>
        public string SystemName
        {
            get
            {
                return this.systemNameLabel.Text;
            }
            set
            {
                this.systemNameLabel.Text = value;
            }
        }
        /// <summary>
        /// バージョン名
        /// </summary>
        public string VersionString
        {
            get
            {
                return this.versionStringLabel.Text;
            }
            set
            {
                this.versionStringLabel.Text = value;
            }
        }
        /// <summary>
        /// 著作権
        /// </summary>
        public string Copyright
        {
            get
            {
                return this.copyrightLabel.Text;
            }
            set
            {
                this.copyrightLabel.Text = ACVersionDialogForm.COPYRIGHT + value;
            }
        }
        #endregion 公開プロパティー

        /// <summary>
        /// ダイアログボックスにして開く。
        /// </summary>
        /// <param name="owner">ダイアログを所有するウィンドウ。</param>
        public void Execute(IWin32Window owner)
        {
            int maxWidth = 0;
            // Only ACLabel controls count toward the width, including labels added by AddLabel;
            // the picture box and the line panel are not measured.
            foreach (Control control in this.Controls)
            {
                if (control is ACLabel)
                {
                    ACLabel label1 = control as ACLabel;
                    // Example: a label at Left 56 with Width 260 needs 56 + 260 + 5 = 321 pixels,
                    // which beats the designer width of 309.
                    maxWidth = Math.Max(label1.Left + label1.Width + ACVersionDialogForm.MARGINRIGHT, maxWidth);
                }
            }
            // The client width never drops below its current value.
            maxWidth = Math.Max(maxWidth, this.ClientSize.Width);
            // The height ends below extraMsgLabel's top when it has no text, otherwise below its
            // bottom, plus the OK button and twice the bottom margin. Example: Top 96, button
            // height 25 and no text give 96 + 25 + 10 = 131.
            int maxHeight = string.IsNullOrEmpty(this.extraMsgLabel.Text) ? this.extraMsgLabel.Top + this.okButton.Height + ACVersionDialogForm.MARGINBOTTOM * 2 : this.extraMsgLabel.Top + this.extraMsgLabel.Height + this.okButton.Height + ACVersionDialogForm.MARGINBOTTOM * 2;
            this.ClientSize = new Size(maxWidth, maxHeight);
            // Blocks until the dialog closes; the result is not returned and the form is not
            // disposed here.
            this.ShowDialog(owner);
        }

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
        /// Designer layout; the constructor later overwrites the placeholder label texts set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new ACButton();
            this.extraMsgLabel = new ACLabel();
            this.copyrightLabel = new ACLabel();
            this.acShapePanel1 = new ACShapePanel();
            this.versionStringLabel = new ACLabel();
            this.systemNameLabel = new ACLabel();
            this.iconPictureBox = new ACPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.okButton.Location = new System.Drawing.Point(225, 111);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(81, 25);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "ＯＫ";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // extraMsgLabel
            // 
            this.extraMsgLabel.AutoSize = true;
            this.extraMsgLabel.Location = new System.Drawing.Point(56, 96);
            this.extraMsgLabel.Name = "extraMsgLabel";
            this.extraMsgLabel.Size = new System.Drawing.Size(72, 19);
            this.extraMsgLabel.TabIndex = 5;
            this.extraMsgLabel.Text = "ExtraMsg";
            // 
            // copyrightLabel
            // 
            this.copyrightLabel.AutoSize = true;
            this.copyrightLabel.Location = new System.Drawing.Point(56, 72);
            this.copyrightLabel.Name = "copyrightLabel";
            this.copyrightLabel.Size = new System.Drawing.Size(105, 19);
            this.copyrightLabel.TabIndex = 4;
            this.copyrightLabel.Text = "Copyright(C)";
            // 
            // acShapePanel1
            // 
            this.acShapePanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.acShapePanel1.Location = new System.Drawing.Point(56, 60);
            this.acShapePanel1.Name = "acShapePanel1";
            this.acShapePanel1.Shape = SELROTEC.ACLibrary.Windows.Forms.SSShapeType.HLine;
            this.acShapePanel1.Size = new System.Drawing.Size(250, 10);
            this.acShapePanel1.TabIndex = 3;
            // 
            // versionStringLabel
            // 
            this.versionStringLabel.AutoSize = true;
            this.versionStringLabel.Location = new System.Drawing.Point(56, 32);
            this.versionStringLabel.Name = "versionStringLabel";
            this.versionStringLabel.Size = new System.Drawing.Size(113, 19);
            this.versionStringLabel.TabIndex = 2;
            this.versionStringLabel.Text = "VersionString";
            // 
            // systemNameLabel
            // 
            this.systemNameLabel.AutoSize = true;
            this.systemNameLabel.Location = new System.Drawing.Point(56, 8);
            this.systemNameLabel.Name = "systemNameLabel";
            this.systemNameLabel.Size = new System.Drawing.Size(88, 19);
            this.systemNameLabel.TabIndex = 1;
            this.systemNameLabel.Text = "SystemName";
            // 
            // iconPictureBox
            // 
            this.iconPictureBox.Location = new System.Drawing.Point(8, 8);
            this.iconPictureBox.Name = "iconPictureBox";
            this.iconPictureBox.Size = new System.Drawing.Size(32, 32);
            this.iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.iconPictureBox.TabIndex = 0;
            this.iconPictureBox.TabStop = false;
            // 
            // ACVersionDialogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(309, 139);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.extraMsgLabel);
            this.Controls.Add(this.copyrightLabel);
            this.Controls.Add(this.acShapePanel1);
            this.Controls.Add(this.versionStringLabel);
            this.Controls.Add(this.systemNameLabel);
            this.Controls.Add(this.iconPictureBox);
            this.Name = "ACVersionDialogForm";
            this.ShowInTaskbar = false;
            this.Text = "版数情報";
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion InitializeComponent

        #endregion Windows フォーム デザイナで生成されたコード
    }
    #endregion ACForm
}
