/*
 * Contract for a container that passes a display-only value to its children and holds its own and
 * its parent's flag.
 */
#region Using
using System.Windows.Forms;
#endregion

namespace SELROTEC.ACLibrary.Windows.Forms {
    /// <summary>
    /// DisplayOnlyであることを子コントロールへ通知する規約
    /// </summary>
    public interface SSIDisplayOnlyParentControl
    {
        void SetChildDisplayOnly(bool displayOnly);
        bool DisplayOnly { get; set;}
        bool ParentDisplayOnly { get; set;}
    }
}
