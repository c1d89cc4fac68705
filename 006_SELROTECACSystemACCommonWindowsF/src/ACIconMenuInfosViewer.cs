/*
 * Shows a horizontal row of numbered icon controls, one per entry assigned to Items, and tracks
 * which one is selected. Setting Items disposes the old icon controls, builds new ones tagged with
 * their zero-based index, and wires their click, select and key events back to this panel. It then
 * calls RealignIcons to place the icons and copy each item's title and path onto them. Clicks and
 * selections from the icons update the shared selected index and raise IndexChanged with the old
 * and new numbers, and Tab and Shift+Tab wrap focus around the ends of the row. ScaleFactor
 * accumulates every scaling applied to the panel, so icons created later match the panel's current
 * scale.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SELROTEC.ACSystem.ACCommon.BaseClass;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// アイコンメニュー表示コントロール
    /// </summary>
    internal class ACIconMenuInfosViewer : ACPanel
    {
        /// <summary>選択項目番号</summary>
        private int _selectedIndex;
        /// <summary>アイコン間の間隔(ミリメートル)</summary>
        private int _iconInterval;
        /// <summary>
        /// 選択項目番号変更イベントハンドラ
        /// </summary>
        private EventHandler<ACIconMenuInfosViewerSelectedIndexChangedEventArgs> _indexChanged;
        private IContainer components;
        /// <summary>アイコンメニュー情報</summary>
        private List<ACIconMenuInfo> _items = new List<ACIconMenuInfo>();
 
        /// <summary>
        /// <see cref="ACIconMenuInfosViewer"/>のインスタンスを生成する。
        /// </summary>
        public ACIconMenuInfosViewer()
        {
            InitializeComponent();

            // The panel must be able to take focus so that its Enter handler can pass focus on to
            // the selected icon.
            this.TabStop = true;

            // Starts at identity and is multiplied by every factor passed to ScaleControl.
            ScaleFactor = new SizeF(1, 1);
        }

        /// <summary>
        /// アイコンメニュー情報を取得または設定する。
        /// </summary>
        public ACIconMenuInfo[] Items
        {
            get
            {
                // Returns a copy, so editing the returned array changes nothing here; assign a new
                // array to change the icons.
                return _items.ToArray();
            }

            set
            {
                _items.Clear();
                // Every icon control is torn down and rebuilt, so replacing the list resets the
                // icons; a SelectedIndex past the new list goes back to the first icon.
                _items.AddRange(value);

                // 以前に設定されたアイコンメニュー表示用ユーザーコントロールを削除する
                for (int i = this.Controls.Count - 1; i >= 0; i--)
                {
                    // The loop runs from the end because each disposed control leaves the Controls
                    // collection, and removing from the end keeps the indices still to visit in
                    // place. Only ACIconMenuInfoViewUserControl children are touched.
                    ACIconMenuInfoViewUserControl uc =
                        this.Controls[i] as ACIconMenuInfoViewUserControl;

                    if (uc != null)
                    {
                        // イベントハンドラを削除する
                        uc.Click -= uc_Click;

                        uc.Selected -= uc_Selected;

                        uc.PreviewKeyDown -= uc_PreviewKeyDown;

                        // アイコンメニュー表示用ユーザーコントロールを削除する
                        uc.Dispose();
                    }
                }

                // アイコンメニュー用の表示用ユーザーコントロールを作成・設定する
                for (int i = 0; i < _items.Count; i++)
                {
                    // アイコンメニュー表示用ユーザーコントロールを作成する
                    ACIconMenuInfoViewUserControl uc = new ACIconMenuInfoViewUserControl(
                        i + 1, string.Empty, string.Empty);

                    // A new icon did not exist when ScaleControl ran on the panel, so the
                    // accumulated factor is applied here. For example, scalings of 1.25 and then
                    // 1.2 give a factor of 1.5.
                    uc.Scale(ScaleFactor);
                          
                    // 番号用の表示フォントを設定する
                    uc.NumberFont = this.Font;

                    // Title and file path are created empty and are filled in by the RealignIcons
                    // call below.
                    uc.Name = "acIconMenuInfoViewerUserControl" + i.ToString();

                    // The zero-based index is stored as an int. The handlers read it back by
                    // parsing Tag.ToString(), while the number shown on the icon is i + 1.
                    uc.Tag = i;

                    // イベントハンドラを追加する
                    uc.Click += new EventHandler(uc_Click);
                    uc.Selected += uc_Selected;

                    uc.PreviewKeyDown += new PreviewKeyDownEventHandler(uc_PreviewKeyDown);

                    // アイコンメニュー用のパネルにユーザーコントロールを登録し、
                    // 登録情報を保持する
                    this.Controls.Add(uc);
                }

                // アイコンの位置を再計算する
                RealignIcons();

                // 選択項目番号が項目数を超える場合は先頭に戻す
                if (_selectedIndex >= _items.Count)
                {
                    // Setting through the property raises IndexChanged only when the value really
                    // changes. With index 4 and three new items, the index becomes 0 and the event
                    // reports 4 to 0. With an empty list and index already 0, the test 0 >= 0
                    // passes but nothing changes, so no event is raised.
                    SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// 選択項目番号を取得または設定する
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                // Only the stored number changes and IndexChanged is raised here; no icon's
                // IsSelected highlight or focus is changed, unlike in uc_Click and uc_Selected.
                // Assigning the current value does nothing.
                if (_selectedIndex != value)
                {
                    // 選択項目番号変更イベント情報を作成する
                    ACIconMenuInfosViewerSelectedIndexChangedEventArgs e =
                        new ACIconMenuInfosViewerSelectedIndexChangedEventArgs(
                            _selectedIndex, value);

                    // 選択項目番号を更新する
                    _selectedIndex = value;

                    // 選択項目番号変更イベントを発生する
                    if (_indexChanged != null)
                    {
                        _indexChanged(this, e);
                    }
                }
            }
        }

        /// <summary>
        /// アイコン間の間隔(ミリメートル)を取得または設定する
        /// </summary>
        public int IconInterval
        {
            get
            {
                return _iconInterval;
            }
            set
            {
                // The interval is in millimetres and RealignIcons multiplies it by
                // ScaleFactor.Width. Assigning the same value skips the relayout.
                if (_iconInterval != value)
                {
                    _iconInterval = value;

                    // アイコンの位置を再計算する
                    RealignIcons();
                }
            }
        }

        /// <summary>
        /// アイコンメニュー情報を取得する
        /// </summary>
        public ACIconMenuInfo this[int index]
        {
            get
            {
                // Out-of-range indices throw from the List indexer.
                return _items[index];
            }
        }

        /// <summary>
        /// リソースに対するスケール係数を取得する。
        /// </summary>
        internal SizeF ScaleFactor { get; private set; }

        /// <summary>
        /// アイコンの位置を再計算する。
        /// </summary>
        private void RealignIcons()
        {
            // 各項目に対応するアイコン表示用ユーザーコントロールのコントロール情報を設定する
            for (int i = 0; i < this.Controls.Count; i++)
            {
                // Control i is read against _items[i] and numbered i + 1, so this relies on the
                // panel's Controls holding just the icon controls, in item order.
                ACIconMenuInfoViewUserControl uc =
                    this.Controls[i] as ACIconMenuInfoViewUserControl;

                // x = Margin.Left*sx + (icon width + interval*sx) * i. With a margin of 3, sx of
                // 1, width 64 and interval 10, the third icon (i = 2) lands at 3 + 74*2 = 151.
                if (uc != null)
                {
                    // アイコンの座標を算出する
                    uc.Location = new Point(
                        Convert.ToInt32(this.Margin.Left * ScaleFactor.Width + 
                            (uc.Width + _iconInterval * ScaleFactor.Width) * i),
                            Convert.ToInt32(this.Margin.Top * ScaleFactor.Height));

                    // 番号を設定する
                    uc.Number = i + 1;

                    // タイトルを設定する
                    uc.Title = _items[i].Title;

                    // Filepathを設定する
                    uc.FilePath = _items[i].FilePath;
                }
            }

            // パネルの幅を整える
            if (this.Controls.Count > 0)
            {
                // The width covers both margins, every icon width, and the gaps between icons.
                // With margins of 3, sx of 1, three icons of width 64 and an interval of 10, it is
                // 6 + 192 + 20 = 218. With no icons, the width is left as it is.
                this.Width = Convert.ToInt32(
                    (this.Margin.Left + this.Margin.Right) * ScaleFactor.Width +
                        this.Controls[0].Width * this.Controls.Count + 
                        _iconInterval * ScaleFactor.Width * (this.Controls.Count - 1));
            }
        }

        /// <summary>
        /// フォーカス変更処理
        /// </summary>
        private void uc_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Only Tab is handled, and only at the ends of the row; every other Tab press keeps
            // IsInputKey false and moves focus normally between the icons.
            switch (e.KeyCode)
            {
                // Tab
                case Keys.Tab:

                    ACIconMenuInfoViewUserControl senderUserControl =
                        sender as ACIconMenuInfoViewUserControl;

                    if (senderUserControl == null)
                    {
                        return;
                    }

                    // 送信元の項目番号を取得する
                    int itemIndex = int.Parse(senderUserControl.Tag.ToString());

                    // The check compares against Shift alone, so Ctrl+Shift+Tab takes the forward
                    // branch.
                    if (e.Modifiers == Keys.Shift)
                    {
                        // 先頭の場合
                        if (itemIndex == 0)
                        {
                            // 末尾のユーザーコントロールを取得する
                            ACIconMenuInfoViewUserControl lastItemUsercontrol =
                                this.Controls[this.Controls.Count - 1] as ACIconMenuInfoViewUserControl;

                            // 末尾のユーザーコントロールにフォーカスを移動
                            lastItemUsercontrol.Focus();

                            // 入力キーである扱いにする(一律にフォーカスを移動させたくないため)
                            e.IsInputKey = true;
                        }
                    }
                    else
                    {
                        // 末尾の場合
                        if (itemIndex == this.Controls.Count - 1)
                        {
                            // 先頭のユーザーコントロールを取得する
                            ACIconMenuInfoViewUserControl firstItemUsercontrol =
                                this.Controls[0] as ACIconMenuInfoViewUserControl;

                            // 先頭のユーザーコントロールにフォーカスを移動
                            firstItemUsercontrol.Focus();

                            // 入力キーである扱いにする(一律にフォーカスを移動させたくないため)
                            e.IsInputKey = true;
                        }
                    }
                    break;
            }            
        }

        /// <summary>
        /// 項目の選択処理
        /// </summary>
        private void uc_Selected(object sender, EventArgs e)
        {
            // Unlike uc_Click, this clears the highlight on every icon and raises IndexChanged
            // even when the index is unchanged.
            ACIconMenuInfoViewUserControl selectedItem = sender as ACIconMenuInfoViewUserControl;

            if (sender == null)
            {
                return;
            }

            if (selectedItem.Tag == null)
            {
                return;
            }

            int newIndex;

            // A Tag that does not parse as an int leaves the selection untouched.
            if (!int.TryParse(selectedItem.Tag.ToString(), out newIndex))
            {
                return;
            }

            // 項目番号を変更する際のイベント情報を作成する
            ACIconMenuInfosViewerSelectedIndexChangedEventArgs e2 =
                new ACIconMenuInfosViewerSelectedIndexChangedEventArgs(
                    _selectedIndex, newIndex);

            // 直前に選択されたアイコンを選択解除する
            foreach (object obj in this.Controls)
            {
                ACIconMenuInfoViewUserControl uc =
                    obj as ACIconMenuInfoViewUserControl;

                if (uc != null)
                {
                    uc.IsSelected = false;
                }
            }

            // 選択
            selectedItem.IsSelected = true;

            // 選択項目番号を更新する
            _selectedIndex = newIndex;

            // 項目選択イベントを発生する
            if (_indexChanged != null)
            {
                _indexChanged(this, e2);
            }
        }

        /// <summary>
        /// アイコンメニュー画像のクリック処理
        /// </summary>
        private void uc_Click(object sender, EventArgs e)
        {
            // Acts only when the clicked icon differs from the current index. It then clears only
            // the icon at the previous index in Controls before highlighting the clicked one.
            ACIconMenuInfoViewUserControl currentSelectedItem =
                sender as ACIconMenuInfoViewUserControl;

            // The Tag was set to the item's index when the Items setter built the control.
            int newIndex = int.Parse(currentSelectedItem.Tag.ToString());

            if (_selectedIndex != newIndex)
            {
                // 項目番号を変更する際のイベント情報を作成する
                ACIconMenuInfosViewerSelectedIndexChangedEventArgs selectedIndexChangedEvent =
                    new ACIconMenuInfosViewerSelectedIndexChangedEventArgs(
                        _selectedIndex, newIndex);

                // 直前に選択されたアイコンを選択解除する
                if (_selectedIndex >= 0 && _selectedIndex < this.Controls.Count)
                {
                    (this.Controls[_selectedIndex] as ACIconMenuInfoViewUserControl).IsSelected = false;
                }

                // 選択
                currentSelectedItem.IsSelected = true;

                // 選択項目番号を更新する
                _selectedIndex = newIndex;

                if (_indexChanged != null)
                {
                    _indexChanged(this, selectedIndexChangedEvent);
                }
            }
        }
        /// <summary>
        /// 選択項目番号変更イベント
        /// </summary>
        public event EventHandler<ACIconMenuInfosViewerSelectedIndexChangedEventArgs> IndexChanged
        {
            // These accessors forward to the backing delegate, which SelectedIndex, uc_Selected
            // and uc_Click invoke directly.
            add
            {
                _indexChanged += value;
            }
            remove
            {
                _indexChanged -= value;
            }
        }
        /// <summary>
        /// 選択状態のアイコンを再表示する
        /// </summary>
        private void ACIconMenuInfosViewer_Enter(object sender, EventArgs e)
        {
            // When the panel gains focus, focus moves to the selected icon, provided the index
            // falls inside Controls.
            if (_selectedIndex >= 0 && _selectedIndex < this.Controls.Count)
            {
                this.Controls[_selectedIndex].Focus();
            }
        }

        public override void Refresh()
        {
            base.Refresh();

            // After the base repaint, positions, numbers, titles and paths are reapplied from the
            // current items.
            RealignIcons();
        }

        protected override void ScaleControl(
            SizeF factor, BoundsSpecified specified)
        {
            // Factors compound, so repeated scaling multiplies into the stored value rather than
            // replacing it.
            ScaleFactor = new SizeF(
                ScaleFactor.Width * factor.Width,
                ScaleFactor.Height * factor.Height);

            base.ScaleControl(factor, specified);
        }

        /// <summary>
        /// 使用されているリソースに対するクリーンアップを実行します。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // The base class then disposes the child controls that are still attached.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ACIconMenuInfosViewer
            // 
            this.Enter += new System.EventHandler(this.ACIconMenuInfosViewer_Enter);
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// アイコンメニュー表示ユーザーコントロールの選択項目番号変更イベント情報
    /// </summary>
    public class ACIconMenuInfosViewerSelectedIndexChangedEventArgs : EventArgs
    {
        /// <summary>
        /// <see cref="ACIconMenuInfosViewerSelectedIndexChangedEventArgs"/>のインスタンスを生成する。
        /// </summary>
        public ACIconMenuInfosViewerSelectedIndexChangedEventArgs(int oldIndex, int newIndex)
        {
            // The values are fixed at construction, with only private setters.
            this.OldIndex = oldIndex;
            this.NewIndex = newIndex;
        }

        /// <summary>
        /// 旧選択項目番号
        /// </summary>
        public int OldIndex { get; private set; }

        /// <summary>
        /// 新選択項目番号
        /// </summary>
        public int NewIndex { get; private set; }
    }
}
