namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {

    /// <summary>
    /// ツリービューです。
    /// </summary>
    public class ACTreeView : ACLibrary.Windows.Forms.SSTreeView {

        /// <summary>
        /// ACTreeView クラスのインスタンスを初期化します。
        /// </summary>
        public ACTreeView() {
        }
    }

}
