/*
 * Receives the browser control's DWebBrowserEvents2 notifications and hands each one to a matching
 * delegate field. Every interface method follows the same pattern: if its delegate field is null
 * the call does nothing, otherwise the delegate is invoked with the same arguments in the same
 * order. Parameters passed by ref are forwarded by ref, so any value a handler writes, such as
 * setting cancel to true, reaches the caller of the interface method once it returns. The fields
 * are independent, so assigning one has no effect on any other event.
 */
using SELROTEC.ACSystem.ACCommon.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM clients
    /// reach this object only through the DWebBrowserEvents2 interface it implements; FHidden marks
    /// the type as hidden in an exported type library.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    internal sealed class DWebBrowserEvents2_SinkHelper : DWebBrowserEvents2
    {
        /// <summary>
        /// There is one public delegate field per event, and each interface method reads only the
        /// field that shares its name. A null field means that event is ignored. Assigning a
        /// delegate is the only setup an event needs, and a plain assignment replaces any handler
        /// stored there before.
        /// </summary>
        public DWebBrowserEvents2_BeforeNavigate2EventHandler m_BeforeNavigate2Delegate;
        public DWebBrowserEvents2_ClientToHostWindowEventHandler m_ClientToHostWindowDelegate;
        public DWebBrowserEvents2_CommandStateChangeEventHandler m_CommandStateChangeDelegate;
        public DWebBrowserEvents2_DocumentCompleteEventHandler m_DocumentCompleteDelegate;
        public DWebBrowserEvents2_DownloadBeginEventHandler m_DownloadBeginDelegate;
        public DWebBrowserEvents2_DownloadCompleteEventHandler m_DownloadCompleteDelegate;
        public int m_dwCookie;
        public DWebBrowserEvents2_FileDownloadEventHandler m_FileDownloadDelegate;
        public DWebBrowserEvents2_NavigateComplete2EventHandler m_NavigateComplete2Delegate;
        public DWebBrowserEvents2_NavigateErrorEventHandler m_NavigateErrorDelegate;
        public DWebBrowserEvents2_NewProcessEventHandler m_NewProcessDelegate;
        public DWebBrowserEvents2_NewWindow2EventHandler m_NewWindow2Delegate;
        public DWebBrowserEvents2_NewWindow3EventHandler m_NewWindow3Delegate;
        public DWebBrowserEvents2_OnFullScreenEventHandler m_OnFullScreenDelegate;
        public DWebBrowserEvents2_OnMenuBarEventHandler m_OnMenuBarDelegate;
        public DWebBrowserEvents2_OnQuitEventHandler m_OnQuitDelegate;
        public DWebBrowserEvents2_OnStatusBarEventHandler m_OnStatusBarDelegate;
        public DWebBrowserEvents2_OnTheaterModeEventHandler m_OnTheaterModeDelegate;
        public DWebBrowserEvents2_OnToolBarEventHandler m_OnToolBarDelegate;
        public DWebBrowserEvents2_OnVisibleEventHandler m_OnVisibleDelegate;
        public DWebBrowserEvents2_PrintTemplateInstantiationEventHandler m_PrintTemplateInstantiationDelegate;
        public DWebBrowserEvents2_PrintTemplateTeardownEventHandler m_PrintTemplateTeardownDelegate;
        public DWebBrowserEvents2_PrivacyImpactedStateChangeEventHandler m_PrivacyImpactedStateChangeDelegate;
        public DWebBrowserEvents2_ProgressChangeEventHandler m_ProgressChangeDelegate;
        public DWebBrowserEvents2_PropertyChangeEventHandler m_PropertyChangeDelegate;
        public DWebBrowserEvents2_RedirectXDomainBlockedEventHandler m_RedirectXDomainBlockedDelegate;
        public DWebBrowserEvents2_SetPhishingFilterStatusEventHandler m_SetPhishingFilterStatusDelegate;
        public DWebBrowserEvents2_SetSecureLockIconEventHandler m_SetSecureLockIconDelegate;
        public DWebBrowserEvents2_StatusTextChangeEventHandler m_StatusTextChangeDelegate;
        public DWebBrowserEvents2_ThirdPartyUrlBlockedEventHandler m_ThirdPartyUrlBlockedDelegate;
        public DWebBrowserEvents2_TitleChangeEventHandler m_TitleChangeDelegate;
        public DWebBrowserEvents2_UpdatePageStatusEventHandler m_UpdatePageStatusDelegate;
        public DWebBrowserEvents2_WindowClosingEventHandler m_WindowClosingDelegate;
        public DWebBrowserEvents2_WindowSetHeightEventHandler m_WindowSetHeightDelegate;
        public DWebBrowserEvents2_WindowSetLeftEventHandler m_WindowSetLeftDelegate;
        public DWebBrowserEvents2_WindowSetResizableEventHandler m_WindowSetResizableDelegate;
        public DWebBrowserEvents2_WindowSetTopEventHandler m_WindowSetTopDelegate;
        public DWebBrowserEvents2_WindowSetWidthEventHandler m_WindowSetWidthDelegate;
        public DWebBrowserEvents2_WindowStateChangedEventHandler m_WindowStateChangedDelegate;

        /// <summary>
        /// Internal, so only code in this assembly can create the sink. A new instance starts with
        /// every delegate field null and so ignores all events until fields are assigned.
        /// </summary>
        internal DWebBrowserEvents2_SinkHelper()
        {
        }

        /// <summary>
        /// Navigation details and the cancel flag are forwarded by reference. If the handler sets
        /// cancel to true, the caller reads true after this returns; if the field is null, cancel
        /// keeps the value the caller passed in. With a multicast delegate, each subscriber sees
        /// the ref values left by the one before it, and the caller gets whatever the last one
        /// wrote.
        /// </summary>
        public void BeforeNavigate2(object pDisp, ref object url, ref object flags, ref object targetFrameName, ref object postData, ref object headers, ref bool cancel)
        {
            if (this.m_BeforeNavigate2Delegate != null)
            {
                this.m_BeforeNavigate2Delegate(pDisp, ref url, ref flags, ref targetFrameName, ref postData, ref headers, ref cancel);
            }
        }

        /// <summary>
        /// cx and cy go by reference, so a handler can overwrite the width and height and the
        /// caller reads the new values; with no handler both come back unchanged.
        /// </summary>
        public void ClientToHostWindow(ref int cx, ref int cy)
        {
            if (this.m_ClientToHostWindowDelegate != null)
            {
                this.m_ClientToHostWindowDelegate(ref cx, ref cy);
            }
        }

        /// <summary>
        /// command and enable are passed by value, so nothing flows back to the caller.
        /// </summary>
        public void CommandStateChange(int command, bool enable)
        {
            if (this.m_CommandStateChangeDelegate != null)
            {
                this.m_CommandStateChangeDelegate(command, enable);
            }
        }

        /// <summary>
        /// url is passed by reference, so a handler that assigns it also changes the caller's
        /// variable; pDisp is a plain copy of the reference.
        /// </summary>
        public void DocumentComplete(object pDisp, ref object url)
        {
            if (this.m_DocumentCompleteDelegate != null)
            {
                this.m_DocumentCompleteDelegate(pDisp, ref url);
            }
        }

        /// <summary>
        /// Takes no arguments; its only effect is running the handler when one is assigned, and the
        /// same holds for DownloadComplete below.
        /// </summary>
        public void DownloadBegin()
        {
            if (this.m_DownloadBeginDelegate != null)
            {
                this.m_DownloadBeginDelegate();
            }
        }

        public void DownloadComplete()
        {
            if (this.m_DownloadCompleteDelegate != null)
            {
                this.m_DownloadCompleteDelegate();
            }
        }

        /// <summary>
        /// activeDocument is a copy, while cancel is by reference: a handler that sets it to true
        /// hands true back to the caller.
        /// </summary>
        public void FileDownload(bool activeDocument, ref bool cancel)
        {
            if (this.m_FileDownloadDelegate != null)
            {
                this.m_FileDownloadDelegate(activeDocument, ref cancel);
            }
        }

        /// <summary>
        /// Has the same shape as DocumentComplete, with pDisp by value and url by reference.
        /// </summary>
        public void NavigateComplete2(object pDisp, ref object url)
        {
            if (this.m_NavigateComplete2Delegate != null)
            {
                this.m_NavigateComplete2Delegate(pDisp, ref url);
            }
        }

        /// <summary>
        /// Every value after pDisp goes by reference. statusCode arrives typed as object and is not
        /// converted here, so a handler gets the boxed value as received. Writes to cancel reach
        /// the caller.
        /// </summary>
        public void NavigateError(object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel)
        {
            if (this.m_NavigateErrorDelegate != null)
            {
                this.m_NavigateErrorDelegate(pDisp, ref url, ref frame, ref statusCode, ref cancel);
            }
        }

        /// <summary>
        /// causeFlag and browser are copies; only cancel is by reference and can be changed for the
        /// caller.
        /// </summary>
        public void NewProcess(int causeFlag, object browser, ref bool cancel)
        {
            if (this.m_NewProcessDelegate != null)
            {
                this.m_NewProcessDelegate(causeFlag, browser, ref cancel);
            }
        }

        /// <summary>
        /// Both ppDisp and cancel go by reference, so a handler can put a different object into
        /// ppDisp, set cancel, or both, and the caller receives the result.
        /// </summary>
        public void NewWindow2(ref object ppDisp, ref bool cancel)
        {
            if (this.m_NewWindow2Delegate != null)
            {
                this.m_NewWindow2Delegate(ref ppDisp, ref cancel);
            }
        }

        /// <summary>
        /// The first two parameters go by reference and the last three by value, in the same order
        /// as the delegate expects. flags is unsigned, so it never arrives as a negative number.
        /// </summary>
        public void NewWindow3(ref object ppDisp, ref bool cancel, uint flags, string urlContext, string url)
        {
            if (this.m_NewWindow3Delegate != null)
            {
                this.m_NewWindow3Delegate(ref ppDisp, ref cancel, flags, urlContext, url);
            }
        }

        /// <summary>
        /// This method and the four On… methods after OnQuit each forward a single bool by value
        /// and return nothing to the caller.
        /// </summary>
        public void OnFullScreen(bool fullScreen)
        {
            if (this.m_OnFullScreenDelegate != null)
            {
                this.m_OnFullScreenDelegate(fullScreen);
            }
        }

        public void OnMenuBar(bool menuBar)
        {
            if (this.m_OnMenuBarDelegate != null)
            {
                this.m_OnMenuBarDelegate(menuBar);
            }
        }

        /// <summary>
        /// Takes no arguments and only runs the handler when one is assigned.
        /// </summary>
        public void OnQuit()
        {
            if (this.m_OnQuitDelegate != null)
            {
                this.m_OnQuitDelegate();
            }
        }

        public void OnStatusBar(bool statusBar)
        {
            if (this.m_OnStatusBarDelegate != null)
            {
                this.m_OnStatusBarDelegate(statusBar);
            }
        }

        public void OnTheaterMode(bool theaterMode)
        {
            if (this.m_OnTheaterModeDelegate != null)
            {
                this.m_OnTheaterModeDelegate(theaterMode);
            }
        }

        public void OnToolBar(bool toolBar)
        {
            if (this.m_OnToolBarDelegate != null)
            {
                this.m_OnToolBarDelegate(toolBar);
            }
        }

        public void OnVisible(bool visible)
        {
            if (this.m_OnVisibleDelegate != null)
            {
                this.m_OnVisibleDelegate(visible);
            }
        }

        /// <summary>
        /// pDisp is forwarded by value; this method and PrintTemplateTeardown differ only in which
        /// field they read.
        /// </summary>
        public void PrintTemplateInstantiation(object pDisp)
        {
            if (this.m_PrintTemplateInstantiationDelegate != null)
            {
                this.m_PrintTemplateInstantiationDelegate(pDisp);
            }
        }

        public void PrintTemplateTeardown(object pDisp)
        {
            if (this.m_PrintTemplateTeardownDelegate != null)
            {
                this.m_PrintTemplateTeardownDelegate(pDisp);
            }
        }

        public void PrivacyImpactedStateChange(bool impacted)
        {
            if (this.m_PrivacyImpactedStateChangeDelegate != null)
            {
                this.m_PrivacyImpactedStateChangeDelegate(impacted);
            }
        }

        /// <summary>
        /// Both counts are forwarded exactly as given. No division happens here, so a progressMax
        /// of 0 reaches the handler unchanged.
        /// </summary>
        public void ProgressChange(int progress, int progressMax)
        {
            if (this.m_ProgressChangeDelegate != null)
            {
                this.m_ProgressChangeDelegate(progress, progressMax);
            }
        }

        /// <summary>
        /// The property string is forwarded as is, including null or empty.
        /// </summary>
        public void PropertyChange(string property)
        {
            if (this.m_PropertyChangeDelegate != null)
            {
                this.m_PropertyChangeDelegate(property);
            }
        }

        /// <summary>
        /// Every value after pDisp goes by reference, so a handler can replace any of the URLs, the
        /// frame or the status code seen by the caller.
        /// </summary>
        public void RedirectXDomainBlocked(object pDisp, ref object startUrl, ref object redirectUrl, ref object frame, ref object statusCode)
        {
            if (this.m_RedirectXDomainBlockedDelegate != null)
            {
                this.m_RedirectXDomainBlockedDelegate(pDisp, ref startUrl, ref redirectUrl, ref frame, ref statusCode);
            }
        }

        /// <summary>
        /// The int is forwarded without any range check; SetSecureLockIcon below works the same
        /// way.
        /// </summary>
        public void SetPhishingFilterStatus(int phishingFilterStatus)
        {
            if (this.m_SetPhishingFilterStatusDelegate != null)
            {
                this.m_SetPhishingFilterStatusDelegate(phishingFilterStatus);
            }
        }

        public void SetSecureLockIcon(int secureLockIcon)
        {
            if (this.m_SetSecureLockIconDelegate != null)
            {
                this.m_SetSecureLockIconDelegate(secureLockIcon);
            }
        }

        public void StatusTextChange(string text)
        {
            if (this.m_StatusTextChangeDelegate != null)
            {
                this.m_StatusTextChangeDelegate(text);
            }
        }

        /// <summary>
        /// url goes by reference and flags, unsigned, by value.
        /// </summary>
        public void ThirdPartyUrlBlocked(ref object url, uint flags)
        {
            if (this.m_ThirdPartyUrlBlockedDelegate != null)
            {
                this.m_ThirdPartyUrlBlockedDelegate(ref url, flags);
            }
        }

        /// <summary>
        /// text is forwarded unchanged, whether null or empty; StatusTextChange above does the
        /// same.
        /// </summary>
        public void TitleChange(string text)
        {
            if (this.m_TitleChangeDelegate != null)
            {
                this.m_TitleChangeDelegate(text);
            }
        }

        /// <summary>
        /// page and done are both untyped objects passed by reference, and no conversion happens
        /// here.
        /// </summary>
        public void UpdatePageStatus(object pDisp, ref object page, ref object done)
        {
            if (this.m_UpdatePageStatusDelegate != null)
            {
                this.m_UpdatePageStatusDelegate(pDisp, ref page, ref done);
            }
        }

        /// <summary>
        /// isChildWindow is a copy; cancel is by reference, so a handler that sets it to true hands
        /// that value back to the caller.
        /// </summary>
        public void WindowClosing(bool isChildWindow, ref bool cancel)
        {
            if (this.m_WindowClosingDelegate != null)
            {
                this.m_WindowClosingDelegate(isChildWindow, ref cancel);
            }
        }

        /// <summary>
        /// This method and the other int-taking WindowSet methods pass the size or position
        /// unchanged; negative or zero values are not filtered here.
        /// </summary>
        public void WindowSetHeight(int height)
        {
            if (this.m_WindowSetHeightDelegate != null)
            {
                this.m_WindowSetHeightDelegate(height);
            }
        }

        public void WindowSetLeft(int left)
        {
            if (this.m_WindowSetLeftDelegate != null)
            {
                this.m_WindowSetLeftDelegate(left);
            }
        }

        /// <summary>
        /// The bool is passed by value and nothing comes back.
        /// </summary>
        public void WindowSetResizable(bool resizable)
        {
            if (this.m_WindowSetResizableDelegate != null)
            {
                this.m_WindowSetResizableDelegate(resizable);
            }
        }

        public void WindowSetTop(int top)
        {
            if (this.m_WindowSetTopDelegate != null)
            {
                this.m_WindowSetTopDelegate(top);
            }
        }

        public void WindowSetWidth(int width)
        {
            if (this.m_WindowSetWidthDelegate != null)
            {
                this.m_WindowSetWidthDelegate(width);
            }
        }

        /// <summary>
        /// Both uint values pass through as received. This method does not combine flags with
        /// validFlagsMask, so any masking is left to the handler.
        /// </summary>
        public void WindowStateChanged(uint flags, uint validFlagsMask)
        {
            if (this.m_WindowStateChangedDelegate != null)
            {
                this.m_WindowStateChangedDelegate(flags, validFlagsMask);
            }
        }
    }
}
