namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// ACMessageDialog に表示するアイコンの種類を指定します。
	/// </summary>
	public enum ACMessageDialogIcon
	{
		/// <summary>
		/// アイコンなし
		/// </summary>
		None = 0,
		/// <summary>
		/// 情報
		/// </summary>
		Information,
		/// <summary>
		/// 問い合わせ
		/// </summary>
		Question,
		/// <summary>
		/// 警告
		/// </summary>
		Warning,
		/// <summary>
		/// エラー
		/// </summary>
		Error
	}
}
