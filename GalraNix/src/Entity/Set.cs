/*
 * Set of distinct values built on a Dictionary whose keys are the members and whose values are
 * always null. Add and Remove return whether the set actually changed, so a duplicate add or a
 * missing remove returns false instead of throwing.
 */
using System.Collections.Generic;

namespace GalraNix.Entity
{
    /// <summary>
    /// 集合类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Set<T>
    {
        #region Private Fields Define

        private Dictionary<T, object> s_AllKeys = null;
        #endregion End of Private Fields Define

        #region Constructor

        public Set() 
        {
            this.s_AllKeys = new Dictionary<T, object>();
        }

        public Set(int length)
        {
            // Pre-sizes the dictionary; a negative length makes the Dictionary constructor throw.
            this.s_AllKeys = new Dictionary<T, object>(length);
        }
        #endregion End of Constructor

        #region Public Methods

        public bool Add(T key)
        {
            bool returnValue = false;
            // For a reference-type T, a null key makes ContainsKey throw ArgumentNullException.
            if (!this.s_AllKeys.ContainsKey(key))
            {
                this.s_AllKeys.Add(key, null);
                returnValue = true;
            }
            else 
            {
                returnValue = false;
            }

            return returnValue;
        }

        public bool Remove(T key)
        {
            bool returnValue = false;
            if (this.s_AllKeys.ContainsKey(key))
            {
                this.s_AllKeys.Remove(key);
                returnValue = true;
            }
            else 
            {
                returnValue = false;
            }
            return returnValue;
        }

        public IEnumerable<T> ToArray()
        {
            // Returns the dictionary's live key collection, not an array or copy: later changes
            // show through it, and changing the set while enumerating throws
            // InvalidOperationException.
            return this.s_AllKeys.Keys;
        }

        public void Clear() 
        {
            this.s_AllKeys.Clear();
        }
        #endregion End of Public Methods
    }
}
