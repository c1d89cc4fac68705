using System.Windows.Forms;



namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// StatusStripコントロールクラス
    /// </summary>
    public class ACStatusStrip : ACLibrary.Windows.Forms.SSStatusStrip {

        /// <summary>
        /// ACStatusStrip クラスのインスタンスを初期化します。
        /// </summary>
        public ACStatusStrip() {
        }

    }

}
