namespace SELROTEC.ACLibrary.Util
{
	/// <summary>
	/// 文字列の組版（禁則処理）に関する定数です。
	/// </summary>
	public static class SSText
	{
		/// <summary>行末禁則文字（行の末尾に置いてはならない文字）。</summary>
		public const string DenyLast = "([{<｢（［｛〔〈《「『【＜‘“";
	}
}
