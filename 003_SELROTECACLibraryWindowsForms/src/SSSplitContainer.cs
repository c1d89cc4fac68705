using System.Drawing;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>お客様に最適化するための拡張を施したSplitContainerコントロールです。</summary>
    [ToolboxBitmap(typeof(SplitContainer))]
    public class SSSplitContainer : System.Windows.Forms.SplitContainer
    {
        /// <summary>SSSplitContainer クラスの新しいインスタンスを初期化します。</summary>
        public SSSplitContainer()
        {
        }
    }
}
