/*
 * Tests exporting rows to delimited files, both through the modal settings dialog and through the
 * direct export methods. Each test instance gets its own temporary folder, created in the
 * constructor and deleted with its contents in Dispose. NewExport fills an export with a header
 * row and one data row whose second field holds a comma. The dialog tests find the dialog's
 * controls by name and click its buttons while ModalDriver holds it open.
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
    public class ACExportFileTest : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test writes into its own fresh
        /// folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "acexport-" + Guid.NewGuid().ToString("N"));

        public ACExportFileTest()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private ACExportFile NewExport(ACExportFileType type, string name)
        {
            var export = new ACExportFile { OutputDir = _dir, FileName = name, FileType = type, Encoding = Encoding.UTF8 };
            export.CsvData.Add(new[] { "コード", "名称" });
            // The comma in a,b forces that field to be quoted, which the asserts check.
            export.CsvData.Add(new[] { "001", "a,b" });
            return export;
        }

        private static Control Find(Form f, string name)
        {
            return f.Controls.Find(name, true).Single();
        }

        [Fact]
        public void Execute_SavesCsvFromTheDialog_AndRemembersTheFolder()
        {
            using (ACExportFile export = NewExport(ACExportFileType.Csv, "meisai"))
            {
                string shownName = null;
                DialogResult result = ModalDriver.Run(() => export.Execute(), "ACExportFileForm", f =>
                {
                    shownName = Find(f, "fileNameTextBox").Text;
                    ((Button)Find(f, "saveButton")).PerformClick();
                });

                Assert.Equal(DialogResult.OK, result);
                // The dialog appends the upper-case extension of the chosen type, and that name is
                // written back to FileName after a successful save.
                Assert.Equal("meisai.CSV", shownName);
                Assert.Equal("meisai.CSV", export.FileName);
                // LastOutputDir is static, so the saved folder is shared with every later export
                // in the process.
                Assert.Equal(_dir, ACExportFile.LastOutputDir);
                // Only the field that contains a comma is quoted, and lines end with the platform
                // newline.
                Assert.Equal("コード,名称\r\n001,\"a,b\"\r\n".Replace("\r\n", Environment.NewLine),
                    File.ReadAllText(Path.Combine(_dir, "meisai.CSV"), Encoding.UTF8));
            }
        }

        [Fact]
        public void Execute_ChangingTheTypeRenamesTheFile_CancelKeepsTheSettings()
        {
            using (ACExportFile export = NewExport(ACExportFileType.Csv, "meisai"))
            {
                string renamed = null;
                DialogResult result = ModalDriver.Run(() => export.Execute(), "ACExportFileForm", f =>
                {
                    ((ComboBox)Find(f, "fileTypeComboBox")).SelectedIndex = (int)ACExportFileType.TabText;
                    renamed = Find(f, "fileNameTextBox").Text;
                    ((Button)Find(f, "cancelButton")).PerformClick();
                });

                Assert.Equal(DialogResult.Cancel, result);
                Assert.Equal("meisai.TXT", renamed);
                // Cancel discards both the new name and the new type, and nothing is written.
                Assert.Equal("meisai", export.FileName);
                Assert.Equal(ACExportFileType.Csv, export.FileType);
                Assert.False(File.Exists(Path.Combine(_dir, "meisai.TXT")));
            }
        }

        [Fact]
        public void ExportWithoutDialog_WritesTabTextAndQuotedCsv()
        {
            using (ACExportFile tsv = NewExport(ACExportFileType.TabText, "a.txt"))
            using (ACExportFile csv = NewExport(ACExportFileType.Csv, "b.csv"))
            {
                csv.AllQuote = true;
                Assert.True(tsv.ExportToTabText());
                Assert.True(csv.ExportToCsv());

                // The tab-text output also quotes the field that contains a comma, and names given
                // with an extension are used unchanged.
                Assert.Equal(new[] { "コード\t名称", "001\t\"a,b\"" }, File.ReadAllLines(Path.Combine(_dir, "a.txt"), Encoding.UTF8));
                // AllQuote puts quotes around every field, header included.
                Assert.Equal(new[] { "\"コード\",\"名称\"", "\"001\",\"a,b\"" }, File.ReadAllLines(Path.Combine(_dir, "b.csv"), Encoding.UTF8));
            }
        }

        [Fact]
        public void ExcelExportWithoutExcel_SaysExcelIsMissing()
        {
            using (ACExportFile export = NewExport(ACExportFileType.Excel, "c.xls"))
            {
                string text = null;
                // The message text is taken from the first ACLabel with non-empty text; closing
                // the message lets ExportToExcel return, and it reports false.
                bool result = ModalDriver.Run(() => export.ExportToExcel(), "ACMessageDialogForm", m =>
                {
                    text = ModalDriver.All<ACLabel>(m).First(l => l.Text.Length > 0).Text;
                    m.Close();
                });
                Assert.False(result);
                Assert.Equal("Excelが見つかりません。", text);
            }
        }

        [Fact]
        public void SaveToAMissingFolder_ShowsAnErrorAndKeepsTheDialogOpen()
        {
            using (ACExportFile export = NewExport(ACExportFileType.Csv, "x"))
            {
                var errors = new System.Collections.Generic.List<string>();
                bool stillOpen = false;
                DialogResult result = ModalDriver.Run(() => export.Execute(), "ACExportFileForm", f =>
                {
                    Find(f, "outputDirTextBox").Text = Path.Combine(_dir, "missing");
                    // The save click runs inside a nested ModalDriver.Run so the message dialogs
                    // it raises can be read and closed; the empty string only satisfies the
                    // delegate's return type.
                    ModalDriver.Run(() =>
                    {
                        ((Button)Find(f, "saveButton")).PerformClick();
                        return "";
                    }, "ACMessageDialogForm", m =>
                    {
                        string text = ModalDriver.All<ACLabel>(m).First(l => l.Text.Length > 0).Text;
                        m.Close();
                        errors.Add(text);
                    });
                    // A failed save must leave the settings dialog open; setting its DialogResult
                    // then closes it as Cancel.
                    stillOpen = f.Visible;
                    f.DialogResult = DialogResult.Cancel;
                });
                Assert.Equal(DialogResult.Cancel, result);
                Assert.True(stillOpen);
                // One save click to a missing folder is expected to raise two messages, the first
                // about the folder name.
                Assert.Equal(2, errors.Count);
                Assert.StartsWith("フォルダ名が正しくありません。", errors[0]);
            }
        }
    }
}
