/*
 * Event arguments for the grid's sort and drag-reorder events. Sort arguments carry the selected
 * items and the clicked item as untyped objects that either side may set. The three reorder
 * arguments share DragBeginCellPos, fixed at construction. The check and complete arguments add
 * the destination index and a Cancel flag that starts false.
 */
using System;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// ソートが実行されるときのイベント
    /// </summary>
    public class SSDrawDataGridSortEventArgs : System.EventArgs
    {
        /// <summary>
        /// Untyped and null until assigned, so handlers must allow for null.
        /// </summary>
        object _selectedItems;
        object _currentItem;

        public SSDrawDataGridSortEventArgs()
        {
        }

        /// <summary>
        /// 選択されているアイテム
        /// </summary>
        public object SelectedItems
        {
            get { return _selectedItems; }
            set { _selectedItems = value; }
        }

        /// <summary>
        /// マウスでクリックされた選択行のアイテム(選択が解除されてるかもしれないので注意)
        /// </summary>
        public object CurrentItem
        {
            get { return _currentItem; }
            set { _currentItem = value; }
        }
    }

    /// <summary>
    /// 列の並び替え、行の並び替えを開始した
    /// </summary>
    public class SSDrawDataGridItemReorderBeginEventArgs : System.EventArgs
    {

        public SSDrawDataGridItemReorderBeginEventArgs(System.Drawing.Point dragBeginCellPos)
        {
            this.DragBeginCellPos = dragBeginCellPos;
        }

        /// <summary>
        /// ドラッグ開始セルのグリッド上の位置を取得します。
        /// </summary>
        public System.Drawing.Point DragBeginCellPos
        {
            // Set only by the constructor; handlers can read but not change where the drag began.
            get;
            private set;
        }
    }
    /// <summary>
    /// 列の並び替え、行の並び替えの最終チェックをおこないます。
    /// </summary>
    public class SSDrawDataGridItemReorderCheckEventArgs : System.EventArgs
    {

        public SSDrawDataGridItemReorderCheckEventArgs(System.Drawing.Point dragBeginCellPos, int destCellIndex)
        {
            this.DragBeginCellPos = dragBeginCellPos;
            this.DestCellIndex = destCellIndex;
            // Cancel starts false, so nothing is vetoed unless a handler sets it to true.
            this.Cancel = false;
        }

        /// <summary>
        /// ドラッグ開始セルのグリッド上の位置を取得します。
        /// </summary>
        public System.Drawing.Point DragBeginCellPos
        {
            get;
            private set;
        }

        /// <summary>
        /// ドラッグ終了したセルの並びのインデックスを取得します。
        /// </summary>
        public int DestCellIndex
        {
            // Only the constructor sets it; handlers see the index as given.
            get;
            private set;
        }

        /// <summary>
        /// Trueならば、並び替え処理をキャンセルします。
        /// </summary>
        public bool Cancel
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 列の並び替え、行の並び替えを完了した。
    /// </summary>
    public class SSDrawDataGridItemReorderCompleteEventArgs : System.EventArgs
    {

        public SSDrawDataGridItemReorderCompleteEventArgs(System.Drawing.Point dragBeginCellPos, int destCellIndex)
        {
            this.DragBeginCellPos = dragBeginCellPos;
            this.DestCellIndex = destCellIndex;
            // Cancel is offered on completion as well and likewise starts false.
            this.Cancel = false;
        }

        /// <summary>
        /// ドラッグ開始セルのグリッド上の位置を取得します。
        /// </summary>
        public System.Drawing.Point DragBeginCellPos
        {
            get;
            private set;
        }

        /// <summary>
        /// ドラッグ終了したセルの並びのインデックスを取得します。
        /// </summary>
        public int DestCellIndex
        {
            get;
            private set;
        }

        /// <summary>
        /// Trueならば、並び替え処理をキャンセルします。
        /// </summary>
        public bool Cancel
        {
            get;
            set;
        }
    }

}
