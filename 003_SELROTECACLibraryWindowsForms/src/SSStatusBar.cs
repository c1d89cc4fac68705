/*
 * StatusBar subclass that adds no behaviour; its constructor only calls the base constructor.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using SELROTEC.ACLibrary.Text;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    [ToolboxBitmap(typeof(StatusBar))]
    public class SSStatusBar : StatusBar
    {
        public SSStatusBar()
            : base()
        {

        }
    }
}
