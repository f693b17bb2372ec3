/*
 * Holds a static registry of IndexTreeList controls so that one call can rebind all of them.
 * Controls join with AddedControlToList and leave with RemoveControlToList. RefreshIndexTreeData
 * walks the registry under the same lock. For each control that is not disposed and has a window
 * handle, it calls the bind method chosen by the control's BindTypeIndex.
 */
using System;
using System.Collections.Generic;
using QuateMex.Control;

namespace QuateMex.Data
{
    public static class IndexTreeControlList
    {

        /// <summary>
        /// This list is also the lock object for all three public methods. Additions, removals and
        /// refreshes therefore never overlap.
        /// </summary>
        private static List<IndexTreeList> _addedControlList = new List<IndexTreeList>();
        public static void AddedControlToList(IndexTreeList indexTreeList)
        {
            lock (_addedControlList)
            {
                _addedControlList.Add(indexTreeList);
            }
        }

        public static void RemoveControlToList(IndexTreeList indexTreeList)
        {
            lock (_addedControlList)
            {
                // Removing a control that was never added does nothing.
                if (_addedControlList.Contains(indexTreeList))
                {
                    _addedControlList.Remove(indexTreeList);
                }
            }
        }


        public static void RefreshIndexTreeData()
        {
            lock (_addedControlList)
            {
                if (_addedControlList.Count == 0) return;
                foreach (IndexTreeList control in _addedControlList)
                {
                    // Disposed controls and controls without a handle are skipped, but they stay
                    // registered until removed.
                    if (control.IsDisposed == false && control.IsHandleCreated)
                    {
                        // Binding runs on the calling thread while the lock is held, so a register
                        // or remove call made during binding waits.
                        worker_BindToTreeList(control);
                    }
                }

            }
        }

        private static void worker_BindToTreeList(Object e)
        {
            // An exception from one control's binding is swallowed, so the remaining controls
            // still get refreshed.
            try
            {
                IndexTreeList control = e as IndexTreeList;
                if (control == null)
                {
                    return;
                }
                // A BindTypeIndex of 1, 2 or 3 selects one bind method, passing the control's own
                // IndexType. Any other value binds nothing.
                if (control.BindTypeIndex == 1)
                    control.BindToTreeList(control.IndexType);
                if (control.BindTypeIndex == 2)
                    control.BindMyIndicatorTreeList(control.IndexType);
                if (control.BindTypeIndex == 3)
                    control.BindDefinTreeList(control.IndexType);
            }
            catch
            {

            }
        }
    }
}
