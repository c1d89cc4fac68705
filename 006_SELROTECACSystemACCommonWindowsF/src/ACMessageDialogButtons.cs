namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// ACMessageDialog に表示するボタンを指定します。値の順にボタンが並びます。
	/// </summary>
	[System.Flags]
	public enum ACMessageDialogButtons
	{
		/// <summary>
		/// ボタンなし
		/// </summary>
		None = 0,
		/// <summary>
		/// はい
		/// </summary>
		Yes = 0x0001,
		/// <summary>
		/// ＯＫ
		/// </summary>
		OK = 0x0002,
		/// <summary>
		/// いいえ（F9）
		/// </summary>
		No = 0x0004,
		/// <summary>
		/// 無視
		/// </summary>
		Ignore = 0x0008,
		/// <summary>
		/// すべて
		/// </summary>
		All = 0x0010,
		/// <summary>
		/// 中止
		/// </summary>
		Abort = 0x0020,
		/// <summary>
		/// 再試行
		/// </summary>
		Retry = 0x0040,
		/// <summary>
		/// 再入力
		/// </summary>
		ReInput = 0x0080,
		/// <summary>
		/// 閉じる
		/// </summary>
		Close = 0x0100,
		/// <summary>
		/// 続行
		/// </summary>
		Continue = 0x0200,
		/// <summary>
		/// キャンセル
		/// </summary>
		Cancel = 0x0400,
		/// <summary>
		/// ヘルプ
		/// </summary>
		Help = 0x0800
	}
}
