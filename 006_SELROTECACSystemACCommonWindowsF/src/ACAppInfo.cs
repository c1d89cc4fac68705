/*
 * Exposes the inherited AAAppInfo data for one program ID: the version either as its display
 * string or as a year.month.release string, and the icon file and index under other property
 * names.
 */
using SELROTEC.ACSystem.ACCommon.LegacyUtil;

namespace SELROTEC.ACSystem.ACCommon.Util
{
    /// <summary>
    /// インストールされている業務の情報を取得します。
    /// </summary>
    /// <remarks>
    /// 情報の読み込みは AAAppInfo（wmenu.ini、sysinfov.dat）が行います。
    /// </remarks>
    public class ACAppInfo : AAAppInfo
    {
        /// <summary>
        /// 業務IDを指定して、ACAppInfo クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="programID">業務ID</param>
        public ACAppInfo(string programID)
        {
            // Only the program ID is stored here; every other value comes through the inherited
            // members.
            this.ProgramID = programID;
        }

        /// <summary>
        /// 外部バージョン（表示用のバージョン文字列）を取得します。
        /// </summary>
        public string OuterVersion
        {
            get { return this.Version.DispVersionString; }
        }

        /// <summary>
        /// 内部バージョン（"年.月.リリース番号"、例: "2015.3.1"）を取得します。
        /// </summary>
        public string InnerVersion
        {
            get
            {
                // Read once into a local so the validity check and the formatting below use the
                // same value.
                AAVersion version = this.Version;
                if (!version.IsGoodVersion())
                {
                    // An invalid version yields an empty string rather than a partial one.
                    return string.Empty;
                }
                // Example: year 2015, month 3, release 1 gives "2015.3.1"; this format adds no
                // zero padding of its own.
                return string.Format("{0}.{1}.{2}", version.VersionYYYY, version.VersionMM, version.ReleaseNo);
            }
        }

        /// <summary>
        /// アイコンファイル名を取得します。
        /// </summary>
        public string IconName
        {
            get { return this.IConName; }
        }

        /// <summary>
        /// アイコンのインデックスを取得します。
        /// </summary>
        public int IconIndex
        {
            get { return this.IConIndex; }
        }
    }
}
