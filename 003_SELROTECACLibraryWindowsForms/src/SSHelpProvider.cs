using System.Windows.Forms;
using System.Drawing;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// HelpProviderクラスにツールボックスイメージを追加するクラス
    /// </summary>
    [ToolboxBitmap(typeof(HelpProvider))]
    public class SSHelpProvider : HelpProvider
    {
    }
}
