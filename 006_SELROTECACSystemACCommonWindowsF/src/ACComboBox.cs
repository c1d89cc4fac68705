using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// Acコントロール コンボ ボックス
    /// </summary>
    public class ACComboBox : SSComboBox
    {
        #region コンストラクタ
        /// <summary>
        /// ACComboBox クラスのコンストラクタ
        /// </summary>
        public ACComboBox() : base()
        { }
        #endregion コンストラクタ
    }
}
