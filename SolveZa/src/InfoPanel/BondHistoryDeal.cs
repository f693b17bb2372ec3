/*
 * Draws the fixed header row of a bond trade-history panel and repaints the panel when a matching
 * trade-detail packet arrives. Cm_DoCMReceiveData runs on whatever thread delivers packets. It
 * only decides whether the packet concerns this panel's Code, then hands the repaint to the UI
 * thread through the parent control. DrawBackground paints the five column titles into the first
 * row.
 */
using System.Drawing;
using LorreNor;
using DalsaVexDataCore;

namespace SolveZa.InfoPanel
{
    internal class BondHistoryDeal : InfoPanelChartBase
    {
        public override string ChartName
        {
            get { return "bondhistorydeal"; }
        }

        public BondHistoryDeal()
            : base(false)
        {
            // Rows may vary in height; the header drawn in DrawBackground still uses RowHeight for
            // its single row.
            this.IsFixedRowHeight = false;
        }

        #region 数据接收
        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            // Which packet type counts as this panel's data depends on Market. Interbank matches
            // only ResInterBankDetailDataPacket. The convertible, float-rate and national markets,
            // and the enterprise and corporate markets, accept their own detail packet or the
            // level-2 stock detail packet. Any other market accepts the level-2 packet alone. In
            // every case the packet's Code must equal this panel's Code, so packets for other
            // instruments are ignored.
            bool isTAskFix = false;
            switch (Market)
            {
                case MarketType.MarketType_Interbank:
                    isTAskFix = e.DataPacket is ResInterBankDetailDataPacket && ((ResInterBankDetailDataPacket)e.DataPacket).Code == Code;
                    break;
                case MarketType.SH_ConvertBond:
                case MarketType.SZ_ConvertBond:
                case MarketType.SH_FloatRateBond:
                case MarketType.SZ_NationalBond:
                    isTAskFix = e.DataPacket is ResConvertBondNewDetailDataPacket && ((ResConvertBondNewDetailDataPacket)e.DataPacket).Code == Code
                       || (e.DataPacket is ResStockDetailLev2DataPacket && ((ResStockDetailLev2DataPacket)e.DataPacket).Code == Code);
                    break;
                case MarketType.MarketType_EnterpriseBond:
                case MarketType.SZ_EnterpriseBond:
                case MarketType.SH_CorporateBond:
                case MarketType.SZ_CorporateBond:
                    isTAskFix = e.DataPacket is ResNonConvertBondDetailDataPacket && ((ResNonConvertBondDetailDataPacket)e.DataPacket).Code == Code
                        || (e.DataPacket is ResStockDetailLev2DataPacket && ((ResStockDetailLev2DataPacket)e.DataPacket).Code == Code);
                    break;
                default:
                    isTAskFix = e.DataPacket is ResStockDetailLev2DataPacket && ((ResStockDetailLev2DataPacket)e.DataPacket).Code == Code;
                    break;
            }
            // IsHandleCreated is checked first because Control.Invoke needs a window handle.
            // Invoke is synchronous, so the receiving thread waits until InvalidateRegion has run
            // on the UI thread with this panel as its argument.
            if (isTAskFix && this.ParentControl.IsHandleCreated && this.ParentControl is Base.CtrlCommon)
            {
                Base.QuoteControlBase.SafeDrawChart dele = new Base.QuoteControlBase.SafeDrawChart(((Base.CtrlCommon)this.ParentControl).InvalidateRegion);
                this.ParentControl.Invoke(dele, new object[] { this });
            }
        }

        #endregion

        public override void DrawBackground(Graphics graphics)
        {
            // The whole client area is cleared, then the content width is split into five equal
            // columns of 20% each in one RowHeight-tall row. For example, a content width of 500
            // gives columns 100 wide starting at X, X+100, X+200, X+300 and X+400.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, this.ClientRectangle);
            RectangleF Rect = new RectangleF(this.ContentRectangle.X, this.ContentRectangle.Y, this.ContentRectangle.Width * 0.2f, this.RowHeight);
            graphics.DrawString("日期", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, Rect, QuoteDrawService.StringFormat_VCenter_HCenter);
            Rect = new RectangleF(this.ContentRectangle.X + this.ContentRectangle.Width * 0.2f, this.ContentRectangle.Y, this.ContentRectangle.Width * 0.2f, this.RowHeight);
            graphics.DrawString("时间", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, Rect, QuoteDrawService.StringFormat_VCenter_HCenter);
            Rect = new RectangleF(this.ContentRectangle.X + this.ContentRectangle.Width * 0.4f, this.ContentRectangle.Y, this.ContentRectangle.Width * 0.2f, this.RowHeight);
            graphics.DrawString("价格", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, Rect, QuoteDrawService.StringFormat_VCenter_HCenter);
            Rect = new RectangleF(this.ContentRectangle.X + this.ContentRectangle.Width * 0.6f, this.ContentRectangle.Y, this.ContentRectangle.Width * 0.2f, this.RowHeight);
            graphics.DrawString("成交量", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, Rect, QuoteDrawService.StringFormat_VCenter_HCenter);
            Rect = new RectangleF(this.ContentRectangle.X + this.ContentRectangle.Width * 0.8f, this.ContentRectangle.Y, this.ContentRectangle.Width * 0.2f, this.RowHeight);
            graphics.DrawString("YTM", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, Rect, QuoteDrawService.StringFormat_VCenter_HCenter);

        }

    }
}
