using System.ComponentModel.Design;
using System.Windows.Forms;

using SELROTEC.ACLibrary.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.BaseClass;
using SELROTEC.ACSystem.ACCommon.Util;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// Acコントロール チェック リスト ボックス
    /// </summary>
    public class ACCheckedListBox : SSCheckedListBox 
    {
        #region コンストラクタ
        /// <summary>
        /// ACCheckedListBox クラスのコンストラクタ
        /// </summary>
        public ACCheckedListBox() : base()
        { }
        #endregion コンストラクタ
    }
}
