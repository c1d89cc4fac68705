namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// DWebBrowserEvents2.NewWindow3 イベントを処理するメソッドです。
    /// </summary>
    internal delegate void DWebBrowserEvents2_NewWindow3EventHandler(ref object ppDisp, ref bool cancel, uint flags, string urlContext, string url);
}
