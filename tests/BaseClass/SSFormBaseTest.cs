/*
 * Exercises the lifecycle of SSFormBase forms: a derived dialog's modal result and its entry in
 * SSFormControl.FormControl.FormList, KeepAlive forms that hide on Close and load again on Show
 * until CloseForce, ValidateOnClose deciding whether a cancelling Validating handler blocks a
 * close, the SystemCommandClosing flag telling the close box from a Close in code, and where a
 * maximised dialog opens. OkDialog and WorkForm are shared fixtures: OkDialog ends ShowDialog with
 * OK through its button, and WorkForm counts Load and FormClosed and records the flag as
 * FormClosing sees it. Every action is followed by FormDriver.Pump before anything is asserted.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.BaseClass;
using Xunit;

namespace SELROTEC.Tests.BaseClass
{
    /// <summary>基底フォームの表示から閉じるまでの流れ</summary>
    public class SSFormBaseTest
    {
        /// <summary>
        /// FormDriver.WhenShown finds this dialog by its Name, and the button's DialogResult of OK
        /// is what ends ShowDialog; as AcceptButton it also answers the Enter key.
        /// </summary>
        private sealed class OkDialog : SSFormBaseDialog
        {
            public OkDialog()
            {
                Name = "OkDialog";
                Button ok = new Button { Name = "ok", Text = "OK", DialogResult = DialogResult.OK };
                Controls.Add(ok);
                AcceptButton = ok;
            }
        }

        private sealed class WorkForm : SSFormBase
        {
            public int LoadCount;
            public int ClosedCount;
            /// <summary>
            /// SystemCloseSeen stays null until FormClosing runs, so a test can tell a form that
            /// never closed from one closed by code (false).
            /// </summary>
            public bool? SystemCloseSeen;
            public readonly TextBox Input = new TextBox();

            public WorkForm()
            {
                Controls.Add(Input);
                Load += delegate { LoadCount++; };
                FormClosed += delegate { ClosedCount++; };
                // The flag is read inside FormClosing because after the close it reads false
                // again.
                FormClosing += delegate { SystemCloseSeen = SystemCommandClosing; };
            }

            // Mono が[×](WM_DELETE_WINDOW)に送るとおり、SC_CLOSE の後に WM_CLOSE を別に送る
            public void SendSystemClose()
            {
                // Calling the protected WndProc directly, which only a subclass can do, delivers
                // both messages in order before the method returns.
                Message m = Message.Create(Handle, 0x0112, new IntPtr(0xF060), IntPtr.Zero);
                WndProc(ref m);
                m = Message.Create(Handle, 0x0010, IntPtr.Zero, IntPtr.Zero);
                WndProc(ref m);
            }
        }

        [Fact]
        public void ShowDialogOfDerivedDialogReturnsButtonResultAndLeavesFormList()
        {
            using (OkDialog dialog = new OkDialog())
            {
                bool listedWhileShown = false;
                // The callback runs while ShowDialog is still modal, so it can check FormList and
                // click OK; the using limits the hook to this one ShowDialog call.
                using (FormDriver.WhenShown("OkDialog", d =>
                {
                    listedWhileShown = SSFormControl.FormControl.FormList.Contains(d);
                    FormDriver.Find<Button>(d, "ok").PerformClick();
                }))
                    Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.True(listedWhileShown);
                // The outer using has not yet disposed the dialog, yet it is already gone from
                // FormList, so it leaves the list on close rather than on dispose.
                Assert.DoesNotContain(dialog, SSFormControl.FormControl.FormList.ToArray());
            }
        }

        [Fact]
        public void KeepAliveFormIsHiddenOnCloseAndLoadedAgainOnShowUntilCloseForce()
        {
            using (WorkForm form = new WorkForm { KeepAlive = true })
            {
                form.Show();
                FormDriver.Pump();
                // With KeepAlive, Close hides the form instead of disposing it, yet FormClosed
                // still fires and the form leaves FormList.
                form.Close();
                FormDriver.Pump();

                Assert.False(form.IsDisposed);
                Assert.False(form.Visible);
                Assert.Equal(1, form.ClosedCount);
                Assert.DoesNotContain(form, SSFormControl.FormControl.FormList.ToArray());

                // Showing it again fires Load a second time (LoadCount 2) and puts the form back
                // in FormList.
                form.Show();
                FormDriver.Pump();
                Assert.True(form.Visible);
                Assert.Equal(2, form.LoadCount);
                Assert.Contains(form, SSFormControl.FormControl.FormList.ToArray());

                // CloseForce goes past KeepAlive: the form is disposed and FormClosed fires for
                // the second time.
                form.CloseForce();
                FormDriver.Pump();
                Assert.True(form.IsDisposed);
                Assert.Equal(2, form.ClosedCount);
            }
        }

        /// <summary>
        /// Without ValidateOnClose the cancelling handler does not stop the close; with it, the
        /// close is refused and the form stays alive.
        /// </summary>
        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void FailedValidationBlocksCloseOnlyWithValidateOnClose(bool validateOnClose, bool closed)
        {
            using (WorkForm form = new WorkForm { ValidateOnClose = validateOnClose })
            {
                // The second control gives the form a place for focus besides Input; Input holds
                // focus when Close is called, and its Validating handler always sets Cancel.
                Button other = new Button();
                form.Controls.Add(other);
                form.Input.Validating += (s, e) => e.Cancel = true;
                form.Show();
                FormDriver.Pump();
                form.Input.Focus();
                FormDriver.Pump();

                form.Close();
                FormDriver.Pump();

                Assert.Equal(closed, form.IsDisposed);
                // Turning ValidateOnClose off lets the cleanup Close succeed on a form that stayed
                // open, before the using disposes it.
                form.ValidateOnClose = false;
                if (!form.IsDisposed)
                    form.Close();
            }
        }

        [Fact]
        public void SystemCommandClosingTellsTheCloseBoxFromCodeClose()
        {
            using (WorkForm byBox = new WorkForm())
            using (WorkForm byCode = new WorkForm())
            {
                byBox.Show();
                byCode.Show();
                FormDriver.Pump();

                // byBox closes through the window messages and byCode through Close, so only byBox
                // should see the flag set.
                byBox.SendSystemClose();
                byCode.Close();
                FormDriver.Pump();

                Assert.True(byBox.SystemCloseSeen);
                Assert.False(byCode.SystemCloseSeen);
                Assert.False(byBox.SystemCommandClosing);
            }
        }

        [Fact]
        public void MaximisedDialogOpensAtTheTopLeftOfItsOwnersScreen()
        {
            // The owner sits at a fixed manual position, yet the dialog lands at the corner of the
            // owner's screen, not at a spot relative to the owner.
            using (WorkForm owner = new WorkForm { StartPosition = FormStartPosition.Manual, Location = new System.Drawing.Point(300, 200) })
            using (OkDialog dialog = new OkDialog { WindowState = FormWindowState.Maximized })
            {
                owner.Show();
                FormDriver.Pump();
                System.Drawing.Point location = System.Drawing.Point.Empty;
                using (FormDriver.WhenShown("OkDialog", d =>
                {
                    location = d.Location;
                    FormDriver.Find<Button>(d, "ok").PerformClick();
                }))
                    dialog.ShowDialog(owner);

                // Opening maximised switches the dialog's StartPosition to Manual, and the
                // Location read while it is shown is the top-left of the owner screen's
                // WorkingArea.
                Assert.Equal(FormStartPosition.Manual, dialog.StartPosition);
                Assert.Equal(Screen.FromControl(owner).WorkingArea.Location, location);
                owner.Close();
            }
        }
    }
}
