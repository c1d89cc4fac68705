namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// SELROTEC.ACLibrary.Windows.Forms.SSMonthCalendar。
	/// </summary>
	public class ACMonthCalendar : SELROTEC.ACLibrary.Windows.Forms.SSMonthCalendar
	{
		#region コンストラクタ

		/// <summary>
        /// <see cref="ACMonthCalendar"/> クラスのインスタンスを初期化します。
		/// </summary>
		public ACMonthCalendar()
		{
		}
		#endregion
	}
}
