using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil
{
  #region アクセス権設定クラス

  /// <summary>
  /// ファイルとフォルダにEveryoneのフルコントロール権限を付与します。
  /// </summary>
  /// <remarks>
  /// アクセス制御リストを持たないファイルシステム(PlatformNotSupportedExceptionとなる環境)では権限の付与は行いません。
  /// </remarks>
  internal static class InternalACLClass
  {
    // 共通アプリケーションデータ配下のフォルダ
    private static readonly string S_TKCDOTNETFolder = "TKCDOTNET";

    /// <summary>
    /// ファイルにフルコントロール権限を付与します。
    /// </summary>
    /// <param name="fileName">ファイルパス</param>
    internal static void AddFullControlToFile( string fileName )
    {
      try
      {
        FileSecurity security = File.GetAccessControl( fileName );
        security.AddAccessRule( new FileSystemAccessRule( GetEveryone(), FileSystemRights.FullControl,
                                                          AccessControlType.Allow ) );
        File.SetAccessControl( fileName, security );
      }
      catch ( PlatformNotSupportedException )
      {
        // アクセス制御リストがないため付与しない
      }
    }

    /// <summary>
    /// フォルダにフルコントロール権限を付与します。配下のフォルダとファイルに継承されます。
    /// </summary>
    /// <param name="dirName">フォルダパス</param>
    internal static void AddFullControlToDir( string dirName )
    {
      try
      {
        DirectorySecurity security = Directory.GetAccessControl( dirName );
        security.AddAccessRule( new FileSystemAccessRule( GetEveryone(), FileSystemRights.FullControl,
                                                          InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                          PropagationFlags.None, AccessControlType.Allow ) );
        Directory.SetAccessControl( dirName, security );
      }
      catch ( PlatformNotSupportedException )
      {
        // アクセス制御リストがないため付与しない
      }
    }

    /// <summary>
    /// 共通アプリケーションデータ配下にTKCDOTNET\(サブフォルダ)を作成します。
    /// </summary>
    /// <param name="subFolder">TKCDOTNET配下のサブフォルダ名</param>
    /// <param name="fullControl">作成したフォルダにフルコントロール権限を付与するかどうか</param>
    internal static void MakeTKCDOTNETFolder( string subFolder, bool fullControl )
    {
      string rootPath = Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData )
                        + Path.DirectorySeparatorChar + S_TKCDOTNETFolder;
      MakeFolder( rootPath, fullControl );

      string path = rootPath + Path.DirectorySeparatorChar + subFolder;
      MakeFolder( path, fullControl );
    }

    /// <summary>
    /// フォルダがなければ作成します。
    /// </summary>
    private static void MakeFolder( string path, bool fullControl )
    {
      if ( Directory.Exists( path ) )
      {
        return;
      }

      Directory.CreateDirectory( path );
      if ( fullControl )
      {
        AddFullControlToDir( path );
      }
    }

    /// <summary>
    /// Everyoneグループを返します。
    /// </summary>
    private static SecurityIdentifier GetEveryone()
    {
      return new SecurityIdentifier( WellKnownSidType.WorldSid, null );
    }
  }

  #endregion
}
