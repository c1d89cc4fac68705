using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// DWebBrowserEvents2 のイベントを .NET のイベントとして公開するインターフェイスです。
    /// 接続は <see cref="DWebBrowserEvents2_EventProvider"/> が行います。
    /// </summary>
    [ComEventInterface(typeof(DWebBrowserEvents2), typeof(DWebBrowserEvents2_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
    internal interface DWebBrowserEvents2_Event
    {
        /// <summary>Internet Explorer が終了するときに発生します。</summary>
        event DWebBrowserEvents2_OnQuitEventHandler OnQuit;

        /// <summary>Internet Explorer が新しいプロセスでナビゲーションを続けるときに発生します。</summary>
        event DWebBrowserEvents2_NewProcessEventHandler NewProcess;
    }
}
