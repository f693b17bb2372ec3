using System.Collections.Generic;

namespace GalraNix
{
    /// <summary> 
    /// 用来代替原sys.collections的字典类型, 便于增加自定义方法
    /// Represents a collection of keys and values.
    /// </summary> 
    /// <typeparam name="TKey"> The type of the keys in the dictionary. </typeparam> 
    /// <typeparam name="TValue"> The type of the values in the dictionary. </typeparam> 
    public class EMDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        /// <summary>
        /// 临时的Value
        /// </summary>
        public TValue tmpValue;

        /// <summary> 
        /// Initializes a new instance of the EMDictionary class that is empty, has the specified initial capacity, and uses the default equality comparer for the key type. 
        /// </summary> 
        /// <param name="capacity"> The initial number of elements that the EMDictionary can contain. </param> 
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        ///    <paramref name="capacity" /> is less than 0.</exception>
        public EMDictionary(int capacity)
            : base(capacity) { }

        /// <summary>
        /// 增加或替换指定的key和value
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="isReplace">if set to <c>true</c> [is replace].</param>
        /// <returns></returns>
        public EMDictionary<TKey, TValue> Add_Custom(TKey key, TValue value, bool isReplace)
        {
            // On a duplicate key the existing value is kept unless isReplace is set, and no
            // exception is raised. A null key throws from TryGetValue.
            if (base.TryGetValue(key, out tmpValue) == false)
            {
                base.Add(key, value);
            }
            else
            {
                if (isReplace)
                {
                    base[key] = value;
                }
            }

            // Returns this so calls can be chained.
            return this;
        }

        /// <summary>
        /// Gets the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public TValue GetValue(TKey key)
        {
            // Every lookup writes the shared tmpValue field, so even this read mutates the
            // instance.
            if (base.TryGetValue(key, out tmpValue) == false)
            {
                // A missing key gives default(TValue), null or 0, which cannot be told apart from
                // a stored default.
                return default(TValue);
            }
            else
            {
                return base[key];
            }
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="dic">The dic.</param>
        /// <param name="isReplace">if set to <c>true</c> [is replace].</param>
        /// <returns></returns>
        public EMDictionary<TKey, TValue> AddRange_Custom(Dictionary<TKey, TValue> dic, bool isReplace)
        {
            tmpValue = default(TValue);
            // Keys are merged in dic's enumeration order. With isReplace false, keys already
            // present keep their values. A null dic throws.
            foreach (TKey item in dic.Keys)
            {
                Add_Custom(item, dic[item], isReplace);
            }

            return this;
        }
    }
}
