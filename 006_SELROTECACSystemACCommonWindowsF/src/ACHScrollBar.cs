using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// ACの水平スクロールバー機能を提供します
    /// </summary>
    public class ACHScrollBar : SSHScrollBar {
        /// <summary>
        /// ACの水平スクロールバー機能を提供します
        /// </summary>
        public ACHScrollBar() : base() {
        }
    }
}
