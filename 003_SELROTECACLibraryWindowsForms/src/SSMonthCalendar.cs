using System.Drawing;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>お客様に最適化するための拡張を施したMonthCalendarコントロールです。</summary>
    [ToolboxBitmap(typeof(MonthCalendar))]
    public class SSMonthCalendar : System.Windows.Forms.MonthCalendar
    {
        /// <summary>SSMonthCalendar クラスの新しいインスタンスを初期化します。</summary>
        public SSMonthCalendar()
        {
        }
    }
}
