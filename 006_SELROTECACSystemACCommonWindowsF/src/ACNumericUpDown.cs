namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// SELROTEC.ACLibrary.Windows.Forms.SSNumericUpDown
    /// </summary>
    public class ACNumericUpDown : SELROTEC.ACLibrary.Windows.Forms.SSNumericUpDown
    {
		#region コンストラクタ

		/// <summary>
		/// ACNumericUpDown
		/// クラスのインスタンスを初期化します。
		/// </summary>
		public ACNumericUpDown()
		{
		}
        #endregion
    }
}
