/*
 * Hands out new random GUIDs through a lazily created shared instance.
 */
using System;

namespace IxreBex.Utils
{
    public class GUIDHelper
    {
        private static volatile GUIDHelper _createLocalJsonHelper;
        private static readonly object obj = new object();
        public GUIDHelper()
        {
        }

        public static GUIDHelper Instance
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the instance exists,
                // and the inner one stops two threads that both saw null from each creating one.
                // Volatile makes the published reference visible to other threads.
                if (_createLocalJsonHelper == null)
                {
                    lock (obj)
                    {
                        if (_createLocalJsonHelper == null)
                        {
                            _createLocalJsonHelper = new GUIDHelper();
                        }
                    }
                }
                return _createLocalJsonHelper;
            }
            // A caller may replace the shared instance; setting null makes the next read create a
            // fresh one.
            set { _createLocalJsonHelper = value; }
        }

        public Guid GetGuid()
        {
            return Guid.NewGuid();
        }
    }
}
