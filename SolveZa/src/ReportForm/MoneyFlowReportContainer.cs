/*
 * Loads and updates a money-flow report table for one sector. An ordinary sector gets a
 * capital-flow request built from its id. A custom block first fetches its member codes and sends
 * a code-list request from the callback. _reqDataPacket holds whichever request is live so it can
 * be cancelled by resending it with IsPush false. Replies whose MsgId equals CurrentMsgId either
 * add changed fields to _DarkBackground (incremental) or trigger a full re-sort, grid rebuild and
 * redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using SolveZa.Base;
using LorreNor;
using EmQTCP;
using DalsaVexDataCore;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 资金流向统计
    /// </summary>
    internal class MoneyFlowReportContainer : ReportFormContainer
    {
        OrgDataPacket _reqDataPacket;


        public MoneyFlowReportContainer(MarketType marketType, string reportType, bool vScrollEnable, bool hScrollEnable)
            : base(marketType, reportType, vScrollEnable, hScrollEnable)
        {
            _ShowBackChange = true;
        }



        #region 数据请求 && 推送
        public override void RequestData()
        {
            // Cancelling before any check means a sector cleared to empty also stops the old push.
            CancelSubscribeData();

            //板块选中内容为空
            if (string.IsNullOrEmpty(this.SectorID)) return;

            if (DataCenterCore.IsCustomerBlock(this.SectorID))// 自选股请求方式
            {
                Dc.GetBlockStockListOrg(this.SectorID, new BlockStockListCallBack(RequestCustBlockElementCallBack));
                return;
            }
            _reqDataPacket = new ReqCapitalFlowReportOrgDataPacket(this.SectorID);
            ((ReqCapitalFlowReportOrgDataPacket)_reqDataPacket).FieldIndexList = ReportFormRequestFieldMananger.ReqMoneyFlowReportFields;
            ((ReqCapitalFlowReportOrgDataPacket)_reqDataPacket).FieldFlag = 1;
            // Recording the MsgId before sending makes replies to earlier requests fail the MsgId
            // check in Cm_DoCMReceiveData.
            this.CurrentMsgId = _reqDataPacket.MsgId;
            Cm.Request(_reqDataPacket);
        }

        /// <summary>
        /// 取消推送数据
        /// </summary>
        public override void CancelSubscribeData()
        {
            if (null != _reqDataPacket)
            {
                // Resending the same packet with IsPush false ends its push; clearing the field
                // stops a repeated call from sending it twice.
                _reqDataPacket.IsPush = false;
                Cm.Request(_reqDataPacket);
                _reqDataPacket = null;
            }
        }



        #endregion

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResBlockReportDataPacket && this.CurrentMsgId == e.DataPacket.MsgId)
            {
                ResBlockReportDataPacket dataPacket = (ResBlockReportDataPacket)e.DataPacket;

                //tick数据
                if (dataPacket.PacketStatus == (int)ResponsePacketStatus.Incremental)
                {
                    try
                    {
                        System.Threading.Monitor.Enter(this._DarkDataLocker);

                        // For each code in the packet, new field indexes are appended only if not
                        // already listed. For example, existing {2} plus reported {2,4} gives
                        // {2,4}. Codes not yet tracked take the packet's list directly.
                        foreach (KeyValuePair<int, List<FieldIndex>> kv in dataPacket.ChangedFields)
                        {
                            if (this._DarkBackground.ContainsKey(kv.Key))
                            {
                                List<FieldIndex> list = this._DarkBackground[kv.Key];
                                foreach (FieldIndex item in kv.Value)
                                {
                                    if (!list.Contains(item))
                                        list.Add(item);
                                }
                            }
                            else
                            {
                                this._DarkBackground[kv.Key] = kv.Value;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogUtilities.LogMessage(ex.Message);
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(this._DarkDataLocker);
                    }
                }
                else if (dataPacket.PacketStatus == (int)ResponsePacketStatus.FullCover)//全量
                {
                    // On a full packet, sorting runs before BuildDataSource so the grid is built
                    // in the new order. Row selection is marshalled to the UI thread only when
                    // _Codes is non-empty, then the table is drawn and a work thread created.
                    this.DoOrder();
                    this.OnGetTheFirstDataPacketAndAfterDoOrder();

                    this._Grid.DataSource = BuildDataSource();

                    if (this._Codes.Count > 0)
                    {
                        Base.QuoteControlBase.SafeDraw dele = new Base.QuoteControlBase.SafeDraw(this.SetRowSelectedIndex);
                        this.ParentControl.Invoke(dele);
                    }

                    this.DoDraw(true);
                    this.CreateWorkThread();
                }
            }
            // The base handler sees every packet, including those that failed the MsgId check.
            base.Cm_DoCMReceiveData(sender, e);
        }

        private void RequestCustBlockElementCallBack(string sectorId, List<int> custCodes)
        {
            // A code list belonging to a sector that is no longer current is ignored. A null or
            // empty list sends no request, leaving _reqDataPacket null after the cancel in
            // RequestData.
            if (this.SectorID != sectorId)
                return;
            if (custCodes == null || custCodes.Count == 0)
                return;

            _reqDataPacket = new ReqCustomCapitalFlowReportOrgDataPacket();
            ((ReqCustomCapitalFlowReportOrgDataPacket)_reqDataPacket).FieldIndexList = ReportFormRequestFieldMananger.ReqMoneyFlowReportFields;
            ((ReqCustomCapitalFlowReportOrgDataPacket)_reqDataPacket).FieldFlag = 1;
            ((ReqCustomCapitalFlowReportOrgDataPacket)_reqDataPacket).CustomCodeList = custCodes;
            this.CurrentMsgId = _reqDataPacket.MsgId;
            Cm.Request(_reqDataPacket);
        }

    }
}
