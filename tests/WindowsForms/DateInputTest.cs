/*
 * xUnit tests drive the date and time input controls and the SSDate and SSTime values. They check
 * conversion between era dates and Gregorian yyyyMMdd integers, the parse and format styles, and
 * range checks. Control tests place one control on a form from Host.Show, and the form is disposed
 * as each using block ends; value tests need no form.
 */
using System;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Util;
using SELROTEC.ACLibrary.Windows.Forms;
using Xunit;

namespace SELROTEC.Tests.WindowsForms
{
    public class DateInputTest
    {
        [Fact]
        public void InputDate_EraEntryGivesGregorianDateAndBack()
        {
            SSInputDate date = new SSInputDate { Width = 300 };
            using (Form f = Host.Show(date))
            {
                // 20190430 falls in year 31 of era H, so setting the integer must select H and
                // fill the year box with 31.
                date.SeirekiInt = 20190430;
                Assert.Equal("H", date.NengoComboBox.GetSelectedEraSymbol());
                Assert.Equal("31", date.YearTextBox.Text);
                Assert.True(date.IsValid());

                // Year 2 of era R is 2020, a leap year, so February 29 is accepted and reads back
                // as 20200229.
                date.NengoComboBox.SelectItem("R");
                date.YearTextBox.Text = "2";
                date.MonthTextBox.SetValue(2);
                date.DayTextBox.SetValue(29);
                Assert.Equal(20200229, date.SeirekiInt);

                date.DayTextBox.SetValue(30);
                Assert.Equal(SSInputDateError.DD, date.GetStatus());

                // In MMDD mode only month and day count: April 30 passes and April 31 fails on the
                // day.
                date.Mode = SSInputDateMode.MMDD;
                date.MonthTextBox.SetValue(4);
                date.DayTextBox.SetValue(30);
                Assert.True(date.IsValid());
                date.DayTextBox.SetValue(31);
                Assert.Equal(SSInputDateError.DD, date.GetStatus());
            }
        }

        [Fact]
        public void InputDateTextBox_ParsesTypedDateAndShowsItInTheChosenFormat()
        {
            SSInputDateTextBox box = new SSInputDateTextBox();
            using (Form f = Host.Show(box))
            {
                box.Text = "2024.1.2";
                Assert.Equal("2024.01.02", box.Text);
                box.EditMode = SSInputDateTextBoxEditMode.Wareki;
                // Wareki mode takes a lower-case era letter and shows the one-character era name
                // 平.
                box.Text = "h31.4.30";
                Assert.Equal(20190430, box.SeirekiInt);
                Assert.Equal("平31年04月30日", box.Text);
                // With WarekiFormatGan set, year 1 of an era shows as 元 instead of 01.
                box.WarekiFormatGan = true;
                box.SeirekiInt = 20190501;
                Assert.Equal("令元年05月01日", box.Text);
                box.WarekiFormatType = 11;
                box.ExecEdit();
                Assert.Equal(20190501, box.SeirekiInt);

                box.EditMode = SSInputDateTextBoxEditMode.Seireki;
                box.Text = "20240229";
                Assert.Equal("2024年02月29日", box.Text);
                // 2023 is not a leap year, so February 29 fails: IsEditSuccess turns false and
                // SeirekiInt reads 0.
                box.Text = "2023/2/29";
                Assert.False(box.IsEditSuccess);
                Assert.Equal(0, box.SeirekiInt);
            }
        }

        [Fact]
        public void InputTimeTextBox_ParsesWithTheCustomFormat()
        {
            SSInputTimeTextBox box = new SSInputTimeTextBox();
            using (Form f = Host.Show(box))
            {
                // Single-digit parts are accepted, stored as HHmmss in an integer (90500, with no
                // leading zero) and shown padded.
                box.Text = "9:5:0";
                Assert.Equal(90500, box.TimeInt);
                Assert.Equal("09:05:00", box.Text);
                box.Text = "25:00:00";
                Assert.Equal(999999999, box.TimeInt);
            }
        }

        [Fact]
        public void WarekiComboBox_ListsErasNewestFirst()
        {
            SSWarekiComboBox combo = new SSWarekiComboBox();
            using (Form f = Host.Show(combo))
            {
                // A new combo starts on era R, the newest; selecting M by its symbol succeeds and
                // shows 明治.
                Assert.Equal("R", combo.GetSelectedEraSymbol());
                Assert.True(combo.SelectItem("M"));
                Assert.Equal("明治", combo.Text);
            }
        }

        [Fact]
        public void Date_EraBoundsAndChecks()
        {
            // H310501 lies past the end of era H and R010430 before the start of era R, so both
            // fail the full check.
            Assert.True(new SSDate("H310430").IsValid());
            Assert.False(new SSDate("H310501").IsValid());
            Assert.False(new SSDate("R010430").IsValid());
            Assert.False(new SSDate("R010430").IsValid(SSDateCheckItems.Month));
            Assert.True(new SSDate("R010430").IsValid(SSDateCheckItems.None));
            Assert.Equal(SSDateCheckReport.Status.Invalid, new SSDate(2023, 2, 29).ExecCheckDate().DayStatus);
            Assert.Equal(SSDateCheckReport.Status.Valid, new SSDate(2023, 2, 29).ExecCheckDate().MonthStatus);
            // 19890107 is the last day of era S, year 64; one day before H010108 lands on it.
            Assert.Equal("S", new SSDate(19890107).EraSymbol);
            Assert.Equal(64, new SSDate(19890107).WarekiYear);
            Assert.Equal(19890107, new SSDate("H010108").AddDays(-1).Date);
            Assert.True(new SSDate("0000000").IsEmpty);
            Assert.Throws<ArgumentOutOfRangeException>(() => new SSDate(20230229));
        }

        [Fact]
        public void Date_FormatsAndParsesEveryStyle()
        {
            SSDate d = new SSDate(20190501);
            // Style 1 pads the year to 01, style 18 gives the short letter form, and the custom
            // pattern with the flag set writes 元 for year 1.
            Assert.Equal("令和01年05月01日", d.FormatWareki(1, false));
            Assert.Equal("R1.5.1", d.FormatWareki(18, false));
            Assert.Equal("令和元年05月01日", d.FormatCustom("gggee年MM月dd日", true));
            Assert.Equal("2019/05/01", d.FormatSeireki(1));
            Assert.Equal("190501", d.FormatSeireki(11));
            Assert.Equal("", new SSDate(18000101).FormatWareki(1, false));

            Assert.Equal(20190501, SSDate.Parse("令和元年5月1日", true, 1).Date);
            Assert.Equal(SSDateMode.Kan, SSDate.Parse("令和元年5月1日", true, 1).DateMode);
            // Style 7 reads an era letter plus six digits; style 4 with the flag off reads a
            // two-digit year, so 240102 becomes 20240102.
            Assert.Equal(19890108, SSDate.Parse("H010108", true, 7).Date);
            Assert.Equal(20240102, SSDate.Parse("240102", false, 4).Date);
            Assert.Equal(20240102, SSDate.ParseCustom("2024.01.02", "yyyy.MM.dd").Date);
            Assert.Equal(19890108, SSDate.ParseCustom("平成元/1/8", "gggee/MM/dd").Date);
            Assert.Throws<FormatException>(() => SSDate.Parse("H310501", true, 7));
            Assert.Throws<FormatException>(() => SSDate.ParseCustom("2024.01.02x", "yyyy.MM.dd"));
        }

        [Fact]
        public void Time_FormatsAndRejectsOutOfRange()
        {
            // Pattern H leaves the hour unpadded, so 70800 prints 7:08.
            Assert.Equal("7:08", new SSTime(70800).FormatCustom("H:mm"));
            Assert.Equal("", new SSTime(999999999).FormatCustom("HH:mm"));
            Assert.Equal(235959, SSTime.ParseCustom("235959", "HHmmss").TimeInt);
            Assert.Throws<FormatException>(() => SSTime.ParseCustom("12:60", "HH:mm"));
            Assert.Throws<ArgumentOutOfRangeException>(() => new SSTime(246000));
        }
    }
}
