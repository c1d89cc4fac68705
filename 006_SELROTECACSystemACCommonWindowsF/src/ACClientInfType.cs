namespace SELROTEC.ACSystem.ACCommon.Util
{
    /// <summary>
    /// 受け入れる関与先情報ファイルの形式です。
    /// </summary>
    public enum ACClientInfType
    {
        /// <summary>
        /// 旧配列 (CLIENT2.INF、または旧配列の CLIENT3.INF)
        /// </summary>
        Old,
        /// <summary>
        /// 新配列 (CLIENT3.INF の新配列または料金システムの配列)
        /// </summary>
        New,
        /// <summary>
        /// 新配列を優先し、無ければ旧配列
        /// </summary>
        NewAndOld
    }
}
