/*
 * Thin subclass of SSZenkakuTextBox in this system's namespace, adding no behavior of its own.
 */
using System.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// 全角テキスト入力用TextBoxクラス
    /// </summary>
    public class ACZenkakuTextBox : ACLibrary.Windows.Forms.SSZenkakuTextBox {
        public ACZenkakuTextBox()
            : base() {
        }
    }

}
