/*
 * Keeps a text box and an SSDate in step in both directions: ExecEdit parses the typed text into
 * _date, and FormatDate writes a date back as text in the Wareki, Seireki or Custom form chosen by
 * EditMode. _oldStr holds the trimmed text as of the last parse or format. The Date getter,
 * OnLeave and OnValidating reparse only when the visible text no longer matches it. FormatDate
 * raises SeirekiIntChanged when the stored number differs from _oldSeirekiInt, and lets
 * DateEditing handlers supply the displayed text through SSDateEditEventArgs. Display writes go
 * through base.Text so they do not re-enter ExecEdit through the hidden Text setter.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using SELROTEC.ACLibrary.Util;
using SELROTEC.ACLibrary.Text;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    #region SSInputDateTextBox

    /// <summary>
    /// SSInputDateTextBox は、和暦形式・西暦形式・カスタム形式のいづれか一つの書式で
    /// 日付の入力と値の保持が可能です。
    /// </summary>
    [ToolboxBitmap(typeof(SSInputDateTextBox), "SSInputDateTextBox.bmp")]
    public class SSInputDateTextBox : SSTextBox
    {

        #region メンバ変数

        /// <summary>
        /// 和暦の元号年の表記を行うかを表します。
        /// </summary>
        private bool _warekiFormatGan = false;

        /// <summary>
        /// 含有する値を表します。SSInputDateTextBoxクラスの保存場所です。
        /// </summary>
        private SSDate _date = null;
		
		/// <summary>
		/// 編集イベントを実行しているかを表します。
		/// </summary>
		private bool _isEditEventExec = false;

        /// <summary>
        /// 編集に成功したか表します。
        /// </summary>
        private bool _convSuccess = true;

        /// <summary>
        /// 編集モードを表します。
        /// </summary>
        private SSInputDateTextBoxEditMode _editMode = SSInputDateTextBoxEditMode.Custom;

        /// <summary>
        /// 最後に触った時のテキストボックスの状態を表します。
        /// </summary>
        private string _oldStr = string.Empty;

        /// <summary>
        /// 古い西暦数値を格納します。
        /// </summary>
        private int _oldSeirekiInt;

        /// <summary>
        /// 和暦書式タイプを格納します。デフォルトは 7 です。
        /// </summary>
        private int _warekiFormatType = 7;

        /// <summary>
        /// 西暦書式タイプを格納します。デフォルトは 4 です。
        /// </summary>
        private int _seirekiFormatType = 4;

        /// <summary>
        /// カスタム書式を格納します。
        /// </summary>
        private string _customFormat = "";

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SSInputDateTextBox()
            : base()
        {
            
        }

        #endregion

        #region 編集イベント

        /// <summary>
        /// 日付を編集中に発生します。
        /// </summary>
        public event SSDateEditEventHandler DateEditing;

        #endregion

        #region 公開プロパティ

        /// <summary>
        /// 編集に成功したかどうかを取得します。
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEditSuccess
        {
            // False after the last parse threw, after formatting gave no text or a null date, or
            // when a DateEditing handler reported failure; a blank box counts as success.
            get { return _convSuccess; }
        }

        /// <summary>
        /// このコンポーネントが和暦を編集する形式を指定します。
        /// </summary>
        [DefaultValue(7)]
        [Category("日付"), Localizable(true)]
        [Description( "このコンポーネントが和暦を編集する形式を指定します。" )]
        public int WarekiFormatType 
        {
            get { return _warekiFormatType; }
            set
            {
                // Accepts 1 through 18: 18 is stored, but 19 throws before any state changes.
                if (value < 1 || value > 18)
                    throw new ArgumentOutOfRangeException("value", "指定された値が範囲外です。");
                _warekiFormatType = value;
				// Reparses the current text under the new type, so the same characters may yield a
				// different date or fail.
				ExecEdit();
            }
        }

        /// <summary>
        /// （元号）1年の時に、”元”表示を行うか指定します。（ture‥行う）
        /// </summary>
        [Category("日付")]
        [DefaultValue(false)]
        [Description("（元号）1年の時に、”元”表示を行うか指定します。（ture‥行う）")]
        public bool WarekiFormatGan
        {
            get { return _warekiFormatGan; }
            set 
            {
                _warekiFormatGan = value;
				// Reparses and, on success, redisplays the text, so the new setting shows at once.
				ExecEdit();
            }
        }

        /// <summary>
        /// このコンポーネントが入力された値をどのように編集するか指定します。
        /// </summary>
        [Description("このコンポーネントが西暦に編集する時の形式を指定します。")]
        [Category("日付"), Localizable(true), DefaultValue(4)]
        public int SeirekiFormatType
        {
            get { return _seirekiFormatType; }
            set
            {
                // Accepts 1 through 11; anything outside throws before the field changes.
                if (value < 1 || value > 11)
                    throw new ArgumentOutOfRangeException("value", "指定された値が範囲外です。");
                _seirekiFormatType = value;
                // Reading Date may reparse first if the text changed. The date is then rendered
                // for the current mode, and ExecEdit parses that rendered text back so _date and
                // _oldStr agree with what is shown.
                FormatDate(Date);
				ExecEdit();
            }
        }

        /// <summary>
        /// このコンポーネントが編集する時のカスタム書式を指定します。
        /// </summary>
        [Category("日付"), Localizable(true), DefaultValue("")]
        [Description("このコンポーネントが編集する時のカスタム書式を指定します。")]
        public string CustomFormat
        {
            get { return _customFormat; }
            set 
            {
                // Null or empty falls back to the shared DefaultCustomFormat through
                // GetCustomFormat.
                _customFormat = value;
                FormatDate(Date);
				ExecEdit();
            }
        }

        /// <summary>
        /// 既定のカスタム書式を指定します。
        /// </summary>
        public static string DefaultCustomFormat
        {
            get { return _defaultCustomFormat; }
            // Static, so one assignment changes the format of every box whose own CustomFormat is
            // empty, from its next parse or format on.
            set { _defaultCustomFormat = value; }
        }

        /// <summary>
        /// このコンポーネントが入力された値をどのように編集するか指定します。
        /// </summary>
        [Description("このコンポーネントが入力された値をどのように編集するか指定します。")]
        [Category("日付"), DefaultValue(SSInputDateTextBoxEditMode.Custom)]
        public SSInputDateTextBoxEditMode EditMode
        {
            get { return _editMode; }
            set 
            { 
                // Only redisplays: the Date read reparses only if the text changed since the last
                // parse, and then already uses the new mode.
                _editMode = value;
                FormatDate(Date);
            }
        }

        /// <summary>
        /// 日付が入ってるclsSSDateクラスを直に参照　あるいは設定可能です。
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SSDate Date
        {
            get 
            {
                // Parses lazily: reads reuse _date until the trimmed text differs from _oldStr or
                // no date has been made yet, so reading Date right after typing picks up the typed
                // text.
                if (_oldStr != Text.Trim() || _date == null)
                {
                    ExecEdit();
                }
                return _date; 
            }
            set 
            {
                // FormatDate turns null into the placeholder date, so _date is never null here.
                FormatDate(value);

                // A date whose number is 0 is shown as an empty box rather than as formatted text.
                if (_date.Date == 0)
                {
                    Clear();
                }
            }
        }

        /// <summary>
        /// このコンポーネントで入力された値を数値表示型の西暦で取得、設定します。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        [Browsable(true)]
        public int SeirekiInt
        {
            get
            {
                // Goes through Date so any unparsed edit is parsed first.
                return Date.Date;
            }
            set
            {
                // If SSDate rejects the number, the box falls back to SSDate(0), which the Date
                // setter empties when its number is 0.
                try
                {
                    SSDate date = new SSDate(value);
                    Date = date;
                }
                catch //変換エラー時は空の日付にする
                {
                    Date = new SSDate(0);
                }
            }
        }

        /// <summary>
        /// SeirekiIntプロパティが変化した時に発生します。
        /// </summary>
        public event EventHandler SeirekiIntChanged;

        #endregion

        #region 非公開メソッド

        /// <summary>
        /// 実際に使用する実際のカスタム書式を取得します。
        /// </summary>
        /// <returns></returns>
        private string GetCustomFormat()
        {
            // Null and empty both mean use the class-wide default, which starts as yyyy.MM.dd.
            if (_customFormat == null || _customFormat == "")
            {
                return _defaultCustomFormat;
            }
            else
            {
                return _customFormat;
            }
        }

        /// <summary>
        /// 日付情報から最適化された日付文字列に編集し、画面に表示させます。
        /// </summary>
        private void FormatDate(SSDate d)
        {

            //nullは不許可　入っていたとしてって事
            if (d == null)
            {
                // Null becomes the same placeholder that ExecEdit uses for blank or bad input, so
                // later code can read _date.Date without a null check.
                _date = new SSDate("0000000");
            }
            else
            {
                _date = d;
            }

            // Raised before the display changes, so SeirekiIntChanged handlers still see the old
            // text.
            if (_oldSeirekiInt != _date.Date)
            {
                OnSeirekiIntChanged(EventArgs.Empty);
            }

            try
            {
                // The flag stops re-entry: if a handler assigns Text, the Text setter runs
                // ExecEdit and FormatDate again, and that nested call skips the event and formats
                // normally.
                if (DateEditing != null && !_isEditEventExec)
                {
                    _isEditEventExec = true;
                    SSDateEditEventArgs args = new SSDateEditEventArgs();
                    // Handlers receive the text as currently shown, before any reformatting.
                    args.DateText = this.Text;
                    DateEditing.Invoke(this, args);

                    // A handler that sets DateEditHandled takes over: its DateText is displayed
                    // and its EditSuccess kept, and the built-in formatting below is skipped,
                    // while _date still holds the new date.
                    if (args.DateEditHandled)
                    {
                        base.Text = args.DateText;
                        _convSuccess = args.EditSuccess;
                        _isEditEventExec = false;
                        return;
                    }
                    _isEditEventExec = false;
                }

                // Null input keeps whatever text is shown and reports failure; _date already holds
                // the placeholder.
                if (d == null)
                {
                    _convSuccess = false;
                    return;
                }


                string text = string.Empty;
                switch (EditMode)
                {
                    case SSInputDateTextBoxEditMode.Wareki:
                        // Formats from the argument d, which is known to be non-null at this
                        // point.
                        text = d.FormatWareki(_warekiFormatType, _warekiFormatGan);
                        break;
                    case SSInputDateTextBoxEditMode.Seireki:
                        text = d.FormatSeireki(_seirekiFormatType);
                        break;
                    case SSInputDateTextBoxEditMode.Custom:
                        text = d.FormatCustom(GetCustomFormat(), _warekiFormatGan);//元号カスタム出力
                        break;
                }
                // An empty result leaves the text as typed and marks failure.
                if (text == null || text == string.Empty)
                {
                    _convSuccess = false;
                    return;
                }
                // Uses base.Text rather than Text, so the rendered string does not trigger
                // ExecEdit and loop back into FormatDate.
                base.Text = text;
                _convSuccess = true;
            }
            finally
            {
                // Runs on every path, including early returns, so the Date getter and the focus
                // handlers treat the text now shown as already processed.
                _oldStr = this.Text.Trim();
            }
        }

        #region WindowsFormsを参照した時に見れないようにしてみる

        /// <summary>
        /// このコンポーネントの現在のコンテンツを取得または設定します。
        /// </summary>
        [Bindable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Every assignment is parsed immediately, so setting Text updates Date,
                // IsEditSuccess and the displayed form in one step.
                base.Text = value;
                ExecEdit();
            }
        }

        #endregion

        /// <summary>
        /// 日付情報を編集して画面に表示させます。
        /// </summary>
        public void ExecEdit()
        {
            string str = Text;
            str = str.Trim();
            // Blank input is a valid empty date: the placeholder is stored and success is
            // reported.
            if (str == string.Empty)
            {
                _oldStr = str;
                _date = new SSDate("0000000");
                _convSuccess = true;

                if (_oldSeirekiInt != _date.Date)
                {
                    OnSeirekiIntChanged(EventArgs.Empty);
                }
                return;
            }

            SSDate date = null;
            try
            {
                // Custom mode parses against the effective custom format; the other modes pass the
                // matching format type, for example 4 for Seireki by default.
                if (_editMode == SSInputDateTextBoxEditMode.Custom)
                {
                    date = SSDate.ParseCustom(SSStringConverter.ConvNumericZenToHan(str), GetCustomFormat());
                }
                else
                {
                    // Any mode other than Seireki, which leaves Wareki, is parsed as a wareki date
                    // with the wareki format type.
                    bool isWareki = (_editMode == SSInputDateTextBoxEditMode.Seireki) ? false : true;

                    date = SSDate.Parse(SSStringConverter.ConvNumericZenToHan(str), isWareki, isWareki ? _warekiFormatType : _seirekiFormatType);
                }

            }
            catch (Exception)
            {//一応例外は捕まえておく
                // Storing the bad text in _oldStr keeps later Date reads from reparsing it; the
                // text stays as typed for the user to correct.
                _oldStr = str;
                _date = new SSDate("0000000");
                _convSuccess = false;
                if (_oldSeirekiInt != _date.Date)
                {
                    OnSeirekiIntChanged(EventArgs.Empty);
                }
                return;
            }

            // On success, the parsed date is written back in the form for the current mode.
            FormatDate(date);
        }

        #endregion

        #region イベント処理

        /// <summary>
        /// 1.9.5で追加
        /// フォーカスが他のコントロールに移動した時テキストボックスの
        /// 編集を行います。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            // Parses before the base raises Leave, so Leave handlers see the updated Date and
            // IsEditSuccess.
            if (_oldStr != Text.Trim())
            {
                ExecEdit();
            }
            base.OnLeave(e);
        }

        /// <summary>
        /// 1.9.5で追加
        /// テキストボックスのvalidatingに処理を追加してテキストボックスが空
        /// の時に日付が取られるようにする。 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnValidating(CancelEventArgs e)
        {
            // The same check runs before Validating handlers, so a validator reading IsEditSuccess
            // sees the result for the text just typed, including a blank box.
            if (_oldStr != Text.Trim())
            {
                ExecEdit();
            }
            base.OnValidating(e);
        }

        /// <summary>
        /// SeirekiIntChangedイベントを発生させます。
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnSeirekiIntChanged(EventArgs e)
        {
            // Recorded before handlers run, so the next comparison is against the value just
            // announced, and a repeat of it raises nothing.
            _oldSeirekiInt = _date.Date;
            if (SeirekiIntChanged != null)
            {
                SeirekiIntChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region デザイン上の初期値保持

        /// <summary>
        /// デザイン上でのサイズの初期値を保持します。
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                // Width is 123 pixels; the height follows the font through PreferredHeight.
                return new Size(123, PreferredHeight);
            }
        }

        #endregion

        #region 静的メンバ変数（デザイン上の初期値用）

        /// <summary>
        /// デフォルトのカスタム書式
        /// </summary>
        private static string _defaultCustomFormat = "yyyy.MM.dd";

        #endregion

    }

    #endregion

    #region SSDateEditEventArgs

    /// <summary>
    /// SSInputDateTextBoxの編集中に発生するイベントに指定する引数のクラスです。
    /// </summary>
    public class SSDateEditEventArgs : EventArgs
    {
        
        #region メンバ変数

        /// <summary>
        /// 編集結果を表します。
        /// </summary>
        private bool _editSuccess = true;

        /// <summary>
        /// 編集した値を表します。
        /// </summary>
        private string _text = string.Empty;

        /// <summary>
        /// テキストボックスが編集済みかどうかを表します。
        /// </summary>
        private bool _editHandled;

        #endregion

        #region 公開プロパティ

        /// <summary>
        /// 処理を行ったかどうかを取得または設定します。
        /// trueの時日付の編集を中断し、falseの時日付の編集を続行します。
        /// </summary>
        public bool DateEditHandled
        {
            // Defaults to false, so a handler that leaves it alone lets the built-in formatting
            // run.
            get { return _editHandled; }
            set { _editHandled = value; }
        }
        
        /// <summary>
        /// 編集が成功したかどうかを表します。
        /// </summary>
        public bool EditSuccess
        {
            // Defaults to true and is read only when DateEditHandled is set.
            get { return _editSuccess; }
            set { _editSuccess = value; }
        }

        /// <summary>
        /// 編集済みの結果を取得または設定します。
        /// </summary>
        public string DateText
        {
            // Holds the shown text on entry; when DateEditHandled is set, whatever is left here is
            // displayed.
            get { return _text; }
            set { _text = value; }        
        }

        #endregion

    }

    #endregion

}
