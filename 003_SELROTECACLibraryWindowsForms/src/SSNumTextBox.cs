/*
 * A numeric-only text box built on SSTextBox that passes all formatting to an SSNumberDocument.
 * Each formatting property setter follows the same steps: update the document, reformat the
 * current text with ChangedFlag cleared, then push the document's Format string onto any "Text"
 * data binding. The typed getters parse Text through the document. SetValue and the Data* setters
 * format a value's ToString() through the same document. OnTextChanged compares each typed value
 * with a cached previous value and raises the matching Data*Changed event. Key, leave and
 * validation overrides handle decimal-point entry, reformat on exit, check that the text parses,
 * and apply an optional min/max range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using SELROTEC.ACLibrary.Util;
using SELROTEC.ACLibrary.Text;


namespace SELROTEC.ACLibrary.Windows.Forms {
    /// <summary>
    /// @sumarr="数値の入力専用テキストボックスです。"
    /// </summary>
    public class SSNumTextBox : SSTextBox
    {
        #region オーバーライド

        public SSNumTextBox() {
            // IME is forced off here and again in OnImeModeChanged, and the text starts empty
            // before any document is attached.
            base.ImeMode = ImeMode.Disable;
            this.TextAlign = HorizontalAlignment.Right;
            base.Text = string.Empty;

            // The document is set through DocumentComponent, which is typed as SSPlainDocument,
            // and _document keeps the same instance typed as SSNumberDocument so number-specific
            // members can be reached without casting each time.
            this.DocumentComponent = new SSNumberDocument();
            _document = (SSNumberDocument)DocumentComponent;

            // Subscribing here means a "Text" binding added at any later point picks up the
            // document's format string through DataBindings_CollectionChanged.
            this.DataBindings.CollectionChanged += new CollectionChangeEventHandler(this.DataBindings_CollectionChanged);
        }

        /// <exclude/>
        [DefaultValue(HorizontalAlignment.Right)]
        public new HorizontalAlignment TextAlign {
            get {
                return base.TextAlign;
            }
            set {
                base.TextAlign = value;
            }
        }

        /// <exclude/>
        public override int MaxDispLimit {
            get { return base.MaxDispLimit; }
        }

        [DefaultValue(true)]
        [Description("負の値が許可するか指定します。true‥許可する。")]
        public bool NegativeValueEnable {
            get { return _document.NegativeValueEnable; }
            // The document is updated first so that EditText reformats the existing text under the
            // new rule. ChangedFlag is cleared around that programmatic write and restored to true
            // afterwards. SetTextDataBindingFormat then makes any bound source receive the new
            // format. Every formatting setter below repeats this sequence.
            set {
                _document.NegativeValueEnable = value;
                ChangedFlag = false;
                base.Text = _document.EditText(this.Text);
                this.SetTextDataBindingFormat(_document.Format);
                ChangedFlag = true;
            }
        }

        /// <summary>
        /// @sumarr="整数部のフォーマットを指定します。"
        /// @summary="ZeroZume - 整数の入力桁分0詰めします。"
        /// </summary>
        [DefaultValue(SSSeisuuFormat.Normal)]
        [Description("整数部のフォーマットを指定します。ZeroZume‥整数の入力桁分0詰めします。")]
        public SSSeisuuFormat IntFormat {
            get { return _document.IntFormat; }
            // Same sequence as NegativeValueEnable: the document changes first, then the displayed
            // text is rebuilt and the binding format refreshed.
            set {
                _document.IntFormat = value;
                ChangedFlag = false;
                base.Text = _document.EditText(this.Text);
                this.SetTextDataBindingFormat(_document.Format);
                ChangedFlag = true;
            }
        }

        /// <summary>
        /// @sumarr="小数部のフォーマットを指定します。"
        /// @summary="ZeroZume - 小数の入力桁分0詰めします。"
        /// </summary>
        [DefaultValue(SSSyousuuFormat.Normal)]
        [Description("小数部のフォーマットを指定します。ZeroZume‥小数の入力桁分0詰めします。")]
        public SSSyousuuFormat DecFormat {
            get { return _document.DecFormat; }
            // Same update, reformat and rebind sequence, here for the fractional-part format.
            set {
                _document.DecFormat = value;
                ChangedFlag = false;
                base.Text = _document.EditText(this.Text);
                this.SetTextDataBindingFormat(_document.Format);
                ChangedFlag = true;
            }
        }

        /// <summary>
        /// @sumarr="整数の表示可能桁数を指定します。"
        /// @summary="15桁以下に設定してください。"
        /// </summary>
        [DefaultValue(15)]
        [Description("整数の表示可能桁数を指定します。")]
        public int MaxIntLength {
            get { return _document.MaxIntLength; }
            // The value is stored in the document without a range check in this setter, and the
            // text is then rebuilt under the new digit limit.
            set {
                _document.MaxIntLength = value;
                ChangedFlag = false;
                base.Text = _document.EditText(this.Text);
                this.SetTextDataBindingFormat(_document.Format);
                ChangedFlag = true;
            }
        }

        /// <summary>
        /// @sumarr="小数の表示可能桁数を指定します。"
        /// @summary="15桁以下に設定してください。"
        /// </summary>
        [DefaultValue(0)]
        [Description("小数の表示可能桁数を指定します。")]
        public int MaxDecLength {
            get { return _document.MaxDecLength; }
            // Besides setting digits shown after the point, this limit is read by OnKeyPress: at 0
            // or below a typed '.' is refused.
            set {
                _document.MaxDecLength = value;
                ChangedFlag = false;
                base.Text = _document.EditText(this.Text);
                this.SetTextDataBindingFormat(_document.Format);
                ChangedFlag = true;
            }
        }

        /// <summary>
        /// @sumarr="整数部を3桁ずつカンマで区切るか指定します。"
        /// </summary>
        [DefaultValue(false)]
        [Description("整数部を3桁ずつカンマで区切るか指定します。")]
        public bool ThousandsSeparator {
            get { return _document.ThousandsSeparator; }
            set {
                // The comma becomes the base control's IgnoreChar only while separators are on.
                // OnKeyPress refuses a typed ',' in all cases, so commas reach the text only
                // through the document's formatting.
                if(value) {
                    this.IgnoreChar = ',';
                } else {
                    this.IgnoreChar = '\0';
                }

                _document.ThousandsSeparator = value;
                ChangedFlag = false;
                base.Text = _document.EditText(this.Text);
                this.SetTextDataBindingFormat(_document.Format);
                ChangedFlag = true;
            }
        }

        /// <summary>
        /// @sumarr="0がセットされた場合(キーボードからの入力は関係ありません)、"
        /// @sumarr="空文字でTextを表示するかどうかを設定します。true = 空文字で表示、 false = 0で表示。"
        /// @summary="主にデータソースからデーターをバインドする場合に使用されます。0が入力されたときのみに有効です。"
        /// </summary>
        [DefaultValue(false)]
        [Description("0がセットされた場合(キーボードからの入力は関係ありません)、空文字でTextを表示するかどうかを設定します。true = 空文字で表示、 false = 0で表示。")]
        public bool ZeroConvNullChar {
            get { return _document.ZeroToEmpty; }
            set {
                // Stored on the document as ZeroToEmpty. The text is rebuilt right away, so a
                // current zero display changes to match the new setting.
                _document.ZeroToEmpty = value;
                ChangedFlag = false;
                base.Text = _document.EditText(this.Text);
                this.SetTextDataBindingFormat(_document.Format);
                ChangedFlag = true;
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// Looks up the binding on the "Text" property; the indexer yields null when there is none,
        /// and then nothing happens. Otherwise it enables formatting, installs the format string,
        /// reformats the owning control's text, and calls WriteValue so the data source receives
        /// the value as reformatted.
        /// </summary>
        private void SetTextDataBindingFormat(string formatString) {
            Binding b = this.DataBindings["Text"];

            if(b != null) {
                SSNumTextBox ctrl = b.Control as SSNumTextBox;

                if(ctrl != null) {
                    b.FormattingEnabled = true;
                    b.FormatString = formatString;

                    ctrl.EditText();
                    b.WriteValue();
                }
            }
        }
        #endregion

        #region データバインディング

        /// <summary>
        /// Runs for any change to DataBindings. It acts only on a "Text" binding that is being
        /// added or refreshed, not removed. The _document null check covers the window inside the
        /// NativeText setter where the document is detached.
        /// </summary>
        private void DataBindings_CollectionChanged(System.Object sender, System.ComponentModel.CollectionChangeEventArgs e) {
            Binding b = e.Element as Binding;

            if(b != null && b.PropertyName == "Text" && e.Action != CollectionChangeAction.Remove) {
                SSNumTextBox ctrl = b.Control as SSNumTextBox;

                if(ctrl != null && ctrl._document != null) {
                    // Removing before adding keeps exactly one BindingComplete handler per
                    // binding, even when the collection event fires more than once for it.
                    b.BindingComplete -= new BindingCompleteEventHandler(this.binding_BindingComplete);
                    b.BindingComplete += new BindingCompleteEventHandler(this.binding_BindingComplete);

                    b.FormattingEnabled = true;
                    b.FormatString = ctrl._document.Format;

                    // Reformats the text already in the box, so a value pulled in when the binding
                    // was attached shows in the document's format.
                    ctrl.EditText();
                }
            }
        }

        private void binding_BindingComplete(object sender, BindingCompleteEventArgs e) {
            // Only successful source-to-control transfers (ControlUpdate) are reformatted.
            // Control-to-source writes and cancelled bindings are left alone.
            if(!e.Cancel && e.Binding != null && e.Binding.PropertyName == "Text" &&
                e.BindingCompleteContext == BindingCompleteContext.ControlUpdate) {
                SSNumTextBox ctrl = e.Binding.Control as SSNumTextBox;

                if(ctrl != null) {
                    ctrl.EditText();
                }
            }
        }
        #endregion

        #region 値のセット

        /// <summary>
        /// @sumarr="テキスト部に数値をセットします。"
        /// </summary>
        public void SetValue(Byte v) {
            // The value's ToString() under the current culture is passed to the document, and
            // ChangedFlag is off during the write. Every SetValue overload and every Data* setter
            // follows this path.
            ChangedFlag = false;
            base.Text = _document.EditText(v.ToString());
            ChangedFlag = true;
        }

        /// <summary>
        /// @sumarr="テキスト部に数値をセットします。"
        /// </summary>
        public void SetValue(Int16 v) {
            ChangedFlag = false;
            base.Text = _document.EditText(v.ToString());
            ChangedFlag = true;
        }

        /// <summary>
        /// @sumarr="テキスト部に数値をセットします。"
        /// </summary>
        public void SetValue(Int32 v) {
            ChangedFlag = false;
            base.Text = _document.EditText(v.ToString());
            ChangedFlag = true;
        }

        /// <summary>
        /// @sumarr="テキスト部に数値をセットします。"
        /// </summary>
        public void SetValue(Int64 v) {
            ChangedFlag = false;
            base.Text = _document.EditText(v.ToString());
            ChangedFlag = true;
        }

        /// <summary>
        /// @sumarr="テキスト部に数値をセットします。"
        /// </summary>
        public void SetValue(Double v) {
            // Double.ToString() can give exponent notation, for example "1E-05" for 0.00001, and
            // that string is what the document receives.
            ChangedFlag = false;
            base.Text = _document.EditText(v.ToString());
            ChangedFlag = true;
        }

        /// <summary>
        /// @sumarr="テキスト部に数値をセットします。"
        /// </summary>
        public void SetValue(Single v) {
            // Single.ToString() can likewise produce exponent notation for very small or large
            // values before the document sees it.
            ChangedFlag = false;
            base.Text = _document.EditText(v.ToString());
            ChangedFlag = true;
        }

        /// <summary>
        /// @sumarr="テキスト部に数値をセットします。"
        /// </summary>
        public void SetValue(Decimal v) {
            ChangedFlag = false;
            base.Text = _document.EditText(v.ToString());
            ChangedFlag = true;
        }
        #endregion

        #region プロパティ Byte

        /// <exclude/>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Bindable(true)]
        public Byte DataByte {
            // Bindable so a data source can bind here. Reading parses the current text and writing
            // goes through SetValue; the other Data* properties work the same way for their types.
            get {
                return ByteValue();
            }
            set {
                SetValue(value);
            }
        }

        /// <exclude/>
        [Browsable(true),
        Category("プロパティ変更"),
        Description("DataByteプロパティの値がコントロールによって変更されたときに発生するイベントです。")]
        public event System.EventHandler DataByteChanged;

        /// <summary>
        /// Called only from OnTextChanged, when the parsed Byte value differs from the cached one.
        /// </summary>
        private void OnDataByteChanged(EventArgs e) {
            if(DataByteChanged != null) {
                DataByteChanged(this, e);
            }
        }
        #endregion

        #region プロパティ Short

        /// <exclude/>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Bindable(true)]
        public Int16 DataShort {
            get {
                return ShortValue();
            }

            set {
                SetValue(value);
            }
        }

        /// <exclude/>
        [Browsable(true),
         Category("プロパティ変更"),
         Description("DataShortプロパティの値がコントロールによって変更されたときに発生するイベントです。")]
        public event System.EventHandler DataShortChanged;

        /// <summary>
        /// Called only from OnTextChanged, when the parsed Int16 value differs from the cached one.
        /// </summary>
        private void OnDataShortChanged(EventArgs e) {
            if(DataShortChanged != null) {
                DataShortChanged(this, e);
            }
        }

        #endregion

        #region プロパティ Int

        /// <exclude/>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Bindable(true)]
        public Int32 DataInt {
            get {
                return IntValue();
            }

            set {
                SetValue(value);
            }
        }

        /// <exclude/>
        [Browsable(true),
         Category("プロパティ変更"),
         Description("DataIntプロパティの値がコントロールによって変更されたときに発生するイベントです。")]
        public event System.EventHandler DataIntChanged;

        /// <summary>
        /// Called only from OnTextChanged, when the parsed Int32 value differs from the cached one.
        /// </summary>
        private void OnDataIntChanged(EventArgs e) {
            if(DataIntChanged != null) {
                DataIntChanged(this, e);
            }
        }
        #endregion

        #region プロパティ Long

        /// <exclude/>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Bindable(true)]
        public Int64 DataLong {
            get {
                return LongValue();
            }

            set {
                SetValue(value);
            }
        }

        /// <exclude/>
        [Browsable(true),
         Category("プロパティ変更"),
         Description("DataLongプロパティの値がコントロールによって変更されたときに発生するイベントです。")]
        public event System.EventHandler DataLongChanged;

        /// <summary>
        /// Called only from OnTextChanged, when the parsed Int64 value differs from the cached one.
        /// </summary>
        private void OnDataLongChanged(EventArgs e) {
            if(DataLongChanged != null) {
                DataLongChanged(this, e);
            }
        }
        #endregion

        #region プロパティ Float

        /// <exclude/>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Bindable(true)]
        public Single DataFloat {
            get {
                return FloatValue();
            }

            set {
                SetValue(value);
            }
        }

        /// <exclude/>
        [Browsable(true),
         Category("プロパティ変更"),
         Description("DataFloatプロパティの値がコントロールによって変更されたときに発生するイベントです。")]
        public event EventHandler DataFloatChanged;

        /// <summary>
        /// Called only from OnTextChanged, when the parsed Single value differs from the cached
        /// one.
        /// </summary>
        private void OnDataFloatChanged(EventArgs e) {
            if(DataFloatChanged != null) {
                DataFloatChanged(this, e);
            }
        }
        #endregion

        #region プロパティ Double

        /// <exclude/>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Bindable(true)]
        public Double DataDouble {
            get {
                return DoubleValue();
            }

            set {
                SetValue(value);
            }
        }

        /// <exclude/>
        [Browsable(true),
         Category("プロパティ変更"),
         Description("DataDoubleプロパティの値がコントロールによって変更されたときに発生するイベントです。")]
        public event System.EventHandler DataDoubleChanged;

        /// <summary>
        /// Called only from OnTextChanged, when the parsed Double value differs from the cached
        /// one.
        /// </summary>
        private void OnDataDoubleChanged(EventArgs e){
            if(DataDoubleChanged != null) {
                DataDoubleChanged(this, e);
            }
        }
        #endregion

        #region プロパティ Decimal

        /// <exclude/>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Bindable(true)]
        public Decimal DataDecimal {
            get {
                return DecimalValue();
            }

            set {
                SetValue(value);
            }
        }

        /// <exclude/>
        [Browsable(true),
         Category("プロパティ変更"),
         Description("DataDecimalプロパティの値がコントロールによって変更されたときに発生するイベントです。")]
        public event System.EventHandler DataDecimalChanged;

        /// <summary>
        /// Called only from OnTextChanged, when the parsed Decimal value differs from the cached
        /// one.
        /// </summary>
        private void OnDataDecimalChanged(EventArgs e){
            if(DataDecimalChanged != null) {
                DataDecimalChanged(this, e);
            }
        }
        #endregion

        #region 取得

        /// <summary>
        /// @sumarr="対象のデータ型で数字を返します。"
        /// </summary>
        public Byte ByteValue() {
            // Narrowing the document's long result wraps in an unchecked context (300 becomes 44)
            // and throws OverflowException in a checked one.
            return (Byte)_document.LongValue(Text);
        }

        /// <summary>
        /// @sumarr="対象のデータ型で数字を返します。"
        /// </summary>
        public Int16 ShortValue() {
            // The same narrowing applies here: in an unchecked context 40000 becomes -25536.
            return (Int16)_document.LongValue(Text);
        }

        /// <summary>
        /// @sumarr="対象のデータ型で数字を返します。"
        /// </summary>
        public Int32 IntValue() {
            return (Int32)_document.LongValue(Text);
        }

        /// <summary>
        /// @sumarr="対象のデータ型で数字を返します。"
        /// </summary>
        public Int64 LongValue(){
            return (Int64)_document.LongValue(Text);
        }

        /// <summary>
        /// @sumarr="対象のデータ型で数字を返します。"
        /// </summary>
        public Single FloatValue() {
            // The document's double result is narrowed to Single, so digits beyond float precision
            // are lost.
            return (Single)_document.DoubleValue(Text);
        }

        /// <summary>
        /// @sumarr="対象のデータ型で数字を返します。"
        /// </summary>
        public Double DoubleValue() {
            return (Double)_document.DoubleValue(Text);
        }

        /// <summary>
        /// @sumarr="対象のデータ型で数字を返します。"
        /// </summary>
        public Decimal DecimalValue() {
            return (Decimal)_document.DecimalValue(Text);
        }

        #endregion

        #region ユーザメソッド
        /// <summary>
        /// @sumarr="テキストボックスが空かどうか判定します。"
        /// </summary>
        public bool IsEmpty() {
            // Looks only at length, so text holding nothing but a sign or separators still counts
            // as not empty.
            return (Text.Length <= 0);
        }
        #endregion

        #region 非表示プロパティ
        /// <exclude/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string Text {
            // Hiding Text with a getter-only property blocks assignment through an SSNumTextBox
            // reference. Writes go through SetValue, NativeText or base.Text instead, but a caller
            // holding a base-class reference can still set it.
            get {
                return base.Text;
            }
        }

        /// <exclude/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string[] Lines {
            get {
                return base.Lines;
            }
        }

        /// <exclude/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ImeMode ImeMode {
            // Read-only here, and OnImeModeChanged resets any change back to Disable.
            get {
                return base.ImeMode;
            }
        }
        #endregion

        #region イベント処理

        private SSNumberDocument _document;
        /// <summary>
        /// These caches hold the last value reported by each Data*Changed event and start at 0.
        /// Text that first parses to 0 raises nothing, while the first nonzero value raises every
        /// event whose typed value differs.
        /// </summary>
        private Byte _oldByte;
        private Int16 _oldShort;
        private Int32 _oldInt;
        private Int64 _oldLong;
        private Single _oldFloat;
        private Double _oldDouble;
        private Decimal _oldDecimal;

        /// <exclude/>
        protected override void OnKeyPress(KeyPressEventArgs e) {
            if(e.KeyChar == '.') {
                // A decimal point is refused when no fractional digits are allowed. In insert mode
                // it is also refused when the text already has a point that the selection would
                // not replace.
                if(MaxDecLength <= 0) {
                    e.Handled = true;
                }
                else if(Text.IndexOf('.') != -1 && SelectedText.IndexOf('.') == -1 && SSEditMode.EnableInsert) {
                    e.Handled = true;
                }

                if(!e.Handled) {
                    // The point would be inserted at the end of the selection. When
                    // SSEditMode.EnableInsert is false and nothing is selected before the end, the
                    // caret character is skipped as well.
                    int selection = SelectionStart + SelectionLength;

                    if(!SSEditMode.EnableInsert && SelectionLength == 0 && SelectionStart != Text.Length) {
                        selection++;
                    }

                    string token = Text.Substring(selection);

                    token = token.Replace(",", "");
                    token = token.Replace(".", "");

                    // Digits after the insertion point would become the fraction. For example,
                    // with text "12345" and MaxDecLength 2, a caret at 2 leaves "345" (3 digits)
                    // and is refused, while a caret at 3 leaves "45" and is allowed.
                    if(token.Length > MaxDecLength) {
                        e.Handled = true;
                    }
                }
            }
            else if(e.KeyChar == ',') {
                // A typed comma is always refused; separators come only from formatting.
                e.Handled = true;
            }

            // The base handler runs even when the key was already marked handled here.
            base.OnKeyPress(e);
        }

        /// <exclude/>
        protected override void OnLeave(EventArgs e) {
            // Only text that parses is reformatted. Empty or invalid text stays as typed, so
            // OnValidating, which follows Leave, can select and reject it.
            if(IsNumber(Text)) {
                EditText();
            }

            base.OnLeave(e);
        }

        /// <exclude/>
        protected override void OnImeModeChanged(EventArgs e) {
            // Forcing Disable before notifying the base undoes any attempt to change the IME mode.
            base.ImeMode = ImeMode.Disable;
            base.OnImeModeChanged(e);
        }

        /// <exclude/>
        [DefaultValue("")]
        [Description("数値フォーマットを無視して文字列をテキストボックスに設定します。")]
        public string NativeText {
            get {
                return this.Text;
            }
            set {
                // Both document references are cleared for the raw write. While they are null,
                // OnTextChanged skips its comparisons, so no Data*Changed event fires and the
                // caches keep their old values. The finally block restores both even if the write
                // throws.
                SSNumberDocument nbody = this._document;
                SSPlainDocument pbody = this.DocumentComponent;
                this._document = null;
                this.DocumentComponent = null;

                try {
                    base.Text = value;
                } finally {
                    this._document = nbody;
                    this.DocumentComponent = pbody;
                }
            }
        }

        /// <exclude/>
        protected override void OnTextChanged(EventArgs e) {
            // Each typed getter parses Text again. If a change alters the fraction but leaves the
            // long value the same, only the Float, Double and Decimal events are raised.
            base.OnTextChanged(e);

            if(_document != null && DocumentComponent != null) {
                if(_oldByte != ByteValue()) {
                    this.OnDataByteChanged(EventArgs.Empty);
                    _oldByte = ByteValue();
                }

                if(_oldShort != ShortValue()) {
                    OnDataShortChanged(EventArgs.Empty);
                    _oldShort = ShortValue();
                }

                if(_oldInt != IntValue()) {
                    OnDataIntChanged(EventArgs.Empty);
                    _oldInt = IntValue();
                }

                if(_oldLong != LongValue()) {
                    OnDataLongChanged(EventArgs.Empty);
                    _oldLong = LongValue();
                }

                if(_oldFloat != FloatValue()) {
                    this.OnDataFloatChanged(EventArgs.Empty);
                    _oldFloat = FloatValue();
                }

                if(_oldDouble != DoubleValue()) {
                    this.OnDataDoubleChanged(EventArgs.Empty);
                    _oldDouble = DoubleValue();
                }

                if(_oldDecimal != DecimalValue()) {
                    this.OnDataDecimalChanged(EventArgs.Empty);
                    _oldDecimal = DecimalValue();
                }
            }
        }
        #endregion

        /// <exclude/>
        protected override void SetNewSelectionStart(string oldText, string editText, int selected) {
            // Keeps the caret the same number of characters from the end as before reformatting.
            // For example, "1234" with the caret at 2 (2 remaining) becomes "1,234" with the caret
            // at 3, still just before "34". A caret landing on '-' moves past it. The result is
            // clamped to 0..length, and it is applied only when selected is not negative.
            int remain = oldText.Length - selected;

            int pos = editText.Length - remain;

            if(0 <= pos && pos < editText.Length && editText[pos] == '-') {
                pos++;
            }

            if(pos < 0) {
                pos = 0;
            }
            else if(editText.Length < pos) {
                pos = editText.Length;
            }

            if(selected > -1) {
                SelectionStart = pos;
            }
        }

        /// <summary>
        /// Reformats the current text in place with ChangedFlag off. OnLeave and the data-binding
        /// handlers use this.
        /// </summary>
        internal void EditText(){
            ChangedFlag = false;
            base.Text = _document.EditText(Text);
            ChangedFlag = true;
        }

        /// <summary>
        /// When both limits are 0 the range check is off. When only one is nonzero, the other still
        /// applies as 0: Max 100 with Min 0 checks 0..100, and Min -50 with Max 0 checks -50..0.
        /// </summary>
        private decimal _numLimitMax = 0;
        private decimal _numLimitMin = 0;
        /// <summary>
        /// @sumarr="数値入力時に、入力値の上限を設定します。NumLimitMinとNumLimitMaxの両方が0の場合には検証を行いません。"
        /// </summary>
        [DefaultValue(typeof(decimal), "0"), TypeConverter(typeof(DecimalConverter))]
        [Browsable(true), Description("数値入力時に、入力値の上限を設定します。NumLimitMinとNumLimitMaxの両方が0の場合には検証を行いません。")]
        public decimal NumLimitMax {
            get {
                return this._numLimitMax;
            }
            set {
                this._numLimitMax = value;
            }
        }

        /// <summary>
        /// @sumarr="数値入力時に、入力値の下限を設定します。NumLimitMinとNumLimitMaxの両方が0の場合には検証を行いません。"
        /// </summary>
        [DefaultValue(typeof(decimal), "0"), TypeConverter(typeof(DecimalConverter))]
        [Browsable(true), Description("数値入力時に、入力値の下限を設定します。NumLimitMinとNumLimitMaxの両方が0の場合には検証を行いません。")]
        public decimal NumLimitMin {
            get {
                return this._numLimitMin;
            }
            set {
                this._numLimitMin = value;
            }
        }

        /// <summary>
        /// ThreadStatic gives each thread its own cached culture. It is built from that thread's
        /// CurrentCulture on first use and is not rebuilt if the culture changes later.
        /// </summary>
        [System.ThreadStatic]
        private static System.Globalization.CultureInfo _formatCulture;
        /// <exclude/>
        private static System.Globalization.CultureInfo FormatCulture {
            get {
                if(_formatCulture != null) {
                    return _formatCulture;
                }
                System.Globalization.CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
                if(System.String.Equals(cultureInfo.TwoLetterISOLanguageName, "ja", System.StringComparison.OrdinalIgnoreCase)) {
                    //和暦を使用不可とする
                    System.Globalization.CultureInfo cultureInfo2 = new System.Globalization.CultureInfo(cultureInfo.LCID, false);
                    _formatCulture = System.Globalization.CultureInfo.ReadOnly(cultureInfo2);
                } else {
                    _formatCulture = cultureInfo;
                }

                return _formatCulture;
            }
        }

        private bool IsNumber(string str) {
            // Leading and trailing signs, a decimal point and group separators are allowed, but
            // not whitespace or exponents. Under a culture with ',' grouping and '.' decimals,
            // "1,234.5" and "12-" pass, while " 12", "1E5" and "" fail. The result is true if any
            // of the three parsers accepts.
            System.Globalization.NumberStyles flags = (System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowTrailingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands);
            decimal targetValue;
            bool ret = decimal.TryParse(str, flags, FormatCulture, out targetValue);
            long targetValue2;
            ret |= long.TryParse(str, flags, FormatCulture, out targetValue2);
            double targetValue3;
            ret |= double.TryParse(str, flags, FormatCulture, out targetValue3);

            return ret;
        }

        /// <summary>
        /// @sumarr="入力されたテキストが、未入力(空文字)の場合に既定の検証を実施するかどうかを取得または設定します。"
        /// </summary>
        [Browsable(true), DefaultValue(false), Description("入力されたテキストが、未入力(空文字)の場合に既定の検証を実施するかどうかを取得または設定します。")]
        public bool IsValidEmpty {
            get;
            set;
        }

        /// <exclude/>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e) {
            // Checks are skipped only when IsValidEmpty is true and the box is empty. When
            // IsValidEmpty is false, empty text skips the parse check but still reaches the range
            // check. A Cancel already set before this method is respected.
            if(!this.IsValidEmpty || this.TextLength != 0) {
                if(!e.Cancel) {
                    if(!string.IsNullOrEmpty(this.Text)) {
                        if(IsNumber(this.Text) == false) {
                            this.SelectAll();
                            e.Cancel = true;
                        }
                    }
                }

                if(!e.Cancel) {
                    // For example, with Min 1 and Max 10, the text "11" is selected and validation
                    // is cancelled. Otherwise base.OnValidating runs afterwards either way.
                    if(this._numLimitMax != 0.0m || this._numLimitMin != 0.0m) {
                        if(this.DecimalValue() < this._numLimitMin || this._numLimitMax < this.DecimalValue()) {
                            this.SelectAll();
                            e.Cancel = true;
                        }
                    }
                }
            }
            base.OnValidating(e);
        }

    }
}
