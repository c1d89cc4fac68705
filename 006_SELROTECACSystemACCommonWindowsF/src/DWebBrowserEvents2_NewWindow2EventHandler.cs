namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// DWebBrowserEvents2.NewWindow2 イベントを処理するメソッドです。
    /// </summary>
    internal delegate void DWebBrowserEvents2_NewWindow2EventHandler(ref object ppDisp, ref bool cancel);
}
