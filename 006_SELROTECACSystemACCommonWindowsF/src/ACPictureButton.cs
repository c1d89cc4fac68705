/*
 * Draws a button entirely from images. Each paint clears the surface, picks one image (pressed,
 * hover or focus, disabled, or background) from flags kept by the mouse and key handlers, and
 * stretches it over the client area. It then draws the text and, at run time, a focus rectangle.
 * The mouse and key overrides only change _isPressed and _isMouseHover and call Invalidate, so
 * OnPaint is the one place where state turns into pixels. Each override still calls the base
 * handler afterwards. In the designer a simpler path is painted that ignores press and hover
 * state.
 */
using System;
using SELROTEC.ACLibrary.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using SELROTEC.ACLibrary.ComponentModel;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{    
    /// <summary>
    /// 画像付きでクリックイベントを発生させたい時に使用する
    /// </summary>
    [Description("画像付きでクリックイベントを発生させます。")]
    [ToolboxBitmap(typeof(ACPictureButton), "ACPictureButton.bmp")]
    public class ACPictureButton : SSButton
    {
        #region フィールド

        /// <summary>
        /// マウスが押されているか
        /// </summary>
        private bool _isPressed;

        /// <summary>
        /// マウスが重なっているか
        /// </summary>
        private bool _isMouseHover;

        /// <summary>
        /// Images chosen by OnPaint for the pressed, hovered or focused, and disabled states; a
        /// null image makes PaintImage fall back to BackgroundImage.
        /// </summary>
        private Image _pressedImage;
        private Image _mouseHoverImage;
        private Image _disabledImage;

        /// <summary>
        /// Set through IsPaintFocusImage; when true, a focused button shows the hover image even
        /// without the mouse over it.
        /// </summary>
        private bool _isPaintFocusImage;

        /// <summary>
        /// Set through IsGrayoutText; read only by PaintText, and it matters only while Enabled is
        /// false.
        /// </summary>
        private bool _isGrayoutText;

        private System.ComponentModel.IContainer components;

        #endregion

        #region 初期化

        public ACPictureButton()
        {
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 押したときに表示する画像を指定する
        /// </summary>
        [Browsable(true)]
        [DefaultValue(null)]
        [Description("ボタンが押された時に表示するイメージを指定します。")]
        public Image PressedImage
        {
            // None of the three image setters call Invalidate, so a newly assigned image appears
            // at the next repaint.
            get { return _pressedImage; }
            set { _pressedImage = value; }
        }

        /// <summary>
        /// マウスが重なっているときに表示する画像を指定する
        /// </summary>
        [Browsable(true)]
        [Description("マウスポインタがコントロール上に来たときのイメージを指定します")]
        [DefaultValue(null)]
        public Image MouseHoverImage
        {

            get { return _mouseHoverImage; }
            set { _mouseHoverImage = value; }
        }

        /// <summary>
        /// Disableのときに表示する画像を指定する
        /// </summary>
        [Browsable(true)]
        [DefaultValue(null)]
        [Description("ボタンのEnabledがfalseのときに表示するイメージを指定します。。")]
        public Image DisabledImage
        {
            get { return _disabledImage; }
            set { _disabledImage = value; }
        }

        #endregion
        
        #region イベント

        /// <summary>
        /// 指定したテキストを描画する
        /// </summary>
        /// <param name="g"></param>
        private void PaintText(Graphics g)
        {
            // Empty text skips the text pass entirely, so an image-only button draws nothing over
            // its picture.
            if (Text.Length > 0)
            {
                // TextAlign is split into the two StringFormat axes: Alignment is horizontal and
                // LineAlignment is vertical, with Near, Center and Far meaning left or top,
                // middle, and right or bottom.
                StringFormat s = new StringFormat();                

                switch (this.TextAlign)
                {
                    case ContentAlignment.BottomCenter:
                        s.Alignment = StringAlignment.Center;
                        s.LineAlignment = StringAlignment.Far;
                        break;
                    case ContentAlignment.BottomLeft:
                        s.Alignment = StringAlignment.Near;
                        s.LineAlignment = StringAlignment.Far;
                        break;
                    case ContentAlignment.BottomRight:
                        s.Alignment = StringAlignment.Far;
                        s.LineAlignment = StringAlignment.Far;
                        break;
                    case ContentAlignment.MiddleCenter:
                        s.Alignment = StringAlignment.Center;
                        s.LineAlignment = StringAlignment.Center;
                        break;
                    case ContentAlignment.MiddleLeft:
                        s.Alignment = StringAlignment.Near;
                        s.LineAlignment = StringAlignment.Center;
                        break;
                    case ContentAlignment.MiddleRight:
                        s.Alignment = StringAlignment.Far;
                        s.LineAlignment = StringAlignment.Center;
                        break;
                    case ContentAlignment.TopCenter:
                        s.Alignment = StringAlignment.Center;
                        s.LineAlignment = StringAlignment.Near;
                        break;
                    case ContentAlignment.TopLeft:
                        s.Alignment = StringAlignment.Near;
                        s.LineAlignment = StringAlignment.Near;
                        break;
                    case ContentAlignment.TopRight:
                        s.Alignment = StringAlignment.Far;
                        s.LineAlignment = StringAlignment.Near;
                        break;
                }

                // Gray text needs both conditions. An enabled button, or a disabled one with
                // IsGrayoutText false, keeps ForeColor.
                Brush foreBrush =
                    (Enabled == false && _isGrayoutText == true)
                    ? new SolidBrush(SystemColors.GrayText)
                    : new SolidBrush(ForeColor);

                // The text is laid out over the whole ClientRectangle, so it sits on top of the
                // image drawn just before it rather than beside it.
                g.DrawString(Text, Font, foreBrush, ClientRectangle, s);                
                // A new brush is created on every paint, so it is released right after drawing.
                foreBrush.Dispose();
            }
        }

        /// <summary>
        /// Imageを描画する
        /// 指定されていなければ、BackgroundImageを描画する。
        /// </summary>
        /// <param name="g"></param>
        /// <param name="image"></param>
        private void PaintImage(Graphics g, Image image)
        {
            // The source rectangle is the whole image and the destination is the whole client
            // area, so the image is stretched to the control's size whatever its aspect ratio.
            using (ImageAttributes ia = new ImageAttributes())
            {
                // TileFlipXY mirrors the image at its edges. When GDI+ samples just past the
                // border while scaling, it finds image pixels instead of transparency, which would
                // otherwise show as a faint line along the edges.
                ia.SetWrapMode(WrapMode.TileFlipXY);
                if (image != null)
                {
                    g.DrawImage(image, ClientRectangle,
                        0, 0, image.Width, image.Height,
                        GraphicsUnit.Pixel, ia);
                }
                else if (BackgroundImage != null)
                {
                    // A null image falls back to BackgroundImage; when both are null nothing is
                    // drawn and the cleared surface shows through.
                    g.DrawImage(BackgroundImage, ClientRectangle,
                        0, 0, BackgroundImage.Width, BackgroundImage.Height,
                        GraphicsUnit.Pixel, ia);
                }
            }
        }

        /// <summary>
        /// OnPaintイベントを使って、表示を制御する。
        /// </summary>
        /// <param name="e"></param>
        /// <remarks>
        /// OnPaintを予期せず実行したときのタイミング
        /// ・コントロールの上にウィンドウが移動してきたとき
        /// ・Visibilityが変化したとき
        /// ・FormやコントロールのSizeが変化したとき
        /// </remarks>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The designer gets a BackColor fill and only the disabled or background image, so
            // pressed and hover images and the focus rectangle never appear at design time.
            if (DesignMode)
            {
                e.Graphics.Clear(BackColor);

                //使用不可の場合は、DisabledImageを描く
                if (Enabled == false)
                {
                    PaintImage(e.Graphics, _disabledImage);
                }
                else
                {
                    PaintImage(e.Graphics, BackgroundImage);
                }

                PaintText(e.Graphics);
            }
            else
            {

                // At run time the surface is cleared to transparent instead of BackColor.
                e.Graphics.Clear(Color.Transparent);
                
                //使用可能な場合は、押されているかどうかで分ける
                if (Enabled)
                {
                    // Priority while enabled: pressed beats hover or focus, which beats the plain
                    // background image. Example: with the mouse held down over a focused button,
                    // _pressedImage is drawn.
                    if (_isPressed)
                    {
                        PaintImage(e.Graphics, _pressedImage);
                    }
                    //フォーカスがあったらマウスがのったのと同じ画像を表示する。
                    //ただし、IsPaintFocusImageが指定されているときのみ
                    else if (_isMouseHover || (Focused && _isPaintFocusImage))
                    {
                        PaintImage(e.Graphics, _mouseHoverImage);
                    }
                    else
                    {
                        PaintImage(e.Graphics, BackgroundImage);
                    }
                }
                //使用できない場合は、DisabledImageを描く
                else if (Enabled == false)
                {
                    PaintImage(e.Graphics, _disabledImage);
                }

                PaintText(e.Graphics);

                // フォーカスが入ったときにフォーカス枠を描画(破線の枠)
                if (Focused)
                {
                    Rectangle rect = ClientRectangle;
                    //フォーカス枠を内側に少し縮める
                    rect.Inflate(-3, -3);

                    // Example: a 100x30 client area gives a 94x24 focus rectangle at (3,3), just
                    // inside the edge of the image.
                    ControlPaint.DrawFocusRectangle(e.Graphics, rect);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {            
            // Only the left button marks the control as pressed; other buttons pass straight to
            // the base handler.
            if (e.Button == MouseButtons.Left)
            {
                //ボタンを押している雰囲気のイメージにして表示する。
                _isPressed = true;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The pressed look is cleared only for the left button and only when a press was
            // recorded, so a release that began elsewhere causes no repaint.
            if (e.Button == MouseButtons.Left && _isPressed)
            {
                //ボタンを離した雰囲気のイメージにして表示する。
                _isPressed = false;
                Invalidate();                
            }
            base.OnMouseUp(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Space sets the same flag as a left mouse press, so the pressed image also shows when
            // the keyboard is used.
            if (e.KeyCode == Keys.Space)
            {
                //ボタンを押している雰囲気のイメージにして表示する。
                _isPressed = true;
                Invalidate();
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Any key release clears the pressed state, not only Space.
            if (_isPressed)
            {
                //ボタンを離した雰囲気のイメージにして表示する。
                _isPressed = false;
                Invalidate();
            }
            base.OnKeyUp(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {                        
            // Every mouse move sets hover and repaints, even when the flag is already true.
            _isMouseHover = true;
            Invalidate();
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving the control drops the hover image but leaves _isPressed alone, so a button
            // pressed and dragged out keeps its pressed look until OnMouseUp or OnKeyUp clears it.
            _isMouseHover = false;
            Invalidate();
            base.OnMouseLeave(e);
        }
        #endregion

        /// <summary>
        /// ボタンがフォーカスを受け取ったときにMouseHoverImageを表示するかを指定する
        /// </summary>
        [Description("ボタンがフォーカスを受け取ったときにMouseHoverImageを表示するかを指定します。")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool IsPaintFocusImage
        {
            get { return _isPaintFocusImage; }
            set { _isPaintFocusImage = value; }
        }

        /// <summary>
        /// Grayoutしたときに、文字もグレーにするかを指定する。
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        [Description("ボタンのEnabledがfalseのときに、テキストをグレーで描画するかを指定します。デフォルトはfalseで、ForeColorのまま描画します。")]
        public bool IsGrayoutText
        {
            get { return _isGrayoutText; }
            set { _isGrayoutText = value; }
        }

        /// <summary>
        /// クリーンアップ処理を行います。
        /// </summary>
        /// <param name="disposing">IDisposableのDispose()が呼ばれた経緯の記録されます。ユーザがプログラム中に 明示した形で呼び流されたら、trueが渡り、プログラムがから自動で呼ばれたら、falseが渡ります。</param>
        /// <remarks>
        /// IDisposableのDispose()が呼ばれた経由により、処理を分岐させることができます。
        /// ユーザがコードで明示的にDispose()を呼び出したならば、 disposingにはtrueが記録され、
        /// Disposeプロパティで監視され、開放されていないかを発見した場合、
        /// プログラム終了の経由待たずにデストラクタからDisposeプロパティを呼び出すときにはfalseが記録されます。
        /// </remarks>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing is true; a finalizer call passes false
            // and skips managed objects.
            if (disposing && (components != null))
            {                
                components.Dispose();
            }
            base.Dispose(disposing);
        }
                
        /// <summary>
        /// 必要なデザイナ変数を初期化します。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
