/*
 * Reshapes a text box's caret to match the shared insert/overwrite edit mode. The constructor
 * hooks the box's GotFocus event and the static SSEditMode.EditModeChange event to one handler,
 * which creates and shows a new caret. Dispose unhooks both.
 */
using System;
using System.Runtime.InteropServices;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// テキストボックスのキャレットを入力モード（挿入/上書き）に合わせて切り替えます。
	/// </summary>
	internal class SSCaret : IDisposable
	{
		/// <summary>対象のテキストボックス。</summary>
		private SSTextBox _textBox;

		/// <summary>SSCaret クラスの新しいインスタンスを初期化します。</summary>
		/// <param name="textBox">対象のテキストボックス</param>
		public SSCaret(SSTextBox textBox)
		{
			_textBox = textBox;
			_textBox.GotFocus += new EventHandler(this.OnChange);
			SSEditMode.EditModeChange += new EventHandler(this.OnChange);
		}

		/// <summary>フォーカス取得時と入力モード変更時に、キャレットの形を作り直します。</summary>
		private void OnChange(object sender, EventArgs e)
		{
			// A mode change reaches every subscribed SSCaret, but only the focused box with a
			// window handle gets a new caret.
			if (_textBox == null || !_textBox.IsHandleCreated || !_textBox.Focused)
			{
				return;
			}
			// 挿入モードは細いキャレット、上書きモードは文字幅のキャレット
			int width = SSEditMode.EnableInsert ? 1 : Math.Max(1, _textBox.Font.Height / 2);
			// With a Font.Height of 12, the overwrite caret is 6 pixels wide, and the floor of 1
			// covers very small fonts.
			if (UnsafeNativeMethods.CreateCaret(new HandleRef(_textBox, _textBox.Handle), IntPtr.Zero, width, _textBox.Font.Height))
			{
				UnsafeNativeMethods.ShowCaret(new HandleRef(_textBox, _textBox.Handle));
			}
		}

		/// <summary>テキストボックスとイベントへの参照を解放します。</summary>
		public void Dispose()
		{
			if (_textBox != null)
			{
				// Removal matches on target and method; until then the static event keeps this
				// object and its text box reachable.
				_textBox.GotFocus -= new EventHandler(this.OnChange);
				SSEditMode.EditModeChange -= new EventHandler(this.OnChange);
				_textBox = null;
			}
		}
	}
}
