/*
 * Event arguments carrying the ResultCollection<T> passed to the constructor; Result exposes it,
 * and the private setter keeps callers from replacing it.
 */
using System;

namespace GalraNix.Manager
{
    public class ThrottleCompletedArgs<T> : EventArgs
    {
        private ResultCollection<T> s_ResultCollection;

        public ThrottleCompletedArgs(ResultCollection<T> collectionResult)
        {
            s_ResultCollection = collectionResult;
        }

        public ResultCollection<T> Result
        {
            get { return s_ResultCollection; }
            private set { s_ResultCollection = value; }
        }

    }
}
