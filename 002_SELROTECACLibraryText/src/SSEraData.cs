/*
 * Keeps a fixed table of eras ordered newest first and looks an era up either by its symbol or by
 * a Gregorian date written as a yyyymmdd integer. The date lookup relies on that order: the first
 * era whose start date is on or before the given date is the one in force.
 */
namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// 元号の一覧です（新しい元号から順）。
    /// </summary>
    public static class SSEraData
    {
        /// <summary>元号の一覧（新しい順）。</summary>
        private static readonly SSTagNengo[] _eras = new SSTagNengo[] {
            new SSTagNengo('5', "R", 20190501, "令和", "令", 'R'),
            new SSTagNengo('4', "H", 19890108, "平成", "平", 'H'),
            new SSTagNengo('3', "S", 19261225, "昭和", "昭", 'S'),
            new SSTagNengo('2', "T", 19120730, "大正", "大", 'T'),
            new SSTagNengo('1', "M", 18680908, "明治", "明", 'M'),
        };

        /// <summary>元号の数を返します。</summary>
        public static int NengoListCount()
        {
            return _eras.Length;
        }

        /// <summary>指定した位置（0 が最新）の元号を返します。</summary>
        public static SSTagNengo GetEra(int index)
        {
            // Index 0 is Reiwa and NengoListCount() - 1 is Meiji; an index outside that range
            // throws IndexOutOfRangeException.
            return _eras[index];
        }

        /// <summary>元号記号から元号を返します。見つからない場合は null を返します。</summary>
        public static SSTagNengo GetNengoDataByStrID(string strID)
        {
            foreach (SSTagNengo era in _eras)
            {
                // The comparison is ordinal and case-sensitive, so "h" does not find Heisei.
                if (era.StrID == strID)
                {
                    return era;
                }
            }
            return null;
        }

        /// <summary>西暦の日付（yyyymmdd）が属する元号を返します。最初の元号より前なら null を返します。</summary>
        public static SSTagNengo GetNengoByDate(int yyyymmdd)
        {
            foreach (SSTagNengo era in _eras)
            {
                // Example: 19890107 is below Heisei's 19890108, so the loop moves on to Showa's
                // 19261225 and returns Showa.
                if (era.StartYMD <= yyyymmdd)
                {
                    return era;
                }
            }
            return null;
        }
    }
}
