/*
 * Owner-draws a Windows Forms tab control in its own active and inactive colors, and lets code
 * cancel tab changes before they happen. Painting runs from OnDrawItem into DrawTab, which fills
 * the tab and the page margin and then hands the icon and text layout to DrawTabText. WndProc
 * catches the select-tab messages and asks CanSelectedIndexChange, which raises
 * SelectedIndexChanging. _OldSelectedIndex is shared by WndProc, OnHandleCreated and
 * OnSelectedIndexChanged so that a repeat of the current index is neither checked nor reported.
 * DisplayOnly is pushed down to every page, and user events are written to an operation log.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// TabControlコントロール(SSコントロール)
	/// </summary>
	/// <remarks></remarks>
	[ToolboxBitmap(typeof(TabControl))]
	public class SSTabControl : TabControl, SELROTEC.ACLibrary.Windows.Forms.SSIDisplayOnlyParentControl
	{
		/// <summary>
		/// Last value given to DisplayOnly; it is applied to every tab page when set.
		/// </summary>
		private bool _displayOnly;
		/// <summary>
		/// Last selected index accepted; it is seeded in OnHandleCreated and moved forward only in
		/// OnSelectedIndexChanged or SetOldSelectedIndex.
		/// </summary>
		private int _OldSelectedIndex;

		/// <summary>
		/// While true, CanSelectedIndexChange allows every change without the focus check or the
		/// SelectedIndexChanging event.
		/// </summary>
		private bool _SuspendSelectedIndexChanging;

        #region " マルチコントロール表示切り替えサポート "

        /// <summary>
        /// 子オブジェクトのDisplayOnly状態を変更する
        /// </summary>
        /// <param name="displayOnly"></param>
        public void SetChildDisplayOnly(bool displayOnly)
        {
            // Goes through the DisplayOnly setter so the same cascade to pages and the
            // ParentDisplayOnly update run.
            DisplayOnly = displayOnly;
        }
        #endregion

        #region "プロパティ定義 オーバーライド"

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DisplayOnly
        {
            get { return _displayOnly; }
            set
            {
                _displayOnly = value;
                //子オブジェクトのReadOnly状態を変更する
                foreach (TabPage item in TabPages)
                {
                    // Each page gets the value through the shared utility, so controls on the
                    // pages follow the tab control.
                    SSDisplayOnlyParentControlUtils.SetDisplayOnly(item, _displayOnly);
                }
                // Turning display-only on clears ParentDisplayOnly unless the utility reports that
                // a parent-driven change is under way, in which case it is left alone; turning it
                // off always sets ParentDisplayOnly back to true.
                if (value && !SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly)
                {
                    ParentDisplayOnly = false;
                }
                else if (!value)
                {
                    ParentDisplayOnly = true;
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ParentDisplayOnly
        {
            get
            {
                return _parentDisplayOnly;
            }
            set
            {
                _parentDisplayOnly = value;
            }
        }
        /// <summary>
        /// Starts true, the same value the DisplayOnly setter restores when display-only is turned
        /// off.
        /// </summary>
        private bool _parentDisplayOnly = true;

		/// <summary>
		/// OwnerDrawFixed routes every tab through OnDrawItem, and SupportsTransparentBackColor
		/// allows ActiveColor or BackColor with an alpha below 255.
		/// </summary>
		public SSTabControl()
		{
			InactiveColor = System.Drawing.SystemColors.Control;
			TabStop = false;
			DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
		}

		protected override void OnHandleCreated(System.EventArgs e)
		{
			try
			{
				// Seeds the comparison value with the selection at handle creation, so the first
				// real change is compared against it; the finally block makes sure the base
				// handler still runs.
				_OldSelectedIndex = SelectedIndex;
			}
			finally
			{
				base.OnHandleCreated(e);
			}
		}

		/// <summary>
		/// The default matches the constructor, so the designer writes DrawMode only when it has
		/// been changed.
		/// </summary>
		[DefaultValue(typeof(System.Windows.Forms.TabDrawMode), "OwnerDrawFixed")]
		public new System.Windows.Forms.TabDrawMode DrawMode {
			get { return base.DrawMode; }
			set { base.DrawMode = value; }
		}

		public new bool Multiline {
			get { return base.Multiline; }
			set {
				base.Multiline = value;
				// Assigns Alignment its current value again, so the base Alignment setter runs
				// once more after the Multiline change.
				Alignment = Alignment;
			}
		}

		/// <summary>
		/// Matches the false set in the constructor, so the designer leaves the default unwritten.
		/// </summary>
		[DefaultValue(false)]
		public new bool TabStop {
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}

        /// <summary>
        /// アクティブなタブの背景色を取得または設定します。
        /// </summary>
        /// <remarks>SelectedTab.BackColorではなく、常にこの色で描画されます。</remarks>
        [Category("表示"), Description("アクティブなタブの背景色を取得または設定します。DrawModeプロパティがOwnerDrawFixedのときのみ有効です。")]
		public System.Drawing.Color ActiveColor {
			get {
				// An Empty color means unset, so the active tab follows the effective BackColor.
				if (_activeColor.IsEmpty) {
					return BackColor;
				} else {
					return _activeColor;
				}
			}
			set {
				_activeColor = value;
				// Repaints so the owner-drawn tabs pick up the new color at once.
				Invalidate();
			}
		}
		private System.Drawing.Color _activeColor = System.Drawing.Color.Empty;

		/// <summary>
		/// 非アクティブなタブの背景色を取得または設定します。
		/// </summary>
		/// <remarks>SelectedTab.BackColorではなく、常にこの色で描画されます。</remarks>
		[Category("表示"), Description("非アクティブなタブの背景色を取得または設定します。DrawModeプロパティがOwnerDrawFixedのときのみ有効です。"), DefaultValue(typeof(System.Drawing.Color), "Control")]
		public System.Drawing.Color InactiveColor {
			get { return _inactiveColor; }
			set {
				_inactiveColor = value;
				Invalidate();
			}
		}
		private System.Drawing.Color _inactiveColor = System.Drawing.SystemColors.Control;
		/// <summary>
		/// Empty means no explicit color, and the getter then follows the parent.
		/// </summary>
		private System.Drawing.Color _backColor = System.Drawing.Color.Empty;

		/// <summary>
		/// コントロールのデフォルトの背景色を取得または設定する。
		/// この値はDesinerからは利用しないでください。
		/// </summary>
		[Browsable(true)]
		public override System.Drawing.Color BackColor {
			get {
					// An explicit color comes first, then the parent's BackColor, then
					// DefaultBackColor when there is no parent.
					if (!(_backColor.IsEmpty))
					{
						return _backColor;
					}

					//親と背景色を合わせる
					System.Windows.Forms.Control parent = this.Parent;
					if (parent != null)
					{
						return parent.BackColor;
					}
					if (!(_backColor.IsEmpty)) {
						return _backColor;
					}
					return DefaultBackColor;
			}
			set {
				// The event is raised only when the effective color changes; for example, setting
				// blue while the parent is already blue raises nothing.
				Color oldBackColor = this.BackColor;
				_backColor = value;
				if (!oldBackColor.Equals(this.BackColor)) {
					OnBackColorChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// コントロールの前景色を取得または設定する。
		/// この値はDesinerからは利用しないでください。
		/// </summary>
		[Browsable(true)]
		public override System.Drawing.Color ForeColor {
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}

		/// <summary>
		/// Designer convention: BackColor is written only when an explicit value is held.
		/// </summary>
		private bool ShouldSerializeBackColor()
		{
			return (!(_backColor.IsEmpty));
		}

		/// <summary>
		/// ActiveColor is written only when it is set; Empty means it falls back to BackColor.
		/// </summary>
		private bool ShouldSerializeActiveColor()
		{
			return (!(_activeColor.IsEmpty));
		}

		/// <summary>
		/// Reset puts back Empty, which restores the BackColor fallback.
		/// </summary>
		private void ResetActiveColor()
		{
			this.ActiveColor = Color.Empty;
		}

		#endregion
		#region "イベント"
		/// <summary>
		/// コントロールのSelectedIndexプロパティが変更されようとしているときに発生します。
		/// </summary>
		/// <remarks>変更をキャンセルする場合は、イベントパラメータのキャンセルのプロパティをTrueにします。</remarks>
		[Category("動作"), Description("コントロールのSelectedIndexプロパティが変更されようとしているときに発生します。変更をキャンセルする場合は、イベントパラメータのキャンセルのプロパティをTrueにします。")]
		public event System.ComponentModel.CancelEventHandler SelectedIndexChanging;
		#endregion

		#region "OwnerdrawFixedのときの機能性を高める描画処理"

		/// <summary>
		/// OnDrawItemの実処理
		/// </summary>
		/// <param name="g"></param>
		/// <param name="index"></param>
		/// <param name="tabrect"></param>
		/// <param name="active"></param>
		/// <remarks>
        /// タブの背景色と、選択中のタブの下枠を土台の背景色で描画する（好みです、いらなければ不要でしょう）
		/// </remarks>
		protected void DrawTab(System.Drawing.Graphics g, int index, System.Drawing.Rectangle tabrect, bool active)
		{
			// Indexes past the last page are ignored, so nothing is drawn for them.
			if (index > this.TabCount - 1) {
				return;
			}
            System.Drawing.Rectangle r0; 
            System.Drawing.Rectangle r;
			// The active tab uses ActiveColor, which may come from the BackColor fallback, and the
			// others use the stored inactive color.
			using (System.Drawing.SolidBrush brush = ((active) ? new SolidBrush(ActiveColor) : new SolidBrush(_inactiveColor))) {
				if (active) {
					//2006/08/07動作確認済み
                    //ItemSizeにTabSizeModeがManualで高さを大きくとっているとき、選択するとタブの高さが小さくなる問題への対応
					r0 = GetTabRect(index);
					r = r0;

					// Grows the rectangle by 2 px toward the pages. For example, with Top,
					// (10,2,60,20) becomes (10,2,60,22), while Bottom moves up 2 and grows by 2,
					// so its bottom edge stays put.
					switch (this.Alignment) {
						case System.Windows.Forms.TabAlignment.Top:
							r.Height += 2;
							break;
						case System.Windows.Forms.TabAlignment.Bottom:
							r.Offset(0, -2);
							r.Height += 2;
							break;
						case System.Windows.Forms.TabAlignment.Left:
							r.Width += 2;
							break;
						case System.Windows.Forms.TabAlignment.Right:
							r.Offset(-2, 0);
							r.Width += 2;
							break;
					}
				} else {
					// Inactive tabs keep their size but move 2 px toward the pages, for example
					// down for Top and right for Left.
					r0 = tabrect;

					switch (this.Alignment) {
						case System.Windows.Forms.TabAlignment.Top:
							r0.Offset(0, 2);
							break;
						case System.Windows.Forms.TabAlignment.Bottom:
							r0.Offset(0, -2);
							break;
						case System.Windows.Forms.TabAlignment.Left:
							r0.Offset(2, 0);
							break;
						case System.Windows.Forms.TabAlignment.Right:
							r0.Offset(-2, 0);
							break;
					}
					r = r0;
				}

				if (active) {
					// With a translucent color the tab is not filled. Instead the control
					// background is painted into an off-screen bitmap of the client size, limited
					// to r, and only r is copied onto the tab.
					if (ActiveColor.A < 255) {
						//半透明色の場合はMDIの場合があるので、親の背景はコントロールしない
						//TabRectが半透明MDIの後景になっていても、TabRect内の描画をクリアしないで続ける。
						using (Bitmap image = new Bitmap(ClientRectangle.Right, ClientRectangle.Bottom, g)) {
							using (Graphics imgGraphics = Graphics.FromImage(image)) {
								OnPaintBackground(new PaintEventArgs(imgGraphics, r));
								g.DrawImage(image, r, r, GraphicsUnit.Pixel);
							}
						}
					} else {
						//TabRectが半透明MDIの後景になっていても画質を維持して、TabRect内の描画をクリアする。
						g.FillRectangle(brush, r0);
					}

					System.Drawing.Rectangle r1;

					// A 3 px strip just outside r0 on the page side, in the tab color. For
					// example, with Top and r0.Bottom at 22, it covers y 22 to 24 across the tab's
					// width.
					switch (Alignment) {
						case System.Windows.Forms.TabAlignment.Bottom:
							r1 = new Rectangle(r0.Left, r0.Top - 3, r0.Width , 3);
							break;
						case System.Windows.Forms.TabAlignment.Left:
							r1 = new Rectangle(r0.Right, r0.Top, 3, r0.Height);
							break;
						case System.Windows.Forms.TabAlignment.Right:
							r1 = new Rectangle(r0.Left - 3, r0.Top, 3, r0.Height);
							break;
						default:
							r1 = new Rectangle(r0.Left, r0.Bottom, r0.Width, 3);
							break;
					}

					g.FillRectangle(brush, r1);

					// The margin is painted in the page's own BackColor through a separate
					// Graphics from the window handle, not through g.
					using (System.Drawing.SolidBrush marginBrush = new SolidBrush(this.TabPages[index].BackColor)) {
						this.DrawTabMargin(marginBrush);
					}
				} else {
					g.FillRectangle(brush, r0);
				}
			}
			//文字列を描く
			this.DrawTabText(g, index, r0, active);
		}

		/// <summary>
		/// タブのテキストを描画する(雑でごめんなさい)
		/// </summary>
		/// <param name="g"></param>
		/// <param name="index"></param>
		/// <param name="tabRect"></param>
		/// <param name="active"></param>
		/// <remarks></remarks>
		protected void DrawTabText(System.Drawing.Graphics g, int index, System.Drawing.Rectangle tabRect, bool active)
		{
			// Text and icon positions are built up below: x runs along the tab for horizontal tabs
			// and y runs along it for vertical ones.
			System.Drawing.StringFormat format = new System.Drawing.StringFormat();
			int x = 0;
			int y = 0;
			int imgX = 0;
			int imgY = 0;
			System.Drawing.Image image;
			System.Windows.Forms.TabPage tp = this.TabPages[index];
			System.Drawing.Size size;
			// Text without CR+LF pairs; image is null when the page has no ImageList entry.
			string s = GetTabText(tp);
			image = GetTabImage(tp);
			format.Alignment = StringAlignment.Near;

			// Left and Right tabs use vertical text, so the roles of width and height are swapped
			// compared with the horizontal branch.
			if (IsVertical())
			{
				format.FormatFlags |= StringFormatFlags.DirectionVertical;
				// Empty text is measured as "I" and its length set to 0, so the line thickness
				// still takes part in centering.
				if (s.Length > 0)
				{
					size = g.MeasureString(s, this.Font, tabRect.Width, format).ToSize();
				}
				else
				{
					size = g.MeasureString("I", this.Font, tabRect.Width, format).ToSize();
					size = new Size(size.Width, 0);
				}

				if (IsPaddingValid())
				{
					Size imageMaxSize = GetMaxImageSize();
					// When the first icon is wider than the text but fits the tab, the icon column
					// is centered and the text is then centered within the icon's width.
					if (imageMaxSize.Width > size.Width
						&& imageMaxSize.Width < tabRect.Width)
					{
						x = tabRect.Left;
						x -= 2;
						x += (tabRect.Width - imageMaxSize.Width) / 2	//アイコンを中央にそろえる
							+ Padding.Y;	//設定したパディング幅を末尾に足す
								x += (imageMaxSize.Width - size.Width) / 2; //テキストもアイコンの幅にそろえて中央にそろえる
					}
					else
					{
						x += tabRect.Left;
						x -= 2;
						x += (size.Width < tabRect.Width) ?  //タブのテキストがタブの長さより大きいかどうか
							(tabRect.Width - size.Width) / 2    //小さいんだったら中央にそろえるっす
							: 0; //大きいんだったらなにもしねぇす
						x += Padding.Y;
					}

					if (image != null)
					{
						imgX = x + (size.Width - image.Width) / 2; //同じ理由で中央にそろえる
					}
				}
				else
				{
					//パディングを指定してないならはもう中央にそろえる処法しかない
					x = tabRect.Left + (tabRect.Width - size.Width) / 2;
					if (image != null)
					{
						imgX = tabRect.Left + (tabRect.Width - image.Width) / 2;
					}
				}

			    // y collects the length of the content: icon height, then the padding gap when
			    // padding is set, then text height.
			    y = (image != null) ? image.Height : 0;
			    if (image != null || IsLeftAlignment(this.TabPages[index]))
			    {
				if (IsPaddingValid())
				    {
					    y += Padding.X - 2;  //アイコンとテキストを少し離してXパディングの部分を広くとってあげる
				    }
			    }
			    y += size.Height;
				imgY = tabRect.Top;

				if (image != null)
				{
					if (IsLeftAlignment(this.TabPages[index]))
						imgY += Padding.X;
				}

				// Content that is not left-aligned is centered along the tab; if it is longer than
				// the tab it starts at the top.
				if(!IsLeftAlignment(this.TabPages[index]))
					imgY += (y > tabRect.Height) ? 0 : (tabRect.Height - y) / 2;

				// The text starts after the icon and gap, counting back from the end of the
				// content.
				y = imgY + y - size.Height;

			}
			else
			{
				// Horizontal tabs: empty text keeps a one-line height with zero width.
				if (s.Length > 0)
				{
					size = g.MeasureString(s, this.Font, tabRect.Location, format).ToSize();
				}
				else
				{
					size = new Size(0, g.MeasureString("I", this.Font, tabRect.Location, format).ToSize().Height);
				}
			
				if (IsPaddingValid())
				{
					Size imageMaxSize = GetMaxImageSize();
					if (imageMaxSize.Height > size.Height
						&& imageMaxSize.Height < tabRect.Height)
					{
						y = tabRect.Top;
						y -=2;
						y += (tabRect.Height - imageMaxSize.Height) / 2	//アイコンを中央にそろえる
						+ Padding.Y; //タブコントロールの種類によっては勝手に拡大する場合がある 
								y += (imageMaxSize.Height - size.Height) / 2; //テキストもアイコンの幅にそろえて中央にそろえる
					}
					else
					{
						y = tabRect.Top;
						y -=2;
						y += (size.Height < tabRect.Height) ?   //タブのテキストがタブの高さより大きいかどうか
							(tabRect.Height - size.Height) / 2    //小さいんだったら中央にそろえるっす
							: 0; //大きいんだったらなにもしねぇす
							y += Padding.Y; 
					}

					if (image != null)
					{
						imgY = y + (size.Height - image.Height) / 2; //同じ理由で中央にそろえる
					}
				}
				else
				{
					//パディングを指定してないならはもう中央にそろえる処法しかない
					y = tabRect.Top + (tabRect.Height - size.Height) / 2;
					if (image != null)
					{
						imgY = tabRect.Top + (tabRect.Height - image.Height) / 2;
					}
				}

				// Example: icon 16 wide, text 40 wide, no padding, tab 80 wide at Left 0, not
				// left-aligned. x = 56, so imgX = (80 - 56) / 2 = 12 and the text starts at 12 +
				// 56 - 40 = 28, right after the icon.
				x = (image != null) ? image.Width : 0;
				if (image != null || IsLeftAlignment(this.TabPages[index]))
				{
					if (IsPaddingValid())
					{
						x += Padding.X - 2;  //アイコンとテキストを少し離してXパディングの部分を広くとってあげる
					}
				}

				x += size.Width;
				
				imgX = tabRect.Left;

				if (image != null)
				{
					if (IsLeftAlignment(this.TabPages[index]))
						imgX += Padding.X;
				}

				if(!IsLeftAlignment(this.TabPages[index]))
					imgX += (x > tabRect.Width) ? 0 : (tabRect.Width - x) / 2;

				x = imgX + x - size.Width;
			}

			// Clipping to the tab keeps long text and icons from running into the neighbouring
			// tabs; ResetClip undoes it at the end.
			g.SetClip(tabRect);
			
			if (image != null) {
				g.DrawImage(image, imgX, imgY);
				image.Dispose();
			}

			Color drawColor;
			// With HotTrack on, the text uses the system hot-track color while the cursor is over
			// this tab, checked in screen coordinates.
			if (HotTrack)
			{
				if(RectangleToScreen(tabRect).Contains(Cursor.Position))
				{
					drawColor = SystemColors.HotTrack;
				}
				else
				{
				drawColor = ForeColor;
				}
			}
			else
				drawColor = ForeColor;
			
			// Vertical text uses DrawString with the vertical format. Horizontal text uses
			// TextRenderer in a box that runs from (x, y) to the tab's right and bottom edges.
			if(IsVertical())
			{
				System.Drawing.Brush brush = new System.Drawing.SolidBrush(drawColor);
				g.DrawString(s, this.Font, brush, x, y, format);
				brush.Dispose();
			}
			else
			{
				System.Drawing.Rectangle rect = tabRect;
			    // The box is shrunk by the offsets so that it still ends at the tab's original
			    // edges.
			    rect.Width = rect.Width - (x - rect.X);
			    rect.Height = rect.Height - (y - rect.Y);
			    rect.X = x;
			    rect.Y = y;
				TextRenderer.DrawText(g, s, this.Font, rect, drawColor);
			}
			format.Dispose();

			g.ResetClip();
		}

	
		/// <summary>
		/// タブが縦書きかどうかを返す(雑でごめんなさい)
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		protected bool IsVertical()
		{
			return (Alignment == System.Windows.Forms.TabAlignment.Left ||
				Alignment == System.Windows.Forms.TabAlignment.Right);
		}


		/// <summary>
		/// タブが左寄せかどうかを返す
		/// </summary>
		/// <param name="tp"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		protected bool IsLeftAlignment(System.Windows.Forms.TabPage tp)
		{
			// Normal size mode packs content to the start only when the page has an icon.
			if (this.SizeMode == System.Windows.Forms.TabSizeMode.Normal)
			{
				if (GetTabImage(tp) != null)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (this.SizeMode == System.Windows.Forms.TabSizeMode.FillToRight)
			{
				//一段の場合
				if (this.Multiline == false)
				{
					// A single row of tabs filled to the right counts as left-aligned.
					return true;
				}
				else
				{
					int tabTop = 0;
					int tabPos2;

					// Multiline is treated as left-aligned only if every tab shares the first
					// tab's row position, its Left when vertical or its Top otherwise; any other
					// row returns false.
					for (int i = 0; i <= TabPages.Count - 1; i++)
					{
						if (IsVertical())
						{
							System.Drawing.Rectangle r = GetTabRect(i);
							tabPos2 = r.Left;
						}
						else
						{
							tabPos2 = GetTabRect(i).Top;
						}

						if (i == 0)
						{
							tabTop = tabPos2;
						}
						else
						{
							if (tabTop != tabPos2)
							{
								return false;
							}
						}
					}

					return true;
				}
			}
			// Fixed size mode, and any other mode, is centered.
			return false;
		}

        /// <summary>
        /// パディングが指定されており、アイコンの左右間隔とアイコンとテキストの間隔指定が設定されていたらtrueを返す
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
		protected bool IsPaddingValid()
		{
			// Padding here is a Point; only the case where both X and Y are 0 turns the padding
			// layout off.
			Point padding = Padding;
			if (padding.X == 0 && Padding.Y == 0) {
				//パディングが指定されていない場合はスキップする
				return false;
			} else {
				return true;
			}
		}


		/// <summary>
		/// タブのテキストに改行がある場合、その後のみ描画されてしまうのを、改行を除いて全部のテキストが出るように思ったとおりに出るように修正
		/// </summary>
		/// <param name="tp"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		protected virtual string GetTabText(System.Windows.Forms.TabPage tp)
		{
			// Only CR+LF pairs are removed, so "A\r\nB" becomes "AB"; a lone CR or LF is left in
			// place.
			string s;

			//改行文字を取る
			s = tp.Text.Replace("\r\n", "");
			return s;
		}

		protected System.Drawing.Image GetTabImage(System.Windows.Forms.TabPage tp)
		{
			if (this.ImageList != null)
			{
				// ImageIndex takes precedence; ImageKey is used only when no index is set.
				if (tp.ImageIndex > -1)
				{
					return this.ImageList.Images[tp.ImageIndex];
				}
				else if (tp.ImageKey != null)
				{
					return this.ImageList.Images[tp.ImageKey];
				}
			}
			// Null when the control has no ImageList, which tells callers to lay out text only.
			return default(System.Drawing.Image);
		}

		/// <summary>
		/// アイコンの最大幅を求める
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		protected System.Drawing.Size GetMaxImageSize()
		{
			// Returns the size of the first image found in page order, or 0x0 when there is no
			// ImageList or no page has an image.
			System.Drawing.Size maxSize = new System.Drawing.Size(0, 0);
			if (ImageList == null)
			{
				return maxSize;
			}

			foreach (TabPage tp in TabPages)
			{
				System.Drawing.Image image = GetTabImage(tp);
				if ((image != null))
				{
					return image.Size;
				}
			}

			return maxSize;
		}

		protected void DrawTabMargin(System.Drawing.Graphics g,
			System.Drawing.Brush brush
		)
		{
			// Fills the area next to the tab strip, inset 2 px from the control edges and starting
			// at the DisplayRectangle edge on the tab side.
			System.Drawing.Rectangle r = this.Bounds;
			switch (this.Alignment) {
				case System.Windows.Forms.TabAlignment.Top:
					// For example, with Width 200, Height 150 and DisplayRectangle.Top 24, the
					// fill is (2, 24, 196, 124).
					r = new Rectangle(2, this.DisplayRectangle.Top, this.Width - 4, this.Height - (this.DisplayRectangle.Top) - 2);
					break;
				case System.Windows.Forms.TabAlignment.Bottom:
					r = new Rectangle(2, 2, this.Width - 4, this.DisplayRectangle.Bottom - 2);
					break;
				case System.Windows.Forms.TabAlignment.Left:
					r = new Rectangle(DisplayRectangle.Left, 2, this.Width - this.DisplayRectangle.Left -2, this.Height - 4);
					break;

				case System.Windows.Forms.TabAlignment.Right:
					r = new Rectangle(2, 2, this.DisplayRectangle.Right - 2, this.Height - 4);
					break;
			}
			g.FillRectangle(brush, r);
		}

		/// <summary>
		/// Used from DrawTab, where no Graphics for the whole control is at hand; it creates one
		/// from the handle and disposes it after use.
		/// </summary>
		protected void DrawTabMargin(System.Drawing.Brush brush)
		{
			//コントロールのGraphicsオブジェクトを作成する
			System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(Handle);
			//マージンを描画する
			DrawTabMargin(g, brush);
			//Graphicsオブジェクトを破棄する
			g.Dispose();
		}
		#endregion
		#region "オーバーライド"
		protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			System.Drawing.Rectangle r = e.Bounds;
			// The Selected state flag decides whether the tab is drawn as active.
			bool active = ((e.State & System.Windows.Forms.DrawItemState.Selected) != 0);

			this.DrawTab(e.Graphics, e.Index, r, active);
			// The base call raises DrawItem after the custom painting, so subscribers draw on top
			// of it.
			base.OnDrawItem(e);
		}

		/// <summary>
		/// コントロールが追加された時に発生する。
		/// コントロールをDesign時にユーザコントロールの直下に追加したときだけ、UseVisualStyleBackColorプロパティをオフにする。。
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>
		/// ControlCollection.Addでもこのイベントが発生する。
		/// </remarks>
		protected override void OnControlAdded(System.Windows.Forms.ControlEventArgs e)
		{
			// Only in the designer: a page added while a custom BackColor or owner drawing is in
			// use has its visual-style background turned off, so its own BackColor shows.
			if ((object)e.Control is System.Windows.Forms.TabPage &&
				this.DesignMode) {
				if ( _backColor != System.Drawing.Color.Empty ||
					 DrawMode == TabDrawMode.OwnerDrawFixed) {
					(e.Control as System.Windows.Forms.TabPage).UseVisualStyleBackColor = false;
				}
			}
			base.OnControlAdded(e);
		}

		/// <summary>
		/// ビジュアルスタイルの背景色で描画する
		/// </summary>
		public void EnableVisualStyles()
		{
			// 下記の処理を行う順番は重要

			this.DrawMode = System.Windows.Forms.TabDrawMode.Normal;
			// Stores the base class's color as an explicit value, so the getter stops following
			// the parent.
			this.BackColor = base.BackColor;

			foreach (TabPage tabPage in this.TabPages)
			{
				tabPage.UseVisualStyleBackColor = true;
			}
		}

		protected override void OnSelectedIndexChanged(System.EventArgs e)
		{
			// A notification is raised only when the index really moved, so a repeat of the same
			// index is swallowed.
			if ((_OldSelectedIndex != SelectedIndex))
			{
				_OldSelectedIndex = SelectedIndex;
				base.OnSelectedIndexChanged(e);
			}
		}

		/// <summary>
		/// イベントを発生させる
		/// </summary>
		/// <param name="e"></param>
		/// <remarks></remarks>
		protected virtual void OnSelectedIndexChanging(System.ComponentModel.CancelEventArgs e)
		{
			// Raises SelectedIndexChanging to subscribers, if there are any.
			if ((SelectedIndexChanging != null))
			{
				SelectedIndexChanging(this, e);
			}
		}

		/// <summary>
		/// When suspended, the change is allowed. Otherwise the event is raised only if focus is
		/// outside the control or Focus() can move it onto the tab control; a child that keeps
		/// focus, for example because its Validating was cancelled, blocks the change.
		/// </summary>
		protected virtual bool CanSelectedIndexChange()
		{
			if (_SuspendSelectedIndexChanging)
			{
				return true;
			}

			// 左のタブを切換えるとき右のDataGridView の CurrentCell.Validating イベントが発生して、右のセルのフォーマット・チェックでエラーになることの対応。

			if ( !(ContainsFocus) || Focus() )
			{
				// カーソルがTabControl内に無い場合または、カーソルを移動出来る場合にだけ選択チェック

				System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs(false);
				// Any subscriber can veto the change by setting Cancel.
				OnSelectedIndexChanging(e);
				return (!(e.Cancel));
			}
			else
			{
				// Focus could not leave the focused child, so the tab stays.
				return false;
			}
		}

		/// <summary>
		/// Lets derived code move the comparison value by hand, for example after a failed focus
		/// move.
		/// </summary>
		protected void SetOldSelectedIndex(int selectedIndex)
		{
			// カーソルの移動失敗で_OldSelectedIndexがズレないように
			_OldSelectedIndex = selectedIndex;
		}

		/// <summary>
		/// Pair with RestoreSelectedIndexChanging; between the two calls, selection changes bypass
		/// the checks.
		/// </summary>
		protected void SuspendSelectedIndexChanging()
		{
			_SuspendSelectedIndexChanging = true;
		}

		protected void RestoreSelectedIndexChanging()
		{
			_SuspendSelectedIndexChanging = false;
		}

		/// <summary>
		/// SelectedIndexプロパティが無条件に変更されるのを防ぐ処理追加。TCM_SETCURSEL
		/// </summary>
		/// <param name="m"></param>
		/// <remarks></remarks>
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case 0x130C: //TCM_SETCURSEL
					// Only a move to a different index is checked. Returning -1 and skipping the
					// base call leaves the selection unchanged.
					if (((int)m.WParam != _OldSelectedIndex) && !CanSelectedIndexChange())
					{
						m.Result = (IntPtr)(-1);
						return;
					}
					break;
				case 0x204E: //WM_REFLECT + WM_NOTIFY
					// The reflected notification carries an NMHDR header in LParam, and its code
					// identifies the tab notification.
					UnsafeNativeMethods.NMHDR nmhdr = (UnsafeNativeMethods.NMHDR)m.GetLParam(typeof(UnsafeNativeMethods.NMHDR));
					if ((nmhdr.code == -552) && !CanSelectedIndexChange()) //TCN_SELCHANGING
					{
						// A nonzero result to the selection-changing notification stops a change
						// made by mouse or keyboard.
						m.Result = (IntPtr)1;
						return;
					}
					break;
				case 0x14: //WM_ERASEBKGND:
					//DrawModeがOwnerDrawFixedなら常に再描画する
					if (DrawMode == TabDrawMode.OwnerDrawFixed)
					{
						// In owner-draw mode the background and the selected page's margin are
						// painted here. Returning 1 marks the background as erased, so the default
						// erase is skipped.
						using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHdc(m.WParam)) {
							OnPaintBackground(new PaintEventArgs(g, this.ClientRectangle));
							if (this.SelectedTab != null) {
								using (System.Drawing.Brush marginBrush = new SolidBrush(this.SelectedTab.BackColor)) {
									DrawTabMargin(g, marginBrush);
								}
							}
						}
						m.Result = (IntPtr)1;
						return;
					}
					break;
			}
			base.WndProc(ref m);
		}
		#endregion

		#region "プロパティ変動時に動的にコンポーネントのサイズを変更、位置を変更するオーバーライド"
		/// <summary>
		/// 子コントロールのサイズを変更する
		/// </summary>
		/// <param name="factor"></param>
		/// <param name="specified"></param>
		/// <remarks></remarks>
		protected override void ScaleControl(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			int width;
			int height;

			// The base scales position and size first; ItemSize is then scaled separately.
			base.ScaleControl(factor, specified);

			// Rounded with Convert.ToInt32, so ItemSize 60x20 at factor 1.25 becomes 75x25.
			width = System.Convert.ToInt32(ItemSize.Width * factor.Width);
			height = System.Convert.ToInt32(ItemSize.Height * factor.Height);

			ItemSize = new System.Drawing.Size(width, height);
		}
		#endregion

		#region "ログ取得"
		/// <summary>
		/// Logged before the base raises the event, so the entry comes ahead of any handlers.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("Click", this, true);

			base.OnClick(e);
		}
		protected override void OnEnter(EventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("Enter", this, false);

			base.OnEnter(e);
		}
		protected override void OnLeave(EventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("Leave", this, false);
			base.OnLeave(e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("MouseDown", this, true, e);

			base.OnMouseDown(e);
		}
		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("PreviewKeyDown", this, true, e);

			base.OnPreviewKeyDown(e);
		}
		protected override void OnValidated(EventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("Validated", this, false);

			base.OnValidated(e);
		}
		protected override void OnValidating(CancelEventArgs e)
		{
			// The base runs first, so the log receives the Cancel value that handlers set.
			base.OnValidating(e);

			InternalLogCollectHelper.OutputOperationLog("Validating", this, false, e);
		}
		protected override void OnDeselected(TabControlEventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("Deselected", this, false, InternalLogCollectHelper.RemarkKind.Text);

			base.OnDeselected(e);
		}
		protected override void OnDeselecting(TabControlCancelEventArgs e)
		{
			// Logged after the handlers, so the entry reflects their Cancel decision.
			base.OnDeselecting(e);

			InternalLogCollectHelper.OutputOperationLog("Deselecting", this, false, InternalLogCollectHelper.RemarkKind.Text, e);

		}
		protected override void OnSelected(TabControlEventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("Selected", this, false, InternalLogCollectHelper.RemarkKind.Text);

			base.OnSelected(e);
		}
		protected override void OnSelecting(TabControlCancelEventArgs e)
		{
			// Same order as Deselecting, so the log reflects the final Cancel value.
			base.OnSelecting(e);

			InternalLogCollectHelper.OutputOperationLog("Selecting", this, false, InternalLogCollectHelper.RemarkKind.Text, e);
		}
		#endregion
	}
}
