/*
 * Base class for intraday trend charts, laying out the chart areas and turning a mouse X position
 * into a data point index and a time. When the market changes, Initialvalue sets the axis labels,
 * the share count and the extra pre-market, post-market and call-auction widths, and every later
 * calculation depends on these values. SetChartRect and the coordinate helpers cast ParentControl
 * to TrendContainer and read DayCount, TempCallAuction and ChartPrice from it. GetTimeValue writes
 * the hovered index back into the container. SetChartData and SetHisChartData load today's record
 * and past days' records from Dc. AddRequestPacket builds the next data request according to the
 * container's first request type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SolveZa.Base;
using LorreNor;

namespace SolveZa.TrendWidgetsUpdate
{
    /// <summary>
    /// 走势图的基类。
    /// </summary>
    public class TrendChartBase : QuoteChartBase
    {
        /// <summary>
        /// Reassigned from TimeUtilities.GetMarketTime every time Initialvalue runs, so it always
        /// matches the current Market.
        /// </summary>
        private MarketTime marketTime; // 市场交易时间集合：上午下午。。盘前，盘后

        /// <summary>
        /// Keyed by trade date as returned by Dc.GetHisTradeDate. It stays null until
        /// SetHisChartData runs, which replaces it with a new dictionary on every call.
        /// </summary>
        public Dictionary<int, OneDayTrendDataRec> DataPastDayDic; //过去的n天K线

        /// <summary>
        /// Computed in SetChartRect. GetIndexByPositionX uses its X as the left edge of the
        /// leftmost day when it maps a pointer position to a point.
        /// </summary>
        public Rectangle DataArea;                            // 趋势图的数据区域
        /// <summary>
        /// The strip of height PreYHeight above DataArea, with the same X and Width.
        /// </summary>
        public Rectangle _titleArea;                            // 标题的区
        /// <summary>
        /// The column left of DataArea, as wide as the container's PreXWidth and as tall as
        /// DataArea.
        /// </summary>
        public Rectangle _corPreYArea;                          // 前日内盘坐标区
        /// <summary>
        /// The column right of DataArea, as wide as the container's SufXWidth and aligned with the
        /// right edge of the client rectangle.
        /// </summary>
        public Rectangle _corSufYArea;                          // 后日外盘坐标区

        private QuoteControlBase _parentControl;

        /// <summary>
        /// Index maths treats a day as DataCountOneDay - 1 equal intervals between points, so the
        /// last regular point of a day has index DataCountOneDay - 1.
        /// </summary>
        private short _dataCountOneDay;                         // 趋势一天总数据量
        /// <summary>
        /// Measured in the same shares as CountWidth and added to it, so a market with PreTimeCount
        /// 1 and CountWidth 12 lays each day out over 13 shares.
        /// </summary>
        private float _preTimeCount;                            // 趋势市场盘前时间
        private float _sufTimeCount;                            // 趋势市场盘后时间
        /// <summary>
        /// Set to a non-zero value only for the two market groups at the top of Initialvalue. The
        /// coordinate code adds container.TempCallAuction instead.
        /// </summary>
        private float _callAuctionCount;                        // 集合竞价时间

        private OneDayTrendDataRec _dataCurrentDay;             // 当日数据 
        
        /// <summary>
        /// Refreshed from Dc by SetChartData. GetIndexByPositionX uses it to stop the cursor for
        /// today beyond the newest point.
        /// </summary>
        private short _lastPointIndex;                          // 最后更新点(包括盘前)  
        /// <summary>
        /// Also refreshed by SetChartData. With call-auction points, this value plus LastPointIndex
        /// plus 1 is the index of the newest combined point.
        /// </summary>
        private short _lastPointIndexCallAuction;               // 集合竞价最后更新点

        /// <summary>
        /// Pixel width of one share across the whole multi-day area. ChartWidth * (CountWidth +
        /// PreTimeCount + SufTimeCount) spans all DayCount days, and each day gets 1 / DayCount of
        /// that width.
        /// </summary>
        private float _chartWidth;                              // 走势图点的宽度
        private int _countWidth;                                // 走势图当前天数下交易时间的份数
        /// <summary>
        /// Axis labels for the current market. Empty strings keep a tick position with no text,
        /// which lets dense night-session layouts label only every other tick.
        /// </summary>
        private string[] _arrX;                                 // X坐标刻度信息
        private int _preLabelChartX;                            // 以前日内盘Lable的左上角Y坐标
        private int _preLabelChartY;                            // 以前日内盘Lable的左上角Y坐标
        private int _labelHeight;                               // 前日内盘标签矩形
        private int _preXWidth;                                 // 坐标左边区宽度
        private int _sufXWidth;                                 // 坐标右边宽度
        
        /// <summary>
        /// The constructor sets these four bounds to 25, 15, 14 and 2. The shown code does not read
        /// them again.
        /// </summary>
        private float _maxPerHeight;                            // 上下移动的阀值
        private float _minPerHieght;                            // 上下移动的阀值
        private int _maxCountHeight;                            // 最多寸数
        private int _minCountHeight;                            // 最少寸数
        private int _preYHeight;                                // 以前日内盘坐标的宽度
        private int _sufYHeight;                                // 以后日外盘的宽度
        /// <summary>
        /// The constructor fills this list with six colours in a fixed order.
        /// </summary>
        protected List<Color> BigBlockColorList;                  // 买卖占比的颜色
        #region 属性

        /// <summary>
        /// 父亲控件
        /// </summary>
        public QuoteControlBase ParentControl
        {
            // Most methods here cast this value to TrendContainer. Assigning any other
            // QuoteControlBase type makes those casts throw InvalidCastException.
            get { return _parentControl; }
            set { this._parentControl = value; }
        }

        /// <summary>
        /// 走势图每日数据的个数
        /// </summary>
        public short DataCountOneDay
        {
            get { return _dataCountOneDay; }
            set { _dataCountOneDay = value; }
        }

        /// <summary>
        /// 走势图盘前时间
        /// </summary>
        public float PreTimeCount
        {
            get { return _preTimeCount; }
            set { _preTimeCount = value; }
        }

        /// <summary>
        /// 走势图盘后时间
        /// </summary>
        public float SufTimeCount
        {
            get { return _sufTimeCount; }
            set { _sufTimeCount = value; }
        }
        
        /// <summary>
        /// 走势图集合竞价时间
        /// </summary>
        public float CallAuctionCount
        {
            get { return _callAuctionCount; }
            set { _callAuctionCount = value; }
        }

        /// <summary>
        /// 当日数据
        /// </summary>
        public OneDayTrendDataRec DataCurrentDay
        {
            get { return _dataCurrentDay; }
            set { _dataCurrentDay = value; }
        }

        /// <summary>
        /// 更新的点(包括盘前)
        /// </summary>
        public short LastPointIndex
        {
            get { return _lastPointIndex; }
            set { _lastPointIndex = value; }
        }

        /// <summary>
        /// 集合竞价最后更新点
        /// </summary>
        public short LastPointIndexCallAuction
        {
            get { return _lastPointIndexCallAuction; }
            set { _lastPointIndexCallAuction = value; }
        }

        /// <summary>
        /// 数据点的宽度
        /// </summary>
        public float ChartWidth
        {
            get { return _chartWidth; }
            set { _chartWidth = value; }
        }
        
        /// <summary>
        /// 走势图当前天数走势图含盘前盘后在内的总份数数据的个数
        /// </summary>
        public int CountWidth
        {
            get { return _countWidth; }
            set { _countWidth = value; }
        }

        /// <summary>
        /// X坐标刻度信息
        /// </summary>
        protected string[] ArrX
        {
            get { return _arrX; }
            set { _arrX = value; }
        }

        /// <summary>
        /// 以前日内盘Lable的左上角Y坐标
        /// </summary>
        protected int PreLabelChartX
        {
            get { return _preLabelChartX; }
            set { _preLabelChartX = value; }
        }

        /// <summary>
        /// 以前日内盘Lable的左上角Y坐标
        /// </summary>
        protected int PreLabelChartY
        {
            get { return _preLabelChartY; }
            set { _preLabelChartY = value; }
        }

        /// <summary>
        /// 前日内盘Lable的高度
        /// </summary>
        public int LabelHeight
        {
            get { return _labelHeight; }
            set { this._labelHeight = value; }
        }

        /// <summary>
        /// 左坐标区宽度
        /// </summary>
        public int PreXWidth
        {
            get { return _preXWidth; }
            set { this._preXWidth = value; }
        }

        /// <summary>
        /// 右坐标区宽度
        /// </summary>
        public int SufXWidth
        {
            get { return _sufXWidth; }
            set { this._sufXWidth = value; }
        }

        /// <summary>
        /// 上下移动的阀值
        /// </summary>
        protected float MaxPerHeight
        {
            get { return _maxPerHeight; }
            set { _maxPerHeight = value; }
        }

        /// <summary>
        /// 上下移动的阀值
        /// </summary>
        protected float MinPerHieght
        {
            get { return _minPerHieght; }
            set { _minPerHieght = value; }
        }

        /// <summary>
        /// 行数最大值
        /// </summary>
        protected int MaxCountHeight
        {
            get { return _maxCountHeight; }
            set { _maxCountHeight = value; }
        }

        /// <summary>
        /// 行数最小值
        /// </summary>
        protected int MinCountHeight
        {
            get { return _minCountHeight; }
            set { _minCountHeight = value; }
        }

        /// <summary>
        /// 以前日内盘坐标的宽度
        /// </summary>
        public int PreYHeight
        {
            get { return _preYHeight; }
            set { _preYHeight = value; }
        }

        /// <summary>
        /// 以后日外盘的宽度
        /// </summary>
        public int SufYHeight
        {
            get { return _sufYHeight; }
            set { _sufYHeight = value; }
        }
        #endregion

        #region 构造和初始化

        /// <summary>
        /// Protected, so only subclasses can create instances. It sets the row bounds and the six
        /// block colours, but no market values; those wait for OnMarketChanged or Initial.
        /// </summary>
        protected TrendChartBase()
        {
            MaxPerHeight = 25;
            MinPerHieght = 15;
            MaxCountHeight = 14;
            MinCountHeight = 2;

            BigBlockColorList = new List<Color>(6);
            BigBlockColorList.Add(Color.FromArgb(255, 100, 210));
            BigBlockColorList.Add(Color.FromArgb(255, 72, 0));
            BigBlockColorList.Add(Color.FromArgb(63, 200, 255));
            BigBlockColorList.Add(Color.FromArgb(0, 255, 0));
            BigBlockColorList.Add(Color.FromArgb(0, 255, 255));
            BigBlockColorList.Add(Color.FromArgb(0, 0, 255));  
        }

        #endregion

        #region 重载函数

        /// <summary>
        /// 市场类型改变时进行初始化
        /// </summary>
        protected override void OnMarketChanged()
        {
            // Rebuilds the labels and widths for the new market. Layout and index mapping done
            // before this call use the previous market's CountWidth and time counts.
            Initial();
        }

        /// <summary>
        /// 设置图表区域
        /// </summary>
        public override void SetChartRect()
        {
            // A null ParentControl makes the method return at once and leaves every rectangle as
            // it was. A non-null ParentControl of another type throws InvalidCastException.
            TrendContainer container = (TrendContainer)ParentControl;
            if (container == null) return;

            // Horizontal margins come from the container and vertical margins from this chart. For
            // example, a client rectangle of (0,0,800,400) with PreXWidth 50, SufXWidth 60,
            // PreYHeight 20 and SufYHeight 30 gives DataArea (50,20,690,350).
            DataArea = new Rectangle(this.ClientRectangle.X + container.PreXWidth, 
                this.ClientRectangle.Y + this.PreYHeight, 
                this.ClientRectangle.Width - container.PreXWidth - container.SufXWidth,
                this.ClientRectangle.Height - this.PreYHeight - this.SufYHeight);

            // The title sits directly above DataArea, so the two share an X and a Width. Its
            // height is the top margin.
            _titleArea = new Rectangle(this.ClientRectangle.X + container.PreXWidth, 
                this.ClientRectangle.Y, 
                this.ClientRectangle.Width - container.PreXWidth - container.SufXWidth,
                this.PreYHeight);

            // The left axis column starts at the client's left edge and lines up vertically with
            // DataArea.
            _corPreYArea = new Rectangle(this.ClientRectangle.X, 
                this.ClientRectangle.Y + this.PreYHeight , 
                container.PreXWidth,
                this.ClientRectangle.Height - this.PreYHeight - this.SufYHeight);

            // The right axis column starts SufXWidth pixels before the client's right edge,
            // directly after DataArea.
            _corSufYArea = new Rectangle(this.ClientRectangle.X + this.ClientRectangle.Width - container.SufXWidth, 
                this.ClientRectangle.Y + this.PreYHeight, 
                container.SufXWidth,
                this.ClientRectangle.Height - this.PreYHeight - this.SufYHeight);

            // The rectangles must be set before GetRowsCountAndRowsHeigth runs, so that overrides
            // of it see the new DataArea.
            base.SetChartRect();
            GetRowsCountAndRowsHeigth();
        }

        #endregion

        #region 虚函数或抽象函数       

        /// <summary>
        /// 初始化类中的虚值
        /// </summary>
        public void Initial()
        {
            // Uses the current Market property, so calling this method again after Market changes
            // recomputes every per-market value.
            Initialvalue(Market);
        }

        /// <summary>
        /// 根据市场类型配置走势图相应的值
        /// </summary>
        /// <param name="mType">市场类型</param>
        private void Initialvalue(MarketType mType)
        {
            // The three time counts are reset to 0 before the switch, so each case only assigns
            // its non-zero extras. Every case, including default, sets both ArrX and CountWidth.
            marketTime = TimeUtilities.GetMarketTime(mType);
            this.DataCountOneDay = TimeUtilities.GetTrendTotalPoint(mType);
            PreTimeCount = 0f;
            SufTimeCount = 0f;
            CallAuctionCount = 0f;
            // Each case fills in the axis labels, the number of trading-time shares and any extra
            // shares for pre-market, post-market or call auction. GetIndexByPositionX adds all of
            // these to get one day's width.
            switch (mType)
            {
                // 换行天数,每行份数，集合竞价时间,盘前时间，盘后时间,当前天数下交易时间的份数
                case MarketType.SZ:
                case MarketType.SH:
                case MarketType.CNTraB:
                case MarketType.CNT_Warrant:
                case MarketType.CNTraBBond:
                case MarketType.CNT_HGT:
                case MarketType.CNT_GSGT:
                case MarketType.CNT_INDEX:
                case MarketType.DWCJ:
                case MarketType.DWZD:
                    // Five labels spread over 8 shares. Only this group and the next set a
                    // CallAuctionCount: here 0.5, half a share.
                    ArrX = new string[] { "09:30", "10:30", "11:30", "14:00", "15:00" };
                    CountWidth = 8;
                    CallAuctionCount = 0.5f;
                    break;
                case MarketType.KJ:
                case MarketType.CNTraD:
                case MarketType.DWJJ:
                case MarketType.DWCBO:
                    ArrX = new string[] { "09:30", "10:30", "11:30", "14:00", "15:00" };
                    CountWidth = 8;
                    PreTimeCount = 0.5f;
                    SufTimeCount = 0.5f;
                    // Besides the 1/6-share auction, this group adds half a share before and half
                    // a share after the session, so a day spans 9 shares.
                    CallAuctionCount = 1f / 6f;
                    break;
                case MarketType.ZZ:
                case MarketType.DL:
                case MarketType.ZJ:                    
                case MarketType.CNTraWJS:
                case MarketType.CNTraZJS:                    
                    ArrX = new string[] { "09:00", "10:00", "11:00", "14:00", "15:00" };
                    CountWidth = 8;
                    break;
                case MarketType.CF:
                    // A night and day futures session over 18 shares plus 1 post-market share.
                    // Empty strings fill the gaps between labelled ticks.
                    ArrX = new string[] { "21:00","", "23:00","", "1:00","", "9:30", "","11:30","14:30","15:00" };
                    CountWidth = 18;
                    SufTimeCount = 1f;
                    break;
                case MarketType.SQ:   
                    ArrX = new string[] { "21:00","", "23:00","", "1:00","", "11:00","", "15:00" };
                    CountWidth = 16;
                    break;
                case MarketType.KPD:
                    ArrX = new string[] { "19:00","", "23:00","", "3:00","", "15:00","" };
                    CountWidth = 13;
                    break;
                case MarketType.KPK:
                    ArrX = new string[] { "20:30", "", "22:30","", "0:30","", "11:00","", "15:00","" };
                    CountWidth = 18;
                    break;
                case MarketType.FE:
                    // A full 24-hour day over 24 shares. The labels run every two hours and wrap
                    // back to 5:00.
                    ArrX = new string[] { "5:00","7:00","9:00","11:00","13:00","15:00", "17:00","19:00", "21:00","23:00","1:00","3:00","5:00" };
                    CountWidth = 24;
                    break;
                case MarketType.HK:
                case MarketType.CNTraHGT:
                case MarketType.CNTrahGT_INDEX:
                case MarketType.CNTraHStrade:
                case MarketType.CNTraHIndustry:
                case MarketType.DWHF:
                    ArrX = new string[] { "09:30", "10:30", "11:30", "13:30", "14:30", "15:30" };
                    CountWidth = 11;
                    break;
                case MarketType.KCD:
                case MarketType.XAG:
                case MarketType.DXAU:
                    ArrX = new string[] { "09:00", "10:00", "11:00","12:00", "14:30", "15:30","16:30" };
                    CountWidth = 12;
                    break;
                case MarketType.XAU:
                    ArrX = new string[] { "09:00", "10:00", "11:00", "12:00", "13:00", "14:00", "15:00", "16:00", "16:30" };
                    CountWidth = 14;
                    SufTimeCount = 1f;
                    break;
                case MarketType.DAX:
                    // Any value other than Winter selects the first label set, which is one hour
                    // earlier than the Winter set. The same pattern repeats for the other
                    // daylight-saving markets below.
                    if (TimeUtilities.UsIsSummerTime != DaylightSaveTime.Winter)
                    {
                        ArrX = new string[] { "22:00", "23:00", "00:00", "01:00", "02:00", "03:00", "04:00" };
                    }
                    else
                    {
                        ArrX = new string[] { "23:00", "00:00", "01:00", "02:00", "03:00", "04:00", "05:00" };
                    }
                    PreTimeCount = 1.0f;
                    CountWidth = 12;
                    break;
                case MarketType.NYHG:
                    if (TimeUtilities.OsFutureSummerTime != DaylightSaveTime.Winter)
                    {
                        // Besides the summer and winter label sets, this case adds 0.625
                        // post-market shares, so a day spans 11.625 shares.
                        ArrX = new string[] { "06:00", "10:00", "14:00", "18:00", "22:00", "02:00", "04:00", "05:15" };
                    }
                    else
                    {
                        ArrX = new string[] { "07:00", "11:00", "15:00", "19:00", "23:00", "03:00", "05:00", "06:15" };
                    }
                    SufTimeCount = 0.625f;
                    CountWidth = 11;
                    break;
                case MarketType.CRD:
                    ArrX = new string[] { "08:00", "10:00", "12:00", "14:00", "16:00", "18:00", "20:00", "22:00", "00:00", "02:00" };
                    // 0.083333336f is the float value of 1/12, so CRD adds a twelfth of a share
                    // before the session and half a share after it.
                    PreTimeCount = 0.083333336f;
                    SufTimeCount = 0.5f;
                    CountWidth = 19;
                    break;
                case MarketType.CBO:
                    if (TimeUtilities.OsCBOTIsSummerTime != DaylightSaveTime.Winter)
                    {
                        ArrX = new string[] { "08:00", "10:00", "12:00", "14:00", "16:00", "18:00", "20:00", "22:00", "00:00", "02:00" };
                    }
                    else
                    {
                        ArrX = new string[] { "09:00", "11:00", "13:00", "15:00", "17:00", "19:00", "21:00", "23:00", "01:00", "03:00" };
                    }
                    SufTimeCount = 0.25f;
                    CountWidth = 18; 
                    break;
                case MarketType.LME:
                    if (TimeUtilities.OsLMEElecIsSummerTime != DaylightSaveTime.Winter)
                    {
                        ArrX = new string[] { "08:00", "10:00", "12:00", "14:00", "16:00", "18:00", "20:00", "22:00", "00:00", "02:00" };
                    }
                    else
                    {
                        ArrX = new string[] { "09:00", "11:00", "13:00", "15:00", "17:00", "19:00", "21:00", "23:00", "01:00", "03:00" };
                    }
                    CountWidth = 18;
                    break;
                case MarketType.COM:
                    if (TimeUtilities.OsVenueIsSummerTime != DaylightSaveTime.Winter)
                    {
                        ArrX = new string[] { "19:00", "20:00", "21:00", "22:00", "23:00", "00:00" };
                    }
                    else
                    {
                        ArrX = new string[] { "20:00", "21:00", "22:00", "23:00", "24:00", "01:00" };
                    }
                    PreTimeCount = 0.5f;
                    CountWidth = 10;
                    break;
                case MarketType.MsIndex:
                    ArrX = new string[] { "07:00", "09:00", "11:00", "13:00", "15:00", "17:00", "19:00" };
                    CountWidth = 12;
                    break;
                case MarketType.SP500NIKKEIASX:
                    ArrX = new string[] { "10:00", "11:00", "12:00", "13:00", "14:00","15:00", "16:00"  };
                    PreTimeCount = 1;
                    SufTimeCount = 1f;
                    CountWidth = 12;
                    break;
                case MarketType.IXIC: 
                    if (TimeUtilities.IxicIsSummerTime != DaylightSaveTime.Winter)
                    {
                        ArrX = new string[] { "22:00", "23:00", "00:00", "01:00", "02:00", "03:00", "04:00" };
                    }
                    else
                    {
                        ArrX = new string[] { "23:00", "00:00", "01:00", "02:00", "03:00", "04:00", "05:00" }; 
                    }
                    PreTimeCount = 1.0f;
                    CountWidth = 12;
                    break;
                case MarketType.WH:
                    ArrX = new string[] { "12:00", "13:00", "15:30", "16:30", "17:30", "18:30" };
                    PreTimeCount = 1f;
                    CountWidth = 10;
                    break;
                case MarketType.NEWYORK:
                    ArrX = new string[] { "09:00", "10:00", "11:00", "12:00", "15:00", "16:00", "17:00" };
                    CountWidth = 12;
                    break;
                case MarketType.CASE:
                    ArrX = new string[] { "08:00", "09:00", "10:00", "11:00", "12:00", "13:00", "14:00" };
                    CountWidth = 12;
                    break; 
                case MarketType.FTSECHINA25:
                    ArrX = new string[] { "08:00", "09:00", "10:00", "12:00", "13:00","14:00" };
                    CountWidth = 10;
                    break;
                case MarketType.NIKKEIASX:
                    ArrX = new string[] { "10:00", "11:00", "12:00" };
                    PreTimeCount = 1f;
                    SufTimeCount = 1f / 3f;
                    CountWidth = 4;
                    break;
                case MarketType.NIKKEIOSA:
                    ArrX = new string[] { "12:00", "13:00","14:00","15:00","16:00","17:00", "18:00"  };
                    PreTimeCount = 1;
                    SufTimeCount = 1;
                    CountWidth = 12;
                    break; 
                case MarketType.AusIndexALL:
                    ArrX = new string[] { "09:00", "11:00","13:00","15:00","17:00" };
                    CountWidth = 8;
                    break;
                case MarketType.ItalyIndex:
                    ArrX = new string[] { "09:00", "10:00","11:00","12:00","13:00" };
                    SufTimeCount = 1f;
                    CountWidth = 8;
                    break; 
                case MarketType.NZIndex:
                    if (TimeUtilities.NewZealandIsSummerTime != DaylightSaveTime.Winter)
                    {   
                        ArrX = new string[] { "05:00", "06:00", "07:00", "08:00", "09:00", "10:00", "11:00" };
                    }
                    else
                    {
                        ArrX = new string[] { "06:00", "07:00", "08:00", "09:00", "10:00", "11:00", "12:00" }; 
                    }
                    SufTimeCount = 0.5f;
                    CountWidth = 13;
                    break;
                case MarketType.AustriaIndex:
                case MarketType.SHPWENIndex:
                    if (TimeUtilities.AustriaIsSummerTime != DaylightSaveTime.Winter)
                    {
                        ArrX = new string[] { "15:00", "16:00", "17:00", "18:00", "19:00", "20:00","21:00","22:00","23:00" };
                    }
                    else
                    {
                        ArrX = new string[] { "16:00", "17:00", "18:00", "19:00", "20:00", "21:00", "22:00", "23:00", "00:00" };
                    }
                    SufTimeCount = 1f;
                    CountWidth = 16;
                    break;
                case MarketType.NorwayIndex:
                    if (TimeUtilities.NorwayIsSummerTime != DaylightSaveTime.Winter)
                    {
                        ArrX = new string[] { "15:00", "16:00", "17:00", "18:00", "19:00", "20:00", "21:00", "22:00" };
                    }
                    else
                    {
                        ArrX = new string[] { "16:00", "17:00", "18:00", "19:00", "20:00", "21:00", "22:00", "23:00" };
                    }
                    // 5 / 6f divides an int by a float, so the result is about 0.8333 rather than
                    // the integer 0.
                    SufTimeCount = 5 / 6f;
                    CountWidth = 14;
                    break; 
                case MarketType.Spain15:
                    ArrX = new string[] { "14:00", "16:00","18:00","20:00","22:00" };
                    SufTimeCount = 5 / 6f;
                    CountWidth = 8;
                    break;
                // Any market type not listed above gets the same labels and 8 shares as the SH/SZ
                // group, but with no call-auction share.
                default:
                    ArrX = new string[] { "09:30", "10:30","11:30", "14:00", "15:00" };
                    CountWidth = 8;
                    break;
            }
        }

        /// <summary>
        /// 通过横坐标座位获取时间下标
        /// </summary>
        /// <param name="flag">是否是当日lab</param>
        /// <param name="posX"></param>
        /// <param name="dayIndex">获取下标处于几日前</param>
        /// <returns></returns>
        public int GetIndexByPositionX(bool flag,float posX,out int dayIndex)
        {
            // Returns index 0 and dayIndex -1 when there is no current-day record or no container.
            int index = 0;
            dayIndex = -1;

            TrendContainer container = (TrendContainer)ParentControl;
            if (this.DataCurrentDay == null || container == null) return index;
            
            // The fraction of the full width that one day takes. For example, DayCount 3 gives one
            // third.
            float perHeight = 1.0f / container.DayCount;

            float posLeft = this.DataArea.X;
            // Despite its name, this is the X pixel where today's segment starts: the left edge
            // plus all past days. For example, ChartWidth 10, CountWidth 8, no extra shares,
            // DayCount 3 and DataArea.X 50 give 50 + 2/3 * 80, about 103.33.
            float dayWidth = (1f - perHeight) * this.ChartWidth * (this.CountWidth + this.PreTimeCount + this.SufTimeCount) + this.DataArea.X;
            // The right end of today's segment. Today is widened by container.TempCallAuction
            // shares. In the example above with TempCallAuction 0, it is 103.33 + 26.67 = 130.
            float pastDayRight = dayWidth + perHeight * this.ChartWidth * (this.CountWidth + this.PreTimeCount + this.SufTimeCount + container.TempCallAuction);
            //从左向右进行计算,在过去的时间内相同的天数时间和不同的天数时间的计算方式是不同的。
            if (posX < dayWidth && posX >= posLeft)
            {
                // Counts how many day widths lie between the left edge and posX, and the floor
                // picks the past day. With the example numbers, posX 60 gives 0.375 and so day 0,
                // which is dayIndex 1; posX 90 gives 1.5 and so day 1, which is dayIndex 0.
                // dayIndex 0 is therefore the past day next to today.
                float pastDays = (posX - posLeft) / (perHeight * this.ChartWidth * (this.CountWidth + this.PreTimeCount + this.SufTimeCount));
                int iPastDays = Convert.ToInt32(Math.Floor(pastDays));
                dayIndex = container.DayCount - 1 - (iPastDays + 1);
                
                    int inum;// 一天的点数是减一
                    inum = DataCountOneDay - 1;
                    // Divides the offset inside that day by the width of one point interval, and
                    // Convert.ToInt32 rounds to the nearest whole number. For example, posX 60 is
                    // 10 pixels into a 26.67-pixel day; with DataCountOneDay 241 each interval is
                    // about 0.111 pixels, giving index 90.
                    index = Convert.ToInt32((posX - posLeft - iPastDays * perHeight * this.ChartWidth * (this.CountWidth + this.PreTimeCount + this.SufTimeCount)) / (perHeight * this.ChartWidth * (this.CountWidth + this.PreTimeCount + this.SufTimeCount) / inum));
                
            }
            else if (posX <= pastDayRight)
            { // 今天的数据
                // Without auction points, today's index uses the same scale as a past day and is
                // measured from today's start.
                if (container.TempCallAuction == 0)
                {
                    index = Convert.ToInt32((posX - dayWidth) / (this.ChartWidth * perHeight * (this.CountWidth + this.PreTimeCount + this.SufTimeCount) / (DataCountOneDay - 1)));
                }
                else
                {                    
						// With call-auction points, the index is measured from dayWidth and spreads
						// today's width over the regular points plus PreMintDatas. Indexes
						// below PreMintDatas.Length are auction points.
						index = Convert.ToInt32((posX - dayWidth) / (this.ChartWidth * perHeight * (this.CountWidth + this.PreTimeCount + this.SufTimeCount + container.TempCallAuction) / (DataCountOneDay - 1 + DataCurrentDay.PreMintDatas.Length)));               
                }
                              
            }
            // 全点
            else if (posX > pastDayRight && flag != false)
            {
                // Past the right edge with flag set, the index jumps to the newest combined point:
                // the auction points up to LastPointIndexCallAuction, then regular points up to
                // LastPointIndex.
                index = this.LastPointIndexCallAuction + this.LastPointIndex + 1;
            }
            else if (posX > pastDayRight && !flag && container.TempCallAuction == 0)
            {
                // Past the right edge without flag, the index is the last regular point of a full
                // day.
                index = DataCountOneDay - 1;
            }  
            else if (posX > pastDayRight && !flag && container.TempCallAuction != 0)
            {
                // The same as the case above, but offset by the number of auction points that come
                // before the regular points.
                index = DataCountOneDay - 1 + DataCurrentDay.PreMintDatas.Length;
            }
            // Any negative result from the position maths is raised to 0.
            if (index < 0)
            {
                index = 0;
            }

            // For today's label (flag set and dayIndex -1) without auction points, the index is
            // capped at the newest point so the cursor never passes the data. Past days are left
            // uncapped.
            if (index > this.LastPointIndex && container.TempCallAuction == 0)
            {
                if (flag && dayIndex == -1)
                {
                    index = this.LastPointIndex;
                }
            }
            // In auction mode before regular trading has a point, an index inside the auction
            // range is capped at the newest auction point.
            if (container.TempCallAuction != 0 && this.LastPointIndex == 0)
            {
                if (index < DataCurrentDay.PreMintDatas.Length)
                {
                    if (index > this.LastPointIndexCallAuction)
                    {
                        if (flag && dayIndex == -1)
                        {
                            index = this.LastPointIndexCallAuction;
                        }
                    }
                }
            }
            // In auction mode after regular trading has started, today's index is capped at the
            // newest combined point.
            if (container.TempCallAuction != 0 && this.LastPointIndex > 0)
            {
                if (index > this.LastPointIndexCallAuction + this.LastPointIndex + 1)
                {
                    if (flag && dayIndex == -1)
                    {
                        index = this.LastPointIndexCallAuction + this.LastPointIndex + 1;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// 根据指定的索引计算时间
        /// </summary>
        /// <param name="flag">是否是当日</param>
        /// <param name="xValue">值</param>
        /// <returns>时间</returns>
        public int GetTimeValue(bool flag,float xValue)
        {
            int num = 0;
            TrendContainer container = (TrendContainer)ParentControl;
            if (container == null)
            {
                return num;
            }

            // 清空索引标记
            container.CurrentDayIndex = -1;
            // Passes the container's field as the out argument, so this call overwrites both
            // CurrentIndex and CurrentDayIndex on the container as a side effect.
            container.CurrentIndex = GetIndexByPositionX(flag, xValue, out container.CurrentDayIndex);

            // A past-day index, or any index when there are no auction points, is a regular point
            // and converts to a time directly.
            if (container.CurrentDayIndex != -1 || container.TempCallAuction == 0)
            {
                num = TimeUtilities.GetTimeFromPoint(this.Code, container.CurrentIndex);
            }
            else if (DataCurrentDay != null)
            {
                // In auction mode, indexes below PreMintDatas.Length are auction points and use
                // the auction time table. If DataCurrentDay is null, the method returns 0.
                if (container.CurrentIndex < DataCurrentDay.PreMintDatas.Length)
                {
                    num = TimeUtilities.GetCallAuctionTimeFromPoint(this.Code, container.CurrentIndex);
                }
                else if (container.CurrentIndex >= DataCurrentDay.PreMintDatas.Length 
                    && container.CurrentIndex < DataCurrentDay.MintDatas.Length + DataCurrentDay.PreMintDatas.Length)
                {
                    // Removes the auction offset to get the regular point. For example, 10 auction
                    // points and CurrentIndex 15 give regular point 5.
                    num = TimeUtilities.GetTimeFromPoint(this.Code, container.CurrentIndex - DataCurrentDay.PreMintDatas.Length);
                }
                else
                {
                    // Any index past all auction and regular points maps to the time of the last
                    // regular point.
                    num = TimeUtilities.GetTimeFromPoint(this.Code, DataCurrentDay.MintDatas.Length - 1);
                }
            }
            return num;
        }

        /// <summary>
        /// 获取当前判断价格是否在XY坐标区间之内
        /// </summary>
        /// <param name="price"></param>
        /// <param name="data"></param>
        /// <param name="tempIndex"></param>
        /// <returns></returns>
        public float GetPrice(float price, OneDayTrendDataRec data, int tempIndex)
        {
            // 如果不在当前区间
            if (price > ((TrendContainer)ParentControl).ChartPrice.MaxValue ||
                price < ((TrendContainer)ParentControl).ChartPrice.MinValue)
            {
                // When the given price falls outside the container's ChartPrice range, it walks
                // back from tempIndex - 1 to the newest earlier minute whose price is inside the
                // range. tempIndex must be no larger than MintDatas.Length.
                for (int i = tempIndex - 1; i >= 0; i--)
                {
                    if (data.MintDatas[i].Price <= ((TrendContainer)ParentControl).ChartPrice.MaxValue &&
                        data.MintDatas[i].Price >= ((TrendContainer)ParentControl).ChartPrice.MinValue)
                    {
                        price = data.MintDatas[i].Price;
                        break;
                    }
                }
            }
            // 如果还出现在当前区间之外，则用开盘前价格进行判断
            if (price > ((TrendContainer)ParentControl).ChartPrice.MaxValue ||
                        price < ((TrendContainer)ParentControl).ChartPrice.MinValue)
            {
                // If no earlier minute fits, it tries the auction points from newest to oldest.
                for (int i = data.PreMintDatas.Length - 1; i >= 0; i--)
                {
					if (data.PreMintDatas[i].Price <= ((TrendContainer)ParentControl).ChartPrice.MaxValue &&
					    data.PreMintDatas[i].Price >= ((TrendContainer)ParentControl).ChartPrice.MinValue)
					{
						price = data.PreMintDatas[i].Price;
						break;
					}
                }
            }
            // 如果还出现在当前区间之外，则使用昨收盘价格
            if (DataCurrentDay != null)
            {
                if (price > ((TrendContainer)ParentControl).ChartPrice.MaxValue ||
                        price < ((TrendContainer)ParentControl).ChartPrice.MinValue)
                {
                    // The last fallback is the previous close of DataCurrentDay, not of the data
                    // argument, and it is used even if the previous close is also outside the
                    // range. Without a current-day record, an out-of-range price is returned
                    // unchanged.
                    price = DataCurrentDay.PreClose;
                }
            }
            return price;

        }

        /// <summary>
        /// 获取当前判断价格是否在XY坐标区间之内
        /// </summary>
        /// <param name="averPrice"></param>
        /// <param name="data"></param>
        /// <param name="tempIndex"></param>
        /// <returns></returns>
        public float GetAverPrice(float averPrice, OneDayTrendDataRec data, int tempIndex)
        {
            // 如果不在当前区间
            if (averPrice > ((TrendContainer)ParentControl).ChartPrice.MaxValue ||
                averPrice < ((TrendContainer)ParentControl).ChartPrice.MinValue)
            {
                // Repeats GetPrice's three-step fallback on AverPrice: earlier minutes, then
                // auction points, then the previous close.
                for (int i = tempIndex - 1; i >= 0; i--)
                {
                    if (data.MintDatas[i].AverPrice <= ((TrendContainer)ParentControl).ChartPrice.MaxValue &&
                        data.MintDatas[i].AverPrice >= ((TrendContainer)ParentControl).ChartPrice.MinValue)
                    {
                        averPrice = data.MintDatas[i].AverPrice;
                        break;
                    }
                }
            }
            // 如果还出现在当前区间之外，则用开盘前价格进行判断
            if (averPrice > ((TrendContainer)ParentControl).ChartPrice.MaxValue ||
                        averPrice < ((TrendContainer)ParentControl).ChartPrice.MinValue)
            {
                for (int i = data.PreMintDatas.Length - 1; i >= 0; i--)
                {
					if (data.PreMintDatas[i].AverPrice <= ((TrendContainer)ParentControl).ChartPrice.MaxValue &&
					    data.PreMintDatas[i].AverPrice >= ((TrendContainer)ParentControl).ChartPrice.MinValue)
					{
						averPrice = data.PreMintDatas[i].AverPrice;
						break;
					}
                }
            }
            // 如果还出现在当前区间之外，则使用昨收盘价格
            if (DataCurrentDay != null)
            {
                if (averPrice > ((TrendContainer)ParentControl).ChartPrice.MaxValue ||
                        averPrice < ((TrendContainer)ParentControl).ChartPrice.MinValue)
                {
                    // As in GetPrice, the average falls back to the previous close even though
                    // that value is a close price, not an average.
                    averPrice = DataCurrentDay.PreClose;
                }
            }
            return averPrice;

        }

        /// <summary>
        /// 默认设置数据信息，对同花顺的数据做特殊处理
        /// </summary>
        public override void SetChartData()
        {
            // Looks up today's record by the code's current trade date. A null result means Dc has
            // no trend data for that date yet.
            DataCurrentDay = Dc.GetTrendData(Code, Dc.GetTradeDate(Code));
            if (DataCurrentDay == null)
            {
                float preClose = Dc.GetFieldDataSingle(Code, FieldIndex.F_PrevClose);
                float high = Dc.GetFieldDataSingle(Code, FieldIndex.F_High);
                float low = Dc.GetFieldDataSingle(Code, FieldIndex.F_Low);

                #region 特定同花顺数据
                // 特定同花顺数据
                if (preClose.Equals(0f) && this.Code != 0)
                {
                    // An empty record is created only when the previous close is 0 and the code is
                    // non-zero; otherwise DataCurrentDay stays null. The new record carries only
                    // the previous close, high and low.
                    DataCurrentDay = new OneDayTrendDataRec(this.Code);
                    DataCurrentDay.PreClose = preClose;
                    DataCurrentDay.High = high;
                    DataCurrentDay.Low = low;
                }
                #endregion
            }
            else if (DataCurrentDay.PreClose.Equals(0f))
            {
                // An existing record without a previous close gets it from the quote field, so the
                // price fallbacks and the axis have a reference value.
                DataCurrentDay.PreClose = Dc.GetFieldDataSingle(Code, FieldIndex.F_PrevClose);
            }
            // Both last-point indices are refreshed on every call, whether or not a record was
            // found.
            LastPointIndex = Dc.GetLastTrendPoint(this.Code);
            LastPointIndexCallAuction = Dc.GetCallAuctionLastPoint(this.Code);
        }

        /// <summary>
        /// 设置历史走势的数据信息
        /// </summary>
        public void SetHisChartData()
        {
            TrendContainer container = (TrendContainer)ParentControl;

            // The dictionary is recreated before the early return, so after any call it is
            // non-null, though possibly empty.
            DataPastDayDic = new Dictionary<int, OneDayTrendDataRec>();
            if (container == null || Dc.GetHisTradeDate(Code) == null || Dc.GetHisTradeDate(Code).Count <= 0) return;
            
            List<int> tradeDateList = Dc.GetHisTradeDate(Code);
            // Starts at 1 because entry 0 of the history dates is treated as today. This loads
            // DayCount - 1 past days. It stops early when the list has fewer than DayCount entries.
            for (int i = 1; i < container.DayCount && i < tradeDateList.Count; i++)
            {
                OneDayTrendDataRec dayTrend = Dc.GetTrendData(Code, tradeDateList[i]);
                // Dates without data are skipped. A date that appears twice in the list would make
                // Dictionary.Add throw ArgumentException.
                if (dayTrend != null) DataPastDayDic.Add(tradeDateList[i], dayTrend);
            }
        }

        /// <summary>
        /// 历史数据再增加数据包
        /// </summary>
        /// <returns></returns>
        public override List<DataPacket> AddRequestPacket()
        {
            // Starts from the record's RequestLastPoint, so the request continues after the points
            // already received; with no record it asks from 0.
            int lastPoint = 0;

            if (Dc.GetTrendData(Code) != null)
            {
                lastPoint = Dc.GetTrendData(Code).RequestLastPoint;
            }

            List<DataPacket> packetList = new List<DataPacket>();
            // Only the first entry of the container's RequestTypes decides the packet type. If it
            // matches none of the four types, an empty list is returned.
            if (((TrendContainer)ParentControl).RequestTypes[0] == typeof(ReqTrendOrgDataPacket))
            {
                ReqTrendOrgDataPacket trendPacket = new ReqTrendOrgDataPacket();
                trendPacket.Code = Code;
                trendPacket.Date = Dc.GetTradeDate(Code);
                trendPacket.LastRequestPoint = lastPoint;
                packetList.Add(trendPacket);
            }
            else if (((TrendContainer)ParentControl).RequestTypes[0] == typeof(ReqTrendOrgLowDataPacket))
            {
                ReqTrendOrgLowDataPacket trendPacket = new ReqTrendOrgLowDataPacket();
                trendPacket.Code = Code;
                trendPacket.Date = Dc.GetTradeDate(Code);
                // This packet type, and the index-futures packet below, take a short, so lastPoint
                // is narrowed here.
                trendPacket.LastRequestPoint = (short)lastPoint;
                packetList.Add(trendPacket);
            }
            else if (((TrendContainer)ParentControl).RequestTypes[0] == typeof(ReqStockTrendDataPacket))
            {
                ReqStockTrendDataPacket trendPacket = new ReqStockTrendDataPacket();
                trendPacket.Code = Code;
                trendPacket.Date = Dc.GetTradeDate(Code);
                trendPacket.LastRequestPoint = lastPoint;
                trendPacket.TrendFlag = 2;//请求趋势图
                packetList.Add(trendPacket);
            }
            else if (((TrendContainer)ParentControl).RequestTypes[0] == typeof(ReqIndexFuturesTrendDataPacket))
            {
                ReqIndexFuturesTrendDataPacket trendPacket = new ReqIndexFuturesTrendDataPacket();
                trendPacket.Code = Code;
                trendPacket.Date = Dc.GetTradeDate(Code);
                trendPacket.LastRequestPoint = (short)lastPoint;
                packetList.Add(trendPacket);
            }
            // The list holds at most one packet.
            return packetList;
        }

        /// <summary>
        /// 获取左边行标题集合
        /// </summary>
        /// <returns></returns>
        public virtual bool GetRowsCountAndRowsHeigth()
        {
            // The base version does nothing and returns false. SetChartRect calls it after the
            // rectangles are set, so subclasses can size rows there.
            return false;
        }

        /// <summary>
        /// 获取左边行标题集合
        /// </summary>
        public virtual void GetYArr()
        {
        }

        /// <summary>
        /// 进行数值格式转换
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string NumberConvert(double value)
        {
            string ret;
            double temp = Convert.ToDouble(value);
            if (temp >= 10000000000.0 || temp <= -10000000000.0)
            {
                // 10^10 and above is shown as whole 亿 (10^8). For example, 12,345,678,901 becomes
                // "123亿".
                ret = string.Format("{0:F0}亿", temp / 100000000.0);
            }
            else if (temp >= 100000000.0 || temp <= -100000000.0)
            {
                // From 10^8 up to 10^10, 亿 is shown with two decimals. For example, 250,000,000
                // becomes "2.50亿".
                ret = string.Format("{0:F2}亿", temp / 100000000.0);
            }
            else if (temp >= 1000000.0 || temp <= -1000000.0)
            {
                // From 10^6 up to 10^8, whole 万 (10^4) is shown. For example, 3,456,789 becomes
                // "346万".
                ret = string.Format("{0:F0}万", temp / 10000.0);
            }
            else if (temp >= 10000.0 || temp <= -10000.0)
            {
                // From 10^4 up to 10^6, 万 is shown with two decimals. For example, 12,340 becomes
                // "1.23万".
                ret = string.Format("{0:F2}万", temp / 10000.0);
            }
            else if (temp.Equals(0d))
            {
                // Exact zero is written as "0". Other values below 10,000 in magnitude are rounded
                // to a whole number.
                ret = "0";
            }
            else
            {
                // 股票要用整数部分来显示
                ret = temp.ToString("F0");
            }
            return ret;
        }
        #endregion

        #region IDisposable 成员
        
        public override void Dispose()
        {

            // Releases the reference to the container before base disposal. After this, any method
            // that casts ParentControl either returns early or fails on the null container.
            ParentControl = null;

            base.Dispose();
        }
        #endregion
    }
}
