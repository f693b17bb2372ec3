/*
 * Base class for intraday trend charts. It holds the per-market time axis, the session ratios and
 * the layout sizes that derived chart classes read. When the market changes, OnMarketChanged calls
 * Initial, which runs Initialvalue to pick the axis labels, the CountWidth and the pre-open,
 * post-close and call-auction ratios for that market. SetChartData then loads the current day's
 * trend record and the last point indexes from Dc. AddRequestPacket builds the request packet
 * whose type the parent TrendContainer lists first. NumberConvert formats large values with 万 and
 * 亿 units.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using DalsaVexDataCore;
using EmQTCP;

#endregion

namespace SolveZa.TrendWidgets
{
    /// <summary>
    /// Before AddRequestPacket is called, ParentControl must be a TrendContainer. Initial, or a
    /// Market change, must run before ArrX is read, because nothing else here assigns the axis
    /// labels.
    /// </summary>
    public class TrendChartBase : QuoteChartBase
    {
        /// <summary>
        /// Session times that TimeUtilities returns for the market last passed to Initialvalue;
        /// they are replaced on every market change.
        /// </summary>
        private MarketTime marketTime;

        /// <summary>
        /// Earlier days' trend records keyed by int. This class declares it but never creates it,
        /// so it stays null until a derived class or caller assigns it.
        /// </summary>
        protected Dictionary<int, OneDayTrendDataRec> DataPastDayDic;

        /// <summary>
        /// 数据记录条数
        /// </summary>
        private short _dataCountOneDay;
        /// <summary>
        /// 开市前报价市场比例
        /// </summary>
        private float _preTimeCount;
        /// <summary>
        /// 闭市后报价市场比例
        /// </summary>
        private float _sufTimeCount;
        /// <summary>
        /// 集合竞价比例
        /// </summary>
        private float _callAuctionCount;
        /// <summary>
        /// 取出的数据集
        /// </summary>
        private OneDayTrendDataRec _dataCurrentDay;
        /// <summary>
        /// 最后一个数据项的索引
        /// </summary>
        private short _lastPointIndex;
        /// <summary>
        /// 最后一个集合竞价数据项的索引
        /// </summary>
        private short _lastPointIndexCallAuction;
        /// <summary>
        /// 图形
        /// </summary>
        private float _chartWidth;
        /// <summary>
        /// X坐标数量
        /// </summary>
        private int _countWidth;

        /// <summary>
        /// X刻度标签
        /// </summary>
        private string[] _arrX; //刻度
        /// <summary>
        /// 左Label宽
        /// </summary>
        private int _preLabelChartX;
        /// <summary>
        /// 左Label高
        /// </summary>
        private int _preLabelChartY;
        /// <summary>
        /// 底部Label高
        /// </summary>
        private int _labelHeight;
        /// <summary>
        /// 左X轴宽
        /// </summary>
        private int _preXWidth;
        /// <summary>
        /// 右X轴宽
        /// </summary>
        private int _sufXWidth;
        /// <summary>
        /// 价格涨跌最大百分比
        /// </summary>
        private float _maxPerHeight;
        /// <summary>
        /// 价格涨跌最小百分比
        /// </summary>
        private float _minPerHieght;
        /// <summary>
        /// 成交量分行
        /// </summary>
        private int _maxCountHeight;
        /// <summary>
        /// 成交量最小分行
        /// </summary>
        private int _minCountHeight;
        /// <summary>
        /// 绘制图形起始位置
        /// </summary>
        private float _positionX;
        /// <summary>
        /// 绘制图形起始位置
        /// </summary>
        private float _positionY;
        /// <summary>
        /// Owning control. AddRequestPacket casts it to TrendContainer, and Dispose sets it back to
        /// null.
        /// </summary>
        private QuoteControlBase _parentControl;

        public QuoteControlBase ParentControl
        {
            get { return _parentControl; }
            set { _parentControl = value; }
        }

        /// <summary>
        /// 数据记录条数
        /// </summary>
        public short DataCountOneDay
        {
            get { return _dataCountOneDay; }
            set { _dataCountOneDay = value; }
        }

        /// <summary>
        /// 开市前报价市场比例
        /// </summary>
        public float PreTimeCount
        {
            get { return _preTimeCount; }
            set { _preTimeCount = value; }
        }

        /// <summary>
        /// 闭市后报价市场比例
        /// </summary>
        public float SufTimeCount
        {
            get { return _sufTimeCount; }
            set { _sufTimeCount = value; }
        }

        /// <summary>
        /// 集合竞价比例
        /// </summary>
        public float CallAuctionCount
        {
            get { return _callAuctionCount; }
            set { _callAuctionCount = value; }
        }

        /// <summary>
        /// 取出的数据集
        /// </summary>
        public OneDayTrendDataRec DataCurrentDay
        {
            // May still be null after SetChartData when Dc has no trend record and the previous
            // close is zero or Code is zero.
            get { return _dataCurrentDay; }
            set { _dataCurrentDay = value; }
        }

        /// <summary>
        /// 最后一个数据项的索引
        /// </summary>
        public short LastPointIndex
        {
            get { return _lastPointIndex; }
            set { _lastPointIndex = value; }
        }

        /// <summary>
        /// 最后一个集合竞价数据项的索引
        /// </summary>
        public short LastPointIndexCallAuction
        {
            get { return _lastPointIndexCallAuction; }
            set { _lastPointIndexCallAuction = value; }
        }

        /// <summary>
        /// 图形
        /// </summary>
        public float ChartWidth
        {
            get { return _chartWidth; }
            set { _chartWidth = value; }
        }

        /// <summary>
        /// X坐标数量
        /// </summary>
        public int CountWidth
        {
            get { return _countWidth; }
            set { _countWidth = value; }
        }

        /// <summary>
        /// X刻度标签
        /// </summary>
        protected string[] ArrX //刻度
        {
            // Null until Initialvalue runs. Empty strings in the per-market arrays are slots that
            // carry no time text.
            get { return _arrX; }
            set { _arrX = value; }
        }

        /// <summary>
        /// 左Label宽
        /// </summary>
        protected int PreLabelChartX
        {
            get { return _preLabelChartX; }
            set { _preLabelChartX = value; }
        }

        /// <summary>
        /// 左Label高
        /// </summary>
        protected int PreLabelChartY
        {
            get { return _preLabelChartY; }
            set { _preLabelChartY = value; }
        }

        /// <summary>
        /// 底部Label高
        /// </summary>
        public int LabelHeight
        {
            get { return _labelHeight; }
            set { _labelHeight = value; }
        }

        /// <summary>
        /// 左X轴宽
        /// </summary>
        public int PreXWidth
        {
            get { return _preXWidth; }
            set { _preXWidth = value; }
        }

        /// <summary>
        /// 右X轴宽
        /// </summary>
        public int SufXWidth
        {
            get { return _sufXWidth; }
            set { _sufXWidth = value; }
        }

        /// <summary>
        /// 价格涨跌最大百分比
        /// </summary>
        protected float MaxPerHeight
        {
            get { return _maxPerHeight; }
            set { _maxPerHeight = value; }
        }

        /// <summary>
        /// 价格涨跌最小百分比
        /// </summary>
        protected float MinPerHieght
        {
            get { return _minPerHieght; }
            set { _minPerHieght = value; }
        }

        /// <summary>
        /// 成交量分行
        /// </summary>
        protected int MaxCountHeight
        {
            get { return _maxCountHeight; }
            set { _maxCountHeight = value; }
        }

        /// <summary>
        /// 成交量最小分行
        /// </summary>
        protected int MinCountHeight
        {
            get { return _minCountHeight; }
            set { _minCountHeight = value; }
        }

        /// <summary>
        /// 绘制图形起始位置
        /// </summary>
        public float PositionX
        {
            get { return _positionX; }
            set { _positionX = value; }
        }

        /// <summary>
        /// 绘制图形起始位置
        /// </summary>
        public float PositionY
        {
            get { return _positionY; }
            set { _positionY = value; }
        }


        /// <summary>
        /// Layout defaults shared by every trend chart. Derived constructors may change them. ArrX,
        /// CountWidth and the three session ratios are not set here; Initialvalue sets them.
        /// </summary>
        protected TrendChartBase()
        {
            PreLabelChartX = 0;
            PreLabelChartY = 0;
            LabelHeight = 240;
            PreXWidth = 50;
            SufXWidth = 50;
            MaxPerHeight = 25f;
            MinPerHieght = 15f;
            MaxCountHeight = 14;
            MinCountHeight = 2;
        }

        /// <summary>
        /// Rebuilds the axis and the ratios whenever the base class reports a new Market, so labels
        /// from the previous market are not kept.
        /// </summary>
        protected override void OnMarketChanged()
        {
            Initial();
        }

        /// <summary>
        /// Public entry so callers can rebuild the axis for the current Market without waiting for
        /// a market change.
        /// </summary>
        public void Initial()
        {
            Initialvalue(Market);
        }

        /// <summary>
        /// 根据市场类型初始化刻度及时段比例
        /// </summary>
        private void Initialvalue(MarketType mType)
        {
            // DataCountOneDay comes from TimeUtilities, not from the switch below, so the point
            // count and the labels for a market are looked up separately.
            marketTime = TimeUtilities.GetMarketTime(mType);
            DataCountOneDay = TimeUtilities.GetTrendTotalPoint(mType);
            // The three ratios are reset to zero first because most branches set only some of
            // them. Without this reset, moving from HKMainBoard to SHFE would keep the HK
            // PreTimeCount of 0.5.
            PreTimeCount = 0f;
            SufTimeCount = 0f;
            CallAuctionCount = 0f;
            switch (mType)
            {
                // Mainland group. Only this group and the HK group below set a nonzero
                // CallAuctionCount; every other branch leaves it at zero.
                case MarketType.SHSZAStock:
                case MarketType.SHSZBStock:
                case MarketType.SHSZFund:
                case MarketType.SHSZBond:
                case MarketType.SHSZIndex:
                case MarketType.SHSZWarrant:
                case MarketType.SZAStock:
                case MarketType.SZBStock:
                case MarketType.SHSZAll:
                case MarketType.SHSZHKConnect:
                    ArrX = new[] { "09:30", "10:30", "11:30", "14:00", "15:00" };
                    CountWidth = 8;
                    CallAuctionCount = 0.5f;
                    break;

                // Same labels and CountWidth as the mainland group, but PreTimeCount and
                // SufTimeCount are both 0.5 and CallAuctionCount is 0.16666667, about one sixth.
                case MarketType.HKMainBoard:
                case MarketType.HKIndex:
                case MarketType.HKAll:
                case MarketType.AHStock:
                    ArrX = new[] { "09:30", "10:30", "11:30", "14:00", "15:00" };
                    CountWidth = 8;
                    PreTimeCount = 0.5f;
                    SufTimeCount = 0.5f;
                    CallAuctionCount = 0.16666667f;
                    break;

                // Day futures use labels on the hour from 09:00, and all three ratios stay at
                // zero.
                case MarketType.SHFE:
                case MarketType.DCE:
                case MarketType.ZCE:
                case MarketType.INE:
                case MarketType.CFFEX:
                    ArrX = new[] { "09:00", "10:00", "11:00", "14:00", "15:00" };
                    CountWidth = 8;
                    break;

                // Labels wrap past midnight, from 21:00 to 1:00 and on to the next day's 11:30 and
                // 15:00. Code reading ArrX must not assume the times ascend.
                case MarketType.SHFENight:
                    ArrX = new[] { "21:00", "", "", "", "1:00", "", "", "", "11:30", "", "15:00" };
                    CountWidth = 18;
                    SufTimeCount = 1f;
                    break;

                case MarketType.DCENight:
                    ArrX = new[] { "21:00", "", "", "", "1:00", "", "", "", "15:00" };
                    CountWidth = 16;
                    break;

                // Eight labels with every second one empty, and no daylight-saving switch for this
                // market.
                case MarketType.NYMEX:
                    ArrX = new[] { "19:00", "", "23:00", "", "3:00", "", "15:00", "" };
                    CountWidth = 13;
                    break;

                case MarketType.ZCENight:
                    ArrX = new[] { "20:30", "", "22:30", "", "0:30", "", "11:00", "", "15:00", "" };
                    CountWidth = 18;
                    break;

                // Thirteen labels that start and end at 5:00, covering a full day, with the
                // largest CountWidth here, 24.
                case MarketType.Forex:
                    ArrX = new[] { "5:00", "", "", "11:00", "", "", "17:00", "", "", "23:00", "", "", "5:00" };
                    CountWidth = 24;
                    break;

                case MarketType.SHHKConnect:
                case MarketType.SZHKConnect:
                case MarketType.SZHKConnectSH:
                case MarketType.SZHKConnectSZ:
                case MarketType.HKConnect:
                case MarketType.HKETF:
                    ArrX = new[] { "09:30", "10:30", "11:30", "13:30", "14:30", "15:30" };
                    CountWidth = 11;
                    break;

                case MarketType.ComexCopper:
                case MarketType.ComexSilver:
                case MarketType.ComexAluminium:
                    ArrX = new[] { "09:00", "", "11:00", "", "14:30", "", "16:30" };
                    CountWidth = 12;
                    break;

                case MarketType.SHGOLD:
                    ArrX = new[] { "09:00", "", "11:00", "", "13:00", "", "15:00", "" };
                    CountWidth = 14;
                    SufTimeCount = 1f;
                    break;

                // When UsIsSummerTime is anything other than Winter, the labels are one hour
                // earlier than the winter set (22:00 against 23:00). The other daylight-saving
                // branches below follow the same one-hour pattern.
                case MarketType.LondonGold:
                    if (TimeUtilities.UsIsSummerTime != DaylightSaveTime.Winter)
                        ArrX = new[] { "22:00", "", "00:00", "", "02:00", "", "04:00" };
                    else
                        ArrX = new[] { "23:00", "", "01:00", "", "03:00", "", "05:00" };
                    PreTimeCount = 1f;
                    CountWidth = 12;
                    break;

                // CME reads OsFutureSummerTime rather than UsIsSummerTime; each market checks its
                // own daylight-saving flag from TimeUtilities.
                case MarketType.CME:
                    if (TimeUtilities.OsFutureSummerTime != DaylightSaveTime.Winter)
                        ArrX = new[] { "06:00", "", "14:00", "", "22:00", "", "04:00", "" };
                    else
                        ArrX = new[] { "07:00", "", "15:00", "", "23:00", "", "05:00", "" };
                    SufTimeCount = 0.625f;
                    CountWidth = 11;
                    break;

                // COMEX has fixed labels with no daylight-saving check, matching CBOT's summer
                // set. Its PreTimeCount of 0.083333336 is about one twelfth.
                case MarketType.COMEX:
                    ArrX = new[] { "08:00", "", "12:00", "", "16:00", "", "20:00", "", "00:00", "" };
                    PreTimeCount = 0.083333336f;
                    SufTimeCount = 0.5f;
                    CountWidth = 19;
                    break;

                // CBOT and LMEMetal share both label sets and CountWidth 18, but read different
                // daylight-saving flags.
                case MarketType.CBOT:
                    if (TimeUtilities.OsCBOTIsSummerTime != DaylightSaveTime.Winter)
                        ArrX = new[] { "08:00", "", "12:00", "", "16:00", "", "20:00", "", "00:00", "" };
                    else
                        ArrX = new[] { "09:00", "", "13:00", "", "17:00", "", "21:00", "", "01:00", "" };
                    SufTimeCount = 0.25f;
                    CountWidth = 18;
                    break;

                case MarketType.LMEMetal:
                    if (TimeUtilities.OsLMEElecIsSummerTime != DaylightSaveTime.Winter)
                        ArrX = new[] { "08:00", "", "12:00", "", "16:00", "", "20:00", "", "00:00", "" };
                    else
                        ArrX = new[] { "09:00", "", "13:00", "", "17:00", "", "21:00", "", "01:00", "" };
                    CountWidth = 18;
                    break;

                // Unlike most overseas branches, every LMECopper label is filled, with six hourly
                // labels and CountWidth 10.
                case MarketType.LMECopper:
                    if (TimeUtilities.OsVenueIsSummerTime != DaylightSaveTime.Winter)
                        ArrX = new[] { "19:00", "20:00", "21:00", "22:00", "23:00", "00:00" };
                    else
                        ArrX = new[] { "20:00", "21:00", "22:00", "23:00", "00:00", "01:00" };
                    PreTimeCount = 0.5f;
                    CountWidth = 10;
                    break;

                case MarketType.ChinaCommodity:
                    ArrX = new[] { "07:00", "", "11:00", "", "15:00", "", "19:00" };
                    CountWidth = 12;
                    break;

                // IndexFutures sets both PreTimeCount and SufTimeCount to 1. ChiNextIndex below
                // does the same, with labels two hours apart.
                case MarketType.IndexFutures:
                    ArrX = new[] { "10:00", "", "12:00", "", "14:00", "", "16:00" };
                    PreTimeCount = 1f;
                    SufTimeCount = 1f;
                    CountWidth = 12;
                    break;

                case MarketType.USIndex:
                    if (TimeUtilities.IxicIsSummerTime != DaylightSaveTime.Winter)
                        ArrX = new[] { "22:00", "", "00:00", "", "02:00", "", "04:00" };
                    else
                        ArrX = new[] { "23:00", "", "01:00", "", "03:00", "", "05:00" };
                    PreTimeCount = 1f;
                    CountWidth = 12;
                    break;

                case MarketType.HangSengIndex:
                    ArrX = new[] { "12:00", "", "14:30", "", "16:30", "", "18:30" };
                    PreTimeCount = 1f;
                    CountWidth = 12;
                    break;

                case MarketType.SHSZAIndex:
                    ArrX = new[] { "09:00", "", "11:00", "", "15:00", "", "17:00" };
                    CountWidth = 12;
                    break;

                case MarketType.CSIndexDaily:
                    ArrX = new[] { "08:00", "", "10:00", "", "12:00", "", "14:00" };
                    CountWidth = 12;
                    break;

                case MarketType.SHSZBIndex:
                    ArrX = new[] { "08:00", "09:00", "10:00", "12:00", "13:00", "14:00" };
                    CountWidth = 10;
                    break;

                // Only three labels, and CountWidth 4, the smallest here. SufTimeCount is
                // 0.33333334, about one third.
                case MarketType.CSIndex:
                    ArrX = new[] { "10:00", "11:00", "12:00" };
                    PreTimeCount = 1f;
                    SufTimeCount = 0.33333334f;
                    CountWidth = 4;
                    break;

                case MarketType.ChiNextIndex:
                    ArrX = new[] { "12:00", "", "14:00", "", "16:00", "", "18:00" };
                    PreTimeCount = 1f;
                    SufTimeCount = 1f;
                    CountWidth = 12;
                    break;

                case MarketType.XinhuaCSIndex:
                    ArrX = new[] { "09:00", "11:00", "13:00", "15:00", "17:00" };
                    CountWidth = 8;
                    break;

                case MarketType.CNIndex:
                    ArrX = new[] { "09:00", "10:00", "11:00", "12:00", "13:00" };
                    SufTimeCount = 1f;
                    CountWidth = 8;
                    break;

                // New Zealand labels shift one hour earlier when its flag is not Winter, and
                // SufTimeCount is 0.5.
                case MarketType.NewZealand:
                    if (TimeUtilities.NewZealandIsSummerTime != DaylightSaveTime.Winter) //夏令时
                        ArrX = new[] { "05:00", "", "07:00", "", "09:00", "", "11:00" };
                    else ArrX = new[] { "06:00", "", "08:00", "", "10:00", "", "12:00" };
                    SufTimeCount = 0.5f;
                    CountWidth = 13;
                    break;

                // Both London markets share one branch. It is driven by AustriaIsSummerTime, and
                // the winter labels end at 00:00.
                case MarketType.LondonAM:
                case MarketType.LondonPM:
                    if (TimeUtilities.AustriaIsSummerTime != DaylightSaveTime.Winter) //夏令时
                        ArrX = new[] { "15:00", "17:00", "19:00", "21:00", "23:00" };
                    else
                        ArrX = new[] { "16:00", "18:00", "20:00", "22:00", "00:00" };
                    SufTimeCount = 0.5f;
                    CountWidth = 8;
                    break;

                // Unlike the other daylight-saving branches, this one tests for equality with
                // Summer. Any flag value that is neither Summer nor Winter therefore gets the
                // later winter labels.
                case MarketType.Norway:
                    if (TimeUtilities.NorwayIsSummerTime == DaylightSaveTime.Summer) //夏令时
                        ArrX = new[] { "15:00", "", "17:00", "", "19:00", "", "21:00", "" };
                    else
                        ArrX = new[] { "16:00", "", "18:00", "", "20:00", "", "22:00", "" };
                    SufTimeCount = 0.8333333f;
                    CountWidth = 14;
                    break;

                // Russia has fixed labels two hours apart, with the same SufTimeCount of 0.8333333
                // as Norway.
                case MarketType.Russia:
                    ArrX = new[] { "14:00", "16:00", "18:00", "20:00", "22:00" };
                    SufTimeCount = 0.8333333f;
                    CountWidth = 8;
                    break;

                // Any market not listed gets the mainland labels with CountWidth 8, and all three
                // ratios stay at zero.
                default:
                    ArrX = new[] { "09:30", "10:30", "11:30", "14:00", "15:00" };
                    CountWidth = 8;
                    break;
            }
        }

        /// <summary>
        /// 设置要绘制的各种内部参数
        /// </summary>
        public override void SetChartData()
        {
            // Fetches the record for Dc's trade date for this Code, so a record from another day
            // is not picked up here.
            DataCurrentDay = Dc.GetTrendData(Code, Dc.GetTradeDate(Code));
            // With no trend record yet, a minimal one is built from the quote fields, so derived
            // code still gets PreClose, High and Low.
            if (DataCurrentDay == null)
            {
                float fPreClose = Dc.GetFieldDataSingle(Code, FieldIndex.Zuoshoujia);
                float fHigh = Dc.GetFieldDataSingle(Code, FieldIndex.Zuigaojia);
                float fLow = Dc.GetFieldDataSingle(Code, FieldIndex.ZuidiJia);
                // A zero previous close or a zero Code leaves DataCurrentDay null, so anything
                // reading it after SetChartData must handle null.
                if (!fPreClose.Equals(0f) && Code != 0)
                {
                    DataCurrentDay = new OneDayTrendDataRec(Code);
                    DataCurrentDay.PreClose = fPreClose;
                    DataCurrentDay.High = fHigh;
                    DataCurrentDay.Low = fLow;
                }
            }
            else if (DataCurrentDay.PreClose.Equals(0f))
                DataCurrentDay.PreClose =
                    Dc.GetFieldDataSingle(Code, FieldIndex.Zuoshoujia);
            // Both last-point indexes are read on every path, even when DataCurrentDay stayed
            // null.
            LastPointIndex = Dc.GetLastTrendPoint(Code);
            LastPointIndexCallAuction = Dc.GetCallAuctionLastPoint(Code);
        }

        /// <summary>
        /// 根据编码打包请求数据报文列表
        /// </summary>
        public override List<DataPacket> AddRequestPacket()
        {
            // Starts at zero when Dc holds no trend data for Code. This lookup uses the
            // one-argument GetTrendData, unlike SetChartData, which passes the trade date.
            int lastRequestPoint = 0;
            if (Dc.GetTrendData(Code) != null)
                lastRequestPoint = Dc.GetTrendData(Code).RequestLastPoint;
            List<DataPacket> lstPacket = new List<DataPacket>();
            // The cast throws InvalidCastException if ParentControl is another QuoteControlBase
            // type. A null ParentControl passes the cast, but then the RequestTypes read below
            // throws NullReferenceException.
            TrendContainer container = (TrendContainer)ParentControl;

            // Only the first entry of RequestTypes chooses the packet. If it matches none of the
            // four types, the list comes back empty and nothing is requested.
            if (container.RequestTypes[0] == typeof(ReqTrendOrgDataPacket))
            {
                ReqTrendOrgDataPacket packet = new ReqTrendOrgDataPacket();
                packet.Code = Code;
                packet.Date = Dc.GetTradeDate(Code);
                packet.LastRequestPoint = lastRequestPoint;
                lstPacket.Add(packet);
            }
            else if (container.RequestTypes[0] == typeof(ReqTrendOrgLowDataPacket))
            {
                ReqTrendOrgLowDataPacket packet = new ReqTrendOrgLowDataPacket();
                packet.Code = Code;
                packet.Date = Dc.GetTradeDate(Code);
                // This packet takes a short. Unless the project compiles with overflow checking, a
                // RequestLastPoint above 32767 wraps to a negative value. The index-futures packet
                // below behaves the same way.
                packet.LastRequestPoint = (short)lastRequestPoint;
                lstPacket.Add(packet);
            }
            else if (container.RequestTypes[0] == typeof(ReqStockTrendDataPacket))
            {
                ReqStockTrendDataPacket packet = new ReqStockTrendDataPacket();
                packet.Code = Code;
                packet.Date = Dc.GetTradeDate(Code);
                packet.LastRequestPoint = lastRequestPoint;
                packet.TrendFlag = 2;
                lstPacket.Add(packet);
            }
            else if (container.RequestTypes[0] == typeof (ReqIndexFuturesTrendDataPacket))
            {
                ReqIndexFuturesTrendDataPacket packet = new ReqIndexFuturesTrendDataPacket();
                packet.Code = Code;
                packet.Date = Dc.GetTradeDate(Code);
                packet.LastRequestPoint = (short) lastRequestPoint;
                lstPacket.Add(packet);
            }

            // Holds zero or one packet, never more.
            return lstPacket;
        }

        /// <summary>
        /// 获取所有长度和宽度
        /// </summary>
        public virtual bool GetRowsCountAndRowsHeigth()
        {
            // The base returns false. Derived charts override it to compute their row counts and
            // heights.
            return false;
        }

        /// <summary>
        /// Does nothing in the base. Derived charts override it to build their Y-axis values.
        /// </summary>
        public virtual void GetYArr()
        {

        }


        /// <summary>
        /// 将数字转换成对应的格式数据
        /// </summary>
        public string NumberConvert(double value)
        {
            string str;
            double dValue = Convert.ToDouble((value));
            // Thresholds pick unit and precision by magnitude, and negatives mirror positives. For
            // example, 12,000,000,000 gives "120亿", 123,456,789 gives "1.23亿", 25,000,000 gives
            // "2500万", 15,000 gives "1.50万" and 875 gives "875". Formatting uses the current
            // culture's decimal separator.
            if (dValue >= 10000000000 || dValue <= -10000000000)
                str = string.Format("{0:F0}亿", (dValue / 100000000)); //亿
            else if (dValue >= 100000000 || dValue <= -100000000)
                str = string.Format("{0:F2}亿", (dValue / 100000000)); //亿
            else if (dValue >= 1000000 || dValue <= -1000000)//100W
                str = string.Format("{0:F0}万", (dValue / 10000)); //万
            else if (dValue >= 10000 || dValue <= -10000)
                str = string.Format("{0:F2}万", (dValue / 10000)); //万
            else if (dValue.Equals(0))
                str = "0";
            else
                str = dValue.ToString("F0");
            // NaN fails every comparison above and is not equal to zero, so it reaches the F0
            // branch.
            return str;
        }

        /// <summary>
        /// Drops the reference to the parent control before the base class disposes, so this chart
        /// no longer holds its container.
        /// </summary>
        public override void Dispose()
        {
            ParentControl = null;
            base.Dispose();
        }
    }


}
