/*
 * Wraps an input context from ImmGetContext so that it is handed back through ImmReleaseContext
 * when disposed or finalized.
 */
using System;
using Microsoft.Win32.SafeHandles;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// ウィンドウの入力コンテキスト (ImmGetContext) です。破棄時に ImmReleaseContext します。
	/// </summary>
	internal sealed class InputMethodContextHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		/// <summary>
		/// Kept because ImmReleaseContext needs the same window that the context was taken from.
		/// </summary>
		private readonly IntPtr _hwnd;

		/// <summary>
		/// 指定したウィンドウの入力コンテキストを取得します。
		/// </summary>
		/// <param name="hwnd">ウィンドウハンドル</param>
		public InputMethodContextHandle(IntPtr hwnd) : base(true)
		{
			this._hwnd = hwnd;
			// A zero context leaves the handle invalid, so no release is attempted.
			this.SetHandle(UnsafeNativeMethods.ImmGetContext(hwnd));
		}

		protected override bool ReleaseHandle()
		{
			return UnsafeNativeMethods.ImmReleaseContext(this._hwnd, this.handle);
		}
	}
}
