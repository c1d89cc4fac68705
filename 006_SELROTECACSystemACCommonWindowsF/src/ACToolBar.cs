namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// ツールバーです。
    /// </summary>
    public class ACToolBar : ACLibrary.Windows.Forms.SSToolBar {
        /// <summary>
        /// ACToolBar クラスのインスタンスを初期化します。
        /// </summary>
        public ACToolBar() {
        }
    }
}
