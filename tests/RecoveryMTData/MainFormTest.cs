/*
 * Drives MainForm through its buttons against the reloaded sample databases, while
 * MessageDialogAnswerer records and dismisses each message dialog that a click opens. Each test
 * gets a new form, shown and pumped in the constructor. A transactions file next to the executable
 * is deleted before and after every test, so a test that needs one writes it through
 * WriteTransactions, using SSStrCrypt and Shift-JIS. The tests cover the button layout, the
 * message box helper, opening help.pdf through a viewer whose log file is named by
 * PDF_VIEWER_STANDIN_LOG, the run button's messages, and the result and error log files that a
 * full recovery writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using global::RecoveryMTData;
using SELROTEC.ACSystem.ACCommon.LegacyUtil;
using Xunit;

namespace SELROTEC.Tests.RecoveryMTData
{
    /// <summary>
    /// The main window as a user drives it: its buttons, its messages and the files it writes.
    /// </summary>
    public class MainFormTest : IDisposable
    {
        /// <summary>
        /// The transactions file lives in the startup folder, so the tests write and delete it
        /// there.
        /// </summary>
        private readonly string transactionsPath = Path.Combine(Application.StartupPath, "transactions");
        private readonly MainForm form = new MainForm();

        public MainFormTest()
        {
            SampleDatabase.Reload();
            // File.Delete does nothing when the file is absent, so this clears any file left by an
            // earlier test without a separate check.
            File.Delete(transactionsPath);
            form.Show();
            // DoEvents lets the form finish showing before a test looks for its controls or clicks
            // them.
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
            File.Delete(transactionsPath);
        }

        private Button FindButton(string text)
        {
            return MessageDialogAnswerer.Descendants(form).OfType<Button>().Single(b => b.Text == text);
        }

        /// <summary>
        /// If the click opens a modal dialog, PerformClick returns only after that dialog closes,
        /// so the answerer must already be running to answer it; the returned list holds every
        /// dialog it answered.
        /// </summary>
        private List<MessageDialogAnswerer.Shown> Click(string text)
        {
            using (MessageDialogAnswerer answerer = new MessageDialogAnswerer())
            {
                FindButton(text).PerformClick();
                Application.DoEvents();
                return answerer.Dialogs;
            }
        }

        private void WriteTransactions(IEnumerable<long> ids)
        {
            SSStrCrypt crypt = new SSStrCrypt();
            // Each id is encoded on a line of its own, and the file is written in Shift-JIS.
            File.WriteAllLines(transactionsPath, ids.Select(id => crypt.Encode(id.ToString())).ToArray(), Encoding.GetEncoding("shift-jis"));
        }

        [Fact]
        public void CloseButton_ClosesTheWindow()
        {
            // Sorting by Left gives the buttons in their left-to-right order on screen.
            Assert.Equal(new[] { "障害の詳細はこちら", "復旧処理実行", "閉じる" }, MessageDialogAnswerer.Descendants(form).OfType<Button>().OrderBy(b => b.Left).Select(b => b.Text));

            FindButton("閉じる").PerformClick();

            // Either outcome passes, since closing may dispose the form or only hide it.
            Assert.True(form.IsDisposed || !form.Visible);
        }

        [Fact]
        public void CustomMessageBox_ShowsAnInformationDialogWithOneOKButton()
        {
            using (MessageDialogAnswerer answerer = new MessageDialogAnswerer())
            {
                CustomMessageBox.ShowMessage(form, "本文です。", "題名");

                MessageDialogAnswerer.Shown shown = answerer.Dialogs.Single();
                Assert.Equal("題名", shown.Title);
                Assert.Equal("本文です。", shown.Message);
                Assert.True(shown.HasIcon);
                // The button label is the full-width OK text, so the comparison uses full-width
                // letters.
                Assert.Equal("ＯＫ", Assert.Single(shown.Buttons));
            }
        }

        [Fact]
        public void DetailButton_OpensHelpPdfInTheViewer_OnlyWhenItIsThere()
        {
            string help = Path.Combine(Application.StartupPath, "help.pdf");
            string log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("PDF_VIEWER_STANDIN_LOG", log);
            try
            {
                // The help file must sit beside the executable for the first half of this test to
                // mean anything.
                Assert.True(File.Exists(help));
                // While the help file is present, the click must open no message dialog.
                Assert.Empty(Click("障害の詳細はこちら"));
                // The viewer runs as a separate process, so the test polls the log up to 100 times
                // at 50 ms intervals, about five seconds, until it has content.
                for (int i = 0; i < 100 && new FileInfo(log).Length == 0; i++)
                {
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Equal(new[] { help }, File.ReadAllLines(log));

                // The file is moved away, and moved back in finally, so the missing help.pdf case
                // can be checked without losing the file for later tests.
                File.Move(help, help + ".away");
                try
                {
                    Click("障害の詳細はこちら");
                    // A fixed wait gives a viewer time to write if one were started; the log must
                    // still hold only the first line.
                    System.Threading.Thread.Sleep(300);
                    Assert.Single(File.ReadAllLines(log));
                }
                finally
                {
                    File.Move(help + ".away", help);
                }
            }
            finally
            {
                // The variable is cleared so that later tests do not see it.
                Environment.SetEnvironmentVariable("PDF_VIEWER_STANDIN_LOG", null);
                File.Delete(log);
            }
        }

        [Fact]
        public void RunButton_WithoutTheControlDatabase_SaysThereIsNothingToDo()
        {
            SampleDatabase.WithoutControlDatabase(() => Assert.Equal("対象となるデータが存在しません。", Click("復旧処理実行").Single().Message));
        }

        [Fact]
        public void RunButton_WithoutTheTransactionsFile_SaysSo()
        {
            Assert.Equal("transactionsファイルが見つかりませんでした。", Click("復旧処理実行").Single().Message);
            Assert.True(form.Visible);
        }

        [Fact]
        public void TransactionsFile_IsReadInBatchesOfAThousand()
        {
            // 2500 ids give two full batches plus a remainder, which checks the split at 1000.
            WriteTransactions(Enumerable.Range(1, 2500).Select(i => (long)i));

            // GetTransactionList is private, so reflection calls it; it reads the transactions
            // file written above.
            List<List<long>> batches = (List<List<long>>)typeof(MainForm).GetMethod("GetTransactionList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);

            Assert.Equal(new[] { 1000, 1000, 500 }, batches.Select(b => b.Count));
            // The last id lands at index 499 of the third batch, showing that order is kept across
            // batches.
            Assert.Equal(2500L, batches[2][499]);
        }

        [Fact]
        public void RunButton_RecoversEveryCompany_ReportsAndLogs_AndCloses()
        {
            // The name is built from the program name 財務会計, AO code 0101 and client code 00002,
            // the company left with undeletable rows.
            string result = Path.Combine(Application.StartupPath, "財務会計010100002データ復旧処理結果.txt");
            // The CTS log for program 901 sits in the ErrorLog folder under the common data
            // folder; both files are deleted first, so the asserts see only this run.
            string ctsLog = Path.Combine(Path.Combine(SSCommonFolder.DataFolder, "ErrorLog"), "CTS_901.log");
            File.Delete(result);
            File.Delete(ctsLog);
            WriteTransactions(new long[] { 1001, 1002, 1003, 1004, 1005, 1006 });

            List<MessageDialogAnswerer.Shown> dialogs = Click("復旧処理実行");

            // Successes and failures are each reported in one dialog, success first, and the third
            // company appears in neither.
            Assert.Equal(new[] { "データ自動復旧完了", "データ自動復旧失敗" }, dialogs.Select(d => d.Title));
            Assert.Contains("0101/00001  株式会社さくら商事(財務会計)", dialogs[0].Message);
            Assert.DoesNotContain("00003", dialogs[0].Message + dialogs[1].Message);
            Assert.Contains("0101/00002  有限会社あおば工務店(財務会計)", dialogs[1].Message);
            // Each line of the result file holds the institution, account, payment date, amount
            // and remark, separated by tabs and written in Shift-JIS.
            Assert.Equal(new[] { "さくら中央銀行\t普通 2223334\t20240220\t-4400\t", "東西銀行\t普通 9876543\t20240210\t-330000\t給与振込", "東西銀行\t普通 9876543\t20240215\t1200\t利息" },
                File.ReadAllLines(result, Encoding.GetEncoding("shift-jis")));
            string[] cts = File.ReadAllLines(ctsLog);
            // This run writes four log lines; the second ends with 1002, the first id left in the
            // failed company.
            Assert.Equal(4, cts.Length);
            Assert.EndsWith("[0101,00001,,,,,1,1,]", cts[0]);
            Assert.EndsWith("[0101,00002,,,,,1,1,1002]", cts[1]);
            Assert.True(form.IsDisposed || !form.Visible);
            File.Delete(result);
        }
    }
}
