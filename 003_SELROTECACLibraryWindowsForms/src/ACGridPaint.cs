/*
 * Holds the data passed with the events of a cell-based drawing grid. Each class is a plain holder
 * whose constructor copies its arguments into settable properties, and most of them identify the
 * cell by a Point. The properties are writable, so a handler can leave an answer on the object it
 * received: a cancel flag, a done or new-record flag, a panel, pens or tooltip text. No class here
 * shares state with another or needs calls in any set order.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.Runtime.CompilerServices;
using SELROTEC.ACLibrary.Util;
using SELROTEC.ACLibrary.Text;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    public class SSDrawGridEventArgs : EventArgs
    {
        #region プロパティ

        /// <summary>
        /// Point is a struct, so CellPos returns a copy; changing X or Y on that copy leaves the
        /// stored position unchanged, and a new Point must be assigned to CellPos instead.
        /// </summary>
        private Point _CellPos;
        public Point CellPos { get { return _CellPos; } set { _CellPos = value; } }
        #endregion

        public SSDrawGridEventArgs(Point cellPos)
        {
            this.CellPos = cellPos;
        }
    }

    public class SSDrawGridSetPanelEventArgs : EventArgs
    {
        #region プロパティ

        private Point _CellPos;
        public Point CellPos { get { return _CellPos; } set { _CellPos = value; } }
        /// <summary>
        /// UsePanel is stored as given, with no null check, and it can be replaced after
        /// construction.
        /// </summary>
        private SSDrawPanel _UsePanel;
        public SSDrawPanel UsePanel { get { return _UsePanel; } set { _UsePanel = value; } }
        #endregion

        public SSDrawGridSetPanelEventArgs(Point cellPos, SSDrawPanel usePanel)
        {
            this.CellPos = cellPos;
            this.UsePanel = usePanel;
        }
    }

    /// <summary>
    /// Gives the drawing code the Graphics and the pixel rectangle for one cell together with its
    /// joined-cell data. The Graphics is held by reference and is not disposed here, so whoever
    /// created it still owns it.
    /// </summary>
    public class SSDrawGridDrawCellEventArgs : EventArgs
    {
        #region プロパティ

        private Graphics _GridGraphics;
        public Graphics GridGraphics { get { return _GridGraphics; } set { _GridGraphics = value; } }
        private Rectangle _CellRect;
        public Rectangle CellRect { get { return _CellRect; } set { _CellRect = value; } }
        private Point _CellPos;
        public Point CellPos { get { return _CellPos; } set { _CellPos = value; } }
        /// <summary>
        /// The constructor stores IsConcatCell and the four Concat points without checking them;
        /// nothing ensures that a start cell comes before its end cell, or that the Disp pair lies
        /// inside the other pair.
        /// </summary>
        public bool IsConcatCell { get; set; }
        public Point ConcatStartCell { get; set; }
        public Point ConcatEndCell { get; set; }
        public Point ConcatDispStartCell { get; set; }
        public Point ConcatDispEndCell { get; set; }
        #endregion

        public SSDrawGridDrawCellEventArgs(Graphics gridGraphics, Rectangle cellRect, Point cellPos, bool isConcatCell, Point concatStartCell, Point concatEndCell, Point concatDispStartCell, Point concatDispEndCell)
        {
            this.GridGraphics = gridGraphics;
            this.CellRect = cellRect;
            this.CellPos = cellPos;
            this.IsConcatCell = isConcatCell;
            this.ConcatStartCell = concatStartCell;
            this.ConcatEndCell = concatEndCell;
            this.ConcatDispStartCell = concatDispStartCell;
            this.ConcatDispEndCell = concatDispEndCell;
        }
    }

    public class SSDrawGridDrawLineEventArgs : EventArgs
    {
        #region プロパティ

        private Point _CellPos;
        public Point CellPos { get { return _CellPos; } set { _CellPos = value; } }
        /// <summary>
        /// The pens are held by reference, so a handler can replace either one or keep the value
        /// the constructor passed in.
        /// </summary>
        private SSPen _RightPen;
        public SSPen RightPen { get { return _RightPen; } set { _RightPen = value; } }
        private SSPen _BottomPen;
        public SSPen BottomPen { get { return _BottomPen; } set { _BottomPen = value; } }
        #endregion

        public SSDrawGridDrawLineEventArgs(Point cellPos, SSPen rightPen, SSPen bottomPen)
        {
            this.CellPos = cellPos;
            this.RightPen = rightPen;
            this.BottomPen = bottomPen;
        }
    }

    /// <summary>
    /// The starting IsCancel comes from the constructor argument, so a handler that does not set it
    /// leaves that starting value in place; OldCell and NewCell are copied Points.
    /// </summary>
    public class SSDrawGridCancelEventArgs
    {
        #region プロパティ

        private Point _OldCell;
        public Point OldCell { get { return _OldCell; } set { _OldCell = value; } }
        private Point _NewCell;
        public Point NewCell { get { return _NewCell; } set { _NewCell = value; } }
        private bool _IsCancel;
        public bool IsCancel { get { return _IsCancel; } set { _IsCancel = value; } }
        #endregion

        public SSDrawGridCancelEventArgs(Point oldCell, Point newCell, bool isCancel)
        {
            this.OldCell = oldCell;
            this.NewCell = newCell;
            this.IsCancel = isCancel;
        }
    }

    /// <summary>
    /// As with the cancel arguments above, IsCancel starts from whatever the caller passes rather
    /// than defaulting to false.
    /// </summary>
    public class SSDrawGridSelectEventArgs
    {
        #region プロパティ

        private Point _CellPos;
        public Point CellPos { get { return _CellPos; } set { _CellPos = value; } }
        private bool _IsCancel;
        public bool IsCancel { get { return _IsCancel; } set { _IsCancel = value; } }
        #endregion

        public SSDrawGridSelectEventArgs(Point cellPos, bool isCancel)
        {
            this.CellPos = cellPos;
            this.IsCancel = isCancel;
        }
    }

    /// <summary>
    /// AddRow and IsDone are both caller-supplied starting values that a handler may overwrite.
    /// </summary>
    public class SSDrawGridAddRecordEventArgs
    {
        #region プロパティ

        private Point _CellPos;
        public Point CellPos { get { return _CellPos; } set { _CellPos = value; } }
        private bool _AddRow;
        public bool AddRow { get { return _AddRow; } set { _AddRow = value; } }
        private bool _IsDone;
        public bool IsDone { get { return _IsDone; } set { _IsDone = value; } }
        #endregion

        public SSDrawGridAddRecordEventArgs(Point cellPos, bool addRow, bool isDone)
        {
            this.CellPos = cellPos;
            this.AddRow = addRow;
            this.IsDone = isDone;
        }
    }

    /// <summary>
    /// IsNew starts from the constructor argument and can be changed by whoever receives the
    /// object.
    /// </summary>
    public class SSDrawGridIsNewRecordEventArgs
    {
        #region プロパティ

        private Point _CellPos;
        public Point CellPos { get { return _CellPos; } set { _CellPos = value; } }
        private bool _IsNew;
        public bool IsNew { get { return _IsNew; } set { _IsNew = value; } }
        #endregion

        public SSDrawGridIsNewRecordEventArgs(Point cellPos, bool isNew)
        {
            this.CellPos = cellPos;
            this.IsNew = isNew;
        }
    }

    public class SSDrawGridSetToolTipTextEventArgs
    {
        #region プロパティ

        private Point _CellPos;
        public Point CellPos { get { return _CellPos; } set { _CellPos = value; } }
        /// <summary>
        /// ToolTipText accepts null or an empty string; this class does not check it.
        /// </summary>
        private string _ToolTipText;
        public string ToolTipText { get { return _ToolTipText; } set { _ToolTipText = value; } }
        #endregion

        public SSDrawGridSetToolTipTextEventArgs(Point cellPos, string toolTipText)
        {
            this.CellPos = cellPos;
            this.ToolTipText = toolTipText;
        }
    }
}
