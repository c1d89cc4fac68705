using System.Windows.Forms;

using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// 表示設定が適用されたListViewコントロールです。
	/// </summary>
	public class ACListView : SSListView
    {
    }
}
