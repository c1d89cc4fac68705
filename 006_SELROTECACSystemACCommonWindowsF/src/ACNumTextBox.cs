namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// SELROTEC.ACLibrary.Windows.Forms.SSNumTextBox
    /// </summary>
    public class ACNumTextBox : SELROTEC.ACLibrary.Windows.Forms.SSNumTextBox
	{
		#region コンストラクタ

		/// <summary>
        /// ACNumTextBox
		/// クラスのインスタンスを初期化します。
		/// </summary>
		public ACNumTextBox()
		{
		}
        #endregion

    }
}
