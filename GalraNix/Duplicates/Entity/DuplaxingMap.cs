/*
 * Dictionary that also keeps a reverse index from each value to the set of keys holding it, so all
 * keys sharing a value can be retrieved. Add, Remove, the indexer and Clear hide the base members
 * with new and update both maps; calls made through a Dictionary<TKey, TValue> reference reach the
 * base members and leave the reverse index out of step.
 */
using System.Collections.Generic;

namespace GalraNix.Entity
{
    /// <summary>
    /// 带反向查找的字典,可根据值取回所有对应的键
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public class DuplaxingMap<TKey, TValue> : Dictionary<TKey, TValue>, IDictionary<TKey, TValue>, ICollection<KeyValuePair<TKey, TValue>>, IEnumerable<KeyValuePair<TKey, TValue>>, System.Collections.IEnumerable
    {
        /// <summary>
        /// 反向字典:值到键集合
        /// </summary>
        private Dictionary<TValue, Set<TKey>> s_ReverseDictionary = new Dictionary<TValue, Set<TKey>>();

        /// <summary>
        /// Before overwriting, the key leaves its old value's set: Add("a",1), Add("b",1),
        /// Add("a",2) leaves 1 → {b} and 2 → {a}. Unlike Dictionary.Add, an existing key is
        /// overwritten, not rejected; a null value cannot be indexed, since the reverse dictionary
        /// rejects null keys.
        /// </summary>
        public new void Add(TKey key, TValue value)
        {
            TValue oldValue;
            Set<TKey> oldSet;
            if (base.TryGetValue(key, out oldValue) && oldValue != null && s_ReverseDictionary.TryGetValue(oldValue, out oldSet))
                oldSet.Remove(key);
            base[key] = value;
            AddToReverseDictionary(key, value);
        }

        /// <summary>
        /// The emptied set stays in the reverse index, so RetrieveSameKeys for that value then
        /// returns an empty array rather than null.
        /// </summary>
        public new bool Remove(TKey key)
        {
            if (base.ContainsKey(key))
            {
                TValue key2 = this[key];
                Set<TKey> set = this.s_ReverseDictionary[key2];
                set.Remove(key);
                base.Remove(key);
                return true;
            }
            else
                return false;
        }

        public new TValue this[TKey key]
        {
            get
            {
                return base[key];
            }
            set
            {
                this.Add(key, value);
            }
        }

        public new void Clear()
        {
            this.s_ReverseDictionary.Clear();
            base.Clear();
        }

        /// <summary>
        /// Returns null for a value never added, and the set's ToArray result otherwise.
        /// </summary>
        public IEnumerable<TKey> RetrieveSameKeys(TValue value)
        {
            if (this.s_ReverseDictionary.ContainsKey(value))
            {
                Set<TKey> set = this.s_ReverseDictionary[value];
                return set.ToArray();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 将value-key对插入到了反向字典表中去
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        private void AddToReverseDictionary(TKey key, TValue value)
        {
            Set<TKey> set;
            if (s_ReverseDictionary.ContainsKey(value))
            {
                set = s_ReverseDictionary[value];
            }
            else
            {
                set = new Set<TKey>();
                s_ReverseDictionary.Add(value, set);
            }
            set.Add(key);
        }
    }
}
