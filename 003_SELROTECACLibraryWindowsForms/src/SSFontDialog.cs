/*
 * FontDialog subclass that only adds the FontDialog toolbox icon.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace SELROTEC.ACLibrary.Windows.Forms {
    [ToolboxBitmap(typeof(FontDialog))]
    public class SSFontDialog : FontDialog {
        public SSFontDialog() {
        }
    }
}
