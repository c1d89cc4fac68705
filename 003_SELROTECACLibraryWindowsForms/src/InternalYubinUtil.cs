/*
 * Provides substrings that clip to the string instead of throwing, and finds runs of digits, where
 * a digit is an ASCII 0–9 or a full-width ０–９ (U+FF10–U+FF19). GetNumTextInfo widens a position
 * outward over neighbouring digits using IsNumericChar. It then builds a NumTextInfo, whose
 * constructor cuts the run out with GetSubString. JoinStringWithNumSpace applies the same digit
 * test to the characters where two strings meet.
 */
namespace SELROTEC.ACLibrary.Windows.Forms
{
    internal class InternalYubinUtil
    {
        /// <summary>
        /// A start outside the string gives an empty string rather than an exception, and a length
        /// that runs past the end is clipped. For example, "abcdef" with start 4 and length 5 is
        /// clipped to length 2 and gives "ef", while start 6 gives an empty string.
        /// </summary>
        public static string GetSubString(string source, int start, int length)
        {
            if (start < 0)
            {
                return string.Empty;
            }

            if (start > source.Length - 1)
            {
                return string.Empty;
            }

            if (start + length > source.Length)
            {
                length = source.Length - start;
            }

            return source.Substring(start, length);
        }

        public static string GetSubString(string source, int start)
        {
            // Takes everything from start to the end. A start past the end makes this length zero
            // or negative, but the three-argument form returns an empty string before it uses the
            // length.
            int length = source.Length - start;
            return GetSubString(source, start, length);
        }

        public static string JoinStringWithNumSpace(string source1, string source2)
        {
            if (IsNumericChar(source1, source1.Length - 1) == true
            && IsNumericChar(source2, 0) == true
            )
            {
                return source1 + "　" + source2;
            }
            return source1 + source2;
        }

        public static NumTextInfo GetNumTextInfo(string source, int pos)
        {
            // Returns null when pos is outside the string or not on a digit. Otherwise start and
            // end are the inclusive bounds of the digit run that contains pos; for example,
            // "ab12c" at pos 3 gives Start 2, End 3 and Text "12".
            if (pos < 0 || pos > source.Length - 1)
            {
                return null;
            }

            if (IsNumericChar(source, pos) == false)
            {
                return null;
            }

            int start = pos;

            for (int i = pos; i >= 0; i--)
            {
                if (IsNumericChar(source, i) == false)
                {
                    break;
                }

                start = i;
            }

            int end = pos;

            for (int j = pos; j < source.Length; j++)
            {
                if (IsNumericChar(source, j) == false)
                {
                    break;
                }

                end = j;
            }

            return new NumTextInfo(start, end, source);
        }

        public static bool IsNumericChar(string source, int pos)
        {
            if (pos < 0 || pos > source.Length - 1)
            {
                return false;
            }

            char ch = source[pos];

            if (IsNumeric(ch)) return true;

            return false;
        }

        private static bool IsNumeric(char text)
        {
            if (0xFF10 <= text && text <= 0xFF19) return true;
            if ('0' <= text && text <= '9') return true;

            return false;
        }

        public class NumTextInfo
        {
            public int Start;
            public int End;
            public string Text;

            public NumTextInfo(int start, int end, string source)
            {
                this.Start = start;
                this.End = end;
                this.Text = GetSubString(source, start, end - start + 1);
            }
        }
    }
}
