/*
 * Shows a report grid for the codes of one sector and keeps it updated from the quote server.
 * RequestData drops any active subscription and starts a background thread that polls every 20 ms
 * until the sector's stock list has arrived for the current SectorID, then sends one custom report
 * request for those codes and fields and records its message id. Replies carrying that id are
 * handled here: a status 1 packet sorts the data, rebuilds and redraws the grid and starts the
 * work thread, while status 0 packets merge changed-field sets into _DarkBackground.
 * _reqPacketLocker guards the single outstanding request so that cancelling and sending do not
 * overlap.
 */
using System;
using System.Collections.Generic;
using LorreNor;
using EmQTCP;
using System.Threading;
namespace SolveZa.ReportForm
{
    public class CodeTopMarketQuoteReportContainer : ReportFormContainer
    {
        /// <summary>
        /// Read when RequestBlock builds the request, so it must be set through SetFieldIndexList
        /// before RequestData.
        /// </summary>
        private List<short> _FieldIndexList;
        private OrgDataPacket _reqDataPacket;
        private readonly object _reqPacketLocker = new object();
        private System.DateTime _debugDT;
        /// <summary>
        /// Tick count of the moment the last request was sent.
        /// </summary>
        private long _Flag;

        public CodeTopMarketQuoteReportContainer(MarketType marketType, string reportType,
            bool vScrollEnable, bool hScrollEnable)
            : base(marketType, reportType, vScrollEnable, hScrollEnable)
        {
            _ShowBackChange = true;
        }

        public CodeTopMarketQuoteReportContainer(MarketType marketType, string sectorType, string reportType,
            bool vScrollEnable, bool hScrollEnable)
            : base(marketType, sectorType, reportType, vScrollEnable, hScrollEnable)
        {
            _ShowBackChange = true;
        }

        protected override void AddSectorIndexDataInfo(Dictionary<int, Dictionary<FieldIndex, GridDataElement>> printData, List<FieldIndex> fields)
        {
            // Only checks SectorID through SecurityAttribute.CheckMarketOrSector; printData and
            // fields are left unchanged.
            string blockID = SectorID;
            SecurityAttribute.CheckMarketOrSector(blockID);
        }

        public void SetFieldIndexList(List<short> fieldIndexList)
        {
            _FieldIndexList = fieldIndexList;
        }

        public override void RequestData()
        {
            // The previous push is stopped first so that an old request does not keep running
            // beside a new one; an empty SectorID leaves the report with no subscription.
            CancelSubscribeData();
            if (String.IsNullOrEmpty(SectorID)) return;
            // The wait for the sector list runs on a background thread so the caller is not
            // blocked for up to about 10 seconds.
            Thread _WaitThread = new Thread(RequestBlock);
            _WaitThread.IsBackground = true;
            _WaitThread.Start();
        }

        public override void CancelSubscribeData()
        {
            lock (_reqPacketLocker)
            {
                if (_reqDataPacket != null)
                {
                    // Sending the same packet again with IsPush off cancels the push; clearing the
                    // field makes a second call do nothing.
                    _reqDataPacket.IsPush = false;
                    Cm.Request(_reqDataPacket);
                    _reqDataPacket = null;
                }
            }
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            // Replies to older requests are ignored because CurrentMsgId is replaced on each new
            // request.
            if (e.DataPacket is ResBlockReportDataPacket && CurrentMsgId == e.DataPacket.MsgId)
            {
                ResBlockReportDataPacket res = (ResBlockReportDataPacket)e.DataPacket;
                if (res.PacketStatus == 0)
                {
                    try
                    {
                        Monitor.Enter(_DarkDataLocker);
                        // For a row that is already tracked, new field ids are appended without
                        // duplicates, so stored {A,B} plus received {B,C} gives {A,B,C}; a row not
                        // seen before stores the received list itself.
                        foreach (KeyValuePair<int, List<FieldIndex>> kvp in res.ChangedFields)
                        {
                            if (_DarkBackground.ContainsKey(kvp.Key))
                            {
                                List<FieldIndex> fields = _DarkBackground[kvp.Key];
                                foreach (FieldIndex key in kvp.Value)
                                {
                                    if (!fields.Contains(key))
                                    {
                                        fields.Add(key);
                                    }
                                }
                            }
                            else
                            {
                                _DarkBackground[kvp.Key] = kvp.Value;
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        LogUtilities.LogMessage(exp.Message);
                    }
                    finally
                    {
                        Monitor.Exit(_DarkDataLocker);
                    }
                }
                else if (res.PacketStatus == 1)
                {
                    _debugDT = System.DateTime.Now;
                    DoOrder();
                    OnGetTheFirstDataPacketAndAfterDoOrder();
                    _Grid.DataSource = BuildDataSource();
                    
                    if (_Codes.Count > 0)
                    {
                        SolveZa.Base.QuoteControlBase.SafeDraw draw = new SolveZa.Base.QuoteControlBase.SafeDraw(SetRowSelectedIndex);
                        // Row selection touches the control, so it runs synchronously on the UI
                        // thread through Invoke.
                        ParentControl.Invoke(draw);
                    }
                    DoDraw(true);
                    _debugDT = System.DateTime.Now;
                    // 订阅数据
                    CreateWorkThread();
                }
            }
            // The base handler sees every packet, including the ones handled above.
            base.Cm_DoCMReceiveData(sender, e);
        }


        private void RequestBlock()
        {
            try
            {
                int count = 0;
                // count grows only while waiting, so the loop gives up after 501 polls of 20 ms,
                // about 10 seconds, without sending anything; once the ids match it sends and
                // breaks.
                while (count <= 500)
                {
                    if (SectorID != _BlockID_BlockStockListOrgCallBack)
                    {
                        count++;
                        Thread.Sleep(20);
                    }
                    else
                    {
                        // CancelSubscribeData takes the same lock, and Monitor locks are
                        // re-entrant, so calling it here from the thread that holds the lock does
                        // not block.
                        lock (_reqPacketLocker)
                        {
                            CancelSubscribeData();
                            _reqDataPacket = new ReqCustomReportOrgDataPacket();
                            (_reqDataPacket as ReqCustomReportOrgDataPacket).FieldIndexList = _FieldIndexList;
                            (_reqDataPacket as ReqCustomReportOrgDataPacket).FieldFlag = 3;
                            ((ReqCustomReportOrgDataPacket)_reqDataPacket).CustomCodeList = _SectorElementCache;
                            // Set before sending so that the reply can be matched in
                            // Cm_DoCMReceiveData.
                            this.CurrentMsgId = _reqDataPacket.MsgId;
                            Cm.Request(_reqDataPacket);
                        }
                        _debugDT = System.DateTime.Now;
                        _Flag = _debugDT.Ticks;
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                // Any failure is logged and ends the thread; the request is not retried.
                LogUtilities.LogMessage(string.Format("RequestBlock() error: {0}", exp.ToString()));
            }
        }

    }
}
