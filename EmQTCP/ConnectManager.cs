using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;
using LanraVel;
using LorreNor;

namespace EmQTCP
{
    /// <summary>
    /// 收到一个解好的行情包
    /// </summary>
    public class CMRecvDataEventArgs : EventArgs
    {
        public CMRecvDataEventArgs(DataPacket dataPacket, DataPacket requestPacket)
        {
            DataPacket = dataPacket;
            RequestPacket = requestPacket;
        }

        /// <summary>应答或推送包（Res*）</summary>
        public DataPacket DataPacket { get; private set; }

        /// <summary>对应的请求包（按 MsgId 找到；服务器主动发的包为 null）</summary>
        public DataPacket RequestPacket { get; private set; }
    }

    /// <summary>
    /// 延迟连接的设置
    /// </summary>
    public class LazyConnection
    {
        /// <summary>是否接收服务器推送（false 时推送包被丢弃）</summary>
        public bool EnableServerPushData = true;
    }

    /// <summary>
    /// 行情连接：经 LanraVel.EMTcpClient 连到行情服务器（地址见 config/quote/QuoteServer.xml），
    /// 发送请求包，按 MsgId 找回请求并解出应答包，依次交给 DoStoreData（数据中心）和 DoCMReceiveData（界面）。
    /// 帧：Int32 大端长度 N、Byte 序号（0..255 循环，接收方按序处理）、N 字节的行情包（DataPacket 包头+包体）。
    /// 连上时服务器先发 ASCII "EMSuccess"；断线后每 3 秒重连，重连后重发所有仍在订阅的请求。
    /// </summary>
    public class ConnectManager
    {
        private static readonly object _createSync = new object();
        private static ConnectManager _instance;
        private static readonly Dictionary<string, Type> _responseTypes = new Dictionary<string, Type>();

        private readonly object _sync = new object();
        private readonly Dictionary<int, DataPacket> _requests = new Dictionary<int, DataPacket>();
        private readonly List<byte[]> _unsent = new List<byte[]>();
        private readonly SortedDictionary<byte, byte[]> _early = new SortedDictionary<byte, byte[]>();
        private readonly object _receiveSync = new object();
        private EMTcpClient _client;
        private bool _connecting;
        private byte _sendSeq;
        private byte _receiveSeq;
        private Timer _timer;
        private DateTime _lastHeart = DateTime.MinValue;

        /// <summary>服务器地址（config/quote/QuoteServer.xml 的 Host）</summary>
        public static string ServerHost = "127.0.0.1";
        /// <summary>服务器端口（config/quote/QuoteServer.xml 的 Port）</summary>
        public static int ServerPort = 18520;
        /// <summary>股吧服务器地址，以 / 结尾（config/quote/QuoteServer.xml 的 Forum）</summary>
        public static string ForumUrl = "http://127.0.0.1:8767/";
        /// <summary>心跳间隔（秒）</summary>
        public static int HeartSeconds = 30;

        static ConnectManager()
        {
            LoadSettings();
        }

        private ConnectManager()
        {
            LazyConnect = new LazyConnection();
        }

        /// <summary>唯一实例</summary>
        public static ConnectManager CreateInstance()
        {
            lock (_createSync)
            {
                if (_instance == null)
                {
                    _instance = new ConnectManager();
                }
                return _instance;
            }
        }

        /// <summary>数据中心先收到每个解好的包（保存数据），再轮到 DoCMReceiveData</summary>
        public event EventHandler<CMRecvDataEventArgs> DoStoreData;

        /// <summary>收到一个解好的包</summary>
        public event EventHandler<CMRecvDataEventArgs> DoCMReceiveData;

        /// <summary>连上（或重连上）服务器</summary>
        public event EventHandler<ConnectEventArgs> DoAddOneClient;

        /// <summary>延迟连接设置</summary>
        public LazyConnection LazyConnect { get; set; }

        /// <summary>是否已连上</summary>
        public bool IsConnected
        {
            get { return _client != null && _client.HaveConnected; }
        }

        private static void LoadSettings()
        {
            string file = PathUtilities.CfgPath + "QuoteServer.xml";
            if (!File.Exists(file))
            {
                return;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                string host = doc.DocumentElement.GetAttribute("Host");
                int port;
                if (!string.IsNullOrEmpty(host))
                {
                    ServerHost = host;
                }
                if (doc.DocumentElement.HasAttribute("Forum"))
                {
                    ForumUrl = doc.DocumentElement.GetAttribute("Forum");
                }
                if (int.TryParse(doc.DocumentElement.GetAttribute("Port"), out port))
                {
                    ServerPort = port;
                }
            }
            catch (XmlException ex)
            {
                LogUtilities.LogMessage("QuoteServer.xml: " + ex.Message);
            }
        }

        #region 请求
        /// <summary>发送一个请求包（未连上时先连接，连上后发出）</summary>
        public void Request(DataPacket packet)
        {
            if (packet == null)
            {
                return;
            }
            if (packet is ReqIndicatorsReportDataPacket)
            {
                // 经济数据库的指标报表命令经数据服务（DorsaTec）查询，应答同行情应答一样交出
                ThreadPool.QueueUserWorkItem(delegate { RequestIndicators((ReqIndicatorsReportDataPacket)packet); });
                return;
            }
            if (packet is InfoDataPacket || packet is IndicatorDataPacket)
            {
                LogUtilities.LogMessage("行情连接不发送旧资讯/指标命令包: " + packet.GetType().Name);
                return;
            }
            byte[] payload;
            try
            {
                payload = packet.ToBytes();
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("请求包编码失败，不发送 " + packet.GetType().Name + ": " + ex.Message);
                return;
            }
            lock (_sync)
            {
                DataPacket old;
                if (!packet.IsPush && _requests.TryGetValue(packet.MsgId, out old) && old.IsPush)
                {
                    LogUtilities.LogMessage("取消订阅 MsgId=" + packet.MsgId);
                }
                _requests[packet.MsgId] = packet;
                Prune();
                if (IsConnected)
                {
                    Send(payload);
                    return;
                }
                _unsent.Add(payload);
            }
            Connect();
        }

        private DorsaTec.DataQuery _dataQuery;

        private void RequestIndicators(ReqIndicatorsReportDataPacket request)
        {
            ResIndicatorsReportDataPacket res = new ResIndicatorsReportDataPacket(request.TableKeyCode);
            res.MsgId = request.MsgId;
            res.RequestId = request.RequestId;
            res.IsResult = true;
            try
            {
                lock (_sync)
                {
                    if (_dataQuery == null)
                    {
                        _dataQuery = new DorsaTec.DataQuery();
                    }
                }
                System.Data.DataSet ds = _dataQuery.QueryMacroIndicate(request.CreateCommand()) as System.Data.DataSet;
                res.Decoding(ds != null && ds.Tables.Count > 0 ? ds.Tables[0] : null);
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("指标报表请求失败 " + request.Cmd + ": " + ex.Message);
                return;
            }
            OnReceive(res, request);
        }

        /// <summary>发送一组请求包</summary>
        public void Request(List<DataPacket> packets)
        {
            if (packets == null)
            {
                return;
            }
            foreach (DataPacket packet in packets)
            {
                Request(packet);
            }
        }

        private void Prune()
        {
            if (_requests.Count < 5000)
            {
                return;
            }
            List<int> drop = new List<int>();
            foreach (KeyValuePair<int, DataPacket> kv in _requests)
            {
                if (!kv.Value.IsPush)
                {
                    drop.Add(kv.Key);
                }
            }
            foreach (int id in drop)
            {
                _requests.Remove(id);
            }
        }

        private void Send(byte[] payload)
        {
            _client.DoSendDataWork(WrapFrame(_sendSeq++, payload));
        }

        /// <summary>包成一帧：Int32 大端长度、序号、行情包</summary>
        public static byte[] WrapFrame(byte seq, byte[] payload)
        {
            byte[] frame = new byte[payload.Length + 5];
            byte[] len = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(payload.Length));
            Buffer.BlockCopy(len, 0, frame, 0, 4);
            frame[4] = seq;
            Buffer.BlockCopy(payload, 0, frame, 5, payload.Length);
            return frame;
        }
        #endregion

        #region 连接
        /// <summary>连接服务器（已连上或正在连时不做事）；连不上时每 3 秒重试</summary>
        public void Connect()
        {
            lock (_sync)
            {
                if (IsConnected || _connecting)
                {
                    return;
                }
                _connecting = true;
            }
            ThreadPool.QueueUserWorkItem(delegate { DoConnect(); });
        }

        private void DoConnect()
        {
            EMTcpClient client = new EMTcpClient(new IpAddressPort(ServerHost, ServerPort));
            client.OnReceiveData += Client_OnReceiveData;
            client.OnConnectException += Client_OnConnectException;
            lock (_receiveSync)
            {
                _receiveSeq = 0;
                _early.Clear();
            }
            try
            {
                client.Connect(ServerHost, ServerPort, null);
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("连接行情服务器失败: " + ex.Message);
            }
            bool ok = client.HaveConnected;
            List<byte[]> toSend = new List<byte[]>();
            lock (_sync)
            {
                _connecting = false;
                if (ok)
                {
                    _client = client;
                    _sendSeq = 0;
                    foreach (DataPacket p in _requests.Values)
                    {
                        if (p.IsPush)
                        {
                            toSend.Add(p.ToBytes());
                        }
                    }
                    foreach (byte[] payload in _unsent)
                    {
                        if (!toSend.Exists(x => SameMsgId(x, payload)))
                        {
                            toSend.Add(payload);
                        }
                    }
                    _unsent.Clear();
                    foreach (byte[] payload in toSend)
                    {
                        Send(payload);
                    }
                }
            }
            StartTimer();
            if (ok)
            {
                LogUtilities.LogMessage("已连上行情服务器 " + ServerHost + ":" + ServerPort);
                EventHandler<ConnectEventArgs> handler = DoAddOneClient;
                if (handler != null)
                {
                    handler(this, new ConnectEventArgs(client, client.IpAddressPort));
                }
            }
        }

        private static bool SameMsgId(byte[] a, byte[] b)
        {
            return a.Length >= 11 && b.Length >= 11 && BitConverter.ToInt32(a, 7) == BitConverter.ToInt32(b, 7);
        }

        private void StartTimer()
        {
            lock (_sync)
            {
                if (_timer == null)
                {
                    _timer = new Timer(OnTimer, null, 3000, 3000);
                }
            }
        }

        private void OnTimer(object state)
        {
            bool connected;
            bool wanted;
            lock (_sync)
            {
                connected = IsConnected;
                wanted = _unsent.Count > 0 || _requests.Count > 0;
            }
            if (!connected)
            {
                if (wanted)
                {
                    Connect();
                }
                return;
            }
            if ((DateTime.Now - _lastHeart).TotalSeconds >= HeartSeconds)
            {
                _lastHeart = DateTime.Now;
                byte[] heart = new ReqHeartOrgDataPacket().ToBytes();
                lock (_sync)
                {
                    if (IsConnected)
                    {
                        Send(heart);
                    }
                }
            }
        }

        private void Client_OnConnectException(object sender, ConnectEventArgs e)
        {
            lock (_sync)
            {
                if (_client == sender)
                {
                    _client.HaveConnected = false;
                    LogUtilities.LogMessage("行情连接断开，稍后重连");
                }
            }
        }

        /// <summary>关闭连接（不再重连，订阅保留）</summary>
        public void Close()
        {
            lock (_sync)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
                if (_client != null)
                {
                    _client.HaveConnected = false;
                    _client.Dispose();
                    _client = null;
                }
            }
        }
        #endregion

        #region 接收
        private void Client_OnReceiveData(object sender, RecvDataEventArgs e)
        {
            if (e.Length < 5)
            {
                return;
            }
            byte seq = e.Data[4];
            byte[] payload = new byte[e.Length - 5];
            Buffer.BlockCopy(e.Data, 5, payload, 0, payload.Length);
            lock (_receiveSync)
            {
                if (sender != _client)
                {
                    return;
                }
                _early[seq] = payload;
                byte[] next;
                while (_early.TryGetValue(_receiveSeq, out next))
                {
                    _early.Remove(_receiveSeq);
                    _receiveSeq++;
                    Dispatch(next);
                }
            }
        }

        private void Dispatch(byte[] payload)
        {
            DataPacket request = null;
            if (payload.Length >= DataPacket.HeaderLength)
            {
                int msgId = BitConverter.ToInt32(payload, 7);
                lock (_sync)
                {
                    _requests.TryGetValue(msgId, out request);
                }
            }
            DataPacket packet;
            try
            {
                packet = DecodePayload(payload, request);
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("行情包解包失败: " + ex.Message);
                return;
            }
            if (packet == null || (packet.IsPush && LazyConnect != null && !LazyConnect.EnableServerPushData))
            {
                return;
            }
            OnReceive(packet, request);
        }

        /// <summary>把一个解好的包交给数据中心和界面</summary>
        public void OnReceive(DataPacket packet, DataPacket request)
        {
            CMRecvDataEventArgs args = new CMRecvDataEventArgs(packet, request);
            EventHandler<CMRecvDataEventArgs> store = DoStoreData;
            if (store != null)
            {
                store(this, args);
            }
            EventHandler<CMRecvDataEventArgs> handler = DoCMReceiveData;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// 解一个行情包（包头+包体）：由请求包定应答类型（没有请求时按功能号），设 MsgId、IsPush，再调用 Decoding。
        /// 应答类型不明或解包返回 false 时返回 null。
        /// </summary>
        public static DataPacket DecodePayload(byte[] payload, DataPacket request)
        {
            using (MemoryStream ms = new MemoryStream(payload))
            using (BinaryReader br = new BinaryReader(ms))
            {
                int len;
                byte family;
                int func;
                int msgId;
                byte flags;
                if (!DataPacket.ReadHeader(br, out len, out family, out func, out msgId, out flags) || len + 4 > payload.Length)
                {
                    return null;
                }
                // 一批资讯请求共用一个 MsgId（登记的是最后一个）：功能号与登记的请求不同时按功能号定应答类型
                InfoOrgBaseDataPacket info = request as InfoOrgBaseDataPacket;
                if (info != null && family == DataPacket.FamilyInfoOrg && (int)info.RequestId != func)
                {
                    request = null;
                }
                Type type = request != null ? GetResponseType(request) : GetResponseType(family, func);
                if (type == null)
                {
                    LogUtilities.LogMessage("未知应答 family=" + family + " func=" + func);
                    return null;
                }
                DataPacket packet = (DataPacket)Activator.CreateInstance(type, true);
                packet.MsgId = msgId;
                packet.IsPush = (flags & DataPacket.FlagPush) != 0;
                packet.IsResult = true;
                packet.Len = len;
                if (packet is RealTimeDataPacket)
                {
                    ((RealTimeDataPacket)packet).RequestType = (FuncTypeRealTime)func;
                }
                else if (packet is OrgDataPacket)
                {
                    ((OrgDataPacket)packet).RequestType = (FuncTypeOrg)func;
                }
                else if (packet is InfoOrgBaseDataPacket)
                {
                    ((InfoOrgBaseDataPacket)packet).RequestId = (FuncTypeInfoOrg)func;
                }
                return packet.Decoding(br) ? packet : null;
            }
        }
        #endregion

        #region 应答类型
        /// <summary>登记请求类型对应的应答类型（覆盖按名称的推断）</summary>
        public static void RegisterResponseType(Type requestType, Type responseType)
        {
            lock (_responseTypes)
            {
                _responseTypes[requestType.FullName] = responseType;
            }
        }

        /// <summary>
        /// 请求包对应的应答类型：登记表；否则 Req 换成 Res 的同名类（不分大小写，Racket/Level2 按 Packet/Lev2，
        /// 可补 DataPacket 后缀）；否则沿请求的基类找。
        /// </summary>
        public static Type GetResponseType(DataPacket request)
        {
            for (Type t = request.GetType(); t != null && t != typeof(DataPacket); t = t.BaseType)
            {
                lock (_responseTypes)
                {
                    Type registered;
                    if (_responseTypes.TryGetValue(t.FullName, out registered))
                    {
                        return registered;
                    }
                }
                if (!t.Name.StartsWith("Req"))
                {
                    continue;
                }
                string rest = t.Name.Substring(3);
                foreach (string name in new[] { rest, rest.Replace("Racket", "Packet"), rest.Replace("Level2", "Lev2"), rest + "DataPacket" })
                {
                    Type res = t.Assembly.GetType(t.Namespace + ".Res" + name, false, true);
                    if (res != null && typeof(DataPacket).IsAssignableFrom(res) && !res.IsAbstract)
                    {
                        return res;
                    }
                }
            }
            return GetResponseType(request.Family, request.FunctionCode);
        }

        /// <summary>服务器主动发的包：按协议族和功能号</summary>
        public static Type GetResponseType(byte family, int func)
        {
            if (family == DataPacket.FamilyOrg)
            {
                switch ((FuncTypeOrg)func)
                {
                    case FuncTypeOrg.Init: return typeof(ResInitOrgDataPacket);
                    case FuncTypeOrg.HeartOrg: return typeof(ResHeartOrgDataPacket);
                    case FuncTypeOrg.MarketTradeDate: return typeof(ResMarketTradeDateDataPacket);
                    case FuncTypeOrg.TrendOrg: return typeof(ResTrendOrgDataPacket);
                    case FuncTypeOrg.HisKLineOrg: return typeof(ResHisKLineOrgDataPacket);
                    case FuncTypeOrg.MinKLineOrg: return typeof(ResMintKLineOrgDataPacket);
                    case FuncTypeOrg.BlockReport: return typeof(ResBlockReportDataPacket);
                    case FuncTypeOrg.IncrementFactor: return typeof(ResIncrementFactorOrgDataPacket);
                    case FuncTypeOrg.IncrementFactorHK: return typeof(ResIncrementFactorHKOrgDataPacket);
                    case FuncTypeOrg.IncrementFinance: return typeof(ResIncrementFinanceOrgDataPacket);
                    case FuncTypeOrg.IncrementPrice: return typeof(ResIncrementPriceOrgDataPacket);
                }
            }
            else if (family == DataPacket.FamilyInfoOrg)
            {
                switch ((FuncTypeInfoOrg)func)
                {
                    case FuncTypeInfoOrg.CompanyNews_Version: return typeof(ResCompanyNewsVersionedDataPacket);
                    case FuncTypeInfoOrg.IndustryNews_Version: return typeof(ResIndustryNewsVersionedDataPacket);
                    case FuncTypeInfoOrg.LatestNotice_Version: return typeof(ResLatestNoticeVersionedDataPacket);
                    case FuncTypeInfoOrg.RegularNotice_Version: return typeof(ResRegularNoticeVersionedDataPacket);
                    case FuncTypeInfoOrg.CompanyReport_Version: return typeof(ResCompanyReportVersionedDataPacket);
                    case FuncTypeInfoOrg.IndustryReport_Version: return typeof(ResIndustryReportVersionedDataPacket);
                    case FuncTypeInfoOrg.ImportantEvent_Version: return typeof(ResImportantEventVesionedDataPacket);
                    case FuncTypeInfoOrg.ImportantTrade_Version: return typeof(ResImportantTradeVersionedDataPacket);
                }
            }
            else if (family == DataPacket.FamilyRealTime)
            {
                switch ((FuncTypeRealTime)func)
                {
                    case FuncTypeRealTime.StockDict: return typeof(ResStockDictDataPacket);
                    case FuncTypeRealTime.StockTrend: return typeof(ResStockTrendDataPacket);
                    case FuncTypeRealTime.StockDetailLev2: return typeof(ResStockDetailLev2DataPacket);
                    case FuncTypeRealTime.ShortLineStrategy: return typeof(ResShortLineStragedytDataPacket);
                }
            }
            return null;
        }
        #endregion
    }
}
