using System;

namespace SELROTEC.ACLibrary.Text
{
    /// <summary>
    /// 文字列の変換オプション
    /// </summary>
    [Flags]
    public enum SSStrConv
    {
        /// <summary>
        /// Values start at 4 and are powers of two, so options can be combined with |, as in
        /// Hankaku | Katakana.
        /// </summary>
        None = 0,
        /// <summary>
        /// 全角化
        /// </summary>
        Zenkaku = 4,
        /// <summary>
        /// 半角化
        /// </summary>
        Hankaku = 8,
        /// <summary>
        /// カタカナ化
        /// </summary>
        Katakana = 16,
        /// <summary>
        /// ひらがな化
        /// </summary>
        Hiragana = 32,
    }
}
