/*
 * Repaints an info-panel chart whenever a detail data packet for its own code arrives. The packet
 * type it waits for depends on the market: rate swap, interbank lending or repo, Shibor, or a
 * level-2 stock detail for every other market. The repaint is run through Invoke on the parent
 * CtrlCommon.
 */
using System.Drawing.Text;
using LorreNor;
using SolveZa.Base;
using System.Windows.Forms;
using DalsaVexDataCore;
using EmQTCP;

namespace SolveZa.InfoPanel
{
    class RateAveragePrice : InfoPanelChartBase
    {
        public RateAveragePrice()
            : base(false) 
        {
            this.IsFixedRowHeight = true;
        }
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            bool flag = false;
            switch (Market)
            {
                case MarketType.互换利率:
                    // A packet counts only when both its type and its code match this chart.
                    flag = e.DataPacket is ResRateSwapDetailDataPacket && ((ResRateSwapDetailDataPacket)e.DataPacket).Code == this.Code;
                    break;
                case MarketType.银行间同业拆借利率:
                case MarketType.银行间质押式回购利率:
                    flag = e.DataPacket is ResInterBankRepurchaseDetailDataPacket && ((ResInterBankRepurchaseDetailDataPacket)e.DataPacket).Code == this.Code;
                    break;
                case MarketType.Shibor基准利率:
                    flag = e.DataPacket is ResShiborDetailDataPacket && ((ResShiborDetailDataPacket)e.DataPacket).Code == this.Code;
                    break;
                default:
                    flag = e.DataPacket is ResStockDetailLev2DataPacket && ((ResStockDetailLev2DataPacket)e.DataPacket).Code == this.Code;
                    break;
            }
            if (flag)
            {
                // Packets that arrive before the parent has a handle, or while the parent is not a
                // CtrlCommon, cause no repaint.
                if (ParentControl.IsHandleCreated && this.ParentControl is CtrlCommon)
                {
                    SafeDrawChart dg = new SafeDrawChart(((CtrlCommon)this.ParentControl).InvalidateRegion);
                    this.ParentControl.Invoke(dg, this);
                }
            }
        }

        public override string ChartName
        {
            get
            {
                return "rateaverageprice";
            }
        }
    }
}
