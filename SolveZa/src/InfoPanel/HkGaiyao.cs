/*
 * Info-panel chart that subscribes to a stock detail feed for the current Code and repaints when a
 * matching reply arrives. The request chosen in AddSubscribePacket and the reply accepted in
 * Cm_DoCMReceiveData both depend on Market, so the two switches must agree.
 */
using System.Collections.Generic;
using CyriTo;
using SolveZa.Service;
using EmQTCP;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.InfoPanel
{
    internal class HkGaiyao : InfoPanelChartBase
    {
        /// <summary>
        /// When true, RowHeight is derived from the client height and kept at or above
        /// MinRowHeight.
        /// </summary>
        public bool IsDynRowHeight;

        public HkGaiyao() : base(false)
        {

        }

        public override int RowHeight
        {
            get
            {
                if (IsDynRowHeight)
                {
                    // Integer division: 200 pixels over 9 rows gives 22, and the 2-pixel remainder
                    // goes unused.
                    var rowHeight = ClientRectangle.Height/LayoutRowCount;
                    if (rowHeight < MinRowHeight)
                    {
                        rowHeight = MinRowHeight;
                    }
                    return rowHeight;
                }
                return base.RowHeight;
            }
        }

        public override string ChartName
        {
            get
            {
                return "hkgaiyao";
            }
        }

        public override List<DataPacket> AddSubscribePacket()
        {
            // Code 0 means no stock is set, so nothing is subscribed.
            if (Code == 0)
            {
                return null;
            }
            var requests = new List<DataPacket>(0);
            switch (Market)
            {
                // Hong Kong and US stocks use the level-2 detail request; all other markets use
                // ReqHKDetail.
                case MarketType.MkHk:
                case MarketType.MkUsstock:
                    var reqHkStockLev2Detail = new ReqStockDetailLev2DataPacket();
                    reqHkStockLev2Detail.Code = Code;
                    CurrentMsgId = reqHkStockLev2Detail.MsgId;
                    requests.Add(reqHkStockLev2Detail);
                    break;
                default:
                    var reqHk = new ReqHKDetail();
                    reqHk.Code = Code;
                    CurrentMsgId = reqHk.MsgId;
                    requests.Add(reqHk);
                    break;
            }

            return requests;
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            bool isValid = false;
            switch (Market)
            {
                case MarketType.MkHk:
                case MarketType.MkUsstock:
                    isValid = (e.DataPacket is ResStockDetailLev2DataPacket) && ((ResStockDetailLev2DataPacket)e.DataPacket).Code == Code;
                    break;
                default:
                    isValid = (e.DataPacket is ResHKDetail) && ((ResHKDetail)e.DataPacket).Code == Code;
                    break;
            }
            // Invoke runs InvalidateRegion synchronously on the thread that owns the parent
            // control.
            if (isValid && ThreadSafeCheck && ParentControl is CtrlCommon)
            {
                var safeDraw = new QuoteControlBase.SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                ParentControl.Invoke(safeDraw, new object[] { this });
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
