/*
 * Holds the outcome of a date check as three separate statuses, one each for year, month and day.
 * They are fixed in the constructor and can only be read afterwards, since the property setters
 * are private.
 */
namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// 日付の年・月・日それぞれの妥当性チェックの結果です。
    /// </summary>
    public class SSDateCheckReport
    {
        /// <summary>チェック結果。</summary>
        public enum Status
        {
            /// <summary>正しい。</summary>
            Valid = 0,
            /// <summary>正しくない。</summary>
            Invalid = 1,
        }

        /// <summary>SSDateCheckReport クラスの新しいインスタンスを初期化します。</summary>
        public SSDateCheckReport(Status yearStatus, Status monthStatus, Status dayStatus)
        {
            // The constructor takes no SSDateCheckItems value, so a caller that checked fewer
            // items must still pass a status for month and day.
            YearStatus = yearStatus;
            MonthStatus = monthStatus;
            DayStatus = dayStatus;
        }

        /// <summary>年のチェック結果を取得します。</summary>
        public Status YearStatus { get; private set; }

        /// <summary>月のチェック結果を取得します。</summary>
        public Status MonthStatus { get; private set; }

        /// <summary>日のチェック結果を取得します。</summary>
        public Status DayStatus { get; private set; }
    }
}
