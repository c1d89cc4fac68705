namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// ACMessageDialog の戻り値を示します。
	/// </summary>
	public enum ACMessageDialogResult
	{
		/// <summary>
		/// 結果なし（Esc キーまたは×ボタンで閉じた）
		/// </summary>
		None = 0,
		/// <summary>
		/// ＯＫ
		/// </summary>
		OK,
		/// <summary>
		/// はい
		/// </summary>
		Yes,
		/// <summary>
		/// いいえ
		/// </summary>
		No,
		/// <summary>
		/// 無視
		/// </summary>
		Ignore,
		/// <summary>
		/// すべて
		/// </summary>
		All,
		/// <summary>
		/// 中止
		/// </summary>
		Abort,
		/// <summary>
		/// 再試行
		/// </summary>
		Retry,
		/// <summary>
		/// 再入力
		/// </summary>
		ReInput,
		/// <summary>
		/// 閉じる
		/// </summary>
		Close,
		/// <summary>
		/// 続行
		/// </summary>
		Continue,
		/// <summary>
		/// キャンセル
		/// </summary>
		Cancel
	}
}
