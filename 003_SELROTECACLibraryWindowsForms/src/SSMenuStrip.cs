/*
 * MenuStrip subclass whose constructors both create a private component container, which Dispose
 * releases before disposing the strip.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    [ToolboxBitmap(typeof(MenuStrip))]
    public class SSMenuStrip : MenuStrip
    {
        public SSMenuStrip() : base() { InitializeComponent(); }

        public SSMenuStrip(IContainer container) { InitializeComponent(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }

        /// <summary>
        /// Created in InitializeComponent; the null test in Dispose covers the case where it was
        /// never assigned.
        /// </summary>
        private IContainer components;
    }
}
