using System.Windows.Forms;
using System.ComponentModel;


namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// TextBox情報をマスキングして表示するTextBoxコントロールクラス
    /// </summary>
    public class ACMaskedTextBox : ACLibrary.Windows.Forms.SSMaskedTextBox {
        /// <summary>
        /// ACMaskedTextBox クラスのインスタンスを初期化します。
        /// </summary>
        public ACMaskedTextBox()
            : base() {
        }

        /// <summary>
        /// 指定した MaskedTextProvider を使用して、ACMaskedTextBox クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="maskedTextProvider">編集フィールドのロジック (制約とマスク文字) を指定する MaskedTextProvider。</param>
        public ACMaskedTextBox(MaskedTextProvider maskedTextProvider)
            : base(maskedTextProvider) {
        }

        /// <summary>
        /// 指定したマスクを使用して、ACMaskedTextBox クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="mask">MaskedTextBox が編集する書式文字列。</param>
        public ACMaskedTextBox(string mask)
            : base(mask) {
        }
    }

}
