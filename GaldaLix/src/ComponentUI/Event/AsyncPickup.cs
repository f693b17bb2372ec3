using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Text.RegularExpressions;
using GalraNix.Helper;

namespace GaldaLix.ComponentUI.Event
{
    /// <summary>
    /// 异步采集工具类
    /// 说明：快捷键帮助功能 + 文件目录搜索
    /// </summary>
    public class AsyncPickup : IDisposable
    {
        // 异步管理器构造
        public AsyncPickup()
        {
            // Auto-reset: each Set releases one wait of the pickup thread.
            s_Trigger = new AutoResetEvent(false);
            NeedRepickup = false;
            IsTerminated = false;
            IntializeThread();
        }

        // 管理器管理线程
        private void IntializeThread()
        {
            // Foreground thread; it keeps the process alive until it leaves its loop.
            PickupThread = new Thread(Pickup);
            PickupThread.Start();
        }

        // 文本框输入改变事件被触发
        public void Change(string changedValue)
        {
            // 开启信号传输
            s_Trigger.Set();

            // Ordinal compare. A repeated value still sets the trigger but leaves NeedRepickup as
            // it was.
            if (string.CompareOrdinal(WorkingValue, changedValue) != 0)
            {
                WorkingValue = changedValue;
                NeedRepickup = true;
            }
        }

        // 释放资源
        private void TerminateThread()
        {
            IsTerminated = true;
        }

        /// <summary>
        /// 采集
        /// </summary>
        private void Pickup()
        {
            try
            {
                // IsTerminated is checked before and after each wake; Dispose sets the trigger so
                // a blocked WaitOne returns and the loop ends. Other exceptions are caught and
                // logged.
                while ((!IsTerminated) && s_Trigger.WaitOne() && (!IsTerminated)) //等待消息直到终止
                {
                    // Short pause so that quick successive keystrokes fold into one pass.
                    Thread.Sleep(10);

                    // Clears any Set that arrived during the pause; a Set during the pass causes
                    // a further pass.
                    s_Trigger.Reset();
                    try
                    {
                        IterateOverAll();
                    }
                    catch (Exception ex) { LogHelper.Error(ex); }
                }
            }
            catch (Exception ex) { LogHelper.Error(ex); }
        }

        /// <summary>
        /// 遍历所有选项
        /// </summary>
        private void IterateOverAll()
        {
            // The same list instance is cleared and reused, so handlers must not keep it past the
            // event.
            pickedupItems.Clear();

            // Handlers fill the list on the pickup thread and must marshal to the UI themselves.
            if (SearchContext != null)
                SearchContext(this, new PickupCompletedArgs<ListViewItem>(pickedupItems, NeedRepickup));

            OnFillListView(pickedupItems);
        }

        /// <summary>
        /// 填充数据到ListView
        /// </summary>
        /// <param name="lvwItems">已采集的选项</param>
        private void OnFillListView(SortedList<double, ListViewItem> lvwItems)
        {
            if (PickupCompleted != null)
            {
                PickupCompleted(this, new PickupCompletedArgs<ListViewItem>(lvwItems));
            }
        }

        #region IDispose 释放资源
        public void Dispose()
        {
            // Marking termination and setting the trigger wakes a blocked WaitOne, so the thread
            // leaves its loop.
            TerminateThread();
            s_Trigger.Set();

            s_Trigger.Close();
            s_Trigger = null;
        }
        #endregion

        #region 字段+属性
        // 采集事件
        public event EventHandler<PickupCompletedArgs<ListViewItem>> PickupCompleted;

        // 筛选结果替换均被调用
        public event EventHandler<PickupCompletedArgs<ListViewItem>> SearchContext;

        private AutoResetEvent s_Trigger;

        //已抓取的选项 排序 ，存储结果
        private SortedList<double, ListViewItem> pickedupItems = new SortedList<double, ListViewItem>();
        // 工作中的内容 即：用户输入的查询内容
        private string workingValue;
        // 采集线程
        private Thread pickupThread;
        // 是否需要重采集
        private bool needRepickup;
        // 是否断开
        private bool isTerminated;

        private Regex regex_Chinese = new Regex(@"[\u4e00-\u9fa5]+");
        private Regex regex_Eng = new Regex(@"^[A-Za-z]+$");

        /// <summary>
        /// 工作中值
        /// </summary>
        public string WorkingValue
        {
            get { return workingValue; }
            private set { workingValue = value; }
        }

        /// <summary>
        /// 抓取线程
        /// </summary>
        public Thread PickupThread
        {
            get { return pickupThread; }
            private set { pickupThread = value; }
        }

        /// <summary>
        /// 需要重采集
        /// </summary>
        public bool NeedRepickup
        {
            get { return needRepickup; }
            set { needRepickup = value; }
        }

        /// <summary>
        /// 是否已经断开
        /// </summary>
        public bool IsTerminated
        {
            get { return isTerminated; }
            set { isTerminated = value; }
        }
        #endregion
    }

    /// <summary>
    /// 采集事件发出的参数
    /// </summary>
    /// <typeparam name="T">采集到的数量</typeparam>
    public class PickupCompletedArgs<T> : EventArgs
    {
        private SortedList<double, T> items;
        private bool isRepicup;

        /// <summary>
        /// 已经采集的数量
        /// </summary>
        public SortedList<double, T> Items
        {
            get { return items; }
            private set { items = value; }
        }

        /// <summary>
        /// 是否需要重新采集
        /// </summary>
        public bool IsRepicup
        {
            get { return isRepicup; }
            set { isRepicup = value; }
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="pickedupItems"></param>
        public PickupCompletedArgs(SortedList<double, T> pickedupItems)
        {
            Items = pickedupItems;
        }

        public PickupCompletedArgs(SortedList<double, T> pickedupItems, bool needRepicup)
        {
            Items = pickedupItems;
            isRepicup = needRepicup;
        }
    }

    /// <summary>
    /// 查找 参数
    /// </summary>
    public class FindNodeArgs : EventArgs
    {
        private int index;
        private TreeNode targetNode;

        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }

        public TreeNode TargeNode
        {
            get
            {
                return targetNode;
            }
            set
            {
                targetNode = value;
            }
        }

        public FindNodeArgs(int _index, TreeNode _node)
        {
            Index = _index;
            TargeNode = _node;
        }
    }
}
