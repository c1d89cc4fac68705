/*
 * Owns a block of COM task memory and frees it with Marshal.FreeCoTaskMem when the handle is
 * disposed or finalized; zero and -1 count as invalid and are never freed.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil
{
  /// <summary>
  /// CoTaskMemAllocで確保されたメモリのハンドル。破棄するとCoTaskMemFreeで解放します。
  /// </summary>
  internal sealed class SafeCoTaskMemHandle : SafeHandleZeroOrMinusOneIsInvalid
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="handle">解放の対象となるメモリ</param>
    internal SafeCoTaskMemHandle( IntPtr handle ) : base( true )
    {
      // base(true) marks the pointer as owned, so after SetHandle the SafeHandle itself must
      // release it.
      SetHandle( handle );
    }

    /// <summary>
    /// メモリを解放します。
    /// </summary>
    protected override bool ReleaseHandle()
    {
      Marshal.FreeCoTaskMem( handle );
      // FreeCoTaskMem gives no result to check, so release always reports success.
      return true;
    }
  }
}
