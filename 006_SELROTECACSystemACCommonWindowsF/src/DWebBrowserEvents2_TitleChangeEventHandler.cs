namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// DWebBrowserEvents2.TitleChange イベントを処理するメソッドです。
    /// </summary>
    internal delegate void DWebBrowserEvents2_TitleChangeEventHandler(string text);
}
