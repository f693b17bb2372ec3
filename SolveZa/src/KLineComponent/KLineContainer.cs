using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalsaVexInd;
using EmQTCP;
using LorreNor;
using SolveZa.Base;
using SolveZa.KLineDrawTools;

namespace SolveZa.KLineComponent
{
    /// <summary>
    /// K 线容器：一个主图（K 线与主图指标）、最多五个副图和横坐标。
    /// 持有本周期的 K 线（KData）和当前显示窗口：CurrentIndex 为窗口第一根，CurrentNumber 为根数，
    /// CurrentOffset 为窗口之后还有几根；BarWidth 为一根的宽度（每根占 1.5 倍宽）。
    /// 请求由各图（KLineQuoteChartBase.AddRequestPacket）按窗口大小构造，应答到后 GetAndDealKData 取数并算指标。
    /// </summary>
    public class KLineContainer : QuoteControlBase
    {
        #region 字段

        /// <summary>所在的容器构造器（按市场切换容器用）</summary>
        public KlineContainerConstructor ParentConstructor;

        public bool HasTopReRec = true;
        public bool HasCoordinateX = true;
        public bool HasCoordinateY = true;
        public bool HasTitle = true;
        public bool HasAction = true;
        public bool HasHTabFlag = true;
        public bool HasNoticeFlag = true;
        public bool HasDataTitle = true;
        public bool HideLastData;
        public bool DrawCross;
        public bool RefreshOrNot;

        /// <summary>当前周期的 K 线（老的在前）</summary>
        public List<OneKLineDataRec> KData = new List<OneKLineDataRec>();

        /// <summary>当前窗口第一根 K 线的序号</summary>
        public int CurrentIndex;

        /// <summary>当前窗口的 K 线根数</summary>
        public int CurrentNumber;

        /// <summary>窗口最后一根之后还有多少根（0 表示显示到最新）</summary>
        public int CurrentOffset;

        /// <summary>一根 K 线的宽度</summary>
        public float BarWidth = 6f;

        /// <summary>K 线最大宽度</summary>
        public float MaxBarWidth = 30f;

        /// <summary>十字光标所在的 K 线序号</summary>
        public int CurrentKeyIndex = -1;

        /// <summary>区间统计框的起止序号</summary>
        public int BoxStartIndex;
        public int BoxEndIndex;

        /// <summary>实时请求返回的根数</summary>
        public int MinReturnSize;

        /// <summary>服务器是否可能还有更早的数据（历史应答不足所请求的根数时为 false）</summary>
        public bool HasData = true;

        /// <summary>正在请求历史数据</summary>
        public bool FlagRequestHisData;

        /// <summary>需要按窗口重新设置 K 线宽度</summary>
        public bool FlagSetBarWidth;

        /// <summary>K 线宽度受 MaxBarWidth 限制</summary>
        public bool FlagCheckBarWidth = true;

        /// <summary>代码或周期刚改变（窗口回到最新）</summary>
        public bool FlagCodeChange = true;

        /// <summary>横坐标上方留给标题的高度</summary>
        public int OffsetHeight = 18;

        /// <summary>纵坐标宽度</summary>
        public int CoordinateWidth = 60;

        /// <summary>主图画法</summary>
        public MainChartType MainPicType = MainChartType.LineCandle;

        /// <summary>复权方式（有复权的市场）与其它市场用的复权方式</summary>
        public IsDivideRightType DivideType = IsDivideRightType.Forward;
        public IsDivideRightType SpecifiedMarketDivideType = IsDivideRightType.Non;

        /// <summary>按日期的信息地雷与除权数据，及本次绘制时画出的除权标记</summary>
        public Dictionary<int, List<OneInfoMineOrgDataRec>> KNewsData = new Dictionary<int, List<OneInfoMineOrgDataRec>>();
        public Dictionary<int, List<OneDivideRightBase>> KDivideData = new Dictionary<int, List<OneDivideRightBase>>();
        public List<List<OneDivideRightBase>> DivideRightRecData = new List<List<OneDivideRightBase>>();
        public List<RectangleF> DivideDataRec = new List<RectangleF>();

        /// <summary>坐标类型菜单</summary>
        public ToolStripMenuItem MenuItemCoordType;
        public ToolStripMenuItem MenuItemSubNormal;
        public ToolStripMenuItem MenuItemSubLogarithmic;
        public ToolStripMenuItem MenuItemSubPercentage;

        /// <summary>本市场各类请求包的类型（见 SecurityAttribute.GetResAndReqDataPacketByMarket）</summary>
        public Type[] RequestTypes = SecurityAttribute.GetResAndReqDataPacketByMarket(MarketType.Null);

        /// <summary>主图、副图（[0] 为主图）与横坐标</summary>
        public KLineQuoteChartBase ChartMain;
        public List<KLineQuoteChartBase> ShowChartList = new List<KLineQuoteChartBase>();
        public KLineCoordX KlineCoordX;

        /// <summary>K 线本身（主图中的 "KLine" 指标）</summary>
        public Indicator IndiKline = new Indicator(Formulatype.Type_Block, "KLine") { PicLoc = PicLocationType.plmain };

        private const int MaxPanels = 6;
        private static readonly string[] DefaultSubIndicators = { "VOL", "MACD", "KDJ", "VOL", "MACD" };
        private KLineCycle _kLineCycle = KLineCycle.CycleDay;
        private int _hNumPanels;
        private ContextMenuStrip _rightMenu;
        private DrawToolsBoxForm _drawToolsBoxForm;

        #endregion

        public KLineContainer(int count)
        {
            MenuItemCoordType = new ToolStripMenuItem("坐标");
            MenuItemSubNormal = new ToolStripMenuItem("普通坐标");
            MenuItemSubLogarithmic = new ToolStripMenuItem("对数坐标");
            MenuItemSubPercentage = new ToolStripMenuItem("百分比坐标");
            MenuItemCoordType.DropDownItems.AddRange(new ToolStripItem[] { MenuItemSubNormal, MenuItemSubLogarithmic, MenuItemSubPercentage });
            ChartMain = new KLineQuoteChartBase(ChartType.Main) { ParentControl = this };
            ChartMain.Data = new List<Indicator> { IndiKline };
            ShowChartList.Add(ChartMain);
            for (int i = 1; i < MaxPanels; i++)
            {
                KLineQuoteChartBase sub = new KLineQuoteChartBase(ChartType.Quote) { ParentControl = this };
                sub.Data = new List<Indicator> { NewSubIndicator(DefaultSubIndicators[i - 1]) };
                ShowChartList.Add(sub);
            }
            foreach (KLineQuoteChartBase chart in ShowChartList)
            {
                chart.CorType = CoordType.Normal;
            }
            KlineCoordX = new KLineCoordX { ParentControl = this };
            ChartMain.QuoteAveFlag = true;
            ChangeHPanelCount(Math.Max(1, Math.Min(MaxPanels, count)));
            _hNumPanels = Charts.Count;
        }

        private static Indicator NewSubIndicator(string name)
        {
            Indicator indicator = new Indicator(Formulatype.ftTechnique, name) { PicLoc = PicLocationType.plindepinnerwnd };
            KLineBase.GetParaDataBy(indicator, (int)Formulatype.ftTechnique);
            return indicator;
        }

        #region 属性

        /// <summary>显示的图个数（含主图）</summary>
        public int HNumPanels
        {
            get { return _hNumPanels; }
            set { _hNumPanels = Math.Max(1, Math.Min(MaxPanels, value)); }
        }

        /// <summary>K 线周期；改变后窗口回到最新并重新请求</summary>
        public KLineCycle KLineCycle
        {
            get { return _kLineCycle; }
            set
            {
                if (_kLineCycle == value)
                {
                    return;
                }
                _kLineCycle = value;
                ResetWindow();
                if (Code != 0 && Active)
                {
                    CancelSubscribeData();
                    RequestData();
                    SubscribeData();
                }
            }
        }

        /// <summary>请求用的周期（与显示周期相同）</summary>
        public KLineCycle RequestCycle
        {
            get { return _kLineCycle; }
        }

        /// <summary>指标参数按周期存取时的周期</summary>
        public KLINEPERIOD IndexCycle
        {
            get
            {
                switch (_kLineCycle)
                {
                    case KLineCycle.CycleMint1: return KLINEPERIOD.PERIOD_1MIN;
                    case KLineCycle.CycleMint5: return KLINEPERIOD.PERIOD_5MIN;
                    case KLineCycle.CycleMint15: return KLINEPERIOD.PERIOD_15MIN;
                    case KLineCycle.CycleMint30: return KLINEPERIOD.PERIOD_30MIN;
                    case KLineCycle.CycleMint60: return KLINEPERIOD.PERIOD_60MIN;
                    case KLineCycle.CycleMint120: return KLINEPERIOD.PERIOD_120MIN;
                    case KLineCycle.CycleWeek: return KLINEPERIOD.PERIOD_WEEK;
                    case KLineCycle.CycleMonth: return KLINEPERIOD.PERIOD_MONTH;
                    case KLineCycle.CycleSeason: return KLINEPERIOD.PERIOD_SEASON;
                    case KLineCycle.CycleYear: return KLINEPERIOD.PERIOD_YEAR;
                    default: return KLINEPERIOD.PERIOD_DAY;
                }
            }
        }

        /// <summary>K 线根数</summary>
        public int KDataCount
        {
            get { return KData == null ? 0 : KData.Count; }
        }

        /// <summary>价格格式（按证券的小数位数）</summary>
        public string PriceFormat
        {
            get { return SecurityAttribute.GetPriceAccuracy(Code); }
        }

        #endregion

        #region 数据

        private void ResetWindow()
        {
            KData = new List<OneKLineDataRec>();
            CurrentIndex = 0;
            CurrentOffset = 0;
            CurrentKeyIndex = -1;
            HasData = true;
            FlagCodeChange = true;
        }

        protected override void OnMarketChanged()
        {
            RequestTypes = SecurityAttribute.GetResAndReqDataPacketByMarket(Market);
            base.OnMarketChanged();
        }

        protected override void OnCodeChanged()
        {
            ResetWindow();
            base.OnCodeChanged();
        }

        /// <summary>
        /// 取本周期的 K 线，按窗口大小摆好当前窗口，再算各图的指标
        /// </summary>
        public void GetAndDealKData()
        {
            IsDivideRightType divide = SecurityAttribute.HasDivideRightTypeList.Contains(Market) ? DivideType : SpecifiedMarketDivideType;
            OneKLineDataRec[] bars = DllImportHelper.GetKLineData(Code, _kLineCycle, divide);
            if (bars.Length == 0 && divide != IsDivideRightType.Non)
            {
                bars = DllImportHelper.GetKLineData(Code, _kLineCycle, IsDivideRightType.Non);
            }
            KData = new List<OneKLineDataRec>(bars);
            if (CurrentNumber <= 0 && ChartMain.DataArea.Width > 0)
            {
                CurrentNumber = Convert.ToInt32(ChartMain.DataArea.Width / (BarWidth * 1.5)) - 1;
            }
            if (CurrentOffset > KData.Count)
            {
                CurrentOffset = 0;
            }
            CurrentIndex = KData.Count - CurrentNumber - CurrentOffset;
            if (CurrentIndex < 0)
            {
                CurrentIndex = 0;
            }
            if (CurrentKeyIndex >= KData.Count)
            {
                CurrentKeyIndex = KData.Count - 1;
            }
            foreach (KLineQuoteChartBase chart in ShowChartList)
            {
                if (chart.Data != null)
                {
                    chart.CalculateIndicatorData();
                }
            }
            FlagCodeChange = false;
        }

        /// <summary>重新取数并重画</summary>
        public void RefreshData()
        {
            GetAndDealKData();
            InvokeInvalidate();
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            base.Cm_DoCMReceiveData(sender, e);
            int code;
            KLineCycle cycle;
            if (!TryGetKLineAnswer(e, out code, out cycle) || code != Code || cycle != _kLineCycle)
            {
                return;
            }
            // 历史应答少于所请求的根数：服务器没有更早的数据了
            ResHisKLineOrgDataPacket his = e.DataPacket as ResHisKLineOrgDataPacket;
            ReqHisKLineOrgDataPacket req = e.RequestPacket as ReqHisKLineOrgDataPacket;
            if (his != null && req != null && req.ApplySize > 0 && his.KLineCount < req.ApplySize)
            {
                HasData = false;
            }
            FlagRequestHisData = false;
            RefreshData();
        }

        /// <summary>订阅本周期最新的一根 K 线：它一变服务器就推送（新一根开始时连同完成的上一根），到后重新取数重画</summary>
        public override List<DataPacket> AddSubscribePacket()
        {
            return Code == 0 ? null : NewestBarPacket(Code, _kLineCycle);
        }

        /// <summary>某证券某周期最新一根 K 线的订阅请求（分钟周期用分钟 K 线请求，应答带当天的各根，同实时请求的 MinReturnSize：页面换回时补上离开期间的 K 线）</summary>
        internal static List<DataPacket> NewestBarPacket(int code, KLineCycle cycle)
        {
            ReqHisKLineOrgDataPacket live = cycle < KLineCycle.CycleDay ? new ReqMintKLineOrgDataPacket() : new ReqHisKLineOrgDataPacket();
            live.Code = code;
            live.Cycle = cycle;
            live.ApplySize = TimeUtilities.GetMintKLinePointOneDay(code, cycle);
            live.DataRange = ReqKLineDataRange.SizeToNow;
            return new List<DataPacket> { live };
        }

        private static bool TryGetKLineAnswer(CMRecvDataEventArgs e, out int code, out KLineCycle cycle)
        {
            code = 0;
            cycle = KLineCycle.CycleDay;
            ResHisKLineOrgDataPacket his = e.DataPacket as ResHisKLineOrgDataPacket;
            if (his != null)
            {
                code = his.Code;
                cycle = his.Cycle;
                return true;
            }
            ResMintKLineOrgDataPacket mint = e.DataPacket as ResMintKLineOrgDataPacket;
            if (mint != null)
            {
                code = mint.Code;
                ReqHisKLineOrgDataPacket req = e.RequestPacket as ReqHisKLineOrgDataPacket;
                ReqMintKLineOrgDataPacket reqMint = e.RequestPacket as ReqMintKLineOrgDataPacket;
                if (req != null)
                {
                    cycle = req.Cycle;
                }
                else if (reqMint != null)
                {
                    cycle = reqMint.Cycle;
                }
                else
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        #endregion

        #region 排版与绘制

        /// <summary>显示 count 个图（含主图），其余隐藏</summary>
        public void ChangeHPanelCount(int count)
        {
            count = Math.Max(1, Math.Min(MaxPanels, count));
            Charts.Clear();
            for (int i = 0; i < ShowChartList.Count; i++)
            {
                ShowChartList[i].Active = i < count;
                if (i < count)
                {
                    // 隐藏的副图收不到换代码、换市场，显示时取容器当前的
                    ShowChartList[i].Market = Market;
                    ShowChartList[i].SetCode(Code);
                    Charts.Add(ShowChartList[i]);
                }
            }
            LayoutCharts();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutCharts();
        }

        /// <summary>主图占 3/5（只有主图时全部），副图平分其余，横坐标在最下</summary>
        private void LayoutCharts()
        {
            Rectangle rect = ClientRectangle;
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            int coordXHeight = HasCoordinateX ? QuoteFontManager.Caculate_Dpi_PX(20) : 0;
            int height = rect.Height - coordXHeight;
            int count = Charts.Count;
            int mainHeight = count <= 1 ? height : height * 3 / 5;
            int subHeight = count <= 1 ? 0 : (height - mainHeight) / (count - 1);
            int y = rect.Y;
            for (int i = 0; i < count; i++)
            {
                KLineQuoteChartBase chart = (KLineQuoteChartBase)Charts[i];
                int h = i == 0 ? mainHeight : (i == count - 1 ? rect.Y + height - y : subHeight);
                chart.HasCoordinateY = HasCoordinateY;
                chart.HasTitle = HasTitle;
                chart.ClientRectangle = new Rectangle(rect.X, y, rect.Width, h);
                chart.SetChartRect();
                y += h;
            }
            KlineCoordX.ClientRectangle = new Rectangle(rect.X, rect.Y + height, rect.Width, coordXHeight);
            KlineCoordX.SetChartRect();
            if (ChartMain.DataArea.Width > 0)
            {
                CurrentNumber = Convert.ToInt32(ChartMain.DataArea.Width / (BarWidth * 1.5)) - 1;
                CurrentIndex = Math.Max(0, KDataCount - CurrentNumber - CurrentOffset);
            }
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            if (HasCoordinateX && KlineCoordX.ClientRectangle.Height > 0)
            {
                KlineCoordX.DrawBackground(graphics);
                KlineCoordX.DrawForeground(graphics);
            }
            if (DrawCross)
            {
                KLineCross cross = new KLineCross { ParentControl = this, ClientRectangle = new Rectangle(ClientRectangle.X, ChartMain.DataArea.Y, ClientRectangle.Width, KlineCoordX.ClientRectangle.Y - ChartMain.DataArea.Y) };
                cross.SetChartRect();
                cross.DrawCross(graphics, _crossPoint.X, _crossPoint.Y);
            }
        }

        #region 十字光标、数据窗口与历史分时

        private Point _crossPoint;
        private KlineLabelForm _labelForm;

        /// <summary>十字光标移到鼠标所在的 K 线（按画 K 线的位置反算序号），数据窗口随之刷新</summary>
        private void SetCross(Point p)
        {
            int count = Math.Min(CurrentNumber, KData.Count - CurrentIndex);
            if (count <= 0)
            {
                return;
            }
            int index = Math.Max(0, Math.Min(count - 1, Convert.ToInt32((p.X - BarWidth - ChartMain.DataArea.X) / (1.5 * BarWidth))));
            CurrentKeyIndex = CurrentIndex + index;
            _crossPoint = new Point(Convert.ToInt32(Math.Floor(index * 1.5 * BarWidth + 1.75 * BarWidth + ChartMain.DataArea.X)), p.Y);
            if (_labelForm == null || _labelForm.IsDisposed)
            {
                _labelForm = new KlineLabelForm(this);
            }
            if (!_labelForm.Visible && ParentControl != null)
            {
                _labelForm.Location = ParentControl.PointToScreen(new Point(ClientRectangle.X + 2, ChartMain.DataArea.Y));
                _labelForm.Show(ParentControl.FindForm());
                // 浮窗不抢键盘：Esc/回车仍交给 K 线
                ParentControl.FindForm().Activate();
                ParentControl.Focus();
            }
            _labelForm.Controls[0].Invalidate();
            InvokeInvalidate();
        }

        /// <summary>关掉十字光标与数据窗口</summary>
        public void HideCross()
        {
            DrawCross = false;
            CurrentKeyIndex = -1;
            if (_labelForm != null && !_labelForm.IsDisposed)
            {
                _labelForm.Hide();
            }
            InvokeInvalidate();
        }

        /// <summary>打开十字光标所在日 K 线那一天的历史分时窗口</summary>
        public SolveZa.Controls.FormHistoryTrend ShowHistoryTrend()
        {
            if (!DrawCross || _kLineCycle != KLineCycle.CycleDay || CurrentKeyIndex < 0 || CurrentKeyIndex >= KData.Count)
            {
                return null;
            }
            OneKLineDataRec bar = KData[CurrentKeyIndex];
            SolveZa.Controls.FormHistoryTrend form = new SolveZa.Controls.FormHistoryTrend(Code, Market) { Size = new Size(640, 420) };
            form.CtrlHistoryTrend.HistoryTradeDate = SolveZa.Service.KlineAndTrendCommonTool.CombineKlineDataDate(bar);
            form.CtrlHistoryTrend.PreClose = CurrentKeyIndex > 0 ? KData[CurrentKeyIndex - 1].Close : bar.Open;
            form.CtrlHistoryTrend.High = bar.High;
            form.CtrlHistoryTrend.Low = bar.Low;
            form.CtrlHistoryTrend.Volume = SolveZa.Service.DrawTools.ConvertVolForKlineHand(bar.Volume, Market, _kLineCycle);
            // 激活后控件订阅应答并请求该日分时；关窗时停止
            form.CtrlHistoryTrend.TrendContainer.Active = true;
            form.CtrlHistoryTrend.Active = true;
            form.FormClosed += delegate { form.CtrlHistoryTrend.Active = false; };
            form.Show(ParentControl == null ? null : ParentControl.FindForm());
            return form;
        }

        /// <summary>双击图表：打开或关闭十字光标（画线时不响应）</summary>
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            base.OnMouseDoubleClick(sender, e);
            if (ChartMain.GList != null && ChartMain.GList.ActiveTool != ToolType.Pointer)
            {
                return;
            }
            if (DrawCross)
            {
                HideCross();
                return;
            }
            DrawCross = true;
            SetCross(e.Location);
        }

        #endregion

        /// <summary>重画整个容器</summary>
        public void InvokeInvalidate()
        {
            InvalidateAll();
        }

        #endregion

        #region 指标、选择与移动

        /// <summary>选中的副图（没有为 null）</summary>
        public KLineQuoteChartBase GetSelectedChart()
        {
            foreach (KLineQuoteChartBase chart in Charts)
            {
                if (chart.chartType != ChartType.Main && chart.Data != null && chart.Data.Exists(i => i.FlagIndicatorSelected))
                {
                    return chart;
                }
            }
            return null;
        }

        /// <summary>去掉选中的副图（至少留主图）</summary>
        public void RemoveIndicator()
        {
            KLineQuoteChartBase selected = GetSelectedChart();
            if (selected == null || HNumPanels <= 1)
            {
                return;
            }
            ShowChartList.Remove(selected);
            ShowChartList.Add(selected);
            HNumPanels -= 1;
            ChangeHPanelCount(HNumPanels);
            InvokeInvalidate();
        }

        /// <summary>清掉各图的画线（周期或代码改变时）</summary>
        public void ResetDrawTools()
        {
            foreach (KLineQuoteChartBase chart in ShowChartList)
            {
                if (chart.GList != null)
                {
                    chart.ResetPointsFlag = true;
                }
            }
        }

        /// <summary>鼠标移动：标题栏按钮（改参数、加指标、换指标、关闭）的停留状态</summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            if (DrawCross)
            {
                SetCross(e.Location);
            }
            if (ChartMain.GList != null && (ChartMain.GList.MouseButtonPressed || ChartMain.GList.ActiveTool != ToolType.Pointer))
            {
                ChartMain.GList.MouseMove(sender, e);
                InvokeInvalidate();
            }
            foreach (KLineQuoteChartBase chart in ShowChartList.ToArray())
            {
                if (chart.ChartButtonContainer != null)
                {
                    chart.ChartButtonContainer.ButOnMouseMove(this, e);
                }
            }
        }

        /// <summary>鼠标单击：点中的副图成为选中的副图（关闭、换指标与 Ctrl+F 作用于它），再交给显示的各图标题栏的按钮（点中的按钮响应）</summary>
        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            base.OnMouseClick(sender, e);
            foreach (KLineQuoteChartBase chart in ShowChartList)
            {
                bool selected = chart.chartType != ChartType.Main && chart.Active && chart.ClientRectangle.Contains(e.Location);
                if (chart.Data != null)
                {
                    chart.Data.ForEach(i => i.FlagIndicatorSelected = selected);
                }
            }
            foreach (KLineQuoteChartBase chart in ShowChartList.ToArray())
            {
                if (chart.Active && chart.ChartButtonContainer != null)
                {
                    chart.ChartButtonContainer.ButOnMouseClick(this, e);
                }
            }
        }

        /// <summary>周期名称</summary>
        public string GetCycle()
        {
            return _kLineCycle.ToString();
        }

        /// <summary>键盘上下键：放大（根数减为 2/3，每根加宽）与缩小，窗口右端不动，根数不够时按新窗口重新请求</summary>
        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            if (ChartMain.GList != null && ChartMain.GList.OnKeyDown(sender, e))
            {
                InvokeInvalidate();
                return true;
            }
            if (DrawCross && (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Enter))
            {
                if (e.KeyCode == Keys.Escape)
                {
                    HideCross();
                }
                else
                {
                    ShowHistoryTrend();
                }
                return true;
            }
            if (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)
            {
                return base.OnKeyDown(sender, e);
            }
            CurrentNumber = e.KeyCode == Keys.Up ? Math.Max(10, CurrentNumber * 2 / 3) : CurrentNumber * 3 / 2 + 1;
            FlagCheckBarWidth = true;
            LayoutCharts();
            ResetDrawTools();
            CancelSubscribeData();
            RequestData();
            SubscribeData();
            RefreshData();
            return true;
        }

        /// <summary>画线：主图数据区里的鼠标交给主图的画线列表</summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
            if (ChartMain.GList != null && ChartMain.DataArea.Contains(e.Location))
            {
                ChartMain.GList.KLineList = KData;
                ChartMain.GList.MouseDown(sender, e);
                InvokeInvalidate();
            }
        }

        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);
            if (ChartMain.GList != null)
            {
                ChartMain.GList.MouseUp(sender, e);
                ChartMain.GList.SaveDrawList();
                InvokeInvalidate();
            }
            if (e.Button == MouseButtons.Right && ParentControl != null)
            {
                GetRightMenu().Show(ParentControl, e.Location);
            }
        }

        /// <summary>右键菜单：坐标类型与画线工具</summary>
        private ContextMenuStrip GetRightMenu()
        {
            if (_rightMenu == null)
            {
                _rightMenu = new ContextMenuStrip();
                MenuItemSubNormal.Click += delegate { SetMainCoordType(CoordType.Normal); };
                MenuItemSubLogarithmic.Click += delegate { SetMainCoordType(CoordType.Logarithmic); };
                MenuItemSubPercentage.Click += delegate { SetMainCoordType(CoordType.Percentage); };
                _rightMenu.Items.Add(MenuItemCoordType);
                _rightMenu.Items.Add(new ToolStripMenuItem("画线工具", null, delegate { ShowDrawToolsBox(); }));
            }
            return _rightMenu;
        }

        private void SetMainCoordType(CoordType type)
        {
            ChartMain.CorType = type;
            RefreshData();
        }

        /// <summary>打开画线工具箱；选中的工具交给主图的画线列表（读出本代码本周期已存的画线）</summary>
        public void ShowDrawToolsBox()
        {
            if (ChartMain.GList == null)
            {
                ChartMain.GList = new GraphicsList { ParentControl = ChartMain, ParentContainer = this, KLineList = KData, DrawToolCycle = _kLineCycle, ClientRectangle = ChartMain.DataArea };
                ChartMain.GList.GetDrawListFromLineShapeList(Code, _kLineCycle);
                ChartMain.ResetPointsFlag = true;
            }
            if (_drawToolsBoxForm == null || _drawToolsBoxForm.IsDisposed)
            {
                _drawToolsBoxForm = new DrawToolsBoxForm();
                _drawToolsBoxForm.stbox.PicButtonClick += delegate(ToolType tool) { ChartMain.GList.ActiveTool = tool; };
            }
            _drawToolsBoxForm.Show();
        }

        /// <summary>键盘左移：窗口往旧的方向移 step 根</summary>
        public void IndexLeftMoveByOnKeyDown(int step)
        {
            if (ChartMain.SetMouseDownMoveLeft(step))
            {
                InvokeInvalidate();
            }
        }

        /// <summary>键盘右移：窗口往新的方向移 step 根</summary>
        public void IndexRightMoveByOnKeyDown(int step)
        {
            if (ChartMain.SetMouseDownMoveRight(Math.Min(step, CurrentOffset)))
            {
                InvokeInvalidate();
            }
        }

        #endregion
    }
}
