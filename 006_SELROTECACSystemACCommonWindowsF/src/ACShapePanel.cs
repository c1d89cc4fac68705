/*
 * Thin subclass of SSShapePanel that adds no members.
 */
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    public class ACShapePanel : SSShapePanel
    {
        public ACShapePanel()
            : base()
        {
        }
    }
}
