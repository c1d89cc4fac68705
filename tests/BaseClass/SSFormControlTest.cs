/*
 * Tests the application-wide window control SSFormControl.FormControl: cascading and tiling
 * full-size work forms inside GetWorkingArea, hiding and restoring the other forms when the
 * application is minimised, and an open SSFormBaseMenu taking space from the top of the working
 * area. Every test goes through WithWorkForms, which shows the forms, runs the checks and then
 * CloseForce-closes them in a finally block. The controller is one shared instance, so forms left
 * open would change its counts and MainMenu in later tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.BaseClass;
using Xunit;

namespace SELROTEC.Tests.BaseClass
{
    /// <summary>アプリケーション全体の画面制御(SSFormControl.FormControl)</summary>
    public class SSFormControlTest
    {
        /// <summary>
        /// All tests share this one instance, so counts are compared against values read before the
        /// forms open.
        /// </summary>
        private static readonly SSFormControl Control = SSFormControl.FormControl;

        /// <summary>業務画面を count 枚表示して action を実行し、最後に全て閉じる</summary>
        private static void WithWorkForms(int count, Action<List<SSFormBase>> action, params SSFormBase[] others)
        {
            // Forms start at 400x300 at (500,400) so layout calls visibly move and resize them;
            // the extra forms are added to the list in finally so they are force-closed as well,
            // even when the action throws.
            List<SSFormBase> forms = new List<SSFormBase>();
            try
            {
                for (int i = 0; i < count; i++)
                {
                    SSFormBaseFullSize form = new SSFormBaseFullSize { Size = new Size(400, 300), Location = new Point(500, 400) };
                    forms.Add(form);
                    form.Show();
                }
                foreach (SSFormBase other in others)
                    other.Show();
                FormDriver.Pump();
                action(forms);
            }
            finally
            {
                forms.AddRange(others);
                foreach (SSFormBase form in forms)
                    form.CloseForce();
                FormDriver.Pump();
            }
        }

        [Fact]
        public void CascadeStepsOnlyFullSizeFormsFromTheWorkingAreaCorner()
        {
            SSFormBase dialog = new SSFormBaseDialog { StartPosition = FormStartPosition.Manual, Location = new Point(700, 600) };
            // Read before any form opens; the three work forms plus the dialog must add exactly 4.
            int before = Control.VisibleFormCount;
            WithWorkForms(3, forms =>
            {
                Control.WindowCascade();
                FormDriver.Pump();

                Rectangle area = Control.GetWorkingArea();
                // Each step is 22 pixels right and CaptionHeight + 3 down; with a CaptionHeight of
                // 20, the form at index 2 goes to (Left + 44, Top + 46).
                int down = SystemInformation.CaptionHeight + 3;
                for (int i = 0; i < forms.Count; i++)
                    Assert.Equal(new Point(area.Left + i * 22, area.Top + i * down), forms[i].Location);
                // The dialog is not an SSFormBaseFullSize, so cascade leaves it where it was
                // placed and VisibleFullSizeFormCount counts only the three.
                Assert.Equal(new Point(700, 600), dialog.Location);
                Assert.Equal(before + 4, Control.VisibleFormCount);
                Assert.Equal(3, Control.VisibleFullSizeFormCount);
            }, dialog);
        }

        [Fact]
        public void TileSplitsTheWorkingAreaIntoColumnsFirst()
        {
            WithWorkForms(3, forms =>
            {
                Control.WindowTile();
                FormDriver.Pump();

                Rectangle area = Control.GetWorkingArea();
                // Three forms make two columns and two rows, filled left to right before going
                // down, so forms[2] opens the second row and the bottom-right cell stays empty;
                // integer division drops a pixel on odd sizes, a width of 1025 giving columns of
                // 512.
                int w = area.Width / 2, h = area.Height / 2;
                Assert.Equal(new Rectangle(area.Left, area.Top, w, h), forms[0].Bounds);
                Assert.Equal(new Rectangle(area.Left + w, area.Top, w, h), forms[1].Bounds);
                Assert.Equal(new Rectangle(area.Left, area.Top + h, w, h), forms[2].Bounds);
            });
        }

        [Fact]
        public void MinimisingTheApplicationHidesOtherFormsAndRestoringShowsThemAgain()
        {
            WithWorkForms(3, forms =>
            {
                // forms[2] is hidden before minimising, so the restore step can show that only
                // forms hidden by the minimise come back.
                forms[2].Hide();
                Control.SetApplicationWindowState(FormWindowState.Minimized, forms[0]);
                FormDriver.Pump();
                // (Xvfb にはウィンドウマネージャが無いため、最小化そのものは確かめない)
                Assert.True(forms[0].Visible);
                // forms[0], passed as the form that stays, remains visible, while forms[1] is
                // hidden.
                Assert.False(forms[1].Visible);

                Control.SetApplicationWindowState(FormWindowState.Normal, forms[0]);
                FormDriver.Pump();
                Assert.True(forms[1].Visible);
                Assert.False(forms[2].Visible);
                // After the restore, forms[0] is not left TopMost.
                Assert.False(forms[0].TopMost);
            });
        }

        [Fact]
        public void OpenMainMenuIsTakenOffTheTopOfTheWorkingArea()
        {
            Rectangle before = Control.GetWorkingArea();
            SSFormBaseMenu menu = new SSFormBaseMenu { Size = new Size(before.Width, 100) };
            WithWorkForms(0, forms =>
            {
                // While the menu is open it is the controller's MainMenu, and its height is cut
                // from the top: an area at top 0 with height 1000 and a 100-pixel menu becomes top
                // 100 with height 900.
                Assert.Same(menu, Control.MainMenu);
                Rectangle area = Control.GetWorkingArea();
                Assert.Equal(before.Top + menu.Height, area.Top);
                Assert.Equal(before.Height - menu.Height, area.Height);
            }, menu);

            // Once WithWorkForms has force-closed the menu, MainMenu is cleared and the working
            // area returns to its earlier size.
            Assert.Null(Control.MainMenu);
            Assert.Equal(before, Control.GetWorkingArea());
        }
    }
}
