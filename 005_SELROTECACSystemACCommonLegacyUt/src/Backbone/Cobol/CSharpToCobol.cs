/*
 * Turns C# integers, decimals, strings and bit arrays into the byte images of COBOL fields: zoned
 * digits with or without a sign nibble, packed data, two binary layouts named Comp and Comp5,
 * space-padded Shift-JIS text, and bits grouped into bytes. Narrower integer types are widened to
 * long and handled by Int64ToZone or Int64ToUZone, while decimals take their own digit-string
 * route through DecimalToZone or DecimalToUZone. Packed results are built by producing zoned bytes
 * first and passing them to CobolUtility.ZoneToPack. The binary methods size their output with
 * CobolUtility.GetLengthComp, and the decimal binary ones scale the value by ten per fraction
 * digit and reuse the Int64 Comp or Comp5 methods. The class has no fields, so it keeps no state
 * between calls.
 */
using System;
using System.Text;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.Cobol
{
    /// <summary>
    /// C#のデータをCOBOL用のデータへ変換するクラスです。
    /// なお、変換先のデータへ変換先の長さ分更新するもので、
    /// あくまで変換し返すだけですので、
    /// 呼出側で、修正しCOBOLの実行前データ内へ転記してください。
    /// </summary>
    public static class CSharpToCobol {

        /// <summary>
        /// Int32クラスのデータを指定した桁数のゾーンデータへ変換します。
        /// </summary>
        /// <param name="num">Int32クラスのデータ</param>
        /// <param name="zoneLength">変換先の長さ</param>
        /// <returns>変換後のZone</returns>
        public static byte[] Int32ToZone(int num, int zoneLength) {
            // The int is widened to long without change, so digit count, sign handling and
            // overflow behave exactly as in Int64ToZone.
            return Int64ToZone(num, zoneLength);
        }

        /// <summary>
        /// Int64クラスのデータを指定した桁数のゾーンデータへ変換します。
        /// </summary>
        /// <param name="num">Int64クラスのデータ</param>
        /// <param name="zoneLength">変換先の長さ</param>
        /// <returns>変換後のZone</returns>
        public static byte[] Int64ToZone(long num, int zoneLength) {
            // Only the lower bound is checked here, but the copy below reads one source byte per
            // target byte from a 20-byte buffer, so zoneLength must not exceed 20.
            if (zoneLength <= 0) {
                throw new ArgumentOutOfRangeException("zoneLength", zoneLength, "zoneLengthに0以下は指定できません");
            }

            // 変換用上位ビット
            byte zoneHead;
            // Non-negative values keep the plain digit pattern 0x3n in every byte; a negative
            // value is made positive here, and its sign is put back only on the last byte at the
            // end.
            if (num >= 0) {
                zoneHead = 0x00;
            } else {
                // 0x70 later becomes the high nibble of the final byte, so -5 in one digit ends as
                // 0x75 instead of 0x35. Math.Abs throws OverflowException for long.MinValue, so
                // that single value never reaches the digit conversion.
                zoneHead = 0x70;
                num = (long)(Math.Abs(num));
            }

            // 定義された桁数を境界値チェックなしで変換
            byte[] result = new byte[zoneLength];
            // The custom format pads with zeros to 20 characters; the widest long has 19 digits,
            // so after Math.Abs the string is always exactly 20 digits with no sign.
            string str = num.ToString("00000000000000000000");
            // Shift-JIS stores the ASCII digits as single bytes 0x30 to 0x39, so workBytes has one
            // byte per digit and its indexes line up with the string.
            byte[] workBytes
                =  System.Text.Encoding.GetEncoding("shift-jis").GetBytes(str);

            // Both indexes start at the right end and move left together, right-aligning the
            // number; masking the low nibble and OR-ing 0x30 gives each digit byte. Example: 123
            // with zoneLength 5 takes the last five of the 20 digits, 0x30 0x30 0x31 0x32 0x33.
            int t = zoneLength - 1;
            int w = workBytes.Length - 1;
            while (t >= 0) {
                result[t--] = (byte)((workBytes[w--] & 0x0F) | 0x30);
            }
            // Digits left over to the left of the field may only be '0'; any other digit means the
            // value needs more places than zoneLength. Example: 123456 with zoneLength 5 copies
            // 23456, then finds '1' and throws OverflowException instead of returning a truncated
            // value.
            while (w >= 0) {
                if (workBytes[w--] != (byte)'0') {
                    throw new OverflowException("C#のデータが大きすぎ、COBOLのデータへ変換できません");
                }
            }
            // Only the rightmost byte carries the sign: its digit nibble is kept and its high
            // nibble replaced. Example: -123 with zoneLength 5 yields 0x30 0x30 0x31 0x32 0x73.
            if (zoneHead != 0x00) {
                result[zoneLength - 1]
                    = (byte)((result[zoneLength - 1] & 0x0F) | zoneHead);
            }
            return result;
        }

        /// <summary>
        /// Int16クラスのデータを指定した桁数のゾーンデータへ変換します。
        /// </summary>
        /// <param name="num">Int16クラスのデータ</param>
        /// <param name="zoneLength">変換先の長さ</param>
        /// <returns>変換後のZone</returns>
        public static byte[] Int16ToZone(short num, int zoneLength) {
            // Widened to long, so the length check, sign nibble and overflow rule are those of
            // Int64ToZone.
            return Int64ToZone(num, zoneLength);
        }

        /// <summary>
        /// SByteクラスのデータを指定した桁数のゾーンデータへ変換します。
        /// </summary>
        /// <param name="num">SByteクラスのデータ</param>
        /// <param name="zoneLength">変換先の長さ</param>
        /// <returns>変換後のZone</returns>
        public static byte[] SByteToZone(sbyte num, int zoneLength) {
            // Widened to long; for example -128 with zoneLength 3 gives 0x31 0x32 0x78.
            return Int64ToZone(num, zoneLength);
        }

        /// <summary>
        /// Int32クラスのデータを指定した桁数のUZoneデータへ変換します。
        /// </summary>
        /// <param name="num">Int32クラスのデータ</param>
        /// <param name="zoneLength">変換先の長さ</param>
        /// <returns>変換後のUZone</returns>
        public static byte[] Int32ToUZone(int num, int zoneLength) {
            // Widened to long; a negative int is refused by Int64ToUZone rather than converted.
            return Int64ToUZone(num, zoneLength);
        }

        /// <summary>
        /// Int64クラスのデータを指定した桁数のUZoneデータへ変換します。
        /// </summary>
        /// <param name="num">Int64クラスのデータ</param>
        /// <param name="zoneLength">変換先の長さ</param>
        /// <returns>変換後のUZone</returns>
        public static byte[] Int64ToUZone(long num, int zoneLength) {
            // The unsigned form has no sign nibble, so negative input is refused outright instead
            // of being made positive as Int64ToZone does.
            if (num < 0) {
                throw new ArgumentOutOfRangeException("num", num, "マイナス値が渡されました");
            }
            if (zoneLength <= 0) {
                throw new ArgumentOutOfRangeException("zoneLength", zoneLength, "範囲を超えています");
            }

            // 定義された桁数を境界値チェックなしで変換
            byte chr0 = (byte)'0';
            byte[] result = new byte[zoneLength];
            // Same 20-digit zero-padded text as the signed version; num is non-negative here, so
            // the string never holds a minus sign.
            string str = num.ToString("00000000000000000000");
            byte[] workBytes
                =  System.Text.Encoding.GetEncoding("shift-jis").GetBytes(str);

            // Right-aligned digit copy as in Int64ToZone; every output byte ends up in 0x30 to
            // 0x39. Example: 7 with zoneLength 3 gives 0x30 0x30 0x37.
            int t = zoneLength - 1;
            int w = workBytes.Length - 1;
            while (t >= 0) {
                result[t--] = (byte)((workBytes[w--] & 0x0F) | 0x30);
            }
            // A nonzero digit beyond the field throws OverflowException, for example 1000 with
            // zoneLength 3.
            while (w >= 0) {
                if (workBytes[w--] != chr0) {
                    throw new OverflowException("C#のデータが大きすぎ、COBOLのデータへ変換できません");
                }
            }
            // There is no sign step, so the last byte stays a plain digit byte.
            return result;
        }

        /// <summary>
        /// Int16クラスのデータを指定した桁数のUZoneデータへ変換します。
        /// </summary>
        /// <param name="num">Int16クラスのデータ</param>
        /// <param name="zoneLength">変換先の長さ</param>
        /// <returns>変換後のUZone</returns>
        public static byte[] Int16ToUZone(short num, int zoneLength) {
            // Widened to long; negative shorts are refused by Int64ToUZone.
            return Int64ToUZone(num, zoneLength);
        }

        /// <summary>
        /// Byteクラスのデータを指定した桁数のUZoneデータへ変換します。
        /// </summary>
        /// <param name="num">Byteクラスのデータ</param>
        /// <param name="zoneLength">変換先の長さ</param>
        /// <returns>変換後のUZone</returns>
        public static byte[] ByteToUZone(byte num, int zoneLength) {
            // A byte is never negative, so only the zoneLength check and the overflow check can
            // fail, for example 255 with zoneLength 2 throws OverflowException.
            return Int64ToUZone(num, zoneLength);
        }

        /// <summary>
        /// Decimalクラスのデータを指定した整数桁数、小数桁数のゾーンデータへ変換します。
        /// </summary>
        /// <param name="num">Decimalクラスのデータ</param>
        /// <param name="intFigure">Cobolデータの整数桁数</param>
        /// <param name="decFigure">Cobolデータの小数桁数</param>
        /// <returns>変換後のZone</returns>
        public static byte[] DecimalToZone(decimal num, int intFigure, int decFigure) {
            // 変換桁数
            int figure = intFigure + decFigure;

            // 変換用上位ビット
            byte zoneHead;
            // The output has intFigure plus decFigure bytes; the sign is decided here and applied
            // to the last byte at the end.
            if (num >= 0) {
                zoneHead = 0x00;
            } else {
                zoneHead = 0x70;
                // Math.Abs cannot overflow for decimal, whose range is symmetric, so the string
                // built below never holds a minus sign.
                num = Math.Abs(num);
            }

            // COBOLの桁数分の領域取得
            byte[] result = new byte[figure];

            // 初期化(全て0データに設定)
            for (int i = 0; i < result.Length; i++) {
                // Every place starts as the digit '0', so integer places left of the value and
                // fraction places the value does not reach read as zero. Example: 1.5 with
                // intFigure 3 and decFigure 2 becomes 0x30 0x30 0x31 0x35 0x30.
                result[i] = 0x30;
            }

            // C#側のデータ列取得
            byte[] workBytes
                = Encoding.GetEncoding("shift_jis").GetBytes(num.ToString());

            // 小数点位置を探す
            int decPoint = Array.IndexOf(workBytes, (byte)'.');
            // decimal.ToString keeps the value's scale, so 5.00m gives "5.00" while 5m gives "5";
            // only '.' is searched for in that text, and without it the whole string is treated as
            // integer digits and the fraction block below is skipped.
            if (decPoint < 0) {
                // 小数点がない場合はC#のデータ列終端に設定
                decPoint = workBytes.Length;
            }

            // Example: 123.45 with intFigure 4 fills the integer places as 0123; with intFigure 2
            // the digits 3 and 2 are placed and then '1' has no place left.
            int srcIndex = decPoint - 1;
            // The integer digits are right-aligned so that they end just before the fraction. The
            // first nonzero digit that finds no place left throws, so high digits are never dropped
            // silently.
            int dstIndex = intFigure - 1;
            // 整数部データのコピー
            while (srcIndex >=0 ) {
                if (dstIndex < 0) {
                    // A zero with no place left is skipped, so 0.25, formatted as "0.25", still
                    // fits when intFigure is 0.
                    if (workBytes[srcIndex] == (byte)'0') {
                        srcIndex--;
                        continue;
                    }
                    throw new OverflowException("COBOL側の桁数が足りません");
                }
                result[dstIndex--] = (byte)((workBytes[srcIndex--] & 0x0F) | 0x30);
            }

            // 小数部チェック
            if (decPoint < workBytes.Length) {
                // 小数部データあり
                // COBOL側の小数点以下から小数部データをコピー
                srcIndex = decPoint + 1;
                // Fraction digits start at the first place after the integer part and are read
                // left to right from the character after '.'.
                dstIndex = intFigure;
                for (int i = 0; i < decFigure; i++) {
                    // With fewer fraction digits than decFigure the remaining places keep the '0'
                    // prefill; with more, the loop stops after decFigure digits and the rest are
                    // dropped without rounding, so 1.239 with decFigure 2 keeps 23.
                    if (srcIndex >= workBytes.Length) {
                        // C#側の小数部データ終了
                        break;
                    }
                    result[dstIndex++] = (byte)((workBytes[srcIndex++] & 0x0F) | 0x30);
                }
            }
            // ヘッド部分の作成
            if (zoneHead != 0x00) {
                // The sign lands on the last byte, which is the last fraction place when decFigure
                // is above zero. Example: -1.5 with intFigure 1 and decFigure 1 gives 0x31 0x75.
                result[figure - 1]
                    = (byte)((result[figure - 1] & 0x0F) | zoneHead);
            }
            return result;
        }

        /// <summary>
        /// Decimalクラスのデータを指定した整数桁数、小数桁数のUZoneデータへ変換します。
        /// </summary>
        /// <param name="num">Decimalクラスのデータ</param>
        /// <param name="intFigure">Cobolデータの整数桁数</param>
        /// <param name="decFigure">Cobolデータの小数桁数</param>
        /// <returns>変換後のUZone</returns>
        public static byte[] DecimalToUZone(decimal num, int intFigure, int decFigure) {
            // Negatives are refused instead of being made positive, since this form has no sign
            // step.
            if (num < 0) {
                throw new ArgumentOutOfRangeException("num", num, "マイナス値が渡されました");
            }
            // 変換桁数
            int figure = intFigure + decFigure;

            // COBOLの桁数分の領域取得
            byte[] result = new byte[figure];

            // 初期化(全て0データに設定)
            for (int i = 0; i < result.Length; i++) {
                // Same '0' prefill as DecimalToZone: places the value does not reach become zero
                // digits.
                result[i] = 0x30;
            }

            // C#側のデータ列取得
            byte[] workBytes
                = Encoding.GetEncoding("shift_jis").GetBytes(num.ToString());

            // 小数点位置を探す
            int decPoint = Array.IndexOf(workBytes, (byte)'.');
            // When '.' is absent, decPoint is set past the end, so all characters count as integer
            // digits and no fraction is copied.
            if (decPoint < 0) {
                // 小数点がない場合はC#のデータ列終端に設定
                decPoint = workBytes.Length;
            }

            // Digits are placed right to left ending at place intFigure - 1; leading zeros beyond
            // the field are skipped and any other digit beyond it throws OverflowException.
            int srcIndex = decPoint - 1;
            int dstIndex = intFigure - 1;
            // 整数部データのコピー
            while (srcIndex >=0 ) {
                if (dstIndex < 0) {
                    if (workBytes[srcIndex] == (byte)'0') {
                        srcIndex--;
                        continue;
                    }
                    throw new OverflowException("COBOL側の桁数が足りません");
                }
                result[dstIndex--] = (byte)((workBytes[srcIndex--] & 0x0F) | 0x30);
            }

            // 小数部チェック
            if (decPoint < workBytes.Length) {
                // 小数部データあり
                // COBOL側の小数点以下から小数部データをコピー
                srcIndex = decPoint + 1;
                // The fraction copy starts at place intFigure; extra source digits are cut off
                // without rounding and missing ones stay '0', so 2.5 with decFigure 3 gives the
                // fraction places 500.
                dstIndex = intFigure;
                for (int i = 0; i < decFigure; i++) {
                    if (srcIndex >= workBytes.Length) {
                        // C#側の小数部データ終了
                        break;
                    }
                    result[dstIndex++] = (byte)((workBytes[srcIndex++] & 0x0F) | 0x30);
                }
            }
            // No sign step here, so every byte is a plain digit byte 0x30 to 0x39.
            return result;
        }

        /// <summary>
        /// Int32クラスのデータを指定した桁数のパックデータへ変換します。
        /// </summary>
        /// <param name="num">Int32クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のPack</returns>
        public static byte[] Int32ToPack(int num, int figure) {
            // Packed output is built in two steps: signed zoned digits of the same figure count,
            // then CobolUtility.ZoneToPack with true for the signed variant. Any exception from
            // the zoned step, such as OverflowException for too many digits, happens before
            // packing.
            byte[] zoneBytes = Int32ToZone(num, figure);
            return CobolUtility.ZoneToPack(zoneBytes, figure, true);
        }

        /// <summary>
        /// Int32クラスのデータを指定した桁数のUパックデータへ変換します。
        /// </summary>
        /// <param name="num">Int32クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のUPack</returns>
        public static byte[] Int32ToUPack(int num, int figure) {
            // Unsigned route: a negative value is refused in Int32ToUZone, and ZoneToPack is
            // passed false.
            byte[] zoneBytes = Int32ToUZone(num, figure);
            return CobolUtility.ZoneToPack(zoneBytes, figure, false);
        }

        /// <summary>
        /// Int64クラスのデータを指定した桁数のパックデータへ変換します。
        /// </summary>
        /// <param name="num">Int64クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のPack</returns>
        public static byte[] Int64ToPack(long num, int figure) {
            // Same two steps as Int32ToPack with long input.
            byte[] zoneBytes = Int64ToZone(num, figure);
            return CobolUtility.ZoneToPack(zoneBytes, figure, true);
        }

        /// <summary>
        /// Int64クラスのデータを指定した桁数のUパックデータへ変換します。
        /// </summary>
        /// <param name="num">Int64クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のUPack</returns>
        public static byte[] Int64ToUPack(long num, int figure) {
            // Same as Int32ToUPack with long input; negatives are refused in the zoned step.
            byte[] zoneBytes = Int64ToUZone(num, figure);
            return CobolUtility.ZoneToPack(zoneBytes, figure, false);
        }

        /// <summary>
        /// Int16クラスのデータを指定した桁数のパックデータへ変換します。
        /// </summary>
        /// <param name="num">Int16クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のPack</returns>
        public static byte[] Int16ToPack(short num, int figure) {
            // Short input goes through Int16ToZone and then ZoneToPack with the signed flag.
            byte[] zoneBytes = Int16ToZone(num, figure);
            return CobolUtility.ZoneToPack(zoneBytes, figure, true);
        }

        /// <summary>
        /// Int16クラスのデータを指定した桁数のUパックデータへ変換します。
        /// </summary>
        /// <param name="num">Int16クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のUPack</returns>
        public static byte[] Int16ToUPack(short num, int figure) {
            // Negative shorts are refused in the zoned step, before packing.
            byte[] zoneBytes = Int16ToUZone(num, figure);
            return CobolUtility.ZoneToPack(zoneBytes, figure, false);
        }

        /// <summary>
        /// SByteクラスのデータを指定した桁数のパックデータへ変換します。
        /// </summary>
        /// <param name="num">SByteクラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のPack</returns>
        public static byte[] SByteToPack(sbyte num, int figure) {
            // The sbyte is zoned with its sign nibble and then packed with the signed flag.
            byte[] zoneBytes = SByteToZone(num, figure);
            return CobolUtility.ZoneToPack(zoneBytes, figure, true);
        }

        /// <summary>
        /// Byteクラスのデータを指定した桁数のUパックデータへ変換します。
        /// </summary>
        /// <param name="num">Byteクラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のUPack</returns>
        public static byte[] ByteToUPack(byte num, int figure) {
            // Byte values are zoned without sign and packed with the unsigned flag.
            byte[] zoneBytes = ByteToUZone(num, figure);
            return CobolUtility.ZoneToPack(zoneBytes, figure, false);
        }

        /// <summary>
        /// Decimalクラスのデータを指定した整数桁数、小数桁数のパックデータへ変換します。
        /// </summary>
        /// <param name="num">Decimalクラスのデータ</param>
        /// <param name="intFigure">Cobolデータの整数桁数</param>
        /// <param name="decFigure">Cobolデータの小数桁数</param>
        /// <returns>変換後のPack</returns>
        public static byte[] DecimalToPack(decimal num, int intFigure, int decFigure) {
            // The length passed to ZoneToPack is the total digit count, matching the size of the
            // zoned bytes; those bytes hold no point character, so decFigure only affects where
            // the digits were placed.
            byte[] zoneBytes = DecimalToZone(num, intFigure, decFigure);
            return CobolUtility.ZoneToPack(zoneBytes, intFigure + decFigure, true);
        }

        /// <summary>
        /// Decimalクラスのデータを指定した整数桁数、小数桁数のUパックデータへ変換します。
        /// </summary>
        /// <param name="num">Decimalクラスのデータ</param>
        /// <param name="intFigure">Cobolデータの整数桁数</param>
        /// <param name="decFigure">Cobolデータの小数桁数</param>
        /// <returns>変換後のUPack</returns>
        public static byte[] DecimalToUPack(decimal num, int intFigure, int decFigure) {
            // Same as DecimalToPack but through the unsigned zoned form and the unsigned flag;
            // negatives are refused before packing.
            byte[] zoneBytes = DecimalToUZone(num, intFigure, decFigure);
            return CobolUtility.ZoneToPack(zoneBytes, intFigure + decFigure, false);
        }

        /// <summary>
        /// Int32クラスのデータを指定した桁数のⅣComp型データへ変換します。
        /// Int32クラスで表現可能な桁数以降の桁を指定した場合、
        /// 上位その他を捨てますので、ご注意ください。
        /// </summary>
        /// <param name="num">Int32クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のComp</returns>
        public static byte[] Int32ToComp(int num, int figure) {

            // The field's byte length comes from CobolUtility.GetLengthComp for the digit count
            // with the signed flag; anything above 4 bytes cannot be filled from an int and is
            // rejected.
            int dataLength = CobolUtility.GetLengthComp(figure, true);

            if (dataLength > 4) {
                throw new ArgumentException("桁数の指定が正しくありません", "figure");
            }

            // Int型の長さ
            int intLength = 4;

            // バイトデータ列取得
            byte[] workBytes = new byte[intLength];
            // All four Value fields are zeroed so that each is definitely assigned before it is
            // read below, as the compiler requires for a struct local; the bytes then read are
            // whatever the struct holds after compInt is written.
            CompInt compInt;
            compInt.Value0 = 0;
            compInt.Value1 = 0;
            compInt.Value2 = 0;
            compInt.Value3 = 0;
            compInt.compInt = num;
            // 上位バイトから順番に取得
            workBytes[0] = compInt.Value0;
            workBytes[1] = compInt.Value1;
            workBytes[2] = compInt.Value2;
            workBytes[3] = compInt.Value3;

            byte[] intLittleBytes = new byte[intLength];
            // ConvertLittleBig receives the destination first, then the source, a start offset of
            // 0 and the length 4; its output, not workBytes, is what reaches the result.
            CobolUtility.ConvertLittleBig(intLittleBytes, workBytes, 0, intLength);

            // The result is sized to the COBOL field length from GetLengthComp, which may be less
            // than 4, and MemUtils.CopyByteArray fills it from the converted bytes.
            byte[] result = new byte[dataLength];
            MemUtils.CopyByteArray(result, intLittleBytes);
            return result;
        }

        /// <summary>
        /// Int32クラスのデータを指定した桁数のUⅣComp型データへ変換します。
        /// Int32クラスで表現可能な桁数以降の桁を指定した場合、
        /// 上位その他を捨てますので、ご注意ください。
        /// </summary>
        /// <param name="num">Int32クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のUComp</returns>
        public static byte[] Int32ToUComp(int num, int figure) {

            // The sign check comes first, so a negative value fails with
            // ArgumentOutOfRangeException even when figure is also invalid.
            if (num < 0) {
                throw new ArgumentOutOfRangeException("num", num, "マイナス値が渡されました");
            }

            // The length uses the unsigned flag of GetLengthComp; more than 4 bytes is rejected as
            // in the signed version.
            int dataLength = CobolUtility.GetLengthComp(figure, false);

            if (dataLength > 4) {
                throw new ArgumentException("桁数の指定が正しくありません", "figure");
            }

            // Int型の長さ
            int intLength = 4;

            // バイトデータ列取得
            byte[] workBytes = new byte[intLength];
            UCompInt ucompInt;
            ucompInt.Value0 = 0;
            ucompInt.Value1 = 0;
            ucompInt.Value2 = 0;
            ucompInt.Value3 = 0;
            // Casting to uint after the negative check leaves the value unchanged.
            ucompInt.ucompInt = (uint)num;
            // 上位バイトから順番に取得
            workBytes[0] = ucompInt.Value0;
            workBytes[1] = ucompInt.Value1;
            workBytes[2] = ucompInt.Value2;
            workBytes[3] = ucompInt.Value3;

            byte[] intLittleBytes = new byte[intLength];
            CobolUtility.ConvertLittleBig(intLittleBytes, workBytes, 0, intLength);

            byte[] result = new byte[dataLength];
            MemUtils.CopyByteArray(result, intLittleBytes);
            return result;
        }

        /// <summary>
        /// Int64クラスのデータを指定した桁数のⅣComp型データへ変換します。
        /// Int64クラスで表現可能な桁数以降の桁を指定した場合、
        /// 上位その他を捨てますので、ご注意ください。
        /// </summary>
        /// <param name="num">Int64クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のComp</returns>
        public static byte[] Int64ToComp(long num, int figure) {

            // Signed byte length for figure; up to 8 bytes can be filled from a long.
            int dataLength = CobolUtility.GetLengthComp(figure, true);

            if (dataLength > 8) {
                throw new ArgumentException("桁数の指定が正しくありません", "figure");
            }

            // Int64型の長さ
            int intLength = 8;

            // バイトデータ列取得
            byte[] workBytes = new byte[intLength];
            // As in Int32ToComp, the eight Value fields are zeroed to satisfy definite assignment
            // before they are read after compInt64 is set.
            CompInt64 compInt64;
            compInt64.Value0 = 0;
            compInt64.Value1 = 0;
            compInt64.Value2 = 0;
            compInt64.Value3 = 0;
            compInt64.Value4 = 0;
            compInt64.Value5 = 0;
            compInt64.Value6 = 0;
            compInt64.Value7 = 0;
            compInt64.compInt64 = num;
            // 上位バイトから順番に取得
            workBytes[0] = compInt64.Value0;
            workBytes[1] = compInt64.Value1;
            workBytes[2] = compInt64.Value2;
            workBytes[3] = compInt64.Value3;
            workBytes[4] = compInt64.Value4;
            workBytes[5] = compInt64.Value5;
            workBytes[6] = compInt64.Value6;
            workBytes[7] = compInt64.Value7;

            // All 8 work bytes pass through ConvertLittleBig from offset 0 and are then copied
            // into a dataLength-byte result.
            byte[] intLittleBytes = new byte[intLength];
            CobolUtility.ConvertLittleBig(intLittleBytes, workBytes, 0, intLength);

            byte[] result = new byte[dataLength];
            MemUtils.CopyByteArray(result, intLittleBytes);
            return result;
        }

        /// <summary>
        /// Int64クラスのデータを指定した桁数のUⅣComp型データへ変換します。
        /// Int64クラスで表現可能な桁数以降の桁を指定した場合、
        /// 上位その他を捨てますので、ご注意ください。
        /// </summary>
        /// <param name="num">Int64クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のUComp</returns>
        public static byte[] Int64ToUComp(long num, int figure) {

            // Negative input is refused before the unsigned length is computed.
            if (num < 0) {
                throw new ArgumentOutOfRangeException("num", num, "マイナス値が渡されました");
            }

            int dataLength = CobolUtility.GetLengthComp(figure, false);

            if (dataLength > 8) {
                throw new ArgumentException("桁数の指定が正しくありません", "figure");
            }

            // Int64型の長さ
            int intLength = 8;

            // バイトデータ列取得
            byte[] workBytes = new byte[intLength];
            UCompInt64 ucompInt64;
            ucompInt64.Value0 = 0;
            ucompInt64.Value1 = 0;
            ucompInt64.Value2 = 0;
            ucompInt64.Value3 = 0;
            ucompInt64.Value4 = 0;
            ucompInt64.Value5 = 0;
            ucompInt64.Value6 = 0;
            ucompInt64.Value7 = 0;
            // Casting to ulong after the negative check leaves the value unchanged.
            ucompInt64.ucompInt64 = (ulong)num;
            // 上位バイトから順番に取得
            workBytes[0] = ucompInt64.Value0;
            workBytes[1] = ucompInt64.Value1;
            workBytes[2] = ucompInt64.Value2;
            workBytes[3] = ucompInt64.Value3;
            workBytes[4] = ucompInt64.Value4;
            workBytes[5] = ucompInt64.Value5;
            workBytes[6] = ucompInt64.Value6;
            workBytes[7] = ucompInt64.Value7;

            byte[] intLittleBytes = new byte[intLength];
            // The eight bytes go through the same byte-order step as the signed version before
            // being copied into the result.
            CobolUtility.ConvertLittleBig(intLittleBytes, workBytes, 0, intLength);

            byte[] result = new byte[dataLength];
            MemUtils.CopyByteArray(result, intLittleBytes);
            return result;
        }

        /// <summary>
        /// Int16クラスのデータを指定した桁数のⅣComp型データへ変換します。
        /// Int16クラスで表現可能な桁数以降の桁を指定した場合、
        /// 上位その他を捨てますので、ご注意ください。
        /// </summary>
        /// <param name="num">Int16クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のⅣComp</returns>
        public static byte[] Int16ToComp(short num, int figure) {

            // Here the length limit is 8 bytes and the work buffer below is 8 bytes as well,
            // although a short fills only two of them.
            int dataLength = CobolUtility.GetLengthComp(figure, true);

            if (dataLength > 8) {
                throw new ArgumentException("桁数の指定が正しくありません", "figure");
            }

            // Int16型の長さ
            int intLength = 8;

            // バイトデータ列取得
            byte[] workBytes = new byte[intLength];
            // Only Value0 and Value1 exist for the 16-bit value; both are zeroed for definite
            // assignment before compInt16 is written.
            CompInt16 compInt16;
            compInt16.Value0 = 0;
            compInt16.Value1 = 0;
            compInt16.compInt16 = num;
            // 上位バイトから順番に取得
            workBytes[0] = compInt16.Value0;
            // Only the first two of the eight work bytes come from the struct; bytes 2 to 7 keep
            // the zero they were allocated with.
            workBytes[1] = compInt16.Value1;

            byte[] intLittleBytes = new byte[intLength];
            // All eight work bytes, including the six zero bytes, go through ConvertLittleBig.
            CobolUtility.ConvertLittleBig(intLittleBytes, workBytes, 0, intLength);

            byte[] result = new byte[dataLength];
            MemUtils.CopyByteArray(result, intLittleBytes);
            return result;
        }

        /// <summary>
        /// Int16クラスのデータを指定した桁数のUⅣComp型データへ変換します。
        /// Int16クラスで表現可能な桁数以降の桁を指定した場合、
        /// 上位その他を捨てますので、ご注意ください。
        /// </summary>
        /// <param name="num">Int16クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のUⅣComp</returns>
        public static byte[] Int16ToUComp(short num, int figure) {
            // Negative shorts are refused before any length is computed.
            if (num < 0) {
                throw new ArgumentOutOfRangeException("num", num, "マイナス値が渡されました");
            }

            int dataLength = CobolUtility.GetLengthComp(figure, false);

            // For the unsigned 16-bit form the limit is 2 bytes and the work buffer matches it.
            if (dataLength > 2) {
                throw new ArgumentException("桁数の指定が正しくありません", "figure");
            }

            // Int16型の長さ
            int intLength = 2;

            // バイトデータ列取得
            byte[] workBytes = new byte[intLength];
            UCompInt16 ucompInt16;
            ucompInt16.Value0 = 0;
            ucompInt16.Value1 = 0;
            // Casting to ushort after the negative check leaves the value unchanged.
            ucompInt16.ucompInt16 = (ushort)num;
            // 上位バイトから順番に取得
            workBytes[0] = ucompInt16.Value0;
            workBytes[1] = ucompInt16.Value1;

            byte[] intLittleBytes = new byte[intLength];
            // Two bytes are converted, then copied into a dataLength-byte result.
            CobolUtility.ConvertLittleBig(intLittleBytes, workBytes, 0, intLength);

            byte[] result = new byte[dataLength];
            MemUtils.CopyByteArray(result, intLittleBytes);
            return result;
        }

        /// <summary>
        /// SByteクラスのデータを指定した桁数のⅣComp型データへ変換します。
        /// SByteクラスで表現可能な桁数以降の桁を指定した場合、
        /// 上位その他を捨てますので、ご注意ください。
        /// </summary>
        /// <param name="num">SByteクラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のComp</returns>
        public static byte[] SByteToComp(sbyte num, int figure) {
            // dataLength is only checked here; it is not used to size the output.
            int dataLength = CobolUtility.GetLengthComp(figure, true);

            if (dataLength > 8) {
                throw new ArgumentException("桁数の指定が正しくありません", "figure");
            }

            // SByte型の長さ
            int intLength = 1;

            // The output is always one byte holding num's two's-complement bits, so -1 gives 0xFF
            // and -128 gives 0x80, whatever figure is.
            byte[] result = new byte[intLength];
            result[0] = (byte)num;
            return result;
        }

        /// <summary>
        /// Byteクラスのデータを指定した桁数のUⅣComp型データへ変換します。
        /// Byteクラスで表現可能な桁数以降の桁を指定した場合、
        /// 上位その他を捨てますので、ご注意ください。
        /// </summary>
        /// <param name="num">Byteクラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のUComp</returns>
        public static byte[] ByteToUComp(byte num, int figure) {

            if (num < 0) {
                throw new ArgumentOutOfRangeException("num", num, "マイナス値が渡されました");
            }

            // Unsigned length for figure; more than 2 bytes is rejected.
            int dataLength = CobolUtility.GetLengthComp(figure, false);

            if (dataLength > 2) {
                throw new ArgumentException("桁数の指定が正しくありません", "figure");
            }

            // Byte型の長さ
            int intLength = 1;

            // Always a single byte equal to num, for example 200 gives 0xC8.
            byte[] result = new byte[intLength];
            result[0] = num;
            return result;
        }

        /// <summary>
        /// Decimalクラスのデータを指定した整数部桁数と小数部桁数のⅣComp型データへ変換します。
        /// </summary>
        /// <param name="num">Decimalクラスのデータ</param>
        /// <param name="intFigure">Cobolデータの整数桁数</param>
        /// <param name="decFigure">Cobolデータの小数桁数</param>
        /// <returns>変換後のComp</returns>
        public static byte[] DecimalToComp(decimal num, int intFigure, int decFigure) {
            // Byte length for the total digit count with the signed flag.
            int dataLength
                = CobolUtility.GetLengthComp(intFigure + decFigure, true);

            // 10進数のままバイナリへ変換
            decimal workNum = num;
            // Scaling by 10 once per fraction digit turns the value into a whole number of its
            // smallest unit. Example: 12.34 with decFigure 2 becomes 1234.00.
            for (int i = 0; i < decFigure; i++) {
                workNum *= 10;
            }

            byte[] longBinary = new byte[8];
            // The cast to long drops any fraction left after scaling, toward zero, and throws
            // OverflowException outside the long range; 1.239 with decFigure 2 gives 123. The
            // preallocated array is replaced by Int64ToComp's output, sized from the same digit
            // count and signed flag.
            longBinary = Int64ToComp((long)workNum, (intFigure + decFigure));

            byte[] result = new byte[dataLength];

            // Negative values prefill the result with 0xFF; only bytes that longBinary does not
            // reach keep that fill.
            if (num < 0) {
                for (int i = 0; i < dataLength; i++) {
                    result[i] = 0xFF;
                }
            }
            // 長さが範囲を超えていた場合は切詰め
            for (int i = 0; i < longBinary.Length; i++) {
                // The copy is aligned at the right end: the last byte of longBinary goes to the
                // last byte of result and so on leftwards, for as many bytes as longBinary has.
                result[dataLength - i - 1] = longBinary[longBinary.Length - i - 1];
            }
            return result;
        }

        /// <summary>
        /// Decimalクラスのデータを指定した整数部桁数と小数部桁数の
        /// UⅣComp型データへ変換します。
        /// </summary>
        /// <param name="num">Decimalクラスのデータ</param>
        /// <param name="intFigure">Cobolデータの整数桁数</param>
        /// <param name="decFigure">Cobolデータの小数桁数</param>
        /// <returns>変換後のUComp</returns>
        public static byte[] DecimalToUComp(decimal num, int intFigure, int decFigure) {

            if (num < 0) {
                throw new ArgumentOutOfRangeException("num", num, "マイナス値が渡されました");
            }

            // This uses the unsigned byte count of the total digits, matching the conversion
            // below.
            int dataLength
                = CobolUtility.GetLengthComp(intFigure + decFigure, false);

            // 10進数のままバイナリへ変換
            decimal workNum = num;
            // Same scaling as DecimalToComp; 0.5 with decFigure 1 becomes 5.
            for (int i = 0; i < decFigure; i++) {
                workNum *= 10;
            }

            byte[] longBinary = new byte[8];
            // Int64ToUComp receives the total digit count, so its output length comes from the
            // same unsigned GetLengthComp call as dataLength.
            longBinary = Int64ToUComp((long)workNum, (intFigure + decFigure));

            byte[] result = new byte[dataLength];

            // 長さが範囲を超えていた場合は切詰め
            for (int i = 0; i < longBinary.Length; i++) {
                // Right-aligned copy as in DecimalToComp; there is no 0xFF prefill since the value
                // cannot be negative.
                result[dataLength - i - 1] = longBinary[longBinary.Length - i - 1];
            }
            return result;
        }


        /// <summary>
        /// Int32クラスのデータを指定した桁数の5バイトⅣComp型データへ変換します。
        /// Int32クラスで表現可能な桁数以降の桁を指定した場合、
        /// 上位その他を捨てますので、ご注意ください。
        /// </summary>
        /// <param name="num">Int32クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のComp5</returns>
        public static byte[] Int32ToComp5(int num, int figure) {
            // Unlike Int32ToComp, there is no ConvertLittleBig step: bytes go straight from the
            // struct into the result.
            int dataLength = CobolUtility.GetLengthComp(figure, true);

            if (dataLength > 4) {
                throw new ArgumentException("桁数の指定が正しくありません", "figure");
            }

            // バイトデータ列取得
            CompInt compInt;
            // Zeroed for definite assignment before the fields are read after compInt is written.
            compInt.Value0 = 0;
            compInt.Value1 = 0;
            compInt.Value2 = 0;
            compInt.Value3 = 0;
            compInt.compInt = num;

            byte[] result = new byte[dataLength];
            // 上位バイトから順番に取得（長さの足りないデータは切り捨て）
            result[0] = compInt.Value0;
            // Value0 is always copied and each later field only when dataLength reaches it; for
            // dataLength 2 only Value0 and Value1 are kept and Value2 and Value3 are dropped.
            if (dataLength > 1) {
                result[1] = compInt.Value1;
            }
            if (dataLength > 2) {
                result[2] = compInt.Value2;
            }
            if (dataLength > 3) {
                result[3] = compInt.Value3;
            }
            return result;
        }

        /// <summary>
        /// Int32クラスのデータを指定した桁数の5バイトUⅣComp型データへ変換します。
        /// Int32クラスで表現可能な桁数以降の桁を指定した場合、
        /// 上位その他を捨てますので、ご注意ください。
        /// </summary>
        /// <param name="num">Int32クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のUComp5</returns>
        public static byte[] Int32ToUComp5(int num, int figure) {

            // Negative input is refused before the unsigned length is computed.
            if (num < 0) {
                throw new ArgumentOutOfRangeException("num", num, "マイナス値が渡されました");
            }

            int dataLength = CobolUtility.GetLengthComp(figure, false);

            if (dataLength > 4) {
                throw new ArgumentException("桁数の指定が正しくありません", "figure");
            }

            // バイトデータ列取得
            UCompInt ucompInt;
            ucompInt.Value0 = 0;
            ucompInt.Value1 = 0;
            ucompInt.Value2 = 0;
            ucompInt.Value3 = 0;
            // Casting to uint after the negative check leaves the value unchanged.
            ucompInt.ucompInt = (uint)num;

            byte[] result = new byte[dataLength];
            // 上位バイトから順番に取得（長さの足りないデータは切り捨て）
            result[0] = ucompInt.Value0;
            // Same front-first truncation as Int32ToComp5: the trailing struct fields are what a
            // shorter field loses.
            if (dataLength > 1) {
                result[1] = ucompInt.Value1;
            }
            if (dataLength > 2) {
                result[2] = ucompInt.Value2;
            }
            if (dataLength > 3) {
                result[3] = ucompInt.Value3;
            }
            return result;
        }

        /// <summary>
        /// Int64クラスのデータを指定した桁数の5バイトⅣComp型データへ変換します。
        /// Int64クラスで表現可能な桁数以降の桁を指定した場合、
        /// 上位その他を捨てますので、ご注意ください。
        /// </summary>
        /// <param name="num">Int64クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のComp5</returns>
        public static byte[] Int64ToComp5(long num, int figure) {

            // Signed byte length; up to 8 bytes are allowed for a long.
            int dataLength = CobolUtility.GetLengthComp(figure, true);

            if (dataLength > 8) {
                throw new ArgumentException("桁数の指定が正しくありません", "figure");
            }

            // バイトデータ列取得
            CompInt64 compInt64;
            compInt64.Value0 = 0;
            compInt64.Value1 = 0;
            compInt64.Value2 = 0;
            compInt64.Value3 = 0;
            compInt64.Value4 = 0;
            compInt64.Value5 = 0;
            compInt64.Value6 = 0;
            compInt64.Value7 = 0;
            // Set after all eight fields are zeroed, so each can be read below.
            compInt64.compInt64 = num;

            byte[] result = new byte[dataLength];
            // 上位バイトから順番に取得（長さの足りないデータは切り捨て）
            result[0] = compInt64.Value0;
            // Value0 is always copied and each further field only when dataLength reaches it, so a
            // field of 3 bytes keeps Value0 to Value2.
            if (dataLength > 1) {
                result[1] = compInt64.Value1;
            }
            if (dataLength > 2) {
                result[2] = compInt64.Value2;
            }
            if (dataLength > 3) {
                result[3] = compInt64.Value3;
            }
            if (dataLength > 4) {
                result[4] = compInt64.Value4;
            }
            if (dataLength > 5) {
                result[5] = compInt64.Value5;
            }
            if (dataLength > 6) {
                result[6] = compInt64.Value6;
            }
            if (dataLength > 7) {
                result[7] = compInt64.Value7;
            }
            return result;
        }

        /// <summary>
        /// Int64クラスのデータを指定した桁数の5バイトUⅣComp型データへ変換します。
        /// Int64クラスで表現可能な桁数以降の桁を指定した場合、
        /// 上位その他を捨てますので、ご注意ください。
        /// </summary>
        /// <param name="num">Int64クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のUComp5</returns>
        public static byte[] Int64ToUComp5(long num, int figure) {

            // Negative input is refused before the unsigned length is computed.
            if (num < 0) {
                throw new ArgumentOutOfRangeException("num", num, "マイナス値が渡されました");
            }

            int dataLength = CobolUtility.GetLengthComp(figure, false);

            if (dataLength > 8) {
                throw new ArgumentException("桁数の指定が正しくありません", "figure");
            }

            // バイトデータ列取得
            UCompInt64 ucompInt64;
            ucompInt64.Value0 = 0;
            ucompInt64.Value1 = 0;
            ucompInt64.Value2 = 0;
            ucompInt64.Value3 = 0;
            ucompInt64.Value4 = 0;
            ucompInt64.Value5 = 0;
            ucompInt64.Value6 = 0;
            ucompInt64.Value7 = 0;
            // Casting to ulong after the negative check leaves the value unchanged.
            ucompInt64.ucompInt64 = (ulong)num;

            byte[] result = new byte[dataLength];
            // 上位バイトから順番に取得（長さの足りないデータは切り捨て）
            result[0] = ucompInt64.Value0;
            // Same front-first copy as Int64ToComp5, stopping at dataLength bytes.
            if (dataLength > 1) {
                result[1] = ucompInt64.Value1;
            }
            if (dataLength > 2) {
                result[2] = ucompInt64.Value2;
            }
            if (dataLength > 3) {
                result[3] = ucompInt64.Value3;
            }
            if (dataLength > 4) {
                result[4] = ucompInt64.Value4;
            }
            if (dataLength > 5) {
                result[5] = ucompInt64.Value5;
            }
            if (dataLength > 6) {
                result[6] = ucompInt64.Value6;
            }
            if (dataLength > 7) {
                result[7] = ucompInt64.Value7;
            }
            return result;
        }

        /// <summary>
        /// Int16クラスのデータを指定した桁数の5バイトⅣComp型データへ変換します。
        /// Int16クラスで表現可能な桁数以降の桁を指定した場合、
        /// 上位その他を捨てますので、ご注意ください。
        /// </summary>
        /// <param name="num">Int16クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のComp5</returns>
        public static byte[] Int16ToComp5(short num, int figure) {

            // For the 16-bit Comp5 form the limit is 2 bytes, matching the two struct fields.
            int dataLength = CobolUtility.GetLengthComp(figure, true);

            if (dataLength > 2) {
                throw new ArgumentException("桁数の指定が正しくありません", "figure");
            }

            // バイトデータ列取得
            CompInt16 compInt16;
            compInt16.Value0 = 0;
            compInt16.Value1 = 0;
            // Written after both fields are zeroed so they can be read below.
            compInt16.compInt16 = num;

            byte[] result = new byte[dataLength];
            // 上位バイトから順番に取得（長さの足りないデータは切り捨て）
            result[0] = compInt16.Value0;
            // With dataLength 1 only Value0 is kept.
            if (dataLength > 1) {
                result[1] = compInt16.Value1;
            }
            return result;
        }

        /// <summary>
        /// Int16クラスのデータを指定した桁数の5バイトUⅣComp型データへ変換します。
        /// Int16クラスで表現可能な桁数以降の桁を指定した場合、
        /// 上位その他を捨てますので、ご注意ください。
        /// </summary>
        /// <param name="num">Int16クラスのデータ</param>
        /// <param name="figure">変換先の長さ</param>
        /// <returns>変換後のUComp5</returns>
        public static byte[] Int16ToUComp5(short num, int figure) {
            // Negative shorts are refused before the length is computed.
            if (num < 0) {
                throw new ArgumentOutOfRangeException("num", num, "マイナス値が渡されました");
            }

            int dataLength = CobolUtility.GetLengthComp(figure, false);

            if (dataLength > 2) {
                throw new ArgumentException("桁数の指定が正しくありません", "figure");
            }

            // バイトデータ列取得
            UCompInt16 ucompInt16;
            ucompInt16.Value0 = 0;
            ucompInt16.Value1 = 0;
            // Casting to ushort after the negative check leaves the value unchanged.
            ucompInt16.ucompInt16 = (ushort)num;

            byte[] result = new byte[dataLength];
            // 上位バイトから順番に取得（長さの足りないデータは切り捨て）
            result[0] = ucompInt16.Value0;
            // With dataLength 1 only Value0 is kept.
            if (dataLength > 1) {
                result[1] = ucompInt16.Value1;
            }
            return result;
        }

        /// <summary>
        /// Decimalクラスのデータを指定した整数部桁数と小数部桁数の
        /// ⅣComp型データへ変換します。
        /// </summary>
        /// <param name="num">Decimalクラスのデータ</param>
        /// <param name="intFigure">Cobolデータの整数桁数</param>
        /// <param name="decFigure">Cobolデータの小数桁数</param>
        /// <returns>変換後のComp5</returns>
        public static byte[] DecimalToComp5(decimal num, int intFigure, int decFigure) {
            // Byte length for the total digit count with the signed flag.
            int dataLength
                = CobolUtility.GetLengthComp(intFigure + decFigure, true);

            // 10進数のままバイナリへ変換
            decimal workNum = num;
            // Scaling example: 3.5 with decFigure 3 becomes 3500.
            for (int i = 0; i < decFigure; i++) {
                workNum *= 10;
            }

            byte[] longBinary = new byte[dataLength];
            // The cast drops any remaining fraction toward zero and throws OverflowException
            // outside the long range; Int64ToComp5's output replaces the preallocated array.
            longBinary = Int64ToComp5((long)workNum, (intFigure + decFigure));

            byte[] result = new byte[dataLength];

            // Negative values prefill the result with 0xFF; bytes beyond the end of longBinary
            // keep it.
            if (num < 0) {
                for (int i = 0; i < dataLength; i++) {
                    result[i] = 0xFF;
                }
            }

            // 長さが範囲を超えていた場合は切詰め
            for (int i = 0; i < dataLength; i++) {
                // Unlike DecimalToComp, the copy is aligned at the front: result[i] takes
                // longBinary[i] until either array runs out.
                if (longBinary.Length <= i) {
                    break;
                }
                result[i] = longBinary[i];
            }
            return result;
        }

        /// <summary>
        /// Decimalクラスのデータを指定した整数部桁数と小数部桁数の
        /// UⅣComp型データへ変換します。
        /// </summary>
        /// <param name="num">Decimalクラスのデータ</param>
        /// <param name="intFigure">Cobolデータの整数桁数</param>
        /// <param name="decFigure">Cobolデータの小数桁数</param>
        /// <returns>変換後のUComp5</returns>
        public static byte[] DecimalToUComp5(decimal num, int intFigure, int decFigure) {

            // Negative input is refused before any scaling.
            if (num < 0) {
                throw new ArgumentOutOfRangeException("num", num, "マイナス値が渡されました");
            }

            int dataLength
                = CobolUtility.GetLengthComp(intFigure + decFigure, false);

            // 10進数のままバイナリへ変換
            decimal workNum = num;
            // Same scaling as DecimalToComp5; 0.25 with decFigure 2 becomes 25.
            for (int i = 0; i < decFigure; i++) {
                workNum *= 10;
            }

            byte[] longBinary = new byte[dataLength];
            // Int64ToUComp5 gets the total digit count, so its length limit and truncation apply
            // to the scaled value.
            longBinary = Int64ToUComp5((long)workNum, (intFigure + decFigure));

            byte[] result = new byte[dataLength];

            // 長さが範囲を超えていた場合は切詰め
            for (int i = 0; i < dataLength; i++) {
                // Front-aligned copy as in DecimalToComp5; no 0xFF prefill is needed since the
                // value is not negative.
                if (longBinary.Length <= i) {
                    break;
                }
                result[i] = longBinary[i];
            }
            return result;
        }

        /// <summary>
        /// Stringクラスのデータをシフトジスデータへ変換します。
        /// 指定した文字数で切り捨て、または、末尾をスペースで
        /// 埋めた文字データへ変換します。
        /// </summary>
        /// <param name="str">Stringクラスのデータ</param>
        /// <param name="acharLength">変換先の長さ</param>
        /// <returns>変換後のAChar</returns>
        public static byte[] StringToSJis(string str, int acharLength) {
            // A null string is treated as empty, so the result is all spaces.
            if (str == null) {
                str = "";
            }

            // Shift-JIS gives one byte for ASCII characters and two for most Japanese characters,
            // so acharLength counts bytes, not characters.
            byte[] dataSrc =
                System.Text.Encoding.GetEncoding("shift-jis").GetBytes(str);
            byte[] dataBuffer = new byte[acharLength];

            // The space fill 0x20 pads the field on the right when the text is shorter.
            for (int i = 0; i < acharLength; i++) {
                dataBuffer[i] = (byte)' ';
            }

            // The copy stops at the shorter of the two lengths. Example: "AB" with acharLength 4
            // gives 0x41 0x42 0x20 0x20; a two-byte character that straddles the end keeps only
            // its first byte.
            int copyLength = Math.Min(dataSrc.Length, acharLength);
            Array.Copy(dataSrc, dataBuffer, copyLength);
            return dataBuffer;
        }

        /// <summary>
        /// BitArrayクラスで定義されたbitのデータを
        /// bitOccurs句における8ビット分ずつの単位に変換し返却
        /// </summary>
        public static byte[] BitArrayToBitOccurs(System.Collections.BitArray bitArray, int occursNum) {
            // For example occursNum 12 throws ArgumentException, while 0 gives an empty array.
            if (occursNum % 8 != 0) {
                throw new System.ArgumentException("occursNumが8の倍数ではありません", "occursNum");
            }
            // One output byte is made from each group of eight bits.
            int occurs = occursNum / 8;
            byte[] result = new byte[occurs];
            for (int i = 0; i < occurs; i++) {
                // First bit index of this byte's group.
                int bitNum = i * 8;
                int workByte = 0;
                // Within each group the lowest index is the most significant bit: index +0 adds
                // 128 and +7 adds 1. Example: true, false, false, false, false, false, false, true
                // gives 129 (0x81). If bitArray is shorter than occursNum, the BitArray indexer
                // throws ArgumentOutOfRangeException.
                if (bitArray[bitNum + 7] == true) {
                    workByte = workByte + 1;
                }
                if (bitArray[bitNum + 6] == true) {
                    workByte = workByte + 2;
                }
                if (bitArray[bitNum + 5] == true) {
                    workByte = workByte + 4;
                }
                if (bitArray[bitNum + 4] == true) {
                    workByte = workByte + 8;
                }
                if (bitArray[bitNum + 3] == true) {
                    workByte = workByte + 16;
                }
                if (bitArray[bitNum + 2] == true) {
                    workByte = workByte + 32;
                }
                if (bitArray[bitNum + 1] == true) {
                    workByte = workByte + 64;
                }
                if (bitArray[bitNum + 0] == true) {
                    workByte = workByte + 128;
                }
                // The sum is at most 255, so Convert.ToByte never overflows here.
                result[i] = System.Convert.ToByte(workByte);
            }
            return result;
        }
    }
}
