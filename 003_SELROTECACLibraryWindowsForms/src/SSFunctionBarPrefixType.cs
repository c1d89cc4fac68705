namespace SELROTEC.ACLibrary.Windows.Forms
{
    #region ENUM
    /// <summary>
    /// ファンクションバー：ファンクションの表示タイプの定義
    /// </summary>
    public enum SSFunctionBarPrefixType {
        /// <summary>
        /// 番号表示のみ
        /// </summary>
        None = 0,
        /// <summary>
        /// ファンクションの番号を表示する
        /// </summary>
        FunctionNo = 1,
        /// <summary>
        /// ファンクションの画像を表示する
        /// </summary>
        FunctionImage = 2
    }
    #endregion ENUM
}
