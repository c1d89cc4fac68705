using System.Windows.Forms;

using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACLibrary.Windows.Forms;

// ACLibから継承した新規ListBoxクラス
namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// ListBoxの表示設定を行うコントロールです。
	/// </summary>
	public class ACListBox : SSListBox
    {
    }
}
