/*
 * Converts Japanese and Latin text between character forms: half-width and full-width digits,
 * letters, spaces, punctuation, voicing marks, symbols and katakana, hiragana and katakana, Arabic
 * and kanji numerals, and a hex-encoded text form. Most conversions have a Char overload and a
 * String overload that applies it to every character. The Char overload either shifts a code point
 * by a fixed margin inside a range, or looks the character up in a pair of aligned
 * SSStringConstant tables. Composite methods such as ConvHanToZen, ConvZenToHan and ConvToSearch
 * try these Char converters in a fixed order and keep the first result that differs from the
 * input, so that order decides which table wins when categories overlap. The class holds no state,
 * and with its constructor private it is used only through its static members.
 */
using System;
using System.Text;
using System.Threading;
using Microsoft.VisualBasic;

namespace SELROTEC.ACLibrary.Text
{
    /// <summary>
    /// 文字列を種々の表現に変換を行う
    /// </summary>
    public class SSStringConverter
    {
        /// <summary>
        /// [ユーティリティ]インスタンスのインスタンスを生成する
        /// </summary>
        private SSStringConverter()
        {

        }

        #region 数字系

        /// <summary>
        /// <para>[変換]半角の数値を全角に変換する</para>
        /// </summary>
        /// <param name="c">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static Char ConvNumericHanToZen(Char c)
        {
            // Only characters inside the inclusive NUM_HAN_START..NUM_HAN_END range move, by
            // adding NUM_MARGIN. Every other character is returned unchanged, so the method can be
            // applied to mixed text.
            if (SSStringConstant.NUM_HAN_START <= c && c <= SSStringConstant.NUM_HAN_END)
            {
                c += SSStringConstant.NUM_MARGIN;
            }
            return c;
        }
        /// <summary>
        /// <para>[変換]半角の数値を全角に変換する</para>
        /// </summary>
        /// <param name="s">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static String ConvNumericHanToZen(String s)
        {
            // Each character goes through the Char overload, so the result has the same length as
            // the input. An empty string yields an empty string, and a null string throws at
            // s.Length because there is no null check here.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                sb.Append(ConvNumericHanToZen(s[i]));
            }
            return sb.ToString();
        }
        /// <summary>
        /// [変換]全角の数値を半角に変換する
        /// </summary>
        /// <param name="c">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static Char ConvNumericZenToHan(Char c)
        {
            // Inverse of the widening shift: characters inside NUM_ZEN_START..NUM_ZEN_END have
            // NUM_MARGIN subtracted, and all others pass through.
            if (SSStringConstant.NUM_ZEN_START <= c && c <= SSStringConstant.NUM_ZEN_END)
            {
                c -= SSStringConstant.NUM_MARGIN;
            }
            return c;
        }
        /// <summary>
        /// [変換]全角の数値を半角に変換する
        /// </summary>
        /// <param name="s">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static String ConvNumericZenToHan(String s)
        {
            // Same per-character pass as the widening overload, using the narrowing Char
            // conversion, so the length is preserved.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                sb.Append(ConvNumericZenToHan(s[i]));
            }
            return sb.ToString();
        }
        #endregion

        #region アルファベット系

        /// <summary>
        /// <para>[変換]半角の英字を全角に変換する</para>
        /// </summary>
        /// <param name="c">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static Char ConvAlphabetHanToZen(Char c)
        {
            // Two separate inclusive ranges are tested and both are moved by the one ABC_MARGIN,
            // so this works only while both ranges lie the same distance from their targets.
            if ((SSStringConstant.ABC_HAN_LSTART <= c && c <= SSStringConstant.ABC_HAN_LEND) ||
                (SSStringConstant.ABC_HAN_SSTART <= c && c <= SSStringConstant.ABC_HAN_SEND))
            {
                c += SSStringConstant.ABC_MARGIN;
            }
            return c;
        }
        /// <summary>
        /// <para>[変換]半角の英字を全角に変換する</para>
        /// </summary>
        /// <param name="s">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static String ConvAlphabetHanToZen(String s)
        {
            // Character-by-character application of the two-range shift; characters outside both
            // ranges are copied as they are.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                sb.Append(ConvAlphabetHanToZen(s[i]));
            }
            return sb.ToString();
        }
        /// <summary>
        /// [変換]全角の英字を半角に変換する
        /// </summary>
        /// <param name="c">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static Char ConvAlphabetZenToHan(Char c)
        {
            // Narrowing mirror of the two-range test: a character in either full-width range loses
            // ABC_MARGIN.
            if ((SSStringConstant.ABC_ZEN_LSTART <= c && c <= SSStringConstant.ABC_ZEN_LEND) ||
                (SSStringConstant.ABC_ZEN_SSTART <= c && c <= SSStringConstant.ABC_ZEN_SEND))
            {
                c -= SSStringConstant.ABC_MARGIN;
            }
            return c;
        }
        /// <summary>
        /// [変換]全角の英字を半角に変換する
        /// </summary>
        /// <param name="s">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static String ConvAlphabetZenToHan(String s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                sb.Append(ConvAlphabetZenToHan(s[i]));
            }
            return sb.ToString();
        }
        #endregion

        #region 空白系

        /// <summary>
        /// <para>[変換]半角の空白を全角に変換する</para>
        /// </summary>
        /// <param name="c">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static Char ConvSpaceHanToZen(Char c)
        {
            // An exact match against one constant, not a range, so only SPACE_HAN itself is
            // replaced and other whitespace characters are left as they are.
            if (SSStringConstant.SPACE_HAN == c)
            {
                c = SSStringConstant.SPACE_ZEN;
            }
            return c;
        }
        /// <summary>
        /// <para>[変換]半角の空白を全角に変換する</para>
        /// </summary>
        /// <param name="s">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static String ConvSpaceHanToZen(String s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                sb.Append(ConvSpaceHanToZen(s[i]));
            }
            return sb.ToString();
        }
        /// <summary>
        /// [変換]全角の空白を半角に変換する
        /// </summary>
        /// <param name="c">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static Char ConvSpaceZenToHan(Char c)
        {
            // Mirror test: only SPACE_ZEN becomes SPACE_HAN.
            if (SSStringConstant.SPACE_ZEN == c)
            {
                c = SSStringConstant.SPACE_HAN;
            }
            return c;
        }
        /// <summary>
        /// [変換]全角の空白を半角に変換する
        /// </summary>
        /// <param name="s">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static String ConvSpaceZenToHan(String s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                sb.Append(ConvSpaceZenToHan(s[i]));
            }
            return sb.ToString();
        }
        #endregion

        #region 句読点系

        /// <summary>
        /// [変換]半角の句読点を全角に変換する
        /// </summary>
        /// <param name="c">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static Char ConvKutenHanToZen(Char c)
        {
            // KUTEN_HAN and KUTEN_ZEN are read as aligned tables: the position where c is found in
            // the first picks the character at the same position in the second. A character not in
            // the table (IndexOf gives -1) is returned unchanged. If a character occurs twice, its
            // first position is used, and both tables must keep the same order for the mapping to
            // stay correct.
            Int32 id = SSStringConstant.KUTEN_HAN.IndexOf(c);
            if (id != -1)
            {
                c = SSStringConstant.KUTEN_ZEN[id];
            }
            return c;
        }
        /// <summary>
        /// [変換]半角の句読点を全角に変換する
        /// </summary>
        /// <param name="s">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static String ConvKutenHanToZen(String s)
        {
            // Applies the punctuation lookup to each character; characters not found are copied
            // unchanged.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                sb.Append(ConvKutenHanToZen(s[i]));
            }
            return sb.ToString();
        }
        /// <summary>
        /// [変換]全角の句読点を半角に変換する
        /// </summary>
        /// <param name="c">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static Char ConvKutenZenToHan(Char c)
        {
            // Same lookup in the opposite direction, searching KUTEN_ZEN and reading KUTEN_HAN.
            Int32 id = SSStringConstant.KUTEN_ZEN.IndexOf(c);
            if (id != -1)
            {
                c = SSStringConstant.KUTEN_HAN[id];
            }
            return c;
        }
        /// <summary>
        /// [変換]全角の句読点を半角に変換する
        /// </summary>
        /// <param name="s">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static String ConvKutenZenToHan(String s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                sb.Append(ConvKutenZenToHan(s[i]));
            }
            return sb.ToString();
        }
        #endregion

        #region 濁点系

        /// <summary>
        /// [変換]半角の濁点を全角に変換する
        /// </summary>
        /// <param name="c">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static Char ConvDakutenHanToZen(Char c)
        {
            // Table lookup like the punctuation case. ConvKanaHanToZen falls back to this method,
            // so a voicing mark that is not in KANA_HAN is still widened here.
            Int32 id = SSStringConstant.DAKUTEN_HAN.IndexOf(c);
            if (id != -1)
            {
                c = SSStringConstant.DAKUTEN_ZEN[id];
            }
            return c;
        }
        /// <summary>
        /// [変換]半角の濁点を全角に変換する
        /// </summary>
        /// <param name="s">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static String ConvDakutenHanToZen(String s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                sb.Append(ConvDakutenHanToZen(s[i]));
            }
            return sb.ToString();
        }
        /// <summary>
        /// [変換]全角の濁点を半角に変換する
        /// </summary>
        /// <param name="c">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static Char ConvDakutenZenToHan(Char c)
        {
            // Reverse lookup; ConvKanaZenToHan and ConvToSearch use it as their fallback for
            // standalone full-width marks.
            Int32 id = SSStringConstant.DAKUTEN_ZEN.IndexOf(c);
            if (id != -1)
            {
                c = SSStringConstant.DAKUTEN_HAN[id];
            }
            return c;
        }
        /// <summary>
        /// [変換]全角の濁点を半角に変換する
        /// </summary>
        /// <param name="s">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static String ConvDakutenZenToHan(String s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                sb.Append(ConvDakutenZenToHan(s[i]));
            }
            return sb.ToString();
        }
        #endregion

        #region 記号系

        /// <summary>
        /// [変換]半角の記号を全角に変換する
        /// </summary>
        /// <param name="c">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static Char ConvSymbolHanToZen(Char c)
        {
            // Aligned-table lookup over SYMBOL_HAN and SYMBOL_ZEN; characters outside SYMBOL_HAN
            // pass through.
            Int32 id = SSStringConstant.SYMBOL_HAN.IndexOf(c);
            if (id != -1)
            {
                c = SSStringConstant.SYMBOL_ZEN[id];
            }
            return c;
        }
        /// <summary>
        /// [変換]半角の記号を全角に変換する
        /// </summary>
        /// <param name="s">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static String ConvSymbolHanToZen(String s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                sb.Append(ConvSymbolHanToZen(s[i]));
            }
            return sb.ToString();
        }
        /// <summary>
        /// [変換]全角の記号を半角に変換する
        /// </summary>
        /// <param name="c">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static Char ConvSymbolZenToHan(Char c)
        {
            // Reverse symbol lookup. In ConvToSearch it runs before the digit and space checks, so
            // a character present in both SYMBOL_ZEN and another table is handled as a symbol
            // there.
            Int32 id = SSStringConstant.SYMBOL_ZEN.IndexOf(c);
            if (id != -1)
            {
                c = SSStringConstant.SYMBOL_HAN[id];
            }
            return c;
        }
        /// <summary>
        /// [変換]全角の記号を半角に変換する
        /// </summary>
        /// <param name="s">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static String ConvSymbolZenToHan(String s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                sb.Append(ConvSymbolZenToHan(s[i]));
            }
            return sb.ToString();
        }
        #endregion

        #region ひらがなカタカナ系

        /// <summary>
        /// [変換]ひらがなをカタカナに変換する
        /// </summary>
        /// <param name="c">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static Char ConvHiraToKana(Char c)
        {
            // Range shift: characters within HIRA_START..HIRA_END gain HIRA_KANA_MARGIN, and
            // ConvKanaToHira subtracts the same margin from characters in KANA_START..KANA_END.
            if (SSStringConstant.HIRA_START <= c && c <= SSStringConstant.HIRA_END)
            {
                c += SSStringConstant.HIRA_KANA_MARGIN;
            }
            return c;
        }
        /// <summary>
        /// [変換]ひらがなをカタカナに変換する
        /// </summary>
        /// <param name="s">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static String ConvHiraToKana(String s)
        {
            StringBuilder sb = new StringBuilder();
            for (Int32 i = 0; i < s.Length; i++)
            {
                sb.Append(ConvHiraToKana(s[i]));
            }
            return sb.ToString();
        }
        /// <summary>
        /// [変換]カタカナをひらがなに変換する
        /// </summary>
        /// <param name="c">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static Char ConvKanaToHira(Char c)
        {
            // Subtracts the shared HIRA_KANA_MARGIN. ConvHanKanaToHira calls this only after
            // half-width katakana has been widened and merged, because only this range is shifted.
            if (SSStringConstant.KANA_START <= c && c <= SSStringConstant.KANA_END)
            {
                c -= SSStringConstant.HIRA_KANA_MARGIN;
            }
            return c;
        }
        /// <summary>
        /// [変換]カタカナをひらがなに変換する
        /// </summary>
        /// <param name="s">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static String ConvKanaToHira(String s)
        {
            StringBuilder sb = new StringBuilder();
            for (Int32 i = 0; i < s.Length; i++)
            {
                sb.Append(ConvKanaToHira(s[i]));
            }
            return sb.ToString();
        }
        /// <summary>
        /// [変換]カタカナの半角を全角に変換する
        /// </summary>
        /// <param name="c">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static Char ConvKanaHanToZen(Char c)
        {
            // Looks c up in KANA_HAN and takes the aligned KANA_ZEN entry. A half-width base
            // character and its following voicing mark are converted separately here, giving two
            // full-width characters; ConvKanaHanToZenMarge is the path that combines them.
            Int32 id = SSStringConstant.KANA_HAN.IndexOf(c);
            if (id != -1)
            {
                c = SSStringConstant.KANA_ZEN[id];
            }
            else
            {
                // If c is not in the kana table it is retried as a voicing mark, so a character
                // that is neither comes back unchanged.
                c = ConvDakutenHanToZen(c);
            }
            return c;
        }
        /// <summary>
        /// [変換]カタカナの半角を全角に変換する
        /// </summary>
        /// <param name="s">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static String ConvKanaHanToZen(String s)
        {
            // Null and empty strings are returned as given; otherwise the length is preserved
            // because every character maps to exactly one.
            if (s == null || s.Length < 1)
            {
                return s;
            }
            StringBuilder sb = new StringBuilder();
            for (Int32 i = 0; i < s.Length; i++)
            {
                Char c = ConvKanaHanToZen(s[i]);
                sb.Append(c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// [変換]半角カタカナ→全角カタカナ、濁点を結合
        /// </summary>
        /// <param name="s">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static String ConvKanaHanToZenMarge(String s)
        {
            // Null or empty input is returned as given.
            if (s == null || s.Length < 1)
            {
                return s;
            }
            StringBuilder sb = new StringBuilder();
            Int32 i = 0;
            // The loop stops one short of the end so that s[i + 1] is always readable. The last
            // character is handled after the loop when no merge has consumed it.
            for (; i < s.Length - 1; i++)
            {
                // When the next character is KANA_HAN_DAKU1 and the current one appears in
                // KANA_HAN_DAKU1L, the pair becomes the single aligned KANA_ZEN_DAKU1L character.
                if (s[i + 1] == SSStringConstant.KANA_HAN_DAKU1)
                {
                    Int32 id = SSStringConstant.KANA_HAN_DAKU1L.IndexOf(s[i]);
                    if (id != -1)
                    {
                        sb.Append(SSStringConstant.KANA_ZEN_DAKU1L[id]);
                        // Skips the mark already consumed, and with the loop's own increment the
                        // next iteration starts after the pair. When the final pair is merged, i
                        // ends at s.Length, so the tail step below does nothing.
                        i++;
                        continue;
                    }
                }
                // Same pairing for KANA_HAN_DAKU2 with the KANA_HAN_DAKU2L/KANA_ZEN_DAKU2L tables.
                // A base character that cannot take the mark falls through to a plain conversion,
                // and the mark is then converted on its own in the next iteration.
                if (s[i + 1] == SSStringConstant.KANA_HAN_DAKU2)
                {
                    Int32 id = SSStringConstant.KANA_HAN_DAKU2L.IndexOf(s[i]);
                    if (id != -1)
                    {
                        sb.Append(SSStringConstant.KANA_ZEN_DAKU2L[id]);
                        i++;
                        continue;
                    }
                }
                // No merge applied: only this character is converted, through the single-character
                // kana path.
                sb.Append(ConvKanaHanToZen(s[i]));
            }
            // True only when the loop ended at the last index without merging it. For a
            // one-character string the loop body never runs and i stays 0, so that character is
            // converted here.
            if (i < s.Length)
            {
                sb.Append(ConvKanaHanToZen(s[i]));
            }
            return sb.ToString();
        }
        /// <summary>
        /// [変換]カタカナの全角を半角に変換する
        /// </summary>
        /// <param name="c">変換対象の文字</param>
        /// <returns>変換文字</returns>
        public static Char ConvKanaZenToHan(Char c)
        {
            // Full-width kana found in KANA_ZEN maps to the aligned KANA_HAN character; otherwise
            // the voicing-mark table is tried.
            Int32 id = SSStringConstant.KANA_ZEN.IndexOf(c);
            if (id != -1)
            {
                c = SSStringConstant.KANA_HAN[id];
            }
            else
            {
                c = ConvDakutenZenToHan(c);
            }
            return c;
        }
        /// <summary>
        /// [変換]カタカナの全角を半角に変換する
        /// </summary>
        /// <param name="s">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static String ConvKanaZenToHan(String s)
        {
            // Null or empty input is returned as given. The output may be longer than the input,
            // since a precomposed voiced kana expands to a base character plus a separate mark.
            if (s == null || s.Length < 1)
            {
                return s;
            }
            StringBuilder sb = new StringBuilder();
            for (Int32 i = 0; i < s.Length; i++)
            {
                Char c = ConvKanaZenToHan(s[i]);
                // Only characters that the single-character conversion left alone are checked
                // against the precomposed voiced-kana tables.
                if (c == s[i])
                {
                    //// ゔ等のダイアクリティカルマークがついている文字の対応をする。
                    Int32 id1 = SSStringConstant.KANA_ZEN_DAKU1L.IndexOf(s[i]);
                    Int32 id2 = SSStringConstant.KANA_ZEN_DAKU2L.IndexOf(s[i]);
                    // A KANA_ZEN_DAKU1L character becomes its KANA_HAN_DAKU1L base followed by
                    // DAKUTEN_HAN[0]. This relies on position 0 of DAKUTEN_HAN holding the mark
                    // that goes with that table, and position 1 the mark for the DAKU2L table.
                    if (id1 != -1)
                    {
                        sb.Append(SSStringConstant.KANA_HAN_DAKU1L[id1]);
                        sb.Append(SSStringConstant.DAKUTEN_HAN[0]);
                        continue;
                    }
                    if (id2 != -1)
                    {
                        sb.Append(SSStringConstant.KANA_HAN_DAKU2L[id2]);
                        sb.Append(SSStringConstant.DAKUTEN_HAN[1]);
                        continue;
                    }
                }
                // Appends either the converted character or, when nothing applied, the original.
                sb.Append(c);
            }
            return sb.ToString();
        }
        #endregion

        #region 検索文字列系

        /// <summary>
        /// [変換]全角文字、半角文字を検索用の半角表記に変換する
        /// </summary>
        /// <param name="s">変換元文字列</param>
        /// <returns>検索用に変化した文字列</returns>
        public static String ConvToSearch(String s)
        {
            // Null or empty input is returned unchanged, before any normalisation.
            if (s == null || s.Length < 1)
            {
                return s;
            }
            StringBuilder sb = new StringBuilder();
            // Upper-casing comes first, so inputs that differ only in letter case give the same
            // key; ToUpper uses the current culture. The array is edited in place below.
            Char[] str = s.ToUpper().ToCharArray();
            for (Int32 i = 0; i < str.Length; i++)
            {
                // Each step runs only if all earlier steps left the character unchanged, so the
                // first category that recognises it decides the result. The order is letters,
                // symbols, digits, space, punctuation, voicing marks, then kana.
                Char c = ConvAlphabetZenToHan(str[i]);
                if (c == str[i])
                {
                    c = ConvSymbolZenToHan(str[i]);
                    if (c == str[i])
                    {
                        c = ConvNumericZenToHan(str[i]);
                        if (c == str[i])
                        {
                            c = ConvSpaceZenToHan(str[i]);
                            if (c == str[i])
                            {
                                c = ConvKutenZenToHan(str[i]);
                                if (c == str[i])
                                {
                                    c = ConvDakutenZenToHan(str[i]);
                                    if (c == str[i])
                                    {
                                        // Reached only for characters no other table touched.
                                        // Hiragana is shifted to katakana first, so hiragana and
                                        // katakana input produce the same key.
                                        c = ConvHiraToKana(str[i]);
                                        if (c != str[i])
                                        {
                                            // Storing the katakana form back into str[i] makes the
                                            // later comparison and the voiced-kana lookup work on
                                            // katakana, so that lookup can match characters that
                                            // arrived as hiragana.
                                            str[i] = c;
                                        }
                                        // The katakana (or unchanged) character is narrowed and
                                        // then passed to ConvYouon with its default, so the key
                                        // uses the SYOUON2 to LYOUON2 mapping.
                                        c = ConvKanaZenToHan(str[i]);
                                        
                                        c = ConvYouon(c);
                                        
                                    }
                                }
                            }
                        }
                    }
                }
                // If nothing changed the character, it may be a precomposed voiced kana. These
                // expand to a base character plus a half-width mark, the same way
                // ConvKanaZenToHan(String) does.
                if (c == str[i])
                {
                    //// ゔ等のダイアクリティカルマークがついている文字の対応をする。
                    Int32 id1 = SSStringConstant.KANA_ZEN_DAKU1L.IndexOf(str[i]);
                    Int32 id2 = SSStringConstant.KANA_ZEN_DAKU2L.IndexOf(str[i]);
                    if (id1 != -1)
                    {
                        sb.Append(SSStringConstant.KANA_HAN_DAKU1L[id1]);
                        sb.Append(SSStringConstant.DAKUTEN_HAN[0]);
                        continue;
                    }
                    if (id2 != -1)
                    {
                        sb.Append(SSStringConstant.KANA_HAN_DAKU2L[id2]);
                        sb.Append(SSStringConstant.DAKUTEN_HAN[1]);
                        continue;
                    }
                }
                // Otherwise appends the converted or unchanged character.
                sb.Append(c);
            }

            // Second pass over the built key: every KANA_HAN_BO becomes KANA_HAN_MI, so the two
            // compare equal in searches.
            for (Int32 i = 0; i < sb.Length; i++)
            {
                if (sb[i] == SSStringConstant.KANA_HAN_BO)
                {
                    sb[i] = SSStringConstant.KANA_HAN_MI;
                }
            }
            // ConvZizu runs on the already half-width key, so its half-width branches (a base
            // character followed by KANA_HAN_DAKU1) are the ones that apply here.
            s = ConvZizu(sb.ToString());
            // SSStringUtils.CutSpace is the final step, applied to the result of ConvZizu.
            s = SSStringUtils.CutSpace(s);
            return s;
        }
        /// <summary>
        /// [変換]ぢ→じ、づ→ず の変換を行う
        /// </summary>
        /// <param name="s">変換対象の文字列</param>
        /// <returns>変換文字列</returns>
        public static String ConvZizu(String s)
        {
            // Null or empty input is returned as given; every input character produces exactly one
            // output character.
            if (s == null || s.Length < 1)
            {
                return s;
            }
            StringBuilder sb = new StringBuilder();
            for (Int32 i = 0; i < s.Length; i++)
            {
                Char c = s[i];
                // The half-width cases need a following KANA_HAN_DAKU1. Only the base character is
                // replaced (by KANA_HAN_SI or KANA_HAN_SU), and the mark is copied on the next
                // iteration, so the voiced pair changes its base but keeps its mark. The length
                // check keeps s[i + 1] in range; a base at the last position falls through to the
                // remaining comparisons.
                if (s[i] == SSStringConstant.KANA_HAN_TI && i < s.Length - 1)
                {
                    if (s[i + 1] == SSStringConstant.KANA_HAN_DAKU1)
                    {
                        c = SSStringConstant.KANA_HAN_SI;
                    }
                }
                else if (s[i] == SSStringConstant.KANA_HAN_TU && i < s.Length - 1)
                {
                    if (s[i + 1] == SSStringConstant.KANA_HAN_DAKU1)
                    {
                        c = SSStringConstant.KANA_HAN_SU;
                    }
                }
                else if (s[i] == SSStringConstant.KANA_ZEN_DI)
                {
                    // The full-width katakana and hiragana forms are single characters, so they
                    // are replaced directly without looking ahead.
                    c = SSStringConstant.KANA_ZEN_ZI;
                }
                else if (s[i] == SSStringConstant.KANA_ZEN_DU)
                {
                    c = SSStringConstant.KANA_ZEN_ZU;
                }
                else if (s[i] == SSStringConstant.HIRA_ZEN_DI)
                {
                    c = SSStringConstant.HIRA_ZEN_ZI;
                }
                else if (s[i] == SSStringConstant.HIRA_ZEN_DU)
                {
                    c = SSStringConstant.HIRA_ZEN_ZU;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// カタカナの拗音(左寄せの拗音から右寄せの拗音へ)を変換する
        /// </summary>
        /// <param name="c">変換したい文字</param>
        /// <returns></returns>
        public static Char ConvYouon(Char c)
        {
            // Defaults woConv to false, which selects the SYOUON2/LYOUON2 table pair.
            return ConvYouon(c, false);
        }
        /// <summary>
        /// カタカナの拗音(左寄せの拗音から右寄せの拗音へ)を変換する
        /// </summary>
        /// <param name="s">変換したい文字列</param>
        /// <returns></returns>
        public static String ConvYouon(String s)
        {
            // String form with the same default of false.
            return ConvYouon(s, false);
        }
        /// <summary>
        /// カタカナの拗音(左寄せの拗音から右寄せの拗音へ)を変換する
        /// </summary>
        /// <param name="c">変換したい文字</param>
        /// <param name="woConv">大文字「ヶ」を「か」に変換するかどうか。</param>
        /// <returns></returns>
        public static Char ConvYouon(Char c, Boolean woConv)
        {
            // woConv picks the table pair: true maps SYOUON to LYOUON, and false maps SYOUON2 to
            // LYOUON2. In both cases the character's first position in the source table selects
            // the aligned target character, and unknown characters pass through.
            if (woConv)
            {
                Int32 id = SSStringConstant.SYOUON.IndexOf(c);
                if (id != -1)
                {
                    c = SSStringConstant.LYOUON[id];
                }
            }
            else
            {
                Int32 id = SSStringConstant.SYOUON2.IndexOf(c);
                if (id != -1)
                {
                    c = SSStringConstant.LYOUON2[id];
                }
            }
            return c;
        }
        /// <summary>
        /// カタカナの拗音(左寄せの拗音から右寄せの拗音へ)を変換する
        /// </summary>
        /// <param name="s">変換したい文字列</param>
        /// <param name="woConv">大文字「ヶ」を「か」に変換するかどうか。</param>
        /// <returns></returns>
        public static String ConvYouon(String s, Boolean woConv)
        {
            // Null or empty input is returned as given; each character is mapped independently
            // with the same woConv.
            if (s == null || s.Length < 1)
            {
                return s;
            }
            StringBuilder sb = new StringBuilder();
            for (Int32 i = 0; i < s.Length; i++)
            {
                sb.Append(ConvYouon(s[i], woConv));                
            }
            return sb.ToString();
        }

        /// <summary>
        /// ひらがな→半角カタカナに変換する
        /// </summary>
        /// <param name="s">変換したい文字列</param>
        /// <returns></returns>
        public static String ConvHiraToHanKana(String s)
        {
            if (s == null || s.Length < 1)
            {
                return s;
            }
            // Runs two passes. Hiragana is shifted to full-width katakana, then the String
            // overload narrows it, which also splits precomposed voiced kana into a base plus a
            // mark, so the result can be longer than the input.
            return ConvKanaZenToHan(ConvHiraToKana(s));
        }
        /// <summary>
        /// 半角カタカナ→ひらがなに変換する
        /// </summary>
        /// <param name="s">変換したい文字列</param>
        /// <returns></returns>
        public static String ConvHanKanaToHira(String s)
        {
            if(s == null || s.Length < 1)
            {
                return s;
            }
            // Half-width kana and their following marks are merged into full-width characters
            // first, because ConvKanaToHira shifts only the full-width katakana range. A mark that
            // cannot merge is converted on its own by ConvKanaHanToZen.
            return ConvKanaToHira(ConvKanaHanToZenMarge(s));
        }

        /// <summary>
        /// 入力文字がnullだったらoutputを返却します。
        /// </summary>
        /// <param name="input"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        public static String ConvNullToValue(String input, String output)
        {
            // Only null is replaced; an empty string counts as a value and is returned.
            if (input == null)
            {
                return output;
            }
            else
            {
                return input;
            }
        }

        /// <summary>
        /// 半角を全角に変換（半角カタカナの濁点を結合する）
        /// </summary>
        /// <param name="mozi"></param>
        /// <returns></returns>
        public static String ConvHanToZen(String mozi)
        {
            // Merging of half-width kana with their voicing marks is on by default.
            return ConvHanToZen(mozi, true);
        }

        /// <summary>
        /// 半角を全角に変換
        /// </summary>
        /// <param name="mozi"></param>
        /// <returns></returns>
        public static String ConvHanToZen(String mozi, Boolean kanaMarge)
        {
            // With kanaMarge true, merged pairs are already full-width before the per-character
            // pass. A null mozi comes back from the merge step as null and then throws at
            // str.ToCharArray.
            String str = null;
            if (kanaMarge)
            {
                str = ConvKanaHanToZenMarge(mozi);
            }
            else
            {
                str = mozi;
            }
            StringBuilder buf = new StringBuilder();
            Char[] charAry = str.ToCharArray();

            for (Int32 i = 0; i < (str.Length); i++)
            {
                // The first change wins, tried in this order: digits, letters, space, symbols,
                // kana (which falls back to voicing marks), then punctuation. A character matching
                // none of these is copied unchanged.
                Char c = ConvNumericHanToZen(charAry[i]);
                if (c == charAry[i])
                {
                    c = ConvAlphabetHanToZen(charAry[i]);
                    if (c == charAry[i])
                    {
                        c = ConvSpaceHanToZen(charAry[i]);
                        if (c == charAry[i])
                        {
                            c = ConvSymbolHanToZen(charAry[i]);
                            if (c == charAry[i])
                            {
                                // Because kana is tried before the KUTEN tables, a character
                                // listed in both KANA_HAN and KUTEN_HAN is widened by the kana
                                // table.
                                c = ConvKanaHanToZen(charAry[i]);
                                if (c == charAry[i])
                                {
                                    c = ConvKutenHanToZen(charAry[i]);
                                }
                            }  
                        }
                    }  
                }
                // One output character per character, so the length equals the length after
                // merging.
                buf.Append(c);
            }
            return buf.ToString();
        }

        /// <summary>
        /// 全角を半角に変換
        /// </summary>
        /// <param name="mozi"></param>
        /// <returns></returns>
        public static String ConvZenToHan(String mozi)
        {
            // There is no null or empty guard: a null mozi throws at ToCharArray, and an empty one
            // returns an empty string.
            String str = null;
            str = mozi;
            StringBuilder buf = new StringBuilder();
            Char[] charAry = str.ToCharArray();

            for (Int32 i = 0; i < (str.Length); i++)
            {
                //カタカナか確認
                String katakana = null;
                // Kana is tried first and through the String overload, so a precomposed voiced
                // kana can become two characters. Any change here is appended directly and the
                // other checks are skipped.
                katakana = ConvKanaZenToHan(charAry[i].ToString());
                if (katakana != charAry[i].ToString())
                {
                    buf.Append(katakana);
                    continue;
                }

                // For non-kana characters the order is digits, letters, space, symbols, then
                // punctuation; voicing marks were already covered by the kana fallback above.
                Char c = ConvNumericZenToHan(charAry[i]);
                if (c == charAry[i])
                {
                    c = ConvAlphabetZenToHan(charAry[i]);
                    if (c == charAry[i])
                    {
                        c = ConvSpaceZenToHan(charAry[i]);
                        if (c == charAry[i])
                        {
                            c = ConvSymbolZenToHan(charAry[i]);
                            if (c == charAry[i])
                            {
                                c = ConvKutenZenToHan(charAry[i]);
                            }
                        }
                    }
                }
                buf.Append(c);
            }
            return buf.ToString();
        }

        /// <summary>
        /// VisualBasicのStrConv(s, param, lcid)相当
        /// </summary>
        /// <param name="s"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        [Obsolete("当メソッドは今後サポートされません。(Uniコードしか振られていない文字は'?'になります。)", true)]
        public static String ConvByParam(String s, SSStrConv param)
        {
            // The locale id comes from the calling thread's current culture, so the output can
            // differ between threads with different cultures. The Obsolete attribute with true
            // makes any call to this method a compile error.
            int lcid = Thread.CurrentThread.CurrentCulture.LCID;
            // The SSStrConv value is cast directly to VbStrConv, so its numeric flags are passed
            // on as they are.
            string retStr = Strings.StrConv(s, (VbStrConv)param, lcid);

            //Uniコードはサロゲート文字でも何でもないのに、Ascii等にStrConv等で変換すると、'円'記号が'?'になってしまう為、
            //全角変換する時に限り、Replaceパッチを当てます。
            if ((param & SSStrConv.Zenkaku) == SSStrConv.Zenkaku)
            {
                // Only when the Zenkaku flag bit is set is every backslash in the result replaced
                // with the full-width yen sign "￥".
                return retStr.Replace("\\", "￥");
            }
            else
            {
                return retStr;
            }
        }

        /// <summary>
        /// 算用数字（全角）→漢数字（大字）変換
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static String MapSannumToKannum(String str)
        {
            // Index n holds the kanji for digit n, except that index 0 holds the full-width "０"
            // rather than a kanji.
            String[] haniMoji = {"０", "一", "二", "三", "四", "五", "六", "七", "八", "九"};

            String build = "";
            for (Int32 i = 0; i < str.Length; i++)
            {
                // Half-width and full-width digits map to the same entry, e.g. "1０5" gives "一０五".
                switch (str[i])
                {
                    case '0':
                    case '０':
                        build += haniMoji[0];
                        break;
                    case '1':
                    case '１':
                        build += haniMoji[1];
                        break;
                    case '2':
                    case '２':
                        build += haniMoji[2];
                        break;
                    case '3':
                    case '３':
                        build += haniMoji[3];
                        break;
                    case '4':
                    case '４':
                        build += haniMoji[4];
                        break;
                    case '5':
                    case '５':
                        build += haniMoji[5];
                        break;
                    case '6':
                    case '６':
                        build += haniMoji[6];
                        break;
                    case '7':
                    case '７':
                        build += haniMoji[7];
                        break;
                    case '8':
                    case '８':
                        build += haniMoji[8];
                        break;
                    case '9':
                    case '９':
                        build += haniMoji[9];
                        break;
                    default:
                        // Any non-digit character makes the whole result null, even after earlier
                        // digits were converted.
                        return null;
                }
            }
            return build;
        }

        /// <summary>
        /// 算用数字→漢数字に変換
        /// </summary>
        /// <param name="str">変換したい文字列</param>
        /// <param name="kuraitori">位取りするかどうか。0:位取りしない 1:位取りする</param>
        /// <returns>変換後の文字列</returns>
        public static String ConvSannumToKannum(String str, Int32 kuraitori)
        {
            // The 20 strings cover half-width and full-width digits. Each is one character long,
            // so Convert.ToChar below accepts them.
            String[] en = {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "０", "１", "２", "３", "４", "５", "６", "７", "８", "９"};
            //ここまで半角、ここから全角
            String[] kuraimoji = {"万", "億", "兆"};
            String retStr = "";
            String retStr2 = "";
            Int32 kuraiNum = 0;

            //-----変換前文字長チェック
            if (str.Length > 16)
            {
                // More than 16 characters returns null before anything else; a null str throws
                // here at str.Length.
                return null;
            }

            // An empty string gives an empty result.
            if (str.Length == 0)
            {
                return retStr;
            }

            //-----変換できない文字が入っているとnullを返す。
            Boolean check;
            // Every character must equal one of the 20 digit forms; any other character, such as a
            // sign or separator, makes the method return null.
            for (Int32 i = 0; i < str.Length; i++)
            {
                check = false;
                for (Int32 j = 0; j < en.Length; j++)
                {
                    if (str[i] == Convert.ToChar(en[j]))
                    {
                        check = true;
                    }
                }
                if (!check)
                {
                    return null;
                }
            }


            //-----位取りしない場合
            if (kuraitori == 0)
            {
                // Without place units each digit is mapped on its own, e.g. "105" becomes "一０五".
                return MapSannumToKannum(str);
            }
            //-----位取りする場合
            else if (kuraitori == 1)
            {
                Int32 kuraisoeNum; //位の判定に使用
                // i counts positions from the right (0 for the ones digit), while j indexes the
                // same digit from the left. Pieces are appended in reverse reading order, and the
                // string is reversed at the end.
                for (Int32 i = 0, j = str.Length - 1; j > -1; i++, j--)
                {
                    // Gives the digit's position within its group of four: 0 ones, 1 tens, 2
                    // hundreds, 3 thousands.
                    kuraisoeNum = i % 4;

                    // When a new four-digit group starts, its unit character (万, 億 or 兆) is
                    // emitted before the group's digits. Because the result is reversed later, the
                    // unit ends up after them. The 16-character limit above keeps kuraiNum within
                    // the three entries of kuraimoji. The unit is left out when the whole
                    // group is zero.
                    if (j != str.Length - 1 && kuraisoeNum == 0)
                    {
                        // The window is the four digits (fewer at the left edge) ending at j, i.e.
                        // the group just starting. For "100000000" the group ending at j = 4 is
                        // "0000", so 万 is skipped; at j = 0 the window "1" is non-zero, so 億 is
                        // added and the result is "一億".
                        if (str.Substring(Math.Max(0, j - 3), Math.Min(4, j + 1)).Trim('0', '０').Length > 0)
                        {
                            retStr += kuraimoji[kuraiNum];
                        }
                        kuraiNum++;
                    }
                    switch (kuraisoeNum)
                    {
                        //-----位読み
                        case 0:
                            //---0だったら無視して次の筆頭へ
                            if (str[j] == '0' || str[j] == '０')
                            {
                                break;
                            }
                            else
                            {
                                // In the ones place a non-zero digit is always written, even 1, so
                                // "10000" gives "一万". A zero writes nothing, so "0" gives an empty
                                // string.
                                retStr += MapSannumToKannum(str[j].ToString());
                            }
                            break;
                            //-----十読み
                        case 1:
                            //---0だったら無視して次の筆頭へ
                            if (str[j] == '0' || str[j] == '０')
                            {
                                break;
                            }
                            else
                            {
                                // Tens, hundreds and thousands emit the unit before the digit
                                // because of the final reversal. A digit 1 writes only the unit,
                                // so "10" gives "十".
                                retStr += "十";
                            }
                            //---1だったら、無視して次の筆頭へ
                            if (str[j] == '1' || str[j] == '１')
                            {
                                break;
                            }
                            else
                            {
                                retStr += MapSannumToKannum(str[j].ToString());
                            }
                            break;
                            //-----百読み
                        case 2:
                            //---０だったら無視して次の筆頭へ
                            if (str[j] == '0' || str[j] == '０')
                            {
                                break;
                            }
                            else
                            {
                                retStr += "百";
                            }
                            //---１だったら、無視して次の筆頭へ
                            if (str[j] == '1' || str[j] == '１')
                            {
                                break;
                            }
                            else
                            {
                                retStr += MapSannumToKannum(str[j].ToString());
                            }
                            break;
                            //-----千読み
                        case 3:
                            //---０だったら無視して次の筆頭へ
                            if (str[j] == '0' || str[j] == '０')
                            {
                                break;
                            }
                            else
                            {
                                retStr += "千";
                            }
                            //---１だったら、無視して次の筆頭へ
                            if (str[j] == '1' || str[j] == '１')
                            {
                                break;
                            }
                            else
                            {
                                retStr += MapSannumToKannum(str[j].ToString());
                            }
                            break;
                    }
                }
                // Reversing turns the built "五百二千" for "1205" into "千二百五", and "万二十" for "120000"
                // into "十二万".
                for (Int32 i = retStr.Length - 1; i > -1; i--)
                {
                    retStr2 += retStr[i].ToString();
                }

                return retStr2;
            }
            //位取りの値がおかしい
            return null;
        }

        /// <summary>
        /// 漢数字（大字）→算用数字（全角）変換
        /// </summary>
        /// <param name="str"></param>
        /// <param name="hanzen">全角or半角を指定する。0:半角、1:全角</param>
        /// <returns></returns>
        private static String MapKannumToSannum(String str, Int32 hanzen)
        {
            String retStr = "";

            String[] hanMoji = {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9"};
            String[] zenMoji = {"０", "１", "２", "３", "４", "５", "６", "７", "８", "９"};
            String[] tMoji;

            // hanzen selects half-width (0) or full-width (1) digit strings; any other value
            // returns null.
            if (hanzen == 0)
            {
                tMoji = hanMoji;
            }
            else if (hanzen == 1)
            {
                tMoji = zenMoji;
            }
            else
            {
                return null; //存在しないモードを指定していたらreturn
            }

            for (Int32 i = 0; i < str.Length; i++)
            {
                // Only the full-width "０" and the nine kanji digits are accepted, each giving one
                // output digit. A unit kanji such as 十, or any other character, makes the result
                // null.
                switch (str[i])
                {
                    case '０':
                        retStr += tMoji[0];
                        break;
                    case '一':
                        retStr += tMoji[1];
                        break;
                    case '二':
                        retStr += tMoji[2];
                        break;
                    case '三':
                        retStr += tMoji[3];
                        break;
                    case '四':
                        retStr += tMoji[4];
                        break;
                    case '五':
                        retStr += tMoji[5];
                        break;
                    case '六':
                        retStr += tMoji[6];
                        break;
                    case '七':
                        retStr += tMoji[7];
                        break;
                    case '八':
                        retStr += tMoji[8];
                        break;
                    case '九':
                        retStr += tMoji[9];
                        break;
                    default:
                        return null;
                }
            }
            return retStr;
        }

        /// <summary>
        /// 漢数字（大字）かどうかをチェック
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static Boolean NumCheck(String str)
        {
            // These are the same ten strings that MapKannumToSannum accepts, so a character
            // passing this check always maps to a digit there.
            String[] daiji = {"０", "一", "二", "三", "四", "五", "六", "七", "八", "九"};

            for (Int32 j = 0; j < str.Length; j++)
            {
                Boolean check = false;
                for (Int32 k = 0; k < daiji.Length; k++)
                {
                    if (str[j].ToString() == daiji[k])
                    {
                        check = true;
                    }
                }
                if (!check)
                {
                    return false;
                }
            }
            // An empty string passes, since the loop never runs.
            return true;
        }

        /// <summary>
        /// 漢数字を算用数字（全角）に変換
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static Int32 ConvKannumToIntNum(String str)
        {
            // Sums the value of one group below 万 by reading the units 千, 百 and 十, each multiplied
            // by the digit just before it; a digit counts only as that multiplier or when it is
            // the last character. Example "二十五": 二 is skipped on its own, 十 with 二 before it adds
            // 20, and the final 五 adds 5, giving 25.
            Int32 ketaSu = 0;

            for (Int32 i = 0; i < str.Length; i++)
            {
                //千で処理中
                if (str[i].ToString() == "千")
                {
                    // A unit with no digit before it, or with another unit before it, counts as
                    // one of that unit, so "千" alone adds 1000.
                    Int32 sen = 1000;
                    if (i > 0)
                    {
                        //千の前が大字か確認
                        if (NumCheck(str[i - 1].ToString()))
                        {
                            // NumCheck has already accepted the character, so the mapped string is
                            // a single half-width digit and Convert.ToInt32 gets a valid number.
                            String strNum = MapKannumToSannum(str[i - 1].ToString(), 0);
                            sen *= Convert.ToInt32(strNum);
                        }
                    }
                    ketaSu += sen;
                }
                    //百で処理中
                else if (str[i].ToString() == "百")
                {
                    Int32 hyaku = 100;
                    if (i > 0)
                    {
                        //百の前が大字か確認
                        if (NumCheck(str[i - 1].ToString()))
                        {
                            String strNum = MapKannumToSannum(str[i - 1].ToString(), 0);
                            hyaku *= Convert.ToInt32(strNum);
                        }
                    }
                    ketaSu += hyaku;
                }
                    //十で処理中
                else if (str[i].ToString() == "十")
                {
                    Int32 juu = 10;
                    if (i > 0)
                    {
                        //十の前が大字か確認
                        if (NumCheck(str[i - 1].ToString()))
                        {
                            String strNum = MapKannumToSannum(str[i - 1].ToString(), 0);
                            juu *= Convert.ToInt32(strNum);
                        }
                    }
                    ketaSu += juu;
                }
                    //ループ最終で処理中(一の位の処理)
                else if (i == str.Length - 1)
                {
                    //最後の文字が大字か確認
                    if (NumCheck(str[i].ToString()))
                    {
                        // The last character counts as ones only when it is a digit. A final unit
                        // was handled by the branches above and is not counted twice.
                        String strNum = MapKannumToSannum(str[i].ToString(), 0);
                        Int32 ichi = Convert.ToInt32(strNum);
                        ketaSu += ichi;
                    }
                }
            }
            // An empty group, as passed when a group unit has nothing before it, sums to 0.
            return ketaSu;
        }

        /// <summary>
        /// 漢数字を算用数字に変換
        /// </summary>
        /// <param name="str">変換したい漢数字</param>
        /// <param name="zen">漢数字から算用数字への変換結果を半角とするか、全角とするかを選択する。0は半角、１は全角</param>
        /// <returns></returns>
        public static String ConvKannumToSannum(String str, Int32 zen)
        {
            // Every character must be one of these 16 (the digits, 十, 百, 千 and the group units 万,
            // 億, 兆); anything else returns null.
            String[] allKann = {"０", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "百", "千", "万", "億", "兆"};
            String[] kaketa = {"十", "百", "千", "万", "億", "兆"};
            // conlist lists the group units from largest down, ending with the sentinel "E" that
            // is appended to the input; power holds the multiplier for each position.
            String[] conlist = {"兆", "億", "万", "E"};
            Int64[] power = {1000000000000, 100000000, 10000, 1};
            String retStr = "";
            Int64 retInt = 0;
            //この値はマーカーとして挿入する
            Int32 kUke = 0;
            //-----変換前文字長チェック

            if (str.Length == 0)
            {
                return retStr;
            }

            // Validation pass; a null str has already thrown at str.Length.
            for (Int32 i = 0; i < str.Length; i++)
            {
                Boolean check = false;
                for (Int32 j = 0; j < allKann.Length; j++)
                {
                    if (str[i].ToString() == allKann[j])
                    {
                        check = true;
                    }
                }
                if (!check)
                {
                    return null;
                }
            }

            // kUke becomes 1 if any unit kanji appears; the break only leaves the inner loop.
            for (Int32 i = 0; i < str.Length; i++)
            {
                for (Int32 j = 0; j < kaketa.Length; j++)
                {
                    if (str[i].ToString() == kaketa[j])
                    {
                        kUke = 1;
                        break;
                    }
                }
            }

            // Without units the string is a plain digit sequence mapped character by character,
            // e.g. "二０五" gives "205", or "２０５" with zen 1. Any other zen falls through and ends in
            // null.
            if (zen == 0 && kUke == 0)
            {
                return MapKannumToSannum(str, 0);
            }

            if (zen == 1 && kUke == 0)
            {
                return MapKannumToSannum(str, 1);
            }

            if (kUke == 1)
            {
                Int32 tiIndex = 0;
                Int32 tiLength;
                String moji = "";

                //以下ではAllkannから切り取るようにして変換する
                String allKann_syori = "";
                // The appended "E" lets the last segment, after the final group unit, be found
                // like the others.
                allKann_syori = str + "E";

                for (Int32 i = 0; i < conlist.Length; i++)
                {
                    // Each unit's first occurrence ends one segment, which runs from just after
                    // the previously found unit. Units that are absent are skipped without moving
                    // tiIndex.
                    Int32 conindex = allKann_syori.IndexOf(conlist[i]);
                    if (conindex != -1)
                    {
                        tiLength = conindex - tiIndex;

                        moji = allKann_syori.Substring(tiIndex, tiLength);
                        tiIndex = conindex + 1;
                        // Example "三千二百万五": the segment before 万 is "三千二百" = 3200, times 10000,
                        // and the segment before E is "五" = 5, giving 32000005. An empty segment,
                        // as in "万" alone, adds 0.
                        retInt += ConvKannumToIntNum(moji) * power[i];
                    }
                }
                // The sum is written in half-width digits and widened only for zen 1. Other zen
                // values return null after the work is done.
                retStr = retInt.ToString();
                if (zen == 0)
                {
                    return retStr;
                }
                else if (zen == 1)
                {
                    retStr = ConvNumericHanToZen(retStr);
                    return retStr;
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// ユニコード文字列からアルファベットに変換する
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static String ConvUnToStr(String str)
        {
            // ユニコードの先頭4桁のキーワードを除く
            if (str.Length < 4 || str.IndexOf("=UN=", 0, 4) == -1)
            {
                // Input shorter than four characters, or not starting with "=UN=", is returned
                // unchanged; a null str throws at str.Length.
                return str;
            }
            // The rest is read as hexadecimal text, two characters per byte.
            String hexStr = str.Substring(4);
            // 先頭４文字を除いた文字数が２の倍数でない場合は処理しない
            if (hexStr.Length % 2 != 0)
            {
                // An odd count of hex characters cannot form whole bytes, so the input is returned
                // as is.
                return str;
            }
            // バイト変換オブジェクトを生成する
            Encoding encoding = Encoding.GetEncoding("unicodeFFFE");
            // 割り切るため１バイトの２で除算する
            Int32 divLen = hexStr.Length;
            // "unicodeFFFE" is big-endian UTF-16, so each pair of bytes forms one character with
            // the high byte first: "=UN=0041" gives the bytes 00 41 and the text "A".
            divLen = divLen / 2;
            Byte[] bytes = new Byte[divLen];
            Int32 i2 = 0;
            // バイトの配列に変換する
            for (Int32 i = 0; i < hexStr.Length; i += 2)
            {
                // Byte.Parse with AllowHexSpecifier reads each two-character slice; a character
                // that is not a hex digit throws FormatException.
                bytes[i2] = Byte.Parse(hexStr.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                i2++;
            }
            // 文字列を返す
            String retStr = encoding.GetString(bytes);
            return retStr;
        }
        #endregion
    }
}
