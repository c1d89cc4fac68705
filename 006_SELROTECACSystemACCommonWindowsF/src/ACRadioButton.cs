/*
 * Adds no behavior of its own: ACRadioButton only derives from SSRadioButton and calls its
 * constructor.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using SELROTEC.ACLibrary.Windows.Forms;
using SELROTEC.ACLibrary.ComponentModel;
using SELROTEC.ACLibrary.Windows.Utils;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    public class ACRadioButton : SSRadioButton
    {
        public ACRadioButton()
            : base()
        {
        }
    }
}
