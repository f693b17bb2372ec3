/*
 * Keeps one background worker, reached through Current, that reloads the bond primary-info table
 * into CacheBondInfo.CacheBondPrimaryList and then sleeps an hour. It repeats for as long as the
 * running flag stays set. Start sets the flag and launches the below-normal-priority background
 * thread; Stop only clears the flag.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CyriTo;

namespace RenmeDor
{
    public class Cacher
    {
        private static readonly Cacher instance = new Cacher();

        public static Cacher Current
        {
            get { return instance; }
        }

        private bool isRunning;
        private IApp app = ServiceHelper.GetService<IApp>();
        private Thread thread;
        private Dictionary<string, object> cacheDict = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);

        private Cacher()
        {
            this.thread = new Thread(Run);
            this.thread.Priority = ThreadPriority.BelowNormal;
            this.thread.IsBackground = true;
        }

        private void Run()
        {
            while (isRunning)
            {
                try
                {
                    var dataTable = CacheBondInfo.GetBondPrimayInfo();
                    // The as-cast stores null whenever the loaded object is not a
                    // Dictionary<string, BondPrimaryInfo>.
                    CacheBondInfo.CacheBondPrimaryList = dataTable as Dictionary<string, BondPrimaryInfo>;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                }
                // Sleeps 3,600,000 ms (1 hour) between reloads, whether or not loading threw.
                Thread.Sleep(1000 * 3600);
            }
        }

        public void Start()
        {
            this.isRunning = true;
            this.thread.Start();
        }

        /// <summary>
        /// The flag is read only at the top of the loop, so the thread finishes its current sleep
        /// before it exits.
        /// </summary>
        public void Stop()
        {
            this.isRunning = false;
        }
    }
}
