namespace SELROTEC.ACSystem.ACCommon.Util
{
    /// <summary>
    /// AC 共通のコード定義です。
    /// </summary>
    public static class ACCmnCD
    {
        /// <summary>
        /// 関与先コードの桁数です。
        /// </summary>
        public const int KanyoCodeLength = 3;

        /// <summary>
        /// 関与先コードを文字列にするときの整数書式 (桁数分の 0 詰め) を取得します。
        /// </summary>
        /// <returns>書式文字列 (例: "000")</returns>
        public static string GetSeisuuFormat()
        {
            return new string('0', KanyoCodeLength);
        }
    }
}
