/*
 * Thin subclass of SSSplitter with only a constructor that calls the base one.
 */
using System.Windows.Forms;

using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    public class ACSplitter : SSSplitter
    {
        public ACSplitter()
            : base()
        {
        }
    }
}
