/*
 * Sets the contract for an initializer: subclasses report a State, clear it and do their work in
 * Execute(bool isForce). The base class adds a shortcut without force and a background run. The
 * background overload runs Execute(isForce) on a BackgroundWorker and raises Initialzied when it
 * finishes. ChangeWait lets subclasses send progress text to WaitMessage subscribers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GalraNix.Globals;

namespace GaldaLix.Initialize
{
    /// <summary>
    /// 基础初始化器
    /// </summary>
    public abstract class InitializerBase
    {

        #region 私有变量
        protected WaitMessageHandler _waitMessageHandler;
        protected InitializedHandler _initializedHandler;
        #endregion

        /// <summary>
        /// 获取当前状态
        /// </summary>
        public abstract InitializerState State
        {
            get;
        }

        /// <summary>
        /// 清理状态
        /// </summary>
        public abstract void ClearState();

        /// <summary>
        /// 执行初始化工作
        /// </summary>
        /// <returns>执行初始化成功与否</returns>
        public abstract bool Execute(bool isForce);

        public bool Execute()
        {
            return this.Execute(false);
        }

        /// <summary>
        /// Returns false unless a subclass overrides it.
        /// </summary>
        public virtual bool Execute(bool isForce,CastleConfigType castleType)
        {
            return false;
        }

        readonly BackgroundWorker worker = new BackgroundWorker();
        public void Execute(bool isForce, bool isAsync)
        {
            // A call made while the worker is busy is dropped, so one background run happens at a
            // time; removing each handler before adding it keeps it attached once across repeated
            // runs.
            if (!worker.IsBusy)
            {
                worker.DoWork -= worker_DoWork;
                worker.DoWork += worker_DoWork;
                worker.RunWorkerCompleted -= worker_RunWorkerCompleted;
                worker.RunWorkerCompleted += worker_RunWorkerCompleted;
                worker.RunWorkerAsync(isForce);
            }
        }

        /// <summary>
        /// e.Result stays null because worker_DoWork does not set it.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_initializedHandler != null)
            {
                _initializedHandler(sender, e);
            }
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Execute((bool)e.Argument);
        }

        #region 事件

        public event InitializedHandler Initialzied
        {
            add
            {
                // A handler added once State is Initialized is dropped without notice; removing
                // before adding keeps a handler from being attached twice.
                if (this.State != InitializerState.Initialized)
                {
                    _initializedHandler -= value;
                    _initializedHandler += value;
                }
            }
            remove
            {
                _initializedHandler -= value;
            }
        }

        public delegate void InitializedHandler(object sender, EventArgs e);

        /// <summary>
        /// Does nothing when WaitMessage has no subscribers.
        /// </summary>
        protected void ChangeWait(string msg)
        {
            if (_waitMessageHandler != null)
            {
                _waitMessageHandler(msg);
            }
        }

        public event WaitMessageHandler WaitMessage
        {
            add
            {
                _waitMessageHandler += value;
            }
            remove
            {
                _waitMessageHandler -= value;
            }
        }


        #endregion

    }
}
