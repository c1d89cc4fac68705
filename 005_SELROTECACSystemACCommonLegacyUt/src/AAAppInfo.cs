/*
 * Resolves descriptive data about an installed application, keyed by a program ID, from two
 * sources: the wmenu.ini INI file in the shared folder and the fixed-width binary records of
 * sysinfov.dat in the data folder. Each property reads both sources on every access, and
 * IsMenuVersionNew decides which one wins by comparing the versions they hold, with the INI file
 * winning ties. Sysinfo lookups go through GetSysInfo, GetSysInfoRecord and IsSysinfoRecInstalled,
 * which also search fixed drives for the record's check file and leave the resolved command line
 * in _SysInfoCmdLine for GetSysInfoEntry to return. With an empty program ID the properties return
 * fallbacks, and Version reads the process's own version file instead.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections;
using System.Security;
using System.Security.Permissions;
using SELROTEC.ACLibrary.Text;
using SELROTEC.ACLibrary.Util;
using System.Globalization;
using System.Text;


namespace SELROTEC.ACSystem.ACCommon.LegacyUtil {

  /// <summary>
  /// Attribute定義クラス
  /// </summary>
  /// <remarks>
  /// Version : 
  /// 外部バージョン(内部バージョンでサービスパックのバージョンを取得できる場合もあり)
  /// Program ID : 
  /// 業務ではRskIFMEなどの業務名称
  /// </remarks>
  public class AAAppInfo {
    #region 定数

    /// <summary>
    /// Byte width of each of the two fields of the version struct below, used as their marshaling
    /// size.
    /// </summary>
    private const int TKCVERSTR_LEN        = 11;
    private const string WMENU             = @"\wmenu.ini";
    private const string SYSINFO           = @"\sysinfov.dat"; 
    private const string VERSIONTKC        = @"_version.selrotec";
    /// <summary>
    /// Upper bound on the number of records GetSysInfo reads; records past it in a longer file are
    /// ignored.
    /// </summary>
    private const int SYSINFOVMAX          = 180;
    #endregion

    #region フィールド
    private string _ProgramID;
    private AAVersion _Version;
    private AAVersion _MyVersion;
    /// <summary>
    /// Command line resolved by the most recent GetSysInfoRecord call; GetSysInfoEntry returns it
    /// for "cmdline" and derives "AppDir" from it, so it only reflects the record looked up just
    /// before.
    /// </summary>
    private string _SysInfoCmdLine;
    #endregion

    #region メソッド

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public AAAppInfo() {
      // An empty program ID is the default state; every property checks it and returns its
      // fallback instead of reading either source.
      _ProgramID = "";
      _Version   = new AAVersion("");
      _MyVersion = new AAVersion("");
    }
    #endregion

    #region プロパティ

    /// <summary>
    /// 業務ID
    /// </summary>
    public string ProgramID {
      get {
        return _ProgramID;
      }
      set {
        _ProgramID = value;
      }
    }

    /// <summary>
    /// 業務バージョン
    /// </summary>
    public AAVersion Version {
      get {
        // With no program ID the application's own version file is used instead of the menu or
        // sysinfo data.
        if (_ProgramID.Length <= 0) {
          return MyVersion;
        }

        // Both values are read before the comparison; IsMenuVersionNew rereads them itself to
        // decide which source wins.
        string menuVersion = GetValueFromMenu(_ProgramID, "Version");
        string sysinfoVersion = GetSysInfoEntry(_ProgramID, "ver");
        if (IsMenuVersionNew(_ProgramID)) {
          // The menu value goes through the VersionString setter, so it must be in the 年月版 or 第..版
          // form; other text leaves the version cleared.
          _Version.VersionString = menuVersion;
          _Version.DispVersionString = GetValueFromMenu(_ProgramID, "DispVersion");
        }
        else {
          // Sysinfo has no display string, so DispVersionString is reset and its getter falls back
          // to the formatted version.
          _Version.VersionString = sysinfoVersion;
          _Version.DispVersionString = "";
        }
        // The same _Version instance is returned and overwritten on each access, so callers
        // holding it see later changes.
        return _Version;
      }
    }

    /// <summary>
    /// 自分のバージョン
    /// </summary>
    public AAVersion MyVersion {
      get {
        // The file name is relative, so the file is looked up in the process's current directory;
        // a missing file yields a struct with null fields, which converts to an empty string and
        // clears the version.
        Version_SELROTEC version = ReadVersionSELROTEC(VERSIONTKC);        
        // SetVersion parses the compact form directly, e.g. "200503A" gives year 2005, month 3 and
        // release "A".
        _MyVersion.SetVersion(AnsiBytesToString(version.External));
        _MyVersion.DispVersionString = "";
        return _MyVersion;
      }
    }

    /// <summary>
    /// 起動コマンド
    /// </summary>
    public string CmdLine {
      get {
        if (_ProgramID.Length <= 0) {
          return "";
        }

        // ExeNameXP, with ParamXP appended after a space when present, takes precedence; ExeName
        // is used only when ExeNameXP is empty, and then without parameters.
        string menuXPName = GetValueFromMenu(_ProgramID, "ExeNameXP");
        if (menuXPName.Length > 0) {
          string menuXPArg = GetValueFromMenu(_ProgramID, "ParamXP");
          if (menuXPArg.Length > 0) {
            menuXPName = menuXPName + " " + menuXPArg;
          }
        }
        else {
          menuXPName = GetValueFromMenu(_ProgramID, "ExeName");
        }

        // Read before the version check; this lookup also refreshes _SysInfoCmdLine, which is what
        // it returns.
        string jbCmdline = GetSysInfoEntry(_ProgramID, "cmdline");
        if (IsMenuVersionNew(_ProgramID)) {
          return menuXPName;
        }
        else {
          return jbCmdline;
        }
      }
    }

    /// <summary>
    /// 業務名称
    /// </summary>
    public string AppName {
      get {
        if (_ProgramID.Length <= 0) {
          return "";
        }

        string menuAppName = GetValueFromMenu(_ProgramID, "Title");
        string sysinfoAppName = GetSysInfoEntry(_ProgramID, "name");
        if (IsMenuVersionNew(_ProgramID)) {
          return menuAppName;
        }
        else {
          return sysinfoAppName;
        }
      }
    }

    /// <summary>
    /// 業務オフィスフォルダ
    /// </summary>
    public string AppDir {
      get {
        if (_ProgramID.Length <= 0) {
          return "";
        }

        string menuAppDir = GetValueFromMenu(_ProgramID, "AppDir");
        if (menuAppDir.Length <= 0) {
          // Without an AppDir entry the folder is derived from the menu command line.
          menuAppDir = ExtractFileDir(CmdLine);
        }
        // Derived from the command line resolved during this same lookup.
        string jbAppDir = GetSysInfoEntry(_ProgramID, "AppDir");
        if (IsMenuVersionNew(_ProgramID)) {
          return menuAppDir;
        }
        else {
          return jbAppDir;
        }
      }
    }

    /// <summary>
    /// アイコン
    /// </summary>
    public string IConName {
      get {
        if (_ProgramID.Length <= 0) {
          return "";
        }

        return GetValueFromMenu(_ProgramID, "IConName");
      }
    }

    /// <summary>
    /// アイコンMenuReg
    /// </summary>
    public int IConIndex {
      get {
        if (_ProgramID.Length <= 0) {
          return 0;
        }

        string iconIndex = GetValueFromMenu(_ProgramID, "IConIndex");
        // Empty or non-numeric values yield index 0 instead of throwing.
        if ((iconIndex.Length > 0) && (SSStringChecker.CanParseInt(iconIndex))) {
          return int.Parse(iconIndex,null);
        }

        return 0;
      }
    }

    /// <summary>
    /// インストール確認
    /// </summary>
    public bool IsInstalled {
      get {
        if (_ProgramID.Length <= 0) {
          // An empty program ID counts as installed.
          return true;
        }

        bool menuInstall;
        string menuPath = GetValueFromMenu(_ProgramID, "ExeNameXP");
        if (menuPath.Length == 0) {
          //＊＊＊アプリケーション実行時の引数削除(ただし、スペースの入ったフォルダ/ファイルには対応しない)
          menuPath = CmdLine;
          int nSpaceIndex = menuPath.IndexOf(' ');
          if (nSpaceIndex > -1)
            menuPath = menuPath.Substring(0, nSpaceIndex);
        }

        // Without an extension the path is tried with .BAT, .EXE and .COM in turn, e.g.
        // "C:\ACC\RUN" counts as installed if "C:\ACC\RUN.EXE" exists.
        if (!Path.HasExtension(menuPath)) { 
          menuInstall = FileExists(menuPath + ".BAT") ||
                        FileExists(menuPath + ".EXE") ||
                        FileExists(menuPath + ".COM");
        }
        else {
          menuInstall = FileExists(menuPath);
        }

        bool sysinfoInstall = false;
        string sysinfoInstallString = GetSysInfoEntry(_ProgramID, "install");
        // Anything other than exactly "True", including "" when the file is missing, counts as not
        // installed.
        sysinfoInstall = sysinfoInstallString == "True";
        if (IsMenuVersionNew(_ProgramID)) {
          return menuInstall;
        }
        else {
          return sysinfoInstall;
        }
      }
    }

    #endregion

    /// <summary>
    /// プログラムＩＤの一覧
    /// </summary>
    public static string[] GetProgramIDs() {
      // IDs from the menu come first, then sysinfo IDs; AppendList drops case-insensitive
      // duplicates, so an ID present in both appears once, in its menu spelling.
      ArrayList list = new ArrayList();
      string[] sections;

      // WMenuから取得
      if (FileExists(_WMenuPath)) {
        sections = SSIniFile.ReadSections(_WMenuPath);
        foreach (string section in sections) {
          try {
            string title = SSIniFile.ReadValue(section, "Title", "", _WMenuPath);
            // Only sections with a non-empty Title count as programs.
            if (title.Length > 0) {
              AppendList(list, section);
            }
          }
          catch (NotSupportedException e) {
            // These two exception types are swallowed so one bad section does not stop the scan;
            // the ToString result is discarded.
            e.ToString();
          }
          catch (ArgumentNullException e) {
            e.ToString();
          }
        }
      }

      // Sysinfov.datから取得
      if (FileExists(_SysinfoPath)) {
        Sysinfov_Rec[] sysinfoRecords = GetSysInfo(_SysinfoPath);
        foreach (Sysinfov_Rec record in sysinfoRecords) {
          string cmdLine = "";
          // appendExt is false here, so the command must exist exactly as written, with no
          // .BAT/.EXE/.COM completion.
          if (IsSysinfoRecInstalled(record, out cmdLine, false)) {
            string password = AnsiBytesToString(record.ID);
            if (password.Length > 0) {
              // Trailing whitespace of the fixed-width ID field is trimmed before the duplicate
              // check.
              AppendList(list, password.TrimEnd(null));
            }
          }
        }
      }

      return (string [])list.ToArray(typeof(string));
    }

    /// <summary>
    /// アプリケーションがインストールされているか
    /// </summary>
    /// <param name="rec">
    /// Sysinfo情報
    /// </param>
    /// <param name="cmdLine">
    /// 起動コマンド
    /// </param>
    /// <param name="appendExt">
    /// cmdline に拡張子が追加できるか周辺をサーチする
    /// </param>
    /// <returns>
    /// インストールされているか？
    /// </returns>
    private static bool IsSysinfoRecInstalled(Sysinfov_Rec rec, out string cmdLine, bool appendExt) { 
      // The command field may be empty or short; the index checks below look at its length first.
      string recCmdLine = AnsiBytesToString(rec.Cmd).TrimEnd(null);
      cmdLine = "";
      string recChkName = AnsiBytesToString(rec.ChkName).TrimEnd();       
 
      // One leading '+', '*' or '\' marker is dropped, then one more '\', e.g. "*\ACC\RUN.EXE"
      // becomes "ACC\RUN.EXE".
      if (recCmdLine.Length > 0 && (recCmdLine[0] == '+' || recCmdLine[0] == '*' || recCmdLine[0] == '\\')) {
        recCmdLine = recCmdLine.Remove(0, 1);
      }
      if (recCmdLine.Length > 0 && recCmdLine[0] == '\\') {
        recCmdLine = recCmdLine.Remove(0, 1);
      }

      // A drive letter in the second position marks an absolute command; FindSysinfoApp is still
      // called so recChkName becomes a full path for the checks below, but its result does not
      // affect cmdLine.
      if (recCmdLine.Length > 1 && recCmdLine[1] == ':') {
        cmdLine = recCmdLine;
        FindSysinfoApp(ref recChkName);
      }
      else if (FindSysinfoApp(ref recChkName)) {
        // A relative command is placed in the folder where the check file was found, e.g. a check
        // file found as "C:\ACC\CHK.DAT" and command "RUN.EXE" give "C:\ACC\RUN.EXE".
        cmdLine = ExtractFileDir(recChkName) + Path.DirectorySeparatorChar + recCmdLine;
      }
      else {
        // If the check file is on no fixed drive the command stays empty and the check below
        // fails.
        cmdLine = "";
      }

      // Both the check file and the command must exist; with appendExt an extensionless command
      // also passes if a .BAT, .EXE or .COM file of that name exists.
      if (appendExt) {
        return FileExists(recChkName) && 
        ((Path.GetExtension(cmdLine).Length <= 0 && 
        (FileExists(cmdLine + ".BAT") ||
        FileExists(cmdLine + ".EXE") ||
        FileExists(cmdLine + ".COM")) ||
        FileExists(cmdLine)));
      }
      else {
        return FileExists(cmdLine) && FileExists(recChkName);
      }
    }

    /// <summary>
    /// WMenuから指定された情報を返す
    /// </summary>  
    /// <param name="section">
    /// 取得対象のセクション
    /// </param>  
    /// <param name="entry">
    /// 取得対象のエントリー
    /// </param>  
    /// <returns>
    /// 取得した値　取得失敗の場合　""
    /// </returns>  
    private string GetValueFromMenu(string section, string entry) {      
      // A missing INI file reads as empty for every entry.
      if (!FileExists(_WMenuPath))
        return "";
      //＊＊＊WMENUからの情報を取得
      SSIniFile menuIniFile = new SSIniFile(_WMenuPath);
      // The INI file is opened anew on each call, with "" passed as the default value.
      return menuIniFile.ReadValue(section, entry, "");
    }

    /// <summary>
    /// wmenu.ini または　sysinfov.datのどちらのほうが
    /// これらに書かれているバージョンは更新されているか
    /// </summary>
    /// <param name="section">
    /// 対象業務のセクション
    /// </param>
    /// <returns>
    /// 更新されていればTRUE　古ければFALSE
    /// </returns>
    private bool IsMenuVersionNew(string section) {
      AAVersion menuVersion = new AAVersion("");
      AAVersion sysinfoVersion = new AAVersion("");

      menuVersion.VersionString = GetValueFromMenu(section, "Version");      
      sysinfoVersion.VersionString = GetSysInfoEntry(section, "ver");
      // Ties count as newer for the menu; if both sides are empty they compare equal, so the menu
      // wins.
      return menuVersion.Compare(sysinfoVersion) >= 0;
    }

    /// <summary>
    /// sysinfo.datから指定された情報を返す
    /// </summary>
    /// <param name="section">
    /// 取得対象のセクション
    /// </param>
    /// <param name="entry">
    /// 取得対象のエントリー
    /// </param>
    /// <returns>
    /// 取得した値　取得失敗の場合　""
    /// </returns>
    private string GetSysInfoEntry(string section, string entry) {
      if (!FileExists(_SysinfoPath)) {
        return "";
      }

      // Without a section only "install" has an answer, "True" as long as the file exists.
      if (section.Length <= 0) {
        switch (entry) {
          case "install":
            return "True";
        }
        return "";
      }

      // The whole file is reread and scanned on every entry lookup.
      Sysinfov_Rec[] sysinfoRecords = GetSysInfo(_SysinfoPath);
      Sysinfov_Rec sysinfoRecord = GetSysInfoRecord(sysinfoRecords, section);

      // GetSysInfoRecord returns a default struct with null arrays when no installed record
      // matches; AnsiBytesToString turns the null ID into "", which lands in the else branch.
      if (AnsiBytesToString(sysinfoRecord.ID).Length > 0) {
        switch (entry) {
          case "ver":
            return AnsiBytesToString(sysinfoRecord.Ver);
          case "chkname":
            return AnsiBytesToString(sysinfoRecord.ChkName).TrimEnd(null);
          case "cmdline":
            // Set as a side effect of the GetSysInfoRecord call above.
            return _SysInfoCmdLine;
          case "name":
            return AnsiBytesToString(sysinfoRecord.Name).TrimEnd(null);
          case "AppDir":
            return ExtractFileDir(_SysInfoCmdLine);
          case "install":
            return "True";
        }
      }
      else {
        switch (entry) {
          case "install":
            return "False";
        }
      }
      // Unknown entry names, and any entry but "install" for an unmatched ID, give "".
      return "";
    }

    /// <summary>
    /// sysinfo.datから指定されたレコードを返す
    /// </summary>
    /// <param name="records">
    /// Sysinfo情報
    /// </param>
    /// <param name="section">
    /// 取得対象のセクション
    /// </param>
    /// <returns>
    /// 取得した値　取得失敗の場合　""
    /// </returns>
    private Sysinfov_Rec GetSysInfoRecord(Sysinfov_Rec[] records, string section) {
      foreach (Sysinfov_Rec record in records) {
        // IDs match case-insensitively after trailing whitespace is trimmed.
        if (String.Compare(section.TrimEnd(null),
          AnsiBytesToString(record.ID).TrimEnd(null), true,
                  CultureInfo.CurrentCulture) == 0) {

          //＊＊＊アプリケーションがインストールされているか
          if (IsSysinfoRecInstalled(record, out _SysInfoCmdLine, true)) {
            return record;
          }
        }
      }

      // A default struct whose array fields are null signals that nothing was found.
      return new Sysinfov_Rec();
    }

    /// <summary>
    /// 起動アプリケーション実体が見つかるまで
    /// ドライブを走査する。
    /// </summary>  
    /// <param name="chkName">
    /// 起動アプリケーション
    /// </param>  
    /// <returns>
    /// 起動アプリケーションが見つかった場合TRUE
    /// </returns>
    private static bool FindSysinfoApp(ref string chkName) {

      // Drives are tried in the order returned, skipping those SSDrive.IsFixed rejects; the first
      // drive holding the file wins and its full path replaces chkName.
      string[] drives = Directory.GetLogicalDrives();
      foreach (string drive in drives) {

        if(SSDrive.IsFixed(drive)) {
          // Trims the trailing separator of the drive root, for example "C:" from "C:\\" or ""
          // from "/", and the check name is appended directly to it.
          string drv = drive.TrimEnd(Path.DirectorySeparatorChar);
          if (FileExists(drv + chkName))
          {
            chkName = drv + chkName;
            return true;
          }
        }
      }

      // chkName is left unchanged when no drive has the file.
      return false;
    }
    
    /// <summary>
    /// 指定されたsysinfo.datファイルよりSysinfov_Rec配列で返します。
    /// </summary>
    /// <param name="fileName">
    /// sysinfov.datファイル名
    /// </param>
    /// <returns>
    /// Sysinfov_Rec配列
    /// </returns>
    [SuppressUnmanagedCodeSecurity]
    private static Sysinfov_Rec[] GetSysInfo(string fileName) {
      FileInfo fileInfo = new FileInfo(fileName);
      if (!fileInfo.Exists) {
        return new Sysinfov_Rec[0];
      }

      // With Pack = 1 the record is 160 bytes: 10+33+33+33 for the text fields, 1+8 for Drive and
      // Size, 11 for Ver, 1+2+8 for the next three fields and 20 for dmy.
      int structLen = Marshal.SizeOf(typeof(Sysinfov_Rec));
      // Integer division drops a trailing partial record, e.g. a 1000-byte file yields 6 records.
      long count = fileInfo.Length / structLen;
      count = Math.Min(count, SYSINFOVMAX);
      Stream stream = fileInfo.OpenRead();
      try {
        Sysinfov_Rec[] tempRecords = new Sysinfov_Rec[count];
        for (int loop = 0; loop < count; loop++) {
          byte[] bytes = new byte[structLen];
          stream.Read(bytes, 0, structLen);

          // Each record is copied to unmanaged memory so PtrToStructure can apply the fixed-width
          // layout, and that memory is freed per record.
          IntPtr pBytes = Marshal.AllocHGlobal(structLen);
          try {
            Marshal.Copy(bytes, 0, pBytes, bytes.Length);
            object recObj = Marshal.PtrToStructure(pBytes, typeof(Sysinfov_Rec));
            tempRecords[loop] = (Sysinfov_Rec)recObj;
          }
          finally {
            Marshal.FreeHGlobal(pBytes);
          }
        }
        return tempRecords;
      }
      finally {
        stream.Close();
      }
    }

    /// <summary>
    /// _version.tkcファイルを読み込みVersion_TKC構造体で返します。
    /// </summary>
    /// <param name="fileName"> ファイル名</param>
    /// <returns>Version_TKC構造体</returns>
    [SuppressUnmanagedCodeSecurity]
    private Version_SELROTEC ReadVersionSELROTEC(string fileName) {
      Version_SELROTEC version = new Version_SELROTEC();
      // The buffer is sized to the struct, 22 bytes for two 11-byte fields; a shorter file leaves
      // the remaining bytes zero.
      byte[] bytes = new byte[Marshal.SizeOf(typeof(Version_SELROTEC))];
      // A missing file returns a struct with null arrays, which AnsiBytesToString reads as "".
      if (!FileExists(fileName)) {
        return version;
      }
      
      // FileShare.ReadWrite lets the file be read while other processes have it open for writing.
      Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
      try {
        stream.Read(bytes, 0, bytes.Length);
      }
      finally {
        stream.Close();
      }

      IntPtr pBytes = Marshal.AllocHGlobal(bytes.Length);
      try {
        Marshal.Copy(bytes, 0, pBytes, bytes.Length);
        version = (Version_SELROTEC)Marshal.PtrToStructure(pBytes, typeof(Version_SELROTEC));
      }
      finally {
        Marshal.FreeHGlobal(pBytes);
      }

      return version;
    }

    /// <summary>
    /// ANSIのバイト列を文字列で返します。
    /// </summary>
    /// <param name="source"> バイト列</param>
    /// <returns>文字列</returns>
    [SuppressUnmanagedCodeSecurity]
    private static string AnsiBytesToString(byte[] source) {
      if (source == null)
      {
        return "";
      }

      // A field filled to its full width ends at its last byte; conversion stops at the first
      // zero byte. The fields hold Shift-JIS text.
      int length = Array.IndexOf(source, (byte)0);
      if (length < 0) {
        length = source.Length;
      }
      return Encoding.GetEncoding("shift-jis").GetString(source, 0, length);
    }

    /// <summary>
    /// ファイル存在確認
    /// </summary>
    /// <param name="path">ファイル名</param>
    /// <returns>true 存在 false 存在しない</returns>
    private static bool FileExists(string path) {
      // Empty or malformed paths make FileInfo throw ArgumentException or NotSupportedException,
      // which are reported as not found; other exception types are not caught.
      try {
        FileInfo fileInfo = new FileInfo(path);
        return fileInfo.Exists;
      }
      catch(ArgumentException){
        return false;
      }
      catch(NotSupportedException){
        return false;
      }
    }

    /// <summary>
    /// プログラムフォルダを返します
    /// </summary>
    /// <param name="path">ファイル名</param>
    /// <returns>ディレクトリ名</returns>
    private static string ExtractFileDir(string path) {
      if (path.Length <= 0)
      {
        return path;
      }
      //＊＊＊最初の'/'の場所を探して、その後ろをカットしてからディレクトリの抽出を実行する
      int nSpaceIndex = path.IndexOf(Path.AltDirectorySeparatorChar);
      // e.g. "C:\ACC\RUN.EXE /X" is cut to "C:\ACC\RUN.EXE " and gives "C:\ACC".
      return Path.GetDirectoryName(nSpaceIndex >= 0 ?
          path.Substring(0, nSpaceIndex) :
          path);
    }

    /// <summary>
    /// アレイにテキストデータを入れる。
    /// </summary>
    /// <param name="list">格納するアレイ</param>
    /// <param name="text">格納するテキストデータ</param>
    private static void AppendList(ArrayList list, string text) {
      // Comparison is case-insensitive under the current culture, so the first spelling added is
      // kept; each call scans the whole list.
      bool appendable = true;
      foreach (string data in list)
      {
        if (String.Compare(text, data, true, CultureInfo.CurrentCulture) == 0)
        {
          appendable = false;
          break;
        }
      }
      if (appendable)
      {
        list.Add(text);
      }
    }

    #region 変数
    /// <summary>
    /// Computed once when the type is first used, so later changes to the folder values are not
    /// seen.
    /// </summary>
    private static string _WMenuPath    = SSCommonFolder.SharedFolder + WMENU;
    private static string _SysinfoPath  = SSCommonFolder.DataFolder + SYSINFO;
    #endregion

    #region SysinfovRec
    /// <summary>
    /// Sequential with Pack = 1 so fields get no padding and the 160-byte layout matches the
    /// records in sysinfov.dat; each ByValArray size is that field's byte width.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct Sysinfov_Rec {
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
      public byte[] ID;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
      public byte[] Name;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
      public byte[] ChkName;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
      public byte[] Cmd;
      public byte Drive;
      public double Size;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
      public byte[] Ver;
      public byte IsSELROTEC;
      public short MenuPos;
      public double Wksize;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
      public byte[] dmy;
    }
    #endregion

    #region VersionSELROTEC
    /// <summary>
    /// Two fixed 11-byte fields back to back with no padding, 22 bytes in all; only External is
    /// read.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct Version_SELROTEC {
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = TKCVERSTR_LEN)]
      public byte[] External;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = TKCVERSTR_LEN)]
      public byte[] Internal;
    }
    #endregion

  }
}
