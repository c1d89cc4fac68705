/*
 * Static string helpers: removing spaces, padding with zeros, grouping digits with commas,
 * splitting while keeping double-quoted fields together, and measuring or cutting strings in width
 * units. A character for which SSStringChecker.IsAnk is true counts as 1 unit and any other
 * character counts as 2. GetStringBytes applies that rule. IndexOf converts a character position
 * into units through it, SubString walks the same rule to cut by units, and Remove is built on
 * both. The private constructor means the class is used only through its static methods, which
 * share no state.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Microsoft.VisualBasic;

namespace SELROTEC.ACLibrary.Text
{
    /// <summary>
    /// 文字列を操作するクラス
    /// </summary>
    public class SSStringUtils
    {
        // コンストラクタ
        private SSStringUtils()
        {
        }

        static public string CutSpace(string str)
        {
            // Every SSStringConstant.SPACE_HAN and SPACE_ZEN character is removed from anywhere in
            // the string, not just from the ends; a null str throws from Replace.
            return CutZenSpace(CutHanSpace(str));
        }

        static public string CutHanSpace(string str)
        {
            return str.Replace(SSStringConstant.SPACE_HAN.ToString(), "");
        }
        static public string CutZenSpace(string str)
        {
            return str.Replace(SSStringConstant.SPACE_ZEN.ToString(), "");
        }

        static public string DeleteChar(string str, char del)
        {
            // Removes every occurrence of del, wherever it appears.
            return str.Replace(del.ToString(), "");
        }

        /// <summary>
        /// 文字列を0で左詰めする。
        /// [SAMPLE]
        /// 「12345」を8桁にしたい場合
        /// str="12345 ";
        /// PadeLeftZero(str, 8);
        /// -> "00012345"
        /// </summary>
        /// <param name="str"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        static public string PadLeftZero(string str, int length)
        {
            // Only SPACE_HAN characters are stripped, from any position. PadLeft returns a string
            // that already has length characters or more unchanged, so the result is never
            // truncated.
            str = CutHanSpace(str);
            return str.PadLeft(length, '0');
        }
        /// <summary>
        /// 文字列を0で右詰めする。
        /// [SAMPLE]
        /// 「12345」を8桁にしたい場合
        /// str="12345 ";
        /// PadeRightZero(str, 8);
        /// -> "12345000"
        /// </summary>
        /// <param name="str"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        static public string PadRightZero(string str, int length)
        {
            str = CutHanSpace(str);
            // Zeros are appended rather than prefixed, which changes the number's value, e.g. "12"
            // at length 4 gives "1200".
            return str.PadRight(length, '0');
        }
        /// <summary>
        /// 数値文字列を3桁ごとにコンマで区切る
        /// </summary>
        /// <param name="text">数値文字列</param>
        /// <returns></returns>
        static public string InsertThousandsSeparator(string text)
        {
            // long.Parse throws on text that is not an integer or lies outside the long range, so
            // decimal text is rejected.
            return InsertThousandsSeparator(long.Parse(text));
        }

        /// <summary>
        /// 値を3桁ごとにコンマで区切ったString値を返します。
        /// [SAMPLE]InsertThousandsSeparator("12345") → 12,345
        /// </summary>
        /// <param name="lValue">値</param>
        /// <returns>3桁区切りのString値</returns>
        static public string InsertThousandsSeparator(long lValue)
        {
            // The minus sign is taken out before grouping so it is not counted as a digit, and is
            // put back at the front afterwards.
            string tmp = lValue.ToString();

            //マイナス値チェック用
            int tmpResult = tmp.IndexOf('-');

            //マイナス記号があれば、一旦削除（コンマ挿入処理のため）
            if (tmpResult > -1)
            {
                tmp = tmp.Replace("-", "");
            }

            System.Text.StringBuilder strBuild = new System.Text.StringBuilder(tmp);
            // tmpLength is the number of full three-digit groups and tmodulo the count of leading
            // digits left over; for "1234567" the length is 7, so tmpLength is 2 and tmodulo is 1.
            int tmpLength = tmp.Length / 3;
            int tmodulo = tmp.Length % 3;
            // Commas go in from the rightmost position leftward so earlier insertions never shift
            // offsets still to come: for "1234567", i=1 inserts at 4 ("1234,567"), then i=0
            // inserts at 1 ("1,234,567").
            for (int i = tmpLength - 1; 0 <= i; i--)
            {
                // Skipping position 0 when tmodulo is 0 stops a leading comma, so "123456" becomes
                // "123,456" rather than ",123,456".
                if (i != 0 || tmodulo != 0)
                {
                    strBuild.Insert((i * 3 + tmodulo), ",");
                }
            }      

            //マイナス記号があれば、再挿入
            if (tmpResult > -1)
            {
                strBuild.Insert(0, "-");
            }  
            return strBuild.ToString();
        }

        // 文字列の中から全角数字で始まる箇所を検索する
        // 引数：文字列
        // 戻り値：全角数字で始まる位置。見つからなければ-1。
        static public int SearchZenNum(string s)
        {
            // Returns the index of the first character in the inclusive range NUM_ZEN_START to
            // NUM_ZEN_END; an empty string yields -1.
            int ret = -1;

            // 全角数字がn文字目で始まる可能性があるかチェック
            for (int i = 0; i < s.Length; i++)
            {
                char[] b = s.Substring(i, 1).ToCharArray();

                if (b[0] >= SSStringConstant.NUM_ZEN_START && b[0] <= SSStringConstant.NUM_ZEN_END)
                {
                    ret = i;
                    break;
                }
            }
            return ret;
        }
        /// <summary>
        /// Split
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static string[] Split(string msg, char separator)
        {
            // 文字列を区切り文字で分割
            string[] stArr = msg.Split(separator);

            // 結果格納用
            System.Collections.ArrayList resultArray = new System.Collections.ArrayList();

            // After a plain split, the pieces of one double-quoted field are rejoined: a piece
            // starting with a quote opens the field and the first later piece ending with one
            // closes it. With ',', a,"b,c",d splits into a / "b / c" / d and comes back as a / b,c
            // / d.
            for (int i = 0; i < stArr.Length; i++)
            {
                // ダブルクォートで始まるものを見つける
                if (stArr[i].StartsWith("\""))
                {
                    // 終端（-1が設定されていたら見つかっていない）
                    int endIdx = -1;

                    // j の初期値（ダブルクォートのみの場合は i より +1 進んだ文字列から検索開始）
                    int jBegin = i;
                    // A piece that is only a quote both starts and ends with one, so the search
                    // begins at the next piece; otherwise it would close itself and the two quote
                    // removals on a one-character string would fail.
                    if (stArr[i].Equals("\""))
                    {
                        jBegin++;
                    }

                    // A piece like "abc" closes on itself at j = i. If no later piece ends with a
                    // quote, the opening piece is kept as is, quote included, and the following
                    // pieces are handled on their own.
                    for (int j = jBegin; j < stArr.Length; j++)
                    {
                        // ダブルクォートで終わるものを見つける
                        if (stArr[j].EndsWith("\""))
                        {
                            endIdx = j;
                            break;
                        }
                    }

                    // 終端が見つかった場合、切り出す
                    if (endIdx != -1)
                    {
                        // ここまでの文字列を取得
                        string[] result = new string[endIdx - i + 1];
                        Array.Copy(stArr, i, result, 0, endIdx - i + 1);

                        // Joining with the same separator restores the separators that the split
                        // removed inside the quoted field.
                        string st = String.Join(separator.ToString(), result);

                        // 最初と最後の引用符（"）を削除する
                        st = st.Remove(0, 1);
                        // The joined text ends with the closing quote, so LastIndexOf finds that
                        // one; any quotes in between stay.
                        st = st.Remove(st.LastIndexOf('"'), 1);
                        resultArray.Add(st);

                        // The loop's i++ then resumes at the piece after the closing one.
                        i = endIdx; // ここまで戻す
                    }
                    else
                    {
                        // 終端が見つからないのでそのまま追加
                        resultArray.Add(stArr[i]);
                    }
                }
                else
                {
                    // なにもしない
                    resultArray.Add(stArr[i]);
                }
            }

            // 処理後をStringで返す
            return (string[])resultArray.ToArray(typeof(string));
        }
        /// <summary>
        /// 文字列に含まれる全角と半角の判定を行ない、部分文字列を返す
        /// </summary>
        /// <param name="str">対象の文字列</param>
        /// <param name="index">半角カウントで取得開始位置を指定</param>
        /// <param name="length">半角カウントで取得文字数を指定</param>
        /// <returns></returns>
        public static string SubString(string str, int index, int length)
        {
            // i walks characters while count tracks the width units consumed, using the same
            // 1-or-2 rule as GetStringBytes.
            int i = 0; // 全角半角混在文字列に対するループ変数
            int count = 0; // 半角文字数カウント
            // 初期容量を指定
            StringBuilder buf = new StringBuilder("", length);

            // 取得開始位置まで
            while (count < index && i < str.Length)
            {
                // 半角文字なら
                if (SSStringChecker.IsAnk(str[i]))
                {
                    count++; // 半角文字数カウントを+1
                }
                else // 全角文字なら
                {
                    // A wide character straddling index is skipped whole, so output starts after
                    // it and count already exceeds index by one, leaving fewer units to take.
                    count += 2; // 半角文字数カウントを+2
                }
                i++; // ループ変数を+1
            }

            // 取得開始位置から取得文字数まで、又は、文字列の長さまで
            while (count < index + length && i < str.Length)
            {
                // 半角文字なら
                if (SSStringChecker.IsAnk(str[i]))
                {
                    // 文字列を追加
                    buf.Append(str[i]);
                    count++; // 半角文字数カウントを+1
                }
                else // 全角文字なら
                {
                    // 超過判定
                    if (count == index + length - 1)
                    {
                        // A wide character is not appended when only one unit remains, so the
                        // result never exceeds length units. With narrow a and wide Ｗ,
                        // SubString("aＷ", 0, 2) stops at Ｗ (count 1 equals 0+2-1) and returns "a".
                        break;
                    }
                    // 文字列を追加
                    buf.Append(str[i]);
                    count += 2; // 半角文字数カウントを+2
                }
                i++; // ループ変数を+1
            }

            // 文字列を返す
            string rStr = buf.ToString();

            // Width cuts can fall inside a surrogate pair, so a stray low surrogate at the start
            // or high surrogate at the end is dropped. Both checks read the snapshot rStr while
            // removals act on buf, so the end check still sees the original last character.
            if (rStr.Length == 0)
            {
                return rStr;
            }
            // サロゲートペアの下位文字から始まっていたら
            if (0xDC00 <= rStr[0] && rStr[0] <= 0xDFFF)
            {
                // サロゲートペアとは適切に切れていないので、文字を削除する
                buf.Remove(0, 1);
            }
            if (rStr.Length == 0)
            {
                return rStr;
            }

            // サロゲートペアの上位文字で終わっていたら
            if (0xD800 <= rStr[rStr.Length - 1] && rStr[rStr.Length - 1] <= 0xDBFF)
            {
                // サロゲートペアとは適切に切れていないので、文字を削除する
                buf.Remove(buf.Length - 1, 1);
            }
            return buf.ToString();
        }
        /// <summary>
        /// 文字列のバイト数を返します
        /// </summary>
        /// <param name="str">想定文字致</param>
        /// <returns></returns>
        public static int GetStringBytes(string str)
        {
            // Counts width units, not encoded bytes: each UTF-16 char is counted on its own, 1 if
            // IsAnk accepts it and 2 otherwise; an empty string gives 0.
            int num = 0;
            for (int i = 0; i < str.Length; i++)
            {
                if (SSStringChecker.IsAnk(str[i]))
                {
                    num++;
                }
                else
                {
                    num += 2;
                }
            }
            return num;
        }
        /// <summary>
        /// 「指定した文字列を検索し最初に見つかったインスタンスの文字位置を報告し、示されたインスタンスのインデックス位置を返します。 
        /// 」
        /// また指定した文字列が見つからない場合は負の値を返します。
        /// 但し、文字列を検索する時に全角を２文字として数えます。
        /// </summary>
        /// <param name="source">検索する文字列</param>
        /// <param name="value">検索する文字</param>
        /// <returns>sourceの文字列の中にvalue文字が見つかった最初の位置。
        /// value文字が見つからなかったらマイナス１。
        /// valueがEmptyの場合はvalue文字が見つかったのと同じく0。（但しsourceも空の場合はマイナス１）</returns>
        public static int IndexOf(string source, char value)
        {
            // The char is searched as a one-character string with ordinal comparison.
            return IndexOf(source, value.ToString(), StringComparison.Ordinal);
        }
        /// <summary>
        /// 「指定した文字列を検索し最初に見つかったインスタンスの文字位置を報告し、示されたインスタンスのインデックス位置を返します。 
        /// 」
        /// また指定した文字列が見つからない場合は負の値を返します。
        /// 但し、文字列を検索する時に全角を２文字として数えます。
        /// </summary>
        /// <param name="source">検索する文字列</param>
        /// <param name="value">検索する文字</param>
        /// <returns>sourceの文字列の中にvalue文字が見つかった最初の位置。
        /// value文字が見つからなかったらマイナス１。
        /// valueがEmptyの場合はvalue文字が見つかったのと同じく0。（但しsourceも空の場合はマイナス１）</returns>
        public static int IndexOf(string source, string value)
        {
            return IndexOf(source, value, StringComparison.Ordinal);
        }
        /// <summary>
        /// 「指定した文字列を検索し最初に見つかったインスタンスの文字位置を報告し、示されたインスタンスのインデックス位置を返します。 
        /// 」
        /// また指定した文字列が見つからない場合は負の値を返します。
        /// 但し、文字列を検索する時に全角を２文字として数えます。
        /// </summary>
        /// <param name="source">検索する文字列</param>
        /// <param name="value">検索する文字</param>
        /// <returns>sourceの文字列の中にvalue文字が見つかった最初の位置。
        /// value文字が見つからなかったらマイナス１。
        /// valueがEmptyの場合はvalue文字が見つかったのと同じく0。（但しsourceも空の場合はマイナス１）</returns>
        public static int IndexOf(string source, string value, StringComparison comparisonType)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // When value is empty the result is 0, even when source is empty too.
            if (source.Length == 0)
            {
                if (value.Length == 0)
                {
                    return 0;
                }

                return -1;
            }
            if (value.Length == 0)
            {
                return 0;
            }
            // The search itself runs on character positions; only a found index is converted to
            // units.
            int returnIndex = source.IndexOf(value, comparisonType);
            if (returnIndex < 0)
            {
                return returnIndex;
            }
            //全角は2文字として数える
            string tempStr = source.Substring(0, returnIndex);
            // The found index is converted into width units by measuring the text before it: a
            // match at character 2 after two wide characters returns 4.
            return GetStringBytes(tempStr);
        }
        /// <summary>
        /// 「指定した文字列の指定した位置から、指定した文字列数を削除し、残りの文字を返します。」
        /// </summary>
        /// <param name="source">削除する対象の文字列</param>
        /// <param name="startIndex">削除を始める位置</param>
        /// <param name="count">削除する文字列数</param>
        /// <returns></returns>
        public static string Remove(string source, int startIndex, int count)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, "startIndexが0未満です。");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", count, "countが0未満です。");

            }

            //バイト数で計算する
            int sourceLength = GetStringBytes(source);

            // startIndex and count are in width units, so the bound is the unit length of source,
            // not its character count.
            if (sourceLength < (startIndex + count))
            {
                throw new ArgumentOutOfRangeException("countにstartIndexを足した数が、このインスタンス内にない位置を示しています。");
            }

            //削除なしで返す
            if (count == 0)
            {
                // A zero count returns the same string instance with no cutting.
                return source;
            }

            //先頭から削除パターン
            if (startIndex == 0)
            {
                //全部削除パターン
                if (sourceLength == count)
                {
                    return string.Empty;
                }
                // Both branches cut with SubString, so a wide character straddling a boundary is
                // dropped whole. For narrow a, wide Ｗ and narrow b (4 units), Remove(s, 2, 1)
                // keeps "a" from SubString(s, 0, 2) and "b" from SubString(s, 3, 1), returning
                // "ab".
                return SSStringUtils.SubString(source, count, sourceLength - count);
            }

            //先頭から削除でないパターン
            return SubString(source, 0, startIndex)
                + SubString(source, (startIndex + count), (sourceLength - (startIndex + count)));
        }
    }
}
