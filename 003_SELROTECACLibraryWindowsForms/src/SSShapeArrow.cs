/*
 * Holds the arrow-head settings for a line shape: head height and width, whether the head is
 * filled, and whether it is drawn at the start and at the end. Each setter invalidates the owning
 * control only when the value actually changes. The panel that uses the object attaches itself as
 * the owner. Both the string form and equality go through the type converter named on the class.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    [TypeConverter(typeof(SSShapeArrowConverter))]
    public class SSShapeArrow
    {
        #region 内部変数
         private bool FFilled = false;
        private bool FIsDrawStart = false;
        private bool FIsDrawEnd = false;
        /// <summary>
        /// Owner stays null until a panel assigns itself. While it is null, changes are stored
        /// without triggering a repaint.
        /// </summary>
        private Control FOwner = null;

        private void InvalidateOwner()
        {
            if (FOwner != null)
            {
                FOwner.Invalidate();
            }
        }

        internal Control Owner
        {
            get { return FOwner; }
            set { FOwner = value; }
        }
        #endregion

        #region デフォルト
        private int FHeight = 1;
        private int FWidth = 1;

        /// <summary>
        /// The defaults are Height 1, Width 1, and all three flags false.
        /// </summary>
        public SSShapeArrow() { }

        /// <summary>
        /// The values are stored as given, with no range checks and no invalidation.
        /// </summary>
        public SSShapeArrow(int _height, int _width, bool _filled, bool _IsDrawStart, bool _IsDrawEnd)
        {
            this.FHeight = _height;
            this.FWidth = _width;
            this.FFilled = _filled;
            this.FIsDrawStart = _IsDrawStart;
            this.FIsDrawEnd = _IsDrawEnd;
        }
        #endregion

        #region プロパティ

        public bool Filled
        {
            get { return this.FFilled; }
            set
            {
                if (FFilled != value)
                {
                    this.FFilled = value;
                    InvalidateOwner();
                }
            }
        }

        public bool IsDrawStart
        {
            get { return this.FIsDrawStart; }
            set
            {
                if (FIsDrawStart != value)
                {
                    this.FIsDrawStart = value;
                    InvalidateOwner();
                }
            }
        }

        public bool IsDrawEnd
        {
            get { return this.FIsDrawEnd; }
            set
            {
                if (FIsDrawEnd != value)
                {
                    this.FIsDrawEnd = value;
                    InvalidateOwner();
                }
            }
        }

        public int Height
        {
            get { return this.FHeight; }
            set
            {
                if (FHeight != value)
                {
                    this.FHeight = value;
                    InvalidateOwner();
                }
            }
        }

        public int Width
        {
            get { return this.FWidth; }
            set
            {
                if (FWidth != value)
                {
                    this.FWidth = value;
                    InvalidateOwner();
                }
            }
        }

        #endregion

        #region オーバーライド部
        public override string ToString()
        {
            // The text comes from SSShapeArrowConverter through TypeDescriptor, and it is the same
            // string that Equals compares.
            return TypeDescriptor.GetConverter(this).ConvertToString(this);
        }

        public override bool Equals(object obj)
        {
            if ((obj is SSShapeArrow) == false)
            {
                return false;
            }

            // Two arrows are equal when their converter strings match. Any object that is not an
            // arrow, including null, is unequal.
            return ((SSShapeArrow)obj).ToString() == this.ToString();
			
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
