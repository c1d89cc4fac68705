using System;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;

namespace SELROTEC.ACLibrary.Text
{
    /// <summary>
    /// 文字列をチェックするためのメソッドを含む定数を公開します。
    /// </summary>
    /// <example>
    /// <code>
    /// static void Main(string[] args)
    /// {
    ///		bool result = SSStringChecker.IsAnk("TKCです。");
    /// }
    /// </code>
    /// </example>
    public class SSStringChecker
    {
        private static Encoding encoding;

        static SSStringChecker()
        {
            // The regexes are built once and shared. Anchors ^ and $ force a full-string match.
            _digitCheck = new Regex("^[0-9]+$");
            _integerCheck = new Regex("^[-+]?[0-9]+$");
            // The integer part is required and the fraction may be empty, so "1." passes but ".5"
            // does not.
            _numericCheck = new Regex(@"^[+-]?\d+(\.\d*)?$");

            // Shift_JIS may be unavailable on some runtimes. It is then null, and IsAnkOld reports
            // every character as ANK.
            try
            {
                encoding = Encoding.GetEncoding("Shift_JIS");
            }
            catch
            {
                encoding = null;
            }
        }

        /// <summary>
        /// 指定した文字がANK(半角英数カナ)文字であるかどうかを返します。
        /// </summary>
        /// <param name="c">指定した文字</param>
        /// <returns>ANK(半角英数カナ)文字ならtrue、そうでなければfalse。</returns>
        /// <example>
        /// <code>
        /// static void Main(string[] args)
        /// {
        ///		bool result = SSStringChecker.IsAnk('あ');
        /// }
        /// </code>
        /// </example>
        public static bool IsAnk(char c)
        {
            // Range table only; no encoding is involved. It accepts 0x0000 to 0x0080, selected
            // Latin-1 characters and the half-width katakana block FF61 to FF9F, so control
            // characters also count as ANK.
            if ((0x0000 <= c && c <= 0x0080) ||
            c == 0x00A1 || c == 0x00A5 || c == 0x00A6 || c == 0x00A9 ||
                c == 0x00AA || c == 0x00AD || c == 0x00AE || c == 0x00B2 ||
                c == 0x00B3 || c == 0x00B9 || c == 0x00BA ||
                0x00C0 <= c && c <= 0x00D6 ||
                0x00D8 <= c && c <= 0x00F6 ||
                0x00F8 <= c && c <= 0x00FF ||
                0xF8F0 <= c && c <= 0xF8F3 ||
                0xFF61 <= c && c <= 0xFF9F)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 指定した文字がANK(半角英数カナ)文字であるかどうかを返します。
        /// </summary>
        /// <param name="c">指定した文字</param>
        /// <returns>ANK(半角英数カナ)文字ならtrue、そうでなければfalse。</returns>
        /// <example>
        /// <code>
        /// static void Main(string[] args)
        /// {
        ///		bool result = SSStringChecker.IsAnk('あ');
        /// }
        /// </code>
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static bool IsAnkOld(char c)
        {
            if (encoding == null)
            {
                return true;
            }

            char[] chars ={ c };
            if (c == '?')
            {
                return true;
            }

            byte[] bytes = encoding.GetBytes(chars);
            int len = bytes.Length;
            // A single 0x3F here can only mean the character was unmappable, since a real '?' has
            // already returned.
            if (len == 1 && bytes[0] == 0x3F)
            {
                return false;
            }
            else if (len == 1)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// 指定した文字列がANK(半角英数カナ)文字列であるかどうかを返します。
        /// </summary>
        /// <param name="s">指定した文字列</param>
        /// <returns>ANK(半角英数カナ)文字ならtrue、そうでなければfalse。</returns>
        /// <example>
        /// <code>
        /// static void Main(string[] args)
        /// {
        ///		bool result = SSStringChecker.IsAnk("TKCです。");
        /// }
        /// </code>
        /// </example>
        public static bool IsAnk(string s)
        {
            for (int ii = 0; ii < s.Length; ii++)
            {
                if (IsAnk(s[ii]) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 指定した文字列が全角文字列であるかどうかを返します。
        /// </summary>
        /// <param name="s">指定した文字列</param>
        /// <returns>全角文字列ならtrue、そうでなければfalse。</returns>
        /// <example>
        /// <code>
        /// static void Main(string[] args)
        /// {
        ///		bool result = SSStringChecker.IsZenkaku("TKCです。");
        /// }
        /// </code>
        /// </example>
        public static bool IsZenkaku(string s)
        {
            for (int ii = 0; ii < s.Length; ii++)
            {
                if (IsAnk(s[ii]) == true)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 指定した文字列が半角カナ文字列であるかどうかを返します。
        /// </summary>
        /// <param name="s">指定した文字列</param>
        /// <returns>半角カナ文字列ならtrue、そうでなければfalse。</returns>
        /// <example>
        /// <code>
        /// static void Main(string[] args)
        /// {
        ///		bool result = SSStringChecker.IsAnkKana("もしかして。");
        /// }
        /// </code>
        /// </example>
        public static bool IsAnkKana(string s)
        {
            bool result = true;
            for (int ii = 0; ii < s.Length; ii++)
            {
                string str = s.Substring(ii, 1);
                char[] cs = str.ToCharArray();
                if (cs[0] != SSStringConstant.SPACE_HAN && cs[0] != SSStringConstant.KANA_HAN_MI)
                {
                    if (cs[0] < SSStringConstant.KANA_HAN_START || cs[0] > SSStringConstant.KANA_HAN_DAKU2)
                    {
                        //ひとつでもだめならそこで処理終了
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        private static Regex _digitCheck;

        /// <summary>
        /// 数値データかどうかをチェックします。
        /// </summary>
        /// <param name="s">チェックを行う文字列</param>
        /// <returns>数値データである場合はTrue</returns>
        /// <example>
        /// <code>
        /// static void Main(string[] args)
        /// {
        ///		bool result = SSStringChecker.IsDigit("123456");
        /// }
        /// </code>
        /// </example>
        public static bool IsDigit(string s)
        {
            Match ret = _digitCheck.Match(s);
            return ret.Success;
        }

        private static Regex _integerCheck;

        /// <summary>
        /// 整数かどうかをチェックします。
        /// </summary>
        /// <param name="s">チェックを行う文字列</param>
        /// <returns>数値データである場合はTrue</returns>
        /// <example>
        /// <code>
        /// static void Main(string[] args)
        /// {
        ///		bool result = SSStringChecker.IsInteger("123456");
        /// }
        /// </code>
        /// </example>
        public static bool IsInteger(string s)
        {
            Match ret = _integerCheck.Match(s);
            return ret.Success;
        }

        private static Regex _numericCheck;

        /// <summary>
        /// 数値かどうかをチェックします（小数を含む）。
        /// </summary>
        /// <param name="s">チェックを行う文字列</param>
        /// <example>
        /// <code>
        /// static void Main(string[] args)
        /// {
        ///		bool result = SSStringChecker.IsNumeric("123.456");
        /// }
        /// </code>
        /// </example>
        public static bool IsNumeric(string s)
        {
            Match ret = _numericCheck.Match(s);
            return ret.Success;
        }

        /// <summary>
        /// 値を Int32 に変換することができるかどうかをチェックします。
        /// </summary>
        /// <param name="s">変換する文字列</param>
        /// <returns>変換できる場合はTrue</returns>
        /// <example>
        /// <code>
        /// static void Main(string[] args)
        /// {
        ///		bool result = SSStringChecker.CanParseInt("123456");
        /// }
        /// </code>
        /// </example>
        public static bool CanParseInt(string s)
        {
            try
            {
                Int32.Parse(s);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 値を Decimal に変換することができるかどうかをチェックします。
        /// </summary>
        /// <param name="s">変換する文字列</param>
        /// <example>
        /// <code>
        /// static void Main(string[] args)
        /// {
        ///		bool result = SSStringChecker.CanParseDecimal("123456");
        /// }
        /// </code>
        /// </example>
        public static bool CanParseDecimal(string s)
        {
            // Parsing uses the current culture and Number style, so group separators such as
            // "1,000" are accepted.
            try
            {
                Decimal.Parse(s);
                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
