/*
 * Writes CSV or tab-separated fields one at a time to a TextWriter and tracks whether a separator
 * is due before the next field. A field is quoted when it contains a comma, tab, quote, CR or LF,
 * or whenever ForceQuote is on, and inner quotes are doubled. Under ForceQuote an empty field
 * stays empty with the comma separator but becomes a pair of quotes with tab. Passing isEOL ends
 * the row with CRLF and resets the separator state.
 */
using System.IO;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    /// <summary>
    /// SELROTEC.ACLibrary.Text.CSVWriter クラスのカスタマイズしたもの
    /// </summary>
    internal class MyCSVWriter {
        private const char COMMA = ',';
        private const char TAB = '\t';
        private const char QUOTE = '"';
        private const char CR = '\r';
        private const char LF = '\n';
        private const string CRLF = "\r\n";

        /// <summary>
        /// StringWriter クラスオブジェクト
        /// </summary>
        private TextWriter _writer;

        /// <summary>
        /// 文字列を区切る文字
        /// </summary>
        private char _separateChar;

        /// <summary>
        /// 最後に出力した文字を区切る文字が必要かどうかを保持するフラグ
        /// </summary>
        private bool _needSeparator;

        /// <summary>
        /// "(ダブルクォート) で囲むフラグ
        /// </summary>
        private bool _forceQuote = false;

        internal MyCSVWriter(TextWriter writer, char separateChar) {
            _writer = writer;
            _separateChar = separateChar;
        }

        internal bool ForceQuote {
            get { return _forceQuote; }
            set { _forceQuote = value; }
        }

        /// <summary>
        /// SSCSVの一部コードを流用
        /// </summary>
        internal void Write(string item, bool isEOL) {
            // No separator precedes the first field after construction or after a field written
            // with isEOL.
            if (_needSeparator) {
                _writer.Write(_separateChar);
            }

            // A null item is written as an empty field.
            if (item == null) {
                item = string.Empty;
            }

            // Example with the comma separator and ForceQuote: the fields a, empty and b"c give
            // "a",,"b""c". Without ForceQuote only b"c is quoted.
            if (item.IndexOf(COMMA) != -1 ||
                item.IndexOf(TAB) != -1 ||
                item.IndexOf(QUOTE) != -1 ||
                item.IndexOf(CR) != -1 ||
                item.IndexOf(LF) != -1 ||
                _forceQuote) {

                //タブ区切り以外の場合で出力データがnull や string.Empty の場合は出力しない
                if (_separateChar != TAB && string.IsNullOrEmpty(item)) {
                    // Only an empty item under ForceQuote reaches this branch. With the tab
                    // separator it goes to the else branch and is written as a pair of quotes.
                    _writer.Write(string.Empty);
                } else {
                    _writer.Write(QUOTE);
                    _writer.Write(item.Replace(QUOTE.ToString(), QUOTE.ToString() + QUOTE.ToString()));
                    _writer.Write(QUOTE);
                }
            } else {
                _writer.Write(item);
            }

            // With isEOL the row ends in CRLF, and the next Write starts without a leading
            // separator.
            if (isEOL) {
                _writer.Write(CRLF);
                _needSeparator = false;
            } else {
                _needSeparator = true;
            }
        }
    }
}
