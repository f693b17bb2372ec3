/*
 * Shows the buy/sell order book panel for a bond code. For a nonzero Code, AddSubscribePacket asks
 * for level-2 detail and, for convertible and exchange bond markets, adds a market-specific detail
 * request. Cm_DoCMReceiveData then watches for replies of those types for the same code. On a
 * match it asks the parent control to redraw this chart on the parent's UI thread. Market and Code
 * come from the base class and must be set before subscribing.
 */
using System.Collections.Generic;
using LorreNor;
using EmQTCP;
using SolveZa.Base;

namespace SolveZa.InfoPanel
{
    // 买卖盘
    internal class BondMaimaidang : InfoPanelChartBase
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public BondMaimaidang() : base(false)
        {
        }
        #endregion

        #region 返回表名
        public override string ChartName
        {
            get { return "bondmaimaidang"; }
        }
        #endregion

        #region 增加要订阅的信息
        /// <summary>
        /// 增加要订阅的信息
        /// </summary>
        /// <returns></returns>
        public override List<DataPacket> AddSubscribePacket()
        {
            // With Code 0 nothing is subscribed, and the caller gets null rather than an empty
            // list, so callers must check for null.
            if (Code == 0) return null;
            ReqStockDetailLev2DataPacket loRetRealTimeSub = new ReqStockDetailLev2DataPacket();
            loRetRealTimeSub.Code = Code;
            // Only the level-2 request's MsgId is recorded; the market-specific request added
            // below keeps its own id, which is not stored.
            CurrentMsgId = loRetRealTimeSub.MsgId;

            // Capacity 0 is only the starting size; the list grows as one or two packets are
            // added.
            List<DataPacket> loRetDataPackets = new List<DataPacket>(0);
            loRetDataPackets.Add(loRetRealTimeSub);

            // 根据市场类型添加特殊的内容
            switch (Market)
            {
                // Convertible bond and Shibor markets add the convertible-bond detail request, so
                // an SzCN code yields two packets: level-2 first, then convertible detail.
                case MarketType.ShangHaiCN:
                case MarketType.Sh_ShiBor:
                case MarketType.Sz_ShiBor:
                case MarketType.SzCN:
                    {
                        // 可转债明细数据请求
                        ReqConvertBondNewDetailDataPacket loReqConvertBondNewDetail = new ReqConvertBondNewDetailDataPacket();
                        loReqConvertBondNewDetail.Code = Code;
                        loRetDataPackets.Add(loReqConvertBondNewDetail);
                        break;
                    }
                // Government and corporate bond markets add the non-convertible detail request
                // instead. Any other market, InterBank included, leaves the switch with the
                // level-2 request alone.
                case MarketType.ShangHaiBIG:
                case MarketType.ShangHaiCB:
                case MarketType.SzBIG:
                case MarketType.SzCB:
                    {
                        // 非可转债明细数据请求
                        ReqNonConvertBondDetailDataPacket loReqNonConvertBondDetail = new ReqNonConvertBondDetailDataPacket();
                        loReqNonConvertBondDetail.Code = Code;
                        loRetDataPackets.Add(loReqNonConvertBondDetail);
                        break;
                    }
            }
            return loRetDataPackets;
        }
        #endregion

        #region 数据处理
        /// <summary>
        /// 处理数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Each case below pairs the market with the reply types its subscription produces. A
            // reply counts only when its Code equals this chart's Code, so packets for other
            // instruments on the same connection are ignored.
            bool bDrawInfo = false;
            switch (Market)
            {
                // InterBank redraws on its own detail response or on the level-2 detail that
                // subscription for this market asks for.
                case MarketType.InterBank: // 银行间
                    bDrawInfo = ((e.DataPacket is ResInterBankDetailDataPacket) && (((ResInterBankDetailDataPacket)e.DataPacket).Code == Code)
                        || (e.DataPacket is ResStockDetailLev2DataPacket) && ((ResStockDetailLev2DataPacket)e.DataPacket).Code == Code);
                    break;
                case MarketType.ShangHaiCN: // 上海可转债
                case MarketType.Sh_ShiBor:
                case MarketType.Sz_ShiBor: // Shibor利率
                case MarketType.SzCN: // 深圳可转债
                    bDrawInfo = ((e.DataPacket is ResConvertBondNewDetailDataPacket) && (((ResConvertBondNewDetailDataPacket)e.DataPacket).Code == Code)
                        || (e.DataPacket is ResStockDetailLev2DataPacket) && ((ResStockDetailLev2DataPacket)e.DataPacket).Code == Code);
                    break;
                case MarketType.ShangHaiBIG: // 上海国债
                case MarketType.ShangHaiCB: // 上海企业债
                case MarketType.SzBIG: // 深圳国债
                case MarketType.SzCB: // 深圳企业债
                    // Example: for an SzCB bond, a ResNonConvertBondDetailDataPacket or a
                    // ResStockDetailLev2DataPacket with the same Code sets bDrawInfo; a
                    // ResConvertBondNewDetailDataPacket for that code does not.
                    bDrawInfo = ((e.DataPacket is ResNonConvertBondDetailDataPacket) && (((ResNonConvertBondDetailDataPacket)e.DataPacket).Code == Code)
                        || (e.DataPacket is ResStockDetailLev2DataPacket) && ((ResStockDetailLev2DataPacket)e.DataPacket).Code == Code);
                    break;
                // Markets not listed above react only to level-2 detail for this code.
                default:
                    bDrawInfo = ((e.DataPacket is ResStockDetailLev2DataPacket) && (((ResStockDetailLev2DataPacket)e.DataPacket).Code == Code));
                    break;
            }
            // The redraw is skipped until the parent has a window handle, which Invoke needs. It
            // is also skipped when the parent is not a CtrlCommon, since CtrlCommon supplies the
            // InvalidateRegion target.
            if ((bDrawInfo) && (ParentControl.IsHandleCreated) && (ParentControl is CtrlCommon))
            {
                QuoteControlBase.SafeDrawChart loSafeDrawChart = new QuoteControlBase.SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                // Invoke runs InvalidateRegion on the thread that owns the parent and blocks this
                // receive handler until it returns, passing this chart as its only argument.
                ParentControl.Invoke(loSafeDrawChart, new object[] { this });
            }
        }
        #endregion
    }
}
