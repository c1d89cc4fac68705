/*
 * Declares the browser interface used to drive an Internet Explorer instance. The interface is
 * dual, so the runtime places the IDispatch slots first, and the declared methods must then follow
 * the exact native slot order. Inserting, removing or reordering a member shifts every later call
 * onto the wrong native function. PreserveSig keeps each HRESULT as the return value instead of
 * turning failures into exceptions, so callers must test it.
 */
using System;
using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// Internet Explorer のブラウザー (IWebBrowser2 インターフェイス) です。
    /// 仮想関数テーブルの順序は IWebBrowser、IWebBrowserApp、IWebBrowser2 の定義どおりで、
    /// Navigate2 までを宣言しています。戻り値は HRESULT です。
    /// </summary>
    [ComImport, Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IWebBrowser2
    {
        #region IWebBrowser
        /// <summary>
        /// Members up to get_Busy fill the IWebBrowser slots, and even methods that are never
        /// called must stay as placeholders for their positions.
        /// </summary>
        [PreserveSig] int GoBack();
        [PreserveSig] int GoForward();
        [PreserveSig] int GoHome();
        [PreserveSig] int GoSearch();
        /// <summary>
        /// The URL goes as a BSTR, while the optional arguments are ref VARIANTs, so each must be a
        /// variable even when the caller has nothing to pass.
        /// </summary>
        [PreserveSig] int Navigate([MarshalAs(UnmanagedType.BStr)] string url, [MarshalAs(UnmanagedType.Struct)] ref object flags, [MarshalAs(UnmanagedType.Struct)] ref object targetFrameName, [MarshalAs(UnmanagedType.Struct)] ref object postData, [MarshalAs(UnmanagedType.Struct)] ref object headers);
        [PreserveSig] int Refresh();
        [PreserveSig] int Refresh2([MarshalAs(UnmanagedType.Struct)] ref object level);
        [PreserveSig] int Stop();
        [PreserveSig] int get_Application([MarshalAs(UnmanagedType.IDispatch)] out object application);
        [PreserveSig] int get_Parent([MarshalAs(UnmanagedType.IDispatch)] out object parent);
        [PreserveSig] int get_Container([MarshalAs(UnmanagedType.IDispatch)] out object container);
        [PreserveSig] int get_Document([MarshalAs(UnmanagedType.IDispatch)] out object document);
        /// <summary>
        /// VariantBool marshals the 16-bit VARIANT_BOOL, where true is -1; a plain bool would
        /// marshal a 4-byte BOOL and misread the result.
        /// </summary>
        [PreserveSig] int get_TopLevelContainer([MarshalAs(UnmanagedType.VariantBool)] out bool topLevelContainer);
        [PreserveSig] int get_Type([MarshalAs(UnmanagedType.BStr)] out string type);
        [PreserveSig] int get_Left(out int left);
        [PreserveSig] int put_Left(int left);
        [PreserveSig] int get_Top(out int top);
        [PreserveSig] int put_Top(int top);
        [PreserveSig] int get_Width(out int width);
        [PreserveSig] int put_Width(int width);
        [PreserveSig] int get_Height(out int height);
        [PreserveSig] int put_Height(int height);
        [PreserveSig] int get_LocationName([MarshalAs(UnmanagedType.BStr)] out string locationName);
        [PreserveSig] int get_LocationURL([MarshalAs(UnmanagedType.BStr)] out string locationURL);
        [PreserveSig] int get_Busy([MarshalAs(UnmanagedType.VariantBool)] out bool busy);
        #endregion

        #region IWebBrowserApp
        /// <summary>
        /// Slots from Quit to put_FullScreen belong to IWebBrowserApp and come after all the
        /// IWebBrowser ones.
        /// </summary>
        [PreserveSig] int Quit();
        [PreserveSig] int ClientToWindow(ref int cx, ref int cy);
        [PreserveSig] int PutProperty([MarshalAs(UnmanagedType.BStr)] string property, [MarshalAs(UnmanagedType.Struct)] object value);
        [PreserveSig] int GetProperty([MarshalAs(UnmanagedType.BStr)] string property, [MarshalAs(UnmanagedType.Struct)] out object value);
        [PreserveSig] int get_Name([MarshalAs(UnmanagedType.BStr)] out string name);
        /// <summary>
        /// The window handle comes back pointer-sized as IntPtr, so it keeps its full width in
        /// 64-bit processes.
        /// </summary>
        [PreserveSig] int get_HWND(out IntPtr hwnd);
        [PreserveSig] int get_FullName([MarshalAs(UnmanagedType.BStr)] out string fullName);
        [PreserveSig] int get_Path([MarshalAs(UnmanagedType.BStr)] out string path);
        [PreserveSig] int get_Visible([MarshalAs(UnmanagedType.VariantBool)] out bool visible);
        [PreserveSig] int put_Visible([MarshalAs(UnmanagedType.VariantBool)] bool visible);
        [PreserveSig] int get_StatusBar([MarshalAs(UnmanagedType.VariantBool)] out bool statusBar);
        [PreserveSig] int put_StatusBar([MarshalAs(UnmanagedType.VariantBool)] bool statusBar);
        [PreserveSig] int get_StatusText([MarshalAs(UnmanagedType.BStr)] out string statusText);
        [PreserveSig] int put_StatusText([MarshalAs(UnmanagedType.BStr)] string statusText);
        /// <summary>
        /// ToolBar is an int rather than a VariantBool, which matches the native declaration of
        /// this property.
        /// </summary>
        [PreserveSig] int get_ToolBar(out int toolBar);
        [PreserveSig] int put_ToolBar(int toolBar);
        [PreserveSig] int get_MenuBar([MarshalAs(UnmanagedType.VariantBool)] out bool menuBar);
        [PreserveSig] int put_MenuBar([MarshalAs(UnmanagedType.VariantBool)] bool menuBar);
        [PreserveSig] int get_FullScreen([MarshalAs(UnmanagedType.VariantBool)] out bool fullScreen);
        [PreserveSig] int put_FullScreen([MarshalAs(UnmanagedType.VariantBool)] bool fullScreen);
        #endregion

        #region IWebBrowser2
        /// <summary>
        /// Navigate2 takes the URL itself as a VARIANT, unlike Navigate. It is the only
        /// IWebBrowser2 member declared, so no slot after it can be called through this type.
        /// </summary>
        [PreserveSig] int Navigate2([MarshalAs(UnmanagedType.Struct)] ref object url, [MarshalAs(UnmanagedType.Struct)] ref object flags, [MarshalAs(UnmanagedType.Struct)] ref object targetFrameName, [MarshalAs(UnmanagedType.Struct)] ref object postData, [MarshalAs(UnmanagedType.Struct)] ref object headers);
        #endregion
    }
}
