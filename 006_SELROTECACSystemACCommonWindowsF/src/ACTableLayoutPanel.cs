namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {

    /// <summary>
    /// UI および他のコントロールを他のコントロールに配置できるパネルです。
    /// </summary>
    public class ACTableLayoutPanel : ACLibrary.Windows.Forms.SSTableLayoutPanel {

        /// <summary>
        /// ACTableLayoutPanel クラスのインスタンスを初期化します。
        /// </summary>
        public ACTableLayoutPanel() {
        }
    }
}
