/*
 * Label that paints its own text, using GDI+ DrawString when UseCompatibleTextRendering is true
 * and GDI TextRenderer otherwise. Both paths share the alignment, right-to-left, mnemonic, wrap
 * and ellipsis settings built by CreateStringFormat and the CreateTextFormatFlags overloads.
 * PreferredWidth and PreferredHeight measure with those same settings, and while AutoSize is on,
 * SetBoundsCore uses them in place of a changed width or height; during that call the _nowSizing
 * flag makes AutoSize read false. With UseZoom on, each text change recomputes the font size: it
 * either switches to a fixed small size past a byte limit or steps the size down until the text
 * fits the client width. The SSIDrawControl members let callers run the same painting on a
 * Graphics they supply.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Security.Permissions;
using SELROTEC.ACLibrary.Text;


namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// Label(ラベル)コントロールを表します。
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.Label))]
    public class SSLabel : Label, SSIDrawControl, SSITextRenderingControl
    {
        /// <summary>
        /// Applied to the Graphics in OnPaint before any text is drawn; it is changed through
        /// RenderingHint, which also repaints.
        /// </summary>
        private TextRenderingHint _renderingHint = TextRenderingHint.SystemDefault;
        private bool _wordWrap = true;
        /// <summary>
        /// True only while SetBoundsCore runs, and AutoSize reports false for that time.
        /// </summary>
        private bool _nowSizing;
        /// <summary>
        /// Practically unbounded size, so TextRenderer measures the text as one line with no limit.
        /// </summary>
        private static readonly Size _maxSize = new Size(int.MaxValue, int.MaxValue);

        /// <summary>
        /// SSLabel クラスの新しいインスタンスを初期化します。
        /// </summary>
        public SSLabel() : base()
        {
            // Mnemonics are turned off and GDI+ rendering on. The redeclared properties below
            // carry DefaultValue attributes that match these values, so the designer treats them
            // as defaults.
            this.UseMnemonic = false;
            this.UseCompatibleTextRendering = true;
        }

        /// <summary>
        /// ニーモニックを文字列として表示するか、アクセス キーとして表示するかを指定する値を取得または設定します。
        /// </summary>
        [DefaultValue(false)]
        public new bool UseMnemonic
        {
            // Redeclared only to attach DefaultValue(false); reads and writes go straight to the
            // base property.
            get
            {
                return base.UseMnemonic;
            }
            set
            {
                base.UseMnemonic = value;
            }
        }

        /// <summary>
        /// コントロールのテキスト描画に GDI+ または GDI を使用するかどうかを指定する値を取得または設定します。
        /// </summary>
        [DefaultValue(true)]
        public new bool UseCompatibleTextRendering
        {
            get
            {
                // Redeclared only to attach DefaultValue(true); the mode chosen here decides which
                // drawing and measuring branch every method below takes.
                return base.UseCompatibleTextRendering;
            }
            set
            {
                base.UseCompatibleTextRendering = value;
            }
        }

        /// <summary>
        /// コントロールに表示される行の配列を取得または設定します。
        /// </summary>
        [Category("表示")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("文字列配列として複数行ラベルに表示されるテキストの行です")]
        public string[] Lines
        {
            get
            {
                // The text is split on '\n' and a trailing '\r' is removed from each piece, so
                // "\n" and "\r\n" breaks give the same lines: "a\r\nb\nc" gives {"a","b","c"}.
                // Empty text gives a single empty line.
                string[] ss = this.Text.Split(new char[] { '\n' });

                for (int i = 0; i < ss.Length; i++)
                {
                    if (ss[i].EndsWith("\r"))
                    {
                        ss[i] = ss[i].Remove(ss[i].Length - 1, 1);
                    }
                }

                return ss;
            }
            set
            {
                // The lines are joined with Environment.NewLine, so for lines without embedded
                // breaks, reading Lines back returns the same array.
                this.Text = string.Join(Environment.NewLine, value);
            }
        }

        /// <summary>
        /// 行が必要に応じて自動的に折り返されるかどうかを示します。
        /// </summary>
        [DefaultValue(true)]
        [Category("動作")]
        [Description("行が必要に応じて自動的に折り返されるかどうかを示します(AutoSizeプロパティがfalseの時のみ有効です)。")]
        public bool WordWrap
        {
            get
            {
                return this._wordWrap;
            }
            set
            {
                // Only repaints; the size is not recomputed. The value is also read by
                // CreateStringFormat and CreateTextFormatFlags.
                this._wordWrap = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// 行が表示しきれないときに、省略記号を表示するかどうかを示します。
        /// </summary>
        [Description("行が表示しきれないときに、省略記号を表示するかどうかを示します。")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("AutoEllipsis プロパティを使用してください")]
        [Category("動作")]
        [DefaultValue(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowEllipsis
        {
            get
            {
                // Alias of AutoEllipsis; both accessors read and write the same base value.
                return this.AutoEllipsis;
            }
            set
            {
                this.AutoEllipsis = value;
            }
        }

        /// <summary>
        /// コントロールの推奨高さを返します。
        /// </summary>
        public override int PreferredHeight
        {
            get
            {
                int preferredHeight;
                // With GDI rendering the base calculation is used unchanged. With GDI+ the height
                // is FontHeight times the number of explicit lines from Lines, plus 6 with a
                // border or 3 without. For example, FontHeight 12 and two lines without a border
                // give 27. Lines produced by wrapping are not counted.
                if (!this.UseCompatibleTextRendering)
                {
                    preferredHeight = base.PreferredHeight;
                }
                else
                {
                    preferredHeight = 0;

                    Graphics measurementGraphics = this.CreateGraphics();
                    try
                    {
                        preferredHeight = this.FontHeight * this.Lines.Length;
                        if (this.BorderStyle != BorderStyle.None)
                        {
                            preferredHeight += 6;
                        }
                        else
                        {
                            preferredHeight += 3;
                        }
                    }
                    finally
                    {
                        measurementGraphics.Dispose();
                    }
                }
                return preferredHeight;
            }
        }

        /// <summary>
        /// コントロールのサイズがコントロールの内容に基づいて自動的に調整されるかどうかを示します。
        /// </summary>
        public override bool AutoSize
        {
            get
            {
                // AutoSize reads false while SetBoundsCore runs. Code reached from there, such as
                // CreateStringFormat during PreferredWidth, therefore builds its format as if
                // AutoSize were off.
                if (this._nowSizing)
                {
                    return false;
                }
                else
                {
                    return base.AutoSize;
                }
            }
            set
            {
                base.AutoSize = value;
            }
        }


        /// <summary>
        /// パフォーマンスを向上させるために、コントロールのサイズと場所を設定します。
        /// </summary>
        /// <param name="x">コントロールの新しい Left プロパティの値。</param>
        /// <param name="y">コントロールの新しい Top プロパティ値。</param>
        /// <param name="width">コントロールの新しい Width プロパティ値。</param>
        /// <param name="height">コントロールの新しい Height プロパティ値。</param>
        /// <param name="specified">値で指定する境界。</param>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The real AutoSize value is captured before _nowSizing is raised, because the
            // property reads false afterwards. With AutoSize on, only a dimension that differs
            // from the current size is replaced by its preferred value. For example, a width
            // change from 100 to 120 becomes PreferredWidth, while an unchanged height is kept, so
            // moving the label leaves its size alone.
            bool isAutoSize = base.AutoSize;

            _nowSizing = true;
            try
            {
                if (isAutoSize)
                {
                    Size size = this.Size;

                    if (width != size.Width)
                    {
                        width = this.PreferredWidth;
                    }

                    if (height != size.Height)
                    {
                        height = this.PreferredHeight;
                    }
                }
                base.SetBoundsCore(x, y, width, height, specified);
            }
            finally
            {
                // Reset in finally so an exception from the base call cannot leave AutoSize stuck
                // reading false.
                _nowSizing = false;
            }
        }

        /// <summary>
        /// コントロールの推奨の幅を返します。
        /// </summary>
        public override int PreferredWidth
        {
            get
            {
                // The text is measured on one unconstrained line (width int.MaxValue, or _maxSize
                // for TextRenderer), and the result is truncated to int. It is then widened by 1
                // pixel without a border or by 3 pixels with one, so a GDI+ width of 57.6 without
                // a border gives 58.
                int preferredWidth = 0;
                Graphics g = this.CreateGraphics();
                try
                {

                    using (StringFormat stringFormatGDI = this.CreateStringFormat())
                    {
                        if (this.UseCompatibleTextRendering)
                        {
                            preferredWidth = (int)g.MeasureString(Text, Font, int.MaxValue, stringFormatGDI).Width;
                        }
                        else
                        {
                            TextFormatFlags flags = this.CreateTextFormatFlags();
                            preferredWidth = TextRenderer.MeasureText(g, Text, Font, _maxSize, flags).Width;
                        }
                    }
                    if (this.BorderStyle == BorderStyle.None)
                    {
                        preferredWidth++;//１バイト文字で末尾が見切れるのをとりあえず回避
                    }
                    else
                    {
                        preferredWidth += 3;
                    }
                }
                finally
                {
                    g.Dispose();
                }
                return preferredWidth;
            }
        }

        /// <summary>
        /// OnPaint イベントを発生させます。
        /// </summary>
        /// <param name="e">描画イベント引数。</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // In GDI+ mode the Graphics state is saved and restored around the drawing, so the
            // rendering hint does not carry past this call; the GDI branch sets the hint without
            // restoring it. Neither branch calls base.OnPaint, so RaisePaintEvent is what delivers
            // Paint to subscribers, after the image and text are drawn.
            if (this.UseCompatibleTextRendering)
            {
                GraphicsState gs = e.Graphics.Save();
                e.Graphics.TextRenderingHint = _renderingHint;

                try
                {
                    if (this.Image != null)
                    {
                        this.DrawImage(e.Graphics, this.Image, base.ClientRectangle, this.RtlTranslateAlignment(this.ImageAlign));
                    }

                    using (StringFormat stringFormat = this.CreateStringFormat())
                    {
                        // A disabled label draws its text in SystemColors.ControlDark instead of
                        // ForeColor, in both rendering modes.
                        if (this.Enabled)
                        {
                            using (Brush brush = new SolidBrush(ForeColor))
                            {
                                e.Graphics.DrawString(Text, Font, brush, ClientRectangle, stringFormat);
                            }
                        }
                        else
                        {
                            using (Brush brush2 = new SolidBrush(SystemColors.ControlDark))
                            {
                                e.Graphics.DrawString(Text, Font, brush2, ClientRectangle, stringFormat);
                            }
                        }
                    }
                    this.RaisePaintEvent(this, e);
                }
                finally
                {
                    e.Graphics.Restore(gs);
                }
            }
            else
            {
                e.Graphics.TextRenderingHint = this._renderingHint;

                if (this.Image != null)
                {
                    this.DrawImage(e.Graphics, this.Image, base.ClientRectangle, this.RtlTranslateAlignment(this.ImageAlign));
                }

                TextFormatFlags flags = this.CreateTextFormatFlags();

                // if the label is disabled, then simply pass in the disabled state
                if (this.Enabled)
                {
                    TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, flags);
                }
                else
                {
                    TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, SystemColors.ControlDark, flags);
                }
                this.RaisePaintEvent(this, e);
            }
        }

        /// <summary>
        /// ラベルのテキスト表示に使用する書式情報を指定する StringFormat の新しいインスタンスを作成します。
        /// </summary>
        /// <returns>StringFormat クラスのインスタンス。</returns>
        private StringFormat CreateStringFormat()
        {
            // Each ContentAlignment value maps to a horizontal Alignment and a vertical
            // LineAlignment. Near, Center and Far stand for left, center and right, or for top,
            // middle and bottom; MiddleRight, for example, gives Far and Center.
            StringFormat stringFormat = new StringFormat();

            // TextAlign 
            switch (this.TextAlign)
            {
                case ContentAlignment.TopLeft:
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.MiddleLeft:
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomLeft:
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.TopCenter:
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.MiddleCenter:
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomCenter:
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.TopRight:
                    stringFormat.Alignment = StringAlignment.Far;
                    stringFormat.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.MiddleRight:
                    stringFormat.Alignment = StringAlignment.Far;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomRight:
                    stringFormat.Alignment = StringAlignment.Far;
                    stringFormat.LineAlignment = StringAlignment.Far;
                    break;
            }

            // Text Direction
            if (this.RightToLeft == RightToLeft.Yes)
            {
                stringFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            }

            // Text Mnemonics
            if (!this.UseMnemonic)
            {
                // With mnemonics off, an ampersand is drawn literally. With mnemonics on, the
                // underline shows only when ShowKeyboardCues is true and is hidden otherwise.
                stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            }
            else if (this.ShowKeyboardCues)
            {
                stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            }
            else
            {
                stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Hide;
            }

            // Measurable Range
            if ((this.Font.Style & FontStyle.Bold) != FontStyle.Bold)
            {
                stringFormat.SetMeasurableCharacterRanges(new CharacterRange[]{new CharacterRange(0, this.Text.Length)});
            }

            // NoWrap and ellipsis trimming apply only when AutoSize reads false, which includes
            // every call made while SetBoundsCore is running.
            if (!this.WordWrap)
            {
                if (!this.AutoSize)
                {
                    stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
                }
            }

            if (AutoEllipsis && !this.AutoSize)
            {
                stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            }
            return stringFormat;
        }

        /// <summary>
        /// ラベルのテキストに使用する書式情報を指定する TextForamtFlags の新しいインスタンスを作成します。
        /// </summary>
        /// <returns>TextFormatFlags の新しいインスタンス。</returns>
        private TextFormatFlags CreateTextFormatFlags()
        {
            // The space available for text is the control size minus borders and padding; the
            // overload below uses that size to decide whether word breaking is kept.
            return this.CreateTextFormatFlags(this.Size - this.GetBordersAndPadding());
        }

        /// <summary>
        /// コントロールの境界線とパディングの大きさを取得します。
        /// </summary>
        /// <returns></returns>
        private Size GetBordersAndPadding()
        {
            // The total is Padding plus the non-client area reported by SizeFromClientSize for an
            // empty client, with 2 more pixels each way for a Fixed3D border. For example, a
            // Padding of 3 on every side with no non-client area gives (6, 6), or (8, 8) with
            // Fixed3D.
            Size bounds = this.Padding.Size;
            bounds += this.SizeFromClientSize(Size.Empty);

            if (this.BorderStyle == BorderStyle.Fixed3D)
            {
                bounds += new Size(2, 2);
            }

            return bounds;
        }

        /// <summary>
        /// ラベルのテキストに使用する TextFormatFlags を作成します。
        /// </summary>
        /// <param name="constrainingSize">横及び縦の最大値</param>
        /// <returns>新しいTextFormatFlags</returns>
        private TextFormatFlags CreateTextFormatFlags(Size constrainingSize)
        {
            TextFormatFlags flags = this.CreateTextFormatFlags(this.TextAlign, this.AutoEllipsis, this.UseMnemonic);

            // Word breaking is dropped when the text fits on one line within the constraining
            // width. Text measuring 80 pixels in an area 100 pixels wide, for example, is drawn
            // without WordBreak or TextBoxControl.
            if (!this.TextRequiresWordBreak(this.Text, this.Font, constrainingSize, flags))
            {
                flags &= ~(TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);    
            }

            return flags;
        }


        /// <summary>
        /// ラベルのテキストに使用する TextFormatFlags を作成します。
        /// </summary>
        /// <param name="textAlign">水平位置及び垂直位置</param>
        /// <param name="showEllipsis">省略時に末尾の長さを省略するかどうか</param>
        /// <param name="useMnemonic">ニーモニックな文字を表示させるかどうか</param>
        /// <returns>新しいTextFormatFlags</returns>
        private TextFormatFlags CreateTextFormatFlags(ContentAlignment textAlign, bool showEllipsis, bool useMnemonic)
        {
            // The alignment is mirrored for right-to-left first, so the flags reflect the side the
            // text is actually drawn on. Word breaking starts on and is removed when WordWrap is
            // false. The ellipsis and right-to-left flags follow the parameters and settings.
            // NoPrefix is set when mnemonics are off, and HidePrefix when mnemonics are on but
            // keyboard cues are hidden.
            textAlign = this.RtlTranslateContent(textAlign);
            TextFormatFlags flags = this.TextFormatFlagsForAlignmentGDI(textAlign);
            // Makes TextRenderer keep any translation transform already set on the Graphics.
            flags |= TextFormatFlags.PreserveGraphicsTranslateTransform;
            flags |= TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak;

            if (showEllipsis)
            {
                flags |= TextFormatFlags.EndEllipsis;
            }

            if (this.RightToLeft == RightToLeft.Yes)
            {
                flags |= TextFormatFlags.RightToLeft;
            }

            if (!useMnemonic)
            {
                flags |= TextFormatFlags.NoPrefix;
            }
            else if (!this.ShowKeyboardCues)
            {
                flags |= TextFormatFlags.HidePrefix;
            }

            if (!this.WordWrap)
            {
                flags &= ~(TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
            }

            return flags;
        }

        /// <summary>
        /// ラベルのテキスト表示に使用する書式情報を指定する TextForamtFlags の新しいインスタンスを作成します。
        /// </summary>
        /// <param name="align">水平位置及び垂直位置</param>
        /// <returns>新しいTextFormatFlags</returns>
        private TextFormatFlags TextFormatFlagsForAlignmentGDI(ContentAlignment align)
    {
        // Combines the vertical flag from TranslateAlignmentForGDI with the horizontal flag from
        // TranslateLineAlignmentForGDI. MiddleRight gives VerticalCenter | Right, and TopLeft
        // gives Default, which TextRenderer draws at the top left.
        TextFormatFlags flags = TextFormatFlags.Default;
        flags |= this.TranslateAlignmentForGDI(align);
        return (flags | this.TranslateLineAlignmentForGDI(align));
    }

    /// <summary>
    /// 指定した位置に対応した値を返却します。
    /// </summary>
    /// <param name="align">水平位置及び垂直位置</param>
    /// <returns>垂直位置。</returns>
        private TextFormatFlags TranslateAlignmentForGDI(ContentAlignment align)
    {
        TextFormatFlags flags;
        // Each ContentAlignment value is a single bit, so masking with the three bottom values or
        // the three middle values tests the row. Anything else is the top row, which needs no
        // flag.
        if ((align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
        {
            flags = TextFormatFlags.Bottom;
        }
        else if ((align & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
        {
            flags = TextFormatFlags.VerticalCenter;
        }
        else
        {
            flags = TextFormatFlags.Default;
        }
        return flags;
    }

        /// <summary>
        /// 指定した位置に対応した値を返却します。
        /// </summary>
        /// <param name="align">水平位置及び垂直位置</param>
        /// <returns>水平位置。</returns>
        private TextFormatFlags TranslateLineAlignmentForGDI(ContentAlignment align)
    {
        TextFormatFlags flags;
        // Same bit test, but by column: any right value gives Right, any center value gives
        // HorizontalCenter, and the left column falls through to Default.
        if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
        {
            flags = TextFormatFlags.Right;
        }
        else if ((align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
        {
            flags = TextFormatFlags.HorizontalCenter;
        }
        else
        {
            flags = TextFormatFlags.Default;
        }
        return flags;
    }

    /// <summary>
    /// 単語の境界線で折りたたむかを判断します。
    /// </summary>
        /// <param name="text">テキスト文</param>
        /// <param name="font">フォント</param>
        /// <param name="size">横及び縦の最大値</param>
        /// <param name="flags">フラグ</param>
        /// <returns>true：折りたたむ、false：折りたたまない</returns>
        private bool TextRequiresWordBreak(string text, Font font, Size size, TextFormatFlags flags)
    {
        // WordBreak is cleared so the measurement covers one unbroken line; only its width is
        // compared with the available width.
        flags &= ~TextFormatFlags.WordBreak;
        return (TextRenderer.MeasureText(text, font, _maxSize, flags).Width > size.Width);
    }

        /// <summary>
        /// 特定の倍率でコントロールを拡大または縮小します。
        /// </summary>
        /// <param name="factor">拡大率倍率</param>
        /// <param name="specified">値で指定する境界。</param>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Scaling is passed to the base class only when all bounds are specified; any partial
            // request leaves the control unscaled.
            if (specified == BoundsSpecified.All)
            {
                base.ScaleControl(factor, specified);
            }
        }


        /// <summary>
        /// Stops OnTextChanged from running again while it is adjusting the font.
        /// </summary>
        private bool _textChangedFlag = true;

        /// <summary>
        /// Text プロパティの値が変更されたときに発生します。
        /// </summary>
        /// <param name="e">イベント データを格納している EventArgs。</param>
        protected override void OnTextChanged(EventArgs e)
        {
            // A nested call made during the font adjustment returns at once, without raising
            // TextChanged.
            if (!_textChangedFlag)
            {
                return;
            }

            _textChangedFlag = false;

            try
            {
                if (this.UseZoom)
                {
                    float sizeInPoint = this.ZoomDefaultFontSizeInPoint;

                    // Zoom does nothing until the parent's base font size is set (not 0) and the
                    // label has a parent.
                    if (this.ZoomParentDefaultFontSizeInPoint != 0 && this.Parent != null)
                    {
                        // There are two zoom strategies. When both ZoomMaxDispLimit and
                        // ZoomSmallSizeInPoint are set, the byte length of the text from
                        // SSStringUtils.GetStringBytes chooses the font size. Past the limit, the
                        // small size is scaled by the parent's current font size over
                        // ZoomParentDefaultFontSizeInPoint; small size 8, parent font 15 and
                        // parent default 10 give 12 points. Otherwise the font is shrunk until the
                        // text fits, in the branch below.
                        if (ZoomMaxDispLimit != 0 && this.ZoomSmallSizeInPoint != 0)
                        {
                            if (SSStringUtils.GetStringBytes(this.Text) > ZoomMaxDispLimit)
                            {
                                sizeInPoint = this.ZoomSmallSizeInPoint * this.Parent.Font.SizeInPoints / _zoomParentDefaultFontSizeInPoint;
                                Font newFont = new Font(this.Font.FontFamily, sizeInPoint, this.Font.Style, GraphicsUnit.Point, this.Font.GdiCharSet, this.Font.GdiVerticalFont);
                                this.Font = newFont;
                            }
                            else if (this.Font.SizeInPoints != this._zoomDefaultFontSizeInPoint)
                            {
                                // Back under the limit, the font is set to
                                // ZoomDefaultFontSizeInPoint as given, and only when the current
                                // size differs from it.
                                this.Font = new Font(this.Font.FontFamily, this._zoomDefaultFontSizeInPoint, this.Font.Style, GraphicsUnit.Point, this.Font.GdiCharSet, this.Font.GdiVerticalFont);
                            }
                        }
                        else
                        {
                            Font selectedFont = null;
                            using (Graphics g = this.CreateGraphics())
                            {
                                using (StringFormat stringFormat = this.CreateStringFormat())
                                {
                                    // Measures one unwrapped, untrimmed line, so the width covers
                                    // the whole text.
                                    stringFormat.Trimming = StringTrimming.None;
                                    stringFormat.FormatFlags = StringFormatFlags.NoWrap;

                                    // The search starts from the default size scaled by the
                                    // parent's current font size over its default size. For
                                    // example, a default of 10 with parent font 12 and parent
                                    // default 10 starts at 12 points.
                                    sizeInPoint = _zoomDefaultFontSizeInPoint * this.Parent.Font.SizeInPoints / _zoomParentDefaultFontSizeInPoint;

                                    // Empty text is measured as a single placeholder character, so
                                    // the search still produces a size.
                                    string targetString = string.IsNullOrEmpty(this.Text) ? "■" : this.Text;

                                    // The size steps down by 0.2 points. Math.Max clamps the last
                                    // step to exactly 1, so the equality test below ends the loop
                                    // at 1 point even if the text never fits.
                                    for (float fontSizeInPoint = sizeInPoint; fontSizeInPoint >= 1; fontSizeInPoint = Math.Max(1, fontSizeInPoint - 0.2f))
                                    {
                                        selectedFont = new Font(
                                            this.Font.FontFamily.Name,
                                            fontSizeInPoint,
                                            this.Font.Style,
                                            this.Font.Unit,
                                            this.Font.GdiCharSet,
                                            this.Font.GdiVerticalFont);

                                        float targetLength;
                                        if (this.UseCompatibleTextRendering)
                                        {
                                            targetLength = g.MeasureString(targetString, selectedFont, this.ClientSize, stringFormat).Width;
                                        }
                                        else
                                        {
                                            TextFormatFlags flags = this.CreateTextFormatFlags();
                                            flags &= ~(TextFormatFlags.EndEllipsis | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                                            Size size = TextRenderer.MeasureText(g, targetString, selectedFont, this.ClientSize, flags);
                                            targetLength = size.Width;
                                        }

                                        if (fontSizeInPoint == 1)
                                        {
                                            break;
                                        }

                                        // The first size whose width is strictly narrower than the
                                        // client width is kept; if nothing fits, the 1-point font
                                        // is kept.
                                        if (this.ClientSize.Width > targetLength)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }

                            if (selectedFont != null)
                            {
                                // The font is replaced only when the chosen font differs from the
                                // current one.
                                if (!selectedFont.Equals(this.Font))
                                {
                                    this.Font = selectedFont;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                _textChangedFlag = true;
            }

            // Runs after the font is settled, so TextChanged handlers see the final font.
            base.OnTextChanged(e);
        }

        private float _zoomParentDefaultFontSizeInPoint = 0;

        /// <summary>
        /// ズーム機能を利用する場合の親コントロールのフォントサイズを取得または設定します。
        /// </summary>
        [Description("ズーム機能を利用する場合の親コントロールのフォントサイズを取得または設定します。")]
        [DefaultValue(0.0f)]
        public float ZoomParentDefaultFontSizeInPoint
        {
            get
            {
                // Zero, the default, turns off every zoom calculation in OnTextChanged, where this
                // value is used as a divisor. A change takes effect only at the next text change.
                return _zoomParentDefaultFontSizeInPoint;
            }
            set
            {
                this._zoomParentDefaultFontSizeInPoint = value;
            }
        }

        private float _zoomDefaultFontSizeInPoint = 0;

        /// <summary>
        /// ズーム機能を利用する場合の基準となるフォントを取得または設定します。
        /// </summary>
        [Description("ズーム機能を利用する場合の基準となるフォントを取得または設定します。")]
        [DefaultValue(0.0f)]
        public float ZoomDefaultFontSizeInPoint
        {
            get
            {
                // Base point size for zooming; it is read only in OnTextChanged, so a change shows
                // at the next text change.
                return _zoomDefaultFontSizeInPoint;
            }
            set
            {
                this._zoomDefaultFontSizeInPoint = value;
            }
        }

        private bool _useZoom = false;

        /// <summary>
        /// ズーム機能を利用するかどうかを取得または設定します。
        /// </summary>
        [Description("ズーム機能を利用するかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool UseZoom
        {
            get
            {
                return _useZoom;
            }
            set
            {
                // Turning zoom on also turns AutoSize and WordWrap off, so fitting is done against
                // a fixed width on one line. Turning it off clears ZoomMaxDispLimit and
                // ZoomSmallSizeInPoint, so enabling zoom again starts with shrink-to-fit. The font
                // is neither restored nor recomputed here.
                if (_useZoom == value)
                {
                    return;
                }

                this._useZoom = value;
                if (_useZoom)
                {
                    this.AutoSize = false;
                    this.WordWrap = false;
                    return;
                }

                this.ZoomMaxDispLimit = 0;
                this.ZoomSmallSizeInPoint = 0;
            }
        }

        private int _zoomMaxDispLimit = 0;

        /// <summary>
        /// ズーム機能を利用する場合の基準となる長さを取得または設定します。
        /// </summary>
        [Description("ズーム機能を利用する場合の基準となる長さを取得または設定します。")]
        [DefaultValue(0)]
        public int ZoomMaxDispLimit
        {
            get
            {
                // Byte-length threshold for switching to ZoomSmallSizeInPoint; 0 selects
                // shrink-to-fit instead.
                return _zoomMaxDispLimit;
            }
            set
            {
                if (_zoomMaxDispLimit == value)
                {
                    return;
                }

                this._zoomMaxDispLimit = value;
            }
        }

        private float _zoomSmallSizeInPoint = 0;

        /// <summary>
        /// ズーム時のポイント単位のフォントサイズを取得または設定します。
        /// </summary>
        [Description("ズーム時のポイント単位のフォントサイズを取得または設定します。")]
        [DefaultValue(0.0f)]
        public float ZoomSmallSizeInPoint
        {
            get
            {
                // Point size used past ZoomMaxDispLimit, before the parent scaling; 0 selects
                // shrink-to-fit.
                return _zoomSmallSizeInPoint;
            }
            set
            {
                if (_zoomSmallSizeInPoint == value)
                {
                    return;
                }

                this._zoomSmallSizeInPoint = value;
            }
        }

        #region SSIDrawControl メンバ

        /// <summary>
        /// 指定したグラフィック領域にコントロールを描画します。
        /// </summary>
        /// <param name="g">描画先グラフィックオブジェクト。</param>
        /// <param name="drawRect">描画先の区域。</param>
        /// <param name="drawBackground">背景も描画するか。</param>
        public void DrawControl(Graphics g, Rectangle drawRect, bool drawBackground)
        {
            // Drawing onto another surface is handed to SSIDrawControlUtils, with this control
            // passed along.
            SSIDrawControlUtils.DrawControl(this, g, drawRect, drawBackground);
        }

        /// <summary>
        /// 指定したグラフィック領域にコントロールを描画します。
        /// </summary>
        /// <param name="e">描画イベント引数。</param>
        public void PerformPaint(PaintEventArgs e)
        {
            // Runs this class's OnPaint directly, so the Paint event is raised as part of the
            // call.
            this.OnPaint(e);
        }

        /// <summary>
        /// 指定したグラフィック領域にコントロールの背景を描画します。
        /// </summary>
        /// <param name="e">描画イベント引数。</param>
        public void PerformPaintBackGround(PaintEventArgs e)
        {
            // Calls the base background painting directly, skipping any override of
            // OnPaintBackground.
            base.OnPaintBackground(e);
        }
        #endregion

        /// <summary>
        /// 文字列のレンダリングモード
        /// </summary>
        [Description("テキストのレンダリングモードを設定または取得します。")]
        [DefaultValue(typeof(TextRenderingHint), "SystemDefault")]
        [Category("表示")]
        public TextRenderingHint RenderingHint
        {
            get
            {
                return _renderingHint;
            }
            set
            {
                // Repaints so the new hint takes effect at the next OnPaint; the measuring code
                // does not use it.
                _renderingHint = value;
                Invalidate();
            }
        }

    }

}
