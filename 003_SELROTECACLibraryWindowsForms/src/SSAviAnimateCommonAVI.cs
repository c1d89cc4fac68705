namespace SELROTEC.ACLibrary.Windows.Forms
{
	#region ENUM
	/// <summary>
	/// The numbers are passed on unchanged to the animation control, so existing members must not
	/// be renumbered.
	/// </summary>
	public enum SSAviAnimateCommonAVI
	{
    None = 0,

		/// <summary>
		/// 虫眼鏡でフォルダーをさがす
		/// </summary>
		FindFolder = 150,

		/// <summary>
		/// 虫眼鏡で書類をさがす
		/// </summary>
		FindFile = 151,
		
		/// <summary>
		/// 虫眼鏡でコンピュータをさがす
		/// </summary>
		FindComputer = 152,

		/// <summary>
		/// 複数枚の書類をフォルダーにコピー
		/// </summary>
		CopyFiles = 160,

		/// <summary>
		/// 書類をフォルダーにコピー
		/// </summary>
		CopyFile = 161,
		
		/// <summary>
		/// ごみ箱に紙くずが入る
		/// </summary>
		RecycleFile = 162,

		/// <summary>
		/// ごみ箱から紙くずが飛ぶ
		/// </summary>
		EmptyRecycle = 163,
	
		/// <summary>
		/// 紙くずが空を飛ぶ
		/// </summary>
		DeleteFile = 164,
	}

	#endregion ENUM
}
