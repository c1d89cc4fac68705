using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SELROTEC.Tests.ACWindowsForms
{
    /// <summary>
    /// Opens a modal dialog and acts once on each window of the given type that it shows; a guard
    /// closes a window left open after ten seconds.
    /// </summary>
    internal static class ModalDriver
    {
        public static T Run<T>(Func<T> showModal, string formTypeName, Action<Form> onShown)
        {
            bool acted = false;
            Form actedOn = null;
            int ticks = 0;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    ticks++;
                    Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.GetType().Name == formTypeName && x.Visible);
                    if (f != null && f != actedOn)
                    {
                        acted = true;
                        actedOn = f;
                        onShown(f);
                    }
                    else if (ticks > 200 && f != null)
                    {
                        f.Close();
                    }
                };
                timer.Start();
                T result = showModal();
                timer.Stop();
                Xunit.Assert.True(acted, formTypeName + " was not shown");
                return result;
            }
        }

        public static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T child in All<T>(c)) yield return child;
            }
        }

        /// <summary>Raises KeyDown on the control as a key press would.</summary>
        public static void PressKey(Control c, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(c, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>
        /// Clicks the middle of the control and types the text with real key presses (xdotool, through the X server
        /// of the display), then handles the messages they bring for a second.
        /// </summary>
        public static void Type(Control c, string text)
        {
            Xdotool(c, "click 1 type " + text);
            for (int i = 0; i < 50; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>Moves the pointer to the middle of the control and runs the xdotool actions there.</summary>
        public static void Xdotool(Control c, string actions)
        {
            System.Drawing.Point p = c.PointToScreen(new System.Drawing.Point(c.Width / 2, c.Height / 2));
            System.Diagnostics.Process.Start("xdotool", string.Format("mousemove {0} {1} {2}", p.X, p.Y, actions)).WaitForExit();
        }
    }
}
