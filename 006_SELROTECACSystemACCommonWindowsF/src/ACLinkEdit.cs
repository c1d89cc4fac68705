/*
 * Treats the linked child text boxes of a panel as the consecutive lines of one text, so input
 * that overflows a line flows into the next box. A child is linked only if it is both an SSTextBox
 * and an ILinkEditWndProcable. Linked boxes are kept in a list sorted by TabIndex, and the list
 * index is the line number. Each line is limited either by character count (LineMaxLength) or by
 * the measure SSStringUtils.GetStringBytes returns (LineMaxDispLimit), and setting one to a
 * nonzero value clears the other. The children's message, key, text, enter and leave events feed
 * snapshots of the line texts to the static Adjuster class, which reflows the lines and moves a
 * line index and caret index; SetText then writes the result back, moving focus and any IME
 * composition between boxes. While both limits are zero every handler returns at once, and the
 * boxes behave independently.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SELROTEC.ACLibrary.Text;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// 各行の最大長を一度に設定可能なテキストボックスをサポートするコントロールを表します。
	/// </summary>
	[Designer(typeof(ACLinkEditDesigner))]
	public class ACLinkEdit : SSPanel
	{
		/// <summary>
		/// Zero means this limit is off. The value is also written to each newly linked box's
		/// MaxLength.
		/// </summary>
		private const int LineMaxLengthDefault = 0;

		/// <summary>
		/// Zero means this limit is off. The value is also written to each newly linked box's
		/// MaxDispLimit.
		/// </summary>
		private const int LineMaxDispLimitDefault = 0;

		/// <summary>
		/// Win32 message identifiers that txtBox_WndProcing checks: the three character-input
		/// messages here, and WM_PASTE below.
		/// </summary>
		private const int WM_CHAR = 0x0102;

		private const int WM_SYSCHAR = 0x0106;

		private const int WM_IME_CHAR = 0x0286;

		private const int WM_PASTE = 0x0302;

		/// <summary>
		/// IMM flags that SetText passes to ImmGetCompositionString to read the reading string and
		/// the composition string of the focused box.
		/// </summary>
		private const uint GCS_COMPREADSTR = 0x0001;

		private const uint GCS_COMPSTR = 0x0008;

		/// <summary>
		/// SetText passes this flag to ImmSetCompositionString to put the copied composition into
		/// the target box.
		/// </summary>
		private const uint SCS_SETSTR = 0x0009;

		/// <summary>
		/// Used with ImmNotifyIME: CPS_CANCEL discards the composition in the box losing focus, and
		/// CPS_CONVERT converts it again in the box gaining focus.
		/// </summary>
		private const uint NI_COMPOSITIONSTR = 0x0015;

		private const uint CPS_CONVERT = 0x0002;

		private const uint CPS_CANCEL = 0x0004;

		/// <summary>
		/// Taken by SetText, so write-backs to the boxes run one at a time.
		/// </summary>
		private readonly object _lockObj = new object();

		/// <summary>
		/// Linked boxes in TabIndex order, with index i as line i. OnControlAdded and
		/// OnControlRemoved keep it current, and SortTextBox reorders it.
		/// </summary>
		private readonly System.Collections.Generic.List<SSTextBox> _textboxList = new System.Collections.Generic.List<SSTextBox>();

		/// <summary>
		/// True while SetText assigns Text, so txtBox_TextChanged ignores the changes SetText
		/// causes and does not reflow again.
		/// </summary>
		private bool _setting;

		private int _lineMaxLength;

		private int _lineMaxDispLimit;

		/// <summary>
		/// ImeMode of the last linked box that lost focus. txtBox_Enter applies it to the next box,
		/// so the input mode follows the caret across lines. It is null until the first Leave.
		/// </summary>
		private System.Nullable<ImeMode> _currentMode;

		private System.ComponentModel.IContainer components;

		#region コンストラクタ

		public ACLinkEdit()
		{
			this.InitializeComponent();

			// Both setters receive zero, so the order of these two assignments does not affect the
			// result.
			this.LineMaxDispLimit = ACLinkEdit.LineMaxDispLimitDefault;
			this.LineMaxLength = ACLinkEdit.LineMaxLengthDefault;
			this._setting = false;
		}
		public ACLinkEdit(System.ComponentModel.IContainer container)
		{
			// Adds the control to the container, which then disposes it along with its other
			// components.
			container.Add(this);

			this.InitializeComponent();

			this.LineMaxDispLimit = ACLinkEdit.LineMaxDispLimitDefault;
			this.LineMaxLength = ACLinkEdit.LineMaxLengthDefault;
			this._setting = false;
		}

		#endregion

		#region プロパティ
		/// <summary>
		/// リンクしているテキストボックスの数を取得します。
		/// </summary>
		[Browsable(false)]
		public int TextBoxCount
		{
			get
			{
				return this._textboxList.Count;
			}
		}

		/// <summary>
		/// ～をサポートするテキストボックスの各行の最大長を取得、または設定します。
		/// </summary>
		[DefaultValue(LineMaxLengthDefault)]
		[Bindable(BindableSupport.No)]
		[Category("動作")]
		public int LineMaxLength
		{
			get
			{
				return this._lineMaxLength;
			}
			set
			{
				// Negative values are rejected. Zero is allowed and switches this limit off.
				if (value < 0)
				{
					throw new System.ArgumentOutOfRangeException("LineMaxLength", value, "LineMaxLengthは正の整数が必要です。");
				}
				// A nonzero value writes the other field directly, so at most one limit stays
				// active. For example, LineMaxDispLimit = 20 followed by LineMaxLength = 10 leaves
				// 10 and 0.
				if (value != 0)
				{
					this._lineMaxDispLimit = ACLinkEdit.LineMaxDispLimitDefault;
				}

				this._lineMaxLength = value;
			}
		}

		/// <summary>
		/// ～をサポートするテキストボックスの各行の表示最大長を取得、または設定します。
		/// </summary>
		[DefaultValue(LineMaxDispLimitDefault)]
		[Bindable(BindableSupport.No)]
		[Category("動作")]
		public int LineMaxDispLimit
		{
			get
			{
				return this._lineMaxDispLimit;
			}
			set
			{
				if (value < 0)
				{
					throw new System.ArgumentOutOfRangeException("LineMaxDispLimit", value, "LineMaxDispLimitは正の整数が必要です。");
				}
				// This mirrors LineMaxLength: a nonzero value zeroes _lineMaxLength, so the two
				// limits never both hold.
				if (value != 0)
				{
					this._lineMaxLength = ACLinkEdit.LineMaxLengthDefault;
				}

				this._lineMaxDispLimit = value;
			}
		}
		#endregion

		#region メソッド
		/// <summary>
		/// リンクしているテキストボックスのテキストを含む配列を取得します。
		/// </summary>
		/// <returns>リンクしているテキストボックスのテキストを含む配列。</returns>
		private System.Collections.Generic.List<string> GetTextList()
		{
			// Copies the box texts in line order. Adjuster edits this copy, and SetText later
			// writes it back to the boxes.
			System.Collections.Generic.List<string> textList = new System.Collections.Generic.List<string>();
			foreach (SSTextBox textBox in this._textboxList)
			{
				textList.Add(textBox.Text);
			}
			return textList;
		}

		/// <summary>
		/// リンクしているテキストボックスのうち、インデックスで指定されたものを返します。
		/// </summary>
		/// <param name="index">リンクしているテキストボックスのうち、返すものを指定するインデックス。</param>
		/// <returns>リンクしているテキストボックスのうち、インデックスで指定されたもの。</returns>
		public SSTextBox GetTextBox(int index)
		{
			// An out-of-range index returns null instead of throwing. SetText depends on this to
			// skip placing the caret.
			if (0 <= index
				&& index < this._textboxList.Count)
			{
				return this._textboxList[index];
			}
			return null;
		}

		/// <summary>
		/// テキストボックスがリンクしているテキストボックスのうち、何番目かを取得します。
		/// </summary>
		/// <param name="txtBox">リンクしているテキストボックスのうち、何番目かを取得する対象となるテキストボックス。</param>
		/// <returns>テキストボックスがリンクしているテキストボックスのうち、何番目。</returns>
		private int GetIndex(SSTextBox txtBox)
		{
			// Compares by reference and returns -1 for a box that is not linked.
			for (int i = 0; i < this._textboxList.Count; i++)
			{
				if (object.ReferenceEquals(txtBox, this._textboxList[i]))
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// リンクしているテキストボックスをTabIndex順でソートします。
		/// </summary>
		internal void SortTextBox()
		{
			// Keeps list order equal to tab order, so moving to line i + 1 means moving to the
			// next box in tab order.
			this._textboxList.Sort((tb1, tb2) => System.Collections.Generic.Comparer<int>.Default.Compare(tb1.TabIndex, tb2.TabIndex));

			// In design mode the panel is invalidated so it repaints after the reorder.
			if (this.DesignMode)
			{
				this.Invalidate();
			}
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);

			// Children that lack either type are added as ordinary controls and are not linked.
			SSTextBox txtBox = e.Control as SSTextBox;
			ILinkEditWndProcable leTxtBox = e.Control as ILinkEditWndProcable;
			if (txtBox != null
				&& leTxtBox != null)
			{
				this._textboxList.Add(txtBox);
				// Resets the box's own limits to zero. The real values are set later, when the box
				// gains focus, takes input, or is written by SetText.
				txtBox.MaxLength = ACLinkEdit.LineMaxLengthDefault;
				txtBox.MaxDispLimit = ACLinkEdit.LineMaxDispLimitDefault;
				txtBox.TabIndexChanged +=
					new System.EventHandler(this.txtBox_TabIndexChanged);
				txtBox.KeyDown +=
					new KeyEventHandler(this.txtBox_KeyDown);
				txtBox.TextChanged +=
					new System.EventHandler(this.txtBox_TextChanged);
				txtBox.Enter +=
					new System.EventHandler(this.txtBox_Enter);
				txtBox.Leave +=
					new System.EventHandler(this.txtBox_Leave);
				// Lets the panel inspect this box's window messages and mark them Handled.
				leTxtBox.WndProcing +=
					new System.EventHandler<WndProcEventArgs>(this.txtBox_WndProcing);

				// Re-sorts after each add, so a box dropped in anywhere lands in its TabIndex
				// position.
				this.SortTextBox();
			}
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);

			SSTextBox txtBox = e.Control as SSTextBox;
			ILinkEditWndProcable leTxtBox = e.Control as ILinkEditWndProcable;
			// The Contains check means a control that was never linked is not unsubscribed or
			// re-sorted.
			if (txtBox != null
				&& leTxtBox != null
				&& this._textboxList.Contains(txtBox))
			{
				this._textboxList.Remove(txtBox);
				// Delegates built from the same method and target compare equal, so these -= lines
				// remove the handlers added in OnControlAdded.
				txtBox.TabIndexChanged -=
					new System.EventHandler(this.txtBox_TabIndexChanged);
				txtBox.KeyDown -=
					new KeyEventHandler(this.txtBox_KeyDown);
				txtBox.TextChanged -=
					new System.EventHandler(this.txtBox_TextChanged);
				txtBox.Enter -=
					new System.EventHandler(this.txtBox_Enter);
				txtBox.Leave -=
					new System.EventHandler(this.txtBox_Leave);
				leTxtBox.WndProcing -=
					new System.EventHandler<WndProcEventArgs>(this.txtBox_WndProcing);

				this.SortTextBox();
			}
		}

		private void txtBox_WndProcing(object sender, WndProcEventArgs e)
		{
			// Runs before each message reaches the box. When both limits are zero, it does
			// nothing.
			if (this.LineMaxDispLimit == 0
				&& this.LineMaxLength == 0)
			{
				return;
			}

			SSTextBox txtBox = sender as SSTextBox;
			if (txtBox != null)
			{
				if (e.Message.Msg == ACLinkEdit.WM_CHAR
					|| e.Message.Msg == ACLinkEdit.WM_IME_CHAR
					|| e.Message.Msg == ACLinkEdit.WM_SYSCHAR)
				{
					// In DisplayOnly mode and for control characters such as Backspace, Tab and
					// Enter, the message goes through unchanged. Backspace and Delete across lines
					// are handled in txtBox_KeyDown instead.
					if (this.DisplayOnly)
					{
						return;
					}
					char keyChar = (char)e.Message.WParam.ToInt32();
					if (char.IsControl(keyChar))
					{
						return;
					}

					// For the focused box, this sets the limit the box applies to the coming
					// character. Any overflow into the next line is handled afterwards by
					// txtBox_TextChanged.
					if (txtBox.Focused)
					{
						this.SetTextBoxMaxDispLimitAndMaxLengthOnInput(txtBox);
					}
					else
					{
						// If the character reached a box without focus, it is reposted to the
						// linked box that has focus. It is marked Handled so the box that received
						// it does not insert it.
						foreach (SSTextBox textBox in this._textboxList)
						{
							if (!object.ReferenceEquals(textBox, txtBox)
								&& textBox.Focused)
							{
								UnsafeNativeMethods.PostMessage(textBox.Handle, (uint)e.Message.Msg, e.Message.WParam, e.Message.LParam);
								e.Handled = true;
								break;
							}
						}
					}

					if (e.Handled)
					{
						return;
					}
				}
				else if (e.Message.Msg == ACLinkEdit.WM_PASTE)
				{
					// Only Unicode clipboard text is taken over. Any other content falls through
					// to the box's normal paste.
					if (!Clipboard.ContainsText(System.Windows.Forms.TextDataFormat.UnicodeText))
					{
						return;
					}
					string pastedText = Clipboard.GetText(System.Windows.Forms.TextDataFormat.UnicodeText);
					if (string.IsNullOrEmpty(pastedText))
					{
						return;
					}

					// Each pasted character is checked against the capacity of the box that
					// currently has focus, then posted to it as WM_CHAR.
					txtBox.Focus();
					bool lastInputableChar = true;
					foreach (char pastedChar in pastedText)
					{
						if (!lastInputableChar)
						{
							break;
						}
						foreach (SSTextBox textBox in this._textboxList)
						{
							if (textBox.Focused)
							{
								ACLinkEdit.InputableChar inputableChar = this.SetTextBoxMaxDispLimitAndMaxLengthOnInput(textBox);
								// Pasting stops at the first character with no room, or at one
								// that fails SSStringChecker.IsAnk when the result is NomalWidth
								// only. The rest of the clipboard text is dropped.
								if (inputableChar == ACLinkEdit.InputableChar.None
									|| (inputableChar == ACLinkEdit.InputableChar.NomalWidth
										&& !SSStringChecker.IsAnk(pastedChar)))
								{
									lastInputableChar = false;
									break;
								}
								UnsafeNativeMethods.PostMessage(textBox.Handle, (uint)ACLinkEdit.WM_CHAR, (IntPtr)Convert.ToUInt16(pastedChar), IntPtr.Zero);
							}
						}
					}
					// Handled is set even if no character was posted, so the box's own paste never
					// runs for Unicode text.
					e.Handled = true;
				}
			}
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			// Goes through the boxes in line order. The first box whose NotifyValidating returns
			// true cancels validation, and focus is sent back to it through BeginInvoke so the
			// focus change runs after this event. Each box before it gets NotifyValidated.
			// base.OnValidating runs in finally, so the Validating event is raised even if a box
			// throws.
			try
			{
				foreach (SSTextBox textBox in this._textboxList)
				{
					ILinkEditWndProcable leTextBox = textBox as ILinkEditWndProcable;
					if (leTextBox != null)
					{
						if (leTextBox.NotifyValidating())
						{
							e.Cancel = true;
							this.BeginInvoke(new System.Action<System.Windows.Forms.TextBox>(t =>
							                                                                  	{
							                                                                  		t.Focus();
							                                                                  	}), textBox);
							break;
						}
						else
						{
							leTextBox.NotifyValidated();
						}
					}
				}
			}
			finally
			{
				base.OnValidating(e);
			}
		}

		private void txtBox_TabIndexChanged(object sender, System.EventArgs e)
		{
			this.SortTextBox();
		}

		private void txtBox_TextChanged(object sender, System.EventArgs e)
		{
			if (this.LineMaxDispLimit == 0
				&& this.LineMaxLength == 0)
			{
				return;
			}

			SSTextBox txtBox = sender as SSTextBox;
			if (txtBox != null)
			{
				// Skips the changes that SetText itself makes.
				if (this._setting)
				{
					return;
				}

				// Reflows all lines from a snapshot. Text typed past a line's limit moves into the
				// next line, and the caret follows it when it was past the cut.
				int lineIndex = this.GetIndex(txtBox);
				int caretIndex = txtBox.SelectionStart;
				System.Collections.Generic.List<string> textList = this.GetTextList();

				ACLinkEdit.Adjuster.TextChangedByCount(textList, ref lineIndex, ref caretIndex, Adjuster.GetCount(this.LineMaxLength, this.LineMaxDispLimit), Adjuster.GetLimitBy(this.LineMaxLength, this.LineMaxDispLimit));
				this.SetText(textList, lineIndex, caretIndex);
				// Recomputes limits for any box whose Text still differs from its reflowed value
				// after SetText.
				for (int i = 0; i < textList.Count; i++)
				{
					SSTextBox textBox = this._textboxList[i];
					if (textBox.Text != textList[i])
					{
						this.SetTextBoxMaxDispLimitAndMaxLength(textBox);
					}
				}
			}
		}

		private void txtBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (this.LineMaxDispLimit == 0
				&& this.LineMaxLength == 0)
			{
				return;
			}

			SSTextBox txtBox = sender as SSTextBox;
			if (txtBox != null)
			{
				int lineIndex = this.GetIndex(txtBox);
				int caretIndex = txtBox.SelectionStart;
				bool handled = false;
				System.Collections.Generic.List<string> textList = this.GetTextList();

				// Alt+Enter splits the line at the caret and pushes the rest down to the next
				// line.
				if (e.Modifiers == Keys.Alt
					&& e.KeyCode == Keys.Return)
				{
					handled = ACLinkEdit.Adjuster.AltEnter(textList, ref lineIndex, ref caretIndex, Adjuster.GetCount(this.LineMaxLength, this.LineMaxDispLimit), Adjuster.GetLimitBy(this.LineMaxLength, this.LineMaxDispLimit));
				}
				// Delete and Backspace join lines only when nothing is selected. With a selection,
				// the box deletes the selection itself.
				if (e.KeyCode == Keys.Delete
					&& txtBox.SelectionLength == 0)
				{
					handled = ACLinkEdit.Adjuster.Delete(textList, ref lineIndex, ref caretIndex, Adjuster.GetCount(this.LineMaxLength, this.LineMaxDispLimit), Adjuster.GetLimitBy(this.LineMaxLength, this.LineMaxDispLimit));
				}
				if (e.KeyCode == Keys.Back
					&& txtBox.SelectionLength == 0)
				{
					handled = ACLinkEdit.Adjuster.BackSpace(textList, ref lineIndex, ref caretIndex, Adjuster.GetCount(this.LineMaxLength, this.LineMaxDispLimit), Adjuster.GetLimitBy(this.LineMaxLength, this.LineMaxDispLimit));
				}

				// Left at the start of a line moves to the end of the previous box. Right at the
				// end moves to the start of the next box. Neither sets handled, so the key still
				// reaches the box.
				if (e.KeyCode == Keys.Left
					&& txtBox.SelectionStart == 0
					&& txtBox.SelectionLength == 0)
				{
					int idx = this._textboxList.IndexOf(txtBox);
					if (idx > 0)
					{
						SSTextBox prevTextBox = this._textboxList[idx - 1];
						prevTextBox.Focus();
						prevTextBox.SelectionStart = prevTextBox.Text.Length;
						prevTextBox.SelectionLength = 0;
					}
				}
				if (e.KeyCode == Keys.Right
					&& txtBox.SelectionStart == txtBox.Text.Length)
				{
					int idx = this._textboxList.IndexOf(txtBox);
					if (0 <= idx
						&& idx < this._textboxList.Count - 1)
					{
						SSTextBox nextTextBox = this._textboxList[idx + 1];
						nextTextBox.Focus();
						nextTextBox.SelectionStart = 0;
						nextTextBox.SelectionLength = 0;
					}
				}

				// Only the three editing keys can set handled. Adjuster returns false on the first
				// or last line, or when the caret is not at a line boundary, and the box then
				// handles the key itself.
				if (handled)
				{
					this.SetText(textList, lineIndex, caretIndex);
				}
				e.Handled = handled;
			}
		}

		/// <summary>
		/// Result of a capacity check before input. NomalWidth means one unit of the active limit
		/// is free, and DoubleWidth means two. In length mode, any room returns both flags ORed
		/// together.
		/// </summary>
		[System.Flags]
		private enum InputableChar
		{
			None = 0,
			NomalWidth = 1,
			DoubleWidth = 2,
			All = -1,
		}

		/// <summary>
		/// Writes textList back to the boxes, then puts the caret at caretIndex in the box at
		/// lineIndex. textList comes from GetTextList, so its count matches the box count.
		/// </summary>
		private void SetText(System.Collections.Generic.List<string> textList, int lineIndex, int caretIndex)
		{
			lock (this._lockObj)
			{
				try
				{
					this._setting = true;

					SSTextBox focusedTxtBox = null;
					for (int i = 0; i < textList.Count; i++)
					{
						SSTextBox textBox = this._textboxList[i];
						if (textBox.Focused)
						{
							focusedTxtBox = textBox;
						}
						// Recomputes the limits of a changed box before assigning its new text.
						if (textBox.Text != textList[i])
						{
							this.SetTextBoxMaxDispLimitAndMaxLength(textBox);
							textBox.Text = textList[i];
						}
					}

					// With no box at lineIndex, or no linked box holding focus, there is nowhere
					// to move the caret.
					SSTextBox textBoxToSet = this.GetTextBox(lineIndex);
					if (textBoxToSet == null
						|| focusedTxtBox == null)
					{
						return;
					}

					// The caret stays in the same box, so only the selection is reset.
					if (object.ReferenceEquals(focusedTxtBox, textBoxToSet))
					{
						textBoxToSet.SelectionLength = 0;
						textBoxToSet.SelectionStart = caretIndex;
						return;
					}

					// Focus moves to another box, possibly in the middle of IME composition. The
					// pending composition is read from the focused box, cancelled there, and set
					// again in the target box with the same open state and conversion mode.
					using (InputMethodContextHandle focusedImeContext = new InputMethodContextHandle(focusedTxtBox.Handle))
					using (InputMethodContextHandle textBoxToSetImeContext = new InputMethodContextHandle(textBoxToSet.Handle))
					{
						int compositionSize;
						// Calls twice: first with a null buffer to get the size in bytes, then
						// again to fill a buffer of that size.
						compositionSize = UnsafeNativeMethods.ImmGetCompositionString(focusedImeContext, ACLinkEdit.GCS_COMPSTR, null, 0);
						byte[] compositionStrUnderTxtBox = new byte[compositionSize];
						compositionSize = UnsafeNativeMethods.ImmGetCompositionString(focusedImeContext, ACLinkEdit.GCS_COMPSTR, compositionStrUnderTxtBox, compositionStrUnderTxtBox.Length);

						int readingSize;
						readingSize = UnsafeNativeMethods.ImmGetCompositionString(focusedImeContext, ACLinkEdit.GCS_COMPREADSTR, null, 0);
						byte[] compositionReadStrUnderTxtBox = new byte[readingSize];
						readingSize = UnsafeNativeMethods.ImmGetCompositionString(focusedImeContext, ACLinkEdit.GCS_COMPREADSTR, compositionReadStrUnderTxtBox, compositionReadStrUnderTxtBox.Length);

						bool returned = false;
						uint conversion = 0;
						uint sentence = 0;
						returned = UnsafeNativeMethods.ImmGetConversionStatus(focusedImeContext, out conversion, out sentence);
						// If the conversion status cannot be read, the caret moves without
						// carrying any IME state.
						if (!returned)
						{
							textBoxToSet.SelectionLength = 0;
							textBoxToSet.SelectionStart = caretIndex;
							textBoxToSet.Focus();
							return;
						}

						bool openStatus = UnsafeNativeMethods.ImmGetOpenStatus(focusedImeContext);

						// If no composition is in progress, this is a plain caret move.
						if (compositionSize == 0
							&& readingSize == 0)
						{
							textBoxToSet.SelectionLength = 0;
							textBoxToSet.SelectionStart = caretIndex;
							textBoxToSet.Focus();
							return;
						}

						// Cancels the composition in the old box before focus changes. If the
						// cancel fails, the method returns and the caret stays where it is.
						returned = UnsafeNativeMethods.ImmNotifyIME(focusedImeContext, ACLinkEdit.NI_COMPOSITIONSTR, ACLinkEdit.CPS_CANCEL, 0);
						if (!returned)
						{
							return;
						}

						textBoxToSet.SelectionLength = 0;
						textBoxToSet.SelectionStart = caretIndex;
						textBoxToSet.Focus();
						returned = UnsafeNativeMethods.ImmSetOpenStatus(textBoxToSetImeContext, openStatus);
						if (!returned)
						{
							return;
						}

						returned = UnsafeNativeMethods.ImmSetConversionStatus(textBoxToSetImeContext, conversion, sentence);
						if (!returned)
						{
							return;
						}

						// Both unmanaged buffers are freed in finally blocks, including on the
						// early return when ImmSetCompositionString fails.
						IntPtr unmanagedCompositionStr = Marshal.AllocHGlobal(compositionStrUnderTxtBox.Length);
						try
						{
							IntPtr unmanagedReadStr = Marshal.AllocHGlobal(compositionReadStrUnderTxtBox.Length);
							try
							{
								Marshal.Copy(compositionStrUnderTxtBox, 0, unmanagedCompositionStr, compositionStrUnderTxtBox.Length);
								Marshal.Copy(compositionReadStrUnderTxtBox, 0, unmanagedReadStr, compositionReadStrUnderTxtBox.Length);

								returned = UnsafeNativeMethods.ImmSetCompositionString(textBoxToSetImeContext, ACLinkEdit.SCS_SETSTR, unmanagedCompositionStr, (uint)compositionStrUnderTxtBox.Length, unmanagedReadStr, (uint)compositionReadStrUnderTxtBox.Length);
								if (!returned)
								{
									return;
								}
							}
							finally
							{
								Marshal.FreeHGlobal(unmanagedReadStr);
							}
						}
						finally
						{
							Marshal.FreeHGlobal(unmanagedCompositionStr);
						}

						// Asks the IME to convert the carried composition in its new box.
						returned = UnsafeNativeMethods.ImmNotifyIME(textBoxToSetImeContext, ACLinkEdit.NI_COMPOSITIONSTR, ACLinkEdit.CPS_CONVERT, 0);
						if (!returned)
						{
							return;
						}
					}
				}
				finally
				{
					// Reset in finally, so txtBox_TextChanged reflows again even after an
					// exception or early return.
					this._setting = false;
				}
			}
		}

		/// <summary>
		/// 指定されたテキストボックスから下のテキストボックスに表示される文字列のうち、指定されたテキストボックスで選択されている文字列を除いた文字列を取得します。
		/// </summary>
		/// <param name="textBox">このテキストボックスでSelectedTextを除いた文字列から下のテキストボックスのTextを返す。</param>
		/// <returns>指定されたテキストボックスから下のテキストボックスに表示される文字列のうち、指定されたテキストボックスで選択されている文字列を除いた文字列。</returns>
		private string GetStringUnderTextBoxNotSelected(SSTextBox textBox)
		{
			// Joins the texts from the given box to the last one. The focused box's selection is
			// left out, because typed input replaces it. For example, with "ab","cd","ef", the
			// second box focused and "c" selected, starting at the first box gives "abdef".
			// Returns null for a box that is not linked.
			int startIndex = this._textboxList.IndexOf(textBox);
			if (startIndex >= 0)
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				for (int i = startIndex; i < this._textboxList.Count; i++)
				{
					if (this._textboxList[i].Focused)
					{
						System.Text.StringBuilder tb = new System.Text.StringBuilder(this._textboxList[i].Text);
						tb.Remove(this._textboxList[i].SelectionStart, this._textboxList[i].SelectionLength);
						sb.Append(tb);
					}
					else
					{
						sb.Append(this._textboxList[i].Text);
					}
				}
				return sb.ToString();
			}
			return null;
		}

		private ACLinkEdit.InputableChar SetTextBoxMaxDispLimitAndMaxLengthOnInput(SSTextBox textBox)
		{
			// A focused box goes to the helper for the active limit. Otherwise the box's total
			// limit is reset and the remaining room is measured for it and the boxes below it. For
			// example, with LineMaxDispLimit 10, three boxes and index 1, the limit is 20, and 19
			// units below gives NomalWidth.
			if (textBox.Focused)
			{
				if (this.LineMaxDispLimit > 0)
				{
					return this.SetTextBoxMaxDispLimitOnInput(textBox);
				}
				else
				{
					return this.SetTextBoxMaxLengthOnInput(textBox);
				}
			}
			else
			{
				this.SetTextBoxMaxDispLimitAndMaxLength(textBox);
				string txt = this.GetStringUnderTextBoxNotSelected(textBox);
				if (this.LineMaxDispLimit > 0)
				{
					if (textBox.MaxDispLimit - SSStringUtils.GetStringBytes(txt) >= 2)
					{
						return InputableChar.NomalWidth | InputableChar.DoubleWidth;
					}
					else if (textBox.MaxDispLimit - SSStringUtils.GetStringBytes(txt) == 1)
					{
						return InputableChar.NomalWidth;
					}
					else
					{
						return InputableChar.None;
					}
				}
				else
				{
					if (textBox.MaxLength > txt.Length)
					{
						return InputableChar.NomalWidth | InputableChar.DoubleWidth;
					}
					return InputableChar.None;
				}
			}
		}

		/// <summary>
		/// Sets the limit to the per-line value times the number of lines from this box to the end,
		/// so a box can briefly hold text meant for the lines below. For example, with four boxes,
		/// LineMaxLength 8 and index 1, the limit is 24. txtBox_TextChanged then reflows the excess
		/// downward.
		/// </summary>
		private void SetTextBoxMaxDispLimitAndMaxLength(SSTextBox textBox)
		{
			int idx = this._textboxList.IndexOf(textBox);
			if (idx >= 0)
			{
				if (this.LineMaxDispLimit > 0)
				{
					textBox.MaxDispLimit = (this._textboxList.Count - idx) * this.LineMaxDispLimit;
				}
				else
				{
					textBox.MaxLength = (this._textboxList.Count - idx) * this.LineMaxLength;
				}
			}
		}

		/// <summary>
		/// Room is the remaining lines times LineMaxLength. If the text from here down, minus the
		/// selection, is shorter than that, MaxLength is set to the unselected length + 1, which
		/// admits exactly one character. Otherwise it is set to that length, which admits none. For
		/// example, with three boxes, LineMaxLength 5 and index 1, room is 10, and 9 characters
		/// below leaves one free.
		/// </summary>
		private ACLinkEdit.InputableChar SetTextBoxMaxLengthOnInput(SSTextBox textBox)
		{
			int idx = this._textboxList.IndexOf(textBox);
			if (idx >= 0)
			{
				int usableLength = (this._textboxList.Count - idx) * this.LineMaxLength;
				string txt = this.GetStringUnderTextBoxNotSelected(textBox);
				if (usableLength > txt.Length)
				{
					textBox.MaxLength = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Length + 1;
					return InputableChar.NomalWidth | InputableChar.DoubleWidth;
				}
				else
				{
					textBox.MaxLength = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Length;
					return InputableChar.None;
				}
			}
			return InputableChar.None;
		}

		/// <summary>
		/// The last box gets a single line's limit, and the result depends on how much of it is
		/// unused.
		/// </summary>
		private ACLinkEdit.InputableChar SetTextBoxMaxDispLimitOnInput(SSTextBox textBox)
		{
			int idx = this._textboxList.IndexOf(textBox);
			if (idx == this._textboxList.Count - 1)
			{
				textBox.MaxDispLimit = this.LineMaxDispLimit;
				string txt = this.GetStringUnderTextBoxNotSelected(textBox);
				int limit = textBox.MaxDispLimit - SSStringUtils.GetStringBytes(txt);
				if (limit >= 2)
				{
					return InputableChar.DoubleWidth;
				}
				else if (limit == 1)
				{
					return InputableChar.NomalWidth;
				}
				else
				{
					return InputableChar.None;
				}
			}
			else
			{
				// For any other box, this simulates the wrap. The text after the selection and all
				// later lines are reversed by text elements, so slicing from the start takes whole
				// elements from the end. The text is then packed into full lines from the bottom
				// up. txtToWrap[1] is the line right below this one, and txtToWrap[0] is what
				// falls back onto this line.
				System.Text.StringBuilder txtWillBeWrappedSb = new System.Text.StringBuilder(this.LineMaxLength * this._textboxList.Count);
				txtWillBeWrappedSb.Append(textBox.Text.Substring(textBox.SelectionStart + textBox.SelectionLength));
				for (int i = idx + 1; i < this._textboxList.Count; i++)
				{
					txtWillBeWrappedSb.Append(this._textboxList[i].Text);
				}
				System.Text.StringBuilder textElementReversedSb = new System.Text.StringBuilder(txtWillBeWrappedSb.Length);
				TextElementEnumerator tee = StringInfo.GetTextElementEnumerator(txtWillBeWrappedSb.ToString());
				while (tee.MoveNext())
				{
					textElementReversedSb.Insert(0, tee.Current);
				}

				string[] txtToWrap = new string[this._textboxList.Count - idx];
				string source = textElementReversedSb.ToString();
				string restTxt = source;
				for (int i = 0; i < txtToWrap.Length; i++)
				{
					string wrapped = ACLinkEdit.Adjuster.SliceStringByCount(restTxt, this.LineMaxDispLimit, LimitBy.DispLimit);
					txtToWrap[txtToWrap.Length - i - 1] = wrapped;
					restTxt = restTxt.Substring(wrapped.Length);
				}
				// If the line below has at least two units free, anything fits. For example,
				// LineMaxDispLimit 10 with txtToWrap[1] at 7 leaves 3, so the limit becomes the
				// current weight + 2.
				int wrappedLength = SSStringUtils.GetStringBytes(txtToWrap[1]);
				if (this.LineMaxDispLimit - wrappedLength >= 2)
				{
					textBox.MaxDispLimit = SSStringUtils.GetStringBytes(textBox.Text) + 2;
					return InputableChar.NomalWidth | InputableChar.DoubleWidth;
				}

				// Otherwise the room is judged on this line: the text before the caret plus the
				// part that wraps back onto it.
				string txtIfIncludesLeftUpperSide = textBox.Text.Substring(0, textBox.SelectionStart) + txtToWrap[0];
				string txtIfIncludesRightUpperSide = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength);
				if (this.LineMaxDispLimit - SSStringUtils.GetStringBytes(txtIfIncludesLeftUpperSide) >= 2)
				{
					textBox.MaxDispLimit = SSStringUtils.GetStringBytes(txtIfIncludesRightUpperSide) + 2;
					return InputableChar.NomalWidth | InputableChar.DoubleWidth;
				}
				else if (this.LineMaxDispLimit - SSStringUtils.GetStringBytes(txtIfIncludesLeftUpperSide) == 1)
				{
					textBox.MaxDispLimit = SSStringUtils.GetStringBytes(txtIfIncludesRightUpperSide) + 1;
					return InputableChar.NomalWidth;
				}
				else if (textBox.SelectionStart == textBox.Text.Length && (this.LineMaxDispLimit - wrappedLength) == 1)
				{
					textBox.MaxDispLimit = SSStringUtils.GetStringBytes(txtIfIncludesRightUpperSide) + 1;
					return InputableChar.NomalWidth;
				}
				else
				{
					// No room: the limit equals the current weight, so nothing can be added.
					textBox.MaxDispLimit = SSStringUtils.GetStringBytes(textBox.Text);
					return InputableChar.None;
				}
			}
		}

		private void txtBox_Enter(object sender, System.EventArgs e)
		{
			// Restores the IME mode saved by the last Leave and applies the box's total limit
			// across its remaining lines.
			if (this.LineMaxDispLimit == 0
				&& this.LineMaxLength == 0)
			{
				return;
			}

			SSTextBox txtBox = sender as SSTextBox;
			if (txtBox != null)
			{
				if (this._currentMode.HasValue)
				{
					txtBox.ImeMode = this._currentMode.Value;
				}
				this.SetTextBoxMaxDispLimitAndMaxLength(txtBox);
			}
		}

		private void txtBox_Leave(object sender, System.EventArgs e)
		{
			// Saves the IME mode for the next box and recomputes the limit of the box losing
			// focus.
			if (this.LineMaxDispLimit == 0
				&& this.LineMaxLength == 0)
			{
				return;
			}

			SSTextBox txtBox = sender as SSTextBox;
			if (txtBox != null)
			{
				this._currentMode = txtBox.ImeMode;
				this.SetTextBoxMaxDispLimitAndMaxLength(txtBox);
			}
		}
		#endregion

		#region オーバーライド
		protected override void Dispose(bool disposing)
		{
			if (disposing
				&& components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region 補助クラス
		/// <summary>
		/// Selects the measure for a line: character count or SSStringUtils.GetStringBytes.
		/// </summary>
		private enum LimitBy
		{
			Length,
			DispLimit,
		}

		private static class Adjuster
		{
			public static LimitBy GetLimitBy(int lineMaxLength, int lineMaxDispLimit)
			{
				// Chooses DispLimit only when it alone is nonzero. The setters keep at most one
				// limit nonzero, so this picks the active one, and GetCount returns its number.
				if (lineMaxDispLimit != 0 && lineMaxLength == 0)
				{
					return LimitBy.DispLimit;
				}
				else
				{
					return LimitBy.Length;
				}
			}

			internal static int GetCount(int lineMaxLength, int lineMaxDispLimit)
			{
				if (lineMaxDispLimit != 0 && lineMaxLength == 0)
				{
					return lineMaxDispLimit;
				}
				else
				{
					return lineMaxLength;
				}
			}

			/// <summary>
			/// Returns false on the last line, so the key is not consumed. With the caret inside
			/// the text, the tail is prepended to the next line and the list is reflowed. For
			/// example, "abcdef" with the caret at 2 becomes "ab", with "cdef" in front of the next
			/// line. The caret then goes to the start of the next line.
			/// </summary>
			public static bool AltEnter(System.Collections.Generic.List<string> textList, ref int lineIndex, ref int caretIndex, int count, LimitBy limitBy)
			{
				if (lineIndex == textList.Count - 1)
				{
					return false;
				}

				string curText = textList[lineIndex];

				if (caretIndex < curText.Length)
				{
					string before = curText.Substring(0, caretIndex);
					string after = curText.Substring(caretIndex);
					textList[lineIndex] = before;
					textList[lineIndex + 1] = after + textList[lineIndex + 1];
					TextChangedByCount(textList, ref lineIndex, ref caretIndex, count, limitBy);
				}
				lineIndex = lineIndex + 1;
				caretIndex = 0;
				return true;
			}

			/// <summary>
			/// Works only at the end of a line that is not the last. It pulls up as much of the
			/// next line as fits in the room left. For example, with LineMaxLength 5, "abc"
			/// followed by "defgh" has room 2 and gives "abcde" and "fgh".
			/// </summary>
			public static bool Delete(System.Collections.Generic.List<string> textList, ref int lineIndex, ref int caretIndex, int count, LimitBy limitBy)
			{
				if (lineIndex == textList.Count - 1)
				{
					return false;
				}
				if (caretIndex < textList[lineIndex].Length)
				{
					return false;
				}
				string nextText = textList[lineIndex + 1];
				if (nextText.Length > 0)
				{
					int diffLen = 0;
					switch (limitBy)
					{
						case LimitBy.Length:
							diffLen = count - textList[lineIndex].Length;
							break;
						case LimitBy.DispLimit:
							diffLen = count - SSStringUtils.GetStringBytes(textList[lineIndex]);
							break;
						default:
							break;
					}
					// With room 0 the line is full and nothing moves, but true is still returned,
					// so the key is consumed.
					if (diffLen != 0)
					{
						string nextForwardTextByLen = ACLinkEdit.Adjuster.SliceStringByCount(nextText, diffLen, limitBy);
						textList[lineIndex] += nextForwardTextByLen;
						textList[lineIndex + 1] = nextText.Substring(nextForwardTextByLen.Length);

						// If the whole next line was pulled up, the lines below move up one place
						// and the last line becomes empty. For example, "x","","y" becomes
						// "x","y","" from index 1.
						if (nextForwardTextByLen.Length == nextText.Length)
						{
							for (int i = lineIndex + 1; i < textList.Count - 1; i++)
							{
								textList[i] = textList[i + 1];
								textList[i + 1] = string.Empty;
							}
						}
					}
				}
				else
				{
					// An empty next line is removed the same way: the lines below move up one
					// place.
					for (int i = lineIndex + 1; i < textList.Count - 1; i++)
					{
						textList[i] = textList[i + 1];
						textList[i + 1] = string.Empty;
					}
				}
				return true;
			}

			public static bool BackSpace(System.Collections.Generic.List<string> textList, ref int lineIndex, ref int caretIndex, int count, LimitBy limitBy)
			{
				// At the start of any line but the first, this becomes a Delete at the end of the
				// previous line, with the caret moved there.
				if (lineIndex == 0)
				{
					return false;
				}
				if (caretIndex != 0)
				{
					return false;
				}
				lineIndex = lineIndex - 1;
				caretIndex = textList[lineIndex].Length;
				return ACLinkEdit.Adjuster.Delete(textList, ref lineIndex, ref caretIndex, count, limitBy);
			}

			public static bool TextChangedByCount(System.Collections.Generic.List<string> textList, ref int lineIndex, ref int caretIndex, int count, LimitBy limitBy)
			{
				for (int i = 0; i < textList.Count; i++)
				{
					string wrappedText = ACLinkEdit.Adjuster.SliceStringByCount(textList[i], count, limitBy);
					if (!wrappedText.Equals(textList[i]))
					{
						if (i < textList.Count - 1)
						{
							string wrappedTextNextForward = textList[i].Substring(wrappedText.Length);
							textList[i] = wrappedText;
							textList[i + 1] = wrappedTextNextForward + textList[i + 1];

							if (i == lineIndex
								&& caretIndex > wrappedText.Length)
							{
								lineIndex = lineIndex + 1;
								caretIndex = caretIndex - wrappedText.Length;
							}
						}
						else
						{
							// When the last line is cut, a caret on it moves to the end of what
							// remains.
							textList[i] = wrappedText;
							if (i == lineIndex)
							{
								caretIndex = textList[i].Length;
							}
						}
					}
				}
				// A caret at the end of a line that is exactly full jumps to the start of the next
				// line, so typing continues below.
				if (lineIndex < textList.Count - 1)
				{
					if (limitBy == LimitBy.Length
						&& caretIndex == count)
					{
						lineIndex = lineIndex + 1;
						caretIndex = 0;
					}
					else if (limitBy == LimitBy.DispLimit
							 && SSStringUtils.GetStringBytes(textList[lineIndex]) == count
						     && textList[lineIndex].Length == caretIndex)
					{
						lineIndex = lineIndex + 1;
						caretIndex = 0;
					}
				}
				return true;
			}

			/// <summary>
			/// Returns the longest prefix of whole text elements that fits within count under the
			/// chosen measure. Surrogate pairs and combining sequences are never split. A count of
			/// 0 returns the source unchanged, meaning no limit.
			/// </summary>
			public static string SliceStringByCount(string source, int count, LimitBy limitBy)
			{
				if (source == null)
				{
					throw new System.ArgumentNullException("source", "データソースはNull以外を指定してください。");
				}
				if (count < 0)
				{
					throw new System.ArgumentOutOfRangeException("shiftJisLength", count, "0以上の値を指定してください。");
				}
				if (count == 0)
				{
					return source;
				}
				switch (limitBy)
				{
					case LimitBy.Length:
						if (count >= source.Length)
						{
							return source;
						}
						break;
					case LimitBy.DispLimit:
						if (count >= SSStringUtils.GetStringBytes(source))
						{
							return source;
						}
						break;
					default:
						break;
				}
				StringInfo si = new StringInfo(source);
				// Tries prefixes from longest to shortest, dropping one element each time. For
				// example, "abcdef" with count 4 in Length mode gives "abcd". If even the first
				// element does not fit, the result is empty.
				for (int i = 0; i < si.LengthInTextElements; i++)
				{
					string unwrapped = si.SubstringByTextElements(0, si.LengthInTextElements - i);
					switch (limitBy)
					{
						case LimitBy.Length:
							if (count >= unwrapped.Length)
							{
								return unwrapped;
							}
							break;
						case LimitBy.DispLimit:
							if (count >= SSStringUtils.GetStringBytes(unwrapped))
							{
								return unwrapped;
							}
							break;
						default:
							break;
					}
				}
				return string.Empty;
			}
		}
		#endregion
	}
}
