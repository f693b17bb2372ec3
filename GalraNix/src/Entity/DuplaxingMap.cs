/*
 * A Dictionary that also keeps a reverse index from each value to the set of keys currently mapped
 * to it, so callers can fetch every key that shares a value. Add, Remove, the indexer and Clear
 * hide the base members to keep both maps in step. Add first drops any old entry for the key, then
 * writes the forward entry, then files the key under its new value.
 */
using System.Collections.Generic;
using System.Linq;

namespace GalraNix.Entity
{
    /// <summary>
    /// 支援反向索引的数据结构，不可存在重复键与值
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public class DuplaxingMap<TKey,TValue>:Dictionary<TKey,TValue>
    {
        private Dictionary<TValue, Set<TKey>> s_ReverseDictionary = new Dictionary<TValue,Set<TKey>>();
        public new void Add(TKey key, TValue value)
        {
            // Removing first moves a re-added key instead of listing it under two values: after
            // k→"a" then Add(k,"b"), RetrieveSameKeys("a") no longer yields k.
            Remove(key);
            base[key] = value;
            AddToReverseDictionary(key, value);
        }
        public new bool Remove(TKey key)
        {
            if (base.ContainsKey(key))
            {
                TValue oldValue = this[key];
                // The old value is read from the forward map, so this must run before base.Remove.
                Set<TKey> oldSet = s_ReverseDictionary[oldValue];
                oldSet.Remove(key);
                base.Remove(key);
                return true;
            }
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
                // Assignment through the indexer goes through Add, so it also updates the reverse
                // index.
                Add(key, value); 
            }
        }

        public new void Clear()
        {
            base.Clear();
            s_ReverseDictionary.Clear();
        }
        public IEnumerable<TKey> RetrieveSameKeys(TValue value)
        {
            if (s_ReverseDictionary.ContainsKey(value))
            {
                Set<TKey> keys = s_ReverseDictionary[value];
                // ToArray hands back a new array, so later map changes do not alter what the
                // caller holds; an unknown value gives null, not an empty sequence.
                return keys.ToArray();
            }
            return null;
        }
        private void AddToReverseDictionary(TKey key, TValue value)
        {
            Set<TKey> keys;
            if (s_ReverseDictionary.ContainsKey(value))
            {
                keys = s_ReverseDictionary[value];
            }
            else
            {
                keys = new Set<TKey>();
                // The first key stored for a value creates that value's key set.
                s_ReverseDictionary.Add(value, keys);
            }
            keys.Add(key);
        }
    }
}
