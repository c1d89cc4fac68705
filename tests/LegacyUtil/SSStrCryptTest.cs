/*
 * Pins SSStrCrypt's behaviour. Encode and Decode must round-trip both strings and bytes through
 * printable text, and an empty string encodes to the fixed text !B. Changing any one character of
 * an encoding must make Decode throw. Setting Key must give a different encoding, which the same
 * instance still decodes.
 */
using System.Security.Cryptography;
using System.Text;
using SELROTEC.ACSystem.ACCommon.LegacyUtil;
using Xunit;

namespace SELROTEC.Tests.LegacyUtil
{
    public class SSStrCryptTest
    {
        [Fact]
        public void EncodeDecode_RoundTripsTextAndBytes_InPrintableAscii()
        {
            SSStrCrypt crypt = new SSStrCrypt();
            // The inputs cover several lengths, down to a single character, as well as non-ASCII
            // text.
            foreach (string text in new[] { "1234567890", "12", "x", "取引 0001" })
            {
                string encoded = crypt.Encode(text);
                // The pattern allows only characters from '!' to '`', a range of 64 printable
                // ASCII characters, so the output never holds spaces, control characters or
                // lowercase letters.
                Assert.Matches("^[!-`]+$", encoded);
                Assert.NotEqual(text, encoded);
                Assert.Equal(text, crypt.Decode(encoded));
            }

            byte[] bytes = { 0, 1, 2, 250, 255 };
            Assert.Equal(bytes, crypt.Decode(crypt.Encode(bytes)));
        }

        [Fact]
        public void Encode_OfNothing_IsOnlyTheCheckCharacter()
        {
            SSStrCrypt crypt = new SSStrCrypt();
            Assert.Equal("!B", crypt.Encode(""));
            Assert.Equal("", crypt.Decode("!B"));
        }

        [Fact]
        public void Decode_RefusesAWrongCheckCharacter()
        {
            SSStrCrypt crypt = new SSStrCrypt();
            char[] encoded = crypt.Encode("1234567890").ToCharArray();
            // Any single changed character breaks the check, wherever scrambling put it.
            for (int i = 0; i < encoded.Length; i++)
            {
                char[] changed = (char[])encoded.Clone();
                // Each character becomes '"' if it was '!' and '!' otherwise, so every position
                // gets a value different from the encoded one.
                changed[i] = changed[i] == '!' ? '"' : '!';
                Assert.Throws<CryptographicException>(() => crypt.Decode(new string(changed)));
            }
        }

        [Fact]
        public void Key_ChangesTheCode()
        {
            SSStrCrypt other = new SSStrCrypt();
            // Key is set before encoding, and decoding with the same instance uses the same key.
            other.Key = 17;
            string encoded = other.Encode("1234567890");
            Assert.NotEqual(new SSStrCrypt().Encode("1234567890"), encoded);
            Assert.Equal("1234567890", other.Decode(encoded));
        }
    }
}
