/*
 * MainMenu subclass that only forwards both constructors to the base class and shows the MainMenu
 * toolbox bitmap.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    [ToolboxBitmap(typeof(MainMenu))]
    public class SSMainMenu : MainMenu
    {
        public SSMainMenu()
            : base()
        {
        }

        public SSMainMenu(MenuItem[] items)
            : base(items)
        {
        }

    }
}
