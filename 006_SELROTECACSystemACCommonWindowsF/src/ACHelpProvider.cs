/*
 * Exposes SSHelpProvider in the AC namespace without adding any behavior.
 */
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    public class ACHelpProvider : SSHelpProvider {
        public ACHelpProvider() : base() {
        }
    }
}
