/*
 * These tests change settings on the shared SSFormControl.FormControl instance through
 * ShowFontSizeChangeDialog and check the form passed to it. ChooseInDialog shows a WorkForm and
 * arms FormDriver.WhenShown for the form named ACFontSizeChangeDialog. It then opens the dialog,
 * clicks one radio button and one close button, and runs the test's check. Its finally block
 * closes the form and puts five settings back to their defaults. Since the settings live on one
 * static instance, that reset is what keeps one test's choices out of the next.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.BaseClass;
using Xunit;

namespace SELROTEC.Tests.BaseClass
{
    /// <summary>文字サイズ・太字・最大化の設定ダイアログと、開いている画面への反映</summary>
    public class ACFontSizeChangeDialogTest
    {
        /// <summary>
        /// Holds the process-wide instance, so every setting written through it is global.
        /// </summary>
        private static readonly SSFormControl Control = SSFormControl.FormControl;

        /// <summary>
        /// Assigned has an explicit font, while Inherited has none and so takes the form's font.
        /// The tests check that a size change reaches both kinds.
        /// </summary>
        private sealed class WorkForm : SSFormBase
        {
            public readonly Label Assigned = new Label { Name = "assigned", Font = new Font("ＭＳ ゴシック", 12F) };
            public readonly Label Inherited = new Label { Name = "inherited", Top = 40 };

            public WorkForm()
            {
                StartPosition = FormStartPosition.CenterScreen;
                Controls.Add(Assigned);
                Controls.Add(Inherited);
            }
        }

        /// <summary>ダイアログで button を選んで OK し、結果を返す(look があれば選ぶ前のダイアログを渡す)。設定は最後に標準へ戻す</summary>
        private static void ChooseInDialog(string radioName, string closeButton, Action<WorkForm, DialogResult> check, Action<Form> look = null)
        {
            WorkForm form = new WorkForm();
            try
            {
                form.Show();
                // Lets the form finish showing and painting before the dialog opens on it.
                FormDriver.Pump();
                bool enabled = false;
                DialogResult result;
                // The watcher is disposed when ShowFontSizeChangeDialog returns. If the dialog
                // never appears, FormDriver closes the matching modal form after about five
                // seconds.
                using (FormDriver.WhenShown("ACFontSizeChangeDialog", d =>
                {
                    if (look != null)
                        look(d);
                    RadioButton radio = FormDriver.Find<RadioButton>(d, radioName);
                    // Recorded before the click, so a hidden or disabled option is reported as
                    // "not offered" rather than as a wrong result.
                    enabled = radio.Enabled && radio.Visible;
                    radio.PerformClick();
                    FormDriver.Find<Button>(d, closeButton).PerformClick();
                }))
                    result = Control.ShowFontSizeChangeDialog(form);
                Assert.True(enabled, radioName + " is not offered");
                check(form, result);
            }
            finally
            {
                // The reset runs even when the check throws, returning bold, both support flags,
                // maximize and font size to their defaults.
                form.Close();
                Control.UseBoldStyle = false;
                Control.FontStyleBoldSupported = false;
                Control.FontSizeSmallSupported = false;
                Control.IsMaximizeWindow = false;
                Control.ApplicationFontSizeType = SSFormControl.ApplicationFontSizes.Normal;
            }
        }

        // 「大」「特大」は画面の大きさで選べなくなるため、「小」を選ぶ(FontSizeSmallSupported で表示される)
        [Fact]
        public void ChosenSmallSizeIsSavedAndAppliedToOpenForms()
        {
            Control.FontSizeSmallSupported = true;
            ChooseInDialog("fontSmallRadioButton", "okButton", (form, result) =>
            {
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(SSFormControl.ApplicationFontSizes.Small, Control.ApplicationFontSizeType);
                // Small is expected to be 10 points. The explicitly assigned font shrinks as well,
                // not just the inherited one.
                Assert.Equal(10F, form.Font.Size);
                Assert.Equal(10F, form.Assigned.Font.Size);
                Assert.Equal(10F, form.Inherited.Font.Size);
            });
        }

        [Fact]
        public void CancelKeepsTheCurrentSettings()
        {
            Control.FontSizeSmallSupported = true;
            ChooseInDialog("fontSmallRadioButton", "cancelButton", (form, result) =>
            {
                Assert.Equal(DialogResult.Cancel, result);
                Assert.Equal(SSFormControl.ApplicationFontSizes.Normal, Control.ApplicationFontSizeType);
                // Cancel leaves both the setting and the 12-point form font unchanged.
                Assert.Equal(12F, form.Font.Size);
            });
        }

        [Fact]
        public void MaximiseChoiceFillsTheWorkingAreaWithOpenForms()
        {
            ChooseInDialog("windowMaximizeRadioButton", "okButton", (form, result) =>
            {
                Assert.True(Control.IsMaximizeWindow);
                // After OK, the open form's bounds should equal the working area of its screen.
                Assert.Equal(Screen.GetWorkingArea(form), form.Bounds);
            });
        }

        [Fact]
        public void BoldChoiceTurnsAssignedFontsBoldWhenBoldIsSupported()
        {
            Control.FontStyleBoldSupported = true;
            ChooseInDialog("fontBoldRadioButton", "okButton", (form, result) =>
            {
                Assert.True(Control.UseBoldStyle);
                Assert.True(form.IsBoldStyle);
                Assert.True(form.Assigned.Font.Bold);
                // Bold is expected to keep the 12-point size.
                Assert.Equal(12F, form.Assigned.Font.Size);
            });
        }

        [Fact]
        public void BoldSwitchedBackOffClearsIsBoldStyle()
        {
            Control.FontStyleBoldSupported = true;
            ChooseInDialog("fontBoldRadioButton", "okButton", (form, result) =>
            {
                // The first dialog has already closed with bold chosen. A second dialog is then
                // opened with the normal option and OK to switch bold back off.
                using (FormDriver.WhenShown("ACFontSizeChangeDialog", d =>
                {
                    FormDriver.Find<RadioButton>(d, "fontNomalRadioButton").PerformClick();
                    FormDriver.Find<Button>(d, "okButton").PerformClick();
                }))
                    Control.ShowFontSizeChangeDialog(form);
                Assert.False(form.Assigned.Font.Bold);
                Assert.False(form.IsBoldStyle);
            });
        }

        [Fact]
        public void EveryChoiceIsShownWholeInsideTheDialogOnScreen()
        {
            Control.FontStyleBoldSupported = true;
            Control.FontSizeSmallSupported = true;
            // Collects the names of controls that are not fully visible; it must still be empty
            // when the check runs.
            string clipped = "";
            // The look callback runs before any radio button is clicked, so the layout is measured
            // as the dialog opened.
            ChooseInDialog("windowMaximizeRadioButton", "okButton", (form, result) => Assert.Equal("", clipped), d =>
            {
                // fontXLargeRadioButton is measured even if it is disabled; only its placement
                // matters here.
                foreach (string name in new[] { "fontSmallRadioButton", "fontXLargeRadioButton", "fontBoldRadioButton", "windowMaximizeRadioButton", "okButton" })
                {
                    System.Windows.Forms.Control c = FormDriver.Find<System.Windows.Forms.Control>(d, name);
                    Rectangle r = c.RectangleToScreen(c.ClientRectangle);
                    // A control counts as whole only if its screen rectangle fits inside the
                    // screen and inside every ancestor's client area. Each loop pass ANDs in one
                    // more ancestor.
                    bool whole = Screen.FromControl(d).Bounds.Contains(r);
                    for (System.Windows.Forms.Control p = c.Parent; p != null; p = p.Parent)
                        whole &= p.RectangleToScreen(p.ClientRectangle).Contains(r);
                    clipped += whole ? "" : name + " ";
                }
            });
        }
    }
}
