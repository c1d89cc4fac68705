#region Using

using System;

#endregion

namespace SELROTEC.ACLibrary.Windows.Forms
{
    #region ENUM
    #region SSInputDateInFocusControl
    /// <summary>
    /// 日付コントロール内で処理を行う場合の各コントロール定義
    /// </summary>
    public enum SSInputDateInFocusControl
    {
        /// <summary>日付Editの年号欄(0)</summary>
        NengouControl = 0,
        /// <summary>日付Editの年欄(1)</summary>
        YearControl = 1,
        /// <summary>日付Editの月欄(2)</summary>
        MonthControl = 2,
        /// <summary>日付Editの日欄(3)</summary>
        DayControl = 3,
        /// <summary>フォーカスコントロール無し(4)</summary>
        None = 4,
    }
    #endregion SSInputDateInFocusControl

    #region SSInputDateError
    /// <summary>
    /// 日付チェック結果定義
    /// </summary>
    public enum SSInputDateError
    {
        /// <summary>正常(0)</summary>
        SUCCESS = 0,
        /// <summary>年号or年エラー(1)</summary>
        YY = 1,
        /// <summary>月エラー(2)</summary>
        MM = 2,
        /// <summary>日エラー(3)</summary>
        DD = 3,
    }
    #endregion SSInputDateError

    #region SSInputDateMode
    /// <summary>
    /// 日付Editの入力長及び部品数を取得する際のモード定義
    /// </summary>
    public enum SSInputDateMode
    {
        /// <summary>年、月、日の年、月、日を解釈(1)</summary>
        GGGYYMMDD = 1,
        /// <summary>年、月ののみの年、月を解釈(2)</summary>
        GGGYYMM = 2,
        /// <summary>年のみの年を解釈(3)</summary>
        GGGYY = 3,
        /// <summary>年、月、日の年、月、日を解釈(西暦)(4)</summary>
        YYYYMMDD = 4,
        /// <summary>年、月ののみの年、月を解釈(西暦)(5)</summary>
        YYYYMM = 5,
        /// <summary>年のみの年を解釈(西暦)(6)</summary>
        YYYY = 6,
        /// <summary>年、月、日の年、月、日を解釈(2桁年)(7)</summary>
        GGYYMMDD = 7,
        /// <summary>年、月ののみの年、月を解釈(2桁年)(8)</summary>
        GGYYMM = 8,
        /// <summary>年のみの年を解釈(2桁年)(9)</summary>
        GGYY = 9,
        /// <summary>月日を解釈(10)</summary>
        MMDD = 10,
    }
    #endregion SSInputDateMode

    #region SSInputDateErrorCheck
    /// <summary>
    /// エラーチェックの種類を設定します。
    /// </summary>
    public enum SSInputDateErrorCheck
    {
        /// <summary>日付エラーのチェック</summary>
        InvalidDate = 0,
        /// <summary>空欄はエラーとしないが、空欄以外の日付エラーのチェック</summary>
        InvalidButEmpty = 1,
        /// <summary>エラーチェックなし</summary>
        None = 2,
        /// <summary>空欄も含む、日付エラーのチェック</summary>
        InvalidButHasEmpty = 3,
    }
    #endregion SSInputDateErrorCheck

    #region SSInputDateTextBoxEditMode
    /// <summary>
    /// 年号、年が2桁か、4桁の表示方式
    /// </summary>
    public enum SSInputDateTextBoxEditMode
    {
        /// <summary>和暦2桁: Default</summary>
        Wareki = 0,
        /// <summary>西暦4桁</summary> 
        Seireki = 1,
        /// <summary>カスタム</summary>
        Custom = 2,
    }
    #endregion SSInputDateTextBoxEditMode

    #region SSInputDateReadOnlyEdit
    /// <summary>
    /// 読み取り専用にするテキストボックスを指定します。
    /// </summary>
    [Flags]
    public enum SSInputDateReadOnlyEdit
    {
        /// <summary>なし</summary>
        None = 0x00,
        /// <summary>年号</summary>
        Nengo = 0x01,
        /// <summary>年</summary>
        Year = 0x02,
        /// <summary>月</summary>
        Month = 0x04,
        /// <summary>日</summary>
        Day = 0x08,
    }
    #endregion SSInputDateReadOnlyEdit

    #region SSInputDateInnerControls
    /// <summary>
    /// インナコントロールの切り分けストリング
    /// </summary>
    public enum SSInputDateInnerControls
    {
        /// <summary>年号</summary>
        NengouControl,
        /// <summary>年コントロール</summary>
        YearControl,
        /// <summary>月コントロール</summary>
        MonthControl,
        /// <summary>日コントロール</summary>
        DayControl,
    }
    #endregion SSInputDateInnerControls
    #endregion ENUM

    #region DELEGATE
    /// <summary>
    /// 時刻編集コントロール用デリゲート
    /// </summary>
    [Serializable()]
    public delegate void SSTimeEditEventHandler(object sender, SSTimeEditEventArgs e);
    /// <summary>
    /// 日付編集コントロール用デリゲート
    /// </summary>
    [Serializable()]
    public delegate void SSDateEditEventHandler(object sender, SSDateEditEventArgs e);

	#endregion DELEGATE
}
