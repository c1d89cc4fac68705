using System.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// ブラウザーコントロールクラス
    /// </summary>
    public class ACWebBrowser : ACLibrary.Windows.Forms.SSWebBrowser {

        /// <summary>
        /// ACWebBrowser クラスの新しいインスタンスを初期化します。
        /// </summary>
        public ACWebBrowser() {
        }
    }

}
