using System.Windows.Forms;
using System.Drawing;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// <see cref="System.Windows.Forms.ColorDialog"/> の継承元
	/// </summary>
	[ToolboxBitmap(typeof(ColorDialog))]
	public class SSColorDialog : ColorDialog
	{
		#region 追加ここから
		#endregion 追加ここまで
	}
}
