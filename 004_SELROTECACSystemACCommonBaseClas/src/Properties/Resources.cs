using System;
using System.Drawing;
using System.IO;

namespace SELROTEC.ACSystem.ACCommon.BaseClass.Properties
{
    /// <summary>
    /// 本ライブラリに埋め込まれたリソースを取得します。
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// リソース名の接頭辞
        /// </summary>
        private const string ResourcePrefix = "SELROTEC.ACSystem.ACCommon.BaseClass.Properties.Resources.";

        /// <summary>
        /// システムのアイコンを取得します(呼び出しごとに新しいインスタンスを返す)。
        /// </summary>
        internal static Icon SELROTECIcon
        {
            get
            {
                using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream(ResourcePrefix + "SELROTECIcon.ico"))
                {
                    return new Icon(stream);
                }
            }
        }
    }
}
