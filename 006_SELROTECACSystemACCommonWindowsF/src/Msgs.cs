namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// ウィンドウメッセージの番号です。
	/// </summary>
	internal static class Msgs
	{
		/// <summary>ウィンドウを閉じます。</summary>
		public const uint WM_CLOSE = 0x0010;
		/// <summary>ウィンドウの非クライアント領域が破棄されます。</summary>
		public const uint WM_NCDESTROY = 0x0082;
		/// <summary>ダイアログを初期化します。</summary>
		public const uint WM_INITDIALOG = 0x0110;
	}
}
