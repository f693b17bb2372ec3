using System;
using System.Collections.Generic;
using System.Drawing;
using LorreNor;
using SolveZa.Base;
using SolveZa.KlineTinyComponent;
using SolveZa.TrendWidgets;

namespace SolveZa
{
    /// <summary>
    /// 自选股监控（旧版 CtrlCustHoldStockMonitor2）的一种版式：左边共用的自选股报价表(CHSM_QuoteReportContainer)，
    /// 右边放选中股票的图表。版式 1 分时+日K，2 分时+资讯，3 日K+资讯，4 只有资讯；资讯是报价表里所有股票的新闻、公告、研报。
    /// </summary>
    abstract class CHSM_BaseContainer : QuoteControlBase
    {
        /// <summary>报价表占的宽度比例</summary>
        private const float ReportWidthRate = 0.55f;

        protected readonly CHSM_QuoteReportContainer Report;
        /// <summary>右边自上而下的图表，各占相同高度</summary>
        protected readonly List<QuoteControlBase> RightCharts = new List<QuoteControlBase>();
        private CHSM_NewsContainer _News;

        /// <summary>版式号（页签名 "1"…"4"）</summary>
        public string ModelName { get; set; }

        protected CHSM_BaseContainer(CHSM_QuoteReportContainer report)
        {
            Report = report;
            Charts.Add(Report);
        }

        protected void AddTrend()
        {
            QuoteControlBase trend = CreateTrendContainerInstance.CreateTrendInstance(MarketType.MarketSelf, 2, true, true, true, false, false, false, true, false);
            AddRight(trend);
        }

        protected void AddKLine()
        {
            TinyKlineContainerConstructor kline = new TinyKlineContainerConstructor(2);
            kline.HasCoordinateX = true;
            kline.HasTitle = true;
            kline.HasCoordinateY = true;
            AddRight(kline);
        }

        protected void AddNews()
        {
            _News = new CHSM_NewsContainer();
            AddRight(_News);
        }

        private void AddRight(QuoteControlBase chart)
        {
            RightCharts.Add(chart);
            Charts.Add(chart);
        }

        /// <summary>选中的股票给右边的分时和K线（报价表不跟着换）</summary>
        public override void SetCode(int code, bool isRequest)
        {
            foreach (QuoteControlBase chart in RightCharts)
            {
                if (chart != _News)
                {
                    chart.SetCode(code, isRequest);
                }
            }
        }

        /// <summary>报价表第一次有数据：资讯取表里全部股票，图表取第一只</summary>
        public void SetCode(List<int> codes)
        {
            if (codes == null || codes.Count == 0)
            {
                return;
            }
            if (_News != null)
            {
                _News.SetCode(codes);
            }
            SetCode(codes[0], true);
        }

        /// <summary>换了自选板块：右边图表清空，等新的选中</summary>
        public void ClearDataInCharts()
        {
            SetCode(0, false);
            InvalidateRegion(this);
        }

        public void RequestAndSubscribeData()
        {
            RequestData();
            SubscribeData();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            Rectangle rc = ClientRectangle;
            if (rc.Width == 0 || rc.Height == 0)
            {
                return;
            }
            int reportWidth = RightCharts.Count == 0 ? rc.Width : (int)(rc.Width * ReportWidthRate);
            Report.ClientRectangle = new Rectangle(rc.X, rc.Y, reportWidth, rc.Height);
            int top = rc.Y;
            for (int i = 0; i < RightCharts.Count; i++)
            {
                int bottom = rc.Y + rc.Height * (i + 1) / RightCharts.Count;
                RightCharts[i].ClientRectangle = new Rectangle(rc.X + reportWidth + 1, top, rc.Width - reportWidth - 1, bottom - top - 1);
                top = bottom;
            }
            base.OnSizeChanged(e);
        }
    }

    /// <summary>版式 1：分时 + 日K</summary>
    class CHSM_Container01 : CHSM_BaseContainer
    {
        public CHSM_Container01(CHSM_QuoteReportContainer report) : base(report)
        {
            AddTrend();
            AddKLine();
        }
    }

    /// <summary>版式 2：分时 + 资讯</summary>
    class CHSM_Container02 : CHSM_BaseContainer
    {
        public CHSM_Container02(CHSM_QuoteReportContainer report) : base(report)
        {
            AddTrend();
            AddNews();
        }
    }

    /// <summary>版式 3：日K + 资讯</summary>
    class CHSM_Container03 : CHSM_BaseContainer
    {
        public CHSM_Container03(CHSM_QuoteReportContainer report) : base(report)
        {
            AddKLine();
            AddNews();
        }
    }

    /// <summary>版式 4：资讯</summary>
    class CHSM_Container04 : CHSM_BaseContainer
    {
        public CHSM_Container04(CHSM_QuoteReportContainer report) : base(report)
        {
            AddNews();
        }
    }
}
