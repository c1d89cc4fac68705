/*
 * Subclasses the Windows Forms timer with no added behavior; each constructor only forwards to the
 * base, one passing the container along.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// Timerクラス(SSコントロール)
	/// </summary>
	[ToolboxBitmap(typeof(Timer))]
	public class SSTimer : Timer
    {
        public SSTimer()
            : base()
        {
        }

        public SSTimer(System.ComponentModel.IContainer container)
            : base(container)
        {
        }


	}
}
