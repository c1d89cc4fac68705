using System.Windows.Forms;

using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
    /// 時刻の入力を受け持つTextBoxコントロールです。
	/// </summary>
	public class ACInputTimeTextBox : SSInputTimeTextBox
	{
	}
}
