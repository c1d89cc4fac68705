/*
 * Supplies the fixed folders the applications use as static properties and methods that compute
 * the path again on every access, with no caching. The 32-bit and 64-bit Program Files locations
 * come from the shell, environment variables and the registry, with several fallbacks on a 64-bit
 * OS. Most other folders choose between a location under Program Files (x86) or common application
 * data when SSOSVer.IsAboveWinXP() is true, and a folder on the drive from SSDrive.GetBootDrive()
 * otherwise. Several paths build on CompanyRootFolder, so they follow the same branch.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Principal;
using SELROTEC.ACLibrary.Util;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil
{
  #region 共通フォルダ管理(定数的な)クラス

  /// <summary>
  /// 共通フォルダを管理する定数的クラスです。
  /// </summary>
  public sealed class SSCommonFolder
  {
    #region コンストラクタ

    /// <summary>
    /// コンストラクタではプロパティを用意するのみで呼び出されません。
    /// </summary>
    private SSCommonFolder() { } // コンストラクタは呼ばれない

    #endregion

    /// <summary>
    /// 32ビットのアプリケーションのルートフォルダ(OSにより若干フォルダ構成が異なる)
    /// 64ビットOSの場合、C:\Program Files (x86)
    /// 32ビットOSの場合、C:\Program Files
    /// </summary>
    public static string ProgramFilesX86
    {
      // On a 64-bit OS the 32-bit Program Files folder is asked from the shell into a
      // 260-character buffer; a failing result gives null, and that null makes the Path.Combine
      // calls in BinFolder, SharedFolder and CompanyRootFolder throw ArgumentNullException.
      get
      {
        // 64ビットOSの場合
        if ( SSEnvironment.Is64OS )
        {
          StringBuilder strbPath = new StringBuilder( 260 );
          int result = UnsafeNativeMethods.SHGetFolderPath(IntPtr.Zero,
                                                                       42, //CSIDL_PROGRAM_FILESX86 0x002a
                                                                       IntPtr.Zero,
                                                                       0,
                                                                       strbPath );
          // エラーチェック
          if ( UnsafeNativeMethods.FAILED( result ) )
          {
              return null;
          }

          return strbPath.ToString();
        }
        else // 32ビットOSの場合
        {
          // On a 32-bit OS there is only one Program Files folder, so the framework value is
          // returned as is.
          return Environment.GetFolderPath( Environment.SpecialFolder.ProgramFiles );
        }

      }
    }

    /// <summary>
    /// 64ビットのアプリケーションのルートフォルダ(OSにより若干フォルダ構成が異なる)
    /// 64ビットOSの場合、C:\Program Files
    /// 32ビットOSの場合、C:\Program Files
    /// </summary>
    public static string ProgramFilesX64
    {
      // On a 64-bit OS four sources are tried in turn and the first usable one is returned: the
      // shell's known-folder function, the ProgramW6432 environment variable, the 64-bit registry
      // view, and finally the system drive followed by \Program Files; null comes back only when
      // all four fail.
      get
      {
        // 64ビットOSの場合
        if ( SSEnvironment.Is64OS )
        {
            string path;

          // 1)Vista以降であればSHGetKnownFolderPathで取得(性能劣化に注意)
            path = GetPathProgramFilesX64Vista();
            if ( !string.IsNullOrEmpty( path ) )
            {
                return path;
            }

          // 2)環境変数(cmdでset実行して確認)で取得(※2008R2(IA64)で%ProgramW6432%が未定義の様子
            path = Environment.GetEnvironmentVariable ( "ProgramW6432", EnvironmentVariableTarget.Process );
            if ( !string.IsNullOrEmpty( path ) )
            {
                return path;
            }

            // 3)64ビットレジストリから取得
            string result = GetPathProgramFilesX64Registry();
            if ( result != null )
            {
                return result;
            }

          // 最後に切り捨てで対応
          string systemDrive = Environment.GetEnvironmentVariable( "SystemDrive",
                                                                   EnvironmentVariableTarget.Process );
            if ( !string.IsNullOrEmpty( systemDrive ) )
            {
                // For a SystemDrive of C: this gives C:\Program Files.
                return systemDrive + "\\Program Files";
            }
            else
            {
                return null;
            }
        }
        else // 32ビットOSの場合
        {
          return Environment.GetFolderPath( Environment.SpecialFolder.ProgramFiles );
        }

      }
    }

    /// <summary>
    /// GetPathProgramFilesX64Vista 関数
    /// 　パス情報を取得します。
    /// 　Windows Vista用のAPIが無いOSではAPIの呼び出しに失敗するので注意してください。
    /// </summary>
    /// <returns>取得できなかった場合はnull</returns>
    private static string GetPathProgramFilesX64Vista()
    {
      // SHGetKnownFolderPath is looked up at run time rather than imported directly, so on a
      // system whose Shell32 lacks it the method returns null instead of failing with an
      // entry-point error; disposing the library handle at the end releases the loaded module.
      using ( SafeLibraryHandle hModShell = UnsafeNativeMethods.LoadLibrary( "Shell32.dll" ) )
      {
            // エラーチェック
            if ( hModShell.IsInvalid )
            {
                return null;
            }

        IntPtr hProc = UnsafeNativeMethods.GetProcAddress( hModShell,
                                                           "SHGetKnownFolderPath" );
        if ( hProc == IntPtr.Zero )
        {
            return null;
        }

        SHGetKnownFolderPathFunc func =
          Marshal.GetDelegateForFunctionPointer( hProc,
                                                 typeof( SHGetKnownFolderPathFunc ) ) as SHGetKnownFolderPathFunc;
        if ( func == null )
        {
            return null;
        }

        // FOLDERID_ProgramFilesX64
        Guid folderidProgramfilesx64 =
            new Guid( 0x6D809377, 0x6AF0, 0x444B, 0x89, 0x57, 0xA3, 0x77,
                                                 0x3F, 0x02, 0x20, 0x0E );
        IntPtr pPath;
        // The out pointer is wrapped in the handle below before the result is checked, so the
        // native string buffer is released on every exit path, failure included.
        int result = func( ref folderidProgramfilesx64, 0, IntPtr.Zero, out pPath );

        // ネイティブリソースの解放を保証する
        using ( SafeCoTaskMemHandle handle =
                new SafeCoTaskMemHandle( pPath ) )
        {
            // エラーチェック
            if ( UnsafeNativeMethods.FAILED( result ) )
            {
                return null;
            }

            // NullReferenceException対策
            if ( handle.IsInvalid )
            {
                return null;
            }

            // The path is copied out of the native buffer as UTF-16 text while the handle still
            // owns the memory, before the using block disposes it.
            return Marshal.PtrToStringUni( handle.DangerousGetHandle() );
        }
      }
    }

    /// <summary>
    /// Windwos XP、Windows Server 2003などのためのパス取得
    /// 下記を参照してください。
    /// (32ビットで実行していると、正しくパスが取得できません。)
    /// http://www.code-magazine.com/Article.aspx?quickid=0611131&amp;page=3
    /// </summary>
    /// <returns>取得できなかった場合はnull</returns>
    private static string GetPathProgramFilesX64Registry()
    {
      // レジストリのハンドル取得
      IntPtr hKey = new IntPtr( unchecked ( (int)0x80000002 ) ); // HKEY_LOCAL_MACHINE;
      IntPtr phKey = IntPtr.Zero;
      // KEY_WOW64_64KEY makes a 32-bit process read the 64-bit registry view, where
      // ProgramFilesDir holds the 64-bit folder instead of the redirected 32-bit one.
      int nRet = UnsafeNativeMethods.RegOpenKeyEx(
                                        hKey,
                                        "SOFTWARE\\Microsoft\\Windows\\CurrentVersion",
                                        0,
                                        RegKeyRight.KEY_EXECUTE | RegKeyRight.KEY_WOW64_64KEY,
                                        out phKey );

      // エラーチェック
      if ( nRet != 0 )
      {
          return null;
      }

      // using句
      using ( SafeRegistryHandle sfhkey = new SafeRegistryHandle( phKey ) )
      {
        // NullReferenceException対策
        if ( sfhkey.IsInvalid )
        {
            return null;
        }

        uint lpType;
        // The value is read in two calls: the first passes no buffer and only receives the data
        // size in bytes in lpcbData, and the second reads into a buffer sized from it.
        uint lpcbData = 0;

        // レジストリのサイズ取得
        nRet = UnsafeNativeMethods.RegQueryValueEx(
                                            sfhkey,
                                            "ProgramFilesDir",
                                            0,
                                            out lpType,
                                            null,
                                            ref lpcbData );

        // エラーチェック
        if ( nRet != 0 )
        {
            return null;
        }

        if ( (long)nRet > int.MaxValue )
        {
            return null;
        }

        // レジストリ取得
        StringBuilder sb = new StringBuilder( (int)lpcbData );
        nRet = UnsafeNativeMethods.RegQueryValueEx( sfhkey,
                 "ProgramFilesDir", 0, out lpType, sb, ref lpcbData );

        // エラーチェック
        if ( nRet != 0 )
        {
            return null;
        }

        // 取得した値をパスとして返す
        return sb.ToString();
      }
    }

    #region 正確にはGetModuleFileNameの戻り値と同じ(C:\\)
    /// <summary>
    /// 共有ライブラリフォルダー
    /// </summary>
    public static string BinFolder
    {
      get
      {
        // BinFolder and SharedFolder give the same path when IsAboveWinXP() is true and differ
        // only on the boot-drive branch.
        if ( SSOSVer.IsAboveWinXP() )
        {
            return Path.Combine( ProgramFilesX86, "SELROTEC\\Shared Files" );
        }
        else
        {
            return SSDrive.GetBootDrive() + "SELROTEC";
        }
      }
    }

    /// <summary>
    /// データフォルダー
    /// </summary>
    public static string DataFolder
    {
      get
      {
        if ( SSOSVer.IsAboveWinXP() )
        {
            return Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData ) + "\\SELROTEC\\Common";
        }
        else
        {
            return SSDrive.GetBootDrive() + "TKCSYS";
        }
      }
    }

    /// <summary>
    /// 一時フォルダー
    /// </summary>
    public static string TempFolder
    {
      get
      {
        if ( SSOSVer.IsAboveWinXP() )
        {
          string path = Path.GetTempPath();
          // A trailing backslash is removed except on a drive root: C:\Temp\ becomes C:\Temp while
          // C:\ stays as is, since C: alone would name the drive's current directory.
          if ( path.Length >= 2 &&
               path.EndsWith( "\\" ) && !path.EndsWith( ":\\" ) )
          {
            // Ｃ：\　以外は末尾の\を取り除く。
            path = path.Remove( path.Length - 1, 1 );
          }

          // Vista以降は(ユーザ名)の8.3形式のパス名で返ってくるため解決する
          StringBuilder ret = new StringBuilder( 260 );
          // A zero return from GetLongPathName keeps the trimmed path unchanged.
          if ( UnsafeNativeMethods.GetLongPathName( path, ret, (uint)ret.Capacity ) != 0 )
          {
            path = ret.ToString();
          }

            return path;
        }
        else
        {
            return SSDrive.GetBootDrive() + "TKCTMP";
        }
      }
    }

    /// <summary>
    /// 共有ライブラリフォルダー
    /// </summary>
    public static string SharedFolder
    {
      get
      {
        if ( SSOSVer.IsAboveWinXP() )
        {
            return Path.Combine( ProgramFilesX86, "SELROTEC\\Shared Files" );
        }
        else
        {
            return SSDrive.GetBootDrive() + "TKCWIN\\TKCPRG";
        }
      }
    }
    #endregion

    #region C:\\が付かない。(C:)
    /// <summary>
    /// 基準フォルダー
    /// </summary>
    public static string CompanyRootFolder
    {
      get
      {
        if ( SSOSVer.IsAboveWinXP() )
        {
            return Path.Combine( ProgramFilesX86, "SELROTEC" );
        }
        else
        {
            return SSDrive.GetBootDrive() + "TKCWIN";
        }
      }
    }
    #endregion

    /// <summary>
    /// マイドキュメント
    /// </summary>
    public static string MyDocumentsFolder
    {
      get
      {
        return Environment.GetFolderPath( Environment.SpecialFolder.Personal );
      }
    }

    /// <summary>
    /// アプリケーションデータフォルダー
    /// </summary>
    /// <remarks>
    /// 全ユーザ共通のアプリケーションデータの下の「SELROTEC」フォルダを返します。
    /// 追加パスが指定された場合はその下のパスを返します。
    /// </remarks>
    public static string GetAllUsersAppDataFolder( string addPath )
    {
      string result = string.Empty;
      if ( SSOSVer.IsAboveWinXP() )
      {
        result = Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData ) + "\\SELROTEC";
      }
      else
      {
        result = SSDrive.GetBootDrive() + "TKCWIN";
      }

      // A null or empty addPath returns the base folder alone; an addPath of Logs gives the base
      // folder followed by \Logs.
      if ( addPath != null && addPath.Length > 0 )
      {
        return result + "\\" + addPath;
      }
      else
      {
        return result;
      }
    }

    /// <summary>
    /// 仕訳入力共有DB参照フォルダー
    /// </summary>
    /// <remarks>
    /// 仕訳入力共有DB参照フォルダー
    /// <BR>Created on 2010/08/23</BR>
    /// </remarks>
    public static string OMSDir
    {
        get
        {
            // Built on CompanyRootFolder, so it follows the same OS branch as that property.
            return Path.Combine( SSCommonFolder.CompanyRootFolder, "OMS" );
        }
    }

    /// <summary>
    /// 統廃合先のパスを返します。
    /// </summary>
    /// <param name="drive">置き換えるドライブ(空の場合は置き換えない)</param>
    /// <returns>統廃合先のパス</returns>
    public static string GetSelrotecDtPath( string drive )
    {
        // 基準フォルダー\TKCDT
        var selrotecDtPath = Path.Combine( SSCommonFolder.CompanyRootFolder, "SelrotecDt" );

        if ( !string.IsNullOrEmpty( drive ) )
        {
            // ドライブ前に変更
            var dir = selrotecDtPath.IndexOf( ':' );
            // Everything before the first colon is replaced by drive, so drive is passed without a
            // colon: with drive D and a root of C:\X, the result is D:\X\SelrotecDt; a null or
            // empty drive leaves the path unchanged.
            selrotecDtPath = drive + selrotecDtPath.Substring( dir );
        }

        return selrotecDtPath;
    }
  }

  #endregion
}
