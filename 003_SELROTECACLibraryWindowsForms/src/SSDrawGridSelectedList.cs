/*
 * Keeps the selected rows or columns of an SSDrawGrid as boxed ints: row indexes when
 * GridSelection is Row, column indexes when it is Col. It follows the pattern of
 * SSDrawGridSelectedCellList. Each single change invalidates one cell on the affected line and
 * raises the grid's FireSelectedListChanged. Bulk methods suppress that through
 * _stopFireSelectedListChanged and fire once at the end. PrepareCheckInvert builds a sorted
 * snapshot of the selected lines in view for IsInvert to binary-search.
 */
namespace SELROTEC.ACLibrary.Windows.Forms
{
    #region SSDrawGridSelectedList
    using System;
    using System.Collections;
    using System.Drawing;

    public class SSDrawGridSelectedList
    {
        private SSDrawGrid FParentGrid;
        private ArrayList FSelectedList = new ArrayList();
        private bool _stopFireSelectedListChanged;
        private ArrayList FInvertList = new ArrayList();

        public SSDrawGridSelectedList(SSDrawGrid parentGrid)
        {
            FParentGrid = parentGrid;
        }

        public int Add(int selPos)
        {
            return this.Add(selPos, false);
        }

        /// <summary>
        /// Returns -1 for positions below the header count of the current mode. In other modes that
        /// count is 0, so only negatives are rejected. An existing position is also rejected unless
        /// duplicates are allowed. Otherwise the line is invalidated and appended, its index
        /// returned, and the change event fires in finally.
        /// </summary>
        internal int Add(int selPos, bool allowDuplicate)
        {
            int startFixedPos = 0;
            if (FParentGrid.GridSelection == SSDrawGridSelection.Row)
            {
                startFixedPos = FParentGrid.HeaderRows;
            }
            else if (FParentGrid.GridSelection == SSDrawGridSelection.Col)
            {
                startFixedPos = FParentGrid.HeaderCols;
            }
            if (selPos < startFixedPos)
            {
                return -1;
            }

            if (!allowDuplicate && FSelectedList.IndexOf(selPos) > -1)
            {
                return -1;
            }
            try
            {
                this.InvalidateParentGrid(selPos);
                return FSelectedList.Add(selPos);
            }
            finally
            {
                this.FireSelectedListChanged();
            }
        }

        /// <summary>
        /// Invalidates the line through one cell: column 0 of the row in Row mode, or row 0 of the
        /// column in Col mode. In any other mode nothing is invalidated.
        /// </summary>
        private void InvalidateParentGrid(int selPos)
        {
            if (FParentGrid.GridSelection == SSDrawGridSelection.Row)
            {
                FParentGrid.CellInvalidate(new Point(0, selPos));
            }
            else if (FParentGrid.GridSelection == SSDrawGridSelection.Col)
            {
                FParentGrid.CellInvalidate(new Point(selPos, 0));
            }
        }

        /// <summary>
        /// Replaces the selection with every non-header row (Row mode) or column (Col mode) up to
        /// the last index, then repaints the whole grid and fires one change event.
        /// </summary>
        public void AddAll()
        {
            this._stopFireSelectedListChanged = true;
            try
            {
                FSelectedList.Clear();
                int startFixedPos = -1;
                int endPos = -1;
                if (FParentGrid.GridSelection == SSDrawGridSelection.Row)
                {
                    startFixedPos = FParentGrid.HeaderRows;
                    endPos = FParentGrid.RowCount - 1;
                }
                else if (FParentGrid.GridSelection == SSDrawGridSelection.Col)
                {
                    startFixedPos = FParentGrid.HeaderCols;
                    endPos = FParentGrid.ColCount - 1;
                }
                for (int i = startFixedPos; i <= endPos; i++)
                {
                    FSelectedList.Add(i);
                }

                FParentGrid.Invalidate();
            }
            finally
            {
                this._stopFireSelectedListChanged = false;
                this.FireSelectedListChanged();
            }
        }

        /// <summary>
        /// selPos is invalidated even if it is not in the list, and only the first equal entry is
        /// removed.
        /// </summary>
        public void Remove(int selPos)
        {
            this.InvalidateParentGrid(selPos);
            FSelectedList.Remove(selPos);
            this.FireSelectedListChanged();
        }

        public void RemoveAt(int index)
        {
            this.InvalidateParentGrid((int)FSelectedList[index]);
            FSelectedList.RemoveAt(index);
            this.FireSelectedListChanged();
        }

        /// <summary>
        /// Removes from the end through RemoveAt so each selected line is invalidated, then fires a
        /// single change event.
        /// </summary>
        public void Clear()
        {
            this._stopFireSelectedListChanged = true;
            try
            {
                for (int i = FSelectedList.Count - 1; i >= 0; i--)
                {
                    this.RemoveAt(i);
                }
            }
            finally
            {
                this._stopFireSelectedListChanged = false;
                this.FireSelectedListChanged();
            }
        }

        public int this[int index]
        {
            get { return (int)FSelectedList[index]; }
        }

        /// <summary>
        /// Returns a new list of the positions, so callers can change it without touching the
        /// selection.
        /// </summary>
        public ArrayList GetArrayList()
        {
            ArrayList result = new ArrayList();
            for (int i = 0; i < this.Count; i++)
            {
                result.Add(this[i]);
            }
            return result;
        }

        /// <summary>
        /// Replaces the contents with the given items without any checks. The indexer casts to int,
        /// so the list must hold only ints.
        /// </summary>
        public void SetArrayList(ArrayList list)
        {
            this._stopFireSelectedListChanged = true;
            try
            {
                FSelectedList.Clear();
                FSelectedList.AddRange(list);
                FParentGrid.Invalidate();
            }
            finally
            {
                this._stopFireSelectedListChanged = false;
                this.FireSelectedListChanged();
            }
        }

        public int Count
        {
            get { return FSelectedList.Count; }
        }

        public int IndexOf(int pos)
        {
            return FSelectedList.IndexOf(pos);
        }

        public SSDrawGrid ParentGrid
        {
            get { return FParentGrid; }
        }

        /// <summary>
        /// Keeps a selected position only if it is past the header lines, is either one of the
        /// fixed lines or at or after the TopLeft position, and is no further than TopLeft plus the
        /// visible count minus one. Example in Row mode with HeaderRows 1, FixedRows 2, TopLeft.Y
        /// 10 and VisibleRowCount 5: 0 is a header, 1 is kept as fixed, 5 is dropped as it lies
        /// before 10, 12 is kept, and 15 is past 14. The snapshot is sorted for IsInvert.
        /// </summary>
        internal void PrepareCheckInvert()
        {
            FInvertList.Clear();
            int headerPos = -1;
            int fixedPos = -1;
            int fixedBeginPos = -1;
            int viewCount = -1;
            if (FParentGrid.GridSelection == SSDrawGridSelection.Row)
            {
                headerPos = FParentGrid.HeaderRows - 1;
                fixedPos = FParentGrid.FixedRows - 1;
                Point point = FParentGrid.TopLeft;
                fixedBeginPos = point.Y;
                viewCount = FParentGrid.VisibleRowCount;
            }
            else if (FParentGrid.GridSelection == SSDrawGridSelection.Col)
            {
                headerPos = FParentGrid.HeaderCols - 1;
                fixedPos = FParentGrid.FixedCols - 1;
                fixedBeginPos = FParentGrid.TopLeft.X;
                viewCount = FParentGrid.VisibleColCount;
            }

            for (int i = 0; i < FSelectedList.Count; i++)
            {
                int pos = (int)FSelectedList[i];
                if (pos > headerPos)
                {
                    if (fixedPos >= pos || pos >= fixedBeginPos)
                    {
                        if (pos <= fixedBeginPos + viewCount - 1)
                        {
                            FInvertList.Add(pos);
                        }
                    }
                }
            }
            FInvertList.Sort();
        }

        /// <summary>
        /// Binary search in the default int order the snapshot was sorted in. It reflects the
        /// selection as of the last PrepareCheckInvert.
        /// </summary>
        internal bool IsInvert(int pos)
        {
            return FInvertList.BinarySearch(pos) > -1;
        }

        private void FireSelectedListChanged()
        {
            if (!this._stopFireSelectedListChanged)
            {
                this.ParentGrid.FireSelectedListChanged();
            }
        }
    }
    #endregion
}
