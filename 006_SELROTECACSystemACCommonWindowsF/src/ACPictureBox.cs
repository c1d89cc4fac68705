namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// SELROTEC.ACLibrary.Windows.Forms.SSPictureBox
    /// </summary>
    public class ACPictureBox : SELROTEC.ACLibrary.Windows.Forms.SSPictureBox
    {
		#region コンストラクタ

		/// <summary>
		/// ACPictureBox
		/// クラスのインスタンスを初期化します。
		/// </summary>
		public ACPictureBox()
		{
		}
        #endregion
    }
}
