/*
 * Splits one CSV or TSV line into fields and joins fields back into one line. Each method wraps
 * the string in a StringReader or StringWriter, picks the separator character through
 * GetSeparateChar, and then drives SSCSVReader or SSCSVWriter over it one field at a time.
 */
using System.Collections;
using System.IO;

namespace SELROTEC.ACLibrary.Text
{
    /// <summary>
    /// CSV形式またはTSV形式のファイルの読み込み、文字列の分割を行うためのメソッドを含む定数を公開します。
    /// </summary>
    public class SSCSV
    {
        private const char COMMA = ',';
        private const char TAB = '\t';

        /// <summary>
        /// Private so the type cannot be created; every member is static.
        /// </summary>
        private SSCSV()
        {
        }

        /// <summary>
        /// 指定した文字列に含まれる部分文字列に対応する要素を含む配列を返します。
        /// </summary>
        public static string[] Split(SSCSVSeparateChar separator, string source)
        {
            // Null and empty input both give a zero-length array, not an array holding one empty
            // field.
            if (source == null || source == string.Empty)
            {
                return new string[0];
            }

            StringReader reader = new StringReader(source);
            try
            {
                char sep = GetSeparateChar(separator);
                SSCSVReader csvReader = new SSCSVReader(reader, sep);
                SSCSVItemTerminal terminal;
                ArrayList resultList = new ArrayList();
                // Fields are read until one ends with anything but the separator. With Comma,
                // a,"x,y" gives {"a","x,y"}, a, gives {"a",""}, and a\r\nb gives {"a"}, because
                // text after the first line break is never read.
                do
                {
                    string val = csvReader.Read(out terminal);
                    resultList.Add(val);
                }
                while (terminal == SSCSVItemTerminal.Seperator);

                return (string[])resultList.ToArray(typeof(string));
            }
            finally
            {
                // The finally block closes the reader even when parsing throws.
                reader.Close();
            }
        }

        /// <summary>
        /// 指定した配列の各要素を連結し、区切り文字で区切られた文字列を返します。
        /// </summary>
        public static string Join(SSCSVSeparateChar separator, string[] source)
        {
            if (source == null)
            {
                // An empty array also ends up as an empty string, because the loop writes nothing.
                return string.Empty;
            }

            StringWriter writer = new StringWriter();
            try
            {
                char sep = GetSeparateChar(separator);
                SSCSVWriter csvWriter = new SSCSVWriter(writer, sep);
                for (int ii = 0; ii < source.Length; ii++)
                {
                    // isEOL is always false, so the writer puts a separator before every item
                    // after the first and no CRLF is appended. With Comma, {"a","b,c"} gives
                    // a,"b,c".
                    csvWriter.Write(source[ii], false);
                }

                return writer.ToString();
            }
            finally
            {
                writer.Close();
            }
        }
        /// <summary>
        /// 区切り文字を表現するオブジェクトを取得します。
        /// </summary>
        private static char GetSeparateChar(SSCSVSeparateChar separator)
        {
            switch (separator)
            {
                case SSCSVSeparateChar.Comma:
                    return COMMA;
                case SSCSVSeparateChar.Tab:
                    return TAB;
                // Any value other than Comma, including an undefined cast value, falls back to
                // tab.
                default:
                    return TAB;
            }
        }
    }
}
