/*
 * Caches objects process-wide in the current AppDomain's named data slots, keyed by string. Expiry
 * is optional: SetData with seconds records an expiry time in a dictionary kept in its own slot
 * under Consts.CachePolicyKey, and ExpireCacheCollect clears slots whose time has passed. Reads
 * never check expiry, so an expired item stays readable until a collect runs.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using GalraNix.Const;

namespace GalraNix.Globals
{
    public sealed class DomainCache
    {
        /// <summary>
        /// 确定缓存中是否包含名称。
        /// </summary>
        /// <returns>
        /// 如果缓存中包含该项，则为 true；否则为 false。
        /// </returns>
        public static bool Contains(string key)
        {
            object obj = AppDomain.CurrentDomain.GetData(key);
            // A slot holding null counts as absent, so Contains is false after Clear.
            return obj != null;
        }

        public static object GetData(string key)
        {
            return GetData<object>(key);
        }


        /// <summary>
        /// 获取缓存数据
        /// </summary>
        public static T GetData<T>(string key)
        {
            var temp = AppDomain.CurrentDomain.GetData(key);
            // A missing slot or a value of another type gives default(T), for example null for
            // reference types and 0 for GetData<int>.
            return (temp is T) ? (T)temp : default(T);
        }

        /// <summary>
        /// 将指定项插入到缓存中。
        /// </summary>
        public static void SetData(string key, object obj)
        {
            AppDomain.CurrentDomain.SetData(key, obj);
        }

        /// <summary>
        /// 将指定项插入到缓存中，并设置过期时间。
        /// </summary>
        /// <param name="effectiveSeconds">过期时间,单位秒，最少30秒,10min = 600s ,30min=1800s</param>
        public static void SetData(string key, object obj, long effectiveSeconds)//单位秒
        {
            // Rejects spans under 30 seconds; 600 records an expiry ten minutes from now, and only
            // then is the value itself written.
            if (effectiveSeconds < 30)
            {
                throw new Exception("Do not support less than 30 seconds cache.");
            }
            UpdateCachePolicy(key, DateTime.Now.AddSeconds(effectiveSeconds));
            SetData(key, obj);
        }

        /// <summary>
        /// 从缓存中移除项。
        /// </summary>
        public static void Clear(string key)
        {
            AppDomain.CurrentDomain.SetData(key, null);
        }

        /// <summary>
        /// 回收过期缓存
        /// </summary>
        public static void ExpireCacheCollect()
        {
            IDictionary<string, DateTime> ht = GetData<IDictionary<string, DateTime>>(Consts.CachePolicyKey);
            if (ht != null)
            {
                foreach (KeyValuePair<string, DateTime> de in ht)
                {
                    // Clearing nulls the value slot but leaves its entry in the policy dictionary.
                    if (de.Value <= DateTime.Now)//已经过期
                    {
                        Clear(de.Key);
                    }
                }
            }
        }

        /// <summary>
        /// 更新缓存时间
        /// </summary>
        public static void UpdateCachePolicy(string key, DateTime expireTime)
        {
            // An existing dictionary is changed in place, a new one is created and stored on first
            // use, and remove-then-add replaces an expiry already set for the key.
            IDictionary<string, DateTime> ht = GetData<IDictionary<string, DateTime>>(Consts.CachePolicyKey) ?? new Dictionary<string, DateTime>();
            if (ht.ContainsKey(key))
            {
                ht.Remove(key);
            }
            ht.Add(key, expireTime);
            SetData(Consts.CachePolicyKey, ht);
        }
    }
}
