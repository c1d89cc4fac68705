/*
 * Exercises the AC Windows Forms controls on live forms: every exported AC control type is created
 * and painted on one form, linked text boxes are checked for how text that is set, typed or pasted
 * flows from box to box, a picture button is checked for which image it draws in each state, and
 * the postal-code input's protected dialogs are answered button by button. Protected event
 * handlers are reached through reflection by Invoke. Modal dialogs are driven by ModalDriver and
 * Host, which are given the call that opens the dialog and the steps to run while it is up.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.Windows.Forms;
using Xunit;

namespace SELROTEC.Tests.ACWindowsForms
{
    public class ACControlsTest
    {
        /// <summary>
        /// Calls a non-public instance handler by name, picking the overload whose single parameter
        /// type is exactly the runtime type of e; if no such method exists, GetMethod returns null
        /// and the call fails with NullReferenceException.
        /// </summary>
        private static void Invoke(Control c, string method, EventArgs e)
        {
            c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        [Fact]
        public void Wrappers_ShowOnAForm()
        {
            using (Form form = new Form { Size = new Size(800, 600) })
            {
                // Form and ToolStripDropDown types are left out because they are top-level windows
                // that cannot be added to another form's Controls; types without a public
                // parameterless constructor are left out because Activator.CreateInstance needs
                // one.
                Type[] types = typeof(ACButton).Assembly.GetExportedTypes()
                    .Where(t => t.Name.StartsWith("AC") && typeof(Control).IsAssignableFrom(t) && !typeof(Form).IsAssignableFrom(t) && !typeof(ToolStripDropDown).IsAssignableFrom(t)
                                && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                    .ToArray();
                // Guards against the filter matching almost nothing, which would let the test pass
                // without exercising the controls.
                Assert.True(types.Length > 30);
                int top = 0;
                foreach (Type t in types)
                {
                    var c = (Control)Activator.CreateInstance(t);
                    // Each control is placed 5 pixels below the previous one; the test only needs
                    // every control to create its handle and paint without throwing.
                    c.Top = top;
                    top += 5;
                    form.Controls.Add(c);
                }
                // Show, DoEvents and Refresh make the form create the child handles and process
                // the pending paint messages.
                form.Show();
                Application.DoEvents();
                form.Refresh();
            }
        }

        /// <summary>Three linked boxes of the given characters a line (0: no limit).</summary>
        private static ACTextBox[] NewLinkEdit(int lineMaxLength, out ACLinkEdit link)
        {
            // LineMaxLength 5 is the per-box character limit used by ShowLinkEdit; 0 leaves the
            // boxes unlimited, as the paste test needs for its second group.
            link = new ACLinkEdit { LineMaxLength = lineMaxLength, Width = 200, Height = 90 };
            // TabIndex sets the order in which text is expected to flow, from box 0 to box 2.
            var boxes = Enumerable.Range(0, 3).Select(i => new ACTextBox { TabIndex = i, Top = i * 30 }).ToArray();
            link.Controls.AddRange(boxes);
            return boxes;
        }

        /// <summary>Shows three linked boxes of 5 characters a line on the form.</summary>
        private static ACTextBox[] ShowLinkEdit(Form form, out ACLinkEdit link)
        {
            ACTextBox[] boxes = NewLinkEdit(5, out link);
            form.Controls.Add(link);
            form.Show();
            return boxes;
        }

        [Fact]
        public void LinkEdit_TextBeyondALineFlowsIntoTheNextBox()
        {
            using (Form form = new Form())
            {
                ACLinkEdit link;
                ACTextBox[] boxes = ShowLinkEdit(form, out link);

                Assert.Equal(3, link.TextBoxCount);
                // Eight characters with a limit of 5: the first five stay, the other three move to
                // box 1, and box 2 stays empty.
                boxes[0].Text = "あいうえおかきく";
                Assert.Equal(new[] { "あいうえお", "かきく", "" }, boxes.Select(b => b.Text).ToArray());

                // With LineMaxDispLimit 6, the expected split matches counting each of these kana
                // as two and each ASCII letter as one: あいう is 6, えおab is 2+2+1+1, and cdefgh is 6.
                // The combined text of all the boxes is reflowed, not just the box that was set.
                link.LineMaxDispLimit = 6;
                boxes[1].Text = "abcdefgh";
                Assert.Equal(new[] { "あいう", "えおab", "cdefgh" }, boxes.Select(b => b.Text).ToArray());
            }
        }

        [Fact]
        public void LinkEdit_KeysTypedPastALineGoOnInTheNextBox()
        {
            using (Form form = new Form())
            {
                ACTextBox[] boxes = ShowLinkEdit(form, out _);

                // Twelve typed keys with a limit of 5 give 5, 5 and 2 characters, and the caret
                // follows the text into the last box at position 2.
                ModalDriver.Type(boxes[0], "abcdefghijkl");
                Assert.Equal(new[] { "abcde", "fghij", "kl" }, boxes.Select(b => b.Text).ToArray());
                Assert.True(boxes[2].Focused);
                Assert.Equal(2, boxes[2].SelectionStart);
            }
        }

        [Fact]
        public void LinkEdit_CtrlV_FlowsThroughTheLimitedBoxes()
        {
            ACLinkEdit limited, unlimited;
            ACTextBox[] boxes = NewLinkEdit(5, out limited);
            ACTextBox[] plain = NewLinkEdit(0, out unlimited);
            Func<ACTextBox[], string> texts = b => string.Join("|", b.Select(x => x.Text));
            var seen = new System.Collections.Generic.List<string>();
            // Each step records the result of the paste made by the step before it, then clears
            // the boxes and pastes again, so results do not pile up.
            SELROTEC.Tests.WindowsForms.Host.RunModal(new Control[] { limited, unlimited },
                () => { Clipboard.SetText("1234567890AB"); SELROTEC.Tests.WindowsForms.Host.Press(boxes[0], "ctrl+v"); },
                () =>
                {
                    seen.Add(texts(boxes) + (boxes[2].Focused ? " caret " + boxes[2].SelectionStart : ""));
                    foreach (ACTextBox b in boxes) b.Text = "";
                    // Twenty characters go into three boxes of 5: only the first 15 are expected
                    // to remain, so the rest is dropped.
                    Clipboard.SetText("ABCDEFGHIJKLMNOPQRST");
                    SELROTEC.Tests.WindowsForms.Host.Press(boxes[0], "ctrl+v");
                },
                () => { seen.Add(texts(boxes)); Clipboard.SetText("1234567890AB"); SELROTEC.Tests.WindowsForms.Host.Press(plain[0], "ctrl+v"); },
                () => seen.Add(texts(plain)));
            // The unlimited group keeps all 12 characters in its first box and leaves the other
            // two empty.
            Assert.Equal(new[] { "12345|67890|AB caret 2", "ABCDE|FGHIJ|KLMNO", "1234567890AB||" }, seen);
        }

        [Fact]
        public void PictureButton_DrawsTheImageOfItsState()
        {
            using (Form form = new Form())
            using (var normal = Solid(Color.Red))
            using (var pressed = Solid(Color.Blue))
            using (var disabled = Solid(Color.Lime))
            using (var surface = new Bitmap(40, 20))
            {
                var button = new ACPictureButton { BackgroundImage = normal, PressedImage = pressed, DisabledImage = disabled, Size = new Size(40, 20) };
                form.Controls.Add(button);
                form.Show();

                // Paints into an offscreen bitmap by calling OnPaint directly, then samples the
                // centre pixel, which lies inside the button's 40 by 20 client area.
                Func<Color> paint = () =>
                {
                    using (Graphics g = Graphics.FromImage(surface))
                    {
                        Invoke(button, "OnPaint", new PaintEventArgs(g, button.ClientRectangle));
                    }
                    return surface.GetPixel(20, 10);
                };

                // Colours are compared with ToArgb because Color equality also compares names, and
                // GetPixel returns an unnamed colour.
                Assert.Equal(Color.Red.ToArgb(), paint().ToArgb());
                Invoke(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal(Color.Blue.ToArgb(), paint().ToArgb());
                Invoke(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal(Color.Red.ToArgb(), paint().ToArgb());
                // A disabled button shows the disabled image.
                button.Enabled = false;
                Assert.Equal(Color.Lime.ToArgb(), paint().ToArgb());
            }
        }

        private static Bitmap Solid(Color color)
        {
            var b = new Bitmap(8, 8);
            using (Graphics g = Graphics.FromImage(b)) g.Clear(color);
            return b;
        }

        /// <summary>
        /// Subclass that exposes the postal-code control's protected dialog methods so the test can
        /// call them directly.
        /// </summary>
        private sealed class YubinNoProbe : ACInputYubinNo
        {
            public DialogResult Warning() { return ShowWarningDialog("変換できません。"); }
            public DialogResult Change() { return ShowChangeConfirmaDialog("住所を変更しますか？"); }
            public DialogResult Reverse() { return ShowReverseChangeConfirmaDialog("郵便番号を変換できません。"); }
        }

        /// <summary>
        /// Opens the dialog through ask and records the captions of its ACButtons, ordered from
        /// left to right. It then clicks the button whose text equals button and returns what ask
        /// returned.
        /// </summary>
        private static DialogResult Answer(Func<DialogResult> ask, string button, out string[] buttons)
        {
            string[] shown = null;
            DialogResult result = ModalDriver.Run(ask, "ACMessageDialogForm", f =>
            {
                shown = ModalDriver.All<ACButton>(f).OrderBy(b => b.Left).Select(b => b.Text).ToArray();
                ModalDriver.All<ACButton>(f).Single(b => b.Text == button).PerformClick();
            });
            buttons = shown;
            return result;
        }

        [Fact]
        public void InputYubinNo_AsksThroughTheMessageDialog()
        {
            using (var probe = new YubinNoProbe())
            {
                string[] buttons;
                // The warning dialog offers two buttons, and choosing the second gives No.
                Assert.Equal(DialogResult.No, Answer(probe.Warning, "いいえ(&N)", out buttons));
                Assert.Equal(new[] { "はい(&Y)", "いいえ(&N)" }, buttons);

                // The change confirmation adds a third button, which maps to Retry; the same
                // dialog gives Yes for its first button.
                Assert.Equal(DialogResult.Retry, Answer(probe.Change, "再入力(&R)", out buttons));
                Assert.Equal(new[] { "はい(&Y)", "いいえ(&N)", "再入力(&R)" }, buttons);
                Assert.Equal(DialogResult.Yes, Answer(probe.Change, "はい(&Y)", out buttons));

                // The reverse confirmation has no No button, only the first and the Retry
                // captions.
                Assert.Equal(DialogResult.Retry, Answer(probe.Reverse, "再入力(&R)", out buttons));
                Assert.Equal(new[] { "はい(&Y)", "再入力(&R)" }, buttons);
            }
        }
    }
}
