using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// シェルのフォルダー内の項目 (FolderItem インターフェイス) です。
    /// <see cref="Folder"/> の戻り値としてのみ使用します。
    /// </summary>
    [ComImport, Guid("FAC32C80-CBE4-11CE-8350-444553540000"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface FolderItem
    {
    }
}
