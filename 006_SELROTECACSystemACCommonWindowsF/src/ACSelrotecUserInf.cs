using System.IO;

using SELROTEC.ACLibrary.Util;
using SELROTEC.ACSystem.ACCommon.LegacyUtil;

namespace SELROTEC.ACSystem.ACCommon.Util
{
    /// <summary>
    /// AC 環境設定の利用者情報ファイル (ACUSER.INF、tkcusr2.inf) です。
    /// </summary>
    /// <remarks>
    /// ファイルは Shift_JIS の INI 形式で、[USER] セクションに JIMUSYOCODE (事務所コード) と
    /// ZAIMUCODE (会社コード) を持ちます。
    /// </remarks>
    public class ACSelrotecUserInf
    {
        private const string SectionUser = "USER";
        private const string EntryJimusyoCode = "JIMUSYOCODE";
        private const string EntryZaimuCode = "ZAIMUCODE";

        /// <summary>
        /// 値の無い状態で作成します。
        /// </summary>
        public ACSelrotecUserInf()
        {
            this.JimusyoCode = -1;
            this.ZaimuCode = -1;
        }

        /// <summary>
        /// AC 環境設定ファイル (データフォルダーの ACUSER.INF) のフルパスを取得します。
        /// </summary>
        public string DefaultFilePath
        {
            get { return Path.Combine(SSCommonFolder.DataFolder, "ACUSER.INF"); }
        }

        /// <summary>
        /// 事務所コードを取得します。読み込んでいない、またはファイルに無い場合は -1。
        /// </summary>
        public int JimusyoCode { get; private set; }

        /// <summary>
        /// 会社コードを取得します。読み込んでいない、またはファイルに無い場合は -1。
        /// </summary>
        public int ZaimuCode { get; private set; }

        /// <summary>
        /// ファイルを読み込みます。
        /// </summary>
        /// <param name="path">ファイルのフルパス</param>
        public void Read(string path)
        {
            this.JimusyoCode = ReadCode(EntryJimusyoCode, path);
            this.ZaimuCode = ReadCode(EntryZaimuCode, path);
        }

        private static int ReadCode(string entry, string path)
        {
            int code;
            if (!int.TryParse(SSIniFile.ReadValue(SectionUser, entry, string.Empty, path), out code))
            {
                return -1;
            }
            return code;
        }
    }
}
