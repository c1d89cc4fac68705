using System.Windows.Forms;

using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// TextBoxに日付用入力制限を設定したコントロール
	/// </summary>
	public class ACInputDate : SSInputDate
	{
	}
}
