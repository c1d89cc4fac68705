namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// DWebBrowserEvents2.StatusTextChange イベントを処理するメソッドです。
    /// </summary>
    internal delegate void DWebBrowserEvents2_StatusTextChangeEventHandler(string text);
}
