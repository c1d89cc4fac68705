namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// DWebBrowserEvents2.RedirectXDomainBlocked イベントを処理するメソッドです。
    /// </summary>
    internal delegate void DWebBrowserEvents2_RedirectXDomainBlockedEventHandler(object pDisp, ref object startUrl, ref object redirectUrl, ref object frame, ref object statusCode);
}
