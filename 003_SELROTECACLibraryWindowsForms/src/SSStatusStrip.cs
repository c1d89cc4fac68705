using System.Drawing;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>お客様に最適化するための拡張を施したStatusStripコントロールです。</summary>
    [ToolboxBitmap(typeof(StatusStrip))]
    public class SSStatusStrip : System.Windows.Forms.StatusStrip
    {
        /// <summary>SSStatusStrip クラスの新しいインスタンスを初期化します。</summary>
        public SSStatusStrip()
        {
        }
    }
}
