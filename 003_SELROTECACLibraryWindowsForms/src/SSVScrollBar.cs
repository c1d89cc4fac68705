namespace SELROTEC.ACLibrary.Windows.Forms
{
    using System.Drawing;
    using System.Windows.Forms;


    /// <summary>
    /// VScrollBarの基本機能を拡張したクラスです。
    /// </summary>
    /// <include file="SmartSDK.xml" path="Class/Class[@name='SSVSCROLLBAR']/Elem[@name='SUMMARY']/data" />
    [ToolboxBitmap(typeof(VScrollBar))]
    public class SSVScrollBar : VScrollBar
    {
    }
}
