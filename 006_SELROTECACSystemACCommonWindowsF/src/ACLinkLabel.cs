using System.Windows.Forms;

using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// ラベルをクリックできるようにしたコントロールです。
	/// </summary>
	public class ACLinkLabel : SSLinkLabel
	{
	}
}
