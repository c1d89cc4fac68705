namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// 垂直スクロールバーのコントロールです。
    /// </summary>
    public class ACVScrollBar : ACLibrary.Windows.Forms.SSVScrollBar {
        /// <summary>
        /// ACVScrollBar クラスのインスタンスを初期化します。
        /// </summary>
        public ACVScrollBar() {
        }
    }
}
