namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// コントロールが処理するWindowsメッセージの定数です。
	/// </summary>
	internal static class SSWindowsMessage
	{
		/// <summary>キーが押された。</summary>
		public const int WM_KEYDOWN = 0x0100;
		/// <summary>キーが離された。</summary>
		public const int WM_KEYUP = 0x0101;
		/// <summary>左ボタンが押された。</summary>
		public const int WM_LBUTTONDOWN = 0x0201;
		/// <summary>左ボタンが離された。</summary>
		public const int WM_LBUTTONUP = 0x0202;
		/// <summary>右ボタンが押された。</summary>
		public const int WM_RBUTTONDOWN = 0x0204;
		/// <summary>中ボタンが押された。</summary>
		public const int WM_MBUTTONDOWN = 0x0207;
	}
}
