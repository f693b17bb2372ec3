/*
 * Shows an index's counts of advancing, unchanged and declining stocks in a fixed two-row panel,
 * with labels on the first row and numbers on the second. For each market, Cm_DoCMReceiveData
 * decides which incoming detail packet type and code mean this index has changed. It then marshals
 * a redraw onto the parent control. DrawBackground does not read the packet but reads the three
 * counts from Dc by Code, so the redraw shows whatever Dc holds at paint time.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using LorreNor;
using SolveZa.Base;
using SolveZa.Service;
using EmQTCP;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 指数盘口显示
    /// </summary>
    internal class IndexPankou : InfoPanelChartBase
    {
        public IndexPankou()
            : base(false)
        {
            // The row height is fixed, and both the layout row count and the minimum height are
            // two rows.
            IsFixedRowHeight = true;
        }

        public override string ChartName
        {
            get { return "indexpankou"; }
        }

        public override int LayoutRowCount
        {
            get 
            {
                return 2;
            }
        }

        public override int LayoutMinHeight
        {
            get
            {
                // For example, a RowHeight of 20 gives a minimum height of 40.
                return RowHeight *2;
            }            
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            bool draw = false;
            // Each case sets draw only when the packet is of the type that market uses and refers
            // to this panel's Code.
            switch (Market)
            {
                case MarketType.GZQH:
                    draw = e.DataPacket is ResEmIndexDetailDataPacket && ((ResEmIndexDetailDataPacket)e.DataPacket).Code == Code;
                    break;
                case MarketType.ZJQH:
                    draw = e.DataPacket is ResCSIndexDetailDataPacket && ((ResCSIndexDetailDataPacket)e.DataPacket).Code == Code;
                    break;
                case MarketType.ZJQH2:
                    draw = e.DataPacket is ResCSIIndexDetailDataPacket && ((ResCSIIndexDetailDataPacket)e.DataPacket).Code == Code;
                    break;
                // WBZS and every ZS_ overseas market below share the same packet type and test.
                case MarketType.WBZS:
                    draw = e.DataPacket is ResGlobalIndexNewDetailDataPacket && ((ResGlobalIndexNewDetailDataPacket)e.DataPacket).Code == Code;
                    break;
                case MarketType.ZS_CN:
                    draw = e.DataPacket is ResCNIndexDetailDataPacket && ((ResCNIndexDetailDataPacket)e.DataPacket).Code == Code;
                    break;
                case MarketType.ZS_NASDAQ:
                case MarketType.ZS_NYSE:
                case MarketType.ZS_AMEX:
                case MarketType.ZS_CBOE:
                case MarketType.ZS_EDGEA:
                case MarketType.ZS_LSE:
                case MarketType.ZS_PARIS:
                case MarketType.ZS_ARGENTINA:
                case MarketType.ZS_BRAZIL:
                case MarketType.ZS_KOREA:
                case MarketType.ZS_CANADA:
                case MarketType.ZS_MEXICO:
                case MarketType.ZS_BELGIUM:
                case MarketType.ZS_ETR:
                case MarketType.ZS_AUSTRALIA:
                    draw = e.DataPacket is ResGlobalIndexNewDetailDataPacket && ((ResGlobalIndexNewDetailDataPacket)e.DataPacket).Code == Code;
                    break;
                default:
                    // Other markets accept three packet types; the index detail packet carries a
                    // list of codes, so it is matched with Contains, while the other two carry a
                    // single Code.
                    draw = (e.DataPacket is ResIndexDetailDataPacket && ((ResIndexDetailDataPacket)e.DataPacket).Codes.Contains(Code)) ||
                        (e.DataPacket is ResStockDetailLev2DataPacket && ((ResStockDetailLev2DataPacket)e.DataPacket).Code == Code) ||
                        (e.DataPacket is ResIndexStaticOrgDataPacket && ((ResIndexStaticOrgDataPacket)e.DataPacket).Code == Code);
                    break;
            }

            // A redraw happens only when ThreadSafeCheck is set and the parent is a CtrlCommon;
            // Invoke runs the parent's InvalidateRegion for this chart on the parent's thread.
            if (draw && ThreadSafeCheck && ParentControl is CtrlCommon)
            {
                QuoteControlBase.SafeDrawChart safeDraw = new QuoteControlBase.SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                ParentControl.Invoke(safeDraw, this);
            }
        }

        public override void DrawBackground(Graphics graphics)
        {
            //图和窗口区域
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            // The columns take 35%, 30% and 35% of the content width; a width of 200 gives columns
            // of 70, 60 and 70 starting at 0, 70 and 130.
            float length1 = ContentRectangle.Width * 0.35f;
            float length2 = ContentRectangle.Width * 0.30f;

            // Each label is centred on its column's midpoint in the first row, e.g. at 35, 100 and
            // 165 for a width of 200.
            graphics.DrawString("涨", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, new PointF(ContentRectangle.X + length1 / 2f, ContentRectangle.Y + RowHeight / 2), QuoteDrawService.StringFormat_VCenter_HCenter);
            graphics.DrawString("平", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, new PointF(ContentRectangle.X + length1 + length2 / 2f, ContentRectangle.Y + RowHeight / 2), QuoteDrawService.StringFormat_VCenter_HCenter);
            graphics.DrawString("跌", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, new PointF(ContentRectangle.X + length1 + length2 + length1 / 2f, ContentRectangle.Y + RowHeight / 2), QuoteDrawService.StringFormat_VCenter_HCenter);

            // With no code set, only the labels are drawn.
            if(Code != 0)
            {
                // Counts go in the second row, in the same columns as the labels, coloured up,
                // same and down.
                int nUp = Dc.GetFieldDataInt32(Code, FieldIndex.UpStocks);
                DrawTools.DrawNumber(graphics, nUp.ToString(), QuoteDrawService.BrushColorUp.Color, new RectangleF(ContentRectangle.X, ContentRectangle.Y + RowHeight, length1, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                int nSame = Dc.GetFieldDataInt32(Code, FieldIndex.SameStocks);
                DrawTools.DrawNumber(graphics, nSame.ToString(), QuoteDrawService.BrushColorSame.Color, new RectangleF(ContentRectangle.X + length1, ContentRectangle.Y + RowHeight, length2, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                int nDown = Dc.GetFieldDataInt32(Code, FieldIndex.DownStocks);
                DrawTools.DrawNumber(graphics, nDown.ToString(), QuoteDrawService.BrushColorDown.Color, new RectangleF(ContentRectangle.X + length1 + length2, ContentRectangle.Y + RowHeight, length1, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
            }
        }
    }
}
