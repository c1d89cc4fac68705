/*
 * Draws a grid itself on a panel, asking handlers which SSDrawPanel, text, pens and tooltip to use
 * for each cell, so no child control exists per cell. Mouse, wheel, scroll bar and key input all
 * end in the CurrentCell or TopLeft setters. CurrentCell runs cancellable Leave, Validating and
 * Validated events, then Changed and Enter events, updates the multi-select lists, repaints and
 * scrolls the cell into view. TopLeft is the first scrolled column and row; it is kept in step
 * with two scroll bars whose ranges come from ColWidths, RowHeights and the fixed counts, and it
 * repaints either fully or by moving pixels. In edit mode a panel from SetInputPanel sits over the
 * current cell; in read-only mode the current cell, row or column is drawn inverted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using System.ComponentModel.Design;
using System.Text;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// セルタイプにより使用できるコントローラを制御する独自のグリッドコントロールです
    /// </summary>
    [ToolboxItem(false)]
    [ToolboxBitmapAttribute(typeof(DataGrid)), 
    DesignTimeVisible(false)]
    public class SSDrawGrid : Panel, SSIDrawControl, SSIDisplayOnlyControl
    {
        #region 列挙体の定義
        /// <summary>
        /// ドラッグ可能なラインに対してマウスカーソルがある場合に、どちらのラインを指しているかを表す列挙体です。
        /// </summary>
        private enum DragLineKind
        {
            /// <summary>
            /// 列を表す
            /// </summary>
            Col,
            /// <summary>
            /// 行を表す
            /// </summary>
            Row,
            /// <summary>
            /// ドラッグ可能なラインではない
            /// </summary>
            None
        };

        /// <summary>
        /// 実行中のExpandの種類を表します。
        /// </summary>
        private enum ExpandKind
        {
            /// <summary>
            /// Expandとして実行中ではない
            /// </summary>
            None,
            /// <summary>
            /// 列をExpandする
            /// </summary>
            Col,
            /// <summary>
            /// 行をExpandする
            /// </summary>
            Row
        };
        #endregion

        /// <summary>
        /// SSDrawGrid の新しいインスタンスを初期化します。
        /// </summary>
        public SSDrawGrid(IContainer container)
        {
            // InitializeComponent has to run before InitGrid, because InitGrid adds the scroll
            // bars created there to Controls and sizes them.
            InitializeComponent();
            InitGrid();
        }
        
        /// <summary>
        /// SSDrawGrid の新しいインスタンスを初期化します。
        /// </summary>
        public SSDrawGrid()
        {
            InitializeComponent();
            InitGrid();
        }

        #region コンポーネント定義
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.VScrollBar vScrollBarGrid;
        private System.Windows.Forms.HScrollBar hScrollBarGrid;
        /// <summary>
        /// Panel offered by default to SetDrawPanel handlers in DoPaintCell and HitTest. It stays
        /// invisible and is only drawn from, or moved to a cell's rectangle for hit testing.
        /// </summary>
        private SSDrawPanel defaultDrawPanel;
        /// <summary>
        /// One tooltip for the whole grid. DoShowToolTip replaces its text each time the pointer
        /// enters a different cell, and the 1 ms InitialDelay shows it almost at once.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTipCell;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 使用中のリソースをクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the container is disposed here. toolTipCell was created with it and so is
            // registered in it, and defaultDrawPanel was created with it passed in.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component デザイナ生成のコード 
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vScrollBarGrid = new System.Windows.Forms.VScrollBar();
            this.hScrollBarGrid = new System.Windows.Forms.HScrollBar();
            this.defaultDrawPanel = new SSDrawPanel(this.components);
            this.toolTipCell = new System.Windows.Forms.ToolTip(this.components);
            // 
            // vScrollBarGrid
            // 
            this.vScrollBarGrid.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBarGrid.LargeChange = 1;
            this.vScrollBarGrid.Location = new System.Drawing.Point(139, 17);
            this.vScrollBarGrid.Name = "vScrollBarGrid";
            this.vScrollBarGrid.Size = new System.Drawing.Size(16, 100);
            this.vScrollBarGrid.TabIndex = 0;
            this.vScrollBarGrid.Visible = false;
            this.vScrollBarGrid.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarGrid_Scroll);
            // 
            // hScrollBarGrid
            // 
            this.hScrollBarGrid.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBarGrid.LargeChange = 1;
            this.hScrollBarGrid.Location = new System.Drawing.Point(17, 17);
            this.hScrollBarGrid.Name = "hScrollBarGrid";
            this.hScrollBarGrid.Size = new System.Drawing.Size(184, 16);
            this.hScrollBarGrid.TabIndex = 0;
            this.hScrollBarGrid.Visible = false;
            this.hScrollBarGrid.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBarGrid_Scroll);
            // 
            // defaultDrawPanel
            // 
            this.defaultDrawPanel.Location = new System.Drawing.Point(260, 17);
            this.defaultDrawPanel.Name = "defaultDrawPanel";
            this.defaultDrawPanel.TabIndex = 0;
            this.defaultDrawPanel.Visible = false;
            // 
            // toolTipCell 
            // 
            this.toolTipCell.AutoPopDelay = 5000;
            this.toolTipCell.InitialDelay = 1;
            this.toolTipCell.ReshowDelay = 100;
            // 
            // SSDrawGrid
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TabStop = true;
        }
        #endregion
        #region プロパティ：コントロール提供のもの
        /// <summary>
        /// グリッドの境界線のスタイルを取得または設定します。
        /// </summary>
        [DefaultValue(BorderStyle.FixedSingle)]
        public new BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            set
            {
                base.BorderStyle = value;
            }
        }

        /// <summary>
        /// SSDrawGrid にフォーカスが存在するときフォーカスを移動するかどうかを
        /// 取得または設定する値を表します。
        /// </summary>
        [DefaultValue(true)]
        public new bool TabStop
        {
            get
            {
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }

        /// <summary>
        /// Autoscrollを取得または設定する値を表します。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new bool AutoScroll
        {
            // Hidden from the designer because the grid scrolls by itself through TopLeft and its
            // own two scroll bars, not through Panel auto-scrolling.
            get
            {
                return base.AutoScroll;
            }
            set
            {
                base.AutoScroll = value;
            }
        }
        #endregion

        #region SSDrawGridのコントロール全体に対する初期化
        /// <summary>
        /// Order matters here. ColCount and RowCount call SetScrollBarMaximum, resize the pixel
        /// arrays and call ClearMultiSelectWork, so the scroll bars, ParentGrid links and default
        /// sizes must exist before them. The selection lists are created after, which is why
        /// ClearMultiSelectWork checks them for null.
        /// </summary>
        private void InitGrid()
        {
            //SSDrawGrid を設定
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.ContainerControl, true);
            // UserPaint with AllPaintingInWmPaint and DoubleBuffer makes OnPaint draw every cell
            // into an off-screen buffer. The background is not erased separately.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, false);

            //基本的なプロパティの設定
            this.BorderStyle = BorderStyle.FixedSingle;
            // Vertical and horizontal lines get separate pens for body and header cells. Each
            // setter also sets the pen's Owner to this grid and invalidates.
            this.GridLine = new SSPen();
            this.GridLine.Color = Color.Silver;
            this.GridLineHorz = new SSPen();
            this.GridLineHorz.Color = Color.Silver;
            this.HeaderLine = new SSPen();
            this.HeaderLine.Color = SystemColors.ControlDarkDark;
            this.HeaderLineHorz = new SSPen();
            this.HeaderLineHorz.Color = SystemColors.ControlDarkDark;
            // ParentGrid lets each pixel array call Invalidate on this grid after an indexed
            // change, a Move or a scale.
            this._ColWidths.ParentGrid = this;
            this._RowHeights.ParentGrid = this;
            
            //垂直、水平スクロールバーを作成＋作成後固定の設定
            this.Controls.Add(this.hScrollBarGrid);
            // The bar sizes follow system metrics. ClientSize subtracts them only while a bar is
            // visible.
            this.hScrollBarGrid.Height = SystemInformation.HorizontalScrollBarHeight;
            this.Controls.Add(this.vScrollBarGrid);
            this.vScrollBarGrid.Width = SystemInformation.VerticalScrollBarWidth;

            //Grid の全体的な設定と初期化
            this.ColWidths.Default = 120;
            this.ColWidths.ItemChange += new EventHandler(_ColWidths_ItemChange);
            this.RowHeights.Default = 22;
            this.RowHeights.ItemChange += new EventHandler(_RowHeights_ItemChange);
            // The start layout is 5 columns and 4 rows with one header row, which is also fixed.
            // The first selectable cell is therefore (0,1), and CurrentCell and TopLeft both start
            // there.
            this.ColCount = 5;
            this.RowCount = 4;
            this.HeaderRows = 1;
            this.FixedRows = 1;
            this.CurrentCell = new Point(0, 1);
            this.TopLeft = new Point(0, 1);
            
            //各色の初期化
            _FocusLine.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

            //ControlAdd イベントの登録
            this.ControlAdded += new ControlEventHandler(SSDrawGrid_ControlAdded);

            //MultiSelect の初期化
            _SelectedList = new SSDrawGridSelectedList(this);
            _SelectedCellList = new SSDrawGridSelectedCellList(this);
            ClearMultiSelectWork(false);

            //Concat
            _ConcatList = new SSDrawGridConcatList(this);
        }

        /// <summary>
        /// SSDrawGridのResumeLayout() 子コントロールの初期化が含まれます 
        /// </summary>
        public new void ResumeLayout(bool performLayout)
        {
            // After a SuspendLayout/ResumeLayout block, the whole child tree is walked so text
            // boxes added during it also get the key hook. This is skipped in the designer.
            if (!DesignMode)
            {
                InitGridControls(this);
            }

            base.ResumeLayout(performLayout);
        }

        private void SSDrawGrid_ControlAdded(object sender, ControlEventArgs e)
        {
            if (DesignMode)
            {
                return;
            }
            // InitGridControls looks at the added control's children and deeper levels and hooks
            // every TextBoxBase it finds.
            InitGridControls(e.Control);
        }

        /// <summary>
        /// SSDrawGrid の aControl に追加された子コントロールの初期化処理を行います。
        /// 子コントロールの KeyDown イベントハンドラを追加します。
        /// このメソッドは再帰的に呼ばれます。
        /// </summary>
        /// <param name="aControl">初期化を行う子コントロール</param>
        private void InitGridControls(Control aControl)
        {
            // The walk is depth-first. Detaching ControlKeyDown before attaching it keeps one
            // subscription per text box, even when both ResumeLayout and ControlAdded visit the
            // same control.
            foreach (Control c in aControl.Controls)
            {
                InitGridControls(c);
                if (c is TextBoxBase)
                {
                    c.KeyDown -= new KeyEventHandler(ControlKeyDown);
                    c.KeyDown += new KeyEventHandler(ControlKeyDown);
                }
            }
        }
        #endregion

        #region プロパティ：現在選択中のセル
        /// <summary>
        /// Column index in X and row index in Y, both zero-based and counting header rows and
        /// columns.
        /// </summary>
        private Point _CurrentCell = Point.Empty;
        /// <summary>
        /// 現在選択中のセルの位置を取得または設定する値を表します。
        /// </summary>
        [DefaultValue(typeof(Point), "0,1")]
        public Point CurrentCell
        {
            get
            {
                return _CurrentCell;
            }
            set
            {
                // Point.Empty here means that no nested request is waiting to be applied.
                _SaveChangingCell = Point.Empty;

                // The setter was re-entered, for example from a Leave, Changed or Enter handler.
                // Only the latest requested cell is remembered, and it is applied in finally once
                // the outer change is done.
                if (InCurrentCellChange)
                {
                    _SaveChangingCell = value;
                    return;
                }

                InCurrentCellChange = true;
                try
                {
                    // In the designer the value is only stored, with no events, checks or repaint.
                    if (DesignMode)
                    {
                        _CurrentCell = value;
                        return;
                    }

                    // The new value is stored before the checks, so handlers reading CurrentCell
                    // see the target. Every refusal below puts oldCell back.
                    Point oldCell = _CurrentCell;
                    _CurrentCell = value;

                    //現在のセルの取得が可能かどうか
                    if (!IsForceSetCurrentCell)
                    {
                        // ForceSetCurrentCell sets IsForceSetCurrentCell to skip this test, so
                        // header cells or cells refused by SelectCell handlers can still become
                        // current.
                        if (!CanSelectCell(CurrentCell))
                        {
                            _CurrentCell = oldCell;
                            return;
                        }
                    }

                    // The Leave, Validating and Validated chain runs only while focus is inside
                    // the grid, and it stops at the first refusal. Example: moving from (1,2) to
                    // (3,2) raises CellLeave and ColLeave but not RowLeave, because Y is
                    // unchanged.
                    if (ContainsFocus)
                    {
                        if (!DoGridLeave(oldCell, _CurrentCell, false) ||
                            !DoGridValidating(oldCell, _CurrentCell, false) ||
                            !DoGridValidated(oldCell, _CurrentCell, false))
                        {
                            //設定失敗
                            _CurrentCell = oldCell;
                            // On refusal the old cell is entered again. With the refused target
                            // passed as the "old" cell, RowEnter, ColEnter and CellEnter fire for
                            // the parts that differ, and in edit mode the input panel is shown
                            // again over the old cell.
                            DoGridEnter(value, _CurrentCell, false);
                            return;
                        }
                        else
                        {
                            // On success the Changed events come first, then the Enter events.
                            // DoGridEnter also shows the input panel over the new cell when the
                            // grid is editable.
                            DoGridChanged(oldCell, _CurrentCell);
                            DoGridEnter(oldCell, _CurrentCell, false);
                        }
                    }
                    else
                    {
                        // Without focus only the Changed events fire. There is no Leave,
                        // validation, Enter or input panel.
                        DoGridChanged(oldCell, _CurrentCell);
                    }
                    // Runs after _CurrentCell holds the new cell, because the selection lists are
                    // built from _CurrentCell.
                    ProcessMultiSelectInCurrentCellChange();
                    // Both cells are repainted. CellInvalidate widens this to the whole row or
                    // column when a row or column is drawn inverted.
                    CellInvalidate(oldCell);
                    CellInvalidate(_CurrentCell);

                    if (AutoScrollInCurrentCellChange)
                    {
                        AdjustTopLeftMain(_CurrentCell);
                    }
                }
                finally
                {
                    // The guard is cleared before a waiting request is replayed, so the replay
                    // goes through the whole setter, including its own events and scrolling.
                    InCurrentCellChange = false;
                    if (_SaveChangingCell != Point.Empty)
                    {
                        CurrentCell = _SaveChangingCell;
                    }
                }
            }
        }

        private Point _SaveChangingCell = Point.Empty;

        /// <summary>
        /// CurrentCell の変更処理中かどうかを示します。
        /// </summary>
        private bool InCurrentCellChange = false;

        /// <summary>
        /// CanSelectCell に関係なく CurrentCell を設定中かどうかを示します。
        /// </summary>
        private bool IsForceSetCurrentCell = false;

        /// <summary>
        /// When false, setting CurrentCell does not call AdjustTopLeftMain, so the new cell may
        /// stay off screen.
        /// </summary>
        private bool _autoScrollInCurrentCellChange = true;
        /// <summary>
        /// CurrentCellをセットした際に自動的に、スクロールを行うかどうかを示す値を取得または設定します。
        /// </summary>
        internal bool AutoScrollInCurrentCellChange
        {
            get
            {
                return _autoScrollInCurrentCellChange;
            }
            set
            {
                _autoScrollInCurrentCellChange = value;
            }
        }


        /// <summary>
        /// CanSelectCellに関係なく強制的にセルに移動したい場合はこのメソッドを呼びます。
        /// CurrentCell変更前後の処理は実行されます。
        /// </summary>
        /// <param name="aCell">セットしたいセルの位置</param>
        protected void ForceSetCurrentCell(Point aCell)
        {
            // IsInvalidCell is true for points with 0 <= X < ColCount and 0 <= Y < RowCount, so
            // points outside the grid are ignored here.
            if (!IsInvalidCell(aCell))
            {
                return;
            }
            // try/finally clears the flag even when a handler throws, so later moves are checked
            // by CanSelectCell again.
            IsForceSetCurrentCell = true;
            try
            {
                CurrentCell = aCell;
            }
            finally
            {
                IsForceSetCurrentCell = false;
            }
        }

        /// <summary>
        /// CurrentCellが変更された際のMultiSelect 周りの動作を処理します。
        /// </summary>
        private void ProcessMultiSelectInCurrentCellChange()
        {
            // Multi-select applies only when MultiSelect is on and the grid is ReadOnly. In edit
            // mode the lists are left as they are.
            if (!_MultiSelect)
            {
                return;
            }
            if (!_ReadOnly)
            {
                return;
            }
            // A move without Shift drops the anchor that OnKeyDown recorded when Shift was
            // pressed, so the next range starts from the new position.
            if ((ModifierKeys & Keys.Shift) != Keys.Shift)
            {
                this.FSelectStartPos = -1;
                this.FSelectStartPoint = new Point(-1, -1);
            }

            // During a plain left-button press the lists are not touched here.
            // ProcessMultiSelectInMouseUp handles the click once the button is released.
            if (IsMouseDown() && (ModifierKeys & Keys.Shift) != Keys.Shift)
            {
                //MultiSelectInMouseUpで処理する
                return;
            }

            // FireSelectedListChanged checks this flag, so calls made while the lists are rebuilt
            // raise nothing. One SelectedListChanged is raised in finally.
            this._stopFireSelectedListChanged = true;
            try
            {
                // Unless IsRangeSelect allows keeping it, the previous selection is dropped and
                // only the new cell, or the new range, remains.
                if (!IsRangeSelect())
                {
                    this._SelectedList.Clear();
                    this._SelectedCellList.Clear();
                }

                if (GridSelection == SSDrawGridSelection.Cell)
                {
                    if (FSelectStartPoint.X < 0)
                    {
                        // With no anchor, the current cell is toggled in or out of the list. Right
                        // after the Clear above, the IndexOf test is negative, so the cell is
                        // simply added.
                        if (this._SelectedCellList.IndexOf(this._CurrentCell) < 0)
                        {
                            this._SelectedCellList.Add(this._CurrentCell);
                        }
                        else
                        {
                            this._SelectedCellList.Remove(this._CurrentCell);
                        }
                    }
                    else
                    {
                        this._SelectedCellList.Clear();
                        // With a Shift anchor, the list is rebuilt as the rectangle between anchor
                        // and current cell. Example: anchor (1,2) and current (3,1) give sx=1,
                        // ex=3, sy=1, ey=2, six cells.
                        int sx = (FSelectStartPoint.X > this._CurrentCell.X ? this._CurrentCell.X : FSelectStartPoint.X);
                        int ex = (FSelectStartPoint.X > this._CurrentCell.X ? FSelectStartPoint.X : this._CurrentCell.X);
                        int sy = (FSelectStartPoint.Y > this._CurrentCell.Y ? this._CurrentCell.Y : FSelectStartPoint.Y);
                        int ey = (FSelectStartPoint.Y > this._CurrentCell.Y ? FSelectStartPoint.Y : this._CurrentCell.Y);

                        for (int ix = sx; ix <= ex; ix++)
                        {
                            for (int iy = sy; iy <= ey; iy++)
                            {
                                this._SelectedCellList.Add(new Point(ix, iy), true);
                            }
                        }
                    }


                }
                else
                {
                    // Row and Col modes share one index list: it holds row numbers in Row mode and
                    // column numbers in Col mode.
                    int selectPos = -1;
                    if (GridSelection == SSDrawGridSelection.Row)
                    {
                        selectPos = this._CurrentCell.Y;
                    }
                    else
                    {
                        selectPos = this._CurrentCell.X;
                    }

                    if (FSelectStartPos < 0)
                    {
                        if (this._SelectedList.IndexOf(selectPos) < 0)
                        {
                            this._SelectedList.Add(selectPos);
                        }
                        else
                        {
                            this._SelectedList.Remove(selectPos);
                        }
                    }
                    else
                    {
                        this._SelectedList.Clear();
                        // Range in Row or Col mode, example: anchor row 5 and current row 2 give
                        // startPos 2 and endPos 5, so rows 2, 3, 4 and 5 are selected.
                        int startPos = (selectPos < FSelectStartPos ? selectPos : FSelectStartPos);
                        int endPos = (selectPos < FSelectStartPos ? FSelectStartPos : selectPos);

                        for (int i = startPos; i <= endPos; i++)
                        {
                            this._SelectedList.Add(i, true);
                        }
                    }
                }
            }
            finally
            {
                // The flag is cleared before firing, so this call raises SelectedListChanged once
                // for the whole rebuild.
                this._stopFireSelectedListChanged = false;
                FireSelectedListChanged();
            }
        }

        /// <summary>
        /// MouseUp時のMultiSelect 周りの動作を処理します。
        /// </summary>
        private void ProcessMultiSelectInMouseUp(MouseEventArgs e)
        {
            Point aPoint;
            // This runs after OnMouseDown has already made the clicked cell current. The list is
            // updated with _CurrentCell, and only when the release point lies on a selectable
            // cell.
            if (!MouseToCell(e.X, e.Y, out aPoint))
            {
                return;
            }
            if (!CanSelectCell(aPoint))
            {
                return;
            }
            if (!_MultiSelect)
            {
                return;
            }
            if (!_ReadOnly)
            {
                return;
            }
            // Shift clicks were already handled as a range when CurrentCell changed, because the
            // deferral there applies only without Shift.
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                //KeyDown時の処理に任す
                return;
            }

            this._stopFireSelectedListChanged = true;
            try
            {
                // True for Ctrl or MultiSelectSingleClick unless MutiSelectOnlyRange is set; the
                // click then toggles within the existing selection. Otherwise the selection
                // restarts with just the clicked cell.
                if (!IsRangeSelectInMouseup())
                {
                    this._SelectedList.Clear();
                    this._SelectedCellList.Clear();
                }

                if (GridSelection == SSDrawGridSelection.Cell)
                {
                    // Cell mode toggles only when no Shift anchor is recorded. With an anchor, the
                    // lists stay as they were after the optional Clear above.
                    if (this.FSelectStartPoint.X < 0)
                    {
                        if (this._SelectedCellList.IndexOf(this._CurrentCell) < 0)
                        {
                            this._SelectedCellList.Add(this._CurrentCell);
                        }
                        else
                        {
                            this._SelectedCellList.Remove(this._CurrentCell);
                        }
                    }
                }
                else
                {
                    int selectPos = -1;
                    if (GridSelection == SSDrawGridSelection.Row)
                    {
                        selectPos = this._CurrentCell.Y;
                    }
                    else
                    {
                        selectPos = this._CurrentCell.X;
                    }

                    if (this.FSelectStartPos < 0)
                    {
                        if (this._SelectedList.IndexOf(selectPos) < 0)
                        {
                            this._SelectedList.Add(selectPos);
                        }
                        else
                        {
                            this._SelectedList.Remove(selectPos);
                        }
                    }
                }
            }
            finally
            {
                this._stopFireSelectedListChanged = false;
                FireSelectedListChanged();
            }
        }

        /// <summary>
        /// 必要な場合には SelectedListChanged を発生させます。
        /// </summary>
        internal void FireSelectedListChanged()
        {
            // Raises nothing while a batch update has set _stopFireSelectedListChanged.
            if (!this._stopFireSelectedListChanged)
            {
                OnSelectedListChanged(EventArgs.Empty);
            }
        }

        #endregion
        #region " プロパティ："
        /// <summary>
        /// 範囲選択のみを行うかどうかを示します。
        /// </summary>
        internal bool MutiSelectOnlyRange = false;

        /// <summary>
        /// Read by IsRangeSelect and IsRangeSelectInMouseup, where it counts the same as holding
        /// Ctrl.
        /// </summary>
        private bool _multiSelectSingleClick = false;
        /// <summary>
        /// MultiSelect が true の際、このプロパティを true に設定すると、
        /// コントロールキーを押さずに複数選択を可能にします。
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("MultiSelect が true の際、このプロパティを true に設定すると、コントロールキーを押さずに複数選択を可能にします。")]
        public bool MultiSelectSingleClick
        {
            get
            {
                return _multiSelectSingleClick;
            }
            set
            {
                _multiSelectSingleClick = value;
            }
        }


        /// <summary>
        /// 複数行選択選択を行う際に、開始行から現在カーソルのある位置の行までを選択扱いに
        /// するかどうかを判断します。
        /// </summary>
        /// <returns>true:して良い false:してはならない</returns>
        private bool IsRangeSelect()
        {
            // Shift always keeps the selection so that the range can be rebuilt from the anchor.
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                return true;
            }

            // Ctrl or single-click mode keeps the selection only while the left button is down and
            // MutiSelectOnlyRange is off. A keyboard move with Ctrl therefore still clears it.
            if (MultiSelectSingleClick || (ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (this.MutiSelectOnlyRange)
                {
                    return false;
                }

                if (IsMouseDown())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 複数行選択選択を行う際に、開始行から現在カーソルのある位置の行までを選択扱いに
        /// するかどうかを判断します。(マウスアップの時)
        /// </summary>
        /// <returns>true:して良い false:してはならない</returns>
        private bool IsRangeSelectInMouseup()
        {
            // False for Shift, but ProcessMultiSelectInMouseUp has already returned for Shift
            // before calling this.
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                return false;
            }

            // Ctrl or single-click mode keeps the earlier selection so the click can toggle one
            // more cell, unless MutiSelectOnlyRange is set.
            if (MultiSelectSingleClick || (ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (this.MutiSelectOnlyRange)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        #endregion

        #region " フォーカス関連"
        /// <summary>
        /// フォーカスが変わった際に再描画を行います。
        /// </summary>
        private void FocusChangeInvalidate()
        {
            // With an input panel shown, only the current cell is repainted. Otherwise the whole
            // grid is, since focus decides between the active and inactive selection colours on
            // every inverted cell and whether the focus rectangle is drawn.
            if (inputPanel != null)
            {
                //CellInvalidate は ContainsFocusによる再描画が行われないので
                this.CellInvalidate(this._CurrentCell);
            }
            else
            {
                this.Invalidate();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            FocusChangeInvalidate();
        }

        /// <summary>
        /// Keeps OnEnter from running inside itself, for example when DoGridEnter shows the input
        /// panel and moves focus into it.
        /// </summary>
        private bool InOnEnter = false;

        /// <summary>
        /// Enter時の TabStop を保存しておく変数
        /// </summary>
        private bool SaveTabStop = true;

        /// <summary>
        /// Skipped in the designer, and skipped when already inside OnEnter.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            if (DesignMode)
            {
                return;
            }
            if (InOnEnter)
            {
                return;
            }
            InOnEnter = true;
            try
            {
                base.OnEnter(e);
                // forceEnter raises RowEnter, ColEnter and CellEnter for the current cell even
                // though old and new are the same. In edit mode it also shows the input panel.
                DoGridEnter(this._CurrentCell, this._CurrentCell, true);
                FocusChangeInvalidate();
                SaveTabStop = this.TabStop;
                // TabStop stays false while focus is inside the grid, and OnLeave restores the
                // saved value. A control with TabStop false is skipped by Tab navigation.
                this.TabStop = false;
            }
            finally
            {
                InOnEnter = false;
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            FocusChangeInvalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            if (DesignMode)
            {
                return;
            }
            // The forced Leave events run before the base Leave. Their result is not used, so a
            // cancelled CellLeave does not keep focus here.
            DoGridLeave(this._CurrentCell, this._CurrentCell, true);
            base.OnLeave(e);
            FocusChangeInvalidate();
            TabStop = SaveTabStop;
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            // A refused grid validation cancels the control's own Validating. In Windows Forms
            // that keeps focus on the grid.
            if (!DoGridValidating(this._CurrentCell, this._CurrentCell, true))
            {
                e.Cancel = true;
                return;
            }
            base.OnValidating(e);
        }

        protected override void OnValidated(EventArgs e)
        {
            // Forced Validated events for the current cell. On success, hiding the input panel is
            // queued for idle time.
            DoGridValidated(this._CurrentCell, this._CurrentCell, true);
            base.OnValidated(e);
        }

        /// <summary>
        /// Enterに必要な処理を行います
        /// </summary>
        /// <param name="oldCell">以前のカレントセル</param>
        /// <param name="newCell">新しいカレントセル</param>
        private void DoGridEnter(Point oldCell, Point newCell, bool forceEnter)
        {
            // Each event has its own try block, so a handler's exception is shown in a message box
            // and does not stop the next event. The order is row, column, cell, the reverse of
            // DoGridLeave.
            try
            {
                if (oldCell.Y != newCell.Y || forceEnter)
                {
                    OnRowEnter(newCell);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            try
            {
                if (oldCell.X != newCell.X || forceEnter)
                {
                    OnColEnter(newCell);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            try
            {
                if (oldCell != newCell || forceEnter)
                {
                    OnCellEnter(newCell);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            // In edit mode the input panel for newCell is shown after the Enter events, so
            // handlers have already seen the new cell.
            if (!_ReadOnly)
            {
                DispInputPanel(newCell);
            }
        }

        /// <summary>
        /// Leaveに必要な処理を行います。
        /// 
        /// *注意* ここが Cancel で帰ってきても CurrentCell は null には戻りません。
        /// 現在サポートされていません。
        /// また、Cancel が戻ってきた際は Focus に関しての処理は行われません。
        /// </summary>
        /// <param name="oldCell">以前のカレントセル</param>
        /// <param name="newCell">新しいカレントセル</param>
        /// <returns>Leaveに遷移しても良いかどうか</returns>
        private bool DoGridLeave(Point oldCell, Point newCell, bool forceLeave)
        {
            // The order is cell, column, row, stopping at the first cancel, and an exception
            // counts as a cancel. Example: (2,3) to (2,5) without force raises CellLeave then
            // RowLeave, but no ColLeave.
            SSDrawGridCancelEventArgs evArg;

            try
            {
                if (oldCell != newCell || forceLeave)
                {
                    evArg = new SSDrawGridCancelEventArgs(oldCell, newCell, false);
                    OnCellLeave(evArg);
                    if (evArg.IsCancel)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }

            try
            {
                if (oldCell.X != newCell.X || forceLeave)
                {
                    evArg = new SSDrawGridCancelEventArgs(oldCell, newCell, false);
                    OnColLeave(evArg);
                    if (evArg.IsCancel)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
            try
            {
                if (oldCell.Y != newCell.Y || forceLeave)
                {
                    evArg = new SSDrawGridCancelEventArgs(oldCell, newCell, false);
                    OnRowLeave(evArg);
                    if (evArg.IsCancel)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validatingに必要な処理を行います
        /// </summary>
        /// <param name="oldCell">以前のカレントセル</param>
        /// <param name="newCell">新しいカレントセル</param>
        /// <returns>Validatingに遷移しても良いかどうか</returns>
        private bool DoGridValidating(Point oldCell, Point newCell, bool forceValidating)
        {
            // A read-only grid skips validation entirely, so a move is never refused here in
            // read-only mode.
            if (ReadOnly)
            {
                return true;
            }
            // For a real move, or for any call that is not forced, the grid first takes focus.
            // Calling Focus() pulls focus off the input panel and runs its validation. If the grid
            // still does not hold focus afterwards, the move is refused.
            if (oldCell != newCell || !forceValidating)
            {
                if (!TestFocus())
                {
                    return false;
                }
            }
            SSDrawGridCancelEventArgs evArg;

            // Same per-event pattern as DoGridLeave: cell, column, row, with a cancel or an
            // exception ending the move.
            try
            {
                if (oldCell != newCell || forceValidating)
                {
                    evArg = new SSDrawGridCancelEventArgs(oldCell, newCell, false);
                    OnCellValidating(evArg);
                    if (evArg.IsCancel)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
            try
            {
                if (oldCell.X != newCell.X || forceValidating)
                {
                    evArg = new SSDrawGridCancelEventArgs(oldCell, newCell, false);
                    OnColValidating(evArg);
                    if (evArg.IsCancel)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
            try
            {
                if (oldCell.Y != newCell.Y || forceValidating)
                {
                    evArg = new SSDrawGridCancelEventArgs(oldCell, newCell, false);
                    OnRowValidating(evArg);
                    if (evArg.IsCancel)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validatedに必要な処理を行います
        /// </summary>
        /// <param name="oldCell">以前のカレントセル</param>
        /// <param name="newCell">新しいカレントセル</param>
        /// <returns>Validatedに遷移しても良いかどうか</returns>
        private bool DoGridValidated(Point oldCell, Point newCell, bool forceValidated)
        {
            // Read-only grids have no editor to confirm, so nothing is raised and the move goes
            // on.
            if (ReadOnly)
            {
                return true;
            }
            SSDrawGridCancelEventArgs evArg;

            try
            {
                if (oldCell != newCell || forceValidated)
                {
                    evArg = new SSDrawGridCancelEventArgs(oldCell, newCell, false);
                    OnCellValidated(evArg);
                    if (evArg.IsCancel)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
            try
            {
                if (oldCell.X != newCell.X || forceValidated)
                {
                    evArg = new SSDrawGridCancelEventArgs(oldCell, newCell, false);
                    OnColValidated(evArg);
                    if (evArg.IsCancel)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
            try
            {
                if (oldCell.Y != newCell.Y || forceValidated)
                {
                    evArg = new SSDrawGridCancelEventArgs(oldCell, newCell, false);
                    OnRowValidated(evArg);
                    if (evArg.IsCancel)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }

            // Validation passed, so the input panel can go. Hiding it waits for Application.Idle,
            // after the current message. Detaching before attaching keeps a single subscription
            // when several moves validate before idle.
            Application.Idle -= new EventHandler(Application_Idle);
            Application.Idle += new EventHandler(Application_Idle);

            return true;
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            // Runs once: it detaches itself first. With checkFocus true, the panel stays visible
            // if focus is still in it.
            Application.Idle -= new EventHandler(Application_Idle);

            EraseInputPanel(Point.Empty, true);

        }



        #endregion
        #region イベント：CellEnter ColEnter RowEnter
        public event SSDrawGridHandler CellEnter;
        /// <summary>
        /// CellEnterイベントを発生させます。
        /// </summary>
        /// <param name="newCell">新しいカレントセル</param>
        protected virtual void OnCellEnter(Point newCell)
        {
            // The Enter events carry only the new cell and cannot be cancelled.
            if (CellEnter != null)
            {
                CellEnter(this, new SSDrawGridEventArgs(newCell));
            }
        }
        public event SSDrawGridHandler ColEnter;
        /// <summary>
        /// ColEnterイベントを発生させます。
        /// </summary>
        /// <param name="newCell">新しいカレントセル</param>
        protected virtual void OnColEnter(Point newCell)
        {
            if (ColEnter != null)
            {
                ColEnter(this, new SSDrawGridEventArgs(newCell));
            }
        }
        public event SSDrawGridHandler RowEnter;
        /// <summary>
        /// RowEnterイベントを発生させます。
        /// </summary>
        /// <param name="newCell">新しいカレントセル</param>
        protected virtual void OnRowEnter(Point newCell)
        {
            if (RowEnter != null)
            {
                RowEnter(this, new SSDrawGridEventArgs(newCell));
            }
        }
        #endregion
        #region イベント：CellLeave ColLeave RowLeave
        public event SSDrawGridCancelHandler CellLeave;
        /// <summary>
        /// CellLeaveイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        protected virtual void OnCellLeave(SSDrawGridCancelEventArgs e)
        {
            // Leave handlers refuse the move by setting IsCancel on the shared args. DoGridLeave
            // reads it right after this returns.
            if (CellLeave != null)
            {
                CellLeave(this, e);
            }
        }
        public event SSDrawGridCancelHandler ColLeave;
        /// <summary>
        /// ColLeaveイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        protected virtual void OnColLeave(SSDrawGridCancelEventArgs e)
        {
            if (ColLeave != null)
            {
                ColLeave(this, e);
            }
        }
        public event SSDrawGridCancelHandler RowLeave;
        /// <summary>
        /// RowLeaveイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        protected virtual void OnRowLeave(SSDrawGridCancelEventArgs e)
        {
            if (RowLeave != null)
            {
                RowLeave(this, e);
            }
        }
        #endregion
        #region イベント：CellValidating ColValidating RowValidating
        public event SSDrawGridCancelHandler CellValidating;
        /// <summary>
        /// CellValidatingイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        protected virtual void OnCellValidating(SSDrawGridCancelEventArgs e)
        {
            // The Validating and Validated events are never raised while ReadOnly. This matches
            // the early return in DoGridValidating and DoGridValidated.
            if (ReadOnly)
            {
                return;
            }
            if (CellValidating != null)
            {
                CellValidating(this, e);
            }
        }
        public event SSDrawGridCancelHandler ColValidating;
        /// <summary>
        /// ColValidatingイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        protected virtual void OnColValidating(SSDrawGridCancelEventArgs e)
        {
            if (ReadOnly)
            {
                return;
            }
            if (ColValidating != null)
            {
                ColValidating(this, e);
            }
        }

        public event SSDrawGridCancelHandler RowValidating;
        /// <summary>
        /// RowValidatingイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        protected virtual void OnRowValidating(SSDrawGridCancelEventArgs e)
        {
            if (ReadOnly)
            {
                return;
            }
            if (RowValidating != null)
            {
                RowValidating(this, e);
            }
        }
        #endregion
        #region イベント：CellValidated ColValidated RowValidated
        public event SSDrawGridCancelHandler CellValidated;
        /// <summary>
        /// CellValidatedイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        protected virtual void OnCellValidated(SSDrawGridCancelEventArgs e)
        {
            if (ReadOnly)
            {
                return;
            }
            if (CellValidated != null)
            {
                CellValidated(this, e);
            }
        }
        public event SSDrawGridCancelHandler ColValidated;
        /// <summary>
        /// ColValidatedイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        protected virtual void OnColValidated(SSDrawGridCancelEventArgs e)
        {
            if (ReadOnly)
            {
                return;
            }
            if (ColValidated != null)
            {
                ColValidated(this, e);
            }
        }
        public event SSDrawGridCancelHandler RowValidated;
        /// <summary>
        /// RowValidatedイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        protected virtual void OnRowValidated(SSDrawGridCancelEventArgs e)
        {
            if (ReadOnly)
            {
                return;
            }
            if (RowValidated != null)
            {
                RowValidated(this, e);
            }
        }
        #endregion

        #region メソッド:スクロールおよびスクロールバー関連

        /// <summary>
        /// フォーカスがあるかどうかチェックして無い場合にはFocusにフォーカスを移動します。
        /// </summary>
        /// <returns>true:フォーカス有り false:フォーカス無し</returns>
        private bool TestFocus()
        {
            // The result is read back from Focused after Focus(), so a refused or failed focus
            // change counts as no focus.
            this.Focus();
            if (!this.Focused)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// フォーカスがあるかどうかチェックして無い場合にはFocusにフォーカスを移動します。
        /// </summary>
        /// <returns>true:フォーカス有り false:フォーカス無し</returns>
        private bool TestContainsFocus()
        {
            // Used by OnMouseDown. It succeeds when focus lands anywhere inside the grid,
            // including on the input panel.
            this.Focus();
            if (!this.ContainsFocus)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region TopLeft制御
        /// <summary>
        /// AdjustTopLeft の実行中かどうかを示します。
        /// </summary>
        private bool NowAdjustTopLeft = false;

        /// <summary>
        /// 指定したセルをグリッドの画面内にスクロールさせます。
        /// </summary>
        /// <param name="cellPos">表示したいセルの座標</param>
        public void ScrollIntoView(Point cellPos)
        {
            // Moves TopLeft as little as needed so that cellPos is fully visible. Fixed columns
            // and rows count as visible already.
            AdjustTopLeftMain(cellPos);
        }

        /// <summary>
        /// AdjustTopLeftのメイン処理
        /// </summary>
        /// <param name="newPoint">AdjustTopLeftしたい点</param>
        private void AdjustTopLeftMain(Point newPoint)
        {
            // While NowAdjustTopLeft is true, the TopLeft setter only stores values, so
            // AdjustTopLeft can try several positions without moving scroll bars or repainting.
            // TopLeftChange still fires for each stored change. Exceptions from the search are
            // dropped.
            this.NowAdjustTopLeft = true;
            try
            {
                try
                {
                    AdjustTopLeft(newPoint);
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                this.NowAdjustTopLeft = false;
                // Reassigning the final value with the flag cleared updates the scroll bars,
                // scrolls from the last painted position and moves the input panel, all once. No
                // second TopLeftChange fires, because the value is unchanged.
                TopLeft = this._TopLeft;
            }
        }

        /// <summary>
        /// 現在のTopLeftから、newPointを画面内に出力するために必要な動きを行います。
        /// </summary>
        /// <param name="newPoint">AdjustTopLeftしたい点</param>
        private void AdjustTopLeft(Point newPoint)
        {
            // Points outside the grid are ignored.
            if (!IsInvalidCell(newPoint))
            {
                return;
            }
            bool colExist = false;
            // A fixed column is already on screen. A column at least as wide as the scrolling area
            // can never fit fully, so it counts as shown only when it is already TopLeft.X.
            if (newPoint.X < FixedCols)
            {
                colExist = true;
            }
            else
            {
                if (ColWidths[newPoint.X] >= ScrollingRectangle.Width)
                {
                    if (newPoint.X == TopLeft.X)
                    {
                        colExist = true;
                    }
                }
            }
            if (!colExist)
            {
                if (!IsVisibleCol(newPoint.X, true))
                {

                    // If the target is left of the view, it becomes the first scrolled column. If
                    // it is right of it, the last column scrolls to GetLastLeft; any other column
                    // becomes the rightmost fully visible one, capped at the last allowed left.
                    if (newPoint.X < TopLeft.X)
                    {
                        TopLeft = new Point(newPoint.X, TopLeft.Y);
                    }
                    else
                    {
                        if (newPoint.X == ColCount - 1)
                        {
                            TopLeft = new Point(GetLastLeft(), TopLeft.Y);
                        }
                        else
                        {
                            // Example: target column 10 where columns 8 to 10 fit in
                            // ScrollingRectangle.Width gives a count of 3, so tmp = 10 - 3 + 1 =
                            // 8.
                            int tmp = newPoint.X - GetVisibleScrollColCountByRight(newPoint.X) + 1;
                            int lastLeft = GetLastTopLeft().X;
                            if (tmp <= lastLeft)
                            {
                                TopLeft = new Point(tmp, TopLeft.Y);
                            }
                            else
                            {
                                TopLeft = new Point(lastLeft, TopLeft.Y);
                            }
                        }
                    }
                }
                // Checked again, because the TopLeft setter may have rejected the value, or the
                // column may still only partly fit.
                colExist = IsVisibleCol(newPoint.X, true);
            }

            bool rowExist = false;
            // Rows follow the same rules as columns, using RowHeights, ScrollingRectangle.Height,
            // GetLastTop and GetVisibleScrollRowCountByBottom.
            if (newPoint.Y < FixedRows)
            {
                rowExist = true;
            }
            else
            {
                if (RowHeights[newPoint.Y] >= ScrollingRectangle.Height)
                {
                    if (newPoint.Y == TopLeft.Y)
                    {
                        rowExist = true;
                    }
                }
            }
            if (!rowExist)
            {
                if (!IsVisibleRow(newPoint.Y, true))
                {

                    if (newPoint.Y < TopLeft.Y)
                    {
                        TopLeft = new Point(TopLeft.X, newPoint.Y);
                    }
                    else
                    {
                        if (newPoint.Y == RowCount - 1)
                        {
                            TopLeft = new Point(TopLeft.X, GetLastTop());
                        }
                        else
                        {
                            int tmp = newPoint.Y - GetVisibleScrollRowCountByBottom(newPoint.Y) + 1;
                            int lastTop = GetLastTopLeft().Y;
                            if (tmp <= lastTop)
                            {
                                TopLeft = new Point(TopLeft.X, tmp);
                            }
                            else
                            {
                                TopLeft = new Point(TopLeft.X, lastTop);
                            }
                        }
                    }

                }
                rowExist = IsVisibleRow(newPoint.Y, true);
            }

            //今回セットした TopLeft では、値が取れなかったので、再度修正の必要有りと判断してやり直す
            if (!colExist || !rowExist)
            {
                // If either axis is still not fully visible, the search repeats from the TopLeft
                // just set.
                AdjustTopLeft(newPoint);
            }

        }
        #endregion

        #region イベント：CellChanged ColChanged RowChanged
        /// <summary>
        /// CellChangedが発生することを通知します。
        /// </summary>
        protected virtual void DoGridChanged(Point oldCell, Point newCell)
        {
            // Each Changed event fires only for the part that differs and has its own try block.
            // The order is cell, column, row.
            try
            {
                if (oldCell != newCell)
                {
                    OnCellChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            try
            {
                if (oldCell.X != newCell.X)
                {
                    OnColChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            try
            {
                if (oldCell.Y != newCell.Y)
                {
                    OnRowChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        public event EventHandler CellChanged;
        /// <summary>
        /// CellChangedイベントを発生させます。
        /// </summary>
        protected virtual void OnCellChanged()
        {
            if (CellChanged != null)
            {
                // The Changed events carry no cell. Handlers read CurrentCell, which already holds
                // the new value.
                CellChanged(this, new EventArgs());
            }
        }
        public event EventHandler ColChanged;
        /// <summary>
        /// ColChangedイベントを発生させます。
        /// </summary>
        protected virtual void OnColChanged()
        {
            if (ColChanged != null)
            {
                ColChanged(this, new EventArgs());
            }
        }
        public event EventHandler RowChanged;
        /// <summary>
        /// RowChangedイベントを発生させます。
        /// </summary>
        protected virtual void OnRowChanged()
        {
            if (RowChanged != null)
            {
                RowChanged(this, new EventArgs());
            }
        }
        #endregion

        #region イベント：SelectCell
        public event SSDrawGridSelectHandler SelectCell;
        /// <summary>
        /// SelectCellイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        protected virtual void OnSelectCell(SSDrawGridSelectEventArgs e)
        {
            if (SelectCell != null)
            {
                SelectCell(this, e);
            }
        }
        /// <summary>
        /// カレントセルが移動可能かどうかを判断します。
        /// </summary>
        /// <param name="cellPos">移動先を示すグリッド内の相対座標</param>
        /// <returns>true:可 false:不可</returns>
        public virtual bool CanSelectCell(Point cellPos)
        {
            // Points outside the grid and header cells are rejected. Any other cell is accepted
            // unless a SelectCell handler sets IsCancel. Keyboard searches call this once for each
            // candidate, so handlers run for every cell that is skipped.
            if (!IsInvalidCell(cellPos))
            {
                return false;
            }
            if (cellPos.X < _HeaderCols || cellPos.Y < _HeaderRows)
            {
                return false;
            }

            SSDrawGridSelectEventArgs evArg = new SSDrawGridSelectEventArgs(cellPos, false);
            OnSelectCell(evArg);
            if (evArg.IsCancel)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// ヘッダーセルを取得します
        /// </summary>
        /// <param name="aPoint">取得したいセルの位置</param>
        /// <returns>ヘッダーであるならば true それ以外なら fale</returns>
        public bool IsHeaderCell(Point aPoint)
        {
            // A cell is a header if it lies in a header column or a header row. With HeaderCols 1,
            // (0,5) is a header even though row 5 is not.
            return (aPoint.X < _HeaderCols || aPoint.Y < _HeaderRows);
        }

        /// <summary>
        /// 固定セルを取得します
        /// </summary>
        /// <param name="aPoint">取得したいセルの位置</param>
        /// <returns>固定セルであるならば true それ以外なら fale</returns>
        public bool IsFixedCell(Point aPoint)
        {
            return (aPoint.X < _FixedCols || aPoint.Y < _FixedRows);
        }

        #endregion
        #region プロパティ：TopLeft
        private Point _TopLeft = Point.Empty;
        /// <summary>
        /// 前回スクロール時の TopLeft
        /// </summary>
        private Point _OldTopLeft = Point.Empty;
        /// <summary>
        /// 画面左上に原点を持ってくるグリッドに地定義座標を設定または取得します。
        /// </summary>
        [DefaultValue(typeof(Point), "0,1")]
        public Point TopLeft
        {
            get
            {
                return _TopLeft;
            }
            set
            {
                // Values outside the range that IsInvalidTopLeft derives from the scroll bars are
                // dropped, and no event fires.
                if (!IsInvalidTopLeft(value))
                {
                    return;
                }
                Point oldTopLeft = _TopLeft;
                _TopLeft = value;
                try
                {

                    // During AdjustTopLeftMain only the value is stored. The finally block below
                    // still raises TopLeftChange if the value changed.
                    if (NowAdjustTopLeft)
                    {
                        return; //スクロールバーの設定は、不可
                    }

                    // Scroll bar values count scrolled positions from zero. TopLeft (3,5) with one
                    // fixed column and one fixed row gives 2 and 4. Setting Value from code raises
                    // ValueChanged, not Scroll, so the scroll handlers do not run again.
                    hScrollBarGrid.Value = _TopLeft.X - _FixedCols;
                    vScrollBarGrid.Value = _TopLeft.Y - _FixedRows;

                    // _OldTopLeft is the last position actually painted. After AdjustTopLeftMain
                    // it differs from oldTopLeft, so the scroll distance covers the whole move.
                    DoScrollGrid(_TopLeft, _OldTopLeft);
                    _OldTopLeft = _TopLeft;

                    if (!_ReadOnly)
                    {
                        // In edit mode the input panel follows its cell to the new screen
                        // position, or is moved above the client area if the cell scrolled out.
                        BoundsInputPanel(_CurrentCell);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
                finally
                {
                    // Raised from finally, so it fires even when scrolling or repainting threw and
                    // the message box was shown.
                    if (_TopLeft != oldTopLeft)
                    {
                        OnTopLeftChange();
                    }
                }
            }
        }

        public event EventHandler TopLeftChange;
        /// <summary>
        /// TopLeftChangeイベントを発生させます。
        /// </summary>
        protected virtual void OnTopLeftChange()
        {
            if (TopLeftChange != null)
            {
                TopLeftChange(this, new EventArgs());
            }
        }

        /// <summary>
        /// 列を最後まで見せたい場合のTopLeftの座標を取得します
        /// </summary>
        /// <returns>列を最後まで見せたい時の最適な座標</returns>
        private Point GetLastTopLeft()
        {
            return new Point(GetLastLeft(), GetLastTop());
        }

        /// <summary>
        /// 左上の列を最後まで見せたい場合のTopLeftの座標を取得します
        /// </summary>
        /// <returns>列を最後まで見せたい時の最適な左上の座標</returns>
        private int GetLastLeft()
        {
            return GetLastLeft(true);
        }

        /// <summary>
        /// 左上の列を最後まで見せたい場合のTopLeftの座標を取得します
        /// </summary>
        /// <param name="checkCurrentTopLeft">現在のTopLeftと大きい部分をチェックするかどうか</param>
        /// <returns>列を最後まで見せたい時の最適な左上の座標</returns>
        private int GetLastLeft(bool checkCurrentTopLeft)
        {
            // Returns the smallest first scrolled column that still shows the last column fully.
            // It subtracts the fixed widths, then widths from the right, until the space runs out.
            // Example: width 400, fixed column 0 at 100 px, other columns 120 px: rest 300, column
            // 4 leaves 180, column 3 leaves 60, column 2 goes negative, so the result is 3.
            if (this._ColCount < 1)
            {
                return 0;
            }
            // When every column is fixed, nothing scrolls, and FixedCols is returned.
            if (this._FixedCols >= this._ColCount)
            {
                return this._FixedCols;
            }

            int rest = ClientSize.Width;
            for (int i = 0; i < this.FixedCols; i++)
            {
                rest -= this._ColWidths[i];
            }
            int result = this._ColCount - 1;
            for (int i = this._ColCount - 1; i >= this._FixedCols; i--)
            {
                rest -= this._ColWidths[i];
                if (rest <= 0)
                {
                    break;
                }
                result = i;
            }
            // With checkCurrentTopLeft the result is never left of the current TopLeft, so
            // scrolling right never pulls the view back. ChangeTopLeft passes false to get the
            // plain limit.
            if (result < TopLeft.X)
            {
                if (checkCurrentTopLeft)
                {
                    result = TopLeft.X;
                }
            }
            return result;
        }


        /// <summary>
        /// 上の行を最後まで見せたい場合の座標を取得します
        /// </summary>
        /// <returns>行を最後まで見せたい時の最適な上の座標</returns>
        private int GetLastTop()
        {
            return GetLastTop(true);
        }

        /// <summary>
        /// 上の行を最後まで見せたい場合の座標を取得します
        /// </summary>
        /// <param name="checkCurrentTopLeft">現在のTopLeftと大きい部分をチェックするかどうか</param>
        /// <returns>行を最後まで見せたい時の最適な上の座標</returns>
        private int GetLastTop(bool checkCurrentTopLeft)
        {
            // Rows version of GetLastLeft, working from ClientSize.Height and RowHeights.
            if (this._RowCount < 1)
            {
                return 0;
            }
            if (this._FixedRows >= this._RowCount)
            {
                return this._FixedRows;
            }


            int rest = ClientSize.Height;
            for (int i = 0; i < this.FixedRows; i++)
            {
                rest -= this._RowHeights[i];
            }
            int result = this._RowCount - 1;
            for (int i = this._RowCount - 1; i >= this._FixedRows; i--)
            {
                rest -= this._RowHeights[i];
                if (rest <= 0)
                {
                    break;
                }
                result = i;
            }
            if (result < TopLeft.Y)
            {
                if (checkCurrentTopLeft)
                {
                    result = TopLeft.Y;
                }
            }
            return result;
        }

        #endregion
        #region プロパティ：Readonly
        private bool _ReadOnly = true;
        /// <summary>
        /// 現在のモードが読取専用かどうかを示します
        /// </summary>
        [DefaultValue(true)]
        public virtual bool ReadOnly
        {
            get
            {
                return _ReadOnly;
            }
            set
            {
                if (value)
                {
                    // Becoming read-only hides the input panel even if it holds focus, because
                    // checkFocus is false.
                    _ReadOnly = value;
                    Invalidate();
                    EraseInputPanel(Point.Empty, false);
                }
                else
                {
                    _ReadOnly = value;
                    Invalidate();
                    // Becoming editable assigns CurrentCell to itself. The setter runs again, and
                    // with focus inside, DoGridEnter shows the input panel for the current cell.
                    CurrentCell = this.CurrentCell;
                }
                // Clears selection lists and anchors. When becoming read-only it also reassigns
                // CurrentCell, so the current cell is selected again if multi-select applies.
                ClearMultiSelectWork(value);
            }
        }
        #endregion
        #region プロパティ：AddNewCol AddNewRow MaxCols MazRows MinCols MinRows
        private bool _AddNewCol = false;
        /// <summary>
        /// グリッドの右端の列で方向キーの右ボタンを押すと自動的に列が追加されます
        /// </summary>
        [DefaultValue(false)]
        public bool AddNewCol
        {
            get
            {
                return _AddNewCol;
            }
            set
            {
                _AddNewCol = value;
            }
        }
        private bool _AddNewRow = false;
        /// <summary>
        /// グリッドの一番下の行で方向キーの下ボタンを押すと自動的に行が追加されます
        /// </summary>
        [DefaultValue(false)]
        public bool AddNewRow
        {
            get
            {
                return _AddNewRow;
            }
            set
            {
                _AddNewRow = value;
            }
        }
        /// <summary>
        /// 0 means no limit. ExpandCol grows the grid only while ColCount is below a non-zero
        /// MaxCols.
        /// </summary>
        private int _MaxCols = 0;
        /// <summary>
        /// 最大列数
        /// </summary>
        [DefaultValue(0)]
        public int MaxCols
        {
            get
            {
                return _MaxCols;
            }
            set
            {
                _MaxCols = value;
            }
        }
        private int _MaxRows = 0;
        /// <summary>
        /// 最大行数
        /// </summary>
        [DefaultValue(0)]
        public int MaxRows
        {
            get
            {
                return _MaxRows;
            }
            set
            {
                _MaxRows = value;
            }
        }
        private int _MinCols = 0;
        /// <summary>
        /// 最小列数
        /// </summary>
        [DefaultValue(0)]
        public int MinCols
        {
            get
            {
                return _MinCols;
            }
            set
            {
                _MinCols = value;
                // Raising the minimum grows ColCount to it. The ColCount setter also raises any
                // smaller value to _MinCols.
                if (ColCount < _MinCols)
                {
                    ColCount = value;
                }
            }
        }
        private int _MinRows = 0;
        /// <summary>
        /// 最小行数
        /// </summary>
        [DefaultValue(0)]
        public int MinRows
        {
            get
            {
                return _MinRows;
            }
            set
            {
                // Same as MinCols for rows: RowCount is raised to the new minimum when below it.
                _MinRows = value;
                if (RowCount < _MinRows)
                {
                    RowCount = value;
                }
            }
        }
        #endregion

        #region メソッド：入力コントロールの制御(InputPanelのDispInputPanel・BoundsInputPanel・EraseInputPanel・GetInputControlList)
        /// <summary>
        /// 現在表示中の入力エリア
        /// </summary>
        private SSDrawPanel inputPanel;

        /// <summary>
        /// 入力エリアを表示します。
        /// </summary>
        /// <param name="aPoint">入力エリアの位置</param>
        private void DispInputPanel(Point aPoint)
        {
            // The previous panel is hidden first unless it still holds focus. SetInputPanel
            // handlers then choose a panel, and null means no editor for this cell.
            EraseInputPanel(aPoint, true);

            SSDrawGridSetPanelEventArgs setPanelEvArg = new SSDrawGridSetPanelEventArgs(aPoint, null);
            OnSetInputPanel(setPanelEvArg);
            inputPanel = setPanelEvArg.UsePanel;

            if (inputPanel != null)
            {
                // The panel is placed over the cell, made visible, filled by SetInputText
                // handlers, and then SelectNextControl moves focus forward from it in tab order,
                // nested controls included.
                BoundsInputPanel(aPoint);
                inputPanel.Visible = true;
                OnSetInputText(new SSDrawGridEventArgs(aPoint));
                this.SelectNextControl(inputPanel, true, true, true, false);
            }
        }

        /// <summary>
        /// 入力エリアの Bounds を調整します。
        /// </summary>
        /// <param name="aPoint">入力エリアの位置</param>
        private void BoundsInputPanel(Point aPoint)
        {
            // Keeps the panel over its cell after scrolling or resizing.
            if (inputPanel != null)
            {
                if (IsVisibleCell(aPoint, true))
                {
                    inputPanel.Bounds = GetCellInnerRect(aPoint);
                }
                else
                {
                    // When the cell is scrolled out, the panel keeps the cell's size but moves
                    // just above the client area. Its Visible flag is not changed, so focus inside
                    // it is left alone.
                    Rectangle cellRect = GetCellInnerRect(aPoint);
                    inputPanel.Location = new Point(0, -cellRect.Height);
                    inputPanel.Size = cellRect.Size;
                }
            }
        }

        /// <summary>
        /// 入力エリアを非表示にします。
        /// </summary>
        /// <param name="checkFocus">
        /// 非表示にする際に、フォーカスをチェックするか
        /// なお、InputPanelもしくはその配下に Focus が存在する時は checkFocus == true ならば、表示されたままですが
        /// checkFocus == false ならば、非表示になります。
        /// </param>
        private void EraseInputPanel(Point aPoint, bool checkFocus)
        {
            // With checkFocus, the panel stays while focus is in it. This is tested through
            // ContainsFocus and through the container's ActiveControl being the panel or one of
            // its descendants.
            if (inputPanel == null)
            {
                return;
            }
            if (checkFocus)
            {
                if (inputPanel.ContainsFocus)
                {
                    return;
                }
            }

            IContainerControl ctrl = this.GetContainerControl();
            if (checkFocus)
            {
                if (ctrl != null && ctrl.ActiveControl != null)
                {
                    //フォーカスが InputPanel またはその配下のコンポーネントに当たっている場合には
                    //非表示にしない。
                    if (ctrl.ActiveControl == inputPanel || IsAnsester(ctrl.ActiveControl, inputPanel))
                    {
                        return;
                    }
                }
            }
            // The panel is only hidden and released here, not disposed. It came from a
            // SetInputPanel handler.
            inputPanel.Visible = false;
            inputPanel = null;
        }

        /// <summary>
        /// target が ansester の子孫かどうかを IsAnsester かどうか調べます。
        /// </summary>
        /// <param name="target">子孫かどうかを調べたいコントロール</param>
        /// <param name="ansester">target の先祖を確認したいコントロール</param>
        /// <returns>true:ansester は target の先祖である false:ansester は target の先祖でない</returns>
        private bool IsAnsester(Control target, Control ansester)
        {
            // Walks target's Parent chain. A control is not counted as its own ancestor, so target
            // == ansester gives false.
            if (target == ansester)
            {
                return false;
            }
            Control parent = target;
            while ((parent = parent.Parent) != null)
            {
                if (parent == ansester)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
        #region イベント：SetInputPanel
        /// <summary>
        /// SetInputPanelイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        public event SSDrawGridSetPanelHandler SetInputPanel;
        /// <summary>
        /// UsePanel starts as null. A handler that leaves it null means no input panel is shown for
        /// the cell.
        /// </summary>
        protected virtual void OnSetInputPanel(SSDrawGridSetPanelEventArgs e)
        {
            if (SetInputPanel != null)
            {
                SetInputPanel(this, e);
            }
        }
        #endregion
        #region イベント：SetInputText
        /// <summary>
        /// SetInputTextイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        public event SSDrawGridHandler SetInputText;
        /// <summary>
        /// Raised once the panel has been placed at the cell and made visible.
        /// </summary>
        protected virtual void OnSetInputText(SSDrawGridEventArgs e)
        {
            if (SetInputText != null)
            {
                SetInputText(this, e);
            }
        }
        #endregion
        #region プロパティ：その他
        /// <summary>
        /// When false, a click on an unfocused grid neither takes focus nor moves CurrentCell, and
        /// OnMouseUp skips its multi-select handling.
        /// </summary>
        private bool _focusOnMouseDown = true;
        /// <summary>
        /// マウスクリックによりグリッドにフォーカスを移動させるかどうかを示す値を設定または取得します
        /// </summary>
        [DefaultValue(true)]
        [Description("マウスクリックによりグリッドにフォーカスを移動させるかどうかを示す値を取得または設定します")]
        public bool FocusOnMouseDown
        {
            get
            {
                return _focusOnMouseDown;
            }
            set
            {
                _focusOnMouseDown = value;
            }
        }
        /// <summary>
        /// Point.Empty means no left-button press is recorded. CheckStartDragAndDrop needs a
        /// recorded press.
        /// </summary>
        private Point _mouseDownPoint = Point.Empty;
        /// <summary>
        /// MouseDownしたポイントを取得します。
        /// </summary>
        internal Point MouseDownPoint
        {
            get
            {
                return _mouseDownPoint;
            }
        }
        #endregion

        #region イベント：MouseDown MouseMove MouseWheel

        /// <summary>
        /// MouseDownに必要な処理を行います
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                // Only a left-button press records a start point for drag-and-drop detection.
                if (IsMouseDown())
                {
                    //左ボタンが押下されている時
                    _mouseDownPoint = new Point(e.X, e.Y);
                }
                else
                {
                    _mouseDownPoint = Point.Empty;
                }
                // A press on the resize strip of a header cell starts a column or row resize, and
                // its point is kept for OnMouseUp. Any other press moves CurrentCell.
                InitDragLineWork();
                lineDragging = GetDragLineKind(e.X, e.Y);
                if (lineDragging != DragLineKind.None)
                {
                    dragStartPos = new Point(e.X, e.Y);
                }
                else
                {
                    Point aPoint;
                    if (!MouseToCell(e.X, e.Y, out aPoint))
                    {
                        return;
                    }
                    // An unfocused grid first takes focus and moves the cell only if focus is then
                    // inside. The CurrentCell setter runs its Leave and validation chain only
                    // while the grid contains focus.
                    if (!this.ContainsFocus)
                    {
                        //フォーカスを取っていなければ
                        if (_focusOnMouseDown)
                        {
                            if (!TestContainsFocus())
                            {
                                return;
                            }
                            CurrentCell = aPoint;
                        }
                    }
                    else
                    {
                        CurrentCell = aPoint;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                // In finally, so MouseDown subscribers run even after an early return or an error.
                base.OnMouseDown(e);
            }
        }

        /// <summary>
        /// 左ボタンが押下されている状態かどうかを判定します
        /// </summary>
        /// <returns>ture 押されている false されていない</returns>
        internal bool IsMouseDown()
        {
            // Reads the live Control.MouseButtons state rather than an event argument, so it also
            // works from key and focus code.
            if ((MouseButtons & System.Windows.Forms.MouseButtons.Left) != System.Windows.Forms.MouseButtons.Left)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// MouseMoveに必要な処理を行います
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                // StartDragAndDrop is empty here. A derived grid fills it to begin drag-and-drop
                // once the pointer leaves the drag box.
                if (this.CheckStartDragAndDrop(e))
                {
                    this.StartDragAndDrop(e);
                }
                DoShowToolTip(e);
                // Drag selection works only in read-only mode, with the left button held and no
                // resize running. Moving onto another fully visible cell (isInner true) makes it
                // current.
                if (IsMouseDown() && _ReadOnly && lineDragging == DragLineKind.None)
                {
                    //Rangeの選択
                    Point aPoint;
                    if (MouseToCell(e.X, e.Y, out aPoint) && this.ContainsFocus)
                    {
                        if (IsVisibleCell(aPoint, true))
                        {
                            if (this._CurrentCell != aPoint)
                            {
                                CurrentCell = aPoint;
                            }
                        }
                    }
                    // Returns before the cursor logic below, so the cursor does not change during
                    // drag selection.
                    return;
                }
                if (lineDragging == DragLineKind.None)
                {
                    // A split cursor shows over a resize strip. Elsewhere saveCursor, the cursor
                    // last set through the Cursor property, is restored.
                    DragLineKind kind = GetDragLineKind(e.X, e.Y);
                    if (kind == DragLineKind.Col)
                    {
                        base.Cursor = System.Windows.Forms.Cursors.VSplit;
                    }
                    else if (kind == DragLineKind.Row)
                    {
                        base.Cursor = System.Windows.Forms.Cursors.HSplit;
                    }
                    else
                    {
                        base.Cursor = saveCursor;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                base.OnMouseMove(e);
            }
        }

        /// <summary>
        /// DragAndDropを開始する条件になっているかどうかを判断します
        /// </summary>
        /// <param name="e">System.Windows.Forms.MouseEventArgs</param>
        /// <returns>true:なっている false:なっていない</returns>
        private bool CheckStartDragAndDrop(System.Windows.Forms.MouseEventArgs e)
        {
            // A drag starts once the pointer leaves a SystemInformation.DragSize box centred on
            // the press point. Example: a 4x4 DragSize and a press at (50,50) give the box
            // (48,48,4,4); moving to (52,50) is outside it, because Rectangle.Contains excludes
            // the right edge.
            if (this.lineDragging != DragLineKind.None)
            {
                return false;
            }
            if (!IsMouseDown())
            {
                return false; //マウスボタンは押されていないので、DragAndDropにはしない
            }
            if (this._mouseDownPoint == Point.Empty)
            {
                return false; //MouseDownの位置が取れていないので動かない。
            }
            Rectangle DragRect = new Rectangle(this._mouseDownPoint, SystemInformation.DragSize);
            Point p;

            //Drag Size の真ん中の位置を基点とした矩形を作る
            Size dragSize = SystemInformation.DragSize;
            DragRect.Offset(-(dragSize.Width / 2), -(SystemInformation.DragSize.Height / 2));
            p = new Point(e.X, e.Y);
            if (DragRect.Contains(p))
            {
                return false;//ドラッグ矩形のなかにあるのでDragAndDropには進まない
            }
            return true;
        }

        /// <summary>
        /// DragAndDropを開始する処理を記述します
        /// 継承先で実行します
        /// </summary>
        /// <param name="e">>System.Windows.Forms.MouseEventArgs</param>
        protected virtual void StartDragAndDrop(System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// QueryContinueDragに必要な処理を行います
        /// </summary>
        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
            base.OnQueryContinueDrag(qcdevent);
            if (qcdevent.Action == DragAction.Cancel)
            {
                //意味も無く再度　DragAndDropを開始しないように、mouseDownPointを解除する
                _mouseDownPoint = Point.Empty;
            }
        }

        private Cursor saveCursor = Cursors.Default;

        /// <summary>
        /// Outside code that sets Cursor also updates saveCursor. OnMouseMove writes base.Cursor
        /// directly, so the split cursors never overwrite the saved value.
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                return base.Cursor;
            }
            set
            {
                base.Cursor = value;
                saveCursor = value;
            }
        }

        /// <summary>
        /// 前回ツールチップを表示したセル
        /// </summary>
        private Point oldMouseCell = Point.Empty;

        /// <summary>
        /// ツールチップを表示します
        /// </summary>
        private void DoShowToolTip(MouseEventArgs e)
        {
            // SetToolTipText is asked only when the pointer enters a different cell, so staying in
            // one cell keeps the current tooltip.
            if (!_ShowToolTips)
            {
                return;
            }
            if (lineDragging != DragLineKind.None)
            {
                return;
            }
            Point cellPos;
            if (!MouseToCell(e.X, e.Y, out cellPos))
            {
                return;
            }
            if (cellPos == oldMouseCell)
            {
                return;
            }
            this.oldMouseCell = cellPos;

            SSDrawGridSetToolTipTextEventArgs evArg = new SSDrawGridSetToolTipTextEventArgs(cellPos, string.Empty);
            OnSetToolTipText(evArg);


            // The handler's text is passed through ModifyToolTipText and set as the tooltip of the
            // whole grid.
            toolTipCell.SetToolTip(this, ModifyToolTipText(evArg.ToolTipText));
        }


        /// <summary>
        /// ツールチップ表示用に '&amp;' を変換します
        /// </summary>
        /// <param name="aText">変換したい文字列</param>
        /// <returns>変換した結果</returns>
        private string ModifyToolTipText(string aText)
        {
            // Splits on '&' and rejoins. Each piece that is not the last gets '&&&' if it is
            // non-empty or the first piece, and '&&' if it is an empty inner piece; the last piece
            // is appended as is. Example: "A&B" gives "A&&&B", "A&&B" gives "A&&&&&B", and text
            // without '&' comes back unchanged.
            string[] lText = aText.Split('&');
            StringBuilder lRes = new StringBuilder();
            for (int i = 0; i < lText.Length; i++)
            {
                if (i == lText.Length - 1)
                {
                    lRes.Append(lText[i]);
                }
                else
                {
                    if (lText[i] != string.Empty || i == 0)
                    {
                        lRes.Append(lText[i] + "&&&");
                    }
                    else
                    {
                        lRes.Append("&&");
                    }
                }
            }
            return lRes.ToString();
        }

        /// <summary>
        /// SetToolTipTextイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        public event SSDrawGridSetToolTipTextHandler SetToolTipText;
        /// <summary>
        /// IsRaiseSetDrawEvent is an internal virtual hook that returns true here. A derived grid
        /// can use it to hold back per-cell events.
        /// </summary>
        protected virtual void OnSetToolTipText(SSDrawGridSetToolTipTextEventArgs e)
        {
            if (SetToolTipText != null && IsRaiseSetDrawEvent(e.CellPos))
            {
                SetToolTipText(this, e);
            }
        }
        #endregion
        #region 機能：マウスドラッグによるセル境界線の調整

        /// <summary>
        /// 実行中のExpandの種類を表します。
        /// </summary>
        private class Expand
        {
            /// <summary>
            /// 実行中のExpandの種類
            /// </summary>
            public ExpandKind Kind;
            /// <summary>
            /// 実行中のExpandした列もしくは行のindex
            /// </summary>
            public int Index;
            /// <summary>
            /// SSDrawGrid.Expand クラスの新しいインスタンスを初期化します。
            /// </summary>
            /// <param name="kind">初期化する Expand の種類</param>
            /// <param name="index">初期化する Expand した列もしくは行の index</param>
            public Expand(ExpandKind kind, int index)
            {
                // Kind tells whether a column or a row was added, and Index is the new line's
                // index. SendKey and MoveForward use this to undo the growth if the cursor does
                // not land on the new line.
                Kind = kind;
                Index = index;
            }

            /// <summary>
            /// NoExpandで初期化された SSDrawGrid.Expand クラスの新しいインスタンスを返します。
            /// </summary>
            public static Expand Empty()
            {
                // ExpandKind.None with index -1 means no column or row was added.
                return new Expand(ExpandKind.None, -1);
            }
            /// <summary>
            /// 自分自身の情報を target 変数にコピーします。
            /// </summary>
            /// <param name="target">自分のコピー先</param>
            public void Copy(Expand target)
            {
                target.Kind = this.Kind;
                target.Index = this.Index;
            }
        }

        /// <summary>
        /// 実行中の Expand
        /// </summary>
        private Expand NowExpanding = Expand.Empty();

        /// <summary>
        /// ドラッグ中の境界線を含んでいる行もしくは列
        /// </summary>
        DragLineKind lineDragging = DragLineKind.None;
        /// <summary>
        /// ドラッグ操作を開始したグリッド位置
        /// </summary>
        private Point dragStartPos = Point.Empty;


        /// <summary>
        /// マウスを離したときのイベント処理を行います
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A resize adds the pointer's travel to the width or height of the header cell under
            // the press point, and releasing past the client area cancels it. Example: column 2 at
            // 120 px, pressed at x=300 and released at x=260, becomes 80 px.
            Point aPoint = Point.Empty;
            try
            {
                if (lineDragging != DragLineKind.None)
                {
                    if (MouseToCell(dragStartPos.X, dragStartPos.Y, out aPoint))
                    {
                        if (lineDragging == DragLineKind.Col)
                        {
                            if (e.X < ClientSize.Width)
                            {
                                int c = aPoint.X;
                                int w = ColWidths[c] + (e.X - dragStartPos.X);
                                // Sizes below 2 become 1, so a line cannot be dragged to zero or a
                                // negative size.
                                if (w < 2)
                                {
                                    w = 1;
                                }
                                // The indexer raises ItemChange, so the scroll ranges, the input
                                // panel and the repaint follow at once.
                                ColWidths[c] = w;
                            }
                        }
                        else if (lineDragging == DragLineKind.Row)
                        {
                            if (e.Y < ClientSize.Height)
                            {
                                int r = aPoint.Y;
                                int h = RowHeights[r] + (e.Y - dragStartPos.Y);
                                if (h < 2)
                                {
                                    h = 1;
                                }
                                RowHeights[r] = h;
                            }
                        }
                    }
                }
                else if (this._focusOnMouseDown)
                {
                    // A plain release, not a resize, finishes multi-select toggling, but only when
                    // FocusOnMouseDown is on.
                    ProcessMultiSelectInMouseUp(e);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                // After the base MouseUp handlers, CellClick or HeaderClick is raised when OnClick
                // has set isRaiseClick or the grid has focus. Then the click flag and the resize
                // state are reset for the next press.
                base.OnMouseUp(e);
                if (MouseToCell(e.X, e.Y, out aPoint))
                {
                    if (this.isRaiseClick || this.ContainsFocus)
                    {
                        DoCellClick(aPoint);
                        DoHeaderClick(aPoint);
                    }
                }
                this.isRaiseClick = false;
                InitDragLineWork();
            }
        }

        private bool isRaiseClick = false;

        protected override void OnClick(EventArgs e)
        {
            // Marks that a Click was raised for this press, so OnMouseUp can report the cell click
            // even without focus.
            this.isRaiseClick = true;
            base.OnClick(e);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
        }

        /// <summary>
        /// ドラッグ用のワークエリアの初期化を行います
        /// </summary>
        private void InitDragLineWork()
        {
            lineDragging = DragLineKind.None;
            dragStartPos = Point.Empty;
        }

        /// <summary>
        /// ドラッグ可能なラインにカーソルが当たっているかどうかを調べます
        /// </summary>
        /// <param name="x">マウスの x 座標</param>
        /// <param name="y">マウスの y 座標</param>
        /// <returns>ドラッグ可能なラインがあるかどうかを示す値</returns>
        private DragLineKind GetDragLineKind(int x, int y)
        {
            // Only header cells offer resize strips: from r.Right - 4 up to the right edge for
            // columns, checked first, and from r.Bottom - 4 up to the bottom edge for rows. Each
            // is offered only while ColSizing or RowSizing is on.
            Point aPoint;
            if (MouseToCell(x, y, out aPoint) && IsHeaderCell(aPoint))
            {
                Rectangle r = GetCellRect(aPoint);
                if (x >= (r.Right - 4) && x <= r.Right && _ColSizing)
                {
                    return DragLineKind.Col;
                }
                else if (y >= (r.Bottom - 4) && y <= r.Bottom && _RowSizing)
                {
                    return DragLineKind.Row;
                }
            }
            return DragLineKind.None;
        }
        #endregion

        #region イベント：CellClick・HeaderClick
        /// <summary>
        /// CellClick処理を行います
        /// </summary>
        /// <param name="aPoint"></param>
        private void DoCellClick(Point aPoint)
        {
            // CellClick is for body cells only. Header cells raise HeaderClick instead.
            if (IsHeaderCell(aPoint))
            {
                return;
            }
            OnCellClick(new SSDrawGridEventArgs(aPoint));
        }

        public event SSDrawGridHandler CellClick;
        /// <summary>
        /// CellClickイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        protected virtual void OnCellClick(SSDrawGridEventArgs e)
        {
            if (CellClick != null)
            {
                CellClick(this, e);
            }
        }

        /// <summary>
        /// HeaderClick処理を行います
        /// </summary>
        /// <param name="aPoint"></param>
        private void DoHeaderClick(Point aPoint)
        {
            if (!IsHeaderCell(aPoint))
            {
                return;
            }

            // lineDragging is still set when OnMouseUp calls this, so releasing a resize does not
            // count as a header click.
            if (lineDragging != DragLineKind.None)
            {
                return;
            }
            OnHeaderClick(new SSDrawGridEventArgs(aPoint));
        }

        public event SSDrawGridHandler HeaderClick;
        /// <summary>
        /// HeaderClickイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        protected virtual void OnHeaderClick(SSDrawGridEventArgs e)
        {
            if (HeaderClick != null)
            {
                HeaderClick(this, e);
            }
        }

        #endregion

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // The base MouseWheel handlers run first, then the grid scrolls through the
            // overridable SendMouseWheel.
            SendMouseWheel(e);
        }

        /// <summary>
        /// マウスホイールがスクロールされた際の処理を行います
        /// </summary>
        /// <param name="e">System.Windows.Forms.MouseEventArgs</param>
        public virtual void SendMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            // Turns the wheel delta into rows: one notch of 120 scrolls MouseWheelScrollLines
            // rows, and a setting that is not positive scrolls one page of scrolled rows. Example:
            // delta -240 with 3 lines gives d = -6, so TopLeft.Y moves down by 6.
            int d;
            if (SystemInformation.MouseWheelScrollLines > 0)
            {
                d = e.Delta * SystemInformation.MouseWheelScrollLines / 120; //何行分スクロールするか
            }
            else
            {
                d = e.Delta * (VisibleRowCount - FixedRows) / 120; //全体行分を戻す。行数
            }

            Point newTopLeft = new Point(TopLeft.X, TopLeft.Y - d); //新しい座標

            // Past either end, the value is set to FixedRows when scrolling up, or to the last top
            // row when scrolling down.
            if (!IsInvalidTopLeft(newTopLeft)) //はみ出たら、端へ
            {
                if (d > 0)
                {
                    newTopLeft = new Point(TopLeft.X, FixedRows); //上へスクロールの時
                }
                else
                {
                    newTopLeft = new Point(TopLeft.X, GetLastTopLeft().Y); //下へスクロールの時
                }
            }
            // FScrollWindow lets DoScrollGrid move the existing pixels with ScrollWindowEx instead
            // of repainting everything.
            FScrollWindow = true;
            try
            {
                TopLeft = newTopLeft;
            }
            finally
            {
                FScrollWindow = false;
            }
        }

        #region メソッド：マウスの位置から、セルの位置・セルの位置から、マウスの位置への返還

        /// <summary>
        /// マウスの位置から、セルの位置に換算します。
        /// </summary>
        /// <param name="x">マウスの位置（X）</param>
        /// <param name="y">マウスの位置（Y）</param>
        /// <param name="cellPos">取得したセルの位置などを格納するポイント構造体</param>
        /// <returns>範囲内に入っていたときには true 範囲外の時は false</returns>
        public bool MouseToCell(int x, int y, out Point cellPos)
        {
            // Out-of-area points return false with (-1,-1). The area is the grid's
            // ClientRectangle, which excludes visible scroll bars. Inside it, every visible cell
            // rectangle is tried in turn, including cells cut off at the edge. LockCount keeps the
            // visible counts cached for the many GetCellRect calls.
            cellPos = new Point(-1, -1); //初期化
            if (!this
               .ClientRectangle.Contains(new Point(x, y)))
            {
                return false;
            }
            LockCount();
            Point aPoint;
            try
            {
                int[] visibleCols = GetVisibleColArray(false);
                int[] visibleRows = GetVisibleRowArray(false);
                for (int i = 0; i < visibleCols.Length; i++)
                {
                    for (int j = 0; j < visibleRows.Length; j++)
                    {
                        aPoint = new Point(visibleCols[i], visibleRows[j]);
                        Rectangle cellRect = GetCellRect(aPoint);
                        if (cellRect.Contains(x, y))
                        {
                            cellPos = aPoint;
                            return true;
                        }
                    }
                }
                return false;
            }
            finally
            {
                UnLockCount();
            }

        }

        /// <summary>
        /// マウスの位置から、セルの位置に換算します。
        /// </summary>
        /// <param name="clientPoint">クライアント座標でのマウスの位置</param>
        /// <param name="cellPos">取得したセルの位置などを格納するポイント構造体</param>
        /// <returns>範囲内に入っていたときには true 範囲外の時は false</returns>
        public bool MouseToCell(Point clientPoint, out Point cellPos)
        {
            return MouseToCell(clientPoint.X, clientPoint.Y, out cellPos);
        }

        /// <summary>
        /// マウスの位置からそこのセルで使われるコントロールを返します。
        /// </summary>
        /// <param name="mousePosition">ヒットテストに使用するマウス位置を示すポイント</param>
        /// <returns>マウス位置のヒットテストの結果</returns>
        public Control HitTest(Point mousePosition)
        {
            // Finds the panel painting would use for the cell, which is defaultDrawPanel unless a
            // SetDrawPanel handler swaps it, then returns the deepest control under the point.
            Point cellPos;
            if (!MouseToCell(mousePosition, out cellPos))
            {
                return null;
            }
            SSDrawGridSetPanelEventArgs setPanelArg = new SSDrawGridSetPanelEventArgs(cellPos, this.defaultDrawPanel);
            OnSetDrawPanel(setPanelArg);

            if (setPanelArg.UsePanel == null)
            {
                return null;
            }

            return HitTest(mousePosition, setPanelArg.UsePanel);
        }

        /// <summary>
        /// マウスの位置からそこのセルで使われるコントロールを返します。
        /// </summary>
        /// <param name="mousePosition">ヒットテストに使用するマウス位置を示すポイント</param>
        /// <param name="hitPanel">Control がホストされている Panel</param>
        /// <returns>マウス位置に指定した Control がホストされている場合は、そのコントロール</returns>
        public Control HitTest(Point mousePosition, SSDrawPanel hitPanel)
        {
            Point cellPos;
            if (!MouseToCell(mousePosition, out cellPos))
            {
                return null;
            }
            // The panel is moved to the cell's rectangle first, so PointToClient on it and its
            // children maps the screen point as painting lays them out. This changes the panel's
            // Bounds.
            Point ScreenPosition = this.PointToScreen(mousePosition);
            hitPanel.Bounds = GetCellRect(cellPos);
            return GetHitControl(ScreenPosition, hitPanel);
        }

        /// <summary>
        /// 指定したコンテナにある子孫コントロールの中で、指定したポイントにあるコントロールを返します。
        /// </summary>
        /// <param name="screenPosition">親コントロールに関連する X 座標と Y 座標</param>
        /// <param name="parentControl">子孫コントロールを含んでいる親コントロール</param>
        /// <returns>指定した座標にある Control。指定した座標にControlがない場合、parentControl</returns>
        private Control GetHitControl(Point screenPosition, Control parentControl)
        {
            // Goes into the first child whose bounds contain the point and returns the deepest
            // match, or parentControl when no child contains it. Child visibility is not checked.
            Point clientPosition = parentControl.PointToClient(screenPosition);
            foreach (Control ctrl in parentControl.Controls)
            {
                if (ctrl.Bounds.Contains(clientPosition))
                {
                    return GetHitControl(screenPosition, ctrl);
                }
            }
            return parentControl;
        }
        #endregion

        #region メソッド：コントローラーからのキーイベント処理(SendKey)
        /// <summary>
        /// キー入力があるかどうかを判断する
        /// (これを FALSEにしないと 矢印キーが Controlに全部行ってしまう)
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            // All modifier bits are added to keyData, so arrows, Home and End count as input keys
            // with any mix of Shift, Ctrl and Alt. Without this, dialog navigation would use them
            // before OnKeyDown sees them.
            keyData |= Keys.Modifiers;

            if (keyData == (Keys.Modifiers | Keys.Up) ||
                keyData == (Keys.Modifiers | Keys.Down) ||
                keyData == (Keys.Modifiers | Keys.Right) ||
                keyData == (Keys.Modifiers | Keys.Left) ||
                keyData == (Keys.Modifiers | Keys.Home) ||
                keyData == (Keys.Modifiers | Keys.End))
            {
                return true;
            }

            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Hides Control.KeyDown. Subscribers to this event run inside OnKeyDown after the base
        /// handlers, and they can set Handled to stop the grid's own key handling.
        /// </summary>
        [Browsable(true)]
        public new event KeyEventHandler KeyDown;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }
            if (KeyDown != null)
            {
                KeyDown(this, e); //独自のKeyDownイベントを発生させる
            }
            if (e.Handled)     //もしキー入力を拒否していたら
            {
                return;
            }

            if (e.KeyCode == Keys.ShiftKey)
            {
                // Pressing Shift records the range anchor unless one is set already: the row or
                // column index in Row or Col mode, and the cell in every mode.
                // ProcessMultiSelectInCurrentCellChange clears the anchor when a move happens
                // without Shift.
                if (FSelectStartPos < 0)
                {
                    if (GridSelection == SSDrawGridSelection.Row)
                    {
                        FSelectStartPos = this._CurrentCell.Y;
                    }
                    else if (GridSelection == SSDrawGridSelection.Col)
                    {
                        FSelectStartPos = this._CurrentCell.X;
                    }
                }
                if (FSelectStartPoint.X < 0)
                {
                    FSelectStartPoint = this._CurrentCell;
                }
            }

            SendKey(this, e); // グリッド自身のKeyDown
        }

        /// <summary>
        /// キーイベント(KeyDown)を行います
        /// </summary>
        public virtual void SendKey(object sender, KeyEventArgs e)
        {
            // Maps the arrow keys, Home, End, PageUp and PageDown to a target found by searching
            // for selectable cells, then sets CurrentCell. Other keys leave Handled false. aPoint
            // starts at the current cell, so a failed search leaves the cell where it is.
            if (e.Handled)  //すでに処理をしていたら
            {
                return;
            }
            if (e.Alt)
            {
                return; //ALTは独特の動きがあるためここではハンドリングしない
            }
            Point aPoint = this._CurrentCell; //逃げ道の確保
            bool isChanged = false;
            int oldColCount = _ColCount;
            int oldRowCount = _RowCount;
            int prevPos = -1;

            // Reset before and after the key, so a growth recorded here never carries over to a
            // later call.
            NowExpanding = Expand.Empty();
            try
            {
                if (e.KeyCode == Keys.Up)
                {
                    isChanged = SearchNextCell(CurrentCell, SSDrawGridSearchDirection.Up, out aPoint);
                }
                else if (e.KeyCode == Keys.Down)
                {
                    // Down may first add a line through DoExpandColRow(true), which tries a row
                    // and then a column, when AddNewCol is off. If something was added, the target
                    // is the first selectable cell of the last row from SearchNewRecordCell.
                    if (!AddNewCol)
                    {
                        NowExpanding = DoExpandColRow(true);
                    }
                    if (NowExpanding.Kind == ExpandKind.None)
                    {
                        isChanged = SearchNextCell(CurrentCell, SSDrawGridSearchDirection.Down, out aPoint);
                    }
                    else
                    {
                        isChanged = SearchNewRecordCell(true, out aPoint);
                    }
                }
                else if (e.KeyCode == Keys.Left)
                {
                    isChanged = SearchNextCell(CurrentCell, SSDrawGridSearchDirection.Left, out aPoint);
                }
                else if (e.KeyCode == Keys.Right)
                {
                    isChanged = SearchNextCell(CurrentCell, SSDrawGridSearchDirection.Right, out aPoint);
                }
                else if (e.KeyCode == Keys.Home)
                {
                    // In Row mode Home goes to row FixedRows in the same column. In other modes it
                    // goes to the first selectable cell of the row from column FixedCols, or with
                    // Ctrl the first such cell in the first row that has one.
                    if (_GridSelection == SSDrawGridSelection.Row)
                    {
                        aPoint = new Point(CurrentCell.X, FixedRows);
                        // SearchNearestCell tests the start cell first and then searches upward.
                        // If that finds nothing, it searches downward.
                        isChanged = SearchNearestCell(aPoint, SSDrawGridSearchDirection.Up, out aPoint);
                    }
                    else
                    {
                        if (e.Control)
                        {
                            aPoint = new Point(this.FixedCols, this.FixedRows);
                            if (FixedCols >= ColCount)
                            {
                                aPoint.X = ColCount - 1;
                            }
                            if (FixedRows >= RowCount)
                            {
                                aPoint.Y = RowCount - 1;
                            }
                            isChanged = true;
                            Point chgPoint = aPoint;
                            // Ctrl+Home tries rows from FixedRows downward until one has a
                            // selectable cell at or right of the start column, stopping after the
                            // last row.
                            while (!SearchNearestCell(chgPoint, SSDrawGridSearchDirection.Right, out aPoint))
                            {
                                chgPoint.Y += 1;
                                if (chgPoint.Y > RowCount - 1)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            aPoint.X = this.FixedCols;
                            if (FixedCols >= ColCount)
                            {
                                aPoint.X = ColCount - 1;
                            }
                            isChanged = SearchNearestCell(aPoint, SSDrawGridSearchDirection.Right, out aPoint);
                        }
                    }
                }
                else if (e.KeyCode == Keys.End)
                {
                    // End mirrors Home: the last row in Row mode, or the last selectable cell of
                    // the row, or with Ctrl of the last row that has one.
                    if (_GridSelection == SSDrawGridSelection.Row)
                    {
                        aPoint = new Point(CurrentCell.X, RowCount - 1);
                        isChanged = SearchNearestCell(aPoint, SSDrawGridSearchDirection.Down, out aPoint);
                    }
                    else
                    {
                        if (e.Control)
                        {
                            aPoint = new Point(ColCount - 1, RowCount - 1);
                            isChanged = true;
                            Point chgPoint = aPoint;
                            while (!SearchNearestCell(chgPoint, SSDrawGridSearchDirection.Left, out aPoint))
                            {
                                chgPoint.Y -= 1;
                                if (chgPoint.Y < 0)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            aPoint.X = ColCount - 1;
                            isChanged = SearchNearestCell(aPoint, SSDrawGridSearchDirection.Left, out aPoint);
                        }
                    }
                }
                else if (e.KeyCode == Keys.Prior)
                {
                    // PageUp counts the rows ending at TopLeft.Y - 1 that fit in the scrolling
                    // area, then moves both the top row and the target up by that count. Example:
                    // TopLeft.Y 20 with 10 rows fitting makes row 10 both the new top and the
                    // starting target.
                    int visibleRowCount = GetVisibleScrollRowCountByBottom(this.TopLeft.Y - 1);
                    aPoint.Y = this.TopLeft.Y - visibleRowCount;
                    prevPos = aPoint.Y;
                    if (aPoint.Y < FixedRows)
                    {
                        aPoint.Y = FixedRows;
                    }
                    isChanged = SearchNearestCell(aPoint, SSDrawGridSearchDirection.Up, out aPoint);
                }
                else if (e.KeyCode == Keys.Next)
                {
                    // PageDown: the new top is TopLeft.Y plus the scrolled rows now shown (at
                    // least 1), and the target is the last row that fits below it, capped at the
                    // last row. Example: TopLeft.Y 1, 10 scrolled rows shown and 10 fitting from
                    // row 11 give top 11 and target 20.
                    int visibleRowCount = (VisibleRowCount - FixedRows) > 0 ? (VisibleRowCount - FixedRows) : 1;
                    int scrollRowCount = GetVisibleScrollRowCountByTop(this.TopLeft.Y + visibleRowCount);
                    aPoint.Y = this.TopLeft.Y + visibleRowCount + scrollRowCount - 1;
                    prevPos = this.TopLeft.Y + visibleRowCount;

                    if (aPoint.Y > RowCount - 1)
                    {
                        aPoint.Y = RowCount - 1;
                    }
                    isChanged = SearchNearestCell(aPoint, SSDrawGridSearchDirection.Down, out aPoint);
                }
                if (isChanged)
                {
                    // Arrow, Home and End moves leave prevPos at -1 and let the scroll be done by
                    // moving pixels. Page moves repaint fully: they set TopLeft first, then the
                    // cell.
                    FScrollWindow = prevPos < 0;
                    try
                    {
                        if (prevPos > -1)
                        {
                            TopLeft = new Point(TopLeft.X, prevPos);
                        }
                        CurrentCell = aPoint;
                    }
                    finally
                    {
                        FScrollWindow = false;
                    }

                    // Handled is set only when a target was found, so keys that did not move the
                    // cell can still reach other handlers.
                    e.Handled = true;
                    if (NowExpanding.Kind != ExpandKind.None)
                    {
                        // If the cursor did not land on the added line, for example because
                        // CanSelectCell refused its cells, the old counts are restored and the
                        // line goes away.
                        AdjustTopLeftByKeyMove(CurrentCell);
                        if (!IsExpanded(NowExpanding.Kind))
                        {
                            ColCount = oldColCount;
                            RowCount = oldRowCount;
                        }
                    }
                }
            }
            finally
            {
                NowExpanding = Expand.Empty();
            }
        }

        /// <summary>
        /// 下に画面を最後まで見せたい場合、上に最後に見せる事の出来る行を算出します。
        /// </summary>
        /// <param name="bottomPos">下端</param>
        /// <returns>上に最後に見せる事の出来る行</returns>
        private int GetVisibleScrollRowCountByBottom(int bottomPos)
        {
            // Counts rows upward from bottomPos, not past FixedRows, whose heights fit in the
            // scrolling area. The result is at least 1 unless every row is fixed. Example: a 100
            // px area with 22 px rows gives 4 (88 px), since a fifth row would reach 110.
            Rectangle scrollingRect = this.ScrollingRectangle;
            int windowHight = 0;
            int windowCount = 0;
            if (_FixedRows >= _RowCount)
            {
                return 0;
            }
            for (int i = bottomPos; i >= _FixedRows; i--)
            {
                windowHight += this._RowHeights[i];
                if (windowHight > scrollingRect.Height)
                {
                    break;
                }
                windowCount++;
            }
            if (windowCount <= 0)
            {
                return 1;
            }
            return windowCount;
        }

        /// <summary>
        /// 上から画面を最後まで見せたい場合、下に最後に見せる事の出来る行を算出します。
        /// </summary>
        /// <param name="topPos">上端</param>
        /// <returns>下に最後に見せる事の出来る行</returns>
        private int GetVisibleScrollRowCountByTop(int topPos)
        {
            // Counts rows downward from topPos to the last row whose heights fit in the scrolling
            // area. It returns 1 when none fit or when topPos is past the end.
            Rectangle scrollingRect = this.ScrollingRectangle;
            int windowHight = 0;
            int windowCount = 0;
            for (int i = topPos; i < _RowCount; i++)
            {
                windowHight += this._RowHeights[i];
                if (windowHight > scrollingRect.Height)
                {
                    break;
                }
                windowCount++;
            }
            if (windowCount <= 0)
            {
                return 1;
            }
            return windowCount;
        }

        /// <summary>
        /// 右に画面を最後まで見せたい場合、左に最後に見せる事の出来る行を算出します。
        /// </summary>
        /// <param name="rightPos">右端</param>
        /// <returns>左に最後に見せる事の出来る行</returns>
        private int GetVisibleScrollColCountByRight(int rightPos)
        {
            // Columns version of GetVisibleScrollRowCountByBottom, counting leftward from rightPos
            // within the scrolling area's width.
            Rectangle scrollingRect = this.ScrollingRectangle;
            int windowWidth = 0;
            int windowCount = 0;
            if (_FixedCols >= _ColCount)
            {
                return 0;
            }
            for (int i = rightPos; i >= _FixedCols; i--)
            {
                windowWidth += this._ColWidths[i];
                if (windowWidth > scrollingRect.Width)
                {
                    break;
                }
                windowCount++;
            }
            if (windowCount <= 0)
            {
                return 1;
            }
            return windowCount;
        }

        /// <summary>
        /// 指定した向きに また逆に向きを修正しながら指定した方向にセルがないか検索し
        /// 最寄のセルを検索
        /// </summary>
        /// <param name="sourceCell">始点セルのポイント</param>
        /// <param name="direction">検索を行う方向</param>
        /// <param name="newCell">移動したいセルのポイント</param>
        /// <returns>移動先が見つかったかどうか</returns>
        private bool SearchNearestCell(Point sourceCell, SSDrawGridSearchDirection direction, out Point newCell)
        {
            // The start cell is tested first: the search begins one step behind it and moves
            // forward. If that fails, the search turns around from the cell's other neighbour.
            // Example for Up from row 5: rows 5, 4, 3 and so on are tried, then rows 5, 6 and so
            // on.
            bool rtnVal = false;
            newCell = Point.Empty;
            switch (direction)
            {
                case SSDrawGridSearchDirection.Up:
                    sourceCell.Y += 1;
                    rtnVal = SearchNextCell(sourceCell, SSDrawGridSearchDirection.Up, out newCell);
                    if (!rtnVal)
                    {
                        sourceCell.Y -= 2;
                        rtnVal = SearchNextCell(sourceCell, SSDrawGridSearchDirection.Down, out newCell);
                    }
                    break;
                case SSDrawGridSearchDirection.Down:
                    sourceCell.Y -= 1;
                    rtnVal = SearchNextCell(sourceCell, SSDrawGridSearchDirection.Down, out newCell);
                    if (!rtnVal)
                    {
                        sourceCell.Y += 2;
                        rtnVal = SearchNextCell(sourceCell, SSDrawGridSearchDirection.Up, out newCell);
                    }
                    break;
                case SSDrawGridSearchDirection.Left:
                    sourceCell.X += 1;
                    rtnVal = SearchNextCell(sourceCell, SSDrawGridSearchDirection.Left, out newCell);
                    if (!rtnVal)
                    {
                        sourceCell.X -= 2;
                        rtnVal = SearchNextCell(sourceCell, SSDrawGridSearchDirection.Right, out newCell);
                    }
                    break;
                case SSDrawGridSearchDirection.Right:
                    sourceCell.X -= 1;
                    rtnVal = SearchNextCell(sourceCell, SSDrawGridSearchDirection.Right, out newCell);
                    if (!rtnVal)
                    {
                        sourceCell.X += 2;
                        rtnVal = SearchNextCell(sourceCell, SSDrawGridSearchDirection.Left, out newCell);
                    }
                    break;
            }

            if (rtnVal == false)
            {
                //移動できなかったら 移動せずに終える
                newCell = sourceCell;
            }

            return rtnVal;
        }

        /// <summary>
        /// 新規行を取得します
        /// </summary>
        /// <param name="isVertical">縦方向にたどるかどうか</param>
        /// <param name="newCell">取得されたセル</param>
        /// <returns>取得されたかどうかを示す値</returns>
        protected virtual bool SearchNewRecordCell(bool isVertical, out Point newCell)
        {
            // Vertical: the last row is searched from column 0 rightward, starting at -1 so that
            // column 0 is tried. Horizontal: the last column is searched from row 0 downward.
            if (isVertical)
            {
                return SearchNextCell(new Point(-1, _RowCount - 1), SSDrawGridSearchDirection.Right, out newCell);
            }
            else
            {
                return SearchNextCell(new Point(_ColCount - 1, -1), SSDrawGridSearchDirection.Down, out newCell);
            }
        }

        /// <summary>
        /// グリッド内のControlからグリッドのKeyDownと同じ動きをさせるための処理。
        /// </summary>
        protected virtual void ControlKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }

            // From text boxes inside the grid, Left, Right, Home and End stay with the text box.
            // Other keys go to SendKey, which sets Handled when it moves the cell.
            if (e.KeyCode != Keys.Right &&
               e.KeyCode != Keys.Left &&
               e.KeyCode != Keys.Home &&
               e.KeyCode != Keys.End)
            {
                SendKey(this, e); // グリッド自身のKeyDown
            }
        }

        /// <summary>
        /// タブキーを押したときのような、カーソルを進める動作を行います。
        /// </summary>
        /// <param name="isVertical">縦方向に先にキャレットを移動させるかどうか</param>
        /// <returns>true=キャレットが移動した false=キャレットが移動しなかった</returns>
        public virtual bool MoveForward(bool isVertical)
        {
            // A Tab-like move that works only in edit mode. Horizontally it takes the next
            // selectable cell to the right. At the row end it tries to grow the grid, column
            // first, and searches again; otherwise it continues on the next row from column -1.
            // Vertically rows and columns swap roles.
            if (_ReadOnly)
            {
                return false;
            }
            Point aPoint = this._CurrentCell;
            Point newCell = Point.Empty;
            bool searchReslt = false;
            int oldColCount = _ColCount;
            int oldRowCount = _RowCount;
            NowExpanding = Expand.Empty();
            Expand expandDone = Expand.Empty();
            try
            {
                if (isVertical == false)
                {
                    while (!searchReslt)
                    {
                        searchReslt = SearchNextCell(aPoint, SSDrawGridSearchDirection.Right, out newCell);
                        if (searchReslt)
                        {
                            break; //移動先 発見
                        }
                        expandDone = DoExpandColRow(isVertical); //行追加されたかを調べる
                        if (expandDone.Kind != ExpandKind.None)
                        {
                            NowExpanding = expandDone;
                        }
                        else
                        {
                            // Nothing was found and nothing was added, so the search moves to the
                            // next row from before column 0, and stops after the last row.
                            aPoint.X = -1;
                            aPoint.Y = aPoint.Y + 1;
                            if (aPoint.Y > RowCount - 1)
                            {
                                break; //移動先 なし
                            }
                        }
                    }
                }
                else
                {
                    while (!searchReslt)
                    {
                        searchReslt = SearchNextCell(aPoint, SSDrawGridSearchDirection.Down, out newCell);
                        if (searchReslt)
                        {
                            break; //移動先発見
                        }
                        expandDone = DoExpandColRow(isVertical); //列追加されたかどうか調べる
                        if (expandDone.Kind != ExpandKind.None)
                        {
                            NowExpanding = expandDone;
                        }
                        else
                        {
                            aPoint.X = aPoint.X + 1;
                            aPoint.Y = -1;
                            if (aPoint.X > ColCount - 1)
                            {
                                break;
                            }
                        }
                    }
                }
                if (searchReslt)
                {
                    CurrentCell = newCell;
                    // A move into a fixed column or row resets that axis of TopLeft to the first
                    // scrolled position.
                    AdjustTopLeftByKeyMove(CurrentCell);
                    if (NowExpanding.Kind != ExpandKind.None)
                    {
                        // A column or row added while searching is removed again if the cursor did
                        // not land on it.
                        if (!IsExpanded(NowExpanding.Kind))
                        {
                            ColCount = oldColCount;
                            RowCount = oldRowCount;
                        }
                    }
                }
                return searchReslt;
            }
            finally
            {
                NowExpanding = Expand.Empty();
            }
        }

        /// <summary>
        /// AddNewRow を処理します
        /// </summary>
        /// <param name="isVertical">縦方向か</param>
        private Expand DoExpandColRow(bool isVertical)
        {
            // Works only in edit mode. It tries the main axis first (a column when horizontal, a
            // row when vertical), then the other axis, and reports which one grew together with
            // its new last index.
            if (_ReadOnly)
            {
                return Expand.Empty();
            }
            bool isColAdded = false;
            bool isRowAdded = false;
            if (!isVertical)
            {
                isColAdded = ExpandCol();
                if (!isColAdded)
                {
                    isRowAdded = ExpandRow();
                }
            }
            else
            {
                isRowAdded = ExpandRow();
                if (!isRowAdded)
                {
                    isColAdded = ExpandCol();
                }
            }
            if (isColAdded)
            {
                return new Expand(ExpandKind.Col, ColCount - 1);
            }
            if (isRowAdded)
            {
                return new Expand(ExpandKind.Row, RowCount - 1);
            }
            return Expand.Empty();
        }

        /// <summary>
        /// 列を広げる処理
        /// </summary>
        private bool ExpandCol()
        {
            //目的：カーソルが指す列を MaxCols指定時に、カレントセルが最大よりも小さいかを判定

            if (!_AddNewCol)
            {
                return false;
            }
            // Grows by one column only when AddNewCol is on, MaxCols is 0 or not yet reached, and
            // the current cell is in the last column. Example: MaxCols 5 with 5 columns does not
            // grow.
            if (_MaxCols == 0 || _ColCount < _MaxCols)
            {
                if (this._CurrentCell.X == _ColCount - 1)
                {
                    this.ColCount += 1;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 行を広げる処理
        /// </summary>
        private bool ExpandRow()
        {
            //目的：カーソルが指す行を MaxRows指定時に、カレントセルが最大よりも小さいかを判定
            if (!_AddNewRow)
            {
                return false;
            }
            // Same as ExpandCol for rows: needs AddNewRow, room under MaxRows (0 means no limit),
            // and the current cell on the last row.
            if (_MaxRows == 0 || _RowCount < _MaxRows)
            {
                if (this._CurrentCell.Y == _RowCount - 1)
                {
                    this.RowCount += 1;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Expandが行われたかを判定します
        /// </summary>
        /// <param name="expandColRow">判定したいモード</param>
        /// <returns></returns>
        private bool IsExpanded(ExpandKind expandColRow)
        {
            // True when the current cell ended on the last column or row, meaning on the added
            // line. For ExpandKind.None it returns true, so nothing is undone.
            if (expandColRow == ExpandKind.Col)
            {
                return this._CurrentCell.X == _ColCount - 1;
            }
            else if (expandColRow == ExpandKind.Row)
            {
                return this._CurrentCell.Y == _RowCount - 1;
            }
            return true;
        }

        /// <summary>
        /// タブ+shiftキーを押したときのような、カーソルを戻す動作を行います。
        /// </summary>
        /// <param name="isVertical">縦方向に先にキャレットを移動させるかどうか</param>
        /// <returns>true=キャレットが移動した false=キャレットが移動しなかった</returns>
        public virtual bool MoveBack(bool isVertical)
        {
            // Reverse of MoveForward, and it never grows the grid. It searches left, or up when
            // vertical, stepping back one row or column at a time until a cell is found or it
            // passes the grid start.
            if (_ReadOnly)
            {
                return false;
            }
            Point aPoint = this._CurrentCell;
            Point newCell = Point.Empty;
            bool searchReslt = false;

            //検索前位置から Left(−１)方向に1ブロックスライドしたセルを探す。
            //見つからない時は、−１検索する方向を戻して−１行分の Right(−１)方向のブロックを探す
            if (!isVertical)
            {
                searchReslt = SearchNextCell(aPoint,
                   SSDrawGridSearchDirection.Left,
                   out newCell);
                while (!searchReslt)
                {
                    aPoint.X = -1;
                    aPoint.Y = aPoint.Y - 1;
                    if (aPoint.Y < 0)
                    {
                        break;
                    }
                    searchReslt = SearchNextCell(aPoint,
                       SSDrawGridSearchDirection.Right,
                       out newCell);
                }
            }
            else //縦方向が先の場合
            {
                searchReslt = SearchNextCell(aPoint,
                   SSDrawGridSearchDirection.Up,
                   out newCell);
                while (!searchReslt)
                {
                    aPoint.X = aPoint.X - 1;
                    aPoint.Y = -1;
                    if (aPoint.X < 0)
                    {
                        break;
                    }
                    searchReslt = SearchNextCell(aPoint,
                       SSDrawGridSearchDirection.Down,
                       out newCell);
                }

            }
            if (searchReslt)
            {
                CurrentCell = newCell;
                AdjustTopLeftByKeyMove(CurrentCell);
            }
            return searchReslt;
        }

        private void AdjustTopLeftByKeyMove(Point newCell)
        {
            // Acts only for cells in fixed columns or rows. That axis of TopLeft returns to the
            // first scrolled position, so entering the fixed area shows the scrolled area from its
            // start.
            Point newTopLeft = TopLeft;
            bool TopLeftChange = false;
            if (newCell.X < this._FixedCols)
            {
                newTopLeft.X = this._FixedCols;
                TopLeftChange = true;
            }
            if (newCell.Y < this._FixedRows)
            {
                newTopLeft.Y = this._FixedRows;
                TopLeftChange = true;
            }
            if (TopLeftChange)
            {
                TopLeft = newTopLeft;
            }
            return;
        }

        /// <summary>
        /// 指定した方向に隣接するセルがないか検索
        /// </summary>
        /// <param name="sourceCell">始点セルのポイント</param>
        /// <param name="direction">検索を行う方向</param>
        /// <param name="newCell">移動したいセルのポイント</param>
        /// <returns>移動先が見つかったかどうか</returns>
        public virtual bool SearchNextCell(Point sourceCell, SSDrawGridSearchDirection direction, out Point newCell)
        {
            // Public, overridable step used by all keyboard moves. When nothing is found, newCell
            // equals sourceCell.
            bool rtnVal = false;
            newCell = Point.Empty;
            switch (direction)
            {
                case SSDrawGridSearchDirection.Up:
                    rtnVal = SearchCellVertical(sourceCell, -1, out newCell);
                    break;

                case SSDrawGridSearchDirection.Down:
                    rtnVal = SearchCellVertical(sourceCell, 1, out newCell);
                    break;

                case SSDrawGridSearchDirection.Left:
                    rtnVal = SearchCellHorizonal(sourceCell, -1, out newCell);
                    break;

                case SSDrawGridSearchDirection.Right:
                    rtnVal = SearchCellHorizonal(sourceCell, 1, out newCell);
                    break;

            }
            if (rtnVal == false)
            {
                //移動できなかったら 移動せずに終える
                newCell = sourceCell;
            }

            return rtnVal;
        }

        /// <summary>
        /// セルが上下に存在するかどうかを判断します。
        /// </summary>
        /// <param name="sourceCell">始点のポイント</param>
        /// <param name="moveValue">移動方向と移動量</param>
        /// <param name="newCell">移動したいセルのポイント</param>
        /// <returns>移動先が見つかったかどうか</returns>
        private bool SearchCellVertical(Point sourceCell, int moveValue, out Point newCell)
        {
            // Steps by moveValue from sourceCell, without testing sourceCell itself, until
            // CanSelectCell accepts a cell or the row leaves 0..RowCount-1. Starting at -1 lets
            // callers test row 0 first.
            newCell = sourceCell;
            do
            {
                newCell.Y += moveValue;
                if (newCell.Y < 0 || newCell.Y >= _RowCount)
                {
                    return false;
                }
            } while (!CanSelectCell(newCell));
            return true;
        }

        /// <summary>
        /// セルが左右に存在するかどうかを判断します。
        /// </summary>
        /// <param name="sourceCell">始点のポイント</param>
        /// <param name="moveValue">移動方向と移動量</param>
        /// <param name="newCell">移動したいセルのポイント</param>
        /// <returns>移動先が見つかったかどうか</returns>
        private bool SearchCellHorizonal(Point sourceCell, int moveValue, out Point newCell)
        {
            // Columns version: steps along X until a selectable cell is found or the column leaves
            // 0..ColCount-1.
            newCell = sourceCell;
            do
            {
                newCell.X += moveValue;
                if (newCell.X < 0 || newCell.X >= _ColCount)
                {
                    return false;
                }
            } while (!CanSelectCell(newCell));
            return true;
        }
        #endregion

        #region スクロールおよびスクロールバー関連

        /// <summary>
        /// OnResizeに必要な処理を行います
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // A new size changes how many columns and rows fit, so scroll ranges and bar
            // visibility are worked out again and the whole grid is repainted.
            base.OnResize(e);
            SetScrollBarMaximum();
            this.Invalidate();
        }

        /// <summary>
        /// OnVisibleChanged に必要な処理を行います
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            SetScrollBarMaximum();
        }

        /// <summary>
        /// 水平スクロールバーの動きを制御します
        /// </summary>
        private void hScrollBarGrid_Scroll(object sender, ScrollEventArgs e)
        {
            // Page clicks on the bar are replaced by grid-aware jumps. Back moves by the number of
            // columns that fit ending just before TopLeft; forward moves by the scrolled columns
            // now shown. Both are clamped to 0..Maximum-LargeChange+1, the highest value the bar
            // can reach. Other scroll types keep the bar's own NewValue.
            int newVal = -1;
            if (e.Type == ScrollEventType.LargeDecrement)
            {

                if ((VisibleColCount - FixedCols) <= 0)
                {
                    newVal = hScrollBarGrid.Value - 1;
                }
                else
                {
                    newVal = hScrollBarGrid.Value - GetVisibleScrollColCountByRight(TopLeft.X - 1);
                }

                if (newVal < 0)
                {
                    newVal = 0;
                }
                if (newVal > hScrollBarGrid.Maximum - hScrollBarGrid.LargeChange + 1)
                {
                    newVal = hScrollBarGrid.Maximum - hScrollBarGrid.LargeChange + 1;
                }
                e.NewValue = newVal;
            }
            else if (e.Type == ScrollEventType.LargeIncrement)
            {
                if ((VisibleColCount - FixedCols) <= 0)
                {
                    newVal = hScrollBarGrid.Value + 1;
                }
                else
                {
                    // Example: Value 4 with 6 visible columns, one of them fixed, gives 9 before
                    // clamping.
                    newVal = hScrollBarGrid.Value + (VisibleColCount - FixedCols);
                }
                if (newVal < 0)
                {
                    newVal = 0;
                }
                if (newVal > hScrollBarGrid.Maximum - hScrollBarGrid.LargeChange + 1)
                {
                    newVal = hScrollBarGrid.Maximum - hScrollBarGrid.LargeChange + 1;
                }
                e.NewValue = newVal;
            }
            FScrollWindow = true;
            try
            {
                // The bar value counts scrolled columns, so FixedCols is added back to get the
                // TopLeft column.
                TopLeft = new Point(e.NewValue + FixedCols, TopLeft.Y);
            }
            finally
            {
                FScrollWindow = false;
            }
        }

        /// <summary>
        /// 垂直スクロールバーの動きを制御します
        /// </summary>
        private void vScrollBarGrid_Scroll(object sender, ScrollEventArgs e)
        {
            // Rows version of hScrollBarGrid_Scroll, using VisibleRowCount, FixedRows and
            // GetVisibleScrollRowCountByBottom.
            int newVal = -1;
            if (e.Type == ScrollEventType.LargeDecrement)
            {

                if ((VisibleRowCount - FixedRows) <= 0)
                {
                    newVal = vScrollBarGrid.Value - 1;
                }
                else
                {
                    newVal = vScrollBarGrid.Value - GetVisibleScrollRowCountByBottom(TopLeft.Y - 1);
                }

                if (newVal < 0)
                {
                    newVal = 0;
                }
                if (newVal > vScrollBarGrid.Maximum - vScrollBarGrid.LargeChange + 1)
                {
                    newVal = vScrollBarGrid.Maximum - vScrollBarGrid.LargeChange + 1;
                }
                e.NewValue = newVal;
            }
            else if (e.Type == ScrollEventType.LargeIncrement)
            {
                if ((VisibleRowCount - FixedRows) <= 0)
                {
                    newVal = vScrollBarGrid.Value + 1;
                }
                else
                {
                    newVal = vScrollBarGrid.Value + (VisibleRowCount - FixedRows);
                }
                if (newVal < 0)
                {
                    newVal = 0;
                }
                if (newVal > vScrollBarGrid.Maximum - vScrollBarGrid.LargeChange + 1)
                {
                    newVal = vScrollBarGrid.Maximum - vScrollBarGrid.LargeChange + 1;
                }
                e.NewValue = newVal;
            }
            FScrollWindow = true;
            try
            {
                TopLeft = new Point(TopLeft.X, e.NewValue + FixedRows);
            }
            finally
            {
                FScrollWindow = false;
            }
        }
        #endregion
        #region プロパティ：MultiSelect、SelectedList、SelectedCellList

        /// <summary>
        /// 範囲選択を開始した行または列の位置
        /// </summary>
        private int FSelectStartPos = -1;
        /// <summary>
        /// 範囲選択を開始したセルの位置
        /// </summary>
        private Point FSelectStartPoint = new Point(-1, -1);

        private bool _MultiSelect = false;
        /// <summary>
        /// 複数選択を可能とするかどうかを示す値を取得または設定します。
        /// </summary>
        [DefaultValue(false)]
        public bool MultiSelect
        {
            get
            {
                return _MultiSelect;
            }
            set
            {
                // Switching the mode clears selections and anchors, and it does not re-select the
                // current cell.
                _MultiSelect = value;
                ClearMultiSelectWork(false);
                Invalidate();
            }
        }

        private SSDrawGridSelectedList _SelectedList;//選択中の行
        /// <summary>
        /// SelectedList を取得します 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SSDrawGridSelectedList SelectedList
        {
            get
            {
                return _SelectedList;
            }
        }
        private SSDrawGridSelectedCellList _SelectedCellList; //選択中のセル
        /// <summary>
        /// SelectedCellList を取得します 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SSDrawGridSelectedCellList SelectedCellList
        {
            get
            {
                return _SelectedCellList;
            }
        }

        /// <summary>
        /// MultiSelect 周りのワークの初期化を行います
        /// </summary>
        /// <param name="setCurrent">現在の CurrentCell をセットするかどうか</param>
        private void ClearMultiSelectWork(bool setCurrent)
        {
            // Resets both anchors and empties both lists with SelectedListChanged held back, then
            // raises it once. With setCurrent, CurrentCell is assigned to itself, so the current
            // cell is added back when multi-select applies.
            FSelectStartPos = -1;
            FSelectStartPoint = new Point(-1, -1);
            this._stopFireSelectedListChanged = true;
            try
            {
                if (_SelectedList != null)
                {
                    _SelectedList.Clear();
                }
                if (_SelectedCellList != null)
                {
                    _SelectedCellList.Clear();
                }
            }
            finally
            {
                this._stopFireSelectedListChanged = false;
                FireSelectedListChanged();
            }

            if (setCurrent)
            {
                CurrentCell = this._CurrentCell;
            }
        }

        /// <summary>
        /// FireSelectedListChanged が処理されないようにするかどうかを示す値を取得または設定します。
        /// </summary>
        private bool _stopFireSelectedListChanged = false;
        /// <summary>
        /// SelectedListChangedイベントを発生させます。
        /// </summary>
        protected virtual void OnSelectedListChanged(EventArgs e)
        {
            if (SelectedListChanged != null)
            {
                SelectedListChanged(this, e);
            }
        }
        [Description("複数選択時に発生するイベントです")]
        public event System.EventHandler SelectedListChanged;
        #endregion
        #region プロパティ：ConcatList

        #region ConcatListEditor
        internal class SSDrawGridConcatListEditor : System.Drawing.Design.UITypeEditor
        {
            /// <summary>
            /// Opens a modal dialog in the property grid instead of a drop-down.
            /// </summary>
            public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
            {
                return System.Drawing.Design.UITypeEditorEditStyle.Modal;
            }

            public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                // Returns the same list on cancel. On OK it returns a new list bound to the same
                // grid, filled through ArrayList.AddRange.
                using (SSDrawGridConcatListEditForm f = new SSDrawGridConcatListEditForm())
                {
                    SSDrawGridConcatList srcList = value as SSDrawGridConcatList;
                    if (f.Execute(srcList) != System.Windows.Forms.DialogResult.OK)
                    {
                        return srcList;
                    }
                    SSDrawGridConcatList resultCol = new SSDrawGridConcatList(srcList.FParentGrid);
                    ((ArrayList)resultCol).AddRange(f.Return());

                    return resultCol;
                }
            }
        }
        #endregion

        /// <summary>
        /// Concatとは、指定された座標を元に複数行の結合セルを実現するかどうかを示す値を取得または設定します。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SSDrawGridConcatList ConcatList
        {
            get
            {
                return _ConcatList;
            }
            // Invalidates so the new merge set is used from the next paint.
            set
            {
                _ConcatList = value;
                Invalidate();
            }
        }
        
        /// <summary>
        /// Concat全体を管理するコレクション。
        /// </summary>
        [Editor(typeof(SSDrawGridConcatListEditor), typeof(UITypeEditor))]
        public class SSDrawGridConcatList : ArrayList
        {
            /// <summary>
            /// Each Rectangle names a merge with inclusive cell bounds: Right (X+Width) is taken as
            /// the last column and Bottom as the last row. Rectangle(1,2,2,1) covers columns 1 to 3
            /// and rows 2 to 3. Changes made through this class's own members repaint the grid.
            /// </summary>
            internal SSDrawGrid FParentGrid;
            public SSDrawGridConcatList(SSDrawGrid parentGrid)
            {
                this.FParentGrid = parentGrid;
            }
            public int Add(Rectangle concatRect)
            {
                int retVal = base.Add(concatRect);
                if (this.FParentGrid != null)
                {
                    FParentGrid.Invalidate();
                }
                return retVal;

            }
            public override int Add(object value)
            {
                // Values other than Rectangle are refused with -1 rather than an exception.
                if (!(value is Rectangle))
                {
                    return (-1);
                }
                int retVal = base.Add(value);
                if (this.FParentGrid != null)
                {
                    FParentGrid.Invalidate();
                }
                return retVal;
            }
            public void AddRange(Rectangle[] c)
            {
                base.AddRange(c);
                if (this.FParentGrid != null)
                {
                    FParentGrid.Invalidate();
                }
            }
            public void Remove(Rectangle concatRect)
            {
                // Goes through RemoveAt so the grid repaints. Only the first equal rectangle is
                // removed.
                int index = base.IndexOf(concatRect);
                if (index >= 0)
                {
                    this.RemoveAt(index);
                }
            }
            public override void RemoveAt(int index)
            {
                base.RemoveAt(index);
                if (this.FParentGrid != null)
                {
                    FParentGrid.Invalidate();
                }
            }
            public override void Clear()
            {
                base.Clear();
                if (this.FParentGrid != null)
                {
                    FParentGrid.Invalidate();
                }
            }
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
            public new Rectangle this[int index]
            {
                get { return (Rectangle)base[index]; }

            }
        }
        private SSDrawGridConcatList _ConcatList;

        /// <summary>
        /// 実際にグリッド上で Concat を行ったものを管理するコレクション。
        /// </summary>
        private class ConcatItem : IComparable
        {
            /// <summary>
            /// ConcatStart and ConcatEnd span the whole merge. DispStart and DispEnd are its first
            /// and last cells on screen, found in row order by MakeConcatDispList.
            /// </summary>
            public ConcatItem(Point concatStart, Point concatEnd, Point dispStart, Point dispEnd)
            {
                this._ConcatStart = concatStart;
                this._ConcatEnd = concatEnd;
                this._DispStart = dispStart;
                this._DispEnd = dispEnd;
            }
            #region Property
            public Point ConcatStart
            {
                get
                {
                    return _ConcatStart;
                }
            }
            public Point ConcatEnd
            {
                get
                {
                    return _ConcatEnd;
                }
            }
            public Point DispStart
            {
                get
                {
                    return _DispStart;
                }
            }
            public Point DispEnd
            {
                get
                {
                    return _DispEnd;
                }
            }
            #endregion

            #region IComparable メンバ

            /// <summary>
            /// Sorts by DispEnd column, then by row, so ConcatDispList is ordered left to right.
            /// </summary>
            public int CompareTo(object obj)
            {
                ConcatItem s = (ConcatItem)obj;

                if (this.DispEnd.X < s.DispEnd.X)
                {
                    return -1;
                }
                else if (this.DispEnd.X > s.DispEnd.X)
                {
                    return 1;
                }
                else
                {
                    if (this.DispEnd.Y < s.DispEnd.Y)
                    {
                        return -1;
                    }
                    else if (this.DispEnd.Y > s.DispEnd.Y)
                    {
                        return 1;
                    }
                }
                return 0;
            }
            #endregion
            public override bool Equals(object obj)
            {
                // Two items are equal when their DispEnd cells match.
                return this.DispEnd == (obj as ConcatItem).DispEnd;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            private Point _ConcatStart;
            private Point _ConcatEnd;
            private Point _DispStart;
            private Point _DispEnd;
        }

        /// <summary>
        /// 画面上に表示される Concat セルの一覧
        /// </summary>
        private ArrayList ConcatDispList = new ArrayList();

        /// <summary>
        /// 画面上に表示される Concat セルの一覧を作成します。
        /// </summary>
        private void MakeConcatDispList()
        {
            // Rebuilt at every paint. For each merge it scans forward from the top-left cell for
            // the first visible cell (partly visible counts) and backward from the bottom-right
            // for the last. Merges with no visible cell are left out.
            ConcatDispList.Clear();
            if (_ConcatList.Count == 0)
            {
                return;
            }
            for (int i = 0; i < _ConcatList.Count; i++)
            {
                Rectangle concatRect = _ConcatList[i];
                Point concatStart = new Point(concatRect.Left, concatRect.Top);
                Point concatEnd = new Point(concatRect.Right, concatRect.Bottom);
                Point dispStart = concatStart;
                Point dispEnd = concatEnd;
                bool isVisible = true;

                //表示されている先頭のセルを探す
                while (!IsVisibleCell(dispStart, false))
                {
                    if (!GetNextConcatPosition(ref dispStart, concatRect, true))
                    {
                        isVisible = false;
                        break;
                    }
                }
                if (!isVisible)
                {
                    continue;
                }

                //表示されている末尾のセルを探す
                while (!IsVisibleCell(dispEnd, false))
                {
                    if (!GetNextConcatPosition(ref dispEnd, concatRect, false))
                    {
                        isVisible = false;
                        break;
                    }
                }
                if (isVisible)
                {
                    ConcatDispList.Add(new ConcatItem(concatStart, concatEnd, dispStart, dispEnd));
                }
            }
            ConcatDispList.Sort();
        }

        /// <summary>
        /// Concat 範囲内で次(または前)のセル位置を取得します。
        /// </summary>
        /// <param name="position">現在の位置。取得できた場合は次の位置が設定されます</param>
        /// <param name="concatRect">Concat 範囲</param>
        /// <param name="forward">true:前方向 false:後ろ方向</param>
        /// <returns>取得できたかどうか</returns>
        private bool GetNextConcatPosition(ref Point position, Rectangle concatRect, bool forward)
        {
            // Steps through the merge in row order with inclusive bounds. In a merge spanning
            // columns 1 to 3, forward from (3,2) gives (1,3), and backward from (1,3) gives (3,2).
            // It fails when stepping past the bottom or top row.
            Point nextPos = position;
            if (forward)
            {
                nextPos.X += 1;
                if (nextPos.X > concatRect.Right)
                {
                    nextPos.X = concatRect.Left;
                    nextPos.Y += 1;
                }
                if (nextPos.Y > concatRect.Bottom)
                {
                    return false;
                }
            }
            else
            {
                nextPos.X -= 1;
                if (nextPos.X < concatRect.Left)
                {
                    nextPos.X = concatRect.Right;
                    nextPos.Y -= 1;
                }
                if (nextPos.Y < concatRect.Top)
                {
                    return false;
                }
            }
            position = nextPos;
            return true;
        }

        /// <summary>
        /// 指定したセルの Concat の種類を取得します。
        /// </summary>
        /// <param name="cellPos">セルの位置</param>
        /// <param name="index">表示末尾のセルである場合の ConcatDispList のインデックス</param>
        /// <returns>0:Concat されていない 1:Concat 範囲内 2:Concat の表示末尾のセル</returns>
        private int GetConcatKind(Point cellPos, out int index)
        {
            // Returns 2 with the index when the cell is some merge's DispEnd, 1 when it lies
            // inside a merge's full range, and 0 otherwise. The first matching entry in the list
            // decides.
            index = -1;
            if (ConcatDispList.Count == 0)
            {
                return 0;
            }
            int kind = 0;
            int foundIndex = -1;
            for (int i = 0; i < ConcatDispList.Count; i++)
            {
                ConcatItem item = ConcatDispList[i] as ConcatItem;
                if (item.DispEnd == cellPos)
                {
                    kind = 2;
                    foundIndex = i;
                    break;
                }
                if (item.ConcatStart.X <= cellPos.X && cellPos.X <= item.ConcatEnd.X &&
                    item.ConcatStart.Y <= cellPos.Y && cellPos.Y <= item.ConcatEnd.Y)
                {
                    kind = 1;
                    break;
                }
            }
            index = foundIndex;
            return kind;
        }

        /// <summary>
        /// Concat セルの表示矩形を取得します。
        /// </summary>
        /// <param name="item">対象の Concat</param>
        /// <param name="dispRect">表示矩形</param>
        /// <param name="dispInnerRect">表示内矩形</param>
        private void GetConcatCellInfo(ConcatItem item, out Rectangle dispRect, out Rectangle dispInnerRect)
        {
            // One rectangle from the top-left of DispStart's cell to the bottom-right of
            // DispEnd's, covering the visible part of the merge. The inner rectangle is built the
            // same way from inner rectangles.
            Rectangle startRect = GetCellRect(item.DispStart);
            Rectangle endRect = GetCellRect(item.DispEnd);
            dispRect = new Rectangle(startRect.X, startRect.Y, endRect.Right - startRect.Left, endRect.Bottom - startRect.Top);
            startRect = GetCellInnerRect(item.DispStart);
            endRect = GetCellInnerRect(item.DispEnd);
            dispInnerRect = new Rectangle(startRect.X, startRect.Y, endRect.Right - startRect.Left, endRect.Bottom - startRect.Top);
        }

        /// <summary>
        /// 指定したセルが Concat の先頭以外のセルかどうかを判定します。
        /// </summary>
        /// <param name="aCell">セルの位置</param>
        /// <returns>Concat の先頭以外のセルであれば true</returns>
        internal bool IsConcatedCell(Point aCell)
        {
            // Looks at every merge, visible or not. It is true for any cell inside a merge except
            // the merge's top-left cell. Contains with a zero-size rectangle tests X..Right and
            // Y..Bottom inclusive.
            Rectangle cellRect = new Rectangle(aCell, new Size(0, 0));
            for (int i = 0; i < _ConcatList.Count; i++)
            {
                Rectangle concatRect = _ConcatList[i];
                if (concatRect.Contains(cellRect) && concatRect.Location != cellRect.Location)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region プロパティ：表示周りのプロパティ
        /// <summary>
        /// 全体を囲う枠線を表します
        /// </summary>
        [Category("表示")]
        public Pen BorderLine
        {
            get
            {
                return _BorderLine;
            }
            set
            {
                _BorderLine = value;
                Invalidate();
            }
        }

        private Pen _BorderLine = new Pen(Color.Silver, 1F);

        private SSPen _GridLine;
        private SSPen _GridLineHorz;
        private SSPen _HeaderLine;
        private SSPen _HeaderLineHorz;

        /// <summary>
        /// グリッドラインの線
        /// </summary>
        [Category("表示")]
        [DefaultValue(typeof(SSPen), "Silver,1,Solid,White,White,White,Solid")]
        public SSPen GridLine
        {
            get
            {
                return _GridLine;
            }
            set
            {
                _GridLine = value;
                // Owner links the new pen back to this grid.
                _GridLine.Owner = this;
                Invalidate();
            }
        }
        [Category("表示")]
        [DefaultValue(typeof(SSPen), "Silver,1,Solid,White,White,White,Solid")]
        public SSPen GridLineHorz
        {
            get
            {
                return _GridLineHorz;
            }
            set
            {
                _GridLineHorz = value;
                _GridLineHorz.Owner = this;
                Invalidate();
            }
        }
        [DefaultValue(typeof(SSPen), "ControlDarkDark,1,Solid,White,White,White,Solid")]
        [Category("表示")]
        public SSPen HeaderLine
        {
            get
            {
                return _HeaderLine;
            }
            set
            {
                _HeaderLine = value;
                _HeaderLine.Owner = this;
                Invalidate();
            }
        }
        [DefaultValue(typeof(SSPen), "ControlDarkDark,1,Solid,White,White,White,Solid")]
        [Category("表示")]
        public SSPen HeaderLineHorz
        {
            get
            {
                return _HeaderLineHorz;
            }
            set
            {
                _HeaderLineHorz = value;
                _HeaderLineHorz.Owner = this;
                Invalidate();
            }
        }

        private Pen _FocusLine = new Pen(Color.Black, 1F);

        /// <summary>
        /// フォーカスラインを引くためのPenをセットもしくは取得
        /// </summary>
        [Category("表示")]
        public Pen FocusLine
        {
            get
            {
                return _FocusLine;
            }
            set
            {
                _FocusLine = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 描画したセルの数（デバッグ用）
        /// </summary>
        private int DebugPaintCnt = 0;

        #region Colorのプロパティ

        /// <summary>
        /// The colours follow system colours. AlternatingBackColor is used on even row indices, the
        /// Selection pair on inverted cells while the grid contains focus, and the InActive pair
        /// otherwise.
        /// </summary>
        private Color _HeaderColor = SystemColors.Control;
        private Color _HeaderForeColor = SystemColors.ControlText;
        private Color _AlternatingBackColor = SystemColors.Info;
        private Color _SelectionColor = SystemColors.Highlight;
        private Color _SelectionForeColor = SystemColors.HighlightText;
        private Color _InActiveSelectionColor = SystemColors.InactiveCaption;
        private Color _InActiveSelectionForeColor = SystemColors.InactiveCaptionText;

        /// <summary>
        /// グリッドのヘッダー背景色をセットまたは取得
        /// </summary>
        [DefaultValue(typeof(Color), "Control")]
        [Category("表示")]
        public Color HeaderColor
        {
            get
            {
                return this._HeaderColor;
            }
            set
            {
                this._HeaderColor = value;
                Invalidate();
            }
        }
        [Category("表示")]
        [DefaultValue(typeof(Color), "ControlText")]
        public Color HeaderForeColor
        {
            get
            {
                return this._HeaderForeColor;
            }
            set
            {
                this._HeaderForeColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// グリッドの表示文字色をセットまたは取得
        /// </summary>
        [Category("表示")]
        [DefaultValue(typeof(Color), "WindowText")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }
        /// <summary>
        /// グリッドの表示背景色をセットまたは取得
        /// </summary>
        [DefaultValue(typeof(Color), "Window")]
        [Category("表示")]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// グリッドの表示背景色（オルタネート）をセットまたは取得
        /// </summary>
        [Category("表示")]
        [DefaultValue(typeof(Color), "Info")]
        public Color AlternatingBackColor
        {
            get
            {
                return this._AlternatingBackColor;
            }
            set
            {
                this._AlternatingBackColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// グリッドの選択中の色をセットまたは取得
        /// </summary>
        [DefaultValue(typeof(Color), "HighLight")]
        [Category("表示")]
        public Color SelectionColor
        {
            get
            {
                return this._SelectionColor;
            }
            set
            {
                this._SelectionColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// グリッドの選択中の文字の色をセットまたは取得
        /// </summary>
        [Category("表示")]
        [DefaultValue(typeof(Color), "HighLightText")]
        public Color SelectionForeColor
        {
            get
            {
                return this._SelectionForeColor;
            }
            set
            {
                this._SelectionForeColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// グリッドの非選択中の色をセットまたは取得
        /// </summary>
        [Category("表示")]
        [DefaultValue(typeof(Color), "InactiveCaption")]
        public Color InActiveSelectionColor
        {
            get
            {
                return this._InActiveSelectionColor;
            }
            set
            {
                this._InActiveSelectionColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// グリッドの非選択中の文字の色をセットまたは取得
        /// </summary>
        [Category("表示")]
        [DefaultValue(typeof(Color), "InactiveCaptionText")]
        public Color InActiveSelectionForeColor
        {
            get
            {
                return this._InActiveSelectionForeColor;
            }
            set
            {
                this._InActiveSelectionForeColor = value;
                Invalidate();
            }
        }
        #endregion

        #region 現在のセルの位置がわかるようにする
        /// <summary>
        /// DrawInvert also decides whether CellInvalidate repaints whole rows or columns in Row and
        /// Col modes.
        /// </summary>
        private bool _DrawFocusLine = true;
        private bool _DrawInvert = true;

        /// <summary>
        /// FocusLine を描画するかどうかを表す値を設定または取得します
        /// </summary>
        [DefaultValue(true)]
        [Category("表示")]
        public bool DrawFocusLine
        {
            get
            {
                return this._DrawFocusLine;
            }
            set
            {
                this._DrawFocusLine = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 行を反転させて描画する
        /// </summary>
        [Category("表示")]
        [DefaultValue(true)]
        public bool DrawInvert
        {
            get
            {
                return this._DrawInvert;
            }
            set
            {
                this._DrawInvert = value;
                Invalidate();
            }
        }
        #endregion


        /// <summary>
        /// Paint時の無効領域を求めるためのリージョン。
        /// </summary>
        private IntPtr hInvalidRgn = System.IntPtr.Zero;
        /// <summary>
        /// WM_PAINT 時に更新リージョンを取得します。
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Before each WM_PAINT is handled, the window's update region is copied so IsNeedPaint
            // can skip cells outside it. The copy must be taken before the base handling, because
            // painting validates the region. Non-complex regions are dropped, since the clip
            // rectangle already describes them.
            if (m.Msg == 0xf) // WM_PAINT
            {
                Rectangle ClipRect = this.ClientRectangle;
                hInvalidRgn = UnsafeNativeMethods.CreateRectRgn(ClipRect.Left, ClipRect.Top, ClipRect.Right, ClipRect.Bottom);
                int result = UnsafeNativeMethods.GetUpdateRgn(this.Handle, hInvalidRgn, false);
                // リージョンが複雑な場合のみ保持して描画の判定に使用する
                if (result != 3) // COMPLEXREGION
                {
                    DeleteInvalidRegion();
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Invalidate 領域を求めるための Window　リージョンを開放します。
        /// </summary>
        private void DeleteInvalidRegion()
        {
            // Called after every OnPaint, so a region from one WM_PAINT is not reused by the next.
            UnsafeNativeMethods.DeleteObject(hInvalidRgn);
            hInvalidRgn = System.IntPtr.Zero;
        }
        #endregion

        /// <summary>
        /// 渡された矩形が描画の必要な領域に含まれているかを確認する
        /// </summary>
        /// <param name="ARect">対象矩形</param>
        /// <param name="clipRect">算出に使用するClipRect</param>
        /// <returns>true:含まれている false:含まれていない</returns>
        private bool IsNeedPaint(Rectangle ARect, Rectangle clipRect)
        {
            // A quick test against the clip rectangle first, then the finer test against the
            // captured update region when there is one.
            if (!clipRect.IntersectsWith(ARect)) //Windowsが動かした後のX枠内に書くべき領域が含まれているか。
            {
                return false;
            }

            if (hInvalidRgn != System.IntPtr.Zero)
            {
                UnsafeNativeMethods.RECT rc = new UnsafeNativeMethods.RECT(ARect);
                // リージョンに含まれているか。
                if (!UnsafeNativeMethods.RectInRegion(hInvalidRgn, ref rc))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Paintに必要な処理を行います
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {

            // LockCount keeps visible counts from being computed again for every geometry call
            // below. Both the lock and the region are released in finally.
            DebugPaintCnt = 0;
            LockCount(); //2回以上演算を行わないようするオペレータを行う
            try
            {
                #region Multi Select で違う色にする処理（描画準備）
                // The active list is prepared once before IsDrawInvert asks it about each cell.
                if (_MultiSelect)
                {
                    if (this.GridSelection == SSDrawGridSelection.Cell)
                    {
                        _SelectedCellList.PrepareCheckInvert();
                    }
                    else
                    {
                        _SelectedList.PrepareCheckInvert();
                    }
                }
                #endregion
                // Built first so that merged cells can be skipped in the cell loop and painted as
                // whole areas afterward.
                this.MakeConcatDispList();
                #region 表示上の動き
                Graphics g = e.Graphics;

                // The border uses base.ClientRectangle, the full client area including the scroll
                // bar strips.
                g.DrawRectangle(_BorderLine, base.ClientRectangle);
                //表示されている行列のみを取得
                int[] visibleCols = GetVisibleColArray(false);
                int[] visibleRows = GetVisibleRowArray(false);

                //画面上の一つずつの変数に置き換えて開放してやる
                int col, row;
                Point aPoint;
                Rectangle aRect = Rectangle.Empty;
                Rectangle aInnerRect;
                //表示されているだけの Col Row に対して
                for (int j = 0; j < visibleCols.Length; j++)
                {
                    //対象のCol位置の幅を求める
                    aRect.Width = ColWidths[visibleCols[j]];
                    // aRect moves column by column and row by row, adding up the widths and
                    // heights of the visible arrays. It matches GetCellRect without a call for
                    // each cell.
                    if (j > 0)
                    {
                        //一つ前の表示幅を加算(左位置の特定)
                        aRect.X += ColWidths[visibleCols[j - 1]];
                    }
                    else
                    {
                        //初期位置
                        aRect.X = 0;
                    }
                    for (int i = 0; i < visibleRows.Length; i++)
                    {
                        col = visibleCols[j]; //j番目の列位置
                        row = visibleRows[i]; //i番目の行位置
                        aPoint = new Point(col, row); //Col,Row位置をポイント構造体にセットしておく。

                        //対象のRow位置の高さを求める
                        if (i > 0)
                        {
                            //一つ上の高さを加算（上位置の特定）
                            aRect.Y += RowHeights[visibleRows[i - 1]];
                        }
                        else
                        {
                            aRect.Y = 0;
                        }

                        //表示幅は対象の位置の物を利用する
                        aRect.Height = RowHeights[visibleRows[i]];

                        if (!IsNeedPaint(aRect, e.ClipRectangle))
                        {
                            continue;
                        }

                        //矩形はセルいっぱいから外枠線幅分だけ小さくした内矩形を作る
                        aInnerRect = GetCellInnerRect(aRect);
                        {
                            // paintCell is concatKind == 0, so cells inside a visible merge are
                            // skipped here: no fill, no lines, no DrawCell.
                            int concatIndex;
                            int concatKind = GetConcatKind(aPoint, out concatIndex);
                            //Concatされたセルは後でまとめて描画する
                            this.DoPaintCell(g, aPoint, aPoint, aPoint, aPoint, aPoint, aRect, aInnerRect, concatKind == 0, true, true, false);
                        }


                    }
                }
                #region Concatの表示データ表示
                // Each visible merge is painted as one cell over its visible span. paintInvert is
                // false here, so merges are never drawn in selection colours.
                for (int i = 0; i < ConcatDispList.Count; i++)
                {
                    ConcatItem concatItem = (ConcatItem)ConcatDispList[i];
                    this.GetConcatCellInfo(concatItem, out aRect, out aInnerRect);
                    if (!IsNeedPaint(aRect, e.ClipRectangle))
                    {
                        continue;
                    }
                    this.DoPaintCell(g, concatItem.ConcatStart, concatItem.ConcatStart, concatItem.ConcatEnd, concatItem.DispStart, concatItem.DispEnd, aRect, aInnerRect, true, true, false, true);
                }
                #endregion

                //現在座標線を表示する処理
                if (this.ContainsFocus && this.IsVisibleCell(CurrentCell, false) && _DrawFocusLine)
                {

                    // The focus rectangle is inset by one pixel and drawn last, over fills and
                    // lines. It shows only while the grid contains focus.
                    Rectangle focusRect = GetCellRect(CurrentCell);
                    focusRect.Inflate(-1, -1);
                    g.DrawRectangle(_FocusLine, focusRect);

                }

                #endregion
            }
            catch (Exception ex)
            {
                // A paint error is shown in a message box. The finally block still raises the
                // Paint event and releases the lock and the region.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                base.OnPaint(e);
                UnLockCount();
                DeleteInvalidRegion();
            }
        }

        /// <summary>
        /// 1セルごとの描画処理を行います
        /// </summary>
        private void DoPaintCell(Graphics g, Point APoint, Point ConcatStart, Point ConcatEnd, Point AStartPoint, Point AEndPoint, Rectangle ARect, Rectangle AInnerRect, bool paintCell, bool paintLine, bool paintInvert, bool isConcatCell)
        {
            // SetDrawPanel handlers receive defaultDrawPanel and may replace it, or set it to null
            // to leave the cell unpainted. The colours are picked in priority order: alternating
            // or BackColor, then header colours, then selection colours.
            if (paintCell)
            {
                //セル描画対象を取得するためのイベントを発生させる。 
                SSDrawGridSetPanelEventArgs setPanelArg =
                   new SSDrawGridSetPanelEventArgs(APoint, this.defaultDrawPanel);
                OnSetDrawPanel(setPanelArg);
                SSDrawPanel useDraw = setPanelArg.UsePanel;
                if (useDraw != null)
                {
                    useDraw.ForeColor = this.ForeColor;
                    // Example: row 0, a header row by default, first gets AlternatingBackColor and
                    // then HeaderColor; row 1 gets BackColor.
                    if (APoint.Y % 2 == 0)
                    {
                        //交互色
                        useDraw.BackColor = _AlternatingBackColor;
                    }
                    else
                    {
                        //背景色
                        useDraw.BackColor = this.BackColor;
                    }
                    if (IsHeaderCell(APoint))
                    {
                        useDraw.BackColor = _HeaderColor;
                        useDraw.ForeColor = _HeaderForeColor;
                    }

                    //表示サイズを変更する
                    Size InnerSize = new Size(AInnerRect.Width, AInnerRect.Height);

                    // The size is assigned only when it differs, which avoids a resize of the
                    // shared panel for every cell of the same size.
                    if (useDraw.Size != InnerSize)
                    {
                        useDraw.Size = InnerSize;
                    }

                    //表示するテキストを与えるメッソド
                    OnSetDrawText(new SSDrawGridEventArgs(APoint));
                    if (IsDrawInvert(APoint))
                    {
                        if (paintInvert)
                        {
                            if (this.ContainsFocus)
                            {
                                useDraw.BackColor = _SelectionColor;
                                useDraw.ForeColor = _SelectionForeColor;
                            }
                            else
                            {
                                useDraw.BackColor = _InActiveSelectionColor;
                                useDraw.ForeColor = _InActiveSelectionForeColor;
                            }
                        }
                    }
                    //背景の変更
                    Brush bk = new SolidBrush(useDraw.BackColor);
                    // The fill covers the full cell rectangle. The panel then draws itself into
                    // the inner rectangle, leaving the line pixels to the border pens.
                    g.FillRectangle(bk, ARect);
                    bk.Dispose();

                    //表示を行う (CellPanelに対して行う場合)
                    useDraw.DrawControl(g, AInnerRect, true);
                    DebugPaintCnt++;
                }
            }


            #region 書式列作成（表示列に対して行う場合）

            if (paintLine)
            {
                //表線を表示する処理
                if (paintCell)
                {
                    SSPen aLeftPen;
                    SSPen aRightPen;
                    SSPen aTopPen;
                    SSPen aBottomPen;
                    // Header cells use header pens on every side, body cells use grid pens. A body
                    // cell shown right after the header rows or columns gets the header pen on its
                    // top or left edge.
                    if (IsHeaderCell(APoint))
                    {
                        aLeftPen = HeaderLine;
                        aRightPen = HeaderLine;
                        aTopPen = HeaderLineHorz;
                        aBottomPen = HeaderLineHorz;
                    }
                    else
                    {
                        aLeftPen = GridLine;
                        aRightPen = GridLine;
                        aTopPen = GridLineHorz;
                        aBottomPen = GridLineHorz;
                    }

                    // Maps the grid row to its screen position: a scrolled row r is shown at r -
                    // TopLeft.Y + FixedRows. Example: HeaderRows 1, FixedRows 1 and TopLeft.Y 7
                    // put row 7 at position 1, so its top line uses HeaderLineHorz.
                    int visiblePosY = AStartPoint.Y < _FixedRows ? AStartPoint.Y : AStartPoint.Y - this.TopLeft.Y + this.FixedRows;
                    if (_HeaderRows != 0 && visiblePosY == _HeaderRows)
                    {
                        aTopPen = HeaderLineHorz;
                    }
                    int visiblePosX = AStartPoint.X < _FixedCols ? AStartPoint.X : AStartPoint.X - this.TopLeft.X + this.FixedCols;
                    if (_HeaderCols != 0 && visiblePosX == _HeaderCols)
                    {
                        aLeftPen = HeaderLine;
                    }

                    // DrawLine handlers may still replace any pen. Lines are drawn on the
                    // rectangle's own edges, and each right or bottom edge lies on the next cell's
                    // left or top edge, so neighbours share those lines.
                    this.ChangeDrawLine(g, APoint, AStartPoint, ref aTopPen, ref aBottomPen, ref aLeftPen, ref aRightPen);
                    DoPaintLine(g, aLeftPen, ARect.Left, ARect.Top, ARect.Left, ARect.Bottom);
                    DoPaintLine(g, aRightPen, ARect.Right, ARect.Top, ARect.Right, ARect.Bottom);
                    DoPaintLine(g, aTopPen, ARect.Right, ARect.Top, ARect.Left, ARect.Top);
                    DoPaintLine(g, aBottomPen, ARect.Right, ARect.Bottom, ARect.Left, ARect.Bottom);
                }
            }
            #endregion

            if (paintLine)
            {
                if (paintCell)
                {
                    // DrawCell is raised last with the Graphics, so handlers draw over fill,
                    // content and lines.
                    this.OnDrawCell(new SSDrawGridDrawCellEventArgs(g, ARect, APoint, isConcatCell, ConcatStart, ConcatEnd, AStartPoint, AEndPoint));
                }
            }
        }

        /// <summary>
        /// グリッド線を書く処理を呼びたした所で書くペンの位置を変更します。
        /// </summary>
        /// <param name="g">真線用の Graphics オブジェクト</param>
        /// <param name="cellPos">この処理を行う時点でグリッド線を引く対象のセルの位置</param>
        /// <param name="dispStartPos">画面表示全体の中で対象の位置</param>
        /// <param name="topPen">引こうとしているグリッド線</param>
        /// <param name="bottomPen">引こうとしているグリッド線</param>
        /// <param name="leftPen">引こうとしているグリッド線</param>
        /// <param name="rightPen">引こうとしているグリッド線</param>
        private void ChangeDrawLine(Graphics g, Point cellPos, Point dispStartPos, ref SSPen topPen, ref SSPen bottomPen, ref SSPen leftPen, ref SSPen rightPen)
        {
            // A cell's top edge is its upper neighbour's bottom edge. DrawLine is raised for the
            // cell above, or for row FixedRows - 1 when this is the first scrolled row, and that
            // cell's BottomPen replaces topPen. The left edge works the same with RightPen.
            if (dispStartPos.Y > 0)
            {
                int d = dispStartPos.Y == this.TopLeft.Y ? this.FixedRows - 1 : dispStartPos.Y - 1;
                Point aPoint = new Point(dispStartPos.X, d);
                SSDrawGridDrawLineEventArgs drawLineArgs = new SSDrawGridDrawLineEventArgs(aPoint, null, null);
                OnDrawLine(drawLineArgs);
                if (drawLineArgs.BottomPen != null)
                {
                    topPen = drawLineArgs.BottomPen;
                }
            }
            if (dispStartPos.X > 0)
            {
                int s = dispStartPos.X == this.TopLeft.X ? this.FixedCols - 1 : dispStartPos.X - 1;
                Point aPoint = new Point(s, dispStartPos.Y);
                SSDrawGridDrawLineEventArgs drawLineArgs = new SSDrawGridDrawLineEventArgs(aPoint, null, null);
                OnDrawLine(drawLineArgs);
                if (drawLineArgs.RightPen != null)
                {
                    leftPen = drawLineArgs.RightPen;
                }
            }

            {
                // The cell's own DrawLine answer sets its bottom and right pens. One answer per
                // cell thus draws a line the same way from both sides.
                SSDrawGridDrawLineEventArgs drawLineArgs = new SSDrawGridDrawLineEventArgs(cellPos, null, null);
                OnDrawLine(drawLineArgs);
                if (drawLineArgs.BottomPen != null)
                {
                    bottomPen = drawLineArgs.BottomPen;
                }
                if (drawLineArgs.RightPen != null)
                {
                    rightPen = drawLineArgs.RightPen;
                }
            }
        }
        /// <summary>
        /// グリッド線を書く
        /// </summary>
        /// <param name="g">真線用の Graphics オブジェクト</param>
        /// <param name="aPen">ペンのスタイル</param>
        /// <param name="x1">始点X座標</param>
        /// <param name="y1">始点Y座標</param>
        /// <param name="x2">終点X座標</param>
        /// <param name="y2">終点Y座標</param>
        private void DoPaintLine(Graphics g, SSPen aPen, int x1, int y1, int x2, int y2)
        {
            // Zero-width pens and SSPenStyle.None draw nothing. GetPen builds a drawing Pen for
            // the client rectangle, which is disposed right after the line.
            if (aPen.Width > 0 && aPen.Style != SSPenStyle.None)
            {
                Pen aDrawPen = aPen.GetPen(base.ClientRectangle);
                {

                    g.DrawLine(aDrawPen, x1, y1, x2, y2);
                }
                aDrawPen.Dispose();
            }
        }

        /// <summary>
        /// セルを反転させて表示させるかどうかを判断します。
        /// </summary>
        /// <param name="cellPos">セルの位置</param>
        /// <returns>反転するかどうか</returns>
        private bool IsDrawInvert(Point cellPos)
        {
            // Inversion shows only in read-only mode and never on header cells. Without
            // MultiSelect it marks the current cell, row or column according to GridSelection.
            // With MultiSelect it asks the matching list.
            if (!_DrawInvert)
            {
                return false;
            }
            if (!_ReadOnly)
            {
                return false;
            }
            if (IsHeaderCell(cellPos))
            {
                return false;
            }
            bool bRtnVal = false;
            if (this._GridSelection == SSDrawGridSelection.Cell)
            {
                if (!this._MultiSelect)
                {
                    bRtnVal = cellPos == this._CurrentCell;
                }
                else
                {
                    bRtnVal = this._SelectedCellList.IsInvert(cellPos);
                }

            }
            else if (this._GridSelection == SSDrawGridSelection.Row)
            {
                if (!this._MultiSelect)
                {
                    bRtnVal = cellPos.Y == this._CurrentCell.Y;
                }
                else
                {
                    bRtnVal = this._SelectedList.IsInvert(cellPos.Y);
                }
            }
            else if (this._GridSelection == SSDrawGridSelection.Col)
            {
                if (!this._MultiSelect)
                {
                    bRtnVal = cellPos.X == this._CurrentCell.X;
                }
                else
                {
                    bRtnVal = this._SelectedList.IsInvert(cellPos.X);
                }
            }
            return bRtnVal;
        }

        /// <summary>
        /// 指定したセルの領域を更新するために対象領域を追加します。
        /// </summary>
        /// <param name="drawPoint">描画を期待されている点（クライアント領域）</param>
        internal void CellInvalidate(Point drawPoint)
        {
            // Repaints one cell, or the whole row or column when Row or Col selection is drawn
            // inverted in read-only mode, because the highlight spans that line. Inflate by 0
            // leaves the rectangle unchanged.
            if (_GridSelection == SSDrawGridSelection.Cell || !this._DrawInvert || !ReadOnly)
            {
                this.Invalidate(Rectangle.Inflate(GetCellRect(drawPoint), 0, 0));
            }
            else if (_GridSelection == SSDrawGridSelection.Row)
            {
                this.Invalidate(Rectangle.Inflate(GetRowRect(drawPoint.Y), 0, 0));
            }
            else if (_GridSelection == SSDrawGridSelection.Col)
            {
                this.Invalidate(Rectangle.Inflate(GetColRect(drawPoint.X), 0, 0));
            }

        }

        #region イベント：SetDrawPanel、SetDrawText
        /// <summary>
        /// SetDrawPanelイベントを発生させます。
        /// </summary>
        /// <param name="e">パネル指定用のイベントに対する情報</param>
        public event SSDrawGridSetPanelHandler SetDrawPanel;

        /// <summary>
        /// Also raised from HitTest and GetDrawPanel, so handlers should give the same panel for a
        /// cell each time.
        /// </summary>
        protected virtual void OnSetDrawPanel(SSDrawGridSetPanelEventArgs e)
        {
            if (SetDrawPanel != null && IsRaiseSetDrawEvent(e.CellPos))
            {
                SetDrawPanel(this, e);
            }
        }
        /// <summary>
        /// Returns true in this class. A derived grid can return false to hold back the per-cell
        /// SetDrawPanel, SetDrawText and SetToolTipText events.
        /// </summary>
        internal virtual bool IsRaiseSetDrawEvent(Point cellPos)
        {
            return true;
        }
        public event SSDrawGridHandler SetDrawText;
        /// <summary>
        /// SetDrawTextイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに対する情報</param>
        protected virtual void OnSetDrawText(SSDrawGridEventArgs e)
        {
            if (SetDrawText != null && IsRaiseSetDrawEvent(e.CellPos))
            {
                SetDrawText(this, e);
            }
        }
        #endregion
        #region " イベント：DrawLine"
        /// <summary>
        /// DrawLine イベントを発生させます
        /// </summary>
        /// <param name="e">イベントデータ</param>
        public event SSDrawGridDrawLineHandler DrawLine;
        /// <summary>
        /// Raised up to three times for each painted cell by ChangeDrawLine. Handlers set BottomPen
        /// and RightPen for the cell in the args, and null keeps the default pen.
        /// </summary>
        protected virtual void OnDrawLine(SSDrawGridDrawLineEventArgs e)
        {
            if (DrawLine != null)
            {
                DrawLine(this, e);
            }
        }
        #endregion

        #region " イベント：DrawCell"
        /// <summary>
        /// DrawCell イベントを発生させます
        /// </summary>
        /// <param name="e">イベントデータ</param>
        public event SSDrawGridDrawCellHandler DrawCell;
        protected virtual void OnDrawCell(SSDrawGridDrawCellEventArgs e)
        {
            if (DrawCell != null)
            {
                DrawCell(this, e);
            }
        }
        #endregion
        #region メソッド：ソートマークの描画
        /// <summary>
        /// ソートマーク(▼)を描画します。
        /// </summary>
        /// <param name="g">描画に使用するグラフィックス情報</param>
        /// <param name="drawPos">描画場所を示すセルの位置</param>
        /// <param name="sortDirection">ソート方向</param>
        public void DrawSortMark(Graphics g, Point drawPos, SSDrawGridSortDirection sortDirection)
        {
            // The mark is drawn in SortMarkColor on HeaderColor.
            DrawSortMark(g, drawPos, this.HeaderColor, _sortMarkColor, sortDirection);
        }
        private Color _sortMarkColor = System.Drawing.Color.Blue;
        /// <summary>
        /// ソート時に描画するソートマーク(▲/▼)の色を取得または設定します
        /// </summary>
        [DefaultValue(typeof(Color), "Blue")]
        [Browsable(true)]
        [Description("ソート時に描画するソートマーク(▲/▼)の色を指定します。")]
        public Color SortMarkColor
        {
            get
            {
                return _sortMarkColor;
            }
            set
            {
                // Repaints only when the colour really changes.
                if (_sortMarkColor != value)
                {
                    _sortMarkColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// ソートマーク(▼)を指定した色で描画します
        /// </summary>
        /// <param name="g">描画に使用するグラフィックス情報</param>
        /// <param name="drawPos">描画場所を示すセルの位置</param>
        /// <param name="backColor">描画する背景色</param>
        /// <param name="foreColor">描画する文字色</param>
        /// <param name="sortDirection">ソート方向</param>
        public void DrawSortMark(Graphics g, Point drawPos, Color backColor, Color foreColor, SSDrawGridSortDirection sortDirection)
        {
            // Cells off screen are skipped, so handlers may call this for every header cell.
            if (!IsVisibleCell(drawPos, false))
            {
                return;
            }


            Rectangle r = GetCellInnerRect(drawPos);
            DrawSortMark(g, r, backColor, foreColor, sortDirection);
        }
        /// <summary>
        /// ソートマークを描画します(Concatしているセルに対して)
        /// </summary>
        /// <param name="g">描画に使用するグラフィックス情報</param>
        /// <param name="drawStartPos">ソートマークを描画する上部の開始セル位置</param>
        /// <param name="drawEndPos">ソートマークを描画する上部の終了セル位置</param>
        /// <param name="backColor">描画する背景色</param>
        /// <param name="foreColor">描画する文字色</param>
        /// <param name="sortDirection">ソート方向</param>
        public void DrawSortMark(Graphics g, Point drawStartPos, Point drawEndPos, Color backColor, Color foreColor, SSDrawGridSortDirection sortDirection)
        {
            // For merged headers, the mark goes at the right end of the rectangle from the first
            // to the last visible cell of the range. If none is visible, nothing is drawn.
            List<Point> points = GetDrawSortCellPoints(drawStartPos, drawEndPos);

            if (points.Count == 0)
            {
                return;
            }
            Rectangle startRect = GetCellInnerRect(points[0]);
            Rectangle endRect = GetCellInnerRect(points[points.Count - 1]);
            Rectangle r = new Rectangle(startRect.X, startRect.Y, endRect.Right - startRect.Left, endRect.Bottom - startRect.Top);
            DrawSortMark(g, r, backColor, foreColor, sortDirection);
        }

        /// <summary>
        /// ソートマークを描画するセルの位置を取得します
        /// </summary>
        /// <param name="drawStartPoint">ソートマークを描画する上部の開始セル位置</param>
        /// <param name="drawEndPoint">ソートマークを描画する上部の終了セル位置</param>
        /// <returns>計算された位置のリスト</returns>
        private List<Point> GetDrawSortCellPoints(Point drawStartPoint, Point drawEndPoint)
        {
            // Walks column by column, so the last point is the bottom-right visible cell of the
            // range.
            List<Point> points = new List<Point>();
            for (int x = drawStartPoint.X; x <= drawEndPoint.X; x++)
            {
                for (int y = drawStartPoint.Y; y <= drawEndPoint.Y; y++)
                {
                    Point p = new Point(x, y);

                    if (IsVisibleCell(p, false))
                    {
                        points.Add(p);
                    }
                }
            }
            return points;
        }

        /// <summary>
        /// ソートマークを描画します
        /// </summary>
        /// <param name="g">描画に使用するグラフィックス情報</param>
        /// <param name="drawRect">描画領域を示す矩形情報</param>
        /// <param name="backColor">描画する背景色</param>
        /// <param name="foreColor">描画する文字色</param>
        /// <param name="sortDirection">ソート方向</param>
        private void DrawSortMark(Graphics g, Rectangle drawRect, Color backColor, Color foreColor, SSDrawGridSortDirection sortDirection)
        {
            // Clips to the cell, fills a 15 px strip at its right edge with backColor and draws
            // the triangle in a 7-point font about centred vertically. The clip is reset
            // afterwards.
            string sortMark;
            if (sortDirection == SSDrawGridSortDirection.Down)
            {
                sortMark = "▼";
            }
            else
            {
                sortMark = "▲";
            }
            //描画領域を限定
            Rectangle r = drawRect;
            g.SetClip(r);

            r.X = r.Right - 15;
            r.Y = r.Top;
            r.Height = r.Height;
            r.Width = 15;
            Brush aBackBrush = new SolidBrush(backColor);
            Brush aForeBrush = new SolidBrush(foreColor);

            g.FillRectangle(aBackBrush, r);
            g.DrawString(sortMark, new Font(this.Font.FontFamily.Name, 7), aForeBrush, r.X, r.Y + (r.Height / 2) - 4);
            aBackBrush.Dispose();
            aForeBrush.Dispose();

            //描画領域を解除
            g.ResetClip();
        }
        #endregion

        #region メソッド：内部で利用しているコントロールに対してPrintControlを行う。
        /// <summary>
        /// 指定コントロールを座標(drawRect)を指定して描画(印刷)を行います。
        /// </summary>
        /// <param name="g">描画(印刷)先</param>
        /// <param name="drawRect">指定コントロールの座標</param>
        /// <param name="drawBackground">背景を印刷するかどうかを示す値</param>
        public void DrawControl(Graphics g, Rectangle drawRect, bool drawBackground)
        {
            SSIDrawControlUtils.DrawControlForGrid(this, g, drawRect, drawBackground);
        }

        /// <summary>
        /// グリッドのOnPaintを呼び出します
        /// </summary>
        public void PerformPaint(PaintEventArgs e)
        {
            // Lets outside code, such as the DrawControl helper, run the grid's own painting with
            // a Graphics of its choice.
            this.OnPaint(e);
        }

        /// <summary>
        /// グリッドのOnPaintBackGroundを呼び出します
        /// </summary>
        public void PerformPaintBackGround(PaintEventArgs e)
        {
            this.OnPaintBackground(e);
        }

        /// <summary>
        /// 指定したセルにあるコントロールを取得します。
        /// </summary>
        /// <param name="cellPos">取得したいセルの位置</param>
        /// <returns>取得したコントロール</returns>
        public SSDrawPanel GetDrawPanel(Point cellPos)
        {
            // No default panel is offered here, so without a SetDrawPanel handler the result is
            // null. Covered cells of a merge and any exception also give null. Otherwise
            // SetDrawText runs too, so the panel holds what painting would show.
            SSDrawGridSetPanelEventArgs setPanelArg = new SSDrawGridSetPanelEventArgs(cellPos, null);

            try
            {
                if (IsConcatedCell(cellPos))
                {
                    return null;
                }
                OnSetDrawPanel(setPanelArg);
                OnSetDrawText(new SSDrawGridEventArgs(cellPos));

                return setPanelArg.UsePanel;
            }
            catch
            {
                return null;
            }
        }

        #endregion
        #region スクロール

        /// <summary>
        /// ウィンドウのスクロールによって描画を行うかどうかを示します。
        /// </summary>
        private bool FScrollWindow = false;

        /// <summary>
        /// グリッドをスクロールするための処理。
        /// </summary>
        private void DoScrollGrid(Point newTopLeft, Point oldTopLeft)
        {

            // Repaints after a TopLeft change. Everything is invalidated unless FScrollWindow is
            // set (scroll bar, wheel and arrow-key moves). A move along one axis moves the pixels,
            // and a diagonal move repaints everything.
            if (!this.Visible)
            {
                return;
            }
            if (newTopLeft == oldTopLeft)
            {
                return;
            }
            if (!FScrollWindow)
            {
                this.Invalidate();
                return;
            }
            if (newTopLeft.X == oldTopLeft.X && newTopLeft.Y != oldTopLeft.Y)
            {
                DoScrollGridVertical(newTopLeft, oldTopLeft);
            }
            else if (newTopLeft.X != oldTopLeft.X && newTopLeft.Y == oldTopLeft.Y)
            {
                DoScrollGridHorizonal(newTopLeft, oldTopLeft);
            }
            else
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// グリットを縦方向同時スクロールするための処理。
        /// </summary>
        private void DoScrollGridVertical(Point newTopLeft, Point oldTopLeft)
        {
            // In Col selection mode, pending invalidation of the whole client area is first
            // cleared with ValidateRect.
            if (this.GridSelection == SSDrawGridSelection.Col)
            {
                UnsafeNativeMethods.RECT aRect = new UnsafeNativeMethods.RECT(this.ClientRectangle);
                UnsafeNativeMethods.ValidateRect(this.Handle, ref aRect);
            }
            // The pixel distance is the sum of the heights of the rows between the old and new
            // top. Example: a top moving from 3 to 5 with 22 px rows gives 44, and scrollVal -44
            // moves the content up.
            int MinTopLeft = Math.Min(newTopLeft.Y, oldTopLeft.Y);
            int MaxTopLeft = Math.Max(newTopLeft.Y, oldTopLeft.Y);
            int scrollValue = 0;
            for (int i = MinTopLeft; i < MaxTopLeft; i++)
            {
                scrollValue += RowHeights[i];
            }
            int scrollVal = newTopLeft.Y < oldTopLeft.Y ? scrollValue : -scrollValue;
            Rectangle rect = this.ClientRectangle;
            // The moved area starts one pixel below the fixed rows and reaches the bottom, so the
            // fixed rows and their bottom line stay in place.
            int FixedCount = (FixedRows <= _RowCount ? FixedRows : _RowCount);
            for (int i = 0; i < FixedCount; i++)
            {
                rect.Y += RowHeights[i];
            }

            //ここから下はゴミが残る。
            rect.Y += 1;
            rect.Height -= rect.Y;
            // If the distance is smaller than the area, the remaining pixels are moved and only
            // the uncovered strip is repainted. Otherwise everything is repainted.
            if (scrollValue < rect.Height)
            {
                ScrollGridVertical(rect, scrollVal);
                PaintAfterScroll(rect, scrollVal, true);
            }
            else
            {
                this.Invalidate();
            }

        }

        /// <summary>
        /// スクロールを行われた際の通知されます。
        /// </summary>
        /// <param name="scrollRect">スクロールの影響を受けるクライアントの領域</param>
        /// <param name="scrollValue">縦方向に行われたスクロール量(ピクセル数)</param>
        internal virtual void ScrollGridVertical(Rectangle scrollRect, int scrollValue)
        {
            // Internal, overridable step for the vertical pixel move; the base version calls
            // ScrollGrid.
            ScrollGrid(scrollRect, scrollValue, true);
        }
        /// <summary>
        /// グリットを横方向同時スクロールするための処理。
        /// </summary>
        private void DoScrollGridHorizonal(Point newTopLeft, Point oldTopLeft)
        {
            // Columns version of DoScrollGridVertical: Row selection clears pending invalidation,
            // the distance sums column widths, and the moved area starts right of the fixed
            // columns.
            if (this.GridSelection == SSDrawGridSelection.Row)
            {
                UnsafeNativeMethods.RECT aRect = new UnsafeNativeMethods.RECT(this.ClientRectangle);
                UnsafeNativeMethods.ValidateRect(this.Handle, ref aRect);
            }
            int MinTopLeft = Math.Min(newTopLeft.X, oldTopLeft.X);
            int MaxTopLeft = Math.Max(newTopLeft.X, oldTopLeft.X);
            int scrollValue = 0;
            for (int i = MinTopLeft; i < MaxTopLeft; i++)
            {
                scrollValue += ColWidths[i];
            }

            int scrollVal = newTopLeft.X < oldTopLeft.X ? scrollValue : -scrollValue;
            Rectangle rect = this.ClientRectangle;
            int FixedCount = (FixedCols <= _ColCount ? FixedCols : _ColCount);
            for (int i = 0; i < FixedCount; i++)
            {
                rect.X += ColWidths[i];
            }
            rect.X += 1;
            rect.Width -= rect.X;
            if (scrollValue < rect.Width)
            {
                ScrollGridHorizonal(rect, scrollVal);
                PaintAfterScroll(rect, scrollVal, false);
            }
            else
            {
                this.Invalidate();
            }

        }

        /// <summary>
        /// スクロールを行われた際の通知されます。
        /// </summary>
        /// <param name="scrollRect">スクロールの影響を受けるクライアントの領域</param>
        /// <param name="scrollValue">横方向に行われたスクロール量(ピクセル数)</param>
        internal virtual void ScrollGridHorizonal(Rectangle scrollRect, int scrollValue)
        {
            ScrollGrid(scrollRect, scrollValue, false);
        }

        internal void ScrollGrid(Rectangle scrollRect, int scrollValue, bool isVertical)
        {
            // Moves the pixels of scrollRect by scrollValue along one axis through ScrollWindowEx
            // with SW_INVALIDATE, so the uncovered strip is invalidated. clipRect1 describes that
            // strip on the side the content moved away from.
            UnsafeNativeMethods.RECT rect = new UnsafeNativeMethods.RECT(scrollRect);
            Rectangle clipRect1;
            UnsafeNativeMethods.RECT clipRect;
            if (isVertical)
            {
                if (scrollValue > 0)
                {
                    clipRect1 = new Rectangle(scrollRect.X, scrollRect.Y, scrollRect.Width, scrollValue - 1);
                }
                else
                {
                    clipRect1 = new Rectangle(scrollRect.X, scrollRect.Bottom + scrollValue + 1, scrollRect.Width, -scrollValue - 1);
                }
            }
            else
            {
                if (scrollValue > 0)
                {
                    clipRect1 = new Rectangle(scrollRect.X, scrollRect.Y, scrollValue, scrollRect.Height - 1);
                }
                else
                {
                    clipRect1 = new Rectangle(scrollRect.Right + scrollValue + 1, scrollRect.Y, -scrollValue - 1, scrollRect.Height);
                }
            }
            clipRect = new UnsafeNativeMethods.RECT(clipRect1);
            int dx = isVertical ? 0 : scrollValue;
            int dy = isVertical ? scrollValue : 0;
            UnsafeNativeMethods.ScrollWindowEx(this.Handle, dx, dy, ref rect, ref rect, System.IntPtr.Zero, ref clipRect, 2); // SW_INVALIDATE
        }

        /// <summary>
        /// スクロールを行われた後に各インスタンスに応じた描画処理を行います。
        /// </summary>
        /// <param name="scrollRect">スクロールの影響を受けるクライアントの領域</param>
        /// <param name="scrollValue">スクロールを行われた量</param>
        /// <param name="IsVertical">縦方向にスクロールを行われたのか</param>
        internal virtual void PaintAfterScroll(Rectangle scrollRect, int scrollValue, bool IsVertical)
        {
            // A merge is painted as one rectangle, so every merge touching the edge lines listed
            // by GetPaintConcatCellList has all its cells invalidated. Update then paints them and
            // the uncovered strip at once.
            if (this.ConcatList != null)
            {
                System.Collections.ArrayList paintList = GetPaintConcatCellList(IsVertical);
                for (int i = 0; i < this.ConcatList.Count; i++)
                {
                    Rectangle rect = this.ConcatList[i];
                    if (IsPaintConcatCellAfterScroll(rect, paintList, IsVertical))
                    {
                        for (int x = rect.Left; x <= rect.Right; x++)
                        {
                            for (int y = rect.Top; y <= rect.Bottom; y++)
                            {
                                this.Invalidate(GetCellRect(new Point(x, y)));
                            }
                        }
                    }

                }
            }
            this.Update();
        }

        /// <summary>
        /// 指定軸に対して、現在のスクロールによって影響を受けるセル位置のリストを取得します
        /// </summary>
        /// <param name="IsVertical">縦方向にスクロールを行われたのか</param>
        /// <returns>指定軸の影響を受けるセル位置のリスト</returns>
        private System.Collections.ArrayList GetPaintConcatCellList(bool IsVertical)
        {
            // Vertically: the first scrolled row and the last visible row. Horizontally: the last
            // fixed column, the first scrolled column and the last visible column.
            System.Collections.ArrayList retVal = new System.Collections.ArrayList();
            if (IsVertical)
            {
                int[] array = GetVisibleRowArray(true);
                if (array.Length > _FixedRows)
                {
                    retVal.Add(array[FixedRows]);
                }
                if (array.Length > 0)
                {
                    retVal.Add(array[array.Length - 1]);
                }
            }
            else
            {
                retVal.Add(_FixedCols - 1);
                int[] array = GetVisibleColArray(true);
                if (array.Length > _FixedCols)
                {
                    retVal.Add(array[FixedCols]);
                }
                if (array.Length > 0)
                {
                    retVal.Add(array[array.Length - 1]);
                }
            }

            return retVal;
        }

        /// <summary>
        /// スクロールを行ったあとに再描画する必要があるCNCATされたセルかどうかを判定します。
        /// </summary>
        /// <param name="rect">判定するCONCATセル</param>
        /// <param name="paintList">現在スクロールによって影響を受けるセル位置のリスト</param>
        /// <param name="IsVertical">縦方向にスクロールを行われたのか</param>
        /// <returns>スクロールを行ったあとに再描画する必要があるCNCATされたセルかどうか</returns>
        private bool IsPaintConcatCellAfterScroll(Rectangle rect, System.Collections.ArrayList paintList, bool IsVertical)
        {
            // True when the merge's row span (vertical) or column span (horizontal) includes any
            // listed index.
            for (int i = 0; i < paintList.Count; i++)
            {
                int p = (int)paintList[i];
                if (IsVertical)
                {
                    if (rect.Top <= p && p <= rect.Bottom)
                    {
                        return true;
                    }
                }
                else
                {
                    if (rect.Left <= p && p <= rect.Right)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region メソッド：操作可能な最大矩形を自身で算出

        /// <summary>
        /// 現在表示されているクライアント領域を算出
        /// </summary>
        public Size ClientSize
        {
            // Hides Control.ClientSize: the grid's usable area without its scroll bars while they
            // are shown. Code holding the grid as a plain Control still gets the base size.
            get
            {
                int width;
                int height;

                width = base.ClientSize.Width;
                if (vScrollBarGrid.Visible)
                {
                    width -= vScrollBarGrid.Width;
                }
                height = base.ClientSize.Height;
                if (hScrollBarGrid.Visible)
                {
                    height -= hScrollBarGrid.Height;
                }
                return new Size(width, height);
            }
        }

        /// <summary>
        /// 動ける矩形範囲..
        /// </summary>
        public Rectangle ClientRectangle
        {
            get
            {
                Size aSize = ClientSize;
                return new Rectangle(0, 0, aSize.Width, aSize.Height);
            }
        }

        /// <summary>
        /// 表のうち、スクロールできる範囲の矩形を取得
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle ScrollingRectangle
        {
            get
            {
                // The area right of the fixed columns and below the fixed rows. Example: client
                // 400x300 with one fixed 120 px column and one fixed 22 px row gives (120, 22,
                // 280, 278).
                Size aSize = ClientSize;
                int width = 0;
                for (int i = 0, Count = (FixedCols <= _ColCount ? FixedCols : _ColCount); i < Count; i++)
                {
                    width += ColWidths[i];
                }
                int height = 0;
                for (int i = 0, Count = (FixedRows <= _RowCount ? FixedRows : _RowCount); i < Count; i++)
                {
                    height += RowHeights[i];
                }
                return new Rectangle(width, height, aSize.Width - width, aSize.Height - height);
            }
        }
        #endregion


        /// <summary>
        /// グリッドの座標を取得する
        /// </summary>
        /// <param name="cellPosition">セルの位置</param>
        /// <returns></returns>
        public Rectangle GetCellRect(Point cellPosition)
        {
            // A cell off screen gets a rectangle at (-100,-100) with its real size, which callers
            // such as BoundsInputPanel use only for size.
            LockCount();
            try
            {
                if (!IsVisibleCell(cellPosition, false))
                {
                    return new Rectangle(-100, -100, ColWidths[cellPosition.X], RowHeights[cellPosition.Y]);
                }

                // On screen, X is the sum of the widths of the visible columns before the cell, in
                // the same order OnPaint uses. Example: a fixed 120 px column 0 with TopLeft.X 4
                // puts column 5 at 120 plus the width of column 4.
                int X = 0;
                int[] visibleCols = GetVisibleColArray(false);
                for (int i = 0; i < visibleCols.Length; i++)
                {
                    if (visibleCols[i] == cellPosition.X)
                    {
                        break;
                    }
                    X += ColWidths[visibleCols[i]];
                }
                int Y = 0;
                int[] visibleRows = GetVisibleRowArray(false);
                for (int j = 0; j < visibleRows.Length; j++)
                {
                    if (visibleRows[j] == cellPosition.Y)
                    {
                        break;
                    }
                    Y += RowHeights[visibleRows[j]];
                }

                return new Rectangle(X, Y, ColWidths[cellPosition.X], RowHeights[cellPosition.Y]);
            }
            finally
            {
                UnLockCount();
            }
        }
        /// <summary>
        /// グリッドのCellRect を取得する
        /// </summary>
        /// <param name="CellPosition"></param>
        /// <returns></returns>
        public Rectangle GetCellInnerRect(Point CellPosition)
        {
            Rectangle r = GetCellRect(CellPosition);
            return GetCellInnerRect(r);
        }

        /// <summary>
        /// グリッドのCellRect を取得する
        /// </summary>
        /// <param name="r">外形の矩形</param>
        /// <returns></returns>
        private Rectangle GetCellInnerRect(Rectangle r)
        {
            // The inner area starts one pixel in and shrinks by half the line width plus one.
            // Example: with line width 1, a 120x22 cell at (0,0) gives 119x21 at (1,1).
            r.X += 1;
            r.Y += 1;
            //外枠線幅分小さくする
            r.Width -= _GridLine.Width / 2 + 1;
            r.Height -= _GridLineHorz.Width / 2 + 1;
            return r;
        }

        /// <summary>
        /// 列のセル座標（２次元配列）を返す
        /// </summary>
        /// <param name="col">セルの列位置</param>
        public Rectangle GetColRect(int col)
        {
            // Same X sum as GetCellRect, over the full client height, for repainting a whole
            // column.
            LockCount();
            try
            {
                int X = 0;
                int[] visibleCols = GetVisibleColArray(false);
                for (int i = 0; i < visibleCols.Length; i++)
                {
                    if (visibleCols[i] == col)
                    {
                        break;
                    }
                    X += ColWidths[visibleCols[i]];
                }
                return new Rectangle(X, 0, ColWidths[col], this.ClientSize.Height);

            }
            finally
            {
                UnLockCount();
            }
        }
        /// <summary>
        /// 行のセルの位置(2次元配列)を返す
        /// </summary>
        /// <param name="row">セルの行位置</param>
        public Rectangle GetRowRect(int row)
        {
            // Same Y sum as GetCellRect, over the full client width, for repainting a whole row.
            LockCount();
            try
            {
                int Y = 0;
                int[] visibleRows = GetVisibleRowArray(false);
                for (int i = 0; i < visibleRows.Length; i++)
                {
                    if (visibleRows[i] == row)
                    {
                        break;
                    }
                    Y += RowHeights[visibleRows[i]];
                }
                return new Rectangle(0, Y, this.ClientSize.Width, RowHeights[row]);
            }
            finally
            {
                UnLockCount();
            }
        }


        internal int GetVisibleHeaderRowHeights()
        {
            return GetVisibleRowHeights(HeaderRows - 1);
        }

        internal int GetVisibleHeaderColWidths()
        {
            return GetVisibleColWidths(HeaderCols - 1);
        }

        internal int GetVisibleRowHeights(int rowIndex)
        {
            // Sums the heights of rows 0..rowIndex that are on screen in column TopLeft.X.
            // GetVisibleHeaderRowHeights uses it for the header band height.
            int aHeight = 0;
            for (int i = 0; i <= rowIndex; i++)
            {
                Point aPoint = new Point(TopLeft.X, i);
                if (!IsVisibleCell(aPoint, false))
                {
                    continue;
                }
                aHeight += RowHeights[i];
            }
            return aHeight;
        }

        internal int GetVisibleColWidths(int colIndex)
        {
            int aWidth = 0;
            for (int i = 0; i <= colIndex; i++)
            {
                Point aPoint = new Point(i, TopLeft.Y);
                if (!IsVisibleCell(aPoint, false))
                {
                    continue;
                }
                aWidth += ColWidths[i];
            }
            return aWidth;
        }

        internal int[] GetVisibleColArray(bool isInner)
        {
            // Column indices in screen order: all fixed columns, then VisibleColCount - FixedCols
            // scrolled columns (inner) or the outer count from TopLeft.X. Example: FixedCols 1,
            // TopLeft.X 4 and 3 visible columns give [0, 4, 5].
            System.Collections.ArrayList aRtn = new System.Collections.ArrayList();
            for (int i = 0, Count = (FixedCols <= _ColCount ? FixedCols : _ColCount); i < Count; i++)
            {
                aRtn.Add(i);
            }
            int aCount;
            if (isInner)
            {
                aCount = VisibleColCount - FixedCols;
            }
            else
            {
                aCount = VisibleColCountOuter - FixedCols;
            }
            for (int i = 0; i < aCount; i++)
            {
                aRtn.Add(i + _TopLeft.X);
            }
            return (int[])aRtn.ToArray(typeof(int));
        }

        internal int[] GetVisibleRowArray(bool isInner)
        {
            // Rows version: fixed rows first, then rows from TopLeft.Y up to the inner or outer
            // visible count.
            System.Collections.ArrayList aRtn = new System.Collections.ArrayList();
            for (int i = 0, Count = (FixedRows <= _RowCount ? FixedRows : _RowCount); i < Count; i++)
            {
                aRtn.Add(i);
            }
            int aCount;
            if (isInner)
            {
                aCount = VisibleRowCount - FixedRows;
            }
            else
            {
                aCount = VisibleRowCountOuter - FixedRows;
            }
            for (int i = 0; i < aCount; i++)
            {
                aRtn.Add(i + _TopLeft.Y);
            }
            return (int[])aRtn.ToArray(typeof(int));
        }

        /// <summary>
        /// 位置がグリッドの範囲内かどうかを判定します
        /// </summary>
        /// <param name="aPoint">判定したい位置</param>
        /// <returns>範囲内であれば true</returns>
        protected virtual bool IsInvalidCell(Point aPoint)
        {
            // True when the point lies inside the grid. Rectangle.Contains excludes Right and
            // Bottom, so 0 <= X < ColCount and 0 <= Y < RowCount.
            Rectangle range = new Rectangle(0, 0, _ColCount, _RowCount);
            return range.Contains(aPoint);
        }

        /// <summary>
        /// TopLeftのポイントに対して適合させる
        /// </summary>
        /// <param name="aPoint">TopLeftのポイント</param>
        /// <returns>入っていた場合はtrue</returns>
        protected virtual bool IsInvalidTopLeft(Point aPoint)
        {
            //結局、適合させたい
            int maxHScrollValue = hScrollBarGrid.Maximum - hScrollBarGrid.LargeChange + 1;
            // True when the point lies between (FixedCols, FixedRows) and the furthest position
            // the scroll bars allow. Example: FixedCols 1 with Maximum 10 and LargeChange 4 gives
            // a highest value of 7, so X may be 1 to 8.
            int maxVScrollValue = vScrollBarGrid.Maximum - vScrollBarGrid.LargeChange + 1;

            Rectangle range = new Rectangle(FixedCols, FixedRows, maxHScrollValue + 1, maxVScrollValue + 1);
            return range.Contains(aPoint);
        }

        /// <summary>
        /// 指定したセルが表示領域内かどうかを判断します。
        /// </summary>
        /// <param name="aPoint">判定したいセルの位置</param>
        /// <param name="isInner">表示領域の判定に使用する値 ture:ClientRect内のみ false:クライアント外の境界線を含む</param>
        /// <returns></returns>
        public bool IsVisibleCell(Point aPoint, bool isInner)
        {
            // isInner true counts only cells that fit fully. False also counts the cell cut off at
            // the right or bottom edge.
            return IsVisibleCol(aPoint.X, isInner) && IsVisibleRow(aPoint.Y, isInner);
        }
        /// <summary>
        /// 指定した列が表示領域内かどうかを判断します
        /// </summary>
        /// <param name="c">判定したい列の位置</param>
        /// <param name="isInner">表示領域の判定に使用する値 ture:ClientRect内のみ false:クライアント外の境界線を含む</param>
        /// <returns></returns>
        public bool IsVisibleCol(int c, bool isInner)
        {
            return ChangeColPosToScreen(c, isInner) >= 0;
        }
        /// <summary>
        /// 指定した行が表示領域内かどうかを判断します
        /// </summary>
        /// <param name="r">判定したい行の位置</param>
        /// <param name="isInner">表示領域の判定に使用する値 ture:ClientRect内のみ false:クライアント外の境界線を含む</param>
        /// <returns></returns>
        public bool IsVisibleRow(int r, bool isInner)
        {
            return ChangeRowPosToScreen(r, isInner) >= 0;
        }

        /// <summary>
        /// セルのポイントを変更する
        /// </summary>
        /// <param name="nowPoint">へんこうしたいポイント</param>
        /// <param name="isInner">変更する際に、表示判定を内側で行わせるか外側か</param>
        /// <returns>変わった結果</returns>
        private Point ChangePosToScreen(Point nowPoint, bool isInner)
        {
            int c = ChangeColPosToScreen(nowPoint.X, isInner);
            int r = ChangeRowPosToScreen(nowPoint.Y, isInner);
            return new Point(c, r);
        }
        /// <summary>
        /// 列だけポイントを変更する
        /// </summary>
        /// <param name="c">へんこうしたいポイント</param>
        /// <param name="isInner">変更する際に、表示判定を内側で行わせるか外側か</param>
        /// <returns>変わった結果</returns>
        private int ChangeColPosToScreen(int c, bool isInner)
        {
            // Maps a grid column to its screen slot. Fixed columns keep their index and scrolled
            // ones become c - TopLeft.X + FixedCols. The result is -1 when the column is scrolled
            // out to the left or lies at or past the visible count. Example: FixedCols 1,
            // TopLeft.X 4 and VisibleColCount 5 map column 6 to slot 3 and column 9 to -1.
            if (c >= FixedCols)
            {
                if (c < TopLeft.X)
                {
                    return -1;
                }
                c = c - TopLeft.X + FixedCols;
            }
            int count;
            if (isInner)
            {
                count = VisibleColCount;
            }
            else
            {
                count = VisibleColCountOuter;
            }
            if (c < 0 || c >= count)
            {
                c = -1;
            }
            return c;
        }
        /// <summary>
        /// 行だけポイントを変更する
        /// </summary>
        /// <param name="r">へんこうしたいポイント</param>
        /// <param name="isInner">変更する際に、表示判定を内側で行わせるか外側か</param>
        /// <returns>変わった結果</returns>
        private int ChangeRowPosToScreen(int r, bool isInner)
        {
            // Rows version of ChangeColPosToScreen, using TopLeft.Y, FixedRows and the row counts.
            if (r >= FixedRows)
            {
                if (r < TopLeft.Y)
                {
                    return -1;
                }
                r = r - TopLeft.Y + FixedRows;
            }
            int count;
            if (isInner)
            {
                count = VisibleRowCount;
            }
            else
            {
                count = VisibleRowCountOuter;
            }
            if (r < 0 || r >= count)
            {
                r = -1;
            }
            return r;
        }
        /// <summary>
        /// セルのポイントを変更する
        /// </summary>
        /// <param name="nowPoint">へんこうしたいポイント</param>
        /// <param name="isInner">変更する際に、表示判定を内側で行わせるか外側か</param>
        /// <returns>変わった結果</returns>
        private Point ChangePosToABS(Point nowPoint, bool isInner)
        {
            int c = ChangeColPosToABS(nowPoint.X, isInner);
            int r = ChangeRowPosToABS(nowPoint.Y, isInner);
            return new Point(c, r);
        }
        /// <summary>
        /// 列だけポイントを変更する
        /// </summary>
        /// <param name="c">へんこうしたいポイント</param>
        /// <param name="isInner">変更する際に、表示判定を内側で行わせるか外側か</param>
        /// <returns>変わった結果</returns>
        private int ChangeColPosToABS(int c, bool isInner)
        {
            // Adds TopLeft.X - 1 to slots at or past FixedCols, and leaves fixed slots unchanged.
            // isInner is not read.
            if (c >= FixedCols)
            {
                c = c + TopLeft.X - 1;
            }
            return c;
        }
        /// <summary>
        /// 行だけポイントを変更する
        /// </summary>
        /// <param name="r">へんこうしたいポイント</param>
        /// <param name="isInner">変更する際に、表示判定を内側で行わせるか外側か</param>
        /// <returns>変わった結果</returns>
        private int ChangeRowPosToABS(int r, bool isInner)
        {
            if (r >= FixedRows)
            {
                r = r + TopLeft.Y - 1;
            }
            return r;
        }

        #region プロパティ：FixedCols、FixedRows、HeaderCols、HeaderRows、ColCount、RowCount
        private int _FixedCols;
        private int _FixedRows;
        private int _HeaderCols;
        private int _HeaderRows;
        private int _ColCount;
        private int _RowCount;

        /// <summary>
        /// 固定列の数
        /// </summary>
        [DefaultValue(0)]
        public int FixedCols
        {
            get
            {
                return _FixedCols;
            }
            set
            {
                // Works out the scroll ranges again, then moves TopLeft.X right if it now falls
                // inside the fixed area.
                _FixedCols = value;
                SetScrollBarMaximum();

                Point aPoint = TopLeft;
                if (aPoint.X < _FixedCols)
                {
                    TopLeft = new Point(_FixedCols, TopLeft.Y);
                }
            }
        }

        /// <summary>
        /// 固定行数
        /// </summary>
        [DefaultValue(1)]
        public int FixedRows
        {
            get
            {
                return _FixedRows;
            }
            set
            {
                // Rows version: scroll ranges first, then TopLeft.Y is moved down out of the fixed
                // rows.
                _FixedRows = value;
                SetScrollBarMaximum();

                Point aPoint = TopLeft;
                if (aPoint.Y < _FixedRows)
                {
                    TopLeft = new Point(TopLeft.X, _FixedRows);
                }
            }
        }

        /// <summary>
        /// HeaderColsの数
        /// </summary>
        [DefaultValue(0)]
        public virtual int HeaderCols
        {
            get
            {
                return this._HeaderCols;
            }
            set
            {
                // Keeps ColCount >= HeaderCols and FixedCols >= HeaderCols, growing them as
                // needed, so header columns are always fixed.
                if (value > this._ColCount)
                {
                    this.ColCount = value;
                }
                this._HeaderCols = value;
                if (this._FixedCols < this._HeaderCols)
                {
                    this.FixedCols = value;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// HeaderRowsの数
        /// </summary>
        [DefaultValue(1)]
        public virtual int HeaderRows
        {
            get
            {
                return this._HeaderRows;
            }
            set
            {
                // Same rule for rows: RowCount and FixedRows are raised to at least HeaderRows.
                if (value > this._RowCount)
                {
                    this.RowCount = value;
                }
                this._HeaderRows = value;
                if (this._FixedRows < this._HeaderRows)
                {
                    this.FixedRows = value;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// 列数
        /// </summary>
        public int ColCount
        {
            get
            {
                return _ColCount;
            }
            set
            {
                // Raised to MinCols, and does nothing when unchanged. Shrinking below HeaderCols
                // lowers HeaderCols first. With at least one column, the width array is resized
                // and CurrentCell is moved into range before _ColCount is stored. With zero
                // columns the cell becomes (0,0) with no events.
                if (value < _MinCols)
                {
                    value = _MinCols;
                }
                if (value == _ColCount)
                {
                    return;
                }
                ChangeColCount(value);
                if (value < 1)
                {
                    _CurrentCell = Point.Empty;
                }
                else
                {
                    CreateNewColWidths(value);
                    if (CurrentCell.X >= value)
                    {
                        CurrentCell = new Point(value - 1, CurrentCell.Y);
                    }
                }
                _ColCount = value;
                SetScrollBarMaximum();
                // Selection indices may now point past the end, so the lists are cleared and the
                // current cell is selected again.
                ClearMultiSelectWork(true);
                Invalidate();
            }
        }
        /// <summary>
        /// 列数変更操作
        /// </summary>
        /// <param name="newValue">列数</param>
        private void ChangeColCount(int newValue)
        {
            if (newValue < _HeaderCols)
            {
                HeaderCols = newValue;
            }
        }

        /// <summary>
        /// 行数
        /// </summary>
        public int RowCount
        {
            get
            {
                return _RowCount;
            }
            set
            {
                // Rows version of ColCount: raised to MinRows, HeaderRows lowered when needed,
                // heights resized and CurrentCell.Y moved into range.
                if (value < _MinRows)
                {
                    value = _MinRows;
                }
                if (value == _RowCount)
                {
                    return;
                }
                ChangeRowCount(value);
                if (value < 1)
                {
                    _CurrentCell = Point.Empty;
                }
                else
                {
                    CreateNewRowHeights(value);
                    if (CurrentCell.Y >= value)
                    {
                        CurrentCell = new Point(CurrentCell.X, value - 1);
                    }
                }
                _RowCount = value;
                SetScrollBarMaximum();
                ClearMultiSelectWork(true);
                Invalidate();
            }
        }


        /// <summary>
        /// 行数変更操作
        /// </summary>
        /// <param name="newValue">行数</param>
        private void ChangeRowCount(int newValue)
        {
            if (newValue < _HeaderRows)
            {
                HeaderRows = newValue;
            }
        }

        #endregion
        #region プロパティ：DefaultColWidth、DefaultRowHeight、ColWidths、RowHeights
        /// <summary>
        /// 幅のデフォルト値
        /// </summary>
        [DefaultValue(120)]
        [System.ComponentModel.Localizable(true)]
        public int DefaultColWidth
        {
            // Only entries left unset (-1) follow the default. Widths set explicitly keep their
            // values.
            get
            {
                return _ColWidths.Default;
            }
            set
            {
                _ColWidths.Default = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 縦幅のデフォルト値
        /// </summary>
        [DefaultValue(22)]
        [System.ComponentModel.Localizable(true)]
        public int DefaultRowHeight
        {
            get
            {
                return _RowHeights.Default;
            }
            set
            {
                _RowHeights.Default = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 各列の幅をセットまたは取得します
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SSDrawGridPixelsArray ColWidths
        {
            get
            {
                return _ColWidths;
            }
            set
            {
                _ColWidths = value;
            }
        }
        /// <summary>
        /// ColWidthの項目ClassのUTypeEditorクラス
        /// </summary>
        public class SSDrawGridPixelsArrayEditor : System.Drawing.Design.UITypeEditor
        {
            /// <summary>
            /// GetEditStyleをoverrideし、編集を行うときはこのメソッドを使って編集を行うように指定する
            /// </summary>
            public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                // Opens a modal dialog in the property grid.
                return System.Drawing.Design.UITypeEditorEditStyle.Modal;
            }

            /// <summary>
            /// minusのものをdefaultValueにする
            /// </summary>
            private void MinusToDefault(int defaultValue, ref int[] target)
            {
                // Before editing, unset entries are shown as the default so the form shows real
                // sizes.
                for (int i = 0; i < target.Length; i++)
                {
                    if (target[i] < 0)
                    {
                        target[i] = defaultValue;
                    }
                }
            }
            /// <summary>
            /// defaultValueのものをminusにする
            /// </summary>
            private void DefaultToMinus(int defaultValue, ref int[] target)
            {
                // After editing, entries equal to the default become unset again, so they follow
                // later default changes. This includes values the user typed equal to the default.
                for (int i = 0; i < target.Length; i++)
                {
                    if (target[i] == defaultValue)
                    {
                        target[i] = -1;
                    }
                }
            }
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                // On OK, a MemberwiseClone of the array object receives the edited values through
                // Values and is returned. On cancel the original object is returned.
                SSDrawGridPixelsArray valueClass = (SSDrawGridPixelsArray)value;
                int[] target = valueClass.Array;
                MinusToDefault(valueClass.Default, ref target);
                if (SSDrawGridPixelsArrayEditForm.EditValue(ref target))
                {
                    SSDrawGridPixelsArray aRtn = (SSDrawGridPixelsArray)valueClass.Clone();
                    DefaultToMinus(valueClass.Default, ref target);
                    aRtn.Values = target;
                    return aRtn;
                }
                else
                {
                    return value;
                }
            }
        }

        /// <summary>
        /// ColWidth の項目Value
        /// </summary>
        [Editor(typeof(SSDrawGridPixelsArrayEditor), typeof(UITypeEditor))]
        public class SSDrawGridPixelsArray
        {
            /// <summary>
            /// Valuesをセットされていない時の値
            /// </summary>
            private const int noValue = -1;
            /// <summary>
            /// ColWidth 全体のデフォルト値
            /// </summary>
            private int _Default = 0;
            /// <summary>
            /// 親への変更通知用コントロール（無いとは通知できない）
            /// </summary>
            SSDrawGrid _ParentGrid = null;
            /// <summary>
            /// ColWidthの全項目を保存しておく配列
            /// (初期化によって変更の可能性があるため、外部からは Arrayを指定できないようにしておく)
            /// </summary>
            private int[] _Array = new int[0];

            #region プロパティ ＋ コンストラクタ
            /// <summary>
            /// SSDrawGridPixelsArray クラスの新しいインスタンスを初期化します
            /// </summary>
            public SSDrawGridPixelsArray()
            {
            }

            /// <summary>
            /// ColWidth 全体のデフォルト値を取得または設定する
            /// </summary>
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public int Default
            {
                get
                {
                    return _Default;
                }
                set
                {
                    _Default = value;
                }
            }

            /// <summary>
            /// 全項目の数を取得または設定する
            /// </summary>
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public int Count
            {
                get
                {
                    return _Array.Length;
                }
                set
                {
                    // Resizes, keeping existing entries and marking new ones unset. Example: [30,
                    // -1] resized to 4 gives [30, -1, -1, -1], and resized to 1 gives [30].
                    int[] newArray = (int[])_Array.Clone();
                    _Array = new int[value];
                    for (int i = 0; i < value; i++)
                    {
                        if (i < newArray.Length)
                        {
                            _Array[i] = newArray[i];
                        }
                        else
                        {
                            _Array[i] = noValue;
                        }
                    }
                }
            }

            /// <summary>
            /// 指定したインデックスの値を取得または設定する
            /// </summary>
            public int this[int index]
            {
                get
                {
                    // Indices past the end and unset entries read as Default, so sizes can be read
                    // for lines that were never sized.
                    if (index >= _Array.Length)
                    {
                        return _Default;
                    }
                    int rtn = _Array[index];
                    if (rtn == noValue)
                    {
                        return _Default;
                    }
                    return rtn;
                }
                set
                {
                    // Writing the stored value again returns early with no events. Negative values
                    // store the unset marker. Each real change raises ItemChange, so the grid
                    // reworks scroll bars and the input panel, and then repaints.
                    if (_Array[index] == value)
                    {
                        return;
                    }
                    if (value < 0)
                    {
                        _Array[index] = noValue;
                    }
                    else
                    {
                        _Array[index] = value;
                    }
                    OnItemChange();
                    InvalidateParentGrid();
                }
            }

            /// <summary>
            /// 全項目を取得または設定する
            /// </summary>
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
            [Localizable(true)]
            public int[] Values
            {
                get
                {
                    int index;
                    // The saved form drops trailing entries that are unset or equal to Default.
                    // Example: Default 120 with [80, -1, 120] gives [80].
                    for (index = _Array.Length - 1; index >= 0; index--)
                    {
                        if (_Array[index] >= 0 && _Array[index] != _Default)
                        {
                            break;
                        }
                    }
                    int[] rtnArray = new int[index + 1];
                    System.Array.Copy(_Array, rtnArray, index + 1);
                    return rtnArray;
                }
                set
                {
                    // Only positions within the current Count are applied, and extra values are
                    // dropped, so Count must be set first. Each changed element raises ItemChange
                    // on its own.
                    for (int i = Math.Min(this.Count, value.Length), index = 0; index < i; index++)
                    {
                        this[index] = value[index];
                    }
                    InvalidateParentGrid();
                }
            }
            /// <summary>
            /// Array プロパティを取得または設定します。
            /// </summary>
            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            internal int[] Array
            {
                // Returns the internal array itself, not a copy. Setting it goes through Values.
                get
                {
                    return _Array;
                }
                set
                {
                    Values = value;
                }
            }

            /// <summary>
            /// ParentGrid を取得または設定します。
            /// </summary>
            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            internal SSDrawGrid ParentGrid
            {
                get
                {
                    return _ParentGrid;
                }
                set
                {
                    _ParentGrid = value;
                }
            }
            /// <summary>
            /// 親GridのInvalidateメソッドを呼びます
            /// </summary>
            private void InvalidateParentGrid()
            {
                if (_ParentGrid != null)
                {
                    _ParentGrid.Invalidate();
                }
            }
            #endregion
            #region イベント
            /// <summary>
            /// 内部配列に内容が変更があった場合におこります。
            /// </summary>
            public event EventHandler ItemChange;
            /// <summary>
            /// shallow copy
            /// </summary>
            internal object Clone()
            {
                // MemberwiseClone: the copy shares _Array, ParentGrid and the ItemChange
                // subscribers with the original.
                return MemberwiseClone();
            }
            /// <summary>
            /// ItemChangeイベントを発生させます。
            /// </summary>
            protected void OnItemChange()
            {
                if (ItemChange != null)
                {
                    ItemChange(this, new EventArgs());
                }
            }
            #endregion
            #region DPIの値が変わった際の設定の変換
            /// <summary>
            /// DpiChange等によって、値を変更します。
            /// </summary>
            /// <param name="d">拡大率</param>
            internal void ScaleCore(float d)
            {
                // Multiplies explicit sizes and Default by d, rounding with Convert.ToInt32, which
                // rounds halves to even. Example: at d 1.5, 25 becomes 37.5 and then 38, and 15
                // becomes 22.5 and then 22. Unset entries stay unset.
                if (d == 1)
                {
                    return;
                }
                for (int i = 0; i < _Array.Length; i++)
                {
                    if (_Array[i] != noValue)
                    {
                        _Array[i] = Convert.ToInt32(_Array[i] * d);
                    }
                }
                this.Default = Convert.ToInt32(this.Default * d);

                OnItemChange();
                InvalidateParentGrid();
            }

            /// <summary>
            /// 指定したインデックスの位置にある項目を移動します。
            /// </summary>
            public void Move(int sourceIndex, int destIndex)
            {
                // destIndex is the slot to insert before in the original order, so it drops by one
                // when moving forward. Example: [a,b,c,d] with Move(0,3) gives [b,c,a,d], and
                // Move(3,0) gives [d,a,b,c].
                if (sourceIndex < destIndex)
                {
                    destIndex--;
                }
                List<int> list = new List<int>(this._Array);
                int data = list[sourceIndex];
                list.RemoveAt(sourceIndex);
                if (destIndex < list.Count)
                {
                    list.Insert(destIndex, data);
                }
                else
                {
                    list.Add(data);
                }
                for (int i = 0; i < list.Count; i++)
                {
                    _Array[i] = list[i];
                }
                OnItemChange();
                InvalidateParentGrid();
            }
            #endregion

        }
        private SSDrawGridPixelsArray _ColWidths = new SSDrawGridPixelsArray();

        /// <summary>
        /// 各列の指定した幅のBoundsの数を作る
        /// </summary>
        /// <param name="Count">列の数</param>
        private void CreateNewColWidths(int Count)
        {
            // Called by ColCount before _ColCount is stored. New columns start unset and read as
            // Default.
            _ColWidths.Count = Count;
        }

        /// <summary>
        /// 各列の幅を変更した際に発生するイベント
        /// </summary>
        private void _ColWidths_ItemChange(object sender, EventArgs e)
        {

            // A width change alters the scroll ranges and the current cell's rectangle, so the
            // input panel is placed again.
            SetScrollBarMaximum();
            BoundsInputPanel(_CurrentCell);
            Invalidate();
        }

        /// <summary>
        /// 各行の高さをセットまたは取得します
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SSDrawGridPixelsArray RowHeights
        {
            get
            {
                return _RowHeights;
            }
            set
            {
                _RowHeights = value;
            }
        }

        /// <summary>
        /// 各行の指定した高さのBoundsの数を作る
        /// </summary>
        /// <param name="Count">行の数</param>
        private void CreateNewRowHeights(int Count)
        {
            // Called by RowCount before _RowCount is stored. New rows start unset and read as
            // Default.
            _RowHeights.Count = Count;
        }

        private SSDrawGridPixelsArray _RowHeights = new SSDrawGridPixelsArray();

        /// <summary>
        /// 各行の高さを変更した際に発生するイベント
        /// </summary>
        private void _RowHeights_ItemChange(object sender, EventArgs e)
        {
            // A height change alters the vertical scroll range and the input panel's rectangle.
            SetScrollBarMaximum();
            BoundsInputPanel(_CurrentCell);
            Invalidate();
        }
        #endregion

        #region プロパティ：ColSizing、RowSizing
        /// <summary>
        /// Both flags are read by GetDragLineKind to decide whether header edges offer resize
        /// strips.
        /// </summary>
        private bool _ColSizing = true;
        private bool _RowSizing = true;

        /// <summary>
        /// マウスで列幅の変更を許可するかどうか
        /// </summary>
        [DefaultValue(true)]
        public bool ColSizing
        {
            get
            {
                return _ColSizing;
            }
            set
            {
                _ColSizing = value;
            }
        }
        /// <summary>
        /// マウスで行ハイトの変更を許可するかどうか
        /// </summary>
        [DefaultValue(true)]
        public bool RowSizing
        {
            get
            {
                return _RowSizing;
            }
            set
            {
                _RowSizing = value;
            }
        }
        #endregion
        #region 演算の効率化
        /// <summary>
        /// Paint時に演算を2回以上行わない為のオペレータをロック
        /// </summary>
        internal void LockCount()
        {
            // A nested counter. The first lock clears the four cached counts (-1 means not
            // computed yet), and inner locks reuse them. While unlocked, the counts are worked out
            // on every read.
            _LockCountNum++;
            if (_LockCountNum == 1)
            {
                saveVisibleColCount = -1;
                saveVisibleColCountOuter = -1;
                saveVisibleRowCount = -1;
                saveVisibleRowCountOuter = -1;
            }
        }

        /// <summary>
        /// Paint時に演算を2回以上行わない為のオペレータをアンロック
        /// </summary>
        internal void UnLockCount()
        {
            _LockCountNum--;
        }

        /// <summary>
        /// Paint時に演算を2回以上行わない為のオペレータがロックされているかどうかを判別します
        /// </summary>
        /// <returns>trueだとロック状態</returns>
        private bool IsLockCount()
        {
            return (_LockCountNum > 0);
        }

        /// <summary>
        /// 表示されている列の数を取得 Gridの枠外の部分は含めない
        /// </summary>
        public int VisibleColCount
        {
            get
            {
                // Counts the fixed columns, then the columns from TopLeft.X that fit fully in
                // ClientSize.Width. Example: width 400 with 120 px columns gives 3 (360), because
                // a fourth column would reach 480.
                if (IsLockCount() && saveVisibleColCount >= 0)
                {
                    return saveVisibleColCount;
                }
                int ret = 0;
                int wsum = 0;
                Size aSize = this.ClientSize;
                for (int i = 0; i < _ColCount; i++)
                {
                    if (i >= _FixedCols && i < this.TopLeft.X)
                    {
                        continue;
                    }
                    wsum += ColWidths[i];
                    if (wsum > aSize.Width)  // 枠からはみ出る列数だけにする
                    {
                        break;
                    }
                    ret++;
                }
                saveVisibleColCount = ret;
                return ret;
            }
        }

        private int VisibleColCountOuter
        {
            // Same walk, but it also counts the column crossing the right edge, so cut-off columns
            // are painted and hit-tested. The example above gives 4.
            get
            {
                if (IsLockCount() && saveVisibleColCountOuter >= 0)
                {
                    return saveVisibleColCountOuter;
                }
                int ret = 0;
                int wsum = 0;
                Size aSize = this.ClientSize;
                for (int i = 0; i < _ColCount; i++)
                {
                    if (i >= _FixedCols && i < this.TopLeft.X)
                    {
                        continue;
                    }
                    wsum += ColWidths[i];
                    ret++;
                    if (wsum > aSize.Width)  // 枠からはみ出る列数だけにする
                    {
                        break;
                    }
                }
                saveVisibleColCountOuter = ret;
                return ret;
            }
        }

        /// <summary>
        /// 画面に表示されているだけの行・列を計算する
        /// </summary>
        public int VisibleRowCount
        {
            get
            {
                // Rows version of VisibleColCount. Example: height 100 with 22 px rows gives 4
                // full rows (88).
                if (IsLockCount() && saveVisibleRowCount >= 0)
                {
                    return saveVisibleRowCount;
                }

                int ret = 0;
                int hsum = 0;
                Size aSize = this.ClientSize;
                for (int i = 0; i < _RowCount; i++)
                {
                    if (i >= _FixedRows && i < this.TopLeft.Y)
                    {
                        continue;
                    }
                    hsum += RowHeights[i];
                    if (hsum > aSize.Height)  // 枠からはみ出る行数だけにする
                    {
                        break;
                    }
                    ret++;
                }
                saveVisibleRowCount = ret;
                return ret;
            }
        }

        private int VisibleRowCountOuter
        {
            // Also counts the row crossing the bottom edge. The example above gives 5.
            get
            {
                if (IsLockCount() && saveVisibleRowCountOuter >= 0)
                {
                    return saveVisibleRowCountOuter;
                }

                int ret = 0;
                int hsum = 0;
                Size aSize = this.ClientSize;
                for (int i = 0; i < _RowCount; i++)
                {
                    if (i >= _FixedRows && i < this.TopLeft.Y)
                    {
                        continue;
                    }
                    hsum += RowHeights[i];
                    ret++;
                    if (hsum > aSize.Height)  // 枠からはみ出る行数だけにする
                    {
                        break;
                    }
                }
                saveVisibleRowCountOuter = ret;
                return ret;
            }
        }
        /// <summary>
        /// 演算を2回以上行わないように制御を行うドアオペレータのカウンタ数を表します
        /// </summary>
        private int _LockCountNum = 0;

        /// <summary>
        /// 表示されているだけの行数をキャッシュしておく為の変数
        /// </summary>
        private int saveVisibleColCount = 0;
        private int saveVisibleColCountOuter = 0;
        private int saveVisibleRowCount = 0;
        private int saveVisibleRowCountOuter = 0;
        #endregion

        #region プロパティ：GridSelerction、ScrollBars

        private SSDrawGridSelection _GridSelection = SSDrawGridSelection.Cell;
        /// <summary>
        /// 選択可能対象列を取得／変更
        /// </summary>
        [DefaultValue(SSDrawGridSelection.Cell)]
        public SSDrawGridSelection GridSelection
        {
            get
            {
                return _GridSelection;
            }
            set
            {
                // Changing the mode clears selections and anchors, because the lists mean
                // different things per mode.
                _GridSelection = value;
                ClearMultiSelectWork(false);
                Invalidate();
            }
        }


        private SSDrawGridScrollBars _ScrollBars = SSDrawGridScrollBars.Both;
        /// <summary>
        /// 利用するスクロールバーのタイプ
        /// </summary>
        [DefaultValue(SSDrawGridScrollBars.Both)]
        public SSDrawGridScrollBars ScrollBars
        {
            get
            {
                return _ScrollBars;
            }
            set
            {
                // Bar visibility depends on this setting, so the ranges are worked out again at
                // once.
                _ScrollBars = value;
                SetScrollBarMaximum();
            }
        }
        /// <summary>
        /// スクロールバーの設定を行います
        /// </summary>
        private void SetScrollBarMaximum()
        {
            // ChangeTopLeft first pulls TopLeft back if fewer scroll positions now exist. Maximum
            // counts scrolled lines, and LargeChange is set so that Maximum - LargeChange + 1
            // equals the last left minus FixedCols. Example: 10 columns, 1 fixed and a last left
            // of 7 give Maximum 9, LargeChange 4 and a top value of 6, which is column 7.
            ChangeTopLeft();
            Size aSize = this.ClientSize;
            Point p = this.GetLastTopLeft();

            hScrollBarGrid.Maximum = ((ColCount - _FixedCols) > 0) ? ((ColCount - _FixedCols)) : 0;
            hScrollBarGrid.LargeChange = ((ColCount - p.X + 1) > 0) ? (ColCount - p.X + 1) : 1;
            // A value the bar can no longer reach is reset to 0.
            if (hScrollBarGrid.Value > hScrollBarGrid.Maximum - hScrollBarGrid.LargeChange + 1)
            {
                hScrollBarGrid.Value = 0;
            }

            vScrollBarGrid.Maximum = ((RowCount - _FixedRows) > 0) ? ((RowCount - _FixedRows)) : 0;
            vScrollBarGrid.LargeChange = ((RowCount - p.Y + 1) > 0) ? (RowCount - p.Y + 1) : 1;
            if (vScrollBarGrid.Value > vScrollBarGrid.Maximum - vScrollBarGrid.LargeChange + 1)
            {
                vScrollBarGrid.Value = 0;
            }

            if (ScrollBars == SSDrawGridScrollBars.Both || ScrollBars == SSDrawGridScrollBars.Horizonal)
            {
                // A bar shows only when there is room to scroll (highest value above 0) and
                // ScrollBars allows that bar.
                hScrollBarGrid.Visible = (hScrollBarGrid.Maximum - hScrollBarGrid.LargeChange + 1 > 0);
            }
            else
            {
                hScrollBarGrid.Visible = false;
            }

            if (ScrollBars == SSDrawGridScrollBars.Both || ScrollBars == SSDrawGridScrollBars.Vertical)
            {
                vScrollBarGrid.Visible = (vScrollBarGrid.Maximum - vScrollBarGrid.LargeChange + 1 > 0);
            }
            else
            {
                vScrollBarGrid.Visible = false;
            }
            // Showing or hiding a bar changes ClientSize, and with it how much fits, so the method
            // runs again with the new size.
            if (ClientSize != aSize)
            {
                //スクロールバーが出るか出ないかによって、大きさが変わるため、再演算
                SetScrollBarMaximum();
            }
        }

        /// <summary>
        /// ScrollBarのマックスを大きくしてはいけない時に再設定を行わせるための処理
        /// </summary>
        private void ChangeTopLeft()
        {
            // Clamps TopLeft to the plain last positions, ignoring the current TopLeft, for
            // example after the view grows and fewer scroll positions remain.
            int newX = GetLastLeft(false);
            int oldX = TopLeft.X <= newX ? TopLeft.X : newX;
            int newY = GetLastTop(false);
            int oldY = TopLeft.Y > newY ? newY : TopLeft.Y;
            Point newTopLeft = new Point(oldX, oldY);
            if (TopLeft != newTopLeft)
            {
                TopLeft = new Point(oldX, oldY);
            }
        }
        #endregion

        #region プロパティ：ShowToolTips、DisplayOnly、ParentDisplayOnly、CanFocus、ReadOnly(KeyDownによる状態制御へ）
        private bool _ShowToolTips = true;

        /// <summary>
        /// ツールチップを表示するかどうかを示す
        /// </summary>
        [DefaultValue(true)]
        public bool ShowToolTips
        {
            get
            {
                return _ShowToolTips;
            }
            set
            {
                _ShowToolTips = value;
            }
        }

        /// <summary>
        /// DisplayOnlyをセットまたは取得
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DisplayOnly
        {
            // DisplayOnly is the inverse of Enabled.
            get
            {
                return !this.Enabled;
            }
            set
            {
                this.Enabled = !value;
                // Setting it true directly clears ParentDisplayOnly, unless
                // SSDisplayOnlyParentControlUtils is passing down a parent change. Setting it
                // false sets ParentDisplayOnly to true.
                if (value && !SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly)
                {
                    this.ParentDisplayOnly = false;
                }
                else if (!value)
                {
                    this.ParentDisplayOnly = true;
                }
            }
        }
        /// <summary>
        /// SetDisplayOnlyWithParentで変更されたかどうかを示すフラグ情報をセットまたは取得
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ParentDisplayOnly
        {
            get
            {
                return _parentDisplayOnly;
            }
            set
            {
                _parentDisplayOnly = value;
            }
        }
        private bool _parentDisplayOnly = true;

        /// <summary>
        /// CanFocusを上書き
        /// </summary>
        public new bool CanFocus
        {
            get
            {
                // Also false while DisplayOnly is set.
                return !DisplayOnly && base.CanFocus;
            }
        }

        /// <summary>
        /// 拡大率
        /// </summary>
        private SizeF _ScaleFactor = new SizeF(1F, 1F);
        /// <summary>
        /// DPI の変更時に発生します
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Adds the factor to the running scale, scales the explicit and default widths and
            // heights, and leaves placing the input panel for the next idle time, after the base
            // layout has run.
            _ScaleFactor = new SizeF(_ScaleFactor.Width * factor.Width, _ScaleFactor.Height * factor.Height);
            base.ScaleControl(factor, specified);
            //スケールをする列(行)
            ColWidths.ScaleCore(factor.Width);
            RowHeights.ScaleCore(factor.Height);
            Application.Idle += new EventHandler(Application_Idle_ScaleControl);
        }

        private void Application_Idle_ScaleControl(object sender, EventArgs e)
        {
            // Runs once: it detaches itself before moving the input panel to the current cell's
            // scaled rectangle.
            Application.Idle -= new EventHandler(Application_Idle_ScaleControl);
            BoundsInputPanel(_CurrentCell);
        }

        /// <summary>
        /// ScaleFactorを取得
        /// </summary>
        internal SizeF ScaleFactor
        {
            get
            {
                return _ScaleFactor;
            }
        }
        #endregion

    }
}
