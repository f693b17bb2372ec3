/*
 * Keeps a list of chart objects whose Active flag follows membership: adding or inserting through
 * these methods sets it to true (or to the given value), and removing sets it to false before the
 * item leaves the list. Because the methods hide rather than override the List<T> ones, calls made
 * through a List<T> or IList<T> reference reach the base methods and leave Active unchanged.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SolveZa.Base
{
    public class ChartList<T> : List<T> where T : QuoteChartBase
    {
        public ChartList(int capacity) : base(capacity) { }

        public new void Add(T item)
        {
            item.Active = true;
            base.Add(item);
        }

        public void Add(T item, bool active)
        {
            item.Active = active;
            base.Add(item);
        }

        /// <summary>
        /// Each item goes through the one-argument Add, so every added item ends up with Active set
        /// to true.
        /// </summary>
        public new void AddRange(IEnumerable<T> collection)
        {
            foreach(T t in collection)
            {
                Add(t);
            }
        }

        public void AddRange(IEnumerable<T> collection, bool active)
        {
            foreach (T t in collection)
            {
                Add(t,active);
            }
        }

        public new void Remove(T item)
        {
            // The flag is cleared even when the item is not in the list and nothing is removed.
            item.Active = false;
            base.Remove(item);
        }

        public new void Insert(int index, T item)
        {
            item.Active = true;
            base.Insert(index, item);
        }

        public new void RemoveAt(int index)
        {
            // The item is read before removal, so an out-of-range index throws here and nothing
            // changes.
            T item = this[index];
            item.Active = false;
            base.RemoveAt(index);
        }

    }
    
}
