namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// 日付がどの形で与えられたかを表します。
    /// </summary>
    public enum SSDateMode
    {
        /// <summary>西暦の年月日で与えられた。</summary>
        Seireki = 0,
        /// <summary>元号記号と和暦の年月日で与えられた。</summary>
        Wareki = 1,
        /// <summary>漢字の元号名を含む文字列から読み取られた。</summary>
        Kan = 2,
    }
}
