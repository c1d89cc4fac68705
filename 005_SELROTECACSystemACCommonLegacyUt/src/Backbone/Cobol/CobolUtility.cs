/*
 * Byte-level helpers behind CobolToCSharp: expanding packed decimal into zone bytes and packing
 * zone bytes back, reversing byte order between big- and little-endian buffers, and mapping a
 * binary field's digit count to its byte width. The class keeps no state and writes only to the
 * arrays it creates or receives as dst.
 */
namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.Cobol
{
    using System;

    internal static class CobolUtility
    {
        /// <summary>
        /// PACKから ZONEへ変換
        /// </summary>
        /// <param name="pack">パックデータ</param>
        /// <param name="index">インデックス</param>
        /// <param name="length">長さ</param>
        /// <returns>分割済みデータ</returns>
        internal static byte[] PackToZone(byte[] pack, int index, int length)
        {
            // Each packed byte yields two zone bytes except the last, whose low nibble is the sign
            // and joins the last digit's zone, so 3 packed bytes give 5 zone bytes.
            byte[] dest = new byte[(length * 2 - 1)]; //符号の２文字分を不要のために-1
            int count = 0;

            for (int i = 0; i < length; i++)
            {
                if (i == (length - 1)) //最下位桁符号部の分割
                {
                    // In the last byte, the high nibble is the last digit and the sign nibble
                    // picks the zone: F or C give 3, and D or 7 give 7. So 0x5D becomes 0x75.
                    dest[count] = (byte)(pack[index] >> 4);//8bitのうち、下位4bitに格納
                    ////符号部の変換
                    if (((byte)(0x0F & pack[index]) == 0x0F) ||
                         ((byte)(0x0F & pack[index]) == 0x0C))
                    {
                        dest[count] |= 0x30;//右の0x0～0x9の数値部 | 0011 0000
                    }
                    else if ((byte)(0x0F & pack[index]) == 0x0D)
                    {
                        dest[count] |= 0x70;//  | 0111 0000
                    }
                    else if ((byte)(0x0F & pack[index]) == 0x07)
                    {
                        dest[count] |= 0x70;//  | 0111 0000
                    }
                    else
                    {
                        // An unknown sign nibble leaves 0x00, which GetSign later rejects with
                        // CobolDataException.
                        dest[count] = 0;
                    }
                }
                else
                {
                    // Other bytes split into two digits with zone 3, so 0x12 gives 0x31 0x32.
                    // Nibbles above 9 are not checked here; ConvertFromZone rejects them later.
                    dest[count] = (byte)(0x30 | pack[index] >> 4);//8bitのうち、下位4bitに格納
                    count++;
                    dest[count] = (byte)(0x30 | pack[index] & 0x0f);//8bitのうち、下位4bitに格納
                }

                count++;
                index++;
            }

            return dest;
        }

        /// <summary>
        /// ZONEから PACKへ変換
        /// </summary>
        /// <param name="zone">ゾーンデータ</param>
        /// <param name="length">長さ</param>
        /// <param name="sign">符号付きの場合 true</param>
        /// <returns>分割済みデータ</returns>
        internal static byte[] ZoneToPack(byte[] zone, int length, bool sign)
        {
            // The packed size for length zone digits is (length + 2) / 2: 3 digits need 2 bytes,
            // and 4 digits need 3 bytes with a leading zero nibble.
            byte[] dest = new byte[(length + 2) / 2];
            int index = 0;
            int count = 0;

            // With an even count, the first packed byte holds one digit in its low nibble, for
            // example 0x01 for a leading 1.
            if (0 == length % 2) //偶数文字数の場合の先頭桁処理
            {
                //桁数先頭以外は連結で解釈して良い
                dest[count++] = (byte)(0x0f & zone[index++]);
            }

            while (count < (dest.Length - 1))
            {
                // Joins two zone bytes; the byte cast keeps the shifted low nibble, so 0x32 and
                // 0x33 form 0x23.
                dest[count++] = (byte)(((zone[index]) << 4) | (0x0f & zone[index + 1]));
                index += 2;
            }

            // The last digit moves to the high nibble and the sign nibble is added below. 0x31
            // 0x32 0x73 gives 0x12 0x3D, and 0x31 0x32 0x33 0x34 with sign true gives 0x01 0x23
            // 0x4C.
            dest[count] = (byte)((zone[index]) << 4);

            // Bit 0x40 of the last zone byte selects D; otherwise sign chooses between C and F.
            if ((zone[index] & 0x40) != 0)//ゾーン部が負数の場合
            {
                dest[count] |= 0x0d; //負数
            }
            else if (sign)//正数
            {
                dest[count] |= 0x0c; //符号付き正数
            }
            else
            {
                dest[count] |= 0x0f; //符号なし
            }

            return dest;
        }

        /// <summary>
        /// 指定インデックス リトルエンディアン/ビッグエンディアンのビット配置の逆転処理
        /// </summary>
        /// <param name="dst">コピー先Byte配列</param>
        /// <param name="src">コピー元Byte配列</param>
        /// <param name="index">長さがsrcより小さい場合はzeroカットして開始する箇所</param>
        /// <param name="srcCount">長さ</param>
        internal static void ConvertBigLittle(byte[] dst, byte[] src, int index, int srcCount)
        {

            // dst must hold srcCount bytes. Positions beyond srcCount keep what the caller put
            // there, which preserves the 0xFF sign extension in the COMP readers.
            if (dst.Length < srcCount)
                throw new ArgumentException("src より dst の Length が小さい", "ConvertBigLittle");


            int count = index + srcCount - 1;
            int omocount = 0;

            // Walks src backward from the field's last byte while filling dst forward, so src 0x12
            // 0x34 becomes dst 0x34 0x12.
            while (count >= index)
            {
                dst[omocount] = src[count];

                count--;
                omocount++;
            }


        }

        /// <summary>
        /// 指定インデックス リトルエンディアン/ビッグエンディアンのビット配置の逆転処理
        /// </summary>
        /// <param name="dst">コピー先Byte配列</param>
        /// <param name="src">コピー元Byte配列</param>
        /// <param name="index">長さがsrcより小さい場合はzeroカットして開始する箇所</param>
        /// <param name="srcCount">長さ</param>
        internal static void ConvertLittleBig(byte[] dst, byte[] src, int index, int srcCount)
        {
            if (dst.Length < srcCount)
                throw new ArgumentException("src より dst の Length が小さい", "ConvertLittleBig");

            // Fills dst from its end backward, so src's first field byte lands in dst's last
            // position. If dst is longer than srcCount, its leading bytes are left untouched.
            int count = dst.Length - 1;//ビッグエンディアン取得の末尾
            for (int lp = 0; lp < srcCount; lp++)
            {
                if (count < 0)
                    break; //0未満にアクセスしないように

                dst[count] = src[lp + index];

                count--;
            }
        }

        /// <summary>
        /// バイト長を取得 桁数はバイト数に変換
        /// </summary>
        internal static int GetLengthComp(int length, bool sign)
        {
            // Zero digits throw here; negative counts reach the default branch and throw as well.
            if (length == 0)
            {
                throw new ArgumentException("桁数に0は指定できません", "GetLengthComp");
            }

            if (sign)
            {
                // Each signed width is the smallest byte count that holds every value of that many
                // digits plus a sign bit: 2,147,483,647 in 4 bytes covers 9 digits but not 10, and
                // 9 bytes cover up to 21 digits.
                switch (length)
                {
                    case 1:
                    case 2:
                        return 1; // 符号ビットわすれず
                    case 3:
                    case 4:
                        return 2;
                    case 5:
                    case 6:
                        return 3;
                    case 7:
                    case 8:
                    case 9:
                        return 4;
                    case 10:
                    case 11:
                        return 5;
                    case 12:
                    case 13:
                    case 14:
                        return 6;
                    case 15:
                    case 16:
                        return 7;
                    case 17:
                    case 18:
                        return 8;
                    case 19:
                    case 20:
                    case 21:
                        return 9; // 符号ビットわすれず
                    default:
                        throw new ArgumentException("指定の桁数が大きすぎます", "GetLengthComp");
                }
            }
            else
            {
                // Unsigned widths use every bit for magnitude, so 16,777,215 lets 7 digits fit 3
                // bytes, and 8 bytes cover 19 digits.
                switch (length)
                {
                    case 1:
                    case 2:
                        return 1;
                    case 3:
                    case 4:
                        return 2;
                    case 5:
                    case 6:
                    case 7:
                        return 3;
                    case 8:
                    case 9:
                        return 4;
                    case 10:
                    case 11:
                    case 12:
                        return 5;
                    case 13:
                    case 14:
                        return 6;
                    case 15:
                    case 16:
                        return 7;
                    case 17:
                    case 18:
                    case 19:
                        return 8;
                    default:
                        throw new ArgumentException("指定の桁数が大きすぎます", "GetLengthComp");
                }
            }
        }
    }
}
