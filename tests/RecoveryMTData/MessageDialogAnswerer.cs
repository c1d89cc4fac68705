/*
 * A Windows Forms timer polls every 50 ms on the UI thread, so it also fires inside the modal loop
 * of a dialog opened by the code under test. Each tick scans the open forms for visible
 * ACMessageDialogForm windows. For each one it reads the private IconPictureBox and MessageLabel
 * fields by reflection, records a Shown entry and clicks the first visible button. Polling
 * continues until Dispose disposes the timer, so callers wrap the action that opens dialogs in
 * using.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SELROTEC.Tests.RecoveryMTData
{
    /// <summary>
    /// Answers the modal message dialogs that the code under test opens: records each one's title,
    /// message, icon and buttons, then clicks its first button.
    /// </summary>
    internal sealed class MessageDialogAnswerer : IDisposable
    {
        internal sealed class Shown
        {
            public string Title;
            public string Message;
            public bool HasIcon;
            public string[] Buttons;
        }

        public readonly List<Shown> Dialogs = new List<Shown>();
        private readonly Timer timer = new Timer();

        public MessageDialogAnswerer()
        {
            timer.Interval = 50;
            timer.Tick += delegate { Answer(); };
            timer.Start();
        }

        private void Answer()
        {
            // The open forms are copied to a list first, because clicking a button closes a dialog
            // and would change Application.OpenForms while it is being enumerated.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // The dialog type is matched by its name only; hidden forms are skipped, so a
                // dialog that is already closing is not recorded again.
                if (form.GetType().Name != "ACMessageDialogForm" || !form.Visible)
                {
                    continue;
                }
                List<Button> buttons = Descendants(form).OfType<Button>().Where(b => b.Visible).ToList();
                PictureBox icon = (PictureBox)Field(form, "IconPictureBox");
                Dialogs.Add(new Shown
                {
                    Title = form.Text,
                    Message = ((Control)Field(form, "MessageLabel")).Text,
                    HasIcon = icon.Visible && icon.Image != null,
                    Buttons = buttons.Select(b => b.Text).ToArray(),
                });
                // The first visible button is the one clicked, and indexing throws if the dialog
                // shows no visible button.
                buttons[0].PerformClick();
            }
        }

        private static object Field(Form form, string name)
        {
            // GetField returns null for a missing field, and GetValue on null then throws, so both
            // field names must match the dialog's private fields.
            return form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Walks the control tree depth first, each parent before its children, so buttons nested
        /// inside panels are found too.
        /// </summary>
        internal static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                {
                    yield return grandChild;
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
