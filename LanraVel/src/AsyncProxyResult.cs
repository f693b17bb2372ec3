using System;
using System.Threading;

namespace LanraVel
{
    /// <summary>
    /// Starts out not completed. Reset marks it completed and signals the wait handle if one has
    /// been created.
    /// </summary>
    class AsyncProxyResult : IAsyncResult
    {
        private object stateObject;
        private ManualResetEvent waitHandle=null;
        private bool completed = false;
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
                // The handle is created lazily and starts signaled when IsCompleted is already
                // true, so a wait on a completed result returns at once.
                if (this.waitHandle == null)
                {
                    this.waitHandle = new ManualResetEvent(this.completed);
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
