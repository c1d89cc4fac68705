using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// シェルのフォルダー内の項目のコレクション (FolderItems インターフェイス) です。
    /// <see cref="Folder"/> の戻り値としてのみ使用します。
    /// </summary>
    [ComImport, Guid("744129E0-CBE5-11CE-8350-444553540000"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface FolderItems
    {
    }
}
