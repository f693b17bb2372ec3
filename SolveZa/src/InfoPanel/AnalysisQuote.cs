/*
 * Draws an information-panel view of one security's capital flow. It shows buy and sell amounts
 * split into four order-size classes, their net values as a bar chart, and net-percentage and rank
 * figures over four day spans. AddSubscribePacket builds a ReqCapitalFlow request for the current
 * Code. When a ResCapitalFlowDataPacket for that same Code arrives, Cm_DoCMReceiveData only asks
 * the parent control, on its UI thread, to invalidate this chart. DrawBackground then re-reads the
 * record through Dc.GetCapitalFlowData(Code) and paints every row, writing zeros when Code is 0 or
 * no record is found. Two private helpers choose how many decimals a value gets from its size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using LorreNor;
using SolveZa.Base;
using SolveZa.Service;
using DalsaVexDataCore;
using EmQTCP;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// A panel chart with a fixed vertical layout measured in multiples of RowHeight. All rows are
    /// laid out from ContentRectangle, so the layout follows whatever rectangle and row height the
    /// base class supplies.
    /// </summary>
    internal class AnalysisQuote : InfoPanelChartBase
    {
        public AnalysisQuote()
            : base(false)
        {
        }

        /// <summary>
        /// Fixed identifier string that this chart reports through the base class's ChartName
        /// property.
        /// </summary>
        public override string ChartName
        {
            get { return "analysisquote"; }
        }

        /// <summary>
        /// Reports a height of 22 rows. The last drawn row starts at 21 * RowHeight - 3 and is one
        /// row tall, so with RowHeight 20 it ends at 437, just inside the 440 reported here.
        /// </summary>
        public override int LayoutMinHeight
        {
            get { return RowHeight * 22; }
        }

        /// <summary>
        /// Builds the subscription for the current Code as a one-element list. The request's MsgId
        /// is stored in CurrentMsgId before the list is returned.
        /// </summary>
        public override List<DataPacket> AddSubscribePacket()
        {
            // Code 0 means no security is selected, so no request is built and the caller receives
            // null instead of an empty list.
            if (Code == 0)
                return null;

            ReqCapitalFlow req = new ReqCapitalFlow();
            req.Code = Code;
            CurrentMsgId = req.MsgId;
            return new List<DataPacket>() { req };
        }

        /// <summary>
        /// 标的数据
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Runs on whatever thread raises the receive event. Packets of other types are ignored
            // here.
            if (e.DataPacket is ResCapitalFlowDataPacket)
            {
                ResCapitalFlowDataPacket rsp = (ResCapitalFlowDataPacket)e.DataPacket;
                // Only a reply for the security this panel currently shows triggers a repaint. The
                // packet's data is not copied into this object; DrawBackground fetches the record
                // again through Dc when it paints.
                if (rsp.CapitalFlowData.Code == Code)
                {
                    // Control.Invoke needs a window handle and throws if none exists yet, so the
                    // repaint is skipped until the handle is created. The parent must also be a
                    // CtrlCommon, because only that type provides InvalidateRegion.
                    if (ParentControl.IsHandleCreated && ParentControl is SolveZa.Base.CtrlCommon)
                    {
                        SolveZa.Base.QuoteControlBase.SafeDrawChart sc = new SolveZa.Base.QuoteControlBase.SafeDrawChart(
                            ((SolveZa.Base.CtrlCommon)ParentControl).InvalidateRegion);

                        // Invoke is synchronous. It runs InvalidateRegion(this) on the UI thread
                        // and blocks the receiving thread until that call returns.
                        ParentControl.Invoke(sc, this);
                    }
                }
            }
        }

        /// <summary>
        /// Paints the whole panel top to bottom, one fixed row band after another. When rec is
        /// present, amounts are divided by 10000.0 so they match the "万元" unit labels drawn beside
        /// them. Each branch without a record draws the same labels with "0" values.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            // Clears the client area first, because every later call draws on top without erasing.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            // rec stays null when Code is 0 or when the lookup returns no record. Every later
            // section tests rec and draws zeros in that case.
            CapitalFlowDataRec rec = null;
            if (Code != 0)
                rec = Dc.GetCapitalFlowData(Code);

            // Row 0: the first summary row. Its caption is left-aligned and its value and unit are
            // right-aligned in the same band.
            Rectangle r = new Rectangle(ContentRectangle.X, ContentRectangle.Y, ContentRectangle.Width, RowHeight);
            DrawTools.DrawChineseAndNumber(graphics
                , "主力流入", QuoteDrawService.BrushColorNormal
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HLeft);
            if (rec != null)
            {
                // Sums the buy amounts of FlowItems[2] and FlowItems[3], the two classes shown
                // below as "大单" and "超大". For example, 3,000,000 + 2,000,000 gives 500 after the
                // division.
                double num = (rec.FlowItems[2].AmountBuy + rec.FlowItems[3].AmountBuy) / 10000.0;
                // The value box is narrowed by two Font10 character widths plus 6 px. This keeps
                // the right-aligned number clear of the two-character unit "万元", which is
                // right-aligned in the full row r.
                DrawTools.DrawNumber(graphics, GetFormateString(num), QuoteDrawService.BrushColorUp.Color
                    , new Rectangle(r.X, r.Y, Convert.ToInt32(r.Width - QuoteFontManager.CurrentQuoteFont.SzCharFont10.Width * 2 - 6)
                        , r.Height), QuoteDrawService.StringFormat_VCenter_HRight);
                DrawTools.DrawChineseAndNumber(graphics, "万元", QuoteDrawService.BrushColorNormal
                    , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            else
            {
                // Without a record, the same layout is drawn with a literal "0" in place of a
                // value.
                DrawTools.DrawNumber(graphics, "0", QuoteDrawService.BrushColorUp.Color
                    , new Rectangle(r.X, r.Y, Convert.ToInt32(r.Width - QuoteFontManager.CurrentQuoteFont.SzCharFont10.Width * 2 - 6)
                        , r.Height), QuoteDrawService.StringFormat_VCenter_HRight);
                DrawTools.DrawChineseAndNumber(graphics, "万元", QuoteDrawService.BrushColorNormal
                    , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);

            }

            // Row 1 mirrors row 0, using the sell amounts of the same two classes and the down
            // colour.
            r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + RowHeight, ContentRectangle.Width, RowHeight);
            DrawTools.DrawChineseAndNumber(graphics
                , "主力流出", QuoteDrawService.BrushColorNormal
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HLeft);
            if (rec != null)
            {
                // Sell-side counterpart of the row-0 sum.
                double num = (rec.FlowItems[2].AmountSell + rec.FlowItems[3].AmountSell) / 10000.0;
                DrawTools.DrawNumber(graphics, GetFormateString(num), QuoteDrawService.BrushColorDown.Color
                  , new Rectangle(r.X, r.Y, Convert.ToInt32(r.Width - QuoteFontManager.CurrentQuoteFont.SzCharFont10.Width * 2 - 6)
                        , r.Height), QuoteDrawService.StringFormat_VCenter_HRight);
                DrawTools.DrawChineseAndNumber(graphics, "万元", QuoteDrawService.BrushColorNormal
                    , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);

            }
            else
            {
                DrawTools.DrawNumber(graphics, "0", QuoteDrawService.BrushColorDown.Color
                    , new Rectangle(r.X, r.Y, Convert.ToInt32(r.Width - QuoteFontManager.CurrentQuoteFont.SzCharFont10.Width * 2 - 6)
                        , r.Height), QuoteDrawService.StringFormat_VCenter_HRight);
                DrawTools.DrawChineseAndNumber(graphics, "万元", QuoteDrawService.BrushColorNormal
                    , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
            }

            // Row 2: the net of the two sums above. Its caption and colour depend on the sign of
            // that net.
            r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + RowHeight * 2, ContentRectangle.Width, RowHeight);
            if (rec != null)
            {
                bool enableBuy = true;
                // Net equals buys minus sells for classes 2 and 3, in units of ten thousand. With
                // buys of 5,000,000 and sells of 6,000,000, num is -100.
                double num = (rec.FlowItems[2].AmountBuy + rec.FlowItems[3].AmountBuy - (rec.FlowItems[2].AmountSell + rec.FlowItems[3].AmountSell)) / 10000.0;
                // Only a strictly positive net is shown as inflow. Zero falls to the outflow
                // branch and is drawn as "0" in the down colour.
                if (num > 0)
                {
                    DrawTools.DrawChineseAndNumber(graphics
                        , "主力净流入", QuoteDrawService.BrushColorNormal
                        , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HLeft);
                }
                else
                {
                    DrawTools.DrawChineseAndNumber(graphics
                        , "主力净流出", QuoteDrawService.BrushColorNormal
                        , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HLeft);
                    // Turns the value into a magnitude, because the caption already carries the
                    // direction. In the example above, -100 becomes 100 and is shown as "100".
                    num *= -1;
                    enableBuy = false;
                }
                // enableBuy picks the up colour for an inflow and the down colour for an outflow.
                DrawTools.DrawNumber(graphics, GetFormateString(num), enableBuy ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorDown.Color
                    , new Rectangle(r.X, r.Y, Convert.ToInt32(r.Width - QuoteFontManager.CurrentQuoteFont.SzCharFont10.Width * 2 - 6)
                        , r.Height), QuoteDrawService.StringFormat_VCenter_HRight);
                DrawTools.DrawChineseAndNumber(graphics, "万元", QuoteDrawService.BrushColorNormal
                    , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            else
            {
                // No record: shows the outflow caption with a zero value, the same result a zero
                // net produces.
                DrawTools.DrawChineseAndNumber(graphics
                    , "主力净流出", QuoteDrawService.BrushColorNormal
                    , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HLeft);

                DrawTools.DrawNumber(graphics, "0", QuoteDrawService.BrushColorDown.Color
                    , new Rectangle(r.X, r.Y, Convert.ToInt32(r.Width - QuoteFontManager.CurrentQuoteFont.SzCharFont10.Width * 2 - 6)
                        , r.Height), QuoteDrawService.StringFormat_VCenter_HRight);
                DrawTools.DrawChineseAndNumber(graphics, "万元", QuoteDrawService.BrushColorNormal
                    , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
            }

            // Solid separator at the bottom of row 2. It closes off the summary block.
            graphics.DrawLine(QuoteDrawService.PenQuoteInnerSpliterColor, ContentRectangle.X
                , ContentRectangle.Y + 3 * RowHeight, ContentRectangle.X + ContentRectangle.Width, ContentRectangle.Y + 3 * RowHeight);
            // Row 3 is the column header for the table below. It starts 1 px under the separator
            // so the text does not touch the line.
            r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 3 * RowHeight + 1, ContentRectangle.Width, RowHeight);
            graphics.DrawString("(万元)", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal
                , r, QuoteDrawService.StringFormat_VCenter_HLeft);
            graphics.DrawString("流出", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal
                , r, QuoteDrawService.StringFormat_VCenter_HRight);
            // The inflow column's right edge sits at Width / 2 + 20, 20 px right of the centre.
            // Every inflow figure in rows 4–7 and the rank figures further down are right-aligned
            // to this same edge.
            r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 3 * RowHeight + 1, ContentRectangle.Width / 2 + 20, RowHeight);
            graphics.DrawString("流入", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal
                , r, QuoteDrawService.StringFormat_VCenter_HRight);

            // Rows 4–7 show one order-size class each, drawn from index 3 down to index 0. Each
            // row draws the sell amount at the full right edge (the outflow column) and the buy
            // amount at the Width / 2 + 20 edge (the inflow column).
            r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 4 * RowHeight, ContentRectangle.Width, RowHeight);
            DrawTools.DrawChineseAndNumber(graphics
                , "超大", QuoteDrawService.BrushColorNormal
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HLeft);
            // Unlike the summary rows, these values are right-aligned directly in the row with no
            // unit text, because the header row already shows "(万元)".
            if (rec != null)
            {
                // Sell amount of FlowItems[3], drawn before r is narrowed for the buy column.
                DrawTools.DrawNumber(graphics, GetFormateString(rec.FlowItems[3].AmountSell / 10000.0), QuoteDrawService.BrushColorDown.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
                // r is replaced by the narrower inflow box, so the buy amount ends at the inflow
                // header's edge.
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 4 * RowHeight, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawNumber(graphics, GetFormateString(rec.FlowItems[3].AmountBuy / 10000.0), QuoteDrawService.BrushColorUp.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            else
            {
                DrawTools.DrawNumber(graphics, "0", QuoteDrawService.BrushColorDown.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 4 * RowHeight, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawNumber(graphics, "0", QuoteDrawService.BrushColorUp.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
            }

            // Row 5 uses FlowItems[2] with the same two-column placement.
            r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 5 * RowHeight, ContentRectangle.Width, RowHeight);
            DrawTools.DrawChineseAndNumber(graphics
                , "大单", QuoteDrawService.BrushColorNormal
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HLeft);
            if (rec != null)
            {
                DrawTools.DrawNumber(graphics, GetFormateString(rec.FlowItems[2].AmountSell / 10000.0), QuoteDrawService.BrushColorDown.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 5 * RowHeight, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawNumber(graphics, GetFormateString(rec.FlowItems[2].AmountBuy / 10000.0), QuoteDrawService.BrushColorUp.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            else
            {
                DrawTools.DrawNumber(graphics, "0", QuoteDrawService.BrushColorDown.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 5 * RowHeight, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawNumber(graphics, "0", QuoteDrawService.BrushColorUp.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
            }

            // Row 6 uses FlowItems[1].
            r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 6 * RowHeight, ContentRectangle.Width, RowHeight);
            DrawTools.DrawChineseAndNumber(graphics
                , "中单", QuoteDrawService.BrushColorNormal
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HLeft);
            if (rec != null)
            {
                DrawTools.DrawNumber(graphics, GetFormateString(rec.FlowItems[1].AmountSell / 10000.0), QuoteDrawService.BrushColorDown.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 6 * RowHeight, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawNumber(graphics, GetFormateString(rec.FlowItems[1].AmountBuy / 10000.0), QuoteDrawService.BrushColorUp.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            else
            {
                DrawTools.DrawNumber(graphics, "0", QuoteDrawService.BrushColorDown.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 6 * RowHeight, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawNumber(graphics, "0", QuoteDrawService.BrushColorUp.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
            }

            // Row 7 uses FlowItems[0], the last class in the table.
            r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 7 * RowHeight, ContentRectangle.Width, RowHeight);
            DrawTools.DrawChineseAndNumber(graphics
                , "小单", QuoteDrawService.BrushColorNormal
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HLeft);
            if (rec != null)
            {
                DrawTools.DrawNumber(graphics, GetFormateString(rec.FlowItems[0].AmountSell / 10000.0), QuoteDrawService.BrushColorDown.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 7 * RowHeight, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawNumber(graphics, GetFormateString(rec.FlowItems[0].AmountBuy / 10000.0), QuoteDrawService.BrushColorUp.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            else
            {
                DrawTools.DrawNumber(graphics, "0", QuoteDrawService.BrushColorDown.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 7 * RowHeight, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawNumber(graphics, "0", QuoteDrawService.BrushColorUp.Color
                    , r, QuoteDrawService.StringFormat_VCenter_HRight);
            }

            // Solid separator at the bottom of the table. It divides the table from the bar chart.
            graphics.DrawLine(QuoteDrawService.PenQuoteInnerSpliterColor, ContentRectangle.X
                , ContentRectangle.Y + 8 * RowHeight, ContentRectangle.X + ContentRectangle.Width, ContentRectangle.Y + 8 * RowHeight);

            // The chart box starts half a row below the separator and is 6 rows tall. With
            // RowHeight 20 it spans y offsets 170 to 290 from ContentRectangle.Y.
            r = new Rectangle(ContentRectangle.X
                , ContentRectangle.Y + 8 * RowHeight + RowHeight / 2, ContentRectangle.Width, 6 * RowHeight);
            graphics.DrawRectangle(QuoteDrawService.PenQuoteInnerSpliterColor, r);
            // Horizontal guides sit at 1, 2, 4 and 5 rows into the box and are dashed. They are
            // inset 1 px so they stay inside the box outline.
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderDashColor, r.X + 1, r.Y + RowHeight, r.X + r.Width - 1, r.Y + RowHeight);
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderDashColor, r.X + 1, r.Y + 2 * RowHeight, r.X + r.Width - 1, r.Y + 2 * RowHeight);
            graphics.DrawLine(QuoteDrawService.PenQuoteInnerSpliterColor, r.X + 1, r.Y + 3 * RowHeight, r.X + r.Width - 1, r.Y + 3 * RowHeight);
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderDashColor, r.X + 1, r.Y + 4 * RowHeight, r.X + r.Width - 1, r.Y + 4 * RowHeight);
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderDashColor, r.X + 1, r.Y + 5 * RowHeight, r.X + r.Width - 1, r.Y + 5 * RowHeight);
            // With no record, only the empty box and guides are drawn.
            if (rec != null)
            {
                // One net value per class, in the order the captions use below: FlowItems[3], [2],
                // [1], [0]. Each is buys minus sells, in units of ten thousand.
                double num1 = (rec.FlowItems[3].AmountBuy - rec.FlowItems[3].AmountSell) / 10000.0;
                double num2 = (rec.FlowItems[2].AmountBuy - rec.FlowItems[2].AmountSell) / 10000.0;
                double num3 = (rec.FlowItems[1].AmountBuy - rec.FlowItems[1].AmountSell) / 10000.0;
                double num4 = (rec.FlowItems[0].AmountBuy - rec.FlowItems[0].AmountSell) / 10000.0;

                // The largest absolute net sets the scale, so that class's bar fills the full 3
                // rows on its side of the baseline. Every other bar is scaled against it.
                double max = Math.Max(Math.Abs(num1), Math.Max(Math.Abs(num2), Math.Max(Math.Abs(num3), Math.Abs(num4))));
                // A zero net draws neither a bar nor a label.
                if (num1 > 0)
                {
                    // Positive bar, 20 px wide, centred at 1/8 of the box width (the middle of the
                    // first quarter). Its bottom sits on the baseline. With RowHeight 20, max 50
                    // and num1 25, the height is 0.5 * 60 = 30 and the top is r.Y + 30.
                    RectangleF rectF1 = new RectangleF(r.X + r.Width / 8 - 10, Convert.ToSingle(r.Y + (1 - num1 / max) * 3 * RowHeight), 20, Convert.ToInt32(num1 / max * 3 * RowHeight));
                    // Convert.ToInt32 rounds small ratios to a height of 0, for example 0.004 * 60
                    // = 0.24. GDI+ cannot build a gradient brush over an empty rectangle, so the
                    // fill is skipped; the value label is still drawn.
                    if (rectF1.Height > 0)
                    {
                        // A vertical red gradient runs from the top to the bottom of the bar.
                        LinearGradientBrush brush1 = new LinearGradientBrush(rectF1, Color.FromArgb(255, 85, 85), Color.FromArgb(202, 40, 40), LinearGradientMode.Vertical);
                        graphics.FillRectangle(brush1, rectF1);
                        // The brush is created per bar, so it is disposed right after the single
                        // fill that uses it.
                        brush1.Dispose();
                        brush1 = null;
                    }
                    // The label for a positive bar goes in the band just below the baseline,
                    // centred in the first quarter, so it does not overlap the bar.
                    graphics.DrawString(GetPicFormateString(num1), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorUp
                        , new RectangleF(r.X, r.Y + 3 * RowHeight, r.Width / 4, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                }
                else if (num1 < 0)
                {
                    // A negative bar starts at the baseline and grows downward, with height |num1|
                    // / max * 3 rows, using a green gradient.
                    RectangleF rectF1 = new RectangleF(r.X + r.Width / 8 - 10, Convert.ToSingle(r.Y + 3 * RowHeight), 20, Convert.ToInt32(-num1 / max * 3 * RowHeight));
                    if (rectF1.Height > 0)
                    {
                        LinearGradientBrush brush1 = new LinearGradientBrush(rectF1, Color.FromArgb(70, 220, 70), Color.FromArgb(32, 156, 32), LinearGradientMode.Vertical);
                        graphics.FillRectangle(brush1, rectF1);
                        brush1.Dispose();
                        brush1 = null;
                    }
                    // The label for a negative bar is raised by one Font8 character height, so it
                    // sits just above the baseline, opposite the bar.
                    graphics.DrawString(GetPicFormateString(num1), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorDown
                        , new RectangleF(r.X, r.Y + 3 * RowHeight - QuoteFontManager.CurrentQuoteFont.SzCharFont8.Height, r.Width / 4, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                }

                if (num2 > 0)
                {
                    // Second bar, centred at 3/8 of the width. It follows the same scaling rule as
                    // the first.
                    RectangleF rectF1 = new RectangleF(r.X + r.Width / 8 * 3 - 10, Convert.ToSingle(r.Y + (1 - num2 / max) * 3 * RowHeight), 20, Convert.ToInt32(num2 / max * 3 * RowHeight));
                    if (rectF1.Height > 0)
                    {
                        LinearGradientBrush brush1 = new LinearGradientBrush(rectF1, Color.FromArgb(255, 85, 85), Color.FromArgb(202, 40, 40), LinearGradientMode.Vertical);
                        graphics.FillRectangle(brush1, rectF1);
                        brush1.Dispose();
                        brush1 = null;
                    }
                    // Labels for the second bar use the second quarter, starting at Width / 4.
                    graphics.DrawString(GetPicFormateString(num2), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorUp
                        , new RectangleF(r.X + r.Width / 4, r.Y + 3 * RowHeight, r.Width / 4, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);

                }
                else if (num2 < 0)
                {
                    // Negative case for the second bar. The height check and the label lift work
                    // as for the first bar.
                    RectangleF rectF1 = new RectangleF(r.X + r.Width / 8 * 3 - 10, Convert.ToSingle(r.Y + 3 * RowHeight), 20, Convert.ToInt32(-num2 / max * 3 * RowHeight));
                    if (rectF1.Height > 0)
                    {
                        LinearGradientBrush brush1 = new LinearGradientBrush(rectF1, Color.FromArgb(70, 220, 70), Color.FromArgb(32, 156, 32), LinearGradientMode.Vertical);
                        graphics.FillRectangle(brush1, rectF1);
                        brush1.Dispose();
                        brush1 = null;
                    }
                    graphics.DrawString(GetPicFormateString(num2), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorDown
                        , new RectangleF(r.X + r.Width / 4, r.Y + 3 * RowHeight - QuoteFontManager.CurrentQuoteFont.SzCharFont8.Height, r.Width / 4, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                }

                if (num3 > 0)
                {
                    // Third bar, centred at 5/8 of the width. Its labels use the quarter starting
                    // at Width / 2.
                    RectangleF rectF1 = new RectangleF(r.X + r.Width / 8 * 5 - 10, Convert.ToSingle(r.Y + (1 - num3 / max) * 3 * RowHeight), 20, Convert.ToInt32(num3 / max * 3 * RowHeight));
                    if (rectF1.Height > 0)
                    {
                        LinearGradientBrush brush1 = new LinearGradientBrush(rectF1, Color.FromArgb(255, 85, 85), Color.FromArgb(202, 40, 40), LinearGradientMode.Vertical);
                        graphics.FillRectangle(brush1, rectF1);
                        brush1.Dispose();
                        brush1 = null;
                    }
                    graphics.DrawString(GetPicFormateString(num3), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorUp
                        , new RectangleF(r.X + r.Width / 2, r.Y + 3 * RowHeight, r.Width / 4, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);

                }
                else if (num3 < 0)
                {
                    RectangleF rectF1 = new RectangleF(r.X + r.Width / 8 * 5 - 10, Convert.ToSingle(r.Y + 3 * RowHeight), 20, Convert.ToInt32(-num3 / max * 3 * RowHeight));
                    if (rectF1.Height > 0)
                    {
                        LinearGradientBrush brush1 = new LinearGradientBrush(rectF1, Color.FromArgb(70, 220, 70), Color.FromArgb(32, 156, 32), LinearGradientMode.Vertical);
                        graphics.FillRectangle(brush1, rectF1);
                        brush1.Dispose();
                        brush1 = null;
                    }
                    graphics.DrawString(GetPicFormateString(num3), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorDown
                        , new RectangleF(r.X + r.Width / 2, r.Y + 3 * RowHeight - QuoteFontManager.CurrentQuoteFont.SzCharFont8.Height, r.Width / 4, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                }

                if (num4 > 0)
                {
                    // Fourth bar, centred at 7/8 of the width. Its labels use the last quarter,
                    // starting at Width / 4 * 3.
                    RectangleF rectF1 = new RectangleF(r.X + r.Width / 8 * 7 - 10, Convert.ToSingle(r.Y + (1 - num4 / max) * 3 * RowHeight), 20, Convert.ToInt32(num4 / max * 3 * RowHeight));
                    if (rectF1.Height > 0)
                    {
                        LinearGradientBrush brush1 = new LinearGradientBrush(rectF1, Color.FromArgb(255, 85, 85), Color.FromArgb(202, 40, 40), LinearGradientMode.Vertical);
                        graphics.FillRectangle(brush1, rectF1);
                        brush1.Dispose();
                        brush1 = null;
                    }
                    graphics.DrawString(GetPicFormateString(num4), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorUp
                        , new RectangleF(r.X + r.Width / 4 * 3, r.Y + 3 * RowHeight, r.Width / 4, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                }
                else if (num4 < 0)
                {
                    RectangleF rectF1 = new RectangleF(r.X + r.Width / 8 * 7 - 10, Convert.ToSingle(r.Y + 3 * RowHeight), 20, Convert.ToInt32(-num4 / max * 3 * RowHeight));
                    if (rectF1.Height > 0)
                    {
                        LinearGradientBrush brush1 = new LinearGradientBrush(rectF1, Color.FromArgb(70, 220, 70), Color.FromArgb(32, 156, 32), LinearGradientMode.Vertical);
                        graphics.FillRectangle(brush1, rectF1);
                        brush1.Dispose();
                        brush1 = null;
                    }
                    graphics.DrawString(GetPicFormateString(num4), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorDown
                        , new RectangleF(r.X + r.Width / 4 * 3, r.Y + 3 * RowHeight - QuoteFontManager.CurrentQuoteFont.SzCharFont8.Height, r.Width / 4, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                }
            }

            // Captions under the chart box, one per quarter, in the same order as the bars. They
            // sit 2 px higher than row 15, which keeps them just below the box's bottom edge at
            // 14.5 rows.
            r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 15 * RowHeight - 2, ContentRectangle.Width / 4, RowHeight);
            graphics.DrawString("净超大", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal
                , r, QuoteDrawService.StringFormat_VCenter_HCenter);
            r = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 4, ContentRectangle.Y + 15 * RowHeight - 2, ContentRectangle.Width / 4, RowHeight);
            graphics.DrawString("净大单", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal
                , r, QuoteDrawService.StringFormat_VCenter_HCenter);
            r = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2, ContentRectangle.Y + 15 * RowHeight - 2, ContentRectangle.Width / 4, RowHeight);
            graphics.DrawString("净中单", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal
                , r, QuoteDrawService.StringFormat_VCenter_HCenter);
            r = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 4 * 3, ContentRectangle.Y + 15 * RowHeight - 2, ContentRectangle.Width / 4, RowHeight);
            graphics.DrawString("净小单", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal
                , r, QuoteDrawService.StringFormat_VCenter_HCenter);

            // Separator above the per-day block, followed by its header. "总排名" is right-aligned to
            // the Width / 2 + 20 edge, the same edge the rank text below uses.
            graphics.DrawLine(QuoteDrawService.PenQuoteInnerSpliterColor, ContentRectangle.X
                , ContentRectangle.Y + 16 * RowHeight, ContentRectangle.X + ContentRectangle.Width, ContentRectangle.Y + 16 * RowHeight);
            r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 16 * RowHeight + 3, ContentRectangle.Width, RowHeight);
            graphics.DrawString("时间", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal
                , r, QuoteDrawService.StringFormat_VCenter_HLeft);
            graphics.DrawString("增仓占比", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal
                , r, QuoteDrawService.StringFormat_VCenter_HRight);
            // Narrowed box so the rank header lines up with the rank column beneath it.
            r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 16 * RowHeight + 3, ContentRectangle.Width / 2 + 20, RowHeight);
            graphics.DrawString("总排名", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal
                , r, QuoteDrawService.StringFormat_VCenter_HRight);
            // Width of the "名" glyph in Font10. It is used to place each rank number immediately
            // to the left of that glyph.
            float nameSizeWidth = graphics.MeasureString("名", QuoteFontManager.CurrentQuoteFont.Font10).Width;

            // Rows for FlowDays[0] through FlowDays[3] start 12, 9, 6 and 3 px above rows 18, 19,
            // 20 and 21. Consecutive rows are therefore RowHeight + 3 apart, and the last one
            // still fits inside LayoutMinHeight.
            r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 18 * RowHeight - 12, ContentRectangle.Width, RowHeight);
            DrawTools.DrawSongFontText(graphics
                , "今日", QuoteDrawService.BrushColorNormal.Color
                , r, QuoteDrawService.StringFormat_VCenter_HLeft);
            if (rec != null)
            {
                // LargeNetRange is divided by 100 and then formatted with "P", which multiplies by
                // 100 again and shows two decimals. A stored 5.5 therefore displays as 5.50 with a
                // percent sign in the current culture. Only a strictly positive value uses the up
                // colour.
                DrawTools.DrawNumber(graphics, (rec.FlowDays[0].LargeNetRange / 100.0f).ToString("P"), rec.FlowDays[0].LargeNetRange > 0 ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorDown.Color
                , r, QuoteDrawService.StringFormat_VCenter_HRight);
                // The rank text is built right to left from three pieces. First, "名" is
                // right-aligned at the Width / 2 + 20 edge.
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 18 * RowHeight - 12, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics
                , "名", QuoteDrawService.BrushColorInfopanelNormalWhite
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
                // Next, the rank number is right-aligned at that edge minus the width of "名", plus
                // 3 px to close the padding that MeasureString includes.
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 18 * RowHeight - 12, Convert.ToInt32(ContentRectangle.Width / 2 + 20 - nameSizeWidth + 3), RowHeight);
                DrawTools.DrawNumber(graphics, rec.FlowDays[0].RankRec.ToString(), QuoteDrawService.BrushColorInfopanelNormalWhite.Color
                , r, QuoteDrawService.StringFormat_VCenter_HRight);
                // This measures the combined "{rank}名" text, so the leading "第" can be placed left
                // of both pieces.
                float rankSizeWidth = graphics.MeasureString(string.Format("{0}名", rec.FlowDays[0].RankRec), QuoteFontManager.CurrentQuoteFont.Font10).Width;

                // Finally, "第" is right-aligned at the edge minus that combined width. For rank
                // 12, the result reads "第12名".
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 18 * RowHeight - 12, Convert.ToInt32(ContentRectangle.Width / 2 + 20 - rankSizeWidth), RowHeight);
                DrawTools.DrawChineseAndNumber(graphics
                , "第", QuoteDrawService.BrushColorInfopanelNormalWhite
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            else
            {
                // No record: shows a fixed "0.00%" in the normal colour and draws the whole "第0名"
                // as one string at the rank edge.
                DrawTools.DrawNumber(graphics, "0.00%", QuoteDrawService.BrushColorNormal.Color
               , r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 18 * RowHeight - 12, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics
                , "第0名", QuoteDrawService.BrushColorInfopanelNormalWhite
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
            }

            // Second per-day row, using FlowDays[1]. The layout is the same as the first row, 3 px
            // closer to its row line.
            r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 19 * RowHeight - 9, ContentRectangle.Width, RowHeight);
            DrawTools.DrawSongFontText(graphics
                , "3 日", QuoteDrawService.BrushColorNormal.Color
                , r, QuoteDrawService.StringFormat_VCenter_HLeft);
            if (rec != null)
            {
                DrawTools.DrawNumber(graphics, (rec.FlowDays[1].LargeNetRange / 100.0f).ToString("P"), rec.FlowDays[1].LargeNetRange > 0 ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorDown.Color
                , r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 19 * RowHeight - 9, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics
                , "名", QuoteDrawService.BrushColorInfopanelNormalWhite
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 19 * RowHeight - 9, Convert.ToInt32(ContentRectangle.Width / 2 + 20 - nameSizeWidth + 3), RowHeight);
                DrawTools.DrawNumber(graphics, rec.FlowDays[1].RankRec.ToString(), QuoteDrawService.BrushColorInfopanelNormalWhite.Color
                , r, QuoteDrawService.StringFormat_VCenter_HRight);
                float rankSizeWidth = graphics.MeasureString(string.Format("{0}名", rec.FlowDays[1].RankRec), QuoteFontManager.CurrentQuoteFont.Font10).Width;

                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 19 * RowHeight - 9, Convert.ToInt32(ContentRectangle.Width / 2 + 20 - rankSizeWidth), RowHeight);
                DrawTools.DrawChineseAndNumber(graphics
                , "第", QuoteDrawService.BrushColorInfopanelNormalWhite
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            else
            {
                DrawTools.DrawNumber(graphics, "0.00%", QuoteDrawService.BrushColorNormal.Color
               , r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 19 * RowHeight - 9, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics
                , "第0名", QuoteDrawService.BrushColorInfopanelNormalWhite
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
            }

            // Third per-day row, using FlowDays[2].
            r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 20 * RowHeight - 6, ContentRectangle.Width, RowHeight);
            DrawTools.DrawSongFontText(graphics
                , "5 日", QuoteDrawService.BrushColorNormal.Color
                , r, QuoteDrawService.StringFormat_VCenter_HLeft);
            if (rec != null)
            {
                DrawTools.DrawNumber(graphics, (rec.FlowDays[2].LargeNetRange / 100.0f).ToString("P"), rec.FlowDays[2].LargeNetRange > 0 ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorDown.Color
                , r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 20 * RowHeight - 6, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics
                , "名", QuoteDrawService.BrushColorInfopanelNormalWhite
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 20 * RowHeight - 6, Convert.ToInt32(ContentRectangle.Width / 2 + 20 - nameSizeWidth + 3), RowHeight);
                DrawTools.DrawNumber(graphics, rec.FlowDays[2].RankRec.ToString(), QuoteDrawService.BrushColorInfopanelNormalWhite.Color
                , r, QuoteDrawService.StringFormat_VCenter_HRight);
                float rankSizeWidth = graphics.MeasureString(string.Format("{0}名", rec.FlowDays[2].RankRec), QuoteFontManager.CurrentQuoteFont.Font10).Width;

                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 20 * RowHeight - 6, Convert.ToInt32(ContentRectangle.Width / 2 + 20 - rankSizeWidth), RowHeight);
                DrawTools.DrawChineseAndNumber(graphics
                , "第", QuoteDrawService.BrushColorInfopanelNormalWhite
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            else
            {
                DrawTools.DrawNumber(graphics, "0.00%", QuoteDrawService.BrushColorNormal.Color
               , r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 20 * RowHeight - 6, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics
                , "第0名", QuoteDrawService.BrushColorInfopanelNormalWhite
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
            }

            // Fourth per-day row, using FlowDays[3]. It is the last thing drawn.
            r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 21 * RowHeight - 3, ContentRectangle.Width, RowHeight);
            DrawTools.DrawSongFontText(graphics
                , "10日", QuoteDrawService.BrushColorNormal.Color
                , r, QuoteDrawService.StringFormat_VCenter_HLeft);
            if (rec != null)
            {
                DrawTools.DrawNumber(graphics, (rec.FlowDays[3].LargeNetRange / 100.0f).ToString("P"), rec.FlowDays[3].LargeNetRange > 0 ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorDown.Color
                , r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 21 * RowHeight - 3, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics
                , "名", QuoteDrawService.BrushColorInfopanelNormalWhite
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 21 * RowHeight - 3, Convert.ToInt32(ContentRectangle.Width / 2 + 20 - nameSizeWidth + 3), RowHeight);
                DrawTools.DrawNumber(graphics, rec.FlowDays[3].RankRec.ToString(), QuoteDrawService.BrushColorInfopanelNormalWhite.Color
                , r, QuoteDrawService.StringFormat_VCenter_HRight);
                float rankSizeWidth = graphics.MeasureString(string.Format("{0}名", rec.FlowDays[3].RankRec), QuoteFontManager.CurrentQuoteFont.Font10).Width;

                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 21 * RowHeight - 3, Convert.ToInt32(ContentRectangle.Width / 2 + 20 - rankSizeWidth), RowHeight);
                DrawTools.DrawChineseAndNumber(graphics
                , "第", QuoteDrawService.BrushColorInfopanelNormalWhite
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            else
            {
                DrawTools.DrawNumber(graphics, "0.00%", QuoteDrawService.BrushColorNormal.Color
               , r, QuoteDrawService.StringFormat_VCenter_HRight);
                r = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 21 * RowHeight - 3, ContentRectangle.Width / 2 + 20, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics
                , "第0名", QuoteDrawService.BrushColorInfopanelNormalWhite
                , QuoteFontManager.CurrentQuoteFont.Font10, r, QuoteDrawService.StringFormat_VCenter_HRight);
            }
        }

        /// <summary>
        /// Formats the summary and table amounts. Fewer decimals are used as the value grows:
        /// 3.14159 gives "3.14", 56.78 gives "56.8", and 1234.7 gives "1235". string.Format uses
        /// the current culture's decimal separator.
        /// </summary>
        private string GetFormateString(double num)
        {
            // Exact zero prints as "0" rather than "0.00".
            if (num == 0)
            {
                return string.Format("{0:F0}", num);
            }
            else if (num < 10)
            {
                // Every value below 10, other than exact zero, reaches this branch, including any
                // negative value. The callers in DrawBackground pass sums of amounts or the
                // already-flipped net magnitude.
                return string.Format("{0:F2}", num);
            }
            else if (num < 100)
            {
                return string.Format("{0:F1}", num);
            }
            else
            {
                return string.Format("{0:F0}", num);
            }
        }

        /// <summary>
        /// Formats the signed net values shown under the chart bars. Decimals are chosen by
        /// absolute size, so the sign is kept: -3.2 gives "-3.20", -56.78 gives "-56.8", and -250.4
        /// gives "-250".
        /// </summary>
        private string GetPicFormateString(double num)
        {
            if (num == 0)
            {
                return string.Format("{0:F0}", num);
            }
            else if (num < 0)
            {
                // For negatives, the thresholds mirror the positive branch: magnitudes under 10
                // get two decimals and magnitudes under 100 get one.
                if (num > -10)
                {
                    return string.Format("{0:F2}", num);
                }
                else if (num > -100)
                {
                    return string.Format("{0:F1}", num);
                }
                else
                {
                    return string.Format("{0:F0}", num);
                }
            }
            else if (num > 0)
            {
                // Positive values follow the same three ranges as in GetFormateString.
                if (num < 10)
                {
                    return string.Format("{0:F2}", num);
                }
                else if (num < 100)
                {
                    return string.Format("{0:F1}", num);
                }
                else
                {
                    return string.Format("{0:F0}", num);
                }
            }
            else
            {
                // Reached only when num matches none of the comparisons above, which for a double
                // means NaN. The value is then printed with its default ToString.
                return num.ToString();
            }


        }
    }
}
