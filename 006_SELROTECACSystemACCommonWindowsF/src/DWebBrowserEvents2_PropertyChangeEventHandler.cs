namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// DWebBrowserEvents2.PropertyChange イベントを処理するメソッドです。
    /// </summary>
    internal delegate void DWebBrowserEvents2_PropertyChangeEventHandler(string property);
}
