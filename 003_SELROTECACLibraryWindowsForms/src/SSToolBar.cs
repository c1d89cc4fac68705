/*
 * Subclasses the Windows Forms ToolBar unchanged; its only constructor just calls the base.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// ToolBarクラス(SSコントロール)
	/// </summary>
	[ToolboxBitmap(typeof(ToolBar))]
	public class SSToolBar : ToolBar
	{
		public SSToolBar() : base()
		{
		}
	}
}
