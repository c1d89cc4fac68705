/*
 * Thin subclass of SSTabControl adding nothing beyond its constructor.
 */
using System.Windows.Forms;

using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    public class ACTabControl : SSTabControl
    {
        public ACTabControl()
            : base()
        {
        }
    }
}
