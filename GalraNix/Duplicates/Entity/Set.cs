/*
 * Keeps a collection of distinct keys by storing each as a dictionary key with a null value, so
 * Add and Remove can report whether anything changed.
 */
using System.Collections.Generic;

namespace GalraNix.Entity
{
    /// <summary>
    /// 集合类
    /// </summary>
    public class Set<T>
    {
        /// <summary>
        /// Only the keys matter; Add stores null as every value.
        /// </summary>
        private Dictionary<T, object> s_AllKeys;//HashTable storage which store all keys.
        public Set()
        {
            s_AllKeys = new Dictionary<T, object>();
        }

        public Set(int length)
        {
            // The length is only an initial capacity hint; the set still grows past it.
            s_AllKeys = new Dictionary<T, object>(length);
        }

        /// <summary>
        /// 添加一个Key
        /// </summary>
        public bool Add(T key)
        {
            bool result = false;
            // A duplicate key returns false instead of throwing, as Dictionary.Add would.
            if (!s_AllKeys.ContainsKey(key))
            {
                s_AllKeys.Add(key, null);
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 移除Key
        /// </summary>
        public bool Remove(T key)
        {
            bool result = false;
            if (s_AllKeys.ContainsKey(key))
            {
                s_AllKeys.Remove(key);
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 转换为数组
        /// </summary>
        public IEnumerable<T> ToArray()
        {
            // Returns the dictionary's live key collection, not a copy, so later Add or Remove
            // calls show through it.
            return s_AllKeys.Keys;
        }

        /// <summary>
        /// 清空集合内容
        /// </summary>
        public void Clear()
        {
            s_AllKeys.Clear();
        }
    }// !class
}
