/*
 * Loads a profit forecast report grid for the sector in SectorID and keeps it updated by server
 * push. RequestData either sends a sector report request directly or, for a custom block, fetches
 * its code list and sends a code-list request from the callback; both keep the packet in
 * _reqDataPacket and its MsgId in CurrentMsgId. Replies are matched by that MsgId: status 1 builds
 * and draws the grid, status 0 records which fields changed per row. CancelSubscribeData resends
 * the stored packet with push turned off.
 */
using System;
using System.Collections.Generic;
using LorreNor;
using EmQTCP;
using DalsaVexDataCore;
using SolveZa.Base;
using System.Threading;

namespace SolveZa.ReportForm
{
    class ProfitForecastReportContainer : ReportFormContainer
    {
        private OrgDataPacket _reqDataPacket = null;
        public ProfitForecastReportContainer(MarketType marketType, string reportType, bool vScrollEnable, bool hScrollEnable)
            : base(marketType, reportType, vScrollEnable, hScrollEnable)
        {
            _ShowBackChange = true;
        }

        /// <summary>
        /// Any existing subscription is cancelled first, so at most one push request is live; an
        /// empty SectorID then leaves the view with no request.
        /// </summary>
        public override void RequestData()
        {
            //取消之前的数据推送
            CancelSubscribeData();
            //数据加载初始化
            //request parameter
            if (string.IsNullOrEmpty(SectorID)) { return; }
            // Custom blocks are requested by code list, so the request is sent from
            // RequestCustBlockElementCallBack once the codes arrive.
            if (DataCenterCore.IsCustomerBlock(SectorID))
            {
                //加载自定义板块
                Dc.GetBlockStockListOrg(SectorID, RequestCustBlockElementCallBack);
                return;
            }

            _reqDataPacket = new ReqProfitForecastReportOrgDataPacket(SectorID);
            ((ReqBlockReportDataPacket)_reqDataPacket).FieldIndexList = ReportFormRequestFieldMananger.ReqProfitForecastReportFields;
            ((ReqBlockReportDataPacket)_reqDataPacket).FieldFlag = 3;
            // Replies with another MsgId, such as late ones for an earlier sector, are ignored in
            // Cm_DoCMReceiveData.
            CurrentMsgId = _reqDataPacket.MsgId;
            Cm.Request(_reqDataPacket);
        }

        /// <summary>
        /// 取消订阅数据
        /// </summary>
        public override void CancelSubscribeData()
        {
            // Resends the same request with IsPush false and then drops it, so a second call does
            // nothing.
            if (_reqDataPacket != null)
            {
                _reqDataPacket.IsPush = false;
                Cm.Request(_reqDataPacket);
                _reqDataPacket = null;
            }
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResBlockReportDataPacket && CurrentMsgId == e.DataPacket.MsgId)
            {
                ResBlockReportDataPacket resPacket = (ResBlockReportDataPacket)e.DataPacket;
                if (resPacket.PacketStatus == 0)
                {
                    try
                    {
                        // Merges under _DarkDataLocker: a known row gets only the field indexes it
                        // lacks, and a new row stores the packet's own list.
                        Monitor.Enter(_DarkDataLocker);
                        foreach (KeyValuePair<int, List<FieldIndex>> item in resPacket.ChangedFields)
                        {
                            if (_DarkBackground.ContainsKey(item.Key))
                            {
                                List<FieldIndex> list = _DarkBackground[item.Key];
                                foreach (var fieldItem in item.Value)
                                {
                                    if (!list.Contains(fieldItem))
                                    {
                                        list.Add(fieldItem);
                                    }
                                }
                            }
                            else
                            {
                                _DarkBackground[item.Key] = item.Value;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogUtilities.LogMessage(ex.Message);
                    }
                    finally
                    {
                        Monitor.Exit(_DarkDataLocker);
                    }
                }
                else if (resPacket.PacketStatus == 1)
                {
                    // Rows are ordered before the data source is built; the row selection runs on
                    // the UI thread through Invoke and only when codes exist, then the grid is
                    // drawn and the work thread created.
                    DoOrder();

                    OnGetTheFirstDataPacketAndAfterDoOrder();
                    _Grid.DataSource = BuildDataSource();
                    if (_Codes.Count > 0)
                    {
                        QuoteControlBase.SafeDraw SetRowSelectedIndexDel = SetRowSelectedIndex;
                        ParentControl.Invoke(SetRowSelectedIndexDel);
                    }
                    DoDraw(true);
                    CreateWorkThread();
                }
            }
            // The base handler sees every packet, matched or not.
            base.Cm_DoCMReceiveData(sender, e);
        }

        /// <summary>
        /// 自定义板块数据加载回调函数
        /// </summary>
        /// <param name="sectorId"></param>
        /// <param name="custCodes"></param>
        private void RequestCustBlockElementCallBack(string sectorId, List<int> custCodes)
        {
            // A reply for a sector no longer selected is dropped, and so is an empty code list, so
            // no request is sent in either case.
            if (this.SectorID != sectorId) { return; }

            if (custCodes == null || custCodes.Count == 0)
            {
                return;
            }

            _reqDataPacket = new ReqCustomProfitForecastReportOrgDataPacket();
            ((ReqCustomReportOrgDataPacket)_reqDataPacket).FieldIndexList = ReportFormRequestFieldMananger.ReqProfitForecastReportFields;
            ((ReqCustomReportOrgDataPacket)_reqDataPacket).FieldFlag = 3;
            ((ReqCustomReportOrgDataPacket)_reqDataPacket).CustomCodeList = custCodes;

            CurrentMsgId = _reqDataPacket.MsgId;
            Cm.Request(_reqDataPacket);
        }
    }
}
