/*
 * Keeps a report grid for one sector loaded and updated from the server. RequestData first cancels
 * any earlier push, then either sends a report request for the sector or, for a custom block,
 * loads its code list and sends a custom request from the callback. Replies are matched by MsgId.
 * A status-1 packet is handled as the full snapshot that orders rows, builds the grid, selects a
 * row, draws and starts the work thread; a status-0 packet merges changed fields into the
 * highlight map under _DarkDataLocker.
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
    class PositionChangeReportContainer : ReportFormContainer
    {
        /// <summary>
        /// Holds the last request sent, so CancelSubscribeData can end its push; it is null when
        /// nothing is subscribed.
        /// </summary>
        private OrgDataPacket _reqDataPacket = null;
        public PositionChangeReportContainer(MarketType marketType, string reportType, bool vScrollEnable, bool hScrollEnable)
            : base(marketType, reportType, vScrollEnable, hScrollEnable)
        {
            _ShowBackChange = true;
        }

        /// <summary>
        /// Cancelling first keeps two pushes from running after a sector switch; an empty SectorID
        /// returns after the cancel, so the grid stops updating.
        /// </summary>
        public override void RequestData()
        {
            //取消之前的数据推送
            CancelSubscribeData();
            //数据加载初始化
            //request parameter
            if (string.IsNullOrEmpty(SectorID)) { return; }
            // Custom blocks are resolved to a code list first; the request is sent from the
            // callback.
            if (DataCenterCore.IsCustomerBlock(SectorID))
            {
                //加载自定义板块
                Dc.GetBlockStockListOrg(SectorID, RequestCustBlockElementCallBack);
                return;
            }

            _reqDataPacket = new ReqNetInFlowReportOrgDataPacket(SectorID);
            ((ReqBlockReportDataPacket)_reqDataPacket).FieldIndexList = ReportFormRequestFieldMananger.ReqPositionChangeReportFields;
            ((ReqBlockReportDataPacket)_reqDataPacket).FieldFlag = 1;
            // CurrentMsgId is set before sending, so even an immediate reply passes the MsgId
            // check.
            CurrentMsgId = _reqDataPacket.MsgId;
            Cm.Request(_reqDataPacket);
        }

        /// <summary>
        /// 取消订阅数据
        /// </summary>
        public override void CancelSubscribeData()
        {
            if (_reqDataPacket != null)
            {
                // Re-sending with IsPush false ends the push; clearing the field makes repeated
                // cancels harmless.
                _reqDataPacket.IsPush = false;
                Cm.Request(_reqDataPacket);
                _reqDataPacket = null;
            }
        }
        
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Packets from other requests, including replies to an earlier request, fail this
            // check and only reach the base handler.
            if (e.DataPacket is ResBlockReportDataPacket && CurrentMsgId == e.DataPacket.MsgId)
            {
                ResBlockReportDataPacket resPacket = (ResBlockReportDataPacket)e.DataPacket;
                if (resPacket.PacketStatus == 0)
                {
                    try
                    {
                        // The highlight map is shared with the work thread; Exit in finally
                        // releases the lock even if merging throws.
                        Monitor.Enter(_DarkDataLocker);
                        foreach (KeyValuePair<int, List<FieldIndex>> item in resPacket.ChangedFields)
                        {
                            if (_DarkBackground.ContainsKey(item.Key))
                            {
                                // A code already in the map gets only the fields it lacks; for
                                // example, {A} merged with {A, B} becomes {A, B}.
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
                                // A code seen for the first time stores the packet's own list, and
                                // later merges add to that list.
                                _DarkBackground[item.Key] = item.Value;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed merge is logged and the rest of that packet is dropped.
                        LogUtilities.LogMessage(ex.Message);
                    }
                    finally
                    {
                        Monitor.Exit(_DarkDataLocker);
                    }
                }
                else if (resPacket.PacketStatus == 1)
                {
                    // Ordering runs before BuildDataSource, so rows appear in sorted order.
                    DoOrder();

                    OnGetTheFirstDataPacketAndAfterDoOrder();
                    _Grid.DataSource = BuildDataSource();
                    if (_Codes.Count > 0)
                    {
                        // Row selection is marshalled to the UI thread through Invoke and is
                        // skipped when there are no codes.
                        QuoteControlBase.SafeDraw SetRowSelectedIndexDel = SetRowSelectedIndex;
                        ParentControl.Invoke(SetRowSelectedIndexDel);
                    }
                    DoDraw(true);
                    // The work thread starts only after the first full draw.
                    CreateWorkThread();
                }
            }
            // Every packet, matched or not, is also passed to the base handler.
            base.Cm_DoCMReceiveData(sender, e);
        }

        /// <summary>
        /// 自定义板块数据加载回调函数
        /// </summary>
        /// <param name="sectorId"></param>
        /// <param name="custCodes"></param>
        private void RequestCustBlockElementCallBack(string sectorId, List<int> custCodes)
        {
            // A late callback for a sector no longer selected is discarded; an empty block sends
            // nothing.
            if (this.SectorID != sectorId) { return; }

            // A null or empty code list sends nothing and leaves _reqDataPacket null.
            if (custCodes == null || custCodes.Count == 0)
            {
                return;
            }

            // The custom request uses the same field list and flag as the sector request, plus the
            // resolved codes.
            _reqDataPacket = new ReqCustomNetInFlowReportOrgDataPacket();
            ((ReqCustomReportOrgDataPacket)_reqDataPacket).FieldIndexList = ReportFormRequestFieldMananger.ReqPositionChangeReportFields;
            ((ReqCustomReportOrgDataPacket)_reqDataPacket).FieldFlag = 1;
            ((ReqCustomReportOrgDataPacket)_reqDataPacket).CustomCodeList = custCodes;

            CurrentMsgId = _reqDataPacket.MsgId;
            Cm.Request(_reqDataPacket);
        }
    }
}
