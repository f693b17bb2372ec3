// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// Connection state, events, working status and the query log.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace EmSocketClient
{
    public static class ClientConfig
    {
        /// <summary>False after the clients were stopped (log-out or connection error).</summary>
        public static bool LifeStatus = true;
        /// <summary>Backup ports from config/ServerListPort.xml.</summary>
        public static List<int> LsPorts = new List<int>();
    }

    public static class StaticEventHandle
    {
        public static event DelegateMgr.ConnectErrorHandle ConnectErrorEvent;
        public static event DelegateMgr.ConnectErrorHandle AutoReConnected;
        public static event DelegateMgr.BoolHandle WorkingStatusEvent;
        public static event DelegateMgr.BoolHandle ShowConnectedStatusEvent;
        public static event DelegateMgr.QuoteReceiveHandle QuoteReceiveData;
        public static event DelegateMgr.QuoteConnCompleteHandle QuoteConnected;

        /// <summary>A service's connection failed: tell the subscribers (DataQuery stops the clients).</summary>
        public static void ConnectErrorMothed(TcpService service)
        {
            QueryLogger.LogInfo(string.Format("【{0}】连接中断", service));
            ShowConnectedStatusEvent?.Invoke(false);
            ConnectErrorEvent?.Invoke(service);
        }

        public static void QuoteConnComplete(TcpService service, object state)
        {
            ShowConnectedStatusEvent?.Invoke(true);
            QuoteConnected?.Invoke(service, state);
        }

        internal static void RaiseWorkingStatus(bool working)
        {
            WorkingStatusEvent?.Invoke(working);
        }
    }

    /// <summary>
    /// Tells whether requests that record working status are out: raises WorkingStatusEvent(true)
    /// when the first one leaves and (false) when the last one is answered.
    /// </summary>
    public static class WorkingStatusManager
    {
        private static int _pending;
        private static bool _started;

        public static void Start()
        {
            _started = true;
        }

        internal static void Begin(MsgHeader header)
        {
            if (_started && header != null && header.RecordWorkingStatus && Interlocked.Increment(ref _pending) == 1)
                StaticEventHandle.RaiseWorkingStatus(true);
        }

        internal static void End(MsgHeader header)
        {
            if (_started && header != null && header.RecordWorkingStatus && Interlocked.Decrement(ref _pending) == 0)
                StaticEventHandle.RaiseWorkingStatus(false);
        }
    }

    /// <summary>Query log, written to the trace listeners.</summary>
    public static class QueryLogger
    {
        public static void LogInfo(string message)
        {
            Trace.WriteLine(message, "EmSocketClient");
        }

        public static void LogDebug(string message)
        {
            Trace.WriteLine(message, "EmSocketClient.Debug");
        }

        public static void LogError(string message, Exception ex)
        {
            Trace.WriteLine(message + ": " + ex, "EmSocketClient.Error");
        }
    }
}
