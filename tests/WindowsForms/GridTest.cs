/*
 * xUnit tests exercise the owner-drawn grids on a hosted form: painting, navigation and scrolling,
 * sort marks compared by pixels, binding with header-click sorting, column moves by code and by a
 * real mouse drag, export to a DataTable, and pen text conversion. ClickableDataGrid and
 * SortMarkPixels make protected input handling and drawn output testable, and Flatten turns an
 * export into one line per row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Windows.Forms;
using Xunit;

namespace SELROTEC.Tests.WindowsForms
{
    public class GridTest
    {
        /// <summary>A grid whose header can be clicked from the test.</summary>
        private class ClickableDataGrid : SSDrawDataGrid
        {
            /// <summary>
            /// Replays the protected mouse-down, click and mouse-up sequence at a point 3 pixels
            /// inside the cell, so header handling such as sorting runs without a real pointer.
            /// </summary>
            public void ClickCell(Point cell)
            {
                Rectangle r = GetCellRect(cell);
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + 3, r.Y + 3, 0);
                OnMouseDown(e);
                OnClick(EventArgs.Empty);
                OnMouseUp(e);
            }
        }

        [Fact]
        public void DrawGrid_PaintsCellsSelectsAndScrolls()
        {
            // The test expects row 50 of the 60 to start off-screen in a 200-pixel-high grid,
            // which the scrolling checks rely on.
            SSDrawGrid grid = new SSDrawGrid { ColCount = 4, RowCount = 60, Size = new Size(300, 200), ReadOnly = false };
            int drawn = 0;
            grid.DrawCell += delegate (object s, SSDrawGridDrawCellEventArgs e) { drawn++; };
            using (Form f = Host.Show(grid))
            {
                grid.Refresh();
                Host.Pump();
                Assert.True(drawn > 0, "drawn");

                // From column 2, row 3, MoveForward(true) is expected to step down one row and
                // keep the column.
                grid.CurrentCell = new Point(2, 3);
                Assert.True(grid.MoveForward(true), "move");
                Assert.Equal(new Point(2, 4), grid.CurrentCell);

                Assert.False(grid.IsVisibleRow(50, true));
                // ScrollIntoView must bring row 50 on screen and move TopLeft past the fixed rows;
                // MouseToCell then maps a point 2 pixels inside that cell back to (1, 50), so the
                // two coordinate conversions agree.
                grid.ScrollIntoView(new Point(1, 50));
                Assert.True(grid.IsVisibleRow(50, true));
                Assert.True(grid.TopLeft.Y > grid.FixedRows);

                Point cell;
                Rectangle r = grid.GetCellRect(new Point(1, 50));
                Assert.True(grid.MouseToCell(r.X + 2, r.Y + 2, out cell));
                Assert.Equal(new Point(1, 50), cell);
            }
        }

        [Fact]
        public void DrawGrid_SortMarkDiffersByDirection()
        {
            SSDrawGrid grid = new SSDrawGrid { ColCount = 2, RowCount = 2 };
            using (Form f = Host.Show(grid))
            {
                // Up and Down must draw different marks, and Descending exactly the same mark as
                // Down.
                Assert.NotEqual(SortMarkPixels(grid, SSDrawGridSortDirection.Up), SortMarkPixels(grid, SSDrawGridSortDirection.Down));
                Assert.Equal(SortMarkPixels(grid, SSDrawGridSortDirection.Descending), SortMarkPixels(grid, SSDrawGridSortDirection.Down));
            }
        }

        /// <summary>
        /// Draws one mark in black on a white 120 by 40 bitmap and returns it row by row as
        /// characters, # for a red channel below 128 and . otherwise, so two marks compare as
        /// strings.
        /// </summary>
        private static string SortMarkPixels(SSDrawGrid grid, SSDrawGridSortDirection direction)
        {
            using (Bitmap bmp = new Bitmap(120, 40))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    grid.DrawSortMark(g, new Point(0, 0), Color.White, Color.Black, direction);
                }
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (int y = 0; y < bmp.Height; y++)
                    for (int x = 0; x < bmp.Width; x++)
                        sb.Append(bmp.GetPixel(x, y).R < 128 ? '#' : '.');
                return sb.ToString();
            }
        }

        [Fact]
        public void DataGrid_BindsSortsReordersAndExports()
        {
            // Names and ages run in different orders (b, a, c against 30, 20, 10), so each sort
            // gives a distinct first row.
            DataTable table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Age", typeof(int));
            table.Rows.Add("b", 30);
            table.Rows.Add("a", 20);
            table.Rows.Add("c", 10);

            ClickableDataGrid grid = new ClickableDataGrid { Size = new Size(300, 200), ReadOnly = true, AllowSort = true };
            using (Form f = Host.Show(grid))
            {
                grid.SetDataBinding(table, null, null, SSDrawDataGridBindDirection.Vertical);
                Host.Pump();
                Assert.Equal(2, grid.GridItems.Count);
                Assert.Equal(3 + grid.HeaderRows, grid.RowCount);

                // The first click on the Name header puts a first in the table's DefaultView; the
                // second reverses the order so c comes first.
                grid.ClickCell(new Point(grid.HeaderCols, 0));
                Assert.Equal("a", table.DefaultView[0]["Name"]);
                grid.ClickCell(new Point(grid.HeaderCols, 0));
                Assert.Equal("c", table.DefaultView[0]["Name"]);
                grid.Refresh();

                grid.MoveGridItem(grid.HeaderCols + 1, grid.HeaderCols);
                Assert.Equal("Age", grid.GridItems[0].MappingName);

                DataTable export = grid.ExportToDataTable();
                Assert.Equal(grid.RowCount, export.Rows.Count);
                Assert.Contains("c", Flatten(export));
                Assert.Contains("10", Flatten(export));
            }
        }

        [Fact]
        public void DataGrid_InitializedInDesignerOrder_BindsTheMemberAndSwapsAnItemsEditor()
        {
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add("First").Columns.Add("A");
            DataTable second = dataSet.Tables.Add("Second");
            second.Columns.Add("B");
            second.Columns.Add("C");
            second.Rows.Add("x", "y");

            SSDrawDataGrid grid = new SSDrawDataGrid { Size = new Size(300, 200) };
            grid.BeginInit();
            // DataMember is set before DataSource between BeginInit and EndInit, and after EndInit
            // the grid must still bind Second.
            grid.DataMember = "Second";
            grid.DataSource = dataSet;
            using (Form f = Host.Show(grid))
            {
                grid.EndInit();
                Host.Pump();
                Assert.Equal("Second", grid.DataMember);
                Assert.Equal("B", grid.GridItems[0].MappingName);

                int controls = grid.Controls.Count;
                // After two type switches the test expects only one extra child control, so the
                // second editor replaces the first instead of adding to it.
                grid.GridItems[0].ItemType = SSDrawDataGridItemType.TextBox;
                grid.GridItems[0].ItemType = SSDrawDataGridItemType.KanaTextBox;
                Assert.Equal(controls + 1, grid.Controls.Count);
            }
        }

        [Fact]
        public void GridLinePen_KeepsACustomColorThroughItsTextAndNoneDrawsNothing()
        {
            // The pen goes to text and back through its TypeConverter and must keep the custom
            // color; with Style None its Pen must then be fully transparent even with a gradient
            // brush set.
            SSPen pen = new SSPen { Color = Color.FromArgb(10, 20, 30) };
            SSPen back = (SSPen)System.ComponentModel.TypeDescriptor.GetConverter(typeof(SSPen)).ConvertFromString(pen.ToString());
            Assert.Equal(pen.Color.ToArgb(), back.Color.ToArgb());

            back.Style = SSPenStyle.None;
            back.Brush.Style = SSBrushStyle.GradientVertical;
            using (Pen drawn = back.GetPen(new Rectangle(0, 0, 10, 10)))
            {
                Assert.Equal(0, drawn.Color.A);
            }
        }

        [Fact]
        public void DataGrid_HeaderDraggedWithTheMouseOntoAnotherMovesItsColumn()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Code");
            table.Columns.Add("Name");
            table.Columns.Add("Salary", typeof(int));
            table.Rows.Add("A1", "Sato", 300);

            SSDrawDataGrid grid = new SSDrawDataGrid { Size = new Size(450, 200), ReadOnly = true, AllowGridItemReorder = true };
            using (Form f = Host.Show(grid))
            {
                grid.SetDataBinding(table, null, null, SSDrawDataGridBindDirection.Vertical);
                Host.Pump();
                // Header rectangles are turned into screen coordinates because xdotool moves the
                // real pointer; y is the vertical middle of the header row.
                Rectangle salary = grid.RectangleToScreen(grid.GetCellRect(new Point(grid.HeaderCols + 2, 0)));
                Rectangle code = grid.RectangleToScreen(grid.GetCellRect(new Point(grid.HeaderCols, 0)));
                int y = salary.Y + salary.Height / 2;
                // 本物のポインタで Salary の見出しを押し、Code の見出しまで動かして離す
                string drag = string.Format("mousemove {0} {2} sleep 0.3 mousedown 1 sleep 0.3 mousemove {1} {2} sleep 0.3 mousemove {3} {2} sleep 0.3 mouseup 1",
                    salary.X + salary.Width / 2, salary.X, y, code.X + code.Width / 2);
                // Messages are pumped until xdotool exits, so the grid handles the drag while it
                // happens.
                using (System.Diagnostics.Process xdotool = System.Diagnostics.Process.Start("xdotool", drag))
                    while (!xdotool.HasExited)
                        Host.Pump();
                Host.Pump();

                Assert.Equal("Salary", grid.GridItems[0].MappingName);
                // The export's first row holds the header texts, so it too shows the new column
                // order.
                Assert.Equal("Salary|Code|Name\n300|A1|Sato\n", Flatten(grid.ExportToDataTable()));
            }
        }

        /// <summary>
        /// Joins each row's values with | and ends the row with a newline; column names are not
        /// written.
        /// </summary>
        private static string Flatten(DataTable t)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (DataRow r in t.Rows) sb.Append(string.Join("|", r.ItemArray)).Append('\n');
            return sb.ToString();
        }
    }
}
