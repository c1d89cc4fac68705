/*
 * Thin subclass of SSStatusBar that only forwards to the base constructor and adds no members or
 * behavior.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Printing;

using SELROTEC.ACLibrary.Windows.Forms;
using SELROTEC.ACLibrary.ComponentModel;
using SELROTEC.ACLibrary.Windows.Utils;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    public class ACStatusBar : SSStatusBar
    {
        public ACStatusBar()
            : base()
        {
        }
    }
}
