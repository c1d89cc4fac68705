namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// テキストボックス（エディットコントロール）が使用するWindowsメッセージとワードブレイクの定数です。
	/// </summary>
	internal static class SSConst
	{
		/// <summary>書式矩形を設定する。</summary>
		public const int EM_SETRECT = 0x00B3;
		/// <summary>ソフト改行の挿入を設定する。</summary>
		public const int EM_FMTLINES = 0x00C8;
		/// <summary>左右の余白を設定する。</summary>
		public const int EM_SETMARGINS = 0x00D3;
		/// <summary>左右の余白を取得する。</summary>
		public const int EM_GETMARGINS = 0x00D4;
		/// <summary>貼り付け。</summary>
		public const int WM_PASTE = 0x0302;
		/// <summary>ワードブレイク：左側の区切りを探す。</summary>
		public const int WB_LEFT = 0;
		/// <summary>ワードブレイク：区切り文字かを調べる。</summary>
		public const int WB_ISDELIMITER = 2;
	}
}
