/*
 * Shows a valuation report for codes chosen by the caller, subscribing to pushed updates of a
 * chosen field list. RequestData ends any earlier subscription, sends a price-ratio request for
 * the codes stored by SetReqCodes and records its message id. Replies with that id either mark
 * changed fields for highlighting (status 0) or sort, bind and draw the grid on the first full
 * packet (status 1). SetFieldIndexList and SetReqCodes must be called before RequestData, since
 * their values are read only when the request is built.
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
    /// 估值分析
    /// </summary>
    internal class StockPriceRatioReport : ReportFormContainer
    {
        //请求的财务指标数据
        private List<short> _FieldIndexList;
        //请求的财务数据包
        private OrgDataPacket _reqDataPacket;
        //跳转过来的用户自定义板块的codes
        private List<int> _reqCodes;


        /// <summary>
        /// 证券行情表构造函数
        /// </summary>
        /// <param name="marketType">市场类型</param>
        /// <param name="reportType">表类型</param>
        /// <param name="vScrollEnable">是否启用垂直滚动条</param>
        /// <param name="hScrollEnable">是否启用水平滚动条</param>
        public StockPriceRatioReport(MarketType marketType, string reportType, bool vScrollEnable, bool hScrollEnable)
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
        public StockPriceRatioReport(MarketType marketType, string sectorType, string reportType, bool vScrollEnable, bool hScrollEnable)
            : base(marketType, sectorType, reportType, vScrollEnable, hScrollEnable)
        {
            this._ShowBackChange = true;
        }

        /// <summary>
        /// 设置财务指标
        /// </summary>
        /// <param name="fieldIndexList">请求的财务指标</param>
        public void SetFieldIndexList(List<short> fieldIndexList)
        {
            this._FieldIndexList = fieldIndexList;
        }

        /// <summary>
        /// 设置请求的code集合
        /// </summary>
        /// <param name="codes"></param>
        public void SetReqCodes(List<int> codes)
        {
            // Only the reference is stored, so later changes to the caller's list change what the
            // next RequestData sends.
            this._reqCodes = codes;
        }

        /// <summary>
        /// 请求数据【绘图】
        /// </summary>
        public override void RequestData()
        {
            //退订原来订阅的数据
            this.CancelSubscribeData();
            // The empty check looks at the sector cache, but the codes sent come from _reqCodes.
            if (this._SectorElementCache != null && this._SectorElementCache.Count == 0)
                return;
            this._reqDataPacket = new LorreNor.ReqStockPriceRatioOrgDataPacket();
            (this._reqDataPacket as ReqStockPriceRatioOrgDataPacket).FieldIndexList = this._FieldIndexList;
            (this._reqDataPacket as ReqStockPriceRatioOrgDataPacket).FieldFlag = 0x00000003;
            (this._reqDataPacket as ReqStockPriceRatioOrgDataPacket).IsPush = true; //设置申请推送数据
            (this._reqDataPacket as ReqStockPriceRatioOrgDataPacket).CustomCodeList = this._reqCodes;
            // Stores the message id so Cm_DoCMReceiveData ignores replies to earlier or other
            // requests.
            this.CurrentMsgId = this._reqDataPacket.MsgId;
            this.Cm.Request(this._reqDataPacket); //发送数据包
        }

        /// <summary>
        /// 退订
        /// </summary>
        public override void CancelSubscribeData()
        {
            if (this._reqDataPacket != null)
            {
                // Sends the stored packet again with push off, then clears it so a repeated cancel
                // does nothing.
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
            // the base handler still runs for every packet.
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
                        // For each code, adds changed fields it does not yet have, or stores the
                        // packet's list for a new code, all while holding _DarkDataLocker.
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
                        // Errors during the merge are logged and dropped, and the finally block
                        // always releases the lock.
                        LogUtilities.LogMessage(ex.Message);
                    }
                    finally
                    {
                        Monitor.Exit(this._DarkDataLocker);
                    }
                }
                else if (resBlockReportDataPacket.PacketStatus == 1)
                {
                    // The full data set is sorted before the hook runs and before the grid source
                    // is rebuilt.
                    DoOrder();

                    OnGetTheFirstDataPacketAndAfterDoOrder();

                    this._Grid.DataSource = this.BuildDataSource();

                    if (this._Codes.Count > 0)
                    {
                        // SetRowSelectedIndex is run on the thread that owns the parent control,
                        // and only when there are codes.
                        QuoteControlBase.SafeDraw methonInvoker = new QuoteControlBase.SafeDraw(this.SetRowSelectedIndex);
                        this.ParentControl.Invoke(methonInvoker);
                    }
                    this.DoDraw(true);

                    // The worker thread is started only after the first full packet has been bound
                    // and drawn.
                    CreateWorkThread();
                }
            }

            base.Cm_DoCMReceiveData(sender, e);
        }
    }
}
