/*
 * Drives the icon menu control and its edit dialog on real forms. Each test gets its own temp
 * folder holding a shell script that touches a marker file, so a click that starts the program
 * shows up as the marker appearing. Child controls are found by name, and clicks go through the
 * protected OnClick. Edit dialogs are handled by ModalDriver.Run, which acts on the dialog from a
 * timer while ShowDialog blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.Windows.Forms;
using Xunit;

namespace SELROTEC.Tests.ACWindowsForms
{
    public class ACIconMenuTest : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the GUID gives each test a folder of its
        /// own and no test sees another test's marker.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "aciconmenu-" + Guid.NewGuid().ToString("N"));
        private readonly string _program;
        private readonly string _marker;

        public ACIconMenuTest()
        {
            Directory.CreateDirectory(_dir);
            _program = Path.Combine(_dir, "launch.sh");
            _marker = Path.Combine(_dir, "launched");
            // The marker path is single-quoted so that a temp path with spaces still reaches touch
            // as one argument.
            File.WriteAllText(_program, "#!/bin/sh\ntouch '" + _marker + "'\n");
            // The tests start the script as a program, so it needs the execute bit, and
            // WaitForExit makes sure the bit is set before any test runs.
            System.Diagnostics.Process.Start("chmod", "+x " + _program).WaitForExit();
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static void Click(Control c)
        {
            // OnClick is protected, so reflection raises Click the way a user click would, without
            // moving the pointer; Invoke also reaches any override.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(c, new object[] { EventArgs.Empty });
        }

        private static ACPictureBox Button(ACIconMenu menu, int index)
        {
            // Searches nested controls too; Single fails the test when the name is missing or
            // found twice.
            return (ACPictureBox)menu.Controls.Find("iconPictureBox_" + index, true).Single();
        }

        [Fact]
        public void ClickingAnIcon_StartsItsProgram()
        {
            using (Form form = new Form())
            {
                var menu = new ACIconMenu { ButtonCount = 2, Width = 200 };
                // The second item has no path, so it fills the second button with an empty entry.
                menu.Items = new[] { new ACIconMenuInfo { FilePath = _program, Title = "起動" }, new ACIconMenuInfo() };
                form.Controls.Add(menu);
                form.Show();

                Assert.NotNull(Button(menu, 0).Image);
                Click(Button(menu, 0));
                // The script runs apart from the test, so this polls up to 100 times at 20 ms
                // each, about two seconds, before the check.
                for (int i = 0; i < 100 && !File.Exists(_marker); i++) System.Threading.Thread.Sleep(20);
                Assert.True(File.Exists(_marker));
            }
        }

        [Fact]
        public void FewerItemsThanButtons_LeaveTheOtherButtonsEmpty()
        {
            using (Form form = new Form())
            {
                var menu = new ACIconMenu { ButtonCount = 2 };
                form.Controls.Add(menu);
                form.Show();
                // Items is set after showing, with one item for two buttons; the asserts expect
                // the array read back to be padded to ButtonCount, with a null FilePath in the
                // extra entry.
                menu.Items = new[] { new ACIconMenuInfo { FilePath = _program, Title = "起動" } };
                Assert.Equal(2, menu.Items.Length);
                Assert.Null(menu[1].FilePath);
                Assert.NotNull(Button(menu, 0).Image);
            }
        }

        [Fact]
        public void EditDialog_WithTheFocusedIconPastItsItems_OpensOnTheFirstIcon()
        {
            using (var dialog = new ACIconMenuEditDialog())
            {
                // Index 2 lies past the single item, so the dialog is expected to fall back to
                // icon 0 and show that icon's path.
                dialog.DefaultFocusedIcon = 2;
                dialog.Items = new[] { new ACIconMenuInfo { FilePath = _program, Title = "起動" } };
                string shown = null;
                ModalDriver.Run(() => dialog.ShowDialog(), "ACIconMenuEditDialog", dlg =>
                {
                    shown = dlg.Controls.Find("filepathTextBox", true).Single().Text;
                    dlg.Close();
                });
                Assert.Equal(_program, shown);
            }
        }

        [Fact]
        public void AFolderItem_ShowsAnIcon()
        {
            using (Form form = new Form())
            {
                var menu = new ACIconMenu { ButtonCount = 1 };
                menu.Items = new[] { new ACIconMenuInfo { FilePath = _dir, Title = "フォルダ" } };
                form.Controls.Add(menu);
                form.Show();
                Assert.NotNull(Button(menu, 0).Image);
            }
        }

        [Fact]
        public void ClickingAnEmptyIcon_RegistersAFileThroughTheEditDialog()
        {
            using (Form form = new Form())
            {
                var menu = new ACIconMenu { ButtonCount = 2 };
                form.Controls.Add(menu);
                form.Show();
                int completed = 0;
                menu.EditCompleted += (s, e) => completed++;

                // Run takes a Func<T>, hence the lambda returning 0; the click opens the dialog
                // modally, so it must run inside Run for the timer to reach the dialog.
                ModalDriver.Run(() => { Click(Button(menu, 1)); return 0; }, "ACIconMenuEditDialog", dlg =>
                {
                    dlg.Controls.Find("filepathTextBox", true).Single().Text = _program;
                    dlg.Controls.Find("titleTextBox", true).Single().Text = "新しい項目";
                    ((Button)dlg.Controls.Find("okButton", true).Single()).PerformClick();
                    ((Button)dlg.Controls.Find("closeButton", true).Single()).PerformClick();
                });

                // EditCompleted fires once, and only the clicked button 1 receives the new item.
                Assert.Equal(1, completed);
                Assert.Null(menu[0].FilePath);
                Assert.Equal(_program, menu[1].FilePath);
                Assert.Equal("新しい項目", menu[1].Title);
                Assert.NotNull(Button(menu, 1).Image);
            }
        }

        [Fact]
        public void ClosingTheEditDialogWithoutOk_KeepsTheItems()
        {
            using (Form form = new Form())
            {
                var menu = new ACIconMenu { ButtonCount = 1 };
                form.Controls.Add(menu);
                form.Show();
                ModalDriver.Run(() => { Click(Button(menu, 0)); return 0; }, "ACIconMenuEditDialog", dlg =>
                {
                    dlg.Controls.Find("filepathTextBox", true).Single().Text = _program;
                    // The dialog is closed without pressing OK, so the typed path is expected to
                    // be discarded.
                    dlg.Close();
                });
                Assert.Null(menu[0].FilePath);
            }
        }
    }
}
