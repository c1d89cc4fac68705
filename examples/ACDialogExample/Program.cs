/*
 * Shows a form with an ACLabel, an ACTextBox and an ACButton, and clicking the button opens an
 * ACMessageDialog that asks whether to register the typed name, clearing the box only when the
 * answer is Yes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.Windows.Forms;

namespace ACDialogExample
{
    /// <summary>
    /// 例: AC コントロールを載せたフォームから ACMessageDialog を表示します。
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on its UI thread, for example for
        /// dialogs and the clipboard.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm());
        }
    }

    internal sealed class ExampleForm : Form
    {
        /// <summary>
        /// Kept in a field, unlike the label and button, because Confirm reads and clears its text
        /// after construction.
        /// </summary>
        private readonly ACTextBox _nameTextBox = new ACTextBox { Location = new Point(100, 16), Width = 200 };

        public ExampleForm()
        {
            Text = "AC コントロールの例";
            ClientSize = new Size(320, 100);
            var label = new ACLabel { Text = "氏名", Location = new Point(16, 19), AutoSize = true };
            var button = new ACButton { Text = "確認", Location = new Point(211, 56) };
            button.Click += (s, e) => Confirm();
            Controls.AddRange(new Control[] { label, _nameTextBox, button });
        }

        private void Confirm()
        {
            // The using block disposes the dialog once ShowDialog returns, whatever the answer
            // was.
            using (var dialog = new ACMessageDialog())
            {
                dialog.Title = "確認";
                dialog.Text = string.Format("「{0}」で登録しますか?", _nameTextBox.Text);
                dialog.IconType = ACMessageDialogIcon.Question;
                dialog.Buttons = ACMessageDialogButtons.Yes | ACMessageDialogButtons.No;
                dialog.DefaultButton = ACMessageDialogButtons.Yes;
                if (dialog.ShowDialog(this) == ACMessageDialogResult.Yes)
                {
                    _nameTextBox.Clear();
                }
            }
        }
    }
}
