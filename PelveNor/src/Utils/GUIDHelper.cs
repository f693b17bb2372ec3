/*
 * Hands out new GUIDs through one lazily created shared instance, which is built under a lock with
 * a null test before and after locking.
 */
using System;

namespace PelveNor.Utils
{
    public class GUIDHelper
    {
        private static readonly Object obj = new Object();

        private static GUIDHelper _createLocalJsonHelper;
        public static GUIDHelper Instance
        {
            get
            {
                if (_createLocalJsonHelper == null)
                {
                    lock (obj)
                    {
                        // The second null test inside the lock keeps two threads that both saw
                        // null from each creating an instance.
                        if (_createLocalJsonHelper == null)
                        {
                            _createLocalJsonHelper = new GUIDHelper();
                        }
                    }
                }
                return _createLocalJsonHelper;
            }
            // The public setter replaces the shared instance directly, without taking the lock.
            set { _createLocalJsonHelper = value; }
        }


        public Guid GetGuid()
        {
            // Each call returns a newly generated GUID.
            return Guid.NewGuid();
        }
    }
}
