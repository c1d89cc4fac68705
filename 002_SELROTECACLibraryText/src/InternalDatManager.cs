using System;
using System.IO;
using System.Reflection;

namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// ライブラリに同梱した内部データファイルを提供します。
    /// </summary>
    public static class InternalDatManager
    {
        /// <summary>
        /// 内部データファイルのマニフェスト リソース名の接頭辞です。
        /// </summary>
        private const string ResourcePrefix = "SELROTEC.ACLibrary.Util.dat.";

        /// <summary>
        /// 指定した名前の内部データファイルを読み込むストリームを取得します。
        /// </summary>
        /// <param name="name">データファイル名 (例: ACCopyRight.xml)</param>
        /// <returns>データファイルのストリーム。該当するファイルが無い場合は null。</returns>
        public static Stream GetDatStream(string name)
        {
            return typeof(InternalDatManager).Assembly.GetManifestResourceStream(ResourcePrefix + name);
        }
    }
}
