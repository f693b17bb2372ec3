/*
 * Repaints a fixed-row-height info panel when a detail packet for its own code arrives, choosing
 * the expected packet type from the market: swap detail, interbank repurchase detail for both
 * interbank markets, SHIBOR detail, or level-2 stock detail for any other market.
 */
using LorreNor;
using SolveZa.Service;
using EmQTCP;
using SolveZa.Base;
using System.Windows.Forms;

namespace SolveZa.InfoPanel
{
    class RateFourPrice : InfoPanelChartBase
    {
        public RateFourPrice()
            : base(false)
        {
            IsFixedRowHeight = true;
        }

        public override string ChartName
        {
            get
            {
                return "ratefourprice";
            }
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            bool result = false;
            // A packet of another type, or of the right type but for another code, leaves result
            // false and causes no repaint.
            switch (Market) 
            {
                case MarketType.MARKET_TYPE_SWAP:
                    result = e.DataPacket is ResRateSwapDetailDataPacket && ((ResRateSwapDetailDataPacket)e.DataPacket).Code == Code;
                    break;
                case MarketType.MARKET_TYPE_INTER_BANK_OFFERED:
                case MarketType.MARKET_TYPE_INTER_BANK:
                    result = e.DataPacket is ResInterBankRepurchaseDetailDataPacket && ((ResInterBankRepurchaseDetailDataPacket)e.DataPacket).Code == Code;
                    break;
                case MarketType.MARKET_TYPE_SHIBOR:
                    result = e.DataPacket is ResShiborDetailDataPacket && ((ResShiborDetailDataPacket)e.DataPacket).Code == Code;
                    break;
                default:
                    result = e.DataPacket is ResStockDetailLev2DataPacket && ((ResStockDetailLev2DataPacket)e.DataPacket).Code == Code;
                    break;
            }

            if (result)
            {
                // The repaint runs through Invoke on the parent's UI thread, only once the parent
                // has a window handle and only if it is a CtrlCommon.
                if (ParentControl.IsHandleCreated)
                {
                    if (ParentControl is CtrlCommon)
                    {
                        QuoteControlBase.SafeDrawChart del = ((CtrlCommon)ParentControl).InvalidateRegion;
                        ParentControl.Invoke(del, this);
                    }
                }
            }
        }
    }
}
