/*
 * Declares the browser's COM event dispinterface so that a managed sink can receive the events a
 * browser object raises. Events arrive through IDispatch::Invoke by DispId, not by method name or
 * order, so each DispId must match the interface's own ID and the Guid must match its IID.
 * Parameters marked VariantBool marshal as 16-bit VARIANT_BOOL; a plain bool would marshal as a
 * 4-byte BOOL. Objects marked Struct carry VARIANT values, and ref parameters are passed by
 * reference so that a handler can write a result back.
 */
using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// Internet Explorer のイベント (DWebBrowserEvents2 ディスパッチ インターフェイス) です。
    /// </summary>
    [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
    internal interface DWebBrowserEvents2
    {
        /// <summary>
        /// Setting cancel to true before returning stops the navigation; url, headers, postData and
        /// the other VARIANT arguments arrive by reference as ref object.
        /// </summary>
        [DispId(250)]
        void BeforeNavigate2([MarshalAs(UnmanagedType.IDispatch)] object pDisp, [MarshalAs(UnmanagedType.Struct)] ref object url, [MarshalAs(UnmanagedType.Struct)] ref object flags, [MarshalAs(UnmanagedType.Struct)] ref object targetFrameName, [MarshalAs(UnmanagedType.Struct)] ref object postData, [MarshalAs(UnmanagedType.Struct)] ref object headers, [MarshalAs(UnmanagedType.VariantBool)] ref bool cancel);

        /// <summary>
        /// The sizes are passed by reference, so the handler can change the requested width and
        /// height.
        /// </summary>
        [DispId(268)]
        void ClientToHostWindow(ref int cx, ref int cy);

        [DispId(105)]
        void CommandStateChange(int command, [MarshalAs(UnmanagedType.VariantBool)] bool enable);

        [DispId(259)]
        void DocumentComplete([MarshalAs(UnmanagedType.IDispatch)] object pDisp, [MarshalAs(UnmanagedType.Struct)] ref object url);

        [DispId(106)]
        void DownloadBegin();

        [DispId(104)]
        void DownloadComplete();

        /// <summary>
        /// Setting cancel to true stops the download.
        /// </summary>
        [DispId(270)]
        void FileDownload([MarshalAs(UnmanagedType.VariantBool)] bool activeDocument, [MarshalAs(UnmanagedType.VariantBool)] ref bool cancel);

        [DispId(252)]
        void NavigateComplete2([MarshalAs(UnmanagedType.IDispatch)] object pDisp, [MarshalAs(UnmanagedType.Struct)] ref object url);

        [DispId(271)]
        void NavigateError([MarshalAs(UnmanagedType.IDispatch)] object pDisp, [MarshalAs(UnmanagedType.Struct)] ref object url, [MarshalAs(UnmanagedType.Struct)] ref object frame, [MarshalAs(UnmanagedType.Struct)] ref object statusCode, [MarshalAs(UnmanagedType.VariantBool)] ref bool cancel);

        [DispId(284)]
        void NewProcess(int causeFlag, [MarshalAs(UnmanagedType.IDispatch)] object browser, [MarshalAs(UnmanagedType.VariantBool)] ref bool cancel);

        /// <summary>
        /// ppDisp is passed by reference so the handler can supply the object that hosts the new
        /// window; setting cancel to true blocks the window.
        /// </summary>
        [DispId(251)]
        void NewWindow2([MarshalAs(UnmanagedType.Struct)] ref object ppDisp, [MarshalAs(UnmanagedType.VariantBool)] ref bool cancel);

        /// <summary>
        /// Same by-reference pair as NewWindow2, plus flags and the two URLs passed as BSTR
        /// strings.
        /// </summary>
        [DispId(273)]
        void NewWindow3([MarshalAs(UnmanagedType.Struct)] ref object ppDisp, [MarshalAs(UnmanagedType.VariantBool)] ref bool cancel, uint flags, [MarshalAs(UnmanagedType.BStr)] string urlContext, [MarshalAs(UnmanagedType.BStr)] string url);

        [DispId(258)]
        void OnFullScreen([MarshalAs(UnmanagedType.VariantBool)] bool fullScreen);

        [DispId(256)]
        void OnMenuBar([MarshalAs(UnmanagedType.VariantBool)] bool menuBar);

        [DispId(253)]
        void OnQuit();

        [DispId(257)]
        void OnStatusBar([MarshalAs(UnmanagedType.VariantBool)] bool statusBar);

        [DispId(260)]
        void OnTheaterMode([MarshalAs(UnmanagedType.VariantBool)] bool theaterMode);

        [DispId(255)]
        void OnToolBar([MarshalAs(UnmanagedType.VariantBool)] bool toolBar);

        [DispId(254)]
        void OnVisible([MarshalAs(UnmanagedType.VariantBool)] bool visible);

        [DispId(225)]
        void PrintTemplateInstantiation([MarshalAs(UnmanagedType.IDispatch)] object pDisp);

        [DispId(226)]
        void PrintTemplateTeardown([MarshalAs(UnmanagedType.IDispatch)] object pDisp);

        [DispId(272)]
        void PrivacyImpactedStateChange([MarshalAs(UnmanagedType.VariantBool)] bool impacted);

        [DispId(108)]
        void ProgressChange(int progress, int progressMax);

        [DispId(112)]
        void PropertyChange([MarshalAs(UnmanagedType.BStr)] string property);

        [DispId(286)]
        void RedirectXDomainBlocked([MarshalAs(UnmanagedType.IDispatch)] object pDisp, [MarshalAs(UnmanagedType.Struct)] ref object startUrl, [MarshalAs(UnmanagedType.Struct)] ref object redirectUrl, [MarshalAs(UnmanagedType.Struct)] ref object frame, [MarshalAs(UnmanagedType.Struct)] ref object statusCode);

        [DispId(282)]
        void SetPhishingFilterStatus(int phishingFilterStatus);

        [DispId(269)]
        void SetSecureLockIcon(int secureLockIcon);

        [DispId(102)]
        void StatusTextChange([MarshalAs(UnmanagedType.BStr)] string text);

        [DispId(285)]
        void ThirdPartyUrlBlocked([MarshalAs(UnmanagedType.Struct)] ref object url, uint flags);

        [DispId(113)]
        void TitleChange([MarshalAs(UnmanagedType.BStr)] string text);

        [DispId(227)]
        void UpdatePageStatus([MarshalAs(UnmanagedType.IDispatch)] object pDisp, [MarshalAs(UnmanagedType.Struct)] ref object page, [MarshalAs(UnmanagedType.Struct)] ref object done);

        /// <summary>
        /// Setting cancel to true keeps the window open; isChildWindow is passed by value only.
        /// </summary>
        [DispId(263)]
        void WindowClosing([MarshalAs(UnmanagedType.VariantBool)] bool isChildWindow, [MarshalAs(UnmanagedType.VariantBool)] ref bool cancel);

        [DispId(267)]
        void WindowSetHeight(int height);

        [DispId(264)]
        void WindowSetLeft(int left);

        [DispId(262)]
        void WindowSetResizable([MarshalAs(UnmanagedType.VariantBool)] bool resizable);

        [DispId(265)]
        void WindowSetTop(int top);

        [DispId(266)]
        void WindowSetWidth(int width);

        [DispId(283)]
        void WindowStateChanged(uint flags, uint validFlagsMask);
    }
}
