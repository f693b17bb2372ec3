/*
 * Sets up and uses quote push connections. It reads the server list from the address manager,
 * opens a socket client per server through the factory with up to two attempts each, and reports
 * failures through the static connect-error event. Setup runs either sequentially on one
 * background thread that returns at once, or on one thread per server with the caller blocked
 * until every server succeeds or one fails. Callers subscribe to received quote data and
 * connection completion through static events, and send requests without awaiting a reply.
 */
using EmSocketClient;
namespace DorsaTec
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Net.Sockets;
    using System.Threading;

    internal class QuoteDataQuery : IDataQuery
    {
        private static QuoteDataQuery _instance;
        private const EmSocketClient.TcpService ServiceType = EmSocketClient.TcpService.DataPush;
        private const EmSocketClient.EmDataType DataType = EmSocketClient.EmDataType.Json;
        private const int ServiceKeepGroup = 1;
        private Dictionary<EmSocketClient.TcpService, string> dicQuoteService = new Dictionary<EmSocketClient.TcpService, string>();

        /// <summary>
        /// Sets the inherited service type to data push and the data type to JSON; instances
        /// normally come from Instance.
        /// </summary>
        protected QuoteDataQuery()
        {
            this.serviceType = EmSocketClient.TcpService.DataPush;
            this.dataType = EmSocketClient.EmDataType.Json;
        }

        /// <summary>
        /// Fire-and-forget: the request goes out with a null header and no response is awaited.
        /// </summary>
        public void AsynQuery(EmSocketClient.TcpService serType, object requestObj)
        {
            EmSocketClient.IEmSocketClient client = EmSocketClientFactory.GetSocketClient(serType);
            client.SendWithoutResponse(null, requestObj);
        }

        /// <summary>
        /// Returns true at once; the real outcome of setup shows only in log entries and the
        /// connect-error event, because the work runs on a separate thread.
        /// </summary>
        public bool InitConnection()
        {
            this.InitQuote();
            return true;
        }

        /// <summary>
        /// Also always returns true, but blocks until the parallel setup finishes or one server
        /// fails.
        /// </summary>
        public bool InitConnectionMult()
        {
            this.InitQuoteMult();
            return true;
        }

        private void InitQuote()
        {
            // Servers are connected one after another. The first one that fails both attempts is
            // logged, raised through the connect-error event and ends the loop, so later servers
            // are not tried. Any exception is caught without logging, and the elapsed time is
            // logged in every case.
            new Thread(delegate () {
                EmSocketClient.QueryLogger.LogInfo("开始行情连接初始化...");
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                try
                {
                    List<TcpServerEntity> servers = ServiceAddressManager.GetServers(EmSocketClientFactory.Net, 1);
                    foreach (TcpServerEntity entity in servers)
                    {
                        if (!this.InitQuoteConnection(entity.Type))
                        {
                            EmSocketClient.QueryLogger.LogInfo(string.Format("【{0}】初始化连接失败", entity.SerName));
                            EmSocketClient.StaticEventHandle.ConnectErrorMothed(entity.Type);
                            break;
                        }
                    }
                }
                catch
                {
                }
                stopwatch.Stop();
                EmSocketClient.QueryLogger.LogInfo("行情连接初始化完成！用时 " + stopwatch.ElapsedMilliseconds);
            }).Start();
        }

        private void InitQuoteMult()
        {
            EmSocketClient.QueryLogger.LogDebug("开始行情连接初始化...");
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // doneCount counts successful threads. The wait handle is released when it reaches the
            // server count or when any thread fails or throws, so one failure ends the caller's
            // wait early.
            int doneCount = 0;
            AutoResetEvent waitHandle = new AutoResetEvent(false);
            List<TcpServerEntity> lsKeepGroup = ServiceAddressManager.GetServers(EmSocketClientFactory.Net, 1);
            ThreadStart start = null;
            using (List<TcpServerEntity>.Enumerator enumerator = lsKeepGroup.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // Declared inside the loop so each thread's delegate captures its own server
                    // entry rather than the last one.
                    TcpServerEntity entity = enumerator.Current;
                    start = delegate {
                        try
                        {
                            if (!this.InitQuoteConnection(entity.Type))
                            {
                                EmSocketClient.QueryLogger.LogInfo(string.Format("【{0}】初始化连接失败", entity.SerName));
                                waitHandle.Set();
                                EmSocketClient.StaticEventHandle.ConnectErrorMothed(entity.Type);
                                return;
                            }
                            Interlocked.Increment(ref doneCount);
                            // Example: with three servers, the third success raises doneCount to 3
                            // and releases the waiting caller.
                            if (doneCount == lsKeepGroup.Count)
                            {
                                waitHandle.Set();
                            }
                        }
                        catch
                        {
                            waitHandle.Set();
                            EmSocketClient.StaticEventHandle.ConnectErrorMothed(entity.Type);
                        }
                    };
                    new Thread(start).Start();
                }
            }
            // With an empty server list no thread would ever signal, so the wait is skipped.
            if (lsKeepGroup.Count > 0)
            {
                waitHandle.WaitOne();
            }
            stopwatch.Stop();
            EmSocketClient.QueryLogger.LogInfo("行情连接初始化完成！用时 " + stopwatch.ElapsedMilliseconds);
        }

        private bool InitQuoteConnection(EmSocketClient.TcpService ser)
        {
            // The loop makes at most two attempts (num 1 and 2). An attempt is skipped when
            // ClientConfig.LifeStatus is false. Success means the factory returned a client
            // without throwing; an exception is logged with the attempt number before the next
            // try.
            int num;
            for (num = 1; num < 3; num++)
            {
                if (!EmSocketClient.ClientConfig.LifeStatus)
                {
                    continue;
                }
                try
                {
                    EmSocketClientFactory.GetSocketClient(ser);
                    return true;
                }
                catch (Exception exception)
                {
                    EmSocketClient.QueryLogger.LogInfo(string.Format("第{0}次初始化【{1}】的连接失败！ERROR:{2}", num, ser, exception.Message));
                }
            }
            return false;
        }

        /// <summary>
        /// Handlers added here and below sit on static events, so they outlive this instance and
        /// run once per subscription if added twice.
        /// </summary>
        public void InitReceiveEvent(DelegateMgr.QuoteReceiveHandle handle)
        {
            EmSocketClient.StaticEventHandle.QuoteReceiveData += handle;
        }

        public void InitConnectedCompleteEvent(DelegateMgr.QuoteConnCompleteHandle handle)
        {
            EmSocketClient.StaticEventHandle.QuoteConnected += handle;
        }

        /// <summary>
        /// Created on the first read and reused afterwards.
        /// </summary>
        public static QuoteDataQuery Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new QuoteDataQuery();
                }
                return _instance;
            }
        }
    }
}
