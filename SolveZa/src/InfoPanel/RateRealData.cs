/*
 * Real-time detail panel for rate instruments that chooses both its subscription and its response
 * filter by market. AddSubscribePacket builds one request packet for the current Code.
 * Cm_DoCMReceiveData accepts only the response type that matches the same market branch and
 * carries the same Code. A matching response makes the parent repaint this chart on its UI thread;
 * the packet contents are not read here.
 */
using LorreNor;
using SolveZa.Base;
using EmQTCP;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 利率实时行情
    /// </summary>
    class RateRealData : InfoPanelChartBase
    {
        public RateRealData()
            : base(false)
        {
            this.IsFixedRowHeight = true;
        }

        /// <summary>
        /// Fixed identifier for this panel type.
        /// </summary>
        public override string ChartName
        {
            get
            {
                return "raterealdata";
            }
        }
        public override List<DataPacket> AddSubscribePacket()
        {
            List<DataPacket> packetLst = new List<DataPacket>();
            // TJ, IA/IB and TK each get their own detail request, and every other market falls
            // back to the Lev2 stock detail request, so exactly one packet is returned.
            switch(this.Market)
            {
                case MarketType.TJ:
                    var repoSwap = new ReqRateSwapDetailDataPacket();
                    repoSwap.Code = this.Code;
                    packetLst.Add(repoSwap);
                    break;
                case MarketType.IA:
                case MarketType.IB:
                    var rep = new ReqInterBankRepurchaseDetailDataPacket();
                    rep.Code = this.Code;
                    packetLst.Add(rep);
                    break;
                case MarketType.TK:
                    var shibor = new ReqShiborDetailDataPacket();
                    shibor.Code = this.Code;
                    packetLst.Add(shibor);
                    break;
                default:
                    var req = new ReqStockDetailLev2DataPacket();
                    req.Code = this.Code;
                    packetLst.Add(req);
                    break;
            }
            return packetLst;
        }
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            bool isSame = false;
            // These cases mirror AddSubscribePacket. If a market's request type changes there, it
            // must change here too, or its responses will be filtered out.
            switch (this.Market)
            {
                case MarketType.TJ:
                    isSame = e.DataPacket is ResRateSwapDetailDataPacket
                        && ((ResRateSwapDetailDataPacket)e.DataPacket).Code == this.Code;
                    break;
                case MarketType.IA:
                case MarketType.IB:
                    isSame = e.DataPacket is ResInterBankRepurchaseDetailDataPacket
                        && ((ResInterBankRepurchaseDetailDataPacket)e.DataPacket).Code == this.Code;
                    break;
                case MarketType.TK:
                    isSame = e.DataPacket is ResShiborDetailDataPacket
                        && ((ResShiborDetailDataPacket)e.DataPacket).Code == this.Code;
                    break;
                default:
                    isSame= e.DataPacket is ResStockDetailLev2DataPacket
                        && ((ResStockDetailLev2DataPacket)e.DataPacket).Code == this.Code;
                    break;
            }
          
            if (isSame)
            {
                //重新绘图
                if (this.ParentControl.IsHandleCreated && this.ParentControl is CtrlCommon)
                {
                    var safeDraw = new QuoteControlBase.SafeDrawChart(((CtrlCommon)this.ParentControl).InvalidateRegion);
                    this.ParentControl.Invoke(safeDraw, new object[] { this});
                }
            }
        }
    }
}
