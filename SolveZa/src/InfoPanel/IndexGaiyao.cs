/*
 * Builds the subscription requests for an index's detail data and decides which incoming data
 * packets belong to that index. AddSubscribePacket picks the request types from Market and stamps
 * each with Code. Cm_DoCMReceiveData uses the same Market branches to check whether a received
 * packet has the matching response type and code. When a packet matches, it asks the parent
 * control to redraw.
 */
#region Using Directives

using System;

using System.Collections.Generic;

using LorreNor;

#endregion

namespace SolveZa.InfoPanel
{
    internal class IndexGaiyao : InfoPanelChartBase
    {
        public IndexGaiyao() : base(false) { }

        public override string ChartName
        {
            get { return "indexgaiyao"; }
        }

        /// <summary>
        /// Returns null when Code is 0, so no request is made for an unset index. Each named market
        /// gets a one-packet list, while any other market gets two packets.
        /// </summary>
        public override List<DataPacket> AddSubscribePacket()
        {
            if (Code == 0)
            {
                return null;
            }
            // Capacity 1 fits every named branch; the default branch replaces this list with one
            // sized for two.
            var datas = new List<DataPacket>(1);
            switch (Market)
            {

                case MarketType.DSHENB:

                    ReqEmIndexDetailDataPacket indexDDEm =
                        new ReqEmIndexDetailDataPacket();
                    indexDDEm.Code = Code;
                    datas.Add(indexDDEm);
                    return datas;
                case MarketType.ZSHENB:
                    ReqCSIndexDetailDataPacket indexDDCs =
                        new ReqCSIndexDetailDataPacket();
                    indexDDCs.Code = Code;
                    datas.Add(indexDDCs);
                    return datas;
                case MarketType.CSHENB:
                    ReqCSIIndexDetailDataPacket indexDDCsi =
                        new ReqCSIIndexDetailDataPacket();
                    indexDDCsi.Code = Code;
                    datas.Add(indexDDCsi);
                    return datas;
                // GLOBALINDEX and the GLB_ group below build the same request type, so their
                // responses are matched identically on receive.
                case MarketType.GLOBALINDEX:
                    ReqGlobalIndexNewDetailDataPacket indexDDGlobal =
                        new ReqGlobalIndexNewDetailDataPacket();
                    indexDDGlobal.Code = Code;
                    datas.Add(indexDDGlobal);

                    return datas;
                case MarketType.CNH:
                    ReqCNIndexDetailDataPacket indexDDCn =
                        new ReqCNIndexDetailDataPacket();
                    indexDDCn.Code = Code;
                    datas.Add(indexDDCn);
                    return datas;
                case MarketType.GLB_DSHS:
                case MarketType.GLB_DSHCB:
                case MarketType.GLB_DSHHK:
                case MarketType.GLB_DSHDL:
                case MarketType.GLB_DSHINV:
                case MarketType.GLB_DSHQHHY:
                case MarketType.GLB_DSHWH:
                case MarketType.GLB_DSHWP:
                case MarketType.GLB_DSHWG:
                case MarketType.GLB_DSHLME:
                case MarketType.GLB_ZSHYJS:
                case MarketType.GLB_ZSHMGGS:
                case MarketType.GLB_ZSHGQIQ:
                case MarketType.GLB_ZSHMGGZ:
                case MarketType.GLB_ZSHYHSCQ:
                    ReqGlobalIndexNewDetailDataPacket glob =
                        new ReqGlobalIndexNewDetailDataPacket();
                    glob.Code = Code;
                    datas.Add(glob);
                    return datas;
                // For any market not listed above, a level-2 stock detail request is queued first
                // and a static index request second, both for the same Code.
                default:
                    ReqIndexStaticOrgDataPacket indexDD =
                        new ReqIndexStaticOrgDataPacket();
                    indexDD.Code = Code;
                    ReqStockDetailLev2DataPacket reqStockDetailLev2DataPacket =
                        new ReqStockDetailLev2DataPacket();
                    reqStockDetailLev2DataPacket.Code = Code;
                    datas = new List<DataPacket>(2);
                    datas.Add(reqStockDetailLev2DataPacket);
                    datas.Add(indexDD);
                    return datas;
            }

        }

        /// <summary>
        /// Each branch tests the packet's runtime type before casting, so a packet of another type
        /// simply yields false rather than throwing. For example, with Market DSHENB, a
        /// ResCSIndexDetailDataPacket with the same Code is ignored.
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            bool isCurrPartData;

            switch (Market)
            {

                case MarketType.DSHENB:
                    isCurrPartData = (e.DataPacket is ResEmIndexDetailDataPacket
                                      && ((ResEmIndexDetailDataPacket)e.DataPacket).Code == Code);
                    break;
                case MarketType.ZSHENB:
                    isCurrPartData = (e.DataPacket is ResCSIndexDetailDataPacket
                                      && ((ResCSIndexDetailDataPacket)e.DataPacket).Code == Code);
                    break;
                case MarketType.CSHENB:
                    isCurrPartData = (e.DataPacket is ResCSIIndexDetailDataPacket
                                      && ((ResCSIIndexDetailDataPacket)e.DataPacket).Code == Code);
                    break;
                case MarketType.GLOBALINDEX:
                    isCurrPartData = (e.DataPacket is ResGlobalIndexNewDetailDataPacket
                                      && ((ResGlobalIndexNewDetailDataPacket)e.DataPacket).Code == Code);
                    break;
                case MarketType.CNH:
                    isCurrPartData = (e.DataPacket is ResCNIndexDetailDataPacket
                                      && ((ResCNIndexDetailDataPacket)e.DataPacket).Code == Code);
                    break;
                case MarketType.GLB_DSHS:
                case MarketType.GLB_DSHCB:
                case MarketType.GLB_DSHHK:
                case MarketType.GLB_DSHDL:
                case MarketType.GLB_DSHINV:
                case MarketType.GLB_DSHQHHY:
                case MarketType.GLB_DSHWH:
                case MarketType.GLB_DSHWP:
                case MarketType.GLB_DSHWG:
                case MarketType.GLB_DSHLME:
                case MarketType.GLB_ZSHYJS:
                case MarketType.GLB_ZSHMGGS:
                case MarketType.GLB_ZSHGQIQ:
                case MarketType.GLB_ZSHMGGZ:
                case MarketType.GLB_ZSHYHSCQ:
                    isCurrPartData = (e.DataPacket is ResGlobalIndexNewDetailDataPacket
                                      && ((ResGlobalIndexNewDetailDataPacket)e.DataPacket).Code == Code);
                    break;
                // Three response types are accepted here. ResIndexDetailDataPacket carries a
                // collection of codes, so it counts when Codes contains this index's Code, while
                // the other two compare a single Code.
                default:
                    isCurrPartData = (e.DataPacket is ResIndexDetailDataPacket
                                      && ((ResIndexDetailDataPacket)e.DataPacket).Codes.Contains(Code))
                                     || (e.DataPacket is ResStockDetailLev2DataPacket
                                         && ((ResStockDetailLev2DataPacket)e.DataPacket).Code == Code)
                                     || (e.DataPacket is ResIndexStaticOrgDataPacket
                                         && ((ResIndexStaticOrgDataPacket)e.DataPacket).Code == Code);
                    break;
            }
            // A redraw happens only when the packet matched and ThreadSafeCheck is true; otherwise
            // the packet is left alone.
            if (isCurrPartData && ThreadSafeCheck)
            {
                // Parents of any other type get no redraw, because InvalidateRegion is only
                // reached through CtrlCommon.
                if (ParentControl is Base.CtrlCommon)
                {
                    var safeDrawChart =
                        new Base.QuoteControlBase.SafeDrawChart
                        (((Base.CtrlCommon)ParentControl).InvalidateRegion);
                    // Invoke runs InvalidateRegion through the parent control, passing this chart
                    // as the single argument, so the redraw is requested from the control rather
                    // than directly on the thread that received the data.
                    ParentControl.Invoke(safeDrawChart, new object[] { this });
                }
            }

        }



    }
}
