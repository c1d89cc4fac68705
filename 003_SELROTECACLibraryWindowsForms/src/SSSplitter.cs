/*
 * Splitter that also accepts a transparent BackColor, through the control style set in its
 * constructor.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using SELROTEC.ACLibrary.Text;
using SELROTEC.ACLibrary.Windows.Forms;
namespace SELROTEC.ACLibrary.Windows.Forms
{
    [ToolboxBitmap(typeof(Splitter))]
    public class SSSplitter : Splitter
	{
        public SSSplitter() : base()
		{
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
