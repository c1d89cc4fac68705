/*
 * Keeps a grid's items in an ArrayList and keeps each item's ParentGrid in step with membership.
 * This moves the item's panels into or out of the grid's Controls. Add, AddRange, Insert and
 * InsertRange assign the owning grid before storing items; Remove and Clear set it back to null.
 * Lookups return null rather than throwing, and Move relocates an item by removal and reinsertion.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Util;
using SELROTEC.ACLibrary.Text;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    [Serializable()]
    public class SSDrawDataGridItems : ArrayList
    {
        private SSDrawDataGrid _ParentGrid;

        public SSDrawDataGridItems(SSDrawDataGrid parentGrid)
        {
            _ParentGrid = parentGrid;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new SSDrawDataGridItem this[int index]
        {
            get
            {
                // Out-of-range indexes, including negatives and any index on an empty list, return
                // null instead of throwing.
                if (0 <= index && index <= Count - 1)
                {
                    return (SSDrawDataGridItem)base[index];
                }
                else
                {
                    return null;
                }
            }
        }

        public SSDrawDataGridItem this[string mappingName]
        {
            get
            {
                foreach (SSDrawDataGridItem item in this)
                {
                    // Comparison ignores case and the first match wins, so of two names differing
                    // only in case the earlier item is returned.
                    if (string.Compare(item.MappingName, mappingName, true) == 0)
                    {
                        return item;
                    }
                }

                return null;
            }
        }

        public override int Add(object value)
        {
            // A value that is not an item is ignored and -1 is returned instead of an index;
            // Insert and Remove ignore such values as well.
            if (!(value is SSDrawDataGridItem))
            {
                return -1;
            }

            SSDrawDataGridItem item = (SSDrawDataGridItem)value;
            item.ParentGrid = _ParentGrid;

            return base.Add(value);
        }

        public void AddRange(SSDrawDataGridItem[] values)
        {
            foreach (SSDrawDataGridItem item in values)
            {
                item.ParentGrid = _ParentGrid;
            }

            base.AddRange(values);
        }

        public override void Insert(int index, object value)
        {
            if (!(value is SSDrawDataGridItem))
            {
                return;
            }

            SSDrawDataGridItem item = (SSDrawDataGridItem)value;
            item.ParentGrid = _ParentGrid;

            base.Insert(index, value);
        }

        public void InsertRange(int index, SSDrawDataGridItem[] values)
        {
            foreach (SSDrawDataGridItem item in values)
            {
                item.ParentGrid = _ParentGrid;
            }

            base.InsertRange(index, values);
        }

        public override void Remove(Object obj)
        {
            if (!(obj is SSDrawDataGridItem))
            {
                return;
            }

            SSDrawDataGridItem item = (SSDrawDataGridItem)obj;
            // An item not in this list keeps its parent grid.
            int pos = IndexOf(item);

            if (pos < 0)
            {
                return;
            }

            item.ParentGrid = null;

            base.Remove(item);
        }

        public override void Clear()
        {
            // Walks from the end through Remove, so each item's ParentGrid is cleared and its
            // panels leave the grid.
            for (int i = Count - 1; i >= 0; i--)
            {
                Remove(this[i]);
            }
        }

        /// <summary>
        /// The destination is shifted for the slot freed by removal. Moving index 1 to 4 among five
        /// items gives 3, and with four left the item is inserted at 3. A destination of 5 gives 4,
        /// which equals Count, so the item is appended.
        /// </summary>
        public void Move(int sourceIndex, int destIndex)
        {
            //動かす直前に部品をはずすので
            destIndex = destIndex > sourceIndex ? destIndex - 1 : destIndex;
            SSDrawDataGridItem item = this[sourceIndex];

            // RemoveAt goes to the ArrayList base and leaves ParentGrid set; the Insert or Add
            // that follows assigns the same grid, which detaches and re-attaches the panels.
            this.RemoveAt(sourceIndex);
            if (destIndex < this.Count)
            {
                this.Insert(destIndex, item);
            }
            else
            {
                this.Add(item);
            }

        }

    }
}
