/*
 * Carries the reading and the converted result text that SSKanaReading passes to handlers of its
 * Converted event; both values are stored unchanged and exposed read-only.
 */
using System;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	public class KanaConvertedEventArgs : EventArgs
	{

		private string m_KanaString;

		private string m_ResultString;

		public KanaConvertedEventArgs(string kana , string result)
		{
			this.m_KanaString = kana;
			this.m_ResultString = result;
		}


		// 読み
		public string KanaString
		{
			get
			{
				return this.m_KanaString;
			}
		}
		
		// 変換
		public string ResultString
		{
			get
			{
				return this.m_ResultString;
			}
		}
	}
}
