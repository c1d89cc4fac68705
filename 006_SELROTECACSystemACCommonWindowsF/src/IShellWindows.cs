using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// 開いているシェル ウィンドウのコレクション (IShellWindows インターフェイス) です。
    /// 仮想関数テーブルの順序どおり Item までを宣言しています。戻り値は HRESULT です。
    /// </summary>
    [ComImport, Guid("85CB6900-4D95-11CF-960C-0080C7F4EE85"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IShellWindows
    {
        /// <summary>ウィンドウの数を取得します。</summary>
        [PreserveSig] int get_Count(out int count);

        /// <summary>指定した位置のウィンドウを取得します。</summary>
        [PreserveSig] int Item([MarshalAs(UnmanagedType.Struct)] object index, [MarshalAs(UnmanagedType.IDispatch)] out object folder);
    }
}
