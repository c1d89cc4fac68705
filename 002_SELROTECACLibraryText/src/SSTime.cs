/*
 * Holds a time as a single hhmmss integer, where 999999999 means no time, and converts it to and
 * from text using the tokens HH, H, mm, m, ss and s. FormatCustom and ParseCustom both walk the
 * format with SSDate.MatchToken. ParseCustom reads digits with SSDate.ReadNumber and builds its
 * result through the validating constructor.
 */
using System;
using System.Text;

namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// 時刻（時・分・秒）です。
    /// </summary>
    public class SSTime
    {
        /// <summary>空の時刻を表す値。</summary>
        public const int EmptyTimeInt = 999999999;

        /// <summary>書式記号（長いものから）。</summary>
        private static readonly string[] Tokens = { "HH", "mm", "ss", "H", "m", "s" };

        private readonly int _timeInt;

        /// <summary>時刻の数値（hhmmss）から作成します。999999999 は空の時刻です。</summary>
        /// <exception cref="ArgumentOutOfRangeException">時刻として正しくない場合</exception>
        public SSTime(int hhmmss)
        {
            // Each part is checked by division: 235960 fails because its seconds are 60, and
            // 240000 fails because its hour is 24. Negative values other than the empty marker are
            // also rejected.
            if (hhmmss != EmptyTimeInt && (hhmmss < 0 || hhmmss / 10000 > 23 || hhmmss / 100 % 100 > 59 || hhmmss % 100 > 59))
            {
                throw new ArgumentOutOfRangeException("hhmmss", hhmmss, "時刻として正しくありません。");
            }
            _timeInt = hhmmss;
        }

        /// <summary>時刻の数値（hhmmss）を取得します。空の時刻は 999999999 です。</summary>
        public int TimeInt { get { return _timeInt; } }

        /// <summary>
        /// カスタム書式で編集します。書式記号：HH/H 時、mm/m 分、ss/s 秒。空の時刻は空文字です。
        /// </summary>
        public string FormatCustom(string format)
        {
            if (_timeInt == EmptyTimeInt || format == null)
            {
                return string.Empty;
            }
            // Example: 93005 splits into 9, 30 and 5, so "HH:mm:ss" gives "09:30:05" and "H:m"
            // gives "9:30".
            int[] values = { _timeInt / 10000, _timeInt / 100 % 100, _timeInt % 100 };
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            while (pos < format.Length)
            {
                string token = SSDate.MatchToken(format, pos, Tokens);
                if (token == null)
                {
                    sb.Append(format[pos++]);
                    continue;
                }
                pos += token.Length;
                // The token's first letter picks the slot: "H" is 0, "m" is 1 and "s" is 2.
                int value = values["Hms".IndexOf(token[0])];
                sb.Append(token.Length == 2 ? value.ToString("00") : value.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// カスタム書式で文字列を時刻として読み取ります。書式にない項目は 0 です。
        /// </summary>
        /// <exception cref="FormatException">時刻として読み取れない場合</exception>
        public static SSTime ParseCustom(string text, string format)
        {
            // A null text is read as empty, and surrounding spaces are ignored.
            string s = (text ?? string.Empty).Trim();
            int[] values = new int[3];
            int pos = 0, fpos = 0;
            while (fpos < format.Length)
            {
                string token = SSDate.MatchToken(format, fpos, Tokens);
                if (token == null)
                {
                    // A literal in the format consumes one matching character of the text if there
                    // is one; if the character differs, it is skipped without failing.
                    if (pos < s.Length && s[pos] == format[fpos])
                    {
                        pos++;
                    }
                    fpos++;
                    continue;
                }
                fpos += token.Length;
                // The number goes into the slot named by the token, and a later token for the same
                // letter overwrites an earlier one.
                values["Hms".IndexOf(token[0])] = SSDate.ReadNumber(s, ref pos, 2);
            }
            // The parse fails if any text is left over after the format is consumed, or if the
            // hour is over 23 or the minutes or seconds are over 59.
            if (pos != s.Length || values[0] > 23 || values[1] > 59 || values[2] > 59)
            {
                throw new FormatException("時刻として正しくありません。");
            }
            return new SSTime(values[0] * 10000 + values[1] * 100 + values[2]);
        }
    }
}
