/*
 * Moves keyboard focus off a control that holds it, either on itself or on a child, by asking the
 * container of its parent to select the next control in tab order. It returns whether the control
 * held focus and had a parent.
 */
using System.Windows.Forms;
using SELROTEC.ACLibrary.Utility;
using System.Drawing.Design;
using SELROTEC.ACLibrary.Windows.Forms.Text;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    internal class SSDisplayOnlyControlUtils
    {
        internal static bool SelectNextIfFocused(Control c)
        {
            if (c.ContainsFocus)
            {
                if (c.Parent != null)
                {
                    IContainerControl containerControl = c.Parent.GetContainerControl();
                    if (containerControl != null)
                    {
                        ((Control)containerControl).SelectNextControl(c, true, true, true, true);
                    }
                    // If SelectNextControl found no other control, focus is still on c, and
                    // clearing ActiveControl releases it.
                    if (c.Focused == true && containerControl != null)
                    {
                        containerControl.ActiveControl = null;
                    }
                    // Returns true whenever c held focus and had a parent, even when no container
                    // control was found and nothing moved.
                    return true;
                }
            }
            return false;
        }
    }
}
