using System.Windows.Forms;

using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
    /// メッセージを表示するバーです。
	/// </summary>
	public class ACMessageBar : SSMessageBar
	{
	}
}
