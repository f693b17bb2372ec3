using System;
using System.Collections.Generic;
using System.Linq;
using EmQTCP;
using LorreNor;
using TypeCode = LorreNor.TypeCode;

namespace DalsaVexDataCore
{
    /// <summary>
    /// 取板块成分的回调：板块 ID、成分内码
    /// </summary>
    public delegate void BlockStockListCallBack(string blockId, List<int> stocks);

    /// <summary>
    /// 行情数据中心：看每个解好的行情包，把解包只返回不保存的数据存下来（分时、交易日、K线到达标记、
    /// 板块成分、成交明细、Tick、红绿柱），并提供字段读取、排序等。字段与 K 线本身存于 DllImportHelper。
    /// </summary>
    public partial class DataCenterCore
    {
        private static readonly object _createSync = new object();
        private static DataCenterCore _instance;

        private readonly object _sync = new object();
        private readonly ConnectManager _cm;
        private readonly Dictionary<long, OneDayTrendDataRec> _trends = new Dictionary<long, OneDayTrendDataRec>();
        private readonly Dictionary<int, int> _lastTrendDate = new Dictionary<int, int>();
        private readonly Dictionary<TypeCode, List<int>> _tradeDates = new Dictionary<TypeCode, List<int>>();
        private readonly Dictionary<string, bool> _klineBack = new Dictionary<string, bool>();
        private readonly Dictionary<string, List<int>> _blockStocks = new Dictionary<string, List<int>>();
        private readonly Dictionary<int, string> _blockRequests = new Dictionary<int, string>();
        private readonly Dictionary<string, List<BlockStockListCallBack>> _blockCallBacks = new Dictionary<string, List<BlockStockListCallBack>>();
        private readonly Dictionary<int, List<OneDealDataRec>> _deals = new Dictionary<int, List<OneDealDataRec>>();
        private readonly Dictionary<int, List<OneTickDataRec>> _ticks = new Dictionary<int, List<OneTickDataRec>>();
        private readonly Dictionary<int, OneMintRedGreen[]> _redGreen = new Dictionary<int, OneMintRedGreen[]>();
        private readonly Dictionary<int, string> _strings = new Dictionary<int, string>();
        private readonly Dictionary<int, Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>>> _infoMine = new Dictionary<int, Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>>>();
        private readonly Dictionary<Type, object> _latest = new Dictionary<Type, object>();
        private readonly Dictionary<string, object> _perCode = new Dictionary<string, object>();
        private readonly List<OneShortLineDataRec> _shortLines = new List<OneShortLineDataRec>();
        private IList<ShortLineType> _userShortLineTypes = ((ShortLineType[])Enum.GetValues(typeof(ShortLineType))).Where(t => t != ShortLineType.None).ToList(); // 未设置时关注全部类型
        private bool _initialized;
        private bool _connectedOnce;

        private DataCenterCore()
        {
            _cm = ConnectManager.CreateInstance();
            _cm.DoStoreData += OnStoreData;
            _cm.DoAddOneClient += OnAddOneClient;
            RequestInit();
        }

        /// <summary>唯一实例（创建时连上行情服务器并请求证券字典、交易日、初始化）</summary>
        public static DataCenterCore CreateInstance()
        {
            lock (_createSync)
            {
                if (_instance == null)
                {
                    _instance = new DataCenterCore();
                }
                return _instance;
            }
        }

        /// <summary>行情初始化完成（证券、交易日已到）</summary>
        public event EventHandler InitMarkets;

        /// <summary>行情连接</summary>
        public ConnectManager ConnectionManager
        {
            get { return _cm; }
        }

        /// <summary>是否已收到初始化完成</summary>
        public bool IsInitialized
        {
            get { return _initialized; }
        }

        private int _serverDate;

        /// <summary>服务器日期 yyyyMMdd（心跳带回；没有时取沪深当前交易日）</summary>
        public int ServerDate
        {
            get
            {
                if (_serverDate != 0)
                {
                    return _serverDate;
                }
                lock (_sync)
                {
                    List<int> dates;
                    return _tradeDates.TryGetValue(TypeCode.TC_SH, out dates) && dates.Count > 0 ? dates[0] : 0;
                }
            }
        }

        private void RequestInit()
        {
            List<DataPacket> packets = new List<DataPacket>();
            packets.Add(new ReqStockDictDataPacket());
            packets.Add(new ReqMarketTradeDateDataPacket());
            packets.Add(new ReqABHRelationDataPacket());
            packets.Add(new ReqCFERelationDataPacket());
            packets.Add(new ReqOptionBlockDataPacket(1, new byte[] { (byte)OptionBlockType.StockOption }));
            OrgDataPacket init = new OrgDataPacket();
            init.RequestType = FuncTypeOrg.Init;
            packets.Add(init);
            _cm.Request(packets);
        }

        private void OnAddOneClient(object sender, LanraVel.ConnectEventArgs e)
        {
            if (_connectedOnce)
            {
                RequestInit();
            }
            _connectedOnce = true;
        }

        #region 存数据
        private static long TrendKey(int code, int date)
        {
            return ((long)code << 32) | (uint)date;
        }

        /// <summary>看一个解好的包，保存解包只返回的数据</summary>
        public void OnStoreData(object sender, CMRecvDataEventArgs e)
        {
            DataPacket packet = e.DataPacket;
            if (packet is ResTrendOrgDataPacket)
            {
                StoreTrend(((ResTrendOrgDataPacket)packet).TrendData);
            }
            else if (packet is ResStockTrendDataPacket)
            {
                StoreTrend(((ResStockTrendDataPacket)packet).TrendData);
            }
            else if (packet is ResStockTrendPushDataPacket)
            {
                StoreTrend(((ResStockTrendPushDataPacket)packet).TrendData);
            }
            else if (packet is ResHisTrendDataPacket)
            {
                StoreTrend(((ResHisTrendDataPacket)packet).TrendData);
            }
            else if (packet is ResMarketTradeDateDataPacket)
            {
                StoreTradeDates((ResMarketTradeDateDataPacket)packet);
            }
            else if (packet is ResHeartOrgDataPacket)
            {
                ResHeartOrgDataPacket heart = (ResHeartOrgDataPacket)packet;
                if (heart.Date > 0)
                {
                    _serverDate = heart.Date;
                    TimeUtilities.ServerTime = heart.Time;
                }
            }
            else if (packet is ResInitOrgDataPacket)
            {
                if (((ResInitOrgDataPacket)packet).InitStatus == InitOrgStatus.Finished)
                {
                    FinanceStaticCache.CreateInstance();
                    _initialized = true;
                    EventHandler handler = InitMarkets;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
            }
            else if (packet is ResIncrementFinanceOrgDataPacket)
            {
                FinanceStaticCache.CreateInstance().TryUpdateCache((ResIncrementFinanceOrgDataPacket)packet);
            }
            else if (packet is ResHisKLineOrgDataPacket)
            {
                ResHisKLineOrgDataPacket kline = (ResHisKLineOrgDataPacket)packet;
                SetKLineReqBackFlag(kline.Code, kline.Cycle, true);
            }
            else if (packet is ResMintKLineOrgDataPacket && e.RequestPacket is ReqHisKLineOrgDataPacket)
            {
                SetKLineReqBackFlag(((ResMintKLineOrgDataPacket)packet).Code, ((ReqHisKLineOrgDataPacket)e.RequestPacket).Cycle, true);
            }
            else if (packet is ResReportDataPacketBase)
            {
                StoreBlockStocks(packet.MsgId, ((ResReportDataPacketBase)packet).CodeList);
            }
            else if (packet is ResDealRequestDataPacket)
            {
                StoreDeals(((ResDealRequestDataPacket)packet).OneStockDealDatas);
            }
            else if (packet is ResDealSubscribeDataPacket)
            {
                StoreDeals(((ResDealSubscribeDataPacket)packet).OneStockDealDatas);
            }
            else if (packet is ResTickDataPacket)
            {
                StoreTicks(((ResTickDataPacket)packet).TickData);
            }
            else if (packet is ResRedGreenDataPacket)
            {
                ResRedGreenDataPacket rg = (ResRedGreenDataPacket)packet;
                lock (_sync)
                {
                    _redGreen[rg.Code] = rg.RedGreenDatas;
                }
            }
            else
            {
                StoreOther(packet);
            }
        }

        private void Keep(string kind, int code, object value)
        {
            if (value != null)
            {
                _perCode[kind + "|" + code] = value;
            }
        }

        private T Kept<T>(string kind, int code) where T : class
        {
            lock (_sync)
            {
                object value;
                return _perCode.TryGetValue(kind + "|" + code, out value) ? value as T : null;
            }
        }

        private T Latest<T>(Type packetType) where T : class
        {
            lock (_sync)
            {
                object value;
                return _latest.TryGetValue(packetType, out value) ? value as T : null;
            }
        }

        /// <summary>资讯、资金、委托队列、F10 等：按代码（或按包类型）保存最新一份</summary>
        private void StoreOther(DataPacket packet)
        {
            lock (_sync)
            {
                if (packet is ResVersionedInfoDataPacket)
                {
                    foreach (KeyValuePair<int, Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>>> kv in ((ResVersionedInfoDataPacket)packet).Data)
                    {
                        MergeInfoMine(kv.Key, kv.Value);
                    }
                }
                else if (packet is ResInfoOrgDataPacket)
                {
                    foreach (KeyValuePair<int, InfoMineOrgDataRec> kv in ((ResInfoOrgDataPacket)packet).InfoMineDatas)
                    {
                        MergeInfoMine(kv.Key, kv.Value.InfoMineData);
                    }
                }
                else if (packet is ResOrgRateDataPacket)
                {
                    OrgRateDataRec rate = ((ResOrgRateDataPacket)packet).RateData;
                    Keep("OrgRate", rate == null ? 0 : rate.Code, rate);
                }
                else if (packet is ResNews24HOrgDataPacket)
                {
                    // 定时请求只带回比已有最新一条更新的资讯：新的放在已有的前面（同一 InfoCode 只留新的）
                    List<OneNews24HOrgDataRec> fresh = ((ResNews24HOrgDataPacket)packet).News24HData ?? new List<OneNews24HOrgDataRec>();
                    object held;
                    if (_latest.TryGetValue(packet.GetType(), out held) && held is List<OneNews24HOrgDataRec>)
                    {
                        fresh = new List<OneNews24HOrgDataRec>(fresh);
                        fresh.AddRange(((List<OneNews24HOrgDataRec>)held).FindAll(h => !fresh.Exists(n => n.InfoCode == h.InfoCode)));
                    }
                    _latest[packet.GetType()] = fresh;
                }
                else if (packet is ResNews24DataPacket)
                {
                    _latest[packet.GetType()] = ((ResNews24DataPacket)packet).News24HData;
                }
                else if (packet is ResResearchReportOrgDataPacket)
                {
                    _latest[packet.GetType()] = ((ResResearchReportOrgDataPacket)packet).InfoResearchReportList;
                }
                else if (packet is ResBondDashboardPublicMarketOpeartion)
                {
                    _latest[packet.GetType()] = ((ResBondDashboardPublicMarketOpeartion)packet).BondPublicOpeartionList;
                }
                else if (packet is ResCapitalFlowDataPacket)
                {
                    CapitalFlowDataRec rec = ((ResCapitalFlowDataPacket)packet).CapitalFlowData;
                    Keep("CapitalFlow", rec == null ? 0 : rec.Code, rec);
                }
                else if (packet is ResOrderQueueDataPacket)
                {
                    ResOrderQueueDataPacket q = (ResOrderQueueDataPacket)packet;
                    Keep("QueueBuy", q.Code, q.OrderQueueDataBuy);
                    Keep("QueueSell", q.Code, q.OrderQueueDataSell);
                }
                else if (packet is ResPriceStatusDataPacket)
                {
                    PriceStatusDataRec rec = ((ResPriceStatusDataPacket)packet).PriceStatusData;
                    Keep("PriceStatus", rec == null ? 0 : rec.Code, rec);
                }
                else if (packet is ResF10DataPacket)
                {
                    F10DataRec rec = ((ResF10DataPacket)packet).F10Data;
                    if (rec != null)
                    {
                        F10DataRec old = Kept<F10DataRec>("F10", rec.Code);
                        if (old != null)
                        {
                            foreach (KeyValuePair<int, F10Field> f in rec.F10FieldData)
                            {
                                old.F10FieldData[f.Key] = f.Value;
                            }
                        }
                        else
                        {
                            Keep("F10", rec.Code, rec);
                        }
                    }
                }
                else if (packet is ResShortLineStragedytDataPacket)
                {
                    List<OneShortLineDataRec> items = ((ResShortLineStragedytDataPacket)packet).ShortLineData;
                    if (items != null)
                    {
                        _shortLines.AddRange(Enumerable.Reverse(items).Where(x => !_shortLines.Exists(y => y.SeriesId == x.SeriesId))); // 包内新到旧，倒过来接在末尾：整表旧到新；每次订阅都先答当日全部、再各推一份新的，已有序号的不再加
                    }
                }
                else if (packet is ResOrderDetailDataPacket)
                {
                    OneStockOrderDetailDataRec rec = ((ResOrderDetailDataPacket)packet).OrderDetailData;
                    if (rec != null)
                    {
                        List<OneOrderDetailDataRec> list = Kept<List<OneOrderDetailDataRec>>("OrderDetail", rec.Code);
                        if (list == null)
                        {
                            list = new List<OneOrderDetailDataRec>();
                            Keep("OrderDetail", rec.Code, list);
                        }
                        foreach (OneOrderDetailDataRec item in rec.OrderDetailList)
                        {
                            list.RemoveAll(x => x.Index == item.Index);
                            list.Add(item);
                        }
                        list.Sort((a, b) => a.Index.CompareTo(b.Index));
                    }
                }
                else if (packet is ResNOrderStockDetailLev2DataPacket)
                {
                    foreach (StockOrderDetailDataRec rec in ((ResNOrderStockDetailLev2DataPacket)packet).OrderDetailData)
                    {
                        Keep("NOrderLev2", rec.Code, rec);
                    }
                }
                else if (packet is ResAllOrderStockDetailLev2DataPacket)
                {
                    foreach (StockOrderDetailDataRec rec in ((ResAllOrderStockDetailLev2DataPacket)packet).OrderDetailData)
                    {
                        Keep("OrderLev2", rec.Code, rec);
                    }
                }
                else if (packet is ResInfoRateOrgDataPacket)
                {
                    ResInfoRateOrgDataPacket r = (ResInfoRateOrgDataPacket)packet;
                    Keep("InfoRate", r.Code, r.InfoRateOrgList);
                }
                else if (packet is ResDepthAnalyseDataPacket)
                {
                    ResDepthAnalyseDataPacket d = (ResDepthAnalyseDataPacket)packet;
                    Keep("ShareHolder", d.Code, d.HolderDataRec);
                    Keep("ProfitTrend", d.Code, d.ProfitTrend);
                }
                else if (packet is ResCFERelationDataPacket)
                {
                    Dictionary<int, CFERelation> dic = ((ResCFERelationDataPacket)packet).DictCFERelationOfIndex;
                    if (dic != null)
                    {
                        foreach (KeyValuePair<int, CFERelation> kv in dic)
                        {
                            Keep("CFE", kv.Key, kv.Value);
                        }
                    }
                }
                else if (packet is ResFundManager)
                {
                    ResFundManager f = (ResFundManager)packet;
                    Keep("FundManager", f.Code, f.Data);
                }
                else if (packet is ResRankOrgDataPacket)
                {
                    ResRankOrgDataPacket r = (ResRankOrgDataPacket)packet;
                    if (r.BlockId != null)
                    {
                        _perCode["Rank|" + r.BlockId] = r.Data;
                    }
                }
                else if (packet is ResNetInflowRankDataPacket)
                {
                    ResNetInflowRankDataPacket r = (ResNetInflowRankDataPacket)packet;
                    _latest[typeof(ResNetInflowRankDataPacket)] = r;
                }
                else
                {
                    StoreMainPages(packet);
                }
            }
        }

        private void MergeInfoMine(int code, Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> data)
        {
            if (data == null)
            {
                return;
            }
            Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> stored;
            if (!_infoMine.TryGetValue(code, out stored))
            {
                stored = new Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>>();
                _infoMine[code] = stored;
            }
            foreach (KeyValuePair<InfoMineOrg, List<OneInfoMineOrgDataRec>> kv in data)
            {
                List<OneInfoMineOrgDataRec> list;
                if (!stored.TryGetValue(kv.Key, out list))
                {
                    list = new List<OneInfoMineOrgDataRec>();
                    stored[kv.Key] = list;
                }
                foreach (OneInfoMineOrgDataRec rec in kv.Value)
                {
                    list.RemoveAll(x => x.InfoCode == rec.InfoCode);
                    list.Add(rec);
                }
                list.Sort((a, b) => ((long)b.PublishDate * 1000000 + b.PublishTime).CompareTo((long)a.PublishDate * 1000000 + a.PublishTime));
            }
        }

        /// <summary>
        /// 存一天分时：同一代码同一天合并（新包里有成交的点覆盖旧点），并记下最后一个交易日。
        /// </summary>
        private void StoreTrend(OneDayTrendDataRec data)
        {
            if (data == null || data.Code == 0)
            {
                return;
            }
            lock (_sync)
            {
                long key = TrendKey(data.Code, data.Date);
                OneDayTrendDataRec old;
                if (_trends.TryGetValue(key, out old) && old.MintDatas.Length == data.MintDatas.Length)
                {
                    for (int i = 0; i < data.MintDatas.Length; i++)
                    {
                        if (data.MintDatas[i].Volume != 0 || !DllImportHelper.EqualZero(data.MintDatas[i].Price))
                        {
                            old.MintDatas[i] = data.MintDatas[i];
                        }
                    }
                    if (!DllImportHelper.EqualZero(data.High)) old.High = data.High;
                    if (!DllImportHelper.EqualZero(data.Low)) old.Low = data.Low;
                    if (!DllImportHelper.EqualZero(data.Open)) old.Open = data.Open;
                    if (!DllImportHelper.EqualZero(data.PreClose)) old.PreClose = data.PreClose;
                    old.RequestLastPoint = LastFilled(old);
                }
                else
                {
                    data.RequestLastPoint = LastFilled(data);
                    _trends[key] = data;
                }
                int last;
                if (!_lastTrendDate.TryGetValue(data.Code, out last) || data.Date >= last)
                {
                    _lastTrendDate[data.Code] = data.Date;
                }
            }
        }

        private static int LastFilled(OneDayTrendDataRec data)
        {
            for (int i = data.MintDatas.Length - 1; i >= 0; i--)
            {
                if (data.MintDatas[i].Volume != 0 || !DllImportHelper.EqualZero(data.MintDatas[i].Price))
                {
                    return i;
                }
            }
            return -1;
        }

        private void StoreTradeDates(ResMarketTradeDateDataPacket packet)
        {
            lock (_sync)
            {
                foreach (KeyValuePair<TypeCode, OneMarketTradeDateDataRec> kv in packet.Data)
                {
                    List<int> dates = new List<int>(kv.Value.TradeDateList);
                    dates.Sort();
                    dates.Reverse();
                    _tradeDates[kv.Key] = dates;
                }
            }
        }

        private void StoreBlockStocks(int msgId, List<int> codes)
        {
            string blockId;
            List<BlockStockListCallBack> callBacks = null;
            lock (_sync)
            {
                if (codes == null || !_blockRequests.TryGetValue(msgId, out blockId))
                {
                    return;
                }
                _blockRequests.Remove(msgId);
                _blockStocks[blockId] = new List<int>(codes);
                if (_blockCallBacks.TryGetValue(blockId, out callBacks))
                {
                    _blockCallBacks.Remove(blockId);
                }
            }
            StoreBlockOwner(blockId, codes);
            if (callBacks != null)
            {
                foreach (BlockStockListCallBack cb in callBacks)
                {
                    cb(blockId, new List<int>(codes));
                }
            }
        }

        /// <summary>板块指数（blockId + ".BK"）的成分到齐时：成分股的所属板块（RelateIndexCode）添上该指数，指数记下成分数</summary>
        private static void StoreBlockOwner(string blockId, List<int> codes)
        {
            int index;
            lock (DetailData.EmCodeToUnicode)
            {
                if (!DetailData.EmCodeToUnicode.TryGetValue(blockId + ".BK", out index))
                {
                    return;
                }
            }
            DllImportHelper.SetFieldData(index, FieldIndex.TotalStockNumber, codes.Count);
            foreach (int code in codes)
            {
                List<int> owners = DllImportHelper.GetFieldDataListInt(code, FieldIndex.RelateIndexCode) ?? new List<int>();
                if (!owners.Contains(index))
                {
                    owners.Add(index);
                    DllImportHelper.SetFieldDataListInt(code, FieldIndex.RelateIndexCode, owners);
                }
            }
        }

        private void StoreDeals(OneStockDealDataRec deals)
        {
            if (deals == null)
            {
                return;
            }
            lock (_sync)
            {
                List<OneDealDataRec> list;
                if (!_deals.TryGetValue(deals.Code, out list))
                {
                    list = new List<OneDealDataRec>();
                    _deals[deals.Code] = list;
                }
                // 成交明细请求与信息面板的成交订阅都送逐笔成交（两处同开时同一笔到两次）：只接比已有最后一笔晚的
                int last = list.Count == 0 ? -1 : list[list.Count - 1].Hour * 3600 + list[list.Count - 1].Mint * 60 + list[list.Count - 1].Second;
                list.AddRange(deals.DealDatas.Where(d => d.Hour * 3600 + d.Mint * 60 + d.Second > last));
            }
        }

        private void StoreTicks(OneStockTickDataRec ticks)
        {
            if (ticks == null)
            {
                return;
            }
            lock (_sync)
            {
                List<OneTickDataRec> list;
                if (!_ticks.TryGetValue(ticks.Code, out list))
                {
                    list = new List<OneTickDataRec>();
                    _ticks[ticks.Code] = list;
                }
                foreach (OneTickDataRec t in ticks.TickDatasList)
                {
                    list.RemoveAll(x => x.Index == t.Index);
                    list.Add(t);
                }
                list.Sort((a, b) => a.Index.CompareTo(b.Index));
            }
        }
        #endregion

        #region 字段
        public string GetFieldDataString(int code, FieldIndex field)
        {
            return DllImportHelper.GetFieldDataString(code, field);
        }

        public float GetFieldDataSingle(int code, FieldIndex field)
        {
            return DllImportHelper.GetFieldDataSingle(code, field);
        }

        public double GetFieldDataDouble(int code, FieldIndex field)
        {
            return DllImportHelper.GetFieldDataDouble(code, field);
        }

        public int GetFieldDataInt32(int code, FieldIndex field)
        {
            return DllImportHelper.GetFieldDataInt32(code, field);
        }

        public long GetFieldDataInt64(int code, FieldIndex field)
        {
            return DllImportHelper.GetFieldDataInt64(code, field);
        }

        public List<int> GetFieldDataListInt(int code, FieldIndex field)
        {
            return DllImportHelper.GetFieldDataListInt(code, field);
        }

        public MarketType GetMarketType(int code)
        {
            return DllImportHelper.GetMarketType(code);
        }

        /// <summary>存一段字符串，返回取它用的键</summary>
        public int SaveString(string value)
        {
            lock (_sync)
            {
                int key = _strings.Count + 1;
                _strings[key] = value;
                return key;
            }
        }
        #endregion

        #region 交易日、分时
        /// <summary>证券类型所属的市场分类</summary>
        public static TypeCode GetTypeCode(MarketType type)
        {
            switch (type)
            {
                case MarketType.HK:
                case MarketType.HSINDEX:
                    return TypeCode.TC_HK;
                case MarketType.US:
                case MarketType.NasdaqIndex:
                    return TypeCode.TC_US;
                case MarketType.IB:
                    return TypeCode.TC_IB;
                default:
                    return TypeCode.TC_SH;
            }
        }

        /// <summary>代码所属市场的交易日（新到旧），没有返回 null</summary>
        public List<int> GetHisTradeDate(int code)
        {
            lock (_sync)
            {
                List<int> dates;
                return _tradeDates.TryGetValue(GetTypeCode(GetMarketType(code)), out dates) ? new List<int>(dates) : null;
            }
        }

        /// <summary>代码所属市场的当前交易日 yyyyMMdd（不知道时为 0）</summary>
        public int GetTradeDate(int code)
        {
            List<int> dates = GetHisTradeDate(code);
            if (dates != null && dates.Count > 0)
            {
                return dates[0];
            }
            return DllImportHelper.GetTradeData(GetTypeCode(GetMarketType(code)));
        }

        /// <summary>最近一天的分时，没有返回 null</summary>
        public OneDayTrendDataRec GetTrendData(int code)
        {
            lock (_sync)
            {
                int date;
                return _lastTrendDate.TryGetValue(code, out date) ? GetTrendData(code, date) : null;
            }
        }

        /// <summary>某天的分时，没有返回 null</summary>
        public OneDayTrendDataRec GetTrendData(int code, int date)
        {
            lock (_sync)
            {
                OneDayTrendDataRec data;
                return _trends.TryGetValue(TrendKey(code, date), out data) ? data : null;
            }
        }

        /// <summary>最近一天分时的最后一个有数据的点（没有为 -1）</summary>
        public short GetLastTrendPoint(int code)
        {
            OneDayTrendDataRec data = GetTrendData(code);
            return (short)(data == null ? -1 : data.RequestLastPoint);
        }
        #endregion

        #region K线
        private static string KLineKey(int code, KLineCycle cycle)
        {
            return code + "|" + (int)cycle;
        }

        /// <summary>K线应答是否已回来（请求前由调用方置 false，应答到达置 true）</summary>
        public void SetKLineReqBackFlag(int code, KLineCycle cycle, bool back)
        {
            lock (_sync)
            {
                _klineBack[KLineKey(code, cycle)] = back;
            }
        }

        public bool GetKLineReqBackFlag(int code, KLineCycle cycle)
        {
            lock (_sync)
            {
                bool back;
                return _klineBack.TryGetValue(KLineKey(code, cycle), out back) && back;
            }
        }

        /// <summary>已存的K线（不复权，时间升序）</summary>
        public List<OneKLineDataRec> GetKLineData(int code, KLineCycle cycle)
        {
            return new List<OneKLineDataRec>(DllImportHelper.GetKLineData(code, cycle, IsDivideRightType.Non));
        }
        #endregion

        #region 板块、明细
        /// <summary>
        /// 取板块成分：已有时立即回调，否则向服务器请求该板块的报价（只要代码字段），应答到达时回调。
        /// </summary>
        public void GetBlockStockListOrg(string blockId, BlockStockListCallBack callBack)
        {
            List<int> stocks = null;
            bool request = false;
            lock (_sync)
            {
                List<int> userCodes;
                if (IsCustomerBlock(blockId))
                {
                    // 自选股板块的成分在本地（与板块管理同存 CustomBlock/），不向服务器要
                    LoadUserBlocks();
                    stocks = _userBlockCodes.TryGetValue(blockId, out userCodes) ? new List<int>(userCodes) : new List<int>();
                }
                else if (_blockStocks.TryGetValue(blockId, out stocks))
                {
                    stocks = new List<int>(stocks);
                }
                else if (callBack != null || !_blockCallBacks.ContainsKey(blockId))
                {
                    List<BlockStockListCallBack> list;
                    if (!_blockCallBacks.TryGetValue(blockId, out list))
                    {
                        list = new List<BlockStockListCallBack>();
                        _blockCallBacks[blockId] = list;
                        request = true;
                    }
                    if (callBack != null)
                    {
                        list.Add(callBack);
                    }
                }
            }
            if (stocks != null)
            {
                if (callBack != null)
                {
                    callBack(blockId, stocks);
                }
                return;
            }
            if (request)
            {
                ReqBlockReportDataPacket packet = new ReqBlockReportDataPacket(blockId);
                packet.IsPush = false;
                packet.FieldIndexList = new List<short> { (short)ReqFieldIndexOrg.Code };
                lock (_sync)
                {
                    _blockRequests[packet.MsgId] = blockId;
                }
                _cm.Request(packet);
            }
        }

        /// <summary>已取到的板块成分，没有返回 null</summary>
        public List<int> GetBlockStockList(string blockId)
        {
            lock (_sync)
            {
                List<int> stocks;
                return _blockStocks.TryGetValue(blockId, out stocks) ? new List<int>(stocks) : null;
            }
        }

        /// <summary>成交明细（收到的全部，时间顺序）</summary>
        public List<OneDealDataRec> GetDealData(int code)
        {
            lock (_sync)
            {
                List<OneDealDataRec> list;
                return _deals.TryGetValue(code, out list) ? new List<OneDealDataRec>(list) : new List<OneDealDataRec>();
            }
        }

        /// <summary>Tick 成交（按序号）</summary>
        public List<OneTickDataRec> GetTickData(int code)
        {
            lock (_sync)
            {
                List<OneTickDataRec> list;
                return _ticks.TryGetValue(code, out list) ? new List<OneTickDataRec>(list) : new List<OneTickDataRec>();
            }
        }

        /// <summary>红绿柱</summary>
        public OneDayRedGreenDataRec GetRedGreen(int code)
        {
            lock (_sync)
            {
                OneMintRedGreen[] data;
                return _redGreen.TryGetValue(code, out data) ? new OneDayRedGreenDataRec { Code = code, MintDatas = data } : null;
            }
        }
        #endregion


        #region 资讯、明细
        /// <summary>某代码的机构资讯（按类型，新到旧），没有返回 null</summary>
        public Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> GetInfoMineOrg(int code)
        {
            lock (_sync)
            {
                Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> stored;
                if (!_infoMine.TryGetValue(code, out stored))
                {
                    return null;
                }
                Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> copy = new Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>>();
                foreach (KeyValuePair<InfoMineOrg, List<OneInfoMineOrgDataRec>> kv in stored)
                {
                    copy[kv.Key] = new List<OneInfoMineOrgDataRec>(kv.Value);
                }
                return copy;
            }
        }

        /// <summary>24 小时新闻（最近一包）</summary>
        public List<OneNews24HOrgDataRec> GetNews24HOrgData()
        {
            return Latest<List<OneNews24HOrgDataRec>>(typeof(ResNews24HOrgDataPacket));
        }

        /// <summary>重要新闻（最近一包）</summary>
        public List<OneNews24HOrgDataRec> GetImportantNewsOrgData()
        {
            return Latest<List<OneNews24HOrgDataRec>>(typeof(ResImportantNewsDataPacket));
        }

        /// <summary>新闻快讯（最近一包）</summary>
        public List<OneNews24HOrgDataRec> GetNewsFlashOrgData()
        {
            return Latest<List<OneNews24HOrgDataRec>>(typeof(ResNewsFlashDataPacket));
        }

        /// <summary>24 小时新闻（旧接口，最近一包）</summary>
        public List<OneNews24HDataRec> GetNews24HData()
        {
            return Latest<List<OneNews24HDataRec>>(typeof(ResNews24DataPacket));
        }

        /// <summary>研究报告（最近一包）</summary>
        public List<ResearchReportItem> GetResearchReportItems()
        {
            return Latest<List<ResearchReportItem>>(typeof(ResResearchReportOrgDataPacket));
        }

        /// <summary>公开市场操作（最近一包）</summary>
        public List<BondPublicOpeartionItem> GetBondPublicOpeartionItems()
        {
            return Latest<List<BondPublicOpeartionItem>>(typeof(ResBondDashboardPublicMarketOpeartion));
        }

        public CapitalFlowDataRec GetCapitalFlowData(int code)
        {
            return Kept<CapitalFlowDataRec>("CapitalFlow", code);
        }

        /// <summary>委托队列（买或卖）</summary>
        public OrderQueueDataRec GetOrderQueueData(int code, bool isBuy)
        {
            return Kept<OrderQueueDataRec>(isBuy ? "QueueBuy" : "QueueSell", code);
        }

        public PriceStatusDataRec GetPriceStatusData(int code)
        {
            return Kept<PriceStatusDataRec>("PriceStatus", code);
        }

        public F10DataRec GetF10Data(int code)
        {
            return Kept<F10DataRec>("F10", code);
        }

        /// <summary>逐笔委托（按序号）</summary>
        public List<OneOrderDetailDataRec> GetOrderDetailData(int code)
        {
            lock (_sync)
            {
                List<OneOrderDetailDataRec> list = Kept<List<OneOrderDetailDataRec>>("OrderDetail", code);
                return list == null ? new List<OneOrderDetailDataRec>() : new List<OneOrderDetailDataRec>(list);
            }
        }

        /// <summary>买一卖一委托（全部证券的 Level-2 推送）</summary>
        public StockOrderDetailDataRec GetStockOrderDetailLev2Data(int code)
        {
            return Kept<StockOrderDetailDataRec>("OrderLev2", code);
        }

        /// <summary>前 N 档委托（N 只证券的 Level-2 推送）</summary>
        public StockOrderDetailDataRec GetNStockOrderDetailLev2Data(int code)
        {
            return Kept<StockOrderDetailDataRec>("NOrderLev2", code);
        }

        public List<OneInfoRateOrgItem> GetInfoRateOrg(int code)
        {
            return Kept<List<OneInfoRateOrgItem>>("InfoRate", code);
        }

        public ShareHolderDataRec GetShareHolder(int code)
        {
            return Kept<ShareHolderDataRec>("ShareHolder", code);
        }

        public ProfitTrendDataRec GetProfitTrend(int code)
        {
            return Kept<ProfitTrendDataRec>("ProfitTrend", code);
        }

        public CFERelation GetCFERelationInfo(int code)
        {
            return Kept<CFERelation>("CFE", code);
        }

        public List<FundManagerDataRec> GetFieldDataFundManager(int code)
        {
            return Kept<List<FundManagerDataRec>>("FundManager", code);
        }

        /// <summary>板块排行（按板块 ID）</summary>
        public RankOrgDataRec GetRankOrgData(string blockId)
        {
            lock (_sync)
            {
                object value;
                return blockId != null && _perCode.TryGetValue("Rank|" + blockId, out value) ? (RankOrgDataRec)value : null;
            }
        }

        /// <summary>资金净流入（true）或净流出（false）排行，最近一包</summary>
        public List<int> GetNetInflowData(bool inflow)
        {
            ResNetInflowRankDataPacket r = Latest<ResNetInflowRankDataPacket>(typeof(ResNetInflowRankDataPacket));
            if (r == null)
            {
                return new List<int>();
            }
            return new List<int>(inflow ? r.TopStocks : r.BottomStocks);
        }

        /// <summary>用户关注的短线精灵类型</summary>
        public IList<ShortLineType> UserShortLineTypes
        {
            get { return _userShortLineTypes; }
            set { _userShortLineTypes = value ?? new List<ShortLineType>(); }
        }

        /// <summary>短线精灵（旧到新，按时间），只要给定类型的</summary>
        public List<OneShortLineDataRec> GetShortLineData(IList<ShortLineType> types)
        {
            lock (_sync)
            {
                return _shortLines.FindAll(x => types == null || types.Contains(x.SlType));
            }
        }
        #endregion

        #region 排序
        /// <summary>
        /// 按字段值排序代码：Mode_DESC 降序、Mode_ASC 升序、Mode_Code 按代码字符串；
        /// 字段无值（0 或空串）的代码总在最后，值相同按代码字符串。codes 为 null 时返回 null。
        /// </summary>
        public List<int> GetQuoteCodeList(List<int> codes, FieldIndex field, SortMode mode)
        {
            if (codes == null)
            {
                return null;
            }
            List<KeyValuePair<int, object>> items = new List<KeyValuePair<int, object>>(codes.Count);
            foreach (int code in codes)
            {
                object value = DllImportHelper.GetFieldData(code, field);
                if (value is string)
                {
                    value = ((string)value).Length == 0 ? null : value;
                }
                else if (value != null)
                {
                    double d = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
                    value = DllImportHelper.EqualZero(d) || double.IsNaN(d) ? null : d;
                }
                items.Add(new KeyValuePair<int, object>(code, value));
            }
            items.Sort(delegate(KeyValuePair<int, object> a, KeyValuePair<int, object> b)
            {
                string codeA = DllImportHelper.GetFieldDataString(a.Key, FieldIndex.Code);
                string codeB = DllImportHelper.GetFieldDataString(b.Key, FieldIndex.Code);
                if (mode == SortMode.Mode_Code)
                {
                    return string.CompareOrdinal(codeA, codeB);
                }
                if (a.Value == null || b.Value == null)
                {
                    int empty = (a.Value == null ? 1 : 0) - (b.Value == null ? 1 : 0);
                    return empty != 0 ? empty : string.CompareOrdinal(codeA, codeB);
                }
                int c = a.Value is string || b.Value is string
                    ? string.CompareOrdinal(Convert.ToString(a.Value), Convert.ToString(b.Value))
                    : ((double)a.Value).CompareTo((double)b.Value);
                if (mode == SortMode.Mode_DESC)
                {
                    c = -c;
                }
                return c != 0 ? c : string.CompareOrdinal(codeA, codeB);
            });
            List<int> result = new List<int>(items.Count);
            foreach (KeyValuePair<int, object> item in items)
            {
                result.Add(item.Key);
            }
            return result;
        }
        #endregion
    }
}
