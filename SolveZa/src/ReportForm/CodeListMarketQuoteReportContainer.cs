/*
 * Shows a quote report for a list of codes with a caller-chosen set of fields, using a push
 * subscription. RequestData drops any earlier subscription, sends a custom-report request over the
 * sector code cache and records its message id. Replies with that id either mark changed fields
 * for highlighting (status 0) or fill and draw the grid after the first full packet (status 1).
 * CancelSubscribeData resends the stored request with push turned off.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.Service;
using EmQTCP;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 报价表，用code列表得到报表数据(用自定义列)
    /// </summary>
    public class CodeListMarketQuoteReportContainer : ReportFormContainer
    {
        /// <summary>
        /// Field list sent with each request; it is read when RequestData runs, so
        /// SetFieldIndexList must come before it.
        /// </summary>
        private List<short> _FieldIndexList;

        //请求的行情数据包
        private OrgDataPacket _reqDataPacket;

        /// <summary>
        /// 证券行情表构造函数
        /// </summary>
        /// <param name="marketType">市场类型</param>
        /// <param name="reportType">表类型</param>
        /// <param name="vScrollEnable">是否启用垂直滚动条</param>
        /// <param name="hScrollEnable">是否启用水平滚动条</param>
        public CodeListMarketQuoteReportContainer(MarketType marketType, string reportType, bool vScrollEnable, bool hScrollEnable)
            : base(marketType, reportType, vScrollEnable, hScrollEnable)
        {
            // Both constructors turn on _ShowBackChange; they differ only in whether a sector type
            // is passed to the base.
            this._ShowBackChange = true;
        }

        /// <summary>
        /// 证券行情表构造函数(板块股票)
        /// </summary>
        /// <param name="marketType">市场类型</param>
        /// <param name="sectorType">板块类型</param>
        /// <param name="reportType">表类型</param>
        /// <param name="vScrollEnable">是否启用垂直滚动条</param>
        /// <param name="hScrollEnable">是否启用水平滚动条</param>
        public CodeListMarketQuoteReportContainer(MarketType marketType, string sectorType, string reportType, bool vScrollEnable, bool hScrollEnable)
            : base(marketType, sectorType, reportType, vScrollEnable, hScrollEnable)
        {
            this._ShowBackChange = true;
        }

        /// <summary>
        /// 设置请求字段
        /// </summary>
        /// <param name="fieldIndexList">请求字段</param>
        public void SetFieldIndexList(List<short> fieldIndexList)
        {
            this._FieldIndexList = fieldIndexList;
        }

        /// <summary>
        /// 请求数据【绘图】
        /// </summary>
        public override void RequestData()
        {
            //退订原来订阅的数据
            this.CancelSubscribeData();

            // Returns without subscribing when the cache exists but is empty; a null cache does
            // not stop the request.
            if (this._SectorElementCache != null && this._SectorElementCache.Count == 0)
                return;

            this._reqDataPacket = new ReqCustomReportOrgDataPacket();
            (this._reqDataPacket as ReqCustomReportOrgDataPacket).FieldIndexList = this._FieldIndexList;
            (this._reqDataPacket as ReqCustomReportOrgDataPacket).FieldFlag = 0x00000003;
            (this._reqDataPacket as ReqCustomReportOrgDataPacket).IsPush = true; //设置申请推送数据
            (this._reqDataPacket as ReqCustomReportOrgDataPacket).CustomCodeList = this._SectorElementCache;
            // Stores the message id so Cm_DoCMReceiveData ignores replies to earlier or other
            // requests.
            this.CurrentMsgId = this._reqDataPacket.MsgId;
            this.Cm.Request(this._reqDataPacket); //发送数据包
        }

        /// <summary>
        /// 退订数据
        /// </summary>
        public override void CancelSubscribeData()
        {
            if (this._reqDataPacket != null)
            {
                // Sends the same packet again with push off to end the subscription, then clears
                // it so further calls do nothing.
                this._reqDataPacket.IsPush = false;
                this.Cm.Request(this._reqDataPacket); //发送数据包
                this._reqDataPacket = null;
            }
        }

        /// <summary>
        /// 事件：客户端接收到数据包的激活事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数，包含有数据包</param>
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Only block report replies whose message id matches the current request are handled;
            // the base handler runs for every packet.
            if (e.DataPacket is ResBlockReportDataPacket && this.CurrentMsgId == e.DataPacket.MsgId)
            {
                ResBlockReportDataPacket resBlockReportDataPacket = e.DataPacket as ResBlockReportDataPacket;
                List<FieldIndex> backgroundFieldList;
                if (resBlockReportDataPacket.PacketStatus == 0) //返回最新的数据，做深背景
                {
                    try
                    {
                        //推送最新深背景数据
                        Monitor.Enter(this._DarkDataLocker);
                        // Merges changed fields per code under _DarkDataLocker: a known code gains
                        // only the fields it lacks, a new code stores the packet's own list; for
                        // example {5:[A]} merged with {5:[A,B], 7:[C]} gives {5:[A,B], 7:[C]}.
                        foreach (KeyValuePair<int, List<FieldIndex>> changedFields in resBlockReportDataPacket.ChangedFields)
                        {
                            if (this._DarkBackground.ContainsKey(changedFields.Key))
                            {
                                backgroundFieldList = this._DarkBackground[changedFields.Key];
                                foreach (FieldIndex fieldIndex in changedFields.Value)
                                {
                                    if (!backgroundFieldList.Contains(fieldIndex))
                                    {
                                        backgroundFieldList.Add(fieldIndex);
                                    }
                                }
                                continue;
                            }
                            _DarkBackground[changedFields.Key] = changedFields.Value;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are logged and swallowed, and the finally block always
                        // releases the lock.
                        LogUtilities.LogMessage(ex.Message);
                    }
                    finally
                    {
                        Monitor.Exit(this._DarkDataLocker);
                    }
                }
                else if (resBlockReportDataPacket.PacketStatus == 1)
                {
                    // Status 1 is the full data set: sort first, then run the hook, then build the
                    // grid source from the sorted data.
                    DoOrder();

                    OnGetTheFirstDataPacketAndAfterDoOrder();

                    this._Grid.DataSource = this.BuildDataSource();

                    if (this._Codes.Count > 0)
                    {
                        // The row selection is set through ParentControl.Invoke, so it runs on the
                        // thread that owns the parent control, and only when there are codes.
                        QuoteControlBase.SafeDraw methonInvoker = new QuoteControlBase.SafeDraw(this.SetRowSelectedIndex);
                        this.ParentControl.Invoke(methonInvoker);
                    }
                    this.DoDraw(true);

                    CreateWorkThread();
                }
            }

            base.Cm_DoCMReceiveData(sender, e);
        }
    }
}
