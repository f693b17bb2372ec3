/*
 * Polls the current query on a background thread every 30 seconds, but only while a separately
 * refreshed market-open flag is true. The static constructor calls Start, which launches two
 * background threads. One thread refreshes isWorkingTime from the "HasMarket" report. The other
 * runs BeginListen and calls QueryData on CurrentQuery. BeginListen stops itself by clearing
 * IsContinue when the query is not running or the market is closed. Setting CurrentQuery, or
 * adding the first entry to ThreadQueryList, sets IsContinue again and calls Start to launch a
 * fresh pair of threads. Removing the last entry clears IsContinue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZenraBex;
using LanraVel;
namespace RenmeDor
{
    public static class ImmediatelyServer
    {
        private const string cndezc = "CNFEZC";
        //定义线程执行队列
        static List<ThreadQueryClass> ThreadQueryList = new List<ThreadQueryClass>();
        //线程执行队列是否继续执行
        static bool IsContinue = true;
        /// <summary>
        /// 当前要查询的项目；设置时如线程已停止则重新启动服务（属性锁不用项目本身：刷新线程锁住项目时同步调回界面线程）
        /// </summary>
        static ThreadQueryClass _currentQuery = new ThreadQueryClass();
        static readonly object currentQueryLock = new object();
        /// <summary>
        /// Reads and writes go through currentQueryLock, so the swap and the IsContinue
        /// check-and-restart happen as one step. Assigning a query while the poller has stopped
        /// launches a new pair of threads via Start.
        /// </summary>
        public static ThreadQueryClass CurrentQuery
        {
            get
            {
                lock (currentQueryLock)
                {
                    return _currentQuery;
                }
            }
            set
            {
                lock (currentQueryLock)
                {
                    _currentQuery = value;
                    //当线程没有继续执行时，重新开始执行
                    if (!IsContinue)
                    {
                        IsContinue = true;
                        Start();
                    }                   
                }
            }                       
        }
       
        /// <summary>
        /// 工作时间
        /// </summary>
        static bool isWorkingTime = false;
        /// <summary>
        /// CNFEZC 为yes是
        /// </summary>
        static bool iscndezcFlag = false;
        
        /// <summary>
        /// 线程工作时间间隔
        /// </summary>
        static int SleepTime = 30000;

        static ImmediatelyServer()
        {           
            Start();
        }

        /// <summary>
        /// Each call creates two new threads rather than reusing earlier ones. Both are background
        /// threads, so neither keeps the process alive on exit.
        /// </summary>
        private static void Start()
        {
            //是否工作时间线程
            System.Threading.Thread Thread1 = new System.Threading.Thread(SetcndezcFlag);
            Thread1.IsBackground = true;
            Thread1.Start();

            //工作线线程
            System.Threading.Thread Thread2 = new System.Threading.Thread(BeginListen);
            Thread2.IsBackground = true;
            Thread2.Start();
        }
     
        /// <summary>
        /// 开始工作
        /// </summary>
        private static void SetcndezcFlag()
        {
            // Each pass clears isWorkingTime before fetching, so the flag becomes true only after
            // a fetch returns a table with a row matching the current query's market.
            while (true)
            {
               
                    //附值工作时间
                        isWorkingTime = false;
                        string tsqls = "rpt name=HasMarket";
                        DataTable dt=null;
                        // A failed request is logged and dt stays null, which leaves isWorkingTime
                        // false until the next pass.
                        try
                        {
                            dt = Requestor.GetDataTable(tsqls, null, null, null);
                            LogWriter.Write("债券行情", "获取交易日期：" + tsqls, LogScope.LogicalDeal);
                        }
                        catch (Exception ex)
                        {
                            LogWriter.Write("债券行情", "获取交易日期失败：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.LogicalDeal);
                        }
                        string market = string.Empty;
                        ThreadQueryClass query = CurrentQuery;
                        if (dt != null && query != null)
                        {
                            // Only XianQuna and GuDingShouYI map to a market code here. Any other
                            // TimeType leaves market unassigned by this switch.
                            switch (query.TimeTypeQuery)
                            {
                                case TimeType.XianQuna:
                                    market = "CNIBEX";
                                    break;
                                case TimeType.GuDingShouYI:
                                    market = "CNSESH";
                                    break;
                            }
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                // A row sets the flag when column 0 equals the chosen market and
                                // column 1 is "1". For example, a GuDingShouYI query with a row
                                // ("CNSESH", "1") sets the flag, while ("CNSESH", "0") does not.
                                if (dt.Rows[i][0].ToString() == market && dt.Rows[i][1].ToString() == "1")
                                {
                                    isWorkingTime = true;
                                    break;
                                }
                            }
                        }
                    //每隔半小时获取一次工作时间
                    System.Threading.Thread.Sleep(1800000);
            }
        }
        
     
    
        /// <summary>
        /// 线程执行中
        /// </summary>
        private static void BeginListen()
        {
            while (IsContinue)
            {
                // Sleeping before the check means the first QueryData call comes no earlier than
                // SleepTime (30,000 ms) after Start. A cleared IsContinue is only noticed once the
                // current sleep ends.
                System.Threading.Thread.Sleep(SleepTime);
                ThreadQueryClass query = CurrentQuery;
                if (query != null)
                {
                    // Locking the query instance keeps QueryData from overlapping any other code
                    // that locks the same object.
                    lock (query)
                    {
                        if (query.IsRunnig && isWorkingTime)
                        {
                            query.QueryData();
                        }
                        else//不在运行或非工作时间时停止线程
                        {
                            // Clearing IsContinue ends this loop, but the flag thread keeps
                            // running. Polling resumes only when CurrentQuery is assigned or
                            // AddThread adds the first list entry.
                            IsContinue = false;
                        }
                    }
                }
            }
        }    

        /// <summary>
        /// 向线程执行队列中添加一项
        /// </summary>
        /// <param name="threadQueryClass"></param>
        public static void AddThreadQuery(ThreadQueryClass threadQueryClass)
        {
            // The add runs on a separate background thread, so the caller returns before the entry
            // is in the list. The order of concurrent adds is not fixed.
            System.Threading.Thread ThreadForAdd = new System.Threading.Thread(AddThread);
            ThreadForAdd.IsBackground = true;
            ThreadForAdd.Start(threadQueryClass);
        }

        /// <summary>
        /// 从线程执行队列中删除一项
        /// </summary>
        /// <param name="threadQueryClass"></param>
        private static void RemoveThreadQuery(ThreadQueryClass threadQueryClass)
        {
            System.Threading.Thread ThreadForRemove = new System.Threading.Thread(DeleteThread);
            ThreadForRemove.IsBackground = true;
            ThreadForRemove.Start(threadQueryClass);
        }

        private static void AddThread(object arg)
        {
            ThreadQueryClass threadQueryClass = arg as ThreadQueryClass;
            if (threadQueryClass == null)
            {
                return;
            }
            // The list lock makes the add and the count check one step, so only the add that takes
            // the count from 0 to 1 restarts polling.
            lock (ThreadQueryList)
            {
                ThreadQueryList.Add(threadQueryClass);
                //如果是线程队列中的第一个
                if (ThreadQueryList.Count == 1)
                {
                    IsContinue = true;
                    Start();
                }
            }
        }

        private static void DeleteThread(object arg)
        {
            ThreadQueryClass threadQueryClass = arg as ThreadQueryClass;
            if (threadQueryClass == null)
            {
                return;
            }
            lock (ThreadQueryList)
            {
                // Removing an entry that is not in the list leaves the list unchanged. Reaching
                // zero entries stops BeginListen after its current sleep, without stopping the
                // flag thread.
                ThreadQueryList.Remove(threadQueryClass);
                //如果线程队列中是最后一个
                if (ThreadQueryList.Count == 0)
                {
                    IsContinue = false;
                }
            }
        }
    }
}
