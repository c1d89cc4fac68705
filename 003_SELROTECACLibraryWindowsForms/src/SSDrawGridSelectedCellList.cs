/*
 * Keeps the selected cells of an SSDrawGrid as boxed Points, with X as the column and Y as the
 * row, for use while the grid's GridSelection is Cell. Each single change invalidates the affected
 * cell and raises the grid's FireSelectedListChanged. Bulk operations set
 * _stopFireSelectedListChanged while they run so the inner steps stay silent, then clear it and
 * fire once in a finally block. PrepareCheckInvert takes a sorted snapshot of the selected cells
 * currently visible, which IsInvert then binary-searches.
 */
namespace SELROTEC.ACLibrary.Windows.Forms
{
    using System;
    using System.Collections;
    using System.Drawing;

    public class SSDrawGridSelectedCellList
    {
        /// <summary>
        /// Orders Points by row (Y) and then column (X), so (5, 1) sorts before (0, 2).
        /// PrepareCheckInvert and IsInvert must use this same order for BinarySearch to work.
        /// </summary>
        private class PointComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                Point pointX = (Point)x;
                Point pointY = (Point)y;
                if (pointX.Y < pointY.Y)
                {
                    return -1;
                }
                else if (pointX.Y > pointY.Y)
                {
                    return 1;
                }
                else if (pointX.X < pointY.X)
                {
                    return -1;
                }
                else if (pointX.X > pointY.X)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        private SSDrawGrid FParentGrid;
        private ArrayList FSelectedList = new ArrayList();
        /// <summary>
        /// While true, FireSelectedListChanged does nothing. Bulk methods reset it to false rather
        /// than restoring an earlier value.
        /// </summary>
        private bool _stopFireSelectedListChanged;
        /// <summary>
        /// Snapshot built by PrepareCheckInvert; it does not follow later changes to the selection.
        /// </summary>
        private ArrayList FInvertList = new ArrayList();

        public SSDrawGridSelectedCellList(SSDrawGrid parentGrid)
        {
            FParentGrid = parentGrid;
        }

        /// <summary>
        /// The public add never creates duplicates; it returns the new index or -1.
        /// </summary>
        public int Add(Point cellPos)
        {
            return this.Add(cellPos, false);
        }

        /// <summary>
        /// Returns -1 with no change and no event if the grid is not in cell selection mode, if the
        /// cell is a header cell, or if the cell is already selected and duplicates are not
        /// allowed. Otherwise the cell is invalidated, appended and its index returned, and the
        /// change event fires in finally even if invalidation throws.
        /// </summary>
        internal int Add(Point cellPos, bool allowDuplicate)
        {
            if (FParentGrid.GridSelection != SSDrawGridSelection.Cell)
            {
                return -1;
            }
            if (FParentGrid.IsHeaderCell(cellPos))
            {
                return -1;
            }

            if (!allowDuplicate && FSelectedList.IndexOf(cellPos) > -1)
            {
                return -1;
            }
            try
            {
                this.InvalidateParentGrid(cellPos);
                return FSelectedList.Add(cellPos);
            }
            finally
            {
                this.FireSelectedListChanged();
            }
        }

        /// <summary>
        /// Selects every column of rowPos from HeaderCols on that is not yet selected, invalidating
        /// each added cell, with one change event at the end. Only the columns are checked against
        /// the header count; rowPos is used as given.
        /// </summary>
        public void AddRow(int rowPos)
        {
            if (FParentGrid.GridSelection != SSDrawGridSelection.Cell)
            {
                return;
            }
            this._stopFireSelectedListChanged = true;
            try
            {
                int startFixedPos = FParentGrid.HeaderCols;
                for (int i = startFixedPos; i < FParentGrid.ColCount; i++)
                {
                    Point cellPos = new Point(i, rowPos);
                    if (FSelectedList.IndexOf(cellPos) > -1)
                    {
                        continue;
                    }
                    this.InvalidateParentGrid(cellPos);
                    FSelectedList.Add(cellPos);
                }
            }
            finally
            {
                this._stopFireSelectedListChanged = false;
                this.FireSelectedListChanged();
            }
        }

        /// <summary>
        /// Column counterpart of AddRow, selecting rows from HeaderRows on in column colPos.
        /// </summary>
        public void AddCol(int colPos)
        {
            if (FParentGrid.GridSelection != SSDrawGridSelection.Cell)
            {
                return;
            }
            this._stopFireSelectedListChanged = true;
            try
            {
                int startFixedPos = FParentGrid.HeaderRows;
                for (int i = startFixedPos; i < FParentGrid.RowCount; i++)
                {
                    Point cellPos = new Point(colPos, i);
                    if (FSelectedList.IndexOf(cellPos) > -1)
                    {
                        continue;
                    }
                    this.InvalidateParentGrid(cellPos);
                    FSelectedList.Add(cellPos);
                }
            }
            finally
            {
                this._stopFireSelectedListChanged = false;
                this.FireSelectedListChanged();
            }
        }

        private void InvalidateParentGrid(Point cellPos)
        {
            FParentGrid.CellInvalidate(cellPos);
        }

        /// <summary>
        /// Replaces the selection with every non-header cell, row by row, and repaints the whole
        /// grid instead of each cell. Unlike the add methods above, it does not check
        /// GridSelection.
        /// </summary>
        public void AddAll()
        {
            this._stopFireSelectedListChanged = true;
            try
            {
                FSelectedList.Clear();
                for (int i = FParentGrid.HeaderRows; i < FParentGrid.RowCount; i++)
                {
                    for (int j = FParentGrid.HeaderCols; j < FParentGrid.ColCount; j++)
                    {
                        FSelectedList.Add(new Point(j, i));
                    }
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
        /// The cell is invalidated even if it is not selected. ArrayList.Remove drops only the
        /// first equal Point, so a duplicate added through the internal Add stays.
        /// </summary>
        public void Remove(Point cellPos)
        {
            this.InvalidateParentGrid(cellPos);
            FSelectedList.Remove(cellPos);
            this.FireSelectedListChanged();
        }

        public void RemoveAt(int index)
        {
            this.InvalidateParentGrid((Point)FSelectedList[index]);
            FSelectedList.RemoveAt(index);
            this.FireSelectedListChanged();
        }

        /// <summary>
        /// Walks backward because each Remove shortens the list; the inner Remove calls fire
        /// nothing while the flag is set.
        /// </summary>
        public void RemoveRow(int rowPos)
        {
            this._stopFireSelectedListChanged = true;
            try
            {
                for (int i = FSelectedList.Count - 1; i >= 0; i--)
                {
                    Point cellPos = (Point)FSelectedList[i];
                    if (cellPos.Y == rowPos)
                    {
                        this.Remove(cellPos);
                    }
                }
            }
            finally
            {
                this._stopFireSelectedListChanged = false;
                this.FireSelectedListChanged();
            }
        }

        /// <summary>
        /// Column counterpart of RemoveRow, matching on X.
        /// </summary>
        public void RemoveCol(int colPos)
        {
            this._stopFireSelectedListChanged = true;
            try
            {
                for (int i = FSelectedList.Count - 1; i >= 0; i--)
                {
                    Point cellPos = (Point)FSelectedList[i];
                    if (cellPos.X == colPos)
                    {
                        this.Remove(cellPos);
                    }
                }
            }
            finally
            {
                this._stopFireSelectedListChanged = false;
                this.FireSelectedListChanged();
            }
        }

        /// <summary>
        /// Removes from the end through RemoveAt so every selected cell is invalidated, then fires
        /// a single change event.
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

        public Point this[int index]
        {
            get { return (Point)FSelectedList[index]; }
        }

        /// <summary>
        /// Returns a new list of the Points, so callers can change it without touching the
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
        /// Takes the items as they are, with no mode, header or duplicate checks. The indexer casts
        /// each item to Point, so the list must hold only Points. The whole grid is repainted and
        /// one change event fires.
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

        public int IndexOf(Point cellPos)
        {
            return FSelectedList.IndexOf(cellPos);
        }

        public SSDrawGrid ParentGrid
        {
            get { return FParentGrid; }
        }

        /// <summary>
        /// Collects the selected cells for which IsVisibleCell(cellPos, false) holds, between the
        /// grid's LockCount and UnLockCount, with the unlock in finally. It then sorts them with
        /// PointComparer. It must run before IsInvert for answers to match the current selection.
        /// </summary>
        internal void PrepareCheckInvert()
        {
            FInvertList.Clear();
            FParentGrid.LockCount();
            try
            {
                for (int i = 0; i < FSelectedList.Count; i++)
                {
                    Point cellPos = (Point)FSelectedList[i];
                    if (FParentGrid.IsVisibleCell(cellPos, false))
                    {
                        FInvertList.Add(cellPos);
                    }
                }
            }
            finally
            {
                FParentGrid.UnLockCount();
            }

            FInvertList.Sort(new PointComparer());
        }

        /// <summary>
        /// Binary search over the snapshot with the comparer it was sorted by. A cell that was
        /// selected but not visible at snapshot time gives false.
        /// </summary>
        internal bool IsInvert(Point cellPos)
        {
            return FInvertList.BinarySearch(cellPos, new PointComparer()) > -1;
        }

        private void FireSelectedListChanged()
        {
            if (!this._stopFireSelectedListChanged)
            {
                this.ParentGrid.FireSelectedListChanged();
            }
        }
    }
}
