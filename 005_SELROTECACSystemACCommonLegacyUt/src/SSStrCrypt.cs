/*
 * Turns bytes into printable text and back with a reversible scheme: each byte is XORed with Key,
 * the result is packed six bits at a time into characters 33 to 96, a checksum character is
 * appended, and scramble reorders the output. Decode undoes the reordering, checks the checksum
 * and reverses the packing, so both sides must use the same Key.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil
{
  #region SSStrCryptクラスの定義

  /// <summary>
  /// 文字列を暗号化するクラスです。
  /// </summary>
  public class SSStrCrypt
  {
    #region プロパティ
    /// <summary>
    /// 暗号化処理で使用するキー
    /// </summary>
    public byte Key
    {
      get { return key; }
      set { key = value; }
    }

    #endregion
    #region メンバ変数
    private byte key;
    private byte[] str;
    #endregion

    #region コンストラクタ
    /// <summary>
    /// ＳＳ暗号化クラスの初期化を行います。
    /// </summary>
    public SSStrCrypt()
    {
      // Default for Key; changing Key changes every encoded result.
      key = 93;
    }

    #endregion

    #region 共有メソッド
    /// <summary>
    /// Swaps index 1 with the last, 3 with the third from last, and so on while the front index is
    /// smaller: for 7 bytes, 1 swaps with 6 and 3 with 4. It works in place on the given array, and
    /// applying it twice restores the order, which is how Decode undoes it.
    /// </summary>
    private byte[] scramble(byte[] src)
    {

      this.str = src;

      for (int f = 1, b = src.Length - 1; f < b; f += 2, b -= 2)
      {
        byte tmp = this.str[f];
        this.str[f] = this.str[b];
        this.str[b] = tmp;
      }

      return this.str;
    }

    /// <summary>
    /// Maps a 6-bit value 0 to 63 onto 33 to 96, for example 0 becomes 33.
    /// </summary>
    private byte ToPrintChar(byte ch)
    {
      byte ret = (byte)(ch + 33);
      if (ret >= 97)
      {
        ret += 33;
      }
      return ret;
    }

    /// <summary>
    /// Reverses ToPrintChar for 33 to 96, for example 66 becomes 33.
    /// </summary>
    private byte FromPrintChar(byte ch)
    {
      byte ret = (byte)(ch - 33);
      if (ret >= 64)
      {
        ret -= 33;
      }
      return ret;
    }

    /// <summary>
    /// Adds the first len bytes with byte wraparound and keeps the low six bits, so the checksum
    /// fits in one printable character.
    /// </summary>
    private byte CheckSum(byte[] s, int len)
    {
      byte sum = 0;

      for (int i = 0; i < len; i++)
      {
        sum += s[i];
      }
      sum &= 63;
      return this.ToPrintChar(sum);
    }
    #endregion

    #region 共有メソッド 暗号化機能
    /// <summary>
    /// byte配列を暗号化します。
    /// </summary>
    /// <param name="src"></param>
    /// <returns></returns>
    public byte[] Encode(byte[] src)
    {
      ArrayList lst = new ArrayList();
      int ofs = 0;

      // Every three input bytes give four output characters; a shorter tail leaves its remaining
      // bits in ofs, emitted as one more character unless the last group was complete (ofs set to
      // -1). An empty input gives 33 for the leftover 0 and then 66 as its checksum.
      for (int i = 0; i < src.Length; i++)
      {
        byte tmp = (byte)(src[i] ^ this.Key);
        switch (i % 3)
        {
          case 0:
            byte pre = (byte)(tmp >> 2);
            ofs = (tmp & 3) << 4;
            lst.Add(this.ToPrintChar(pre));
            break;
          case 1:
            byte mnext = (byte)(ofs + (tmp >> 4));
            ofs = (tmp & 15) << 2;
            lst.Add(this.ToPrintChar(mnext));
            break;
          case 2:
            byte next = (byte)(ofs + (tmp >> 6));
            lst.AddRange(new byte[] { this.ToPrintChar(next), this.ToPrintChar((byte)(tmp & 63)) });
            ofs = -1;
            break;
        }
      }

      if (ofs != -1)
      {
        lst.Add(this.ToPrintChar((byte)ofs));
      }

      // The checksum covers the packed characters before they are scrambled.
      lst.Add(this.CheckSum( (byte[])lst.ToArray( typeof( byte ) ), lst.Count ));

      return this.scramble((byte[])lst.ToArray( typeof( byte ) ));

    }
    #endregion

    /// <summary>
    /// 文字列を暗号化します。
    /// </summary>
    /// <param name="src"></param>
    /// <returns></returns>
    public string Encode(string src)
    {
      // Encoding.Default is the system code page, so the text must be decoded where a compatible
      // code page is in use; the encoded characters themselves are all ASCII.
      byte[] src1 = Encoding.Default.GetBytes( src );
      byte[] encode1 = this.Encode( src1 );
      return Encoding.Default.GetString( encode1 );
    }

    #region 共有メソッド 復号機能

    /// <summary>
    /// byte配列を復号します。
    /// </summary>
    /// <param name="src"></param>
    /// <returns></returns>
    public byte[] Decode(byte[] src)
    {
      int len = src.Length;
      ArrayList lst = new ArrayList();
      byte ofs = 0;
      byte[] mix = this.scramble(src);

      // After unscrambling, the last byte must equal the checksum of all bytes before it,
      // otherwise a CryptographicException is thrown.
      if (this.CheckSum(mix, len - 1) != mix[len - 1])
      {
        throw new System.Security.Cryptography.CryptographicException("復号できません。データが書き換えられている可能性があります。");
      }

      for (int i = 0; i < mix.Length - 1; i++)
      {
        byte src1 = mix[i];
        byte buf = this.FromPrintChar(src1);

        // Each four characters rebuild three bytes, undoing the six-bit packing of Encode and then
        // the XOR with Key.
        switch (i % 4)
        {
          case 0:
            ofs = (byte)(buf << 2);
            break;
          case 1:
            byte pre = (byte)(ofs + (buf >> 4));
            ofs = (byte)((buf & 0xF) << 4);
            lst.Add((byte)(pre ^ this.Key));
            break;
          case 2:
            byte post = (byte)(ofs + (buf >> 2));
            ofs = (byte)((buf & 3) << 6);
            lst.Add((byte)(post ^ this.Key));
            break;
          case 3:
            byte next = (byte)(ofs + buf);
            ofs = 0;
            lst.Add((byte)(next ^ this.Key));
            break;
        }
      }
      if (ofs != 0)
      {
        lst.Add((byte)(ofs ^ this.Key));
      }
      return (byte[])lst.ToArray( typeof( byte ) );
    }
    #endregion
    /// <summary>
    /// 文字列を復号します。
    /// </summary>
    /// <param name="src"></param>
    /// <returns></returns>
    public string Decode(string src)
    {
      byte[] src1 = Encoding.Default.GetBytes( src );
      byte[] decode1 = this.Decode( src1 );
      return Encoding.Default.GetString( decode1 );
    }
  }

  #endregion
}
