/*
 * Delays and merges calls to an OperationManager: ExecuteDelay schedules a single run on a
 * one-shot System.Threading.Timer, aiming at ThrottleSpan milliseconds after the Stopwatch was
 * last restarted, and ExecuteImmediate schedules it at once. The timer callback runs the operation
 * on a thread-pool thread, raises ThrottleCompleted with the result and restarts the Stopwatch.
 * The SpinLock guards the timer and watch updates made by the two Execute methods.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using GalraNix.Helper;
using System.Security.AccessControl;

namespace GalraNix.Manager
{
    // Summary:
    //     延迟触发器，提供在指定时间间隔内估计触发完成   线程安全
    public class ThrottleManager<T> : IDisposable
    {
        public ThrottleManager(OperationManager<T> operation) :
            this(operation, 2000, true) { }

        public ThrottleManager(OperationManager<T> operation, int throttleSpan)
            : this(operation, throttleSpan, true)
        {
        }
         
        public ThrottleManager(OperationManager<T> operation, int throttleSpan, bool enableReset)
        {
            this.Operation = operation;
            this.ThrottleSpan = throttleSpan;
            this.EnableReset = enableReset;
            // No due time is given, so the timer stays idle until ExecuteDelay or ExecuteImmediate
            // calls Change.
            this.s_ThrottleTimer = new System.Threading.Timer((obj) =>
            {
                this.ExecuteOpetionRaiseEvent();
            });
            this.s_Watch = new Stopwatch();
        }

        /// <summary>
        /// Raised on the timer's thread-pool thread, so a handler touching Windows Forms controls
        /// has to marshal to the UI thread.
        /// </summary>
        public event EventHandler<ThrottleCompletedArgs<T>> ThrottleCompleted;
        /// <summary>
        /// 操作
        /// </summary>
        private OperationManager<T> s_Operation;
        /// <summary>
        /// 触发时间段（毫秒）
        /// </summary>
        private int s_ThrottleSpan;
        /// <summary>
        /// 是否允许延长周期，如果允许，不断的调用ExecuteDelay，会延迟触发事件的发生；如果不允许，则每次周期触发
        /// </summary>
        private bool s_EnableReset;

        /// <summary>
        /// 计时器
        /// </summary>
        private System.Threading.Timer s_ThrottleTimer;

        /// <summary>
        /// 计时器
        /// </summary>
        private Stopwatch s_Watch;

        private GalraNix.Helper.SpinLock s_SpinLock = new GalraNix.Helper.SpinLock();

        public OperationManager<T> Operation
        {
            get { return s_Operation; }
            private set { s_Operation = value; }
        }

        public int ThrottleSpan
        {
            get { return s_ThrottleSpan; }
            set { s_ThrottleSpan = value; }
        }

        public bool EnableReset
        {
            get { return s_EnableReset; }
            set { s_EnableReset = value; }
        }

        /// <summary>
        /// 设置超时触发事件
        /// </summary>
        public void ExecuteDelay()
        {
            s_SpinLock.Enter();

            if (!s_Watch.IsRunning)
                s_Watch.Start();

            // Example with ThrottleSpan 2000: a first call at t=0 starts the watch and sets the
            // timer to 2000; a call at t=500 resets it to 1500, so the run stays at t=2000 instead
            // of moving later. A call made after the span has passed without a run fires at once.
            long elpasedTime = s_Watch.ElapsedMilliseconds;
            if (elpasedTime >= ThrottleSpan)
            {
                // Period Infinite makes each Change a one-shot; a later Change replaces the
                // pending due time, so calls within one span produce one run.
                s_ThrottleTimer.Change(0, Timeout.Infinite);
                s_Watch.Reset();
                s_Watch.Start();
            }
            else
            {
                s_ThrottleTimer.Change(ThrottleSpan - elpasedTime, Timeout.Infinite);
            }

            s_SpinLock.Leave();
        }

        public void ExecuteImmediate()
        {
            s_SpinLock.Enter();
            s_ThrottleTimer.Change(0, Timeout.Infinite);
            s_Watch.Reset();
            s_Watch.Start();
            s_SpinLock.Leave();
        }

        private void ExecuteOpetionRaiseEvent()
        {
            var x = this.Operation.Execute();

            if (ThrottleCompleted != null)
            {
                ThrottleCompleted(this, new ThrottleCompletedArgs<T>(x));
            }

            // Restarting here makes the next ExecuteDelay measure from this run, so a call 100 ms
            // after it waits about 1900 ms.
            this.s_Watch.Reset();
            this.s_Watch.Start();
        }

        public void Dispose()
        {
            // Only the timer is released; after this, ExecuteDelay and ExecuteImmediate throw
            // ObjectDisposedException from Change.
            this.s_ThrottleTimer.Dispose();
            this.s_Watch.Stop();
        }
    }
}
