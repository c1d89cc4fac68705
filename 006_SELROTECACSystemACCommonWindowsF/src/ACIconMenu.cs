/*
 * Shows a row of clickable icon buttons on a panel, one per ACIconMenuInfo entry, and starts the
 * file or folder an entry points at when its button is clicked. ButtonCount rebuilds the
 * ACPictureBox buttons, naming each one by its index and storing that index in Tag. Later code
 * finds a button by name and maps it back to its entry through the Tag. RealignButtons alone
 * sizes, positions and fills the buttons, and the count, size, interval and Items setters, DPI
 * scaling and font changes all call it. Clicking an empty entry, or the context menu item, opens
 * ACIconMenuEditDialog on cloned entries and raises EditCompleted on OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Util;
using SELROTEC.ACLibrary.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.BaseClass;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// アイコンメニュー表示コンポーネントクラス
    /// </summary>
    [Description("アプリケーション・ファイル・フォルダのアイコンメニュー表示と、アイコンのクリックによる起動（「開く」）を可能にします")]
    [ToolboxBitmap(typeof(ACIconMenu), "ACIconMenu.bmp")]
    public class ACIconMenu : ACPanel {
        /// <summary>
        /// Name pattern for the buttons: index 2 becomes iconPictureBox_2. GetIconPictueBoxControls
        /// looks buttons up by the same pattern.
        /// </summary>
        private static readonly string _pictureBoxNameFormat = "iconPictureBox_{0}";

        private System.ComponentModel.IContainer components = null;

        private ACContextMenuStrip pictureBoxContextMenuSrip;

        private ToolStripMenuItem editIconContextMenuItem;

        private ToolTip titleToolTip;

        /// <summary>
        /// Can differ from _items.Count after Items is given a longer array. The button loops use
        /// this count, not the list length.
        /// </summary>
        private int _buttonCount;

        /// <summary>
        /// Entries in button order: entry i belongs to the button whose Tag is i.
        /// </summary>
        private List<ACIconMenuInfo> _items = new List<ACIconMenuInfo>();

        private Color _buttonBackColor = SystemColors.Desktop;

        private int _buttonHeight = 36;

        private int _buttonWidth = 36;

        private int _buttonInterval = 10;

        /// <summary>
        /// Product of every factor received in ScaleControl, starting at 1 by 1. RealignButtons
        /// multiplies the unscaled sizes and offsets by it.
        /// </summary>
        private SizeF _scaleFactor = new SizeF(1, 1);

        public ACIconMenu() {
            InitializeComponent();

            // Allows Color.Transparent to be used as this panel's BackColor.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// 表示するアイコンボタンの数を指定または取得します
        /// </summary>
        [DefaultValue(0)]
        [Browsable(true)]
        [Description("表示するアイコンボタンの数を指定または取得します。")]
        public int ButtonCount {
            get {
                return _buttonCount;
            }
            set {
                // Negative and unchanged counts are ignored, so nothing is rebuilt.
                if (_buttonCount == value || value < 0) {
                    return;
                }

                _buttonCount = value;

                // Grows or shrinks _items to the new count. From 3 items to 5 adds two empty
                // entries; from 5 to 2, newCount is -3 and RemoveRange(2, 3) drops the last three.
                var newCount = _buttonCount - _items.Count;
                if (0 < newCount) {
                    while (0 < newCount--) {
                        _items.Add(new ACIconMenuInfo());
                    }
                } else {
                    _items.RemoveRange(_items.Count + newCount, newCount * -1);
                }

                // Every existing button is torn down before new ones are built. The loop runs from
                // the end because disposing a control removes it from Controls, which would shift
                // the indexes still to visit. The Click handler is detached first.
                for (var i = this.Controls.Count - 1; 0 <= i; i--) {

                    var pictureBox = this.Controls[i] as ACPictureBox;
                    if (pictureBox != null) {
                        pictureBox.Click -= pictureBox_Click;
                        pictureBox.Dispose();
                    }
                }

                // Each new button carries its index in Name, for lookup, and in Tag, for
                // pictureBox_Click and ShowEditDialog. All buttons share one context menu.
                for (var i = 0; i < _items.Count; i++) {
                    var pictureBox = new ACPictureBox();
                    pictureBox.Name = string.Format(_pictureBoxNameFormat, i);
                    pictureBox.BackColor = this.ButtonBackColor;
                    pictureBox.ContextMenuStrip = this.pictureBoxContextMenuSrip;
                    pictureBox.Cursor = Cursors.Hand;
                    pictureBox.Tag = i;
                    pictureBox.Click += pictureBox_Click;
                    this.Controls.Add(pictureBox);
                }

                // Size, position, image and tooltip are set only here.
                RealignButtons();
            }
        }

        /// <summary>
        /// アイコンボタンの背景色を取得、または設定します
        /// </summary>
        [DefaultValue(typeof(Color), "Desktop")]
        [Browsable(true)]
        [Description("アイコンボタンの背景色を取得または設定します。")]
        public Color ButtonBackColor {
            get {
                return _buttonBackColor;
            }
            set {
                if (_buttonBackColor == value) {
                    return;
                }

                _buttonBackColor = value;

                // Buttons that cannot be found by name are skipped.
                for (var i = 0; i < this._buttonCount; i++) {
                    var pictureBox = GetIconPictueBoxControls(i);
                    if (pictureBox != null) {
                        pictureBox.BackColor = value;
                    }
                }
            }
        }

        /// <summary>
        /// アイコンボタンの高さを取得または設定する
        /// </summary>
        [Browsable(true)]
        [DefaultValue(36)]
        [Description("アイコンボタンの高さを取得または設定する。")]
        public int ButtonHeight {
            get {
                return _buttonHeight;
            }
            set {
                if (_buttonHeight == value || value < 0) {
                    return;
                }

                _buttonHeight = value;

                RealignButtons();
            }
        }

        /// <summary>
        /// アイコンボタンの幅を取得または設定します
        /// </summary>
        [Browsable(true)]
        [Description("アイコンボタンの高さを取得または設定します。")]
        [DefaultValue(36)]
        public int ButtonWidth {
            get {
                return _buttonWidth;
            }
            set {
                if (_buttonWidth == value || value < 0) {
                    return;
                }

                _buttonWidth = value;

                RealignButtons();
            }
        }

        /// <summary>
        /// アイコンボタン間の間隔を取得または設定します
        /// </summary>
        [Browsable(true)]
        [Description("アイコンボタン間の間隔を取得または設定します。")]
        [DefaultValue(10)]
        public int ButtonInterval {
            get {
                return _buttonInterval;
            }
            set {
                if (_buttonInterval == value || value < 0) {
                    return;
                }

                _buttonInterval = value;

                RealignButtons();
            }
        }

        /// <summary>
        /// Returns the live entry, not a clone, so changes to it appear after the next
        /// RealignButtons. An out-of-range index throws from the list.
        /// </summary>
        [Browsable(false)]
        public ACIconMenuInfo this[int index] {
            get {
                return _items[index];
            }
        }

        /// <summary>
        /// The getter returns a new array, but its elements are the live entries.
        /// </summary>
        public ACIconMenuInfo[] Items {
            get {
                return _items.ToArray();
            }
            // This setter does not touch ButtonCount or the buttons. RealignButtons indexes _items
            // up to ButtonCount, so a shorter array is filled up with empty items, as ButtonCount
            // does.
            set {
                _items.Clear();
                _items.AddRange(value);
                while (_items.Count < ButtonCount) {
                    _items.Add(new ACIconMenuInfo());
                }
                RealignButtons();
            }
        }

        /// <summary>
        /// Scales both size and position, margins included. With scale 1, Margin 3,3, width 36 and
        /// interval 10, button 2 is 36 by 36 at x = 3 + (36 + 10) × 2 = 95, y = 3. At scale 1.5 it
        /// is 54 by 54 at x = 142.5, which Convert.ToInt32 rounds to the even 142.
        /// </summary>
        private void RealignButtons() {
            for (var i = 0; i < ButtonCount; i++) {
                var pictureBox = GetIconPictueBoxControls(i);
                if (pictureBox != null) {
                    pictureBox.Size = new Size(Convert.ToInt32(ButtonWidth * this._scaleFactor.Width), Convert.ToInt32(ButtonHeight * this._scaleFactor.Height));
                    pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                    pictureBox.Location = new Point(Convert.ToInt32((this.Margin.Left + (this.ButtonWidth + this.ButtonInterval) * i) * this._scaleFactor.Width), Convert.ToInt32(this.Margin.Top * this._scaleFactor.Height));

                    // IconImage builds a new bitmap on every read, so the image this box held is
                    // disposed before it is replaced.
                    if (pictureBox.Image != null) {
                        pictureBox.Image.Dispose();
                    }

                    // An entry whose path is neither an existing file nor a folder yields a null
                    // image, so only the back color shows.
                    pictureBox.Image = _items[i].IconImage;
                    titleToolTip.SetToolTip(pictureBox, _items[i].Title);
                }
            }
        }

        private ACPictureBox GetIconPictueBoxControls(int index) {
            // Searches child controls recursively by name and takes the first match. It returns
            // null when there is no match or the match is not an ACPictureBox.
            var controls = this.Controls.Find(string.Format(_pictureBoxNameFormat, index), true);
            if (controls.Length == 0) {
                return null;
            }

            return controls[0] as ACPictureBox;
        }

        private void pictureBox_Click(object sender, EventArgs e) {

            var pb = sender as ACPictureBox;
            if (pb == null) {
                return;
            }

            var index = GetPictureBoxTagNumber(sender);
            if (index == null) {
                return;
            }

            // An entry with no path opens the edit dialog for this button instead of starting
            // anything. EditCompleted is then raised with this control as sender.
            if (string.IsNullOrEmpty(_items[index.Value].FilePath)) {
                if (this.ShowEditDialog(sender) == DialogResult.OK) {
                    if (this.EditCompleted != null) {
                        this.EditCompleted(this, EventArgs.Empty);
                    }
                }
                return;
            }

            // A path that is neither an existing file nor an existing folder is ignored without
            // any message.
            if (!File.Exists(_items[index.Value].FilePath) &&
                !Directory.Exists(_items[index.Value].FilePath)) {
                return;
            }

            // The handler is detached while the process starts and reattached in finally, so it is
            // restored even if Process.Start throws.
            pb.Click -= pictureBox_Click;
            try {
                var psi = new ProcessStartInfo();
                psi.FileName = _items[index.Value].FilePath;
                // The working directory is the entry's parent folder; for a folder entry that is
                // the folder above it.
                psi.WorkingDirectory = Path.GetDirectoryName(psi.FileName);
                Process.Start(psi);

            } finally {
                pb.Click += pictureBox_Click;
            }
            this.Invalidate();
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified) {
            // Factors accumulate: scaling by 1.25 and then by 1.2 leaves 1.5. Since ScaleChildren
            // is false, the buttons are resized only by the RealignButtons call below.
            this._scaleFactor = new SizeF(this._scaleFactor.Width * factor.Width, this._scaleFactor.Height * factor.Height);

            base.ScaleControl(factor, specified);

            this.RealignButtons();
        }

        internal SizeF ScaleFactor {
            get {
                return this._scaleFactor;
            }
        }

        protected override void OnFontChanged(EventArgs e) {
            base.OnFontChanged(e);

            this.RealignButtons();
        }

        private void editIconContextMenuItem_Click(object sender, EventArgs e) {

            var toolStripMenuItem = sender as ToolStripMenuItem;
            // The menu's SourceControl picks the button to edit. ShowEditDialog returns Cancel
            // unless that control is an ACPictureBox with an integer Tag. Here EditCompleted gets
            // the menu item as sender.
            var acContextMenuStrip = toolStripMenuItem.Owner as ACContextMenuStrip;
            if (this.ShowEditDialog(acContextMenuStrip.SourceControl) == DialogResult.OK) {
                if (this.EditCompleted != null) {
                    this.EditCompleted(sender, e);
                }
            }
            this.Invalidate();
        }

        [Description("アイコンメニューのアイコン編集が完了した時に発生します。")]
        public event EventHandler EditCompleted;

        private DialogResult ShowEditDialog(object sender) {

            var pictureBoxTagNumber = GetPictureBoxTagNumber(sender);
            if (pictureBoxTagNumber == null) {
                return DialogResult.Cancel;
            }

            using (var dlg = new ACIconMenuEditDialog()) {
                // The dialog works on clones, so a cancelled dialog leaves _items untouched. On
                // OK, _items is rebuilt from the same cloned objects the dialog was given, and
                // RealignButtons refreshes the images and tooltips.
                var copy = new List<ACIconMenuInfo>();
                this._items.ForEach(source => copy.Add((ACIconMenuInfo)source.Clone()));
                dlg.Items = copy.ToArray();

                dlg.DefaultFocusedIcon = pictureBoxTagNumber.Value;

                if (dlg.ShowDialog(sender as ACPictureBox) != DialogResult.OK) {
                    return DialogResult.Cancel;
                }

                this._items.Clear();
                this._items.AddRange(copy.ToArray());

                this.RealignButtons();
                return DialogResult.OK;
            }
        }

        private int? GetPictureBoxTagNumber(object obj) {
            var pictureBox = obj as ACPictureBox;
            if (pictureBox == null || pictureBox.Tag == null) {
                return null;
            }

            int index;
            // Tag holds the boxed int set in ButtonCount, which ToString and TryParse turn back
            // into the index.
            if (!int.TryParse(pictureBox.Tag.ToString(), out index)) {
                return null;
            }

            return index;
        }

        /// <summary>
        /// コントロールをクリックしているときに発生します
        /// </summary>
        /// <param name="e">イベント データを格納している EventArgs</param>
        protected override void OnClick(EventArgs e) {
            // Each input override passes the event name, and in some cases the args, to
            // InternalLogCollectHelper before the base handler runs.
            InternalLogCollectHelper.OutputOperationLog("Click", this, true);
            base.OnClick(e);
        }

        /// <summary>
        /// コントロールに入力フォーカスが移ったときに発生します
        /// </summary>
        /// <param name="e">イベント データを格納している EventArgs</param>
        protected override void OnEnter(EventArgs e) {
            InternalLogCollectHelper.OutputOperationLog("Enter", this, false);
            base.OnEnter(e);
        }

        /// <summary>
        /// コントロールから入力フォーカスが外れたときに発生します
        /// </summary>
        /// <param name="e">イベント データを格納している EventArgs</param>
        protected override void OnLeave(EventArgs e) {
            InternalLogCollectHelper.OutputOperationLog("Leave", this, false);
            base.OnLeave(e);
        }

        /// <summary>
        /// コントロール上でマウスボタンが押されたときに発生します
        /// </summary>
        /// <param name="e">イベント データを格納している MouseEventArgs</param>
        protected override void OnMouseDown(MouseEventArgs e) {
            InternalLogCollectHelper.OutputOperationLog("MouseDown", this, true, e);
            base.OnMouseDown(e);
        }


        /// <summary>
        /// 指定されたキーが押されたときに発生します
        /// </summary>
        /// <param name="e">イベント データを格納している PreviewKeyDownEventArgs</param>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e) {
            InternalLogCollectHelper.OutputOperationLog("PreviewKeyDown", this, true, e);
            base.OnPreviewKeyDown(e);
        }
        /// <summary>
        /// フォーカスを持つコントロールの検証が終了したときに発生します
        /// </summary>
        /// <param name="e">イベント データを格納しているEventArgs</param>
        protected override void OnValidated(EventArgs e) {
            InternalLogCollectHelper.OutputOperationLog("Validated", this, false);
            base.OnValidated(e);
        }

        /// <summary>
        /// フォーカスを持つコントロールの検証処理中に発生します
        /// </summary>
        /// <param name="e">イベント データを格納したEventArgs</param>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e) {
            // Logging comes after base here, so the args passed to the log call already carry any
            // Cancel set by Validating handlers.
            base.OnValidating(e);
            InternalLogCollectHelper.OutputOperationLog("Validating", this, false, e);
        }

        /// <summary>
        /// 親これを返すオーバーライドによっては、コントロールのスケーリングを防ぎます
        /// </summary>
        protected override bool ScaleChildren {
            // Returning false stops base scaling from resizing the buttons, which ScaleControl and
            // RealignButtons size from _scaleFactor instead. Without it they would be scaled
            // twice.
            get {
                return false;
            }
        }

        /// <summary>
        /// Disposing components also disposes the context menu and tooltip created with it.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.pictureBoxContextMenuSrip = new ACContextMenuStrip(this.components);
            this.editIconContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.titleToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBoxContextMenuSrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxContextMenuSrip
            // 
            this.pictureBoxContextMenuSrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editIconContextMenuItem});
            this.pictureBoxContextMenuSrip.Name = "pictureBoxContextMenuSrip";
            this.pictureBoxContextMenuSrip.ShowImageMargin = false;
            this.pictureBoxContextMenuSrip.Size = new System.Drawing.Size(190, 26);
            // 
            // editIconContextMenuItem
            // 
            this.editIconContextMenuItem.Name = "editIconContextMenuItem";
            this.editIconContextMenuItem.Size = new System.Drawing.Size(189, 22);
            this.editIconContextMenuItem.Text = "アイコンの登録・削除(&Z)";
            this.editIconContextMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.editIconContextMenuItem.Click += new System.EventHandler(this.editIconContextMenuItem_Click);
            // 
            // titleToolTip
            // 
            this.titleToolTip.AutomaticDelay = 100;
            this.titleToolTip.AutoPopDelay = 2000;
            this.titleToolTip.InitialDelay = 100;
            this.titleToolTip.ReshowDelay = 20;
            // 
            // ACIconMenu
            // 
            this.Size = new System.Drawing.Size(100, 50);
            this.pictureBoxContextMenuSrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
