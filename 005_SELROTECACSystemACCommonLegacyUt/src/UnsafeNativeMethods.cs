/*
 * Declares the Win32 entry points used for shell folder lookup, DLL loading, long path conversion
 * and registry reads, plus an HRESULT check. Module and key handles travel as the SafeHandle
 * wrappers, so they are released even when an exception interrupts the caller.
 * SuppressUnmanagedCodeSecurity skips the per-call code access security stack walk. CharSet.Auto
 * selects the wide entry points on current Windows, so StringBuilder buffers hold UTF-16
 * characters; GetLongPathName sizes count characters, while RegQueryValueEx lpcbData counts bytes.
 * GetProcAddress is ANSI-only in kernel32, hence CharSet.Ansi with ExactSpelling.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil
{
  #region Win32 APIの宣言

  /// <summary>
  /// Win32 APIの宣言
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  internal static class UnsafeNativeMethods
  {
    /// <summary>
    /// CSIDLで指定した特殊フォルダのパスを取得します。
    /// </summary>
    [DllImport( "shell32.dll", CharSet = CharSet.Auto )]
    internal static extern int SHGetFolderPath( IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder pszPath );

    /// <summary>
    /// HRESULTが失敗を表すかどうかを判定します。
    /// </summary>
    internal static bool FAILED( int hr )
    {
      // The severity bit of an HRESULT is its sign bit, so any negative value fails; S_OK (0) and
      // S_FALSE (1) both pass.
      return hr < 0;
    }

    /// <summary>
    /// DLLを読み込みます。
    /// </summary>
    [DllImport( "kernel32.dll", CharSet = CharSet.Auto, SetLastError = true )]
    internal static extern SafeLibraryHandle LoadLibrary( string lpFileName );

    /// <summary>
    /// DLLを解放します。
    /// </summary>
    [DllImport( "kernel32.dll", SetLastError = true )]
    [return: MarshalAs( UnmanagedType.Bool )]
    internal static extern bool FreeLibrary( IntPtr hModule );

    /// <summary>
    /// DLLの関数のアドレスを取得します。
    /// </summary>
    [DllImport( "kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true )]
    internal static extern IntPtr GetProcAddress( SafeLibraryHandle hModule, string procName );

    /// <summary>
    /// 短い形式のパスを長い形式に変換します。
    /// </summary>
    [DllImport( "kernel32.dll", CharSet = CharSet.Auto, SetLastError = true )]
    internal static extern uint GetLongPathName( string lpszShortPath, StringBuilder lpszLongPath, uint cchBuffer );

    /// <summary>
    /// レジストリキーを開きます。
    /// </summary>
    [DllImport( "advapi32.dll", CharSet = CharSet.Auto )]
    internal static extern int RegOpenKeyEx( IntPtr hKey, string subKey, int ulOptions, RegKeyRight samDesired, out IntPtr phkResult );

    /// <summary>
    /// レジストリの値を取得します。
    /// </summary>
    [DllImport( "advapi32.dll", CharSet = CharSet.Auto )]
    internal static extern int RegQueryValueEx( SafeRegistryHandle hKey, string lpValueName, int lpReserved, out uint lpType, StringBuilder lpData, ref uint lpcbData );

    /// <summary>
    /// レジストリキーを閉じます。
    /// </summary>
    [DllImport( "advapi32.dll" )]
    internal static extern int RegCloseKey( IntPtr hKey );
  }

  #endregion
}
