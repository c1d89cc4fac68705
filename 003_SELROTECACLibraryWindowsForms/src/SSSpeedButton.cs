/*
 * Button that never takes keyboard focus: the constructor clears the Selectable style and TabStop.
 * PerformClick and ProcessMnemonic turn Selectable on only around the base call, so any
 * selectability check there passes. Their finally blocks turn it off again even if the call
 * throws.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    public class SSSpeedButton : SSButton, IButtonControl
    {
        /// <summary>
        /// Created by InitializeComponent and released in Dispose only when disposing.
        /// </summary>
        private System.ComponentModel.Container components;

        public SSSpeedButton() : base()
        {
            InitializeComponent();
            SetStyle(ControlStyles.Selectable, false);
            base.TabStop = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public new void PerformClick()
        {
            SetStyle(ControlStyles.Selectable, true);
            try
            {
                base.PerformClick();
            }
            finally
            {
                SetStyle(ControlStyles.Selectable, false);
            }
        }

        protected override bool ProcessMnemonic(char charCode)
        {
            SetStyle(ControlStyles.Selectable, true);
            try
            {
                return base.ProcessMnemonic(charCode);
            }
            finally
            {
                SetStyle(ControlStyles.Selectable, false);
            }
        }

        /// <summary>
        /// Hidden from the property grid and never serialized; with no setter, this hiding property
        /// always reads false, matching base.TabStop set in the constructor.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool TabStop
        {
            get { return false; }
        }
    }
}
