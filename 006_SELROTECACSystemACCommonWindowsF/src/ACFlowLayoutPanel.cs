namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {

    /// <summary>
    /// 子コントロールを水平または垂直に動的に配置することが可能なコンテナ コントロールです。
    /// </summary>
    public class ACFlowLayoutPanel : ACLibrary.Windows.Forms.SSFlowLayoutPanel {

        /// <summary>
        /// ACFlowLayoutPanel クラスのインスタンスを初期化します。
        /// </summary>
        public ACFlowLayoutPanel() {
        }
    }

}
