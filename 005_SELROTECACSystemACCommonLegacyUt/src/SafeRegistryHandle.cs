/*
 * Owns a registry key handle opened by RegOpenKeyEx and closes it with RegCloseKey when disposed
 * or finalized; zero and -1 count as invalid and are never closed.
 */
using System;
using Microsoft.Win32.SafeHandles;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil
{
  /// <summary>
  /// RegOpenKeyExで開いたレジストリキーのハンドル。破棄するとRegCloseKeyで閉じます。
  /// </summary>
  internal sealed class SafeRegistryHandle : SafeHandleZeroOrMinusOneIsInvalid
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="handle">開いたレジストリキー</param>
    internal SafeRegistryHandle( IntPtr handle ) : base( true )
    {
      SetHandle( handle );
    }

    /// <summary>
    /// レジストリキーを閉じます。
    /// </summary>
    protected override bool ReleaseHandle()
    {
      // RegCloseKey returns zero (ERROR_SUCCESS) on success; any other code reports the release as
      // failed.
      return UnsafeNativeMethods.RegCloseKey( handle ) == 0;
    }
  }
}
