#region Using

using System.Windows.Forms;

#endregion

namespace SELROTEC.ACLibrary.Windows.Forms
{
	#region ENUM
	#region SSWarekiComboBoxNengoMode
	/// <summary>
	/// 和暦年名称の呼び出しモード
	/// </summary>
	enum SSWarekiComboBoxNengoMode
	{
		/// <summary>和暦名称(明治、大正、・・・、平成等) (0): Defaultです</summary>
		Long = 0,
		/// <summary>和暦略称(M、T、・・、H等) (1)</summary>
		Short = 1
	}
	#endregion SSWarekiComboBoxNengoMode
	#endregion ENUM
}
