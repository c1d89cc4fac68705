/*
 * Flattens an SSDrawDataGrid's cell panels into a DataTable whose columns and rows follow the
 * on-screen layout of the labels, check boxes and radio buttons inside them, not the grid's own
 * column and row counts. ExportGrid first turns column widths and row heights into running pixel
 * offsets. It then gathers the horizontal and vertical extent of every exportable child control in
 * grid coordinates, merges overlapping extents and cuts the result into bands, each band becoming
 * one DataTable column or row. MakeData then walks the grid again and puts each control's value
 * into the cell whose bands contain the control's centre. The offset lists, band lists and
 * per-panel counters are instance fields shared by these steps, so the steps must run in the order
 * ExportGrid calls them.
 */
namespace SELROTEC.ACLibrary.Windows.Forms
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    internal class SSDrawDataGridExport
    {
        private class RectWidthComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                Rectangle rX = (Rectangle)x;
                Rectangle rY = (Rectangle)y;
                if (rX.Width > rY.Width)
                {
                    return 1;
                }
                else if (rX.Width < rY.Width)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        private class RectHeightComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                Rectangle rX = (Rectangle)x;
                Rectangle rY = (Rectangle)y;
                if (rX.Height > rY.Height)
                {
                    return 1;
                }
                else if (rX.Height < rY.Height)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Sort key for AdjustColRectList: ascending Left only. Rects with the same Left compare
        /// equal, and since ArrayList.Sort is not stable they may end up in either order, which
        /// decides which of two tied rects is "outer" in the overlap pass.
        /// </summary>
        private class RectLeftComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                Rectangle rX = (Rectangle)x;
                Rectangle rY = (Rectangle)y;
                if (rX.Left > rY.Left)
                {
                    return 1;
                }
                else if (rX.Left < rY.Left)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Row counterpart used by AdjustRowRectList, ordering by Top alone with ties compared as
        /// equal.
        /// </summary>
        private class RectTopComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                Rectangle rX = (Rectangle)x;
                Rectangle rY = (Rectangle)y;
                if (rX.Top > rY.Top)
                {
                    return 1;
                }
                else if (rX.Top < rY.Top)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Grid being exported; set by ExportGrid and read by every later step.
        /// </summary>
        private SSDrawDataGrid FGrid;
        /// <summary>
        /// Running left edges in pixels: entry 0 is 0 and entry i+1 is entry i plus ColWidths[i],
        /// so it holds ColCount+1 values and the last one is the total width. Example: widths 50
        /// and 80 give 0, 50, 130.
        /// </summary>
        private ArrayList ColStarts;
        /// <summary>
        /// Row counterpart of ColStarts built from RowHeights, holding RowCount+1 running top
        /// edges.
        /// </summary>
        private ArrayList RowStarts;
        /// <summary>
        /// First holds 1-wide column-boundary markers plus the horizontal extents of exported
        /// controls, all 1 high. After MakeColStartRectList it holds the final column bands
        /// instead, and its Count is the number of DataTable columns.
        /// </summary>
        private ArrayList ColRectList;
        /// <summary>
        /// Vertical counterpart of ColRectList; its final Count is the number of DataTable rows.
        /// </summary>
        private ArrayList RowRectList;

        /// <summary>
        /// Number of exported controls met so far in the current panel while ColRectList is built;
        /// reset to 0 for each panel and read by CheckExistColRect.
        /// </summary>
        private int ColControlIndex;
        /// <summary>
        /// Row counterpart of ColControlIndex, read by CheckExistRowRect.
        /// </summary>
        private int RowControlIndex;

        public SSDrawDataGridExport()
        {
        }

        /// <summary>
        /// The start lists must exist before the rect lists, which shift control positions by them,
        /// and both band lists must be final before MakeData sizes the table and searches the
        /// bands. Every list is rebuilt on each call, so an instance can export several grids one
        /// after another.
        /// </summary>
        public DataTable ExportGrid(SSDrawDataGrid aGrid)
        {
            FGrid = aGrid;
            this.MakeColStartList();
            this.MakeRowStartList();
            this.MakeColRectList();
            this.MakeRowRectList();
            DataTable mData = this.MakeData();
            return mData;
        }

        /// <summary>
        /// Builds one column per column band (named "0", "1", ...) and one row per row band, then
        /// fills cells from every grid cell that has a draw panel. Cells that no control maps to
        /// keep the empty default.
        /// </summary>
        private DataTable MakeData()
        {
            DataTable mData = new DataTable();
            int i;
            for (i = 0; i < ColRectList.Count; i++)
            {
                DataColumn dataColumn = mData.Columns.Add(i.ToString());
                // Set before any row is created, so each NewRow starts with empty strings instead
                // of DBNull.
                dataColumn.DefaultValue = string.Empty;
            }
            for (i = 0; i < RowRectList.Count; i++)
            {
                mData.Rows.Add(mData.NewRow());
            }
            int mNextColRectIndex = 0;
            int mNextRowRectIndex = 0;
            for (int mRow = 0; mRow < FGrid.RowCount; mRow++)
            {
                // The band search for this grid row starts at the first row band at or below the
                // row's top edge, resuming from the previous row's result; if no band qualifies it
                // falls back to index 0.
                mNextRowRectIndex = GetNextRowRectIndex(mRow, mNextRowRectIndex);
                // Column hints restart at 0 for each row because the columns are scanned left to
                // right again.
                mNextColRectIndex = 0;
                for (int mCol = 0; mCol < FGrid.ColCount; mCol++)
                {
                    mNextColRectIndex = GetNextColRectIndex(mCol, mNextColRectIndex);
                    SSDrawPanel mPanel = FGrid.GetDrawPanel(new Point(mCol, mRow));
                    if (mPanel != null)
                    {
                        // Same size as in the band-building passes, so the child positions read
                        // now match the ones the bands were made from.
                        mPanel.Size = GetCellSize(mCol, mRow);
                        this.SetDataRow(mCol, mRow, mPanel, mPanel, mNextColRectIndex, mNextRowRectIndex, mData);
                    }
                }
            }

            return mData;
        }

        /// <summary>
        /// Recursively visits every descendant of aControl while keeping aPanel as the coordinate
        /// origin. Each exportable control is placed by the horizontal centre of its extent,
        /// shifted by the column start, among the column bands, and by its vertical centre among
        /// the row bands, searching from the hint indexes. When both bands are found the value goes
        /// into that cell, and a later control mapped to the same cell overwrites an earlier one.
        /// </summary>
        private void SetDataRow(int aCol, int aRow, Control aPanel, Control aControl, int nextColRectIndex, int nextRowRectIndex, DataTable aTable)
        {
            Rectangle mRect;
            int mColIndex, mRowIndex;
            foreach (Control child in aControl.Controls)
            {
                if (this.IsExportControl(child))
                {
                    mRect = this.GetControlColRect(child, aPanel);
                    mRect.Offset((int)ColStarts[aCol], 0);
                    mColIndex = GetColRectIndex(nextColRectIndex, mRect);
                    mRect = this.GetControlRowRect(child, aPanel);
                    mRect.Offset(0, (int)RowStarts[aRow]);
                    mRowIndex = GetRowRectIndex(nextRowRectIndex, mRect);

                    // A control whose centre lies in no band from the hint onward gets -1 on that
                    // axis and is left out.
                    if (mColIndex >= 0 && mRowIndex >= 0)
                    {
                        if (child is Label)
                        {
                            aTable.Rows[mRowIndex][mColIndex] = ((Label)child).Text.TrimEnd();
                        }
                        else if (child is CheckBox)
                        {
                            aTable.Rows[mRowIndex][mColIndex] = GetCheckBoxValue(child as CheckBox);
                        }
                        else if (child is RadioButton)
                        {
                            aTable.Rows[mRowIndex][mColIndex] = GetRadioButtonValue(child as RadioButton);
                        }
                    }
                }
                // Recursion continues even below an exported control, so controls nested inside
                // containers or inside other controls are reached too.
                this.SetDataRow(aCol, aRow, aPanel, child, nextColRectIndex, nextRowRectIndex, aTable);
            }
        }


        /// <summary>
        /// Looks the check box up among FGrid.GridItems by reference. The first matching item maps
        /// Checked to its CheckTrueValue or CheckFalseValue, and a null value gives an empty
        /// string. A check box tied to no item exports Checked as "True" or "False".
        /// </summary>
        private string GetCheckBoxValue(CheckBox aCheckBox)
        {
            foreach (SSDrawDataGridItem dataGridItem in FGrid.GridItems)
            {
                if (dataGridItem.CheckBox == aCheckBox)
                {
                    object value = aCheckBox.Checked ? dataGridItem.CheckTrueValue : dataGridItem.CheckFalseValue;
                    return value == null ? string.Empty : value.ToString();
                }
            }

            return aCheckBox.Checked.ToString();
        }

        /// <summary>
        /// Radio buttons have no mapped values and export as "True" or "False".
        /// </summary>
        private string GetRadioButtonValue(RadioButton aRadioButton)
        {
            return aRadioButton.Checked.ToString();
        }

        /// <summary>
        /// Decides which descendants get measured and exported: nothing narrower or shorter than 1
        /// pixel, labels only when their text is not blank after trimming trailing whitespace, and
        /// any check box or radio button. The band-building passes and SetDataRow both use this
        /// test, so the same controls are measured and exported.
        /// </summary>
        private bool IsExportControl(Control child)
        {
            if (child.Width < 1 || child.Height < 1)
            {
                return false;
            }

            if (child is Label && ((Label)child).Text.TrimEnd() != String.Empty)
            {
                return true;
            }

            if (child is CheckBox)
            {
                return true;
            }

            if (child is RadioButton)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first row band at aIndex or later whose Top is at or below the grid row's
        /// top edge; it serves only as a start for GetRowRectIndex. Bands begin one pixel past a
        /// boundary, so for a row starting at 40 a band starting at 41 qualifies. If no band
        /// qualifies, 0 is returned so the later search covers every band.
        /// </summary>
        private int GetNextRowRectIndex(int aRow, int aIndex)
        {
            int rowTop = (int)RowStarts[aRow];
            for (int i = aIndex; i < RowRectList.Count; i++)
            {
                Rectangle rect = (Rectangle)RowRectList[i];
                if (rect.Top >= rowTop)
                {

                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Column counterpart of GetNextRowRectIndex, comparing band Left with the column's left
        /// edge from ColStarts.
        /// </summary>
        private int GetNextColRectIndex(int aCol, int aIndex)
        {
            int colLeft = (int)ColStarts[aCol];
            for (int i = aIndex; i < ColRectList.Count; i++)
            {
                Rectangle rect = (Rectangle)ColRectList[i];
                if (rect.Left >= colLeft)
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Finds the first row band from startIndex whose span Top..Bottom, both ends included,
        /// contains the vertical middle of aRect, or returns -1. Example: a control at 95 with
        /// height 11 has middle 100, which lies in a band with Top 61 and Bottom 100. The next band
        /// starts at 101, so a middle on a boundary falls in the earlier band.
        /// </summary>
        private int GetRowRectIndex(int startIndex, Rectangle aRect)
        {
            int rectMiddle = aRect.Top + aRect.Height / 2;
            for (int i = startIndex; i < RowRectList.Count; i++)
            {

                Rectangle rect = (Rectangle)RowRectList[i];
                if (rect.Top <= rectMiddle && rectMiddle <= rect.Bottom)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Horizontal counterpart of GetRowRectIndex, testing the middle of aRect's width against
        /// each column band's Left..Right.
        /// </summary>
        private int GetColRectIndex(int startIndex, Rectangle aRect)
        {
            int rectMiddle = aRect.Left + aRect.Width / 2;
            for (int i = startIndex; i < ColRectList.Count; i++)
            {
                Rectangle rect = (Rectangle)ColRectList[i];
                if (rect.Left <= rectMiddle && rectMiddle <= rect.Right)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Draws a 1-pixel red rectangle at the right edge of every column band and the bottom edge
        /// of every row band straight onto the grid's surface, for checking the band layout by eye.
        /// The drawing is outside the control's own painting, so it is lost on the next repaint.
        /// </summary>
        private void DebugLine()
        {
            Graphics g = FGrid.CreateGraphics();
            Brush brush = new SolidBrush(Color.Red);
            Pen pen = new Pen(brush, 1);
            for (int i = 0; i < ColRectList.Count; i++)
            {
                Rectangle rect = (Rectangle)ColRectList[i];
                rect = new Rectangle(rect.Right, 0, 1, FGrid.Height);
                g.DrawRectangle(pen, rect);
            }

            for (int i = 0; i < RowRectList.Count; i++)
            {
                Rectangle rect = (Rectangle)RowRectList[i];
                rect = new Rectangle(0, rect.Bottom, FGrid.Width, 1);
                g.DrawRectangle(pen, rect);
            }

            pen.Dispose();
            brush.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Running sum of ColWidths: entry i is the left edge of column i and the extra last entry
        /// is the total width.
        /// </summary>
        private void MakeColStartList()
        {
            ColStarts = new ArrayList();
            ColStarts.Add(0);
            for (int i = 0; i < FGrid.ColCount; i++)
            {
                ColStarts.Add((int)FGrid.ColWidths[i] + (int)ColStarts[i]);
            }
        }

        private void MakeRowStartList()
        {
            RowStarts = new ArrayList();
            RowStarts.Add(0);
            for (int i = 0; i < FGrid.RowCount; i++)
            {
                RowStarts.Add((int)FGrid.RowHeights[i] + (int)RowStarts[i]);
            }
        }

        /// <summary>
        /// Returns the pixel size a cell's panel should have. A plain cell gets its own column
        /// width and row height. A cell inside a merged range from FGrid.ConcatList gets the summed
        /// widths and heights of every column and row in that range, read inclusive at both ends.
        /// Example: range (1, 2, 2, 1) covers columns 1 to 3 and rows 2 to 3.
        /// </summary>
        private Size GetCellSize(int aCol, int aRow)
        {
            Rectangle r = GetConcatCellRect(aCol, aRow);
            if (r == Rectangle.Empty)
            {
                return new Size(FGrid.ColWidths[aCol], FGrid.RowHeights[aRow]);
            }

            int width = 0, height = 0;
            for (int i = r.Left; i <= r.Right; i++)
            {
                width += FGrid.ColWidths[i];
            }
            for (int i = r.Top; i <= r.Bottom; i++)
            {
                height += FGrid.RowHeights[i];
            }

            return new Size(width, height);
        }

        /// <summary>
        /// Returns the first ConcatList range, in cell units, that contains the cell, otherwise
        /// Rectangle.Empty. The probe is zero-sized, so Contains tests Left &lt;= col &lt;= Right
        /// and Top &lt;= row &lt;= Bottom, which matches the inclusive ranges GetCellSize sums
        /// over.
        /// </summary>
        private Rectangle GetConcatCellRect(int aCol, int aRow)
        {
            Rectangle r = new Rectangle(aCol, aRow, 0, 0);
            for(int i=0; i<FGrid.ConcatList.Count; i++)
            {
                Rectangle cell = (Rectangle)FGrid.ConcatList[i];
                if(cell.Contains(r))
                {
                    return cell;
                }
            }

            return Rectangle.Empty;
        }

        /// <summary>
        /// Collects horizontal extents column by column: a 1-wide marker at each column's left
        /// edge, then every exported control in each of that column's panels, and finally a marker
        /// at the grid's right edge. AdjustColRectList then sorts and merges them, and
        /// MakeColStartRectList turns them into bands. Example: two columns of width 50 and 80 give
        /// markers at 0, 50 and 130.
        /// </summary>
        private void MakeColRectList()
        {
            ColRectList = new ArrayList();
            for (int col = 0; col < FGrid.ColCount; col++)
            {
                ColRectList.Add(new Rectangle((int)ColStarts[col], 0, 1, 1));
                for (int row = 0; row < FGrid.RowCount; row++)
                {
                    SSDrawPanel panel = FGrid.GetDrawPanel(new Point(col, row));
                    if (panel != null)
                    {
                        panel.Size = GetCellSize(col, row);
                        // Reset per panel so CheckExistColRect counts back from the end by this
                        // panel's controls only.
                        ColControlIndex = 0;
                        AddControlColRect(panel, panel, col, row);
                    }
                }
            }
            ColRectList.Add(new Rectangle((int)ColStarts[FGrid.ColCount], 0, 1, 1));

            this.AdjustColRectList();
            this.MakeColStartRectList();
        }

        /// <summary>
        /// Walks aControl's descendants depth first. Each exportable one is measured relative to
        /// aPanel and shifted by the column's left edge. It is appended unless CheckExistColRect
        /// finds an equal rect, and ColControlIndex is incremented before that check.
        /// </summary>
        private void AddControlColRect(Control aPanel, Control aControl, int aCol, int aRow)
        {
            Rectangle mRect;

            foreach (Control child in aControl.Controls)
            {
                if (this.IsExportControl(child))
                {
                    mRect = this.GetControlColRect(child, aPanel);
                    mRect.Offset((int)ColStarts[aCol], 0);
                    ColControlIndex++;
                    if (!this.CheckExistColRect(mRect))
                    {
                        ColRectList.Add(mRect);
                    }
                }
                this.AddControlColRect(aPanel, child, aCol, aRow);
            }
        }

        /// <summary>
        /// Gives the control's horizontal extent relative to aPanel by adding the Left of each
        /// container in between; Y and height stay 0 and 1, so only X and width matter. aControl
        /// must lie under aPanel, which holds here because callers pass only descendants found by
        /// walking down from it.
        /// </summary>
        private Rectangle GetControlColRect(Control aControl, Control aPanel)
        {
            Rectangle aRect = new Rectangle(aControl.Left, 0, aControl.Width, 1);
            Control parent = aControl.Parent;
            while (parent != aPanel)
            {
                aRect.Offset(parent.Left, 0);
                parent = parent.Parent;
            }

            return aRect;
        }

        /// <summary>
        /// Compares rect with the entry ColControlIndex places from the end: the panel's first
        /// control is checked against the last entry, the second against the one before it, and so
        /// on. ColControlIndex is at least 1 here, so the index never reaches Count. If the list is
        /// too short, rect counts as new. Equal rects that end up adjacent after sorting are
        /// removed later in AdjustColRectList.
        /// </summary>
        private bool CheckExistColRect(Rectangle rect)
        {
            int index = ColRectList.Count - ColControlIndex;
            if (index < 0)
            {
                return false;
            }
            Rectangle r = (Rectangle)ColRectList[index];
            if (r == rect)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sorts the extents by Left, removes equal neighbours, then resolves overlaps between each
        /// entry and the next until no neighbouring pair overlaps.
        /// </summary>
        private void AdjustColRectList()
        {
            ColRectList.Sort(new RectLeftComparer());

            Rectangle rect = Rectangle.Empty;
            // The walk goes backward so that RemoveAt does not shift entries still to be visited.
            // Each entry is compared with its right-hand neighbour, kept in rect, and the first
            // comparison is against Rectangle.Empty.
            for (int i = ColRectList.Count - 1; i >= 0; i--)
            {
                Rectangle r = (Rectangle)ColRectList[i];
                if (r == rect)
                {
                    ColRectList.RemoveAt(i);
                }
                else
                {
                    rect = r;
                }
            }

            // i advances only when a pair is left as it is; after a trim, move or removal, the
            // same position is checked again against its new neighbour.
            for (int i = 0; i < ColRectList.Count - 1; )
            {
                Rectangle outerRect = (Rectangle)ColRectList[i];
                Rectangle innerRect = (Rectangle)ColRectList[i + 1];
                if (!outerRect.IntersectsWith(innerRect))
                {
                    i++;
                    continue;
                }
                // A width-1 next entry is treated as a column boundary, and the overlapping extent
                // is cut back to whichever side of it holds the extent's middle.
                if (innerRect.Width == 1)
                {
                    // Example with a marker at 100 (Right 101): an extent at 90 of width 20 has
                    // middle 100, so it becomes Left 90 with width 9. An extent at 95 of width 20
                    // has middle 105, so it becomes Left 102 with width 13 and is moved forward to
                    // keep the order.
                    int middleOuter = outerRect.Left + outerRect.Width / 2;
                    if (middleOuter <= innerRect.Left)
                    {
                        outerRect = new Rectangle(outerRect.Left, 0, innerRect.Left - 1 - outerRect.Left, 1);
                        ColRectList[i] = outerRect;
                    }
                    else
                    {
                        outerRect = new Rectangle(innerRect.Right + 1, 0, outerRect.Right - (innerRect.Right + 1), 1);
                        this.ExchangeColRectList(outerRect, i);
                    }
                }
                else
                {
                    // When two extents overlap by at least half the narrower width (rounded down),
                    // the wider one is dropped, or the next one on a tie; otherwise both stay.
                    // Example: 10..50 and 20..40 overlap by 20, which is at least half of 20, so
                    // 10..50 goes. If the current entry is a 1-wide marker, half its width is 0,
                    // so the overlapping next extent is always dropped.
                    Rectangle intersect = Rectangle.Intersect(outerRect, innerRect);
                    int minWidth = Math.Min(outerRect.Width, innerRect.Width) / 2;
                    if (intersect.Width >= minWidth)
                    {
                        if (outerRect.Width > innerRect.Width)
                        {
                            ColRectList.RemoveAt(i);
                        }
                        else
                        {
                            ColRectList.RemoveAt(i + 1);
                        }
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Moves aRect, the restarted extent from aIndex, forward past the following entries whose
        /// Left is smaller, shifting each of those back one slot. aRect is stored just before the
        /// first entry whose Left is at or beyond its own, keeping the list sorted by Left.
        /// </summary>
        private void ExchangeColRectList(Rectangle aRect, int aIndex)
        {
            for (int i = aIndex + 1; i < ColRectList.Count; i++)
            {
                Rectangle r = (Rectangle)ColRectList[i];
                if (r.Left < aRect.Left)
                {
                    ColRectList[i - 1] = r;
                }
                else
                {
                    ColRectList[i - 1] = aRect;
                    break;
                }
            }
        }

        /// <summary>
        /// Turns the cleaned extents into column bands. Each marker, and each extent not directly
        /// after a marker, closes the current band at its Left, and the next band starts one pixel
        /// past it; entry 0 serves only as a previous entry. Example: [marker 0, extent 10, extent
        /// 50, marker 100] gives bands 0..50 and 51..100, so that column becomes two output columns
        /// split at the second extent.
        /// </summary>
        private void MakeColStartRectList()
        {
            ArrayList newList = new ArrayList();
            int newStart = 0;
            for (int i = 1; i < ColRectList.Count; i++)
            {
                Rectangle rect = (Rectangle)ColRectList[i];
                Rectangle preRect = (Rectangle)ColRectList[i - 1];
                if (rect.Width == 1 || preRect.Width != 1)
                {
                    newList.Add(new Rectangle(newStart, 0, rect.Left - newStart, 1));
                    newStart = rect.Left + 1;
                }
            }

            ColRectList = newList;
        }

        /// <summary>
        /// Row counterpart of MakeColRectList: a marker at each row's top edge and at the grid's
        /// bottom, plus the vertical extent of every exported control, followed by
        /// AdjustRowRectList and MakeRowStartRectList.
        /// </summary>
        private void MakeRowRectList()
        {
            RowRectList = new ArrayList();
            for (int row = 0; row < FGrid.RowCount; row++)
            {
                RowRectList.Add(new Rectangle(0, (int)RowStarts[row], 1, 1));
                for (int col = 0; col < FGrid.ColCount; col++)
                {
                    SSDrawPanel panel = FGrid.GetDrawPanel(new Point(col, row));
                    if (panel != null)
                    {
                        panel.Size = GetCellSize(col, row);
                        RowControlIndex = 0;
                        AddControlRowRect(panel, panel, col, row);
                    }
                }
            }
            RowRectList.Add(new Rectangle(0, (int)RowStarts[FGrid.RowCount], 1, 1));

            this.AdjustRowRectList();
            this.MakeRowStartRectList();
        }

        /// <summary>
        /// Row counterpart of AddControlColRect, shifting by the row's top edge and counting in
        /// RowControlIndex.
        /// </summary>
        private void AddControlRowRect(Control aPanel, Control aControl, int aCol, int aRow)
        {
            Rectangle mRect;

            foreach (Control child in aControl.Controls)
            {
                if (this.IsExportControl(child))
                {
                    mRect = this.GetControlRowRect(child, aPanel);
                    mRect.Offset(0, (int)RowStarts[aRow]);
                    RowControlIndex++;
                    if (!this.CheckExistRowRect(mRect))
                    {
                        RowRectList.Add(mRect);
                    }
                }
                this.AddControlRowRect(aPanel, child, aCol, aRow);
            }
        }

        /// <summary>
        /// Vertical extent relative to aPanel, adding the Top of each container in between; X and
        /// width stay 0 and 1.
        /// </summary>
        private Rectangle GetControlRowRect(Control aControl, Control aPanel)
        {
            Rectangle aRect = new Rectangle(0, aControl.Top, 1, aControl.Height);
            Control parent = aControl.Parent;
            while (parent != aPanel)
            {
                aRect.Offset(0, parent.Top);
                parent = parent.Parent;
            }

            return aRect;
        }

        /// <summary>
        /// Row counterpart of CheckExistColRect, comparing with the entry RowControlIndex places
        /// from the end.
        /// </summary>
        private bool CheckExistRowRect(Rectangle rect)
        {
            int index = RowRectList.Count - RowControlIndex;
            if (index < 0)
            {
                return false;
            }
            Rectangle r = (Rectangle)RowRectList[index];
            if (r == rect)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same sort, duplicate and overlap rules as AdjustColRectList, applied to Top and Height.
        /// A 1-high entry is a row boundary that splits an overlapping extent at its middle, and of
        /// two extents sharing at least half the shorter height the taller one is dropped.
        /// </summary>
        private void AdjustRowRectList()
        {
            RowRectList.Sort(new RectTopComparer());

            Rectangle rect = Rectangle.Empty;
            for (int i = RowRectList.Count - 1; i >= 0; i--)
            {
                Rectangle r = (Rectangle)RowRectList[i];
                if (r == rect)
                {
                    RowRectList.RemoveAt(i);
                }
                else
                {
                    rect = r;
                }
            }

            for (int i = 0; i < RowRectList.Count - 1; )
            {
                Rectangle outerRect = (Rectangle)RowRectList[i];
                Rectangle innerRect = (Rectangle)RowRectList[i + 1];
                if (!outerRect.IntersectsWith(innerRect))
                {
                    i++;
                    continue;
                }
                if (innerRect.Height == 1)
                {
                    int middleOuter = outerRect.Top + outerRect.Height / 2;
                    if (middleOuter <= innerRect.Top)
                    {
                        outerRect = new Rectangle(0, outerRect.Top, 1, innerRect.Top - 1 - outerRect.Top);
                        RowRectList[i] = outerRect;
                    }
                    else
                    {
                        outerRect = new Rectangle(0, innerRect.Bottom + 1, 1, outerRect.Bottom - (innerRect.Bottom + 1));
                        this.ExchangeRowRectList(outerRect, i);
                    }
                }
                else
                {
                    Rectangle intersect = Rectangle.Intersect(outerRect, innerRect);
                    int minHeight = Math.Min(outerRect.Height, innerRect.Height) / 2;
                    if (intersect.Height >= minHeight)
                    {
                        if (outerRect.Height > innerRect.Height)
                        {
                            RowRectList.RemoveAt(i);
                        }
                        else
                        {
                            RowRectList.RemoveAt(i + 1);
                        }
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Row counterpart of ExchangeColRectList, keeping the list sorted by Top.
        /// </summary>
        private void ExchangeRowRectList(Rectangle aRect, int aIndex)
        {
            for (int i = aIndex + 1; i < RowRectList.Count; i++)
            {
                Rectangle r = (Rectangle)RowRectList[i];
                if (r.Top < aRect.Top)
                {
                    RowRectList[i - 1] = r;
                }
                else
                {
                    RowRectList[i - 1] = aRect;
                    break;
                }
            }
        }

        /// <summary>
        /// Row counterpart of MakeColStartRectList: each marker, and each extent not right after a
        /// marker, ends a band at its Top, and the next band starts one pixel below.
        /// </summary>
        private void MakeRowStartRectList()
        {
            ArrayList newList = new ArrayList();
            int newStart = 0;
            for (int i = 1; i < RowRectList.Count; i++)
            {
                Rectangle rect = (Rectangle)RowRectList[i];
                Rectangle preRect = (Rectangle)RowRectList[i - 1];
                if (rect.Height == 1 || preRect.Height != 1)
                {
                    newList.Add(new Rectangle(0, newStart, 1, rect.Top - newStart));
                    newStart = rect.Top + 1;
                }
            }

            RowRectList = newList;
        }
    }
}
