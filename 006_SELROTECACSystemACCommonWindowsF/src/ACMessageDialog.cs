/*
 * Holds the settings of a message box as a component the designer can edit, and shows them through
 * a new ACMessageDialogForm on each ShowDialog call. The properties only store values and nothing
 * reads them until ShowDialog. ShowDialog copies the control box, top-most and start position
 * settings onto the form, then passes the component itself to Execute, where the form reads the
 * rest. The form is disposed when ShowDialog returns, so one component can be shown many times.
 * The form's Help button calls back into PerformHelpClick to raise HelpRequest while the dialog
 * stays open.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// 標準化された ACMessageDialog を提供するダイアログボックスとして使用させます。
	/// </summary>
	public class ACMessageDialog : System.ComponentModel.Component
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Adding itself to the container lets that container dispose this component together with
		/// everything else it holds.
		/// </summary>
		public ACMessageDialog(System.ComponentModel.IContainer container)
		{
			///
			/// Windows.Forms クラス コンポジション デザイナ サポートに必要です。
			///
			container.Add(this);
			InitializeComponent();
		}

		public ACMessageDialog()
		{
			///
			/// Windows.Forms クラス コンポジション デザイナ サポートに必要です。
			///
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the internal container is released here; the dialog form is created and
			// disposed inside each ShowDialog call, so none is kept between calls.
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// 
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容は
		///             コード エディタで変更したりしないでください。
		/// 
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// The DefaultValue attributes tell the designer which values need no generated code and
		/// what Reset restores, so each should match its backing field's initializer, as OK does
		/// here.
		/// </summary>
		[
		DefaultValue(ACMessageDialogButtons.OK),	
		Description("メッセージボックスに表示されるボタンを取得または設定します")
		]
		public ACMessageDialogButtons Buttons
		{
			set
			{
				this._buttons = value;
			}
			get
			{
				return this._buttons;
			}
		}
		private ACMessageDialogButtons _buttons = ACMessageDialogButtons.OK;

		[
		Description("メッセージボックスの既定のボタンを取得または設定します"),
		DefaultValue(ACMessageDialogButtons.None)
		]
		public ACMessageDialogButtons DefaultButton
		{
			set
			{
				this._defalutButton = value;
			}
			get
			{
				return this._defalutButton;
			}
		}
		private ACMessageDialogButtons _defalutButton;

		[
		Description("メッセージボックスの文字色を取得または設定します"),
		DefaultValue(typeof(Color), "ControlText")
		]
		public Color ForeColor
		{
			set
			{
				this._foreColor = value;
			}
			get
			{
				return this._foreColor;
			}
		}
		private Color _foreColor = SystemColors.ControlText;

		[
		DefaultValue(typeof(Color), "Control"),
		Description("メッセージボックスの背景色を取得または設定します")
		]
		public Color BackColor
		{
			set
			{
				this._backColor = value;
			}
			get
			{
				return this._backColor;
			}
		}
		private Color _backColor = SystemColors.Control;

		[
		DefaultValue(ACMessageDialogIcon.None),
		Description("メッセージボックスに表示されるアイコンの種類を取得または設定します")		
		]
		public ACMessageDialogIcon IconType
		{
			set
			{
				this._iconType = value;
			}
			get
			{
				return this._iconType;
			}
		}
		private ACMessageDialogIcon _iconType;
		
		[
		Description("メッセージボックスのタイトルバーに表示されるテキストを取得または設定します"),
		DefaultValue(""),
		]
		public string Title
		{
			set
			{
				this._title = value;
			}
			get
			{
				return this._title;
			}
		}
		private string _title = string.Empty;

		/// <summary>
		/// The multiline editor lets a message with line breaks be typed in the property grid; the
		/// form's label grows with the text because its AutoSize is on.
		/// </summary>
		[
		Description("メッセージボックスに表示されるテキストを取得または設定します"),
		DefaultValue(""),
		Editor(
			"System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
			typeof(System.Drawing.Design.UITypeEditor))
		]
		public string Text
		{
			set
			{
				this._text = value;
			}
			get
			{
				return this._text;
			}
		}
		private string _text = string.Empty;
		
		/// <summary>
		/// Shown on the form in square brackets, followed by the error code when ErrorCode is above
		/// zero; an empty name leaves only the code part.
		/// </summary>
		[
		Description("メッセージボックスの右下に表示されるシステム名称を取得または設定します"),
		DefaultValue("")
		]
		public string SystemName
		{
			set
			{
				this._sytemName = value;
			}
			get
			{
				return this._sytemName;
			}
		}
		private string _sytemName = string.Empty;
	
		/// <summary>
		/// Zero or negative values are not shown; a positive value is padded to four digits, so 42
		/// appears as 0042.
		/// </summary>
		[
		DefaultValue(0),
		Description("メッセージボックスの右下に表示されるエラーコードを取得または設定します")		
		]
		public int ErrorCode
		{
			set
			{
				this._errorCode = value;
			}
			get
			{
				return this._errorCode;
			}
		}
		private int _errorCode;

		[
		DefaultValue(true),
		Description("メッセージボックスの右上の×ボタンの表示を取得または設定します。"),
		Browsable(true)
		]
		public bool ControlBox
		{
			set
			{
				this._controlBox = value;
			}
			get
			{
				return this._controlBox;
			}
		}
		private bool _controlBox = true;

		[
		Description("メッセージボックスを最上位フォームとして表示するかどうかを示す値を取得または設定します。"),
		DefaultValue(false),
		Browsable(true)
		]
		public bool TopMost
		{
			set
			{
				this._topMost = value;
			}
			get
			{
				return this._topMost;
			}
		}
		private bool _topMost = false;

		[
		Browsable(true),
		Description("メッセージボックスの開始位置を取得または設定します。"),
		DefaultValue(ACMessageDialogStartPosition.CenterScreen)
		]
		public ACMessageDialogStartPosition StartPosition
		{
			set
			{
				this._startPosition = value;
			}
			get
			{
				return this._startPosition;
			}
		}
		private ACMessageDialogStartPosition _startPosition = ACMessageDialogStartPosition.CenterScreen;

		/// <summary>
		/// Used only when StartPosition is Manual; for the two centring positions SetStartPosition
		/// never copies it to the form.
		/// </summary>
		[
		Description("メッセージボックスの表示位置を取得または設定します。"),
		Browsable(true),
		DefaultValue(typeof(Point), "0,0")
		]
		public Point Location
		{
			set
			{
				this._location = value;
			}
			get
			{
				return this._location;
			}
		}
		private Point _location = Point.Empty;

		/// <summary>
		/// メッセージボックスを指定した所有者のウィンドウを親ウィンドウにして表示
		/// </summary>
		/// <param name="owner">親ウィンドウとなる所有者のウィンドウを表す <see cref="IWin32Window">IWin32Window</see> の実装</param>
		/// <returns><see cref="ACMessageDialogResult"/> の値のうちの一つ。常に取得されます。</returns>
		public ACMessageDialogResult ShowDialog(IWin32Window owner)
		{
			// The using block disposes the form after Execute returns; the result is a plain enum
			// value, so nothing of the form is needed afterwards.
			using (ACMessageDialogForm frm = new ACMessageDialogForm())
			{
				//ｺﾝﾄﾛｰﾙﾎﾞｯｸｽ表示
				frm.ControlBox = this._controlBox;
				//最上位表示
				frm.TopMost = this._topMost;
				//開始位置を設定
				this.SetStartPosition(frm);
				return frm.Execute(this, owner);
			}
		}
		
		/// <summary>
		/// Maps the component's start position onto the form; a value outside the three cases
		/// leaves the form's own StartPosition unchanged.
		/// </summary>
		private void SetStartPosition(ACMessageDialogForm form)
		{
			switch (this.StartPosition) 
			{
				case ACMessageDialogStartPosition.Manual:
					form.StartPosition	= System.Windows.Forms.FormStartPosition.Manual;
					form.Location		= this.Location;
					break;
				case ACMessageDialogStartPosition.CenterScreen:
					form.StartPosition	= System.Windows.Forms.FormStartPosition.CenterScreen;
					break;
				case ACMessageDialogStartPosition.CenterParent:
					form.StartPosition	= System.Windows.Forms.FormStartPosition.CenterParent;
					break;
			}
		}


		/// <overloads>メッセージ ボックスを表示します。</overloads>
		/// <summary>
		/// メッセージ ボックスを表示
		/// </summary>
		/// <returns><see cref="ACMessageDialogResult"/> の値のうちの一つ。常に取得されます。</returns>
		public ACMessageDialogResult ShowDialog()
		{
			return this.ShowDialog(null);
		}

		/// <summary>
		/// ﾍﾙﾌﾟ(H)ボタンをクリックしたときの動作を実行
		/// </summary>
		public void PerformHelpClick()
		{
			// Called by the form's Help button, so HelpRequest handlers run while the modal dialog
			// is still open, and the dialog result is not changed.
			this.OnHelpRequest(EventArgs.Empty);
		}

		#region HelpRequest

		[Description("ﾍﾙﾌﾟ(H) ボタンがクリックされたときに発生するイベントです")]
		public event System.EventHandler HelpRequest;

		/// <summary>
		/// <b>HelpRequest</b> イベントを発生させます
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected virtual void OnHelpRequest(System.EventArgs e) 
		{
			// With no subscribers the Help button does nothing.
			if(HelpRequest!=null) 
			{
				HelpRequest(this,e);
			}
		}
		#endregion
	}
}
