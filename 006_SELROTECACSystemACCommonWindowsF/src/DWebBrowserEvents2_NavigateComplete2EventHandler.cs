namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// DWebBrowserEvents2.NavigateComplete2 イベントを処理するメソッドです。
    /// </summary>
    internal delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object pDisp, ref object url);
}
