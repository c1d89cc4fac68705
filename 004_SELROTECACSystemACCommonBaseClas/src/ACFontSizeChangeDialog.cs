/*
 * Shows a modal dialog where the user picks an application font size (小, 標準, 大 or 特大), a font
 * weight and a window size mode, and saves those choices as settings on SSFormControl.FormControl.
 * Construction builds the controls and enables 大 and 特大 only when some screen is large enough.
 * Execute then preselects the options from its arguments and shows or hides the optional 小 option,
 * its warning button and the weight group according to three properties, so those properties must
 * be set before Execute is called. Only an OK result writes the choices back; Load centres the OK
 * and Cancel buttons.
 */
namespace SELROTEC.ACSystem.ACCommon.BaseClass
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 文字サイズとウィンドウの表示サイズを変更するためのクラスです。
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Obsolete のため対象外")]
    internal class ACFontSizeChangeDialog : SSFormBaseDialog
    {
        /// <summary>
        /// "文字サイズ小"の表示可否
        /// </summary>
        private bool _fontSizeSmallVisible = false;

        /// <summary>
        /// "文字の太さ変更"の表示可否
        /// </summary>
        private bool _fontStyleBoldVisible = false;

        /// <summary>
        /// "文字サイズ小"を選択した場合の注意喚起用ファイル名
        /// </summary>
        private string _fontSizeSmallWarningFile = "";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.RadioButton fontSmallRadioButton;
        private System.Windows.Forms.RadioButton fontNormalRadioButton;
        private System.Windows.Forms.RadioButton fontLargeRadioButton;
        private System.Windows.Forms.RadioButton fontXLargeRadioButton;
        private System.Windows.Forms.RadioButton windowNormalRadioButton;
        private System.Windows.Forms.RadioButton windowMaximizeRadioButton;
        private System.Windows.Forms.Button fontSizeSmallWarningButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        /// <summary>
        /// The 標準 option of the weight group, distinct from fontNormalRadioButton in the size
        /// group; Execute reads fontBoldRadioButton to get the weight.
        /// </summary>
        private System.Windows.Forms.RadioButton fontNomalRadioButton;
        private System.Windows.Forms.RadioButton fontBoldRadioButton;
        private System.Windows.Forms.Panel fontStylePanel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ACFontSizeChangeDialog"/> class.
        /// </summary>
        private ACFontSizeChangeDialog()
        {
            this.InitializeComponent();
            this.FontSizeSmallVisible = false;
            this.FontStyleBoldVisible = false;
            this.FontSizeSmallWarningFile = string.Empty;
            this.SetFontSizeChangeRadioButtonEnable();
        }

        /// <summary>
        /// このダイアログボックスを所有できるウィンドウを取得します。
        /// </summary>
        public object OwnerControl
        {
            get;
            private set;
        }

        /// <summary>
        /// 設定ダイアログに文字サイズ小を表示するかどうかを指定します。
        /// </summary>
        [DefaultValue(false)]
        [Description("設定ダイアログに文字サイズ小を表示するかどうかを指定します。")]
        [Browsable(true)]
        public bool FontSizeSmallVisible
        {
            get
            {
                return _fontSizeSmallVisible;
            }

            set
            {
                _fontSizeSmallVisible = value;
            }
        }

        /// <summary>
        /// 設定ダイアログに文字の太さ設定を表示するかどうかを指定します。
        /// </summary>
        [DefaultValue(false)]
        [Description("設定ダイアログに文字の太さ設定を表示するかどうかを指定します。")]
        [Browsable(true)]
        public bool FontStyleBoldVisible
        {
            get
            {
                return _fontStyleBoldVisible;
            }

            set
            {
                _fontStyleBoldVisible = value;
            }
        }

        /// <summary>
        /// 文字サイズ小にした場合の注意告知を記載したファイルを指定します。
        /// </summary>
        [DefaultValue("")]
        [Description("文字サイズ小にした場合の注意告知を記載したファイルを指定します。")]
        [Browsable(true)]
        public string FontSizeSmallWarningFile
        {
            get
            {
                return _fontSizeSmallWarningFile;
            }

            set
            {
                _fontSizeSmallWarningFile = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ACFontSizeChangeDialog"/> class.
        /// </summary>
        /// <param name="ownerControl">親コントロール</param>
        public ACFontSizeChangeDialog(object ownerControl)
        {
            InitializeComponent();

            // Execute later casts this with "as Control", so an owner that is not a Control
            // reaches ShowDialog as null.
            this.OwnerControl = ownerControl;
            // Enablement is decided here, once per instance, from the screens present at
            // construction time, not when Execute runs.
            this.SetFontSizeChangeRadioButtonEnable();
        }

        /// <summary>
        /// Disables 大 and 特大, then re-enables each one if any screen meets its size threshold. The
        /// thresholds are scaled by the ratio of CurrentAutoScaleDimensions to the 8x16 design
        /// dimensions. With a ratio of 1, 大 needs 1280x900 and 特大 needs 1400x1050. With (10,20) the
        /// ratio is 1.25, so 大 needs 1600x1125 and 特大 needs 1750x1312.5.
        /// </summary>
        private void SetFontSizeChangeRadioButtonEnable()
        {
            fontLargeRadioButton.Enabled = false;
            fontXLargeRadioButton.Enabled = false;
            SizeF scale = this.CurrentAutoScaleDimensions;
            SizeF pixel = new SizeF(scale.Width / 8, this.CurrentAutoScaleDimensions.Height / 16);

            foreach (Screen screen in Screen.AllScreens)
            {
                Rectangle bounds = screen.Bounds;
                // The |= means one qualifying screen is enough, and a later smaller screen cannot
                // turn the option off again.
                fontLargeRadioButton.Enabled |= ((bounds.Width >= 1280 * pixel.Width) && (bounds.Height >= 900 * pixel.Height));
                fontXLargeRadioButton.Enabled |= ((bounds.Width >= 1400 * pixel.Width) && (bounds.Height >= 1050 * pixel.Height));
            }
        }

        /// <summary>
        /// 文字サイズとウィンドウサイズの変更ダイアログでキー入力イベントが発生した場合の処理を行ないます。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void FontSizeChangeDialog_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // Enter moves focus to the next tab stop, searching forward into nested
                    // controls. Because wrap is false, focus does not return to the first control
                    // after the last.
                    this.SelectNextControl(this.ActiveControl, true, true, true, false);
                    break;

                default:
                    break;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "対象外")]
        public DialogResult Execute(SSFormControl.ApplicationFontSizes fontSize, bool isMaximizeWindow, bool useBoldStyle)
        {
            // Any value other than Small, Large or ExtraLarge, Normal included, selects 標準.
            switch (fontSize)
            {
                case SSFormControl.ApplicationFontSizes.Small: { fontSmallRadioButton.Checked = true; break; }
                case SSFormControl.ApplicationFontSizes.Large: { fontLargeRadioButton.Checked = true; break; }
                case SSFormControl.ApplicationFontSizes.ExtraLarge: { fontXLargeRadioButton.Checked = true; break; }
                default: { fontNormalRadioButton.Checked = true; break; }
            }

            // The warning button appears only when 小 is shown and a warning file name is set; when
            // 小 is hidden, its warning button is hidden too.
            if (this.FontSizeSmallVisible)
            {
                fontSmallRadioButton.Visible = true;
                if (!(string.IsNullOrEmpty(this.FontSizeSmallWarningFile)))
                {
                    fontSizeSmallWarningButton.Visible = true;
                }
                else
                {
                    fontSizeSmallWarningButton.Visible = false;
                }
            }
            else
            {
                fontSmallRadioButton.Visible = false;
                fontSizeSmallWarningButton.Visible = false;
            }

            fontStylePanel.Visible = this.FontStyleBoldVisible;

            // When the incoming size was Small but 小 is hidden, the selection falls back to 標準, so
            // an OK result writes Normal rather than Small.
            if (fontSmallRadioButton.Checked && !this.FontSizeSmallVisible)
            {
                fontNormalRadioButton.Checked = true;
            }

            // The two window buttons share a container, so checking 最大化 clears the other. A false
            // value leaves the designer default, 自動表示, checked.
            windowMaximizeRadioButton.Checked = isMaximizeWindow;

            if (useBoldStyle)
            {
                fontBoldRadioButton.Checked = true;
            }
            else
            {
                fontNomalRadioButton.Checked = true;
            }

            DialogResult result;
            // Blocks until the dialog closes. OK comes from okButton's DialogResult, while Cancel
            // or closing the window returns a different result and no settings are written.
            result = this.ShowDialog(this.OwnerControl as Control);

            if (result == DialogResult.OK)
            {
                // Stays Normal unless 小, 大 or 特大 is checked.
                SSFormControl.ApplicationFontSizes applicationFontSizeType = SSFormControl.ApplicationFontSizes.Normal;

                if (fontSmallRadioButton.Checked)
                {
                    applicationFontSizeType = SSFormControl.ApplicationFontSizes.Small;
                }
                else if (fontLargeRadioButton.Checked)
                {
                    applicationFontSizeType = SSFormControl.ApplicationFontSizes.Large;
                }
                else if (fontXLargeRadioButton.Checked)
                {
                    applicationFontSizeType = SSFormControl.ApplicationFontSizes.ExtraLarge;
                }

                // The weight is read from the buttons even when fontStylePanel is hidden, in which
                // case the useBoldStyle passed to Execute is written back unchanged. The three
                // settings are assigned only on OK.
                SSFormControl.FormControl.UseBoldStyle = fontBoldRadioButton.Checked;
                SSFormControl.FormControl.ApplicationFontSizeType = applicationFontSizeType;
                SSFormControl.FormControl.IsMaximizeWindow = windowMaximizeRadioButton.Checked;
            }

            return result;
        }

        /// <summary>
        /// Centres the buttons by subtracting each child's width and its left and right margins
        /// from the panel width, then splitting the remainder into equal left and right padding.
        /// For example, 312 − (89+3+5) − (89+5+3) = 118 gives a padding of 59 on each side. Layout
        /// is suspended so the new padding is applied in one pass when layout resumes.
        /// </summary>
        private void ACFontSizeChangeDialog_Load(object sender, System.EventArgs e)
        {
            this.flowLayoutPanel3.SuspendLayout();

            int fullWidth = this.flowLayoutPanel3.Size.Width;
            foreach (Control control in this.flowLayoutPanel3.Controls)
            {
                // Only horizontal space is deducted here; the vertical padding is taken from the
                // panel's own Margin below.
                fullWidth = fullWidth - control.Size.Width - control.Margin.Left - control.Margin.Right;
            }

            this.flowLayoutPanel3.Padding = new Padding()
            {
                Left = (fullWidth / 2),
                Right = (fullWidth / 2),
                Top = this.flowLayoutPanel3.Margin.Top,
                Bottom = this.flowLayoutPanel3.Margin.Bottom
            };

            this.flowLayoutPanel3.ResumeLayout();
        }

        /// <summary>
        /// 文字サイズ小の選択状態が変更された場合の処理を行ないます。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void fontSmallRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton == null)
            {
                return;
            }

            if (!radioButton.Visible)
            {
                return;
            }
        }

        /// <summary>
        /// 注意告知ファイルの表示ボタンをクリックした場合は、関連付けされているアプリケーションで表示します。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void fontSizeSmallWarningButton_Click(object sender, EventArgs e)
        {
            // No file configured means the click does nothing.
            if (string.IsNullOrEmpty(this.FontSizeSmallWarningFile))
            {
                return;
            }

            // 関連付けされているアプリケーションで表示する。
            ProcessStartInfo psInfo = new ProcessStartInfo(this.FontSizeSmallWarningFile);
            // Suppresses the system error dialog when the file cannot be opened;
            // ErrorDialogParentHandle matters only when ErrorDialog is true.
            psInfo.ErrorDialog = false;
            psInfo.ErrorDialogParentHandle = this.Handle;
            // Shell execution is required so that a document path, not only an executable, opens
            // in its associated application.
            psInfo.UseShellExecute = true;

            // Start can return null when no new process is created, and a using block on null does
            // nothing. Disposing releases only the process handle and leaves the viewer open.
            using (Process process = Process.Start(psInfo))
            {
            }
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing">リソースが破棄される場合 true、破棄されない場合は false です。</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Obsolete のため対象外")]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Obsolete のため対象外")]
        private void InitializeComponent()
        {
            System.Windows.Forms.GroupBox fontSizeGroupBox;
            this.fontSmallRadioButton = new System.Windows.Forms.RadioButton();
            this.fontNormalRadioButton = new System.Windows.Forms.RadioButton();
            this.fontLargeRadioButton = new System.Windows.Forms.RadioButton();
            this.fontXLargeRadioButton = new System.Windows.Forms.RadioButton();
            System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
            System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
            this.fontSizeSmallWarningButton = new System.Windows.Forms.Button();
            System.Windows.Forms.GroupBox acGroupBox2;
            System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
            this.windowNormalRadioButton = new System.Windows.Forms.RadioButton();
            this.windowMaximizeRadioButton = new System.Windows.Forms.RadioButton();
            System.Windows.Forms.Button okButton;
            System.Windows.Forms.Button cancelButton;
            System.Windows.Forms.Panel panel1;
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            System.Windows.Forms.Panel panel2;
            System.Windows.Forms.Panel panel3;
            this.fontStylePanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
            this.fontNomalRadioButton = new System.Windows.Forms.RadioButton();
            this.fontBoldRadioButton = new System.Windows.Forms.RadioButton();
            fontSizeGroupBox = new System.Windows.Forms.GroupBox();
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            acGroupBox2 = new System.Windows.Forms.GroupBox();
            flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            okButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            panel1 = new System.Windows.Forms.Panel();
            panel2 = new System.Windows.Forms.Panel();
            panel3 = new System.Windows.Forms.Panel();
            groupBox1 = new System.Windows.Forms.GroupBox();
            flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            fontSizeGroupBox.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel4.SuspendLayout();
            acGroupBox2.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            panel1.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            panel2.SuspendLayout();
            panel3.SuspendLayout();
            this.fontStylePanel.SuspendLayout();
            groupBox1.SuspendLayout();
            flowLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // fontSizeGroupBox
            // 
            fontSizeGroupBox.AutoSize = true;
            fontSizeGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            fontSizeGroupBox.Controls.Add(flowLayoutPanel1);
            fontSizeGroupBox.Controls.Add(flowLayoutPanel4);
            fontSizeGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            fontSizeGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            fontSizeGroupBox.Location = new System.Drawing.Point(5, 5);
            fontSizeGroupBox.MinimumSize = new System.Drawing.Size(309, 120);
            fontSizeGroupBox.Name = "acGroupBox1";
            fontSizeGroupBox.Padding = new System.Windows.Forms.Padding(10);
            fontSizeGroupBox.Size = new System.Drawing.Size(312, 160);
            fontSizeGroupBox.TabIndex = 0;
            fontSizeGroupBox.TabStop = false;
            fontSizeGroupBox.Text = "文字サイズ";
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowLayoutPanel1.Controls.Add(this.fontSmallRadioButton);
            flowLayoutPanel1.Controls.Add(this.fontNormalRadioButton);
            flowLayoutPanel1.Controls.Add(this.fontLargeRadioButton);
            flowLayoutPanel1.Controls.Add(this.fontXLargeRadioButton);
            flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel1.Location = new System.Drawing.Point(10, 26);
            flowLayoutPanel1.MinimumSize = new System.Drawing.Size(70, 0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            flowLayoutPanel1.Size = new System.Drawing.Size(71, 124);
            flowLayoutPanel1.TabIndex = 0;
            // 
            // fontSmallRadioButton
            // 
            this.fontSmallRadioButton.AutoSize = true;
            this.fontSmallRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fontSmallRadioButton.Location = new System.Drawing.Point(5, 5);
            this.fontSmallRadioButton.Margin = new System.Windows.Forms.Padding(5, 5, 10, 5);
            this.fontSmallRadioButton.Name = "fontSmallRadioButton";
            this.fontSmallRadioButton.Size = new System.Drawing.Size(48, 21);
            this.fontSmallRadioButton.TabIndex = 0;
            this.fontSmallRadioButton.Text = "小";
            this.fontSmallRadioButton.CheckedChanged += new System.EventHandler(this.fontSmallRadioButton_CheckedChanged);
            // 
            // fontNormalRadioButton
            // 
            this.fontNormalRadioButton.AutoSize = true;
            this.fontNormalRadioButton.Checked = true;
            this.fontNormalRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fontNormalRadioButton.Location = new System.Drawing.Point(5, 36);
            this.fontNormalRadioButton.Margin = new System.Windows.Forms.Padding(5, 5, 10, 5);
            this.fontNormalRadioButton.Name = "fontNormalRadioButton";
            this.fontNormalRadioButton.Size = new System.Drawing.Size(64, 21);
            this.fontNormalRadioButton.TabIndex = 1;
            this.fontNormalRadioButton.TabStop = true;
            this.fontNormalRadioButton.Text = "標準";
            // 
            // fontLargeRadioButton
            // 
            this.fontLargeRadioButton.AutoSize = true;
            this.fontLargeRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fontLargeRadioButton.Location = new System.Drawing.Point(5, 67);
            this.fontLargeRadioButton.Margin = new System.Windows.Forms.Padding(5, 5, 10, 5);
            this.fontLargeRadioButton.Name = "fontLargeRadioButton";
            this.fontLargeRadioButton.Size = new System.Drawing.Size(48, 21);
            this.fontLargeRadioButton.TabIndex = 2;
            this.fontLargeRadioButton.Text = "大";
            // 
            // fontXLargeRadioButton
            // 
            this.fontXLargeRadioButton.AutoSize = true;
            this.fontXLargeRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            flowLayoutPanel1.SetFlowBreak(this.fontXLargeRadioButton, true);
            this.fontXLargeRadioButton.Location = new System.Drawing.Point(5, 98);
            this.fontXLargeRadioButton.Margin = new System.Windows.Forms.Padding(5, 5, 10, 5);
            this.fontXLargeRadioButton.Name = "fontXLargeRadioButton";
            this.fontXLargeRadioButton.Size = new System.Drawing.Size(64, 21);
            this.fontXLargeRadioButton.TabIndex = 3;
            this.fontXLargeRadioButton.Text = "特大";
            // 
            // flowLayoutPanel4
            // 
            flowLayoutPanel4.AutoSize = true;
            flowLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowLayoutPanel4.Controls.Add(this.fontSizeSmallWarningButton);
            flowLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Right;
            flowLayoutPanel4.Location = new System.Drawing.Point(81, 26);
            flowLayoutPanel4.MinimumSize = new System.Drawing.Size(221, 0);
            flowLayoutPanel4.Name = "flowLayoutPanel4";
            flowLayoutPanel4.Size = new System.Drawing.Size(221, 124);
            flowLayoutPanel4.TabIndex = 1;
            // 
            // fontSizeSmallWarningButton
            // 
            this.fontSizeSmallWarningButton.AutoSize = true;
            this.fontSizeSmallWarningButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fontSizeSmallWarningButton.BackColor = System.Drawing.Color.Yellow;
            this.fontSizeSmallWarningButton.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.fontSizeSmallWarningButton.ForeColor = System.Drawing.Color.Red;
            this.fontSizeSmallWarningButton.Location = new System.Drawing.Point(10, 3);
            this.fontSizeSmallWarningButton.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.fontSizeSmallWarningButton.Name = "fontSizeSmallWarningButton";
            this.fontSizeSmallWarningButton.Size = new System.Drawing.Size(205, 26);
            this.fontSizeSmallWarningButton.TabIndex = 0;
            this.fontSizeSmallWarningButton.Text = "「小」選択時の制限事項";
            this.fontSizeSmallWarningButton.UseVisualStyleBackColor = false;
            this.fontSizeSmallWarningButton.Click += new System.EventHandler(this.fontSizeSmallWarningButton_Click);
            // 
            // acGroupBox2
            // 
            acGroupBox2.AutoSize = true;
            acGroupBox2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            acGroupBox2.Controls.Add(flowLayoutPanel2);
            acGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            acGroupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            acGroupBox2.Location = new System.Drawing.Point(5, 5);
            acGroupBox2.Name = "acGroupBox2";
            acGroupBox2.Padding = new System.Windows.Forms.Padding(10);
            acGroupBox2.Size = new System.Drawing.Size(312, 99);
            acGroupBox2.TabIndex = 0;
            acGroupBox2.TabStop = false;
            acGroupBox2.Text = "ウィンドウサイズ";
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.AutoSize = true;
            flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowLayoutPanel2.Controls.Add(this.windowNormalRadioButton);
            flowLayoutPanel2.Controls.Add(this.windowMaximizeRadioButton);
            flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel2.Location = new System.Drawing.Point(10, 26);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new System.Drawing.Size(292, 63);
            flowLayoutPanel2.TabIndex = 0;
            flowLayoutPanel2.WrapContents = false;
            // 
            // windowNormalRadioButton
            // 
            this.windowNormalRadioButton.AutoSize = true;
            this.windowNormalRadioButton.Checked = true;
            this.windowNormalRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            flowLayoutPanel2.SetFlowBreak(this.windowNormalRadioButton, true);
            this.windowNormalRadioButton.Location = new System.Drawing.Point(5, 5);
            this.windowNormalRadioButton.Margin = new System.Windows.Forms.Padding(5);
            this.windowNormalRadioButton.Name = "windowNormalRadioButton";
            this.windowNormalRadioButton.Size = new System.Drawing.Size(224, 21);
            this.windowNormalRadioButton.TabIndex = 0;
            this.windowNormalRadioButton.TabStop = true;
            this.windowNormalRadioButton.Text = "文字サイズに応じ自動表示";
            this.windowNormalRadioButton.UseVisualStyleBackColor = true;
            // 
            // windowMaximizeRadioButton
            // 
            this.windowMaximizeRadioButton.AutoSize = true;
            this.windowMaximizeRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.windowMaximizeRadioButton.Location = new System.Drawing.Point(5, 36);
            this.windowMaximizeRadioButton.Margin = new System.Windows.Forms.Padding(5);
            this.windowMaximizeRadioButton.Name = "windowMaximizeRadioButton";
            this.windowMaximizeRadioButton.Size = new System.Drawing.Size(256, 21);
            this.windowMaximizeRadioButton.TabIndex = 1;
            this.windowMaximizeRadioButton.Text = "画面いっぱいに最大化して表示";
            this.windowMaximizeRadioButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            okButton.AutoSize = true;
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            okButton.Location = new System.Drawing.Point(3, 3);
            okButton.Margin = new System.Windows.Forms.Padding(3, 3, 5, 3);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(89, 25);
            okButton.TabIndex = 0;
            okButton.Text = "ＯＫ";
            okButton.UseVisualStyleBackColor = true;            
            // 
            // cancelButton
            // 
            cancelButton.AutoSize = true;
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cancelButton.Location = new System.Drawing.Point(102, 3);
            cancelButton.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(89, 25);
            cancelButton.TabIndex = 1;
            cancelButton.Text = "ｷｬﾝｾﾙ";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            panel1.AutoSize = true;
            panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            panel1.Controls.Add(this.flowLayoutPanel3);
            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(5, 392);
            panel1.Name = "panel1";
            panel1.Padding = new System.Windows.Forms.Padding(5);
            panel1.Size = new System.Drawing.Size(322, 41);
            panel1.TabIndex = 3;
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.AutoSize = true;
            this.flowLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel3.Controls.Add(okButton);
            this.flowLayoutPanel3.Controls.Add(cancelButton);
            this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(5, 5);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(312, 31);
            this.flowLayoutPanel3.TabIndex = 0;
            // 
            // panel2
            // 
            panel2.AutoSize = true;
            panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            panel2.Controls.Add(acGroupBox2);
            panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(5, 283);
            panel2.Name = "panel2";
            panel2.Padding = new System.Windows.Forms.Padding(5);
            panel2.Size = new System.Drawing.Size(322, 109);
            panel2.TabIndex = 2;
            // 
            // panel3
            // 
            panel3.AutoSize = false;
            panel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            panel3.Controls.Add(fontSizeGroupBox);
            panel3.Dock = System.Windows.Forms.DockStyle.Top;
            panel3.Location = new System.Drawing.Point(5, 5);
            panel3.Name = "panel3";
            panel3.Padding = new System.Windows.Forms.Padding(5);
            panel3.Size = new System.Drawing.Size(322, 170);
            panel3.TabIndex = 0;
            // 
            // fontStylePanel
            // 
            this.fontStylePanel.AutoSize = false;
            this.fontStylePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fontStylePanel.Controls.Add(groupBox1);
            this.fontStylePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.fontStylePanel.Location = new System.Drawing.Point(5, 175);
            this.fontStylePanel.Name = "fontStylePanel";
            this.fontStylePanel.Padding = new System.Windows.Forms.Padding(5);
            this.fontStylePanel.Size = new System.Drawing.Size(322, 108);
            this.fontStylePanel.TabIndex = 1;
            // 
            // groupBox1
            // 
            groupBox1.AutoSize = true;
            groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            groupBox1.Controls.Add(flowLayoutPanel5);
            groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            groupBox1.Location = new System.Drawing.Point(5, 5);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new System.Windows.Forms.Padding(10);
            groupBox1.Size = new System.Drawing.Size(312, 98);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "文字の太さ";
            // 
            // flowLayoutPanel5
            // 
            flowLayoutPanel5.AutoSize = true;
            flowLayoutPanel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowLayoutPanel5.Controls.Add(this.fontNomalRadioButton);
            flowLayoutPanel5.Controls.Add(this.fontBoldRadioButton);
            flowLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            flowLayoutPanel5.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel5.Location = new System.Drawing.Point(10, 26);
            flowLayoutPanel5.Name = "flowLayoutPanel5";
            flowLayoutPanel5.Size = new System.Drawing.Size(292, 62);
            flowLayoutPanel5.TabIndex = 0;
            flowLayoutPanel5.WrapContents = false;
            // 
            // fontNomalRadioButton
            // 
            this.fontNomalRadioButton.AutoSize = true;
            this.fontNomalRadioButton.Checked = true;
            this.fontNomalRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            flowLayoutPanel5.SetFlowBreak(this.fontNomalRadioButton, true);
            this.fontNomalRadioButton.Location = new System.Drawing.Point(5, 5);
            this.fontNomalRadioButton.Margin = new System.Windows.Forms.Padding(5);
            this.fontNomalRadioButton.Name = "fontNomalRadioButton";
            this.fontNomalRadioButton.Size = new System.Drawing.Size(64, 21);
            this.fontNomalRadioButton.TabIndex = 0;
            this.fontNomalRadioButton.TabStop = true;
            this.fontNomalRadioButton.Text = "標準";
            this.fontNomalRadioButton.UseVisualStyleBackColor = true;
            // 
            // fontBoldRadioButton
            // 
            this.fontBoldRadioButton.AutoSize = true;
            this.fontBoldRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fontBoldRadioButton.Location = new System.Drawing.Point(5, 36);
            this.fontBoldRadioButton.Margin = new System.Windows.Forms.Padding(5);
            this.fontBoldRadioButton.Name = "fontBoldRadioButton";
            this.fontBoldRadioButton.Size = new System.Drawing.Size(64, 21);
            this.fontBoldRadioButton.TabIndex = 1;
            this.fontBoldRadioButton.Text = "太字";
            this.fontBoldRadioButton.UseVisualStyleBackColor = true;
            // 
            // ACFontSizeChangeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScroll = true;
            this.AutoSize = false;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = cancelButton;
            this.ClientSize = new System.Drawing.Size(332, 438);
            this.Controls.Add(panel2);
            this.Controls.Add(this.fontStylePanel);
            this.Controls.Add(panel3);
            this.Controls.Add(panel1);
            this.MinimumSize = new System.Drawing.Size(335, 28);
            this.Name = "ACFontSizeChangeDialog";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "文字サイズとウィンドウサイズの変更";
            this.Load += new System.EventHandler(this.ACFontSizeChangeDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FontSizeChangeDialog_KeyDown);
            fontSizeGroupBox.ResumeLayout(false);
            fontSizeGroupBox.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            flowLayoutPanel4.ResumeLayout(false);
            flowLayoutPanel4.PerformLayout();
            acGroupBox2.ResumeLayout(false);
            acGroupBox2.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            this.fontStylePanel.ResumeLayout(false);
            this.fontStylePanel.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            flowLayoutPanel5.ResumeLayout(false);
            flowLayoutPanel5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
