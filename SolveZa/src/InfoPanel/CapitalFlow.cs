/*
 * Renders a capital-flow info panel for the security in Code. AddSubscribePacket builds a
 * ReqCapitalFlow request for that code. Cm_DoCMReceiveData reacts to matching
 * ResCapitalFlowDataPacket replies by asking the parent control, on its own thread, to redraw this
 * panel. DrawBackground then reads the cached data through Dc.GetCapitalFlowData and paints
 * labels, figures, a pie, net bars, ranks and ratios. The packet is never stored here, so live
 * figures appear only if Dc already holds data for Code when the repaint runs. Rows sit at
 * fractional multiples of RowHeight below ContentRectangle.Y, and money figures are raw amounts
 * divided by 10000 and rounded to match the 万元 captions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LorreNor;
using EmQTCP;
using SolveZa.Base;
using SolveZa.Service;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 资金流向窗体。
    /// </summary>
    internal class CapitalFlow : InfoPanelChartBase
    {   
        /// <summary>
        /// Passes false to the base constructor and turns off fixed row height. All drawing below
        /// places rows at fractional multiples of RowHeight, such as 2.1, 10.5 or 17.3, rather than
        /// on whole-row boundaries.
        /// </summary>
        public CapitalFlow()
            : base(false)
        {            
            IsFixedRowHeight = false;
        }

        /// <summary>
        /// Reserves 22 layout rows. The lowest drawn row, the 10日 line, starts at 20.6 row heights
        /// and is 1.1 rows tall, so it ends at 21.7 and the whole layout stays inside this count.
        /// </summary>
        public override int LayoutRowCount
        {
            get
            {
                return 22;
            }
        }

        /// <summary>
        /// Minimum height is the smallest row height times the 22 layout rows. For example, a
        /// MinRowHeight of 20 gives 440 pixels.
        /// </summary>
        public override int LayoutMinHeight
        {
            get
            {
                return MinRowHeight*LayoutRowCount;
            }
        }

        /// <summary>
        /// Fixed identifier string for this chart type; nothing else in this class reads it.
        /// </summary>
        public override string ChartName
        {
            get { return "capitalflow"; }
        }

        /// <summary>
        /// 增加订阅请求。
        /// </summary>
        public override List<DataPacket> AddSubscribePacket()
        {
            // A Code of 0 means no security is selected. In that case the method returns null
            // instead of a request list, which matches the placeholder branch that DrawBackground
            // takes for the same value.
            if (Code == 0) return null;
            // Only the code is set on the request; the message id is read from the packet on the
            // next lines.
            ReqCapitalFlow req = new ReqCapitalFlow();
            req.Code = Code;
            // Stores the new request's message id in CurrentMsgId before handing back a
            // one-element list holding that request.
            CurrentMsgId = req.MsgId;
            return new List<DataPacket>() { req };
        }

        /// <summary>
        /// Receives every incoming packet but acts only on capital-flow replies whose data carries
        /// the current Code, and only once the parent control has a window handle. Control.Invoke
        /// throws without a handle, so the handle check must stay. The handler copies no data; it
        /// only triggers a redraw, and that redraw reads from Dc.
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // The type test comes first, and && short-circuits, so the cast to
            // ResCapitalFlowDataPacket only runs on packets of that type. Replies for any other
            // code are ignored, which keeps stale answers for a previous security from causing
            // repaints.
            if (e.DataPacket is ResCapitalFlowDataPacket && ((ResCapitalFlowDataPacket)e.DataPacket).CapitalFlowData.Code == Code && ParentControl.IsHandleCreated)
            {
                // A redraw is requested only when the parent is a CtrlCommon, because
                // InvalidateRegion is taken from that type. Any other parent gets no repaint from
                // this handler.
                if (ParentControl is CtrlCommon)
                {
                    // Method-group conversion binds the parent's InvalidateRegion to a
                    // SafeDrawChart delegate so it can be marshalled by Invoke.
                    QuoteControlBase.SafeDrawChart safeDrawChart = ((CtrlCommon)ParentControl).InvalidateRegion;
                    // Invoke runs the delegate synchronously on the thread that owns the parent's
                    // handle. The parent's InvalidateRegion is therefore called with this panel as
                    // its argument on that thread, even when the packet arrives on another thread.
                    ParentControl.Invoke(safeDrawChart, this);
                }
            }
        }

        /// <summary>
        /// Paints the whole panel in one pass. It draws the static captions and grid lines first,
        /// then either placeholders or live values, depending on Code and on the cached data.
        /// Columns split the content width at 0.3 and 0.65 into label, inflow and outflow parts.
        /// The top block uses the left half for numbers and the right half for the pie.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            // Clears the full client area, not just ContentRectangle, so the padding around the
            // content is repainted too.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            //主力流入            
            RectangleF rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y, ContentRectangle.Width * 0.6f, RowHeight);
            // The inflow caption takes the left 60 percent of the top row; its value is drawn one
            // row lower.
            graphics.DrawString("主力流入(万元)", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            //主力流出
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 2.1f * RowHeight, ContentRectangle.Width * 0.6f, RowHeight);
            graphics.DrawString("主力流出(万元)", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            // Dashed separator between the inflow and outflow blocks. It runs from the left
            // padding to just past half width, where the pie area begins.
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderDashColor, ContentRectangle.X - HorizontalPadding, ContentRectangle.Y - 1 + 2.1f * RowHeight, ContentRectangle.X + ContentRectangle.Width * 0.5f + HorizontalPadding, ContentRectangle.Y - 1 + 2.1f * RowHeight);
            // Vertical dashed divider at half width plus padding. It runs from the top down to 4.2
            // rows and separates the inflow and outflow numbers on the left from the pie on the
            // right.
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderDashColor, ContentRectangle.X + ContentRectangle.Width * 0.5f + HorizontalPadding, ContentRectangle.Y, ContentRectangle.X + ContentRectangle.Width * 0.5f + HorizontalPadding, ContentRectangle.Y + 4.2f * RowHeight - 1);
            //主力净流入金额
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 4.2f * RowHeight, ContentRectangle.Width * .65f, 1.1f * RowHeight);
            // Solid full-width rule one pixel above the net inflow row at 4.2 rows, extended by
            // HorizontalPadding on both sides.
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, rect.X - HorizontalPadding, rect.Y - 1, rect.X + ContentRectangle.Width + HorizontalPadding, rect.Y - 1);
            graphics.DrawString("主力净流入(万元)", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            //列头
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 5.3f * RowHeight, ContentRectangle.Width * .35f, RowHeight);
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, rect.X - HorizontalPadding, rect.Y - 1, rect.X + ContentRectangle.Width + HorizontalPadding, rect.Y - 1);
            graphics.DrawString("(万元)", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f, ContentRectangle.Y + 5.3f * RowHeight, ContentRectangle.Width * 0.35f, RowHeight);
            graphics.DrawString("流入", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 5.3f * RowHeight, ContentRectangle.Width * 0.35f, RowHeight);
            graphics.DrawString("流出", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            //项目
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 6.3f * RowHeight, ContentRectangle.Width * 0.3f, RowHeight);
            graphics.DrawString("超大", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 7.3f * RowHeight, ContentRectangle.Width * 0.3f, RowHeight);
            graphics.DrawString("大单", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 8.3f * RowHeight, ContentRectangle.Width * 0.3f, RowHeight);
            graphics.DrawString("中单", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 9.3f * RowHeight, ContentRectangle.Width * 0.3f, RowHeight);
            graphics.DrawString("小单", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            // The net section starts at 10.5 rows plus 2 pixels, and its rows step by 1.1 rather
            // than 1. The extra space leaves room for the 13-pixel bars drawn beside these
            // captions.
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 10.5f * RowHeight + 2, ContentRectangle.Width * 0.3f, RowHeight);//净流入----
            // This rule sits 3 pixels above the first net row, so it stays clear of the caption
            // text.
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, rect.X - HorizontalPadding, rect.Y - 3, rect.X + ContentRectangle.Width + HorizontalPadding, rect.Y - 3);
            graphics.DrawString("净超大", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 11.6f * RowHeight + 2, ContentRectangle.Width * 0.3f, RowHeight);
            graphics.DrawString("净大单", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 12.7f * RowHeight + 2, ContentRectangle.Width * 0.3f, RowHeight);
            graphics.DrawString("净中单", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 13.8f * RowHeight + 2, ContentRectangle.Width * 0.3f, RowHeight);
            graphics.DrawString("净小单", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            // Vertical dashed zero line at 0.65 width across the four net rows. Positive bars grow
            // left from it and negative bars grow right.
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderDashColor, ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 10.5f * RowHeight, ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 14.9f * RowHeight);
            // Dashed baseline under the net rows, from 0.3 width to the right edge, directly above
            // the axis labels drawn at 14.9 rows.
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderDashColor, ContentRectangle.X + ContentRectangle.Width * 0.3f, ContentRectangle.Y + 14.9f * RowHeight, ContentRectangle.X + ContentRectangle.Width, ContentRectangle.Y + 14.9f * RowHeight);
            //时间,总排名,增仓占比
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 16.2f * RowHeight, ContentRectangle.Width * 0.3f, 1.1f * RowHeight);
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, rect.X - HorizontalPadding, rect.Y - 3, rect.X + ContentRectangle.Width + HorizontalPadding, rect.Y - 3);
            graphics.DrawString("时间", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            // The rank and ratio headers start 4 pixels into their columns and are right-aligned,
            // like the values drawn under them.
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f + 4, ContentRectangle.Y + 16.2f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            graphics.DrawString("总排名", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f + 4, ContentRectangle.Y + 16.2f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            graphics.DrawString("增仓占比", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            // Measures the width of the two-character caption. Each day label below is drawn into
            // a box this wide plus 2, with its first part left-aligned and 日 right-aligned. This
            // way 3日, 5日 and 10日 span the same width as 今日.
            float fontCharWidth = graphics.MeasureString("今日", QuoteFontManager.CurrentQuoteFont.Font10).Width;
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 17.3f * RowHeight, fontCharWidth + 2, 1.1f * RowHeight);
            graphics.DrawString("今", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            graphics.DrawString("日", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 18.4f * RowHeight, fontCharWidth + 2, 1.1f * RowHeight);
            graphics.DrawString("3", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            graphics.DrawString("日", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 19.5f * RowHeight, fontCharWidth + 2, 1.1f * RowHeight);
            graphics.DrawString("5", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            graphics.DrawString("日", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 20.6f * RowHeight, fontCharWidth + 2, 1.1f * RowHeight);
            graphics.DrawString("10", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            graphics.DrawString("日", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            // The captions above are drawn in every state. With no security selected, fixed zero
            // values fill the value slots and nothing else is drawn.
            if (Code == 0)
            {
                DrawDefaultValue(graphics);
                return;
            }
            // Values come from the data cache keyed by Code, not from the received packet. If
            // nothing is cached yet, the panel keeps only the captions and lines.
            var capitalFlowData = Dc.GetCapitalFlowData(Code);
            if (capitalFlowData == null) return;
            //资金流入流出
            var rectValue = new RectangleF(ContentRectangle.X, ContentRectangle.Y + RowHeight, ContentRectangle.Width / 2, 1.1f * RowHeight);
            // Main inflow is the buy amount of the large and extra-large orders (indexes 2 and 3)
            // in units of 10000. Convert.ToInt32 rounds to the nearest whole number, with halves
            // going to even. For example, 12,345,678 + 7,654,322 = 20,000,000, which gives 2000.
            var valueIn = Convert.ToInt32((capitalFlowData.FlowItems[2].AmountBuy + capitalFlowData.FlowItems[3].AmountBuy) / 10000);
            // Drawn right-aligned in the left half at row 1, in the up colour, under the inflow
            // caption.
            DrawTools.DrawNumber(graphics, valueIn.ToString(), QuoteDrawService.BrushColorUp.Color, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            rectValue = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 3.1f * RowHeight, ContentRectangle.Width / 2, 1.1f * RowHeight);
            // Main outflow is the matching sum of sell amounts, drawn in the sell colour at 3.1
            // rows.
            var valueOut = Convert.ToInt32((capitalFlowData.FlowItems[2].AmountSell + capitalFlowData.FlowItems[3].AmountSell) / 10000);
            DrawTools.DrawNumber(graphics, valueOut.ToString(), QuoteDrawService.BrushColorPieSellS.Color, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            //饼图
            double all = 0;//总资金量            
            // The pie total is every item's buy plus sell amount. When FlowItems holds exactly the
            // four indexed items, the eight sweeps below add up to 360 degrees.
            foreach (CapitalFlowDetailItem item in capitalFlowData.FlowItems)
            {
                all += item.AmountBuy; all += item.AmountSell;
            }
            // Keeps the sweep divisions below from dividing by zero.
            if (all == 0) all = 1;
            // Centres an area 4.2 MinRowHeight wide in the right half, and the 4-MinRowHeight pie
            // starts at that area's left edge. Example: a width of 200 and MinRowHeight of 20 give
            // X + 100 + 0.5 × (100 − 84) = X + 108, so the pie spans X + 108 to X + 188.
            float pie_x = Convert.ToSingle(ContentRectangle.X + ContentRectangle.Width * 0.5 + 0.5 * (ContentRectangle.Width * 0.5 - 4.2 * MinRowHeight));
            // The vertical offset grows by twice the extra row height above the minimum. When
            // RowHeight equals MinRowHeight, the pie's top touches ContentRectangle.Y.
            float pie_y = ContentRectangle.Y + (RowHeight - MinRowHeight) * 2;
            float pie_width = 4 * MinRowHeight;
            float pie_height = 4 * MinRowHeight;
            float pie_start;
            float pie_sweep = 0;
            pie_start = -90;
            // High-quality smoothing is switched on only for the pie slices and set back to
            // HighSpeed right after the last one. All text and lines drawn afterwards use
            // high-speed mode.
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // Slices go clockwise from twelve o'clock (-90 degrees): sell sizes from largest to
            // smallest, then buy sizes from smallest to largest. The two small-order slices meet
            // in the middle and the extra-large ones close the ring. Each sweep is that amount's
            // share of all eight amounts times 360; for example, 1/8 of the total gives 45
            // degrees. If every amount is zero, all is set to 1 so each sweep is 0.
            pie_sweep = Convert.ToSingle((capitalFlowData.FlowItems[3].AmountSell / all) * 360);//卖超单
            // Each slice is filled and then outlined with PenBoard, which draws the borders
            // between neighbouring slices.
            graphics.FillPie(QuoteDrawService.BrushColorPieSellXL, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            graphics.DrawPie(QuoteDrawService.PenBoard, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            // Adding each sweep to the start angle keeps the slices contiguous around the ring.
            // Reordering these blocks changes where each colour lands.
            pie_start += pie_sweep;
            pie_sweep = Convert.ToSingle((capitalFlowData.FlowItems[2].AmountSell / all) * 360);//卖大单
            graphics.FillPie(QuoteDrawService.BrushColorPieSellL, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            graphics.DrawPie(QuoteDrawService.PenBoard, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            pie_start += pie_sweep;
            pie_sweep = Convert.ToSingle((capitalFlowData.FlowItems[1].AmountSell / all) * 360);//卖中单
            graphics.FillPie(QuoteDrawService.BrushColorPieSellM, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            graphics.DrawPie(QuoteDrawService.PenBoard, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            pie_start += pie_sweep;
            pie_sweep = Convert.ToSingle((capitalFlowData.FlowItems[0].AmountSell / all) * 360);//卖小单
            graphics.FillPie(QuoteDrawService.BrushColorPieSellS, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            graphics.DrawPie(QuoteDrawService.PenBoard, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            pie_start += pie_sweep;
            pie_sweep = Convert.ToSingle((capitalFlowData.FlowItems[0].AmountBuy / all) * 360);//买小单
            graphics.FillPie(QuoteDrawService.BrushColorPieBuyS, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            graphics.DrawPie(QuoteDrawService.PenBoard, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            pie_start += pie_sweep;
            pie_sweep = Convert.ToSingle((capitalFlowData.FlowItems[1].AmountBuy / all) * 360);//买中单
            graphics.FillPie(QuoteDrawService.BrushColorPieBuyM, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            graphics.DrawPie(QuoteDrawService.PenBoard, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            pie_start += pie_sweep;
            pie_sweep = Convert.ToSingle((capitalFlowData.FlowItems[2].AmountBuy / all) * 360);//买大单
            graphics.FillPie(QuoteDrawService.BrushColorPieBuyL, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            graphics.DrawPie(QuoteDrawService.PenBoard, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            pie_start += pie_sweep;
            pie_sweep = Convert.ToSingle((capitalFlowData.FlowItems[3].AmountBuy / all) * 360);//买超单
            graphics.FillPie(QuoteDrawService.BrushColorPieBuyXL, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            graphics.DrawPie(QuoteDrawService.PenBoard, pie_x, pie_y, pie_width, pie_height, pie_start, pie_sweep);
            pie_start += pie_sweep;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            //净资金流入
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.6f, ContentRectangle.Y + 4.2f * RowHeight, ContentRectangle.Width * 0.3f, 1.1f * RowHeight);
            // Net is taken from the already rounded inflow and outflow values. For example, 2000
            // in and 1500 out give 500.
            var value = valueIn - valueOut;
            // Only the magnitude is printed, and the colour carries the sign. Positive values use
            // the up colour; zero and negative values use the sell colour. For example, −300 shows
            // as 300 in the sell colour.
            DrawTools.DrawNumber(graphics, value > 0 ? value.ToString() : (value * -1).ToString(), value > 0 ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorPieSellS.Color, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            //项目
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f, ContentRectangle.Y + 6.3f * RowHeight, ContentRectangle.Width * 0.35f - 12, RowHeight);
            // Extra-large buy amount (index 3), in units of 10000 and rounded, in the up colour.
            DrawTools.DrawNumber(graphics, Convert.ToInt32(capitalFlowData.FlowItems[3].AmountBuy / 10000).ToString(), QuoteDrawService.BrushColorUp.Color, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            // The square sits at the inflow column's right edge, 0.65 width minus 11, and is
            // centred vertically by (RowHeight − 11) / 2. For example, a RowHeight of 21 gives a
            // 5-pixel offset.
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - 11, ContentRectangle.Y + 6.3f * RowHeight + (RowHeight - 11) / 2, 11, 11);
            graphics.FillRectangle(QuoteDrawService.BrushColorPieBuyXL, rectValue);

            // The outflow column starts at 0.65 width; its legend square is pinned to the panel's
            // right edge.
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 6.3f * RowHeight, ContentRectangle.Width * 0.35f - 12, RowHeight);
            // Extra-large sell amount, drawn in the sell colour, with a square in the extra-large
            // sell brush.
            DrawTools.DrawNumber(graphics, Convert.ToInt32(capitalFlowData.FlowItems[3].AmountSell / 10000).ToString(), QuoteDrawService.BrushColorPieSellS.Color, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width - 11, ContentRectangle.Y + 6.3f * RowHeight + (RowHeight - 11) / 2, 11, 11);
            graphics.FillRectangle(QuoteDrawService.BrushColorPieSellXL, rectValue);

            // Large orders (index 2) at 7.3 rows, laid out the same way.
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f, ContentRectangle.Y + 7.3f * RowHeight, ContentRectangle.Width * 0.35f - 12, RowHeight);
            DrawTools.DrawNumber(graphics, Convert.ToInt32(capitalFlowData.FlowItems[2].AmountBuy / 10000).ToString(), QuoteDrawService.BrushColorUp.Color, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - 11, ContentRectangle.Y + 7.3f * RowHeight + (RowHeight - 11) / 2, 11, 11);
            graphics.FillRectangle(QuoteDrawService.BrushColorPieBuyL, rectValue);

            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 7.3f * RowHeight, ContentRectangle.Width * 0.35f - 12, RowHeight);
            DrawTools.DrawNumber(graphics, Convert.ToInt32(capitalFlowData.FlowItems[2].AmountSell / 10000).ToString(), QuoteDrawService.BrushColorPieSellS.Color, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width - 11, ContentRectangle.Y + 7.3f * RowHeight + (RowHeight - 11) / 2, 11, 11);
            graphics.FillRectangle(QuoteDrawService.BrushColorPieSellL, rectValue);

            // Medium orders (index 1) at 8.3 rows.
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f, ContentRectangle.Y + 8.3f * RowHeight, ContentRectangle.Width * 0.35f - 12, RowHeight);
            DrawTools.DrawNumber(graphics, Convert.ToInt32(capitalFlowData.FlowItems[1].AmountBuy / 10000).ToString(), QuoteDrawService.BrushColorUp.Color, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - 11, ContentRectangle.Y + 8.3f * RowHeight + (RowHeight - 11) / 2, 11, 11);
            graphics.FillRectangle(QuoteDrawService.BrushColorPieBuyM, rectValue);

            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 8.3f * RowHeight, ContentRectangle.Width * 0.35f - 12, RowHeight);
            DrawTools.DrawNumber(graphics, Convert.ToInt32(capitalFlowData.FlowItems[1].AmountSell / 10000).ToString(), QuoteDrawService.BrushColorPieSellS.Color, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width - 11, ContentRectangle.Y + 8.3f * RowHeight + (RowHeight - 11) / 2, 11, 11);
            graphics.FillRectangle(QuoteDrawService.BrushColorPieSellM, rectValue);

            // Small orders (index 0) at 9.3 rows. The small sell square and the outflow text share
            // the BrushColorPieSellS colour.
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f, ContentRectangle.Y + 9.3f * RowHeight, ContentRectangle.Width * 0.35f - 12, RowHeight);
            DrawTools.DrawNumber(graphics, Convert.ToInt32(capitalFlowData.FlowItems[0].AmountBuy / 10000).ToString(), QuoteDrawService.BrushColorUp.Color, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - 11, ContentRectangle.Y + 9.3f * RowHeight + (RowHeight - 11) / 2, 11, 11);
            graphics.FillRectangle(QuoteDrawService.BrushColorPieBuyS, rectValue);

            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 9.3f * RowHeight, ContentRectangle.Width * 0.35f - 12, RowHeight);
            DrawTools.DrawNumber(graphics, Convert.ToInt32(capitalFlowData.FlowItems[0].AmountSell / 10000).ToString(), QuoteDrawService.BrushColorPieSellS.Color, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width - 11, ContentRectangle.Y + 9.3f * RowHeight + (RowHeight - 11) / 2, 11, 11);
            graphics.FillRectangle(QuoteDrawService.BrushColorPieSellS, rectValue);
            //净资金流入
            double max_value = 0;
            // The bar scale is the largest absolute net amount over all items, so the longest bar
            // fills the whole 0.35-width half on its side.
            for (int i = 0; i < capitalFlowData.FlowItems.Length; i++)
            {
                max_value = Math.Max(max_value, Math.Abs(capitalFlowData.FlowItems[i].AmountNet));
            }
            // Keeps the bar divisions from dividing by zero when every net amount is 0; all bars
            // then have zero width.
            if (max_value == 0) max_value = 1;
            // X position of the zero axis, rounded to a whole pixel at 0.65 width, which is where
            // the dashed line was drawn earlier.
            int value_start = Convert.ToInt32((ContentRectangle.X + ContentRectangle.Width * 0.65));
            // For a positive net, the bar length is net ÷ max × 0.35 width, and the bar is drawn
            // leftward so it ends on the zero axis. Example: a max of 8,000,000, a net of
            // 2,000,000 and a width of 200 give a 17.5-pixel bar starting 17.5 pixels left of the
            // axis. Otherwise, the negated net gives a bar that starts at the axis and extends
            // right; a net of exactly 0 takes that branch with zero width.
            if (capitalFlowData.FlowItems[3].AmountNet > 0)
                graphics.FillRectangle(QuoteDrawService.BrushColorPieBuyS, Convert.ToSingle(value_start - (capitalFlowData.FlowItems[3].AmountNet / max_value) * ContentRectangle.Width * 0.35)
                    , Convert.ToSingle(ContentRectangle.Y + 10.5f * RowHeight + 2 + 0.5 * (RowHeight - RowCharHeight))
                    , Convert.ToSingle((capitalFlowData.FlowItems[3].AmountNet / max_value) * ContentRectangle.Width * 0.35), 13);
            else
                graphics.FillRectangle(QuoteDrawService.BrushColorPieSellS, Convert.ToSingle(value_start)
                    , Convert.ToSingle(ContentRectangle.Y + 10.5f * RowHeight + 2 + 0.5 * (RowHeight - RowCharHeight)), Convert.ToSingle(((-1 * capitalFlowData.FlowItems[3].AmountNet) / max_value) * ContentRectangle.Width * 0.35), 13);
            // Same rule for large orders (index 2) at 11.6 rows.
            if (capitalFlowData.FlowItems[2].AmountNet > 0)
                graphics.FillRectangle(QuoteDrawService.BrushColorPieBuyS, Convert.ToSingle(value_start - (capitalFlowData.FlowItems[2].AmountNet / max_value) * ContentRectangle.Width * 0.35)
                    , Convert.ToSingle(ContentRectangle.Y + 11.6f * RowHeight + 2 + 0.5 * (RowHeight - RowCharHeight))
                    , Convert.ToSingle((capitalFlowData.FlowItems[2].AmountNet / max_value) * ContentRectangle.Width * 0.35), 13);
            else
                graphics.FillRectangle(QuoteDrawService.BrushColorPieSellS, Convert.ToSingle(value_start)
                    , Convert.ToSingle(ContentRectangle.Y + 11.6f * RowHeight + 2 + 0.5 * (RowHeight - RowCharHeight)), Convert.ToSingle(((-1 * capitalFlowData.FlowItems[2].AmountNet) / max_value) * ContentRectangle.Width * 0.35), 13);
            // Same rule for medium orders (index 1) at 12.7 rows.
            if (capitalFlowData.FlowItems[1].AmountNet > 0)
                graphics.FillRectangle(QuoteDrawService.BrushColorPieBuyS, Convert.ToSingle(value_start - (capitalFlowData.FlowItems[1].AmountNet / max_value) * ContentRectangle.Width * 0.35)
                    , Convert.ToSingle(ContentRectangle.Y + 12.7f * RowHeight + 2 + 0.5 * (RowHeight - RowCharHeight))
                    , Convert.ToSingle((capitalFlowData.FlowItems[1].AmountNet / max_value) * ContentRectangle.Width * 0.35), 13);
            else
                graphics.FillRectangle(QuoteDrawService.BrushColorPieSellS, Convert.ToSingle(value_start)
                    , Convert.ToSingle(ContentRectangle.Y + 12.7f * RowHeight + 2 + 0.5 * (RowHeight - RowCharHeight)), Convert.ToSingle(((-1 * capitalFlowData.FlowItems[1].AmountNet) / max_value) * ContentRectangle.Width * 0.35), 13);
            // Same rule for small orders (index 0) at 13.8 rows, the last net bar.
            if (capitalFlowData.FlowItems[0].AmountNet > 0)
                graphics.FillRectangle(QuoteDrawService.BrushColorPieBuyS, Convert.ToSingle(value_start - (capitalFlowData.FlowItems[0].AmountNet / max_value) * ContentRectangle.Width * 0.35)
                    , Convert.ToSingle(ContentRectangle.Y + 13.8f * RowHeight + 2 + 0.5 * (RowHeight - RowCharHeight))
                    , Convert.ToSingle((capitalFlowData.FlowItems[0].AmountNet / max_value) * ContentRectangle.Width * 0.35), 13);
            else
                graphics.FillRectangle(QuoteDrawService.BrushColorPieSellS, Convert.ToSingle(value_start)
                    , Convert.ToSingle(ContentRectangle.Y + 13.8f * RowHeight + 2 + 0.5 * (RowHeight - RowCharHeight)), Convert.ToSingle(((-1 * capitalFlowData.FlowItems[0].AmountNet) / max_value) * ContentRectangle.Width * 0.35), 13);
            //大单净流入
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f, ContentRectangle.Y + 14.9f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);

            // The axis labels reuse max_value, converted to units of 10000 and rounded. The left
            // end shows the max, the centre shows 0, and the right end shows its negation; for
            // example, 8,000,000 gives 800, 0 and −800. max_value is overwritten here, so any bar
            // drawn after this line would need the raw scale again.
            max_value = Convert.ToInt32(max_value / 10000);
            // The max label is left-aligned from 0.3 width, under the far end of the longest
            // possible positive bar.
            DrawTools.DrawNumber(graphics, max_value.ToString(), QuoteDrawService.BrushColorUp.Color, rectValue, QuoteDrawService.StringFormat_VCenter_HLeft);
            // Centres the 0 on the zero axis using the inherited FontCharWidth, not the local
            // fontCharWidth measured earlier.
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - FontCharWidth * 0.5f, ContentRectangle.Y + 14.9f * RowHeight, FontCharWidth, 1.1f * RowHeight);
            DrawTools.DrawNumber(graphics, "0", QuoteDrawService.BrushColorSame.Color, rectValue, QuoteDrawService.StringFormat_VCenter_HCenter);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 14.9f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            // The negated max is right-aligned at the right edge, under the far end of the longest
            // possible negative bar.
            DrawTools.DrawNumber(graphics, (max_value * -1).ToString(), QuoteDrawService.BrushColorPieSellS.Color, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            // The widths of 第 and 名 are measured once and reused for all four rank rows.
            var data_size_ming = graphics.MeasureString("名", QuoteFontManager.CurrentQuoteFont.Font10);
            var data_size_di = graphics.MeasureString("第", QuoteFontManager.CurrentQuoteFont.Font10);
            // Each rank row is built from three pieces. 名 is right-aligned at the end of the rank
            // column. The rank number is placed just left of it by subtracting both measured
            // widths. 第 goes left of the number, and the +7 and +12 offsets pull the measured
            // boxes together into one phrase. FlowDays[0] to [3] fill the 今日, 3日, 5日 and 10日 rows
            // in that order.
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f + 4, ContentRectangle.Y + 17.3f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            graphics.DrawString("名", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            // The rank is measured per row because its digit count decides where 第 goes; a
            // three-digit rank pushes 第 further left than a one-digit rank.
            var data_size = graphics.MeasureString(capitalFlowData.FlowDays[0].RankRec.ToString(), QuoteFontManager.CurrentQuoteFont.Font10);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - data_size_ming.Width - data_size.Width + 7, ContentRectangle.Y + 17.3f * RowHeight, data_size.Width, 1.1f * RowHeight);
            // The rank number uses the name brush, while 第 and 名 use the normal brush.
            graphics.DrawString(capitalFlowData.FlowDays[0].RankRec.ToString(), QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorName, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - data_size_ming.Width - data_size.Width - data_size_di.Width + 12, ContentRectangle.Y + 17.3f * RowHeight, data_size_di.Width, 1.1f * RowHeight);
            graphics.DrawString("第", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f + 4, ContentRectangle.Y + 18.4f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            graphics.DrawString("名", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            // Same three-piece layout for the 3日 row, using FlowDays[1].
            data_size = graphics.MeasureString(capitalFlowData.FlowDays[1].RankRec.ToString(), QuoteFontManager.CurrentQuoteFont.Font10);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - data_size_ming.Width - data_size.Width + 7, ContentRectangle.Y + 18.4f * RowHeight, data_size.Width, 1.1f * RowHeight);
            graphics.DrawString(capitalFlowData.FlowDays[1].RankRec.ToString(), QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorName, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - data_size_ming.Width - data_size.Width - data_size_di.Width + 12, ContentRectangle.Y + 18.4f * RowHeight, data_size_di.Width, 1.1f * RowHeight);
            graphics.DrawString("第", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f + 4, ContentRectangle.Y + 19.5f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            graphics.DrawString("名", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            // Same layout for the 5日 row, using FlowDays[2].
            data_size = graphics.MeasureString(capitalFlowData.FlowDays[2].RankRec.ToString(), QuoteFontManager.CurrentQuoteFont.Font10);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - data_size_ming.Width - data_size.Width + 7, ContentRectangle.Y + 19.5f * RowHeight, data_size.Width, 1.1f * RowHeight);
            graphics.DrawString(capitalFlowData.FlowDays[2].RankRec.ToString(), QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorName, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - data_size_ming.Width - data_size.Width - data_size_di.Width + 12, ContentRectangle.Y + 19.5f * RowHeight, data_size_di.Width, 1.1f * RowHeight);
            graphics.DrawString("第", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f + 4, ContentRectangle.Y + 20.6f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            graphics.DrawString("名", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            // Same layout for the 10日 row, using FlowDays[3].
            data_size = graphics.MeasureString(capitalFlowData.FlowDays[3].RankRec.ToString(), QuoteFontManager.CurrentQuoteFont.Font10);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - data_size_ming.Width - data_size.Width + 7, ContentRectangle.Y + 20.6f * RowHeight, data_size.Width, 1.1f * RowHeight);
            graphics.DrawString(capitalFlowData.FlowDays[3].RankRec.ToString(), QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorName, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - data_size_ming.Width - data_size.Width - data_size_di.Width + 12, ContentRectangle.Y + 20.6f * RowHeight, data_size_di.Width, 1.1f * RowHeight);
            graphics.DrawString("第", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
            //增仓占比
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 17.3f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            // LargeNetRange is divided by 100 and then formatted with "P", which multiplies by 100
            // again. The printed figure is therefore LargeNetRange itself with a percent sign; for
            // example, 2.5 becomes 0.025 and prints as 2.50% with two percent decimals. Zero and
            // positive values use the up colour, and negative values use the sell colour.
            DrawTools.DrawNumber(graphics,
                (capitalFlowData.FlowDays[0].LargeNetRange / 100f).ToString("P"),
                capitalFlowData.FlowDays[0].LargeNetRange >= 0 ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorPieSellS.Color,
                rectValue, QuoteDrawService.StringFormat_VCenter_HRight);

            // Ratio for the 3日 row, from FlowDays[1], with the same formatting and colour rule.
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 18.4f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            DrawTools.DrawNumber(graphics,
                (capitalFlowData.FlowDays[1].LargeNetRange / 100f).ToString("P"),
                capitalFlowData.FlowDays[1].LargeNetRange >= 0 ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorPieSellS.Color,
                rectValue, QuoteDrawService.StringFormat_VCenter_HRight);

            // Ratio for the 5日 row, from FlowDays[2].
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 19.5f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            DrawTools.DrawNumber(graphics,
                (capitalFlowData.FlowDays[2].LargeNetRange / 100f).ToString("P"),
                capitalFlowData.FlowDays[2].LargeNetRange >= 0 ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorPieSellS.Color,
                rectValue, QuoteDrawService.StringFormat_VCenter_HRight);

            // Ratio for the 10日 row, from FlowDays[3].
            rectValue = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 20.6f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            DrawTools.DrawNumber(graphics,
                (capitalFlowData.FlowDays[3].LargeNetRange / 100f).ToString("P"),
                capitalFlowData.FlowDays[3].LargeNetRange >= 0 ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorPieSellS.Color,
                rectValue, QuoteDrawService.StringFormat_VCenter_HRight);
        }

        /// <summary>
        /// Fills the value slots with zeros when Code is 0, at the same row positions
        /// DrawBackground uses for live data. It draws no pie, net bars or axis labels. Legend
        /// squares here are RowCharHeight on a side and anchored at each row's top rather than
        /// centred with the fixed 11-pixel size.
        /// </summary>
        private void DrawDefaultValue(Graphics graphics)
        {
            var rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + RowHeight, ContentRectangle.Width / 2, 1.1f * RowHeight);            
            // The inflow and outflow placeholders are both drawn in bold with the up brush,
            // without the sell colour used for live outflow.
            graphics.DrawString("0", QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorUp, rect, QuoteDrawService.StringFormat_VCenter_HRight);

            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 3.1f * RowHeight, ContentRectangle.Width / 2, 1.1f * RowHeight);
            graphics.DrawString("0", QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorUp, rect, QuoteDrawService.StringFormat_VCenter_HRight);

            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.6f, ContentRectangle.Y + 4.2f * RowHeight, ContentRectangle.Width * 0.3f, 1.1f * RowHeight);
            // The net placeholder at 4.2 rows uses the normal colour, since a zero has no sign to
            // colour.
            graphics.DrawString("0", QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HRight);

            // Each order-size row shows zero in both columns, next to a legend square coloured
            // like the matching pie slice, so the legend stays readable with no data.
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f, ContentRectangle.Y + 6.3f * RowHeight, ContentRectangle.Width * 0.35f - RowCharHeight, RowHeight);
            graphics.DrawString("0", QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorUp, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - RowCharHeight, ContentRectangle.Y + 6.3f * RowHeight, RowCharHeight, RowCharHeight);
            graphics.FillRectangle(QuoteDrawService.BrushColorPieBuyXL, rect);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 6.3f * RowHeight, ContentRectangle.Width * 0.35f - RowCharHeight, RowHeight);
            // The outflow zeros use the extra-large sell brush for their text.
            graphics.DrawString("0", QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorPieSellXL, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width - RowCharHeight, ContentRectangle.Y + 6.3f * RowHeight, RowCharHeight, RowCharHeight);
            graphics.FillRectangle(QuoteDrawService.BrushColorPieSellXL, rect);

            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f, ContentRectangle.Y + 7.3f * RowHeight, ContentRectangle.Width * 0.35f - RowCharHeight, RowHeight);
            graphics.DrawString("0", QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorUp, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - RowCharHeight, ContentRectangle.Y + 7.3f * RowHeight, RowCharHeight, RowCharHeight);
            graphics.FillRectangle(QuoteDrawService.BrushColorPieBuyL, rect);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 7.3f * RowHeight, ContentRectangle.Width * 0.35f - RowCharHeight, RowHeight);
            graphics.DrawString("0", QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorPieSellXL, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width - RowCharHeight, ContentRectangle.Y + 7.3f * RowHeight, RowCharHeight, RowCharHeight);
            graphics.FillRectangle(QuoteDrawService.BrushColorPieSellL, rect);

            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f, ContentRectangle.Y + 8.3f * RowHeight, ContentRectangle.Width * 0.35f - RowCharHeight, RowHeight);
            graphics.DrawString("0", QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorUp, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - RowCharHeight, ContentRectangle.Y + 8.3f * RowHeight, RowCharHeight, RowCharHeight);
            graphics.FillRectangle(QuoteDrawService.BrushColorPieBuyM, rect);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 8.3f * RowHeight, ContentRectangle.Width * 0.35f - RowCharHeight, RowHeight);
            graphics.DrawString("0", QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorPieSellXL, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width - RowCharHeight, ContentRectangle.Y + 8.3f * RowHeight, RowCharHeight, RowCharHeight);
            graphics.FillRectangle(QuoteDrawService.BrushColorPieSellM, rect);

            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f, ContentRectangle.Y + 9.3f * RowHeight, ContentRectangle.Width * 0.35f - RowCharHeight, RowHeight);
            graphics.DrawString("0", QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorUp, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f - RowCharHeight, ContentRectangle.Y + 9.3f * RowHeight, RowCharHeight, RowCharHeight);
            graphics.FillRectangle(QuoteDrawService.BrushColorPieBuyS, rect);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 9.3f * RowHeight, ContentRectangle.Width * 0.35f - RowCharHeight, RowHeight);
            graphics.DrawString("0", QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorPieSellXL, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width - RowCharHeight, ContentRectangle.Y + 9.3f * RowHeight, RowCharHeight, Convert.ToInt32(RowCharHeight));
            graphics.FillRectangle(QuoteDrawService.BrushColorPieSellS, rect);

            // The rank placeholders print the whole phrase 第0名 as one string, top-left aligned
            // from 4 pixels into the rank column, instead of the three measured pieces used for
            // live ranks.
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f + 4, ContentRectangle.Y + 17.3f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            graphics.DrawString("第0名", QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorName, rect, QuoteDrawService.StringFormat_VTop_HLeft);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f + 4, ContentRectangle.Y + 18.4f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            graphics.DrawString("第0名", QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorName, rect, QuoteDrawService.StringFormat_VTop_HLeft);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f + 4, ContentRectangle.Y + 19.5f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            graphics.DrawString("第0名", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorName, rect, QuoteDrawService.StringFormat_VTop_HLeft);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.3f + 4, ContentRectangle.Y + 20.6f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            graphics.DrawString("第0名", QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorName, rect, QuoteDrawService.StringFormat_VTop_HLeft);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 17.3f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            // Zero formatted with "P" under the current culture, for example 0.00%, in the normal
            // colour for each of the four day rows.
            graphics.DrawString(0.ToString("P"), QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 18.4f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            graphics.DrawString(0.ToString("P"), QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 19.5f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            graphics.DrawString(0.ToString("P"), QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            rect = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + 20.6f * RowHeight, ContentRectangle.Width * 0.35f, 1.1f * RowHeight);
            graphics.DrawString(0.ToString("P"), QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HRight);

        }  
    }
}
