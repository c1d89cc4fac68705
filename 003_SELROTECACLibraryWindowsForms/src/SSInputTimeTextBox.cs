/*
 * Keeps a text box and an SSTime in step: ExecEdit parses the trimmed text into _time with the
 * effective custom format, and FormatTime writes a time back as text in that same format. _oldStr
 * records the trimmed text as of the last parse or format. The Time getter, OnLeave and
 * OnValidating reparse only when the shown text differs from it. An empty time is built as
 * SSTime(999999999). TimeIntChanged fires when the stored number differs from _oldTimeInt, and
 * TimeEditing handlers can supply the displayed text through SSTimeEditEventArgs.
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
    #region SSInputTimeTextBox

    /// <summary>
    /// 時刻入力用テキストボックス
    /// </summary>
    [ToolboxBitmap(typeof(SSInputTimeTextBox), "SSInputTimeTextBox.bmp")]
    public class SSInputTimeTextBox : SSTextBox
    {

        #region メンバ変数
		
		/// <summary>
		/// 編集イベントを実行しているかを表します。
		/// </summary>
		private bool _isEditEventExec = false;

        /// <summary>
        /// 編集に成功したか表します。
        /// </summary>
        private bool _convSuccess = true;

        /// <summary>
        /// カスタム書式を格納します。
        /// </summary>
        private string _customFormat = "";

        /// <summary>
        /// 最後に触った時のテキストボックスの状態を表します。
        /// </summary>
        private string _oldStr = string.Empty;

        /// <summary>
        /// 古い数値を格納します。
        /// </summary>
        private int _oldTimeInt = 999999999;

        /// <summary>
        /// デフォルトのカスタム書式を保持します。
        /// </summary>
        private static string _defaultCustomFormat = "HH:mm:ss";

        /// <summary>
        /// SSInputTimeのカスタムプロパティで指定された値を保持します。
        /// </summary>
        private SSTime _time = null;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SSInputTimeTextBox()
            : base()
        {

        }

        #endregion

        #region 編集イベント

        /// <summary>
        /// 時刻を編集中に発生します。
        /// </summary>
        public event SSTimeEditEventHandler TimeEditing;

        #endregion

        #region 公開プロパティ

        /// <summary>
        /// 編集に成功したかどうかを取得します。
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEditSuccess
        {
            // False after a parse threw, after formatting gave no text or a null time, or when a
            // TimeEditing handler reported failure; a blank box counts as success.
            get { return _convSuccess; }
        }

        /// <summary>
        /// このコンポーネントが編集する時のカスタム書式を指定します。
        /// </summary>
        [Category("日付"), DefaultValue("")]
        [Localizable(true)]
        [Description("このコンポーネントが編集する時のカスタム書式を指定します。")]
        public string CustomFormat
        {
            get { return _customFormat; }
            set
            {
                // FormatTime(Time) first reads Time, which reparses any unparsed text with the new
                // format, then renders it. ExecEdit then parses the rendered text so _time and
                // _oldStr match the display.
                _customFormat = value;
                FormatTime(Time);
                ExecEdit();
            }
        }

        /// <summary>
        /// 既定のカスタム書式を指定します。
        /// </summary>
        public static string DefaultCustomFormat
        {
            get { return _defaultCustomFormat; }
            // Shared by every instance whose CustomFormat is null or empty; it starts as HH:mm:ss.
            set { _defaultCustomFormat = value; }
        }

        /// <summary>
        /// 時刻が入ってるclsSSInputTimeクラスを直に参照　あるいは設定可能です。
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SSTime Time
        {
            get
            {
                // Reparses only when the trimmed text differs from _oldStr or no time exists yet.
                if (_oldStr != Text.Trim() || _time == null)
                {
                    ExecEdit();
                }
				return _time; 
            }
            set
            {
                FormatTime(value);
                // 999999999 is the number this class builds its empty time from; a time carrying
                // it empties the box instead of showing text.
                if (_time.TimeInt == 999999999)
                {
                    Clear();
                }
            }
        }

        /// <summary>
        /// このコンポーネントで入力された値を数値表示型の時刻で取得、設定します。
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public int TimeInt
        {
            get
            {
                // Reading through Time parses pending edits first.
                return Time.TimeInt;
            }
            set
            {
                // A number that SSTime rejects falls back to the empty time, which the Time setter
                // then clears.
                try
                {
                    SSTime time = new SSTime(value);
                    Time = time;
                }
                catch //変換エラー時は空の時刻にする
                {
                    Time = new SSTime(999999999);
                }
            }
        }

        /// <summary>
        /// TimeIntプロパティが変化した時に発生します。
        /// </summary>
        public event EventHandler TimeIntChanged;

        #endregion

        #region 非公開メソッド

        /// <summary>
        /// 実際に使用する実際のカスタム書式を取得します。
        /// </summary>
        /// <returns></returns>
        private string GetCustomFormat()
        {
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
        /// 時刻情報から最適化された時刻文字列に編集し、画面に表示させます。
        /// </summary>
        private void FormatTime(SSTime t)
        {
            if (t == null)
            {
                // Null becomes the empty time, so _time is never null after this.
                _time = new SSTime(999999999);
            }
            else
            {
                _time = t;
            }

            // _oldTimeInt starts at 999999999, so a box that stays empty raises no TimeIntChanged,
            // while the first real time does.
            if (_oldTimeInt != _time.TimeInt)
            {
                OnTimeIntChanged(EventArgs.Empty);
            }
            try
            {
                // The flag prevents re-entry when a handler assigns Text and so triggers ExecEdit
                // and FormatTime again.
                if (TimeEditing != null && !_isEditEventExec)
                {
                    _isEditEventExec = true;
                    SSTimeEditEventArgs args = new SSTimeEditEventArgs();
                    args.TimeText = this.Text;
                    TimeEditing.Invoke(this, args);

                    // When handled, the handler's TimeText and EditSuccess win and the built-in
                    // format is skipped, though _time already holds the new value.
                    if (args.TimeEditHandled)
                    {
                        base.Text = args.TimeText;
                        _convSuccess = args.EditSuccess;
                        _isEditEventExec = false;
                        return;
                    }
                    _isEditEventExec = false;
                }

                // Null keeps the shown text and reports failure.
                if (t == null)
                {
                    _convSuccess = false;
                    return;
                }

                string text = string.Empty;
                text = t.FormatCustom(GetCustomFormat());//　カスタム出力
                if (text == null || text == string.Empty)
                {
                    _convSuccess = false;
                    return;
                }
                // base.Text avoids the hidden Text setter, which would run ExecEdit and reformat
                // again.
                base.Text = text;
                _convSuccess = true;
            }
            finally
            {
                // Runs on every return path, so the shown text counts as already processed.
                _oldStr = this.Text.Trim();
            }
        }

        #region WindowsFormsを参照した時に見れないようにしてみる

        /// <summary>
        /// このコンポーネントの現在のコンテンツを取得または設定します。
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false)]
        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Any assignment is parsed at once, keeping Time and IsEditSuccess current.
                base.Text = value;
                ExecEdit();
            }
        }

        #endregion

        /// <summary>
        /// 時刻情報を編集して画面に表示させます。
        /// </summary>
        public void ExecEdit()
        {
            string str = Text;
            str = str.Trim();
            // Blank is a valid empty time, not an error.
            if (str == string.Empty)//  Ver1.3.0　ブランク入力時の例外エラー回避
            {
                _oldStr = str;
                _time = new SSTime(999999999);
                _convSuccess = true;

                if (_oldTimeInt != _time.TimeInt)
                {
                    OnTimeIntChanged(EventArgs.Empty);
                }
                return;
            }
            SSTime time = null;
            try
            {
                // Always parses with the effective custom format; this class has no mode choice.
                time = SSTime.ParseCustom(SSStringConverter.ConvNumericZenToHan(str), GetCustomFormat());
            }
            catch (Exception)
            {//一応例外は捕まえておく
                // Remembering the bad text stops repeated Time reads from reparsing it; the text
                // is left for the user to fix.
                _oldStr = str;
                _time = new SSTime(999999999);
                _convSuccess = false;
                if (_oldTimeInt != _time.TimeInt)
                {
                    OnTimeIntChanged(EventArgs.Empty);
                }
                return;
            }
            // A successful parse is rendered back in the effective format.
            FormatTime(time);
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
            // Parses before Leave handlers run, so they see the current Time.
            if (_oldStr != Text.Trim())
            {
                ExecEdit();
            }
            base.OnLeave(e);
        }

        /// <summary>
        /// 1.9.5で追加
        /// テキストボックスのvalidatingに処理を追加してテキストボックスが空
        /// の時に時刻が取られるようにする。 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnValidating(CancelEventArgs e)
        {
            // Runs ahead of Validating handlers, so they can check IsEditSuccess for a blank or
            // just-typed value.
            if (_oldStr != Text.Trim())
            {
                ExecEdit();
            }
            base.OnValidating(e);
        }

        /// <summary>
        /// TimeIntChangedイベントを発生させます。
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTimeIntChanged(EventArgs e)
        {
            // Stored before raising, so the next comparison uses the value just announced.
            _oldTimeInt = _time.TimeInt;
            if (TimeIntChanged != null)
            {
                TimeIntChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }

    #endregion

    #region SSTimeEditEventArgs

    /// <summary>
    /// SSInputTimeTextBoxの編集中に発生するイベントに指定する引数のクラスです。
    /// </summary>
    public class SSTimeEditEventArgs : EventArgs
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
        /// イベント処理を行ったかどうかを取得または設定します。
        /// trueの時時間の編集を中断し、falseの時時間の編集を続行します。
        /// </summary>
        public bool TimeEditHandled
        {
            // False by default, which lets the built-in formatting continue.
            get { return _editHandled; }
            set { _editHandled = value; }
        }

        /// <summary>
        /// 編集が成功したかどうかを表します。
        /// </summary>
        public bool EditSuccess
        {
            get { return _editSuccess; }
            set { _editSuccess = value; }
        }

        /// <summary>
        /// 編集済みの結果を取得または設定します。
        /// </summary>
        public string TimeText
        {
            // Carries the shown text in; when TimeEditHandled is set, the value left here is
            // displayed.
            get { return _text; }
            set { _text = value; }
        }

        #endregion

    }

    #endregion
}
