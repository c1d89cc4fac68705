/*
 * Chooses half-width (0) or full-width (1) katakana mode.
 */
namespace SELROTEC.ACLibrary.Windows.Forms {
    /// <summary>
    /// 半角カナor全角カナモードの定義
    /// </summary>
    public enum SSKatakana
    {
        Half = 0,
        Full = 1
    }
}
