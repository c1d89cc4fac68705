/*
 * Both tests show the version dialog through Labels. It calls Execute inside ModalDriver.Run,
 * collects the text of every ACLabel on the form, then clicks the form's only button to close it.
 * Assertions look for whole label texts built from the properties set on the dialog and from the
 * files it reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.Windows.Forms;
using Xunit;

namespace SELROTEC.Tests.ACWindowsForms
{
    public class ACVersionDialogTest
    {
        private static string[] Labels(ACVersionDialog dialog)
        {
            string[] labels = null;
            // Execute's outcome is not used; the lambda returns 0 only so Run has a result type.
            ModalDriver.Run(() => { dialog.Execute(null); return 0; }, "ACVersionDialogForm", f =>
            {
                labels = ModalDriver.All<ACLabel>(f).Select(l => l.Text).ToArray();
                ModalDriver.All<ACButton>(f).Single().PerformClick();
            });
            return labels;
        }

        [Fact]
        public void Execute_ShowsNameVersionCopyrightNoticesAndMessage()
        {
            string msg = Path.GetTempFileName();
            string extra = Path.GetTempFileName();
            try
            {
                // Written in code page 932 with a CRLF line break. Only the start of the label is
                // checked, since the rest of its text is not asserted.
                File.WriteAllText(msg, "使用許諾の一行目\r\n二行目", Encoding.GetEncoding(932));
                File.WriteAllText(extra, "<Extra><ExtraSoft><Name>追加ソフト</Name><Text>追加の表示</Text></ExtraSoft></Extra>");
                using (var dialog = new ACVersionDialog { SystemName = "給与計算", VersionString = "Ver 1.2", StartYear = 2012, NowYear = 2015, Msg = msg, ExtraSoft = extra })
                {
                    string[] labels = Labels(dialog);
                    Assert.Contains("給与計算", labels);
                    Assert.Contains("Ver 1.2", labels);
                    Assert.Contains("Copyright(C) 2012-2015 " + dialog.CoName, labels);
                    Assert.Contains("SharpZipLib" + Environment.NewLine + "(使用許諾の表示)", labels);
                    Assert.Contains("追加ソフト" + Environment.NewLine + "追加の表示", labels);
                    Assert.Contains(labels, l => l.StartsWith("使用許諾の一行目"));
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the temporary files never outlive the
                // test.
                File.Delete(msg);
                File.Delete(extra);
            }
        }

        [Fact]
        public void CoName_AndTheFreeSoftNotices_ComeFromTheLibrarysCopyrightData()
        {
            // FreeSoft is given a value under which the notice label seen in the first test is
            // expected to be absent.
            using (var dialog = new ACVersionDialog { StartYear = 2014, FreeSoft = "UNKNOWN" })
            {
                Assert.Equal("(会社名)", dialog.CoName);
                string[] labels = Labels(dialog);
                Assert.Contains("Copyright(C) 2014 (会社名)", labels);
                Assert.DoesNotContain(labels, l => l.StartsWith("SharpZipLib"));
            }
        }
    }
}
