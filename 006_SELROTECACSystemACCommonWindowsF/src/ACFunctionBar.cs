/*
 * SSFunctionBar whose constructor replaces the font with a 12-point Gothic face.
 */
using System.Drawing;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    public class ACFunctionBar : SSFunctionBar {
        public ACFunctionBar() : base() {
            this.Font = new Font("ＭＳ ゴシック", 12);
        }
    }
}
