using System;
using System.Threading;

namespace LanraVel
{
    /// <summary>
    /// Starts out completed. Reset marks it completed again and signals the wait handle if one has
    /// been created.
    /// </summary>
    class AsyncProxyResult : IAsyncResult
    {
        private object stateObject;
        private ManualResetEvent waitHandle=null;
        private bool completed = true;
        public AsyncProxyResult(object stateObject)
        {
            this.stateObject=stateObject;
        }
        public object AsyncState
        {
            get { return stateObject; }
        }
        public void Reset()
        {
            this.completed = true;
            if (waitHandle != null) waitHandle.Set();
        }
        public WaitHandle AsyncWaitHandle
        {
            get
            {
                // The handle is created lazily and unsignaled, even when IsCompleted is already
                // true, so a wait on it returns only after Reset is called.
                if (this.waitHandle == null)
                {
                    this.waitHandle = new ManualResetEvent(false);
                }
                return this.waitHandle;
            }
        }
        public bool CompletedSynchronously
        {
            get { return false; }
        }
        public bool IsCompleted
        {
            get { return completed; }
        }
    }
}
