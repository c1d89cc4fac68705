/*
 * Checks SSCSV's field splitting and joining with comma and tab separators. Quoted fields may hold
 * separators, doubled quotes and line breaks, and a trailing separator yields an empty last field.
 * Join quotes just the fields that need it, so Split reads them back unchanged.
 */
using SELROTEC.ACLibrary.Text;
using Xunit;

namespace SELROTEC.Tests.Text
{
    public class SSCSVTest
    {
        [Fact]
        public void Split_ReadsEveryFieldWithQuotesAndSeparatorsInside()
        {
            string[] fields = SSCSV.Split(SSCSVSeparateChar.Comma, "a,\"b,c\",\"say \"\"hi\"\"\",\"x\r\ny\",");
            Assert.Equal(new[] { "a", "b,c", "say \"hi\"", "x\r\ny", "" }, fields);
        }

        [Fact]
        public void Split_Tab_KeepsCommasAndStopsAtLineEnd()
        {
            // An unquoted CR LF ends the record, so the text after it is not returned.
            Assert.Equal(new[] { "1,000", "b" }, SSCSV.Split(SSCSVSeparateChar.Tab, "1,000\tb\r\nnext"));
        }

        [Fact]
        public void Join_QuotesOnlyFieldsThatNeedIt_AndSplitReadsItBack()
        {
            string[] src = { "a", "b,c", "q\"q", "l\nf", "t\tt" };
            string csv = SSCSV.Join(SSCSVSeparateChar.Comma, src);
            // The field holding a tab is quoted too, even though the separator is a comma.
            Assert.Equal("a,\"b,c\",\"q\"\"q\",\"l\nf\",\"t\tt\"", csv);
            Assert.Equal(src, SSCSV.Split(SSCSVSeparateChar.Comma, csv));
            Assert.Equal(src, SSCSV.Split(SSCSVSeparateChar.Tab, SSCSV.Join(SSCSVSeparateChar.Tab, src)));
            // A null field is written as nothing between two separators.
            Assert.Equal("a,,b", SSCSV.Join(SSCSVSeparateChar.Comma, new[] { "a", null, "b" }));
        }
    }
}
