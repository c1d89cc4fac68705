using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// ACLibから継承した新規Labelクラス
	/// </summary>
	public class ACLabel : SSLabel
	{
	}
}
