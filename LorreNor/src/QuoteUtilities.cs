using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace LorreNor
{
    /// <summary>
    /// 行情日志：写 &lt;程序目录&gt;/log/quote.log（按天滚动）。
    /// </summary>
    public static class LogUtilities
    {
        private static readonly object _sync = new object();

        /// <summary>日志目录（测试可改）</summary>
        public static string LogDir = Path.Combine(PathUtilities.RootPath, "log");

        public static void LogMessage(string message)
        {
            try
            {
                lock (_sync)
                {
                    Directory.CreateDirectory(LogDir);
                    string file = Path.Combine(LogDir, "quote" + DateTime.Now.ToString("yyyyMMdd") + ".log");
                    File.AppendAllText(file, DateTime.Now.ToString("HH:mm:ss.fff") + " " + message + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }

    /// <summary>
    /// 行情路径：程序根目录取外壳登记的 IPathHelper.AppDir，否则 AppDomain 数据 appdir，否则带 config 的程序目录，
    /// 否则其上级目录；用户目录为登录用户的资料目录。
    /// </summary>
    public static class PathUtilities
    {
        private static string _rootPath;

        /// <summary>程序根目录</summary>
        public static string RootPath
        {
            get
            {
                if (_rootPath == null && CyriTo.ServiceHelper._pathHelper != null && !string.IsNullOrEmpty(CyriTo.ServiceHelper._pathHelper.AppDir))
                {
                    _rootPath = CyriTo.ServiceHelper._pathHelper.AppDir;
                }
                if (_rootPath == null)
                {
                    string appDir = AppDomain.CurrentDomain.GetData("appdir") as string;
                    string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                    if (!string.IsNullOrEmpty(appDir))
                    {
                        _rootPath = appDir;
                    }
                    else if (Directory.Exists(Path.Combine(baseDir, "config")))
                    {
                        _rootPath = baseDir;
                    }
                    else
                    {
                        _rootPath = Path.GetDirectoryName(baseDir.TrimEnd(Path.DirectorySeparatorChar, '/')) ?? baseDir;
                    }
                }
                return _rootPath;
            }
            set { _rootPath = value; }
        }

        private static string WithSeparator(string path)
        {
            return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
        }

        /// <summary>行情配置目录 config/quote/（以分隔符结尾）</summary>
        public static string CfgPath
        {
            get { return WithSeparator(Path.Combine(Path.Combine(RootPath, "config"), "quote")); }
        }

        /// <summary>用户目录：登录用户的资料目录 user/&lt;用户ID&gt;/（以分隔符结尾）</summary>
        public static string UserPath
        {
            get { return WithSeparator(CyriTo.Authentication.UserInfoDir); }
        }

        /// <summary>行情数据目录 data/mdata</summary>
        public static string MDataPath
        {
            get { return Path.Combine(Path.Combine(RootPath, "data"), "mdata"); }
        }
    }

    /// <summary>
    /// 用户权限（登录后由外壳填写）。
    /// </summary>
    public class SystemConfig
    {
        /// <summary>当前用户</summary>
        public static readonly SystemConfig UserInfo = new SystemConfig();

        /// <summary>港股实时行情权限</summary>
        public bool HaveHKRealTimeRight;
        /// <summary>上证 Level-2 权限</summary>
        public bool HaveSHLevel2Right;
        /// <summary>债券会员权限</summary>
        public bool HaveDebtMemberRight;
        /// <summary>个人邮箱等身份信息</summary>
        public string PI;
    }

    /// <summary>
    /// 交易时段、分时点与时间换算。时间为 HHmmss 整数，跨夜时段的时间加 240000。
    /// </summary>
    public static class TimeUtilities
    {
        private static int _serverTime;
        private static DateTime _serverTimeAt;

        /// <summary>行情服务器的时间（HHmmss，心跳带回）；没有收到时为本机时间</summary>
        public static int ServerTime
        {
            get
            {
                if (_serverTime == 0)
                {
                    DateTime now = DateTime.Now;
                    return now.Hour * 10000 + now.Minute * 100 + now.Second;
                }
                int seconds = _serverTime / 10000 * 3600 + _serverTime / 100 % 100 * 60 + _serverTime % 100 + (int)(DateTime.Now - _serverTimeAt).TotalSeconds;
                return seconds / 3600 % 24 * 10000 + seconds / 60 % 60 * 100 + seconds % 60;
            }
            set
            {
                _serverTime = value;
                _serverTimeAt = DateTime.Now;
            }
        }

        private static readonly Dictionary<TypeCode, byte> _summerFlags = new Dictionary<TypeCode, byte>();

        /// <summary>市场交易时间表</summary>
        public static MarketTime GetMarketTime(MarketType type)
        {
            MarketTime mt = new MarketTime();
            mt.TrendTimeList = new List<TrendTimeUtility>();
            switch (type)
            {
                case MarketType.HK:
                case MarketType.HSINDEX:
                    mt.TrendTimeList.Add(new TrendTimeUtility(93000, 120000));
                    mt.TrendTimeList.Add(new TrendTimeUtility(130000, 160000));
                    mt.CallAuctionTime = 90000;
                    mt.LastTradeTime = 161000;
                    break;
                case MarketType.US:
                case MarketType.NasdaqIndex:
                    if (IsSummer(TypeCode.TC_US))
                    {
                        mt.TrendTimeList.Add(new TrendTimeUtility(213000, 280000));
                    }
                    else
                    {
                        mt.TrendTimeList.Add(new TrendTimeUtility(223000, 290000));
                    }
                    mt.LastTradeTime = mt.TrendTimeList[0].Close;
                    break;
                case MarketType.IF:
                case MarketType.GoverFutures:
                    mt.TrendTimeList.Add(new TrendTimeUtility(93000, 113000));
                    mt.TrendTimeList.Add(new TrendTimeUtility(130000, 150000));
                    mt.CallAuctionTime = 92500;
                    mt.LastTradeTime = 151500;
                    break;
                case MarketType.IB:
                    mt.TrendTimeList.Add(new TrendTimeUtility(90000, 120000));
                    mt.TrendTimeList.Add(new TrendTimeUtility(133000, 163000));
                    mt.LastTradeTime = 163000;
                    break;
                default:
                    mt.TrendTimeList.Add(new TrendTimeUtility(93000, 113000));
                    mt.TrendTimeList.Add(new TrendTimeUtility(130000, 150000));
                    mt.CallAuctionTime = 91500;
                    mt.LastTradeTime = 150000;
                    break;
            }
            mt.PushTime = mt.CallAuctionTime != 0 ? mt.CallAuctionTime : mt.TrendTimeList[0].Open;
            mt.ClearTime = mt.PushTime;
            mt.KLineTime = 60;
            return mt;
        }

        /// <summary>按代码取交易时间表</summary>
        public static MarketTime GetMarketTime(int code)
        {
            return GetMarketTime(DllImportHelper.GetMarketType(code));
        }

        private static int ToMinutes(int hhmmss)
        {
            return hhmmss / 10000 * 60 + hhmmss / 100 % 100;
        }

        private static int FromMinutes(int minutes)
        {
            return minutes / 60 * 10000 + minutes % 60 * 100;
        }

        /// <summary>一天的分时点数：开盘点加每分钟一个点（沪深 241）</summary>
        public static short GetTrendTotalPoint(MarketType type)
        {
            short total = 1;
            foreach (TrendTimeUtility t in GetMarketTime(type).TrendTimeList)
            {
                total += (short)(ToMinutes(t.Close) - ToMinutes(t.Open));
            }
            return total;
        }

        public static short GetTrendTotalPoint(int code)
        {
            return GetTrendTotalPoint(DllImportHelper.GetMarketType(code));
        }

        /// <summary>
        /// 时间（HHmmss）所在的分时点：开盘为 0，(开盘+k-1 分, 开盘+k 分] 为 k；
        /// 午间休市归上午最后一点，收盘后归最后一点；开盘前返回 -1。
        /// </summary>
        public static int GetPointFromTime(int time, int code)
        {
            return GetPointFromTime(time, DllImportHelper.GetMarketType(code));
        }

        public static int GetPointFromTime(int time, MarketType type)
        {
            List<TrendTimeUtility> sessions = GetMarketTime(type).TrendTimeList;
            int seconds = time / 10000 * 3600 + time / 100 % 100 * 60 + time % 100;
            int point = 0;
            for (int i = 0; i < sessions.Count; i++)
            {
                int open = sessions[i].Open / 10000 * 3600 + sessions[i].Open / 100 % 100 * 60;
                int close = sessions[i].Close / 10000 * 3600 + sessions[i].Close / 100 % 100 * 60;
                if (seconds < open)
                {
                    return i == 0 ? -1 : point;
                }
                if (seconds <= close)
                {
                    return point + (seconds - open + 59) / 60;
                }
                point += (close - open) / 60;
            }
            return point;
        }

        /// <summary>当前时间所在的分时点（开盘前为 0）</summary>
        public static int GetPointFromTime(int code)
        {
            int time = ServerTime;
            MarketTime mt = GetMarketTime(code);
            if (time < mt.TrendTimeList[0].Open && mt.TrendTimeList[mt.TrendTimeList.Count - 1].Close > 240000)
            {
                time += 240000;
            }
            return Math.Max(0, GetPointFromTime(time, code));
        }

        /// <summary>分时点对应的时间（HHmmss）</summary>
        public static int GetTimeFromPoint(int code, int point)
        {
            return GetTimeFromPoint(DllImportHelper.GetMarketType(code), point);
        }

        public static int GetTimeFromPoint(MarketType type, int point)
        {
            List<TrendTimeUtility> sessions = GetMarketTime(type).TrendTimeList;
            if (point <= 0)
            {
                return sessions[0].Open;
            }
            int left = point;
            foreach (TrendTimeUtility t in sessions)
            {
                int len = ToMinutes(t.Close) - ToMinutes(t.Open);
                if (left <= len)
                {
                    return FromMinutes(ToMinutes(t.Open) + left);
                }
                left -= len;
            }
            return sessions[sessions.Count - 1].Close;
        }

        private static int CycleMinutes(KLineCycle cycle)
        {
            switch (cycle)
            {
                case KLineCycle.CycleMint1: return 1;
                case KLineCycle.CycleMint5: return 5;
                case KLineCycle.CycleMint15: return 15;
                case KLineCycle.CycleMint30: return 30;
                case KLineCycle.CycleMint60: return 60;
                case KLineCycle.CycleMint120: return 120;
                default: return 0;
            }
        }

        /// <summary>分钟K线每天的根数（日线及以上返回 1）</summary>
        public static int GetMintKLinePointOneDay(int code, KLineCycle cycle)
        {
            int minutes = CycleMinutes(cycle);
            if (minutes == 0)
            {
                return 1;
            }
            int total = GetTrendTotalPoint(code) - 1;
            return (total + minutes - 1) / minutes;
        }

        /// <summary>当天第 point 根分钟K线的结束时间（HHmmss）</summary>
        public static int GetMintKLineTimeFromPoint(int code, int point, KLineCycle cycle)
        {
            int minutes = Math.Max(1, CycleMinutes(cycle));
            int total = GetTrendTotalPoint(code) - 1;
            return GetTimeFromPoint(code, Math.Min(total, (point + 1) * minutes));
        }

        /// <summary>登记市场夏令时状态（1 夏令时，2 冬令时）；状态有变时通知分时图重建时间轴</summary>
        public static void SetSummerFlag(TypeCode market, byte dstStatus)
        {
            bool changed;
            lock (_summerFlags)
            {
                byte old;
                changed = !_summerFlags.TryGetValue(market, out old) || old != dstStatus;
                _summerFlags[market] = dstStatus;
            }
            SummerTimeEventHandler handler = SummerTimeChangeEvent;
            if (changed && handler != null)
            {
                handler();
            }
        }

        public delegate void SummerTimeEventHandler();

        /// <summary>夏令时状态改变时执行（分时图按新的交易时间重新初始化）</summary>
        public static SummerTimeEventHandler SummerTimeChangeEvent;

        private static DaylightSaveTime SummerState(TypeCode market)
        {
            lock (_summerFlags)
            {
                byte flag;
                if (_summerFlags.TryGetValue(market, out flag) && flag == (byte)DaylightSaveTime.Summer)
                {
                    return DaylightSaveTime.Summer;
                }
                return DaylightSaveTime.Winter;
            }
        }

        public static DaylightSaveTime UsIsSummerTime { get { return SummerState(TypeCode.TC_US); } }
        public static DaylightSaveTime IxicIsSummerTime { get { return SummerState(TypeCode.TC_US); } }
        public static DaylightSaveTime OsFutureSummerTime { get { return SummerState(TypeCode.TC_CMX); } }
        public static DaylightSaveTime OsCBOTIsSummerTime { get { return SummerState(TypeCode.TC_CMX); } }
        public static DaylightSaveTime OsLMEElecIsSummerTime { get { return SummerState(TypeCode.TC_LMEELEC); } }
        public static DaylightSaveTime OsVenueIsSummerTime { get { return SummerState(TypeCode.TC_LME); } }
        public static DaylightSaveTime NewZealandIsSummerTime { get { return SummerState(TypeCode.TC_NewZealand); } }
        public static DaylightSaveTime AustriaIsSummerTime { get { return SummerState(TypeCode.TC_Austria); } }
        public static DaylightSaveTime NorwayIsSummerTime { get { return SummerState(TypeCode.TC_Norway); } }

        /// <summary>
        /// 是否处在集合竞价阶段：当前交易日的集合竞价开始到第一段开盘之间（收盘时间以后不算）
        /// </summary>
        public static bool IsCallAuction(int code, int tradeDate, int serverDate, int lastTradeTime)
        {
            MarketTime mt = GetMarketTime(code);
            if (mt.CallAuctionTime == 0 || tradeDate == 0 || tradeDate != serverDate)
            {
                return false;
            }
            int time = ServerTime;
            return time >= mt.CallAuctionTime && time < mt.TrendTimeList[0].Open && time <= lastTradeTime;
        }

        /// <summary>集合竞价第 point 分钟的时间（HHmmss），从集合竞价开始计</summary>
        public static int GetCallAuctionTimeFromPoint(int code, int point)
        {
            MarketTime mt = GetMarketTime(code);
            int start = mt.CallAuctionTime != 0 ? mt.CallAuctionTime : mt.TrendTimeList[0].Open;
            return FromMinutes(ToMinutes(start) + Math.Max(0, point));
        }

        /// <summary>日期（yyyyMMdd）和时间（HHmmss）合成 DateTime；日期无效时返回 DateTime.MinValue</summary>
        public static DateTime GetTimeFromInt(int date, int time)
        {
            if (date <= 0)
            {
                return DateTime.MinValue;
            }
            try
            {
                return new DateTime(date / 10000, date / 100 % 100, date % 100, time / 10000 % 24, time / 100 % 100, time % 100);
            }
            catch (ArgumentOutOfRangeException)
            {
                return DateTime.MinValue;
            }
        }

        private static bool IsSummer(TypeCode market)
        {
            lock (_summerFlags)
            {
                byte flag;
                return _summerFlags.TryGetValue(market, out flag) && flag == 1;
            }
        }
    }

    /// <summary>
    /// 实时行情代码打包：市场字节放高 8 位，短代码的数字放低 24 位。
    /// </summary>
    public static class ConvertCode
    {
        public static int ConvertCodeToInt(byte[] shortCode, byte market)
        {
            int number = 0;
            foreach (byte b in shortCode)
            {
                if (b >= (byte)'0' && b <= (byte)'9')
                {
                    number = (number * 10 + (b - '0')) & 0xFFFFFF;
                }
            }
            return (market << 24) | number;
        }

        /// <summary>打包代码 -> "600000.SH"（港股 5 位，其余 6 位）；未知市场返回 null</summary>
        public static string ConvertIntToCode(uint value)
        {
            ReqMarketType market = (ReqMarketType)(value >> 24);
            int number = (int)(value & 0xFFFFFF);
            string code = number.ToString(market == ReqMarketType.MT_HK ? "00000" : "000000");
            return DataPacket.GetEmCode(market, code);
        }

        public static string ConvertIntToCode(int value)
        {
            return ConvertIntToCode((uint)value);
        }
    }

    /// <summary>
    /// 机构行情统一码（Int64）：市场 * 10^10 + 短代码数字；大于 10^10 的代码按此转换。
    /// </summary>
    public static class ConvertCodeOrg
    {
        private const long MarketBase = 10000000000L;

        public static string ConvertLongToCode(long value)
        {
            if (value < MarketBase)
            {
                return null;
            }
            ReqMarketType market = (ReqMarketType)(value / MarketBase);
            long number = value % MarketBase;
            return DataPacket.GetEmCode(market, number.ToString(market == ReqMarketType.MT_HK ? "00000" : "000000"));
        }

        public static long ConvertCodeToLong(string emCode)
        {
            ReqMarketType market;
            string shortCode;
            DataPacket.ParseCode(emCode, out market, out shortCode);
            long number;
            if (market == ReqMarketType.MT_NA || !long.TryParse(shortCode, out number))
            {
                return 0;
            }
            return (long)market * MarketBase + number;
        }
    }

    /// <summary>
    /// 服务端字段 -> 类型与客户端字段
    /// </summary>
    public class DicFieldIndexItem
    {
        public ReqFieldIndexType FieldTypeServer;
        public FieldIndex FieldClient;

        public DicFieldIndexItem(ReqFieldIndexType fieldTypeServer, FieldIndex fieldClient)
        {
            FieldTypeServer = fieldTypeServer;
            FieldClient = fieldClient;
        }

        /// <summary>同名的客户端字段，没有则 Na</summary>
        internal static FieldIndex ClientField(string name)
        {
            FieldIndex field;
            return Enum.TryParse(name, out field) ? field : FieldIndex.Na;
        }
    }

    /// <summary>
    /// 机构报价字段表：ReqFieldIndexOrg -> 线上类型、客户端字段（同名同值）。
    /// </summary>
    public static class ConvertOrgFieldIndex
    {
        public static readonly Dictionary<ReqFieldIndexOrg, DicFieldIndexItem> DicFieldIndex = Build();

        private static Dictionary<ReqFieldIndexOrg, DicFieldIndexItem> Build()
        {
            Dictionary<ReqFieldIndexOrg, DicFieldIndexItem> dic = new Dictionary<ReqFieldIndexOrg, DicFieldIndexItem>();
            foreach (ReqFieldIndexOrg f in Enum.GetValues(typeof(ReqFieldIndexOrg)))
            {
                dic[f] = new DicFieldIndexItem(TypeOf(f), DicFieldIndexItem.ClientField(f.ToString()));
            }
            return dic;
        }

        /// <summary>字段在线上的类型</summary>
        public static ReqFieldIndexType TypeOf(ReqFieldIndexOrg field)
        {
            switch (field)
            {
                case ReqFieldIndexOrg.Code:
                case ReqFieldIndexOrg.Name:
                    return ReqFieldIndexType.FT_STRINGORG;
                case ReqFieldIndexOrg.LeadStockCode:
                    return ReqFieldIndexType.FT_TOPCODE;
                case ReqFieldIndexOrg.Amount:
                    return ReqFieldIndexType.FT_DOUBLE;
                case ReqFieldIndexOrg.Volume:
                case ReqFieldIndexOrg.Ltg:
                case ReqFieldIndexOrg.ZGB:
                case ReqFieldIndexOrg.OpenInterest:
                case ReqFieldIndexOrg.InnerDisk:
                case ReqFieldIndexOrg.OuterDisk:
                    return ReqFieldIndexType.FT_LONG;
                case ReqFieldIndexOrg.LTSZ:
                case ReqFieldIndexOrg.ZSZ:
                    return ReqFieldIndexType.FT_LONGFINANCE;
                case ReqFieldIndexOrg.Time:
                case ReqFieldIndexOrg.UpNum:
                case ReqFieldIndexOrg.DownNum:
                case ReqFieldIndexOrg.EqualNum:
                case ReqFieldIndexOrg.BuyVolume1:
                case ReqFieldIndexOrg.SellVolume1:
                    return ReqFieldIndexType.FT_INT32;
                default:
                    return ReqFieldIndexType.FT_FLOAT;
            }
        }
    }

    /// <summary>
    /// 实时板块报价字段表（ReqFieldIndex）与推送位序。
    /// </summary>
    public static class ConvertFieldIndex
    {
        public enum PushType
        {
            Quote = 0,
            DDE = 1,
            ListFlow = 2,
            ListFlowDetail = 3,
        }

        public static readonly Dictionary<ReqFieldIndex, DicFieldIndexItem> DicFieldIndex = BuildDic();

        public static readonly Dictionary<PushType, short[]> PushTypeArray = BuildPush();

        private static ReqFieldIndexType TypeOf(string name)
        {
            switch (name)
            {
                case "StockID": return ReqFieldIndexType.FT_STOCKID;
                case "Code": return ReqFieldIndexType.FT_CODE;
                case "Market":
                case "Type":
                case "CurVolByte":
                case "DDXRedFollowDay":
                case "DDXRedDay5":
                case "DDXRedDay10":
                    return ReqFieldIndexType.FT_BYTE;
                case "LTG":
                case "SumVol2":
                case "SumVol5":
                    return ReqFieldIndexType.FT_UINT32;
            }
            if (name.StartsWith("SListFlowItem"))
            {
                return ReqFieldIndexType.FT_LISTFLOWITEM;
            }
            if (name.StartsWith("SListFlowDetailItem"))
            {
                return ReqFieldIndexType.FT_LISTFLOWDETAILITEM;
            }
            return ReqFieldIndexType.FT_INT32;
        }

        private static Dictionary<ReqFieldIndex, DicFieldIndexItem> BuildDic()
        {
            Dictionary<ReqFieldIndex, DicFieldIndexItem> dic = new Dictionary<ReqFieldIndex, DicFieldIndexItem>();
            foreach (ReqFieldIndex f in Enum.GetValues(typeof(ReqFieldIndex)))
            {
                string name = f.ToString();
                FieldIndex client = TypeOf(name) == ReqFieldIndexType.FT_STOCKID || TypeOf(name) == ReqFieldIndexType.FT_CODE ? FieldIndex.Na : DicFieldIndexItem.ClientField(name);
                dic[f] = new DicFieldIndexItem(TypeOf(name), client);
            }
            return dic;
        }

        private static short[] Map(Type pushEnum)
        {
            List<short> list = new List<short>();
            foreach (string name in Enum.GetNames(pushEnum))
            {
                ReqFieldIndex req;
                list.Add(Enum.TryParse(name, out req) ? (short)req : (short)-1);
            }
            return list.ToArray();
        }

        private static Dictionary<PushType, short[]> BuildPush()
        {
            Dictionary<PushType, short[]> dic = new Dictionary<PushType, short[]>();
            dic[PushType.Quote] = Map(typeof(PushQuoteFieldIndex));
            dic[PushType.DDE] = Map(typeof(PushDDEFieldIndex));
            dic[PushType.ListFlow] = Map(typeof(PushListFlowFieldIndex));
            dic[PushType.ListFlowDetail] = Map(typeof(PushListFlowDetailFieldIndex));
            return dic;
        }

        /// <summary>推送位 bit 对应的请求字段；该位没有对应字段时返回 false</summary>
        public static bool ConvertPushToReq(PushType pushType, int bit, out ReqFieldIndex reqFieldIndex)
        {
            reqFieldIndex = ReqFieldIndex.Code;
            short[] fields;
            if (!PushTypeArray.TryGetValue(pushType, out fields) || bit < 0 || bit >= fields.Length || fields[bit] < 0)
            {
                return false;
            }
            reqFieldIndex = (ReqFieldIndex)fields[bit];
            return true;
        }
    }

    /// <summary>
    /// 实时板块指数报价字段表（ReqBlockFieldIndex）与推送位序。
    /// </summary>
    public static class ConvertBlockFieldIndex
    {
        public enum BlockPushType
        {
            Quote = 0,
        }

        public static readonly Dictionary<ReqBlockFieldIndex, DicFieldIndexItem> DicFieldIndex = BuildDic();

        public static readonly Dictionary<BlockPushType, short[]> PushTypeArray = BuildPush();

        private static ReqFieldIndexType TypeOf(string name)
        {
            switch (name)
            {
                case "StockID": return ReqFieldIndexType.FT_STOCKID;
                case "Market":
                case "Type":
                case "UpDay":
                case "DDXRedFollowDay":
                case "DDXRedDay5":
                case "DDXRedDay10":
                    return ReqFieldIndexType.FT_BYTE;
                case "TopStock":
                case "StockNum":
                case "UpNum":
                case "DownNum":
                    return ReqFieldIndexType.FT_UINT32;
            }
            if (name.StartsWith("SListFlowItem"))
            {
                return ReqFieldIndexType.FT_LISTFLOWITEM;
            }
            if (name.StartsWith("SListFlowDetailItem"))
            {
                return ReqFieldIndexType.FT_LISTFLOWDETAILITEM;
            }
            return ReqFieldIndexType.FT_INT32;
        }

        private static Dictionary<ReqBlockFieldIndex, DicFieldIndexItem> BuildDic()
        {
            Dictionary<ReqBlockFieldIndex, DicFieldIndexItem> dic = new Dictionary<ReqBlockFieldIndex, DicFieldIndexItem>();
            foreach (ReqBlockFieldIndex f in Enum.GetValues(typeof(ReqBlockFieldIndex)))
            {
                string name = f.ToString();
                FieldIndex client = TypeOf(name) == ReqFieldIndexType.FT_STOCKID ? FieldIndex.Na : DicFieldIndexItem.ClientField(name);
                dic[f] = new DicFieldIndexItem(TypeOf(name), client);
            }
            return dic;
        }

        private static Dictionary<BlockPushType, short[]> BuildPush()
        {
            List<short> list = new List<short>();
            foreach (string name in Enum.GetNames(typeof(PushBlockQuoteFieldIndex)))
            {
                ReqBlockFieldIndex req;
                list.Add(Enum.TryParse(name, out req) ? (short)req : (short)-1);
            }
            Dictionary<BlockPushType, short[]> dic = new Dictionary<BlockPushType, short[]>();
            dic[BlockPushType.Quote] = list.ToArray();
            return dic;
        }

        /// <summary>推送位 bit 对应的请求字段；该位没有对应字段时返回 false</summary>
        public static bool ConvertPushToReq(BlockPushType pushType, int bit, out ReqBlockFieldIndex reqFieldIndex)
        {
            reqFieldIndex = ReqBlockFieldIndex.Market;
            short[] fields;
            if (!PushTypeArray.TryGetValue(pushType, out fields) || bit < 0 || bit >= fields.Length || fields[bit] < 0)
            {
                return false;
            }
            reqFieldIndex = (ReqBlockFieldIndex)fields[bit];
            return true;
        }
    }

    /// <summary>
    /// 资讯版本缓存：每个代码、每类资讯最近收到的版本号。
    /// </summary>
    public class InfoVersionCache
    {
        private static readonly InfoVersionCache _instance = new InfoVersionCache();
        private readonly Dictionary<long, int> _versions = new Dictionary<long, int>();

        private InfoVersionCache()
        {
        }

        public static InfoVersionCache CreateInstance()
        {
            return _instance;
        }

        private static long Key(int code, InfoMineOrg type)
        {
            return ((long)code << 8) | (byte)(sbyte)type;
        }

        /// <summary>记下版本（只升不降）</summary>
        public bool TrySetLatestVersion(int code, InfoMineOrg type, int version)
        {
            lock (_versions)
            {
                int old;
                if (_versions.TryGetValue(Key(code, type), out old) && old >= version)
                {
                    return false;
                }
                _versions[Key(code, type)] = version;
                return true;
            }
        }

        public bool TryGetLatestVersion(int code, InfoMineOrg type, out int version)
        {
            lock (_versions)
            {
                return _versions.TryGetValue(Key(code, type), out version);
            }
        }
    }

    /// <summary>
    /// 用户自选指标：UserPath/CustIndicator.xml，&lt;Code id=".." type=".."&gt;&lt;Id&gt;..&lt;/Id&gt;&lt;/Code&gt;。
    /// </summary>
    public static class StockCustIndicatorFileIO
    {
        public static string FilePath
        {
            get { return PathUtilities.UserPath + "CustIndicator.xml"; }
        }

        public static bool TryGetCustIndicatorIds(int code, IndicateRequestType type, out HashSet<string> ids)
        {
            ids = null;
            if (!File.Exists(FilePath))
            {
                return false;
            }
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(FilePath);
            }
            catch (XmlException ex)
            {
                LogUtilities.LogMessage("CustIndicator.xml: " + ex.Message);
                return false;
            }
            foreach (XmlElement node in doc.GetElementsByTagName("Code"))
            {
                if (node.GetAttribute("id") == code.ToString() && node.GetAttribute("type") == ((int)type).ToString())
                {
                    ids = new HashSet<string>();
                    foreach (XmlElement id in node.GetElementsByTagName("Id"))
                    {
                        ids.Add(id.InnerText.Trim());
                    }
                    return ids.Count > 0;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 报文里的字符串：UInt16 字节数 + UTF-8 字节。
    /// </summary>
    public static class SerializerHelper
    {
        public static void WriteStringViaUshort(BinaryWriter bw, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            bw.Write((ushort)bytes.Length);
            bw.Write(bytes);
        }
    }
}
