/*
 * Adds input limits and layout control to a Windows Forms TextBox. The limits are a total byte
 * budget (MaxDispLimit, counted with SSStringUtils), a per-line byte width with a line count
 * (MaxLineDispLimit and MaxLines), and a plain character limit (MaxLength), and their setters
 * clear one another. Typed keys are screened in OnKeyPress, and pastes and IME commits are caught
 * in WndProc before the native edit control sees them. OnTextChanged then passes the text through
 * the SSPlainDocument, writes the result back with _textChangedFlag lowered, and moves the caret
 * by the length difference. CommitTextChanged is raised once per IME commit by counting down the
 * committed characters recorded from WM_IME_COMPOSITION. Line breaking for kinsoku goes through a
 * native word-break callback, and SetTextRect narrows the formatting rectangle to the byte width.
 * It re-runs through BeginInvoke after size, font or visibility changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using System.Windows.Forms;
using System.Drawing;

using SELROTEC.ACLibrary.Text;
using SELROTEC.ACLibrary.Util;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// TextBox を継承したユーザーコントロールです。
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.TextBox))]
	public class SSTextBox : System.Windows.Forms.TextBox, SSIDisplayOnlyControl
	{
		/// <summary>
		/// Used by overtype so that a line break is never overwritten, and by
		/// CanInputAtMaxLinesLimited to split paragraphs into lines.
		/// </summary>
		private const string CRLF = "\r\n";
		/// <summary>
		/// Characters that may not start a line. The word-break procedures keep them on the
		/// previous line, and virtual-line splitting appends one to the line being cut.
		/// </summary>
		internal const string DenyFirst = "｡､,.?!>})]。、，．？！＞｝）〕］｝〉》】」』’”′″";

		/// <summary>
		/// While false, OnTextChanged only raises the base event and skips document normalization,
		/// caret correction, logging and CommitTextChanged. It is lowered around internal writes to
		/// base.Text so those writes do not recurse into normalization.
		/// </summary>
		private bool _textChangedFlag = true;
		/// <summary>
		/// Every text change is passed through TextChange, and the returned string replaces the
		/// control's text. Its DispLimit backs MaxDispLimit; a null document turns off the
		/// processing in OnTextChanged.
		/// </summary>
		private SSPlainDocument _document = new SSPlainDocument();
		/// <summary>
		/// char.MinValue means the feature is off. Any other value makes arrow keys, Delete,
		/// Backspace and typing step the caret over that character.
		/// </summary>
		private char _ignoreChar = char.MinValue;//無視する文字
		internal SSCaret caret;
		/// <summary>
		/// Counted down once per TextChanged while _isIme is set; CommitTextChanged fires when it
		/// reaches zero.
		/// </summary>
		private int _textLength;//IMEで変換確定した場合の長さ。IMEが生成した文字のみをカウント
		/// <summary>
		/// Set in WndProc when a committed IME string is read, and cleared in OnTextChanged when
		/// the countdown finishes.
		/// </summary>
		private bool _isIme;//IMEの変換確定かどうか

		private bool _disposed;

		private EventHandler _commitTextChanged;

		#region "初期化"
		public SSTextBox()
		{
			_disposed = false;

			// The caret object is given this control and is disposed in Dispose(bool).
			caret = new SSCaret( this );
			_document.IsCutOver = false;
		}
		#endregion

		#region OnCreateControl
		/// <summary>
		/// Reports design mode by comparing the current process name, case-insensitively and
		/// culture-invariantly, with a fixed name rather than by checking the component Site. The
		/// Process object is disposed after each read, and every resize, font and visibility
		/// handler reads this property.
		/// </summary>
		private bool DesignModeEx
		{
			get
			{
				using (System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess()) 
				{
					return (string.Compare(process.ProcessName, "devenv", true, System.Globalization.CultureInfo.InvariantCulture) == 0);
				}
			}
		}

		/// <summary>
		/// コントロールが作成される時に発生します。
		/// </summary>
		protected override void OnCreateControl()
		{
			// The Kinsoku setter can run before the control is created, when
			// AttachEditWordBreakProc returns early, so the word-break procedure is attached here
			// once creation is under way, and only outside design mode.
			if (!DesignModeEx)
			{
				if (this.Kinsoku)
				{
					 this.AttachEditWordBreakProc();
				}
			}

			base.OnCreateControl();
		}
		#endregion

		#region Dispose
		/// <summary>
		///  Disposeメソッドの実装
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			try
			{
				// _disposed makes the caret disposal and detaching happen at most once.
				// base.Dispose sits in finally so it runs even if releasing these throws.
				if (!_disposed) 
				{
					if (disposing) 
					{
						// 寿命の長いオブジェクトにこのコントロールへの参照を残さないように。
						caret.Dispose();

						// Restores the default word-break procedure while the handle still exists,
						// before base.Dispose destroys the window that holds the callback pointer.
						DetachEditWordBreakProc();
					}
				}
	
				_disposed = true;
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		#endregion

		#region 再描画

		protected override void OnVisibleChanged(EventArgs e)
		{
			// SetTextRect is queued with BeginInvoke rather than called here, so it runs from the
			// message loop after the current change has been handled and measures the client area
			// as it then is.
			if (this.Visible && !this.DesignModeEx)
			{
				if (this.IsHandleCreated && this.MaxLines > 0 && this.MaxLineDispLimit > 0)
				{
					this.BeginInvoke(new System.Action<SSTextBox>(c => { SetTextRect(c, c.MaxLines, c.MaxLineDispLimit); }), this);
				}
			}
			base.OnVisibleChanged(e);
		}

		protected override void OnResize(EventArgs e)
		{
			// Same deferred recalculation as on visibility, skipped while the control is being
			// disposed because BeginInvoke needs a live handle.
			if (!this.Disposing && !this.IsDisposed && !this.DesignModeEx)
			{
				if (this.IsHandleCreated && this.MaxLines > 0 && this.MaxLineDispLimit > 0)
				{
					this.BeginInvoke(new System.Action<SSTextBox>(c => { SetTextRect(c, c.MaxLines, c.MaxLineDispLimit); }), this);
				}
			}

			base.OnResize(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			if (!this.Disposing && !this.IsDisposed && !this.DesignModeEx)
			{
				if (this.IsHandleCreated && this.MaxLines > 0 && this.MaxLineDispLimit > 0)
				{
					this.BeginInvoke(new System.Action<SSTextBox>(c => { SetTextRect(c, c.MaxLines, c.MaxLineDispLimit); }), this);
				}
			}

			base.OnSizeChanged(e);
		}

		protected override void OnClientSizeChanged(EventArgs e)
		{
			if (!this.Disposing && !this.IsDisposed && !this.DesignModeEx)
			{
				if (this.IsHandleCreated && this.MaxLines > 0 && this.MaxLineDispLimit > 0)
				{
					this.BeginInvoke(new System.Action<SSTextBox>(c => { SetTextRect(c, c.MaxLines, c.MaxLineDispLimit); }), this);
				}
			}
			base.OnClientSizeChanged(e);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			// A new font changes the measured width of the limit characters, so the text rectangle
			// has to be recalculated; the zoom logic in OnTextChanged also reaches this path by
			// setting Font.
			if (!this.Disposing && !this.IsDisposed && !this.DesignModeEx)
			{
				if (this.IsHandleCreated && this.MaxLineDispLimit > 0 && this.MaxLines > 0)
				{
					this.BeginInvoke(new System.Action<SSTextBox>(c => { SetTextRect(c, c.MaxLines, c.MaxLineDispLimit); }), this);
				}
			}
			base.OnFontChanged(e);
		}

		protected override void OnMultilineChanged(EventArgs e)
		{
			// Leaving multiline mode turns off every feature that needs it. The zero assignments
			// to MaxLines and MaxLineDispLimit call SetTextRect (when the value changes), which
			// resets the formatting rectangle because Multiline is already false.
			if (!this.Multiline)
			{
				this.UseZoom = false;
				this.MaxLineDispLimit = 0;
				this.MaxLines = 0;
				this.Kinsoku = false;
			}
			base.OnMultilineChanged(e);
		}

		#endregion

		#region OnCommitTextChangedイベント
		/// <summary>
		/// IMEを通してTextプロパティを変更した場合、１回の変換確定ごとに１回発生します。
		/// それ以外はTextChangedイベントと同じです。
		/// </summary>
		[ Category( "プロパティ変更" ), Description( "IMEを通してTextプロパティを変更した場合、１回の変換確定ごとに１回発生します。それ以外はTextChangedイベントと同じです。" ) ]
		public event EventHandler CommitTextChanged
		{
			// Synchronized locks the instance while the backing delegate is combined or removed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this._commitTextChanged += value;			
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this._commitTextChanged -= value;			
			}
		}
		#endregion

		#region プロパティ

		#region MaxDispLimit 表示全角文字数制限
		/// <summary>
		/// 文字長（半角全角の制限です）を指定します。
		/// </summary>
		[DefaultValue(0), Description("半角全角の文字制限を設定します。混在フィールド以外では使用しないでください。")]
		public virtual int MaxDispLimit
		{
			get 
			{
				// With no document there is no byte limit to report.
				if (_document == null)
					return 0;

				return _document.DispLimit; 
			}
			set
			{
				// A nonzero byte limit disables the character limit. The MaxLength setter only
				// calls back here for nonzero values, so setting MaxDispLimit = 5 sets MaxLength =
				// 0 without recursing.
				if (value != 0)
					this.MaxLength = 0;

				_document.DispLimit = value;

				// Re-feeds the current text so the document works under the new limit; the
				// returned string is not written back here.
				_document.TextChange(Text);

			}
		}
		#endregion

		#region MaxLength 長さ
		/// <summary>
		/// 基本クラスから継承
		/// ユーザーがテキスト ボックス コントロールに入力できる最大文字数を取得または設定します。
		/// </summary>
		[Category( "動作" ), Description( "ユーザーがテキスト ボックス コントロールに入力できる最大文字数を取得または設定します。" )]
		public override int MaxLength
		{
			get { return base.MaxLength; }
			set 
			{ 
				// 文字数制限を設定した際、半角全角制限モードを解除する
				if (value != 0)
					this.MaxDispLimit = 0;

				base.MaxLength = value;
			}
		}
		#endregion

		#region DocumentComponent ドキュメントプロパティ
		/// <summary>
		/// ドキュメントを取得設定する。
		///　
		///　デザイナからの使用を禁止しているため、デフォルトのドキュメントは使用できない。
		///　DocumentComponentの設定は、必ずレイアウトの宣言の後に記述する！
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SSPlainDocument DocumentComponent
		{
			// Replacing the document changes how every later TextChanged is normalized; assigning
			// null makes OnTextChanged skip normalization and makes the MaxDispLimit getter report
			// 0.
			get { return _document; }
			set { _document = value; }
		}
		#endregion

		#region ChangedFlag TextChangedイベントを発生させるかどうか
		/// <summary>
		/// TextChangedイベントを発生させるかどうか
		/// </summary>
		protected bool ChangedFlag
		{
			get { return _textChangedFlag; }
			set { _textChangedFlag = value; }
		}
		#endregion

		#region IgnoreChar 無視する文字
		protected char IgnoreChar
		{
			get { return _ignoreChar; }
			set { _ignoreChar = value; }
		}
		#endregion

		#region 禁則処理
		/// <summary>
		/// Re-entrancy guard for FormatLinesForKinsoku, which runs from OnTextChanged while it
		/// sends messages to the edit control.
		/// </summary>
		private bool _formattingForRebuildSoftBreak;

		// 禁則処理の現在の行を再分割する
		private void FormatLinesForKinsoku()
		{
			// Runs only when every line-limit feature is active: multiline, nonzero MaxLines and
			// MaxLineDispLimit, and Kinsoku.
			if (this.Multiline && this.MaxLines != 0 && this.MaxLineDispLimit != 0 && this.Kinsoku)
			{
				if (!this._formattingForRebuildSoftBreak)
				{
					try
					{
						this._formattingForRebuildSoftBreak = true;

						// Sending EM_FMTLINES with TRUE and then FALSE makes the edit control
						// insert and then remove its soft line-break characters, re-laying out the
						// lines with the attached word-break procedure while the text ends up as
						// before.
						UnsafeNativeMethods.SendMessage(new HandleRef(this, Handle), SSConst.EM_FMTLINES, 1, 0);

						UnsafeNativeMethods.SendMessage(new HandleRef(this, Handle), SSConst.EM_FMTLINES, 0, 0);

						// The repaint is queued so it happens after the edit control has finished
						// re-laying out the lines.
						this.BeginInvoke(new System.Action<Control>(x => { x.Invalidate(); }), this);
					}
					finally
					{
						this._formattingForRebuildSoftBreak = false;
					}
				}
			}
		}
		#endregion

		#endregion

		#region "KeyDown KeyPress OnMouseDown MaskChecked"

		protected override void OnTextChanged(EventArgs e)
		{
			// Internal writes (flag lowered) and a missing document still raise the base
			// TextChanged event but skip everything below.
			if (!_textChangedFlag || _document == null)
			{
				base.OnTextChanged( e );
				return;
			}

			this.FormatLinesForKinsoku();

			// ズーム機能
			if (this.Multiline && this.MaxLines == 1 && this.UseZoom)
			{
				float zoomDefaultFontSize = this.ZoomDefaultFontSizeInPoint;
				float zoomParentFontSize = this.ZoomParentDefaultFontSizeInPoint;

				// Sizes are scaled by Parent.Font.SizeInPoints / ZoomParentDefaultFontSizeInPoint,
				// and a zero parent size turns zoom off rather than dividing by zero. For example,
				// a small size of 7pt with the parent at 12pt and a parent default of 9pt gives 7
				// * 12 / 9 ≈ 9.33pt.
				if (zoomParentFontSize != 0 && this.Parent != null)
				{
					// With both a byte threshold and a small size set, the font switches between
					// two fixed sizes; otherwise the largest size whose text fits the width is
					// searched for.
					if (this.ZoomMaxDispLimit != 0 && this.ZoomSmallSizeInPoint != 0)
					{
						if (SSStringUtils.GetStringBytes(this.Text) > this.ZoomMaxDispLimit)
						{
							float fontSize = this.ZoomSmallSizeInPoint * this.Parent.Font.SizeInPoints / zoomParentFontSize;

							Font smallFont = new Font(
									this.Font.FontFamily,
									fontSize,
									this.Font.Style,
									GraphicsUnit.Point,
									this.Font.GdiCharSet, 
									this.Font.GdiVerticalFont);

							// Assigning Font raises OnFontChanged and sends WM_SETFONT, and
							// WndProc handles the latter by zeroing the margins again.
							this.Font = smallFont;
							this.BeginInvoke(new System.Action<SSTextBox>(c => { SetTextRect(c, c.MaxLines, c.MaxLineDispLimit); }), this);
						}
						else
						{
							// Below the threshold the unscaled ZoomDefaultFontSizeInPoint is
							// restored, and only when the current size differs from it.
							if (this.Font.SizeInPoints != zoomDefaultFontSize)
							{
								this.Font = new Font(
										this.Font.FontFamily,
										zoomDefaultFontSize,
										this.Font.Style,
										GraphicsUnit.Point,
										this.Font.GdiCharSet, 
										this.Font.GdiVerticalFont);
							}
						}
					}
					else
					{
						Font zoomFont = null;

						using (Graphics g = this.CreateGraphics())
						{
							float zoomMaxSize = zoomDefaultFontSize * this.Parent.Font.SizeInPoints / zoomParentFontSize;

							// Empty text is measured as one full-width block so the search still
							// has a width to compare.
							string measureText = string.IsNullOrEmpty(this.Text) ? "■" : this.Text;

							// Steps down 0.2pt at a time from the scaled default until the
							// measured text is narrower than the client width, and stops at 1pt.
							// Math.Max clamps the last step to exactly 1 so the i == 1.0 check
							// ends the loop. For example, starting at 10.5pt, the sizes tried are
							// 10.5, 10.3, 10.1 and so on.
							for (float i = zoomMaxSize; i >= 1.0; i = Math.Max(1f, i - 0.2f))
							{
								zoomFont = new Font(this.Font.FontFamily.Name, i, this.Font.Style, this.Font.Unit, this.Font.GdiCharSet, this.Font.GdiVerticalFont);

								Size size1 = TextRenderer.MeasureText(g, measureText, zoomFont, this.ClientRectangle.Size, TextFormatFlags.TextBoxControl);
								if (i == 1.0)
									break;
								if (this.ClientSize.Width > size1.Width)
									break;
							}
						}

						// Font.Equals compares font attributes, so finding the same size again
						// does not reassign Font or queue another SetTextRect.
						if (zoomFont != null && !zoomFont.Equals(this.Font))
						{
							this.Font = zoomFont;
							this.BeginInvoke(new System.Action<SSTextBox>(c => { SetTextRect(c, c.MaxLines, c.MaxLineDispLimit); }), this);
						}
					}
				}
			}

			// The caret is captured before normalization so it can be shifted by the number of
			// characters the document added or removed.
			int start = this.SelectionStart;
			// The document returns the text as it should be. base.Text is written only if that
			// differs, and with the flag lowered, so the TextChanged raised by the write takes the
			// early-return path.
			string saveText = _document.TextChange(this.Text);
			string oldText = base.Text;

			//
			// TextChangedイベントを発生させないようにしながらのTextプロパティ設定
			//
			_textChangedFlag = false;

			if (base.Text != saveText)
				base.Text = saveText;

			_textChangedFlag = true;

			//
			// SelectionStartを計算
			//
			SetNewSelectionStart(oldText, saveText, start);

			// 変更操作ログ
			InternalLogCollectHelper.OutputOperationLog("TextChanged", this, true);
			
			// A null argument runs normalization and commit handling without raising TextChanged.
			if (e != null)
				base.OnTextChanged( e );

			//コミットがあった場合、IMEの入力を確定させる
			if ( _isIme )
			{
				_textLength--;
				if ( _textLength <= 0 )
				{
					_isIme = false;
					_textLength = 0;//初期化
					if( _commitTextChanged != null )
						OnCommitTextChanged( EventArgs.Empty );
				}
			}
			else
			{
				// Changes not produced by an IME commit raise CommitTextChanged on every
				// TextChanged.
				if( _commitTextChanged != null )
					OnCommitTextChanged( EventArgs.Empty );
			}
		}

		/// <summary>
		/// Shifts the caret by the length difference between the text before and after
		/// normalization. With oldText "abcdef", a caret at 6 and editText "abcd", erace is 2 and
		/// the caret moves to 4. If the text grew, erace is negative and the caret moves forward.
		/// If the shifted value would be negative, the original position is kept. A negative
		/// selected value leaves the caret alone.
		/// </summary>
		protected virtual void SetNewSelectionStart(string oldText, string editText, int selected)
		{
			int erace = 0;
			if (oldText.Length != editText.Length)
			{
				erace = oldText.Length - editText.Length;
			}
			if (selected > -1)
			{
				int newSelected = 0;
				if (erace != 0)
				{
					newSelected = selected - erace;
					if (newSelected < 0)
					{
						newSelected = selected;
					}
				}
				else
				{
					newSelected = selected;
				}
				this.SelectionStart = newSelected;
			}
		}

		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			// The Insert key toggles SSEditMode.EnableInsert, which OnKeyPress reads to choose
			// between inserting and overtyping.
			if(e.KeyCode == Keys.Insert)
			{
				// OverType切り替え
				SSEditMode.EnableInsert = (! SSEditMode.EnableInsert);
			}

			base.OnKeyDown(e);

			#region ADD V2.0.8 タブ+Ctrlキー入力処理

			// ProcessDialogKey lets Ctrl+Tab through to the control instead of moving focus, so in
			// a multiline byte-limited box it would put a tab into the text. It is suppressed when
			// no byte is left: with a 20-byte limit, 20 bytes used and nothing selected, 20 - (20
			// - 0) = 0, so the key is handled.
			if ((this.MaxDispLimit > 0) && this.Multiline && !this.AcceptsTab)
			{
				if (!e.Alt && e.Control)
				{
					if ((e.KeyData & Keys.KeyCode) == Keys.Tab)
					{
						var tb = this;

						var currentByteCount = SSStringUtils.GetStringBytes(tb.Text);

						var selectedByteCount = SSStringUtils.GetStringBytes(tb.SelectedText);

						var inputableByteCount = (this.MaxDispLimit - ((currentByteCount - selectedByteCount)));

						if (inputableByteCount < 1)
						{
							e.Handled = true;
						}
					}
				}
			}

			#endregion ADD V2.0.8 タブ+Ctrlキー入力処理

			if (e.Handled)
			{
				return;
			}

			//
			// 無視する文字列の制御
			//
			if (IgnoreChar != char.MinValue)
			{
				//
				// 右移動と下移動
				//
				if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Down)
				{
					//
					// Shiftキー押下時
					//
					if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
					{
						// With Shift held, the selection is extended one extra character when the
						// character after the next one is the ignored character, so the native
						// extension then covers it too.
						if (Text.Length - 1 >= (this.SelectionStart + this.SelectionLength + 1))
						{
							if (Text[this.SelectionStart + this.SelectionLength + 1] == IgnoreChar)
							{
								this.SelectionLength++;
							}
						}
					}
					else
					{
						if (Text.Length - 1 >= this.SelectionStart + 1)
						{
							if (Text[this.SelectionStart + 1] == IgnoreChar)
							{
								this.SelectionStart = this.SelectionStart + 1;
							}
						}
					}
				}
				//
				// 左移動と上移動
				//
				if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Up)
				{
					if ((Control.ModifierKeys & Keys.Shift) != Keys.Shift)
					{
						// Left mirrors Right: with the caret at 3 in "12-34", the caret first goes
						// to 2 and the native Left move lands on 1. Only unshifted moves are
						// adjusted, and only when SelectionStart - 1 > 0.
						if ((this.SelectionStart - 1) > 0)
						{
							if (Text[this.SelectionStart - 1] == IgnoreChar)
							{
								this.SelectionStart = this.SelectionStart - 1;
							}
						}
					}
				}
				//
				// Deleteキー押下
				//
				if (e.KeyCode == Keys.Delete)
				{
					if (this.SelectionStart >= 0 && this.SelectionStart < Text.Length)
					{
						// With the caret in front of an ignored character and nothing selected,
						// the caret moves past it so Delete removes the following character
						// instead.
						if (Text[this.SelectionStart] == IgnoreChar && this.SelectionLength == 0)
						{
							this.SelectionStart = this.SelectionStart + 1;
						}
					}
				}
			}
		}
		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			base.OnKeyPress( e );

			// 単一行ではCRを入力させない
			if (!base.Multiline && e.KeyChar == '\r')
			{
				e.Handled = true;
			}

			if (!this.ReadOnly && !this.DisplayOnly && this.Enabled && this.Visible)
			{
				if (this.Multiline && this.MaxLines != 0 && this.MaxLineDispLimit != 0)
				{
					// Control characters other than CR and LF, such as Backspace, return here
					// without the line check. The return also skips the ignored-character and
					// overtype handling below.
					if ((char.IsControl(e.KeyChar)) && (e.KeyChar != '\r') && (e.KeyChar != '\n'))
					{
						return;
					}
					else if (!CanInputAtMaxLinesLimited(e.KeyChar.ToString(), this))
					{
						e.Handled = true;
						if (this.MaxLines != 1)
						{
							System.Media.SystemSounds.Beep.Play();
						}
						else
						{
							if (e.KeyChar != '\r' && e.KeyChar != '\n')
							{
								System.Media.SystemSounds.Beep.Play(); 
							}
						}
					}
				}
			}

			char ch;

			//半角全角制限
			if (MaxDispLimit > 0)
			{
				ch = e.KeyChar;

				// 制御文字対応
				if (!char.IsControl(ch) || ((this.Multiline && ch == '\r') || (this.Multiline && ch == '\t')))
				{
					if (CanInputCharAtMaxDispLimited(ch) == false)
					{
						e.Handled = true;
					}
				}
			}

			if (e.Handled)
			{
				return;
			}

			//
			// 無視文字列の制御
			//
			if (IgnoreChar != char.MinValue)
			{
				if (Text.Length > this.SelectionStart)
				{
					//
					// Backspaceキー押下
					//
					if ((e.KeyChar == (char)8) && (this.SelectionStart > 0))
					{
						if (Text[this.SelectionStart - 1] == IgnoreChar && this.SelectionLength == 0)
						{
							this.SelectionStart = this.SelectionStart - 1;
						}
					}
					// In insert mode, a character typed in front of an ignored character is placed
					// after it instead.
					if (Text[this.SelectionStart] == IgnoreChar && e.KeyChar != (char)8 && this.SelectionLength == 0)
					{
						//
						// 挿入モード
						//
						if (SSEditMode.EnableInsert)
						{
							// 無視する文字の上にキャレットがあるので次の文字へ移動する
							this.SelectionStart = this.SelectionStart + 1;
						}
					}
				}
			}

			//
			// 上書きモード(Insertキーでモード変更)
			//
			if (!SSEditMode.EnableInsert && !this.ReadOnly && (e.KeyChar >= 32))
			{
				//
				// 選択中でない かつ カーソル位置が最後ではない
				//
				if (this.SelectionLength == 0 && this.SelectionStart != this.Text.Length)
				{
					// The first test keeps Substring from reading past the end when only one
					// character follows the caret: for "ab" with the caret at 1, 'b' is removed
					// without looking for a CRLF. A CRLF at the caret is never overwritten, so
					// line breaks survive overtyping.
					if (this.SelectionStart == this.Text.Length - 1 || this.Text.Substring(this.SelectionStart, CRLF.Length) != CRLF)
					{
						int oldSel = this.SelectionStart;
						string left = (this.Text.Substring(0, this.SelectionStart));
						string right = (this.Text.Substring(Math.Min(this.SelectionStart + 1, this.Text.Length)));

						this._textChangedFlag = false;

						this.Text = left + right;

						this._textChangedFlag = true;
						this.SelectionStart = oldSel;
					}
				}

				//
				// 無視文字列の制御
				//
				if (IgnoreChar != char.MinValue)
				{
					// After the removal, the caret again steps over an ignored character at its
					// new position.
					if (Text.Length > this.SelectionStart)
					{
						if (Text[this.SelectionStart] == IgnoreChar && this.SelectionLength == 0)
						{
							// 無視する文字の上にキャレットがあるので次の文字へ移動する
							this.SelectionStart = this.SelectionStart + 1;
						}
					}
				}
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			if (!ReadOnly)
			{
				// The base IME mode goes through Hiragana (from NoControl or Off) and then Off
				// before _designeImeMode is assigned. That field holds the last value given to the
				// ImeMode property, or NoControl if that property was never set.
				if (base.ImeMode == ImeMode.NoControl ||
					base.ImeMode == ImeMode.Off)
				{
					base.ImeMode = ImeMode.Hiragana;
				}
				base.ImeMode = ImeMode.Off;
				base.ImeMode = _designeImeMode;//デザイン時に指定したIMEモードに戻す

			}

			// 変更操作ログ
			InternalLogCollectHelper.OutputOperationLog("Enter", this, false);
			base.OnEnter(e);
		}

		/// <summary>
		/// The last mouse or key message seen by the DisplayOnly filter in WndProc.
		/// </summary>
		int _saveMsg;

		protected override void WndProc( ref Message m )
		{
			if( DisplayOnly == true )
			{
				//マウス、キーボードのメッセージを処理しない
					if( m.Msg == 0x00000201 || //WM_LBUTTONDOWN
						m.Msg == 0x00000202 || //WM_LBUTTONUP
						m.Msg == 0x00000204 || //WM_RBUTTONDOWN
						m.Msg == 0x00000207 || //WM_MBUTTONDOWN
						m.Msg == 0x00000100 || //WM_KEYDOWN
						m.Msg == 0x00000101 //WM_KEYUP
					   )
					{
						// In DisplayOnly mode, listed messages are swallowed. A WM_LBUTTONUP that
						// directly follows another swallowed WM_LBUTTONUP is passed on. For a
						// button-down and button-up pair, both are dropped; a second button-up in
						// a row reaches the base.
						if( (_saveMsg != m.Msg || m.Msg != 0x00000202) )
						{
							_saveMsg = m.Msg;
							return;
						}
						_saveMsg = m.Msg;
					}
			}

			// ベースメソッドでReadOnly時は即returnしていると
			// コピー（CTRL+C）できなくなってしまうので、先にベースの処理を実行してしまう
			if (this.ReadOnly)
			{
				base.WndProc(ref m);
				return;
			}

			//Paste Begin
			if (MaxLines != 0 && MaxLineDispLimit != 0 && m.Msg == SSConst.WM_PASTE && !this.ReadOnly && !DisplayOnly && this.Enabled && this.Visible)
			{
				if (Clipboard.ContainsText(TextDataFormat.UnicodeText))
				{
					string clipText = Clipboard.GetText(TextDataFormat.UnicodeText);
					for (int i = 0; i < clipText.Length; i ++)
					{
						var sourceText = clipText.Substring(0, clipText.Length - i);
						if (CanInputAtMaxLinesLimited(sourceText, this))
						{
							Paste(sourceText);
							return;
						}
					}
					return;
				}
			}

			// 禁則処理無しでの貼付け制御

			// Paste Begin
			if ((MaxDispLimit > 0) && (m.Msg == SSConst.WM_PASTE))
			{
				OnPasteAtMaxDispLimited();
				return;
			}
			// Paste End

			if (m.Msg == 0x0000010F) //WM_IME_COMPOSITION
			{
				// 変換確定文字列(GCS_RESULTSTR)がある場合、確定した文字数を記録する
				if ((m.LParam.ToInt32() & 0x0800) == 0x0800)
				{
					IntPtr himc = UnsafeNativeMethods.ImmGetContext(this.Handle);
					try
					{
						int size = UnsafeNativeMethods.ImmGetCompositionString(himc, 0x0800u, (byte[])null, 0);
						if (size <= 0)
							return;

						byte[] buffer = new byte[size];
						size = UnsafeNativeMethods.ImmGetCompositionString(himc, 0x0800u, buffer, buffer.Length);
						if (size <= 0)
							return;

						string resultText = System.Text.Encoding.Unicode.GetString(buffer);
						if (string.IsNullOrEmpty(resultText))
							return;

						_isIme = true;

						// The countdown uses the number of characters that will actually be
						// accepted. Under a byte limit, that is the length of the prefix fitting
						// the remaining bytes. Under MaxLength, it is the smaller of the string
						// length and the remaining room: with MaxLength 10, 8 characters present,
						// no selection and a 5-character result, the count is 2.
						if (MaxDispLimit > 0)
						{
							int inputableByteCount = MaxDispLimit - (SSStringUtils.GetStringBytes(this.Text) - SSStringUtils.GetStringBytes(this.SelectedText));
							if (inputableByteCount > 0)
								_textLength = SSStringUtils.SubString(resultText, 0, inputableByteCount).Length;
							else
								_textLength = 0;
						}
						else if (MaxLength > 0)
						{
							int inputableLength = MaxLength - (this.Text.Length - this.SelectedText.Length);
							_textLength = resultText.Length < inputableLength ? resultText.Length : inputableLength;
						}
						else
						{
							_textLength = resultText.Length;
						}
					}
					finally
					{
						// The input context from ImmGetContext is released even when an early
						// return leaves the try block.
						UnsafeNativeMethods.ImmReleaseContext(this.Handle, himc);
					}
				}
			}

			// キー操作から渡された貼付けで、貼付け制御を行わないものは既定のキー処理に任せる
			if( m.Msg == SSConst.WM_PASTE && _pasteKeyHandled )
			{
				_pasteKeyHandled = false;
				return;
			}

			base.WndProc( ref m );

			// WM_SETFONT resets the edit control's margins, so they are cleared again after the
			// base has handled it.
			if( m.Msg == 0x00000030 ) //WM_SETFONT
			{
				// フォント設定でマージンが戻るので、ゼロに設定する
				SetMarginZero( this );

			}
		}

		/// <summary>
		/// マージンをゼロにする
		/// </summary>
		/// <param name="textBox"></param>
		private static void SetMarginZero( SSTextBox textBox )
		{
			// Runs from OnHandleCreated and after WM_SETFONT; without a live handle there is no
			// edit control to message.
			if (!textBox.IsHandleCreated)
				return;

			if (textBox.IsDisposed || textBox.Disposing)
				return;

			HandleRef hr = new HandleRef( textBox, textBox.Handle );

			IntPtr tempMargin;
			tempMargin = UnsafeNativeMethods.SendMessage(hr, SSConst.EM_GETMARGINS, IntPtr.Zero, IntPtr.Zero);
			// EM_GETMARGINS returns the left margin in the low word and the right margin in the
			// high word.
			uint LEFT = (uint)LOWORD((uint)tempMargin.ToInt32());//左
			uint RIGHT = (uint)HIWORD((uint)tempMargin.ToInt32());//右

			// マージンがゼロでない場合のみ設定する
			if (LEFT != 0 || RIGHT != 0)
			{
				System.IntPtr marginTwipsToPixels = (System.IntPtr)3;
				UnsafeNativeMethods.SendMessage(hr, SSConst.EM_SETMARGINS, marginTwipsToPixels, IntPtr.Zero);
				UnsafeNativeMethods.SendMessage(hr, SSConst.EM_FMTLINES, 0, 0);
			}
		}


		/// <summary>
		/// Low 16 bits of a packed message result; 0x00050003 gives 3 here and 5 from HIWORD.
		/// </summary>
		private static uint LOWORD(uint dwValue)
		{
			return (uint)(dwValue & 65535);
		}
		private static uint HIWORD(uint dwValue)
		{
			return (uint)((dwValue >> 16) & 65535);
		}

		#region Text
		/// <summary>
		/// Textプロパティをオーバーライドし、入力制限に合わせて設定します。
		/// </summary>
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// A byte-limited box truncates assigned text to MaxDispLimit bytes with
				// SSStringUtils.SubString.
				if( MaxDispLimit > 0 )
				{
					if( value != null )
						base.Text = SSStringUtils.SubString( value, 0, MaxDispLimit );
					else
						base.Text = value;
				}
				else if( ( this.Multiline && ( this.MaxLines == 1 ) && ( this.MaxLineDispLimit > 0 ) ) )
				{
					if( value != null )
					{
						int indexCR = value.IndexOf( '\r' );
						string val = null;
						if( indexCR >= 0 )
							val = value.Substring( 0, indexCR );
						else
							val = value;
						base.Text = SSStringUtils.SubString( val, 0, MaxLineDispLimit );
					}
					else
						base.Text = value;
				}
				else
					base.Text = value;
			}
		}
		#endregion

		/// <summary>
		/// Ctrl+V、Shift+Insert から渡した WM_PASTE を貼付け制御が処理したかどうか
		/// </summary>
		bool _pasteKeyHandled;

		protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
		{
			bool ret = base.ProcessCmdKey( ref msg, keyData );

			// Ctrl+V、Shift+Insert の貼付けは WM_PASTE として WndProc で処理する
			if( !ret && !DisplayOnly && ShortcutsEnabled && ( keyData == ( Keys.V | Keys.Control ) || keyData == ( Keys.Insert | Keys.Shift ) ) )
			{
				Message paste = Message.Create( Handle, SSConst.WM_PASTE, IntPtr.Zero, IntPtr.Zero );
				_pasteKeyHandled = true;
				WndProc( ref paste );
				ret = _pasteKeyHandled;
				_pasteKeyHandled = false;
				return ret;
			}

			// Ctrl+A selects all the text when the base did not handle the key, and the method
			// still returns false.
			if( !ret && keyData == ( Keys.A | Keys.Control ) )
			{
				// Ctrl+Aですべて選択する
				this.SelectAll();
				return false; // 処理完了
			}
			return ret;
		}



		protected override bool ProcessDialogKey( Keys keyData )
		{
			// Ctrl+Tab without Alt is not treated as a dialog key, so it does not move focus and
			// reaches the control, where OnKeyDown can block it.
			if( ( keyData & Keys.Alt ) == 0 )
			{
				if( ( keyData & Keys.Control ) != 0 )
				{
					if( ( keyData & Keys.KeyCode ) == Keys.Tab )
					{
						return false;
					}
				}
			}
			return base.ProcessDialogKey( keyData );
		}

		private bool _displayOnly;
		/// <summary>
		/// Starts true; the DisplayOnly setter lowers it when the control itself is made
		/// display-only outside a parent-driven change, and raises it again when DisplayOnly is
		/// cleared.
		/// </summary>
		private bool _parentDisplayOnly = true;

		/// <summary>
		///DisplayOnly表示のみにする。文字色は何もしない
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable( false )]
		public bool DisplayOnly
		{
			get { return _displayOnly; }
			set
			{
				// Clearing the Selectable style keeps focus from reaching the control, and the
				// cursor shape follows the mode.
				SetStyle( ControlStyles.Selectable, !value ); //<--- IMEも反応しない
				_displayOnly = value;
				if( value == true )
				{
					this.Cursor = System.Windows.Forms.Cursors.Arrow;
				}
				else
				{
					this.Cursor = System.Windows.Forms.Cursors.IBeam;
				}
				if( value == true )
				{
					// If the control already has focus when it becomes display-only, focus moves
					// on to the next control.
					SSDisplayOnlyControlUtils.SelectNextIfFocused( this );
				}

				if( value == true )
				{
					if( SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly == false )
					{
						this.ParentDisplayOnly = false;
					}
					
				}
				else
				{
					this.ParentDisplayOnly = true;
				}
			}
		}

		///<summary>親の表示状態を補完する</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable( false )]
		public bool ParentDisplayOnly
		{
			get { return _parentDisplayOnly; }
			set { _parentDisplayOnly = value; }
		}

		/// <summary>
		/// Hides the base member, so the DisplayOnly check applies only to calls made through an
		/// SSTextBox-typed reference.
		/// </summary>
		public new bool CanFocus
		{
			get { return !DisplayOnly && base.CanFocus; }
		}

		public new bool Focus()
		{
			if( DisplayOnly == true )
				return false;
			else
				return base.Focus();
		}

		/// <summary>
		/// An override, so unlike CanFocus and Focus it blocks tab and mnemonic selection through
		/// any reference.
		/// </summary>
		protected override void Select(bool directed, bool forward)
		{
			if( DisplayOnly == true )
				return;
			base.Select( directed, forward );
		}

		#endregion

		#region Paste処理

		/// <summary>
		/// 下記フラグ有効時の貼付け制御。  MaxDispLimit > 0
		/// </summary>
		private void OnPasteAtMaxDispLimited()
		{
			if (!Clipboard.ContainsText(TextDataFormat.UnicodeText))
				return;

			string sourceText = Clipboard.GetText(TextDataFormat.UnicodeText);

			if (string.IsNullOrEmpty(sourceText))
				return;

			// 単一行の場合は最初の改行までを貼り付ける
			if (!this.Multiline)
			{
				if (sourceText.Contains(CRLF) || sourceText.Contains("\r") || sourceText.Contains("\n"))
				{
					var split = sourceText.Split('\r', '\n');
					if (split.Length == 0)
					{
						sourceText = sourceText.Replace("\r", "").Replace("\n", "");
					}
					else
					{
						sourceText = split[0];
					}
				}
			}

			int currentByteCount = SSStringUtils.GetStringBytes(this.Text);

			int overWriteByteCount = SSStringUtils.GetStringBytes(sourceText);

			int selectedByteCount = SSStringUtils.GetStringBytes(this.SelectedText);//選択中か

			// Bytes that are selected will be replaced, so they count as free. With a limit of 10,
			// 8 bytes present and 2 of them selected, 10 - (8 - 2) = 4 bytes may be pasted.
			int inputableByteCount = (this.MaxDispLimit - ((currentByteCount - selectedByteCount)));

			// 全て入力可能な場合
			if (inputableByteCount >= overWriteByteCount)
			{
				SetSelectedTextInternal(sourceText, false);
				return;
			}

			// 入力可能なバイト数まで貼り付ける
			if (inputableByteCount > 0)
			{
				string inputText = SSStringUtils.SubString(sourceText, 0, inputableByteCount);

				// A trailing CR is dropped when the byte cut falls between CR and LF, so half a
				// line break is never pasted.
				if (inputText.EndsWith("\r"))
					inputText = inputText.Substring(0, inputText.Length - 1);

				if (inputText.Length > 0)
				{
					SetSelectedTextInternal(inputText, false);
					return;
				}
			}

			int tempSelected = this.SelectionLength;

			// When nothing fits, an empty string is pasted at the caret with the selection
			// temporarily collapsed, which leaves the text unchanged, and the selection length is
			// then restored.
			this.SelectionLength = 0;

			SetSelectedTextInternal("", false);

			this.SelectionLength = tempSelected;

			//
			// 単一行コントロールで貼付けできない場合はBeep音を鳴らす
			//
			if (!Multiline)
			{
				// The beep for a rejected single-line paste plays only when SSOSVer reports a
				// version from Vista on.
				if (SSOSVer.IsAboveWinVista())
				{
					System.Media.SystemSounds.Beep.Play();
				}
			}
		}

		/// <summary>
		/// キー入力のバイト数判定制御メソッド
		/// </summary>
		/// <param name="c">キー文字</param>
		/// <returns>処理結果</returns>
		private bool CanInputCharAtMaxDispLimited(char c)
		{
			string clipborad = c.ToString();

			int currentByteCount = SSStringUtils.GetStringBytes(this.Text);

			int overWriteByteCount = SSStringUtils.GetStringBytes(clipborad);

			int selectedByteCount = SSStringUtils.GetStringBytes(this.SelectedText);//選択中か

			// Same budget as for paste: limit minus the bytes that will remain after the selection
			// is replaced.
			int inputableByteCount = (this.MaxDispLimit - ((currentByteCount - selectedByteCount)));

			// 入力可能な場合
			if (inputableByteCount >= overWriteByteCount)
			{
				//1つ入る場合で\rのみはできないように制御
				if (c == '\r' && inputableByteCount < 2)
				{
					return false;
				}

				// A lone LF is refused at the start of the text and anywhere not directly after a
				// CR, so only the LF half of an existing CRLF pair passes.
				if (c == '\n')
				{
					// 先頭の場合は\nを拒否
					if (this.SelectionStart == 0)
					{
						return false;
					}

					char preChar = this.Text[this.SelectionStart - 1];

					// 単独\n
					if (preChar != '\r')
					{
						return false;
					}
				}

				return true;
			}
			// 入力できない場合
			else
			{
				// Only single-line boxes beep on a rejected keystroke.
				if (!Multiline)
				{
					System.Media.SystemSounds.Beep.Play();
				}
			}

			return false;
		}

		/// <summary>
		/// Makes the replacement go through the native control even before a handle exists,
		/// treating null as empty. Every call in this class passes clearUndo = false, so the Paste
		/// branch is used.
		/// </summary>
		private void SetSelectedTextInternal( string text, bool clearUndo )
		{
			if( !IsHandleCreated )
				CreateHandle();

			if( text == null )
				text = "";

			// The text is put in past MaxLength, because the byte check above has already decided
			// what may go in. Paste keeps the replace undoable.
			if( clearUndo )
			{
				SelectedText = text;
				Modified = false;
				this.ClearUndo();
			}
			else
				Paste( text );
		}
		#endregion

		#region リサイズ
		/// <summary>
		/// Scaling is applied only when all bounds are being scaled; partial scaling requests are
		/// ignored entirely.
		/// </summary>
		protected override void ScaleControl( SizeF factor, BoundsSpecified specified )
		{
			if( specified == BoundsSpecified.All )
				base.ScaleControl( factor, specified );
		}
		#endregion

		#region 各コントローラースイッチ
		protected override void OnHandleCreated( EventArgs e )
		{
			base.OnHandleCreated( e );
			// A new native handle starts with default margins, so they are zeroed as soon as it
			// exists.
			SetMarginZero( this );
		}
		protected override void OnImeModeChanged( EventArgs e )
		{
			// 変更操作ログ
			InternalLogCollectHelper.OutputOperationLog("ImeModeChanged", this, true, InternalLogCollectHelper.RemarkKind.ImeMode);
			base.OnImeModeChanged( e );
		}

		protected override void OnLeave( EventArgs e )
		{
			// 変更操作ログ
			InternalLogCollectHelper.OutputOperationLog("Leave", this, false);
			base.OnLeave( e );
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			// 変更操作ログ
			InternalLogCollectHelper.OutputOperationLog("MouseDown", this, true, e);
			base.OnMouseDown( e );
		}

		protected override void OnPreviewKeyDown( PreviewKeyDownEventArgs e )
		{
			// 変更操作ログ
			InternalLogCollectHelper.OutputOperationLog("PreviewKeyDown", this, true, e);
			base.OnPreviewKeyDown( e );
		}

		protected override void OnValidated( EventArgs e )
		{
			// 変更操作ログ
			InternalLogCollectHelper.OutputOperationLog("Validated", this, false);
			base.OnValidated( e );
		}

		protected override void OnValidating( System.ComponentModel.CancelEventArgs e )
		{
			// 入力中断(Cancel=True)判定
			// Leaving the control is cancelled while the edit control shows more lines than
			// MaxLines.
			if (this.Multiline && this.MaxLines > 0 && this.MaxLineDispLimit > 0)
			{
				// GetVirtualLinesInternal counts the lines as the edit control currently shows
				// them, including wrapped ones.
				int lines = GetVirtualLinesInternal().Length;
				if (lines > this.MaxLines)
					e.Cancel = true;
			}
			base.OnValidating( e );

			// 変更操作ログ
			InternalLogCollectHelper.OutputOperationLog("Validating", this, false, e);
		}
		protected void OnCommitTextChanged(EventArgs e)
		{
			// 変更操作ログ
			InternalLogCollectHelper.OutputOperationLog("CommitTextChanged", this, true);
			
			// The handlers are invoked directly; both calls in OnTextChanged check for subscribers
			// first.
			_commitTextChanged( this, e );
		}

		#endregion

        #region EX ZOOM

        /// <summary>
        /// Parent font size that zoom sizes are scaled against; zero turns zoom off in
        /// OnTextChanged.
        /// </summary>
        private float _zoomParentDefaultFontSizeInPoint;

		/// <summary>
		/// 制限文字数以下の場合、指定フォントサイズのまま
		/// 制限文字数以上の場合、自動縮小 ※複数行非対応
		/// ※標準以下のサイズにはならない
		/// </summary>
		#region ZoomParentDefaultFontSizeInPoint
        /// <summary>
        /// ズーム機能を利用する場合の親コントロールのフォントサイズを取得
        /// </summary>
		[DefaultValue(0.0f)]
		[
		Description("ズーム機能を利用する場合の親コントロールのフォントサイズを取得または設定します。")
		]
		public float ZoomParentDefaultFontSizeInPoint
		{
			get
			{
				return _zoomParentDefaultFontSizeInPoint;
			}
			set
			{
				_zoomParentDefaultFontSizeInPoint = value;
			}
		}
		#endregion

        /// <summary>
        /// The size restored below the byte threshold, and the upper bound scaled by the parent
        /// ratio in the fit-to-width search.
        /// </summary>
        private float _zoomDefaultFontSizeInPoint;
		#region ZoomDefaultFontSizeInPoint
		/// <summary>
		/// ズーム機能を利用する場合のフォントサイズを取得
		/// </summary>
		[
		Description("ズーム機能を利用する場合の基準となるフォントを取得または設定します。"),
		DefaultValue(0.0f)
		]
		public float ZoomDefaultFontSizeInPoint
		{
			get
			{
				return _zoomDefaultFontSizeInPoint;
			}
			set
			{
				_zoomDefaultFontSizeInPoint = value;
			}
		}
		#endregion

		private bool _useZoom;
		#region ZoomFlag
		/// <summary>
		/// ズーム機能を利用するかどうかを取得
		/// </summary>
		[
		Description("ズーム機能を利用するかどうかを取得または設定します。"),
		DefaultValue(false)
		]
		public bool UseZoom
		{
			get
			{
				return _useZoom;
			}
			set
			{
				if(_useZoom == value)
					return;

				_useZoom = value;
				
				// Turning zoom on clears both length limits and sets MaxLines to 1, which also
				// sets Multiline and WordWrap to true. WordWrap is then set back to false so the
				// one line never wraps.
				if(_useZoom)
				{
					//
					// この機能の利用時に他の機能は無効にする
					//					
					this.MaxLength = 0;//文字長制限
					this.MaxDispLimit = 0;
					this.MaxLines = 1;//通常の制限文字Line以上でズーム
					this.Multiline = true;
					this.WordWrap = false;
				}
				else
				{
					// Turning zoom off clears both fixed-size settings, so a later re-enable
					// starts in fit-to-width mode.
					this.ZoomMaxDispLimit = 0;
					this.ZoomSmallSizeInPoint = 0;
				}
			}
		}
		#endregion

		/// <summary>
		/// Byte count above which the fixed small size is used; zero selects the fit-to-width
		/// search instead.
		/// </summary>
		private int _zoomMaxDispLimit;
		#region ZoomMaxDispLimit
		/// <summary>
		/// ズーム機能を利用する場合の基準となる長さを取得
		/// </summary>
		[DefaultValue(0)]
		[
		Description("ズーム機能を利用する場合の基準となる長さを取得または設定します。")
		]
		public int ZoomMaxDispLimit
		{
			get
			{
				return _zoomMaxDispLimit;
			}
			set
			{
				if(_zoomMaxDispLimit == value)
					return;

				_zoomMaxDispLimit = value;
			}
		}
		#endregion

		private float _zoomSmallSizeInPoint;
		#region ZoomSmallSizeInPoint
		/// <summary>
		/// ズーム時のフォントサイズを取得
		/// </summary>
		[
		DefaultValue(0.0f),
		Description("ズーム時のポイント単位のフォントサイズを取得または設定します。")
		]
		public float ZoomSmallSizeInPoint
		{
			get
			{
				return _zoomSmallSizeInPoint;
			}
			set
			{
				if(_zoomSmallSizeInPoint == value)
					return;

				_zoomSmallSizeInPoint = value;
			}
		}
		#endregion
		#endregion

	 #region ADD EX2.0に向けてのフィールド

	 #region BUG無し ImeMode プロパティ オーバーライド
		/// <summary>
		/// The value last given to the ImeMode property, which OnEnter reapplies on every entry.
		/// </summary>
		private ImeMode _designeImeMode;

		/// <summary>
		/// コンピュータの IME モードを取得または設定します。
		/// </summary>
		public new ImeMode ImeMode
		{
			get
			{
				return base.ImeMode;
			}
			set
			{
				// The value is stored before being passed on, so OnEnter can restore it after its
				// own mode changes.
				_designeImeMode = value;
				base.ImeMode = value;
			}
		}
		#endregion

		#region 表示エリア

		/// <summary>
		/// The formatting rectangle last sent by SetTextRect, in client coordinates.
		/// </summary>
		protected Rectangle TextRect
		{
			get;
			private set;
		}

		/// <summary>
		/// Width of one full-width character, measured in SetTextRect as the difference between
		/// four and three of them so that fixed padding cancels out.
		/// </summary>
		protected int OikomiWidth
		{
			get;
			private set;
		}
		#endregion 表示エリア

		#region MaxLineDispLimit 表示1行制限
		private int _maxLineDispLimit;
		#region MaxLineDispLimit
		/// <summary>
		/// 一行に入力できるShift_JISにおけるバイト数を取得または設定します。
		/// </summary>
		[
		DefaultValue(0),
		Description("一行に入力可能なShift_JISにおけるバイト数を取得または設定します。"),
		]
		public int MaxLineDispLimit
		{
			get
			{
				return _maxLineDispLimit;
			}
			set
			{
				if (_maxLineDispLimit == value)
					return;

				_maxLineDispLimit = value;

				// A per-line width implies multiline wrapping and disables both total limits. The
				// Multiline and WordWrap assignments happen before SetTextRect, which needs
				// Multiline to apply the width.
				if (_maxLineDispLimit != 0)
				{
					this.MaxLength = 0;
					this.MaxDispLimit = 0;
					this.Multiline = true;
					this.WordWrap = true;

				}

				SetTextRect(this, this.MaxLines, this.MaxLineDispLimit);

				// The word-break procedure is attached again after the rectangle changes when
				// Kinsoku is on.
				if (this.Kinsoku)
				{
					AttachEditWordBreakProc();
				}
			}
		}
		#endregion

		#region MaxLines
		private int _maxLines;
		/// <summary>
		/// 入力可能な最大行数
		/// </summary>
		[
		DefaultValue(0),
		Description("入力可能な最大行数を取得または設定します。")
		]
		public int MaxLines
		{
			get
			{
				return _maxLines;
			}
			set
			{
				if (_maxLines == value)
					return;

				_maxLines = value;

				// Same mode switch as MaxLineDispLimit; a nonzero line count turns the box into a
				// wrapping multiline box.
				if (_maxLines != 0)
				{
					this.MaxLength = 0;
					this.MaxDispLimit = 0;
					this.Multiline = true;
					this.WordWrap = true;
				}

				SetTextRect(this, this.MaxLines, this.MaxLineDispLimit);
			}
		}
		#endregion

		#region Kinsoku
		private bool _kinsoku;
		/// <summary>
		/// 禁則処理を行うか
		/// </summary>
		[
		DefaultValue(false),
		Description("禁則処理の動作を取得または設定します。")
		]
		public bool Kinsoku
		{
			get
			{
				return _kinsoku;
			}
			set
			{
				if (_kinsoku == value)
					return;

				_kinsoku = value;

				if (_kinsoku)
				{
					AttachEditWordBreakProc();
				}
				else
				{
					DetachEditWordBreakProc();
				}

				// The reformat is queued so it runs after the word-break procedure change has
				// taken effect, and only when a handle exists to receive BeginInvoke.
				if (this.IsHandleCreated)
				{
					this.BeginInvoke(new System.Action<SSTextBox>(c => { c.FormatLinesForKinsoku(); }), this);
				}
			}
		}
		#endregion

		public string[] GetVirtualLines()
		{
			// The lines as shown, from the line starts the TextBox itself answers.
			return GetVirtualLinesInternal();
		}
		#endregion

		#endregion

		#region 禁則処理

		/// <summary>
		/// Holds the delegate passed to the native control, so the garbage collector cannot reclaim
		/// it while the edit control still calls through its pointer.
		/// </summary>
		private EditWordBreakProc _editWordBreakProc;

		// 禁則処理用のワードブレイクプロシージャを設定する
		private void AttachEditWordBreakProc()
		{
			// Needs a created window, and the handle's character set decides which callback
			// variant reads the buffer correctly.
			if (!this.Kinsoku)
				return;

			if (!this.IsHandleCreated)
				return;

			if (!this.Created)
				return;

			KinsokuMethods methods = new KinsokuMethods(this);

			// The edit control hands the callback a buffer in its own character set, so a Unicode
			// window gets the variant that reads UTF-16 and an ANSI window gets the ANSI reader.
			if (UnsafeNativeMethods.IsWindowUnicode(new HandleRef(this, this.Handle)))
			{
				_editWordBreakProc = new EditWordBreakProc(methods.EditWordBreakOikomiProcUni);
			}
			else
			{
				_editWordBreakProc = new EditWordBreakProc(methods.EditWordBreakOikomiProcAnsi);
			}

			// EM_SETWORDBREAKPROC installs the delegate as the edit control's line-breaking
			// callback.
			UnsafeNativeMethods.SendMessage(new HandleRef(this, this.Handle), 0x00D0, IntPtr.Zero, _editWordBreakProc); //EM_SETWORDBREAKPROC
		}

		// ワードブレイクプロシージャを既定に戻す
		private void DetachEditWordBreakProc()
		{
			if (!this.IsHandleCreated)
				return;

			if (!this.Created)
				return;

			// A null procedure restores the edit control's default word breaking; the field is
			// cleared afterwards.
			UnsafeNativeMethods.SendMessage(new HandleRef(this, this.Handle), 0x00D0, IntPtr.Zero, (EditWordBreakProc)null); //EM_SETWORDBREAKPROC
			_editWordBreakProc = null;
		}

		/// <summary>
		/// Binds the word-break callbacks to one control; each entry point copies cch characters
		/// from the native buffer into a string and applies the rules to it.
		/// </summary>
		private sealed class KinsokuMethods
		{
			private readonly SSTextBox _control;
			public KinsokuMethods(SSTextBox control)
			{
				this._control = control;
			}

			internal SSTextBox Control
			{
				get
				{
					return _control;
				}
			}

			public int EditWordBreakBurasageProcUni(IntPtr lpch, int ichCurrent, int cch, int code)
			{
				string editText = Marshal.PtrToStringUni(lpch, cch);//UNICODE
				int result = EditWordBreakProcBurasageInner(editText, ichCurrent, cch, code);
				return result;
			}

			public int EditWordBreakBurasageProcAnsi(IntPtr lpch, int ichCurrent, int cch, int code)
			{
				string editText = Marshal.PtrToStringAnsi(lpch, cch);//ANSI
				int result = EditWordBreakProcBurasageInner(editText, ichCurrent, cch, code);
				return result;
			}

			public int EditWordBreakOikomiProcUni(IntPtr lpch, int ichCurrent, int cch, int code)
			{
				string editText = Marshal.PtrToStringUni(lpch, cch);//UNICODE
				int result = EditWordBreakProcOikomiInner(editText, ichCurrent, cch, code);
				return result;
			}

			public int EditWordBreakOikomiProcAnsi(IntPtr lpch, int ichCurrent, int cch, int code)
			{
				string editText = Marshal.PtrToStringAnsi(lpch, cch);//ANSI
				int result = EditWordBreakProcOikomiInner(editText, ichCurrent, cch, code);
				return result;
			}

			private int EditWordBreakProcBurasageInner(string editText, int ichCurrent, int cch, int code)
			{
				switch (code)
				{
					case SSConst.WB_ISDELIMITER:
						char ich = editText[ichCurrent];
						char? prev = null;
						if (ichCurrent != 0)
						{
							prev = editText[ichCurrent - 1];
						}
						char? next = null;
						if (ichCurrent + 1 != cch)
						{
							next = editText[ichCurrent + 1];
						}

						#region 現在の文字が不可ならはじく
						if (DenyFirst.Contains(ich.ToString()))
						{
							// 現在の文字が行頭禁則なので、折り返ししない
							return 0;
						}
						if ("".Contains(ich.ToString()))
						{
							return 0;
						}
						if (prev != null)
						{
							var denyLast = SSText.DenyLast;

							if (denyLast.Contains(prev.Value.ToString()))
							{
								// 一つ前の文字が行末禁則なので、折り返ししない
								return 0;
							}
						}
						if (char.IsLowSurrogate( ich ) == true)
						{
							return 0;
						}
						#endregion
						#region 次の文字が不可ならはじく
						if (next != null)
						{
							var denyFirst = SSTextBox.DenyFirst;

							if (denyFirst.Contains(next.Value.ToString()))
							{
								// 次の文字が行頭禁則なので、折り返ししない
								return 0;
							}
							if (char.IsLowSurrogate(next.Value) == true)
							{
								return 0;
							}
						}
						#endregion

						// 前後の文字が禁則でなければ、折り返しする
						return 1;

					case SSConst.WB_LEFT:
						for (int i = ichCurrent; i >= 0; i--)
						{
							char ch = editText[i];
							char? prevSub = null;
							if (i != 0)
							{
								prevSub = editText[i - 1];
							}

							if (DenyFirst.Contains(ch.ToString()))
							{
								// nop
							}
							else
							{
								if (prevSub != null)
								{
									if (SSText.DenyLast.Contains(prevSub.Value.ToString()))
									{
										continue;
									}
								}

								if (!char.IsLowSurrogate(ch))
								{
									// 現在の場所を改行位置にする
									return i;
								}
							}
						}
						break;
				}
				return 0;
			}

			/// <summary>
			/// Only WB_LEFT is answered; every other code, including WB_ISDELIMITER, returns 0. For
			/// WB_LEFT the line breaks before the previous character, unless that character may not
			/// start a line, in which case it breaks at the current position. With ichCurrent 10
			/// and '。' at index 9, 10 is returned, so the period stays at the end of the upper
			/// line; otherwise 9 moves the previous character down.
			/// </summary>
			private int EditWordBreakProcOikomiInner(string editText, int ichCurrent, int cch, int code)
			{
				switch (code)
				{
					case SSConst.WB_LEFT:
						// At the start of the buffer there is no previous character to examine.
						if (ichCurrent <= 0)
						{
							return 0;
						}
						if (DenyFirst.Contains(editText[ichCurrent - 1].ToString()))
						{
							// 現在の場所を改行位置にする
							return ichCurrent;
						}
						// 一つ前の場所を改行位置にする
						return ichCurrent - 1;
				}
				return 0;
			}
		}

		#endregion

		#region 描画矩形領域を、Kinsokuパラメータによって制御する
		/// <summary>
		/// Static and given the control so it can be queued through BeginInvoke lambdas. Without a
		/// live, created window nothing is sent.
		/// </summary>
		private static void SetTextRect(SSTextBox c, int maxLines, int maxLineDispLimit)
		{
			// 未作成の場合は何もしない
			if (!c.IsHandleCreated || !c.Created || c.IsDisposed || c.Disposing)
			{
				return;
			}
			// クリア
			if (!c.Multiline || maxLines == 0 || maxLineDispLimit == 0)
			{
				UnsafeNativeMethods.SendMessage(new HandleRef(c, c.Handle), 0x00B4, 0, 0); //EM_SETRECTNP
				return;
			}

			int interchar;
			// The rectangle is as wide as the wider of maxLineDispLimit half-width 'W' characters
			// and maxLineDispLimit / 2 full-width characters, with one 'W' added when the limit is
			// odd. For 21 that is 21 'W' against 10 '間' plus 'W'. The edit control then wraps at
			// about that byte width.
			if (maxLines != 1)
			{
				const string str = "W";
				using (Graphics g = c.CreateGraphics())
				{
					Size measureSize1 = TextRenderer.MeasureText(g, new string('W', maxLineDispLimit), c.Font, c.ClientRectangle.Size, TextFormatFlags.TextBoxControl);
					Size measureSize2;
					if (maxLineDispLimit % 2 == 0)
					{
						measureSize2 = TextRenderer.MeasureText(g, new string('間', maxLineDispLimit / 2), c.Font, c.ClientRectangle.Size, TextFormatFlags.TextBoxControl);
					}
					else
					{
						measureSize2 = TextRenderer.MeasureText(g, new string('間', maxLineDispLimit / 2) + str, c.Font, c.ClientRectangle.Size, TextFormatFlags.TextBoxControl);
					}
					interchar = Math.Max(measureSize1.Width, measureSize2.Width);
				}

				// テキスト枠を設定
				UnsafeNativeMethods.RECT rectangle = new UnsafeNativeMethods.RECT();
				// The rectangle is inset one pixel at left and top, and the bottom mirrors the top
				// inset.
				rectangle.top = 1;
				rectangle.left = 1;
				rectangle.right = rectangle.left + interchar;
				rectangle.bottom = c.ClientRectangle.Size.Height - rectangle.top;

				UnsafeNativeMethods.SendMessage(new HandleRef(c, c.Handle), SSConst.EM_SETRECT, IntPtr.Zero, ref rectangle);

				// 今設定した値を保存しておく
				c.TextRect = new Rectangle(rectangle.left, rectangle.top, rectangle.right - rectangle.left, rectangle.bottom - rectangle.top);
			}
			else
			{
				//1行用
				Size measureSize;

				using (Graphics g = c.CreateGraphics())
				{
					measureSize = TextRenderer.MeasureText(g, "間", c.Font, c.ClientRectangle.Size, TextFormatFlags.TextBoxControl);
				}

				// テキスト枠を設定
				UnsafeNativeMethods.RECT rectangle = new UnsafeNativeMethods.RECT();
				// A one-line box keeps the full width and centres a row one full-width character
				// high. With a client height of 30 and a text height of 16, top is 7 and bottom is
				// 23.
				rectangle.top = (c.ClientRectangle.Height - measureSize.Height) / 2;
				rectangle.left = 1;
				rectangle.right = (c.ClientRectangle.Width - rectangle.left);
				rectangle.bottom = (c.ClientRectangle.Height - rectangle.top);

				UnsafeNativeMethods.SendMessage(new HandleRef(c, c.Handle), SSConst.EM_SETRECT, IntPtr.Zero, ref rectangle);

				// 今設定した値を保存しておく
				c.TextRect = new Rectangle(rectangle.left, rectangle.top, rectangle.right - rectangle.left, rectangle.bottom - rectangle.top);
			}

			//
			// 追い込み禁則判定用幅を取得する
			//
			using (Graphics g = c.CreateGraphics())
			{
				// Measuring four and three full-width characters and subtracting leaves the width
				// of one character without the fixed measuring padding.
				Size mesureSizeOikomi1 = TextRenderer.MeasureText(g, "間間間間", c.Font, c.ClientRectangle.Size, TextFormatFlags.TextBoxControl);
				Size mesureSizeOikomi2 = TextRenderer.MeasureText(g, "間間間", c.Font, c.ClientRectangle.Size, TextFormatFlags.TextBoxControl);
				c.OikomiWidth = mesureSizeOikomi1.Width - mesureSizeOikomi2.Width;
			}
		}

		private string[] GetVirtualLinesInternal()
		{
			//textBox 独自   禁則制御で使う
			// Each line runs from its first character to the next line's first character, without
			// its line break. The line starts are asked of the TextBox itself.
			string text = this.Text;
			List<string> lines = new List<string>();
			// GetFirstCharIndexFromLine returns -1 past the last line, which ends the loop. For
			// "ab\r\ncd" without wrapping, the starts are 0 and 4, giving "ab" and "cd" after
			// trimming.
			for (int i = 0; GetFirstCharIndexFromLine(i) >= 0; ++i)
			{
				int charIndex = GetFirstCharIndexFromLine(i);
				int nextCharIndex = GetFirstCharIndexFromLine(i + 1);
				string line = text.Substring(charIndex, (nextCharIndex < 0 ? text.Length : nextCharIndex) - charIndex);

				lines.Add(line.TrimEnd('\r', '\n'));
			}

			return lines.ToArray();
		}

		/// <summary>
		/// 仮想行に分割し、入力可能か判定する
		/// </summary>
		/// <param name="inputText"></param>
		/// <param name="t"></param>
		/// <returns></returns>
		private static bool CanInputAtMaxLinesLimited(string inputText, SSTextBox t)
		{
			#region 入力後のテキストを行に分割する

			// Starts from the lines as currently displayed, then rebuilds the edited paragraph and
			// re-wraps it with the same byte rules as the rectangle.
			List<string> kinsokuLines = new List<string>(t.GetVirtualLinesInternal());
			int lines = kinsokuLines.Count; // 実行行数

			// 選択範囲の位置を取得する
			// Line numbers are taken relative to the first line's, which GetLineFromCharIndex numbers 1 under Mono.
			int firstLine = t.GetLineFromCharIndex(0);
			// Line numbers are made relative to the first line, and the column is the offset from
			// that line's first character.
			int currStartLine = t.GetLineFromCharIndex(t.SelectionStart) - firstLine;
			int currEndLine = t.GetLineFromCharIndex(t.SelectionStart + t.SelectionLength) - firstLine;
			int currStartLineCharIndex = t.GetFirstCharIndexFromLine(currStartLine);
			int currEndLineCharIndex = t.GetFirstCharIndexFromLine(currEndLine);
			int currStartLineIndex = (t.SelectionStart - currStartLineCharIndex);
			int currEndLineIndex = (t.SelectionStart + t.SelectionLength - currEndLineCharIndex);

			// 行頭位置にキャレットある時
			if (currEndLineIndex == 0)
			{
				if (currEndLineCharIndex != 0 && t.Text[currEndLineCharIndex - 1] != '\n')
				{
					currEndLine--;
					currEndLineCharIndex += t.GetFirstCharIndexFromLine(currEndLine);
					currEndLineIndex = kinsokuLines[currEndLine].Length;
				}
				// 選択が無い場合には開始行も同じ行にする
				if (t.SelectionLength == 0)
				{
					currStartLine = currEndLine;
					currEndLineCharIndex = currStartLineCharIndex;
					currStartLineIndex = currEndLineIndex;
				}
			}

			// 折り返しで分かれている行を繋げる
			for (int i = currEndLine; i < lines - 1; i++)
			{
				int charIndex = t.GetFirstCharIndexFromLine(i + 1);
				if (t.Text[charIndex - 1] == '\n')
				{
					break;
				}
				kinsokuLines[currEndLine] += kinsokuLines[currEndLine + 1];
				kinsokuLines.RemoveAt(currEndLine + 1);
			}
			// 選択範囲を入力文字列で置き換える
			if (currStartLine == currEndLine)
			{
				// The selected span is replaced by the input, and for a multi-line selection the
				// lines in between are removed first.
				kinsokuLines[currStartLine] = (kinsokuLines[currStartLine].Substring(0, currStartLineIndex) + inputText + kinsokuLines[currEndLine].Substring(currEndLineIndex));
			}
			//複数行対象の場合
			else
			{
				string end = kinsokuLines[currEndLine].Substring(currEndLineIndex);
				for (int i = currEndLine; i > currStartLine; i--)
				{
					kinsokuLines.RemoveAt(i);
				}
				kinsokuLines[currStartLine] = kinsokuLines[currStartLine].Substring(0, currStartLineIndex) + inputText + end;
			}
			// テキスト文字列を改行で分割する
			List<string> kinsokuNlines = new List<string>(kinsokuLines.Count);
			foreach (string ln in kinsokuLines)
			{
				// Splitting on CRLF and on a lone CR turns a typed Enter into a new line.
				// Inserting "\r" in the middle of "abcd" gives "ab" and "cd".
				kinsokuNlines.AddRange(ln.Split(new string[] { CRLF, "\r" }, StringSplitOptions.None));
			}
			kinsokuLines = kinsokuNlines;

			// 仮想行を作成する
			List<string> virtualLines = new List<string>(kinsokuLines.Count);

			// With kinsoku on, lines are cut at MaxLineDispLimit - 2 bytes. The next character is
			// pulled onto the cut line when it may not start a line, or when it is the only
			// character left. With a width of 10 and 9 single-byte characters, the cut takes 8 and
			// the lone ninth joins it, giving one line.
			if (t.Kinsoku == true && t.MaxLines > 1)
			{
				//行数分を処理
				for (int x = 0; x < kinsokuLines.Count; x++)
				{
					string tmpLine = kinsokuLines[x];
					string rest = tmpLine;

					//
					// 文章が制限バイト数をオーバーしている
					//
					if (SSStringUtils.GetStringBytes(rest) > (t.MaxLineDispLimit - 2))
					{
						while (SSStringUtils.GetStringBytes(rest) > (t.MaxLineDispLimit - 2))
						{
							string cutted = SSStringUtils.SubString(rest, 0, (t.MaxLineDispLimit - 2));

							#region 禁則処理

							if (DenyFirst.Contains(rest.Substring(cutted.Length, 1)) || (rest.Substring(cutted.Length).Length == 1))
							{
								cutted = cutted + rest.Substring(cutted.Length, 1);
							}

							#endregion 禁則処理

							virtualLines.Add(cutted);
							rest = rest.Substring(cutted.Length);
						}

						//余りの文章を追加する
						if (rest.Length != 0)
						{
							virtualLines.Add(rest);
						}
					}
					//
					// 制限以内の文章
					//
					else
					{
						virtualLines.Add(rest);
					}
				}
			}
			else
			{
				//行数分を処理
				for (int x = 0; x < kinsokuLines.Count; x++)
				{
					string tmpLine = kinsokuLines[x];
					string rest = tmpLine;

					//
					// 文章が制限バイト数をオーバーしている
					//
					if (SSStringUtils.GetStringBytes(rest) > t.MaxLineDispLimit)
					{
						while (SSStringUtils.GetStringBytes(rest) > t.MaxLineDispLimit)
						{
							string cutted = SSStringUtils.SubString(rest, 0, t.MaxLineDispLimit);
							
							virtualLines.Add(cutted);
							rest = rest.Substring(cutted.Length);
						}

						//余りの文章を追加する
						if (rest.Length != 0)
						{
							virtualLines.Add(rest);
						}
					}
					//
					// 制限以内の文章
					//
					else
					{
						virtualLines.Add(rest);
					}
				}
			}

			#endregion

			#region 入力できるかどうか判定する
			//入力行の制限をしている
			if (virtualLines.Count <= t.MaxLines)
			{
				return true;
			}
			else
			{
				return false;
			}
			#endregion
		}
		#endregion
	}
}
