/*
 * Checks the width and numeral conversions of SSStringConverter and the byte counting of
 * SSStringUtils.
 */
using SELROTEC.ACLibrary.Text;
using Xunit;

namespace SELROTEC.Tests.Text
{
    public class SSStringTest
    {
        [Fact]
        public void ConvHanToZen_WidensDigitsLettersAndJoinsKanaMarks()
        {
            // A half-width kana followed by a voicing mark becomes a single full-width character,
            // so two input characters turn into one.
            Assert.Equal("ＡＢ１２　ガパ", SSStringConverter.ConvHanToZen("AB12 ｶﾞﾊﾟ", true));
            Assert.Equal("AB12 ｶﾞ", SSStringConverter.ConvZenToHan("ＡＢ１２　ガ"));
        }

        [Fact]
        public void ConvSannumToKannum_PlacesUnitsOnlyAfterNonZeroGroups()
        {
            Assert.Equal("一億", SSStringConverter.ConvSannumToKannum("100000000", 1));
            // The middle four-digit group 0002 is written with its unit, while the all-zero last
            // group gets no unit.
            Assert.Equal("一億二万", SSStringConverter.ConvSannumToKannum("100020000", 1));
        }

        [Fact]
        public void SubString_CountsWideCharactersAsTwo()
        {
            Assert.Equal(6, SSStringUtils.GetStringBytes("aあbい"));
            // Start and length count bytes: byte 1 is where the wide character starts, and 3 bytes
            // cover it plus the b.
            Assert.Equal("あb", SSStringUtils.SubString("aあbい", 1, 3));
        }
    }
}
