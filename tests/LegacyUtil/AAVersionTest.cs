/*
 * Tests AAVersion, which reads a version in either the "YYYY年MM月版R" form or the "第YY.MM版R" form,
 * converts between the two, compares by year, month and then release, and keeps an optional
 * display string. The constructor and SetVersion take a compact "YYYYMM" plus release form
 * instead, so the text "201503" that they accept is an empty version to CreateFromVersionString.
 */
using System;
using SELROTEC.ACSystem.ACCommon.LegacyUtil;
using Xunit;

namespace SELROTEC.Tests.LegacyUtil
{
    public class AAVersionTest
    {
        [Fact]
        public void ParsesFormatsAndCompares()
        {
            AAVersion newer = AAVersion.CreateFromVersionString("2015年03月版1");
            Assert.Equal(2015, newer.VersionYYYY);
            Assert.Equal(3, newer.VersionMM);
            Assert.Equal("1", newer.ReleaseNo);
            // The DOS form keeps only the last two digits of the year: 2015 becomes 15.
            Assert.Equal("第15.03版1", newer.DosVersionString);

            AAVersion older = AAVersion.CreateFromVersionString("第98.10版");
            Assert.Equal(1998, older.VersionYYYY);
            // Years before 2000 are written in the DOS form.
            Assert.Equal("第98.10版", older.VersionString);

            Assert.True(newer.Compare(older) > 0);
            Assert.True(older.Compare(newer) < 0);
            // "2015031" splits into year 2015, month 03 and release "1", so it equals the parsed
            // "2015年03月版1".
            Assert.Equal(0, newer.Compare(new AAVersion("2015031")));
        }

        [Theory]
        [InlineData("201503", "201504", -1)]
        [InlineData("201601", "201512", 1)]
        [InlineData("201503A", "201503B", -1)]
        [InlineData("201503", "201503A", -1)]
        public void Compare_GoesByYearThenMonthThenReleaseNumber(string left, string right, int sign)
        {
            // Only the sign of Compare is checked; an empty release sorts before "A".
            Assert.Equal(sign, Math.Sign(new AAVersion(left).Compare(new AAVersion(right))));
        }

        [Fact]
        public void DosForm_TakesTheCenturyFromTheFirstDigit()
        {
            // In these cases a leading 0 gives 20xx and an 8 gives 19xx.
            Assert.Equal(2005, AAVersion.CreateFromVersionString("第05.04版").VersionYYYY);
            Assert.Equal(1989, AAVersion.CreateFromVersionString("第89.04版").VersionYYYY);
            AAVersion withoutMark = new AAVersion("");
            // The DosVersionString setter accepts the text without the leading 第 and updates
            // VersionString as well.
            withoutMark.DosVersionString = "05.04版";
            Assert.Equal("2005年04月版", withoutMark.VersionString);
        }

        [Fact]
        public void UnknownText_IsAnEmptyVersion_AndDispStringFallsBackToTheVersion()
        {
            AAVersion version = AAVersion.CreateFromVersionString("201503");
            Assert.False(version.IsGoodVersion());
            // An empty version prints spaces where the digits go, in both forms.
            Assert.Equal("    年  月版", version.VersionString);
            Assert.Equal("第  .  版", version.DosVersionString);

            version.SetVersion("201503");
            // Until DispVersionString is set, it falls back to VersionString.
            Assert.Equal("2015年03月版", version.DispVersionString);
            version.DispVersionString = "平成27年3月版";
            Assert.Equal("平成27年3月版", version.DispVersionString);

            AAVersion copy = new AAVersion("");
            // Assign copies the display string along with the version; Clear resets both, so
            // DispVersionString falls back to the empty pattern.
            copy.Assign(version);
            Assert.Equal(0, copy.Compare(version));
            Assert.Equal("平成27年3月版", copy.DispVersionString);
            copy.Clear();
            Assert.False(copy.IsGoodVersion());
            Assert.Equal("    年  月版", copy.DispVersionString);
        }

        [Fact]
        public void SetVersion_RefusesNonDigitYearOrMonth()
        {
            // Year and month must be digits, or a FormatException is thrown.
            Assert.Throws<FormatException>(() => new AAVersion("20AB03"));
        }
    }
}
