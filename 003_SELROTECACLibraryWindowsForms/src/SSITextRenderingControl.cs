/*
 * Contract for a control that exposes a settable GDI+ text rendering hint.
 */
#region Import
using System.Drawing.Text;
using System.Windows.Forms;
#endregion

namespace SELROTEC.ACLibrary.Windows.Forms
{
    #region Interface
    public interface SSITextRenderingControl
    {
        TextRenderingHint RenderingHint { get; set; }
    }
    #endregion Interface
}
