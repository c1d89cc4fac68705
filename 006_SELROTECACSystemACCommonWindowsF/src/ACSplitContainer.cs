/*
 * Thin subclass of SSSplitContainer in this namespace, adding no behavior.
 */
namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {

    public class ACSplitContainer : ACLibrary.Windows.Forms.SSSplitContainer {

        public ACSplitContainer() {
        }
    }
}
