/*
 * Joins one row of fields into a single comma- or tab-separated string. With forceQuote it writes
 * every field through MyCSVWriter with isEOL false, so that path adds no line ending. It quotes
 * every field except empty ones in comma mode. Without forceQuote the work is handed to
 * SSCSV.Join.
 */
using System.IO;
using SELROTEC.ACLibrary.Text;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    internal class MyCSV {
        /// <summary>
        /// Private constructor: the class is used only through its static members.
        /// </summary>
        private MyCSV() {
        }

        private const char COMMA = ',';
        private const char TAB = '\t';

        /// <summary>
        /// 文字列の配列からCSVを生成
        /// </summary>
        public static string Join(SSCSVSeparateChar separator, string[] source, bool forceQuote) {
            // An empty array gives an empty string; source must not be null.
            if (source.Length == 0) {
                return string.Empty;
            }

            if (forceQuote) {
                using (var writer = new StringWriter()) {
                    var separateChar = GetSeparatorChar(separator);
                    var csv = new MyCSVWriter(writer, separateChar);
                    csv.ForceQuote = forceQuote;
                    foreach (string item in source) {
                        csv.Write(item, false);
                    }
                    return writer.ToString();
                }
            } else {
                return SSCSV.Join(separator, source);
            }
        }

        /// <summary>
        /// SSCSVSeparateChar から区切り文字を取得します
        /// </summary>
        /// <param name="separator">セパレータのCharに対応した、SSCSVSeparateCharオブジェクトを渡します</param>
        /// <returns>CSV出力する文字列のセパレータ</returns>
        private static char GetSeparatorChar(SSCSVSeparateChar separator) {
            // Only Comma maps to a comma; Tab and any other value fall back to a tab.
            switch (separator) {
                case SSCSVSeparateChar.Comma:
                    return COMMA;
                case SSCSVSeparateChar.Tab:
                default:
                    return TAB;
            }
        }
    }
}
