/*
 * A composite date-entry control built from an era combo box, two year boxes, month and day boxes,
 * unit labels and read-only value labels. Mode picks which fields exist. ReFormat decides which
 * children are visible, and RecalcLayout packs the visible ones left to right and sizes the
 * control to fit. The Date property turns the boxes into an SSDate and back, and SeirekiInt,
 * DateTime and NullableDateTime are views over Date. Every text or selection change goes through
 * OnSeirekiIntChanged, which raises the three change events once per real value change and stays
 * silent while _inDateSet marks a batch update. Tab stops are narrowed to the InFocus child
 * whenever focus is outside the control, and OnValidating can cancel focus loss according to
 * ErrorCheck.
 */
#region using

using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;

using SELROTEC.ACLibrary.Util;

#endregion

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// 和暦/西暦の入力を扱うユーザーコントロールです。
	/// </summary>
	public class SSInputDate : SSUserControl
    {
        #region データメンバ

        /// <summary>
        /// Era selector. Its selected item decides whether textBox_Year or textBox_SeiYear is used,
        /// and GetSelectedEraSymbol feeds CreateWarekiDate and the validation helpers.
        /// </summary>
        private SSWarekiComboBox comboBox_Gengou;
        /// <summary>
        /// In the IsWareki modes this holds an era-relative year of up to two digits, or "元" as
        /// year 1. In the other modes it holds a four-digit year.
        /// </summary>
        private SSTextBox textBox_Year;
        private SSLabel ssLabel_Year;
        private SSNumTextBox textBox_Month;
        private SSLabel ssLabel_Month;
        private SSNumTextBox textBox_Day;
        private SSLabel ssLabel_Day;
        /// <summary>
        /// Four-digit year box. It replaces textBox_Year only while IsSeiWaSelected is true, and it
        /// is read through GetSeiYear.
        /// </summary>
        private SSTextBox textBox_SeiYear;
        /// <summary>
        /// Shows the combo's text in place of the combo when the Nengo flag of ReadOnlyEdits is
        /// set.
        /// </summary>
        private SSLabel ssLabel_Nengou;
        /// <summary>
        /// This label and the MonthNum and DayNum labels show the typed values as plain text. They
        /// take the place of the matching box when that field is flagged in ReadOnlyEdits, and
        /// RecalcControl copies each box's size and text into them.
        /// </summary>
        private SSLabel ssLabel_YearNum;
        private SSLabel ssLabel_MonthNum;
        private SSLabel ssLabel_DayNum;
        /// <summary>
        /// Released in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Changed only through the Mode setter, which also reformats, relays out and carries the
        /// current date across to the new notation.
        /// </summary>
        private SSInputDateMode _mode = SSInputDateMode.GGGYYMMDD;
        /// <summary>
        /// When true, the IsWareki modes show year 1 as "元" while the year box does not have focus.
        /// ChangeGanAnd1 does the swapping.
        /// </summary>
        private bool _ganEnabled = true;
		private int _labelMargin = 4;	//年・月・日ラベルとテキストボックスとの間隔（ピクセル）
        /// <summary>
        /// Added after the combo box in RecalcControl, while _labelMargin is added after every text
        /// box and label.
        /// </summary>
        private int _margin = 4;        //年号コンボボックスとテキストボックスとの間隔（ピクセル）
        private Color _labelColor = SystemColors.ControlText;

		//再計算回避と値変更イベント発生用
		private bool _inDateSet = false;			//Dateプロパティ設定中であることを示す
		/// <summary>
		/// Starts at -1, so the first OnSeirekiIntChanged call raises the events unless SeirekiInt
		/// itself returns -1. It is only updated outside batch updates.
		/// </summary>
		private int _oldSeirekiInt = -1;			//SeirekiInt値を退避

        /// <summary>
        /// Child that should receive focus when the user tabs into the control. SetTabStop turns
        /// this choice into TabStop flags.
        /// </summary>
        private SSInputDateInFocusControl _inFocus;
        /// <summary>
        /// Chooses the rule OnValidating applies. The default cancels focus loss only for a
        /// non-empty invalid date.
        /// </summary>
        private SSInputDateErrorCheck _errorCheck = SSInputDateErrorCheck.InvalidButEmpty;
        /// <summary>
        /// ANDed into the visibility of both the era combo and its read-only label in ReFormat, so
        /// false hides both.
        /// </summary>
        private bool _DispNengo = true;
        private BorderStyle _InnerBorderStyle = BorderStyle.Fixed3D;
        /// <summary>
        /// Color.Empty means "not set". In that case the InnerBackColor getter reports the combo's
        /// own BackColor.
        /// </summary>
        private Color _InnerBackColor = Color.Empty;
        private Color _InnerForeColor = Color.Empty;
        /// <summary>
        /// Era to preselect. OnLoad reapplies it after the combo list is built; an empty string
        /// selects index 0.
        /// </summary>
        private string _defaultEra = "";
        /// <summary>
        /// Last combo index seen by the SelectedIndexChanged handler. Starting at -1 makes the
        /// first real selection count as a change.
        /// </summary>
        private int _selectedGenIndex = -1;

        #endregion

        #region /* 初期化/終了時の処理 */

		/// <summary>
		/// SSInputDateクラスのインスタンスを初期化します。
		/// </summary>
		public SSInputDate()
		{
			// Must run before InFocus is assigned, because the InFocus setter walks the child
			// controls through SetTabStop.
			this.InitializeComponent();
            // Parent is still null here, so the setter applies the tab stops at once.
            InFocus = SSInputDateInFocusControl.YearControl;

            //和歴年テキストボックス
            this.textBox_Year.DocumentComponent = new SSWYearDocument();
            // Limits the displayed digits to two for the era year. ReFormat raises this to 4 for
            // the non-IsWareki modes.
            this.textBox_Year.DocumentComponent.DispLimit = 2;
            // InitializeComponent already hooked YearTextBox_Enter, so entering this box runs both
            // handlers: tab stops are restored, and the text is also selected.
            this.textBox_Year.Enter += new EventHandler(this.InnerCtrl_Enter);

            //西暦年テキストボックス
            SSNumberDocument newDocument = new SSNumberDocument();
            // The four-digit year box accepts no sign and at most four integer digits. GetSeiYear
            // later treats fewer than four characters as no year.
            newDocument.NegativeValueEnable = false;
            newDocument.MaxIntLength = 4;
            this.textBox_SeiYear.DocumentComponent = newDocument;
            // As with textBox_Year, both InnerCtrl_Enter and YearTextBox_Enter run when this box
            // gets focus.
            this.textBox_SeiYear.Enter += new EventHandler(this.InnerCtrl_Enter);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBox_Gengou = new SSWarekiComboBox();
            this.textBox_Year = new SSTextBox();
            this.ssLabel_Year = new SSLabel();
            this.textBox_Month = new SSNumTextBox();
            this.ssLabel_Month = new SSLabel();
            this.textBox_Day = new SSNumTextBox();
            this.ssLabel_Day = new SSLabel();
            this.textBox_SeiYear = new SSTextBox();
            this.ssLabel_Nengou = new SSLabel();
            this.ssLabel_YearNum = new SSLabel();
            this.ssLabel_MonthNum = new SSLabel();
            this.ssLabel_DayNum = new SSLabel();
            this.SuspendLayout();
            // 
            // comboBox_Gengou
            // 
            this.comboBox_Gengou.BlankList = false;
            this.comboBox_Gengou.DisplayMember = "GouLong";
            this.comboBox_Gengou.Location = new System.Drawing.Point(0, 0);
            this.comboBox_Gengou.Name = "comboBox_Gengou";
            this.comboBox_Gengou.NengoSortUp = false;
            this.comboBox_Gengou.SeiWaExchange = false;
            this.comboBox_Gengou.SeirekiTop = false;
            this.comboBox_Gengou.ShowEra = "1";
            this.comboBox_Gengou.Size = new System.Drawing.Size(80, 20);
            this.comboBox_Gengou.TabIndex = 0;
            this.comboBox_Gengou.ListUpdated += new System.EventHandler(this.comboBox_Gengou_ListUpdated);
            this.comboBox_Gengou.SelectedIndexChanged += new System.EventHandler(this.comboBox_Gengou_SelectedIndexChanged);
            this.comboBox_Gengou.Leave += new System.EventHandler(this.comboBox_Gengou_Leave);
            this.comboBox_Gengou.Enter += new System.EventHandler(this.InnerCtrl_Enter);
            this.comboBox_Gengou.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox_Gengou_KeyPress);
            this.comboBox_Gengou.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox_Gengou_KeyDown);
            // 
            // textBox_Year
            // 
            this.textBox_Year.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_Year.Location = new System.Drawing.Point(104, 0);
            this.textBox_Year.MaxDispLimit = 2;
            this.textBox_Year.MaxLength = 0;
            this.textBox_Year.Name = "textBox_Year";
            this.textBox_Year.Size = new System.Drawing.Size(32, 19);
            this.textBox_Year.TabIndex = 1;
            this.textBox_Year.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_Year.TextChanged += new System.EventHandler(this.textBox_Year_TextChanged);
            this.textBox_Year.Leave += new System.EventHandler(this.YearTextBox_Leave);
            this.textBox_Year.Enter += new System.EventHandler(this.YearTextBox_Enter);
            // 
            // ssLabel_Year
            // 
            this.ssLabel_Year.AutoSize = true;
            this.ssLabel_Year.Location = new System.Drawing.Point(136, 8);
            this.ssLabel_Year.Name = "ssLabel_Year";
            this.ssLabel_Year.Size = new System.Drawing.Size(17, 15);
            this.ssLabel_Year.TabIndex = 2;
            this.ssLabel_Year.Text = "年";
            this.ssLabel_Year.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ssLabel_Year.Click += new System.EventHandler(this.ssLabel_Click);
            this.ssLabel_Year.SizeChanged += new System.EventHandler(this.ssLabel_SizeChanged);
            // 
            // textBox_Month
            // 
            this.textBox_Month.Location = new System.Drawing.Point(168, 0);
            this.textBox_Month.MaxIntLength = 2;
            this.textBox_Month.Name = "textBox_Month";
            this.textBox_Month.NegativeValueEnable = false;
            this.textBox_Month.Size = new System.Drawing.Size(32, 19);
            this.textBox_Month.TabIndex = 2;
            this.textBox_Month.DataIntChanged += new System.EventHandler(this.textBox_DataIntChanged);
            this.textBox_Month.Leave += new System.EventHandler(this.TextBox_Leave);
            this.textBox_Month.Enter += new System.EventHandler(this.InnerCtrl_Enter);
            // 
            // ssLabel_Month
            // 
            this.ssLabel_Month.AutoSize = true;
            this.ssLabel_Month.Location = new System.Drawing.Point(200, 8);
            this.ssLabel_Month.Name = "ssLabel_Month";
            this.ssLabel_Month.Size = new System.Drawing.Size(17, 15);
            this.ssLabel_Month.TabIndex = 4;
            this.ssLabel_Month.Text = "月";
            this.ssLabel_Month.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ssLabel_Month.Click += new System.EventHandler(this.ssLabel_Click);
            this.ssLabel_Month.SizeChanged += new System.EventHandler(this.ssLabel_SizeChanged);
            // 
            // textBox_Day
            // 
            this.textBox_Day.Location = new System.Drawing.Point(232, 0);
            this.textBox_Day.MaxIntLength = 2;
            this.textBox_Day.Name = "textBox_Day";
            this.textBox_Day.NegativeValueEnable = false;
            this.textBox_Day.Size = new System.Drawing.Size(32, 19);
            this.textBox_Day.TabIndex = 3;
            this.textBox_Day.DataIntChanged += new System.EventHandler(this.textBox_DataIntChanged);
            this.textBox_Day.Leave += new System.EventHandler(this.TextBox_Leave);
            this.textBox_Day.Enter += new System.EventHandler(this.InnerCtrl_Enter);
            // 
            // ssLabel_Day
            // 
            this.ssLabel_Day.AutoSize = true;
            this.ssLabel_Day.Location = new System.Drawing.Point(264, 8);
            this.ssLabel_Day.Name = "ssLabel_Day";
            this.ssLabel_Day.Size = new System.Drawing.Size(17, 15);
            this.ssLabel_Day.TabIndex = 4;
            this.ssLabel_Day.Text = "日";
            this.ssLabel_Day.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ssLabel_Day.Click += new System.EventHandler(this.ssLabel_Click);
            this.ssLabel_Day.SizeChanged += new System.EventHandler(this.ssLabel_SizeChanged);
            // 
            // textBox_SeiYear
            // 
            this.textBox_SeiYear.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_SeiYear.Location = new System.Drawing.Point(98, 10);
            this.textBox_SeiYear.MaxDispLimit = 4;
            this.textBox_SeiYear.MaxLength = 0;
            this.textBox_SeiYear.Name = "textBox_SeiYear";
            this.textBox_SeiYear.Size = new System.Drawing.Size(32, 19);
            this.textBox_SeiYear.TabIndex = 1;
            this.textBox_SeiYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_SeiYear.Visible = false;
            this.textBox_SeiYear.TextChanged += new System.EventHandler(this.textBox_Year_TextChanged);
            this.textBox_SeiYear.Leave += new System.EventHandler(this.TextBox_Leave);
            this.textBox_SeiYear.Enter += new System.EventHandler(this.YearTextBox_Enter);
            // 
            // ssLabel_Nengou
            // 
            this.ssLabel_Nengou.AutoSize = true;
            this.ssLabel_Nengou.Location = new System.Drawing.Point(75, 10);
            this.ssLabel_Nengou.Name = "ssLabel_Nengou";
            this.ssLabel_Nengou.Size = new System.Drawing.Size(29, 15);
            this.ssLabel_Nengou.TabIndex = 5;
            this.ssLabel_Nengou.Text = "年号";
            this.ssLabel_Nengou.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ssLabel_Nengou.Visible = false;
            // 
            // ssLabel_YearNum
            // 
            this.ssLabel_YearNum.Location = new System.Drawing.Point(136, 14);
            this.ssLabel_YearNum.Name = "ssLabel_YearNum";
            this.ssLabel_YearNum.Size = new System.Drawing.Size(30, 15);
            this.ssLabel_YearNum.TabIndex = 6;
            this.ssLabel_YearNum.Text = "YY";
            this.ssLabel_YearNum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ssLabel_YearNum.Visible = false;
            // 
            // ssLabel_MonthNum
            // 
            this.ssLabel_MonthNum.Location = new System.Drawing.Point(166, 14);
            this.ssLabel_MonthNum.Name = "ssLabel_MonthNum";
            this.ssLabel_MonthNum.Size = new System.Drawing.Size(30, 15);
            this.ssLabel_MonthNum.TabIndex = 7;
            this.ssLabel_MonthNum.Text = "MM";
            this.ssLabel_MonthNum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ssLabel_MonthNum.Visible = false;
            // 
            // ssLabel_DayNum
            // 
            this.ssLabel_DayNum.Location = new System.Drawing.Point(228, 14);
            this.ssLabel_DayNum.Name = "ssLabel_DayNum";
            this.ssLabel_DayNum.Size = new System.Drawing.Size(30, 15);
            this.ssLabel_DayNum.TabIndex = 8;
            this.ssLabel_DayNum.Text = "DD";
            this.ssLabel_DayNum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ssLabel_DayNum.Visible = false;
            // 
            // SSInputDate
            // 
            this.Controls.Add(this.ssLabel_DayNum);
            this.Controls.Add(this.ssLabel_MonthNum);
            this.Controls.Add(this.ssLabel_YearNum);
            this.Controls.Add(this.ssLabel_Nengou);
            this.Controls.Add(this.textBox_SeiYear);
            this.Controls.Add(this.comboBox_Gengou);
            this.Controls.Add(this.textBox_Year);
            this.Controls.Add(this.textBox_Month);
            this.Controls.Add(this.textBox_Day);
            this.Controls.Add(this.ssLabel_Year);
            this.Controls.Add(this.ssLabel_Month);
            this.Controls.Add(this.ssLabel_Day);
            this.Name = "SSInputDate";
            this.Size = new System.Drawing.Size(296, 32);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        //コンボボックスの入力を監視
        private void comboBox_Gengou_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a real index change is handled, so repeated events for the same index do
            // nothing.
            if (this._selectedGenIndex != this.comboBox_Gengou.SelectedIndex)
            {
                this._selectedGenIndex = this.comboBox_Gengou.SelectedIndex;

                // リストが選択された場合の入力画面へのデータクリア
                if (IsBlankListSelected())
                {
                    // Picking the blank entry empties the year, month and day boxes and raises one
                    // change event, so no date stays under an empty era.
                    this.Clear();
                }
            }
        }

        //コンボボックスで空候補が選択されている事を判定する
        private bool IsBlankListSelected()
        {
            // True only when the blank entry is allowed and the combo text is empty. With
            // BlankList off the combo is never treated as blank.
            return
                this.comboBox_Gengou.BlankList
                && this.comboBox_Gengou.Text == string.Empty;
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose. The child controls
            // are released by the base class through Controls.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region イベント

        /// <summary>
        /// Raised only from OnSeirekiIntChanged, after its duplicate check.
        /// </summary>
        [Category("プロパティ変更"), Description("SeirekiIntプロパティが変更された時に発生します。")]
		public event System.EventHandler SeirekiIntChanged;

		/// <summary>
		/// Raised right after SeirekiIntChanged, and only when reading DateTime does not throw.
		/// </summary>
		[Category("プロパティ変更"), Description("DateTimeプロパティが変更された時に発生します。")]
		public event System.EventHandler DateTimeChanged;

		/// <summary>
		/// Raised every time SeirekiIntChanged is raised, even when the value is now null because
		/// the input is invalid or empty.
		/// </summary>
		[Category("プロパティ変更"), Description("NullableDateTimeプロパティが変更された時に発生します。")]
		public event System.EventHandler NullableDateTimeChanged;

		/// <summary>
		/// 西暦が変更された時に発生します。
		/// </summary>
		/// <param name="e">発生したイベント データが格納されている System.EventArgs。</param>
		protected void OnSeirekiIntChanged(System.EventArgs e)
		{
			//値が変更されていない場合は抜ける
			int newValue = SeirekiInt;
			// Inside a batch (_inDateSet) nothing fires and _oldSeirekiInt is not updated, so the
			// final call after the batch compares with the value from before the batch. For
			// example, a Date set changing 20200101 to 20210505 raises the events once, even
			// though every box fired TextChanged along the way.
			if(_oldSeirekiInt == newValue || this._inDateSet) {return;}
			// Stored before the handlers run, so a handler that triggers another change is
			// compared against the new value.
			_oldSeirekiInt = newValue;

			if (this.SeirekiIntChanged != null) {
				this.SeirekiIntChanged(this, e);
			}
			// Order is SeirekiIntChanged, then DateTimeChanged, then NullableDateTimeChanged. All
			// three share the same duplicate check.
			this.OnDateTimeChanged(e);
			this.OnNullableDateTimeChanged(e);
		}

		/// <summary>
		/// DateTimeが変更された時に発生します。
		/// </summary>
		/// <param name="e">発生したイベント データが格納されている System.EventArgs。</param>
		protected void OnDateTimeChanged(System.EventArgs e)
		{
			// Reading DateTime is only a probe. It goes through Date and SSDate.DateTime, and any
			// exception there, for example from a partial or empty date, suppresses
			// DateTimeChanged.
			try{
				System.DateTime value = this.DateTime;
			}
			catch {
				// The exception is dropped, and subscribers simply get no DateTimeChanged for this
				// change.
				return;
			}

			if (this.DateTimeChanged != null) {
				this.DateTimeChanged(this, e);
			}
		}

		/// <summary>
		/// NullableDateTimeが変更された時に発生します。
		/// </summary>
		/// <param name="e">発生したイベント データが格納されている System.EventArgs。</param>
		protected void OnNullableDateTimeChanged(System.EventArgs e)
		{
			// No validity check here, so subscribers must read NullableDateTime, which is null
			// whenever IsValid fails.
			if (this.NullableDateTimeChanged != null) {
				this.NullableDateTimeChanged(this, e);
			}
		}

		#endregion

		#region /* 内部コントロールの属性 */

		/// <summary>
		/// 年号入力時のコントロール長を決める
		/// </summary>
		/// <remarks>
		/// 年・月・日入力時は短い形式で表示する
		/// </remarks>
		private bool IsNengoLong
		{
			// False for the three GG modes and true for the GGG modes and all non-era modes.
			// ReFormat turns it into the combo's Long or Short mode, and RecalcControl sizes the
			// combo from that.
			get
			{
				return
					(_mode != SSInputDateMode.GGYYMMDD) &&
					(_mode != SSInputDateMode.GGYYMM) &&
					(_mode != SSInputDateMode.GGYY);
			}
		}

		/// <summary>
		/// コントロールの状態をチェックし、オブジェクトプロパティを適切な設定にあわせる
		/// </summary>
		protected void ReFormat()
		{
			//年号コンボボックスの長さを設定
			this.comboBox_Gengou.Mode = this.IsNengoLong ? SSWarekiComboBoxNengoMode.Long : SSWarekiComboBoxNengoMode.Short;

			//各コントロールの表示を決める
			if (IsWareki())
			{
                this.comboBox_Gengou.Visible = ((ReadOnlyEdits & SSInputDateReadOnlyEdit.Nengo) != SSInputDateReadOnlyEdit.Nengo) && _DispNengo;
                this.ssLabel_Nengou.Visible = ((ReadOnlyEdits & SSInputDateReadOnlyEdit.Nengo) == SSInputDateReadOnlyEdit.Nengo) && _DispNengo;
                // Keeps the read-only era label in step with whatever the combo currently shows.
                this.ssLabel_Nengou.Text = this.comboBox_Gengou.Text;
                // Two displayed digits for the era year. The non-era branch widens this to four.
                this.textBox_Year.DocumentComponent.DispLimit = 2;
                // Puts the year box into its resting form: with GanEnabled, a "1" becomes "元";
                // without it, a "元" becomes "1".
                this.ChangeGanAnd1(!_ganEnabled);
			}
			else
			{
                this.comboBox_Gengou.Visible = false;
                this.ssLabel_Nengou.Visible = false;
                // Four digits for a full year. Any leftover "元" is turned into "1" because "元" has
                // no meaning in these modes.
                this.textBox_Year.DocumentComponent.DispLimit = 4;
                this.ChangeGanAnd1(true);
            }
			if(this.IsYearNeeded())
			{
                // The era-year box is hidden while the combo's "西暦" entry is selected or the year
                // is read-only. textBox_SeiYear is only set visible when textBox_Year reads back
                // as hidden.
                this.textBox_Year.Visible = this.IsSeiWaSelected() == false && ((ReadOnlyEdits & SSInputDateReadOnlyEdit.Year) != SSInputDateReadOnlyEdit.Year);
                if (this.textBox_Year.Visible) {
                    this.textBox_SeiYear.Visible = false;
                }
                else {
                    this.textBox_SeiYear.Visible = this.IsSeiWaSelected() && ((ReadOnlyEdits & SSInputDateReadOnlyEdit.Year) != SSInputDateReadOnlyEdit.Year);
                }
                // The read-only year label shows the text of whichever year box applies to the
                // current combo selection.
                this.ssLabel_YearNum.Visible = ((ReadOnlyEdits & SSInputDateReadOnlyEdit.Year) == SSInputDateReadOnlyEdit.Year);
                if (ssLabel_YearNum.Visible) { ssLabel_YearNum.Text = this.IsSeiWaSelected() ? this.textBox_SeiYear.Text : this.textBox_Year.Text; }
				// The unit label stays visible even when the value is read-only, so the read-only
				// label is followed by its unit.
				this.ssLabel_Year.Visible = true;
			}
			else
			{
				this.textBox_Year.Visible = false;
                this.textBox_SeiYear.Visible = false;
                this.ssLabel_YearNum.Visible = false;
				this.ssLabel_Year.Visible = false;
			}
			if(this.IsMonthNeeded())
			{
                // Same pattern as the year: the box when the month is editable, the value label
                // when it is read-only, and the unit label in either case.
                this.textBox_Month.Visible = ((ReadOnlyEdits & SSInputDateReadOnlyEdit.Month) != SSInputDateReadOnlyEdit.Month);
                this.ssLabel_MonthNum.Visible = ((ReadOnlyEdits & SSInputDateReadOnlyEdit.Month) == SSInputDateReadOnlyEdit.Month);
                this.ssLabel_Month.Visible = true;
			}
			else
			{
                // In modes without a month, all three month controls are hidden. RecalcControl
                // then skips them, so no space is left for them.
                this.textBox_Month.Visible = false;
                this.ssLabel_MonthNum.Visible = false;
                this.ssLabel_Month.Visible = false;
			}
			if(this.IsDayNeeded())
			{
                // Same pattern for the day, which only the three full-date modes and MMDD need.
                this.textBox_Day.Visible = ((ReadOnlyEdits & SSInputDateReadOnlyEdit.Day) != SSInputDateReadOnlyEdit.Day);
                this.ssLabel_DayNum.Visible = ((ReadOnlyEdits & SSInputDateReadOnlyEdit.Day) == SSInputDateReadOnlyEdit.Day);
                this.ssLabel_Day.Visible = true;
			}
			else
			{
                this.textBox_Day.Visible = false;
                this.ssLabel_DayNum.Visible = false;
                this.ssLabel_Day.Visible = false;
			}
		}

		#endregion

		#region /* オーバーライド */

		/// <summary>
		/// フォントを変更したときに発生する
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFontChanged(EventArgs e)
		{
			//親クラスの処理を呼び出さなければならない
			base.OnFontChanged(e);
			//年号コンボの高さを使用して、高さを再計算する。
			this.Height = this.comboBox_Gengou.Height;
		}

		/// <summary>
		/// Resize イベントを発生させます。
		/// </summary>
		/// <param name="e">発生したイベント データが格納されている System.EventArgs。</param>
		protected override void OnResize(System.EventArgs e)
		{
			// Runs after the base handler. RecalcLayout sets Width and Height from the children,
			// so any size the caller gives is replaced.
			base.OnResize(e);
			this.RecalcLayout();
		}

		/// <summary>
		/// VisibleChanged イベントを発生させます。
		/// </summary>
		/// <param name="e">発生したイベント データが格納されている System.EventArgs。</param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Control.Visible reads false for children of a hidden control, so RecalcControl would
			// skip every child. The layout is therefore redone once the control is shown.
			if(this.Visible) 
			{
				this.RecalcLayout();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
            // The list must exist before DefaultEra can select from it, and base.OnLoad runs only
            // after the era and any valid date are restored.
            this.comboBox_Gengou.UpdateList();
			this.DefaultEra = this._defaultEra;
			base.OnLoad(e);
		}

		#endregion

		#region 内部コントロールのレイアウト

		/// <summary>
		/// 内部コントロールを左から詰めて配置する
		/// </summary>
		protected void RecalcLayout()
		{
			// Running x position. Each RecalcControl call adds the control's width plus a margin.
			int left = 0;

			// The call order is the on-screen order: era, year, month, day, each value followed by
			// its unit label. Hidden controls are skipped without leaving a gap.
			RecalcControl(this.comboBox_Gengou, ref left);
            RecalcControl(this.ssLabel_Nengou, ref left);

			RecalcControl(this.textBox_Year, ref left);
            RecalcControl(this.textBox_SeiYear, ref left);
			RecalcControl(this.ssLabel_YearNum, ref left);
			RecalcControl(this.ssLabel_Year, ref left);

			RecalcControl(this.textBox_Month, ref left);
			
            RecalcControl(this.ssLabel_MonthNum, ref left);
			RecalcControl(this.ssLabel_Month, ref left);
			
            RecalcControl(this.textBox_Day, ref left);
			
            RecalcControl(this.ssLabel_DayNum, ref left);
			RecalcControl(this.ssLabel_Day, ref left);

			// Removes the gap added after the last visible control. For example, a 60 px combo
			// (+4), a 22 px year box (+4) and a 14 px label (+4) end at left 108, giving Width
			// 104.
			this.Width = left - this._labelMargin;
			// The combo's height sets the control's height, and RecalcControl centres the other
			// children vertically within it.
			this.Height = this.comboBox_Gengou.Height;
		}
		
		/// <summary>
		/// 和暦入力を行っているかどうかを判定する
		/// </summary>
		/// <returns>true:和暦入力を行う、false:和暦入力を行わない</returns>
		private bool IsWareki()
		{
            // The six GG and GGG modes are the era-based ones. Every other mode takes a plain
            // four-digit year.
            return
                _mode == SSInputDateMode.GGGYYMMDD ||
                _mode == SSInputDateMode.GGGYYMM ||
                _mode == SSInputDateMode.GGGYY ||
                _mode == SSInputDateMode.GGYYMMDD ||
                _mode == SSInputDateMode.GGYYMM ||
                _mode == SSInputDateMode.GGYY;
		}
		
		/// <summary>
		/// 「年」入力が必要かどうかを判定する
		/// </summary>
		/// <returns>true:年入力を行う、false:年入力を行わない</returns>
		private bool IsYearNeeded()
		{
			// MMDD is the only mode without a year. GetStatus then checks dates against the
			// current year.
			return _mode != SSInputDateMode.MMDD;
		}

		/// <summary>
		/// 「月」入力が必要かどうかを判定する
		/// </summary>
		/// <returns>true:月入力を行う、false:月入力を行わない</returns>
		private bool IsMonthNeeded()
		{
			// True for the modes whose name includes MM.
			return 
				_mode == SSInputDateMode.GGGYYMMDD ||
				_mode == SSInputDateMode.GGGYYMM ||
				_mode == SSInputDateMode.YYYYMMDD ||
				_mode == SSInputDateMode.YYYYMM ||
				_mode == SSInputDateMode.GGYYMMDD ||
				_mode == SSInputDateMode.GGYYMM ||
				_mode == SSInputDateMode.MMDD;
		}
		
		/// <summary>
		/// 「日」入力が必要かどうかを判定する
		/// </summary>
		/// <returns>true:日入力を行う、false:日入力を行わない</returns>
		private bool IsDayNeeded()
		{
			// Only the three full-date modes and MMDD include a day.
			return 
				_mode == SSInputDateMode.GGGYYMMDD ||
				_mode == SSInputDateMode.YYYYMMDD ||
				_mode == SSInputDateMode.GGYYMMDD ||
				_mode == SSInputDateMode.MMDD;
		}

		/// <summary>
		/// 年を取得する
		/// </summary>
		/// <returns>テキストボックスの値から求めた年</returns>
		private int GetYear()
		{
			// 0 stands for "no year": either the mode has none or the box is empty.
			int year = 0;
			if(this.IsYearNeeded())
			{
                if ("" != this.textBox_Year.Text)
                {
                    // "元" is read as year 1 no matter what GanEnabled says.
                    if ("元" == this.textBox_Year.Text)
                    {
                        year = 1;
                    }
                    else
                    {
                        // Any other text goes through int.Parse, so non-numeric text throws
                        // FormatException. SeirekiInt and the validation helpers catch exceptions
                        // thrown from Date.
                        year = int.Parse(this.textBox_Year.Text);
                    }
                }
			}
            return year;
		}

        /// <summary>
        /// 西暦年を取得する
        /// </summary>
        /// <returns>テキストボックスの値</returns>
        private int GetSeiYear()
        {
            // Reads textBox_SeiYear, not textBox_Year. Text shorter than four characters gives 0;
            // for example, "999" gives 0 and "2024" gives 2024.
            int year = 0;
            if (this.IsYearNeeded()) {
                if (this.textBox_SeiYear.Text.Length > 3) {
                    year = int.Parse(this.textBox_SeiYear.Text);
                }
            }
            return year;
        }

		/// <summary>
		/// 月を取得する
		/// </summary>
		/// <returns>テキストボックスの値</returns>
		private int GetMonth()
		{
			// An empty or unused month box gives 0, which the date checks later reject as out of
			// range.
			if(this.IsMonthNeeded() && false == this.textBox_Month.IsEmpty())
			{
				return this.textBox_Month.IntValue();
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// 日を取得する
		/// </summary>
		/// <returns>テキストボックスの値</returns>
		private int GetDay()
		{
			// An empty or unused day box gives 0, just like GetMonth.
			if(this.IsDayNeeded() && false == this.textBox_Day.IsEmpty())
			{
				return this.textBox_Day.IntValue();
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// 各コントロールを並び替える
		/// </summary>
		/// <param name="c">配置するコントロール</param>
		/// <param name="left">コントロールを配置する位置</param>
		private void RecalcControl(Control c, ref int left)
		{
			//不可視の場合は抜ける
			if(c.Visible == false) { return; }

			// Text boxes are sized from their content width: the width of "0000" or "00" in the
			// box's font, plus 6 px. "0000" is used for the year box outside the IsWareki modes
			// and always for textBox_SeiYear, because && binds tighter than ||.
			if(c is SSTextBox)
			{
				SSTextBox tb = c as SSTextBox;
                // Border style is applied only to visible boxes. Boxes that are hidden now pick it
                // up the next time they are laid out while visible.
                tb.BorderStyle = _InnerBorderStyle;
				Graphics g = c.CreateGraphics();
				SizeF size = g.MeasureString((c == this.textBox_Year && IsWareki() == false || c == this.textBox_SeiYear) ? "0000" : "00", c.Font);
                int iBoxWidth = (int)size.Width;
                c.Width = iBoxWidth + 6;
                // The Graphics from CreateGraphics must be disposed, since it holds a device
                // context.
                g.Dispose();

				if(c == this.textBox_Year || c == this.textBox_SeiYear)
				{
					// Both year boxes feed the same read-only label, so that label always matches
					// the size and text of the year box laid out last.
					this.ssLabel_YearNum.Size = c.Size;
                    this.ssLabel_YearNum.Text = (c as SSTextBox).Text;
				}
				else if(c == this.textBox_Month)
				{
					this.ssLabel_MonthNum.Size = c.Size;
                    this.ssLabel_MonthNum.Text = (c as SSTextBox).Text;
				}
				else if(c == this.textBox_Day)
				{
					this.ssLabel_DayNum.Size = c.Size;
                    this.ssLabel_DayNum.Text = (c as SSTextBox).Text;
				}
			}
			else if(c is SSComboBox)
			{
				// The combo's width comes from measured glyphs, not from its list contents.
				Graphics g = c.CreateGraphics();
				try
				{
					//年号は全角2文字分の幅とし、短い形式の場合は1文字分の幅とする
					SizeF ss = g.MeasureString("ああ", c.Font);
					int width = (int)ss.Width;
					if(this.comboBox_Gengou.Mode == SSWarekiComboBoxNengoMode.Short)
					{
						SizeF ss2 = g.MeasureString("あ", c.Font);
						width = (int)ss2.Width;
					}
					// The arrow allowance uses Control.DefaultFont rather than the combo's font,
					// plus 4 px. That padding and 6 more are added to the era text width.
					int arrow = (int) g.MeasureString("▼", Control.DefaultFont).Width + 4;

					// Height is forced to the control's own Height, and RecalcLayout later sets
					// the control's Height back to the combo's.
					c.Bounds = new Rectangle(c.Bounds.Left, c.Bounds.Top, width + arrow + 6, this.Height);
				}
				finally
				{
					if(g != null)
					{
						g.Dispose();
					}
				}
			}
			else if(c == this.ssLabel_YearNum)
			{
				// Reached only when the read-only year label is visible. It is sized like the
				// month label, and doubled for a year longer than two characters, so a four-digit
				// year fits on one line.
				Graphics g = c.CreateGraphics();
				try
				{
					//テキストラベル自動成長機能を使用すると2桁で改行してしまう場合に備えて、
					//手動で値を調整する
					int width = this.ssLabel_MonthNum.Width;
					if(this.ssLabel_YearNum.Text.Length > 2)
					{
						// For example, with a 30 px month label, "2024" gets a 60 px year label
						// while "12" keeps 30 px.
						width = width * 2;
					}
					this.ssLabel_YearNum.Size = new Size(width, c.Height);
				}
				finally
				{
					if(g != null)
					{
						g.Dispose();
					}
				}
			}

			//上下位置は高さによって決める
			c.Top = (this.Height - c.Height) / 2;
			//左右位置は左から詰める
			c.Left = left;
			//次のコントロールを置く位置を決める
			left += c.Width;
			// The combo is followed by _margin, and every other control by _labelMargin.
			if(c is SSComboBox)
			{
				//コンボボックスの場合は間に余分に入れる
				left += this._margin;
			}
			else
			{
				//テキストボックスとラベルの場合は年月日間の間隔を空ける
				left += this._labelMargin;
			}
		}

		#endregion

		#region 内部テキストボックスのイベント

		/// <summary>
		/// 和歴情報を調べて西暦の日付を返す
		/// </summary>
		/// <param name="eraSymbol">和暦年号</param>
		/// <param name="warekiYear">和暦年</param>
		/// <param name="month">月</param>
		/// <param name="day">日</param>
		/// <returns>入力された情報から作った西暦の日付</returns>
		private SSDate CreateWarekiDate(string eraSymbol, int warekiYear, int month, int day)
		{
			// A symbol of exactly one space stands for the combo's Gregorian entry, and the year
			// is then taken as a full year.
			string yyggmmdd = "";
			if (eraSymbol == " ") {
				return new SSDate(warekiYear, month, day);
			}

			// Builds symbol + two-digit year + month + day. For example, symbol S with year 5,
			// month 4 and day 1 gives "S050401". The width 2 pads but never truncates, so year 123
			// stays "123".
			yyggmmdd = string.Format("{0}{1, 2:00}{2, 2:00}{3, 2:00}",
				eraSymbol, warekiYear, month, day);

			return new SSDate(yyggmmdd);
		}

		/// <summary>
		/// テキストが入力された時に寄って正しい入力にする
		/// </summary>
		protected void TextBox_Leave(object sender, System.EventArgs e)
		{
			// Wired to the month, day and four-digit year boxes. It normalizes digits when focus
			// leaves.
			if(sender is SSTextBox == false) {return;}
			SSTextBox textBox = sender as SSTextBox;

			this.AdjustString(textBox);
		}

		#endregion

		#region 年用のテキストボックスのイベント

		/// <summary>
		/// 「年」変更
		/// </summary>
		/// <param name="ganTo1">
		/// GanEnabled=falseならtrue
		/// GanEnabled=trueならfalse
		/// </param>
		private void ChangeGanAnd1(bool ganTo1)
		{
			//「元」 → 「1」
			if(ganTo1 == true)
			{
				// Only the exact text "元" is converted to "1". Other text is left alone.
				if (textBox_Year.Text == "元")
				{
					textBox_Year.Text = "1";
				}
			}
			//「1」 → 「元」
			else
			{
                // Parses any text other than "" and "元", so "01" and "1" both become "元".
                if (textBox_Year.Text != "" && textBox_Year.Text != "元" && 1 == int.Parse(textBox_Year.Text))
				{
					textBox_Year.Text = "元";
                }
			}
		}

		/// <summary>
		/// フォーカスを受け取ったらテキストを全選択する
		/// </summary>
		/// <remarks>
		/// GanEnabled=trueだったら「元」を「1」に置換してから選択する
		/// </remarks>
		protected void YearTextBox_Enter(object sender, System.EventArgs e)
		{
            // If this box cannot take focus but the other year box can, focus is sent there, since
            // only one of them is meant to be shown.
            if (sender == this.textBox_SeiYear) {
                if (this.textBox_SeiYear.CanFocus == false && this.textBox_Year.CanFocus == true) {
                    this.textBox_Year.Focus();
                    return;
                }
                // Selecting all lets the next keystroke replace the whole year.
                this.textBox_SeiYear.SelectAll();
            }

            if (sender == this.textBox_Year) {
                if (this.textBox_Year.CanFocus == false && this.textBox_SeiYear.CanFocus == true) {
                    this.textBox_SeiYear.Focus();
                    return;
                }

                // "元" is turned back into "1" first, so the user edits digits. Outside the
                // IsWareki modes or without GanEnabled, the text is not selected.
                if (this._ganEnabled && this.IsWareki()) {
                    this.ChangeGanAnd1(true);
                    this.textBox_Year.SelectAll();
                } 
            }
		}

		/// <summary>
		/// フォーカスを離したらテキストを候補に従って補正する
		/// </summary>
		/// <remarks>
		/// GanEnabled=true の場合は「1」を「元」に置換する
		/// </remarks>
		protected void YearTextBox_Leave(object sender, System.EventArgs e)
		{
			// Same normalization as TextBox_Leave. AdjustString itself re-applies the "元" display
			// for textBox_Year.
			if(sender is SSTextBox == false) {return;}
			AdjustString(sender as SSTextBox);
		}

		/// <summary>
		/// 渡されたSSTextBoxのTextを調整する
		/// </summary>
		/// <param name="textBox"></param>
		private void AdjustString(SSTextBox textBox)
		{
            // Text other than "" and "元" goes through int.Parse. "007" becomes "7", and an
            // all-zero value such as "00" empties the box.
            if ("" != textBox.Text && "元" != textBox.Text)
            {
                //先頭に0が入るのを防ぐ
                if (int.Parse(textBox.Text) == 0)
                {
                    textBox.Clear();
                }
                else
                {
                    textBox.Text = int.Parse(textBox.Text).ToString();
                }
            }

            // Puts "元" back after normalization, so "01" ends up as "元" when GanEnabled is on in
            // an IsWareki mode.
            if (textBox == this.textBox_Year && this._ganEnabled && this.IsWareki())
            {
                //再置換対応
                this.ChangeGanAnd1(false);
            }
		}

		#endregion

		#region /* フォーカス・タブキー関連情報 */

		/// <summary>
		/// フォーカスイン時のタブ移動先
		/// </summary>
		[Category("フォーカス")]
		[Description("フォーカスイン時に最初にフォーカスを受け取るコントロールを設定します。")]
		[DefaultValue(typeof(SSInputDateInFocusControl), "YearControl")]
		public SSInputDateInFocusControl InFocus
		{
			// The stored choice, even if SetTabStop had to fall back to enabling every child.
			get
			{
				return _inFocus;
			}
			set
			{
				// Stored before anything else so OnLeave can reapply it later.
				_inFocus = value;

				//自身がフォーカスアウトした状態だったらタブストップを修正
				if (this.Parent == null ||
					this.Parent.GetContainerControl() == null ||
					this.Parent.GetContainerControl().ActiveControl != this)
				{
					// Applied at once only when this control is not the active control of its
					// container. While it has focus, OnLeave applies it after focus leaves, so Tab
					// keeps moving through the children in the meantime.
					this.SetTabStop(_inFocus);
				}
			}
		}

        /// <summary>
        /// フォーカスアウト時のチェック処理
        /// </summary>
        [Category("フォーカス")]
        [Description("フォーカスアウト時に、フォーカス移動をキャンセルする入力パターンを設定します。")]
        [DefaultValue(typeof(SSInputDateErrorCheck), "InvalidButEmpty")]
        public SSInputDateErrorCheck ErrorCheck
        {
            // Read only by OnValidating.
            get
            {
                return this._errorCheck;
            }
            set
            {
                this._errorCheck = value;
            }
        }

		/// <summary>
		/// フォーカスアウト時にタブ順を修正し、入力内容を調整する
		/// </summary>
		/// <param name="e">発生したイベント データが格納されている System.EventArgs。</param>
		protected override void OnLeave(System.EventArgs e)
		{
			// Once focus has left, only the InFocus child stays a tab stop, so tabbing back in
			// lands on it. Then every box is normalized.
			base.OnLeave(e);

			//フォーカスアウトした際にタブ順を修正する
			SetTabStop(_inFocus);
			ModifyAllTextBox();
		}

		/// <summary>
		/// Entering by Tab targets the InFocus child. This override repeats the year-box enter
		/// logic in case that child's own Enter handling did not select its text.
		/// </summary>
		protected override void OnEnter(System.EventArgs e)
		{
            base.OnEnter(e);
            // When the era-year box got focus, its text is selected and "元" is shown as "1" for
            // editing.
            if (this.textBox_Year.Visible && this.ActiveControl == this.textBox_Year)
            {
                this.YearTextBox_Enter(this.textBox_Year, e);
            }
            // With the four-digit year box shown, it is made a tab stop and its text selected when
            // InFocus asks for the year.
            if(this.InFocus == SSInputDateInFocusControl.YearControl && this.textBox_SeiYear.Visible)
            {
                this.textBox_SeiYear.TabStop = true;
                this.YearTextBox_Enter(this.textBox_SeiYear, e);
            }
		}

        /// <summary>
        /// Validating イベントを発生させます。
        /// </summary>
        /// <param name="e">発生したイベント データが格納されている System.EventArgs。取消可能。</param>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            // Disabled or DisplayOnly controls are never held. Each ErrorCheck value cancels under
            // a different condition, and any value not listed here performs no check.
            if (this.Enabled && this.DisplayOnly == false)
            {
                switch (this._errorCheck)
                {
                    case SSInputDateErrorCheck.InvalidDate:
                        // InvalidDate holds focus for any invalid input, including a fully empty
                        // control.
                        if (this.IsValid() == false)
                        {
                            e.Cancel = true;
                        }
                        break;
                    case SSInputDateErrorCheck.InvalidButEmpty:
                        // InvalidButEmpty lets an empty control go but holds any partly or wrongly
                        // filled one.
                        if (this.IsValid() == false && this.IsEmpty() == false)
                        {
                            e.Cancel = true;
                        }
                        break;
                    case SSInputDateErrorCheck.InvalidButHasEmpty:
                        // InvalidButHasEmpty lets the nested helper decide. It accepts partial
                        // input as long as some completion of the missing parts is a valid date.
                        SSInputDate.InputDateValidation.OnInputDateValidating(this, e);
                        break;
                }
            }
            // Validating subscribers of this control are not called when the input check has
            // already cancelled.
            if (e.Cancel == false)
            {
                base.OnValidating(e);
            }
        }

        /// <summary>
        /// 内部コントロールのTextを調整する
        /// </summary>
        private void ModifyAllTextBox()
        {
            // Only children that are SSTextBox are normalized. The combo and the labels are
            // skipped.
            foreach (Control c in this.Controls)
            {
                if (c is SSTextBox)
                {
                    this.AdjustString(c as SSTextBox);
                }
            }
        }

		/// <summary>
		/// 内部の項目をリセットする
		/// </summary>
		public void Clear()
		{
			//再計算回避のため一時使用
			this._inDateSet = true;

            // With BlankList the blank entry is selected; otherwise the first list entry is, so
            // Clear also resets the era.
            if (this.BlankList) {
                this.comboBox_Gengou.SelectBlank();
            }
            else {
                this.comboBox_Gengou.SelectedIndex = 0;
            }

			// These Clear calls fire TextChanged and DataIntChanged, but _inDateSet keeps them
			// from raising change events.
			this.textBox_Year.Clear();
            this.textBox_SeiYear.Clear();
			this.textBox_Month.Clear();
			this.textBox_Day.Clear();

			// Visibility depends on the era selection just made, so ReFormat must run before
			// RecalcLayout measures widths.
			this.ReFormat();
			this.RecalcLayout();

			//再計算回避解除、値変更イベント発生
			this._inDateSet = false;
			// Raises the events only if the value really differs from the one before Clear.
			this.OnSeirekiIntChanged(EventArgs.Empty);
		}

        /// <summary>
        /// 年月日の項目をクリアする
        /// </summary>
        public void ClearNengappi()
        {
            //再計算回避のため一時使用
            this._inDateSet = true;

            // Unlike Clear, the era selection and the layout are left untouched.
            this.textBox_Year.Clear();
            this.textBox_Month.Clear();
            this.textBox_Day.Clear();
            this.textBox_SeiYear.Clear();

            //再計算回避解除、値変更イベント発生
            this._inDateSet = false;
            // One event for the whole clear, again only if the value changed.
            this.OnSeirekiIntChanged(EventArgs.Empty);
        }

		/// <summary>
		/// 空かどうかを調べる
		/// </summary>
		/// <returns>
		/// true:表示上空になっている
		/// false:空ではない内容が入っている
		/// </returns>
		public bool IsEmpty()
		{
            // The four-digit year box counts only while the combo's Gregorian entry is active.
            // Otherwise its leftover text is ignored.
            if (this.SeiWaExchange && this.IsSeiWaSelected())
            {
                if (this.IsYearNeeded() && this.textBox_SeiYear.Text != "") { return false; }
            }
            // textBox_Year is checked in every mode that needs a year, and "元" counts as content.
            if (this.IsYearNeeded() && this.textBox_Year.Text != "") { return false; }
            if (this.IsMonthNeeded() && false == this.textBox_Month.IsEmpty()) { return false; }
            if (this.IsDayNeeded() && false == this.textBox_Day.IsEmpty()) { return false; }

			// True also in MMDD when both month and day are empty.
			return true;
		}

		/// <summary>
		/// Flags for which parts (era, year, month, day) are shown as labels instead of editable
		/// boxes. The setter reformats, relays out and recomputes tab stops, because a read-only
		/// part cannot take focus.
		/// </summary>
		[Category("動作")]
		[Description("指定した項目を「表示のみ」とします。")]
		[DefaultValue(typeof(SSInputDateReadOnlyEdit), "None")]
		[Browsable(true)]
		public SSInputDateReadOnlyEdit ReadOnlyEdits
		{
			get
			{
				return _readOnlyEdits;
			}
			set
			{
				_readOnlyEdits = value;
				ReFormat();
				RecalcLayout();

				SetTabStop(_inFocus);
			}
		}

		/// <summary>
		/// Starts at the enum's default value. It is changed only through ReadOnlyEdits.
		/// </summary>
		private SSInputDateReadOnlyEdit _readOnlyEdits;

		/// <summary>
		/// タブストップの状態を入力モードに即したものに設定する
		/// </summary>
		/// <param name="ifc">設定する入力モード</param>
		private void SetTabStop(SSInputDateInFocusControl ifc)
		{
			// Makes only the chosen child a tab stop, so tabbing into the control lands there. If
			// that child cannot be selected, every child becomes a tab stop instead, so the
			// control is not left with no tab target.
			switch (ifc)
			{
				case SSInputDateInFocusControl.NengouControl:
					// CanSelect is false for hidden or disabled children, for example when the era
					// is read-only or NengoVisible is off.
					if (this.comboBox_Gengou.CanSelect)
					{
						this.SetTabStop(comboBox_Gengou);
					}
					else
					{
						//タブフォーカスできるコントロールが一つもなくなるので
						//タブフォーカスを戻してしまう
						RestoreTabStop();
					}
					break;
				case SSInputDateInFocusControl.YearControl:
                    // For the year, whichever of the two year boxes can be selected is used,
                    // textBox_Year first.
                    if (this.textBox_Year.CanSelect)
					{
						this.SetTabStop(textBox_Year);
					}
                    else if (this.textBox_SeiYear.CanSelect)
                    {
                        this.SetTabStop(textBox_SeiYear);
                    }
					else
					{
						//タブフォーカスできるコントロールが一つもなくなるので
						//タブフォーカスを戻してしまう
						RestoreTabStop();
					}
					break;
				case SSInputDateInFocusControl.MonthControl:
					if (this.textBox_Month.CanSelect)
					{
						this.SetTabStop(textBox_Month);
					}
					else
					{
						//タブフォーカスできるコントロールが一つもなくなるので
						//タブフォーカスを戻してしまう
						RestoreTabStop();
					}
					break;
				case SSInputDateInFocusControl.DayControl:
					if (this.textBox_Day.CanSelect)
					{
						this.SetTabStop(textBox_Day);
					}
					else
					{
						//タブフォーカスできるコントロールが一つもなくなるので
						//タブフォーカスを戻してしまう
						RestoreTabStop();
					}
					break;
				default:
					// Any other InFocus value leaves all children as tab stops.
					RestoreTabStop();
					break;
			}
		}

		/// <summary>
		/// 内部の指定したコントロールにタブフォーカスを設定する
		/// </summary>
		/// <param name="ctrl">タブフォーカスを設定するコントロール</param>
		private void SetTabStop(Control ctrl)
		{
			// Clears every child first, so exactly one child is a tab stop afterwards.
			foreach (Control c in this.Controls)
			{
				c.TabStop = false;
			}

			//フォーカスを受け取るべきコントロールのTabStopをtrueにする
			ctrl.TabStop = true;
		}

		/// <summary>
		/// 内部コントロールのタブフォーカスを復元する
		/// </summary>
		private void RestoreTabStop()
		{
			// Used on fallback and from InnerCtrl_Enter, so Tab can move through all the children
			// while focus is inside.
			foreach (Control c in this.Controls)
			{
				c.TabStop = true;
			}
		}
		
		#endregion

		#region 日付の文字列取得

		/// <summary>
		/// 有効な日付かどうか調べる
		/// </summary>
		/// <returns>true:有効日、false:無効日</returns>
		public bool IsValid()
		{
			// Same as GetStatus with full year, month and day checks returning SUCCESS. An empty
			// control is invalid.
			return (this.GetStatus() == SSInputDateError.SUCCESS);
		}

		/// <summary>
		/// 入力情報から基本日付クラスを作成して、妥当性をチェックした結果を返却する
		/// </summary>
		/// <returns></returns>
		public SSInputDateError GetStatus()
		{
			// Checks the year, month and day.
			return GetStatus(SSDateCheckItems.YearMonthDay);
		}

		/// <summary>
		/// チェック内容を指定して、入力情報から基本日付クラスを作成した結果を返却する
		/// </summary>
		/// <param name="checkOption">日付妥当性チェックで追加する日付の妥当性引数</param>
		/// <returns></returns>
		public SSInputDateError GetStatus(SSDateCheckItems checkOption)
		{
			// 元号の存在チェック
			bool nengoCheck = true;
			// Every IsWareki path leaves nengoCheck true, so the year is always checked there.
			if (IsWareki())
			{
				if (this.IsSeiWaSelected())
				{
					nengoCheck = true;
					// GetSeiYear returns 0 below four characters, so for example "999" becomes
					// "0", whose length of 1 gives YY.
					int year4Length = this.GetSeiYear();
					//西暦が4桁でない場合は不当な値
					if (year4Length.ToString().Length != 4)
					{
						return SSInputDateError.YY;
					}
				}
				else
				{
					nengoCheck = true;
					//名前検索で見つからない場合は不当な値
					if (null == SSEraData.GetNengoDataByStrID(((SSWarekiComboBox)this.comboBox_Gengou).GetSelectedEraSymbol()))
					{
						return SSInputDateError.YY;
					}
				}
            }
			else
			{
				// In MMDD no year is checked, and the current year is used for the date built
				// below.
				nengoCheck = this.IsYearNeeded();
				//西暦が4桁でない場合は不当な値
				if (nengoCheck && this.GetYear().ToString().Length != 4)
				{
					return SSInputDateError.YY;
				}
			}
			//月日のチェックをするかどうか判定
			bool needMonthCheck = checkOption != SSDateCheckItems.None && IsMonthNeeded();
			bool needDayCheck = checkOption == SSDateCheckItems.YearMonthDay && IsDayNeeded();

			//日付妥当性チェック
			SSDate date;
			// The date is built the same way as the Date getter, except that MMDD uses the current
			// year. So 02/29 passes only in a leap year.
			if (this.IsWareki())
			{
				if (this.IsSeiWaSelected())
				{
					date = CreateSeirekiDate(this.GetSeiYear(), this.GetMonth(), this.GetDay());
				}
				else
				{
					date = CreateWarekiDate(((SSWarekiComboBox)this.comboBox_Gengou).GetSelectedEraSymbol(), this.GetYear(), this.GetMonth(), this.GetDay());
				}
			}
			else
			{
				//年を入力しない場合、年は今の年にしておく
				date = new SSDate(nengoCheck ? this.GetYear() : DateTime.Now.Year, this.GetMonth(), this.GetDay());
			}
			//チェックを行う
			if (nengoCheck && !date.IsValid(SSDateCheckItems.None)) { return SSInputDateError.YY; }
			// Errors are reported in year, month, day order, so a bad year hides a bad month.
			if (needMonthCheck && !date.IsValid(SSDateCheckItems.Month)) { return SSInputDateError.MM; }
			if (needDayCheck && !date.IsValid(SSDateCheckItems.YearMonthDay)) { return SSInputDateError.DD; }

			//すべて問題なかったので有効な値として扱う
			return SSInputDateError.SUCCESS;
		}

		/// <summary>
		/// 年月日の入力情報から基本日付クラスを作成して、妥当性をチェックした結果を返却する
		/// </summary>
		/// <returns></returns>
		protected SSInputDateError CheckInput_Seireki(SSDateCheckItems checkOption)
		{
			//年はワーク領域確保のために作るので、今の年にしておく
			SSDate date = new SSDate((int)DateTime.Now.Year, 1, 1);

			//年の長さチェック
			if (this.IsYearNeeded())
			{
				// Builds the date step by step: January 1 of the typed year, then the typed month
				// on day 1, then the typed day. Each error points at the first part that breaks.
				if (this.GetYear().ToString().Length != 4)
				{
					return SSInputDateError.YY;
				}
				// A year that is not four digits has already returned YY, so this date uses the
				// typed year.
				date = new SSDate((int)this.GetYear(), date.Month, date.Day);

				if (!date.IsValid())
				{
					return SSInputDateError.YY;
				}
			}
			//月の範囲チェック
			if (checkOption != SSDateCheckItems.None && IsMonthNeeded())
			{
				// Day 1 is kept here, so only the month decides this check.
				date = new SSDate((int)date.Year, (int)this.GetMonth(), date.Day);
				if(!date.IsValid())
				{
					return SSInputDateError.MM;
				}
			}
			//日の範囲チェック
			if (checkOption == SSDateCheckItems.YearMonthDay && IsDayNeeded())
			{
				// The year and month are already checked, so a failure here is put down to the
				// day.
				date = new SSDate((int)date.Year, (int)date.Month, (int)this.GetDay());
				if (!date.IsValid())
				{
					return SSInputDateError.DD;
				}
			}
			return SSInputDateError.SUCCESS;
		}

		/// <summary>
		/// 和暦用の年月日の入力情報から基本日付クラスを作成して、妥当性をチェックした結果を返却する
		/// </summary>
		/// <returns></returns>
		protected SSInputDateError CheckInput_Wareki(SSDateCheckItems checkOption)
		{
			// Checks the year against the era's first and last dates, then the month 1–12 within
			// those limits, then the full date.
			SSDate date;

			//最小と最大の年号情報を集める
			SSDate nengoStart = null;
			SSDate nengoEnd = null;
			// Finds the era whose StrID equals the selected symbol. The era at index i-1 is
			// treated as the one that follows era i.
			for (int i = 0; i < SSEraData.NengoListCount(); i++)
			{
				if (SSEraData.GetEra(i).StrID == ((SSWarekiComboBox)this.comboBox_Gengou).GetSelectedEraSymbol())
				{
					nengoStart = new SSDate(SSEraData.GetEra(i).StartYMD);
					if (i == 0)
					{
						// Index 0 is given the open-ended end date 9999/99/99.
						nengoEnd = new SSDate(9999, 99, 99);
					}
					else
					{
						nengoEnd = new SSDate(SSEraData.GetEra(i - 1).StartYMD);
						// An era ends the day before the next one starts.
						nengoEnd = nengoEnd.AddDays(-1);
					}
					break;
				}
			}
			if (nengoStart == null)
			{
				// No matching era (including the blank entry) is a year error.
				return SSInputDateError.YY;
			}
			//年の範囲チェック（年号の期間内に入っていないといけない）
			if (this.GetYear() < nengoStart.WarekiYear || nengoEnd.WarekiYear < this.GetYear())
			{
				// Both limits are compared in era-relative years. A year past the era's last year
				// fails even if the month would fit.
				return SSInputDateError.YY;
			}
			//和暦設定
			date = this.CreateWarekiDate(((SSWarekiComboBox)this.comboBox_Gengou).GetSelectedEraSymbol(), (int)this.GetYear(), 1, 1);

			//月の範囲チェック
			if (checkOption != SSDateCheckItems.None && IsMonthNeeded())
			{
				int month = this.GetMonth();
				if (month < 1 || month > 12)
				{
					return SSInputDateError.MM;
				}
				//上限と下限ぎりぎりのチェック
				if (this.GetYear() == nengoStart.WarekiYear && month < nengoStart.Month)
				{
					return SSInputDateError.MM;
				}
				if (this.GetYear() == nengoEnd.WarekiYear && month > nengoEnd.Month)
				{
					return SSInputDateError.MM;
				}
				//タイプミスしていたら月を修正
				date = CreateWarekiDate(date.EraSymbol, date.WarekiYear, month, 1);
			}
			//日の範囲チェック
			if (checkOption == SSDateCheckItems.YearMonthDay && IsDayNeeded())
			{
				//タイプミスしていたら日を修正
				date = CreateWarekiDate(date.EraSymbol, date.WarekiYear, date.Month, this.GetDay());
				// Only the final full date is checked for the day, so February 30 fails here.
				if (!date.IsValid())
				{
					return SSInputDateError.DD;
				}
			}

			return SSInputDateError.SUCCESS;
		}

		#endregion

		#region 日付情報の取得/設定

		/// <summary>
		/// 表示モードを取得・設定する
		/// </summary>
        [Description("表示モードを取得または設定します。")]
        [DefaultValue(SSInputDateMode.GGGYYMMDD)]
		[Category("動作")]
		public SSInputDateMode Mode
		{
			get
			{
				return _mode;
			}
			set
			{
				// The current date is carried across to the new mode if an era year is present or
				// the year part passes GetStatus.
				SSDate oldDate = null;
				bool needRecalc = false;
				if ((IsWareki() && GetYear() != 0) || GetStatus(SSDateCheckItems.None) != SSInputDateError.YY)
				{
					needRecalc = true;
					oldDate = Date;
				}

				// The mode is switched before reformatting, so ReFormat and RecalcLayout already
				// use the new field set.
				_mode = value;

				ReFormat();
				RecalcLayout();
				// Writing the old date back shows the same day in the new mode's notation, for
				// example as an era year after a four-digit year.
				if (needRecalc) Date = oldDate;

				//西暦から和暦に変えた場合はおかしな値が残るので直す
				if (IsWareki() && this.textBox_Year.Text.Length > 2)
				{
					// A year longer than two characters, left over from a four-digit mode, has no
					// meaning as an era year and is cleared.
					this.textBox_Year.Clear();
				}

				// Normalizes leading zeros and "元" after the switch.
				ModifyAllTextBox();
			}
		}

		/// <summary>
		/// 元年の使用の可&不可を取得・設定する
		/// </summary>
		/// <remarks>
		/// falseの場合は入力欄に元年と入力された場合は１を返す
		/// trueの場合は入力欄に「1」年と入力された場合は元年を返す
		/// </remarks>
        [Category("表示")]
        [Description("和暦入力時に1年の表示を元年にするかを取得または設定します。")]
        [DefaultValue(true)]
        public bool GanEnabled
		{
			// Only the resting display changes. GetYear reads "元" as 1 either way.
			get
			{
				return _ganEnabled;
			}
			set
			{
				this._ganEnabled = value;
				if (this.IsWareki())
				{
					// Outside the IsWareki modes the setting only takes effect at the next mode
					// change or reformat.
					this.ChangeGanAnd1(!_ganEnabled);
				}
			}
		}

		/// <summary>
		/// 内部のテキストボックスなどから詳細情報を取得して、和暦の場合は西暦に直して日付情報として返す
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SSDate Date
		{
			get
			{
				// In the IsWareki modes the year box used depends on the combo: the four-digit box
				// for the Gregorian entry, and otherwise the era year combined with the era
				// symbol.
				if (this.IsWareki())
				{
					if (this.IsSeiWaSelected())
					{
						// A four-digit year box with fewer than 1000 gives the empty SSDate(0),
						// not a partial date.
						return CreateSeirekiDate(this.GetSeiYear(), this.GetMonth(), this.GetDay());
					}
					else
					{
						return CreateWarekiDate(((SSWarekiComboBox)this.comboBox_Gengou).GetSelectedEraSymbol(), (int)this.GetYear(), this.GetMonth(), this.GetDay());
					}
				}
				else
				{
					if (this.IsYearNeeded())
					{
						// Non-era modes build the SSDate straight from the year, month and day.
						// Missing parts are 0.
						return new SSDate((int)this.GetYear(), this.GetMonth(), this.GetDay());
					}
					else
					{
						// In MMDD the getter returns SSDate(0) without reading the month and day
						// boxes.
						return new SSDate((int)0);
					}
				}
			}
			set
			{
				// Marks a batch so the many text changes below raise no events until the end.
				this._inDateSet = true;
				
				if(this.IsWareki())
				{
					// A Kan-mode value is rebuilt from its Date integer before its era parts are
					// read.
					if (SSDateMode.Kan == value.DateMode)
					{
						value = new SSDate(value.Date);
					}
					// With the combo on its Gregorian entry the selection is kept. Otherwise the
					// combo follows the value's era.
					if (this.IsSeiWaSelected() == false)
					{
						((SSWarekiComboBox)this.comboBox_Gengou).SelectItem(value.EraSymbol);
					}
					// Both year boxes are filled (era year and full year), so switching the combo
					// between eras and the Gregorian entry still shows a year.
					this.textBox_Year.Text = value.WarekiYear.ToString();
					this.textBox_SeiYear.Text = value.Year.ToString();
					this.ChangeGanAnd1(!_ganEnabled);
				}
				else
				{
					this.textBox_Year.Text = value.Year.ToString();
                    this.textBox_SeiYear.Text = value.Year.ToString();
				}
				// Month and day are written with SetValue in every mode, even where the box is
				// hidden.
				this.textBox_Month.SetValue((int)value.Month);
				this.textBox_Day.SetValue((int)value.Day);

				// Normalizes after writing. A zero part, as in SSDate(0), empties its box, so an
				// empty date clears the display.
				this.ModifyAllTextBox();	//新しい値を設定してから、サイズ調整する

				this.ReFormat();
				this.RecalcLayout();
		
				// The batch ends before the event call, so OnSeirekiIntChanged compares with the
				// value from before the set.
				this._inDateSet = false;
				this.OnSeirekiIntChanged(EventArgs.Empty);
			}
		}

        /// <summary>
        /// 引数で指定した西暦の入力値を基本日付クラスに変換する
        /// </summary>
        /// <param name="year">入力された西暦</param>
        /// <param name="month">入力された月</param>
        /// <param name="day">入力された日</param>
        /// <returns></returns>
        private SSDate CreateSeirekiDate(int year, int month, int day)
        {
            // Years under 1000 give the empty SSDate(0), matching GetSeiYear's rule that fewer
            // than four characters mean no year.
            if (year < 1000)
            {
                return new SSDate(0);
            }
            else
            {
                return new SSDate(year, month, day);
            }
        }

		/// <summary>
		/// 内部のテキストボックスなどから詳細情報を取得して、西暦に直して８桁の整数で返す
		/// </summary>
        [Category("動作")]
        [DefaultValue("")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
		public int SeirekiInt
		{
			get
			{
				try
				{
					// Outside the IsWareki modes the year text must be exactly four characters and
					// must not start with "0". Otherwise, for example with "0999" or "99", the
					// value is that of the empty SSDate(0).
					if (false == IsWareki() && (this.textBox_Year.Text.Length != 4 || this.textBox_Year.Text.StartsWith("0")))
						return new SSDate(0).Date;
					else
						return Date.Date;
				}
				catch
				{
					// Any exception while reading Date, such as a parse failure, also gives the
					// empty value.
					return new SSDate(0).Date;
				}
			}
			set
			{
				try
				{
					// A value SSDate cannot take becomes an empty date instead of an exception.
					SSDate date = new SSDate(value);
					Date = date;
				}
				catch
				{
					Date = new SSDate(0);
				}
			}
		}

        [Category("動作")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
		public DateTime DateTime
		{
			get
			{
				// Whether this throws depends on SSDate.DateTime. OnDateTimeChanged catches any
				// exception before raising its event.
				return Date.DateTime;
			}
			set
			{
				//DateTime型から変換可能かチェック
				try
				{
					// A DateTime SSDate cannot represent clears the control.
					SSDate date = new SSDate(value);
					//OKなら保存
					this.Date = date;
				}
				catch
				{
					this.Clear();
				}
			}
		}

        [Category("動作")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		public DateTime? NullableDateTime
		{
			get
			{
				// Null for invalid input and for an empty control, so binding sees null rather
				// than a partial date.
				if (IsValid())
				{
					return DateTime;
				}
				else
				{
					return null;
				}
			}
			set
			{
				// Null clears everything, including the era selection.
				if (value != null)
				{
					this.DateTime = (DateTime)value;
				}
				else
				{
					this.Clear();
				}
			}
		}
		#endregion

		#region 年号プロパティ

		/// <summary>
		/// 和暦入力時の開始年号を取得・設定する
		/// </summary>
        [Category("動作")]
        [Description("和暦入力時の開始年号を取得または設定します。")]
        [DefaultValue("1")]
        public string ShowEra
        {
            // Passed straight through to the era combo box.
            get { return ((SSWarekiComboBox)this.comboBox_Gengou).ShowEra; }
            set 
            {
                ((SSWarekiComboBox)this.comboBox_Gengou).ShowEra = value; 
                // At design time the default era is selected again after the list option changes.
                // At run time OnLoad does this.
                if (this.IsDesignMode()) {
                    this.DefaultEra = this._defaultEra;
                }
            }
        }

        /// <summary>
        /// コンボボックスのリストに空リストを追加するかどうか
        /// </summary>
        [Category("動作")]
        [Description("コンボボックスのリストに空リストを追加します。")]
        [DefaultValue(false)]
        public bool BlankList
        {
            // Passed straight through, with the same design-time reselection as ShowEra.
            get { return ((SSWarekiComboBox)this.comboBox_Gengou).BlankList; }
            set 
            {
                ((SSWarekiComboBox)this.comboBox_Gengou).BlankList = value;
                if (this.IsDesignMode())
                {
                    this.DefaultEra = this._defaultEra;
                }
            }
        }

        /// <summary>
        /// 和暦をコンボボックスに表示する順序を古い順にするかを指定する
        /// </summary>
        [Category("動作")]
        [Description("コンボボックスのリストの並び順を古い順にするかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool NengoSortUp
        {
            // Passed straight through, with the same design-time reselection.
            get { return ((SSWarekiComboBox)this.comboBox_Gengou).NengoSortUp; }
            set 
            { 
                ((SSWarekiComboBox)this.comboBox_Gengou).NengoSortUp = value;
                if (this.IsDesignMode()) {
                    this.DefaultEra = this._defaultEra;
                }
            }
        }

		#endregion

		#region 表示値プロパティ

		/// <summary>
		/// ラベルとテキストボックスの間隔を取得・設定する
		/// </summary>
        [Category("表示")]
        [Description("内部で表示するラベルとテキストボックスの間隔を取得または設定します。")]
        [DefaultValue(4)]
        public int LabelMargin
        {
            get
            {
                return _labelMargin;
            }
            set
            {
                // Used after every text box and label in RecalcControl, and subtracted once from
                // the total width.
                _labelMargin = value;
                RecalcLayout();
            }
        }

		/// <summary>
		/// 年ラベルの文字列を取得・設定する
		/// </summary>
        [Category("表示")]
        [Description("年のラベルに表示する文字列を取得または設定します。")]
        [Localizable(true)]
        [DefaultValue("年")]
        public string YearText
		{
			get
			{
				return this.ssLabel_Year.Text;
			}
			set
			{
				// The label sizes itself, and RecalcLayout moves the following controls to fit the
				// new width.
				this.ssLabel_Year.Text = value;
				this.RecalcLayout();
			}
		}

		/// <summary>
		/// 月ラベルの文字列を取得・設定する
		/// </summary>
        [Category("表示")]
        [Description("月のラベルに表示する文字列を取得または設定します。")]
        [Localizable(true)]
        [DefaultValue("月")]
        public string MonthText
		{
			get
			{
				return this.ssLabel_Month.Text;
			}
			set
			{
				// Same as YearText for the month unit label.
				this.ssLabel_Month.Text = value;
				this.RecalcLayout();
			}
		}

		/// <summary>
		/// 日ラベルの文字列を取得・設定する
		/// </summary>
        [Category("表示")]
        [Description("日のラベルに表示する文字列を取得または設定します。")]
        [Localizable(true)]
        [DefaultValue("日")]
        public string DayText
		{
			get
			{
				return this.ssLabel_Day.Text;
			}
			set
			{
				// Same as YearText for the day unit label.
				this.ssLabel_Day.Text = value;
				this.RecalcLayout();
			}
		}

        [Category("表示")]
        [Description("年号のコンボボックスを表示するかどうかを示す値を取得または設定します。")]
        [DefaultValue(true)]
        public bool NengoVisible
        {
            get
            {
                return _DispNengo;
            }
            set
            {
                // ReFormat updates the combo and label visibility, and RecalcLayout closes or
                // opens the space they take.
                _DispNengo = value;
                this.ReFormat();
                this.RecalcLayout();
            }
        }


		/// <summary>
		/// BorderStyle を取得または設定する
		/// </summary>
		/// <remarks>年号、年月日テキストボックスに有効。</remarks>
        [Category("表示")]
        [DefaultValue(BorderStyle.Fixed3D)]
        [Description("テキストボックスの BorderStyle を設定します。")]
        public BorderStyle InnerBorderStyle
		{
			get
			{
				return _InnerBorderStyle;
			}
			set
			{
				// Applied to visible text boxes during RecalcControl.
				_InnerBorderStyle = value;
                RecalcLayout();
			}
		}

		/// <summary>
		/// 年号、年月日テキストボックスの BackColor を設定する
		/// </summary>
		/// <remarks>EmptyならComboBox.BackColorを返却、setしたら内部コントロールの背景色を変更する</remarks>
        [Category("表示")]
        [Description("年号コンボボックスとテキストボックスの BackColor を設定します。")]
        public Color InnerBackColor
		{
			get
			{
				// Reports the combo's color until a color is set explicitly.
				return _InnerBackColor.IsEmpty ? this.comboBox_Gengou.BackColor : _InnerBackColor;
			}
			set
			{
				this._InnerBackColor = value;
                // Applied to the combo and the four text boxes, not to the labels.
                this.ChangeInnerControlBackColor(value);
			}
		}

		/// <summary>
		/// 色を変更したかどうか
		/// </summary>
		/// <returns>true:色を変更した、false:色を変更していない</returns>
		private bool ShouldSerializeInnerBackColor()
		{
			// Used by the designer to write InnerBackColor only when it was set.
			return !this._InnerBackColor.IsEmpty;
		}

		/// <summary>
		/// 色を戻す
		/// </summary>
		private void ResetInnerBackColor()
		{
			// Going back to Color.Empty makes the getter report the combo's color again.
			this.InnerBackColor = Color.Empty;
		}

		/// <summary>
		/// 年号、年月日テキストボックスの ForeColor を設定する
		/// </summary>
		/// <remarks>EmptyならComboBox.ForeColorを返却、setしたら内部コントロールの前景色を変更する</remarks>
        [Category("表示")]
        [Description("年号コンボボックスとテキストボックスの ForeColor を設定します。")]
        public Color InnerForeColor
		{
			get
			{
				// Reports the combo's color until a color is set explicitly.
				return _InnerForeColor.IsEmpty ? this.comboBox_Gengou.ForeColor : _InnerForeColor;
			}
			set
			{
				this._InnerForeColor = value;
                // Applied to the same five children as InnerBackColor.
                this.ChangeInnerControlForeColor(value);
			}
		}

		/// <summary>
		/// 色を変更したかどうか
		/// </summary>
		/// <returns>true:色を変更した、false:色を変更していない</returns>
		private bool ShouldSerializeInnerForeColor()
		{
			// Designer serialization check, as for InnerBackColor.
			return !this._InnerForeColor.IsEmpty;
		}

		/// <summary>
		/// 色を戻す
		/// </summary>
		private void ResetInnerForeColor()
		{
			// Reverts to following the combo's ForeColor.
			this.InnerForeColor = Color.Empty;
		}

		/// <summary>
		/// 初期値の和暦元号を表す文字列を取得・設定する
		/// </summary>
        [Category("動作")]
        [Description("年号の初期値を設定します。")]
        [DefaultValue("")]
        [Bindable(true)]
		public string DefaultEra
		{
			get
			{
				return this._defaultEra;
			}
			set
			{
				// Stored before the combo is touched, so OnLoad and the design-time setters can
				// reapply it later.
				this._defaultEra = value;
				SSDate oldDate = null;
				// Only a valid date is kept. A partial input is left in the boxes under the newly
				// selected era.
				if (this.IsValid())
				{
					oldDate = this.Date;
				}

				if("" == value)
				{
					this.comboBox_Gengou.SelectedIndex = 0;
				}
				else
				{
					((SSWarekiComboBox)this.comboBox_Gengou).SelectItem(this._defaultEra);
				}
				this.ReFormat();
				this.RecalcLayout();
				// Restoring a valid date reselects that date's own era in the IsWareki modes. So
				// the new default era only shows on an empty or invalid control.
				if(oldDate != null) this.Date = oldDate;
			}
		}

		/// <summary>
		/// 年号入力で「西暦」を選択可能にするかどうかを取得・設定する
		/// </summary>
        [Category("動作")]
        [Description("年号入力で「西暦」を選択可能にするかどうかを設定します")]
        [DefaultValue(false)]
        [Browsable(true)]
        public bool SeiWaExchange
        {
            get
            {
                return ((SSWarekiComboBox)comboBox_Gengou).SeiWaExchange;
            }
            set
            {
                // An unchanged value returns early, so no reselection or tab-stop work happens.
                if (((SSWarekiComboBox)comboBox_Gengou).SeiWaExchange == value) return;

                ((SSWarekiComboBox)comboBox_Gengou).SeiWaExchange = value;

                if (this.IsDesignMode())
                    this.DefaultEra = this._defaultEra;

                // Tab stops are recomputed after the list option changes.
                this.SetTabStop(this._inFocus);
            }
        }

        private bool IsSeiWaSelected()
        {
            // False whenever the exchange option is off, even if an item labelled "西暦" exists.
            if (!this.SeiWaExchange)
                return false;
            else
            {
                // Any selected item that is not an SSWarekiComboBoxItem, or no selection at all,
                // counts as not Gregorian.
                var listItem = this.comboBox_Gengou.SelectedItem as SSWarekiComboBoxItem;

                if (listItem == null)
                    return false;
                else
                    return listItem.NengoInfo.GouLong == "西暦";
            }
        }

        /// <summary>
        /// The combo item selected when focus entered the combo. It is set in InnerCtrl_Enter and
        /// compared in comboBox_Gengou_Leave.
        /// </summary>
        private SSWarekiComboBoxItem _enterWarekiItem = null;

        private void comboBox_Gengou_Leave(object sender, EventArgs e)
        {
            // With no typed selection nothing is cleared and no event is raised.
            var leaveWarekiItem = this.comboBox_Gengou.SelectedItem as SSWarekiComboBoxItem;

            if (leaveWarekiItem == null)
                return;

            //元号変更でTABから入って西暦年号に変わる場合対応
            if (this._enterWarekiItem == null
                || (this._enterWarekiItem.NengoInfo.GouLong != leaveWarekiItem.NengoInfo.GouLong
                && (this._enterWarekiItem.NengoInfo.GouLong == "西暦" || leaveWarekiItem.NengoInfo.GouLong == "西暦")
                )
                )
            {
                this.textBox_Year.Clear();
                this.textBox_SeiYear.Clear();

                // The Gregorian switch changes which year box is shown, so visibility and layout
                // are recomputed.
                this.ReFormat();
                this.RecalcLayout();
            }

            // Raised every time the combo loses focus, but it only fires when SeirekiInt really
            // changed.
            this.OnSeirekiIntChanged(EventArgs.Empty);
        }

        /// <summary>
        /// 年号「西暦」を表示データ上先頭に表示するかの設定確認と設定
        /// </summary>
        [Category("動作")]
        [Description("年号「西暦」を項目の先頭に表示するかどうかを設定します。")]
        [DefaultValue(false)]
        [Browsable(true)]
        public bool SeirekiTop
        {
            // Passed straight through to the combo.
            get { return ((SSWarekiComboBox)comboBox_Gengou).SeirekiTop; }
            set
            { 
                // An unchanged value returns early, like SeiWaExchange.
                if(((SSWarekiComboBox)comboBox_Gengou).SeirekiTop == value) return;

                ((SSWarekiComboBox)comboBox_Gengou).SeirekiTop = value;

                if (this.IsDesignMode())
                    this.DefaultEra = this._defaultEra;

                this.SetTabStop(this._inFocus);
            }
        }

        /// <summary>
        /// デザイン モードで実行中かどうかを示す値を取得します。
        /// </summary>
        /// <returns>コントロールがデザイン モード中の場合は、true。それ以外の場合は false。</returns>
        private bool IsDesignMode()
        {
            // DesignMode can be false for controls that are not sited directly, so a process-name
            // test follows.
            if (this.DesignMode)
            {
                return true;
            }
            // The Process object is disposed by the using block once the name is read.
            using (System.Diagnostics.Process currentProcess = 
                   System.Diagnostics.Process.GetCurrentProcess())
            {
                // The name is compared with "devenv" ignoring case. Any other host process counts
                // as run time.
                return string.Equals(
                        currentProcess.ProcessName, 
                        "devenv", 
                        System.StringComparison.OrdinalIgnoreCase
                        );
            }
        }

        #endregion

        #region Validating

        /// <summary>
        /// Decides, for ErrorCheck InvalidButHasEmpty, whether the filled parts can still be
        /// completed into a valid date. Missing parts are left open instead of counting as errors.
        /// </summary>
        static class InputDateValidation
        {
            public static void OnInputDateValidating(object sender, System.ComponentModel.CancelEventArgs e)
            {
                // Anything other than an SSInputDate is ignored and focus is allowed to leave.
                SSInputDate self = sender as SSInputDate;
                if (null == self)
                {
                    return;
                }

                string japaneseEra;
                int? japaneseYear;
                // The era year is only available in the IsWareki modes while the combo is not on
                // its Gregorian entry.
                GetJapaneseEraAndYear(self, out japaneseEra, out japaneseYear);

                int? gregorianYear = GetGregorianYear(self);

                int? month = GetMonth(self);
                int? day = GetDay(self);

                // A month outside 1–12 or a day outside 1–31 cancels at once, whatever the year.
                if (month.HasValue && (month < 1 || 12 < month))
                {
                    e.Cancel = true;
                    return;
                }
                if (day.HasValue && (day < 1 || 31 < day))
                {
                    e.Cancel = true;
                    return;
                }

                // With a known era and year and full month and day, the single date is checked as
                // is.
                if (japaneseYear.HasValue && japaneseEra != null)
                {
                    if (month.HasValue && day.HasValue)
                    {
                        var s = string.Format("{0}{1:D2}{2:D2}{3:D2}", japaneseEra, japaneseYear.Value, month.Value, day.Value);
                        var date = new SSDate(s);
                        if (!date.IsValid())
                        {
                            e.Cancel = true;
                        }
                        return;
                    }
                    // Missing parts are scanned over their whole range. For example, era year 5
                    // with month 2 and no day tries days 1 to 31 of month 2 and accepts at the
                    // first valid one.
                    var monthFrom1 = month.HasValue ? month.Value : 1;
                    var monthTo12 = month.HasValue ? month.Value : 12;
                    var dayFrom1 = day.HasValue ? day.Value : 1;
                    var dayTo31 = day.HasValue ? day.Value : 31;
                    for (int j = monthFrom1; j <= monthTo12; ++j)
                    {
                        for (int x = dayFrom1; x <= dayTo31; ++x)
                        {
                            var s = string.Format("{0}{1:D2}{2:D2}{3:D2}", japaneseEra, japaneseYear.Value, month.HasValue ? month.Value : j, day.HasValue ? day.Value : x);
                            var date = new SSDate(s);
                            if (date.IsValid())
                            {
                                return;
                            }
                        }
                    }
                    // No filling of the missing parts gives a valid date within the era, so focus
                    // is held.
                    e.Cancel = true;
                    return;
                }
                // With neither month nor day, the year alone is accepted here. This includes an
                // era year that failed its own checks.
                if (!month.HasValue && !day.HasValue)
                {
                    return;
                }

                // A full Gregorian date is checked through Date as a whole.
                if (gregorianYear.HasValue && month.HasValue && day.HasValue)
                {
                    if (!self.Date.IsValid())
                    {
                        e.Cancel = true;
                    }
                    return;
                }
                // A missing year is tried from the current year through nine years later. For
                // example, 02/29 with no year is accepted if any year in that range is a leap
                // year.
                var yearFrom = gregorianYear.HasValue ? gregorianYear.Value : DateTime.Now.Year;
                var yearTo = gregorianYear.HasValue ? gregorianYear.Value : (DateTime.Now.Year + 9);
                var monthFrom = month.HasValue ? month.Value : 1;
                var monthTo = month.HasValue ? month.Value : 12;
                var dayFrom = day.HasValue ? day.Value : 1;
                var dayTo = day.HasValue ? day.Value : 31;
                // The scan stops at the first valid date, so at most 10 × 12 × 31 dates are built.
                for (int f = yearFrom; f <= yearTo; ++f)
                {
                    for (int j = monthFrom; j <= monthTo; ++j)
                    {
                        for (int x = dayFrom; x <= dayTo; ++x)
                        {
                            var date = new SSDate(f, j, x);
                            if (date.IsValid())
                            {
                                return;
                            }
                        }
                    }
                }
                // No combination in the ranges gave a valid date.
                e.Cancel = true;
            }

            static int? GetGregorianYear(SSInputDate self)
            {
                int? value = null;

                // For the four-digit year modes: a readable, non-empty Date gives its year unless
                // the check report marks the year invalid. Otherwise the raw text is parsed.
                if (self.Mode == SSInputDateMode.YYYY || self.Mode == SSInputDateMode.YYYYMM || self.Mode == SSInputDateMode.YYYYMMDD)
                {
                    SSDate date = null;
                    try { date = self.Date; }
                    catch { }
                    // Date is read again here, not the cached value, so the same getter runs
                    // twice.
                    if (date != null && !self.Date.IsEmpty)
                    {
                        var checkReport = self.Date.ExecCheckDate();
                        if (checkReport != null && checkReport.YearStatus != SSDateCheckReport.Status.Invalid)
                        {
                            value = self.Date.Year;
                        }
                    }
                    else
                    {
                        int y;
                        // Raw digits are used when Date threw or came back empty.
                        if (int.TryParse(self.YearTextBox.Text, out y))
                        {
                            value = y;
                        }
                    }
                }
                else if (
                    self.Mode == SSInputDateMode.GGGYY ||
                    self.Mode == SSInputDateMode.GGGYYMM ||
                    self.Mode == SSInputDateMode.GGGYYMMDD ||
                    self.Mode == SSInputDateMode.GGYY ||
                    self.Mode == SSInputDateMode.GGYYMM ||
                    self.Mode == SSInputDateMode.GGYYMMDD)
                {
                    // In the era modes, only the Gregorian entry (symbol " ") gives a full year.
                    // Here any non-null check report is enough.
                    if (self.SeiWaExchange && self.NengoComboBox.GetSelectedEraSymbol() == " ")
                    {
                        SSDate date = null;
                        try { date = self.Date; }
                        catch { }
                        if (date != null && !self.Date.IsEmpty)
                        {
                            var checkReport = self.Date.ExecCheckDate();
                            if (checkReport != null)
                            {
                                value = self.Date.Year;
                            }
                        }
                        else
                        {
                            int y;
                            if (int.TryParse(self.SeiYearTextBox.Text, out y))
                            {
                                value = y;
                            }
                        }
                    }
                }

                // Null means "year unknown", which makes the caller scan years instead.
                return value;
            }

            static void GetJapaneseEraAndYear(SSInputDate self, out string japaneseEra, out int? japaneseYear)
            {
                // The year is looked up first. If it is unknown, the era is not read and both
                // outputs stay null.
                japaneseYear = GetJapaneseYear(self);
                japaneseEra = null;
                if (!japaneseYear.HasValue)
                {
                    japaneseYear = null;
                    return;
                }
                if (
                    self.Mode == SSInputDateMode.GGGYY ||
                    self.Mode == SSInputDateMode.GGGYYMM ||
                    self.Mode == SSInputDateMode.GGGYYMMDD ||
                    self.Mode == SSInputDateMode.GGYY ||
                    self.Mode == SSInputDateMode.GGYYMM ||
                    self.Mode == SSInputDateMode.GGYYMMDD)
                {
                    // The era symbol is only used when the combo is not on its Gregorian entry.
                    if (!self.SeiWaExchange || (self.SeiWaExchange && self.NengoComboBox.GetSelectedEraSymbol() != " "))
                    {
                        japaneseEra = self.NengoComboBox.GetSelectedEraSymbol();
                        // A null symbol also nulls the year, which sends the caller to the
                        // Gregorian branch.
                        if (japaneseEra == null)
                        {
                            japaneseEra = null;
                            japaneseYear = null;
                        }
                    }
                }
            }

            static int? GetJapaneseYear(SSInputDate self)
            {
                int? value = null;

                // The era year is known only in the era modes while the combo is not on its
                // Gregorian entry.
                if (
                    self.Mode == SSInputDateMode.GGGYY ||
                    self.Mode == SSInputDateMode.GGGYYMM ||
                    self.Mode == SSInputDateMode.GGGYYMMDD ||
                    self.Mode == SSInputDateMode.GGYY ||
                    self.Mode == SSInputDateMode.GGYYMM ||
                    self.Mode == SSInputDateMode.GGYYMMDD)
                {
                    if (!self.SeiWaExchange || (self.SeiWaExchange && self.NengoComboBox.GetSelectedEraSymbol() != " "))
                    {
                        SSDate date = null;
                        try { date = self.Date; }
                        catch { }
                        // The value is taken from Date when it is readable and non-empty.
                        // Otherwise "元" (with GanEnabled) or parsed digits are used.
                        if (date != null && !self.Date.IsEmpty)
                        {
                            var checkReport = self.Date.ExecCheckDate();
                            if (checkReport != null && checkReport.YearStatus != SSDateCheckReport.Status.Invalid)
                            {
                                value = self.Date.WarekiYear;
                            }
                        }
                        else if (self.GanEnabled && self.YearTextBox.Text == "元")
                        {
                            value = 1;
                        }
                        else
                        {
                            int y;
                            if (int.TryParse(self.YearTextBox.Text, out y))
                            {
                                value = y;
                            }
                        }
                    }
                }

                return value;
            }

            static int? GetMonth(SSInputDate self)
            {
                int? value = null;

                // The month is read only for modes that include one. The same order is used: Date
                // first, then the raw text.
                if (
                    self.Mode == SSInputDateMode.GGGYYMM ||
                    self.Mode == SSInputDateMode.GGGYYMMDD ||
                    self.Mode == SSInputDateMode.GGYYMM ||
                    self.Mode == SSInputDateMode.GGYYMMDD ||
                    self.Mode == SSInputDateMode.MMDD ||
                    self.Mode == SSInputDateMode.YYYYMM ||
                    self.Mode == SSInputDateMode.YYYYMMDD)
                {
                    SSDate date = null;
                    try { date = self.Date; }
                    catch {}
                    if (date != null && !self.Date.IsEmpty)
                    {
                        var checkReport = self.Date.ExecCheckDate();
                        // A readable date whose month is flagged invalid gives null rather than
                        // the typed month.
                        if (checkReport != null && checkReport.MonthStatus != SSDateCheckReport.Status.Invalid)
                        {
                            value = self.Date.Month;
                        }
                    }
                    else
                    {
                        int m;
                        // Raw text is parsed when Date is unusable, so out-of-range months reach
                        // the 1–12 check in the caller.
                        if (int.TryParse(self.MonthTextBox.Text, out m))
                        {
                            value = m;
                        }
                    }
                }

                return value;
            }

            static int? GetDay(SSInputDate self)
            {
                int? value = null;

                // The day is read for the three full-date modes and MMDD only.
                if (
                    self.Mode == SSInputDateMode.GGGYYMMDD ||
                    self.Mode == SSInputDateMode.GGYYMMDD ||
                    self.Mode == SSInputDateMode.YYYYMMDD ||
                    self.Mode == SSInputDateMode.MMDD)
                {
                    SSDate date = null;
                    try { date = self.Date; }
                    catch { }
                    if (date != null && !self.Date.IsEmpty)
                    {
                        var checkReport = self.Date.ExecCheckDate();
                        // A readable date with an invalid day gives null, so that day is scanned
                        // instead of rejected.
                        if (checkReport != null && checkReport.DayStatus != SSDateCheckReport.Status.Invalid)
                        {
                            value = self.Date.Day;
                        }
                    }
                    else
                    {
                        int d;
                        // Parsed text lets the caller's 1–31 check reject impossible days early.
                        if (int.TryParse(self.DayTextBox.Text, out d)) {
                            value = d;
                        } 
                    }
                }

                return value;
            }
        }

        #endregion

        #region パブリックプロパティ

        /// <summary>
        /// 年号
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("内部コントロール")]
        [Description("年号コンボボックスを取得します。")]
        public SSWarekiComboBox NengoComboBox
        {
            // Returns the live child, which the validation helpers use to read the era symbol.
            get { return this.comboBox_Gengou; }
        }

        /// <summary>
        /// 年
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("内部コントロール")]
        [Description("年テキストボックスを取得します。")]
        public SSTextBox YearTextBox
        {
            // Returns the live child. Its Text, including "元", is parsed by the validation
            // helpers.
            get { return this.textBox_Year; }
        }

        /// <summary>
        /// 西暦入力時の年専用
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("内部コントロール")]
        [Description("西暦入力時の年テキストボックスを取得します。")]
        public SSTextBox SeiYearTextBox
        {
            // Returns the live four-digit year box used when the Gregorian entry is selected.
            get { return this.textBox_SeiYear; }
        }

        /// <summary>
        /// 月
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("内部コントロール")]
        [Description("月テキストボックスを取得します。")]
        public SSNumTextBox MonthTextBox
        {
            // Returns the live month box. The validation helpers parse its Text when Date is
            // unusable.
            get { return this.textBox_Month; }
        }

        /// <summary>
        /// 日
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("内部コントロール")]
        [Description("日テキストボックスを取得します。")]
        public SSNumTextBox DayTextBox
        {
            // Returns the live day box, read the same way as MonthTextBox.
            get { return this.textBox_Day; }
        }

        /// <summary>
        /// 年ラベル
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("内部コントロール")]
        [Description("年ラベルを取得します。")]
        public SSLabel YearLabel
        {
            // The unit labels are returned as is. Changing their text directly still triggers a
            // relayout through ssLabel_SizeChanged.
            get { return this.ssLabel_Year; }
        }

        /// <summary>
        /// 月ラベル
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("内部コントロール")]
        [Description("月ラベルを取得します。")]
        public SSLabel MonthLabel
        {
            get { return this.ssLabel_Month; }
        }

        /// <summary>
        /// 日ラベル
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("内部コントロール")]
        [Description("日ラベルを取得します。")]
        public SSLabel DayLabel
        {
            get { return this.ssLabel_Day; }
        }

        /// <summary>
        /// コントロールの背景色を変更する
        /// </summary>
        /// <param name="color">色</param>
        public void ChangeInnerControlBackColor(Color color)
        {
                // Sets the combo and all four text boxes, whether they are visible or not, so a
                // later mode switch keeps the color.
                this.comboBox_Gengou.BackColor = color;
                this.textBox_Year.BackColor = color;
                this.textBox_Month.BackColor = color;
                this.textBox_Day.BackColor = color;
                this.textBox_SeiYear.BackColor = color;
        }

        /// <summary>
        /// コントロールの前景色を変更する
        /// </summary>
        /// <param name="color">色</param>
        private void ChangeInnerControlForeColor(Color color)
        {
            // Same five children as ChangeInnerControlBackColor.
            this.comboBox_Gengou.ForeColor = color;
            this.textBox_Year.ForeColor = color;
            this.textBox_Month.ForeColor = color;
            this.textBox_Day.ForeColor = color;
            this.textBox_SeiYear.ForeColor = color;
        }

        ///<summary>
        /// ドキュメント：年号コンボボックスがリストを更新した
        ///</summary>
        private void comboBox_Gengou_ListUpdated(object sender, EventArgs e)
        {
            // A rebuilt list can change the selected era, so the value is checked again and events
            // are raised if it changed.
            this.OnSeirekiIntChanged(EventArgs.Empty);
        }

        /// <summary>ドキュメント：ラベルのサイズ変更</summary>
        private void ssLabel_SizeChanged(object sender, EventArgs e)
        {
            // The unit labels size themselves, so any change in their text or font moves the
            // following controls.
            this.RecalcLayout();
        }

        /// <summary>ドキュメント：月、日 の値が変更された</summary>
        private void textBox_DataIntChanged(object sender, EventArgs e)
        {
            // Shared by the month and day boxes. It fires on value changes, and the change check
            // drops duplicates.
            this.OnSeirekiIntChanged(EventArgs.Empty);
        }

        /// <summary>ドキュメント：年テキストボックスのテキスト変更処理</summary>
        private void textBox_Year_TextChanged(object sender, EventArgs e)
        {
            // Shared by both year boxes and fires on every keystroke. During batch updates
            // _inDateSet keeps it from raising events.
            this.OnSeirekiIntChanged(EventArgs.Empty);
        }

        private void ssLabel_Click(object sender, EventArgs e)
        {
            // Clicking a unit label moves focus to the control, where tab and focus handling
            // continue.
            this.Focus();
        }

        /// <summary>ドキュメント：コンボボックス、テキストボックスの Enter</summary>
        private void InnerCtrl_Enter(object sender, EventArgs e)
        {
            //フォーカスを受け取った後、年号、月、日は必ずタブストップに含む
            RestoreTabStop();

            //元号設定変更完了後でもレイアウトの利用のため入力前のものを保持する
            if (sender == this.comboBox_Gengou)
            {
                // Taken when the combo gets focus, so comboBox_Gengou_Leave can tell whether the
                // selection switched to or from the "西暦" entry.
                this._enterWarekiItem = this.comboBox_Gengou.SelectedItem as SSWarekiComboBoxItem;
            }
        }

        private void comboBox_Gengou_KeyDown(object sender, KeyEventArgs e)
        {
            // リストが空リストを設定できない場合の対応
            if (!this.comboBox_Gengou.BlankList)
            {
                // Without a blank entry, Delete and Backspace keep the combo's normal behavior.
                return;
            }
            // DelKey、BackKeyの場合、リストを更新する
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                // ドロップダウン中は処理しない
                if (!this.comboBox_Gengou.DroppedDown)
                {
                    // 入力画面の入力値をクリア
                    this.Clear();
                }
            }
        }

        private void comboBox_Gengou_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The key is uppercased before matching, so lower-case letters select the same era as
            // upper-case ones.
            string keyChar = e.KeyChar.ToString().ToUpper();

            //西暦と和暦の入力を切替える場合は、「0」を西暦の記号に変換してからコンボBox選択を行う
            if (this.SeiWaExchange && keyChar == "0")
            {
                // With the exchange option on, typing "0" selects the Gregorian entry, whose
                // symbol is a single space.
                keyChar = " ";
            }

            // SelectItem reports whether an item matched the typed character.
            bool isSelected = this.comboBox_Gengou.SelectItem(keyChar);

            // ドロップダウン中にコンボボックスで入力した場合、
            // コンボボックス展開は閉じてから、再度コンボボックスのデータを検索、選択する。
            if (isSelected && this.comboBox_Gengou.DroppedDown)
            {
                // If a match happened while the list was open, the list is closed and the same
                // character is matched again.
                this.comboBox_Gengou.DroppedDown = false;
                isSelected = this.comboBox_Gengou.SelectItem(keyChar);
            }
        }
        #endregion
    }
}
