/*
 * Line styles numbered 0 to 5, from solid through dash patterns to none.
 */
namespace SELROTEC.ACLibrary.Windows.Forms {
    /// <summary>
    /// ペンスタイル定義
    /// </summary>
    public enum SSPenStyle {
        Solid = 0,
        Dot = 1,
        DashDotDot = 2,
        DashDot = 3,
        Dash = 4,
        None = 5
    }
}
