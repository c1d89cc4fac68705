/*
 * Tests the SELROTEC text boxes, combo box and document classes. Host places controls top to
 * bottom on an 800 by 600 form at the screen origin. It either shows the form modelessly, where
 * assigning Text is checked directly, or runs it modally with a timer that performs one step every
 * 300 ms; those steps press real keys through xdotool, so the keys reach the modal loop. OnDialog
 * guards against unexpected modal windows by closing them after about two seconds. The document
 * tests need no form and call the formatting classes directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Windows.Forms;
using Xunit;

namespace SELROTEC.Tests.WindowsForms
{
    /// <summary>Hosting helpers shared by the Windows Forms tests.</summary>
    internal static class Host
    {
        /// <summary>
        /// The form is shown and its messages pumped before returning, so control handles exist
        /// when a test sets properties.
        /// </summary>
        internal static Form Show(params Control[] controls)
        {
            Form f = Create(controls);
            f.Show();
            Pump();
            return f;
        }

        private static Form Create(Control[] controls)
        {
            Form f = new Form();
            f.StartPosition = FormStartPosition.Manual;
            f.Location = new Point(0, 0);
            f.Size = new Size(800, 600);
            // Each control is placed 4 pixels below the previous one, in argument order.
            int top = 0;
            foreach (Control c in controls)
            {
                c.Top = top;
                top += c.Height + 4;
                f.Controls.Add(c);
            }
            return f;
        }

        internal static void Pump()
        {
            // Five passes of DoEvents give messages posted during earlier passes a chance to run
            // too.
            for (int i = 0; i < 5; i++) Application.DoEvents();
        }

        /// <summary>Texts of unexpected modal windows (such as message boxes) closed by the guard.</summary>
        internal static readonly System.Collections.Generic.List<string> Closed = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Runs action on the first open form of the given type once it is shown (a modal dialog); a form of that
        /// type still open two seconds later is recorded in Closed and closed, so a test never hangs. The guard
        /// lives until it is disposed: wrap the action it guards in using.
        /// </summary>
        internal static IDisposable OnDialog(string typeName, Action<Form> action)
        {
            // This timer ticks on the UI thread, so it keeps firing while a modal dialog's loop is
            // running.
            Timer t = new Timer { Interval = 100 };
            int ticks = 0;
            bool done = false;
            t.Tick += delegate
            {
                // ticks counts 100 ms ticks since the start, or since the action ran; after 20
                // ticks, about two seconds, polling stops and any modal form of that type still
                // open is closed.
                ticks++;
                foreach (Form open in Application.OpenForms)
                {
                    if (!done && open.GetType().Name == typeName && open.Visible)
                    {
                        // done keeps the action from running a second time; ticks is reset so the
                        // two seconds count from when the action ran.
                        done = true;
                        ticks = 0;
                        action(open);
                        return;
                    }
                }
                if (ticks < 20) return;
                t.Stop();
                // The forms are copied to an ArrayList first, because closing a form removes it
                // from Application.OpenForms during the loop.
                foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
                {
                    if (open.Modal && open.GetType().Name == typeName)
                    {
                        string text = open.Text;
                        // The form's private string fields are appended to its title, so the
                        // recorded entry shows what the window held.
                        foreach (System.Reflection.FieldInfo fi in open.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
                            if (fi.FieldType == typeof(string)) text += "|" + fi.GetValue(open);
                        Closed.Add(open.GetType().Name + ":" + text);
                        open.Close();
                    }
                }
            };
            t.Start();
            // The timer itself is the returned IDisposable; disposing it ends the polling.
            return t;
        }

        /// <summary>
        /// Shows a form holding the controls modally, as the program shows its forms, runs one step every 300 ms
        /// (so the keys a step presses are handled by the modal loop, which gives them to ProcessCmdKey and
        /// ProcessDialogKey), then closes it.
        /// </summary>
        internal static void RunModal(Control[] controls, params Action[] steps)
        {
            using (Form f = Create(controls))
            using (Timer t = new Timer { Interval = 300 })
            {
                int next = 0;
                t.Tick += delegate
                {
                    // Each tick runs the next step, and the tick after the last step closes the
                    // form, so with n steps the form closes after n+1 ticks, about (n+1)×300 ms.
                    if (next < steps.Length) steps[next++]();
                    else f.Close();
                };
                // The timer starts only once the form is shown, so the first step never runs
                // before the form exists on screen.
                f.Shown += delegate { t.Start(); };
                f.ShowDialog();
            }
        }

        /// <summary>Focuses the control and presses the keys for real (xdotool key names) with the pointer over it.</summary>
        internal static void Press(Control c, string keys)
        {
            // Focus moves first so that the pressed keys go to this control.
            c.Focus();
            SELROTEC.Tests.ACWindowsForms.ModalDriver.Xdotool(c, "key " + keys);
        }
    }

    public class TextInputTest
    {
        [Fact]
        public void TextBox_ByteLimit_RejectsChangeThatGoesOver()
        {
            // MaxDispLimit counts a wide character as two: aあ is 3, aあいb would be 6 and abcd is 4,
            // against a limit of 4.
            SSTextBox box = new SSTextBox { MaxDispLimit = 4 };
            using (Form f = Host.Show(box))
            {
                box.Text = "aあ";
                Assert.Equal("aあ", box.Text);
                box.Text = "aあいb";
                // An over-limit assignment leaves the old text in place rather than cutting the
                // new text.
                Assert.Equal("aあ", box.Text);
                box.Text = "abcd";
                Assert.Equal("abcd", box.Text);
            }
        }

        [Fact]
        public void TextBox_CtrlV_PastesWhatTheLimitsLetIn()
        {
            SSTextBox bytes = new SSTextBox { MaxDispLimit = 10, Width = 300 };
            SSTextBox lines = new SSTextBox { Multiline = true, MaxLines = 2, MaxLineDispLimit = 10, Width = 300, Height = 60 };
            SSTextBox plain = new SSTextBox { Width = 300 };
            string thirty = "abcdefghijklmnopqrstuvwxyz0123";
            var pasted = new System.Collections.Generic.List<string>();
            Host.RunModal(new Control[] { bytes, lines, plain },
                () => { Clipboard.SetText("abcdefghijklmnop"); Host.Press(bytes, "ctrl+v"); },
                () => { pasted.Add(bytes.Text); bytes.Text = ""; Clipboard.SetText("あいうえおかきくけこ"); Host.Press(bytes, "shift+Insert"); },
                () => { pasted.Add(bytes.Text); Clipboard.SetText(thirty); Host.Press(lines, "ctrl+v"); },
                () => { pasted.Add(lines.Text); Host.Press(plain, "ctrl+v"); },
                () => pasted.Add(plain.Text));
            // Sixteen letters are cut to the 10-byte limit, ten wide kana to five of them, thirty
            // characters in the two-line box to two lines of ten with no break added, and the box
            // without limits takes all thirty.
            Assert.Equal(new[] { "abcdefghij", "あいうえお", thirty.Substring(0, 20), thirty }, pasted);
        }

        [Fact]
        public void TextBox_LeavingWithMoreLinesThanMaxLines_IsRefused()
        {
            SSTextBox box = new SSTextBox { Multiline = true, MaxLines = 2, MaxLineDispLimit = 10, Width = 300, Height = 60 };
            SSTextBox next = new SSTextBox();
            bool stayed = false, left = false;
            Host.RunModal(new Control[] { box, next },
                () => { box.Text = "a\r\nb\r\nc"; Host.Press(box, "Tab"); },
                () => { stayed = box.Focused; box.Text = "a\r\nb"; Host.Press(box, "Tab"); },
                () => left = next.Focused);
            // With three lines Tab leaves focus in the box; after the text is cut to two lines,
            // Tab moves on.
            Assert.True(stayed);
            Assert.True(left);
        }

        [Fact]
        public void TextBox_GetVirtualLines_AnswersTheWrappedLines()
        {
            SSTextBox box = new SSTextBox { Multiline = true, Width = 80, Height = 100 };
            using (Form f = Host.Show(box))
            {
                box.Text = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMN";
                string[] lines = box.GetVirtualLines();
                Assert.True(lines.Length > 1);
                // Wrapping adds no characters: the wrapped lines joined back together equal the
                // text.
                Assert.Equal(box.Text, string.Concat(lines));
            }
        }

        [Fact]
        public void ComboBox_NumberKey_SelectsAndCommits()
        {
            SSComboBox combo = new SSComboBox { NumberSelect = true, DropDownStyle = ComboBoxStyle.DropDownList };
            combo.Items.AddRange(new object[] { "零", "一", "二", "三" });
            int committed = 0;
            combo.SelectionChangeCommitted += delegate { committed++; };
            // Pressing 2 picks the item at index 2, and the empty second step leaves a tick for
            // the key to be handled before the form closes.
            Host.RunModal(new Control[] { combo }, () => Host.Press(combo, "2"), () => { });
            Assert.Equal("二", combo.SelectedItem);
            // The key press must raise exactly one commit event.
            Assert.Equal(1, committed);
        }

        [Fact]
        public void HankakuZenkakuKana_FilterAndConvert()
        {
            SSHankakuTextBox han = new SSHankakuTextBox();
            SSZenkakuTextBox zen = new SSZenkakuTextBox();
            SSKanaTextBox kana = new SSKanaTextBox();
            using (Form f = Host.Show(han, zen, kana))
            {
                han.Text = "aあ1ｱ";
                // Without KanaEnabled both the wide character and the half-width kana are dropped;
                // with it, the half-width kana is kept.
                Assert.Equal("a1", han.Text);
                han.KanaEnabled = true;
                han.Text = "aあ1ｱ";
                Assert.Equal("a1ｱ", han.Text);
                zen.Text = "ab1";
                Assert.Equal("ａｂ１", zen.Text);
                kana.Text = "ｶﾞあ";
                // The half-width kana and its voicing mark are kept as they are, and the hiragana
                // is dropped.
                Assert.Equal("ｶﾞ", kana.Text);
                kana.KanaMode = SSKatakana.Full;
                kana.Text = "ｶｷき漢";
                // In Full mode, half-width kana and hiragana become full-width katakana, and the
                // kanji is dropped.
                Assert.Equal("カキキ", kana.Text);
            }
        }

        [Fact]
        public void NumTextBox_FormatsValuesAndRejectsTooManyDigits()
        {
            SSNumTextBox num = new SSNumTextBox { MaxIntLength = 5, MaxDecLength = 2, ThousandsSeparator = true };
            using (Form f = Host.Show(num))
            {
                num.SetValue(1234.5m);
                // The decimal part is shown without padding until DecFormat is changed.
                Assert.Equal("1,234.5", num.Text);
                Assert.Equal(1234.5m, num.DecimalValue());
                num.DecFormat = SSSyousuuFormat.ZeroZume;
                Assert.Equal("1,234.50", num.Text);
                ((TextBox)num).Text = "123456";
                // Six integer digits exceed MaxIntLength 5, so the earlier text stays.
                Assert.Equal("1,234.50", num.Text);
                ((TextBox)num).Text = "-98765";
                Assert.Equal(-98765, num.IntValue());
                num.NegativeValueEnable = false;
                num.SetValue(-3);
                // With negatives disabled, -3 is shown as 3, with ZeroZume's two decimal places.
                Assert.Equal("3.00", num.Text);
            }
        }

        [Fact]
        public void NumberDocument_TypingPadsAndGroupsTheIntegerPart()
        {
            SSNumberDocument doc = new SSNumberDocument { MaxIntLength = 4, IntFormat = SSSeisuuFormat.ZeroZume };
            // ZeroZume pads the integer part with zeros to MaxIntLength 4: 12 becomes 0012, 00123
            // fits once its leading zeros go, and 12345 has five digits, so the previous 0123
            // stays.
            Assert.Equal("0012", doc.TextChange("12"));
            Assert.Equal("0123", doc.TextChange("00123"));
            Assert.Equal("0123", doc.TextChange("12345"));
            Assert.Equal("0000", doc.EditText("0"));
            doc.ThousandsSeparator = true;
            doc.ZeroToEmpty = true;
            // The format has positive, negative and zero sections; with ZeroToEmpty the zero
            // section is an empty quoted text, so zero shows as nothing.
            Assert.Equal("#,0000;-#,0000;''", doc.Format);
            Assert.Equal("", doc.EditText("0"));
            Assert.Equal("1,234", doc.TextChange("1234"));
            Assert.Equal(1234, doc.LongValue("1,234"));
            // Text that is not a number reads as 0.
            Assert.Equal(0, doc.LongValue("abc"));
        }

        [Fact]
        public void PlainDocument_CutOverTruncatesInsteadOfRejecting()
        {
            SSPlainDocument doc = new SSPlainDocument { DispLimit = 5 };
            // With a 5-byte limit, abあい is 6 bytes and is cut to abあ, which is 4, because adding い
            // would reach 6.
            Assert.Equal("abあ", doc.TextChange("abあい"));
            doc.IsCutOver = false;
            // With IsCutOver false, the same input again gives abあ, which is also the text left by
            // the previous call.
            Assert.Equal("abあ", doc.TextChange("abあい"));
            Assert.Equal("x", doc.TextChange("x"));
        }
    }
}
