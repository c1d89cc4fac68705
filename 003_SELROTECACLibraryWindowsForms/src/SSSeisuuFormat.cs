/*
 * Integer display format: zero padding (0) or normal (1), and None is an alias of Normal.
 */
namespace SELROTEC.ACLibrary.Windows.Forms {
    /// <summary>
    /// 整数表示フォーマットの定義
    /// </summary>
    public enum SSSeisuuFormat
    {
        ZeroZume = 0,
        Normal = 1,
        /// <summary>0詰めしない（Normalと同じ）</summary>
        None = Normal
    }
}
