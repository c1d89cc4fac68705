using System;
using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil
{
  /// <summary>
  /// Shell32.dllのSHGetKnownFolderPath関数(Windows Vista以降)
  /// </summary>
  /// <param name="rfid">KNOWNFOLDERID</param>
  /// <param name="dwFlags">フラグ</param>
  /// <param name="hToken">アクセストークン</param>
  /// <param name="pszPath">パス(CoTaskMemFreeで解放する)</param>
  /// <returns>HRESULT</returns>
  [UnmanagedFunctionPointer( CallingConvention.StdCall )]
  internal delegate int SHGetKnownFolderPathFunc( ref Guid rfid, uint dwFlags, IntPtr hToken, out IntPtr pszPath );
}
