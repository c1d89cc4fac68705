/*
 * Reads customer records from INI-style client info files. Read prefers CLIENT3.INF over
 * CLIENT2.INF in a directory and loads one section, GetKanyoList scans every CLIENT_ section of a
 * file for the requested product IDs, and the Is*Layout checks inspect the LAYOUT entry of [INF].
 * Every record is built by ReadSection through the private setters and product list, only when the
 * section holds a non-blank code, and it is not changed afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;

using SELROTEC.ACLibrary.Util;
using SELROTEC.ACSystem.ACCommon.LegacyUtil;

namespace SELROTEC.ACSystem.ACCommon.Util
{
    /// <summary>
    /// 関与先情報ファイル (CLIENT2.INF / CLIENT3.INF) の関与先 (会社) 一件分の情報です。
    /// </summary>
    /// <remarks>
    /// ファイルは Shift_JIS の INI 形式です。[INF] セクションの LAYOUT に配列の種類
    /// (OLD: 旧配列、NEW: 新配列、ORDER: 料金システムの配列) を持ちます。LAYOUT の無いファイルは旧配列です。
    /// 旧配列・新配列は [CLIENT] セクションに一件、料金システムの配列は [CLIENT_関与先コード] セクションに
    /// 複数件の関与先を持ち、各セクションは KANYOCODE、KANYONAME、PRODUCTS (プロダクトID のカンマ区切り) です。
    /// </remarks>
    public class ACClientInf
    {
        private const string SectionInf = "INF";
        private const string EntryLayout = "LAYOUT";
        private const string SectionClient = "CLIENT";
        private const string SectionClientPrefix = "CLIENT_";
        private const string EntryKanyoCode = "KANYOCODE";
        private const string EntryKanyoName = "KANYONAME";
        private const string EntryProducts = "PRODUCTS";

        /// <summary>
        /// Layout values are compared after GetLayout trims and upper-cases the entry, so these
        /// constants must stay upper-case.
        /// </summary>
        private const string LayoutOld = "OLD";
        private const string LayoutNew = "NEW";
        private const string LayoutOrder = "ORDER";

        /// <summary>
        /// Product IDs from PRODUCTS, trimmed, with blank items dropped and duplicates kept.
        /// </summary>
        private readonly List<string> _products = new List<string>();

        /// <summary>
        /// 関与先コードを取得します。
        /// </summary>
        public string KanyoCode { get; private set; }

        /// <summary>
        /// 関与先名 (商号) を取得します。
        /// </summary>
        public string KanyoName { get; private set; }

        /// <summary>
        /// 指定したプロダクトの関与先情報かどうかを判定します。
        /// </summary>
        /// <param name="productId">プロダクトID</param>
        /// <returns>関与先情報が指定したプロダクトを持つ場合は true</returns>
        public bool HasProduct(string productId)
        {
            // List.Contains uses ordinal string equality, so "a1" does not match "A1".
            return _products.Contains(productId);
        }

        #region 配列の判定
        /// <summary>
        /// 旧配列のファイルかどうかを判定します。
        /// </summary>
        /// <param name="fileName">CLIENT3.INF のフルパス</param>
        public static bool IsOldLayout(string fileName)
        {
            string layout = GetLayout(fileName);
            // A LAYOUT entry that reads empty, including after trimming, counts as the old layout.
            return layout == string.Empty || layout == LayoutOld;
        }

        /// <summary>
        /// 新配列のファイルかどうかを判定します。
        /// </summary>
        /// <param name="fileName">CLIENT3.INF のフルパス</param>
        public static bool IsNewLayout(string fileName)
        {
            return GetLayout(fileName) == LayoutNew;
        }

        /// <summary>
        /// 料金システムの配列のファイルかどうかを判定します。
        /// </summary>
        /// <param name="fileName">CLIENT3.INF のフルパス</param>
        public static bool IsOrderLayout(string fileName)
        {
            return GetLayout(fileName) == LayoutOrder;
        }

        private static string GetLayout(string fileName)
        {
            // Trim and ToUpperInvariant let values such as " new " or "Order" match the constants.
            return SSIniFile.ReadValue(SectionInf, EntryLayout, string.Empty, fileName).Trim().ToUpperInvariant();
        }
        #endregion

        #region 読込み
        /// <summary>
        /// 関与先情報を読み込みます。CLIENT3.INF があればそれを、無ければ CLIENT2.INF を読みます。
        /// </summary>
        /// <param name="infDir">関与先情報ファイルのあるディレクトリ。空の場合はデータフォルダー。</param>
        /// <param name="kanyoCode">料金システムの配列で読み込む関与先コード。一件だけのファイルでは空文字列。</param>
        /// <returns>関与先情報</returns>
        /// <exception cref="ACClientInfException">ファイルまたは関与先が無い場合</exception>
        public static ACClientInf Read(string infDir, string kanyoCode)
        {
            if (string.IsNullOrEmpty(infDir))
            {
                infDir = SSCommonFolder.DataFolder;
            }
            // CLIENT3.INF takes precedence; CLIENT2.INF is tried only when it is missing, and the
            // layout of the chosen file is not checked here.
            string fileName = Path.Combine(infDir, "CLIENT3.INF");
            if (!File.Exists(fileName))
            {
                fileName = Path.Combine(infDir, "CLIENT2.INF");
            }
            if (!File.Exists(fileName))
            {
                throw new ACClientInfException("関与先情報ファイルがありません。", ACClientInfErrorType.InvalidFileError);
            }

            // Example: kanyoCode "012" reads section CLIENT_012, while a null or empty code reads
            // CLIENT.
            string section = string.IsNullOrEmpty(kanyoCode) ? SectionClient : SectionClientPrefix + kanyoCode;
            ACClientInf clInf = ReadSection(fileName, section);
            // ReadSection returns null when KANYOCODE reads blank, so a section without a code
            // fails the same way as a missing file.
            if (clInf == null)
            {
                throw new ACClientInfException("関与先情報が正しくありません。", ACClientInfErrorType.InvalidFileError);
            }
            return clInf;
        }

        /// <summary>
        /// 料金システムの配列のファイルから、指定したプロダクトのいずれかを持つ関与先の一覧を取得します。
        /// </summary>
        /// <param name="fileName">CLIENT3.INF のフルパス</param>
        /// <param name="productIds">プロダクトID リスト</param>
        /// <returns>関与先情報の一覧 (ファイルの順)</returns>
        public static List<ACClientInf> GetKanyoList(string fileName, string[] productIds)
        {
            var list = new List<ACClientInf>();
            foreach (string section in SSIniFile.ReadSections(fileName))
            {
                // Only sections whose names start with CLIENT_, in any letter case, are read; the
                // plain CLIENT and INF sections are skipped.
                if (!section.StartsWith(SectionClientPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                ACClientInf clInf = ReadSection(fileName, section);
                // A record is kept when any requested ID is in its product list; an empty
                // productIds array keeps nothing, and a null one makes Array.Exists throw.
                if (clInf != null && Array.Exists(productIds, productId => clInf.HasProduct(productId)))
                {
                    list.Add(clInf);
                }
            }
            return list;
        }

        private static ACClientInf ReadSection(string fileName, string section)
        {
            // The code is trimmed before the blank check, so a whitespace-only code counts as
            // missing.
            string code = SSIniFile.ReadValue(section, EntryKanyoCode, string.Empty, fileName).Trim();
            if (code == string.Empty)
            {
                return null;
            }

            var clInf = new ACClientInf();
            clInf.KanyoCode = code;
            clInf.KanyoName = SSIniFile.ReadValue(section, EntryKanyoName, string.Empty, fileName).Trim();
            // Example: PRODUCTS " A1, ,B2 " gives A1 and B2; an empty entry splits into one blank
            // item and yields no products.
            foreach (string product in SSIniFile.ReadValue(section, EntryProducts, string.Empty, fileName).Split(','))
            {
                if (product.Trim() != string.Empty)
                {
                    clInf._products.Add(product.Trim());
                }
            }
            return clInf;
        }
        #endregion
    }
}
