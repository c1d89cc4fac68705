using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// Internet Explorer のアプリケーション オブジェクト (InternetExplorer コクラス) です。
    /// ブラウザーの操作 (<see cref="IWebBrowser2"/>) とイベント (<see cref="DWebBrowserEvents2_Event"/>) を持ちます。
    /// </summary>
    [ComImport, Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
    internal interface InternetExplorer : IWebBrowser2, DWebBrowserEvents2_Event
    {
    }
}
