/*
 * Exercises the SS controls and helpers on live forms shown by Host.Show and disposed by the using
 * blocks. Behaviour is checked through events and properties, or by drawing into bitmaps with
 * DrawToBitmap or DrawControl and counting pixels whose red channel is below 128. Logging depends
 * on whether the log folder exists, so that test creates the folder and deletes it again. The
 * window test shows a form of its own and finds it through enumeration.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Util;
using SELROTEC.ACLibrary.Windows.Forms;
using Xunit;

namespace SELROTEC.Tests.WindowsForms
{
    public class BarsAndPanelsTest
    {
        [Fact]
        public void FunctionBar_ButtonsAndFunctionKeysRaiseButtonClick()
        {
            // There are five buttons, so the F6 press below falls outside them.
            SSFunctionBar bar = new SSFunctionBar { ButtonCount = 5, Width = 600 };
            int clicked = 0;
            // The handler keeps the last ButtonNo, so each action is checked by the number it
            // reports.
            bar.ButtonClick += delegate (object s, SSFunctionClickEventArgs e) { clicked = e.ButtonNo; };
            using (Form f = Host.Show(bar))
            {
                bar.SetButtonText(2, "登録");
                bar.SetButtonText(3, "検索");
                Assert.Equal("検索", bar.GetButtonText(3));
                bar.PerformClick(2);
                Assert.Equal(2, clicked);

                KeyEventArgs key = new KeyEventArgs(Keys.F3);
                // F3 maps to button 3; the args are passed by ref so the bar can set Handled.
                Assert.True(bar.ProcessFunctionKey(ref key));
                Assert.Equal(3, clicked);
                Assert.True(key.Handled);

                KeyEventArgs shifted = new KeyEventArgs(Keys.F4 | Keys.Shift);
                // Shift plus F4 and a key past ButtonCount are both left unhandled.
                Assert.False(bar.ProcessFunctionKey(ref shifted));
                KeyEventArgs beyond = new KeyEventArgs(Keys.F6);
                Assert.False(bar.ProcessFunctionKey(ref beyond));
            }
        }

        [Fact]
        public void MessageBar_ShowsTextWithIcon()
        {
            SSMessageBar bar = new SSMessageBar { Width = 400, Height = 50, Text = "入力してください。", ImageType = SSMessageBarImageType.Information };
            using (Form f = Host.Show(bar))
            {
                bar.ShowDrillDown = true;
                bar.ImageSizeMode = SSMessageBarImageSizeMode.ScaleByFont;
                // Refresh and DrawToBitmap run the paint path with the drill-down and the
                // font-scaled icon. Only Lines is asserted, so this part fails only if painting
                // throws.
                bar.Refresh();
                using (Bitmap bmp = new Bitmap(bar.Width, bar.Height))
                {
                    bar.DrawToBitmap(bmp, new Rectangle(Point.Empty, bar.Size));
                }
                Assert.Equal(new[] { "入力してください。" }, bar.Lines);
            }
        }

        [Fact]
        public void ShapePanel_DrawsShapeWithinTheMargin()
        {
            SSShapePanel panel = new SSShapePanel { Size = new Size(60, 40), Shape = SSShapeType.HLine, BackColor = Color.White };
            panel.ShapePen.Color = Color.Black;
            // The scan below counts x from 9 to 50 as inside, which leaves one pixel of slack
            // beyond the 10-pixel margins on each side of the 60-pixel width.
            panel.DrawMargin = new SSShapeDrawMargin(10, 0, 10, 0);
            using (Form f = Host.Show(panel))
            using (Bitmap bmp = new Bitmap(60, 40))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    // DrawControl paints into the given Graphics instead of the screen, so the
                    // result can be read back from the bitmap, which was cleared to white first.
                    panel.DrawControl(g, new Rectangle(0, 0, 60, 40), true);
                }
                int dark = 0, outside = 0;
                for (int x = 0; x < 60; x++)
                    for (int y = 0; y < 40; y++)
                        if (bmp.GetPixel(x, y).R < 128) { dark++; if (x < 9 || x > 50) outside++; }
                Assert.True(dark > 0);
                Assert.Equal(0, outside);
            }
        }

        [Fact]
        public void DrawControl_PaintsTheBackgroundImageOverTheBackColor()
        {
            using (Bitmap red = new Bitmap(4, 4))
            {
                using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
                // A 4 by 4 red image sits over a white back colour. Left is 20, yet the probes at
                // (5, 5) and (50, 35) must be red, so the image covers the whole area in the
                // panel's own coordinates.
                SSShapePanel panel = new SSShapePanel { Size = new Size(60, 40), Shape = SSShapeType.HLine, BackColor = Color.White, BackgroundImage = red, Left = 20 };
                using (Form f = Host.Show(panel))
                using (Bitmap bmp = new Bitmap(60, 40))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        panel.DrawControl(g, new Rectangle(0, 0, 60, 40), true);
                    }
                    Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(5, 5).ToArgb());
                    Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(50, 35).ToArgb());
                }
            }
        }

        [Fact]
        public void ShapeConverters_RoundTripThroughText()
        {
            SSShapeDrawMargin margin = new SSShapeDrawMargin(1, 2, 3, 4);
            TypeConverter conv = TypeDescriptor.GetConverter(margin);
            Assert.Equal("1,2,3,4", margin.ToString());
            // The text converts back to an equal margin, and NotEqual shows that the last value
            // takes part in equality.
            Assert.Equal(margin, conv.ConvertFrom("1,2,3,4"));
            Assert.NotEqual(margin, new SSShapeDrawMargin(1, 2, 3, 5));

            // Five comma-separated fields; only Height, the first, and IsDrawEnd are checked.
            SSShapeArrow arrow = (SSShapeArrow)TypeDescriptor.GetConverter(typeof(SSShapeArrow)).ConvertFrom("8,6,True,False,True");
            Assert.Equal(8, arrow.Height);
            Assert.True(arrow.IsDrawEnd);
            SSPen pen = new SSPen { Width = 3, Color = Color.Red };
            TypeConverter penConv = TypeDescriptor.GetConverter(pen);
            // Text from the pen converts to a pen and back to the same text that ToString gives.
            Assert.Equal(pen.ToString(), penConv.ConvertTo(penConv.ConvertFrom(penConv.ConvertToString(pen)), typeof(string)));
        }

        [Fact]
        public void DisplayOnly_PassesThroughContainersAndKeepsDirectSettings()
        {
            SSTextBox inner = new SSTextBox();
            SSCheckBox direct = new SSCheckBox();
            SSGroupBox group = new SSGroupBox();
            group.Controls.Add(inner);
            SSPanel panel = new SSPanel { Size = new Size(300, 200) };
            panel.Controls.Add(group);
            panel.Controls.Add(direct);
            using (Form f = Host.Show(panel))
            {
                direct.DisplayOnly = true;
                // Setting the panel passes DisplayOnly down through the group box to the nested
                // text box.
                panel.DisplayOnly = true;
                Assert.True(group.DisplayOnly);
                Assert.True(inner.DisplayOnly);
                panel.DisplayOnly = false;
                Assert.False(inner.DisplayOnly);
                // Clearing the panel clears what it passed down, but the check box keeps the
                // setting it was given directly.
                Assert.True(direct.DisplayOnly);
            }
        }

        [Fact]
        public void OperationLog_WritesControlEventsWhileTheLogFolderExists()
        {
            // The path is read before the folder exists. Logging follows the folder's presence: it
            // is off before the folder is created and on after.
            string folder = InternalLogCollector.LogFolder;
            SSFunctionBar bar = new SSFunctionBar { ButtonCount = 2, Name = "functionBar" };
            using (Form f = Host.Show(bar))
            {
                f.Text = "ログ画面";
                bar.SetButtonText(1, "終了");
                bar.SetButtonText(2, "登録");
                Assert.False(InternalLogCollector.IsLogCollecting);
                // This click happens while logging is off, so the log later holds only the second
                // click.
                bar.PerformClick(1);
                Directory.CreateDirectory(folder);
                try
                {
                    Assert.True(InternalLogCollector.IsLogCollecting);
                    bar.PerformClick(2);
                    string[] files = Directory.GetFiles(folder);
                    Assert.Single(files);
                    string[] lines = File.ReadAllLines(files[0]);
                    Assert.Single(lines);
                    string[] fields = lines[0].Split('\t');
                    // Lines are tab-separated; field 0 is not checked, and fields 1 to 6 give the
                    // event, the owner kind, the form title, the control type, the control name
                    // and the button number.
                    Assert.Equal(new[] { "ButtonClick", "Form", "ログ画面", "SSFunctionBar", "functionBar", "ButtonNo=2" }, new[] { fields[1], fields[2], fields[3], fields[4], fields[5], fields[6] });
                }
                finally
                {
                    // Deleted in finally so that later tests find logging off again.
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void WindowUtilities_FindTheProgramsOwnFormAndItsControls()
        {
            // No window of that class exists here, so zero comes back; null and empty class names
            // throw.
            Assert.Equal(IntPtr.Zero, SSWinAPI.FindWindow("Notepad", null));
            Assert.Throws<ArgumentNullException>(() => SSWinAPI.FindWindow(null, null));
            Assert.Throws<ArgumentException>(() => SSWinAPI.FindWindow("", null));
            SSButton button = new SSButton { Text = "登録" };
            Panel panel = new Panel();
            SSButton nested = new SSButton { Text = "内側" };
            panel.Controls.Add(nested);
            Form f = Host.Show(button, panel);
            f.Text = "窓の検索";
            Host.Pump();
            string className = null, buttonText = null, nestedText = null;
            SSEnumWindows enumWindows = new SSEnumWindows();
            enumWindows.Found += delegate (object s, SSEnumWindowsEventArgs e)
            {
                // The class name is taken only from the form with this title, for the FindWindow
                // check below.
                if (e.Handle == f.Handle && e.WindowText == "窓の検索") className = e.ClassName;
                if (e.Handle == button.Handle) buttonText = e.WindowText;
                if (e.Handle == nested.Handle) nestedText = e.WindowText;
            };
            Assert.True(enumWindows.ExecuteEnumWindows());
            Assert.True(enumWindows.ExecuteEnumChildWindows(f.Handle));
            Assert.Equal("登録", buttonText);
            // The button inside the panel is a grandchild of the form, and child enumeration does
            // not report it.
            Assert.Null(nestedText);
            // A second handler cancels at once; enumeration still reports success and leaves
            // ErrorMessage null.
            enumWindows.Found += delegate (object s, SSEnumWindowsEventArgs e) { e.Cancel = true; };
            Assert.True(enumWindows.ExecuteEnumWindows());
            Assert.Null(enumWindows.ErrorMessage);
            Assert.Equal(f.Handle, SSWinAPI.FindWindow(className, "窓の検索"));
            Assert.True(SSWinAPI.SetForgroundWindowEx(f.Handle));
            // The handle is read before Close, which disposes the shown form; afterwards the saved
            // value names a window that no longer exists.
            IntPtr closed = f.Handle;
            f.Close();
            Host.Pump();
            Assert.False(SSWinAPI.SetForgroundWindowEx(closed));
        }

        [Fact]
        public void SSLabel_DrawsItsText()
        {
            SSLabel label = new SSLabel { Text = "ラベル", AutoSize = false, Size = new Size(120, 30), BackColor = Color.White, ForeColor = Color.Black };
            using (Form f = Host.Show(label))
            using (Bitmap bitmap = new Bitmap(label.Width, label.Height))
            {
                label.DrawToBitmap(bitmap, new Rectangle(Point.Empty, label.Size));
                int ink = 0;
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).R < 128) ink++;
                // More than 20 dark pixels in black on white show that the text itself was drawn,
                // not just the background.
                Assert.True(ink > 20);
            }
        }

        [Fact]
        public void DriveComboBox_ListsAndSelectsTheRootDrive()
        {
            SSDriveComboBox combo = new SSDriveComboBox();
            using (Form f = Host.Show(combo))
            {
                f.Refresh();
                // The list holds "/" and has it selected, so the root is offered as a drive.
                Assert.True(combo.Items.Contains("/"));
                Assert.Equal('/', combo.SelectedDrive);
            }
        }

        [Fact]
        public void ThinWrappers_HostOnAForm()
        {
            Control[] controls = {
                new SSLabel { Text = "ラベル" }, new SSLinkLabel(), new SSPictureBox(), new SSButton(), new SSRadioButton(),
                new SSComboBox(), new SSListBox(), new SSCheckedListBox(), new SSListView(), new SSTreeView(), new SSTabControl(),
                new SSRichTextBox(), new SSMaskedTextBox(), new SSDomainUpDown(), new SSNumericUpDown(), new SSTrackBar(),
                new SSHScrollBar(), new SSVScrollBar(), new SSDateTimePicker(), new SSMonthCalendar(), new SSSplitContainer(),
                new SSStatusStrip(), new SSToolStrip(), new SSMenuStrip(), new SSFlowLayoutPanel(), new SSTableLayoutPanel(),
                new SSAviAnimate(), new SSDriveComboBox(), new SSInputYubinNo(), new SSPropertyGrid() };
            using (Form f = Host.Show(controls))
            {
                f.Refresh();
                // Each control must have a handle after the form's Refresh, which means each one
                // was created on the form without throwing.
                Assert.All(controls, c => Assert.True(c.IsHandleCreated));
            }
        }
    }
}
