/*
 * Holds an application version as a year, a month and a free-form release suffix, and converts
 * between that and three text forms: the compact "YYYYMMA" taken by SetVersion and the public
 * constructor, the "YYYY年MM月版A" form of VersionString, and the "第YY.MM版A" form of
 * DosVersionString. The string setters turn their form into the compact one and pass it to
 * SetVersion, which resets all three parts first, so text they do not recognize leaves an empty
 * version. A version is valid only when year and month are both non-zero, and Compare orders by
 * year, month, then release suffix.
 */
using System;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil {
  /// <summary>
  /// TKCバージョン情報を管理します
  /// </summary>
  /// <remarks>
  /// TKC内で使用している2種類のバージョン
  /// バージョンYYYYMMA
  /// バージョンNN.NN.NN.N
  /// 以上2種類のバージョンや以下のような文字列でも使用可能
  /// 例）1998.10.999.9
  ///     1998.10.01
  /// 変更点として
  ///   年月版（    .  .     .     .） 4桁.2桁.999.9
  ///   nn.nn版（  .  .     .     .） 2桁.2桁
  /// 各メンバは上記のようになります。なお、それぞれ４バイトの幅となります。
  /// </remarks>
  public class AAVersion {
    #region 定数
    private const string YEAR      = "年";
    private const string MONTHVERSION = "月版";
    private const string NUMBER    = "第";
    private const string VERSION   = "版";
    /// <summary>
    /// Blank templates returned by VersionString and DosVersionString for an invalid version; fed
    /// back to the setters both clear it, e.g. "    年  月版" yields six spaces, which SetVersion
    /// trims to "".
    /// </summary>
    private const string YEARMONTH = "    年  月版";
    private const string NUMBERVERSION = "第  .  版";
    #endregion

    #region フィールド
    private int _VersionYYYY;     // 年 
    private int _VersionMM;       // 月
    private string _ReleaseNo;    // リリースＮｏ
    private string _DispVersionString;   // 化粧用バージョン
    #endregion

    #region メソッド
    /// <summary>
    /// コンストラクタ
    /// </summary>
    private AAVersion() {
      // Used only by CreateFromVersionString, which sets the version through the formatted-string
      // parser.
      _DispVersionString = "";
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <remarks>バージョンの文字列を指定</remarks>
    /// <param name="versionYYYYMMA">バージョン文字列"YYYYMMA"</param>
    public AAVersion(string versionYYYYMMA) {
      _DispVersionString = "";
      // Takes the compact form directly, unlike CreateFromVersionString, which expects one of the
      // formatted forms.
      SetVersion(versionYYYYMMA);
    }

    /// <summary>
    /// static メンバ関数
    /// </summary>
    /// <remarks>バージョンの文字列からオブジェクトを作成</remarks>
    /// <param name="versionString">バージョン文字列</param>
    /// <returns>AAVersionオブジェクト</returns>
    public static AAVersion CreateFromVersionString(string versionString) {
      AAVersion version = new AAVersion();
      version.VersionString = versionString;
      return version;
    }
    #endregion

    #region プロパティ
    /// <summary>
    /// 年月版を取得
    /// </summary>
    public int VersionYYYY {
      get {
        return _VersionYYYY;
      }
    }

    /// <summary>
    /// 月を取得
    /// </summary>
    public int VersionMM {
      get {
        return _VersionMM;
      }
    }

    /// <summary>
    /// リリースNoを取得
    /// </summary>
    public string ReleaseNo {
      get {
        return _ReleaseNo;
      }
    }

    /// <summary>
    /// バージョンを文字列として取得
    /// </summary>
    public string VersionString {
      get {
        if (IsGoodVersion() == true) {
          if (_VersionYYYY >= 2000) {
            // e.g. year 2005, month 3 and release "A" give "2005年03月版A".
            return string.Format(null,"{0, 4:d}{1}{2:d2}{3}{4}", _VersionYYYY, YEAR, _VersionMM, MONTHVERSION, _ReleaseNo);
          }
          else {
            //西暦1999年より前は、ニ桁で扱う
            return DosVersionString;
          }
        }
        else {
          return YEARMONTH;
        }
      }

      set {
        string str = "";
        if ((value != null) && value.Length > 0) {
          //＊＊＊「第00.00版」の形で書き込まれているとき（売上管理ver２．１など）
          if ((GetSubString(value, 0, 1) == NUMBER) &&
              (GetSubString(value, 3, 1) == ".") &&
              (GetSubString(value, 6, 1) == VERSION)) {
            DosVersionString = value;
            return;
          }
          else if ((GetSubString(value, 4, 1) == YEAR) &&
                   (GetSubString(value, 7, 2) == MONTHVERSION)) {
            // Removes the 年 and 月版 markers, e.g. "2005年03月版A" becomes "200503A".
            str = value.Substring(0, 4) + value.Substring(5, 2) + value.Substring(9, value.Length - 9);
          }
        }
        // Anything matching neither form, including a bare compact "200503A", leaves str empty and
        // clears the version.
        SetVersion(str);
      }
    }

    /// <summary>
    /// DOSバージョンの文字列を取得（最大長１１文字）
    /// </summary>
    /// <remarks>
    /// 第*｡**版の形式で文字列を取得。
    /// 第は省略されるときもあり、また、最後の*\0を取得できず
    /// そのまま代入するとlenが１０となってしまう
    /// </remarks>
    public string DosVersionString {
      get {
        if (IsGoodVersion() == true) {
          string year = "";
          // Keeps only the last two year digits, e.g. year 1998, month 10 and release "A" give
          // "第98.10版A".
          year = string.Format(null,"{0, 4:d}", _VersionYYYY).Substring(2, 2);
          return string.Format(null, "{0}{1}.{2:d2}{3}{4}", NUMBER, year, _VersionMM, VERSION, _ReleaseNo);
        }
        else {
          return NUMBERVERSION;
        }
      }

      set {
        string str = "";
        if ((value != null) && value.Length > 0) {
          if (GetSubString(value, 0, 1) != NUMBER) {
            value = NUMBER + value;
          }
          string fisrst = GetSubString(value, 1, 1);
          // e.g. "98.10" gives 1998 and "05.03" gives 2005.
          if (fisrst.Length > 0 && fisrst[0] >= '8') {
            //＊＊＊九十年代
            str = "19";
          }
          else {
            //＊＊＊零年代
            str = "20";
          }
          // Characters 1-2 and 4-5 are taken, after the leading "第" has been added when it was
          // omitted.
          str = str + GetSubString(value, 1, 2) + GetSubString(value, 4, 2);

          //＊＊＊＊後ろにリリースＮｏが付いている場合はこれも付ける
          if (value.Length > 7) {
            // e.g. "第98.10版A" is 8 characters long, so "A" becomes the release and SetVersion gets
            // "199810A".
            str += GetSubString(value, 7, value.Length - 7);
          }
        }
        SetVersion(str);
      }
    }

    /// <summary>
    /// 化粧用バージョン文字列
    /// </summary>
    /// <remarks>
    /// 化粧用バージョン文字列がセットされていない場合、
    /// バージョン番号を元に作った文字列（ＤＯＳバージョン?）がDispStringプロパティの値になる。
    /// </remarks>
    public string DispVersionString {
      get {
        if (_DispVersionString.Length > 0) {
          return _DispVersionString;
        }
        else {
          return VersionString;
        }
      }

      set {
        _DispVersionString = value;
      }
    }
    #endregion

    /// <summary>
    /// バージョンを文字列のみで変更
    /// </summary>
    /// <param name="versionYYYYMMA">バージョン文字列"YYYYMMA"</param>
    public void SetVersion(string versionYYYYMMA) { 
      // Trailing whitespace is trimmed and all three parts reset before parsing, so a string
      // shorter than 6 characters leaves a cleared version.
      string str = versionYYYYMMA != null ? versionYYYYMMA.TrimEnd(null) : "";
      _VersionYYYY = 0;
      _VersionMM = 0;
      _ReleaseNo = "";

      if (str.Length >= 6) {
        // The first six characters must be digits; int.Parse throws FormatException otherwise,
        // after the parts have already been reset.
        _VersionYYYY = int.Parse(str.Substring(0, 4), null);
        _VersionMM = int.Parse(str.Substring(4, 2), null);
        if (str.Length >= 7) {
          // Everything after the month, of any length, becomes the release suffix.
          _ReleaseNo = str.Substring(6);
        }
      }
    }

    /// <summary>
    /// バージョンが正常かどうか
    /// </summary>
    /// <returns>正常:true 不正:false</returns>
    public bool IsGoodVersion() {
      // A version parsed with month 00 is treated as invalid, the same as an empty one.
      return _VersionYYYY != 0 && _VersionMM != 0 ? true : false;
    }

    /// <summary>
    /// バージョンを比較
    /// </summary>
    /// <param name="compareVersion">比較対象のバージョン</param>
    /// <returns>
    ///   < 0  比較対象のバージョンが現在のバージョンより大きい
    ///  == 0  比較対象のバージョンが現在のバージョンと等しい
    ///   > 0  比較対象のバージョンが現在のバージョンより小さい
    /// </returns>
    public int Compare(AAVersion compareVersion) {
      if (compareVersion == null) {
        throw new ArgumentNullException("compareVersion");
      }

      if (_VersionYYYY < compareVersion._VersionYYYY) {
        return -1;
      }
      else if (_VersionYYYY > compareVersion._VersionYYYY) {
        return 1;
      }
      else if (_VersionMM < compareVersion._VersionMM) {
        return -1;
      }
      else if (_VersionMM > compareVersion._VersionMM) {
        return 1;
      }
      else if (string.CompareOrdinal(this.ReleaseNo, compareVersion._ReleaseNo) < 0) {
        return -1;
      }
      else if (string.CompareOrdinal(this.ReleaseNo, compareVersion._ReleaseNo) > 0) {
        return 1;
      }
      else {
        return 0;
      }
    }

    /// <summary>
    /// バージョン・化粧用バージョンを比較対象のバージョンと同じ値にセットする。
    /// </summary>
    /// <param name="source">比較対象のバージョン</param>
    public void Assign(AAVersion source) {
      if (source == null) {
        throw new ArgumentNullException("source");
      }

      // Copies through the formatted string, which the setter parses back; years before 2000
      // travel in the two-digit DOS form, and an invalid source yields a blank template that
      // clears this version.
      VersionString = source.VersionString;
      _DispVersionString = source._DispVersionString;
    }

    /// <summary>
    /// バージョン、化粧用バージョンを初期値（現在値なし状態）に戻す
    /// </summary>
    public void Clear() {
      SetVersion("");
      _DispVersionString = "";
    }

    /// <summary>
    /// Clamps the substring to the string's end and returns "" when the start is past it, so the
    /// format checks above never throw on short input.
    /// </summary>
    private static string GetSubString(string str, int startIndex, int length) {
      //読み込んだ値がサイズを下回っているとき
      if (str.Length <= startIndex) {
        return "";
      }

      if (str.Length >= startIndex + length) {
        return str.Substring(startIndex, length);
      }
      else {
        return str.Substring(startIndex, str.Length - startIndex);
      }
    }
  }
}
