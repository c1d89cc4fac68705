namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// ACMessageDialog の開始位置を指定します。
	/// </summary>
	public enum ACMessageDialogStartPosition
	{
		/// <summary>
		/// Location で指定した位置
		/// </summary>
		Manual,
		/// <summary>
		/// 画面の中央
		/// </summary>
		CenterScreen,
		/// <summary>
		/// 親フォームの中央
		/// </summary>
		CenterParent
	}
}
