/*
 * Merges indicator results that arrive asynchronously into a column-trimmed copy of a table, then
 * passes the merged table to subscribers. The caller fills Requests with the request IDs it awaits
 * and sets IndexType, then calls AddBindingSource or AddBindingSourceForBlock, which copies the
 * table and starts a background thread running AcceptIndex. Producers hand in results through
 * InsertIndexData, and the thread merges them one at a time through IndexDataService, striking
 * each RequestID. IgnoreIndexData strikes an ID that will bring no data. When Requests is empty
 * the loop ends and AcceptCallBackEvent fires with the merged table.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Data;
using QuateMex.Entity;
using CyriTo;
using LanraVel;

namespace QuateMex.DataService
{
    public class AcceptIndexHandle
    {
        /// <summary>
        /// 指标类别
        /// </summary>
        private Util.EnumIndicatorCategory indexType;
        public Util.EnumIndicatorCategory IndexType
        {
            get { return indexType; }
            set { indexType = value; }
        }
        /// <summary>
        /// 加载线程是否正在运行
        /// </summary>
        private bool threadingIsRuning;
        /// <summary>
        /// 合并到的数据集
        /// </summary>
        private DataTable accept;
        public DataTable Accept
        {
            get { return accept; }
            set { accept = value; }
        }
        /// <summary>
        /// 要合并的数据请求
        /// </summary>
        private List<int> requests = new List<int>();
        public List<int> Requests
        {
            get { return requests; }
            set { requests = value; }
        }
        /// <summary>
        /// 合并完指标数据后，进行的回调方法
        /// </summary>
        private event AcceptCallBackEventHandle AcceptCallBackEvent_;
        public event AcceptCallBackEventHandle AcceptCallBackEvent
        {
            add
            {
                // Subscription changes lock on the instance, so handlers added from different
                // threads are not lost.
                lock (this)
                {
                    this.AcceptCallBackEvent_ += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.AcceptCallBackEvent_ -= value;
                }
            }
        }
        /// <summary>
        /// 指标数据列队
        /// </summary>
        private Queue<GridBindingData> gbdQueue = new Queue<GridBindingData>();
        /// <summary>
        /// 加入线程，线程先进先出队列，有数据进来就合并
        /// </summary>
        private Thread acceptThread;

        public AcceptIndexHandle()
        {
            threadingIsRuning = true;
        }
        ~AcceptIndexHandle()
        {
            threadingIsRuning = false;
        }
        /// <summary>
        /// Discards only the queued, unmerged results. The thread keeps running until Requests
        /// empties, AppHost.IsExit is set or threadingIsRuning turns false.
        /// </summary>
        public void Stop()
        {
            lock (gbdQueue)
            {
                gbdQueue.Clear();
            }
        }
        /// <summary>
        /// 合并指标数据
        /// </summary>
        private void AcceptIndex()
        {
            try
            {
                // Each pass takes at most one queued result and then sleeps 10 ms, so results are
                // merged in arrival order.
                while (threadingIsRuning)
                {
                    // On exit the loop breaks and still raises the callback with whatever has been
                    // merged so far.
                    if (AppHost.IsExit)
                        break;
                    lock (gbdQueue)
                    {
                        if (gbdQueue.Count > 0)
                        {
                            GridBindingData gbd = gbdQueue.Dequeue();
                            if (indexType == Util.EnumIndicatorCategory.BLOCK)
                            {
                                IndexDataService.MergeIndexDataForBlock(gbd, accept, indexType);
                            }
                            else
                            {
                                IndexDataService.MergeIndexData(gbd, accept, indexType);
                            }
                            lock (requests)
                            {
                                if (requests.Contains(gbd.RequestID))
                                {
                                    requests.Remove(gbd.RequestID);
                                }
                            }
                        }
                        // This is checked on every pass, even with an empty queue. Requests must
                        // therefore be filled before the thread starts, or the loop ends at once
                        // and the callback gets an unmerged table. Results still queued when the
                        // set empties are never merged.
                        if (requests.Count == 0)
                        {
                            break;
                        }
                    }
                    Thread.Sleep(10);
                }
                // Reached only when the loop ends. If a merge throws, the catch below logs it and
                // no callback is raised.
                if (this.AcceptCallBackEvent_ != null)
                    this.AcceptCallBackEvent_(accept);
            }
            catch (Exception ex)
            {

                LogWriter.Write("AcceptIndex", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.biz);
            }
        }
        /// <summary>
        /// 插入指标数据
        /// </summary>
        /// <param name="gbd">指标数据</param>
        public void InsertIndexData(GridBindingData gbd)
        {
            lock (gbdQueue)
            {
                gbdQueue.Enqueue(gbd);
            }
        }
        /// <summary>
        /// 忽略指标数据
        /// </summary>
        /// <param name="requestID"></param>
        public void IgnoreIndexData(int requestID)
        {
            lock (requests)
            {
                if (requests.Contains(requestID))
                {
                    requests.Remove(requestID);
                }
            }
        }
        /// <summary>
        /// 加载数据集
        /// </summary>
        /// <param name="table"></param>
        public void AddBindingSource(DataTable table)
        {
            // Works on a copy, so the caller's table is untouched, and keeps only the first three
            // columns: with eight columns, columns 3 to 7 go. The columns are collected first
            // because removing by index inside the loop would shift the remaining ones.
            accept = table.Copy();
            List<DataColumn> list = new List<DataColumn>();
            for (int i = 3; i < accept.Columns.Count; i++)
            {
                list.Add(accept.Columns[i]);
            }
            foreach (DataColumn dc in list)
            {
                accept.Columns.Remove(dc);
            }
            // Each call starts another background thread over the same queue and table.
            acceptThread = new Thread(new ThreadStart(AcceptIndex));
            acceptThread.IsBackground = true;
            acceptThread.Start();
        }
        public void AddBindingSourceForBlock(DataTable dt)
        {
            // Same as AddBindingSource, but keeps the first six columns.
            accept = dt.Copy();
            List<DataColumn> list = new List<DataColumn>();
            for (int i = 6; i < accept.Columns.Count; i++)
            {
                list.Add(accept.Columns[i]);
            }
            foreach (DataColumn dc in list)
            {
                accept.Columns.Remove(dc);
            }
            acceptThread = new Thread(new ThreadStart(AcceptIndex));
            acceptThread.IsBackground = true;
            acceptThread.Start();
        }
    }
}
