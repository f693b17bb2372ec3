using System;
using System.Collections;
using System.Drawing;
using LorreNor;
using SolveZa.Base;
using SolveZa.ReportForm;

namespace SolveZa.QuoteMain
{
    /// <summary>
    /// 沪港通总览（板块栏的 sys_sh_hk_circulation_fullview）：上为沪股通、下为港股通的成分股报价，各占一半高度，
    /// 选中一只股票时两表都把它记为所选。
    /// </summary>
    internal class SH_HK_CirculationFullView : QuoteControlBase
    {
        /// <summary>沪股通成分板块</summary>
        public const string SH_BlockID = "003001";
        /// <summary>港股通成分板块</summary>
        public const string HK_BlockID = "003002";

        private MarketQuoteReportContainer _SHReport;
        private MarketQuoteReportContainer _HKReport;

        public SH_HK_CirculationFullView()
        {
            _SHReport = new MarketQuoteReportContainer(MarketType.SHSZAStock, ReportConfigDefines.ST_AStock, ReportConfigDefines.Rep_MarketQuote, true, true);
            _SHReport.SectorID = SH_BlockID;
            _HKReport = new MarketQuoteReportContainer(MarketType.SHSZAStock, ReportConfigDefines.ST_AStock, ReportConfigDefines.Rep_MarketQuote, true, true);
            _HKReport.SectorID = HK_BlockID;
            Charts.Add(_SHReport);
            Charts.Add(_HKReport);
        }

        public override void ContainerLoadIn(Hashtable param)
        {
            bool active = ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active;
            foreach (MarketQuoteReportContainer report in new[] { _SHReport, _HKReport })
            {
                if (active)
                {
                    report.RequestData();
                    report.SubscribeData();
                }
                report.StartWorkThread();
            }
        }

        public override void ContainerLoadOut()
        {
            foreach (MarketQuoteReportContainer report in new[] { _SHReport, _HKReport })
            {
                report.StopWorkThread();
                report.CancelSubscribeData();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            int half = ClientRectangle.Height / 2;
            _SHReport.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, half - 1);
            _HKReport.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y + half, ClientRectangle.Width, ClientRectangle.Height - half);
            base.OnSizeChanged(e);
        }

        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            base.DrawBackground(graphics);
        }

        public override void Dispose()
        {
            if (_SHReport != null)
            {
                _SHReport.Dispose();
                _SHReport = null;
            }
            if (_HKReport != null)
            {
                _HKReport.Dispose();
                _HKReport = null;
            }
            base.Dispose();
        }
    }
}
