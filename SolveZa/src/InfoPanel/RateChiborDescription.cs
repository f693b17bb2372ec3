/*
 * Draws the description field of the current code as wrapped text inside a content area inset 3 px
 * at the top and bottom. It repaints through the parent CtrlCommon when a detail packet with its
 * own code arrives. Only rate swap, interbank lending or repo, and Shibor markets are matched, so
 * for other markets incoming packets never trigger a repaint.
 */
using System.Drawing;
using LorreNor;
using SolveZa.Base;
using System.Drawing.Text;
using EmQTCP;
using System.Windows.Forms;
using DalsaVexDataCore;

namespace SolveZa.InfoPanel
{
    class RateChiborDescription : InfoPanelChartBase
    {
        public RateChiborDescription()
            : base(false)
        {
            this.IsFixedRowHeight = true;
        }

        public override string ChartName
        {
            get
            {
                return "ratechibordescription";
            }
        }

        public override Rectangle ContentRectangle
        {
            get
            {
                // Example: a base area at Y 10 with height 50 becomes Y 13 with height 44.
                return new Rectangle(base.ContentRectangle.X,base.ContentRectangle.Y + 3, base.ContentRectangle.Width, base.ContentRectangle.Height - 6);
            }
        }

        public override int LayoutMinHeight
        {
            get
            {
                // At least one row plus the 3 px top inset.
                return RowHeight + 3;
            }
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Stays false for markets not listed below, so no packet matches them.
            bool flag = false;
            switch (Market)
            {
                case MarketType.互换利率:
                    flag = e.DataPacket is ResRateSwapDetailDataPacket && ((ResRateSwapDetailDataPacket)e.DataPacket).Code == this.Code;
                    break;
                case MarketType.银行间同业拆借利率:
                case MarketType.银行间质押式回购利率:
                    flag = e.DataPacket is ResInterBankRepurchaseDetailDataPacket && ((ResInterBankRepurchaseDetailDataPacket)e.DataPacket).Code == this.Code;
                    break;
                case MarketType.Shibor基准利率:
                    flag = e.DataPacket is ResShiborDetailDataPacket && ((ResShiborDetailDataPacket)e.DataPacket).Code == this.Code;
                    break;
               }
            if (flag)
            {
                // Nothing is invoked before the parent's handle exists or when the parent is not a
                // CtrlCommon.
                if(ParentControl.IsHandleCreated && this.ParentControl is CtrlCommon)
                {
                    SafeDrawChart dg = new SafeDrawChart(((CtrlCommon)this.ParentControl).InvalidateRegion);
                    this.ParentControl.Invoke(dg, this);
                }
            }
        }

        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);

            // Text is anchored top-left. DrawString with a layout rectangle wraps long
            // descriptions and clips them at its edges.
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Near;
            graphics.DrawString(Dc.GetFieldDataString(Code, FieldIndex.DESCRIPRTION), QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, ContentRectangle, format);
            format.Dispose();
        }
    }
}
