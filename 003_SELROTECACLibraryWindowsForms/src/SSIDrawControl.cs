#region Using
using System.Windows.Forms;
using System.Drawing;
#endregion

namespace SELROTEC.ACLibrary.Windows.Forms {
    /// <summary>
    /// 識別子定義
    /// </summary>
    public interface SSIDrawControl {
        /// <summary>
        /// 背景付で描画します
        /// </summary>
        void DrawControl(Graphics g, Rectangle drawRect, bool drawBackground);

        /// <summary>
        /// デフォルト描画メソッド
        /// </summary>
        /// <param name="e"></param>
        void PerformPaint(PaintEventArgs e);
        /// <summary>
        /// デフォルト背景描画メソッド
        /// </summary>
        /// <param name="e">ペイント用の背景描画イベント引数</param>
        void PerformPaintBackGround(PaintEventArgs e);
    }
}
