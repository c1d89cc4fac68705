using System.ComponentModel.Design;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Windows.Forms;

using SELROTEC.ACSystem.ACCommon.Util;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// Acコントロール チェック ボックス
    /// </summary>
    public class ACCheckBox : SSCheckBox 
    {
        #region コンストラクタ
        /// <summary>
        /// ACCheckBox クラスのコンストラクタ
        /// </summary>
        public ACCheckBox() : base()
        { }
        #endregion コンストラクタ
    }
}
