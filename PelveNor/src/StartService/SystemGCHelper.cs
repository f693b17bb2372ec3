/*
 * Forces a full garbage collection. It collects, waits for pending finalizers, and then collects
 * again, so objects freed by those finalizers are reclaimed in the same call.
 */
using System;
using CyriTo;

namespace PelveNor.StartService
{
    public class SystemGCHelper
    {
        /// <summary>
        /// 清理内存
        /// </summary>
        public static void FlushMemory()
        {
            GarbageCollect();
        }


        /// <summary>
        /// GarbageCollect
        /// </summary>
        static void GarbageCollect()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
