namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// DWebBrowserEvents2.UpdatePageStatus イベントを処理するメソッドです。
    /// </summary>
    internal delegate void DWebBrowserEvents2_UpdatePageStatusEventHandler(object pDisp, ref object page, ref object done);
}
