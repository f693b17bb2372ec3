/*
 * Orders records keyed by FieldIndex by the value stored under one chosen key, ascending or
 * descending. In ascending mode, records missing the key sort before records that have it; in
 * descending mode they sort after. Two records that both lack the key compare equal. Values
 * present under the key are compared with Comparer.Default, so they must implement IComparable.
 */
using System.Collections.Generic;
using System.Collections;

namespace LorreNor
{
    public class CompareFieldIndexValue : IComparer<Dictionary<FieldIndex, object>>
    {
        private FieldIndex _SortIndex;
        private SortMode _SortMode;

        public CompareFieldIndexValue(FieldIndex sortIndex, SortMode sortMode)
        {
            _SortIndex = sortIndex;
            _SortMode = sortMode;
        }

        #region IComparer<Dictionary<FieldIndex,object>> 成员

        /// <summary>
        /// A SortMode other than the two handled here falls through to 0, so every pair compares
        /// equal.
        /// </summary>
        public int Compare(Dictionary<FieldIndex, object> a, Dictionary<FieldIndex, object> b)
        {
            if (_SortMode == SortMode.Mode_ASC)
            {
                if (!a.ContainsKey(_SortIndex) && !b.ContainsKey(_SortIndex))
                {
                    return 0;
                }
                else if (!a.ContainsKey(_SortIndex) && b.ContainsKey(_SortIndex))
                {
                    return -1;
                }
                else if (a.ContainsKey(_SortIndex) && !b.ContainsKey(_SortIndex))
                {
                    return 1;
                }
                else
                {
                    return Comparer.Default.Compare(a[_SortIndex], b[_SortIndex]);
                }
            }
            else if (_SortMode == SortMode.Mode_DESC)
            {
                if (!a.ContainsKey(_SortIndex) && !b.ContainsKey(_SortIndex))
                {
                    return 0;
                }
                else if (!a.ContainsKey(_SortIndex) && b.ContainsKey(_SortIndex))
                {
                    return 1;
                }
                else if (a.ContainsKey(_SortIndex) && !b.ContainsKey(_SortIndex))
                {
                    return -1;
                }
                else
                {
                    // Negating reverses the ascending order; for values 3 and 5, ascending gives a
                    // negative result and this gives a positive one, so 5 sorts first.
                    return Comparer.Default.Compare(a[_SortIndex], b[_SortIndex]) * -1;
                }
            }
            return 0;
        }

        #endregion
    }
}
