namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// DWebBrowserEvents2.BeforeNavigate2 イベントを処理するメソッドです。
    /// </summary>
    internal delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object pDisp, ref object url, ref object flags, ref object targetFrameName, ref object postData, ref object headers, ref bool cancel);
}
