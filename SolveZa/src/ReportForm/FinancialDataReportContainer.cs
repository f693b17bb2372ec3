/*
 * Drives a financial data report grid for a sector. `RequestData` first cancels any push
 * subscription, then a background thread waits for the block stock list callback to match
 * `SectorID`. It then sends either a code-list request (custom blocks) or a block request (system
 * blocks) and records its `CurrentMsgId`. Replies carrying that id either merge changed fields
 * into `_DarkBackground` (status 0) or, on status 1, sort, rebuild the grid source, redraw and
 * start the work thread. `_reqDataPacket` is shared by UI and background threads under
 * `_reqPacketLocker`; unsubscribing re-sends that same packet with `IsPush` false.
 */
#region

using System;
using System.Collections.Generic;
using System.Threading;
using LorreNor;
using SolveZa.Base;
using DalsaVexDataCore;
using EmQTCP;

#endregion

namespace SolveZa.ReportForm
{
    /// <summary>
    ///     财务数据报表
    /// </summary>
    internal class FinancialDataReportContainer : ReportFormContainer
    {
        /// <summary>
        /// The packet of the active push subscription, or null when none is active; it is kept so
        /// the same packet can later be re-sent to unsubscribe.
        /// </summary>
        private OrgDataPacket _reqDataPacket;
        private readonly object _reqPacketLocker = new object();

        public FinancialDataReportContainer(MarketType marketType, string reportType, bool vScrollEnable,
            bool hScrollEnable)
            : base(marketType, reportType, vScrollEnable, hScrollEnable)
        {
            _ShowBackChange = true;
        }


        public override void RequestData()
        {
            // The old subscription is cancelled first, so even an empty sector leaves nothing
            // subscribed.
            CancelSubscribeData();

            if (string.IsNullOrEmpty(SectorID))
            {
                return;
            }
            // Custom blocks request by an explicit code list, system blocks by block id; both wait
            // on a background thread so the caller is not blocked.
            if (DataCenterCore.IsCustomerBlock(SectorID))
            {
                new Thread(RequestCustBlock) {IsBackground = true}.Start();
                return;
            }

            new Thread(RequestSystemBlock) {IsBackground = true}.Start();
        }

        /// <summary>
        ///     取消订阅数据
        /// </summary>
        public override void CancelSubscribeData()
        {
            // A C# lock is re-entrant, so the request methods can call this while already holding
            // `_reqPacketLocker`.
            lock (_reqPacketLocker)
            {
                if (_reqDataPacket != null)
                {
                    _reqDataPacket.IsPush = false;
                    Cm.Request(_reqDataPacket);
                    _reqDataPacket = null;
                }
            }
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Only replies to the latest request are handled; a reply from an earlier, replaced
            // request has a different `MsgId` and goes straight to the base.
            if (e.DataPacket is ResBlockReportDataPacket && CurrentMsgId == e.DataPacket.MsgId)
            {
                var resPacket = (ResBlockReportDataPacket) e.DataPacket;
                // Status 0 merges changes per key: a new key stores the incoming list object
                // itself, and an existing key gains only fields it does not already contain.
                if (resPacket.PacketStatus == 0)
                {
                    try
                    {
                        Monitor.Enter(_DarkDataLocker);
                        foreach (var dataitem in resPacket.ChangedFields)
                        {
                            if (!_DarkBackground.ContainsKey(dataitem.Key))
                            {
                                _DarkBackground[dataitem.Key] = dataitem.Value;
                            }
                            else
                            {
                                var tempPre = _DarkBackground[dataitem.Key];
                                foreach (var field in dataitem.Value)
                                {
                                    if (!tempPre.Contains(field))
                                    {
                                        tempPre.Add(field);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while merging is logged and dropped; the `finally` still
                        // releases `_DarkDataLocker`.
                        LogUtilities.LogMessage(ex.Message);
                    }
                    finally
                    {
                        Monitor.Exit(_DarkDataLocker);
                    }
                }
                else if (resPacket.PacketStatus == 1)
                {
                    // Status 1 sorts first, then runs the first-packet hook, then builds the grid
                    // source, so the grid gets ordered data.
                    DoOrder();
                    OnGetTheFirstDataPacketAndAfterDoOrder();
                    _Grid.DataSource = BuildDataSource();
                    if (_Codes.Count > 0)
                    {
                        // Row selection touches the UI, so it is invoked on the parent's thread;
                        // it runs only when there are codes.
                        SafeDraw setSelected = SetRowSelectedIndex;
                        ParentControl.Invoke(setSelected);
                    }
                    DoDraw(true);
                    CreateWorkThread();
                }
            }
            // The base handler always runs, for matching and non-matching replies alike.
            base.Cm_DoCMReceiveData(sender, e);
        }

        /// <summary>
        /// Sends a code-list request for a custom block once its member list is known.
        /// </summary>
        private void RequestCustBlockElementCallBack(string sectorId, List<int> custCodes)
        {
            // Stale callbacks for a sector that is no longer current, and empty lists, are
            // dropped.
            if (SectorID != sectorId || custCodes == null || custCodes.Count == 0)
            {
                return;
            }

            // Unsubscribe again because another request may have subscribed since RequestData ran.
            lock (_reqPacketLocker)
            {
                CancelSubscribeData();
                _reqDataPacket = new ReqCustomFinanceStockReportOrgDataPacket
                {
                    FieldFlag = 2,
                    FieldIndexList = ReportFormRequestFieldMananger.ReqFinanceReportFields,
                    CustomCodeList = custCodes
                };
                CurrentMsgId = _reqDataPacket.MsgId;
                Cm.Request(_reqDataPacket);
            }
        }

        /// <summary>
        /// Runs on a background thread started by `RequestData`.
        /// </summary>
        private void RequestSystemBlock()
        {
            try
            {
                int nRedo = 0;

                // Polls up to about 10 seconds (501 tries of 20 ms) for the block stock list
                // callback to report the current sector; if it never matches, no request is sent.
                while (nRedo <= 500)
                {
                    if (SectorID != _BlockID_BlockStockListOrgCallBack)
                    {
                        nRedo++;
                        Thread.Sleep(20);
                        continue;
                    }

                    lock (_reqPacketLocker)
                    {
                        CancelSubscribeData();
                        // The system block packet is built by the field manager from the sector id
                        // alone.
                        _reqDataPacket = ReportFormRequestFieldMananger.GetSystemBlockFinancialReportDataPacket(SectorID);
                        CurrentMsgId = _reqDataPacket.MsgId;
                        Cm.Request(_reqDataPacket);
                    }
                    break;
                }
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(String.Format("RequestSystemBlock() error: {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// Waits in the same polling loop as `RequestSystemBlock`, but then reads the members from
        /// `_SectorElementCache`.
        /// </summary>
        private void RequestCustBlock()
        {
            try
            {
                int nRedo = 0;
                //等待自选板块请求完成报文返回
                while (nRedo <= 500)
                {
                    if (SectorID != _BlockID_BlockStockListOrgCallBack)
                    {
                        nRedo++;
                        Thread.Sleep(20);
                        continue;
                    }

                    // A custom block with no members makes no request.
                    if (_SectorElementCache == null || _SectorElementCache.Count <= 0)
                    {
                        break;
                    }
                    lock (_reqPacketLocker)
                    {
                        CancelSubscribeData();
                        // The cached member list is passed in as the code list rather than a copy
                        // of it.
                        _reqDataPacket = new ReqCustomFinanceStockReportOrgDataPacket
                        {
                            FieldFlag = 2,
                            FieldIndexList = ReportFormRequestFieldMananger.ReqFinanceReportFields,
                            CustomCodeList = _SectorElementCache,
                        };
                        CurrentMsgId = _reqDataPacket.MsgId;
                        Cm.Request(_reqDataPacket);
                    }
                    break;
                }
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(String.Format("RequestCustBlock() error: {0}", ex.ToString()));
            }
        }
    }
}
