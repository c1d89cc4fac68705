/*
 * Compresses and extracts LHA archives by running a helper executable in a separate process.
 * Before each run, the helper, its DLL and a text file are written from embedded resources into a
 * per-user work folder under local application data whenever a copy is missing or its file version
 * differs from the expected one. The helper is started hidden in that folder and waited for; exit
 * code 0 means success and any other code becomes an SSLHA32Exception. BackgroundMode is static,
 * so setting it affects every later call in the process.
 */
using System;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.Security.Principal;
using System.Security.AccessControl;
using Microsoft.Win32.Security;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil
{
  #region SSLHA32クラス

  /// <summary>
  /// LHA圧縮・解凍ライブラリへのアクセスを行います。
  /// </summary>
  public class SSLHA32
  {
    // ローカルアプリケーションデータ配下の作業フォルダ(ユーザごと)
    private static readonly string S_LHAPath = "TKCDOTNET\\ACCommon\\LHA23180";

    // ヘルパアプリケーション
    private static readonly string S_ExeName = "TKCLHA32.exe";
    private static readonly string S_ExeVersion = "2.3.18.0";
    private static readonly string S_ExeDateTime = "2006/12/20 00:00:00";

    // LHA圧縮・解凍ライブラリ
    private static readonly string S_DLLName = "UNLHA32.DLL";
    private static readonly string S_DLLVersion = "2.65.4.4";
    private static readonly string S_DLLDateTime = "2008/12/13 16:45:00";

    // ドキュメント
    private static readonly string S_TXTName = "UNLHA32.TXT";
    private static readonly string S_TXTDateTime = "2008/12/13 16:45:00";

    /// <summary>
    /// Defaults to true; only the value false adds an extra argument to the helper's command line.
    /// </summary>
    private static bool _backgroundMode = true;


    /// <summary>
    /// バックグラウンドで動作させるかどうかを取得または設定します。
    /// <BR>falseの場合はヘルパアプリケーションにbackgroundmode=falseを渡し、フォアグラウンドで動かします。</BR>
    /// </summary>
    public static bool BackgroundMode
    {
      get { return _backgroundMode; }
      set { _backgroundMode = value; }
    }

    /// <summary>
    /// LHAを解凍。
    /// </summary>
    /// <param name="archiveFileName">LHAファイルパス</param>
    /// <param name="extractFolder">展開先フォルダパス</param>
    public static void Extract( string archiveFileName, string extractFolder )
    {
      // The helper files are checked on every call, so a deleted or replaced copy is rewritten
      // before the helper runs.
      MakeTKCLHA32();

      // 末尾のスラッシュを削除
      if ( extractFolder.EndsWith( "\\" ) )
      {
          // Only one trailing backslash is removed, so C:\out\ becomes C:\out before both paths
          // are quoted into the command line.
          extractFolder = extractFolder.Remove( extractFolder.Length - 1, 1 );
      }

      string args = "EXTRACT \"" + archiveFileName + "\" \"" + extractFolder + "\"";
      CallTKCLHA32( args, archiveFileName );
    }

    /// <summary>
    /// LHAを圧縮。
    /// </summary>
    /// <param name="archiveFileName">LHAファイルパス</param>
    /// <param name="compressFileName">圧縮対象ファイルパス</param>
    public static void Compress( string archiveFileName, string compressFileName )
    {
      MakeTKCLHA32();

      // 最後のパスセパレータ文字が含まれる場合は強制的にワイルドカードを付加する
      if ( compressFileName.EndsWith( "\\" ) )
      {
          // A folder path such as C:\data\ becomes C:\data\*.* so the helper is handed the
          // folder's files.
          compressFileName += "*.*";
      }

      string args = "COMPRESS \"" + archiveFileName + "\" \"" + compressFileName + "\"";
      CallTKCLHA32( args, archiveFileName );

      // 作成した圧縮ファイルにフルコントロール権限を付与する
      // 付与できなくても圧縮処理に失敗したとは考えない
      try
      {
        // Reached only after CallTKCLHA32 returned, which means exit code 0; any failure here is
        // swallowed so the archive still counts as created.
        InternalACLClass.AddFullControlToFile( archiveFileName );
      }
      catch
      {
      }

    }

    /// <summary>
    /// 作業フォルダにTKCLHA32とUNLHA32を作成する。
    /// </summary>
    private static void MakeTKCLHA32()
    {
      //TKCLHA32
      string filePath = GetFilePath( S_ExeName );
      // 存在しないかバージョンが異なる場合はリソースから作成する
      if ( !CheckFileVersion( filePath, S_ExeVersion ) )
      {
        MakeFileFromResource( S_ExeName, DateTime.Parse( S_ExeDateTime ) );
      }

      // UNLHA32
      filePath = GetFilePath( S_DLLName );
      if ( !CheckFileVersion( filePath, S_DLLVersion ) )
      {
          MakeFileFromResource( S_DLLName, DateTime.Parse( S_DLLDateTime ) );
      }

      // UNLHA32(ドキュメント)
      filePath = GetFilePath( S_TXTName );
      // An empty expected version makes CheckFileVersion test only that the file exists.
      if ( !CheckFileVersion( filePath, string.Empty ) )
      {
          MakeFileFromResource( S_TXTName, DateTime.Parse( S_TXTDateTime ) );
      }
    }

    /// <summary>
    /// TKCLHA32に処理を振る。
    /// </summary>
    /// <param name="args">パラメータ</param>
    /// <param name="archiveFileName">LHAファイルパス(エラーメッセージ用)</param>
    private static int CallTKCLHA32( string args, string archiveFileName )
    {
      // With BackgroundMode false the arguments end with backgroundmode=false, for example EXTRACT
      // "a.lzh" "C:\out" backgroundmode=false.
      ProcessStartInfo psi = new ProcessStartInfo( GetFilePath( S_ExeName ),
                                                    args + ( _backgroundMode ? string.Empty : " backgroundmode=false" ) );

      // ウィンドウを表示せずに実行する
      psi.WindowStyle = ProcessWindowStyle.Hidden;
      psi.WorkingDirectory = GetTempPath();

      // 実行
      Process proc = Process.Start( psi );
      // WaitForExit blocks the caller until the helper ends, so ExitCode is final when the switch
      // reads it.
      proc.WaitForExit();

      switch ( proc.ExitCode )
      {
        case 0:
          break;
        case -1:
          throw new SSLHA32Exception( "パラメータが無効です (" + proc.ExitCode + ")", proc.ExitCode );
        case -10:
          throw new SSLHA32Exception( archiveFileName + "が見つかりません (" + proc.ExitCode + ")", proc.ExitCode );
        case -11:
          throw new SSLHA32Exception( archiveFileName + "へのアクセスに失敗しました (" + proc.ExitCode + ")", proc.ExitCode );
        case -20:
          throw new SSLHA32Exception( "Unlha32.dllがインストールされていません (" + proc.ExitCode + ")", proc.ExitCode );
        case -21:
          throw new SSLHA32Exception( "Unlha32.dllが動作中です (" + proc.ExitCode + ")", proc.ExitCode );
        case -22:
          throw new SSLHA32Exception( "対応書庫ではありません (" + proc.ExitCode + ")", proc.ExitCode );
        case -99:
          throw new SSLHA32Exception( "不明な例外 (" + proc.ExitCode + ")", proc.ExitCode );
        default:
          throw new SSLHA32Exception( "UNLHA エラー (" + proc.ExitCode + ")", proc.ExitCode );
      }

      // Reached only for exit code 0, so a caller that gets a value always gets 0.
      return proc.ExitCode;
    }

    /// <summary>
    /// ファイルのフルパスを返す。
    /// </summary>
    /// <param name="fileName">ファイル名</param>
    /// <returns>作業フォルダ内のフルパス</returns>
    private static string GetFilePath( string fileName )
    {
        // Relies on GetTempPath ending with a separator; every call also rechecks the work folder
        // and creates it if needed.
        return GetTempPath() + fileName;
    }

    /// <summary>
    /// 一時フォルダを求める。
    /// </summary>
    /// <returns>末尾にパスセパレータが付いた作業フォルダのパス</returns>
    private static string GetTempPath()
    {
      // パス存在チェック
      string tempPath = Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData )
                        + Path.DirectorySeparatorChar + S_LHAPath;

      // TKCDOTNET\ACCommonフォルダを作る
      InternalACLClass.MakeTKCDOTNETFolder( "ACCommon", true );
      // Full control is granted only when the folder is created here, not to a folder that already
      // exists.
      if ( !Directory.Exists( tempPath ) )
      {
        Directory.CreateDirectory( tempPath );
        InternalACLClass.AddFullControlToDir( tempPath );
      }

      return tempPath + Path.DirectorySeparatorChar;
    }

    /// <summary>
    /// ファイルのバージョンをチェックする。
    /// </summary>
    /// <param name="fileName">ファイルパス</param>
    /// <param name="aVersion">期待するバージョン(空の場合は存在のみチェック)</param>
    /// <returns>存在してバージョンが一致する場合はtrue</returns>
    private static bool CheckFileVersion( string fileName, string aVersion )
    {
      // ファイルが存在しない場合は、バージョンなどチェックしない
      if ( !File.Exists( fileName ) )
      {
          return false;
      }

      // バージョンチェック
      if ( aVersion != string.Empty )
      {
        // The version text is compared exactly, so a FileVersion written in a different format
        // from the expected string counts as a mismatch and the file is rewritten from the
        // resource.
        FileVersionInfo fvi = FileVersionInfo.GetVersionInfo( fileName );
        if ( fvi.FileVersion != aVersion )
        {
            return false;
        }
      }

      return true;
    }

    /// <summary>
    /// リソースからファイルを作る。
    /// </summary>
    /// <param name="fileName">作るファイル名</param>
    /// <param name="lastWriteTime">作るファイルの更新日時</param>
    private static void MakeFileFromResource( string fileName, DateTime lastWriteTime )
    {
      // The resource is scoped by the namespace of SSLHA32 plus UNLHA. and the file name; it is
      // written to a .tmp file, given the fixed write time, and then moved into place, with any
      // old copy deleted first because File.Move does not overwrite.
      string filePath = GetFilePath( fileName );
      string tmpPath = filePath + ".tmp";

      // リソースからストリームを取得
      using ( Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream( typeof( SSLHA32 ), "UNLHA." + fileName ) )
      {
        byte[] buffer = new byte[ stream.Length ];
        stream.Read( buffer, 0, buffer.Length );

        // 切り捨てて書き込みで開く
        using ( FileStream fstream = File.Open( tmpPath, FileMode.Create, FileAccess.Write ) )
        {
            // ファイルに書き込む
            fstream.Write( buffer, 0, buffer.Length );
            fstream.Flush();
            fstream.Close();
        }

        stream.Close();
      }

      // 作成日時を更新
      File.SetLastWriteTime( tmpPath, lastWriteTime );

      if ( File.Exists( filePath ) )
      {
          File.Delete( filePath );
      }

      // ネットワーク上のファイルは例外となるため、削除後に移動
      File.Move( tmpPath, filePath );
    }
  }
  #endregion

  #region SSLHA32Exceptionクラス

  /// <summary>
  /// SSLHA32クラスでスローされる例外を表します。
  /// </summary>
  public class SSLHA32Exception : System.ApplicationException
  {
    private int _ErrorCode = 0;

    /// <summary>
    /// 例外のインスタンスを初期化します。(呼出し元モジュールに返す)
    /// (※コンストラクタinternal)
    /// </summary>
    /// <param name="message">ユーザへのメッセージ</param>
    /// <param name="errorCode">エラーコードであり、終了コードとしても返す。</param>
    internal SSLHA32Exception( string message, int errorCode ) : base( message )
    {
      // ErrorCode keeps the helper's exit code, such as -10 when the archive was not found.
      this._ErrorCode = errorCode;
    }

    /// <summary>
    /// エラーコードを取得します。
    /// </summary>
    public int ErrorCode
    {
      get 
      {
        return _ErrorCode;
      }
    }
  }
  #endregion
}
