/*
 * Decimal display format: zero padding (0) or normal (1), with no aliases.
 */
#region Using

using System.Windows.Forms;

#endregion

namespace SELROTEC.ACLibrary.Windows.Forms {
    #region ENUM
    /// <summary>小数表示フォーマットの定義</summary>
    public enum SSSyousuuFormat
    {
        ZeroZume = 0,
        Normal = 1
    }
    #endregion ENUM
}
