/*
 * Info-panel chart named ratemaimaidang that builds a level-2 stock detail request for its code
 * and repaints its parent when a matching packet arrives. SubscribeData goes through the base
 * subscription only for depository receipts, interbank lending, international bonds and banknotes.
 * Cm_DoCMReceiveData chooses the accepted packet type by market: reference rates, overnight and
 * fixed-rate repos, and SHIBOR each have their own detail packet, and anything else needs the
 * level-2 packet.
 */
using System.Collections.Generic;
using LorreNor;
using System.Windows.Forms;
using EmQTCP;
using DalsaVexDataCore;

namespace SolveZa.InfoPanel
{
    class RateMaimaidang:InfoPanelChartBase
    {
        /// <summary>  
        /// 订阅数据  
        /// </summary>  
        public RateMaimaidang()
            : base(false)
        {
            this.IsFixedRowHeight = true;
        }

        public override string ChartName
        {
            get { return "ratemaimaidang"; }
        }

        /// <summary>
        /// 订阅行情
        /// </summary>
        public override List<DataPacket> AddSubscribePacket()
        {
            // Code 0 yields null rather than an empty list.
            if (this.Code == 0)
                return null;
            ReqStockDetailLev2DataPacket reqStockDetailLev2 = new ReqStockDetailLev2DataPacket();
            reqStockDetailLev2.Code = (int)this.Code;

            List<DataPacket> packets = new List<DataPacket>();
            packets.Add(reqStockDetailLev2);
            // CurrentMsgId keeps the message id of the request just built.
            CurrentMsgId = reqStockDetailLev2.MsgId;
            return packets;
        }  

        public override void SubscribeData()  
        {  
            // Any other market skips the base subscription entirely.
            if (this.Market == MarketType.DEPOSITORYRECEIPT || this.Market == MarketType.INTERBANKLENDING || 
                this.Market == MarketType.INTERNATIONALBOND || this.Market == MarketType.BANKNOTE)  
            {  
                base.SubscribeData();
            }  
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            bool flag = false;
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
                default:
                    flag = (e.DataPacket is ResStockDetailLev2DataPacket && ((ResStockDetailLev2DataPacket)e.DataPacket).Code == this.Code);
                    break;
            }           
           
            // Same repaint guard as the other panels: the parent needs a created handle and must
            // be a CtrlCommon, and Invoke blocks until InvalidateRegion returns.
            if (flag && this.ParentControl.IsHandleCreated && this.ParentControl is SolveZa.Base.CtrlCommon)
            {
                SolveZa.Base.QuoteControlBase.SafeDrawChart method = new SolveZa.Base.QuoteControlBase.SafeDrawChart(((SolveZa.Base.CtrlCommon)this.ParentControl).InvalidateRegion);
                this.ParentControl.Invoke(method, new object[]{
			this});
            }
        }
    }
}
