/*
 * Draws a bordered message area that paints its Text with GDI+ and can draw a small icon to the
 * left of it. The icon comes from a 16x16 image list loaded from SSMessageBar's resources. Every
 * display property stores its value and calls Invalidate, so all layout happens inside OnPaint.
 * OnPaint measures one line of text, sizes the icon from the font or from a fixed DPI-scaled size,
 * and measures the whole text within its bounds. DrawIcon then places the icon relative to where
 * the text block sits vertically, and the text is drawn under the chosen rendering hint. GetImage
 * maps the image type to an image list entry and makes its corner colour transparent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// Drawing surface hosted by SSMessageBar, which forwards its public properties here; it uses
    /// SSMessageBar's toolbox bitmap.
    /// </summary>
    [ToolboxBitmap(typeof(SSMessageBar), "SSMessageBar.bmp")]
    internal class InternalSSMessageBar : SSPanel, SSITextRenderingControl
    {
        #region 内部変数
        /// <summary>
        /// Holds the icons returned by GetImage; InitializeComponent creates it inside components,
        /// so Dispose releases it.
        /// </summary>
        private System.Windows.Forms.ImageList ilImage;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The initial values of these fields match the DefaultValue attributes on their
        /// properties, so the designer does not serialize them while unchanged; None means no icon
        /// is drawn.
        /// </summary>
        private SSMessageBarImageType _ImageType = SSMessageBarImageType.None;
        private SSMessageBarVerticalAlignment _TextVAlign = SSMessageBarVerticalAlignment.Center;
        private SSMessageBarImageSizeMode _ImageSizeMode = SSMessageBarImageSizeMode.ScaleByFont;
        private bool _WordWrap;
        private SSMessageBarVerticalAlignment _ImageVAlign = SSMessageBarVerticalAlignment.Top;
        /// <summary>
        /// When false, an empty Text makes OnPaint skip all custom drawing, the icon included.
        /// </summary>
        private bool _AlwaysShowImage = false;
        /// <summary>
        /// Its zero value is TextRenderingHint.SystemDefault, which matches the DefaultValue
        /// declared on RenderingHint.
        /// </summary>
        private System.Drawing.Text.TextRenderingHint _renderingHint;
        /// <summary>
        /// Converts the fixed pixel sizes and the font-derived margins in OnPaint to the current
        /// DPI.
        /// </summary>
        DpiUtility _dpiUtility = new DpiUtility();
        #endregion

        public InternalSSMessageBar()
        {
            InitializeComponent();
            // Set through base so the starting values equal the DefaultValue attributes below
            // (Fixed3D, Window, WindowText), and the designer treats them as unchanged.
            base.BorderStyle = BorderStyle.Fixed3D;
            base.BackColor = SystemColors.Window;
            base.ForeColor = SystemColors.WindowText;
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナに必要。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SSMessageBar));
            this.ilImage = new System.Windows.Forms.ImageList(this.components);
            // 
            // ilImage
            // 
            this.ilImage.ImageSize = new System.Drawing.Size(16, 16);
            this.ilImage.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImage.ImageStream")));
            this.ilImage.TransparentColor = System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns ilImage, so disposing it also releases the image list.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// アプリケーションで使用する既定のテキスト
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;

                // The text is drawn by OnPaint itself, so a new value needs a repaint.
                this.Invalidate();
            }
        }

        /// <summary>
        /// このコントロールによって使用されるデフォルトの書体。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;

                // Line height, icon size and margins are all derived from the font in OnPaint, so
                // a new font needs a full repaint.
                this.Invalidate();
            }
        }

        /// <summary>
        /// 前景色
        /// </summary>
        [Browsable(true)]
        [DefaultValue(typeof(System.Drawing.Color), "WindowText")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;

                this.Invalidate();
            }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        [DefaultValue(typeof(Color), "Window")]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// 境界線のスタイル
        /// </summary>
        [DefaultValue(typeof(System.Windows.Forms.BorderStyle), "Fixed3D")]
        public BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            set
            {
                base.BorderStyle = value;
            }
        }

        /// <summary>
        /// メッセージバーの先頭に表示するアイコンの種類を設定または取得します
        /// </summary>
        [DefaultValue(typeof(SSMessageBarImageType), "None")]
        [Description("メッセージバーの先頭に表示するアイコンの種類を設定または取得します")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("★表示")]
        public SSMessageBarImageType ImageType
        {
            get
            {
                return _ImageType;
            }
            set
            {
                _ImageType = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 文字列配列として複数行メッセージバーに表示されるテキストの行です
        /// </summary>
        [Description("文字列配列として複数行メッセージバーに表示されるテキストの行です")]
        [Category("★表示")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String[] Lines
        {
            get
            {
                // Splits on LF and then trims one trailing CR, so both CRLF and bare LF separators
                // work; for example "a" CRLF "b" gives ["a", "b"], and an empty Text gives one
                // empty line.
                String[] lines = this.Text.Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].EndsWith("\r"))
                    {
                        lines[i] = lines[i].Remove(lines[i].Length - 1, 1);
                    }
                }
                return lines;
            }
            set
            {
                // Joins with CRLF, so lines without breaks of their own round-trip through the
                // getter; the Text setter triggers the repaint.
                this.Text = String.Join("\r\n", value);
            }
        }

        /// <summary>
        /// 必要に応じて次の行に折り返すかどうかを設定または取得します。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("★表示")]
        [DefaultValue(false)]
        [Description("必要に応じて次の行に折り返すかどうかを設定または取得します。")]
        public bool WordWrap
        {
            get
            {
                return _WordWrap;
            }
            set
            {
                _WordWrap = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// テキストの縦方向の表示位置を設定または取得します。
        /// </summary>
        [Description("テキストの縦方向の表示位置を設定または取得します。")]
        [Category("★表示")]
        [DefaultValue(typeof(SSMessageBarVerticalAlignment), "Top")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public SSMessageBarVerticalAlignment ImageVAlign
        {
            get
            {
                return _ImageVAlign;
            }
            set
            {
                _ImageVAlign = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// テキストの縦方向の表示位置を設定または取得します。
        /// </summary>
        [DefaultValue(typeof(SSMessageBarVerticalAlignment), "Center")]
        [Description("テキストの縦方向の表示位置を設定または取得します。")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("★表示")]
        public SSMessageBarVerticalAlignment TextVAlign
        {
            get
            {
                return _TextVAlign;
            }
            set
            {
                _TextVAlign = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// アイコンを常に表示するかどうかを設定または取得します。
        /// </summary>
        [Category("★表示")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("アイコンを常に表示するかどうかを設定または取得します。")]
        [DefaultValue(false)]
        public bool AlwaysShowImage
        {
            get
            {
                return this._AlwaysShowImage;
            }
            set
            {
                this._AlwaysShowImage = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// イメージの拡縮の種類を設定または取得します。
        /// </summary>
        [Category("★表示")]
        [DefaultValue(typeof(SSMessageBarImageSizeMode), "ScaleByFont")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("イメージの拡縮の種類を設定または取得します。")]
        public SSMessageBarImageSizeMode ImageSizeMode
        {
            get
            {
                return this._ImageSizeMode;
            }
            set
            {
                this._ImageSizeMode = value;
                this.Invalidate();
            }
        }

        #endregion

        #region フォームイベント

        /// <summary>
        /// SizeChanged イベントを発生させます。
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The text bounds and the icon position are computed from ClientRectangle, so a resize
            // must repaint.
            this.Invalidate();
        }
        #endregion

        #region 描画

        /// <summary>
        /// OnPaint イベントを発生させます。
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // With no text and AlwaysShowImage off, only the base panel painting runs, so no icon
            // is drawn either.
            if (!this.AlwaysShowImage && this.Text == "")
            {
                base.OnPaint(e);
                return;
            }

            //余白計算
            int lineHeight = (int)e.Graphics.MeasureString("Ty", this.Font).Height;//１行分の高さ
            int imageHeight;
            int imageLeftMergin;
            // Fixed icon size used when ImageSizeMode is not ScaleByFont, scaled for DPI.
            int r = 14;
            r = _dpiUtility.ScaleX(r);
            {
                switch (ImageSizeMode)
                {
                    case SSMessageBarImageSizeMode.ScaleByFont:
                        // The icon height follows the font: for a 9 pt font with lineHeight 18,
                        // (18 - 9/12) * 0.85 = 14.66, which rounds up to 15 pixels.
                        imageHeight = (int)Math.Ceiling(((lineHeight - (this.Font.SizeInPoints / 12f)) * 0.85));
                        imageLeftMergin = lineHeight;

                        break;
                    default:
                        // Any other mode uses the fixed DPI-scaled size, with a 17-pixel left
                        // margin before scaling.
                        imageHeight = r;
                        imageLeftMergin = _dpiUtility.ScaleX(17);
                        break;
                }
                // A margin proportional to the font, for example floor(9 * 0.17) = 1 for a 9 pt
                // font before DPI scaling; DrawIcon receives this value as the icon's x
                // coordinate.
                int imageTopMergin = (int)Math.Floor(this.Font.SizeInPoints * 1.0 * 0.17);
                imageTopMergin = _dpiUtility.ScaleX(imageTopMergin);
                int imageRightMergin = _dpiUtility.ScaleX(1);
                int borderTopMergin = _dpiUtility.ScaleY(1);
                int y = borderTopMergin ;

                // The text x offset is the icon height plus the right margin plus the top margin,
                // so the icon column is reserved even when ImageType is None; the height leaves
                // room for the 1-pixel top offset.
                Rectangle textBounds = new Rectangle(imageHeight + imageRightMergin + imageTopMergin, y,
                                            this.ClientRectangle.Width - (imageLeftMergin + imageRightMergin),
                                            this.ClientRectangle.Height - borderTopMergin);

                //文字列描画
                using (StringFormat format = new StringFormat())
                {
                    // NoWrap keeps each line on one row when WordWrap is off; explicit line breaks
                    // in the text still start new lines.
                    if (!_WordWrap)
                    {
                        format.FormatFlags |= StringFormatFlags.NoWrap;
                    }

                    Size textSize;

                    // The measured size of the whole text, limited to the width of the text
                    // bounds, tells DrawIcon how tall the block is; an empty text counts as one
                    // line, so an icon shown through AlwaysShowImage still gets a position.
                    if (this.Text != "")
                    {
                        SizeF size = e.Graphics.MeasureString(this.Text, this.Font, textBounds.Width, format);
                        textSize = new Size((int)size.Width, (int)size.Height);
                    }
                    else
                    {
                        textSize = new Size(1, lineHeight);
                    }

                    // The icon is drawn before the text, using the same textSize and lineHeight
                    // that position the text.
                    if (this._ImageType != SSMessageBarImageType.None)
                    {
                        DrawIcon(e.Graphics, textSize, imageTopMergin, imageHeight, lineHeight);
                    }

                    // TextVAlign maps to the line alignment within textBounds, and Top or any
                    // other value falls to Near; DrawIcon switches on the same value to estimate
                    // where the block starts.
                    switch (this._TextVAlign)
                    {
                        case SSMessageBarVerticalAlignment.Center:
                            format.LineAlignment = StringAlignment.Center;
                            break;
                        case SSMessageBarVerticalAlignment.Bottom:
                            format.LineAlignment = StringAlignment.Far;
                            break;
                        default:
                            format.LineAlignment = StringAlignment.Near;
                            break;
                    }

                    using (Brush brush = new SolidBrush(this.ForeColor))
                    {
                        Graphics g = e.Graphics;
                        // The graphics state is saved and restored so the rendering hint set here
                        // does not carry over to base.OnPaint or to other painting on the same
                        // Graphics.
                        System.Drawing.Drawing2D.GraphicsState saveState = g.Save();
                        try
                        {
                            g.TextRenderingHint = this.RenderingHint;
                            g.DrawString(this.Text, this.Font, brush, textBounds, format);
                        }
                        finally
                        {
                            g.Restore(saveState);
                        }
                    }
                }
            }

            // Base painting runs after the custom drawing, so Paint event handlers see the
            // finished bar.
            base.OnPaint(e);
        }

        /// <summary>
        /// アイコンを描画します
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="textSize">文字列のサイズ</param>
        /// <param name="imageHeight">イメージの高さ</param>
        /// <param name="lineHeight">テキストの高さ</param>
        private void DrawIcon(Graphics g, Size textSize, int imageLeftMergin, int imageHeight, int lineHeight)
        {
            // startY estimates the top of the text block; for Center with a client height of 100
            // and a text height of 18, it is (100 - 18) / 2 = 41.
            int startY;//イメージの描画開始位置
            switch (_TextVAlign)
            {
                case SSMessageBarVerticalAlignment.Center:
                    startY = (this.ClientRectangle.Height - textSize.Height) / 2;
                    break;
                case SSMessageBarVerticalAlignment.Bottom:
                    // Bottom leaves a gap of 2 or 3 pixels: for a height of 100 and a text height
                    // of 18, 100 / 18 = 5 is clamped to 3, so startY = 100 - 18 - 3 = 79.
                    startY = this.ClientRectangle.Height - textSize.Height -
                             Math.Max(2, Math.Min(3, this.ClientRectangle.Height / textSize.Height));

                    break;
                default:
                    startY = 0;
                    break;
            }

            int drawTop;//描画開始位置

            // ImageVAlign then places the icon inside the text block: Center gives 41 + (18 - 15)
            // / 2 = 42 for a 15-pixel icon, Bottom aligns the bottoms, and Top or any other value
            // centres the icon in the first line.
            switch (ImageVAlign)
            {
                case SSMessageBarVerticalAlignment.Center:
                    drawTop = startY + ((textSize.Height - imageHeight) / 2);
                    break;
                case SSMessageBarVerticalAlignment.Bottom:
                    drawTop = startY + textSize.Height - imageHeight;
                    break;
                default:
                    drawTop = startY + ((lineHeight - imageHeight) / 2);
                    break;
            }

            // The icon is drawn as a square with side imageHeight.
            g.DrawImage(GetImage(_ImageType), imageLeftMergin, drawTop, imageHeight, imageHeight);
        }

        /// <summary>
        /// アイコンをイメージリストから取得します
        /// </summary>
        /// <param name="imageType"></param>
        /// <returns>イメージ</returns>
        private System.Drawing.Image GetImage(SSMessageBarImageType imageType)
        {
            // The switch reads the _ImageType field: Heart maps to the first image list entry,
            // Spade to the second, and any other type leaves image null.
            System.Drawing.Image image = null;
            switch (this._ImageType)
            {
                case SSMessageBarImageType.Heart:
                    image = ilImage.Images[0];
                    break;
                case SSMessageBarImageType.Spade:
                    image = ilImage.Images[1];
                    break;
            }

            // For bitmaps, the colour of the top-left pixel is made transparent so the icon
            // corners blend with the background.
            if ((image != null) && (image is System.Drawing.Bitmap))
            {
                //背景色にピクセルの0,0の色を指定(背景色は常に白のため)
                (image as System.Drawing.Bitmap).MakeTransparent((image as System.Drawing.Bitmap).GetPixel(0, 0));
            }
            return image;
        }
        #endregion

        /// <summary>
        /// テキストのレンダリングモードを設定または取得します。
        /// </summary>
        [Description("テキストのレンダリングモードを設定または取得します。")]
        [Category("表示")]
        [DefaultValue(typeof(System.Drawing.Text.TextRenderingHint), "SystemDefault")]
        public System.Drawing.Text.TextRenderingHint RenderingHint
        {
            get
            {
                return this._renderingHint;
            }
            set
            {
                // The hint is applied to the Graphics only around the DrawString call in OnPaint.
                this._renderingHint = value;
                this.Invalidate();
            }
        }
    }
}
