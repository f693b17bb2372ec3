/*
 * Exposes one facade, DataQuery (an implementation of IDataQuery), over the socket data services.
 * Each query method builds a MsgHeader where one is needed and forwards the call to a process-wide
 * query object reached through its Instance property. Blocking overloads return the result
 * directly. Asynchronous overloads return a threadID through an out parameter and hand their
 * callback to the same object. Static members configure the shared network layer: the proxy, the
 * net mode, the handlers for connection error, reconnect and working status, and the quote-push
 * hooks. The first parameterless construction registers the working-status handler and starts a
 * thread that fills ServerSysTime and then sets IsInited; most catch blocks only rethrow, while
 * UpdateCache and DetectProxyConn turn failures into false.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net.Sockets;
using LanraVel;
using EmSocketClient;
using System.Data;
using SendBackHandle = EmSocketClient.DelegateMgr.SendBackHandle;
using PushDataHandle = EmSocketClient.DelegateMgr.PushDataHandle;
using QuoteReceiveHandle = EmSocketClient.DelegateMgr.QuoteReceiveHandle;
using QuoteConnCompleteHandle = EmSocketClient.DelegateMgr.QuoteConnCompleteHandle;
using ConnectErrorHandle = EmSocketClient.DelegateMgr.ConnectErrorHandle;
using BoolHandle = EmSocketClient.DelegateMgr.BoolHandle;
using QueryHandle = EmSocketClient.DelegateMgr.QueryHandle;

namespace DorsaTec
{
    /// <summary>
    /// Holds no per-instance fields: every instance member reads or forwards to static or singleton
    /// objects, so two DataQuery objects share the same channel client, user info, connections and
    /// caches.
    /// </summary>
    public class DataQuery : LanraVel.IDataQuery
    {
        /// <summary>
        /// The shared instance handed out by both CreateNewInstance overloads; it is created on the
        /// first call and returned unchanged on every later call.
        /// </summary>
        private static DataQuery _dataQuery;
        /// <summary>
        /// Becomes true only when GetDefaultLocalTime finishes on its own thread, so a
        /// parameterless constructor that runs before then also calls InitWorkStatusHandle and
        /// starts another time-fetch thread.
        /// </summary>
        private static bool IsInited = false;
        /// <summary>
        /// Lock object used only by SetSysTime when it replaces ServerSysTime.
        /// </summary>
        private static object lockSynTimeObj = new object();
        /// <summary>
        /// Starts as the local clock at type initialisation, is replaced by
        /// SCommonHelper.GetChineseDateTime once the constructor's thread runs, and can later be
        /// overwritten through SetSysTime.
        /// </summary>
        public static DateTime ServerSysTime = DateTime.Now;
        
        #region Property
        /// <summary>
        /// Queries the channel client for its address on every read and keeps only the host; the
        /// port from the same call is thrown away.
        /// </summary>
        public string ServiceIP
        {
            get
            {
                string serviceip;
                int serviceport;
                ChannelDataQuery.Instance.ChannelClient.GetServiceAddress(out serviceip, out serviceport);
                return serviceip;
            }
        }

        /// <summary>
        /// Same GetServiceAddress lookup as ServiceIP, but returns the port as text, e.g. port 8080
        /// is returned as "8080".
        /// </summary>
        public string ServicePort
        {
            get
            {
                string serviceip;
                int serviceport;
                ChannelDataQuery.Instance.ChannelClient.GetServiceAddress(out serviceip, out serviceport);
                return serviceport.ToString();
            }
        }

        /// <summary>
        /// 用户信息
        /// </summary>
        public static UserInfomation UserInfo 
        {
            get
            {
                // Reads from ChannelDataQuery on every access; this class keeps no copy of its
                // own.
                return ChannelDataQuery.Instance.UserInfo;
            }
            set
            {
                // Writes straight through to ChannelDataQuery, so the new value is seen by every
                // DataQuery instance and by any other code that reads
                // ChannelDataQuery.Instance.UserInfo.
                ChannelDataQuery.Instance.UserInfo = value;
            }
        }

        /// <summary>
        /// socket的连接方式（1是https连接，2是http连接）
        /// </summary>
        public static int NetType
        {
            // Write-only; stores the mode in EmSocketClientFactory.Net, which DetectProxyConn
            // later passes to ServiceAddressManager.GetServer when it looks up each service
            // address.
            set
            {
                EmSocketClientFactory.Net = value;
            }
        }

        /// <summary>
        /// 数据通信框架是否正常工作
        /// </summary>
        public bool IsWorking
        {
            get
            {
                // Returns the flag that the lambda added in InitWorkStatusHandle keeps in step
                // with WorkingStatusEvent, so it only tracks pushed status after that method has
                // run.
                return EmSocketClientFactory.IsWorking;
            }
        }

        public bool IsAliving
        {
            get
            {
                // Unlike IsWorking, this reads ClientConfig.LifeStatus rather than the factory
                // flag, so the two properties can report different things.
                return ClientConfig.LifeStatus;
            }
        }

        /// <summary>
        /// Called from elsewhere in the assembly; a null argument leaves ServerSysTime unchanged,
        /// and any other value goes through Convert.ToDateTime, which throws for a value it cannot
        /// convert, such as a non-date string.
        /// </summary>
        internal static void SetSysTime(object sysTime)
        {
            if (sysTime != null)
            {
                // The lock keeps two concurrent SetSysTime calls from interleaving their writes to
                // the shared static.
                lock (lockSynTimeObj)
                {
                    ServerSysTime = Convert.ToDateTime(sysTime);
                }
            }
        }

        #endregion

        #region 构造

        public DataQuery()
        {
            // When IsInited is still false, the constructor registers only the internal status
            // lambda (the handle is null) and starts the time fetch. It returns without waiting,
            // so ServerSysTime may still hold the local clock just after construction.
            if (!IsInited)
            {
                InitWorkStatusHandle(null);
                // Runs GetDefaultLocalTime off the caller's thread. IsBackground is left at its
                // default of false, so the thread is a foreground thread.
                Thread thread = new Thread(new ThreadStart(GetDefaultLocalTime));
                thread.Start();
            }
        }

        public DataQuery(string serviceIP, int servicePort)
        {
            // Points the shared channel client at the given address. It skips the IsInited setup
            // that the parameterless constructor performs.
            ChannelDataQuery.Instance.ResetClient(serviceIP, servicePort);
        }

        public static DataQuery CreateNewInstance()
        {
            // The instance is created lazily here; IsMultConnection is then set to true on every
            // call, including calls that return the existing instance.
            if (_dataQuery == null)
            {
                _dataQuery = new DataQuery();//init
            }
            IDataQuery.IsMultConnection = true;
            return _dataQuery;
        }

        public static DataQuery CreateNewInstance(string ip, int port)
        {
            // ResetClient runs only when the instance is first created. A later call with a
            // different ip and port returns the existing instance and leaves the channel client's
            // address as it was.
            if (_dataQuery == null)
            {
                _dataQuery = new DataQuery();
                ChannelDataQuery.Instance.ResetClient(ip, port);
            }
            IDataQuery.IsMultConnection = true;
            return _dataQuery;
        }

        #endregion

        #region 指标数据请求
        public object QueryIndicate(string cmd)
        {
            try
            {
                // Blocking indicator request: IndicateQuery command with the SysBz data type and
                // Gzip compression. As in most methods here, the catch only rethrows, so any
                // exception from the forwarded call reaches the caller.
                MsgHeader msg = new MsgHeader(EmCommandType.IndicateQuery, EmDataType.SysBz);
                msg.compressType = EmCompressType.Gzip;
                return IndicateDataQuery.Instance.SynQuery(msg, cmd);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 指标数据请求，返回值threadID: Guid数据用于向原始请求线程推送数据
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="threadID"></param>
        /// <param name="handle"></param>
        public void QueryIndicate(string cmd, out string threadID, SendBackHandle handle)
        {
            try
            {
                MsgHeader msg = new MsgHeader(EmCommandType.IndicateQuery, EmDataType.SysBz);
                msg.compressType = EmCompressType.Gzip;
                // Uses the same header as the blocking overload. AsynQuery assigns threadID, which
                // identifies the request whose result is later delivered to handle.
                IndicateDataQuery.Instance.AsynQuery(msg, cmd, out threadID, handle);
            }
            catch
            {
                throw;
            }
        }

        public byte[] QueryIndicateStream(string cmd)
        {
            try
            {
                // Differs from QueryIndicate only in asking for StreamData. The result is cast
                // with as, so a result that is not a byte[] comes back as null instead of
                // throwing.
                MsgHeader msg = new MsgHeader(EmCommandType.IndicateQuery, EmDataType.StreamData);
                msg.compressType = EmCompressType.Gzip;
                return IndicateDataQuery.Instance.SynQuery(msg, cmd) as byte[];
            }
            catch
            {
                throw;
            }
        }

        public void QueryIndicateStream(string cmd, out string threadID, SendBackHandle handle)
        {
            try
            {
                MsgHeader msg = new MsgHeader(EmCommandType.IndicateQuery, EmDataType.StreamData);
                msg.compressType = EmCompressType.Gzip;
                // Stream variant of the asynchronous indicator request. It uses the same
                // StreamData header as QueryIndicateStream and passes threadID and handle straight
                // through.
                IndicateDataQuery.Instance.AsynQuery(msg, cmd, out threadID, handle);
            }
            catch
            {
                throw;
            }
        }


        public byte[] QueryGroupData(string cmd)
        {
            try
            {
                // Uses the same IndicateQuery command and StreamData header as
                // QueryIndicateStream, but the request goes through GroupDataQuery instead of
                // IndicateDataQuery.
                MsgHeader msg = new MsgHeader(EmCommandType.IndicateQuery, EmDataType.StreamData);
                msg.compressType = EmCompressType.Gzip;
                return GroupDataQuery.Instance.SynQuery(msg, cmd) as byte[];
            }
            catch
            {
                throw;
            }
        }

        public void QueryGroupData(string cmd, out string threadID, SendBackHandle handle)
        {
            try
            {
                MsgHeader msg = new MsgHeader(EmCommandType.IndicateQuery, EmDataType.StreamData);
                msg.compressType = EmCompressType.Gzip;
                GroupDataQuery.Instance.AsynQuery(msg, cmd, out threadID, handle);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 宏数据请求
        public object QueryMacroIndicate(string cmd)
        {
            try
            {
                // No MsgHeader is built for macro requests; MacroIndicateDataQuery receives only
                // the command string.
                return MacroIndicateDataQuery.Instance.SynQuery(cmd);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 宏数据请求，
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="handle"></param>
        public void QueryMacroIndicate(string cmd, out string threadID, SendBackHandle handle)
        {
            try
            {
                MacroIndicateDataQuery.Instance.AsynQuery(cmd, out threadID, handle);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 宏数据请求
        /// </summary>
        /// <param name="cmd"></param>
        public byte[] QueryMacroIndicateBytes(string cmd)
        {
            // Returns the SynQueryBytes result as is. This method has no try block, but exceptions
            // propagate the same way as in the wrapped overloads.
            return MacroIndicateDataQuery.Instance.SynQueryBytes(cmd);
        }

        /// <summary>
        /// 宏数据请求，返回值threadID: Guid数据用于向原始请求线程推送数据
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="handle"></param>
        public void QueryMacroIndicateBytes(string cmd,out string threadID, SendBackHandle handle)
        {
            // Byte-array form of the asynchronous macro request; threadID is set by
            // AsynQueryBytes.
            MacroIndicateDataQuery.Instance.AsynQueryBytes(cmd, out threadID, handle);
        }
        #endregion

        #region 大盘指数请求
        public object QueryIndex(string reqStr)
        {
            try
            {
                // Forwards the request string to IndexDataQuery unchanged, with no header or
                // compression setting added here.
                return IndexDataQuery.Instance.SynQuery(reqStr);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 大盘指数查询
        /// </summary>
        /// <param name="reqStr"></param>
        /// <param name="handle"></param>
        public void QueryIndex(string reqStr,out string threadID,SendBackHandle handle)
        {
            try
            {
                IndexDataQuery.Instance.AsynQuery(reqStr, out threadID, handle);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 个股资讯查询
        public byte[] QueryQuoteNews(object cmd)
        {
            try
            {
                // Same as QueryQuoteNews(cmd, true); use the two-argument overload to pass false
                // for recordWorkStatus.
                return QuoteNewsDataQuery.Instance.SynQuery(cmd, true) as byte[];
            }
            catch
            {
                throw;
            }
        }

        public byte[] QueryQuoteNews(object cmd, bool recordWorkStatus)
        {
            try
            {
                return QuoteNewsDataQuery.Instance.SynQuery(cmd,recordWorkStatus) as byte[];
            }
            catch
            {
                throw;
            }
        }

        //threadID: Guid数据用于向原始请求线程推送数据
        public void QueryQuoteNews(object cmd, out string threadID, SendBackHandle handle)
        {
            try
            {
                // Fixes recordWorkStatus at true, matching the blocking one-argument overload.
                QuoteNewsDataQuery.Instance.AsynQuery(cmd, out threadID, true, handle);
            }
            catch
            {
                throw;
            }
        }

        public void QueryQuoteNews(object cmd, out string threadID,bool recordWorkStatus, SendBackHandle handle)
        {
            try
            {
                // General asynchronous form; the other asynchronous news overload calls the same
                // AsynQuery with true.
                QuoteNewsDataQuery.Instance.AsynQuery(cmd, out threadID, recordWorkStatus, handle);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 债券数据查询
        public byte[] QueryBond(TcpService serviceType,byte[] cmd)
        {
            try
            {
                // Same as QueryBond(serviceType, cmd, true). serviceType is passed through to
                // BondDataQuery along with the command bytes.
                return BondDataQuery.Instance.SynQuery(serviceType, cmd, true) as byte[];
            }
            catch
            {
                throw;
            }
        }

        //threadID: Guid数据用于向原始请求线程推送数据
        public void QueryBond(TcpService serviceType, object cmd, out string threadID, SendBackHandle handle)
        {
            try
            {
                // This asynchronous form takes cmd as object, while both blocking forms require
                // byte[]; recordWorkStatus is fixed at true.
                BondDataQuery.Instance.AsynQuery(serviceType, cmd, out threadID, true, handle);
            }
            catch
            {
                throw;
            }
        }
        public byte[] QueryBond(TcpService serviceType, byte[] cmd, bool recordWorkStatus)
        {
            try
            {
                // General blocking form. The result is cast with as, so a result that is not a
                // byte[] comes back as null.
                return BondDataQuery.Instance.SynQuery(serviceType, cmd, recordWorkStatus) as byte[];
            }
            catch
            {
                throw;
            }
        }

        //threadID: Guid数据用于向原始请求线程推送数据
        public void QueryBond(TcpService serviceType, object cmd, out string threadID, bool recordWorkStatus, SendBackHandle handle)
        {
            try
            {
                // General asynchronous bond form with an explicit recordWorkStatus flag.
                BondDataQuery.Instance.AsynQuery(serviceType, cmd, out threadID, recordWorkStatus, handle);
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region 权限验证
        /// <summary>
        /// 身份验证
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public object QueryUserAuth(AuthEntity entity)
        {
            try
            {
                // Sends the AuthEntity object itself. The string overload further down builds an
                // AuthCheck header instead.
                return UserAutoDataQuery.Instance.SynQuery(entity);
            }
            catch
            {
                throw;
            }
        }

        public void QueryUserAuth(AuthEntity entity, out string threadID, SendBackHandle handle)
        {
            try
            {
                // Asynchronous form of the entity check; threadID comes from UserAutoDataQuery.
                UserAutoDataQuery.Instance.AsynQuery(entity, out threadID, handle);
            }
            catch
            {
                throw;
            }
        }

        public object QueryUserAuth(string cmd)
        {
            try
            {
                // Builds an AuthCheck header with StreamData. No compression type is set here,
                // unlike the indicator requests.
                MsgHeader msg = new MsgHeader(EmCommandType.AuthCheck, EmDataType.StreamData);               
                return UserAutoDataQuery.Instance.SynQuery(msg, cmd);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 用户自定义数据操作/信息请求

        /// <summary>
        /// 用户日常操作（重要）
        /// </summary>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public object OperateUserData(UserDataInfo userInfo)
        {
            try
            {
                // Goes through OperateUserDataQuery, the same object that QueryUserInfo uses with
                // a UserInfo header.
                return OperateUserDataQuery.Instance.SynQuery(userInfo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 用户日常操作（重要）
        /// </summary>
        /// <param name="userInfo"></param>
        public void OperateUserData(UserDataInfo userInfo, out string threadID, SendBackHandle handle)
        {
            try
            {
                // Asynchronous user operation; threadID is set by OperateUserDataQuery.AsynQuery.
                OperateUserDataQuery.Instance.AsynQuery(userInfo, out threadID, handle);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 用户信息请求
        /// </summary>
        /// <param name="cmd">请求命令</param>
        public object QueryUserInfo(string cmd)
        {
            // Uses a UserInfo command with the String data type. This blocking form has no try
            // block, but exceptions propagate as they do in the wrapped methods.
            MsgHeader msg = new MsgHeader(EmCommandType.UserInfo, EmDataType.String);
            return OperateUserDataQuery.Instance.SynQuery(msg, cmd);
        }

        public void QueryUserInfo(string cmd, out string threadID, SendBackHandle handle)
        {
            try
            {
                MsgHeader msg = new MsgHeader(EmCommandType.UserInfo, EmDataType.String);               
                // Builds the same header as the blocking overload, then hands off to AsynQuery.
                OperateUserDataQuery.Instance.AsynQuery(msg, cmd, out threadID, handle);
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region 推送数据
        public void InitPushService(string userID, string version, PushDataHandle handle)
        {
            try
            {
                // Builds userID,1,version,1; for example, user u1 and version 2.0 give
                // "u1,1,2.0,1". QueryGlobalData builds the same layout but ends it in 2.
                string msg = string.Format("{0},1,{1},1", userID, version);///代表订阅
                // Init receives the same userID, version and handle before SendTo sends the
                // message.
                GlobalDataQuery.Instance.Init(userID, version, handle);
                GlobalDataQuery.Instance.SendTo(msg);             
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 全局数据请求
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="version"></param>
        /// <param name="handle"></param>
        public void QueryGlobalData(string userID, string version, PushDataHandle handle)
        {
            try
            {               
                // Same layout as the subscription message but ending in 2; for example, u1 and 2.0
                // give "u1,1,2.0,2".
                string msg = string.Format("{0},1,{1},2", userID, version);///代表请求
                GlobalDataQuery.Instance.Init(userID, version, handle);
                GlobalDataQuery.Instance.SendTo(msg);
            }
            catch
            {
                throw;
            }
        }

        public void QueryGlobalData(string cmd, PushDataHandle handle)
        {
            try
            {

                // Reads userID as the text before the first comma, e.g. "u1,1,2.0,2" gives "u1". A
                // cmd with no comma uses the whole string, and a null cmd throws
                // NullReferenceException from Split.
                string userID = cmd.Split(',')[0];
                // Init gets an empty version, because the version is only carried inside cmd; cmd
                // is then sent unchanged.
                GlobalDataQuery.Instance.Init(userID, "", handle);
                GlobalDataQuery.Instance.SendTo(cmd);
            }
            catch
            {
                throw;
            }
        }

        public object NewQueryGlobalData(string cmd)
        {
            try
            {
                // Pull-style request: GetPullData returns the data to the caller instead of going
                // through the PushDataHandle set by Init.
                return GlobalDataQuery.Instance.GetPullData(cmd);
            }
            catch
            {
                throw;
            }
        }

        public void NewQueryGlobalData(string cmd, out string threadID, SendBackHandle handle)
        {
            try
            {
                // Asynchronous pull request that reports its result through a SendBackHandle
                // rather than the PushDataHandle.
                GlobalDataQuery.Instance.GetPullData(cmd, out threadID, handle);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 行情推送数据
        public void QueryQuote(TcpService serviceType, Byte[] cmd)
        {
            try
            {
                // Returns nothing and takes no callback; within this class, the only receive hook
                // for quote data is the handler set through InitQuoteReceiveDataEvent.
                QuoteDataQuery.Instance.AsynQuery(serviceType, cmd);
            }
            catch
            {
                throw;
            }
        }
        public static bool InitQuoteConnection()
        {
            // Static, and returns QuoteDataQuery's success flag directly; InitQuoteConnectionMult
            // below is the variant that calls InitConnectionMult.
            return QuoteDataQuery.Instance.InitConnection();
        }
        public static bool InitQuoteConnectionMult()
        {
            return QuoteDataQuery.Instance.InitConnectionMult();
        }

        /// <summary>
        /// 注册行情推送数据事件
        /// </summary>
        /// <param name="handle"></param>
        public static void InitQuoteReceiveDataEvent(QuoteReceiveHandle handle)
        {
            // Hands the handler to QuoteDataQuery; registration happens there rather than on
            // StaticEventHandle.
            QuoteDataQuery.Instance.InitReceiveEvent(handle);            
        }
        public static void InitQuoteAddConnectHandle(QuoteConnCompleteHandle handle)
        {
            // Passes the callback for completed quote connections to QuoteDataQuery.
            QuoteDataQuery.Instance.InitConnectedCompleteEvent(handle);  
        }
        #endregion

        #region 事件注册
        /// <summary>
        /// 连接突然断开事件
        /// </summary>
        /// <param name="handle"></param>
        public static void InitConnectErrorHandle(ConnectErrorHandle handle)
        {
            // Each call adds StopClients again ahead of the caller's handle, so on a connection
            // error the clients are stopped before handle runs. Calling this twice subscribes
            // StopClients twice.
            StaticEventHandle.ConnectErrorEvent += new ConnectErrorHandle(EmSocketClientFactory.StopClients);
            StaticEventHandle.ConnectErrorEvent += handle;
        }
        /// <summary>
        /// 重新连接尝试成功事件
        /// </summary>
        /// <param name="handle"></param>
        public static void InitAutoReConnectedHandle(ConnectErrorHandle handle)
        {
            // Only subscribes the caller's handle; nothing is stopped or restarted here.
            StaticEventHandle.AutoReConnected += handle;
        }
        /// <summary>
        /// 工作状态回调
        /// </summary>
        /// <param name="handle"></param>
        public static void InitWorkStatusHandle(BoolHandle handle)
        {
            // WorkingStatusManager.Start runs on every call, including the one the parameterless
            // constructor makes with a null handle.
            WorkingStatusManager.Start();
            // The lambda copies the pushed status into EmSocketClientFactory.IsWorking, which the
            // IsWorking property reads. The handle argument is added after the lambda, so it runs
            // once IsWorking has been updated.
            BoolHandle wsh = at =>
                {
                    EmSocketClientFactory.IsWorking = at;
                };
            StaticEventHandle.WorkingStatusEvent += wsh;
            // A null handle, as passed by the constructor, leaves the event unchanged, because
            // combining a delegate with null returns the original delegate.
            StaticEventHandle.WorkingStatusEvent += handle;
        }

        /// <summary>
        /// 工作状态推送
        /// </summary>
        /// <param name="handle"></param>
        public static void InitShowConnectedStatusHandle(BoolHandle handle)
        {            
            // A separate event from WorkingStatusEvent; nothing in this class updates IsWorking
            // from it.
            StaticEventHandle.ShowConnectedStatusEvent += handle;
        } 
        #endregion

        #region 数据请求
        /// <summary>
        /// 数据库查询
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public ResultData QueryStatics(DataTransmission dt)
        {
            try
            {
                // Wraps the single DataTransmission in a one-element list, so every blocking
                // QueryStatics overload ends in ChannelDataQuery.QueryStatics.
                List<DataTransmission> dtList = new List<DataTransmission>();
                dtList.Add(dt);
                return QueryStatics(dtList);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 数据库查询
        /// </summary>
        /// <param name="dtList"></param>
        /// <returns></returns>
        public ResultData QueryStatics(List<DataTransmission> dtList)
        {
            try
            {
                return ChannelDataQuery.Instance.QueryStatics(dtList);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 数据库查询
        /// </summary>
        /// <param name="dt"></param>
        public void QueryStatics(DataTransmission dt, QueryHandle handle)
        {
            try
            {
                // The initial empty value is overwritten by the inner call, and the resulting
                // threadID is then discarded; callers who need it use the overload with out
                // threadID.
                string threadId = string.Empty;
                QueryStatics(dt, out threadId, handle);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 数据库查询
        /// </summary>
        /// <param name="dt"></param>
        public void QueryStatics(DataTransmission dt, out string threadID, QueryHandle handle)
        {
            try
            {
                // Same one-element list wrapping as the blocking form, then passes through to the
                // list overload.
                List<DataTransmission> dtList = new List<DataTransmission>();
                dtList.Add(dt);
                QueryStatics(dtList, out threadID, handle);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 数据库查询
        /// </summary>
        /// <param name="dtList"></param>
        public void QueryStatics(List<DataTransmission> dtList, QueryHandle handle)
        {
            try
            {
                // Discards the threadId, just as the single-item overload without out threadID
                // does.
                string threadId = string.Empty;
                QueryStatics(dtList, out threadId, handle);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 数据库查询
        /// </summary>
        /// <param name="dtList"></param>
        public void QueryStatics(List<DataTransmission> dtList, out string threadId, QueryHandle handle)
        {
            try
            {
                // Final step for every asynchronous QueryStatics overload; each of them reaches
                // this call.
                ChannelDataQuery.Instance.QueryStatics(dtList, out threadId, handle);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 数据库查询（分页）
        /// 无缓存
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public PagingData QueryStaticsForPaging(DataTransmission dt)
        {
            try
            {
                // Returns PagingData rather than the ResultData that QueryStatics returns.
                return ChannelDataQuery.Instance.QueryStaticsForPaging(dt);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 数据库查询（分页）
        /// 无缓存
        /// </summary>
        /// <param name="dt"></param>
        public void QueryStaticsForPaging(DataTransmission dt, SendBackHandle handle)
        {
            try
            {
                // Discards the threadId produced by the three-argument overload.
                string threadId = string.Empty;
                QueryStaticsForPaging(dt, out threadId, handle);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 数据库查询（分页）
        /// 无缓存
        /// </summary>
        /// <param name="dt"></param>
        public void QueryStaticsForPaging(DataTransmission dt, out string threadID, SendBackHandle handle)
        {
            try
            {
                // Hands dt, threadID and handle to ChannelDataQuery unchanged.
                ChannelDataQuery.Instance.QueryStaticsForPaging(dt, out threadID, handle);
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// 有缓存查询
        /// </summary>
        /// <param name="dtList"></param>
        /// <returns></returns>
        public DataSet Query(List<DataTransmission> dtList)
        {
            try
            {
                // Returns a DataSet directly rather than the ResultData wrapper used by
                // QueryStatics.
                return ChannelDataQuery.Instance.Query(dtList);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 非阻塞查询
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="threadID"></param>
        /// <param name="handle"></param>
        public void Query(DataTransmission dt, out string threadID, QueryHandle handle)
        {
            try
            {
                // Wraps the single item in a list and calls the list overload, which passes
                // threadID back out.
                List<DataTransmission> dtList = new List<DataTransmission>();
                dtList.Add(dt);
                Query(dtList, out threadID, handle);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 非阻塞查询
        /// </summary>
        /// <param name="dtList"></param>
        /// <param name="handle"></param>
        public void Query(List<DataTransmission> dtList, QueryHandle handle)
        {
            try
            {
                // Discards the threadId produced by the list overload.
                string threadId = string.Empty;
                Query(dtList, out threadId, handle);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 非阻塞查询
        /// </summary>
        /// <param name="dtList"></param>
        /// <param name="threadId"></param>
        /// <param name="handle"></param>
        public void Query(List<DataTransmission> dtList, out string threadId, QueryHandle handle)
        {
            try
            {

                // The final step for every asynchronous Query overload.
                ChannelDataQuery.Instance.Query(dtList, out threadId, handle);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 数据库查询（分页，能够使用缓存）
        /// 如果dt中表名和最大缓存时间有效，则能够使用缓存
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public PagingData QueryForPagging(DataTransmission dt)
        {
            try
            {
               // Like QueryStaticsForPaging, this returns PagingData from ChannelDataQuery, but it
               // goes through QueryForPagging.
               return ChannelDataQuery.Instance.QueryForPagging(dt);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 数据库查询（分页，能够使用缓存）
        /// </summary>
        /// <param name="dt"></param>
        public void QueryForPagging(DataTransmission dt, SendBackHandle handle)
        {
            try
            {
                // Discards the threadId produced by the three-argument overload.
                string threadId = string.Empty;
                QueryForPagging(dt, out threadId, handle);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 非阻塞分页查询
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="threadId"></param>
        /// <param name="handle"></param>
        public void QueryForPagging(DataTransmission dt, out string threadId, SendBackHandle handle)
        {
            try
            {
                // Passes threadId and handle through to ChannelDataQuery.QueryForPagging.
                ChannelDataQuery.Instance.QueryForPagging(dt, out threadId, handle);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// mongo 插入
        /// </summary>
        /// <param name="objName"></param>
        /// <param name="insertObjs"></param>
        public void MongoInsert(string objName, List<object> insertObjs)
        {
            try
            {
                // Each Mongo method passes its arguments straight to the matching ChannelDataQuery
                // method and returns whatever that method returns.
                ChannelDataQuery.Instance.MongoInsert(objName, insertObjs);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// mongo 修改
        /// </summary>
        /// <param name="objName"></param>
        /// <param name="where"></param>
        /// <param name="updateObj"></param>
        public void MongoUpdate(string objName, List<Expression> where, object updateObj)
        {
            try
            {
                // MongoUpdate and MongoDelete both take their filter as the same List<Expression>
                // form.
                ChannelDataQuery.Instance.MongoUpdate(objName, where, updateObj);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// mongo 删除
        /// </summary>
        /// <param name="objName"></param>
        /// <param name="where"></param>
        public void MongoDelete(string objName, List<Expression> where)
        {
            try
            {
                ChannelDataQuery.Instance.MongoDelete(objName, where);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// mongo 查询
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<T> MongoQuery<T>(DataTransmission dt)
        {
            try
            {
                // The element type T is passed on as the generic argument of
                // ChannelDataQuery.MongoQuery.
                return ChannelDataQuery.Instance.MongoQuery<T>(dt);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// mongo 查询 分页
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dt"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        public List<T> MongoQueryPaging<T>(DataTransmission dt,out long total)
        {
            try
            {
                // total is set by ChannelDataQuery along with the returned page.
                return ChannelDataQuery.Instance.MongoQueryPaging<T>(dt,out total);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 文件下载
        public void DownloadFile(string localFullPath, string fileName)
        {
            try
            {
                // localFullPath and fileName are passed in the same order to both DownloadFile and
                // UpLoadFile.
                ChannelDataQuery.Instance.DownloadFile(localFullPath, fileName);
            }
            catch
            {
                throw;
            }
        }

        public void UpLoadFile(string localFullPath, string fileName)
        {
            try
            {
                ChannelDataQuery.Instance.UpLoadFile(localFullPath, fileName);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 缓存查询
        public DataTable QueryCacheFile(string datasourceName, string cacheID)
        {
            try
            {
                // Looks up cached data by data source name and cache id through the channel.
                return ChannelDataQuery.Instance.QueryCacheFile(datasourceName, cacheID);

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 若新缓存数据返回True
        /// 若无缓存或无新缓存返回False
        /// </summary>
        /// <param name="updateNotifys"></param>
        /// <returns></returns>
        public bool UpdateCache(SynNotifys updateNotifys)
        {
            try
            {
                // Any exception is caught and reported as false, the same value returned when
                // there is no new cache, so a false result covers both cases.
                return ChannelDataQuery.Instance.UpdateCache(updateNotifys);
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Socket连接发送
        public  object Send(MsgHeader msgHeader, object requestObj)
        {
            try
            {
                // Sends through ChannelDataQuery's own client, while the TcpService overload below
                // picks a client from EmSocketClientFactory.
                return ChannelDataQuery.Instance.SynQuery(msgHeader, requestObj);
            }
            catch
            {
                throw;
            }
        }

        public byte[] Send( TcpService serType,MsgHeader msgHeader, object requestObj)
        {
            try
            {
                // GetSocketClient supplies the client for serType. Only the ResponseBytes of the
                // returned SocketMessageStatus reach the caller; the other status fields are
                // dropped.
                IEmSocketClient client = EmSocketClientFactory.GetSocketClient(serType);
                SocketMessageStatus state = client.Send(msgHeader, requestObj);
                return state.ResponseBytes;
            }
            catch
            {
                throw;
            }
        }

        public void SendWithoutResponse(MsgHeader msgHeader, object requestObj)
        {
            try
            {
                // SendTo returns nothing, so no reply is read here.
                ChannelDataQuery.Instance.SendTo(msgHeader, requestObj);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 请求取消

        public  void CancelRequest(string threadID)
        {
        }

        public void CancelRequest(TcpService serType,string threadID)
        {
        }
        #endregion

        #region 登录相关

        public void ReLogin()
        {
            // Only restarts the factory's clients; this method itself sends no request.
            EmSocketClientFactory.StartClients();
        }

        public void LoginOut(object stata)
        {
            // Calls StopClients with null; this is the same method that InitConnectErrorHandle
            // subscribes to ConnectErrorEvent.
            EmSocketClientFactory.StopClients(null);
        }

        /// <summary>
        /// 设置本地时间为服务器时间
        /// </summary>
        private void GetDefaultLocalTime()
        { 
            // Runs on the thread started by the parameterless constructor. IsInited is set only
            // after the time is stored, so a constructor that sees it true skips the setup.
            ServerSysTime = SCommonHelper.GetChineseDateTime();
            IsInited = true;
        }
        #endregion

        #region 连接核心
        /// <summary>
        /// 连接服务类型(对连接名声明。根据名称返回对应的ip和端口)
        /// </summary>
        /// <param name="service"></param>
        public Socket ConnectService(TcpService service)
        {
            try
            {
                // Returns a raw Socket from the factory for the requested service, with no
                // wrapper.
                return EmSocketClientFactory.GetSocketByService(service);
                
            }
            catch
            {
                throw;
            }
        }

        public void ReConnectService(TcpService service,ref Socket socket)
        {
            try
            {
                // Closes the old socket before opening a new one; because socket is passed by ref,
                // the caller's variable is replaced. If ConnectService throws, the caller is left
                // holding the closed socket.
                CloseSocket(socket);
                socket = ConnectService(service);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 断开连接
        /// </summary>
        public void CloseSocket(Socket socket)
        {
            try
            {
                if (socket != null)
                {
                    // Shutdown is called only on a connected socket, since Socket.Shutdown on an
                    // unconnected socket throws SocketException; Close runs either way, and a null
                    // socket is skipped.
                    if (socket.Connected)
                    {
                        socket.Shutdown(SocketShutdown.Both);
                    }
                    socket.Close();
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region http、https代理设置相关
        /// <summary>
        /// 客户端http 和https代理的设置
        /// </summary>
        /// <remarks>（此方法在各个服务地址socket连接之前就要进行设定，否则无效）</remarks>
        /// <param name="proxyType"></param>
        /// <param name="proxyIP"></param>
        /// <param name="proxyPort"></param>
        public static void SetProxyConnection(ServerVistorType proxyType, string proxyIP, int proxyPort, string userName, string password, string domain)
        {
            try
            {
                // Only forwards to ConnectUtil; InitNetCondition and BuildAllConnReport also apply
                // the proxy before their checks.
                ConnectUtil.SetProxyConnection(proxyType, proxyIP, proxyPort, userName, password, domain);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// socket连接指定测试（测试给出的代理对各服务的socket连接是否可访问）
        /// </summary>
        /// <param name="proxyType"></param>
        /// <param name="proxyIP"></param>
        /// <param name="proxyPort"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="domain"></param>
        /// <returns></returns>
        public static bool DetectProxyConn(ServerVistorType proxyType, string proxyIP, int proxyPort, string userName, string password, string domain)
        {
            try
            {
                // Looks up four services, Quote, Index, HKStock and FileUpload, for the current
                // EmSocketClientFactory.Net mode.
                TcpServerEntity nt = ServiceAddressManager.GetServer(TcpService.Quote, EmSocketClientFactory.Net);
                TcpServerEntity index = ServiceAddressManager.GetServer(TcpService.Index, EmSocketClientFactory.Net);
                TcpServerEntity hk = ServiceAddressManager.GetServer(TcpService.HKStock, EmSocketClientFactory.Net);
                TcpServerEntity updata = ServiceAddressManager.GetServer(TcpService.FileUpload, EmSocketClientFactory.Net);

                // The checks run in order and stop at the first service that cannot be reached;
                // for example, a failing Index check returns false without trying HKStock or
                // FileUpload.
                if (!ConnectUtil.ProxyConnDetect(nt.Host, nt.Port, proxyType, proxyIP, proxyPort, userName, password, domain))
                {
                    return false;
                }
                if (!ConnectUtil.ProxyConnDetect(index.Host, index.Port, proxyType, proxyIP, proxyPort, userName, password, domain))
                {
                    return false;
                }
                if (!ConnectUtil.ProxyConnDetect(hk.Host, hk.Port, proxyType, proxyIP, proxyPort, userName, password, domain))
                {
                    return false;
                }
                if (!ConnectUtil.ProxyConnDetect(updata.Host, updata.Port, proxyType, proxyIP, proxyPort, userName, password, domain))
                {
                    return false;
                }

                return true;
            }
            catch
            {
                // Any exception is reported as false, so false covers both an unreachable service
                // and a failed lookup.
                return false;
            }
        }

        /// <summary>
        /// （外界调用接口：数据调度模块的初始化）
        /// 判断并选择当前网络环境（urls是否可访问）。
        /// 可访问返回true，不可访问返回false
        /// </summary>
        /// <returns></returns>
        public static bool InitNetCondition(ServerVistorType proxyType, string proxyIP, int proxyPort, string userName, string password, string domain)
        {
            QueryLogger.LogInfo("开始检测初始化网络环境...");
            // Times the proxy setting and the network choice together; the elapsed milliseconds go
            // into the completion log line.
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            // The proxy is applied before ChoseNetCondition runs. If SetProxyConnection throws,
            // the exception leaves this method before the completion log line is written.
            SetProxyConnection(proxyType, proxyIP, proxyPort, userName, password, domain);
            bool goodCondition = NetConditionUtil.ChoseNetCondition();
            sw.Stop();
            QueryLogger.LogInfo("网络环境检测完成！用时：" + sw.ElapsedMilliseconds);
            return goodCondition;
        }

        /// <summary>
        /// （外界调用接口）生成当前代理连接的底报
        /// </summary>
        /// <returns></returns>
        public static SocketStatusReport BuildCurrentConnReport()
        {
            // Passes 0 to BuildSocketReport and sets no proxy, whereas BuildAllConnReport first
            // applies a proxy and passes 1.
            return NetConditionUtil.BuildSocketReport(0);
        }
        /// <summary>
        /// （外界调用接口）生成全部连接的底报
        /// </summary>
        /// <returns></returns>
        public static SocketStatusReport BuildAllConnReport(ServerVistorType proxyType, string proxyIP, int proxyPort, string userName, string password, string domain)
        {
            ConnectUtil.SetProxyConnection(proxyType, proxyIP, proxyPort, userName, password, domain);
            return NetConditionUtil.BuildSocketReport(1);
        }

        #endregion

        #region 网速测试

        /// <summary>
        /// 统计该tcp节点的延迟时间
        /// </summary>
        /// <param name="netType"></param>
        /// <param name="proxyType"></param>
        /// <param name="proxyIP"></param>
        /// <param name="proxyPort"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="domain"></param>
        /// <returns></returns>
        public static int DetectNetSpeed(string netType, int proxyType, string proxyIP, int proxyPort, string userName, string password, string domain)
        {
            // proxyType arrives as an int and is cast to ServerVistorType. The delay from
            // DetectSpeed is logged together with netType and then returned.
            ServerVistorType type = (ServerVistorType)proxyType;
            int speed = NetConditionUtil.DetectSpeed(netType, type, proxyIP, proxyPort, userName, password, domain);
            QueryLogger.LogInfo(string.Format("【{0}】测速完毕,延时{1}", netType, speed));
            return speed;
        }

        /// <summary>
        /// 已过时，返回固定的测速结果
        /// </summary>
        /// <param name="proxyType"></param>
        /// <param name="proxyIP"></param>
        /// <param name="proxyPort"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="domain"></param>
        /// <returns></returns>
        [Obsolete("该重载已过时,不要再用")]
        public static string DetectNetSpeed(int proxyType, string proxyIP, int proxyPort, string userName, string password, string domain)
        {
            string str = "[{\"NetName\":\"南方电信服务器一\",\"Speed\":7},{\"NetName\":\"南方电信服务器二\",\"Speed\":34},{\"NetName\":\"南方网通服务器一\",\"Speed\":12},{\"NetName\":\"北方网通服务器一\",\"Speed\":41}]";
            return str;
        }
        #endregion
        /// <summary>
        /// 实体列表：取与实体类同名的数据表的全部行，列值按属性名(不分大小写)填入实体
        /// </summary>
        public IList<T> List<T>() where T : new()
        {
            // Uses the type's simple name as DataSource; for example, List<Stock>() queries the
            // source "Stock". A null result, null Data or no tables gives an empty list rather
            // than null.
            ResultData result = QueryStatics(new DataTransmission() { DataSource = typeof(T).Name });
            List<T> list = new List<T>();
            if (result == null || result.Data == null || result.Data.Tables.Count == 0)
            {
                return list;
            }
            // Only the first table is read; any further tables in the DataSet are ignored.
            DataTable table = result.Data.Tables[0];
            foreach (DataRow row in table.Rows)
            {
                T item = new T();
                foreach (System.Reflection.PropertyInfo property in typeof(T).GetProperties())
                {
                    int index = table.Columns.IndexOf(property.Name);
                    // Skips a property when no column matches, it has no setter, or the cell is
                    // DBNull, so the property keeps whatever the parameterless constructor gave
                    // it.
                    if (index < 0 || !property.CanWrite || row.IsNull(index))
                    {
                        continue;
                    }
                    // Nullable properties are converted to their underlying type; for example, an
                    // int? property receives Convert.ChangeType(value, typeof(int)). A value that
                    // cannot be converted throws and ends the whole listing.
                    Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(item, Convert.ChangeType(row[index], type), null);
                }
                list.Add(item);
            }
            return list;
        }
    }
}
