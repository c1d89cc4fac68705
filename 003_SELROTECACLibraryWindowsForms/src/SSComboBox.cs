/*
 * Extends ComboBox with a display-only mode, number-key item selection, optional auto-open on
 * focus, a half/full-width display limit and operation logging. It defaults to DropDownList, and
 * DropDownStyle and AutoCompleteMode each adjust the other so that an autocomplete mode never
 * stays set together with DropDownList. Number selection turns on owner drawing and prefixes item
 * numbers in OnDrawItem. DoNumberSelect turns digit key presses into a SelectedIndex, and Enter or
 * Tab closes the list through ProcessCmdKey and OnDropDownClosed, which share _tempSelectedIndex.
 * In editable styles, text edits pass through an SSPlainDocument that may trim the text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using SELROTEC.ACLibrary.Text;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// １行コンボボックスです。参照設計者のツールボックスにアイコンが表示される時の画像を <see cref="System.Windows.Forms.ComboBox"/> と同じ画像に定義します。
    /// また、DisplayOnly
    /// プロパティを持っており複数行選択リストボックスのようにコントロールが編集できないが
    /// 見た目は編集できるようなコントロールに見せるため表示形式が濃い目になるプロパティです。
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    public class SSComboBox : ComboBox, SSIDisplayOnlyControl
    {
		/// <summary>
		/// Cleared only while OnTextChanged writes back the trimmed text, so the nested TextChanged
		/// raised by that write skips trimming.
		/// </summary>
		private bool _textChangedFlag = true;
		/// <summary>
		/// Holds the display limit and produces the trimmed text used by MaxDispLimit and
		/// OnTextChanged.
		/// </summary>
		private SSPlainDocument _document = new SSPlainDocument();
        private bool _parentDisplayOnly = true;
        private bool _displayOnly = false;
        /// <summary>
        /// Last filtered message ID seen by WndProc while display-only; used to let a repeated ID
        /// 514 through.
        /// </summary>
        private int _saveMsg = 0;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DisplayOnly
        {
            get
            {
                return _displayOnly;
            }
            set
            {
                // Editable styles fall back to Enabled and so look disabled; only DropDownList
                // uses the Selectable style and message filtering.
                if (this.DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    this.Enabled = !value;
                }
                else
                {
                    //デザイン時はスタイルを変更しない
                    if (!this.DesignMode)
                    {
                        // Skipped in design mode so the designer can still select the control;
                        // _displayOnly is stored either way.
                        this.SetStyle(ControlStyles.Selectable, !value);
                        if (value)
                        {
                            SSDisplayOnlyControlUtils.SelectNextIfFocused(this);
                        }
                    }
                }
                _displayOnly = value;

                //親コントロールDisplayOnlyプロパティの値が、直接設定された場合
                //更新処理が実行中でない場合にメモリに記録する
                //また、このコントロールの値がTrueに設定された場合
                //親コントロールのDisplayOnlyプロパティをFalseに設定する
                if (value && !SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly)
                {
                    ParentDisplayOnly = false;
                }
                else if (!value)//表示のみコントロールモードFalse設定時、親コントロールもFalseが設定される
                {
                    ParentDisplayOnly = true;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ParentDisplayOnly
        {
            get { return _parentDisplayOnly; }
            set { _parentDisplayOnly = value; }
        }

        /// <summary>
        /// 表示のみコントロールか
        /// を使用してコントロールをフォーカス可能か調べることもできます。
        /// </summary>
        public new bool CanFocus
        {
            get
            {
                return !(this.DisplayOnly) && (base.CanFocus);
            }
        }

		/// <summary>
		/// The constructor goes through the new DropDownStyle setter, which would reset
		/// AutoCompleteMode if it were not None.
		/// </summary>
		public SSComboBox()
		{
			//既定値をドロップダウンリストに変更
			this.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>
		/// ドロップダウン リスト ボックスのスタイルを取得または設定します。
		/// </summary>
		/// <remarks>
		/// このプロパティを使用して、<see cref="AutoCompleteSource"/> などのコンボ ボックスのビジュアル スタイルと動作を決定します。
		/// </remarks>
		[Description("コンボボックスのスタイルを指定する値を取得または設定します。")]
		[DefaultValue(ComboBoxStyle.DropDownList)]
		[Category("表示")]
	
		public new ComboBoxStyle DropDownStyle
		{
			get { return base.DropDownStyle; }
			set
			{
				// ComboBoxStyle.DropDownList の時は、
				// AutoCompleteMode 事態は設定されていても無視されるが値はできるだけ無視しない方針とするため
				// 値の変更の前に AutoCompleteMode を None に初期化する。
				// （AutoCompleteMode が None 以外の時は、ComboBoxStyle 変更時に AutoCompleteMode を None にする）
				if ((value == ComboBoxStyle.DropDownList)
					&& (this.AutoCompleteMode != AutoCompleteMode.None))
				{
					// Reset to None first; the AutoCompleteMode setter does not touch the style
					// for None, so there is no loop back here.
					this.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
				}
				base.DropDownStyle = value;
			}
		}

		/// <summary>
		/// オートコンプリート操作を制御する AutoCompleteMode 値を取得または設定します。
		/// </summary>
		/// <remarks>
		/// 値の説明については、AutoCompleteMode を参照してください。
		/// <see cref="AutoCompleteSource"/> を使用してオートコンプリートのソースを指定します。
		/// </remarks>
		public new AutoCompleteMode AutoCompleteMode
		{
			get { return base.AutoCompleteMode; }
			set
			{
				// ComboBoxStyle が DropDownList で、AutoCompleteMode に値を設定しようとした場合
				// ComboBoxStyle を 変更することで効率的に AutoCompleteMode の値を有効にする
				if ((this.DropDownStyle == ComboBoxStyle.DropDownList)
					&& (value != AutoCompleteMode.None))
				{
					// Switching to DropDown re-enters DropDownStyle with a value other than
					// DropDownList, which leaves AutoCompleteMode alone; the requested mode is
					// applied afterwards.
					this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
				}
				base.AutoCompleteMode = value;
			}
		}

        #region 追加ここから
        protected override void WndProc(ref Message m)
        {
            // Filtering applies only in DropDownList style; editable styles are disabled instead.
            if (this.DisplayOnly && (DropDownStyle == ComboBoxStyle.DropDownList))
            {
                //Win32APIで定義されているウインドウメッセージ ID を参照してください。
                if ((m.Msg == 513) || (m.Msg == 514) || (m.Msg == 516) || (m.Msg == 519) || (m.Msg == 256) || (m.Msg == 257) || (m.Msg == 515))
                {
                    // Each listed message is dropped, except ID 514 when the previous filtered
                    // message was also 514. For the sequence 513, 514, 514 the first two are
                    // dropped and the third reaches base.WndProc.
                    if ((_saveMsg != m.Msg) || (m.Msg != 514))
                    {
                        _saveMsg = m.Msg;
                        return;
                    }
                    else
                    {
                        _saveMsg = m.Msg;
                    }
                }
            }
            base.WndProc(ref m);
        }

        protected override void Select(bool directed, bool forward)
        {
            if (DisplayOnly)
            {//このコントロールがDisplayOnlyならDisplayOnlyがFalseになるようなアプローチをすでにしているので
                return;//トリガーとなったSelect メソッドが使用されると分けわかめなので使わせません。
            }
            base.Select(directed, forward);
        }

        /// <summary>
        /// Hides the base Focus rather than overriding it, so the DisplayOnly check applies only
        /// through SSComboBox-typed references.
        /// </summary>
        public new bool Focus()
        {
            if (DisplayOnly)
            {
                return false;
            }
            else
            {
                return base.Focus();
            }
        }
        #region フォーカスで下向き矢印が出る制御
        /// <summary>
        /// フォーカスがカレントの行になったタイミングでDropDownリストが開くかどうか。
        /// true:開く
        /// false:開かない
        /// デフォルト:false
        /// </summary>
        [DefaultValue(false)]
        public Boolean DefaultDropDown
        {
            get { return _DefaultDropDown; }
            set { _DefaultDropDown = value; }
        }
        /// <summary>
        /// Off by default; read in OnEnter and read again in After_Enter.
        /// </summary>
        private Boolean _DefaultDropDown = false;

        protected override void OnEnter(System.EventArgs e)
        {
            // Each new focus starts digit typing from scratch, so a number typed before leaving
            // cannot combine with one typed after returning.
            ClearNumberSelectWork();
            if (_DefaultDropDown)
            {
                // Opening is deferred to the next Idle event instead of being done inside Enter.
                Application.Idle += After_Enter;
            }

            InternalLogCollectHelper.OutputOperationLog("Enter", this, false);

            base.OnEnter(e);
        }

        /// <summary>
        /// Enter後のアイドル時にDropDownするための制御
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void After_Enter(Object sender, EventArgs e)
        {
            // Unsubscribes first so the handler runs once per Enter, and re-checks focus because
            // focus may have moved before the application went idle.
            Application.Idle -= After_Enter;

            if (_DefaultDropDown && this.ContainsFocus && !this.DroppedDown)
            {
                this.DroppedDown = true;
            }
        }
        #endregion フォーカスで下向き矢印が出る制御

        #region 番号選択制御
        /// <summary>
        /// ナンバーセレクト機能が有効かどうか。
        /// true:有効
        /// false:無効
        /// デフォルト:false
        /// </summary>
        [DefaultValue(false)]
        public Boolean NumberSelect
        {
            get { return _NumberSelect; }
            set
            {
                if (_NumberSelect == value)
                    return;

                _NumberSelect = value;

                // Number drawing needs OwnerDrawFixed so OnDrawItem runs; turning it off returns
                // to Normal and discards any DrawMode set elsewhere.
                if (value)
                    this.DrawMode = DrawMode.OwnerDrawFixed;
                else
                    this.DrawMode = DrawMode.Normal;
                this.Invalidate();
            }
        }
        private Boolean _NumberSelect = false;

        /// <summary>
        /// ナンバー部分表示かどうか。
        /// true:ナンバー部分を表示する
        /// false:ナンバー部分を表示しない
        /// デフォルト:false
        /// </summary>
        [DefaultValue(false)]
        public Boolean NumberVisible
        {
            get { return _NumberVisible; }
            set
            {
                _NumberVisible = value;
                this.Invalidate();
            }
        }
        private Boolean _NumberVisible = false;

        /// <summary>
        /// ナンバー部分表示の時のナンバーセレクトを０から始めるかどうか。
        /// true:０から始める
        /// false:１から始める
        /// デフォルト:true
        /// </summary>
        [DefaultValue(true)]
        public Boolean NumberStartZero
        {
            get { return _NumberStartZero; }
            set
            {
                _NumberStartZero = value;
                this.Invalidate();
            }
        }
        private Boolean _NumberStartZero = true;

        /// <summary>
        /// Tick of the last digit press and the number it produced; DoNumberSelect combines digits
        /// typed within 400 ms of each other.
        /// </summary>
        private int oldTick = 0;
        private int oldNo = 0;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The base raises DrawItem first; with number selection on, DrawItemNo then repaints
            // the item bounds over that output.
            base.OnDrawItem(e);

            DrawItemNo(e);
        }

        /// <summary>
        /// 番号を描画する.
        /// </summary>
        /// <param name="e"></param>
        private void DrawItemNo(DrawItemEventArgs e)
        {
            if (UseNumberSelect())
            {
                #region ナンバー部分を表示
                String s = String.Empty;
                // A negative index produces an empty string, but the background is still painted.
                if (0 <= e.Index)
                {
                    // The number prefix is left out only when NumberVisible is false and the item
                    // rectangle does not start at x 0; otherwise the text gets a right-aligned
                    // number at least two characters wide.
                    if (!_NumberVisible && (e.Bounds.Left != 0))
                    {
                        s = GetItemText(Items[e.Index]);
                    }
                    else
                    {
                        // For index 3 with NumberStartZero false this gives a space, 4, a space,
                        // then the item text; numbers of three or more digits widen the prefix.
                        s = String.Format("{0,2:d} {1:s}",
                            IndexToNumber(e.Index),
                            GetItemText(Items[e.Index]));
                    }
                }
                #endregion ナンバー部分を表示

                #region 表示処理
                Color c;

                if (Enabled)
                {
                    c = e.ForeColor;
                    e.DrawBackground();
                }
                else
                {
                    //ディセーブルコントロールの表示
                    c = SystemColors.GrayText;

                    // Disabled items get the Control colour as background when BackColor is the
                    // default Window colour; any other back colour keeps the normal item
                    // background.
                    if (BackColor == SystemColors.Window)
                    {
                        //テキストボックスの場合Background.Windowだと見難いので
                        using (SolidBrush b = new SolidBrush(SystemColors.Control))
                        {
                            e.Graphics.FillRectangle(b, e.Bounds);
                        }
                    }
                    else
                    {
                        //フォームの場合、見えやすいのでDrawBackgroundで問題がない
                        e.DrawBackground();
                    }
                }
                using (Brush brush = new SolidBrush(c))
                {
                    e.Graphics.DrawString(s, e.Font, brush, e.Bounds);
                }
                #endregion 表示処理
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Number selection runs after the base KeyPress handlers and keeps their Handled value
            // unless it selects an item.
            e.Handled = DoNumberSelect(e.KeyChar, e.Handled);
            if (this.DropDownStyle == ComboBoxStyle.DropDown)
            {//このコンボボックスがDropDownStyle=DropDownだったらDoNumberSelectはできない
                //だから、どうしようもないからエンターキーを無効にする
                //上がSimpleスタイルではないのでここでエンターは無効にする（KeyDownでやると制御できない）
                if (!DroppedDown && (e.KeyChar == ((char)Keys.Return)))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// コマンド キーを処理します。
        /// </summary>
        /// <param name="msg">処理する Windows メッセージ (WM_KEYDOWN または WM_SYSKEYDOWN) を
        /// 参照する、参照渡しされた System.Windows.Forms.Message</param>
        /// <param name="keyData">処理する System.Windows.Forms.Keys を指定する列挙値の 1 つ</param>
        /// <returns>キー メッセージがコントロールによって処理される場合は true、
        /// それ以外の場合は false</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // With the list open, Enter or Tab records the current index and closes the list.
            // OnDropDownClosed restores that index and fires SelectionChangeCommitted only if it
            // runs while _tempSelectedIndex is set, and the finally block clears it so later
            // closes are unaffected.
            if (UseNumberSelect())
            {
                //エンター＆タブキーでドロップダウンを閉じるように制御
                if ((keyData == Keys.Return) || (keyData == Keys.Tab))
                {
                    if (DroppedDown)
                    {
                        try
                        {
                            _tempSelectedIndex = this.SelectedIndex;
                            DroppedDown = false;
                        }
                        finally
                        {
                            _tempSelectedIndex = null;
                        }
                    }
                }
            }
            // The key is always passed on to the base handler afterwards.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// ナンバーセレクトを使えるかどうかを返す。
        /// true:使える
        /// false:使えない
        /// </summary>
        /// <returns></returns>
        private Boolean UseNumberSelect()
        {
            // Number selection needs both NumberSelect on and the DropDownList style.
            return (_NumberSelect) &&
                (DropDownStyle == ComboBoxStyle.DropDownList);
        }

        /// <summary>
        /// ナンバー選択制御のメイン処理
        /// </summary>
        /// <param name="pressChar">OnKeyPressイベントが保持しているChar</param>
        /// <param name="defaultHandled">OnKeyPressイベントが保持しているHandled</param>
        /// <returns>OnKeyPressイベントのHandled</returns>
        private Boolean DoNumberSelect(Char pressChar, Boolean defaultHandled)
        {
            Boolean rtn = defaultHandled;
            if (!UseNumberSelect())
                return rtn;

            //ドロップダウンを閉じるのはProcessCmdKeyで行う。

            if (SSStringChecker.IsDigit(pressChar.ToString()))
            {
                // Digits typed within 400 ms build a multi-digit number: 1 then 2 gives 12, which
                // maps to index 12, or to 11 when NumberStartZero is false.
                int No = int.Parse(pressChar.ToString());

                if ((Environment.TickCount - oldTick) <= 400)
                {
                    No = oldNo * 10 + No;
                }

                int sIdx = NumberToIndex(No);
                // A number out of range changes nothing but is still kept in oldNo, so a quick
                // next digit builds on it. With 5 items and zero-based numbers, typing 1 then 2
                // quickly selects index 1 and then leaves it, since 12 is out of range.
                if ((0 <= sIdx) && (sIdx < Items.Count))
                {
                    SelectedIndex = NumberToIndex(No);
                    if (!(this.DroppedDown))
                    {//ドロップダウン表示の場合、KeyPress中に FireSelectionChangedCommitted
                        //を呼び出すと画面表示で不具合を起こすため、呼び出さない。
                        FireSelectionChangedCommitted(this);
                    }
                    // Handled becomes true only when an item was selected.
                    rtn = true;
                }
                oldNo = No;
                oldTick = Environment.TickCount;
            }
            return rtn;
        }

        /// <summary>
        /// 指定されたコンボボックスに、SelectionChangeCommittedイベントの発生を要求するための処理.
        /// </summary>
        /// <param name="self"></param>
        static void FireSelectionChangedCommitted(ComboBox self)
        {
            // 反射された CBN_SELENDOK (WM_REFLECT + WM_COMMAND) と同じく SelectionChangeCommitted を発生させる
            ((SSComboBox)self).OnSelectionChangeCommitted(EventArgs.Empty);
        }

        /// <summary>
        /// ナンバー選択の作業領域をクリアする.
        /// </summary>
        private void ClearNumberSelectWork()
        {
            oldTick = 0;
            oldNo = 0;
        }

        /// <summary>
        /// ナンバー（ユーザーデータ）をインデックスに変換する.
        /// </summary>
        /// <param name="aNo">ナンバー（ユーザーデータ）</param>
        /// <returns>インデックス</returns>
        private int NumberToIndex(int aNo)
        {
            if (_NumberStartZero)
            {
                // NumberToIndex and IndexToNumber are inverses: with NumberStartZero false, number
                // 1 is index 0.
                return aNo;
            }
            else
            {
                return aNo - 1;
            }
        }

        /// <summary>
        /// インデックスをナンバー（ユーザーデータ）に変換する.
        /// </summary>
        /// <param name="aIndex">インデックス</param>
        /// <returns>ナンバー（ユーザーデータ）</returns>
        private int IndexToNumber(int aIndex)
        {
            if (_NumberStartZero)
            {
                return aIndex;
            }
            else
            {
                return aIndex + 1;
            }
        }
        #endregion 番号選択制御
        /// <summary>
        /// Set only inside ProcessCmdKey's close step; a value tells OnDropDownClosed that the
        /// close came from Enter or Tab.
        /// </summary>
        private System.Nullable<int> _tempSelectedIndex = null;

        /// <summary>
        /// ドロップダウンリストが開くタイミングに、マウスポインターが
        /// ドロップダウンリストの領域上にある場合はポインターを領域外に移動する。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDropDown(System.EventArgs e)
        {
            Point p = this.PointToClient(Cursor.Position);
            // The area directly below the control, one full list height tall: for Width 100,
            // Height 20, ItemHeight 15 and MaxDropDownItems 8 it covers x 0 to 100 and y 20 to
            // 140.
            Rectangle r = new Rectangle(0,
                this.Height,
                this.Width,
                ItemHeight * MaxDropDownItems);
            if (r.Contains(p))
            {
                // Moves the pointer 8 pixels left of the control's left edge and 8 down from its
                // top, outside that area.
                Cursor.Position = this.PointToScreen(new Point(-8, 8));
            }

            base.OnDropDown(e);
        }

		/// <summary>
		/// 制限字数を取得または設定します。
		/// </summary>
		/// <remarks>
		///	<para>コントロールで表示可能な文字数。コントロールに区別しているフィールドでのみ使用可能</para>
		/// </remarks>
		[Description("半角全角の文字制限を設定します。混在フィールド以外では使用しないでください。")]
		[DefaultValue(0)]
		public virtual Int32 MaxDispLimit
		{
			get
			{
				return _document.DispLimit;
			}
			set
			{
				// MaxDispLimit プロパティに値を設定する場合、MaxLength プロパティを 0 にします。
				if (value != 0)
				{
					// Setting MaxLength to 0 runs the MaxLength setter, which does not call back
					// here for a zero value.
					this.MaxLength = 0;
				}
				// Setting 0 clears the limit, and the document is still reapplied to the current
				// text.
				_document.DispLimit = value;

				// 現在のテキストに制限を適用する
				_document.TextChange(this.Text);
			}
		}

		/// <summary>
		/// ユーザーがテキスト ボックス コントロールに入力できる最大文字数を取得または設定します。
		/// </summary>
		[DefaultValue(0), Category("動作"), Description("ユーザーがテキスト ボックス コントロールに入力できる最大文字数を取得または設定します。")]
		public new Int32 MaxLength
		{
			get
			{
				return base.MaxLength;
			}
			set
			{
				// MaxLength プロパティに値を設定する場合、MaxDispLimit プロパティを 0 にします。
				if (value != 0)
				{
					// A non-zero MaxLength resets MaxDispLimit to 0, so after either setter at
					// most one of the two limits is non-zero.
					this.MaxDispLimit = 0;
				}
				base.MaxLength = value;
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			// DropDownList text comes only from the items, so it is never trimmed; a null document
			// likewise passes straight to the base.
			if (!_textChangedFlag || _document == null || this.DropDownStyle == ComboBoxStyle.DropDownList)
			{
				// _textChangedFlag = false の場合、TextChange の中で独自に TextChanged のイベント処理をしているので、それ以上処理をさせない。
				base.OnTextChanged(e);
				return;
			}

			// Captured before Text is reassigned below so the caret can be put back afterwards.
			int controlStart = this.SelectionStart;
			string afterString = _document.TextChange(this.Text);
			// 切り捨てられた文字数を求める
			int cutount = 0;
			if (this.Text.Length != afterString.Length)
			{
				// Count of characters the document removed: 12 characters trimmed to 10 gives 2.
				cutount = this.Text.Length - afterString.Length;
			}

			// The flag is false during the assignment, so the nested OnTextChanged only calls the
			// base.
			_textChangedFlag = false;
			this.Text = afterString;
			_textChangedFlag = true;
			if (controlStart > -1)
			{
				int sS = 0;
				if (cutount != 0)
				{
					// Pulls the caret back by the removed count: caret 12 with 2 removed ends at
					// 10. If the result goes negative, for example caret 1 with 3 removed, the
					// original position is kept.
					sS = controlStart - cutount;
					if (sS < 0)
					{
						sS = controlStart;
					}
				}
				else
				{
					sS = controlStart;
				}
				this.SelectionStart = sS;
			}
			// A null argument skips both the log and the base call.
			if (e != null)
			{
				InternalLogCollectHelper.OutputOperationLog("TextChanged", this, true);

				base.OnTextChanged(e);
			}
		}

        #region ログ
        protected override void OnClick(EventArgs e)
        {
			// The overrides in this region log the operation name and this control before calling
			// the base handler; Validating logs after it.
			InternalLogCollectHelper.OutputOperationLog("Click", this, false);

            base.OnClick(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// 下カーソルキーでドロップダウンを表示する（マウスホイール下方向の処理中は除く）
			if ((e.KeyCode == Keys.Down)
				&& !this.DroppedDown
				&& !_processingMouseWheelDown)
			{
				// Down arrow opens a closed list and is marked handled, unless a wheel-down notch
				// is being processed.
				this.DroppedDown = true;
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}
		// マウスホイール下方向の処理中かどうか
		private bool _processingMouseWheelDown = false;
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if (!this.DroppedDown)
			{
				// マウスホイールで値を変更可能にする
				int wheelDelta = e.Delta / SystemInformation.MouseWheelScrollDelta;
				// The delta is divided by one notch with integer division: -120 with a 120 notch
				// gives -1, while a partial delta such as -60 gives 0 and sets no flag.
				if (wheelDelta < 0)
				{
					// 下方向
					_processingMouseWheelDown = true;
					// The flag is cleared by a posted delegate, so it stays true for the rest of
					// the current message handling and resets when the queued call runs.
					BeginInvoke(
						(Action<SSComboBox>)(
							(SSComboBox x) =>
							{
								x._processingMouseWheelDown = false;
							}),
							this);
				}
			}
			base.OnMouseWheel(e);
		}

		protected override void OnDropDownClosed(EventArgs e)
		{
			// Only closes triggered by ProcessCmdKey's Enter or Tab branch have a stored index.
			if (_tempSelectedIndex.HasValue)
			{
				// 選択されたインデックスが誤って変更されている可能性のため再設定する
				if (this.SelectedIndex != _tempSelectedIndex.Value)
				{
					this.SelectedIndex = _tempSelectedIndex.Value;
				}

				// 値変更通知を飛ばす
				FireSelectionChangedCommitted(this);
			}
			base.OnDropDownClosed(e);
		}

		protected override void OnImeModeChanged(EventArgs e)
		{
			// Logs with the ImeMode remark kind rather than Text.
			InternalLogCollectHelper.OutputOperationLog("ImeModeChanged", this, true, InternalLogCollectHelper.RemarkKind.ImeMode);

			base.OnImeModeChanged(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("Leave", this, false);

			base.OnLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("MouseDown", this, false, e);

			base.OnMouseDown(e);
		}

		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("PreviewKeyDown", this, false, e);

			base.OnPreviewKeyDown(e);
		}

		protected override void OnValidated(EventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("Validated", this, false);

			base.OnValidated(e);
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			base.OnValidating(e);

			InternalLogCollectHelper.OutputOperationLog("Validating", this, false, e);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("SelectedIndexChanged", this, true);

			base.OnSelectedIndexChanged(e);
		}
        #endregion
        #endregion 追加ここまで
    }
}
