/*
 * Declares the shell's application object so its methods can be called by their native slot order.
 * Each method returns an HRESULT for the caller to test instead of throwing.
 */
using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// シェルのアプリケーション オブジェクト (IShellDispatch インターフェイス) です。
    /// 仮想関数テーブルの順序どおり Windows までを宣言しています。戻り値は HRESULT です。
    /// </summary>
    [ComImport, Guid("D8F015C0-C278-11CE-A49E-444553540000"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IShellDispatch
    {
        [PreserveSig] int get_Application([MarshalAs(UnmanagedType.IDispatch)] out object application);
        [PreserveSig] int get_Parent([MarshalAs(UnmanagedType.IDispatch)] out object parent);
        /// <summary>
        /// The folder argument is marshaled as a VARIANT, so any value the shell accepts for it can
        /// be passed without a fixed type.
        /// </summary>
        [PreserveSig] int NameSpace([MarshalAs(UnmanagedType.Struct)] object dir, out Folder folder);
        [PreserveSig] int BrowseForFolder(int hwnd, [MarshalAs(UnmanagedType.BStr)] string title, int options, [MarshalAs(UnmanagedType.Struct)] object rootFolder, out Folder folder);

        /// <summary>
        /// 開いているシェル ウィンドウのコレクション (<see cref="IShellWindows"/>) を取得します。
        /// </summary>
        [PreserveSig] int Windows([MarshalAs(UnmanagedType.IDispatch)] out object windows);
    }
}
