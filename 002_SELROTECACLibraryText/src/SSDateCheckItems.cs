namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// 日付の妥当性チェックで調べる項目です。年は常に調べます。
    /// </summary>
    public enum SSDateCheckItems
    {
        /// <summary>年のみ。</summary>
        None = 0,
        /// <summary>年と月。</summary>
        Month = 1,
        /// <summary>年・月・日。</summary>
        YearMonthDay = 2,
    }
}
