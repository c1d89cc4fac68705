/*
 * LinkLabel subclass that adds a Lines view of its text, a rendering hint applied while painting,
 * its own auto-size handling and operation logging. Lines splits Text on line feeds and strips
 * trailing carriage returns, and setting Lines rejoins the parts with CRLF. While AutoSize is on,
 * SetBoundsCore swaps in the preferred width and height, and it raises _nowSizing so that AutoSize
 * reads false during the base call. Each event override reports to InternalLogCollectHelper, with
 * Click, MouseDown, PreviewKeyDown and LinkClicked logged only while the label holds focus.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Drawing.Text;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    [ToolboxBitmap(typeof(LinkLabel))]
    public class SSLinkLabel : LinkLabel, SSITextRenderingControl
    {
        /// <summary>
        /// Applied to the Graphics in OnPaint; its zero default is SystemDefault, which matches the
        /// DefaultValue declared on RenderingHint.
        /// </summary>
        private TextRenderingHint _renderingHint;

        public SSLinkLabel()
        {
            // Mnemonics are off, so an "&" in Text is drawn as is; the property below redeclares
            // DefaultValue(false) to match.
            this.UseMnemonic = false;
        }

        [DefaultValue(false)]
        public new bool UseMnemonic
        {
            get { return base.UseMnemonic; }
            set { base.UseMnemonic = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("文字列配列として複数行ラベルに表示されるテキストの行です")]
        [Category("表示")]
        public string[] Lines
        {
            get
            {
                // "a\r\nb" gives ["a", "b"], and an empty Text gives one empty line, so
                // Lines.Length is never zero.
                String[] l_lines = this.Text.Split(new char[] { '\n' });
                for (int i = 0; i < l_lines.Length; i++)
                {
                    if (l_lines[i].EndsWith("\r"))
                    {
                        l_lines[i] = l_lines[i].Remove(l_lines[i].Length - 1, 1);
                    }
                }
                return l_lines;
            }
            set { this.Text = String.Join("\r\n", value); }
        }

        public override int PreferredHeight
        {
            get
            {
                int l_height = 0;
                System.Drawing.Graphics pg = this.CreateGraphics();
                try
                {
                    // Font height times line count, plus 3 px without a border or 6 px with one.
                    // Two lines at FontHeight 12 with a border gives 12 × 2 + 6 = 30.
                    l_height = this.FontHeight * this.Lines.Length;
                    BorderStyle l_borderStyle = this.BorderStyle;
                    if (l_borderStyle == BorderStyle.None)
                    {
                        l_height += 3;
                    }
                    else
                    {
                        l_height += 6;

                    }
                    return l_height;

                }
                finally { pg.Dispose(); }
            }
        }

        private bool _nowSizing = false;
        public override bool AutoSize
        {
            // Reads false only while SetBoundsCore is calling the base; at all other times it
            // returns the real setting.
            get { if (_nowSizing) return false; return base.AutoSize; }
            set { base.AutoSize = value; }//LinkLabel.AutoSize
        }

        protected override void SetBoundsCore(Int32 x, Int32 y, Int32 width, Int32 height, BoundsSpecified specified)
        {
            // Read from base before _nowSizing is raised, because the overridden getter would
            // return false afterwards.
            Boolean l_AutoSize = base.AutoSize;
            this._nowSizing = true;
            try
            {
                if (l_AutoSize == true)
                {
                    System.Drawing.Size l_defaultSize = Size;
                    // Only a dimension that differs from the current size is replaced by its
                    // preferred value; a dimension passed unchanged is kept as given.
                    if (width != l_defaultSize.Width)
                        width = this.PreferredWidth;

                    if (height != l_defaultSize.Height)
                        height = this.PreferredHeight;
                }
                base.SetBoundsCore(x, y, width, height, specified);
            }
            finally { this._nowSizing = false; }
        }

        protected override Size DefaultSize
        {
            get { return new Size(112, 23); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Save and Restore keep the changed hint from carrying over to later drawing on the
            // same Graphics object.
            System.Drawing.Drawing2D.GraphicsState l_saved = e.Graphics.Save();
            e.Graphics.TextRenderingHint = this._renderingHint;
            try
            {
                base.OnPaint(e);
            }
            finally
            {
                e.Graphics.Restore(l_saved);
            }
        }

        protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
        {
            // Scaling is applied only when all bounds are specified; any partial scale request
            // leaves the label's bounds untouched.
            if (specified == BoundsSpecified.All) base.ScaleControl(factor, specified);
        }

        [Category("表示"), Description("テキストのレンダリングモードを設定または取得します。"), DefaultValue(typeof(TextRenderingHint), "SystemDefault")]
        public TextRenderingHint RenderingHint
        {
            get { return this._renderingHint; }
            // Invalidate repaints the label so the new hint takes effect at once.
            set { this._renderingHint = value; this.Invalidate(); }
        }

        protected override void OnClick(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Click", this, true);
            base.OnClick(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Enter", this, false);
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Leave", this, false);
            base.OnLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("MouseDown", this, true, e);
            base.OnMouseDown(e);
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("PreviewKeyDown", this, true, e);
            base.OnPreviewKeyDown(e);
        }

        protected override void OnValidated(EventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("Validated", this, false);
            base.OnValidated(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            // Because the base call runs first, the logged Cancel value includes any change made
            // by Validating handlers.
            base.OnValidating(e);  //先に処理しないとスプレットからValidatingが取れなくなる

            InternalLogCollectHelper.OutputOperationLog("Validating", this, false, e);
        }

        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            InternalLogCollectHelper.OutputOperationLog("LinkClicked", this, true);
            base.OnLinkClicked(e);
        }
    }
}
