/*
 * Shows a money-flow report whose rows come from a cached code list rather than from a server-side
 * sector. RequestData drops any earlier subscription and sends a custom capital-flow request
 * carrying _SectorElementCache. It records the packet's MsgId so that only replies to that packet
 * are handled. Incremental replies merge changed field indices into _DarkBackground under
 * _DarkDataLocker. A full reply re-sorts the rows, rebuilds the grid, redraws and starts the work
 * thread. _reqDataPacket is shared between RequestData and CancelSubscribeData, so cancelling
 * always targets the most recent request.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 基于代码列表的资金流向报表容器。
    /// </summary>
    internal class CodeListMoneyFlowReportContainer : ReportFormContainer
    {
        private OrgDataPacket _reqDataPacket = null;

        /// <summary>
        /// 实例化一个基于代码列表的资金流向报表实例。
        /// </summary>
        public CodeListMoneyFlowReportContainer(MarketType marketType, string reportType, bool vScrollEnable, bool hScrollEnable)
            : base(marketType, reportType, vScrollEnable, hScrollEnable)
        {
            // Both constructors set _ShowBackChange, so it is on whichever overload is used.
            _ShowBackChange = true;
        }

        /// <summary>
        /// 实例化一个基于代码列表的资金流向报表实例。
        /// </summary>
        public CodeListMoneyFlowReportContainer(MarketType marketType, string sectorType, string reportType, bool vScrollEnable, bool hScrollEnable)
            : base(marketType, sectorType, reportType, vScrollEnable, hScrollEnable)
        {
            _ShowBackChange = true;
        }

        /// <summary>
        /// 重载父类请求数据方法。
        /// </summary>
        public override void RequestData()
        {
            CancelSubscribeData();
            // An empty cache returns after the cancel, which leaves no active subscription. A null
            // cache does not return here and is passed through as the code list.
            if (this._SectorElementCache != null && this._SectorElementCache.Count == 0)
            {
                return;
            }
            _reqDataPacket = new ReqCustomCapitalFlowReportOrgDataPacket();
            ((ReqCustomCapitalFlowReportOrgDataPacket)_reqDataPacket).FieldIndexList = ReportFormRequestFieldMananger.ReqMoneyFlowReportFields;
            ((ReqCustomCapitalFlowReportOrgDataPacket)_reqDataPacket).FieldFlag = 1;
            ((ReqCustomCapitalFlowReportOrgDataPacket)_reqDataPacket).CustomCodeList = this._SectorElementCache;
            // CurrentMsgId is updated before sending, so replies tied to any earlier packet fail
            // the MsgId check in Cm_DoCMReceiveData.
            CurrentMsgId = _reqDataPacket.MsgId;
            Cm.Request(_reqDataPacket);
        }

        /// <summary>
        /// 重载父类取消订阅方法。
        /// </summary>
        public override void CancelSubscribeData()
        {
            if (_reqDataPacket != null)
            {
                // The stored packet is resent with IsPush off to stop the push. Nulling it makes a
                // second cancel do nothing.
                _reqDataPacket.IsPush = false;
                Cm.Request(_reqDataPacket);
                _reqDataPacket = null;
            }
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            // Packets of another type or with a stale MsgId skip this branch but still reach the
            // base handler below.
            if (e.DataPacket is ResBlockReportDataPacket && CurrentMsgId == e.DataPacket.MsgId)
            {
                ResBlockReportDataPacket resDataPacket = (ResBlockReportDataPacket)e.DataPacket;
                if (resDataPacket.PacketStatus == DataPacketStatus.AddIncrement)
                {
                    List<FieldIndex> l;
                    try
                    {
                        // The lock guards _DarkBackground while lists are merged. Exit sits in
                        // finally, so the lock is released even when the merge throws. Exceptions
                        // are only logged.
                        Monitor.Enter(_DarkDataLocker);
                        // For a code already present, only field indices not yet in its list are
                        // appended, so the list gets no duplicates. A new code stores the packet's
                        // list object itself.
                        foreach (var item in resDataPacket.ChangedFields)
                        {
                            if (_DarkBackground.ContainsKey(item.Key))
                            {
                                l = _DarkBackground[item.Key];
                                foreach (var item2 in item.Value)
                                {
                                    if (!l.Contains(item2))
                                    {
                                        l.Add(item2);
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
                        //语句块块执行抛出异常记录日志
                        LogUtilities.LogMessage(ex.Message);
                    }
                    finally
                    {
                        Monitor.Exit(_DarkDataLocker);
                    }
                }
                else if (resDataPacket.PacketStatus == DataPacketStatus.FullData)
                {
                    // The order matters: rows are sorted first, then the hook runs, then the data
                    // source is built from that order. Row selection, drawing and the work thread
                    // follow after that.
                    DoOrder();
                    OnGetTheFirstDataPacketAndAfterDoOrder();
                    _Grid.DataSource = BuildDataSource();
                    //触发一次SetRowSelectedIndex
                    if (_Codes.Count > 0)
                    {
                        // Invoke runs SetRowSelectedIndex on the thread that owns ParentControl
                        // and waits for it to finish.
                        QuoteControlBase.SafeDraw sd = new QuoteControlBase.SafeDraw(SetRowSelectedIndex);
                        ParentControl.Invoke(sd);
                    }
                    DoDraw(true);
                    CreateWorkThread();
                }
            }
            // The base handler runs for every packet, whether or not this class handled it.
            base.Cm_DoCMReceiveData(sender, e);
        }
    }
}
