namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {

    /// <summary>
    /// トラックバーです。
    /// </summary>
    public class ACTrackBar : ACLibrary.Windows.Forms.SSTrackBar {

        /// <summary>
        /// ACTrackBar クラスのインスタンスを初期化します。
        /// </summary>
        public ACTrackBar() {
        }
    }

}
