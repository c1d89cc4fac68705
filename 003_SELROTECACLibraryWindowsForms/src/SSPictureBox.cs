/*
 * A PictureBox subclass that adds nothing of its own and serves as the base of SSMessageIcon.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    [System.Drawing.ToolboxBitmap(typeof(PictureBox))]
    public class SSPictureBox:PictureBox
    {
        public SSPictureBox()
        {
            
        }
    }
}
