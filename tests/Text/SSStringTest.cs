using SELROTEC.ACLibrary.Text;
using Xunit;

namespace SELROTEC.Tests.Text
{
    public class SSStringTest
    {
        [Fact]
        public void ConvHanToZen_WidensDigitsLettersAndJoinsKanaMarks()
        {
            Assert.Equal("ＡＢ１２　ガパ", SSStringConverter.ConvHanToZen("AB12 ｶﾞﾊﾟ", true));
            Assert.Equal("AB12 ｶﾞ", SSStringConverter.ConvZenToHan("ＡＢ１２　ガ"));
        }

        [Fact]
        public void SubString_CountsWideCharactersAsTwo()
        {
            Assert.Equal(6, SSStringUtils.GetStringBytes("aあbい"));
            Assert.Equal("あb", SSStringUtils.SubString("aあbい", 1, 3));
        }
    }
}
