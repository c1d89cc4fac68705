/*
 * A panel that paints one geometric shape inside a drawing rectangle taken from DrawMargin: a
 * line, rectangle, square, ellipse, circle, rounded rectangle or triangle. The shape uses a
 * configurable pen, brush, arrow heads and smoothing mode. The constructor creates the brush, pen,
 * arrow and margin objects and makes the panel their Owner, so that their setters can invalidate
 * it. OnPaint builds a pen and a brush for the drawing rectangle, picks one draw method from
 * Shape, and then lets SSPanel paint. OnPaintBackground is skipped when an opaque rectangle fill
 * with no margin makes the background unnecessary.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    public class SSShapePanel : SSPanel,SSIDrawControl
    {
        /// <summary>
        /// These are the shape types drawn as a single line; GetPen checks membership here to
        /// decide whether arrow caps apply.
        /// </summary>
        static SSShapeType[] Lines = 
        {
            SSShapeType.HorLine,
            SSShapeType.VerLine,
            SSShapeType.RightDownLine,
            SSShapeType.RightUpLine
        };
        
        #region 内部変数
        private SSShapeType FShape = SSShapeType.Rectangle;
        private SSBrush FShapeBrush;
        private SSPen FShapePen;
        private SSShapeArrow FArrow;
        private SSShapeDrawMargin FDrawMargin;
        private SmoothingMode FSmoothingMode = SmoothingMode.HighQuality;
        private Pen GetPen()
        {
            // The pen comes from SSPen for the current drawing rectangle. When its style is not
            // None, line shapes with either arrow flag get one AdjustableArrowCap built from
            // Arrow.Width, Arrow.Height and Filled, shared by both ends, and every other shape
            // gets flat caps. With style None, the caps are left as SSPen returned them.
            Pen pen = ShapePen.GetPen(DrawMargin.GetRectangle(ShapePen.Width));
            if (ShapePen.Style != SSPenStyle.None)
            {
                if (Array.IndexOf<SSShapeType>(Lines, Shape) != -1 && (this.Arrow.IsDrawStart || this.Arrow.IsDrawEnd))
                {
                    AdjustableArrowCap LineEndCap = new AdjustableArrowCap(this.Arrow.Width, this.Arrow.Height, this.Arrow.Filled);
                    if (this.Arrow.IsDrawStart) 
                    {
                        pen.CustomStartCap = LineEndCap;
                    }
                    if (this.Arrow.IsDrawEnd)  
                    {
                        pen.CustomEndCap = LineEndCap;
                    }
                }
                else
                {
                    pen.StartCap = LineCap.Flat;
                    pen.EndCap = LineCap.Flat;
                }
            }
            return pen;
        }

        private void DrawLines(Graphics grp, Pen _pen)
        {
            Point key, value;
            Rectangle Rect = DrawMargin.GetRectangle(ShapePen.Width);
            // Example: a drawing rectangle at 0,0 of 100 by 40 gives a horizontal line from (0,20)
            // to (100,20) and a right-up line from (0,40) to (100,0). Shapes other than the four
            // line types give a zero-length line at the origin.
            switch (Shape)
            {
                case SSShapeType.HorLine:
                    key = new Point(Rect.Left, Rect.Height / 2); value = new Point(Rect.Right, key.Y);
                    break;
                case SSShapeType.VerLine:
                    key = new Point(Rect.Width / 2, Rect.Top); value = new Point(key.X, Rect.Bottom);
                    break;
                case SSShapeType.RightUpLine:
                    key = new Point(Rect.Left, Rect.Bottom); value = new Point(Rect.Right, Rect.Top);
                    break;
                case SSShapeType.RightDownLine:
                    key = new Point(Rect.Left, Rect.Top); value = new Point(Rect.Right, Rect.Bottom);
                    break;
                default:
                    key = new Point(0, 0); value = new Point(0, 0);
                    break;

            }
            // Every draw method sets the alignment it needs on the pen passed in from OnPaint, so
            // none of them depends on the setting left by another.
            _pen.Alignment = PenAlignment.Center;
            grp.DrawLine(_pen, key, value);
        }

        private void DrawRectangles(Graphics grp, Pen _pen, Brush _brush)
        {
            Rectangle Rect;
            // Square uses DrawMargin.GetSquare; Rectangle uses the full drawing rectangle.
            if (Shape == SSShapeType.Square)
            {
                Rect = DrawMargin.GetSquare(ShapePen.Width);
            }
            else
            {
                Rect = DrawMargin.GetRectangle(ShapePen.Width);
            }
            grp.FillRectangle(_brush, Rect);
            // Inset keeps the whole outline inside Rect, and the outline is drawn after the fill
            // so that it covers the edge of the fill.
            _pen.Alignment = PenAlignment.Inset;
            grp.DrawRectangle(_pen, Rect);
        }

        private void DrawEllipses(Graphics grp, Pen _pen, Brush _brush)
        {
            Rectangle Rect;
            // Circle takes the square and Ellipse the full rectangle, and they are filled and
            // outlined in the same order as DrawRectangles.
            if (Shape == SSShapeType.Circle)
            {
                Rect = DrawMargin.GetSquare(ShapePen.Width);
            }
            else
            {
                Rect = DrawMargin.GetRectangle(ShapePen.Width);
            }
            grp.FillEllipse(_brush, Rect);
            _pen.Alignment = PenAlignment.Inset;
            grp.DrawEllipse(_pen, Rect);
        }

        private void DrawRoundRects(Graphics grp, Pen _pen, Brush _brush)
        {
            Rectangle outRect, inRect;
            int pen_width = 0;
            int round = 0;
            //枠サイズによって、外枠以下は同じ処理
            if (Shape == SSShapeType.RoundSquare)
            {
                outRect = DrawMargin.GetSquare(ShapePen.Width);
            }
            else
            {
                outRect = DrawMargin.GetRectangle(ShapePen.Width);
            }
            //外枠分のサイズ修正
            pen_width = ShapePen.Width / 2;
            // The inset is half the pen width, plus one when the width is more than 1: width 1
            // gives 0, width 2 gives 2, width 3 gives 2, and width 4 gives 3. The path is built on
            // inRect, inset by this amount on each side, because its Center-aligned outline would
            // otherwise spread past outRect.
            if (ShapePen.Width > 1) pen_width++;
            inRect = new Rectangle(outRect.Left + pen_width, outRect.Top + pen_width, outRect.Width - pen_width * 2, outRect.Height - pen_width * 2);
            // round is the size of each corner arc's bounding square, so every corner has a radius
            // of 10 pixels regardless of pen width or panel size.
            round = 20;
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            //外枠にRectangleを書き込み
            gp.StartFigure();
            // The arcs run clockwise from the top-left corner, starting at 180 degrees, through
            // top-right, bottom-right and bottom-left. The path joins consecutive arcs with
            // straight edges, and CloseFigure closes the last side.
            gp.AddArc(inRect.Left, inRect.Top, round, round, 180, 90);
            gp.AddArc(inRect.Right - round, inRect.Top, round, round, 270, 90);
            gp.AddArc(inRect.Right - round, inRect.Bottom - round, round, round, 0, 90);
            gp.AddArc(inRect.Left, inRect.Bottom - round, round, round, 90, 90);
            gp.CloseFigure();
            //外枠で塗りつぶしと外枠の描画
            
            _pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Center;
            grp.FillPath(_brush, gp);
            grp.DrawPath(_pen, gp);
        }

        private void DrawTriangles(Graphics grp, Pen _pen, Brush _brush)
        {
            Point p1, p2, p3;
            //描画サイズ作成
            Point[] triangle = new Point[3];
            // This uses the same pen inset as DrawRoundRects, and every vertex sits pen_width
            // inside DrawRect so that the Center-aligned outline stays within it. Example:
            // DrawRect 0,0,100,50 with pen width 3 gives pen_width 2 and a top triangle at (50,2),
            // (98,48), (2,48).
            int pen_width = ShapePen.Width / 2;
            if (ShapePen.Width > 1) pen_width++;
            Rectangle DrawRect = DrawMargin.GetRectangle(ShapePen.Width);
            switch (Shape)
            {
                case SSShapeType.TopTriangle:
                    p1 = new Point(DrawRect.Left + DrawRect.Width / 2, DrawRect.Top + pen_width);
                    p2 = new Point(DrawRect.Right - pen_width, DrawRect.Bottom - pen_width);
                    p3 = new Point(DrawRect.Left + pen_width, DrawRect.Bottom - pen_width);
                    break;
                case SSShapeType.BottomTriangle:
                    p1 = new Point(DrawRect.Left + DrawRect.Width / 2, DrawRect.Bottom - pen_width);
                    p2 = new Point(DrawRect.Left + pen_width, DrawRect.Top + pen_width);
                    p3 = new Point(DrawRect.Right - pen_width, DrawRect.Top + pen_width);
                    break;
                case SSShapeType.LeftTriangle:
                    p1 = new Point(DrawRect.Left + pen_width, DrawRect.Top + DrawRect.Height / 2);
                    p2 = new Point(DrawRect.Right - pen_width, DrawRect.Top + pen_width);
                    p3 = new Point(DrawRect.Right - pen_width, DrawRect.Bottom - pen_width);
                    break;
                case SSShapeType.RightTriangle:
                    p1 = new Point(DrawRect.Right - pen_width, DrawRect.Top + DrawRect.Height / 2);
                    p2 = new Point(DrawRect.Left + pen_width, DrawRect.Top + pen_width);
                    p3 = new Point(DrawRect.Left + pen_width, DrawRect.Bottom - pen_width);
                    break;
                // Shapes not listed here give a degenerate triangle at the origin.
                default:
                    p1 = new Point(0, 0);
                    p2 = new Point(0, 0);
                    p3 = new Point(0, 0);
                    break;
            }
            //描画サイズセット
            triangle[0] = p1;
            triangle[1] = p2;
            triangle[2] = p3;
            //グラフィック設定
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddPolygon(triangle);
            
            //外格線の設定と、描画
            _pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Center;
            grp.FillPath(_brush, gp);
            grp.DrawPath(_pen, gp);
        }
        /// <summary>
        /// 背景を描画するのかどうか
        /// </summary>
        /// <returns></returns>
        private bool IsNeedPaingBackground()
        {
            // The background is skipped only when every check passes: Shape is Rectangle, all
            // margins are zero, the brush style is not None, and the fill is fully opaque. Fully
            // opaque means SolidColor alpha 255 for Solid, or both StartColor and EndColor alpha
            // 255 for any other style. In that case the opaque fill is painted over the drawing
            // rectangle anyway.
            if (Shape != SSShapeType.Rectangle)
            {
                return true;
            }

            if (DrawMargin.Top > 0 ||
                DrawMargin.Bottom > 0 ||
                DrawMargin.Left > 0 ||
                DrawMargin.Right > 0)
            {
                return true;
            }

            if (ShapeBrush.Style == SSBrushStyle.None)
            {
                return true;
            }

            if (ShapeBrush.Style == SSBrushStyle.Solid)
            {
                if (ShapeBrush.SolidColor.A == 255)
                {
                    return false;
                }
            }
            else
            {
                if (ShapeBrush.StartColor.A == 255)
                {
                    if (ShapeBrush.EndColor.A == 255)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion

        #region デフォルト
        public SSShapePanel():base()
        {
            // UserPaint, AllPaintingInWmPaint and DoubleBuffer send all painting through
            // OnPaintBackground and OnPaint on an off-screen buffer, which reduces flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            FShapeBrush = new SSBrush();
            FShapeBrush.Owner = this;
            FShapePen = new SSPen();
            FShapePen.Owner = this;
            FArrow = new SSShapeArrow();
            FArrow.Owner = this;
            FDrawMargin = new SSShapeDrawMargin();
            FDrawMargin.Owner = this;
        }
        #endregion

        #region オーバーライド部
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (IsNeedPaingBackground())
            {
                base.OnPaintBackground(pevent);
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // The pen and the brush are both sized from the DrawMargin rectangle for the current
            // pen width.
            Pen pen = GetPen();
            Brush brush = ShapeBrush.GetBrush(DrawMargin.GetRectangle(ShapePen.Width));
            e.Graphics.SmoothingMode = this.SmoothingMode;
            // Shapes that are not listed below draw nothing.
            switch (this.Shape)
            {
                case SSShapeType.HorLine:
                case SSShapeType.VerLine:
                case SSShapeType.RightDownLine:
                case SSShapeType.RightUpLine:
                    DrawLines(e.Graphics, pen);
                    break;
                case SSShapeType.Rectangle:
                case SSShapeType.Square:
                    DrawRectangles(e.Graphics, pen, brush);
                    break;
                case SSShapeType.Circle:
                case SSShapeType.Ellipse:
                    DrawEllipses(e.Graphics, pen, brush);
                    break;
                case SSShapeType.RoundRect:
                case SSShapeType.RoundSquare:
                    DrawRoundRects(e.Graphics, pen, brush);
                    break;
                case SSShapeType.TopTriangle:
                case SSShapeType.LeftTriangle:
                case SSShapeType.RightTriangle:
                case SSShapeType.BottomTriangle:
                    DrawTriangles(e.Graphics, pen, brush);
                    break;
            }
            // This runs after the shape, so SSPanel's own painting is drawn over it.
            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            // The shape geometry is computed at paint time, so the whole control is repainted
            // whenever its size changes.
            Invalidate();
            base.OnResize(e);
        }

        #endregion

        #region プロパティ
        [DefaultValue(SSShapeType.Rectangle)]
        public SSShapeType Shape
        {
            get
            {
                return FShape;
            }
            set
            {
                if (FShape != value)
                {
                    FShape = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(SmoothingMode.HighQuality)]
        public SmoothingMode SmoothingMode
        {
            get
            {
                return FSmoothingMode;
            }
            set
            {
                // SmoothingMode.Invalid is ignored and the previous mode is kept, because OnPaint
                // assigns this value to Graphics.SmoothingMode.
                if (FSmoothingMode != value && value != SmoothingMode.Invalid)
                {
                    FSmoothingMode = value;
                    Invalidate();
                }

            }
        }


        [DefaultValue(typeof(SSBrush), "White,White,White,Solid")]
        public SSBrush ShapeBrush
        {
            get
            {
                return FShapeBrush;
            }
            set
            {
                // Unlike Shape, this setter always invalidates and reassigns Owner, even for the
                // same instance, and the replaced object keeps its Owner pointing at this panel.
                FShapeBrush = value;
                FShapeBrush.Owner = this;
                Invalidate();
            }
        }

        [DefaultValue(typeof(SSPen), "Black,1,Solid,White,White,White,Solid")]
        public SSPen ShapePen
        {
            get
            {
                return FShapePen;
            }
            set
            {
                FShapePen = value;
                FShapePen.Owner = this;
                Invalidate();
            }
        }

        /// <summary>
        /// The designer compares against this string parsed by SSShapeArrowConverter, using
        /// SSShapeArrow.Equals, which compares converter strings. It gives the same values as the
        /// parameterless constructor.
        /// </summary>
        [DefaultValue(typeof(SSShapeArrow), "1,1,false,false,false")]
        public SSShapeArrow Arrow
        {
            get
            {
                return FArrow;
            }
            set
            {
                FArrow = value;
                FArrow.Owner = this;
                Invalidate();
            }
        }

        [DefaultValue(typeof(SSShapeDrawMargin), "0,0,0,0")]
        public SSShapeDrawMargin DrawMargin
        {
            get
            {
                return FDrawMargin;
            }
            set
            {
                FDrawMargin = value;
                FDrawMargin.Owner = this;
                Invalidate();
            }
        }
        #endregion

        #region SSIDrawControl メンバ

        public void DrawControl(Graphics g, Rectangle drawRect, bool drawBackground)
        {
            // This delegates to SSIDrawControlUtils without the temporary text-rendering switch
            // that SSRadioButton applies.
            SSIDrawControlUtils.DrawControl(this,g,drawRect,drawBackground);
        }

        /// <summary>
        /// These expose the protected paint methods so that external drawing code can render the
        /// panel onto another Graphics.
        /// </summary>
        public void PerformPaint(PaintEventArgs e)
        {
            OnPaint(e);
        }

        public void PerformPaintBackGround(PaintEventArgs e)
        {
            OnPaintBackground(e);
        }
        #endregion
    }
}
