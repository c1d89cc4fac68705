namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// DWebBrowserEvents2.NavigateError イベントを処理するメソッドです。
    /// </summary>
    internal delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel);
}
