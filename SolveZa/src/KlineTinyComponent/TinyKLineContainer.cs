using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalsaVexInd;
using EmQTCP;
using LorreNor;
using SolveZa.Base;
using SolveZa.KLineComponent;

namespace SolveZa.KlineTinyComponent
{
    /// <summary>
    /// 小 K 线容器（分时旁、多周期里的小图）：一个主图（K 线与主图指标）、最多五个副图和横坐标。
    /// 持有本周期的 K 线（KData）和当前显示窗口：CurrentIndex 为窗口第一根，CurrentNumber 为根数，
    /// CurrentOffset 为窗口之后还有几根；BarWidth 为一根的宽度（每根占 1.5 倍宽）。
    /// 请求由各图（KLineQuoteChartBase.AddRequestPacket）按窗口大小构造，应答到后 GetAndDealKData 取数并算指标。
    /// </summary>
    public class TinyKLineContainer : QuoteControlBase
    {
        #region 字段

        /// <summary>所在的容器构造器（按市场切换容器用）</summary>
        public TinyKlineContainerConstructor ParentConstructor;

        public bool HasCoordinateX = true;
        public bool HasCoordinateY = true;
        public bool HasTitle = true;
        public bool HideLastData;
        public bool HasBorder;
        public bool HasFullBorder;
        public bool FlagSubscribeData = true;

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

        /// <summary>实时请求返回的根数</summary>
        public int MinReturnSize;

        /// <summary>服务器是否可能还有更早的数据（历史应答不足所请求的根数时为 false）</summary>
        public bool HasData = true;

        /// <summary>正在请求历史数据</summary>
        public bool FlagRequestHisData;

        /// <summary>需要按窗口重新设置 K 线宽度</summary>
        public bool FlagSetBarWidth;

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

        /// <summary>本市场各类请求包的类型（见 SecurityAttribute.GetResAndReqDataPacketByMarket）</summary>
        public Type[] RequestTypes = SecurityAttribute.GetResAndReqDataPacketByMarket(MarketType.Null);

        /// <summary>主图、副图（[0] 为主图）与横坐标</summary>
        public KLineQuoteChartBase ChartMain;
        public List<KLineQuoteChartBase> ShowChartList = new List<KLineQuoteChartBase>();
        public KLineCoordX KlineCoordX;

        /// <summary>K 线本身（主图中的 "KLine" 指标；小 K 线绘制时先清空其点选区域，故带一个空区域）</summary>
        public Indicator IndiKline = new Indicator(Formulatype.Type_Block, "KLine") { PicLoc = PicLocationType.plmain, IndicatorRegion = new Region() };

        private const int MaxPanels = 6;
        private static readonly string[] DefaultSubIndicators = { "VOL", "MACD", "KDJ", "VOL", "MACD" };
        private KLineCycle _kLineCycle = KLineCycle.CycleDay;
        private int _hNumPanels;

        #endregion

        public TinyKLineContainer(int count)
        {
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
            // 市场随代码（信息栏里的小 K 线不经 SetMarket），成交量按市场换算
            SetMarket(Dc.GetMarketType(Code));
            base.OnCodeChanged();
        }

        /// <summary>
        /// 取本周期的 K 线，按窗口大小摆好当前窗口，再算各图的指标
        /// </summary>
        public void GetAndDealKData()
        {
            IsDivideRightType divide = SecurityAttribute.HasDivideRightTypeList.Contains(Market) ? DivideType : IsDivideRightType.Non;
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
            return Code == 0 || !FlagSubscribeData ? null : KLineContainer.NewestBarPacket(Code, _kLineCycle);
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
        }

        /// <summary>重画整个容器</summary>
        public void InvokeInvalidate()
        {
            InvalidateAll();
        }

        /// <summary>下次取数当作换了代码：清掉本地 K 线，重取历史</summary>
        public void SetCodeChangeData()
        {
            ResetWindow();
        }

        #endregion
    }
}
