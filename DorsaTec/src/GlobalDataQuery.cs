/*
 * Provides one lazily created query object for the global client service. Init wires a push-data
 * handler onto the client and starts a timer that checks the push connection every ten seconds.
 * Each tick runs under a lock and sends a light check command when connected. If that send fails
 * or the client is not connected, the tick either reports a connection error or re-sends the user
 * and version registration. Pull queries go through inherited synchronous and asynchronous helpers
 * with an Inner_Query header. The timer and push handler exist only after Init has run.
 */
using System;
using System.Text;
using SelraDex;
using EmSocketClient;
using System.Threading;

namespace DorsaTec
{
    /// <summary>
    /// 全局数据查询
    /// </summary>
    class GlobalDataQuery : IDataQuery
    {
        /// <summary>
        /// The constructor copies these constants into inherited fields, so the inherited query
        /// helpers route requests to the global client service with the Default data type.
        /// </summary>
        const TcpService ServiceType = TcpService.ClientGlobal;
        const EmDataType DataType = EmDataType.Default;
        /// <summary>
        /// 定时器
        /// </summary>
        private static Timer pushTimer;

        /// <summary>
        /// Guards Init so the push handler and timer are set up once; any later Init call, even
        /// with other credentials, changes nothing.
        /// </summary>
        private bool IsInit = false;
        static GlobalDataQuery _instance;
        private string UserName = string.Empty;
        private string Version = string.Empty;
        /// <summary>
        /// Serializes timer callbacks, so a tick that fires while a slow check or reconnect is
        /// still running waits instead of running beside it.
        /// </summary>
        private object locker = new object();
        private GlobalDataQuery()
        {
            serviceType = ServiceType;
            dataType = DataType;
        }
        /// <summary>
        /// 单实例
        /// </summary>
        public static GlobalDataQuery Instance
        {
            get
            {
                // The object is created on first access, and every later read returns that same
                // object.
                if (_instance == null)
                {
                    _instance = new GlobalDataQuery();
                }
                return _instance;
            }
        }
        /// <summary>
        /// 初始化(用户名，版本号)
        /// </summary>
        /// <param name="username"></param>
        /// <param name="version"></param>
        public void Init(string username, string version,DelegateMgr.PushDataHandle handle)
        {
            if (!this.IsInit)
            {
                SelraDex.SelraDex client = this.Client as SelraDex.SelraDex;

                this.IsInit = true;
                this.UserName = username;
                this.Version = version;

                client.PushDataEvent = handle;

                object[] state = { username, version };
                // The first tick comes 10000 ms after Init, then one comes every 10000 ms until
                // the timer is changed or disposed.
                pushTimer = new Timer(new TimerCallback(CheckPushConnection), state, 10000, 10000);
            }
        }
        /// <summary>
        /// 检查连接的循环
        /// </summary>
        /// <param name="stata"></param>
        private void CheckPushConnection(object stata)
        {
            lock (this.locker)
            {
                if (ClientConfig.LifeStatus) //如果当前服务还没有destroy，可以继续检查
                {
                    try
                    {
                        SelraDex.SelraDex client = this.Client as SelraDex.SelraDex;

                        if (client.IsConnected)
                        {
                            MsgHeader requestHeader = new MsgHeader(EmCommandType.CheckConection, EmDataType.Default);
                            // A successful send of the check command ends this tick. A failed
                            // send, or a client that is not connected, falls through to the full
                            // connection check below.
                            if (client.SendWithoutResponse(requestHeader, "M"))
                                return;
                        }
                        // When CheckConnection returns false, a connection error is raised for
                        // ClientGlobal; otherwise the registration is re-sent through
                        // ReConnectService.
                        if (!client.CheckConnection())
                        {
                            StaticEventHandle.ConnectErrorMothed(TcpService.ClientGlobal);
                        }
                        else
                        {
                            ReConnectService();
                        }
                    }
                    catch (Exception exc)
                    {
                        // The exception is logged and not rethrown, so the timer keeps firing and
                        // the next tick tries again.
                        QueryLogger.LogError("无法连接服务器！", exc);
                    }
                }
            }
        }
        /// <summary>
        /// 重新连接服务器
        /// </summary>
        public bool ReConnectService()
        {
            // For example, UserName "u1" and Version "2.0" give the UTF-8 bytes of "u1,1,2.0,3".
            // The method returns the result of SendTo.
            byte[] datas = Encoding.UTF8.GetBytes(string.Format("{0},1,{1},3", UserName, Version));
            return SendTo(datas);
        }
        /// <summary>
        /// 同步查询
        /// </summary>
        /// <param name="requestObj"></param>
        /// <returns></returns>
        public object GetPullData(object requestObj)
        {
            MsgHeader requestHeader = new MsgHeader(EmCommandType.Inner_Query, dataType);
            return this.SynQuery(requestHeader, requestObj);
        }
        /// <summary>
        /// 异步查询
        /// </summary>
        /// <param name="requestObj"></param>
        /// <param name="threadID"></param>
        /// <param name="handle"></param>
        public void GetPullData(object requestObj, out string threadID, DelegateMgr.SendBackHandle handle)
        {
            MsgHeader requestHeader = new MsgHeader(EmCommandType.Inner_Query, dataType);
            // The helper assigns threadID before returning, and handle is given the response
            // later.
            this.AsynQueryService(this.Client, requestHeader, requestObj, out threadID, handle);
        }
    }
}
