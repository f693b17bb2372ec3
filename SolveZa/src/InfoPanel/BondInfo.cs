/*
 * Info-panel chart named bondinfo that repaints when quote data for its own code arrives.
 * Cm_DoCMReceiveData picks the accepted packet type from the panel's market. Interbank bonds need
 * an interbank detail packet. The convertible and non-convertible exchange bond markets accept
 * either their own bond packet or a level-2 stock detail packet, and every other market accepts
 * only the level-2 packet. A match marshals an InvalidateRegion call onto the parent control's
 * thread.
 */
using LorreNor;
using DalsaVexDataCore;
using SolveZa.Base;
using EmQTCP;
using LanraVel;
using System.Windows.Forms;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 债券信息
    /// </summary>
    class BondInfo : InfoPanelChartBase
    {    
        /// <summary> 
        /// 图表名称 
        /// </summary> 
        public override string ChartName
        {
            get
            {
                return "bondinfo";
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public BondInfo()
            : base(false)
        {
            this.IsFixedRowHeight = true;
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            bool flag = false;
            switch (this.Market)
            {
                case MarketType.INTERBANKBOND:
                    flag = (e.DataPacket is ResInterBankDetailDataPacket) && (((ResInterBankDetailDataPacket)e.DataPacket).Code == this.Code);
                    break;
                case MarketType.XSHG_CVTBOND_BLOCK:
                case MarketType.XSHG_CVTBOND_QUOTE:
                case MarketType.XSHG_CVTBOND_MDBLOCK:
                case MarketType.XSHG_CVTBOND_MDBOND:
                    // && binds tighter than ||, so this reads as (bond packet with matching code)
                    // or (level-2 packet with matching code).
                    flag = (e.DataPacket is ResConvertBondNewDetailDataPacket) && (((ResConvertBondNewDetailDataPacket)e.DataPacket).Code == this.Code) || (e.DataPacket is ResStockDetailLev2DataPacket) && (((ResStockDetailLev2DataPacket)e.DataPacket).Code == this.Code);
                    break;
                case MarketType.XSHG_CRPBOND_BLOCK:
                case MarketType.XSHG_CRPBOND_QUOTE:
                case MarketType.XSHG_CRPBOND_MDBLOCK:
                case MarketType.XSHG_CRPBOND_MDBOND:
                    flag = (e.DataPacket is ResNonConvertBondDetailDataPacket) && (((ResNonConvertBondDetailDataPacket)e.DataPacket).Code == this.Code) || (e.DataPacket is ResStockDetailLev2DataPacket) && (((ResStockDetailLev2DataPacket)e.DataPacket).Code == this.Code);              
                    break;
                default:
                    flag = (e.DataPacket is ResStockDetailLev2DataPacket) && (((ResStockDetailLev2DataPacket)e.DataPacket).Code == this.Code);
                    break;
            }      
            
            // There is no repaint before the parent's window handle exists, since Invoke needs it,
            // or when the parent is not a CtrlCommon. Invoke blocks the receiving thread until
            // InvalidateRegion returns.
            if (flag && this.ParentControl.IsHandleCreated && this.ParentControl is SolveZa.Base.CtrlCommon)
            {
                SolveZa.Base.QuoteControlBase.SafeDrawChart method = new SolveZa.Base.QuoteControlBase.SafeDrawChart(((SolveZa.Base.CtrlCommon)this.ParentControl).InvalidateRegion);
                this.ParentControl.Invoke(method, new object[]{
			this});
            }
        }
    }
}
