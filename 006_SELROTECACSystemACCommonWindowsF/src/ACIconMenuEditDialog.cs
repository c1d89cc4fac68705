/*
 * Lets the user pick one icon slot and set or clear its registered file and title. Items passed in
 * are held in _items and handed to iconViewer on Load. Choosing a slot copies that slot's file
 * path and title into the two text boxes, and OK or Delete writes the boxes back into both _items
 * and the viewer entry. Items must be set before the dialog loads, and reading Items afterwards
 * returns the edited entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    public partial class ACIconMenuEditDialog : SELROTEC.ACSystem.ACCommon.BaseClass.SSFormBaseDialog
    {
        List<ACIconMenuInfo> _items = new List<ACIconMenuInfo>();
        public ACIconMenuEditDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only; the index goes straight to the viewer, and the Load handler then uses it to
        /// pick which child control gets focus.
        /// </summary>
        public int DefaultFocusedIcon
        {
            set
            {
                this.iconViewer.SelectedIndex = value;
            }
        }

        private void ACIconMenuEditDialog_Load(object sender, EventArgs e)
        {
            this.iconViewer.Items = _items.ToArray();
            // The dialog opens on the slot it was asked for, not on the first icon in the tab order.
            this.ActiveControl = this.iconViewer.Controls[this.iconViewer.SelectedIndex];

            // スクロールバーの高さ調整
            Type type = this.iconViewerPanel.GetType();
            // HorizontalScroll is read through reflection on the panel's runtime type; when the
            // bar is hidden, the panel and the form both shrink by the system scroll bar height.
            System.Reflection.PropertyInfo info = type.GetProperty("HorizontalScroll");
            HScrollProperties property = info.GetValue(this.iconViewerPanel, null) as HScrollProperties;
            if (property.Visible == false)
            {
                // この処理を追加しないとスクロールバー表示時にちょっとスクロールする
                this.iconViewerPanel.Height -= SystemInformation.HorizontalScrollBarHeight;
                this.Height -= SystemInformation.HorizontalScrollBarHeight;
            }
        }

        private void ACIconMenuEditDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter acts like Tab: from the icon strip it jumps to the file path box, and
            // elsewhere it moves forward through tab stops, wrapping past the last one.
            if (e.KeyCode == Keys.Enter)
            {
                if (this.iconViewer.ContainsFocus)
                {
                    this.filepathTextBox.Focus();
                    return;
                }

                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }
        /// <summary>
        /// The getter returns a new array on each call, and the setter replaces every entry; a null
        /// value makes AddRange throw.
        /// </summary>
        public ACIconMenuInfo[] Items
        {
            get
            {
                return _items.ToArray();
            }
            set
            {
                _items.Clear();
                _items.AddRange(value);
            }
        }

        private void iconViewerPanel_Enter(object sender, System.EventArgs e)
        {
            this.messageBar.Text = "編集するアイコンを選択してください。";
        }

        private void filepathTextBox_Enter(object sender, System.EventArgs e)
        {
            this.messageBar.Text = "登録ファイルを入力してください。";
        }

        private void titleTextBox_Enter(object sender, System.EventArgs e)
        {
            this.messageBar.Text = "タイトルを入力してください。";
        }

        /// <summary>
        /// 参照ボタン押下時
        /// </summary>
        private void referenceButton_Click(object sender, System.EventArgs e)
        {
            using (ACIconMenuSelectTypeDialog dialog = new ACIconMenuSelectTypeDialog())
            {
                if (dialog.ShowDialog(sender as ACButton) == DialogResult.OK)
                {
                    filepathTextBox.Text = dialog.FilePath;
                    this.titleTextBox.Focus();
                }
            }
        }

        private void titleTextBox_TextChanged(object sender, EventArgs e)
        {
            // Both text boxes share this handler, so any edit to the file path or the title
            // enables OK.
            this.okButton.Enabled = true;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            SetIconInfo(this.filepathTextBox.Text, this.titleTextBox.Text);
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            this.filepathTextBox.Text = string.Empty;
            this.titleTextBox.Text = string.Empty;
            SetIconInfo(string.Empty, string.Empty);
        }

        /// <summary>
        /// Writes to the same index in _items and in the viewer, then Refresh redraws the strip
        /// with the new values.
        /// </summary>
        private void SetIconInfo(string filepath, string title)
        {
            _items[this.iconViewer.SelectedIndex].FilePath = filepath;
            _items[this.iconViewer.SelectedIndex].Title = title;
            this.iconViewer[this.iconViewer.SelectedIndex].FilePath = filepath;
            this.iconViewer[this.iconViewer.SelectedIndex].Title = title;
            this.iconViewer.Refresh();
        }

        private void iconViewer_IndexChanged(object sender, ACIconMenuInfosViewerSelectedIndexChangedEventArgs e)
        {
            // Setting the two boxes raises TextChanged, which enables OK, so OK is disabled only
            // after both are filled; a negative index or an empty list leaves the boxes unchanged.
            if (e.NewIndex >= 0 && _items.Count > 0)
            {
                this.filepathTextBox.Text = _items[e.NewIndex].FilePath;
                this.titleTextBox.Text = _items[e.NewIndex].Title;
                this.okButton.Enabled = false;
            }
        }
    }
}
