using System.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// PropertyGridコントロールクラス
    /// </summary>
    public class ACPropertyGrid : ACLibrary.Windows.Forms.SSPropertyGrid {

        /// <summary>
        /// ACPropertyGrid クラスのインスタンスを初期化します。
        /// </summary>
        public ACPropertyGrid() {
        }
    }

}
