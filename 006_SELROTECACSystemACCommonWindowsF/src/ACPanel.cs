using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// ACの共通Panelです
    /// </summary>
    public class ACPanel : SSPanel {
        /// <summary>
        /// ACの共通Panelです
        /// </summary>
        public ACPanel() : base() {
        }
    }
}
