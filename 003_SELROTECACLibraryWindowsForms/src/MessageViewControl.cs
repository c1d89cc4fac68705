#region Using
using System.Windows.Forms;
#endregion

namespace SELROTEC.ACLibrary.Windows.Forms
{   
    #region INTERFACE
    #endregion INTERFACE
}
