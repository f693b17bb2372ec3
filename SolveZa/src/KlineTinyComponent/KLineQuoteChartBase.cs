/*
 * Draws one pane of a compact K-line chart, either the main price pane or an indicator pane, and
 * builds the data-request packets that fill its parent TinyKLineContainer. A redraw goes through
 * DrawBackground, which checks sizes, runs CalMaxAndMin over the visible window
 * CurrentIndex..CurrentIndex+CurrentNumber, then draws the title, the Y axis and finally
 * DrawQuota, which builds one draw object per indicator series. Requests go through
 * AddRequestPacket. It derives CurrentNumber from DataArea width and BarWidth, asks for older
 * history when the loaded KData cannot fill the window, adds a live packet for intraday cycles,
 * and adds a back-fill when the data center flag for this code and cycle is set. Most state lives
 * in the parent container (KData, BarWidth, CurrentNumber, CurrentOffset and the flags).
 * SetChartRect and the request methods must therefore see the same DataArea for bar counts and
 * widths to agree.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;

using LorreNor;
using SolveZa.KlineTinyComponent;
using SolveZa.Service;
using DalsaVexInd;
using SolveZa.KLineComponent;

namespace SolveZa.KlineTinyComponent
{
    /// <summary>
    /// Each instance is one pane, and chartType decides whether it draws the stock title and owns
    /// main-chart indicators. ParentControl is cast to TinyKLineContainer throughout, so the pane
    /// must sit inside that container.
    /// </summary>
    public class KLineQuoteChartBase : KLineBase
    {
        private bool _showMaxAndMinValue = false;   //是否显示主图的最大最小值
        public bool ShowMaxAndMinValue
        {
            get { return _showMaxAndMinValue; }
            set { _showMaxAndMinValue = value; }
        }
        /// <summary>
        /// Backing field only; assigning the QuoteAveFlag property below also adds or removes the
        /// MA indicator, while assigning this field does not.
        /// </summary>
        private bool _quoteAverFlag = false;    //是否显示主图的均线指标
        public bool QuoteAveFlag
        {
            get { return _quoteAverFlag; }
            set
            {
                _quoteAverFlag = value;

                // Turning the flag on builds an MA indicator for the main chart on the left axis
                // and passes it to ChangeIndicator, which also loads its parameters and calculates
                // it. Turning it off removes an MA from this pane's own Data, not from another
                // pane.
                if (_quoteAverFlag)
                {
                    var maData = new Indicator(Formulatype.MA, "MA");
                    maData.PicCor = CoordinateType.Left;
                    maData.PicLoc = PicLocationType.MainChart;
                    ChangeIndicator(maData);
                }
                else
                {
                    // -1 means "not found". The search stops at the first entry named MA, so any
                    // further MA entries stay in Data.
                    int removeIndex = -1;
                    for (int i = 0; i < Data.Count; i++)
                    {
                        if (Data[i].IndicatorName == "MA")
                        {
                            removeIndex = i;
                            break;
                        }
                    }
                    if (removeIndex != -1)
                    {
                        RemoveIndicator(Data[removeIndex]);
                    }
                }
            }
        }

        /// <summary>
        /// Main makes the pane draw the stock name and keep main-chart indicators. Any other value
        /// makes DrawBackground convert axis values, and makes ChangeIndicator send main-chart
        /// indicators to the container's Main pane.
        /// </summary>
        private ChartType _chartType;		//Chart类型

        public ChartType chartType
        {
            get { return _chartType; }
            set { _chartType = value; }
        }
        /// <summary>
        /// Only CoordType.Normal lets DrawBackground draw the left Y axis.
        /// </summary>
        private CoordType _corType;			//坐标类型

        public CoordType CorType
        {
            get { return _corType; }
            set { _corType = value; }
        }
        /// <summary>
        /// Shared by DrawQuota and CreateDrawObj. It is replaced when an indicator's picture type
        /// is recognised; otherwise the previous object is reconfigured and reused.
        /// </summary>
        private DrawBase _drawObj;			//画图对象

        private DrawBase DrawObj
        {
            get { return _drawObj; }
            set { _drawObj = value; }
        }
        /// <summary>
        /// Upper bound of every value visible in the window, rebuilt by CalMaxAndMin on each
        /// background draw and passed to DrawCoordinateY.
        /// </summary>
        private float _allMaxQuota;			//所有指标的最大值

        public float AllMaxQuota
        {
            get { return _allMaxQuota; }
            set { _allMaxQuota = value; }
        }
        /// <summary>
        /// Lower bound. CalMaxAndMin starts it at -1 as an "unset" marker, and DrawBackground
        /// forces it to 0 for a VOL sub pane so the volume scale starts at zero.
        /// </summary>
        private float _allMinQuota;			//所有指标的最小值

        public float AllMinQuota
        {
            get { return _allMinQuota; }
            set { _allMinQuota = value; }
        }

        /// <summary>
        /// KData indexes of the lowest Low and the highest High in the visible window. They are
        /// written only while scanning a KLine indicator, so they keep their last values when no
        /// KLine indicator is present.
        /// </summary>
        public int MinPriceIndex = -1;
        public int MaxPriceIndex = -1;
        /// <summary>
        /// The pane role is fixed here; all other drawing and request state is read from the
        /// container when needed.
        /// </summary>
        public KLineQuoteChartBase(ChartType chartTypePara)
            : base()
        {
            chartType = chartTypePara;
        }
        /// <summary>
        /// 设置Chart框大小
        /// </summary>
        public override void SetChartRect()
        {
            // All three areas come from the same ClientRectangle. AdjustData must run after
            // DataArea is set because it divides DataArea.Width into bar slots.
            DataArea = AdjustDataRect(ClientRectangle);
            TitleArea = AdjustTitleRect(ClientRectangle);
            CoordYArea = AdjustCoordYRect(ClientRectangle);

            AdjustData();
        }
        /// <summary>
        /// 绘制背景
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            // Any exception while drawing is caught at the end and only its Source is logged, so
            // later drawing steps are skipped for that paint.
            try
            {
                //父节点太小或为空 或 无数据
                TinyKLineContainer chartContainer = (TinyKLineContainer)ParentControl;
                // A collapsed pane or a pane with no indicators paints nothing, not even the base
                // background. The cast above gives null only when ParentControl is null; a parent
                // of another type throws inside the try.
                if (chartContainer == null
                    || ClientRectangle.Width <= 0
                    || ClientRectangle.Height <= 0
                    || Data == null
                    || Data.Count == 0)
                {
                    return;
                }
                base.DrawBackground(graphics);
                //绘制头背景
                graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, TitleArea);

                // Indicators exist but no bars are loaded yet, so only the name and cycle are
                // drawn. Passing -1 tells DrawStockName to start at TitleArea.X.
                if (chartContainer.KData == null || chartContainer.KData.Count == 0)
                {
                    int name = -1;
                    DrawStockName(graphics, ref name);
                    return;
                }
                //计算最大最小值
                CalMaxAndMin();

                // Reset on every draw and set only for non-Main panes, then handed to
                // DrawCoordinateY. CalMaxAndMin has already run, so the bounds are current.
                NeedConvert = false;
                //绘制成交量坐标时需要转换
                if (Data != null && Data.Count > 0 && chartType != ChartType.Main)
                {
                    //绘制成交量图形
                    NeedConvert = true;
                    // Only the first indicator is checked. A VOL pane gets a zero floor whatever
                    // the smallest visible volume is.
                    if (Data[0].IndicatorName == "VOL")
                    {
                        AllMinQuota = 0;
                    }
                }

                //绘制指标标题（左边的前部）
                DrawQuoteTitle(graphics);
                //绘制左侧的坐标
                if (HasCoordinateY && CorType == CoordType.Normal && AllMaxQuota > 0)
                {
                    // The axis is skipped when the maximum is 0 or less. That includes the case
                    // where CalMaxAndMin found no values and the maximum stayed 0.
                    DrawCoordinateY(graphics, AllMaxQuota, AllMinQuota, NeedConvert);
                }

                //绘制指标图形
                DrawQuota(graphics);
            }
            catch (System.Exception e)
            {
                LogUtilities.LogMessage(e.Source);
            }
        }

        public override void DrawForeground(Graphics graphics)
        {
            // Lines from DrawLine are painted first, so anything the base class draws in the
            // foreground ends up on top of them.
            DrawLine(graphics);
            base.DrawForeground(graphics);
        }

        /// <summary>
        /// Chooses the request builder by the container's cycle and returns the packets to send; an
        /// empty list means nothing is requested.
        /// </summary>
        public override List<DataPacket> AddRequestPacket()
        {
            TinyKLineContainer chartContainer = (TinyKLineContainer)ParentControl;
            List<DataPacket> requestPacketList = new List<DataPacket>();

            if (ClientRectangle.Width <= 0
                   || chartContainer == null)
            {
                return requestPacketList;
            }

            // Day, week, month, season and year cycles size requests in bars. Every other cycle is
            // treated as intraday and sized in whole days of bars.
            if (chartContainer.KLineCycle == KLineCycle.CycleDay
                || chartContainer.KLineCycle == KLineCycle.CycleWeek
                || chartContainer.KLineCycle == KLineCycle.CycleMonth
                || chartContainer.KLineCycle == KLineCycle.CycleSeason
                || chartContainer.KLineCycle == KLineCycle.CycleYear)
            {
                requestPacketList = AddNormalRequestPacket();
            }
            else
            {
                requestPacketList = AddMinuteRequestPacket();
            }

            return requestPacketList;
        }

        #region 请求数据包
        /// <summary>
        /// 除日线外之外的数据数据包
        /// </summary>
        /// <returns></returns>
        private List<DataPacket> AddMinuteRequestPacket()
        {
            // Intraday path. It asks for enough older bars to fill the window, always adds a live
            // packet once data exists, and adds a back-fill request when the data center flag is
            // set. Request sizes are rounded to whole days of points.
            TinyKLineContainer chartContainer = (TinyKLineContainer)ParentControl;
            // Reset so that a call building no history request leaves Size at 0.
            Apply_Size.Size = 0;
            List<DataPacket> requestPacketList = new List<DataPacket>();

            // Each bar slot is 1.5 bar widths wide, minus one spare slot. For example, width 300
            // and BarWidth 4 give 300/6 = 50, so CurrentNumber is 49.
            chartContainer.CurrentNumber = Convert.ToInt32(DataArea.Width / (chartContainer.BarWidth * 1.5)) - 1;
            // A pane too narrow for one bar requests nothing and leaves MinReturnSize and the
            // flags as they were.
            if (chartContainer.CurrentNumber <= 0)
            {
                return requestPacketList;
            }
            // One day's worth of points for this code and cycle becomes the ApplySize of the live
            // packet built in GetNowDataPacket.
            chartContainer.MinReturnSize = TimeUtilities.GetMintKLinePointOneDay(Code, chartContainer.KLineCycle);
            chartContainer.FlagRequestHisData = false;

            // The same per-day point count is the rounding unit for the history sizes below.
            int extraOffset = TimeUtilities.GetMintKLinePointOneDay(Code, chartContainer.KLineCycle);

            if (chartContainer.KData != null && chartContainer.KData.Count > 0)
            {
                if (chartContainer.HasData)
                {
                    //数量不能满足,要往历史请求数据
                    if (chartContainer.CurrentNumber >= chartContainer.KData.Count && chartContainer.CurrentNumber + chartContainer.CurrentOffset >= chartContainer.KData.Count)
                    {
                        // Missing bars plus two, turned into days and rounded. For example,
                        // CurrentNumber 49, CurrentOffset 0, 20 loaded bars and 48 points a day:
                        // (49+0-20+2)/48 ≈ 0.65, plus 1.5 ≈ 2.15. That rounds to 2, so 96 bars are
                        // requested.
                        Apply_Size.Size = Convert.ToInt32((chartContainer.CurrentNumber + chartContainer.CurrentOffset - chartContainer.KData.Count + 2) / (extraOffset * 1.0f) + 1.5f) * extraOffset;
                        // Older bars must end the day before the first loaded bar, KData[0].
                        // CalculateDate moves back one calendar day.
                        int tempEndDate = chartContainer.KData.Count == 0 ? 0 : CalculateDate(Service.KlineAndTrendCommonTool.CombineKlineDataDate(chartContainer.KData[0]), -1);

                        ReqKLineDataRange tempRange = ReqKLineDataRange.SizeToEndDate;
                        // An end date of 0 switches the request to "size up to now" instead of
                        // "size up to an end date".
                        if (tempEndDate == 0)
                        {
                            tempRange = ReqKLineDataRange.SizeToNow;
                        }
                        // This path passes KLineCycle, while the daily path passes RequestCycle. A
                        // null packet is not added, but the flags below are still set.
                        DataPacket his_oriPacket = GetHisDataPacket(Apply_Size.Size, tempRange, tempEndDate, 0, chartContainer.KLineCycle);
                        if (his_oriPacket != null)
                        {
                            Apply_Size.ID = his_oriPacket.MsgId;
                            requestPacketList.Add(his_oriPacket);
                        }

                        // FlagRequestHisData tells the container that older history has been
                        // requested on this pass.
                        chartContainer.FlagSetBarWidth = false;
                        chartContainer.FlagRequestHisData = true;
                    }

                    //实时数据包
                    DataPacket now_packet = GetNowDataPacket();
                    // The live packet is added whenever bars exist and HasData is set, whether or
                    // not history was requested.
                    if (now_packet != null)
                    {
                        requestPacketList.Add(now_packet);
                    }
                    // The back-fill flag is kept per code and cycle in the data center and is
                    // cleared only once a start date is found.
                    bool flagKlineReqBack = Dc.GetKLineReqBackFlag(Code, chartContainer.KLineCycle);
                    if (flagKlineReqBack)
                    {
                        //补充今天的数据
                        int beginYYYYMMDD = 0;
                        // Walks from the newest bar to the oldest and overwrites on every bar
                        // whose date differs from the trade date. The value kept is the date of
                        // the lowest-index such bar. It stays 0 when all bars are dated on the
                        // trade date, and then nothing is sent and the flag stays set.
                        for (int i = chartContainer.KData.Count - 1; i >= 0; i--)
                        {
                            if (Service.KlineAndTrendCommonTool.CombineKlineDataDate(chartContainer.KData[i]) != Dc.GetTradeDate(Code))
                            {
                                beginYYYYMMDD = Service.KlineAndTrendCommonTool.CombineKlineDataDate(chartContainer.KData[i]);
                            }
                        }
                        if (beginYYYYMMDD != 0)
                        {
                            // An offset of 0 only passes the date through DateTime. The result
                            // goes in as the start date with StartDateToNow and no end date.
                            int endYYYYMMDD = CalculateDate(beginYYYYMMDD, 0);
                            DataPacket his_dataPacket = this.GetHisDataPacket(Apply_Size.Size, ReqKLineDataRange.StartDateToNow, 0, endYYYYMMDD, chartContainer.KLineCycle);
                            if (his_dataPacket != null)
                            {
                                if (endYYYYMMDD != 0)
                                {
                                    requestPacketList.Add(his_dataPacket);
                                }
                            }
                            // Clearing the flag stops the next request pass from repeating this
                            // back-fill.
                            Dc.SetKLineReqBackFlag(Code, chartContainer.KLineCycle, false);
                            chartContainer.FlagSetBarWidth = false;
                        }
                    }
                }
            }
            else
            {
                // Nothing is loaded yet, so the first request sizes from the window alone.
                if (chartContainer.HasData)
                {
                    // For example, CurrentNumber 49 with 48 points a day: 50/48 ≈ 1.04, plus 1.5 ≈
                    // 2.54. That rounds to 3, so 144 bars are requested.
                    Apply_Size.Size = Convert.ToInt32((chartContainer.CurrentNumber + 1) / (extraOffset * 1.0f) + 1.5f) * extraOffset;

                    DataPacket his_dataPacket = this.GetHisDataPacket(Apply_Size.Size, ReqKLineDataRange.SizeToNow, 0, 0, chartContainer.KLineCycle);
                    if (his_dataPacket != null)
                    {
                        Apply_Size.ID = his_dataPacket.MsgId;
                        requestPacketList.Add(his_dataPacket);
                        chartContainer.FlagSetBarWidth = false;
                    }

                    //实时数据包
                    DataPacket now_packet = GetNowDataPacket();
                    if (now_packet != null)
                    {
                        requestPacketList.Add(now_packet);
                    }
                    // The back-fill flag is cleared here although this branch builds no back-fill
                    // packet.
                    Dc.SetKLineReqBackFlag(Code, chartContainer.KLineCycle, false);
                }
            }

            return requestPacketList;
        }

        /// <summary>
        /// 添加请求普通K线数据包
        /// </summary>
        /// <returns></returns>
        private List<DataPacket> AddNormalRequestPacket()
        {
            // Daily-and-longer path: the same window check as the intraday path, but sized in
            // bars, with no live packet and the history size doubled when sent.
            TinyKLineContainer chartContainer = (TinyKLineContainer)ParentControl;
            Apply_Size.Size = 0;
            List<DataPacket> requestPacketList = new List<DataPacket>();

            // Same slot formula as the intraday path. For example, width 300 and BarWidth 4 give
            // 49.
            chartContainer.CurrentNumber = Convert.ToInt32(DataArea.Width / (chartContainer.BarWidth * 1.5)) - 1;
            if (chartContainer.CurrentNumber <= 0)
            {
                return requestPacketList;
            }
            // One point is enough as the return size for daily and longer cycles.
            chartContainer.MinReturnSize = 1;
            chartContainer.FlagRequestHisData = false;

            if (chartContainer.KData != null && chartContainer.KData.Count > 0)
            {
                if (chartContainer.HasData)
                {
                    //数量不能满足,要往历史请求数据
                    if (chartContainer.CurrentNumber >= chartContainer.KData.Count && chartContainer.CurrentNumber + chartContainer.CurrentOffset >= chartContainer.KData.Count)
                    {
                        // For example, CurrentNumber 49, offset 0 and 20 loaded bars give 31. The
                        // packet asks for 62 because of the doubling below, and Apply_Size keeps
                        // 31.
                        Apply_Size.Size = chartContainer.CurrentNumber + chartContainer.CurrentOffset - chartContainer.KData.Count + 2;
                        int tempEndDate = chartContainer.KData.Count == 0 ? 0 : CalculateDate(Service.KlineAndTrendCommonTool.CombineKlineDataDate(chartContainer.KData[0]), -1);

                        ReqKLineDataRange tempRange = ReqKLineDataRange.SizeToEndDate;
                        if (tempEndDate == 0)
                        {
                            tempRange = ReqKLineDataRange.SizeToNow;
                        }
                        // Uses the container's RequestCycle, while the back-fill flag stays keyed
                        // by KLineCycle. Year and season cycles are overridden to 400 bars inside
                        // GetHisDataPacket.
                        DataPacket his_oriPacket = GetHisDataPacket(Apply_Size.Size * 2, tempRange, tempEndDate, 0, chartContainer.RequestCycle);
                        if (his_oriPacket != null)
                        {
                            Apply_Size.ID = his_oriPacket.MsgId;
                            requestPacketList.Add(his_oriPacket);
                        }

                        chartContainer.FlagRequestHisData = true;
                    }

                    bool flagKlineReqBack = Dc.GetKLineReqBackFlag(Code, chartContainer.KLineCycle);
                    if (flagKlineReqBack)
                    {
                        //补充今天的数据
                        int beginYYYYMMDD = 0;
                        for (int i = chartContainer.KData.Count - 1; i >= 0; i--)
                        {
                            if (Service.KlineAndTrendCommonTool.CombineKlineDataDate(chartContainer.KData[i]) != Dc.GetTradeDate(Code))
                            {
                                beginYYYYMMDD = Service.KlineAndTrendCommonTool.CombineKlineDataDate(chartContainer.KData[i]);
                            }
                        }
                        if (beginYYYYMMDD != 0)
                        {
                            int endYYYYMMDD = CalculateDate(beginYYYYMMDD, 0);
                            DataPacket his_dataPacket = this.GetHisDataPacket(Apply_Size.Size, ReqKLineDataRange.StartDateToNow, 0, endYYYYMMDD, chartContainer.RequestCycle);
                            if (his_dataPacket != null)
                            {
                                if (endYYYYMMDD != 0)
                                {
                                    requestPacketList.Add(his_dataPacket);
                                }
                            }
                            Dc.SetKLineReqBackFlag(Code, chartContainer.KLineCycle, false);
                        }
                    }
                }
            }
            else
            {
                // Unlike the intraday path, an initial request also needs a non-zero Code.
                if (chartContainer.HasData && Code != 0)
                {
                    // For example, CurrentNumber 49 gives Size 50 and a request for 100 bars.
                    Apply_Size.Size = chartContainer.CurrentNumber + 1;

                    DataPacket his_dataPacket = this.GetHisDataPacket(Apply_Size.Size * 2, ReqKLineDataRange.SizeToNow, 0, 0, chartContainer.RequestCycle);
                    if (his_dataPacket != null)
                    {
                        Apply_Size.ID = his_dataPacket.MsgId;
                        requestPacketList.Add(his_dataPacket);
                    }
                    Dc.SetKLineReqBackFlag(Code, chartContainer.KLineCycle, false);
                }
            }
            // FlagSetBarWidth is cleared only when at least one packet was built.
            if (requestPacketList.Count > 0)
            {
                chartContainer.FlagSetBarWidth = false;
            }
            return requestPacketList;
        }

        /// <summary>
        /// Same flow and sizes as AddNormalRequestPacket, but always builds
        /// ReqFundKLineAfterDivideDataPacket directly instead of choosing a type through
        /// RequestTypes.
        /// </summary>
        public List<DataPacket> AddFundAfterDivideRequestPacket()
        {
            TinyKLineContainer chartContainer = (TinyKLineContainer)ParentControl;
            Apply_Size.Size = 0;
            List<DataPacket> requestPacketList = new List<DataPacket>();

            chartContainer.CurrentNumber = Convert.ToInt32(DataArea.Width / (chartContainer.BarWidth * 1.5)) - 1;
            if (chartContainer.CurrentNumber <= 0)
            {
                return requestPacketList;
            }
            chartContainer.MinReturnSize = 1;
            chartContainer.FlagRequestHisData = false;

            if (chartContainer.KData != null && chartContainer.KData.Count > 0)
            {
                if (chartContainer.HasData)
                {
                    //数量不能满足,要往历史请求数据
                    if (chartContainer.CurrentNumber >= chartContainer.KData.Count && chartContainer.CurrentNumber + chartContainer.CurrentOffset >= chartContainer.KData.Count)
                    {
                        Apply_Size.Size = chartContainer.CurrentNumber + chartContainer.CurrentOffset - chartContainer.KData.Count + 2;
                        int tempEndDate = chartContainer.KData.Count == 0 ? 0 : CalculateDate(Service.KlineAndTrendCommonTool.CombineKlineDataDate(chartContainer.KData[0]), -1);

                        ReqKLineDataRange tempRange = ReqKLineDataRange.SizeToEndDate;
                        if (tempEndDate == 0)
                        {
                            tempRange = ReqKLineDataRange.SizeToNow;
                        }

                        ReqFundKLineAfterDivideDataPacket packet = new ReqFundKLineAfterDivideDataPacket();
                        packet.Code = Code;
                        packet.Cycle = chartContainer.RequestCycle;
                        packet.ApplySize = Apply_Size.Size * 2;
                        packet.DataRange = tempRange;
                        packet.EndDate = tempEndDate;

                        // Year and season history requests are fixed at 400 bars. The initial
                        // request in the no-data branch below has no such override.
                        if (chartContainer.KLineCycle == KLineCycle.CycleYear || chartContainer.KLineCycle == KLineCycle.CycleSeason)
                            packet.ApplySize = 400;

                        Apply_Size.ID = packet.MsgId;
                        requestPacketList.Add(packet);

                        chartContainer.FlagRequestHisData = true;
                    }

                    bool flagKlineReqBack = Dc.GetKLineReqBackFlag(Code, chartContainer.KLineCycle);
                    if (flagKlineReqBack)
                    {
                        //补充今天的数据
                        int beginYYYYMMDD = 0;
                        for (int i = chartContainer.KData.Count - 1; i >= 0; i--)
                        {
                            if (Service.KlineAndTrendCommonTool.CombineKlineDataDate(chartContainer.KData[i]) != Dc.GetTradeDate(Code))
                            {
                                beginYYYYMMDD = Service.KlineAndTrendCommonTool.CombineKlineDataDate(chartContainer.KData[i]);
                            }
                        }

                        if (beginYYYYMMDD != 0)
                        {
                            int endYYYYMMDD = CalculateDate(beginYYYYMMDD, 0);

                            // The back-fill packet sets StartDate and the range but leaves
                            // ApplySize and EndDate unassigned.
                            ReqFundKLineAfterDivideDataPacket packet = new ReqFundKLineAfterDivideDataPacket();
                            packet.Code = Code;
                            packet.Cycle = chartContainer.RequestCycle;
                            packet.DataRange = ReqKLineDataRange.StartDateToNow;
                            packet.StartDate = endYYYYMMDD;

                            if (endYYYYMMDD != 0)
                            {
                                requestPacketList.Add(packet);
                            }

                            Dc.SetKLineReqBackFlag(Code, chartContainer.KLineCycle, false);
                        }
                    }
                }
            }
            else
            {
                if (chartContainer.HasData && Code != 0)
                {
                    Apply_Size.Size = chartContainer.CurrentNumber + 1;

                    ReqFundKLineAfterDivideDataPacket packet = new ReqFundKLineAfterDivideDataPacket();
                    packet.Code = Code;
                    packet.Cycle = chartContainer.RequestCycle;
                    packet.ApplySize = Apply_Size.Size * 2;
                    packet.DataRange = ReqKLineDataRange.SizeToNow;
                    packet.EndDate = 0;

                    Apply_Size.ID = packet.MsgId;
                    requestPacketList.Add(packet);

                    Dc.SetKLineReqBackFlag(Code, chartContainer.KLineCycle, false);
                }
            }
            if (requestPacketList.Count > 0)
            {
                chartContainer.FlagSetBarWidth = false;
            }
            return requestPacketList;
        }

        /// <summary>
        /// 得到历史数据包
        /// </summary>
        /// <param name="tempApplySize"></param>
        /// <param name="tempRange"></param>
        /// <param name="tempEndDate"></param>
        /// <param name="tempStartDate"></param>
        /// <param name="requestCycle"></param>
        /// <returns></returns>
        public DataPacket GetHisDataPacket(int tempApplySize, ReqKLineDataRange tempRange, int tempEndDate, int tempStartDate, KLineCycle requestCycle)
        {
            // Builds a history packet whose type comes from slot 4 of the container's
            // RequestTypes, filling code, cycle, size, range and both dates from the arguments.
            TinyKLineContainer chartContainer = (TinyKLineContainer)ParentControl;
            DataPacket his_dataPacket = null;
            if (chartContainer.RequestTypes[4] == typeof(ReqHisKLineOrgDataPacket))
            {
                his_dataPacket = new ReqHisKLineOrgDataPacket();
                (his_dataPacket as ReqHisKLineOrgDataPacket).Code = Code;
                (his_dataPacket as ReqHisKLineOrgDataPacket).Cycle = requestCycle;
                (his_dataPacket as ReqHisKLineOrgDataPacket).ApplySize = tempApplySize;
                (his_dataPacket as ReqHisKLineOrgDataPacket).DataRange = tempRange;
                (his_dataPacket as ReqHisKLineOrgDataPacket).EndDate = tempEndDate;
                (his_dataPacket as ReqHisKLineOrgDataPacket).StartDate = tempStartDate;
                // The 400-bar override checks the container's KLineCycle, not the requestCycle
                // argument.
                if (chartContainer.KLineCycle == KLineCycle.CycleYear || chartContainer.KLineCycle == KLineCycle.CycleSeason)
                    ((ReqHisKLineOrgDataPacket)his_dataPacket).ApplySize = 400;
            }
            else if (chartContainer.RequestTypes[4] == typeof(ReqHisKLineDataPacket))
            {
                his_dataPacket = new ReqHisKLineDataPacket();
                (his_dataPacket as ReqHisKLineDataPacket).Code = Code;
                (his_dataPacket as ReqHisKLineDataPacket).Cycle = requestCycle;
                (his_dataPacket as ReqHisKLineDataPacket).ApplySize = tempApplySize;
                (his_dataPacket as ReqHisKLineDataPacket).DataRange = tempRange;
                (his_dataPacket as ReqHisKLineDataPacket).EndDate = tempEndDate;
                (his_dataPacket as ReqHisKLineDataPacket).StartDate = tempStartDate;
                if (chartContainer.KLineCycle == KLineCycle.CycleYear || chartContainer.KLineCycle == KLineCycle.CycleSeason)
                    ((ReqHisKLineDataPacket)his_dataPacket).ApplySize = 400;
            }
            // Null when RequestTypes[4] is neither supported type; every caller checks for null
            // before adding.
            return his_dataPacket;
        }

        /// <summary>
        /// 得到实时数据包
        /// </summary>
        /// <returns></returns>
        private DataPacket GetNowDataPacket()
        {
            // Builds the live packet whose type comes from slot 6 of RequestTypes, asking for
            // MinReturnSize points up to now.
            TinyKLineContainer container = (TinyKLineContainer)ParentControl;
            DataPacket nowDataPacket = null;
            // The Org variant is built for any cycle.
            if (container.RequestTypes[6] == typeof(ReqMintKLineOrgDataPacket))
            {
                nowDataPacket = new ReqMintKLineOrgDataPacket();
                (nowDataPacket as ReqMintKLineOrgDataPacket).Code = Code;
                (nowDataPacket as ReqMintKLineOrgDataPacket).Cycle = container.RequestCycle;
                (nowDataPacket as ReqMintKLineOrgDataPacket).ApplySize = container.MinReturnSize;
                (nowDataPacket as ReqMintKLineOrgDataPacket).DataRange = ReqKLineDataRange.SizeToNow;
            }
            else if (container.RequestTypes[6] == typeof(ReqMinKLineDataPacket))
            {
                // Relies on KLineCycle ordering: values below CycleDay are the intraday cycles.
                // For daily and longer cycles this returns null.
                if (container.RequestCycle < KLineCycle.CycleDay)
                {
                    nowDataPacket = new ReqMinKLineDataPacket();
                    (nowDataPacket as ReqMinKLineDataPacket).Code = Code;
                    (nowDataPacket as ReqMinKLineDataPacket).Cycle = container.RequestCycle;
                    (nowDataPacket as ReqMinKLineDataPacket).ApplySize = container.MinReturnSize;
                    (nowDataPacket as ReqMinKLineDataPacket).DataRange = ReqKLineDataRange.SizeToNow;
                }
            }
            else if (container.RequestTypes[6] == typeof(ReqMintKLineOrgLowDataPacket))
            {
                if (container.RequestCycle < KLineCycle.CycleDay)
                {
                    nowDataPacket = new ReqMintKLineOrgLowDataPacket();
                    (nowDataPacket as ReqMintKLineOrgLowDataPacket).Code = Code;
                    (nowDataPacket as ReqMintKLineOrgLowDataPacket).Cycle = container.RequestCycle;
                    (nowDataPacket as ReqMintKLineOrgLowDataPacket).ApplySize = container.MinReturnSize;
                    (nowDataPacket as ReqMintKLineOrgLowDataPacket).DataRange = ReqKLineDataRange.SizeToNow;
                }
            }
            return nowDataPacket;
        }
        #endregion

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Dispose()
        {
            // Drops the indicator list before the base class disposes, so a later draw on this
            // pane returns at the Data null check.
            Data = null;
            base.Dispose();
        }

        /// <summary>
        /// 绘制指标Title
        /// </summary>
        private void DrawQuoteTitle(Graphics graphics)
        {
            // The X position is passed by reference through each title drawer, so each one starts
            // where the previous one ended. Non-Main panes draw no title here.
            int tempPositionX = TitleArea.X;
            if (chartType == ChartType.Main)
            {
                DrawStockName(graphics, ref tempPositionX);
                if ((ParentControl as TinyKLineContainer) != null)
                {
                    // HideLastData adds the last close, its change and the total volume after the
                    // name.
                    if ((ParentControl as TinyKLineContainer).HideLastData)
                    {
                        DrawSmallKLineDataValue(graphics, ref tempPositionX);
                    }
                }
            }
        }

        /// <summary>
        /// 绘制指标
        /// </summary>
        /// <param name="graphics">Graphics对象</param>
        private void DrawQuota(Graphics graphics)
        {
            // The KLine indicator first gets a candle, closing or American-line drawer chosen by
            // MainPicType. Then every series of every indicator is drawn through CreateDrawObj.
            for (int i = 0; i < Data.Count; i++)
            {
                if (Data[i].IndicatorName == "KLine")
                {
                    var chart = (TinyKLineContainer)ParentControl;
                    if (chart != null)
                    {
                        if (chart.MainPicType == MainChartType.LineCandle)
                        {
                            _drawObj = new DrawCandleLine();
                            ((DrawCandleLine)_drawObj).IndicatorData = Data[i];
                        }
                        else if (chart.MainPicType == MainChartType.LineClosing)
                        {
                            _drawObj = new DrawClosingLine();
                            ((DrawClosingLine)_drawObj).IndicatorData = Data[i];
                        }
                        else if (chart.MainPicType == MainChartType.LineUSA)
                        {
                            _drawObj = new DrawAmericanLine();
                            ((DrawAmericanLine)_drawObj).IndicatorData = Data[i];
                        }
                    }
                    // When MainPicType is none of the three types, _drawObj still holds whatever
                    // object it held before this step.
                    _drawObj.ParentControl = this;
                    _drawObj.ClientRectangle = ClientRectangle;
                    // The indicator's region is emptied before the price drawer runs on the
                    // current window.
                    Data[i].IndicatorRegion.MakeEmpty();
                    _drawObj.DrawQuote(graphics);
                    // The price drawer is disposed after each use; the next redraw creates a new
                    // one.
                    _drawObj.Dispose();
                }
                // Every series of every indicator, the KLine one included, gets its own
                // CreateDrawObj call and its own draw.
                for (int j = 0; j < Data[i].QuoteData.Count; j++)
                {
                    //对象类型改变则重建一个对象
                    CreateDrawObj(Data[i].QuoteData[j]);

                    //绘制指标
                    DrawObj.DrawQuote(graphics);
                }
            }
        }

        /// <summary>
        /// 计算日期
        /// </summary>
        /// <param name="date">原始日期</param>
        /// <param name="addNum">增加的天数</param>
        private int CalculateDate(int date, int addNum)
        {
            // Splits a YYYYMMDD integer with /10000, %10000/100 and %100, and lets
            // DateTime.AddDays carry across month and year ends. The result is packed back the
            // same way. A value that is not a real date makes the DateTime constructor throw
            // ArgumentOutOfRangeException.
            DateTime dt = new DateTime(date / 10000, date % 10000 / 100, date % 10000 % 100);
            DateTime newDt = dt.AddDays(addNum);
            return newDt.Year * 10000 + newDt.Month * 100 + newDt.Day;
        }

        public void RequestExistingData()
        {
            // Fits the window to bars already in KData without requesting more, shrinking the
            // offset or widening bars when fewer bars exist than the window can hold.
            TinyKLineContainer parentCon = (TinyKLineContainer)ParentControl;
            if (parentCon.CurrentOffset > 0)
            {
                parentCon.CurrentNumber = Convert.ToInt32(DataArea.Width / (parentCon.BarWidth * 1.5)) - 1;
                // The offset is the number of bars to the right of the window. For example, 100
                // bars, CurrentIndex 30 and CurrentNumber 49 give an offset of 21.
                parentCon.CurrentOffset = parentCon.KData.Count - parentCon.CurrentIndex - parentCon.CurrentNumber;
                // A negative offset means the window reaches past the last bar, so all bars are
                // shown. For example, width 300 and 40 bars give 300/(1.5·41+1.25) ≈ 4.78.
                if (parentCon.CurrentOffset < 0)
                {
                    parentCon.CurrentOffset = 0;

                    parentCon.CurrentNumber = parentCon.KData.Count;
                    parentCon.BarWidth = DataArea.Width / (1.5f * (parentCon.CurrentNumber + 1) + 1.25f);
                    if (parentCon.BarWidth > parentCon.MaxBarWidth)
                    {
                        parentCon.BarWidth = parentCon.MaxBarWidth;
                    }
                }
            }
            // Also reached with a zero offset. For example, 40 bars and width 300 give
            // 300/(41·1.5) ≈ 4.88, capped by MaxBarWidth.
            if (parentCon.CurrentNumber >= parentCon.KData.Count)
            {
                parentCon.CurrentNumber = parentCon.KData.Count;
                parentCon.BarWidth = DataArea.Width / ((parentCon.CurrentNumber + 1) * 1.5f);
                if (parentCon.BarWidth > parentCon.MaxBarWidth)
                {
                    parentCon.BarWidth = parentCon.MaxBarWidth;
                }
            }
        }

        /// <summary>
        /// 调整数据
        /// </summary>
        private void AdjustData()
        {
            // Inverse of the CurrentNumber formula used by the request builders. For example,
            // width 300 and CurrentNumber 49 give 300/(50·1.5) = 4.
            var chart = (TinyKLineContainer)ParentControl;
            // With CurrentNumber 0 the width is left unchanged. A CurrentNumber of -1 gives a zero
            // divisor and float infinity, which the cap below turns into MaxBarWidth.
            if ((ClientRectangle.Width <= 0) || (chart.CurrentNumber == 0))
            {
                return;
            }

            chart.BarWidth = DataArea.Width / ((chart.CurrentNumber + 1) * 1.5f);
            if (chart.BarWidth > chart.MaxBarWidth)
            {
                chart.BarWidth = chart.MaxBarWidth;
            }
        }

        /// <summary>
        /// 计算当前绘制的指标的最大值和最小值
        /// </summary>
        private void CalMaxAndMin()
        {
            // Max starts at 0 and min at -1, which means "unset". Both are compared against every
            // visible value below.
            AllMaxQuota = 0;
            AllMinQuota = -1;
            TinyKLineContainer chartContainer = (TinyKLineContainer)ParentControl;
            // A negative CurrentIndex leaves max 0 and min -1, so DrawBackground skips the Y axis.
            if (chartContainer.CurrentIndex < 0)
            {
                return;
            }

            int quotaCount = Data.Count;
            for (int i = 0; i < quotaCount; ++i)
            {
                //主指标线的最大最小值
                int count = Data[i].QuoteData.Count;
                for (int j = 0; j < count; ++j)
                {
                    // Scans the window [CurrentIndex, CurrentIndex+CurrentNumber). Indexes beyond
                    // a series' length and infinite values are skipped.
                    for (int indexOfData = chartContainer.CurrentIndex; indexOfData < chartContainer.CurrentIndex + chartContainer.CurrentNumber; ++indexOfData)
                    {
                        if (Data[i].QuoteData.Count > 0 && indexOfData < Data[i].QuoteData[j].QuoteDataList.Count && !float.IsInfinity(Data[i].QuoteData[j].QuoteDataList[indexOfData]))
                        {
                            // Negative MA values are left out of the range.
                            if (Data[i].IndicatorName == "MA" && Data[i].QuoteData[j].QuoteDataList[indexOfData] < 0)
                            {
                                continue;
                            }
                            // Equals(-1) detects the unset marker, so the first accepted value
                            // always becomes the minimum.
                            if (Data[i].QuoteData[j].QuoteDataList[indexOfData] < AllMinQuota || AllMinQuota.Equals(-1))
                            {
                                AllMinQuota = Data[i].QuoteData[j].QuoteDataList[indexOfData];
                            }
                            if (Data[i].QuoteData[j].QuoteDataList[indexOfData] > AllMaxQuota)
                            {
                                AllMaxQuota = Data[i].QuoteData[j].QuoteDataList[indexOfData];
                            }
                        }
                    }
                }

                //指标的最大值和最小值
                if (Data[i].IndicatorName == "VOL")
                {
                    // Converts the running bounds, including values from indicators earlier in
                    // Data, into hand units for this market and cycle. The casts to long drop
                    // fractions.
                    AllMinQuota = DrawTools.ConvertVolForKlineHand((long)AllMinQuota, Market, chartContainer.KLineCycle);
                    AllMaxQuota = DrawTools.ConvertVolForKlineHand((long)AllMaxQuota, Market, chartContainer.KLineCycle);
                }

                // The price pane uses bar High and Low from KData rather than series values, and
                // records where the extremes sit.
                if (Data[i].IndicatorName == "KLine")
                {
                    //K线的最大值和最小值
                    for (int indexOfData = chartContainer.CurrentIndex; indexOfData < chartContainer.CurrentIndex + chartContainer.CurrentNumber; indexOfData++)
                    {
                        if (indexOfData >= 0 && chartContainer.KData.Count > indexOfData)
                        {
                            float tempHighPrice = chartContainer.KData[indexOfData].High;
                            float tempLowPrice = chartContainer.KData[indexOfData].Low;
                            if (tempLowPrice < AllMinQuota || AllMinQuota.Equals(-1))
                            {
                                AllMinQuota = tempLowPrice;
                                MinPriceIndex = indexOfData;
                            }
                            if (tempHighPrice > AllMaxQuota)
                            {
                                AllMaxQuota = tempHighPrice;
                                MaxPriceIndex = indexOfData;
                            }
                        }
                    }
                }
            }
            // Equal bounds are spread by 1% so the axis has a non-zero span. For example, both at
            // 10 become 10.1 and 9.9. Both at 0 stay 0.
            if (AllMaxQuota.Equals(AllMinQuota))
            {
                AllMaxQuota *= 1.01f;
                AllMinQuota *= 0.99f;
            }
        }

        /// <summary>
        /// 根据当前指标数据生成相应类型的DrawObject
        /// </summary>
        /// <param name="dataStru">指标数据</param>
        private void CreateDrawObj(QuoteDataStru dataStru)
        {
            // Overlay, histogram and stick series share the trend-line drawer, and VOL series get
            // the volume drawer. Any other type reuses the previous DrawObj with the new type and
            // data.
            switch (dataStru.QuotePicType)
            {
                case PicType.OverlayLine:
                case PicType.HistogramLine:
                case PicType.StickLine:
                    DrawObj = new DrawTrendLine();
                    break;
                case PicType.VOL:
                    DrawObj = new DrawVolumeLine();
                    break;
                default:
                    break;
            }
            DrawObj.PType = dataStru.QuotePicType;
            DrawObj.DrawData = dataStru;
            DrawObj.ParentControl = this;
            DrawObj.ClientRectangle = ClientRectangle;
        }

        #region 绘制行情框的标题
        /// <summary>
        /// 绘制动态的股票名（用于K线图显示和分时图）
        /// </summary>
        private void DrawStockName(Graphics graph, ref int positionX)
        {
            // Draws the security name, then a bracket with the cycle and the price-adjustment
            // mode, and moves positionX past each piece.
            TinyKLineContainer container = (TinyKLineContainer)ParentControl;
            // Quote panes, a zero Code or a missing container draw nothing, and positionX is left
            // unchanged.
            if (chartType == ChartType.Quote || Code == 0 || container == null)
            {
                return;
            }

            // -1 is the marker callers pass when no position has been chosen yet.
            if (positionX == -1)
            {
                positionX = TitleArea.X;
            }

            string stockName = "";
            stockName = Dc.GetFieldDataString(Code, FieldIndex.CODE_NAME);

            graph.DrawString(stockName, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorCode_Name, new Point(positionX, TitleArea.Y));
            // Advancing by the measured width lets the next drawer continue right after the name.
            positionX = positionX + (int)graph.MeasureString(stockName, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;

            // An unrecognised cycle gives an empty label, so no bracket is drawn.
            if (GetCycle() == string.Empty)
            {
                return;
            }
            StringBuilder tempString = new StringBuilder();
            tempString.Append("(" + GetCycle());
            // Markets with adjustment show the mode, for example "(日线,前复权)". Other markets show
            // only the cycle, as "(日线)".
            if (SecurityAttribute.HasDivideRightTypeList.Contains(Market))
            {
                if (((TinyKLineContainer)ParentControl).DivideType == IsDivideRightType.Backward)
                {
                    tempString.Append(",后复权)");
                }
                else if (((TinyKLineContainer)ParentControl).DivideType == IsDivideRightType.Forward && !SecurityAttribute.FundFinancingTypeList.Contains(Market))
                {
                    // Markets in FundFinancingTypeList never show forward adjustment; with that
                    // setting they fall through to 不复权.
                    tempString.Append(",前复权)");
                }
                else
                {
                    tempString.Append(",不复权)");
                }
            }
            else
            {
                tempString.Append(")");
            }

            graph.DrawString(tempString.ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, new Point(positionX, TitleArea.Y));
            // positionX ends after the bracket so the caller can keep drawing to its right.
            positionX = positionX + (int)graph.MeasureString(tempString.ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
        }

        /// <summary>
        /// 绘制动态的K线信息（用于紧凑型图表）
        /// </summary>
        private void DrawSmallKLineDataValue(Graphics Graph, ref int positionX)
        {
            // Draws the last bar's close and change, then the day's total volume right-aligned in
            // the data area. Each piece is skipped when it would not fit.
            TinyKLineContainer chartContainer = (TinyKLineContainer)ParentControl;
            if (chartContainer == null || chartContainer.KData == null || chartContainer.KData.Count == 0)
            {
                return;
            }
            //显示K线收盘价
            positionX = positionX + 5;
            float closePrice = chartContainer.KData[chartContainer.KData.Count - 1].Close;

            float prevClosePrice = 0;
            if (chartContainer.KData.Count != 1)
            {
                prevClosePrice = chartContainer.KData[chartContainer.KData.Count - 2].Close;
            }
            else
            {
                // With a single bar the change is measured against that bar's own open.
                prevClosePrice = chartContainer.KData[chartContainer.KData.Count - 1].Open;
            }
            float persent = 0f;
            // For example, close 10.5 and previous 10 give 5, shown as "5.00%". A zero on either
            // side leaves it at 0.
            if (!closePrice.Equals(0) && !prevClosePrice.Equals(0))
            {
                persent = ((closePrice - prevClosePrice) * 100) / prevClosePrice;
            }

            SolidBrush brush;
            // Positive, negative and zero changes use the up, down and unchanged brushes; the same
            // brush colours both price and change.
            if (persent > 0)
            {
                brush = QuoteDrawService.BrushColorUp;
            }
            else if (persent < 0)
            {
                brush = QuoteDrawService.BrushColorDown;
            }
            else
            {
                brush = QuoteDrawService.BrushColorSame;
            }
            string price = closePrice.ToString("F2");
            Graph.DrawString(price, QuoteFontManager.CurrentQuoteFont.FontArial9, brush, new Point(positionX, TitleArea.Y));
            positionX = positionX + (5 + Convert.ToInt32(Graph.MeasureString(price, QuoteFontManager.CurrentQuoteFont.FontArial9).Width));



            //显示本k线的涨跌幅
            string currentPersent = persent.ToString("F2") + "%";
            if (!float.IsInfinity(persent))
            {
                // The change is drawn only if it ends before the right edge of the data area.
                if (positionX + Convert.ToInt32(Graph.MeasureString(currentPersent, QuoteFontManager.CurrentQuoteFont.FontArial9).Width) < DataArea.X + DataArea.Width)
                {
                    Graph.DrawString(currentPersent, QuoteFontManager.CurrentQuoteFont.FontArial9, brush, new Point(positionX, TitleArea.Y));
                    positionX = positionX + Convert.ToInt32(Graph.MeasureString(currentPersent, QuoteFontManager.CurrentQuoteFont.FontArial9).Width);
                }
            }

            //显示成交量
            long FieldTotalCount = Dc.GetFieldDataInt64(Code, FieldIndex.TOTALCOUNT);
            // A zero total volume draws nothing more.
            if (FieldTotalCount == 0)
            {
                return;
            }
            long FieldTotalCountEvent = DrawTools.ConvertVolForDetailHand(FieldTotalCount, Market);
            int spanVolume = Convert.ToInt32(Graph.MeasureString(NumberConvert(FieldTotalCountEvent, true), QuoteFontManager.CurrentQuoteFont.FontArial9).Width);
            // Right-aligned 5 pixels from the data area's right edge. For example, X 0, width 300
            // and a text width of 40 place it at 255.
            int drawVolume = DataArea.X + DataArea.Width - spanVolume - 5;
            // Skipped when it would overlap text already drawn; the background fill clears the
            // spot first.
            if (positionX <= drawVolume)
            {
                Graph.FillRectangle(QuoteDrawService.BrushColorBackGround, drawVolume, TitleArea.Y, spanVolume + 5, TitleArea.Height - 2);
                Graph.DrawString(NumberConvert(FieldTotalCountEvent, true), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorVolumn, new Point(drawVolume, TitleArea.Y));
            }
        }

        /// <summary>
        /// Maps the container's cycle to its Chinese label; any other cycle returns an empty
        /// string.
        /// </summary>
        private string GetCycle()
        {
            string regionStr = "";
            switch (((TinyKLineContainer)ParentControl).KLineCycle)
            {
                case KLineCycle.CycleMint1:    //1分钟线
                    regionStr = "1分钟线";
                    break;
                case KLineCycle.CycleMint5:   //5分钟线
                    regionStr = "5分钟线";
                    break;
                case KLineCycle.CycleMint15:    //15分钟线
                    regionStr = "15分钟线";
                    break;
                case KLineCycle.CycleMint30:    //30分钟线
                    regionStr = "30分钟线";
                    break;
                case KLineCycle.CycleMint60:    //60分钟线
                    regionStr = "60分钟线";
                    break;
                case KLineCycle.CycleMint120:    //120分钟线
                    regionStr = "120分钟线";
                    break;
                case KLineCycle.CycleDay:   //日线
                    regionStr = "日线";
                    break;
                case KLineCycle.CycleWeek:    //周线
                    regionStr = "周线";
                    break;
                case KLineCycle.CycleMonth:    //月线
                    regionStr = "月线";
                    break;
                case KLineCycle.CycleSeason:    //季线
                    regionStr = "季线";
                    break;
                case KLineCycle.CycleYear:    //年线
                    regionStr = "年线";
                    break;
                default:
                    break;
            }
            return regionStr;
        }

        #endregion

        /// <summary>
        /// 改变指标
        /// </summary>
        /// <param name="indicatorData"></param>
        public void ChangeIndicator(Indicator indicatorData)
        {
            // A Main pane keeps every indicator not meant for a quote pane. Another pane sends
            // those to the container's Main pane and recalculates it, and replaces its own
            // indicators with quote-pane ones.
            if (chartType == ChartType.Main)
            {
                if (indicatorData.PicLoc != PicLocationType.QuoteChart)
                {
                    SetMainChartIndicator(indicatorData, this);
                }
            }
            else
            {
                if (indicatorData.PicLoc != PicLocationType.QuoteChart)
                {
                    SetMainChartIndicator(indicatorData, GetMainChartFromContainer());

                    GetParaDataBy(indicatorData, 0);
                    GetMainChartFromContainer().CalculateIndicatorData();
                }
                else
                {
                    SetQuoteChartIndicator(indicatorData, this);
                }
            }

            // This pane always reloads parameters and recalculates last, even when the indicator
            // was handed to the Main pane.
            GetParaDataBy(indicatorData, 0);
            CalculateIndicatorData();
        }

        /// <summary>
        /// 移除指标
        /// </summary>
        private void RemoveIndicator(Indicator indicatorData)
        {
            // An empty or missing list is left as is.
            if (Data == null || Data.Count == 0)
            {
                return;
            }

            // Removes the first entry equal to the argument.
            if (Data.Contains(indicatorData))
            {
                Data.Remove(indicatorData);
            }
        }

        /// <summary>
        /// 设置主图指标
        /// </summary>
        /// <param name="tempIndicator"></param>
        private void SetMainChartIndicator(Indicator tempIndicator, KLineQuoteChartBase tempChart)
        {
            // An empty target gets a new list holding just this indicator, whatever its PicLoc.
            if (tempChart.Data == null || tempChart.Data.Count == 0)
            {
                tempChart.Data = new List<Indicator>();
                //传进来指标的类型要与公式类型同步
                tempChart.Data.Add(tempIndicator);
                return;
            }

            // Only MainChart indicators replace entries with the same formula type; other
            // locations add nothing to a non-empty list.
            if (tempIndicator.PicLoc == PicLocationType.MainChart)
            {
                for (int i = 0; i < tempChart.Data.Count; i++)
                {
                    if (tempChart.Data[i].Formtype == tempIndicator.Formtype)
                    {
                        // An existing MA while QuoteAveFlag is set is handled by clearing the
                        // flag. Its setter removes the first MA from this pane's Data, not from
                        // tempChart.
                        if (tempChart.Data[i].IndicatorName == "MA" && QuoteAveFlag)
                        {
                            QuoteAveFlag = false;
                        }
                        else
                        {
                            tempChart.Data.Remove(tempChart.Data[i]);
                        }
                    }
                }

                // The new indicator is appended after any same-formula entries have been cleared.
                tempChart.Data.Add(tempIndicator);
            }
        }

        /// <summary>
        /// 设置行情图指标
        /// </summary>
        /// <param name="tempIndicator"></param>
        private void SetQuoteChartIndicator(Indicator tempIndicator, KLineQuoteChartBase tempChart)
        {
            if (tempChart.Data == null || tempChart.Data.Count == 0)
            {
                tempChart.Data = new List<Indicator>();
                //传进来指标的类型要与公式类型同步
                tempChart.Data.Add(tempIndicator);
                return;
            }

            // A quote-pane indicator replaces every indicator the pane had; other locations leave
            // a non-empty list unchanged.
            if (tempIndicator.PicLoc == PicLocationType.QuoteChart)
            {
                tempChart.Data.Clear();
                tempChart.Data.Add(tempIndicator);
            }
        }

        private KLineQuoteChartBase GetMainChartFromContainer()
        {
            // Returns the first pane in the container with the Main role, or null when none
            // exists. Each element of Charts is cast to this type.
            foreach (KLineQuoteChartBase obj in ((TinyKLineContainer)ParentControl).Charts)
            {
                if (obj.chartType == ChartType.Main)
                {
                    return obj;
                }
            }
            return null;
        }
    }
}
