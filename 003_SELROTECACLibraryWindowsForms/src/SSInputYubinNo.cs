/*
 * Combines a masked postal-code box with up to three address output controls, and converts between
 * the two during validation. When the postal-code box is validated after a focused edit,
 * SSYubin.GetAddress looks up the address. That address is split across the output controls in
 * slot order and reported through YubinNoConverted. When focus leaves every output control after a
 * focused edit there, SSYubin.FindByAddressText maps the typed address back to a single postal
 * code, which is reported through YubinNoSearched. Two change flags decide whether either
 * conversion runs; each is set by focused edits and cleared on Validated or on successful binding
 * updates, and either path may ask the user through overridable dialogs and cancel validation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using SELROTEC.ACLibrary.Util;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// 郵便番号、住所入力コントロールを表します。
	/// </summary>
	public class SSInputYubinNo : SSUserControl
	{
		#region デザイン

		#region 変更しないでください

		private System.ComponentModel.Container components = null;
		private InternalYubinNoTextBox textBoxYubinNo;
		private SSButton buttonSearchDialog;

		#endregion

		#region デザイン参照用

		[
		DefaultValue(false),
		Description("郵便番号検索ボタンを表示するかどうかを示す値を取得または設定します。")
		]
		internal bool ShowSearchButton
		{
			// Internal only. Showing the button makes AdjustSize reserve 20 pixels at the right,
			// and it enables the Down-arrow shortcut in textBoxYubinNo_KeyDown.
			get { return _showSearchButton; }
			set
			{
				_showSearchButton = value;
				AdjustSize();
			}
		}

		#endregion

		#endregion

		#region 公開プロパティ

		#region 動作フラグ

		/// <summary>
		/// 住所入力後に郵便番号を自動的に検索するかどうかを示す値を取得または設定します。
		/// </summary>
		[
		DefaultValue(true),
		Description("住所入力後に郵便番号を自動的に検索するかどうかを示す値を取得または設定します。")
		]
		public bool SearchYubinNo
		{
			// When false, OutpuControl_Validating returns at once, so address edits never look up
			// a postal code; the postal-code-to-address direction is unaffected.
			get { return _searchYubinNo; }
			set
			{
				_searchYubinNo = value;
			}
		}

		#endregion

		#region 入力

		/// <summary>
		/// 郵便番号を取得または設定します。
		/// </summary>
		[
		DefaultValue(""),
		Bindable(true),
		Description("郵便番号を取得または設定します。")
		]
		public string YubinNo
		{
			get
			{
				// The mark is part of the mask only when VisibleMark is set, and it is removed so
				// callers see just the number. If only blanks and the hyphen literal remain, as
				// with an unfilled "000-0000" mask, the result is an empty string; otherwise
				// hyphenated text such as "123-4567" is returned.
				const string mark = "〒";
				string yubinNo = textBoxYubinNo.Text.Replace(mark, String.Empty);
				if (string.IsNullOrEmpty(yubinNo.Replace(" ", String.Empty).Replace("-", String.Empty)))
					return String.Empty;

				return yubinNo;
			}
			// Setting raises TextChanged on the inner box and therefore YubinNoChanged; it marks
			// the code as edited only if this control contains focus.
			set { textBoxYubinNo.Text = value; }
		}

		/// <summary>
		/// コントロールが生成させてから、またはコントロールが最後に設定されてからユーザーが郵便番号を変更したかどうかを示す値を取得または設定します。
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		Description("コントロールが生成させてから、またはコントロールが最後に設定されてからユーザーが郵便番号を変更したかどうかを示す値を取得または設定します。")
		]
		public bool Modified
		{
			get { return textBoxYubinNo.Modified; }
			set { textBoxYubinNo.Modified = value; }
		}

		/// <summary>
		/// 住所を出力するコントロールを取得または設定します。
		/// </summary>
		[
		DefaultValue((string)null),
		Description("住所を出力するコントロールを取得または設定します。")
		]
		public Control OutPutControl1
		{
			// Slots 0 to 2 back OutPutControl1 to 3, and their order is the order in which the
			// address is split and concatenated.
			get { return _outPutControls[0]; }
			set
			{
				// Handlers move from the previous control to the new one before the slot is
				// overwritten, because the old reference is needed to unhook it.
				WireOutputControlEvents(value, _outPutControls[0]);
				_outPutControls[0] = value;
			}
		}

		/// <summary>
		/// 住所を出力するコントロールを取得または設定します。
		/// </summary>
		[
		DefaultValue((string)null),
		Description("住所を出力するコントロールを取得または設定します。")
		]
		public Control OutPutControl2
		{
			get { return _outPutControls[1]; }
			set
			{
				WireOutputControlEvents(value, _outPutControls[1]);
				_outPutControls[1] = value;
			}
		}

		/// <summary>
		/// 住所を出力するコントロールを取得または設定します。
		/// </summary>
		[
		DefaultValue((string)null),
		Description("住所を出力するコントロールを取得または設定します。")
		]
		public Control OutPutControl3
		{
			get { return _outPutControls[2]; }
			set
			{
				WireOutputControlEvents(value, _outPutControls[2]);
				_outPutControls[2] = value;
			}
		}

		#endregion

		#region 表示

		/// <summary>
		/// テキストボックスの BorderStyle を設定します。
		/// </summary>
		[
		Category("表示"),
		Description("テキストボックスの BorderStyle を設定します。"),
		DefaultValue(BorderStyle.Fixed3D)
		]
		public BorderStyle InnerBorderStyle
		{
			get { return textBoxYubinNo.BorderStyle; }
			set
			{
				textBoxYubinNo.BorderStyle = value;
				AdjustSize();
			}
		}

		/// <summary>
		/// テキストボックスの BackColor を設定します。
		/// </summary>
		[Category("表示"),
		Description("テキストボックスの BackColor を設定します。")]
		public Color InnerBackColor
		{
			get
			{
				// Color.Empty means "not set". In that case the getter falls back to the text
				// box's own color, ShouldSerializeInnerBackColor keeps the value out of designer
				// code, and Reset stores Empty again.
				if (_InnerBackColor.IsEmpty)
					return textBoxYubinNo.BackColor;

				return _InnerBackColor;
			}
			set
			{
				_InnerBackColor = value;
				textBoxYubinNo.BackColor = value;
			}
		}
		private Color _InnerBackColor = Color.Empty;
		private bool ShouldSerializeInnerBackColor()
		{
			return !_InnerBackColor.IsEmpty;
		}
		private void ResetInnerBackColor()
		{
			this.InnerBackColor = Color.Empty;
		}

		/// <summary>
		/// テキストボックスの ForeColor を設定します。
		/// </summary>
		[
		Category("表示"),
		Description("テキストボックスの ForeColor を設定します。")
		]
		public Color InnerForeColor
		{
			get
			{
				// Same fallback and designer serialization rule as InnerBackColor, applied to the
				// text box's foreground color.
				if (_InnerForeColor.IsEmpty)
					return textBoxYubinNo.ForeColor;

				return _InnerForeColor;
			}
			set
			{
				_InnerForeColor = value;
				textBoxYubinNo.ForeColor = value;
			}
		}
		private Color _InnerForeColor = Color.Empty;
		private bool ShouldSerializeInnerForeColor()
		{
			return !_InnerForeColor.IsEmpty;
		}
		private void ResetInnerForeColor()
		{
			this.InnerForeColor = Color.Empty;
		}

		#endregion

		#region 内部コントロール

		/// <summary>
		/// 郵便番号テキストボックスを取得します。
		/// </summary>
		[
		Category("内部コントロール"),
		Browsable(false),
		DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		Description("郵便番号テキストボックスを取得します。")
		]
		public SSMaskedTextBox YubinNoTextBox
		{
			get { return textBoxYubinNo; }
		}

		#endregion

		#region その他

		/// <summary>
		/// 郵便番号マーク（〒）を表示させるかどうかを取得または設定します。
		/// </summary>
		[
		Category("動作"),
		Description("郵便番号マーク（〒）を表示させるかどうかを取得または設定します。"),
		DefaultValue(false),
		Browsable(true)
		]
		public bool VisibleMark
		{
			get { return textBoxYubinNo.VisibleMark; }
			set { textBoxYubinNo.VisibleMark = value; }
		}

		#endregion

		#endregion

		#region 公開メソッド
		/// <summary>
		/// テキストボックスの文字列のすべてを選択状態にする。
		/// </summary>
		public void SelectAll()
		{
			// BeginInvoke posts the selection to the message queue, so it runs after the handler
			// that called SelectAll has returned; this needs this control's handle to exist.
			this.BeginInvoke((Action<MaskedTextBox>)((t) => { t.SelectAll(); }), textBoxYubinNo);
		}
		#endregion

		#region 公開イベント

		/// <summary>
		/// 郵便番号が変更されたときに発生するイベントです。
		/// </summary>
		[Description("郵便番号が変更されたときに発生するイベントです。")]
		public event EventHandler YubinNoChanged;

		/// <summary>
		/// OutPutControl に住所の文字列を出力したときに発生するイベントです。
		/// </summary>
		[Description("OutPutControl に住所の文字列を出力したときに発生するイベントです。")]
		public event SSInputYubinNoConvertedEventHandler YubinNoConverted;

		/// <summary>
		/// OutPutControl に入力した住所から郵便番号を検索したときに発生するイベントです。
		/// </summary>
		[Description("OutPutControl に入力した住所から郵便番号を検索したときに発生するイベントです。")]
		public event SSInputYubinNoSearchedEventHandler YubinNoSearched;

		#endregion

		#region 非公開フィールド
		private bool _showSearchButton = false;
		private bool _searchYubinNo = true;
		/// <summary>
		/// Fixed three slots backing OutPutControl1 to 3. Null slots are skipped by
		/// GetOutPutControlText and SetOutPutControlText.
		/// </summary>
		private Control[] _outPutControls = new Control[3];
		#endregion

		public SSInputYubinNo()
		{
			InitializeComponent();

			// バインディング変更通知イベントハンドラの登録
			this.DataBindings.CollectionChanging += new CollectionChangeEventHandler(DataBindings_CollectionChanging);

			// Seven digits around a hyphen literal, with a blank prompt so unfilled positions read
			// as spaces, which the YubinNo getter strips when testing for empty.
			textBoxYubinNo.PromptChar = ' ';
			textBoxYubinNo.Mask = "000-0000";
		}

		/// <summary>
		/// バインディング プロパティ（YubinNo）変更有無プロパティの初期化
		/// </summary>
		private static void DataBindings_CollectionChanging(object sender, CollectionChangeEventArgs e)
		{
			// Static, so one handler serves every instance. Only YubinNo bindings are tracked, and
			// BindingComplete is removed before being added so a repeated Add never doubles the
			// handler.
			Binding binding = e.Element as Binding;
			if (binding == null)
				return;

			if (binding.PropertyName != "YubinNo")
				return;

			if (e.Action == CollectionChangeAction.Add)
			{
				binding.BindingComplete -= new BindingCompleteEventHandler(YubinNo_BindingComplete);
				binding.BindingComplete += new BindingCompleteEventHandler(YubinNo_BindingComplete);
			}
			if (e.Action == CollectionChangeAction.Remove)
			{
				binding.BindingComplete -= new BindingCompleteEventHandler(YubinNo_BindingComplete);
			}
		}

		#region オーバーライド

		/// <summary>
		/// 使用されているリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
				components.Dispose();
			
			base.Dispose(disposing);
		}

		#endregion

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxYubinNo = new InternalYubinNoTextBox();
			this.buttonSearchDialog = new SSButton();
			this.SuspendLayout();
			// 
			// textBoxYubinNo
			// 
			this.textBoxYubinNo.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBoxYubinNo.Location = new System.Drawing.Point(0, 0);
			this.textBoxYubinNo.Mask = "000-0000";
			this.textBoxYubinNo.Name = "textBoxYubinNo";
			this.textBoxYubinNo.PromptChar = ' ';
			this.textBoxYubinNo.Size = new System.Drawing.Size(72, 19);
			this.textBoxYubinNo.TabIndex = 0;
			this.textBoxYubinNo.VisibleMark = false;
			this.textBoxYubinNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxYubinNo_KeyDown);
			this.textBoxYubinNo.TextChanged += new System.EventHandler(this.textBoxYubinNo_TextChanged);
			// 
			// buttonSearchDialog
			// 
			this.buttonSearchDialog.Font = new System.Drawing.Font("ＭＳ ゴシック", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.buttonSearchDialog.Location = new System.Drawing.Point(80, 0);
			this.buttonSearchDialog.Name = "buttonSearchDialog";
			this.buttonSearchDialog.Size = new System.Drawing.Size(18, 26);
			this.buttonSearchDialog.TabIndex = 1;
			this.buttonSearchDialog.TabStop = false;
			this.buttonSearchDialog.Text = "▼";
			this.buttonSearchDialog.Click += new System.EventHandler(this.buttonSearchDialog_Click);
			// 
			// SSInputYubinNo
			// 
			this.Controls.Add(this.textBoxYubinNo);
			this.Controls.Add(this.buttonSearchDialog);
			this.Name = "SSInputYubinNo";
			this.Size = new System.Drawing.Size(100, 19);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region オーバーライド
		protected override void OnLoad(EventArgs e)
		{
			// Layout is redone at load time in addition to the size, font, border and
			// button-visibility changes that also call AdjustSize.
			AdjustSize();
			buttonSearchDialog.BackColor = SystemColors.Control;
			base.OnLoad(e);
		}
		#endregion

		#region 非公開メソッド

		private void AdjustSize()
		{
			// The text box sets the height. With the button shown and a client width of 100, the
			// box spans 0 to 80 and the button 80 to 100, both as tall as the box, and the control
			// is then resized to that height. That resize re-enters through OnSizeChanged, but the
			// second pass sets the same size, so it stops.
			buttonSearchDialog.Visible = _showSearchButton;
			int searchButtonWidth = _showSearchButton ? 20 : 0;
			textBoxYubinNo.Bounds = new Rectangle(0, 0, this.ClientSize.Width - searchButtonWidth, textBoxYubinNo.Height);
			buttonSearchDialog.Bounds = new Rectangle(this.ClientSize.Width - searchButtonWidth, 0, searchButtonWidth, textBoxYubinNo.Height);
			this.ClientSize = new Size(this.ClientSize.Width, textBoxYubinNo.Height);
		}

		#region コールバック メソッドの呼び出し

		protected void OnYubinNoChanged(EventArgs e)
		{
			if (this.YubinNoChanged != null)
				this.YubinNoChanged(this, e);
		}

		protected void OnYubinNoConverted(SSInputYubinNoConvertedEventArgs e)
		{
			if (this.YubinNoConverted != null)
				this.YubinNoConverted(this, e);
		}

		protected void OnYubinNoSearched(SSInputYubinNoSearchedEventArgs e)
		{
			if (this.YubinNoSearched != null)
				this.YubinNoSearched(this, e);
		}

		#endregion

		#region 変更後チェック

		/// <summary>
		/// _isYubinNoChanged becomes true after a focused edit of the postal code; it gates the
		/// lookup in OnValidating. _isAddressTextChanged plays the same role for the output
		/// controls and gates the search in OutpuControl_Validating.
		/// </summary>
		private bool _isYubinNoChanged = false;
		private bool _isAddressTextChanged = false;

		protected override void OnSizeChanged(EventArgs e)
		{
			AdjustSize();
			base.OnSizeChanged(e);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			AdjustSize();
		}

		private void textBoxYubinNo_TextChanged(object sender, EventArgs e)
		{
			OnYubinNoChanged(e);
			// YubinNoChanged fires for every text change, but the edit flag is set only while this
			// control contains focus.
			if (this.ContainsFocus)
				_isYubinNoChanged = true;
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			// The check runs before base.OnValidating, so a cancellation chosen in a dialog is
			// already in e when Validating subscribers see it.
			if (_isYubinNoChanged)
				DoValidatingAfterModfied(e, null);

			base.OnValidating(e);

            InternalLogCollectHelper.OutputOperationLog("Validating", this, false, e);
        }

		protected override void OnValidated(EventArgs e)
		{
            InternalLogCollectHelper.OutputOperationLog("Validated", this, false);
            base.OnValidated(e);

            // Validated is raised only when Validating was not cancelled. After a cancel the flag
            // therefore stays set, and the lookup runs again on the next attempt.
            _isYubinNoChanged = false;
		}

		private static void YubinNo_BindingComplete(object sender, BindingCompleteEventArgs e)
		{
			if (e.Binding == null)
				return;

			if (e.BindingCompleteState != BindingCompleteState.Success)
				return;

			// ControlUpdate means the data source wrote YubinNo into the control. That value is
			// not a user edit, so the flag is cleared; the static handler finds its instance
			// through Binding.Control.
			if (e.BindingCompleteContext == BindingCompleteContext.ControlUpdate)
			{
				SSInputYubinNo yubinNo = e.Binding.Control as SSInputYubinNo;
				if (yubinNo == null)
					return;

				yubinNo._isYubinNoChanged = false;
			}
		}

		private	void OutputControl_BindingComplete(object sender, BindingCompleteEventArgs e)
		{
			if (e.BindingCompleteState != BindingCompleteState.Success)
				return;

			// A value pushed from the data source into an output control's Text is likewise not
			// treated as a typed address.
			if (e.BindingCompleteContext == BindingCompleteContext.ControlUpdate)
			{
				_isAddressTextChanged = false;
			}
		}

		#endregion

		#region 変更後チェック

		/// <summary>
		/// 郵便番号の変更が確認された時に実行される処理
		/// </summary>
		private void DoValidatingAfterModfied(CancelEventArgs e, SSAddressInfo addressInfo)
		{
			// addressInfo is null for an ordinary validation, in which case the address is looked
			// up from YubinNo; ShowSearchDialog passes the entry the user picked instead.
			bool isCancel = false;
			string addressText = String.Empty;

			// 郵便番号に対応する住所
			if (IsChangeAddressText(addressInfo, out isCancel, out addressText))
			{
				SetOutPutControlText(addressText);
				OnYubinNoConverted(new SSInputYubinNoConvertedEventArgs(YubinNo, addressText));
			}

			// 検証をキャンセルする
			if (isCancel)
				e.Cancel = true;
		}

		private bool IsChangeAddressText(SSAddressInfo addressInfo, out bool isCancel, out string addressText)
		{
			isCancel = false;
			addressText = String.Empty;

			// textBoxYubinNo is typed as the derived box, so this uses SSMaskedTextBox.CanFocus,
			// and a display-only box skips the lookup.
			if (!textBoxYubinNo.CanFocus)
				return false;

			SSAddressInfo[] addressInfos;
			if (addressInfo == null)
			{
				addressInfos = SSYubin.GetAddress(YubinNo);
				if (addressInfos.Length == 0)
				{
					// With no match, an empty code passes silently; a filled code asks the user,
					// and No cancels validation.
					if (YubinNo != String.Empty)
					{
						string message = "入力した郵便番号から住所に変換できません。" + Environment.NewLine + "よろしいですか？";
						if (ShowWarningDialog(message) == DialogResult.No)
							isCancel = true;
					}
					return false;
				}
			}
			else
			{
				addressInfos = new SSAddressInfo[] { addressInfo };
			}

			// One match gives its first AddressTexts entry; several matches give only the first
			// one's PrefectureName.
			addressText = (addressInfos.Length == 1) ? addressInfos[0].AddressTexts[0] : addressInfos[0].PrefectureName;
			string outPutAddressText = GetOutPutControlText(false);
			// Output controls that are all empty are filled without asking.
			if (outPutAddressText == String.Empty)
				return true;

			// An entered address that already begins with the looked-up text, for example "X"
			// against "X 1-2", is kept without a prompt. The comparison is trimmed and ignores
			// case.
			if (outPutAddressText.Trim().StartsWith(addressText.Trim(), StringComparison.OrdinalIgnoreCase))
				return false;

			string message1 = "住所を変更しますか？" + Environment.NewLine + Environment.NewLine + "変更後の住所：" + Environment.NewLine + "　　" + addressText;
			// Yes overwrites the address. No keeps it and lets validation pass. Cancel keeps it
			// and cancels validation.
			DialogResult result = ShowChangeConfirmaDialog(message1);
			if (result == DialogResult.Yes)
			{
				return true;
			}
			else if (result == DialogResult.No)
			{
				return false;
			}
			else
			{
				isCancel = true;
				return false;
			}
		}

		#endregion

		#region [Virtualメソッド] ダイアログ

		/// <summary>
		/// Derived classes may override these to supply their own prompt. Callers act only on Yes
		/// and No, plus Cancel for the change confirmation.
		/// </summary>
		protected virtual DialogResult ShowWarningDialog(string message)
		{
			return MessageBox.Show(message, "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
		}

		protected virtual DialogResult ShowChangeConfirmaDialog(string message)
		{
			return MessageBox.Show(message, "確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		}

		protected virtual DialogResult ShowReverseChangeConfirmaDialog(string message)
		{
			return MessageBox.Show(message, "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		#endregion

		#region OutPutControl 操作

		private string GetOutPutControlText(bool insertSpace)
		{
			// OutPutControl で表示している住所
			StringBuilder outPutAddressText = new StringBuilder();
			for (int i = 0; i < _outPutControls.Length; i++)
			{
				Control outPutControl = _outPutControls[i];
				if (outPutControl != null)
				{
					if (insertSpace)
						outPutAddressText.Append("　");
					outPutAddressText.Append(outPutControl.Text);
				}
			}
			return outPutAddressText.ToString();
		}

		private void SetOutPutControlText(string addressText)
		{
			// doneLength counts the characters already placed, taken from what each control
			// actually holds after trimming, so the next control continues exactly where the
			// previous one stopped.
			int doneLength = 0;
			for (int i = 0; i < _outPutControls.Length; i++)
			{
				Control outPutControl = _outPutControls[i];
				if (outPutControl != null)
				{
					SetOutPutControlText(addressText, outPutControl, doneLength);
					doneLength += outPutControl.Text.Length;
				}
			}
		}

		private void SetOutPutControlText(string addressText, Control aControl, int doneLength)
		{
            // A control that is neither a TextBox nor a ComboBox keeps maxLength 0, and the whole
            // remainder is written into it.
            int maxLength = 0;
            if (aControl is TextBox)
            {
                maxLength = (aControl as TextBox).MaxLength;
            }
            else if (aControl is ComboBox)
            {
                maxLength = (aControl as ComboBox).MaxLength;
            }

			// The piece is clamped to the remaining text: for an address of length 20, doneLength
			// 8 and MaxLength 32767, maxLength becomes 12.
			if (doneLength + maxLength > addressText.Length)
				maxLength = addressText.Length - doneLength;

			string outPutText;
			// Once the whole address is placed, later controls are cleared.
			if (doneLength >= addressText.Length)
				outPutText = String.Empty;
			else if (maxLength > 0)
				outPutText = addressText.Substring(doneLength, maxLength);
			else
				outPutText = addressText.Substring(doneLength);

			aControl.Text = outPutText;

			if (aControl.Text != String.Empty)
			{
				// breakPos is the index of the last character written. If GetNumTextInfo reports a
				// span with Start <= breakPos < End, the text is cut back to Start so the span
				// moves whole into the next control. For example, with 8 characters written and a
				// span of 6 to 9, the control keeps 6 and the next control starts at index 6.
				int breakPos = doneLength + aControl.Text.Length - 1;
				InternalYubinUtil.NumTextInfo info = InternalYubinUtil.GetNumTextInfo(addressText, breakPos);
				if (info != null && (info.Start <= breakPos) && (breakPos < info.End))
				{
					aControl.Text = aControl.Text.Substring(0, info.Start - doneLength);
				}
			}
		}

		#endregion

		#region 住所絞込み検索

		private void textBoxYubinNo_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys already consumed elsewhere are ignored. Down opens the dialog through
			// PerformClick, so it takes the same path as a click, and Handled stops the box acting
			// on the key.
			if (e.Handled)
				return;

			// 下キー押下
			if ((e.KeyCode == Keys.Down) && ShowSearchButton)
			{
				buttonSearchDialog.PerformClick();
				e.Handled = true;
			}
		}

		private void buttonSearchDialog_Click(object sender, EventArgs e)
		{
			ShowSearchDialog();
		}

		internal DialogResult ShowSearchDialog()
		{
			// The button stays disabled while the modal dialog is open. The finally block
			// re-enables it and returns focus to the box when possible, whatever the result or any
			// exception.
			buttonSearchDialog.Enabled = false;
			try
			{
				using (InternalYubinDialog form = new InternalYubinDialog())
				{
					SSAddressInfo addressInfo;
					DialogResult result = form.Execute(textBoxYubinNo.Text, textBoxYubinNo, out addressInfo);
					// OKの場合は、以下の処理を実行する。
					if (result == DialogResult.OK)
					{
						// The picked code is written first, so YubinNo matches addressInfo when
						// YubinNoConverted is raised. The CancelEventArgs is local, so a Cancel
						// answer only skips the address update.
						textBoxYubinNo.Text = addressInfo.YubinNo;
						DoValidatingAfterModfied(new CancelEventArgs(false), addressInfo);
					}
					return result;
				}
			}
			finally
			{
				buttonSearchDialog.Enabled = true;
				if (textBoxYubinNo.CanFocus)
					textBoxYubinNo.Focus();
			}
		}

		#endregion

		#region OutPutControl イベントの登録

		private void WireOutputControlEvents(Control aControl, Control oldControl)
		{
			// Reassigning the same control unhooks and then rehooks it, so its handlers never
			// double.
			if (oldControl != null)
				UnWireOutputControlEvents(oldControl);

			if (aControl != null)
				WireOutputControlEvents(aControl);
		}

		/// <summary>
		/// OutPutControl のイベントを登録します。
		/// </summary>
		/// <param name="aControl">OutPutControl のコントロール</param>
		private void WireOutputControlEvents(Control aControl)
		{
			// Control
			aControl.Validating += new CancelEventHandler(OutpuControl_Validating);
			aControl.TextChanged += new EventHandler(aControl_TextChanged);
			aControl.Validated += new EventHandler(aControl_Validated);

			// Text プロパティのバインディング追加・削除の通知を受け取る（二重登録を避けるため解除してから登録する）
			aControl.DataBindings.CollectionChanging -= new CollectionChangeEventHandler(OutputControlDataBindings_CollectionChanging);
			aControl.DataBindings.CollectionChanging += new CollectionChangeEventHandler(OutputControlDataBindings_CollectionChanging);

			// 既に Text プロパティがバインドされている場合は、BindingComplete を登録する
			Binding dataBinding = aControl.DataBindings["Text"];
			if (dataBinding != null)
			{
				dataBinding.BindingComplete -= new BindingCompleteEventHandler(OutputControl_BindingComplete);
				dataBinding.BindingComplete += new BindingCompleteEventHandler(OutputControl_BindingComplete);
			}
		}

		private void UnWireOutputControlEvents(Control oldControl)
		{
			// Mirrors WireOutputControlEvents, including the BindingComplete handler on an
			// existing Text binding.
			oldControl.Validating -= new CancelEventHandler(OutpuControl_Validating);
			oldControl.TextChanged -= new EventHandler(aControl_TextChanged);
			oldControl.Validated -= new EventHandler(aControl_Validated);
			oldControl.DataBindings.CollectionChanging -= new CollectionChangeEventHandler(OutputControlDataBindings_CollectionChanging);

			Binding dataBinding = oldControl.DataBindings["Text"];
			if (dataBinding != null)
			{
				dataBinding.BindingComplete -= new BindingCompleteEventHandler(OutputControl_BindingComplete);
			}
		}
		#endregion

		#region OutPutControl の操作

		/// <summary>
		/// OutputControl_BindingComplete を実行するための、バインディング プロパティ（Text）が
		/// 追加された時に発動するイベント
		/// </summary>
		private void OutputControlDataBindings_CollectionChanging(object sender, CollectionChangeEventArgs e)
		{
			Binding binding = e.Element as Binding;
			if (binding == null)
				return;

			// Only Text bindings matter, because the address is read from and written to Text.
			if (binding.PropertyName != "Text")
				return;

			if (e.Action == CollectionChangeAction.Add)
			{
				binding.BindingComplete -= new BindingCompleteEventHandler(OutputControl_BindingComplete);
				binding.BindingComplete += new BindingCompleteEventHandler(OutputControl_BindingComplete);
			}
			if (e.Action == CollectionChangeAction.Remove)
			{
				binding.BindingComplete -= new BindingCompleteEventHandler(OutputControl_BindingComplete);
			}
		}

		/// <summary>
		/// OutPutControl の変更有無フラグを設定します。
		/// </summary>
		private void aControl_TextChanged(object sender, EventArgs e)
		{
			Control aControl = sender as Control;
			// Only changes made while the sending control itself has focus count as a typed
			// address.
			if (aControl != null && aControl.Focused)
				_isAddressTextChanged = true;
		}

		/// <summary>
		/// OutPutControl の Validating イベント
		/// </summary>
		private void OutpuControl_Validating(object sender, CancelEventArgs e)
		{

			// The search runs only when it is enabled, the active control is none of the output
			// controls, and an address was typed. Moving between output controls therefore defers
			// the lookup until the group is left.
			if (!_searchYubinNo)
				return;

			if (!IsOutsideAddress())
				return;

			if (!_isAddressTextChanged)
				return;

			DoValidatingAfterAddressModified(sender, e);
		}
		private void aControl_Validated(object sender, EventArgs e)
		{
			// The flag survives moves within the output controls, so the lookup still happens when
			// focus leaves the group.
			if (IsOutsideAddress())
				_isAddressTextChanged = false;
		}

		/// <summary>
		/// フォームのアクティブコントロールが OutPutControl 以外かどうかを判定します。
		/// </summary>
		private bool IsOutsideAddress()
		{
			// Without a form, the address counts as still being edited, so no lookup runs.
			Form form = this.FindForm();
			if (form == null)
				return false;

			// outputControl の入力を判定する。
			foreach (Control outputControl in _outPutControls)
			{
				// OutPutControl が入力されている場合、なにもしない
				if (form.ActiveControl == outputControl)
					return false;
			}

			return true;
		}

		#endregion

		#region 変更後チェック

		/// <summary>
		/// OutPutControl 変更有無プロパティが true になった際に発動するイベント
		/// </summary>
		private void DoValidatingAfterAddressModified(object sender, CancelEventArgs e)
		{
			bool isCancel = false;
			string yubinNo = String.Empty;

			// OutPutControl に入力された住所
			string addressText = GetOutPutControlText(true);

			// 住所が郵便番号に変更された場合の処理
			if (IsChangeYubinNo(sender, addressText, out isCancel, out yubinNo))
			{
				// Setting the code raises YubinNoChanged. The event data carries the address
				// without the inserted spaces.
				textBoxYubinNo.Text = yubinNo;
				OnYubinNoSearched(new SSInputYubinNoSearchedEventArgs(yubinNo, GetOutPutControlText(false)));	// false：スペースを含まない
			}

			// 検証をキャンセルする
			if (isCancel)
				e.Cancel = true;
		}

		private bool IsChangeYubinNo(object sender, string addressText, out bool isCancel, out string yubinNo)
		{
			isCancel = false;
			yubinNo = String.Empty;

			Control aControl = sender as Control;
			// The sender is the output control being validated; one that cannot take focus skips
			// the search.
			if ((aControl == null) || !aControl.CanFocus)
				return false;

			string newYubinNo = String.Empty;

			// 住所に対応する郵便番号を取得する。
			if (!GetNewYubinNo(addressText, YubinNo, out newYubinNo))
			{
				// newYubinNo equals the current code when that code was among the candidates, and
				// is empty otherwise. An empty code with no candidates or with ambiguous ones
				// therefore also passes silently. In every other failure the user is asked, and No
				// cancels validation.
				if (YubinNo == newYubinNo)
					return false;

				string message = "入力した住所から郵便番号を変換できません。" + Environment.NewLine + "よろしいですか？";
				DialogResult result = ShowReverseChangeConfirmaDialog(message);
				if (result == DialogResult.Yes)
				{
					return false;
				}
				else
				{
					isCancel = true;
					return false;
				}
			}

			yubinNo = newYubinNo;
			// An empty code is filled without asking; otherwise Yes, No and Cancel act as in
			// IsChangeAddressText.
			if (YubinNo == String.Empty)
				return true;

			string message1 = "郵便番号を変更しますか？" + Environment.NewLine + Environment.NewLine + "変更後の郵便番号：" + Environment.NewLine + "　　〒" + yubinNo;
			DialogResult result1 = ShowChangeConfirmaDialog(message1);
			if (result1 == DialogResult.Yes)
			{
				return true;
			}
			else if (result1 == DialogResult.No)
			{
				return false;
			}
			else
			{
				isCancel = true;
				return false;
			}
		}

		private bool GetNewYubinNo(string addressText, string currentYubinNo, out string yubinNo)
		{
			yubinNo = String.Empty;

			// 入力した住所から郵便番号を取得する。
			SSAddressInfo[] addressInfos = SSYubin.FindByAddressText(addressText.Trim());
			if (addressInfos.Length == 0)
				return false;

			string prefectureYubinNo = String.Empty;
			int count = 0;
			// A candidate equal to the current code keeps that code unchanged. Otherwise exactly
			// one candidate with IsJigyosyo false is required: A (false) and B (true) give A,
			// while A and C, both false, give no result.
			foreach (SSAddressInfo addressInfo in addressInfos)
			{
				if (currentYubinNo == addressInfo.YubinNo)
				{
					yubinNo = currentYubinNo; // 現在の郵便番号が候補に含まれる場合は変更しない。
					return false;
				}

				// 事業所以外の郵便番号を取得する。（候補が複数ある場合は特定できない）
				if (!addressInfo.IsJigyosyo)
				{
					prefectureYubinNo = addressInfo.YubinNo;
					count++;

					if (count > 1)
						return false;
				}
			}
			if (count != 1)
				return false;

			yubinNo = prefectureYubinNo;
			return true;
		}

		#endregion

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

		#endregion
	}

	#region イベントデリゲート

	/// <summary>
	/// SSInputYubinNoConverted イベント用のデータを格納するクラスです。
	/// </summary>
	public class SSInputYubinNoConvertedEventArgs
	{
		/// <summary>
		/// Passed to YubinNoConverted: the postal code and the looked-up address text before it was
		/// split across the output controls.
		/// </summary>
		private string _yubinNo;
		private string _addressText;
		public SSInputYubinNoConvertedEventArgs(string yubinNo, string addressText)
		{
			_yubinNo = yubinNo;
			_addressText = addressText;
		}
		public string YubinNo
		{
			get { return _yubinNo; }
		}
		public string AddressText
		{
			get { return _addressText; }
		}
	}

	/// <summary>
	/// SSInputYubinNoSearched イベント用のデータを格納するクラスです。
	/// </summary>
	public class SSInputYubinNoSearchedEventArgs
	{
		/// <summary>
		/// Passed to YubinNoSearched: the postal code found and the output controls' text
		/// concatenated without spaces.
		/// </summary>
		private string _yubinNo;
		private string _addressText;
		public SSInputYubinNoSearchedEventArgs(string yubinNo, string addressText)
		{
			_yubinNo = yubinNo;
			_addressText = addressText;
		}
		public string YubinNo
		{
			get { return _yubinNo; }
		}
		public string AddressText
		{
			get { return _addressText; }
		}
	}

	#endregion
}
