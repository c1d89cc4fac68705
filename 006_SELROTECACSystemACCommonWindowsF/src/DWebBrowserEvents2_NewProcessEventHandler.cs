namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// DWebBrowserEvents2.NewProcess イベントを処理するメソッドです。
    /// </summary>
    internal delegate void DWebBrowserEvents2_NewProcessEventHandler(int causeFlag, object browser, ref bool cancel);
}
