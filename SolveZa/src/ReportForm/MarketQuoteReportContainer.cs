/*
 * Report container for market-quote blocks. RequestData cancels any active request and starts a
 * background thread. That thread waits until the block list callback has reported the current
 * SectorID, then builds a system-block or custom-block request packet and records its MsgId as
 * CurrentMsgId. Cm_DoCMReceiveData accepts only block report packets that carry this MsgId:
 * incremental packets merge changed fields into _DarkBackground, and the answered result sorts the
 * rows, rebinds the grid, draws and starts the work thread. _reqDataPacket is the one live
 * request, and it is only replaced or cleared under _reqPacketLocker.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LanraVel;
using DalsaVexDataIO;
using LorreNor;
using DalsaVexDataCore;
using EmQTCP;
using SolveZa.Base;
using SolveZa.Service;
using DalsaVexInd;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 市场报价类报表容器类
    /// </summary>
    public class MarketQuoteReportContainer : ReportFormContainer
    {
        #region 成员变量...
        
        /// <summary>
        /// The request currently held; CancelSubscribeData uses it to turn off IsPush and then
        /// forgets it.
        /// </summary>
        private OrgDataPacket _reqDataPacket;
        private readonly object _reqPacketLocker = new object();
        DateTime _debugDT;
        long _Flag;
        #endregion



        #region 构造函数...
        /// <summary>
        /// 市场报价类报表容器
        /// </summary>
        /// <param name="marketType">市场类型</param>
        /// <param name="reportType">报表类型</param>
        /// <param name="vScrollEnable">垂直滚动条是否可见</param>
        /// <param name="hScrollEnable">水平滚动条是否可见</param>
        public MarketQuoteReportContainer(MarketType marketType, string reportType, bool vScrollEnable, bool hScrollEnable)
            : base(marketType, reportType, vScrollEnable, hScrollEnable)
        {
            _ShowBackChange = true;
        }

        /// <summary>
        /// 市场报价类报表容器
        /// </summary>
        /// <param name="marketType">市场类型</param>
        /// <param name="sectorType">板块类型</param>
        /// <param name="reportType">报表类型</param>
        /// <param name="vScrollEnable">垂直滚动条是否可见</param>
        /// <param name="hScrollEnable">水平滚动条是否可见</param>
        public MarketQuoteReportContainer(MarketType marketType,
                        string sectorType, string reportType,
                        bool vScrollEnable, bool hScrollEnable)
            : base(marketType, sectorType, reportType,
                    vScrollEnable, hScrollEnable)
        {
            _ShowBackChange = true;

        }
        #endregion

        /// <summary>
        /// 设置打印行字段值集合
        /// </summary>
        /// <param name="printData">打印数据</param>
        /// <param name="fields"></param>
        protected override void AddSectorIndexDataInfo(Dictionary<int, Dictionary<FieldIndex, GridDataElement>> printData, List<FieldIndex> fields)
        {
            SecurityAttribute.CheckMarketOrSector(SectorID);
        }

        public override void RequestData()
        {
            // Cancelling before the SectorID check means an empty sector still stops the previous
            // request.
            CancelSubscribeData();

            if (string.IsNullOrEmpty(SectorID)) 
            {
                return;
            }

            if (DataCenterCore.IsCustomerBlock(SectorID))
            {
                // The request is built on a background thread because it may poll for about ten
                // seconds first; background threads do not keep the process alive.
                Thread thread = new Thread(new ThreadStart(RequestCustBlock));
                thread.IsBackground = true;
                thread.Start();
            }
            else
            {
                Thread thread = new Thread(new ThreadStart(RequestSystemBlock));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        public override void CancelSubscribeData()
        {
            // C# locks are reentrant, so RequestSystemBlock and RequestCustBlock can call this
            // method while they already hold _reqPacketLocker.
            lock (_reqPacketLocker)
            {
                if (_reqDataPacket != null)
                {
                    _reqDataPacket.IsPush = false;
                    Cm.Request(_reqDataPacket);
                    // Clearing the field makes a repeated call do nothing.
                    _reqDataPacket = null;
                }
            }
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Packets from an older request carry a different MsgId and reach only the base
            // handler.
            if (e.DataPacket is ResBlockReportDataPacket && CurrentMsgId == e.DataPacket.MsgId)
            {
                ResBlockReportDataPacket dataPacket = (ResBlockReportDataPacket)e.DataPacket;

                if (dataPacket.PacketStatus == ResDataPacketStatus.ReceiveData)
                {
                    try
                    {
                        Monitor.Enter(_DarkDataLocker);

                        //更新涨变颜色
                        List<FieldIndex> fs;
                        foreach (KeyValuePair<int, List<FieldIndex>> item in dataPacket.ChangedFields)
                        {
                            // For a new key, the packet's own list object is stored, so later
                            // merges for the same key add to that list; fields already present are
                            // skipped.
                            if (_DarkBackground.ContainsKey(item.Key))
                            {
                                fs = _DarkBackground[item.Key];
                                foreach (FieldIndex field in item.Value)
                                {
                                    if (fs.Contains(field) == false)
                                    {
                                        fs.Add(field);
                                    }
                                }
                            }
                            else
                            {
                                _DarkBackground[item.Key] = item.Value;
                            }
                        }
                    }
                    catch (Exception e1)
                    {
                        LorreNor.LogUtilities.LogMessage(e1.Message);
                    }
                    finally
                    {
                        // The lock is released in finally, so a failure during the merge cannot
                        // leave _DarkDataLocker held.
                        Monitor.Exit(_DarkDataLocker);
                    }
                }//end if (PacketStatus == ReceiveData)   
                else if (dataPacket.PacketStatus == ResDataPacketStatus.AnsweredResult)
                {
                    _debugDT = DateTime.Now;

                    // Order matters: rows are sorted before the data source is built, so the grid
                    // binds the sorted order.
                    DoOrder();

                    OnGetTheFirstDataPacketAndAfterDoOrder();
                    _Grid.DataSource = BuildDataSource();

                    if (_Codes.Count > 0)
                    {
                        SafeDraw safeDraw = new SafeDraw(SetRowSelectedIndex);
                        ParentControl.Invoke(safeDraw);
                    }   //让行选中为第一行

                    DoDraw(true);
                    _debugDT = DateTime.Now;
                    CreateWorkThread();
                }
            }

            // The base handler runs for every packet, whether it matched or not.
            base.Cm_DoCMReceiveData(sender, e);        
        }

        private void RequestSystemBlock()
        {
            try
            {
                int count = 0;
                // Polls every 20 ms until SectorID equals _BlockID_BlockStockListOrgCallBack;
                // after 501 misses, about 10 seconds, it gives up without sending a request.
                while (true)
                {
                    if (SectorID != _BlockID_BlockStockListOrgCallBack)
                    {
                        count++;
                        Thread.Sleep(20);

                        if (count > 500)
                        {
                            break;
                        }

                    }
                    else
                    {
                        lock (_reqPacketLocker)
                        {
                            // The old request is cancelled and the new one stored under the same
                            // lock, so no other thread can place a packet in between. CurrentMsgId
                            // is set before sending so the first reply is not filtered out.
                            CancelSubscribeData();
                            _reqDataPacket = ReportFormRequestFieldMananger.GetSystemBlockReportDataPacket(SectorID);
                            CurrentMsgId = _reqDataPacket.MsgId;

                            Cm.Request(_reqDataPacket);
                        }
                        _debugDT = DateTime.Now;
                        _Flag = _debugDT.Ticks;                       
                        break;
                    }
                }
                
            }
            catch (Exception e)
            {
                // Any failure, including one from the packet factory, is only logged, and the
                // thread ends without retrying.
                LorreNor.LogUtilities.LogMessage(string.Format("RequestSystemBlock() error: {0}", e.ToString()));
            }
        }

        private void RequestCustBlock()
        {
            try
            {
                int count = 0;
                while (true)
                {
                    if (SectorID != _BlockID_BlockStockListOrgCallBack)
                    {
                        count++;
                        Thread.Sleep(20);

                        if (count > 500)
                        {
                            break;
                        }
                    }
                    else
                    {
                        // A custom block with no cached members gets no request.
                        if (_SectorElementCache == null || _SectorElementCache.Count <= 0)
                        {
                            break;
                        }

                        lock (_reqPacketLocker)
                        {
                            CancelSubscribeData();
                            // The cache is copied into a new list, so later changes to
                            // _SectorElementCache do not alter the packet. The cast needs the
                            // factory to return a ReqCustomReportOrgDataPacket, and a failure
                            // there is logged by the catch below.
                            _reqDataPacket = ReportFormRequestFieldMananger.GetCustomBlockReportDataPacket(SectorID);
                            ((ReqCustomReportOrgDataPacket)_reqDataPacket).CustomCodeList = new List<int>(_SectorElementCache);
                            CurrentMsgId = _reqDataPacket.MsgId;

                            Cm.Request(_reqDataPacket);
                        }
                        _debugDT = DateTime.Now;
                        _Flag = _debugDT.Ticks;  
                        break;
                    }
                }
                
            }
            catch (Exception e)
            {
                LorreNor.LogUtilities.LogMessage(string.Format("RequestCustBlock() error: {0}", e.ToString()));
            }
        }
    }
}
