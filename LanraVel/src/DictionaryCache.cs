using System;
using System.Collections.Generic;

namespace LanraVel
{
    /// <summary>
    /// 缓存过期方式
    /// </summary>
    public class CacheOptions
    {
        private TimeSpan slidingExpiration;

        public TimeSpan Sliding
        {
            get { return slidingExpiration; }
        }

        /// <summary>
        /// 最后一次读取后超过 span 未再读取即过期
        /// </summary>
        public static CacheOptions SlidingExpiration(TimeSpan span)
        {
            return new CacheOptions { slidingExpiration = span };
        }
    }

    /// <summary>
    /// 进程内的键值缓存（各实例共用同一份数据）
    /// </summary>
    public class DictionaryCache
    {
        private class Entry
        {
            public object Value;
            public CacheOptions Options;
            public DateTime LastAccess;
        }

        private static readonly Dictionary<string, Entry> entries = new Dictionary<string, Entry>();

        /// <summary>
        /// 取缓存值；没有或已过期时返回null
        /// </summary>
        public object Get(string key)
        {
            lock (entries)
            {
                Entry entry;
                if (!entries.TryGetValue(key, out entry))
                {
                    return null;
                }
                DateTime now = DateTime.Now;
                if (entry.Options != null && now - entry.LastAccess > entry.Options.Sliding)
                {
                    entries.Remove(key);
                    return null;
                }
                entry.LastAccess = now;
                return entry.Value;
            }
        }

        public void Set(string key, object value, CacheOptions options)
        {
            lock (entries)
            {
                entries[key] = new Entry { Value = value, Options = options, LastAccess = DateTime.Now };
            }
        }
    }
}
