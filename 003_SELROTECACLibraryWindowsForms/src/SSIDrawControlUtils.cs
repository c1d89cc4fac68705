/*
 * Paints a control and its SSIDrawControl descendants into a supplied Graphics at a target
 * rectangle. The sender must implement SSIDrawControl, since it is cast to it. Each call clips to
 * drawRect and shifts the Graphics so the sender's Bounds land on drawRect. It fills the
 * background only when BackColor is fully opaque, then paints through PerformPaint and restores
 * the transform. For example, with Left=10, Top=5 and drawRect at (100,50), the first shift is
 * (90,45), so the Bounds fill lands at (100,50). The second shift brings the total to (100,50), so
 * PerformPaint draws its client origin there. Children are then drawn recursively; the Grid
 * variant leaves out SSDrawPanel children.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// 描画コントロールのユーティリティ
    /// </summary>
    internal class SSIDrawControlUtils
    {
        /// <summary>
        /// コントロールを描画する
        /// </summary>
        internal static void DrawControl(Control sender, Graphics g, Rectangle drawRect, bool drawBackground)
        {
            // ロケーションが無い場合何も描画しない
            if (sender.Width == 0 || sender.Height == 0)
            {
                // A zero-size sender returns before touching the Graphics, so neither it nor any
                // of its children is painted.
                return;
            }

            // PaintイベントのArgsを作成
            PaintEventArgs pEvent = new PaintEventArgs(g, sender.Bounds);

            // 描画エリアを指定してクリッピング
            g.SetClip(drawRect);

            // 描画位置を指定してGraphicsを移動
            g.TranslateTransform(drawRect.X - sender.Left, drawRect.Y - sender.Top);

            // 可能であれば背景を描画する
            if (drawBackground)
            {
                // 背景色のアルファが透過で無い場合
                if (sender.BackColor.A == 255)
                {
                    // 背景を描画する
                    DoPaintBackGround(sender, pEvent);
                }
            }

            // Graphicsを自身の左上の座標に移動
            g.TranslateTransform(sender.Left, sender.Top);

            ((SSIDrawControl)sender).PerformPaint(pEvent);

            // Graphics座標を元に戻す
            g.TranslateTransform(-drawRect.X, -drawRect.Y);

            // クリッピングを解除
            g.ResetClip();

            // 子コントロールを描画する
            Control child;
            // Index 0 of Controls is the top of the z-order, so walking from the last index paints
            // back to front and earlier children end up over later ones. Each child rectangle is
            // offset from drawRect by the child's Left and Top and then cut to drawRect. For
            // example, a 50x30 child at (20,10) with drawRect (100,50,60,30) gets (120,60,40,20).
            for (int i = sender.Controls.Count - 1; i >= 0; i--)
            {
                // 子を保持
                child = sender.Controls[i];

                // 矩形内更新
                Rectangle cErea = new Rectangle(drawRect.X + child.Left, drawRect.Y + child.Top, child.Width, child.Height);

                // 描画エリアとの交差部分に限定する
                cErea.Intersect(drawRect);

                // Children that do not implement SSIDrawControl are skipped, together with
                // everything inside them.
                if (child is SSIDrawControl)
                {
                    ((SSIDrawControl)child).DrawControl(g, cErea, drawBackground);
                }
            }
        }

        /// <summary>
        /// コントロールを描画する(Grid用)
        /// </summary>
        internal static void DrawControlForGrid(Control sender, Graphics g, Rectangle drawRect, bool drawBackground)
        {
            // ロケーションが無い場合何も描画しない
            if (sender.Width == 0 || sender.Height == 0)
            {
                return;
            }

            // PaintイベントのArgsを作成
            PaintEventArgs pEvent = new PaintEventArgs(g, sender.Bounds);

            // 描画エリアを指定してクリッピング
            g.SetClip(drawRect);

            // 描画位置を指定してGraphicsを移動
            g.TranslateTransform(drawRect.X - sender.Left, drawRect.Y - sender.Top);

            // 可能であれば背景を描画する
            if (drawBackground)
            {
                // 背景色のアルファが透過で無い場合
                if (sender.BackColor.A == 255)
                {
                    // 背景を描画する
                    DoPaintBackGround(sender, pEvent);
                }
            }

            // Graphicsを自身の左上の座標に移動
            g.TranslateTransform(sender.Left, sender.Top);

            ((SSIDrawControl)sender).PerformPaint(pEvent);

            // Graphics座標を元に戻す
            g.TranslateTransform(-drawRect.X, -drawRect.Y);

            // クリッピングを解除
            g.ResetClip();

            // 子コントロールを描画する
            Control child;
            // Same steps as DrawControl; the only difference is the child filter, which also
            // leaves SSDrawPanel children and their contents unpainted.
            for (int i = sender.Controls.Count - 1; i >= 0; i--)
            {
                // 子を保持
                child = sender.Controls[i];

                // 矩形内更新
                Rectangle cErea = new Rectangle(drawRect.X + child.Left, drawRect.Y + child.Top, child.Width, child.Height);

                // 描画エリアとの交差部分に限定する
                cErea.Intersect(drawRect);

                // SSDrawPanelは処理しない
                if (child is SSIDrawControl && !(child is SSDrawPanel))
                {
                    ((SSIDrawControl)child).DrawControl(g, cErea, drawBackground);
                }
            }
        }
        /// <summary>
        /// 背景を描画する
        /// </summary>
        /// <param name="sender">このコントロール</param>
        /// <param name="e">PaintEventArgs</param>
        private static void DoPaintBackGround(Control sender, PaintEventArgs e)
        {
            // 背景色で塗りつぶす
            using (SolidBrush sb = new SolidBrush(sender.BackColor))
            {
                // The fill runs first, so PerformPaintBackGround draws its image or gradient over
                // it; callers reach this only when alpha is 255.
                e.Graphics.FillRectangle(sb, sender.Bounds);
            }

            // 背景を描画
            // The background is drawn at the control's own top left, as OnPaintBackground draws
            // its ClientRectangle, and the Graphics is moved back afterwards.
            e.Graphics.TranslateTransform(sender.Left, sender.Top);
            ((SSIDrawControl)sender).PerformPaintBackGround(e);
            e.Graphics.TranslateTransform(-sender.Left, -sender.Top);
        }
    }
}
