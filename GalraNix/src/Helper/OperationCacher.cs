/*
 * Memoises one string-to-List<ObjectParamter> function, which is set through SetOperation and must
 * be set before Operate is called. With selfClear, a one-shot timer is pushed back on every
 * Operate call, so the whole cache empties 60 seconds after the latest call.
 */
namespace GalraNix.Helper
{
    using LanraVel;
    using GalraNix.Entity;
    using System.Collections.Generic;
    using System.Threading;

    public class OperationCacher
    {
        private FunctionInvoker _operation;
        private Dictionary<string, List<ObjectParamter>> innerCache;
        /// <summary>
        /// SpinLock is a struct, so this field must not be readonly, or Enter and Leave would act
        /// on copies.
        /// </summary>
        private SpinLock _SpinLock;
        private Timer _Timer;
        private int dueTime;

        public OperationCacher(bool selfClear)
        {
            this.innerCache = new Dictionary<string, List<ObjectParamter>>();
            this._SpinLock = new SpinLock();
            if (selfClear)
            {
                this._Timer = new Timer((obj) => {
                    this.ClearCache();
                });
                // 0xea60 is 60000 ms, the idle delay before ClearCache runs.
                this.dueTime = 0xea60;
            }
        }

        private void ClearCache()
        {
            this._SpinLock.Enter();
            this.innerCache.Clear();
            this._SpinLock.Leave();
        }

        public List<ObjectParamter> Operate(string argument)
        {
            List<ObjectParamter> local1;
            // A result is stored even when it is null. A null argument throws
            // ArgumentNullException from the lookup.
            if (!this.innerCache.TryGetValue(argument, out local1))
            {
                this._SpinLock.Enter();
                try
                {
                    local1 = this._operation(argument);
                    this.innerCache.Add(argument, local1);
                }
                finally
                {
                    this._SpinLock.Leave();
                }
            }
            if (this._Timer != null)
            {
                this._Timer.Change(this.dueTime, -1);
            }
            return local1;
        }

        public void SetOperation(FunctionInvoker operation)
        {
            this._operation = operation;
        }
    }
}
