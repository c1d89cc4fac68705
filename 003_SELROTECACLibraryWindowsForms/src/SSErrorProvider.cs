/*
 * ErrorProvider subclass that adds the ErrorProvider toolbox icon and passes its parent container
 * to the base constructor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms {
    [ToolboxBitmap(typeof(ErrorProvider))]
    public class SSErrorProvider : ErrorProvider {
        public SSErrorProvider() {
        }

        public SSErrorProvider(ContainerControl parentControl)
            : base(parentControl) {
        }
    }
}
