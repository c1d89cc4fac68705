using System.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// ツールストリップを格納するコンテナー コントロールです。
    /// </summary>
    public class ACToolStripContainer : ACLibrary.Windows.Forms.SSToolStripContainer {

        /// <summary>
        /// ACToolStripContainer クラスのインスタンスを初期化します。
        /// </summary>
        public ACToolStripContainer() {
        }
    }
}
