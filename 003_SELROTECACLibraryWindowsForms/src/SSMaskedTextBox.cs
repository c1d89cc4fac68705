/*
 * Extends MaskedTextBox with a display-only mode. When DisplayOnly is set, the box leaves the tab
 * order, shows an arrow cursor, passes focus on, refuses Select and Focus, and drops mouse-button
 * and key messages in WndProc. ParentDisplayOnly is kept in step through
 * SSDisplayOnlyParentControlUtils. InternalYubinNoTextBox adds a switch that puts a postal mark
 * literal at the front of the mask.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// 入力を表示用の文字列形式と入力用の文字列形式に分けることのできるコントロールを表します。
	/// </summary>
	[ToolboxBitmap(typeof(MaskedTextBox))]
	public class SSMaskedTextBox : MaskedTextBox, SSIDisplayOnlyControl
	{
		#region 公開プロパティ

		/// <summary>
		/// この SSMaskedTextBox の情報表示専用フラグを取得および設定する
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DisplayOnly
		{
			get { return _displayOnly; }
			set
			{
				SetStyle(ControlStyles.Selectable, !value);	// Tabオーダーでフォーカスを持たないようにしていやす
				_displayOnly = value;
				Cursor = value ? Cursors.Arrow : Cursors.IBeam;	// 情報表示専用の場合は矢印カーソルにする。

				// 情報表示専用になった時、フォーカスを持っていれば次のコントロールへ移動する
				if (value)
				{
					SSDisplayOnlyControlUtils.SelectNextIfFocused(this);
				}

				// 情報表示専用が true の場合、Parent もすべてに情報表示専用が書かれていないといけない
				if (DisplayOnly && !SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly)
				{
					// Setting true clears ParentDisplayOnly unless
					// SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly is set; setting
					// false restores it to true.
					this.ParentDisplayOnly = false;
					return;
				}

				// 情報表示専用が false の場合は、ParentDisplayOnly を true に戻す
				if (DisplayOnly == false)
				{
					this.ParentDisplayOnly = true;
				}
			}
		}

		/// <summary>
		/// 自身および親にすでに情報表示専用がセットされているかどうか。
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.Browsable(false)]
		public bool ParentDisplayOnly
		{
			get { return _parentDisplayOnly; }
			set { _parentDisplayOnly = value; }
		}

		/// <summary>
		/// Hides the base member, so the DisplayOnly check applies only to calls made through this
		/// type or a subclass, as SSInputYubinNo's calls on its text box are.
		/// </summary>
		public bool CanFocus
		{
			get { return (this.DisplayOnly == false && base.CanFocus); }
		}

		public new bool Focus()
		{
			return (this.DisplayOnly == false && base.Focus());
		}
		#endregion

		#region 非公開フィールド

		private bool _parentDisplayOnly = true; // trueはダミー
		private bool _displayOnly;
		private int _saveMsg = 0;

		#endregion
		#region Windows フォーム デザイナで生成されたコード

		private System.ComponentModel.IContainer components;

		#endregion

		public SSMaskedTextBox()
		{
			InitializeComponent();

		}
		public SSMaskedTextBox(System.ComponentModel.MaskedTextProvider maskedTextProvider)
			: base(maskedTextProvider)
		{
			InitializeComponent();
		}
		public SSMaskedTextBox(string mask)
			: base(mask)
		{
			InitializeComponent();
		}
		public SSMaskedTextBox(System.ComponentModel.IContainer container)
		{
			InitializeComponent();
		}

		#region オーバーライド

		/// <summary>
		/// 表示専用
		/// 
		/// WM_LBUTTONDOWN		0x0201
		/// WM_LBUTTONUP		0x0202
		/// WM_RBUTTONDOWN		0x0204
		/// WM_MBUTTONDOWN		0x0207
		/// WM_KEYDOWN			0x0100
		/// WM_KEYUP			0x0101
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (this.DisplayOnly)
			{
				if (m.Msg == (int)SSWindowsMessage.WM_LBUTTONDOWN ||
					m.Msg == (int)SSWindowsMessage.WM_LBUTTONUP ||
					m.Msg == (int)SSWindowsMessage.WM_RBUTTONDOWN ||
					m.Msg == (int)SSWindowsMessage.WM_MBUTTONDOWN ||
					m.Msg == (int)SSWindowsMessage.WM_KEYDOWN ||		// 入力可能コントロールへのキー操作ができないようにするために、
					m.Msg == (int)SSWindowsMessage.WM_KEYUP )			// キーダウンとキーアップを抑止する。
				{
					// The listed messages are swallowed, except a WM_LBUTTONUP whose previously
					// recorded listed message was also WM_LBUTTONUP. A down-up click records down
					// then up and drops both; a further up then reaches the base.
					if (this._saveMsg != m.Msg || m.Msg != (int)SSWindowsMessage.WM_LBUTTONUP)
					{
						_saveMsg = m.Msg;
						return;
					}

					_saveMsg = m.Msg;
				}
			}

			base.WndProc(ref m);
		}


		protected override void Select(bool directed, bool forward)
		{
			// ユーザーからのフォーカスの奪取を抑止する。
			if (this.DisplayOnly)
				return;

			base.Select(directed, forward);
		}
		#endregion

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
		#region オーバーライド

		/// <summary>
		/// 使用されているリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion
	}


	internal class InternalYubinNoTextBox : SSMaskedTextBox
	{
		private bool _visibleMark = false;
		public bool VisibleMark
		{
			get { return _visibleMark; }

			set
			{
				_visibleMark = value;
				// The mark is a mask literal, so it appears in Text, and SSInputYubinNo.YubinNo
				// strips it.
				this.Mask = _visibleMark ? "〒000-0000" : "000-0000";
			}
		}
	}
}
