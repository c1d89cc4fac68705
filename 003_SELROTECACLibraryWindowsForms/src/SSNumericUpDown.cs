using System.Drawing;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>お客様に最適化するための拡張を施したNumericUpDownコントロールです。</summary>
    [ToolboxBitmap(typeof(NumericUpDown))]
    public class SSNumericUpDown : System.Windows.Forms.NumericUpDown
    {
        /// <summary>SSNumericUpDown クラスの新しいインスタンスを初期化します。</summary>
        public SSNumericUpDown()
        {
        }
    }
}
