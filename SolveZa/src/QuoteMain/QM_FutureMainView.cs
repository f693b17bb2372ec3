/*
 * Lays out four futures quote reports in a two-by-two grid, each under a titled strip, with
 * divider lines between them. The constructor creates the reports and adds them to Charts.
 * OnSizeChanged places the titles and reports, DrawBackground paints the titles and dividers, and
 * SetDefault gives each report its sector id.
 */
using System;

using SolveZa.Base;
using SolveZa.ReportForm;
using System.Drawing;
using LorreNor;

namespace SolveZa.QuoteMain
{
    public class QM_FutureMainView:QM_BaseMainView
    {
        /// <summary>
        /// Title strips for the top-left, top-right, bottom-left and bottom-right reports; each
        /// report sits directly below its strip.
        /// </summary>
        Rectangle _TLQRepTitleRec;
        Rectangle _TRQRepTitleRec;
        Rectangle _BLQRepTitleRec;
        Rectangle _BRQRepTitleRec;

        MarketQuoteReportContainer _TLQRep;
        MarketQuoteReportContainer _TRQRep;
        MarketQuoteReportContainer _BLQRep;
        MarketQuoteReportContainer _BRQRep;
        public QM_FutureMainView()
        {
      
            this._TLQRep = new MarketQuoteReportContainer(MarketType.MT_Futures, ReportConfigDefines.ST_Futures, ReportConfigDefines.Rep_ZHP_MarketQuote_1, true, true);
            this._TRQRep = new MarketQuoteReportContainer(MarketType.MT_Futures, ReportConfigDefines.ST_Futures, ReportConfigDefines.Rep_ZHP_MarketQuote_2, true, true);
            this._BLQRep = new MarketQuoteReportContainer(MarketType.MT_Futures, ReportConfigDefines.ST_Futures, ReportConfigDefines.Rep_ZHP_MarketQuote_3, true, true);
            this._BRQRep = new MarketQuoteReportContainer(MarketType.MT_Futures, ReportConfigDefines.ST_Futures, ReportConfigDefines.Rep_ZHP_MarketQuote_4, true, true);

            Charts.Add(this._TLQRep);
            Charts.Add(this._TRQRep);
            Charts.Add(this._BLQRep);
            Charts.Add(this._BRQRep);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A resize to zero width or height is ignored entirely, base handler included, so the
            // last layout stays.
            if (this.Width <= 0 || this.Height <= 0)
                return;
            base.OnSizeChanged(e);
            int mid = this.Width / 2;//水平
            // Worked layout, with the client area at the origin, 800 by 600, and
            // Caculate_Dpi_PX(20) returning 20: mid = 400 and midTop = 280. The top titles are 20
            // high at x 0 and 402, and the top reports span y 20 to 300. The bottom titles start
            // at 302, and the bottom reports fill 322 to 600, 278 high.
            int midTop = this.Height / 2 - QuoteFontManager.Caculate_Dpi_PX(20);

            this._TLQRepTitleRec = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, mid, QuoteFontManager.Caculate_Dpi_PX(20));
            // The right column starts 2 px past the left title, leaving a gap for the vertical
            // divider, and takes the rest of the width.
            this._TRQRepTitleRec = new Rectangle(this._TLQRepTitleRec.Right + 2, this._TLQRepTitleRec.Top, this.ClientRectangle.Right - this._TLQRepTitleRec.Right - 2, this._TLQRepTitleRec.Height);
            this._TLQRep.ClientRectangle = new Rectangle(this._TLQRepTitleRec.Left, this._TLQRepTitleRec.Bottom, this._TLQRepTitleRec.Width, midTop);
            this._TRQRep.ClientRectangle = new Rectangle(this._TRQRepTitleRec.Left, this._TRQRepTitleRec.Bottom, this._TRQRepTitleRec.Width, midTop);

            this._BLQRepTitleRec = new Rectangle(this._TLQRepTitleRec.Left, this._TLQRep.Bottom + 2, this._TLQRepTitleRec.Width, QuoteFontManager.Caculate_Dpi_PX(20));
            this._BRQRepTitleRec = new Rectangle(this._TRQRepTitleRec.Left, this._TRQRep.Bottom + 2, this._TRQRepTitleRec.Width, QuoteFontManager.Caculate_Dpi_PX(20));
            this._BLQRep.ClientRectangle = new Rectangle(this._BLQRepTitleRec.Left, this._BLQRepTitleRec.Bottom, this._BLQRepTitleRec.Width, this.ClientRectangle.Bottom - this._BLQRepTitleRec.Bottom);
            // The bottom-right report copies the bottom-left height because both start at the same
            // y.
            this._BRQRep.ClientRectangle = new Rectangle(this._BRQRepTitleRec.Left, this._BRQRepTitleRec.Bottom, this._BRQRepTitleRec.Width, this._BLQRep.Height);
            this.InvalidateRegion(this);
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            // Horizontal divider, drawn in the 2-px gap between the top reports and the bottom
            // titles.
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg,
                this._TLQRep.Left, this._TLQRep.Bottom + 1,
                this._TRQRep.Right, this._TRQRep.Bottom + 1);
     

            // Vertical divider, drawn in the 2-px column gap from the top title down to the bottom
            // edge.
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg,
                this._TLQRepTitleRec.Right + 1, this._TLQRepTitleRec.Top,
                this._TLQRepTitleRec.Right + 1, this.ClientRectangle.Bottom);

            this.DrawTitle(this._TLQRepTitleRec, "农产品", graphics);
            this.DrawTitle(this._TRQRepTitleRec, "能源化工", graphics);

            this.DrawTitle(this._BLQRepTitleRec, "基本金属", graphics);
            this.DrawTitle(this._BRQRepTitleRec, "贵金属", graphics);
        }

        /// <summary>
        /// The sector ids select the instruments each report lists; they are assigned here, not in
        /// the constructor.
        /// </summary>
        public override void SetDefault()
        {
            this._TLQRep.SectorID = "718001002";
            this._TRQRep.SectorID = "718001004";
            this._BLQRep.SectorID = "718001001";
            this._BRQRep.SectorID = "718001003";
        }

    }
}
