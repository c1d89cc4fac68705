/*
 * Pushes a display-only state down a control tree. Controls implementing
 * SSIDisplayOnlyParentControl or SSIDisplayOnlyControl get the flag through their own members, and
 * those branches do not recurse. Other controls are enabled or disabled and then searched
 * recursively. A static counter shared by all callers stays above zero while any call is running,
 * nested recursive calls included, and NowChangeParentDisplayOnly reports that.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Utility;
using SELROTEC.ACLibrary.Windows.Forms.Text;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    internal class SSDisplayOnlyParentControlUtils
    {
        private static int ChangeCount = 0;

        internal static void SetDisplayOnly(Control ctrl, bool displayOnly)
        {
            ChangeCount++;
            try 
            {
                foreach (Control c in ctrl.Controls)
                {
                    if (c is SSIDisplayOnlyParentControl)
                    {
                        // Turning display-only on reaches every such child. Turning it off reaches
                        // only children whose ParentDisplayOnly is true, so the others keep their
                        // current state.
                        if (displayOnly || ((SSIDisplayOnlyParentControl)c).ParentDisplayOnly)
                        {
                            ((SSIDisplayOnlyParentControl)c).SetChildDisplayOnly(displayOnly);
                        }
                    }
                    else if (c is SSIDisplayOnlyControl)
                    {
                        if (displayOnly || ((SSIDisplayOnlyControl)c).ParentDisplayOnly)
                        {
                            ((SSIDisplayOnlyControl)c).DisplayOnly = displayOnly;
                        }
                    }
                    else
                    {
                        // Labels and UserControls keep their Enabled value, but their children are
                        // still visited.
                        if (!(c is Label) && !(c is UserControl))
                        {
                            c.Enabled = !displayOnly;
                        }
                        SetDisplayOnly(c, displayOnly);
                    }
                }
            }
            finally
            {
                // Running in finally keeps the counter balanced even when a setter or recursive
                // call throws.
                ChangeCount--;
            }
        }

        internal static bool NowChangeParentDisplayOnly
        {
            get
            {
                return (ChangeCount > 0);
            }
        }
   }
}
