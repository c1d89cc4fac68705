/*
 * Holds four margin widths around a drawing area and invalidates the owning control whenever one
 * of them actually changes, so the owner repaints. GetRectangle subtracts the margins from the
 * owner's client area, and GetSquare centres the largest square inside that rectangle. Owner must
 * be set before either geometry method is called, since both read its ClientRectangle. Equality
 * compares the converter's string forms.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    // 描画する際の空白部の大きさ
    [TypeConverter(typeof(SSShapeDrawMarginConverter))]
    public class SSShapeDrawMargin
    {
        int FLeft;
        int FTop;
        int FRight;
        int FBottom;
        /// <summary>
        /// Assigned through the internal Owner property; while it is null, setters only store the
        /// value and nothing is repainted.
        /// </summary>
        Control FOwner;

        void InvalidateOwner()
        {
            if (FOwner != null)
                FOwner.Invalidate();
        }

        internal Control Owner
        {
            get { return FOwner; }
            set { FOwner = value; }
        }

        public SSShapeDrawMargin()
        {
            FLeft = 0;
            FTop = 0;
            FRight = 0;
            FBottom = 0;
        }

        public SSShapeDrawMargin(int _left, int _top, int _right, int _bottom)
        {
            FLeft = _left;
            FTop = _top;
            FRight = _right;
            FBottom = _bottom;
        }
        // Left側の空白
        public int Left
        {
            get { return FLeft; }
            set
            {
                if (FLeft != value)
                {
                    FLeft = value;
                    InvalidateOwner();
                }
            }
        }
        // Top側の空白
        public int Top
        {
            get { return FTop; }
            set
            {
                if (FTop != value)
                {
                    FTop = value;
                    InvalidateOwner();
                }
            }
        }
        // Right側の空白
        public int Right
        {
            get { return FRight; }
            set
            {
                if (FRight != value)
                {
                    FRight = value;
                    InvalidateOwner();
                }
            }
        }
        // Bottom側の空白
        public int Bottom
        {
            get { return FBottom; }
            set
            {
                if (FBottom != value)
                {
                    FBottom = value;
                    InvalidateOwner();
                }
            }
        }

        public override string ToString()
        {
            // The text comes from the type converter found through TypeDescriptor, so its format
            // is defined by that converter.
            return TypeDescriptor.GetConverter(this).ConvertToString(this);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is SSShapeDrawMargin))
                return false;

            // Two margins are equal when their converter strings match, so equality depends on
            // that converter's output.
            return ((SSShapeDrawMargin)obj).ToString() == this.ToString();
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public Rectangle GetRectangle(int penwidth)
        {
            Rectangle client = FOwner.ClientRectangle;
            // A 1-pixel outline covers one pixel more than the rectangle's width and height, so
            // that case is one pixel smaller; e.g. client 100x50 with all margins 5 gives
            // (5,5,89,39) for pen width 1 and (5,5,90,40) otherwise.
            if (penwidth == 1)
                return new Rectangle(Left, Top, client.Width - (Left + Right) - 1, client.Height - (Top + Bottom) - 1);
            else
                return new Rectangle(Left, Top, client.Width - (Left + Right), client.Height - (Top + Bottom));
        }
        public Rectangle GetSquare(int penwidth)
        {
            int SquareSize = 0;
            Point stpt = new Point(0, 0);
            Rectangle rect = GetRectangle(penwidth);
            // The shorter side becomes the square size, centred along the longer side; e.g.
            // (5,5,89,39) gives X = 5 + (89-39)/2 = 30, Y = 5, square (30,5,39,39). Equal sides
            // take the else branch with no offset, and integer division drops an odd remainder.
            if (rect.Height > rect.Width)
            {
                SquareSize = rect.Width;
                stpt.X = rect.Left;
                stpt.Y = rect.Top + (rect.Height - rect.Width) / 2;
            }
            else
            {
                SquareSize = rect.Height;
                stpt.X = rect.Left + (rect.Width - rect.Height) / 2;
                stpt.Y = rect.Top;
            }
            return new Rectangle(stpt.X, stpt.Y, SquareSize, SquareSize);
        }
    }
}
