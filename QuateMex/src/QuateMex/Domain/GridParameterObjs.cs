/*
 * Binding list of GridParameterObj rows for a grid. Add numbers each row "#n", and ListChanged
 * reports inserts and removals to the grid. Rows can be found by that number, renumbered by
 * position with SortNo, or reduced to their SqlParameter objects. The grid may create rows itself
 * through AddNew; those get no number and are removed again if their edit is cancelled before
 * EndEdit. Sorting and searching are not offered: the Supports flags are false and the related
 * members throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuateMex.Domain
{
    /// <summary>
    /// GridParameterObj集合
    /// </summary>
    [Serializable]
    public class GridParameterObjs : CollectionBase, IBindingList
    {
        /// <summary>
        /// Counts calls to Add and never goes down, not on removal and not in SortNo. For example,
        /// after three adds, removing "#2" and adding one gives "#4". SortNo then relabels the rows
        /// "#1" to "#3", yet the next Add yields "#5".
        /// </summary>
        private int listNum;
        public void Add(GridParameterObj record)
        {
            this.listNum++;
            record.No = "#" + this.listNum.ToString();
            this.List.Add(record);
        }
        public GridParameterObj this[int idx]
        {
            get
            {
                return (GridParameterObj)this.List[idx];
            }
        }

        public List<ParameterObj> GetBaseObjectList()
        {
            List<ParameterObj> baseList = new List<ParameterObj>();
            foreach (GridParameterObj obj in this.List)
            {
                baseList.Add(obj.SqlParameter);
            }
            return baseList;
        }

        public GridParameterObj this[string idx]
        {
            get
            {
                // Linear search by No that returns the first match, or null when none matches. A
                // null key matches the first row whose No was never set, such as a row made by
                // AddNew.
                foreach (GridParameterObj glr in this.List)
                {
                    if (glr.No == idx)
                        return glr;
                }
                return null;
            }
        }

        public IList GetList()
        {
            return this.List;
        }

        public bool Contains(GridParameterObj glr)
        {
            if ((IndexOf(glr) >= 0))
                return true;

            return false;
        }

        /// <summary>
        /// The list compares with Equals, which neither this row type nor its base overrides, so
        /// only the same instance is found.
        /// </summary>
        public int IndexOf(GridParameterObj record)
        {
            return this.List.IndexOf(record);
        }

        public void SortNo()
        {
            // Renumbers by position starting at 1, overwriting every No, including those of rows
            // made by AddNew.
            for (int n = 0; n < List.Count; n++)
            {
                ((GridParameterObj)List[n]).No = "#" + (n + 1).ToString();
            }
        }
        #region IBindingList Members
        /// <summary>
        /// Grid-created rows get no No and do not advance listNum. They are linked to this
        /// collection, so cancelling one before EndEdit removes it again.
        /// </summary>
        public object AddNew()
        {
            GridParameterObj record = new GridParameterObj(this);
            this.List.Add(record);
            return record;
        }

        public bool AllowEdit
        {
            get { return true; }
        }

        public bool AllowNew
        {
            get { return true; }
        }

        public bool AllowRemove
        {
            get { return true; }
        }
        public event ListChangedEventHandler ListChanged
        {
            add { listChangedHandler += value; }
            remove { listChangedHandler -= value; }
        }
        ListChangedEventHandler listChangedHandler;
        internal void OnListChanged(ListChangedEventArgs args)
        {
            if (listChangedHandler != null)
            {
                listChangedHandler(this, args);
            }
        }

        /// <summary>
        /// CollectionBase calls these after each insert or removal through List. Rows from Add and
        /// AddNew, and removals from CancelEdit, therefore all reach the grid.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        protected override void OnInsertComplete(int index, object value)
        {
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        public void AddIndex(PropertyDescriptor pd)
        {
            throw new NotSupportedException();
        }

        public void ApplySort(PropertyDescriptor pd, ListSortDirection dir)
        {
            throw new NotSupportedException();
        }

        public int Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        public bool IsSorted
        {
            get { return false; }
        }

        public void RemoveIndex(PropertyDescriptor pd)
        {
            throw new NotSupportedException();
        }

        public void RemoveSort()
        {
            throw new NotSupportedException();
        }

        public ListSortDirection SortDirection
        {
            get { throw new NotSupportedException(); }
        }

        public PropertyDescriptor SortProperty
        {
            get { throw new NotSupportedException(); }
        }

        public bool SupportsChangeNotification
        {
            get { return true; }
        }

        public bool SupportsSearching
        {
            get { return false; }
        }

        public bool SupportsSorting
        {
            get { return false; }
        }
        #endregion
    }
}
