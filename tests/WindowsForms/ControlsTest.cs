using System;
using System.Drawing;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Windows.Forms;
using Xunit;

namespace SELROTEC.Tests.WindowsForms
{
    public class ControlsTest
    {
        internal static void Show(Form f)
        {
            f.StartPosition = FormStartPosition.Manual;
            f.Location = new Point(0, 0);
            f.Show();
            for (int i = 0; i < 5; i++) Application.DoEvents();
        }

        [Fact]
        public void BasicControls_ShowOnForm()
        {
            using (Form f = new Form())
            {
                f.Controls.Add(new SSLabel { Text = "ラベル" });
                f.Controls.Add(new SSPictureBox());
                f.Controls.Add(new SSTextBox { Top = 30 });
                f.Controls.Add(new SSMessageBar { Top = 60, Width = 300, Text = "メッセージ" });
                f.Controls.Add(new SSFunctionBar { Top = 120 });
                f.Controls.Add(new SSCheckBox { Top = 170 });
                f.Controls.Add(new SSGroupBox { Top = 200 });
                Show(f);
                f.Refresh();
            }
        }
    }
}
