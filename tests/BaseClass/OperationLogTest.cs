/*
 * Each test creates InternalLogCollector.LogFolder, shows SSFormBaseDialog forms, then reads every
 * *.log file there as tab-separated fields. Column 1 is taken as the event, column 2 as the form
 * name, column 3 as the title, and column 6 as the detail of the start entry. The static
 * IsConfirmDialogShown flag is set first to decide whether the confirmation dialog appears before
 * the first form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Util;
using SELROTEC.ACSystem.ACCommon.BaseClass;
using Xunit;

namespace SELROTEC.Tests.BaseClass
{
    /// <summary>基底フォームの操作ログと、ログ収集開始時の確認ダイアログ</summary>
    public class OperationLogTest
    {
        /// <summary>
        /// Name is set so FormDriver.WhenShown can find the dialog by Form.Name. The button's
        /// DialogResult closes the dialog with OK without any click handler.
        /// </summary>
        private sealed class LoggedDialog : SSFormBaseDialog
        {
            public LoggedDialog()
            {
                Name = "LoggedDialog";
                Text = "ログ対象";
                Button ok = new Button { Name = "ok", DialogResult = DialogResult.OK };
                Controls.Add(ok);
            }
        }

        /// <summary>操作ログフォルダを作って収集を有効にし、action の後で消す。出力された行を返す</summary>
        private static List<string[]> Collect(Action action)
        {
            string folder = InternalLogCollector.LogFolder;
            Directory.CreateDirectory(folder);
            try
            {
                action();
                // Lines from all files are combined, so a test filters by form name or event
                // rather than by file.
                return Directory.GetFiles(folder, "*.log")
                    .SelectMany(File.ReadAllLines)
                    .Select(line => line.Split('\t'))
                    .ToList();
            }
            finally
            {
                // Deletes the folder even after a failure, so no log lines carry over into the
                // next test.
                Directory.Delete(folder, true);
            }
        }

        private static void ShowAndAccept(SSFormBaseDialog dialog)
        {
            using (FormDriver.WhenShown(dialog.Name, d => FormDriver.Find<Button>(d, "ok").PerformClick()))
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
        }

        [Fact]
        public void FormEventsAreLoggedWithFormNameAndTitle()
        {
            // Marks the confirmation as already shown, so only LoggedDialog appears.
            InternalLogCollector.IsConfirmDialogShown = true;
            List<string[]> lines = Collect(() =>
            {
                using (LoggedDialog dialog = new LoggedDialog())
                    ShowAndAccept(dialog);
            });

            // Keeps only lines for this form and title, then only the four lifecycle events, which
            // must appear in this order.
            List<string> events = lines.Where(l => l[2] == "LoggedDialog" && l[3] == "ログ対象").Select(l => l[1]).ToList();
            Assert.Equal(new[] { "Load", "Shown", "FormClosing", "FormClosed" },
                events.Where(e => e == "Load" || e == "Shown" || e == "FormClosing" || e == "FormClosed"));
        }

        [Fact]
        public void ConfirmDialogComesOnceBeforeTheFirstFormAndItsEntriesAreLogged()
        {
            // False makes the confirmation dialog appear before the first form is shown.
            InternalLogCollector.IsConfirmDialogShown = false;
            string shownSystemName = null;
            bool explained = false;
            Form confirm = null;
            IDisposable acceptFirst = null;
            List<string[]> lines = Collect(() =>
            {
                // The confirmation dialog opens while first.ShowDialog is starting. The callback
                // fills in its boxes, goes through the explanation dialog, then arms the watcher
                // for LoggedDialog before clicking OK, because OK lets that dialog appear.
                using (FormDriver.WhenShown("SSLogCollectConfirmDialog", c =>
                {
                    confirm = c;
                    shownSystemName = FormDriver.Find<TextBox>(c, "systemNameTextBox").Text;
                    FormDriver.Find<TextBox>(c, "purposeTextBox1").Text = "月次";
                    FormDriver.Find<TextBox>(c, "purposeTextBox2").Text = "集計";
                    FormDriver.Find<TextBox>(c, "operatorTextBox").Text = "担当A";
                    FormDriver.Find<TextBox>(c, "remarksTextBox").Text = "なし";

                    using (FormDriver.WhenShown("SSLogCollectExplanationDialog", e =>
                    {
                        explained = true;
                        FormDriver.Find<Button>(e, "closeButton").PerformClick();
                    }))
                        FormDriver.Find<Button>(c, "explanationButton").PerformClick();

                    // Not in a using, because the watcher has to outlive this callback until
                    // LoggedDialog is shown; it is disposed after the first dialog returns.
                    acceptFirst = FormDriver.WhenShown("LoggedDialog", d => FormDriver.Find<Button>(d, "ok").PerformClick());
                    FormDriver.Find<Button>(c, "okButton").PerformClick();
                }))
                using (LoggedDialog first = new LoggedDialog())
                    Assert.Equal(DialogResult.OK, first.ShowDialog());
                // acceptFirst stays null if the confirmation callback never ran.
                acceptFirst?.Dispose();

                // 二つ目の画面では表示されない
                using (LoggedDialog second = new LoggedDialog())
                    ShowAndAccept(second);

                // 隠れて残る確認ダイアログは、アプリケーション終了時と同じくトレイアイコンを消して破棄する
                confirm.GetType().GetMethod("EraseTrayIcon").Invoke(confirm, null);
                // Disposed only after the tray icon has been removed by the reflected call.
                confirm.Dispose();
            });

            Assert.True(InternalLogCollector.IsConfirmDialogShown);
            Assert.True(explained);
            Assert.Equal(InternalLogCollector.SystemName, shownSystemName);
            string[] start = Assert.Single(lines, l => l[1] == "LogCollectStart");
            // The two purpose boxes are expected to be joined with no separator, so 月次 and 集計
            // become 月次集計.
            Assert.Equal("処理目的:月次集計 担当者:担当A 備考:なし", start[6]);
            // The start entry must come before the Shown event of the first LoggedDialog.
            Assert.True(lines.IndexOf(start) < lines.FindIndex(l => l[1] == "Shown" && l[2] == "LoggedDialog"));
        }
    }
}
