/*
 * Fetches bond data off the UI thread and hands the result back to it. Each Invoke overload takes
 * a SynchronizationContext as its state argument and asks Requestor for a DataTable or DataSet. It
 * logs any exception from that fetch and then posts the result to the updateUI callback through
 * the context. The post comes after the catch, so with a valid context updateUI is posted once
 * even when the fetch threw, and it then receives null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Data;
using LanraVel;
using ZenraBex;

namespace RenmeDor
{
    /// <summary>
    /// 异步刷新UI
    /// </summary>
    public class AsynchUpdateUI
    {
        /// <summary>
        /// 异步刷新UI
        /// </summary>
        /// <param name="state"></param>
        /// <param name="updateUI"></param>
        /// <param name="cmd"></param>
        /// <param name="columnNames"></param>
        /// <param name="defaultValue"></param>
        public static void Invoke(Object state, SendOrPostCallback updateUI, string cmd, string columnNames, string defaultValue)
        {
            SynchronizationContext context = state as SynchronizationContext;
            // A state that is not a SynchronizationContext, including null, ends the call
            // silently, and updateUI is never posted.
            if (context == null) return;
            DataTable dt = null;
            try
            {
                //异步更新UI
                dt = Requestor.GetDataTable(cmd, columnNames, defaultValue, "Bond");
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券行情", "获取数据回调发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
            // Post is asynchronous, so this returns without waiting for updateUI to run on the
            // context's thread.
            context.Post(updateUI, dt);
        }

        /// <summary>
        /// 异步刷新UI
        /// </summary>
        /// <param name="state"></param>
        /// <param name="updateUI"></param>
        /// <param name="cmd"></param>
        /// <param name="fullStringDic"></param>
        public static void Invoke(Object state, SendOrPostCallback updateUI, string cmd, Dictionary<int, string> fullStringDic)
        {
            SynchronizationContext context = state as SynchronizationContext;
            if (context == null) return;
            DataSet ds = null;
            try
            {
                //异步更新UI
                ds = Requestor.GetDataSet(cmd, fullStringDic, true, "Bond", "f4");
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券行情", "获取数据回调发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
            context.Post(updateUI, ds);
        }
    }
}
