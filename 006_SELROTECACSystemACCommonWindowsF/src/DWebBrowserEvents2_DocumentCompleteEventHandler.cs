namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// DWebBrowserEvents2.DocumentComplete イベントを処理するメソッドです。
    /// </summary>
    internal delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object pDisp, ref object url);
}
