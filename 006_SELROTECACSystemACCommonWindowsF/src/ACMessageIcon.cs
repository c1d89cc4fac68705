using System.ComponentModel.Design;
using System.Windows.Forms;

using SELROTEC.ACLibrary.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.Util;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// Acコントロール メッセージ アイコン
    /// </summary>
    public class ACMessageIcon : SSMessageIcon 
    {
        #region コンストラクタ
        /// <summary>
        /// ACMessageIcon クラスのコンストラクタ
        /// </summary>
        public ACMessageIcon() : base()
        { }
        #endregion コンストラクタ
    }
}
