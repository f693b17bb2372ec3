/*
 * An info panel that shows a bond's open, high, low and average in two rows of two cells. Each
 * cell pairs a net or average price with a value read from a "BondYTM" field. Incoming server
 * packets are filtered by market type and security code. A matching packet makes the parent
 * CtrlCommon invalidate this panel's region on its UI thread. DrawBackground reads every value
 * anew through ReadFieldInfo.GetFieldInfo by field name each time it draws.
 */
using System;
using System.Drawing;
using LorreNor;
using SolveZa.Service;
using SolveZa.Base;
using EmQTCP;
using DalsaVexDataCore;
using System.Windows.Forms;

namespace SolveZa.InfoPanel
{
    class BondFourPrice : InfoPanelChartBase
    {
        #region Ctor
        public BondFourPrice()
            : base(false)
        {
            // With a fixed row height, both rows drawn in DrawBackground sit at multiples of
            // RowHeight.
            this.IsFixedRowHeight = true;
        }
        #endregion

        #region 图表英文名称
        public override string ChartName
        {
            get
            {
                // Lowercase identifier returned for this chart type.
                return "bondfourprice";
            }
        }
        #endregion

        #region 服务器数据应答
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Each market group accepts its own detail packet types. A packet for another security
            // code is ignored, and so is a packet type not listed for the current market.
            switch (Market)
            {
                case MarketType.InterestBond:
                    {
                        // InterestBond listens only for the interbank detail packet, not for the
                        // Lev2 stock detail packet that the other branches also accept.
                        if ((e.DataPacket is ResInterBankDetailDataPacket) && (e.DataPacket as ResInterBankDetailDataPacket).Code == Code)
                        {
                            // Invoke needs a created window handle, so before the handle exists
                            // the update is dropped rather than queued.
                            if (this.ParentControl.IsHandleCreated)
                            {
                                if (this.ParentControl is CtrlCommon)
                                {
                                    // The delegate wraps InvalidateRegion of the parent
                                    // CtrlCommon; parents of any other type get no redraw from
                                    // here.
                                    QuoteControlBase.SafeDrawChart invaliateSafe = new QuoteControlBase.SafeDrawChart((this.ParentControl as CtrlCommon).InvalidateRegion);
                                    // Control.Invoke runs the delegate on the parent's UI thread
                                    // with this panel as the argument, and blocks the receiving
                                    // thread until it finishes.
                                    this.ParentControl.Invoke(invaliateSafe, this);
                                }
                            }
                        }
                        break;
                    }
                // These four markets share one branch: either a convertible detail packet or a
                // Lev2 detail packet for the same code triggers a redraw.
                case MarketType.SHSJTB:
                case MarketType.SZSJTB:
                case MarketType.SHKZZ:
                case MarketType.SZKZZ:
                    {
                        // && binds tighter than ||, so each packet type is paired with its own
                        // code check.
                        if ((e.DataPacket is ResConvertBondNewDetailDataPacket) && (e.DataPacket as ResConvertBondNewDetailDataPacket).Code == Code
                            || (e.DataPacket is ResStockDetailLev2DataPacket) && (e.DataPacket as ResStockDetailLev2DataPacket).Code == Code)
                        {
                            if (this.ParentControl.IsHandleCreated)
                            {
                                if (this.ParentControl is CtrlCommon)
                                {
                                    QuoteControlBase.SafeDrawChart invaliateSafe = new QuoteControlBase.SafeDrawChart((this.ParentControl as CtrlCommon).InvalidateRegion);
                                    this.ParentControl.Invoke(invaliateSafe, this);
                                }
                            }
                        }
                        break;
                    }
                // Same test as the previous group, with the non-convertible detail packet in place
                // of the convertible one.
                case MarketType.SHBLSJTB:
                case MarketType.SZBLSJTB:
                case MarketType.ABLZQ:
                case MarketType.ABLZSTAR:
                    {
                        if ((e.DataPacket is ResNonConvertBondDetailDataPacket) && (e.DataPacket as ResNonConvertBondDetailDataPacket).Code == Code
                            || (e.DataPacket is ResStockDetailLev2DataPacket) && (e.DataPacket as ResStockDetailLev2DataPacket).Code == Code)
                        {
                            if (this.ParentControl.IsHandleCreated)
                            {
                                if (this.ParentControl is CtrlCommon)
                                {
                                    QuoteControlBase.SafeDrawChart invaliateSafe = new QuoteControlBase.SafeDrawChart((this.ParentControl as CtrlCommon).InvalidateRegion);
                                    this.ParentControl.Invoke(invaliateSafe, this);
                                }
                            }
                        }
                        break;
                    }
                // Markets not listed react only to the Lev2 stock detail packet.
                default:
                    {
                        if ((e.DataPacket is ResStockDetailLev2DataPacket) && (e.DataPacket as ResStockDetailLev2DataPacket).Code == Code)
                        {
                            if (this.ParentControl.IsHandleCreated)
                            {
                                if (this.ParentControl is CtrlCommon)
                                {
                                    QuoteControlBase.SafeDrawChart invaliateSafe = new QuoteControlBase.SafeDrawChart((this.ParentControl as CtrlCommon).InvalidateRegion);
                                    this.ParentControl.Invoke(invaliateSafe, this);
                                }
                            }
                        }
                        break;
                    }
            }
            
        }
        #endregion

        #region 绘制背景
        public override void DrawBackground(Graphics graphics)
        {
            // Clears the whole client area, then rules a line along the top of the content area.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            graphics.DrawLine(QuoteDrawService.PenQuoteInnerSpliterColor, ContentRectangle.X, ContentRectangle.Y, ContentRectangle.X + ContentRectangle.Width, ContentRectangle.Y);

            // With Code 0, only the cleared background and that line are drawn.
            if (0 != Code)
            {
                string sValue = string.Empty;
                SolidBrush brush = QuoteDrawService.BrushColorNormal;
                // Left column, first row: the label rect spans half the width less half the
                // padding, 2 pixels below the top.
                Rectangle rect = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 2, ContentRectangle.Width / 2 - HorizontalPadding / 2, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics, "开盘", QuoteDrawService.BrushColorNormal, QuoteFontManager.CurrentQuoteFont.Font10, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                // Returns the display text and its brush through out parameters; the brush preset
                // above is overwritten.
                ReadFieldInfo.GetFieldInfo(Code, "BondYTMOpen", out sValue, out brush);
                //计算数值的宽度
                int iWidth = System.Convert.ToInt32(graphics.MeasureString(sValue, QuoteFontManager.CurrentQuoteFont.Font10).Width);
                // The value's rect ends at the left column's right edge. With ContentRectangle X
                // 0, Width 200, HorizontalPadding 10 and a 40-pixel value, it spans 55 to 95.
                rect = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2 - HorizontalPadding / 2 - iWidth, ContentRectangle.Y + 2, iWidth, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics, sValue, brush, QuoteFontManager.CurrentQuoteFont.Font10, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                // A 4-pixel slash cell starting 5 pixels left of the value, which is 50 to 54 in
                // the same example.
                DrawTools.DrawChineseAndNumber(graphics, @"/", QuoteDrawService.BrushColorNormal, QuoteFontManager.CurrentQuoteFont.Font10,
                    new Rectangle(rect.X - 5, rect.Y, 4, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);

                // The net price box ends iWidth plus 6 pixels short of the column edge and is
                // right-aligned. In the example it ends at 49, just left of the slash.
                rect = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 2, ContentRectangle.Width / 2 - HorizontalPadding / 2 - iWidth-6, RowHeight);
                ReadFieldInfo.GetFieldInfo(Code, "BondNetOpen", out sValue, out brush);
                DrawTools.DrawChineseAndNumber(graphics, sValue, brush, QuoteFontManager.CurrentQuoteFont.Font10, rect, QuoteDrawService.StringFormat_VCenter_HRight);

                // The right column begins half the padding past the middle.
                rect = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2 + HorizontalPadding / 2, ContentRectangle.Y + 2, ContentRectangle.Width / 2 - HorizontalPadding / 2, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics, "最高", QuoteDrawService.BrushColorNormal, QuoteFontManager.CurrentQuoteFont.Font10, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                ReadFieldInfo.GetFieldInfo(Code, "BondYTMHigh", out sValue, out brush);
                // iWidth is remeasured for each cell, so each net price box is sized from the YTM
                // value it sits beside.
                iWidth = System.Convert.ToInt32(graphics.MeasureString(sValue, QuoteFontManager.CurrentQuoteFont.Font10).Width);
                // Right-aligned against the content area's right edge less half the padding.
                rect = new Rectangle(ContentRectangle.X + ContentRectangle.Width - HorizontalPadding / 2 - iWidth, ContentRectangle.Y + 2, iWidth, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics, sValue, brush, QuoteFontManager.CurrentQuoteFont.Font10, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                DrawTools.DrawChineseAndNumber(graphics, @"/", QuoteDrawService.BrushColorNormal, QuoteFontManager.CurrentQuoteFont.Font10, new Rectangle(rect.X - 5, rect.Y, 4, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);

                rect = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2 + HorizontalPadding / 2, ContentRectangle.Y + 2, ContentRectangle.Width / 2 - HorizontalPadding / 2-iWidth-6, RowHeight);
                ReadFieldInfo.GetFieldInfo(Code, "BondNetHigh", out sValue, out brush);
                DrawTools.DrawChineseAndNumber(graphics, sValue, brush, QuoteFontManager.CurrentQuoteFont.Font10, rect, QuoteDrawService.StringFormat_VCenter_HRight);


                // Second row: the same layout shifted down by one RowHeight.
                rect = new Rectangle(ContentRectangle.X, ContentRectangle.Y + RowHeight + 2, ContentRectangle.Width / 2 - HorizontalPadding / 2, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics, "均价", QuoteDrawService.BrushColorNormal, QuoteFontManager.CurrentQuoteFont.Font10, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                ReadFieldInfo.GetFieldInfo(Code, "BondYTMAvg", out sValue, out brush);
                iWidth =System.Convert.ToInt32(graphics.MeasureString(sValue, QuoteFontManager.CurrentQuoteFont.Font10).Width);
                rect = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2 - HorizontalPadding / 2 - iWidth, ContentRectangle.Y + RowHeight + 2, iWidth, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics, sValue, brush, QuoteFontManager.CurrentQuoteFont.Font10, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                DrawTools.DrawChineseAndNumber(graphics, @"/", QuoteDrawService.BrushColorNormal, QuoteFontManager.CurrentQuoteFont.Font10, new Rectangle(rect.X - 5, rect.Y, 4, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);

                rect = new Rectangle(ContentRectangle.X, ContentRectangle.Y + RowHeight + 2, ContentRectangle.Width / 2 - HorizontalPadding / 2-iWidth-6, RowHeight);
                // This cell pairs the YTM average with AveragePrice rather than with a "BondNet"
                // field.
                ReadFieldInfo.GetFieldInfo(Code, "AveragePrice", out sValue, out brush);
                DrawTools.DrawChineseAndNumber(graphics, sValue, brush, QuoteFontManager.CurrentQuoteFont.Font10, rect, QuoteDrawService.StringFormat_VCenter_HRight);

                // The low cell repeats the high cell's layout on the second row.
                rect = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2 + HorizontalPadding / 2, ContentRectangle.Y + RowHeight + 2, ContentRectangle.Width / 2 - HorizontalPadding / 2, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics, "最低", QuoteDrawService.BrushColorNormal, QuoteFontManager.CurrentQuoteFont.Font10, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                ReadFieldInfo.GetFieldInfo(Code, "BondYTMLow", out sValue, out brush);
                iWidth = System.Convert.ToInt32(graphics.MeasureString(sValue, QuoteFontManager.CurrentQuoteFont.Font10).Width);
                rect = new Rectangle(ContentRectangle.X + ContentRectangle.Width - HorizontalPadding / 2 - iWidth, ContentRectangle.Y + RowHeight + 2, iWidth, RowHeight);
                DrawTools.DrawChineseAndNumber(graphics, sValue, brush, QuoteFontManager.CurrentQuoteFont.Font10, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                DrawTools.DrawChineseAndNumber(graphics, @"/", QuoteDrawService.BrushColorNormal, QuoteFontManager.CurrentQuoteFont.Font10, new Rectangle(rect.X - 5, rect.Y, 4, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                
                rect = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2 + HorizontalPadding / 2, ContentRectangle.Y + RowHeight + 2, ContentRectangle.Width / 2 - HorizontalPadding / 2-iWidth-6, RowHeight);
                ReadFieldInfo.GetFieldInfo(Code, "BondNetLow", out sValue, out brush);
                DrawTools.DrawChineseAndNumber(graphics, sValue, brush, QuoteFontManager.CurrentQuoteFont.Font10, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            }
        }
        #endregion
    }
}
