/*
 * Lists fill styles as fixed integers: solid, four gradient directions, and none (0 to 5).
 */
namespace SELROTEC.ACLibrary.Windows.Forms {
    /// <summary>
    /// 塗りつぶしスタイル定義
    /// </summary>
    public enum SSBrushStyle {
        Solid = 0,
        GradientBackwardDiagonal = 1,
        GradientForwardDiagonal = 2,
        GradientHorizontal = 3,
        GradientVertical = 4,
        None = 5
    }
}
