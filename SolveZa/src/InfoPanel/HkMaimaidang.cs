/*
 * Info-panel chart that repaints when a stock detail reply for its current Code arrives. It uses
 * the same Market-based reply filter as HkGaiyao but does not override AddSubscribePacket.
 */
using EmQTCP;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.InfoPanel
{
    internal class HkMaimaidang : InfoPanelChartBase
    {
        public HkMaimaidang()
            : base(false)
        {
        }

        public override string ChartName
        {
            get
            {
                return "hkmaimaidang";
            }
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            bool isValid = false;
            switch (Market)
            {
                case MarketType.MkHk:
                case MarketType.MkUsstock:
                    // Hong Kong and US stocks match level-2 detail replies; other markets match
                    // ResHKDetail, and a reply for another code is ignored.
                    isValid = ( e.DataPacket is ResStockDetailLev2DataPacket) && ((ResStockDetailLev2DataPacket)e.DataPacket).Code == Code;
                    break;
                default:
                    isValid = (e.DataPacket is ResHKDetail) && ((ResHKDetail)e.DataPacket).Code == Code;
                    break;
            }
            if (isValid && ThreadSafeCheck && ParentControl is CtrlCommon)
            {
                var safeDraw = new QuoteControlBase.SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                // Runs synchronously on the thread that owns the parent control.
                ParentControl.Invoke(safeDraw, new object[] { this });
            }
        }
    }
}
