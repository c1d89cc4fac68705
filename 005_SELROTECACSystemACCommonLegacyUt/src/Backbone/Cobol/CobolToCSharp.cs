/*
 * Converts fields of COBOL record bytes into .NET values: zoned display digits, packed decimal,
 * big-endian COMP and little-endian COMP(5) binary integers, Shift JIS text, and bit OCCURS
 * tables. Zoned fields are parsed by ConvertFromZone and ConvertFromZoneDec, with the sign taken
 * from the field's last byte by GetSign. Packed fields are first expanded to zone bytes by
 * CobolUtility.PackToZone and then follow the same path. Binary fields have their digit count
 * turned into a byte width by CobolUtility.GetLengthComp, and are sign-extended and reordered into
 * a little-endian buffer of fixed width. Decimal binary forms are read as big-endian integers and
 * scaled down by powers of ten, and COMP(5) data is reversed by ConvertLittleBig before it joins
 * that COMP path. Most public converters have a shorter overload that reads from offset 0; bad
 * digits or signs raise CobolDataException and unsupported widths raise ArgumentException.
 */
namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.Cobol
{
    using System;
    using System.Collections;
    using System.Text;

    /// <summary>
    /// Has no fields and only reads from data; every intermediate buffer is a new local array, so
    /// the caller's bytes are never changed.
    /// </summary>
    public static class CobolToCSharp
    {
        /// <summary>
        /// Reads the sign from the high nibble of the field's last byte, whose low nibble still
        /// holds the last digit. With bit 0x80 set, nibble D gives -1 and C or F give +1; otherwise
        /// 7 gives -1 and 3 gives +1. So 0x35 yields +1, 0x75 and 0xD5 yield -1, and 0x45 throws.
        /// </summary>
        private static int GetSign(byte[] data, int index, int length)
        {
            // Offset of the sign-carrying byte; a field of length 3 at index 10 is signed by byte
            // 12.
            int last = index + length - 1;
            // The high bit splits the accepted zones into two groups, C/D/F and 3/7, and each
            // group is compared only with its own values.
            if ((data[last] & 0x80) != 0)
            {
                byte temp = (byte)(data[last] & 0xF0);
                if (0xD0 == temp)
                {
                    return -1;
                }
                else if ((0xC0 == temp) ||
                         (0xF0 == temp))
                {
                    return 1;
                }
            }
            else
            {
                byte temp = (byte)(data[last] & 0xF0);
                if (0x70 == temp)
                {
                    return -1;
                }
                else if (0x30 == temp)
                {
                    return 1;
                }
            }
            // Reached for an unknown zone and also for a byte whose high bit matched a group but
            // whose nibble did not, such as 0xE5, or the 0x00 that PackToZone writes for an
            // unknown sign nibble.
            throw new CobolDataException("符号部の形式が誤っています");
        }

        /// <summary>
        /// ゾーン形式のビット配置から数値へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="length">長さ</param>
        /// <returns>数値</returns>
        private static Int64 ConvertFromZone(byte[] data, int index, int length)
        {
            // Builds the magnitude from the low nibble of each of the length bytes, most
            // significant first, and applies the last byte's sign at the end. Bytes 0x31 0x32 0x73
            // give 1, 12, 123 and then -123 because zone 7 is negative.
            Int64 intValue = 0;

            // Holds one byte's low nibble, a digit 0 to 9 once the check below has passed.
            int terrain;
            ////先頭データチェック
            int count = index;
            // Only the first byte's zone is checked, and only for fields longer than one byte,
            // because in a one-byte field that byte is the sign byte and may carry zone 7, C or D.
            // The zones of the middle bytes are not examined.
            if (length > 1)
            {
                int temp = data[index];
                temp &= 0xF0;
                // Zone F or 3 passes, so both 0x31 and 0xF1 are accepted as a leading 1.
                if ((temp != 0xF0) && (temp != 0x30))
                {
                    // 先頭が0xFと0x3以外の場合異常データとする
                    throw new CobolDataException("データ形式が誤っています");
                }
            }

            // Every byte is read, including the sign byte, whose low nibble is the last digit.
            for (int i = 0; i < length; i++)
            {
                terrain = data[count++];
                terrain &= 0x0F;
                // A low nibble from 0xA to 0xF, as in 0x3A, is rejected before it reaches the
                // total.
                if (terrain >= 10)
                {
                    // 各バイトが0x0~0x9以外の場合異常データとする
                    throw new CobolDataException("データ形式が誤っています");
                }
                // Shift-and-add in base ten: digits 4, 0, 7 give 4, then 40, then 407.
                intValue = intValue * 10 + terrain;
            }

            // The sign is applied once, after all the digits, so the magnitude is always built as
            // a non-negative number.
            int sign = GetSign(data, index, length);
            return intValue * sign;
        }

        /// <summary>
        /// ゾーン形式のビット配置から小数部分の数値へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="length">長さ</param>
        /// <returns>小数部分の数値</returns>
        private static decimal ConvertFromZoneDec(byte[] data, int index, int length)
        {
            // Produces only the fraction: each byte's low nibble is weighted by the next negative
            // power of ten, so nibbles 2 and 5 give 0.2 + 0.05 = 0.25. Zones are ignored and no
            // sign is applied, because ZoneToDecimal supplies the sign. With length 0 the result
            // is 0.
            decimal intValue = new decimal(0);
            // Divisor for the current byte: 10 for the first byte, 100 for the second, and so on.
            decimal devide = new decimal(10);
            int count = index;

            for (int i = 0; i < length; i++)
            {
                intValue += (decimal)(data[count++] & 0x0F) / devide;
                devide *= new decimal(10);
            }

            return intValue;
        }

        #region ゾーン形式系はDisplay型になる

        #region 通常呼出し(先頭を 0 と 指定)

        /// <summary>
        /// ゾーン形式から符号付き整数(32bit)へ変換
        /// intFigureの桁数は4桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="length">長さ</param>
        /// <returns>符号付き整数(32bit)</returns>
        public static Int32 ZoneToInt32(byte[] data, int index, int length)
        {
            // The whole field, sign byte included, is length bytes; the Int64 result is narrowed
            // to Int32 by an explicit cast.
            return (Int32)ConvertFromZone(data, index, length);
        }

        /// <summary>
        /// ゾーン形式から符号付き整数(64bit)へ変換
        /// intFigureの桁数は9桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="length">長さ</param>
        /// <returns>符号付き整数(64bit)</returns>
        public static Int64 ZoneToInt64(byte[] data, int index, int length)
        {
            // Keeps the full Int64 width of ConvertFromZone, so no cast is needed.
            return ConvertFromZone(data, index, length);
        }

        /// <summary>
        /// ゾーン形式から符号付き整数(16bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="length">長さ</param>
        /// <returns>符号付き整数(16bit)</returns>
        public static Int16 ZoneToInt16(byte[] data, int index, int length)
        {
            // Only values from -32768 to 32767 pass through the Int16 cast unchanged.
            return (Int16)ConvertFromZone(data, index, length);
        }

        /// <summary>
        /// ゾーン形式から符号付き整数(8bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="length">長さ</param>
        /// <returns>符号付き整数(8bit)</returns>
        public static SByte ZoneToSByte(byte[] data, int index, int length)
        {
            // In the default unchecked context, a parsed value such as 200 does not fit SByte and
            // wraps through the cast to -56.
            return (SByte)ConvertFromZone(data, index, length);
        }

        /// <summary>
        /// ゾーン形式から decimalへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>decimal</returns>
        public static decimal ZoneToDecimal(byte[] data, int index, int intFigure, int decFigure)
        {
            // The integer digits are the first intFigure bytes. ConvertFromZone signs them from
            // their own last byte, which in a field with fractional digits is an ordinary digit
            // byte such as 0x32 and so reads as +1. With intFigure 0, the integer part is 0 and
            // ConvertFromZone is skipped.
            Int64 tmpInt = (0 < intFigure) ? ConvertFromZone(data, index, intFigure) : 0;

            // The fractional digits follow the integer digits directly, so the last fractional
            // byte is the field's sign byte. When decFigure is 0 this adds 0, and the integer
            // keeps the sign ConvertFromZone gave it.
            decimal tmpDecimal = ConvertFromZoneDec(data, index + intFigure, decFigure);

            //いちよう、小数桁数切り離し。
            if (0 < decFigure)
            {
                // int符号ビットの二重反転を防ぐ。
                if (0 > tmpInt)
                    tmpInt *= (-1);

                // With fractional digits, the sign comes from the last byte of the whole intFigure
                // + decFigure field. For 0x31 0x32 0x33 0x74 with intFigure 2 and decFigure 2: the
                // integer is 12, the fraction is 0.3 + 0.04 = 0.34, the sign byte 0x74 gives -1,
                // and the result is -12.34.
                int sgn = GetSign(data, index, intFigure + decFigure);

                // The sign multiplies the sum, so it also reaches values whose integer part is 0:
                // 0x30 0x75 with intFigure 1 and decFigure 1 gives -0.5.
                return (decimal)sgn * ((decimal)tmpInt + tmpDecimal);
            }
            else
                return (decimal)tmpInt + tmpDecimal;

        }

        /// <summary>
        /// ゾーン形式から doubleへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>double</returns>
        public static double ZoneToDouble(byte[] data, int index, int intFigure, int decFigure)
        {
            // いちおう、decimal型で計算し、doubleへキャスト
            double toDouble = (double)ZoneToDecimal(data, index, intFigure, decFigure);
            // The value is scaled in decimal and converted to binary once, so a result such as 0.1
            // is rounded only in this final cast.
            return toDouble;
        }

        /// <summary>
        /// NCHAR型の文字列へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="length">長さ</param>
        /// <returns>文字列</returns>
        public static String NCharToString(byte[] data, int index, int length)
        {
            // Shift JIS
            byte[] temp = new byte[length];
            // Copies exactly length bytes starting at index before decoding. Trailing padding
            // bytes in the field are decoded as characters and are not trimmed.
            Array.Copy(data, index, temp, 0, length);
            // Looks up the Shift JIS encoding by name on each call; a double-byte character uses
            // two of the length bytes.
            return Encoding.GetEncoding("shift-jis").GetString(temp);
        }

        /// <summary>
        /// ACHAR型の文字列へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="length">長さ</param>
        /// <returns>文字列</returns>
        public static String ACharToString(byte[] data, int index, int length)
        {
            // Shift JIS
            byte[] temp = new byte[length];
            // Decodes exactly as NCharToString does; the two methods differ only in name.
            Array.Copy(data, index, temp, 0, length);
            return Encoding.GetEncoding("shift-jis").GetString(temp);
        }
        #endregion

        #endregion

        #region パック形式系はPacked_Decimal型になります。

        #region 通常呼出し(先頭を 0 と 指定)

        /// <summary>
        /// パック形式から符号付き整数(32bit)へ変換
        /// intFigureの桁数は4桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(32bit)</returns>
        public static Int32 PackToInt32(byte[] data, int index, int intFigure)
        {
            // A packed field of n digits holds n digit nibbles plus one sign nibble, two per byte,
            // rounded up. intFigure 5 gives (5+2)/2 = 3 bytes, and intFigure 4 also gives 3 bytes
            // because a leading zero nibble pads the field.
            int length = (intFigure + 2) / 2; // +2 符号
            // Expands the packed bytes to 2*length-1 zone bytes, for example 0x12 0x34 0x5D to
            // 0x31 0x32 0x33 0x34 0x75.
            byte[] zones = CobolUtility.PackToZone(data, index, length);

            // All expanded bytes are parsed, including a pad digit, which only adds a leading 0.
            // The example above yields -12345.
            return (Int32)ConvertFromZone(zones, 0, zones.Length);
        }

        /// <summary>
        /// パック形式から符号付き整数(64bit)へ変換
        /// intFigureの桁数は9桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(64bit)</returns>
        public static Int64 PackToInt64(byte[] data, int index, int intFigure)
        {
            // Same byte count as PackToInt32: 9 digits take (9+2)/2 = 5 bytes.
            int length = (intFigure + 2) / 2; // +2 符号
            byte[] zones = CobolUtility.PackToZone(data, index, length);

            return ConvertFromZone(zones, 0, zones.Length);
        }

        /// <summary>
        /// パック形式から符号付き整数(16bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(16bit)</returns>
        public static Int16 PackToInt16(byte[] data, int index, int intFigure)
        {
            // intFigure 3 reads (3+2)/2 = 2 bytes, which expand to 3 zone bytes.
            int length = (intFigure + 2) / 2; // +2 符号
            byte[] zones = CobolUtility.PackToZone(data, index, length);

            // The Int64 result is narrowed by an explicit cast; only -32768 to 32767 comes through
            // unchanged.
            return (Int16)ConvertFromZone(zones, 0, zones.Length);
        }

        /// <summary>
        /// パック形式から符号付き整数(8bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(8bit)</returns>
        public static SByte PackToSByte(byte[] data, int index, int intFigure)
        {
            // intFigure 2 reads 2 bytes, which expand to 3 zone digits, the first of them the pad
            // 0.
            int length = (intFigure + 2) / 2; // +2 符号
            byte[] zones = CobolUtility.PackToZone(data, index, length);

            // In the default unchecked context, values outside -128 to 127 wrap through the cast.
            return (SByte)ConvertFromZone(zones, 0, zones.Length);
        }

        /// <summary>
        /// パック形式から decimalへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>decimal</returns>
        public static decimal PackToDecimal(byte[] data, int index, int intFigure, int decFigure)
        {
            // The byte count covers both digit groups plus the sign nibble: intFigure 3 and
            // decFigure 1 give (3+1+2)/2 = 3 bytes.
            int length = (intFigure + decFigure + 2) / 2; // +2 符号
            // The expanded zone bytes always number 2*length-1, which is one more than the
            // declared digits when their total is even.
            byte[] zones = CobolUtility.PackToZone(data, index, length);

            // パックで切り捨て分の０っ省略分を埋め合わせる
            if (0 == (intFigure + decFigure) % 2)
                intFigure++;

            // For 0x01 0x23 0x4C with intFigure 3 and decFigure 1, the zone bytes are 0x30 0x31
            // 0x32 0x33 0x34. intFigure was raised to 4 to absorb the pad digit, so the integer is
            // 0123 = 123, the fraction is 0.4, nibble C gives +1, and the result is 123.4. With 3
            // and 2 the total is odd, so there is no pad and intFigure stays 3.
            return ZoneToDecimal(zones, 0, intFigure, decFigure);
        }

        /// <summary>
        /// パック形式から doubleへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="integerLength">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>double</returns>
        public static double PackToDouble(byte[] data, int index, int integerLength, int decFigure)
        {
            // Follows the same layout rule as PackToDecimal, with integerLength as the integer
            // digit count.
            int length = (integerLength + decFigure + 2) / 2; // +2 符号
            byte[] zones = CobolUtility.PackToZone(data, index, length);

            // パックで切り捨て分の０っ省略分を埋め合わせる
            if (0 == (integerLength + decFigure) % 2)
                integerLength++;

            // ZoneToDouble computes in decimal first, so the adjusted integerLength places the pad
            // digit exactly as PackToDecimal does.
            return ZoneToDouble(zones, 0, integerLength, decFigure);
        }

        #endregion

        #endregion

        #region COMP(5)形式系は Int16/32/64 になる

        #region 通常呼出し(先頭を 0 と 指定)

        /// <summary>
        /// COMP(5)形式から符号付き整数(32bit)へ変換
        /// intFigureの桁数は4桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(32bit)</returns>
        public static Int32 Comp5ToInt32(byte[] data, int index, int intFigure)
        {
            // Maps the digit count to a stored byte width with the signed table. Up to 9 digits
            // fit 4 bytes, and 10 or more map to 5 or more bytes and are rejected below. intFigure
            // 0 or above 21 throws inside GetLengthComp.
            int size = CobolUtility.GetLengthComp(intFigure, true);
            if (size > 4)
            {
                throw new ArgumentException("桁数の指定が大きすぎます", "intFigure");
            }

            // The working buffer is always 4 bytes. The field's size bytes fill its low positions,
            // and the remaining bytes carry the sign extension.
            int dataSize = 4/*4バイト(32bit)*/;
            byte[] temp = new byte[dataSize];

            /////0xffで埋めたテンポラリを作る必要がある。
            if ((size < dataSize) && ((data[index + size - 1] & 0x80) != 0))
            {
                // The field is little-endian, so its most significant byte is the last one,
                // data[index + size - 1]. When that byte's high bit is set, the upper bytes must
                // be 0xFF; a 2-byte field 0xFE 0xFF becomes 0xFE 0xFF 0xFF 0xFF. A full 4-byte
                // field needs no extension.
                for (int i = 0; i < dataSize; temp[i++] = 0xff) ;//0x80 and
            }

            // Copies the size bytes in stored order into temp[0] upward, so temp stays
            // little-endian: data 0x34 0x12 with intFigure 4 gives 0x34 0x12 0x00 0x00.
            for (int i = 0; i < dataSize; i++)
            {
                if (size <= i)
                    break;

                temp[i] = data[index++];
            }

            CompInt aryUnit = new CompInt(); // 上限 x86/x64 int32 x64 は long も含む

            aryUnit.compInt = 0;

            // The bytes go over in the order they hold in temp, temp[0] into Value0 through
            // temp[3] into Value3, before compInt is read back.
            aryUnit.Value0 = temp[0];
            aryUnit.Value1 = temp[1];
            aryUnit.Value2 = temp[2];
            aryUnit.Value3 = temp[3];

            return aryUnit.compInt;
        }

        /// <summary>
        /// COMP(5)形式から符号付き整数(64bit)へ変換
        /// intFigureの桁数は9バイト以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(64bit)</returns>
        public static Int64 Comp5ToInt64(byte[] data, int index, int intFigure)
        {
            // Same steps as Comp5ToInt32 over an 8-byte buffer; the signed table allows up to 18
            // digits in 8 bytes.
            int size = CobolUtility.GetLengthComp(intFigure, true);
            if (size > 8)
            {
                throw new ArgumentException("桁数の指定が大きすぎます", "intFigure");
            }

            int dataSize = 8/*8バイト(64bit)*/;
            byte[] temp = new byte[dataSize];

            /////0xffで埋めたテンポラリを作る必要がある。
            if ((size < dataSize) && ((data[index + size - 1] & 0x80) != 0))
            {
                // A negative 3-byte field such as 0x00 0x00 0x80 becomes 0x00 0x00 0x80 followed
                // by five 0xFF bytes.
                for (int i = 0; i < dataSize; temp[i++] = 0xff) ;//0x80 and
            }

            for (int i = 0; i < dataSize; i++)
            {
                if (size <= i)
                    break;

                temp[i] = data[index++];
            }

            CompInt64 aryUnit = new CompInt64();
            aryUnit.compInt64 = 0;

            aryUnit.Value0 = temp[0];
            aryUnit.Value1 = temp[1];
            aryUnit.Value2 = temp[2];
            aryUnit.Value3 = temp[3];
            aryUnit.Value4 = temp[4];
            aryUnit.Value5 = temp[5];
            aryUnit.Value6 = temp[6];
            aryUnit.Value7 = temp[7];

            return aryUnit.compInt64;
        }

        /// <summary>
        /// COMP(5)形式から符号付き整数(16bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(16bit)</returns>
        public static Int16 Comp5ToInt16(byte[] data, int index, int intFigure)
        {
            // Accepts up to 4 digits, which fit 2 bytes. A 1-byte field of 1 or 2 digits is
            // sign-extended from its own high bit, so 0x85 becomes 0x85 0xFF.
            int size = CobolUtility.GetLengthComp(intFigure, true);
            if (size > 2)
            {
                throw new ArgumentException("桁数の指定が大きすぎます", "intFigure");
            }

            int dataSize = 2/*2バイト(16bit)*/;
            byte[] temp = new byte[dataSize];

            /////0xffで埋めたテンポラリを作る必要がある。
            if ((size < dataSize) && ((data[index + size - 1] & 0x80) != 0))
            {
                for (int i = 0; i < dataSize; temp[i++] = 0xff) ;//0x80 and
            }

            for (int i = 0; i < dataSize; i++)
            {
                if (size <= i)
                    break;

                temp[i] = data[index++];
            }

            CompInt16 aryUnit = new CompInt16();
            aryUnit.compInt16 = 0;

            aryUnit.Value0 = temp[0];
            aryUnit.Value1 = temp[1];
            return aryUnit.compInt16;
        }

        /// <summary>
        /// COMP(5)形式から decimalへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>decimal</returns>
        public static decimal Comp5ToDecimal(byte[] data, int index, int intFigure, int decFigure)
        {
            // The width comes from the total digit count: intFigure 3 and decFigure 2 give 5
            // digits and 3 bytes.
            int size = CobolUtility.GetLengthComp(intFigure + decFigure, true);

            // Confirms that the field fits in data after index before any byte is read.
            if (size > (data.Length - index))
            {
                throw new ArgumentException("桁数の指定が正しくありません", "intFigure decFigure");
            }

            //データの長さ
            //時あわせ変換
            byte[] tmpData = new byte[size];
            // Reverses the little-endian field into big-endian order for CompToDecimal: 0x39 0x30
            // 0x00 becomes 0x00 0x30 0x39.
            CobolUtility.ConvertLittleBig(tmpData, data, index, CobolUtility.GetLengthComp(intFigure + decFigure, true));

            // CompToDecimal reads 0x003039 = 12345 and divides by 10 twice, giving 123.45. Its own
            // width check passes because tmpData is exactly size bytes long.
            decimal tmpDecimal = CompToDecimal(tmpData, 0, intFigure, decFigure);

            return tmpDecimal;
        }

        /// <summary>
        /// COMP(5)形式から doubleへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>double</returns>
        public static double Comp5ToDouble(byte[] data, int index, int intFigure, int decFigure)
        {
            // いちおう、decimal型で計算し、doubleへキャスト
            double toDouble = (double)Comp5ToDecimal(data, index, intFigure, decFigure);
            // The decimal is scaled before the cast, so rounding to binary happens only once.
            return toDouble;
        }

        /// <summary>
        /// COMP(5)形式から符号なし整数(64bit)へ変換
        /// intFigureの桁数は9桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号なし整数(64bit)</returns>
        public static UInt64 UComp5ToUInt64(byte[] data, int index, int intFigure)
        {
            // Uses the unsigned table, which fits up to 19 digits in 8 bytes, one more digit than
            // the signed table allows.
            int size = CobolUtility.GetLengthComp(intFigure, false);
            if (size > 8)
            {
                throw new ArgumentException("桁数の指定が大きすぎます", "intFigure");
            }

            int dataSize = 8/*8バイト(64bit)*/;
            byte[] temp = new byte[dataSize];

            // There is no sign extension: bytes beyond size stay 0, so a 3-byte field 0x01 0x02
            // 0x03 becomes 0x01 0x02 0x03 followed by five zeros.
            for (int i = 0; i < dataSize; i++)
            {
                if (size <= i)
                    break;

                temp[i] = data[index++];
            }

            UCompInt64 aryUnit = new UCompInt64();
            aryUnit.ucompInt64 = 0;

            aryUnit.Value0 = temp[0];
            aryUnit.Value1 = temp[1];
            aryUnit.Value2 = temp[2];
            aryUnit.Value3 = temp[3];
            aryUnit.Value4 = temp[4];
            aryUnit.Value5 = temp[5];
            aryUnit.Value6 = temp[6];
            aryUnit.Value7 = temp[7];

            return aryUnit.ucompInt64;
        }

        /// <summary>
        /// COMP(5)形式から符号なし整数(32bit)へ変換
        /// intFigureの桁数は4桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号なし整数(32bit)</returns>
        public static UInt32 UComp5ToUInt32(byte[] data, int index, int intFigure)
        {
            // Up to 9 digits fit 4 unsigned bytes; 10 or more need 5 bytes and are rejected.
            int size = CobolUtility.GetLengthComp(intFigure, false);
            if (size > 4)
            {
                throw new ArgumentException("桁数の指定が大きすぎます", "intFigure");
            }

            int dataSize = 4/*4バイト(32bit)*/;
            byte[] temp = new byte[dataSize];

            for (int i = 0; i < dataSize; i++)
            {
                if (size <= i)
                    break;

                temp[i] = data[index++];
            }

            UCompInt aryUnit = new UCompInt(); // 上限 x86/x64 int32 x64 は long も含む

            aryUnit.ucompInt = 0;

            aryUnit.Value0 = temp[0];
            aryUnit.Value1 = temp[1];
            aryUnit.Value2 = temp[2];
            aryUnit.Value3 = temp[3];

            return aryUnit.ucompInt;
        }

        /// <summary>
        /// COMP(5)形式から符号なし整数(16bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号なし整数(16bit)</returns>
        public static UInt16 UComp5ToUInt16(byte[] data, int index, int intFigure)
        {
            // Up to 4 digits map to 2 bytes; a 1-byte field leaves temp[1] at 0.
            int size = CobolUtility.GetLengthComp(intFigure, false);
            if (size > 2)
            {
                throw new ArgumentException("桁数の指定が大きすぎます", "intFigure");
            }

            int dataSize = 2/*2バイト(16bit)*/;
            byte[] temp = new byte[dataSize];

            for (int i = 0; i < dataSize; i++)
            {
                if (size <= i)
                    break;

                temp[i] = data[index++];
            }

            UCompInt16 aryUnit = new UCompInt16();
            aryUnit.ucompInt16 = 0;

            aryUnit.Value0 = temp[0];
            aryUnit.Value1 = temp[1];
            return aryUnit.ucompInt16;
        }

        /// <summary>
        /// COMP(5)形式から decimalへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>decimal</returns>
        public static decimal UComp5ToDecimal(byte[] data, int index, int intFigure, int decFigure)
        {
            // Follows the path of Comp5ToDecimal but with unsigned widths, so 7 total digits take
            // 3 bytes instead of 4.
            int size = CobolUtility.GetLengthComp(intFigure + decFigure, false);

            if (size > (data.Length - index))
            {
                throw new ArgumentException("桁数の指定が正しくありません", "intFigure decFigure");
            }

            //データの長さ
            //時あわせ変換
            byte[] tmpData = new byte[size];
            // After the reversal, UCompToDecimal reads the bytes as a non-negative big-endian
            // integer. A set high bit in the top byte adds to the value instead of making it
            // negative.
            CobolUtility.ConvertLittleBig(tmpData, data, index, CobolUtility.GetLengthComp(intFigure + decFigure, false));

            decimal tmpDecimal = UCompToDecimal(tmpData, 0, intFigure, decFigure);

            return tmpDecimal;
        }

        /// <summary>
        /// COMP(5)形式から doubleへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>double</returns>
        public static double UComp5ToDouble(byte[] data, int index, int intFigure, int decFigure)
        {
            // いちおう、decimal型で計算し、doubleへキャスト
            double toDouble = (double)UComp5ToDecimal(data, index, intFigure, decFigure);
            return toDouble;
        }

        #endregion

        #endregion

        #region COMP / COMP4形式系も Int16/32/64 になる
        #region 通常呼出し(先頭を 0 と 指定)

        /// <summary>
        /// COMP形式から符号付き整数(32bit)へ変換
        /// intFigureの桁数は4桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(32bit)</returns>
        public static Int32 CompToInt32(byte[] data, int index, int intFigure)
        {
            // Uses the same width rule as Comp5ToInt32, but the stored bytes are big-endian.
            int size = CobolUtility.GetLengthComp(intFigure, true);

            if (size > 4)
            {
                throw new ArgumentException("桁数の指定が正しくありません", "intFigure");
            }

            int dataSize = 4/*4バイト(32bit)*/;
            byte[] temp = new byte[dataSize];

            /////0xffで埋めたテンポラリを作る必要がある。
            if ((data[index] & 0x80) != 0)
            {
                // In big-endian order the most significant byte comes first, so data[index]
                // decides the sign. This test also runs when the field fills all 4 bytes, and in
                // that case every 0xFF byte is then overwritten by the copy.
                for (int i = 0; i < dataSize; temp[i++] = 0xff) ;//0x80 and
            }

            // comp5の流用。0xFfで埋めたものが２の補数になってる事へのフラグ回収。
            CobolUtility.ConvertBigLittle(temp, data, index, CobolUtility.GetLengthComp(intFigure, true));

            // ConvertBigLittle has copied the size bytes, reversed, into temp[0] upward, leaving
            // the fill above them. 0xFF 0xFE with intFigure 4 becomes 0xFE 0xFF 0xFF 0xFF, and
            // 0x12 0x34 becomes 0x34 0x12 0x00 0x00, the same layout Comp5ToInt32 builds.
            CompInt aryUnit = new CompInt(); // 上限 x86/x64 int32 x64 は long も含む

            aryUnit.compInt = 0;

            aryUnit.Value0 = temp[0];
            aryUnit.Value1 = temp[1];
            aryUnit.Value2 = temp[2];
            aryUnit.Value3 = temp[3];

            return aryUnit.compInt;
        }

        /// <summary>
        /// COMP形式から符号付き整数(64bit)へ変換
        /// intFigureの桁数は9桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(64bit)</returns>
        public static Int64 CompToInt64(byte[] data, int index, int intFigure)
        {
            // Same as CompToInt32 with an 8-byte buffer and up to 18 digits.
            int size = CobolUtility.GetLengthComp(intFigure, true);

            if (size > 8)
            {
                throw new ArgumentException("桁数の指定が正しくありません", "intFigure");
            }

            int dataSize = 8/*8バイト(64bit)*/;
            byte[] temp = new byte[dataSize];

            /////0xffで埋めたテンポラリを作る必要がある。
            if ((data[index] & 0x80) != 0)
            {
                // A negative 3-byte field 0x80 0x00 0x00 ends up as 0x00 0x00 0x80 and five 0xFF
                // bytes after the reversal.
                for (int i = 0; i < dataSize; temp[i++] = 0xff) ;//0x80 and
            }

            // comp5の流用。0xFfで埋めたものが２の補数になってる事へのフラグ回収。
            CobolUtility.ConvertBigLittle(temp, data, index, CobolUtility.GetLengthComp(intFigure, true));

            CompInt64 aryUnit = new CompInt64();
            aryUnit.compInt64 = 0;

            aryUnit.Value0 = temp[0];
            aryUnit.Value1 = temp[1];
            aryUnit.Value2 = temp[2];
            aryUnit.Value3 = temp[3];
            aryUnit.Value4 = temp[4];
            aryUnit.Value5 = temp[5];
            aryUnit.Value6 = temp[6];
            aryUnit.Value7 = temp[7];

            return aryUnit.compInt64;
        }

        /// <summary>
        /// COMP形式から符号付き整数(16bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(16bit)</returns>
        public static Int16 CompToInt16(byte[] data, int index, int intFigure)
        {
            // Up to 4 digits fit the 2-byte buffer.
            int size = CobolUtility.GetLengthComp(intFigure, true);

            if (size > 2)
            {
                throw new ArgumentException("桁数の指定が正しくありません", "intFigure");
            }

            int dataSize = 2/*2バイト(16bit)*/;
            byte[] temp = new byte[dataSize];

            /////0xffで埋めたテンポラリを作る必要がある。
            if ((data[index] & 0x80) != 0)
            {
                for (int i = 0; i < dataSize; temp[i++] = 0xff) ;//0x80 and
            }

            // A 1-byte field 0x85 leaves temp as 0x85 0xFF after this copy.
            CobolUtility.ConvertBigLittle(temp, data, index, CobolUtility.GetLengthComp(intFigure, true));

            CompInt16 aryUnit = new CompInt16();
            aryUnit.compInt16 = 0;

            aryUnit.Value0 = temp[0];
            aryUnit.Value1 = temp[1];
            return aryUnit.compInt16;
        }

        /// <summary>
        /// COMP形式から符号付き整数(8bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(8bit)</returns>
        public static SByte CompToSByte(byte[] data, int index, int intFigure)
        {
            // Only 1-byte widths, intFigure 1 or 2, are accepted.
            int size = CobolUtility.GetLengthComp(intFigure, true);
            if (size > 1)
            {
                throw new ArgumentException("桁数の指定が大きすぎます", "intFigure");
            }

            // The single byte is reinterpreted, and byte order does not matter for one byte. In
            // the default unchecked context, 0xFF becomes -1 and 0x80 becomes -128.
            return (SByte)data[index];
        }

        /// <summary>
        /// COMP形式から decimalへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>decimal</returns>
        public static decimal CompToDecimal(byte[] data, int index, int intFigure, int decFigure)
        {
            // Reads size bytes as a big-endian two's-complement integer, then moves the decimal
            // point left by decFigure places.
            int size = CobolUtility.GetLengthComp(intFigure + decFigure, true);

            // Rejects a field that would run past the end of data.
            if (size > (data.Length - index))
            {
                throw new ArgumentException("桁数の指定が正しくありません", "intFigure decFigure");
            }
            decimal returnValue;
            // A set high bit in the first byte marks a negative value.
            if ((data[index] & 0x80) != 0) //負数フラグ処理
            {
                // A negative value is rebuilt from its complement: each byte is inverted and added
                // base 256 into r, and the value is -(r + 1). For 0xFF 0xFE the inverted bytes are
                // 0x00 0x01, so r = 1 and the value is -2.
                returnValue = (data[index] ^ 0xff);

                for (int lp = 1; lp < size; lp++)
                {
                    // Multiplying by 0x100 moves the bytes already added up one byte position.
                    returnValue = returnValue * 0x100 + (data[lp + index] ^ 0xff); //twosComplementした値を積み上げ
                }
                returnValue = (returnValue + 1) * -1;
            }
            else //正数
            {
                // For a positive field, 0x04 0xD2 adds up to 4 * 256 + 210 = 1234.
                returnValue = data[index];
                for (int lp = 1; lp < size; lp++)
                {
                    returnValue = returnValue * 0x100 + data[lp + index];
                }
            }

            if (0 < decFigure)
            {
                // Scales by repeated division in decimal, so 1234 with decFigure 2 becomes 12.34
                // exactly; decFigure 0 leaves the integer as it is.
                for (int lp = 0; lp < decFigure; lp++)
                {
                    returnValue /= 10.0m;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// COMP形式から doubleへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>double</returns>
        public static double CompToDouble(byte[] data, int index, int intFigure, int decFigure)
        {
            // いちおう、decimal型で計算し、doubleへキャスト
            double toDouble = (double)CompToDecimal(data, index, intFigure, decFigure);
            return toDouble;
        }

        /// <summary>
        /// COMP形式から符号なし整数(64bit)へ変換
        /// intFigureの桁数は9桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号なし整数(64bit)</returns>
        public static UInt64 UCompToUInt64(byte[] data, int index, int intFigure)
        {
            // Unsigned widths allow up to 19 digits in 8 bytes.
            int size = CobolUtility.GetLengthComp(intFigure, false);
            if (size > 8)
            {
                throw new ArgumentException("桁数の指定が正しくありません", "intFigure");
            }

            int dataSize = 8/*8バイト(64bit)*/;
            byte[] temp = new byte[dataSize];

            // Reverses the big-endian field into the low bytes of a zeroed buffer: 0x01 0x02 0x03
            // (intFigure 5, 3 bytes) becomes 0x03 0x02 0x01 followed by five zeros.
            CobolUtility.ConvertBigLittle(temp, data, index, CobolUtility.GetLengthComp(intFigure, false));

            UCompInt64 aryUnit = new UCompInt64();
            aryUnit.ucompInt64 = 0;

            aryUnit.Value0 = temp[0];
            aryUnit.Value1 = temp[1];
            aryUnit.Value2 = temp[2];
            aryUnit.Value3 = temp[3];
            aryUnit.Value4 = temp[4];
            aryUnit.Value5 = temp[5];
            aryUnit.Value6 = temp[6];
            aryUnit.Value7 = temp[7];

            return aryUnit.ucompInt64;
        }

        /// <summary>
        /// COMP形式から符号なし整数(32bit)へ変換
        /// intFigureの桁数は4桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号なし整数(32bit)</returns>
        public static UInt32 UCompToUInt32(byte[] data, int index, int intFigure)
        {
            // Up to 9 digits fit 4 unsigned bytes.
            int size = CobolUtility.GetLengthComp(intFigure, false);
            if (size > 4)
            {
                throw new ArgumentException("桁数の指定が正しくありません", "intFigure");
            }

            int dataSize = 4/*4バイト(32bit)*/;
            byte[] temp = new byte[dataSize];

            // Bytes above the field stay 0 because temp is not prefilled.
            CobolUtility.ConvertBigLittle(temp, data, index, CobolUtility.GetLengthComp(intFigure, false));

            UCompInt aryUnit = new UCompInt(); // 上限 x86/x64 int32 x64 は long も含む

            aryUnit.ucompInt = 0;

            aryUnit.Value0 = temp[0];
            aryUnit.Value1 = temp[1];
            aryUnit.Value2 = temp[2];
            aryUnit.Value3 = temp[3];

            return aryUnit.ucompInt;
        }

        /// <summary>
        /// COMP形式から符号なし整数(16bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号なし整数(16bit)</returns>
        public static UInt16 UCompToUInt16(byte[] data, int index, int intFigure)
        {
            // Up to 4 digits fit 2 unsigned bytes.
            int size = CobolUtility.GetLengthComp(intFigure, false);
            if (size > 2)
            {
                throw new ArgumentException("桁数の指定が正しくありません", "intFigure");
            }

            int dataSize = 2/*2バイト(16bit)*/;
            byte[] temp = new byte[dataSize];

            // A 1-byte field such as 0xAB gives temp 0xAB 0x00.
            CobolUtility.ConvertBigLittle(temp, data, index, CobolUtility.GetLengthComp(intFigure, false));

            UCompInt16 aryUnit = new UCompInt16();
            aryUnit.ucompInt16 = 0;

            aryUnit.Value0 = temp[0];
            aryUnit.Value1 = temp[1];
            return aryUnit.ucompInt16;
        }

        /// <summary>
        /// COMP形式から符号なし整数(8bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号なし整数(8bit)</returns>
        public static byte UCompToByte(byte[] data, int index, int intFigure)
        {
            // Accepts only 1-byte fields; the byte is returned as stored.
            int size = CobolUtility.GetLengthComp(intFigure, false);
            if (size > 1)
            {
                throw new ArgumentException("桁数の指定が大きすぎます", "intFigure");
            }

            return (byte)data[index];
        }

        /// <summary>
        /// COMP形式から decimalへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>decimal</returns>
        public static decimal UCompToDecimal(byte[] data, int index, int intFigure, int decFigure)
        {
            // Builds a non-negative big-endian integer from size bytes and scales it down by
            // decFigure powers of ten.
            int size = CobolUtility.GetLengthComp(intFigure + decFigure, false);

            if (size > (data.Length - index))
            {
                throw new ArgumentException("桁数の指定が正しくありません", "intFigure decFigure");
            }

            // 0x04 0xD2 with intFigure 2 and decFigure 2 gives 4 * 256 + 210 = 1234, and after two
            // divisions 12.34.
            decimal returnValue = (data[index]);
            for (int lp = 1; lp < size; lp++)
            {
                returnValue = returnValue * 256.0m + (decimal)data[lp + index];
            }

            if (0 < decFigure)
            {
                for (int lp = 0; lp < decFigure; lp++)
                {
                    returnValue /= 10.0m;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// COMP形式から doubleへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>double</returns>
        public static double UCompToDouble(byte[] data, int index, int intFigure, int decFigure)
        {
            // いちおう、decimal型で計算し、doubleへキャスト
            double toDouble = (double)UCompToDecimal(data, index, intFigure, decFigure);
            return toDouble;
        }
        #endregion

        #endregion

        #region Occurs /bit系 (互換的変換)

        #region 通常呼出し(先頭を 0 と 指定)
        /// <summary>
        /// Bit配列(Occurs)をBitArray(C#の内部表現 使い方に癖アリ、TRUEで何もない状態)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">インデックス</param>
        /// <param name="occursNum">Occurs数</param>
        /// <returns>BitArray(C#の内部表現)</returns>
        public static BitArray BitOccursToBitArray(byte[] data, int index, int occursNum)
        {
            // Each element is one bit and the field is read in whole bytes, so occursNum must be a
            // multiple of 8. A value of 0 passes and yields an empty BitArray.
            if ((occursNum % 8 != 0))
            {
                throw new ArgumentException("occursNumが8の倍数ではありません", "occursNum");
            }
            // 実際のOccurs数からbyte配列の数を取得
            int byteOccursNum = occursNum / 8;

            // 一つ目のBitArray MSB(most significant bit)へ(0 [0x00] -> 128 [0x80])
            byte[] bitBytes = new byte[byteOccursNum];
            int baseCount;
            // Copies occursNum / 8 bytes of the field, for example 2 bytes for 16 elements.
            for (baseCount = 0; baseCount < byteOccursNum; baseCount++)
            {
                bitBytes[baseCount] = data[baseCount + index];
            }
            // The BitArray(byte[]) constructor puts the least significant bit of each byte at the
            // lowest index, so byte 0x80 sets index 7.
            BitArray bytesBitArray = new BitArray(bitBytes);

            // 二つ目のBitArray LSBへ(0 [0x00] -> 128 [0x80])
            BitArray tempBitArray = new BitArray(bitBytes);

            // 二つ目のBitArrayのbitをバイト単位で反対にして一つ目へコピー
            for (int i = 0; i < byteOccursNum; i++)
            {
                // Reads from the unchanged second array, because swapping inside one array would
                // overwrite bits before they are read.
                int byteCount = i * 8;
                for (int j = 0; j < 8; j++)
                {
                    // Mirrors the bit positions inside each byte so that index 8*i holds the most
                    // significant bit of byte i. Byte 0x80 now sets index 0, and 0x01 sets index
                    // 7.
                    bytesBitArray[byteCount + j] = tempBitArray[byteCount + (7 - j)];
                }
            }

            // Element k of the OCCURS table is bit k, counted from the top bit of the first byte.
            return bytesBitArray;
        }
        #endregion

        #endregion
        #region 短縮呼出し(先頭を 0 として自動設定)

        #region Zone (Display)系
        /// <summary>
        /// ゾーン形式から符号付き整数(32bit)へ変換
        /// intFigureの桁数は4桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="length">長さ</param>
        /// <returns>符号付き整数(32bit)</returns>
        public static Int32 ZoneToInt32(byte[] data, int length)
        {
            // These shorter overloads pass index 0, so the field must start at the beginning of
            // data.
            return ZoneToInt32(data, 0, length);
        }

        /// <summary>
        /// ゾーン形式から符号付き整数(64bit)へ変換
        /// intFigureの桁数は9桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="length">長さ</param>
        /// <returns>符号付き整数(64bit)</returns>
        public static Int64 ZoneToInt64(byte[] data, int length)
        {
            return ZoneToInt64(data, 0, length);
        }

        /// <summary>
        /// ゾーン形式から符号付き整数(16bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="length">長さ</param>
        /// <returns>符号付き整数(16bit)</returns>
        public static Int16 ZoneToInt16(byte[] data, int length)
        {
            return ZoneToInt16(data, 0, length);
        }

        /// <summary>
        /// ゾーン形式から符号付き整数(8bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="length">長さ</param>
        /// <returns>符号付き整数(8bit)</returns>
        public static SByte ZoneToSByte(byte[] data, int length)
        {
            return ZoneToSByte(data, 0, length);
        }

        /// <summary>
        /// ゾーン形式から decimalへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>decimal</returns>
        public static decimal ZoneToDecimal(byte[] data, int intFigure, int decFigure)
        {
            // intFigure and decFigure keep their meaning; only the starting offset is fixed at 0.
            return ZoneToDecimal(data, 0, intFigure, decFigure);
        }

        /// <summary>
        /// ゾーン形式から doubleへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>double</returns>
        public static double ZoneToDouble(byte[] data, int intFigure, int decFigure)
        {
            return ZoneToDouble(data, 0, intFigure, decFigure);
        }

        /// <summary>
        /// NCHAR型の文字列へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <returns>文字列</returns>
        public static String NCharToString(byte[] data)
        {
            // Treats the whole array as the field, so every byte of data is decoded.
            int length = data.Length;
            String ret = NCharToString(data, 0, length);
            return ret;
        }

        /// <summary>
        /// ACHAR型の文字列へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <returns>文字列</returns>
        public static String ACharToString(byte[] data)
        {
            // Treats the whole array as the field, the same as NCharToString(byte[]).
            int length = data.Length;
            String ret = ACharToString(data, 0, length);
            return ret;
        }

        #endregion

        #region Pack系
        /// <summary>
        /// パック形式から符号付き整数(32bit)へ変換
        /// intFigureの桁数は4桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(32bit)</returns>
        public static Int32 PackToInt32(byte[] data, int intFigure)
        {
            // Reads (intFigure + 2) / 2 bytes from the start of data.
            return PackToInt32(data, 0, intFigure);
        }

        /// <summary>
        /// パック形式から符号付き整数(64bit)へ変換
        /// intFigureの桁数は9桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(64bit)</returns>
        public static Int64 PackToInt64(byte[] data, int intFigure)
        {
            return PackToInt64(data, 0, intFigure);
        }

        /// <summary>
        /// パック形式から符号付き整数(16bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(16bit)</returns>
        public static Int16 PackToInt16(byte[] data, int intFigure)
        {
            return PackToInt16(data, 0, intFigure);
        }

        /// <summary>
        /// パック形式から符号付き整数(8bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(8bit)</returns>
        public static SByte PackToSByte(byte[] data, int intFigure)
        {
            return PackToSByte(data, 0, intFigure);
        }

        /// <summary>
        /// パック形式から decimalへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>decimal</returns>
        public static decimal PackToDecimal(byte[] data, int intFigure, int decFigure)
        {
            // The pad-digit adjustment for an even digit total is made in the four-argument
            // overload.
            return PackToDecimal(data, 0, intFigure, decFigure);
        }

        /// <summary>
        /// パック形式から doubleへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>double</returns>
        public static double PackToDouble(byte[] data, int intFigure, int decFigure)
        {
            return PackToDouble(data, 0, intFigure, decFigure);
        }

        #endregion

        #region Comp5系
        /// <summary>
        /// COMP(5)形式から符号付き整数(32bit)へ変換
        /// intFigureの桁数は4バイト以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(32bit)</returns>
        public static Int32 Comp5ToInt32(byte[] data, int intFigure)
        {
            // The width limits and sign extension are those of the three-argument overload.
            return Comp5ToInt32(data, 0, intFigure);
        }

        /// <summary>
        /// COMP(5)形式から符号付き整数(64bit)へ変換
        /// intFigureの桁数は9バイト以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(64bit)</returns>
        public static Int64 Comp5ToInt64(byte[] data, int intFigure)
        {
            return Comp5ToInt64(data, 0, intFigure);
        }

        /// <summary>
        /// COMP(5)形式から符号付き整数(16bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(16bit)</returns>
        public static Int16 Comp5ToInt16(byte[] data, int intFigure)
        {
            return Comp5ToInt16(data, 0, intFigure);
        }

        /// <summary>
        /// COMP(5)形式から decimalへ変換
        /// intFigureの桁数は4バイト以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>decimal</returns>
        public static decimal Comp5ToDecimal(byte[] data, int intFigure, int decFigure)
        {
            // The check that the field fits in data still applies, measured from offset 0.
            return Comp5ToDecimal(data, 0, intFigure, decFigure);
        }

        /// <summary>
        /// COMP(5)形式から doubleへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>double</returns>
        public static double Comp5ToDouble(byte[] data, int intFigure, int decFigure)
        {
            return Comp5ToDouble(data, 0, intFigure, decFigure);
        }

        /// <summary>
        /// COMP5/COMP系 データ→符号なし数値 intFigureの桁数は9バイト以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号なし整数(64bit)</returns>
        public static UInt64 UComp5ToUInt64(byte[] data, int intFigure)
        {
            // No sign extension is done; unused high bytes stay 0.
            return UComp5ToUInt64(data, 0, intFigure);
        }

        /// <summary>
        /// COMP5/COMP系 データ→符号なし数値 intFigureの桁数は4バイト以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号なし整数(32bit)</returns>
        public static UInt32 UComp5ToUInt32(byte[] data, int intFigure)
        {
            return UComp5ToUInt32(data, 0, intFigure);
        }

        /// <summary>
        ///  COMP5/COMP系 データ→符号なし数値
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号なし整数(16bit)</returns>
        public static UInt16 UComp5ToUInt16(byte[] data, int intFigure)
        {
            return UComp5ToUInt16(data, 0, intFigure);
        }

        /// <summary>
        /// COMP(5)形式から符号なしの decimalへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>decimal</returns>
        public static decimal UComp5ToDecimal(byte[] data, int intFigure, int decFigure)
        {
            return UComp5ToDecimal(data, 0, intFigure, decFigure);
        }

        /// <summary>
        /// COMP(5)形式から符号なしの doubleへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>double</returns>
        public static double UComp5ToDouble(byte[] data, int intFigure, int decFigure)
        {
            return UComp5ToDouble(data, 0, intFigure, decFigure);
        }

        #endregion


        #region Comp系

        /// <summary>
        /// COMP形式から符号付き整数(32bit)へ変換
        /// intFigureの桁数は4桁以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(32bit)</returns>
        public static Int32 CompToInt32(byte[] data, int intFigure)
        {
            // The first byte of data decides the sign, as in the three-argument overload.
            return CompToInt32(data, 0, intFigure);
        }

        /// <summary>
        /// COMP形式から符号付き整数(64bit)へ変換
        /// intFigureの桁数は9バイト以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(64bit)</returns>
        public static Int64 CompToInt64(byte[] data, int intFigure)
        {
            return CompToInt64(data, 0, intFigure);
        }

        /// <summary>
        /// COMP形式から符号付き整数(16bit)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号付き整数(16bit)</returns>
        public static Int16 CompToInt16(byte[] data, int intFigure)
        {
            return CompToInt16(data, 0, intFigure);
        }

        /// <summary>
        /// COMP形式から decimalへ変換
        /// intFigureの桁数は4バイト以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>decimal</returns>
        public static decimal CompToDecimal(byte[] data, int intFigure, int decFigure)
        {
            // Reads GetLengthComp(intFigure + decFigure, true) bytes from the start of data.
            return CompToDecimal(data, 0, intFigure, decFigure);
        }

        /// <summary>
        /// COMP形式から doubleへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>double</returns>
        public static double CompToDouble(byte[] data, int intFigure, int decFigure)
        {
            return CompToDouble(data, 0, intFigure, decFigure);
        }

        /// <summary>
        /// COMP5/COMP系 データ→符号なし数値 intFigureの桁数は9バイト以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号なし整数(64bit)</returns>
        public static UInt64 UCompToUInt64(byte[] data, int intFigure)
        {
            // The big-endian field is reversed into a zeroed 8-byte buffer.
            return UCompToUInt64(data, 0, intFigure);
        }

        /// <summary>
        /// COMP5/COMP系 データ→符号なし数値 intFigureの桁数は4バイト以上に設定が必要
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号なし整数(32bit)</returns>
        public static UInt32 UCompToUInt32(byte[] data, int intFigure)
        {
            return UCompToUInt32(data, 0, intFigure);
        }

        /// <summary>
        ///  COMP5/COMP系 データ→符号なし数値
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">桁数</param>
        /// <returns>符号なし整数(16bit)</returns>
        public static UInt16 UCompToUInt16(byte[] data, int intFigure)
        {
            return UCompToUInt16(data, 0, intFigure);
        }

        /// <summary>
        /// COMP形式から符号なしの decimalへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>decimal</returns>
        public static decimal UCompToDecimal(byte[] data, int intFigure, int decFigure)
        {
            // Every byte is treated as magnitude, so no result is negative.
            return UCompToDecimal(data, 0, intFigure, decFigure);
        }

        /// <summary>
        /// COMP形式から符号なしの doubleへ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="intFigure">整数桁数</param>
        /// <param name="decFigure">小数桁数</param>
        /// <returns>double</returns>
        public static double UCompToDouble(byte[] data, int intFigure, int decFigure)
        {
            return UCompToDouble(data, 0, intFigure, decFigure);
        }

        #endregion


        #region bit系


        /// <summary>
        /// Bit配列(Occurs)をBitArray(C#の内部表現 使い方に癖アリ、TRUEで何もない状態)へ変換
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="occursNum">Occurs数</param>
        /// <returns>BitArray(C#の内部表現)</returns>
        public static BitArray BitOccursToBitArray(byte[] data, int occursNum)
        {
            // Reads occursNum / 8 bytes from the start of data.
            return BitOccursToBitArray(data, 0, occursNum);

        }


        #endregion

        #endregion
    }
}
