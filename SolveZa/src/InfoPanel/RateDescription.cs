/*
 * Shows one field of the current code's rate data as text in a fixed-height info-panel row, and
 * redraws when matching data arrives. Incoming packets are filtered by market type and code, and a
 * match makes the parent control redraw this chart on its UI thread. Drawing fills the client
 * area, then writes the field text into an inset content area.
 */
using System.Drawing;
using LorreNor;
using System.Windows.Forms;
using SolveZa.Service;
using EmQTCP;
using DalsaVexDataCore;

namespace SolveZa.InfoPanel
{
    class RateDescription : InfoPanelChartBase
    {
        /// <summary>  
        /// 订阅数据  
        /// </summary>  
        public RateDescription()
            : base(false)
        {
            this.IsFixedRowHeight = true;
        }

        /// <summary>
        /// 图标名称
        /// </summary>
        public override string ChartName
        {
            get { return "ratedescription"; }
        }

        /// <summary>
        /// 绘图区域
        /// </summary>
        public override Rectangle ContentRectangle
        {
            get
            {
                Rectangle rect = base.ContentRectangle;
                // Insets the base area by 3 pixels at top and bottom; for example a base area at
                // Y=10 with height 40 becomes Y=13 with height 34, while X and width stay the
                // same.
                return new Rectangle(rect.X, base.ContentRectangle.Y + 3, base.ContentRectangle.Width, base.ContentRectangle.Height - 6);
            }
        }

        /// <summary>
        /// 最小高度
        /// </summary>
        public override int LayoutMinHeight
        {
            get
            {
                // One row plus the 3-pixel top inset that ContentRectangle applies.
                return RowHeight + 3;
            }
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            bool flag = false;
            // Each market expects its own packet type, and a packet counts only when its Code
            // equals this.Code; any other market leaves flag false, so nothing is redrawn.
            switch (this.Market)
            {
                case MarketType.REFERRATE:
                    flag = e.DataPacket is ResRateSwapDetailDataPacket && ((ResRateSwapDetailDataPacket)e.DataPacket).Code == this.Code;
                    break;
                case MarketType.OVERNIGHTREPO:
                case MarketType.FIXEDRATEREPO:
                    flag = e.DataPacket is ResInterBankRepurchaseDetailDataPacket && ((ResInterBankRepurchaseDetailDataPacket)e.DataPacket).Code == this.Code;
                    break;
                case MarketType.SHIBOR:
                    flag = e.DataPacket is ResShiborDetailDataPacket && ((ResShiborDetailDataPacket)e.DataPacket).Code == this.Code;
                    break;
            }
            
            // Invoke needs a created handle, and the cast below needs a CtrlCommon parent.
            if (flag && this.ParentControl.IsHandleCreated && this.ParentControl is SolveZa.Base.CtrlCommon)
            {
                SolveZa.Base.QuoteControlBase.SafeDrawChart method = new SolveZa.Base.QuoteControlBase.SafeDrawChart(((SolveZa.Base.CtrlCommon)this.ParentControl).InvalidateRegion);
                // Invoke blocks this receiving thread until InvalidateRegion has run on the UI
                // thread with this chart as its argument.
                this.ParentControl.Invoke(method, new object[]{
			this});
            }
        }

        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            StringFormat nearStringFormat = new StringFormat();
            nearStringFormat.Alignment = StringAlignment.Near;
            nearStringFormat.LineAlignment = StringAlignment.Near;
            // Near alignment puts the UPLIMIT field text at the top-left of the inset area.
            graphics.DrawString(Dc.GetFieldDataString(Code, FieldIndex.UPLIMIT), QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, ContentRectangle, nearStringFormat);
            
            nearStringFormat.Dispose();
        }
   }
}
