using System.Windows.Forms;

using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// かな入力のみを行うTextBoxコントロールを表します。
	/// </summary>
	public class ACKanaTextBox : SSKanaTextBox
	{
	}
}
