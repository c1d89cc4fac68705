/*
 * Tests the form helpers: an extender that blocks closing its target form unless a
 * TargetFormClosing subscriber clears Cancel, a find-and-replace dialog, and the
 * ACInternetExplorer wrapper. The last two are tested where the native dialog or the browser
 * cannot be used.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.Windows.Forms;
using Xunit;

namespace SELROTEC.Tests.ACWindowsForms
{
    public class ACFormHelpersTest
    {
        [Fact]
        public void DisableCloseButton_StopsACloseUntilASubscriberAllowsIt()
        {
            using (Form form = new Form())
            using (var extender = new ACDisableCloseButtonExtender())
            {
                extender.TargetForm = form;
                form.Show();
                // DoEvents lets the show and close messages be processed before Visible is
                // checked.
                Application.DoEvents();

                // With no subscriber, the close is cancelled and the form stays the target.
                form.Close();
                Application.DoEvents();
                Assert.True(form.Visible);
                Assert.Same(form, extender.TargetForm);

                // A subscriber that sets Cancel to false lets the close through, and the extender
                // then drops the closed form.
                extender.TargetFormClosing += (s, e) => e.Cancel = false;
                form.Close();
                Application.DoEvents();
                Assert.False(form.Visible);
                Assert.Null(extender.TargetForm);
            }
        }

        [Fact]
        public void DisableCloseButton_StaysOnAModalFormThatClosedAndCanBeShownAgain()
        {
            using (Form form = new Form())
            using (var extender = new ACDisableCloseButtonExtender())
            {
                extender.TargetForm = form;
                extender.TargetFormClosing += (s, e) => e.Cancel = false;
                // A modal form that closes is only hidden, so the extender keeps it as the target;
                // resizing it afterwards checks that it can still be used without throwing.
                ModalDriver.Run(() => form.ShowDialog(), "Form", f => f.Close());
                Assert.Same(form, extender.TargetForm);
                form.Width += 10;
            }
        }

        [Fact]
        public void DisableCloseButton_DetachedFormClosesNormally()
        {
            using (Form form = new Form())
            using (var extender = new ACDisableCloseButtonExtender())
            {
                extender.TargetForm = form;
                form.Show();
                // Clearing TargetForm before the close means the close is no longer blocked.
                extender.TargetForm = null;
                form.Close();
                Application.DoEvents();
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void FindReplaceDialog_WithoutTheCommonDialog_ReportsTheFailure()
        {
            using (Form owner = new Form())
            using (var dialog = new ACFindReplaceDialog { FindWhat = "検索", DialogType = FindReplaceDialogType.Replace })
            {
                owner.Show();
                // Show rejects a null owner with ArgumentNullException.
                Assert.Throws<ArgumentNullException>(() => dialog.Show(null));
                var e = Assert.Throws<Win32Exception>(() => dialog.Show(owner));
                Assert.Equal(0xFFFF, e.NativeErrorCode);
                // The failed Show leaves no window handle and keeps FindWhat.
                Assert.Equal(IntPtr.Zero, dialog.Handle);
                Assert.Equal("検索", dialog.FindWhat);
            }
        }

        [Fact]
        public void InternetExplorer_WithoutTheBrowser_GotoUrlFails()
        {
            using (var ie = new ACInternetExplorer())
            {
                // When the browser cannot be used, GotoUrl reports failure with false, Launch
                // returns null, and no instance is kept.
                Assert.False(ie.GotoUrl(new Uri("http://127.0.0.1/")));
                Assert.Null(ie.Instance);
                Assert.Null(ACInternetExplorer.Launch(new Uri("http://127.0.0.1/")));
                Assert.Throws<ArgumentNullException>(() => ACInternetExplorer.Launch(null));
            }
        }
    }
}
