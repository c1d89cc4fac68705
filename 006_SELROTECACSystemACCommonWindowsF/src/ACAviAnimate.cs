using System.ComponentModel.Design;
using System.Windows.Forms;

using SELROTEC.ACLibrary.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.BaseClass;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// Acコントロール aviアニメーション
    /// </summary>
    public class ACAviAnimate : SSAviAnimate
    {
        #region コンストラクタ
        /// <summary>
        /// ACAviAnimate クラスのコンストラクタ
        /// </summary>
        public ACAviAnimate() : base()
        { }
        #endregion コンストラクタ
    }
}
