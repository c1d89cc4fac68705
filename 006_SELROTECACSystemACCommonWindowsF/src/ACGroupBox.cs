using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// ACの共通GroupBoxです
    /// </summary>
    public class ACGroupBox : SSGroupBox {
        /// <summary>
        /// ACの共通GroupBoxです
        /// </summary>
        public ACGroupBox() : base() {
        }
    }
}
