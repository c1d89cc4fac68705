/*
 * Represents a date given either in the Western calendar or as an era symbol plus era year. Year,
 * month and day are stored unvalidated, and era years are converted to Western years through
 * SSEraData. Validity is worked out on demand by ExecCheckDate; IsValid, the DateTime property,
 * AddDays, FormatCustom and both parsers all rely on it. FormatCustom and ParseCustom share one
 * token table matched longest first. Both parsers build era dates through the seven-character era
 * constructor.
 */
using System;
using System.Globalization;
using System.Text;

namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// 西暦と和暦（元号）を扱う日付です。年月日は検証せずに保持し、妥当性は IsValid で調べます。
    /// </summary>
    public class SSDate
    {
        #region フィールド
        /// <summary>
        /// For era input, the Western year is derived from the era's start in the string
        /// constructor.
        /// </summary>
        private readonly int _year;
        private readonly int _month;
        private readonly int _day;
        /// <summary>
        /// Kan is set only when Parse read an era name or abbreviation; the public string
        /// constructor always passes Wareki.
        /// </summary>
        private readonly SSDateMode _mode;
        /// <summary>和暦で与えられた元号記号（和暦以外は null）。</summary>
        private readonly string _eraSymbol;
        /// <summary>和暦で与えられた年（和暦以外は 0）。</summary>
        private readonly int _warekiYear;

        /// <summary>和暦の書式（元号の部分は {0}、年月日は書式記号）。</summary>
        private static readonly string[] WarekiLayouts = { "{0}ee年MM月dd日", "{0}e年M月d日", "{0}ee/MM/dd", "{0}ee.MM.dd", "{0}eeMMdd", "{0}e.M.d" };
        /// <summary>和暦の元号の書き方（元号名・略称・記号）。</summary>
        private static readonly string[] WarekiEras = { "ggg", "gg", "g" };
        /// <summary>西暦の書式（書式タイプ 1～11）。</summary>
        private static readonly string[] SeirekiLayouts = { "yyyy/MM/dd", "yyyy/M/d", "yyyy.MM.dd", "yyyy年MM月dd日", "yyyy年M月d日", "yyyyMMdd", "yyyy-MM-dd", "yy/MM/dd", "yy.MM.dd", "yy年MM月dd日", "yyMMdd" };
        /// <summary>書式記号（長いものから）。</summary>
        private static readonly string[] Tokens = { "yyyy", "ggg", "yy", "MM", "dd", "gg", "ee", "M", "d", "g", "e" };
        #endregion

        #region コンストラクタ
        /// <summary>西暦の年月日（yyyymmdd）から作成します。0 は空の日付です。</summary>
        /// <exception cref="ArgumentOutOfRangeException">日付として正しくない場合</exception>
        public SSDate(int yyyymmdd) : this(yyyymmdd / 10000, yyyymmdd / 100 % 100, yyyymmdd % 100)
        {
            // Zero is the empty date and skips the check. Anything else must be a real date:
            // 20230415 splits into 2023, 4, 15 and is kept, while 20230230 throws.
            if (yyyymmdd != 0 && !IsValid())
            {
                throw new ArgumentOutOfRangeException("yyyymmdd", yyyymmdd, "日付として正しくありません。");
            }
        }

        /// <summary>西暦の年・月・日から作成します（検証はしません）。</summary>
        public SSDate(int year, int month, int day)
        {
            _year = year;
            _month = month;
            _day = day;
            _mode = SSDateMode.Seireki;
        }

        /// <summary>DateTime の日付から作成します。</summary>
        public SSDate(DateTime dateTime) : this(dateTime.Year, dateTime.Month, dateTime.Day)
        {
        }

        /// <summary>
        /// 元号記号１文字と和暦の年・月・日２桁ずつ（"H050309" など）から作成します。
        /// 元号記号 "0" は空の日付です。数字だけの８桁は西暦の yyyymmdd とみなします。
        /// </summary>
        /// <exception cref="FormatException">形式が正しくない場合</exception>
        public SSDate(string text) : this(text, SSDateMode.Wareki)
        {
        }

        private SSDate(string text, SSDateMode mode)
        {
            // && binds tighter than ||, so the two length tests form one condition. In both forms
            // the last six characters must be ASCII digits.
            if (text == null || text.Length != 7 && text.Length != 8 || !IsDigits(text.Substring(text.Length - 6)))
            {
                throw new FormatException("日付の形式が正しくありません。");
            }
            // Eight digits are read as Western yyyymmdd, ignoring the mode argument and leaving
            // the era fields unset.
            if (text.Length == 8)
            {
                if (!IsDigits(text))
                {
                    throw new FormatException("日付の形式が正しくありません。");
                }
                int ymd = int.Parse(text, CultureInfo.InvariantCulture);
                _year = ymd / 10000;
                _month = ymd / 100 % 100;
                _day = ymd % 100;
                _mode = SSDateMode.Seireki;
                return;
            }
            // Seven characters are symbol, era year, month and day; for example, "H050309" gives
            // symbol H, era year 5, month 3 and day 9.
            _eraSymbol = text.Substring(0, 1);
            _warekiYear = int.Parse(text.Substring(1, 2), CultureInfo.InvariantCulture);
            _month = int.Parse(text.Substring(3, 2), CultureInfo.InvariantCulture);
            _day = int.Parse(text.Substring(5, 2), CultureInfo.InvariantCulture);
            _mode = mode;
            // Symbol "0" clears the era fields. The date is empty only when the six digits are
            // also zero; "0050309" leaves month 3 and day 9 with year 0, which is invalid.
            if (_eraSymbol == "0")
            {
                // 空の日付
                _eraSymbol = null;
                _warekiYear = 0;
                _mode = SSDateMode.Seireki;
                return;
            }
            SSTagNengo era = SSEraData.GetNengoDataByStrID(_eraSymbol);
            // Era year 1 is the era's starting year, so if an era starts in 2000, era year 5 gives
            // 2004.
            _year = era == null ? 0 : era.StartYMD / 10000 + _warekiYear - 1;
        }
        #endregion

        #region プロパティ
        /// <summary>西暦の年月日（yyyymmdd）を取得します。空の日付は 0 です。</summary>
        public int Date
        {
            // Packs the fields as yyyymmdd, e.g. 2023, 4, 15 gives 20230415. It is computed even
            // for invalid fields.
            get { return _year * 10000 + _month * 100 + _day; }
        }

        /// <summary>西暦の年を取得します。</summary>
        public int Year { get { return _year; } }

        /// <summary>月を取得します。</summary>
        public int Month { get { return _month; } }

        /// <summary>日を取得します。</summary>
        public int Day { get { return _day; } }

        /// <summary>日付がどの形で与えられたかを取得します。</summary>
        public SSDateMode DateMode { get { return _mode; } }

        /// <summary>空の日付であるかを取得します。</summary>
        public bool IsEmpty
        {
            // An unknown era symbol leaves year 0 but keeps the symbol, so such a date counts as
            // invalid, not empty.
            get { return _eraSymbol == null && _year == 0 && _month == 0 && _day == 0; }
        }

        /// <summary>元号記号を取得します。元号のない日付は空文字です。</summary>
        public string EraSymbol
        {
            get
            {
                if (_eraSymbol != null)
                {
                    return _eraSymbol;
                }
                // Dates built from Western input look their era up by Date on each call.
                SSTagNengo era = SSEraData.GetNengoByDate(this.Date);
                return era == null ? string.Empty : era.StrID;
            }
        }

        /// <summary>和暦の年を取得します。元号のない日付は 0 です。</summary>
        public int WarekiYear
        {
            get
            {
                if (_eraSymbol != null)
                {
                    return _warekiYear;
                }
                SSTagNengo era = SSEraData.GetNengoByDate(this.Date);
                // Reverses the constructor's conversion: the year 2004 in an era starting in 2000
                // gives 5.
                return era == null ? 0 : _year - era.StartYMD / 10000 + 1;
            }
        }

        /// <summary>DateTime の日付を取得します。正しくない日付は DateTime.MinValue です。</summary>
        public DateTime DateTime
        {
            // The check comes first because the DateTime constructor throws on out-of-range parts.
            get { return IsValid() ? new DateTime(_year, _month, _day) : DateTime.MinValue; }
        }
        #endregion

        #region 検証
        /// <summary>年月日すべてが正しいかを返します。</summary>
        public bool IsValid()
        {
            return IsValid(SSDateCheckItems.YearMonthDay);
        }

        /// <summary>指定した項目（年は常に）が正しいかを返します。</summary>
        public bool IsValid(SSDateCheckItems items)
        {
            // A null report means the date is empty, so an empty date is never valid.
            SSDateCheckReport report = ExecCheckDate();
            if (report == null || report.YearStatus != SSDateCheckReport.Status.Valid)
            {
                return false;
            }
            // The year is always checked. Any value other than None also requires the month, and
            // only YearMonthDay adds the day.
            if (items != SSDateCheckItems.None && report.MonthStatus != SSDateCheckReport.Status.Valid)
            {
                return false;
            }
            if (items == SSDateCheckItems.YearMonthDay && report.DayStatus != SSDateCheckReport.Status.Valid)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 年・月・日それぞれの妥当性を調べます。和暦の場合は元号の期間内であるかも調べます。
        /// 空の日付は null を返します。
        /// </summary>
        public SSDateCheckReport ExecCheckDate()
        {
            if (IsEmpty)
            {
                return null;
            }
            int eraStart = 0;
            // With no era symbol, the range is unlimited and only calendar limits apply.
            int eraEnd = int.MaxValue; // 次の元号の開始日（この日を含まない）
            if (_eraSymbol != null)
            {
                int index = -1;
                // The entry at index - 1 is taken as the next era, so the list is expected newest
                // first; index 0 has no end.
                for (int i = 0; i < SSEraData.NengoListCount(); i++)
                {
                    if (SSEraData.GetEra(i).StrID == _eraSymbol)
                    {
                        index = i;
                        break;
                    }
                }
                // An unknown symbol or era year 0 makes all three parts invalid at once.
                if (index < 0 || _warekiYear < 1)
                {
                    return new SSDateCheckReport(SSDateCheckReport.Status.Invalid, SSDateCheckReport.Status.Invalid, SSDateCheckReport.Status.Invalid);
                }
                eraStart = SSEraData.GetEra(index).StartYMD;
                if (index > 0)
                {
                    eraEnd = SSEraData.GetEra(index - 1).StartYMD;
                }
            }

            // Each level compares at its own precision by dividing the era bounds. For example,
            // with eraStart 20000310, year 2000 passes the year test and 200003 passes the month
            // test, but 20000301 fails the day test.
            bool yearOk = 1 <= _year && _year <= 9999 && eraStart / 10000 <= _year && (eraEnd == int.MaxValue || _year <= eraEnd / 10000);
            int ym = _year * 100 + _month;
            bool monthOk = yearOk && 1 <= _month && _month <= 12 && eraStart / 100 <= ym && (eraEnd == int.MaxValue || ym <= eraEnd / 100);
            // Short-circuiting on monthOk keeps DaysInMonth from seeing an out-of-range year or
            // month, on which it would throw. eraEnd is exclusive, so the next era's first day
            // belongs to that era.
            bool dayOk = monthOk && 1 <= _day && _day <= System.DateTime.DaysInMonth(_year, _month) && eraStart <= Date && Date < eraEnd;

            return new SSDateCheckReport(
                yearOk ? SSDateCheckReport.Status.Valid : SSDateCheckReport.Status.Invalid,
                monthOk ? SSDateCheckReport.Status.Valid : SSDateCheckReport.Status.Invalid,
                dayOk ? SSDateCheckReport.Status.Valid : SSDateCheckReport.Status.Invalid);
        }
        #endregion

        #region 計算
        /// <summary>指定した日数を加えた日付を返します。</summary>
        public SSDate AddDays(int days)
        {
            // The result comes from a DateTime, so it is in Western mode with no stored era
            // symbol. Leaving DateTime's range throws ArgumentOutOfRangeException.
            if (!IsValid())
            {
                throw new InvalidOperationException("日付が正しくありません。");
            }
            return new SSDate(new DateTime(_year, _month, _day).AddDays(days));
        }
        #endregion

        #region 書式
        /// <summary>和暦の書式タイプ（1～18）で編集します。元号のない日付や正しくない日付は空文字です。</summary>
        /// <param name="type">書式タイプ（1～6:元号名、7～12:略称、13～18:記号）</param>
        /// <param name="gan">1年を「元」と表示するか</param>
        public string FormatWareki(int type, bool gan)
        {
            // Type maps onto 3 era styles times 6 layouts: layout (type - 1) % 6 and era style
            // (type - 1) / 6. For example, type 8 gives "gge年M月d日" and type 13 gives "gee年MM月dd日".
            if (type < 1 || type > WarekiEras.Length * WarekiLayouts.Length)
            {
                throw new ArgumentOutOfRangeException("type");
            }
            string format = string.Format(WarekiLayouts[(type - 1) % WarekiLayouts.Length], WarekiEras[(type - 1) / WarekiLayouts.Length]);
            return FormatCustom(format, gan);
        }

        /// <summary>西暦の書式タイプ（1～11）で編集します。正しくない日付は空文字です。</summary>
        public string FormatSeireki(int type)
        {
            if (type < 1 || type > SeirekiLayouts.Length)
            {
                throw new ArgumentOutOfRangeException("type");
            }
            return FormatCustom(SeirekiLayouts[type - 1], false);
        }

        /// <summary>
        /// カスタム書式で編集します。書式記号：yyyy/yy 西暦年、MM/M 月、dd/d 日、ggg 元号名、gg 元号の略称、g 元号記号、ee/e 和暦年。
        /// 正しくない日付や、元号のない日付に元号の書式記号を使った場合は空文字です。
        /// </summary>
        /// <param name="format">書式</param>
        /// <param name="gan">1年を「元」と表示するか</param>
        public string FormatCustom(string format, bool gan)
        {
            if (!IsValid() || format == null)
            {
                return string.Empty;
            }
            // The era is resolved once, before the loop. It is null for dates outside every era,
            // and the loop then returns empty only when it reaches an era token.
            SSTagNengo era = SSEraData.GetNengoDataByStrID(EraSymbol);
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            while (pos < format.Length)
            {
                // Tokens are tried longest first, so "yyyy" beats "yy" and "ggg" beats "gg".
                // Characters that start no token are copied as they are, which means a literal M,
                // d, g or e is always read as a token.
                string token = MatchToken(format, pos, Tokens);
                if (token == null)
                {
                    sb.Append(format[pos++]);
                    continue;
                }
                pos += token.Length;
                if (token[0] == 'g' || token[0] == 'e')
                {
                    if (era == null)
                    {
                        return string.Empty;
                    }
                }
                switch (token)
                {
                    case "yyyy": sb.Append(_year.ToString("0000")); break;
                    case "yy": sb.Append((_year % 100).ToString("00")); break;
                    case "MM": sb.Append(_month.ToString("00")); break;
                    case "M": sb.Append(_month); break;
                    case "dd": sb.Append(_day.ToString("00")); break;
                    case "d": sb.Append(_day); break;
                    case "ggg": sb.Append(era.GouLong); break;
                    case "gg": sb.Append(era.GouShort); break;
                    case "g": sb.Append(era.StrID); break;
                    // With gan, era year 1 prints as 元; otherwise ee pads to two digits, e.g. 5
                    // gives 05.
                    case "ee": sb.Append(gan && WarekiYear == 1 ? "元" : WarekiYear.ToString("00")); break;
                    case "e": sb.Append(gan && WarekiYear == 1 ? "元" : WarekiYear.ToString()); break;
                }
            }
            return sb.ToString();
        }
        #endregion

        #region 解析
        /// <summary>
        /// 入力された文字列を日付として読み取ります。年月日は区切り文字で区切るか、続けて（西暦 yyyymmdd / yymmdd、和暦 yymmdd）入力します。
        /// 和暦では先頭に元号（元号名・略称・記号）を付けます。元号のない場合は最新の元号とします。「元」年は1年です。
        /// </summary>
        /// <param name="text">文字列</param>
        /// <param name="isWareki">和暦として読み取るか</param>
        /// <param name="type">書式タイプ</param>
        /// <exception cref="FormatException">日付として読み取れない場合</exception>
        public static SSDate Parse(string text, bool isWareki, int type)
        {
            string s = (text ?? string.Empty).Trim();
            SSDate date;
            if (isWareki)
            {
                SSDateMode mode = SSDateMode.Wareki;
                SSTagNengo era = null;
                // Stops at the first era, in list order, whose name, abbreviation or alphabet
                // letter begins the text. A name or abbreviation sets Kan mode; a letter keeps
                // Wareki mode.
                for (int i = 0; i < SSEraData.NengoListCount() && era == null; i++)
                {
                    SSTagNengo e = SSEraData.GetEra(i);
                    if (s.StartsWith(e.GouLong))
                    {
                        era = e; mode = SSDateMode.Kan; s = s.Substring(e.GouLong.Length);
                    }
                    else if (s.StartsWith(e.GouShort))
                    {
                        era = e; mode = SSDateMode.Kan; s = s.Substring(e.GouShort.Length);
                    }
                    else if (s.Length > 0 && char.ToUpperInvariant(s[0]) == e.Alphabet)
                    {
                        era = e; s = s.Substring(1);
                    }
                }
                if (era == null)
                {
                    era = SSEraData.GetEra(0);
                }
                // 元 means era year 1; for example, "元.3.9" becomes "01.3.9".
                if (s.StartsWith("元"))
                {
                    s = "01" + s.Substring(1);
                }
                // An unbroken run must be six digits (yymmdd). A part above 99 makes the padded
                // text longer than seven characters, so the constructor throws FormatException.
                int[] ymd = SplitNumbers(s, 6);
                date = new SSDate(string.Format("{0}{1:00}{2:00}{3:00}", era.StrID, ymd[0], ymd[1], ymd[2]), mode);
            }
            else
            {
                int[] ymd = SplitNumbers(s, 8);
                // Only a year typed with at most two digits is widened: "23/4/15" and "230415"
                // become 2023 under the invariant calendar's window, while "0023/4/15" stays year
                // 23.
                if (ymd[0] < 100 && CountDigitsOfYear(s) <= 2)
                {
                    ymd[0] = CultureInfo.InvariantCulture.Calendar.ToFourDigitYear(ymd[0]);
                }
                date = new SSDate(ymd[0], ymd[1], ymd[2]);
            }
            if (!date.IsValid())
            {
                throw new FormatException("日付として正しくありません。");
            }
            return date;
        }

        /// <summary>カスタム書式（FormatCustom の書式記号）で文字列を日付として読み取ります。</summary>
        /// <exception cref="FormatException">日付として読み取れない場合</exception>
        public static SSDate ParseCustom(string text, string format)
        {
            string s = (text ?? string.Empty).Trim();
            // Month and day default to 1 when the format lacks them; -1 marks a year or era year
            // that was never read.
            int year = -1, month = 1, day = 1, warekiYear = -1;
            bool twoDigitYear = false;
            SSTagNengo era = null;
            int pos = 0, fpos = 0;
            while (fpos < format.Length)
            {
                string token = MatchToken(format, fpos, Tokens);
                if (token == null)
                {
                    // A literal format character consumes a matching text character but is skipped
                    // when absent, so "yyyy/MM/dd" also accepts "20230405".
                    if (pos < s.Length && s[pos] == format[fpos])
                    {
                        pos++;
                    }
                    fpos++;
                    continue;
                }
                fpos += token.Length;
                if (token[0] == 'g')
                {
                    // Takes the first era whose name, in the token's style, matches at pos
                    // ignoring case. Once an era is set, a further era token consumes no text.
                    for (int i = 0; i < SSEraData.NengoListCount() && era == null; i++)
                    {
                        SSTagNengo e = SSEraData.GetEra(i);
                        string name = token == "ggg" ? e.GouLong : token == "gg" ? e.GouShort : e.StrID;
                        if (string.Compare(s, pos, name, 0, name.Length, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            era = e;
                            pos += name.Length;
                        }
                    }
                    if (era == null)
                    {
                        throw new FormatException("元号が正しくありません。");
                    }
                    continue;
                }
                int value;
                // 元 counts as era year 1. Otherwise yyyy reads up to four digits and every other
                // number token up to two, including single-letter M, d and e.
                if (token[0] == 'e' && pos < s.Length && s[pos] == '元')
                {
                    value = 1;
                    pos++;
                }
                else
                {
                    value = ReadNumber(s, ref pos, token.Length == 4 ? 4 : 2);
                }
                switch (token[0])
                {
                    case 'y': year = value; twoDigitYear = token.Length == 2; break;
                    case 'M': month = value; break;
                    case 'd': day = value; break;
                    case 'e': warekiYear = value; break;
                }
            }
            if (pos != s.Length)
            {
                throw new FormatException("日付の形式が正しくありません。");
            }

            SSDate date;
            // An era with an era year takes precedence over a Western year. Such dates go through
            // the public string constructor, so they are always in Wareki mode.
            if (era != null && warekiYear >= 0)
            {
                date = new SSDate(string.Format("{0}{1:00}{2:00}{3:00}", era.StrID, warekiYear, month, day));
            }
            else if (year >= 0)
            {
                // A yy year is widened as in Parse; for example, 99 becomes 1999.
                date = new SSDate(twoDigitYear ? CultureInfo.InvariantCulture.Calendar.ToFourDigitYear(year) : year, month, day);
            }
            else
            {
                throw new FormatException("年がありません。");
            }
            if (!date.IsValid())
            {
                throw new FormatException("日付として正しくありません。");
            }
            return date;
        }

        /// <summary>書式の指定位置にある書式記号（tokens のうち最初に合うもの）を返します。</summary>
        internal static string MatchToken(string format, int pos, string[] tokens)
        {
            foreach (string token in tokens)
            {
                // CompareOrdinal fails when fewer characters than the token's length remain, so
                // "yy" at the end of a format never matches "yyyy".
                if (string.CompareOrdinal(format, pos, token, 0, token.Length) == 0)
                {
                    return token;
                }
            }
            return null;
        }

        /// <summary>数字を最大 max 桁まで読み取ります。</summary>
        internal static int ReadNumber(string s, ref int pos, int max)
        {
            int start = pos;
            // Only ASCII digits count, since char.IsDigit alone also accepts full-width digits,
            // which the invariant int.Parse rejects.
            while (pos < s.Length && pos - start < max && char.IsDigit(s[pos]) && s[pos] < 0x80)
            {
                pos++;
            }
            // At least one digit is required; for example, "2023x" read from pos 0 with max 4
            // gives 2023 and leaves pos at 4.
            if (pos == start)
            {
                throw new FormatException("数字がありません。");
            }
            return int.Parse(s.Substring(start, pos - start), CultureInfo.InvariantCulture);
        }

        /// <summary>区切られた３つの数、または続けて入力された数字（fullLength 桁か6桁）を年・月・日に分けます。</summary>
        private static int[] SplitNumbers(string s, int fullLength)
        {
            // Space and the kanji 年, 月, 日 also separate, and empty pieces are dropped, so
            // "2023年4月15日" splits into 2023, 4 and 15.
            string[] parts = s.Split(new char[] { '/', '.', '-', ' ', '年', '月', '日' }, StringSplitOptions.RemoveEmptyEntries);
            // In an unbroken run, the year is everything before the last four digits: 8 digits
            // give a four-digit year and 6 digits a two-digit one, e.g. "230415" gives 23, 4, 15.
            if (parts.Length == 1 && IsDigits(parts[0]) && (parts[0].Length == fullLength || parts[0].Length == 6))
            {
                string p = parts[0];
                int yLen = p.Length - 4;
                return new int[] { int.Parse(p.Substring(0, yLen)), int.Parse(p.Substring(yLen, 2)), int.Parse(p.Substring(yLen + 2, 2)) };
            }
            if (parts.Length == 3 && IsDigits(parts[0]) && IsDigits(parts[1]) && IsDigits(parts[2]))
            {
                return new int[] { int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]) };
            }
            throw new FormatException("日付の形式が正しくありません。");
        }

        /// <summary>入力された年の桁数を返します。</summary>
        private static int CountDigitsOfYear(string s)
        {
            int n = 0;
            while (n < s.Length && char.IsDigit(s[n]))
            {
                n++;
            }
            // Counts leading digits. A count of 6 or 8 means an unbroken run, so only its year
            // part is reported; "230415" and "23/4/15" both give 2.
            return n == 6 ? 2 : n == 8 ? 4 : n;
        }

        /// <summary>半角数字だけの文字列であるかを返します。</summary>
        private static bool IsDigits(string s)
        {
            if (s.Length == 0)
            {
                return false;
            }
            foreach (char c in s)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
