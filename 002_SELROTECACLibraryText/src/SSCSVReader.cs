/*
 * Reads one field at a time from a TextReader and handles double-quoted fields, doubled quotes
 * inside them, and CR, LF or CRLF line ends. An out value reports whether the field ended at the
 * separator, a line end or end of input. Nothing is kept between calls except the TextReader's
 * position, so successive Read calls walk the text field by field and across lines.
 */
using System.IO;
using System.Text;

namespace SELROTEC.ACLibrary.Text
{
    /// <summary>
    /// CSV形式またはTSV形式のファイルを読み込むリーダを表現します。
    /// </summary>
    internal class SSCSVReader
    {
        private const char QUOTE = '"';
        private const char CR = (char)13;
        private const char LF = (char)10;

        /// <summary>
        /// SSCSVReaderクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="reader">現在の文字の読み出し位置が設定されたリーダ</param>
        internal SSCSVReader(TextReader reader, char seprateChar)
        {
            _Reader = reader;
            _SeparateChar = seprateChar;
        }

        /// <summary>
        /// 現在の文字の読み出し位置から１アイテム読み出し、終了文字種類を返します。
        /// </summary>
        /// <param name="terminal">
        /// アイテムの終了を表す文字種類。
        /// </param>
        /// <returns>アイテムの文字列</returns>
        internal string Read(out SSCSVItemTerminal terminal)
        {
            StringBuilder builder = new StringBuilder();
            bool isQuoted = false;
            // Every exit below overwrites this value. A break sets Seperator or EndOfLine, and a
            // loop that runs out sets EndOfFile.
            terminal = SSCSVItemTerminal.None;

            int ch;
            while ((ch = _Reader.Read()) != -1)
            {
                char c = (char)ch;
                if (c == QUOTE)
                {
                    // A quote opens quoting only as the first character of a field. A quote after
                    // other text, as in ab"c, falls to the last branch and is kept literally.
                    if (builder.Length == 0 && isQuoted == false)
                    {
                        //クオート開始
                        isQuoted = true;
                    }
                    else if (isQuoted == true)
                    {
                        //次の文字を読む
                        int peekCh = _Reader.Peek();
                        // Inside quotes, a doubled quote stands for one literal quote, so "a""b"
                        // reads as a"b. Any other following character ends the quoting, and later
                        // characters are appended unquoted.
                        if (peekCh != -1 && (char)peekCh == '"')
                        {
                            _Reader.Read();
                            builder.Append('"');
                        }
                        else
                        {
                            //クオート終了
                            isQuoted = false;
                        }
                    }
                    else
                    {
                        builder.Append(c);
                    }
                }
                else if (c == _SeparateChar || c == CR || c == LF)
                {
                    // While quoting, separators and line breaks become part of the field, so one
                    // field can span lines.
                    if (isQuoted == true)
                    {
                        //クオートの中なら、区切り文字、改行文字もそのまま扱う
                        builder.Append(c);
                        continue;
                    }
                    else
                    {
                        if (c == CR || c == LF)
                        {
                            terminal = SSCSVItemTerminal.EndOfLine;

                            // A CR followed by LF is consumed as one line end. Without this, the
                            // next Read would meet the LF at once and return an empty field.
                            if (c == CR)
                            {
                                //CRLFならLFを読み込む
                                int peekCh = _Reader.Peek();
                                if (peekCh != -1 && (char)peekCh == LF)
                                {
                                    _Reader.Read();
                                }
                            }
                            break;
                        }
                        else
                        {
                            terminal = SSCSVItemTerminal.Seperator;
                            break;
                        }
                    }
                }
                else
                {
                    builder.Append(c);
                }
            }

            // End of input gives EndOfFile. This includes a quoted field that never closed, which
            // returns whatever was read up to that point.
            if (ch == -1)
            {
                terminal = SSCSVItemTerminal.EndOfFile;
            }

            if (builder.Length == 0)
            {
                return string.Empty;
            }
            else
            {
                return builder.ToString();
            }
        }

        /// <summary>
        /// This is the caller's reader; this class reads and peeks at it but never closes it.
        /// </summary>
        private TextReader _Reader;
        private char _SeparateChar;
    }
}
