/*
 * Exposes SSFontDialog in the AC namespace without adding any behavior.
 */
using System.Windows.Forms;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    public class ACFontDialog : SSFontDialog {
        public ACFontDialog() : base() {
        }
    }
}
