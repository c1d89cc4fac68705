/*
 * Writes fields to a TextWriter. A field containing a comma, tab, quote, CR or LF is wrapped in
 * quotes, with each quote inside it doubled. The _NeedSeparator flag carries state between Write
 * calls, so the separator goes before every field except the first one of a line.
 */
using System.IO;

namespace SELROTEC.ACLibrary.Text
{
    /// <summary>
    /// CSV形式またはTSV形式のファイルに書き込むライタを表現します。
    /// </summary>
    internal class SSCSVWriter
    {
        private const char COMMA = ',';
        private const char TAB = '\t';
        private const char QUOTE = '"';
        private const char CR = (char)13;
        private const char LF = (char)10;
        private const string CRLF = "\r\n";

        /// <summary>
        /// SSCSVWriterクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="writer">文字を書き込むライタ</param>
        internal SSCSVWriter(TextWriter writer, char separateChar)
        {
            _Writer = writer;
            _SeparateChar = separateChar;
        }

        /// <summary>
        /// 文字列を書き込みます。
        /// </summary>
        /// <param name="item">書き込む値</param>
        /// <param name="isEOL">末尾に行終端子を付けるかどうか。
        /// 行終端子を付けない場合、区切り文字を付けた状態になります。</param>
        internal void Write(string item, bool isEOL)
        {
            // The separator is written before the item, not after it, so a line never ends with a
            // trailing separator.
            if (_NeedSeparator == true)
            {
                _Writer.Write(_SeparateChar);
            }

            if (item == null)
            {
                item = string.Empty;
            }

            // A comma or tab triggers quoting whichever separator is in use. With Tab, a,b becomes
            // "a,b", and say "hi" becomes "say ""hi""".
            if (item.IndexOf(COMMA) != -1 ||
                item.IndexOf(TAB) != -1 ||
                item.IndexOf(QUOTE) != -1 ||
                item.IndexOf(CR) != -1 ||
                item.IndexOf(LF) != -1)
            {
                _Writer.Write(QUOTE);
                _Writer.Write(item.Replace(QUOTE.ToString(), QUOTE.ToString() + QUOTE.ToString()));
                _Writer.Write(QUOTE);
            }
            else
            {
                _Writer.Write(item);
            }

            if (isEOL == true)
            {
                // Ending the line clears the flag, so the next item starts without a separator.
                _Writer.Write(CRLF);
                _NeedSeparator = false;
            }
            else
            {
                _NeedSeparator = true;
            }
        }

        private TextWriter _Writer;
        private char _SeparateChar;
        /// <summary>
        /// This starts false, so the first item written has no leading separator.
        /// </summary>
        private bool _NeedSeparator;
    }
}
