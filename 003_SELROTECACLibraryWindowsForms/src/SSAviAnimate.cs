using System.Drawing;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>aviアニメーションを表示するコントロールです。</summary>
    [ToolboxBitmap(typeof(Control))]
    public class SSAviAnimate : System.Windows.Forms.Control
    {
        /// <summary>SSAviAnimate クラスの新しいインスタンスを初期化します。</summary>
        public SSAviAnimate()
        {
        }
    }
}
