/*
 * Generic base giving each derived type T one lazily created shared instance, built with T's
 * parameterless constructor on the first read of Instance. Initialize replaces the stored
 * instance; after Reset the next read builds a fresh one.
 */
using System;

namespace GalraNix.Entity
{
    public abstract class Singleton<T> where T:class,new()
    {
        private static readonly object s_lock = new Object();
        private static T s_Instance;

        public static T Instance
        {
            get
            {
                // Double-checked: the outer test skips the lock once created, the inner test stops
                // two threads that both saw null from each building one.
                if (s_Instance == null)
                {
                    lock (s_lock)
                    {
                        if (s_Instance == null)
                            s_Instance = new T();
                    }
                }

                return s_Instance;
            }
        }

        /// <summary>
        /// 初始化单体实例（谨慎使用：覆盖已有实例）
        /// </summary>
        /// <param name="instance"></param>
        public static void Initialize(T instance)
        {
            s_Instance = instance;
        }

        /// <summary>
        /// 重置单体实例
        /// </summary>
        public static void Reset()
        {
            s_Instance = default(T);
        }
    }
}
