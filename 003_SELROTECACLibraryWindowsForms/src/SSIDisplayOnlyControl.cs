/*
 * Contract for a control that holds its own and its parent's display-only flag and reports
 * focusability.
 */
#region Using
using System.Windows.Forms;
#endregion

namespace SELROTEC.ACLibrary.Windows.Forms {
    /// <summary>
    /// DisplayOnlyが持つべきプロパティの定義
    /// </summary>
    public interface SSIDisplayOnlyControl
    {
        bool DisplayOnly{get;set;}
        bool ParentDisplayOnly{get;set;}
        bool CanFocus { get; }
    }
}
