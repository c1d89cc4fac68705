using System.Windows.Forms;



namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// MenuStripコントロールクラス
    /// </summary>
    public class ACMenuStrip : ACLibrary.Windows.Forms.SSMenuStrip {

        /// <summary>
        /// ACMenuStrip クラスのインスタンスを初期化します。
        /// </summary>
        public ACMenuStrip() {
        }
    }

}
