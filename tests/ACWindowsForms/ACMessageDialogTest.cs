/*
 * Every test drives the message dialog through ModalDriver.Run, which calls ShowDialog and then
 * runs a callback once the form whose type name is FormName is visible. The callback copies the
 * form's state into captured locals and ends the modal loop by clicking a button, pressing a key
 * or calling Close. The assertions then run on those locals and on the result that ShowDialog
 * returned. Button order is taken from the on-screen layout, not from the order of the controls
 * collection.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.Windows.Forms;
using Xunit;

namespace SELROTEC.Tests.ACWindowsForms
{
    public class ACMessageDialogTest
    {
        /// <summary>
        /// ModalDriver.Run compares this with the runtime type name of each open form, not with
        /// Form.Name. If the dialog's form class is renamed, every test here fails with "was not
        /// shown".
        /// </summary>
        private const string FormName = "ACMessageDialogForm";

        /// <summary>
        /// Sorts by Left so the array reads left to right as drawn. Left is relative to each
        /// button's own parent, so the order means something when the buttons share one container.
        /// </summary>
        private static string[] ButtonTexts(Form f)
        {
            return ModalDriver.All<ACButton>(f).OrderBy(b => b.Left).Select(b => b.Text).ToArray();
        }

        [Fact]
        public void InformationWithOkOnly_AsTheProgramShowsIt_ClosesWithOk()
        {
            // The owner is shown first so ShowDialog(owner) opens against a visible owner window.
            using (Form owner = new Form())
            using (ACMessageDialog dialog = new ACMessageDialog())
            {
                owner.Show();
                dialog.Text = "処理が完了しました。";
                dialog.IconType = ACMessageDialogIcon.Information;
                dialog.Title = "情報";
                dialog.Buttons = ACMessageDialogButtons.OK;
                dialog.DefaultButton = ACMessageDialogButtons.OK;
                dialog.ControlBox = false;

                // These start as null, and controlBox starts as true, the opposite of what is
                // expected. An assertion fails if the callback never ran far enough to assign
                // them.
                string title = null, text = null;
                Image icon = null;
                string[] buttons = null;
                bool controlBox = true;
                ACMessageDialogResult result = ModalDriver.Run(() => dialog.ShowDialog(owner), FormName, f =>
                {
                    title = f.Text;
                    controlBox = f.ControlBox;
                    // The message label is picked by exact text match because the form holds other
                    // labels. The result is null if no label carries the message unchanged.
                    text = ModalDriver.All<ACLabel>(f).Select(l => l.Text).FirstOrDefault(t => t == dialog.Text);
                    // Single() throws on zero or several picture boxes, so this also checks that
                    // the form has exactly one icon slot.
                    icon = ModalDriver.All<ACPictureBox>(f).Single().Image;
                    buttons = ButtonTexts(f);
                    // With only OK requested, Single() fails if any other button exists. The click
                    // ends ShowDialog with that button's result.
                    ModalDriver.All<ACButton>(f).Single().PerformClick();
                });

                Assert.Equal(ACMessageDialogResult.OK, result);
                Assert.Equal("情報", title);
                Assert.False(controlBox);
                Assert.Equal("処理が完了しました。", text);
                Assert.NotNull(icon);
                // The caption is full-width "ＯＫ"; a half-width "OK" would not match.
                Assert.Equal(new[] { "ＯＫ" }, buttons);
            }
        }

        [Fact]
        public void Buttons_AreLaidOutInFlagOrder_DefaultButtonHasFocus_F9PressesNo()
        {
            using (ACMessageDialog dialog = new ACMessageDialog())
            {
                // The flags are listed in the reverse of the expected left-to-right order. The
                // layout assertion therefore shows that placement does not follow the order of
                // this expression.
                dialog.Buttons = ACMessageDialogButtons.Cancel | ACMessageDialogButtons.No | ACMessageDialogButtons.Yes;
                dialog.DefaultButton = ACMessageDialogButtons.No;
                dialog.IconType = ACMessageDialogIcon.Question;

                string[] buttons = null;
                string focused = null;
                ACMessageDialogResult result = ModalDriver.Run(() => dialog.ShowDialog(), FormName, f =>
                {
                    buttons = ButtonTexts(f);
                    // Read before any input, so ActiveControl shows the focus the dialog gave from
                    // DefaultButton. It stays null if nothing is focused, and the later assertion
                    // then fails.
                    focused = f.ActiveControl == null ? null : f.ActiveControl.Text;
                    // Raises KeyDown on the form itself. The No result must come from the form's
                    // handling of F9.
                    ModalDriver.PressKey(f, Keys.F9);
                });

                Assert.Equal(new[] { "はい(&Y)", "いいえ(&N)", "ｷｬﾝｾﾙ" }, buttons);
                Assert.Equal("いいえ(&N)", focused);
                Assert.Equal(ACMessageDialogResult.No, result);
            }
        }

        [Fact]
        public void Escape_ClosesWithNone_AndCancelButtonIsTheFormsCancelButton()
        {
            using (ACMessageDialog dialog = new ACMessageDialog())
            {
                dialog.Buttons = ACMessageDialogButtons.Retry | ACMessageDialogButtons.Cancel;
                bool cancelIsCancelButton = false;
                ACMessageDialogResult result = ModalDriver.Run(() => dialog.ShowDialog(), FormName, f =>
                {
                    // Casting to Button requires that the form set CancelButton to a
                    // Button-derived control.
                    cancelIsCancelButton = ((Button)f.CancelButton).Text == "ｷｬﾝｾﾙ";
                    ModalDriver.PressKey(f, Keys.Escape);
                });
                Assert.True(cancelIsCancelButton);
                // Escape is expected to give None, not Cancel, even though a Cancel button exists
                // and is the form's CancelButton.
                Assert.Equal(ACMessageDialogResult.None, result);
            }
        }

        [Fact]
        public void HelpButton_RaisesHelpRequestAndStaysOpen()
        {
            using (ACMessageDialog dialog = new ACMessageDialog())
            {
                dialog.Buttons = ACMessageDialogButtons.OK | ACMessageDialogButtons.Help;
                int helps = 0;
                bool openAfterHelp = false;
                dialog.HelpRequest += (s, e) => helps++;
                ACMessageDialogResult result = ModalDriver.Run(() => dialog.ShowDialog(), FormName, f =>
                {
                    ModalDriver.All<ACButton>(f).Single(b => b.Text == "ﾍﾙﾌﾟ(&H)").PerformClick();
                    // Lets any close queued by the help click be processed, so Visible reflects
                    // the state after the click has settled.
                    Application.DoEvents();
                    openAfterHelp = f.Visible;
                    // The help click leaves the dialog open, so it has to be closed explicitly for
                    // ShowDialog to return.
                    ModalDriver.All<ACButton>(f).Single(b => b.Text == "ＯＫ").PerformClick();
                });
                Assert.Equal(1, helps);
                Assert.True(openAfterHelp);
                Assert.Equal(ACMessageDialogResult.OK, result);
            }
        }

        [Fact]
        public void SystemNameAndErrorCode_AreShownBelow_AndNoIconLeavesNoPicture()
        {
            using (ACMessageDialog dialog = new ACMessageDialog())
            {
                dialog.SystemName = "給与";
                dialog.ErrorCode = 12;
                string[] labels = null;
                // Starts non-null so Assert.Null passes only if the callback really read a null
                // Image from the picture box.
                Image icon = SystemIcons.Error.ToBitmap();
                ModalDriver.Run(() => dialog.ShowDialog(), FormName, f =>
                {
                    labels = ModalDriver.All<ACLabel>(f).Select(l => l.Text).ToArray();
                    icon = ModalDriver.All<ACPictureBox>(f).Single().Image;
                    f.Close();
                });
                // ErrorCode 12 is expected zero-padded to four digits, with the system name in
                // brackets before it.
                Assert.Contains("[給与] エラーコード:0012", labels);
                Assert.Null(icon);
            }
        }
    }
}
