using System.Windows.Forms;

using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
    /// 漢字入力テキストボックスに対応するふりがな入力テキストボックス
	/// </summary>
	public class ACKanaReading : SSKanaReading
	{
	}
}
