/*
 * Builds the US-stock main page: a row of three index trend charts across the top, with two market
 * quote lists side by side beneath it, each list under its own title strip. The constructor
 * creates the five child containers and adds them to Charts. OnSizeChanged then computes every
 * rectangle. DrawBackground reuses those rectangles for separator lines and titles, so it only
 * places them correctly after a layout pass. SetDefault gives each list a fixed sector ID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LorreNor;
using SolveZa.ReportForm;
using DalsaVexDataIO;

namespace SolveZa.QuoteMain
{
    /// <summary>
    /// 美股主页面
    /// </summary>
    public class QM_USAMainView : QM_BaseMainView
    {
        #region variable

        /// <summary>
        /// 道琼斯指数走势图
        /// </summary>
        private CS_TrendContainer _Trend1;
        /// <summary>
        /// 纳斯达克指数走势图
        /// </summary>
        private CS_TrendContainer _Trend2;
        /// <summary>
        /// 标普500指数走势图
        /// </summary>
        private CS_TrendContainer _Trend3;
        /// <summary>
        /// 左侧列表标题
        /// </summary>
        private Rectangle _LQRepTitleRec;
        /// <summary>
        /// 右侧列表标题
        /// </summary>
        private Rectangle _RQRepTitleRec;
        /// <summary>
        /// 左侧列表
        /// </summary>
        private MarketQuoteReportContainer _LQRep;
        /// <summary>
        /// 右侧列表
        /// </summary>
        private MarketQuoteReportContainer _RQRep;
        #endregion variable

        #region constructor
        /// <summary>
        /// 美股主页面
        /// </summary>
        public QM_USAMainView()
            : base()
        {
            //指数走势图
            List<TabData> l = new List<TabData>();
            // Each chart gets a one-entry tab list holding only its own index code and caption.
            l.Add(new TabData(0, "1000163972", "道琼斯指数"));
            _Trend1 = new CS_TrendContainer(l, 0);

            // A new list is built for each chart instead of clearing the old one, because the
            // previous chart was handed that list instance.
            l = new List<TabData>();
            l.Add(new TabData(0, "1000163978", "纳斯达克指数"));
            _Trend2 = new CS_TrendContainer(l, 0);

            l = new List<TabData>();
            l.Add(new TabData(0, "1000163992", "标普500指数"));
            _Trend3 = new CS_TrendContainer(l, 0);

            //列表
            _LQRep = new MarketQuoteReportContainer(MarketType.USAStock, ReportConfigDefines.ST_USAStock, ReportConfigDefines.Rep_ZHP_MarketQuote_1, true, true);
            // The two lists differ only in the report configuration passed; both are bound to the
            // US-stock market type.
            _RQRep = new MarketQuoteReportContainer(MarketType.USAStock, ReportConfigDefines.ST_USAStock, ReportConfigDefines.Rep_ZHP_MarketQuote_2, true, true);

            // The five children join Charts here, but they have no size or position until
            // OnSizeChanged runs.
            this.Charts.Add(_Trend1);
            this.Charts.Add(_Trend2);
            this.Charts.Add(_Trend3);
            this.Charts.Add(_LQRep);
            this.Charts.Add(_RQRep);
        }
        #endregion constructor

        #region override function

        protected override void OnSizeChanged(EventArgs e)
        {
            // A zero or negative size returns before the base call, so all rectangles keep their
            // last values.
            if (this.Width <= 0 || this.Height <= 0)
            {
                return;
            }
            base.OnSizeChanged(e);

            int w, h;
            // Example: Width 900 and Height 600 give w = 300 and h = 200. The charts then start at
            // 0, 302 and 604. Trend3 takes whatever width remains, so any rounding leftover lands
            // on it. The 2-pixel gaps hold the separator lines that DrawBackground draws at Right
            // + 1.
            w = Width / 3;
            h = Height / 3;
            this._Trend1.ClientRectangle = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, w, h);
            this._Trend2.ClientRectangle = new Rectangle(this._Trend1.Right + 2, this._Trend1.Top, w, h);
            this._Trend3.ClientRectangle = new Rectangle(this._Trend2.Right + 2, this._Trend1.Top, this.Right - this._Trend2.Right - 2, h);

            int y = _Trend1.Bottom + 2;
            // The title strip is a DPI-scaled 20 pixels high. The left title gets half the width,
            // and the right title gets the rest minus a 2-pixel gap.
            this._LQRepTitleRec = new Rectangle(this.ClientRectangle.Left, y, this.Width / 2, QuoteFontManager.Caculate_Dpi_PX(20));
            this._RQRepTitleRec = new Rectangle(this._LQRepTitleRec.Right + 2, _LQRepTitleRec.Top, this.Right - this._LQRepTitleRec.Right - 2, this._LQRepTitleRec.Height);

            y = this._LQRepTitleRec.Bottom;
            // The left list fills from under the title down to Bottom. The right list copies its
            // Top and Height, so both lists stay level.
            this._LQRep.ClientRectangle = new Rectangle(this.ClientRectangle.Left, y, this._LQRepTitleRec.Width, this.Bottom - y);
            this._RQRep.ClientRectangle = new Rectangle(this._RQRepTitleRec.Left, this._LQRep.Top, this._RQRepTitleRec.Width, this._LQRep.Height);
            this.InvalidateRegion(this);
        }

        public override void DrawBackground(System.Drawing.Graphics graphics)
        {
            // The base background is drawn first so the separators and titles paint over it.
            base.DrawBackground(graphics);
            //走势图内分割线
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, this._Trend1.Right + 1, this._Trend1.Top, this._Trend1.Right + 1, this._Trend1.Bottom);
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, this._Trend2.Right + 1, this._Trend2.Top, this._Trend2.Right + 1, this._Trend2.Bottom);
            // This horizontal line runs through the 2-pixel gap between the chart row and the
            // title strip.
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, this._Trend1.Left, this._Trend1.Bottom + 1, this._Trend3.Right, this._Trend3.Bottom + 1);

            //报表内分割线
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, this._LQRepTitleRec.Right + 1, _Trend1.Bottom + 1, this._LQRepTitleRec.Right + 1, this.ClientRectangle.Bottom);

            //标题
            DrawTitle(this._LQRepTitleRec, "中国概念股（在美上市）", graphics);
            DrawTitle(this._RQRepTitleRec, "知名美股", graphics);
        }

        public override void SetDefault()
        {
            // Both lists get fixed sector IDs. The lists themselves decide how these values are
            // used.
            this._LQRep.SectorID = "201001";
            this._RQRep.SectorID = "202002";
        }

        #endregion override function
    }
}
