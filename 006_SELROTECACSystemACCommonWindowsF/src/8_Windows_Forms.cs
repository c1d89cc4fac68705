/*
 * Declares the interop types a Windows Forms layer uses to work with native code: the FINDREPLACE
 * structure for the Win32 find/replace common dialog, with its option flags and hook callback, a
 * late-bound COM folder interface, and delegate signatures for two sets of web browser events.
 * Only layouts and signatures are declared, and no member has a body. The public enums
 * FindReplaceDialogType and FindDirection give managed callers a dialog mode and a search
 * direction without exposing the internal flag values.
 */
using System;

using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Resources;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// Members carry the implicit values Find = 0 and Replace = 1, which are unrelated to the
    /// FindReplaceOptions bits.
    /// </summary>
    public enum FindReplaceDialogType
    {
        Find,
        Replace
    }

    /// <summary>
    /// Sequential layout reproduces the native field order, so fields must not be reordered or
    /// retyped. With CharSet.Unicode the buffers behind lpstrFindWhat and lpstrReplaceWith hold
    /// UTF-16 text, and their lengths are WORD byte counts capped at 65535. lStructSize is expected
    /// to equal the marshaled size of this struct, which differs between 32- and 64-bit processes
    /// because several fields are pointer-sized.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct FINDREPLACE
    {
        //DWORD        
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 lStructSize;

        //HWND        
        [MarshalAs(UnmanagedType.SysInt)]
        public IntPtr hwndOwner;

        //HINSTANCE
        [MarshalAs(UnmanagedType.SysInt)]
        public IntPtr hInstance;

        //DWORD
        [MarshalAs(UnmanagedType.U4)]
        public FindReplaceOptions Flags;

        //LPTSTR
        [MarshalAs(UnmanagedType.SysInt)]
        public IntPtr lpstrFindWhat;

        //LPTSTR
        [MarshalAs(UnmanagedType.SysInt)]
        public IntPtr lpstrReplaceWith;

        //WORD
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 wFindWhatLen;

        //WORD
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 wReplaceWithLen;

        //LPARAM        
        [MarshalAs(UnmanagedType.SysInt)]
        public IntPtr lCustData;

        //LPFRHOOKPROC        
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public FRHookProc lpfnHook;

        //LPCTSTR        
        [MarshalAs(UnmanagedType.SysInt)]
        public IntPtr lpTemplateName;

    }

    /// <summary>
    /// Values combine bitwise. The uint base type is required because FR_MATCHALEFHAMZA sets the
    /// top bit, 0x80000000, which does not fit in a signed int. The struct marshals this enum as U4
    /// into its DWORD Flags field.
    /// </summary>
    [Flags]
    internal enum FindReplaceOptions : uint
    {
        /// <summary>
        /// If set, downward search, else Up
        /// </summary>
        FR_DOWN = 0x00000001,
        /// <summary>
        /// Match complete word only
        /// </summary>
        FR_WHOLEWORD = 0x00000002,
        /// <summary>
        /// If set, honor case, else ignore it
        /// </summary>
        FR_MATCHCASE = 0x00000004,
        /// <summary>
        /// The dialog sets this bit in a notification when the user asks for the next match.
        /// </summary>
        FR_FINDNEXT = 0x00000008,

        /// <summary>
        /// Notification bit for replacing one match with the text in lpstrReplaceWith.
        /// </summary>
        FR_REPLACE = 0x00000010,

        /// <summary>
        /// Notification bit for replacing every match.
        /// </summary>
        FR_REPLACEALL = 0x00000020,

        /// <summary>
        /// Notification that the dialog is closing, after which its window handle must not be used.
        /// </summary>
        FR_DIALOGTERM = 0x00000040,

        FR_SHOWHELP = 0x00000080,

        /// <summary>
        /// Makes the dialog call lpfnHook. Without this bit the hook field is ignored.
        /// </summary>
        FR_ENABLEHOOK = 0x00000100,

        /// <summary>
        /// Loads the dialog template named by lpTemplateName from the module in hInstance.
        /// </summary>
        FR_ENABLETEMPLATE = 0x00000200,

        /// <summary>
        /// FR_NOUPDOWN, FR_NOMATCHCASE and FR_NOWHOLEWORD disable their controls, while the FR_HIDE
        /// variants below remove those controls instead.
        /// </summary>
        FR_NOUPDOWN = 0x00000400,

        FR_NOMATCHCASE = 0x00000800,

        FR_NOWHOLEWORD = 0x00001000,

        /// <summary>
        /// Treats hInstance as a memory block that already holds the template, so lpTemplateName is
        /// not used.
        /// </summary>
        FR_ENABLETEMPLATEHANDLE = 0x00002000,

        /// <summary>
        /// To hide the Up/Down radio
        /// </summary>
        FR_HIDEUPDOWN = 0x00004000,
        /// <summary>
        /// To hide the Match Case Checkbox
        /// </summary>
        FR_HIDEMATCHCASE = 0x00008000,

        /// <summary>
        /// To disable the Whole Word checkbox
        /// </summary>
        FR_HIDEWHOLEWORD = 0x00010000,

        /// <summary>
        /// Raw or Raw Omitting Diacritics
        /// </summary>
        FR_RAW = 0x00020000,

        /// <summary>
        /// This bit and the two after it occupy the top three bits, well away from the low dialog
        /// bits.
        /// </summary>
        FR_MATCHDIAC = 0x20000000,

        FR_MATCHKASHIDA = 0x40000000,

        FR_MATCHALEFHAMZA = 0x80000000
    }

    /// <summary>
    /// The dialog calls this for each message when FR_ENABLEHOOK is set, and a nonzero return tells
    /// it the message was handled. Because the struct marshals the delegate as a function pointer,
    /// the delegate instance must stay referenced while the dialog is open. Otherwise the garbage
    /// collector can reclaim the thunk that native code still calls.
    /// </summary>
    [return: MarshalAs(UnmanagedType.SysInt)]
    internal delegate IntPtr FRHookProc(
        [MarshalAs(UnmanagedType.SysInt)] IntPtr hdlg,  // HWND 
        [MarshalAs(UnmanagedType.U4)] uint uiMsg,       // UINT 
        [MarshalAs(UnmanagedType.SysInt)] IntPtr wParam,// UINT 
        [MarshalAs(UnmanagedType.SysInt)] IntPtr lParam // LONG 
    );

    /// <summary>
    /// Members carry the implicit values Up = 0 and Down = 1.
    /// </summary>
    public enum FindDirection
    {
        Up,
        Down
    }

    /// <summary>
    /// ComImport binds this interface to an existing COM type through its GUID, so members must
    /// keep their declared order and signatures. InternalCall leaves each call to the runtime's COM
    /// interop.
    /// </summary>
    [Guid("BBCBDE60-C3FF-11CE-8350-444553540000"), 
        ComImport, 
        DefaultMember("Title"), 
        TypeLibType((short)0x1040)
    ]
    internal interface Folder
    {
        /// <summary>
        /// DispId 0 is the dispatch default member, which agrees with DefaultMember("Title"). The
        /// text comes back as a BSTR.
        /// </summary>
        [DispId(0)]
        string Title
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Application and Parent return untyped IDispatch objects, so late binding or casting is
        /// needed to use them.
        /// </summary>
        [DispId(0x60020001)]
        object Application { [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)]get; }

        [DispId(0x60020002)]
        object Parent { [DispId(0x60020002), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)]get; }

        /// <summary>
        /// Returns the same interface type, so moving upward is a chain of ParentFolder calls.
        /// </summary>
        [DispId(0x60020003)]
        Folder ParentFolder { [DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]get; }

        [DispId(0x60020004), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FolderItems Items();

        /// <summary>
        /// Looks up a single item by name within this folder, with the name passed as a BSTR.
        /// </summary>
        [DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FolderItem ParseName([In, MarshalAs(UnmanagedType.BStr)] string bName);

        /// <summary>
        /// vOptions is Optional and marshaled as a VARIANT, so callers may omit it. The same
        /// applies to MoveHere and CopyHere.
        /// </summary>
        [DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall)]
        void NewFolder([In, MarshalAs(UnmanagedType.BStr)] string bName, [Optional, In, MarshalAs(UnmanagedType.Struct)] object vOptions);

        /// <summary>
        /// vItem travels as a VARIANT, so its managed type is object.
        /// </summary>
        [DispId(0x60020007), MethodImpl(MethodImplOptions.InternalCall)]
        void MoveHere([In, MarshalAs(UnmanagedType.Struct)] object vItem, [Optional, In, MarshalAs(UnmanagedType.Struct)] object vOptions);

        [DispId(0x60020008), MethodImpl(MethodImplOptions.InternalCall)]
        void CopyHere([In, MarshalAs(UnmanagedType.Struct)] object vItem, [Optional, In, MarshalAs(UnmanagedType.Struct)] object vOptions);

        /// <summary>
        /// iColumn selects which detail text is returned for vItem.
        /// </summary>
        [DispId(0x60020009), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDetailsOf([In, MarshalAs(UnmanagedType.Struct)] object vItem, [In] int iColumn);
    }


    /// <summary>
    /// Cancel is passed by reference in both directions, so a handler that sets it to true reports
    /// back that navigation should stop. PostData is likewise a by-reference VARIANT.
    /// </summary>
    [Serializable]
    internal delegate void DWebBrowserEvents_BeforeNavigateEventHandler(
        [In, MarshalAs(UnmanagedType.BStr)]	string URL,
        int Flags,
        [MarshalAs(UnmanagedType.BStr)]	string TargetFrameName,
        [MarshalAs(UnmanagedType.Struct)]	ref object PostData,
        [MarshalAs(UnmanagedType.BStr)]	string Headers,
        [In, Out]					ref bool Cancel);

    /// <summary>
    /// Both event sets declare this same shape of command id plus enabled flag.
    /// </summary>
    [Serializable]
    internal delegate void DWebBrowserEvents_CommandStateChangeEventHandler(
        [In]	int Command,
        [In]	bool Enable);

    [Serializable]
    internal delegate void DWebBrowserEvents_DownloadBeginEventHandler();

    [Serializable]
    internal delegate void DWebBrowserEvents_DownloadCompleteEventHandler();

    /// <summary>
    /// Takes the same parameters as the top-level BeforeNavigate handler, applied to navigation
    /// inside a frame.
    /// </summary>
    [Serializable]
    internal delegate void DWebBrowserEvents_FrameBeforeNavigateEventHandler(
        [In, MarshalAs(UnmanagedType.BStr)]	string URL,
        int Flags,
        [MarshalAs(UnmanagedType.BStr)]	string TargetFrameName,
        [MarshalAs(UnmanagedType.Struct)]	ref object PostData,
        [MarshalAs(UnmanagedType.BStr)]	string Headers,
        [In, Out]					ref bool Cancel);

    /// <summary>
    /// Progress measured against ProgressMax gives the fraction done. For example, 25 of 100 is a
    /// quarter.
    /// </summary>
    [Serializable]
    internal delegate void DWebBrowserEvents_ProgressChangeEventHandler(
        [In]	int Progress,
        [In]	int ProgressMax);

    /// <summary>
    /// Setting Cancel to true through the reference reports back that the quit should not proceed.
    /// </summary>
    [Serializable]
    internal delegate void DWebBrowserEvents_QuitEventHandler(
        [In, Out]	ref bool Cancel);

    [Serializable]
    internal delegate void DWebBrowserEvents_WindowActivateEventHandler();

    [Serializable]
    internal delegate void DWebBrowserEvents_WindowMoveEventHandler();

    [Serializable]
    internal delegate void DWebBrowserEvents_WindowResizeEventHandler();

    #region DWebBrowserEvents2

    //Forwards for _DWebBrowserEvents2_
    [Serializable]
    internal delegate void DWebBrowserEvents2_ClientToHostWindowEventHandler(
        [In, Out]	ref int CX,
        [In, Out]	ref int CY);

    [Serializable]
    internal delegate void DWebBrowserEvents2_CommandStateChangeEventHandler(
        [In]	int Command,
        [In]	bool Enable);

    [Serializable]
    internal delegate void DWebBrowserEvents2_DownloadBeginEventHandler();

    [Serializable]
    internal delegate void DWebBrowserEvents2_DownloadCompleteEventHandler();

    /// <summary>
    /// A by-reference Cancel lets the handler stop the download that is announced here.
    /// </summary>
    [Serializable]
    internal delegate void DWebBrowserEvents2_FileDownloadEventHandler(
        [In]				bool ActiveDocument,
        [In, Out]			ref bool Cancel);

    [Serializable]
    internal delegate void DWebBrowserEvents2_OnFullScreenEventHandler(
        [In]  bool FullScreen);

    [Serializable]
    internal delegate void DWebBrowserEvents2_OnMenuBarEventHandler(
        [In]  bool MenuBar);

    [Serializable]
    internal delegate void DWebBrowserEvents2_OnQuitEventHandler();

    [Serializable]
    internal delegate void DWebBrowserEvents2_OnStatusBarEventHandler(
        [In]  bool StatusBar);

    [Serializable]
    internal delegate void DWebBrowserEvents2_OnTheaterModeEventHandler(
        [In]	bool TheaterMode);

    [Serializable]
    internal delegate void DWebBrowserEvents2_OnToolBarEventHandler(
        [In]  bool ToolBar);

    [Serializable]
    internal delegate void DWebBrowserEvents2_OnVisibleEventHandler(
        [In]  bool Visible);

    [Serializable]
    internal delegate void DWebBrowserEvents2_PrintTemplateInstantiationEventHandler(
        [In, MarshalAs(UnmanagedType.IDispatch)]	object pDisp);

    [Serializable]
    internal delegate void DWebBrowserEvents2_PrintTemplateTeardownEventHandler(
        [In, MarshalAs(UnmanagedType.IDispatch)]	object pDisp);

    [Serializable]
    internal delegate void DWebBrowserEvents2_PrivacyImpactedStateChangeEventHandler(
        [In]	bool bImpacted);

    [Serializable]
    internal delegate void DWebBrowserEvents2_ProgressChangeEventHandler(
        [In]	int Progress,
        [In]	int ProgressMax);

    [Serializable]
    internal delegate void DWebBrowserEvents2_SetPhishingFilterStatusEventHandler(
        [In]	int PhishingFilterStatus);

    [Serializable]
    internal delegate void DWebBrowserEvents2_SetSecureLockIconEventHandler(
        [In]	int SecureLockIcon);

    /// <summary>
    /// URL arrives as a by-reference VARIANT, and dwCount is an unsigned count.
    /// </summary>
    [Serializable]
    internal delegate void DWebBrowserEvents2_ThirdPartyUrlBlockedEventHandler(
        [In, MarshalAs(UnmanagedType.Struct)]	ref object URL,
        [In]	uint dwCount);

    /// <summary>
    /// Setting Cancel through the reference reports back whether the window, child or top-level as
    /// IsChildWindow says, may close.
    /// </summary>
    [Serializable]
    internal delegate void DWebBrowserEvents2_WindowClosingEventHandler(
        [In]				bool IsChildWindow,
        [In, Out]			ref bool Cancel);

    [Serializable]
    internal delegate void DWebBrowserEvents2_WindowSetHeightEventHandler(
        [In]  int Height);

    [Serializable]
    internal delegate void DWebBrowserEvents2_WindowSetLeftEventHandler(
        [In]  int Left);

    [Serializable]
    internal delegate void DWebBrowserEvents2_WindowSetResizableEventHandler(
        [In]  bool Resizable);

    [Serializable]
    internal delegate void DWebBrowserEvents2_WindowSetTopEventHandler(
        [In]  int Top);

    [Serializable]
    internal delegate void DWebBrowserEvents2_WindowSetWidthEventHandler(
        [In]  int Width);

    /// <summary>
    /// Only bits that are set in dwValidFlagsMask are meaningful in dwWindowStateFlags. For
    /// example, flags 0x3 with mask 0x1 leave only bit 0 carrying a state.
    /// </summary>
    [Serializable]
    internal delegate void DWebBrowserEvents2_WindowStateChangedEventHandler(
        [In]	uint dwWindowStateFlags,
        [In]	uint dwValidFlagsMask);

    #endregion
}
