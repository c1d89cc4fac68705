namespace SELROTEC.ACSystem.ACCommon.Util
{
    /// <summary>
    /// 関与先情報の処理で発生したエラーの種類です。
    /// </summary>
    public enum ACClientInfErrorType
    {
        /// <summary>
        /// 関与先情報ファイルが無い、または形式が正しくない
        /// </summary>
        InvalidFileError,
        /// <summary>
        /// 購入履歴の事務所コードが一致しない
        /// </summary>
        InvalidJimusyoCodeError
    }
}
