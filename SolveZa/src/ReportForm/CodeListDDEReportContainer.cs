/*
 * Feeds a DDE report grid from a server subscription over the cached sector code list. RequestData
 * first cancels any earlier subscription, then sends a custom request and records its message id.
 * CancelSubscribeData sends the same packet again with push turned off. Replies that carry the
 * recorded id take one of two paths. With status 0 they merge changed fields into the shared
 * background-change map under its lock. With status 1 they order, bind and draw the grid and start
 * the work thread.
 */
#region

using System;
using System.Threading;
using LorreNor;
using SolveZa.Base;
using EmQTCP;

#endregion

namespace SolveZa.ReportForm
{
    /// <summary>
    ///     DDE数据报表
    /// </summary>
    internal class CodeListDDEReportContainer : ReportFormContainer
    {
        private OrgDataPacket _reqDataPacket;

        public CodeListDDEReportContainer(MarketType marketType, string reportType, bool vScrollEnable, bool hScrollEnable)
            : base(marketType, reportType, vScrollEnable, hScrollEnable)
        {
            _ShowBackChange = true;
        }

        public CodeListDDEReportContainer(MarketType marketType, string sectorType, string reportType, bool vScrollEnable,
            bool hScrollEnable)
            : base(marketType, sectorType, reportType, vScrollEnable, hScrollEnable)
        {
            _ShowBackChange = true;
        }


        public override void RequestData()
        {
            CancelSubscribeData();

            // A cache that exists but is empty means there are no codes, so nothing is sent. A
            // null cache still sends a request with a null code list.
            if (_SectorElementCache != null && _SectorElementCache.Count == 0)
            {
                return;
            }

            _reqDataPacket = new ReqCustomDDEReportOrgDataPacket
            {
                FieldIndexList = ReportFormRequestFieldMananger.ReqDDEReportFields,
                FieldFlag = 1,
                CustomCodeList = _SectorElementCache
            };

            // Recording the id lets the receive handler ignore replies that belong to other or
            // older requests.
            CurrentMsgId = _reqDataPacket.MsgId;
            Cm.Request(_reqDataPacket);
        }

        public override void CancelSubscribeData()
        {
            if (_reqDataPacket != null)
            {
                // Sending the stored packet again with IsPush false ends the subscription.
                // Clearing the field afterwards makes a second call do nothing.
                _reqDataPacket.IsPush = false;
                Cm.Request(_reqDataPacket);
                _reqDataPacket = null;
            }
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResBlockReportDataPacket && CurrentMsgId == e.DataPacket.MsgId)
            {
                var resPacket = (ResBlockReportDataPacket) e.DataPacket;
                if (resPacket.PacketStatus == 0)
                {
                    try
                    {
                        // The lock guards _DarkBackground. Monitor.Exit in the finally block
                        // releases it even if the merge throws; the exception is only logged.
                        Monitor.Enter(_DarkDataLocker);
                        foreach (var dataitem in resPacket.ChangedFields)
                        {
                            // A new key stores the incoming field list as it is. For a known key,
                            // only fields not already listed are appended, so duplicates are
                            // skipped. For example, stored {1,2} plus incoming {2,3} gives
                            // {1,2,3}.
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
                        LogUtilities.LogMessage(ex.Message);
                    }
                    finally
                    {
                        Monitor.Exit(_DarkDataLocker);
                    }
                }
                else if (resPacket.PacketStatus == 1)
                {
                    DoOrder();
                    OnGetTheFirstDataPacketAndAfterDoOrder();
                    _Grid.DataSource = BuildDataSource();
                    if (_Codes.Count > 0)
                    {
                        // Row selection goes through ParentControl.Invoke, so it runs on that
                        // control's UI thread.
                        SafeDraw setSelected = SetRowSelectedIndex;
                        ParentControl.Invoke(setSelected);
                    }
                    DoDraw(true);
                    CreateWorkThread();
                }
            }
            // The base handler runs for every packet, whether or not it matched here.
            base.Cm_DoCMReceiveData(sender, e);
        }
    }
}
