/*
 * Owns a module handle from LoadLibrary, which the marshaller builds through the private
 * parameterless constructor, and frees it with FreeLibrary on dispose or finalization.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil
{
  /// <summary>
  /// LoadLibraryで読み込んだDLLのハンドル。破棄するとFreeLibraryで解放します。
  /// </summary>
  internal sealed class SafeLibraryHandle : SafeHandleZeroOrMinusOneIsInvalid
  {
    /// <summary>
    /// コンストラクタ(P/Invokeの戻り値として作られます)
    /// </summary>
    private SafeLibraryHandle() : base( true ) { }

    /// <summary>
    /// ハンドルを解放します。
    /// </summary>
    protected override bool ReleaseHandle()
    {
      // FreeLibrary's result becomes the release result; false marks a failed release.
      return UnsafeNativeMethods.FreeLibrary( handle );
    }
  }
}
