/*
 * A Button that can shrink its font so its text fits. This is driven by two properties hidden from
 * the designer and runs again whenever the text, the size or either property changes. AdjustFont
 * first restores the font saved from any earlier shrink. If adjustment is on, it then tries sizes
 * downward in half-point steps to the minimum, keeps the first that fits, and stores the unshrunk
 * font in _originalFont.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>お客様に最適化するための拡張を施したButtonコントロールです。</summary>
    [ToolboxBitmap(typeof(Button))]
    public class SSButton : Button
    {
        /// <summary>ファンクションバーから指定された、フォントサイズを自動調整するかを保持しています。</summary>
        private bool _autoFontAdjustmentForFunctionBar;

        /// <summary>ファンクションバーから指定された、自動調整時の最低フォントサイズを保持しています。</summary>
        private float _autoFontAdjustmentMinimumFontSizeForFunctionBar = 7.0f;

        /// <summary>自動調整前のフォントを保持しています。</summary>
        private Font _originalFont;

        /// <summary>文字列が収まるようにフォントサイズを自動調整するかを取得/設定します。</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AutoFontAdjustmentForFunctionBar
        {
            get { return this._autoFontAdjustmentForFunctionBar; }
            set
            {
                this._autoFontAdjustmentForFunctionBar = value;
                // Setting the property runs the adjustment at once, so turning it off restores the
                // original font immediately.
                this.AdjustFont();
            }
        }

        /// <summary>フォントサイズを自動調整する場合の最低フォントサイズを取得/設定します。</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float AutoFontAdjustmentMinimumFontSizeForFunctionBar
        {
            get { return this._autoFontAdjustmentMinimumFontSizeForFunctionBar; }
            set
            {
                this._autoFontAdjustmentMinimumFontSizeForFunctionBar = value;
                // A new minimum is applied immediately, starting again from the restored original
                // font.
                this.AdjustFont();
            }
        }

        /// <summary>テキストが変更されたときに呼び出されます。</summary>
        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            this.AdjustFont();
        }

        /// <summary>サイズが変更されたときに呼び出されます。</summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            this.AdjustFont();
        }

        /// <summary>
        /// 自動調整が有効な場合、テキストがボタン内に収まるまでフォントサイズを小さくします。
        /// 無効な場合は元のフォントに戻します。
        /// </summary>
        private void AdjustFont()
        {
            // Restoring first means each pass starts from the unshrunk font, so if the button
            // grows, the text can return to full size. _originalFont is non-null only while a
            // reduced font is in use.
            if (this._originalFont != null)
            {
                Font original = this._originalFont;
                this._originalFont = null;
                this.Font = original;
            }
            // With adjustment off, or with no text, the restored original font stays in place.
            if (this._autoFontAdjustmentForFunctionBar == false || this.Text.Length == 0)
            {
                return;
            }

            // A further 4 pixels on each axis are held back beyond the padding: with ClientSize
            // 80x24 and no padding, the text must fit in 76x20.
            Size area = new Size(this.ClientSize.Width - this.Padding.Horizontal - 4, this.ClientSize.Height - this.Padding.Vertical - 4);
            Font original2 = this.Font;
            float size = original2.Size;
            Font font = original2;
            // Example: starting at 9pt with a minimum of 7, sizes 9, 8.5, 8 and 7.5 are measured
            // until one fits. If none does, 7 is used without being measured, and the text may
            // still overflow. If the starting size is already at or below the minimum, nothing
            // changes.
            while (size > this._autoFontAdjustmentMinimumFontSizeForFunctionBar)
            {
                Size text = TextRenderer.MeasureText(this.Text, font);
                if (text.Width <= area.Width && text.Height <= area.Height)
                {
                    break;
                }
                size = System.Math.Max(size - 0.5f, this._autoFontAdjustmentMinimumFontSizeForFunctionBar);
                // Each step builds a new Font from the original's family, style and unit, so only
                // the size differs.
                font = new Font(original2.FontFamily, size, original2.Style, original2.Unit);
            }
            // This is a reference comparison: the original is saved only when a new Font was
            // actually created.
            if (font != original2)
            {
                this.Font = font;
                this._originalFont = original2;
            }
        }
    }
}
