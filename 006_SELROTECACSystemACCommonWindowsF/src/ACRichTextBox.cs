/*
 * Thin subclass of SSRichTextBox with no added members.
 */
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    public class ACRichTextBox : SSRichTextBox
    {
        public ACRichTextBox()
            : base()
        {
        }
    }
}
