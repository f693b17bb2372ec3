using System;
using System.Collections.Generic;
using System.Text;
using EmQTCP;
using DalsaVexDataCore;
using LorreNor;
using System.Drawing;
using LanraVel;
using SolveZa.ReportForm;

namespace BribeLio.Data
{
    /// <summary>
    /// Holds one active quote subscription at a time plus the MsgId of the latest news request, so
    /// one instance serves one quote view.
    /// </summary>
    public class CustQuoteReportData : IDisposable
    {
        #region Fields

        /// <summary>
        /// Block id taken from the part before '^' in RequestData's argument; InnerRequestData
        /// sends nothing while it is empty.
        /// </summary>
        private string _BlockID = String.Empty;
        /// <summary>
        /// Packet of the active subscription, or null when none; InnerCancelSubscribeData resends
        /// it with IsPush false and clears it, and _Cm_DoAddOneClient resends it while it is
        /// non-null.
        /// </summary>
        private OrgDataPacket _reqDataPacket = null;
        /// <summary>
        /// MsgId of the latest quote request; ResBlockReportDataPacket responses with any other id
        /// are ignored, so pushes from a replaced subscription are dropped.
        /// </summary>
        private int _CurrentMsgId = 0;
        /// <summary>
        /// RequestInfoMine sends two packets and overwrites this each time, so it ends up holding
        /// the second packet's id and only responses to that packet raise "InfoMineReceived".
        /// </summary>
        private int _NewsRequestMsgId = 0;
        private ConnectManager _Cm = null;
        private DataCenterCore _Dc = null;
        /// <summary>
        /// Codes parsed by DecodeSecurityInfo; copied into the packet's CustomCodeList rather than
        /// shared.
        /// </summary>
        private List<int> _BlockElements = null;
        /// <summary>
        /// Ticks stamped by GetReportColumnInfo and only written into log lines, letting a column
        /// query be matched with the later request and cancel logs.
        /// </summary>
        private long _mark = 0;
        /// <summary>
        /// Ticks of the current request start, logged as a Flag so the send and receive log lines
        /// of one request can be paired.
        /// </summary>
        private long _Flag = 0;
        /// <summary>
        /// Reset after each logged step, so each logged elapsed time covers only the stage since
        /// the previous log line.
        /// </summary>
        private DateTime _debugDT = DateTime.Now;
        #endregion

        #region Public Events
        /// <summary>
        /// Payload is a changed-field list, an empty string for a full packet, or the literal
        /// "InfoMineReceived" for a news response.
        /// </summary>
        public event EventHandler<DataPushArgs> OnDataReceived;
        #endregion

        #region Constructor
        /// <summary>
        /// Both ConnectManager handlers are attached here and removed only in Dispose, so an
        /// undisposed instance keeps receiving and resending.
        /// </summary>
        public CustQuoteReportData()
        {
            _BlockElements = new List<int>(0);
            _Cm = ConnectManager.CreateInstance();
            _Cm.DoCMReceiveData += new EventHandler<CMRecvDataEventArgs>(_Cm_DoCMReceiveData);
            _Cm.DoAddOneClient += new EventHandler<ConnectEventArgs>(_Cm_DoAddOneClient);
            _Dc = DataCenterCore.CreateInstance();
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Decoding resets the block id and codes first, so malformed input leaves them empty and
        /// InnerRequestData then only cancels the old subscription. Example:
        /// "BK01^1001|a|b|c;1002|a|b|c" gives _BlockID "BK01" and codes [1001, 1002]. Errors are
        /// logged, not thrown.
        /// </summary>
        public void RequestData(string securityInfo)
        {
            LogUtilities.LogMessage(String.Format("[自选股报价公共服务] Mark: {0}----发送请求, 调用接口: {1}, 传入参数: {2}", _mark, "public void RequestData(string securityInfo)", securityInfo));

            try
            {
                DecodeSecurityInfo(securityInfo);
                InnerRequestData();
            }
            catch (Exception exp)
            {
                LogUtilities.LogMessage(String.Format("[自选股报价公共服务] Mark: {0}----解析请求参数出错，Error: {1}", _mark, exp.ToString()));
            }
        }

        /// <summary>
        /// Resends using the block id and codes decoded by the last RequestData(string) call,
        /// without decoding anything.
        /// </summary>
        public void RequestData()
        {
            LogUtilities.LogMessage(String.Format("[自选股报价公共服务] Mark: {0}----重发请求, 调用接口: {1}", _mark, "public void RequestData()"));
            InnerRequestData();
        }

        /// <summary>
        /// 根据“内码|板块类型|报表类型|列名;...≮字段索引|字段索引|...”格式的请求字符串发送自定义字段报价请求。
        /// ≮前面部分以“;”分割，每段为“内码|板块类型|报表类型|列名”
        /// ≮后面部分以“|”分割的请求字段索引
        /// </summary>
        /// <param name="requestInfo">请求字符串</param>
        public void RequestDataByReqFieldIndex(string requestInfo)
        {
            // Unlike the other parsers in this class this one throws on bad input; the '≮' split
            // must yield exactly two parts.
            string[] paras = requestInfo.Split('≮');
            if (paras.Length != 2)
            {
                throw new Exception("[自选股报价公共服务] 自选股报价请求字段格式错误。");
            }
            List<int> codeList = new List<int>(0);
            List<short> reqList = new List<short>(0);

            int code = 0;
            string blockType = string.Empty;
            string reportType = string.Empty;
            string colname = string.Empty;

            string[] newsInfos = paras[0].Split(';');
            foreach (var newsInfo in newsInfos)
            {
                string[] info = newsInfo.Split('|');
                // Segments without exactly four parts, such as an empty one after a trailing ';',
                // are skipped, but a four-part segment whose code is not an integer throws.
                if (info.Length ==4)
                {
                    if (int.TryParse(info[0], out code))
                    {
                        blockType = info[1];
                        reportType = info[2];
                        colname = info[3];
                        codeList.Add(code);
                        DllImportHelper.SetStockBasicField(code, blockType, reportType, colname);
                    }
                    else
                    {
                        throw new Exception("[自选股报价公共服务] 自选股报价请求字段中，存在异常股票内码。");
                    }
                }
            }




            // Every index must parse as a short; "1|2|" yields a trailing empty element that fails
            // TryParse and throws.
            string[] reqFieldList = paras[1].Split('|');
            short reqIndex = 0;
            for (int i = 0; i < reqFieldList.Length; i++)
            {
                if (short.TryParse(reqFieldList[i], out reqIndex))
                {
                    reqList.Add(reqIndex);
                }
                else
                {
                    throw new Exception("[自选股报价公共服务] 自选股报价请求字段中，存在异常ReqFieldIndex。");
                }
            }

            // With no codes or no field indexes nothing is sent and the previous subscription
            // stays active.
            if (codeList.Count > 0 && reqList.Count > 0)
            {
                _debugDT = DateTime.Now;
                _Flag = _debugDT.Ticks;
                LogUtilities.LogMessage(string.Format("[自选股报价公共服务] 准备发送自定义字段报价请求，Flag：{0}", _Flag));

                try
                {
                    // The old subscription is cancelled before the new packet replaces
                    // _reqDataPacket, since the cancel resends whatever packet is stored there.
                    InnerCancelSubscribeData();
                    _reqDataPacket = new ReqCustomReportOrgDataPacket();
                    (_reqDataPacket as ReqCustomReportOrgDataPacket).FieldIndexList = reqList;
                    (_reqDataPacket as ReqCustomReportOrgDataPacket).FieldFlag = 0x0003;
                    (_reqDataPacket as ReqCustomReportOrgDataPacket).CustomCodeList = new List<int>(codeList);

                    // The handler compares incoming MsgIds against this value, so it is set from
                    // the new packet before the request goes out.
                    _CurrentMsgId = _reqDataPacket.MsgId;//标记一下此次发起请求时的报文id  
                    _Cm.Request(_reqDataPacket);
                }
                catch (Exception) { }

                LogUtilities.LogMessage(string.Format("[自选股报价公共服务] 发送自定义字段报价请求结束，耗时：{0}(ms)，Flag：{1}", (DateTime.Now - _debugDT).TotalMilliseconds, _Flag));
                _debugDT = DateTime.Now;
            }
        }

        public void CancelSubscribeData()
        {
            LogUtilities.LogMessage(String.Format("[自选股报价公共服务] Mark: {0}----取消订阅, 调用接口: {1}, 板块ID: {2}", _mark, "public void CancelSubscribeData()", _BlockID));
            InnerCancelSubscribeData();
        }

        /// <summary>
        /// Returns "blockType|reportType|sortCol|sortType|canChange^" followed by ';'-separated
        /// columns of nine '|' fields, the last being 1 for selected and 0 for expanded columns.
        /// The report type is fixed to Rep_MarketQuoteZHP_Cust and the block type comes from the
        /// block id. A missing config or any exception gives an empty string.
        /// </summary>
        public string GetReportColumnInfo(string blockID)
        {
            _mark = DateTime.Now.Ticks;

            DateTime dt = DateTime.Now;
            try
            {
                StringBuilder configInfo = new StringBuilder();

                string blockType = DataCenterCore.SectorType(blockID);
                ReportGridConfigAdapter reportConfig = ReportConfigMananger.GetInstance().GetReportConfig(blockType, ReportConfigDefines.Rep_MarketQuoteZHP_Cust);//自选股预设的用户表头类型都是一样的
                if (reportConfig != null)
                {
                    configInfo.AppendFormat("{0}|{1}|{2}|{3}|{4}", blockType, ReportConfigDefines.Rep_MarketQuoteZHP_Cust, reportConfig.SortCol, reportConfig.StorType, reportConfig.ColumnSequenceCanChange ? 1 : 0);
                    configInfo.Append("^");
                    foreach (var col in reportConfig.ColSelected)
                    {
                        configInfo.AppendFormat("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}", col.Name, col.Caption, (int)col.BindIndex, col.ColumnWidth, col.ColumnHeight, col.Frozen ? 1 : 0, col.CanOrder ? 1 : 0, col.CanWidthChange ? 1 : 0, 1);
                        configInfo.Append(";");
                    }

                    foreach (var col in reportConfig.ColExpand)
                    {
                        configInfo.AppendFormat("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}", col.Name, col.Caption, (int)col.BindIndex, col.ColumnWidth, col.ColumnHeight, col.Frozen ? 1 : 0, col.CanOrder ? 1 : 0, col.CanWidthChange ? 1 : 0, 0);
                        configInfo.Append(";");
                    }

                    // Drops the trailing ';'; when both column lists are empty the result ends
                    // with '^' instead.
                    if (reportConfig.ColSelected.Count > 0 || reportConfig.ColExpand.Count > 0)
                        configInfo.Length--;
                }

                TimeSpan ts = DateTime.Now - dt;
                return configInfo.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Input is "blockType|reportType|columnName|sortType^code|code|...", output the sorted
        /// codes joined by ';'. Sort type "2" means ascending and any other value descending.
        /// Example: "A|B|Price|2^3|1|x" drops "x", sorts [3, 1] by the column's BindIndex ascending
        /// and returns the codes in that order.
        /// </summary>
        public string DoOrder(string sortInfo)
        {
            try
            {
                string[] param = sortInfo.Split('^');
                if (param.Length != 2)
                {
                    return string.Empty;
                }

                string[] sortParam = param[0].Split('|');
                if (sortParam.Length != 4)
                {
                    return string.Empty;
                }

                string[] codes = param[1].Split('|');
                if (codes.Length <= 0)
                {
                    return string.Empty;
                }

                string blockType = string.Empty;
                string reportType = string.Empty;
                string columnName = string.Empty;
                string sortType = string.Empty;
                List<int> codeList = new List<int>(0);
                blockType = sortParam[0];
                reportType = sortParam[1];
                columnName = sortParam[2];
                sortType = sortParam[3];

                SortMode sortMode = SortMode.Desc;
                if (sortType == "2")
                {
                    sortMode = SortMode.Asc;
                }

                // Column name must match a configured column exactly; unknown columns give an
                // empty result.
                GridColumn col = FetchGridColumn(blockType, reportType, columnName);
                if (col == null)
                {
                    return string.Empty;
                }

                int code = 0;
                for (int i = 0; i < codes.Length; i++)
                {
                    if (int.TryParse(codes[i], out code))
                    {
                        codeList.Add(code);
                    }
                }

                if (codeList.Count <= 0)
                {
                    return string.Empty;
                }

                // A null list from DataCenterCore is treated as empty and gives an empty string.
                List<int> sortedList = _Dc.GetQuoteCodeList(codeList, col.BindIndex, sortMode) ?? new List<int>(0);
                StringBuilder sb = new StringBuilder();
                foreach (int item in sortedList)
                {
                    sb.AppendFormat("{0};", item);
                }

                if (sortedList.Count > 0)
                {
                    sb.Length--;
                }

                return sb.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Input is "blockType|reportType^code|code|...^col|col|...". Cells come out code by code,
        /// each code's columns in request order, joined by '≮'. GetGridItemText always returns at
        /// least "∽", so no cell is skipped and 2 codes by 3 columns always give 6 cells, letting
        /// the caller locate cells by position.
        /// </summary>
        public string GetGridShowInfo(string request)
        {
            DateTime dt = DateTime.Now;
            try
            {
                string[] param = request.Split('^');
                if (param.Length != 3)
                {
                    return string.Empty;
                }

                // A first part without '|' throws here and the catch returns an empty string.
                string blockType = param[0].Split('|')[0];
                string reportType = param[0].Split('|')[1];

                string[] codes = param[1].Split('|');
                List<int> codeList = new List<int>(0);
                int code;
                for (int i = 0; i < codes.Length; i++)
                {
                    code = 0;
                    if (int.TryParse(codes[i], out code))
                    {
                        codeList.Add(code);
                    }
                }

                string[] columnNames = param[2].Split('|');
                if (codeList.Count == 0 || columnNames.Length == 0)
                {
                    return string.Empty;
                }

                StringBuilder sb = new StringBuilder();
                string gridItem = string.Empty;
                for (int i = 0; i < codeList.Count; i++)
                {
                    for (int j = 0; j < columnNames.Length; j++)
                    {
                        gridItem = GetGridItemText(blockType, reportType, columnNames[j], codeList[i]);
                        if (!string.IsNullOrEmpty(gridItem))
                        {
                            sb.AppendFormat("{0}≮", gridItem);
                        }
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Length--;
                }
                TimeSpan ts = DateTime.Now - dt;
                return sb.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Input is "blockType|reportType^code|col;code|col", output entries
        /// "code∽column∽text∽color" joined by '≮'. Entries with a non-integer code are skipped, but
        /// a parsed code with no '|' throws and the whole result becomes empty.
        /// </summary>
        public string GetGridItemShowInfo(string request)
        {
            DateTime dt = DateTime.Now;
            try
            {
                string[] param = request.Split('^');
                if (param.Length != 2)
                {
                    return string.Empty;
                }

                string blockType = param[0].Split('|')[0];
                string reportType = param[0].Split('|')[1];

                string[] indexInfo = param[1].Split(';');
                if (indexInfo.Length == 0)
                {
                    return string.Empty;
                }
                int code = 0;
                string columnName = string.Empty;
                string gridItem = string.Empty;
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < indexInfo.Length; i++)
                {
                    code = 0;
                    columnName = string.Empty;

                    if (int.TryParse(indexInfo[i].Split('|')[0], out code))
                    {
                        columnName = indexInfo[i].Split('|')[1];
                        gridItem = GetGridItemText(blockType, reportType, columnName, code);
                        if (!string.IsNullOrEmpty(gridItem))
                        {
                            sb.AppendFormat("{0}∽{1}∽{2}≮", code, columnName, gridItem);
                        }
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Length--;
                }

                TimeSpan ts = DateTime.Now - dt;
                return sb.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Sends a company news request with SCSJ and a latest notice request with SCJT, each for
        /// all parsed codes, starting at DataCenterCore's trade date for the list and capped at 500
        /// records. These packets are not stored in _reqDataPacket, so they are neither cancelled
        /// nor resent on a new client.
        /// </summary>
        public void RequestInfoMine(string request)
        {
            string[] codes = request.Split('|');
            List<int> codeList = new List<int>(0);
            int code = 0;
            for (int i = 0; i < codes.Length; i++)
            {
                if (int.TryParse(codes[i], out code))
                {
                    codeList.Add(code);
                }
            }

            if (codeList.Count > 0)
            {
                ReqVersionedInfoDataPacket packet = new ReqCompanyNewsVersionedDataPacket();
                packet.CodeList = codeList;
                packet.InfoOrg = InfoMineOrg.SCSJ;
                packet.StartDate = _Dc.GetTradeDate(codeList);
                packet.RecsCount = 500;
                _Cm.Request(packet);
                _NewsRequestMsgId = packet.MsgId;

                packet = new ReqLatestNoticeVersionedDataPacket();
                packet.CodeList = codeList;
                packet.InfoOrg = InfoMineOrg.SCJT;
                packet.StartDate = _Dc.GetTradeDate(codeList);
                packet.RecsCount = 500;
                _Cm.Request(packet);
                _NewsRequestMsgId = packet.MsgId;
            }
        }

        /// <summary>
        /// Collects the code's SCSJ and SCJT records with PublishDate on or after its trade date,
        /// sorts them newest first and serializes ten '∽'-separated fields per record, joined by
        /// '≮'. A non-integer request or no qualifying records gives an empty string.
        /// </summary>
        public string GetInfoMine(string request)
        {
            int code = 0;
            if (int.TryParse(request, out code))
            {
                int tradedate = _Dc.GetTradeDate(code);
                List<OneInfoMineOrgDataRec> datas = new List<OneInfoMineOrgDataRec>();
                Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> temps = _Dc.GetInfoMineOrg(code);
                if (temps != null)
                {
                    List<OneInfoMineOrgDataRec> sdatas = null;
                    if (temps.ContainsKey(InfoMineOrg.SCSJ))
                    {
                        sdatas = temps[InfoMineOrg.SCSJ];
                        if (sdatas != null && sdatas.Count > 0)
                        {
                            for (int i = 0; i < sdatas.Count; i++)
                            {
                                if (sdatas[i].PublishDate >= tradedate)
                                {
                                    datas.Add(sdatas[i]);
                                }
                            }
                        }
                    }

                    if (temps.ContainsKey(InfoMineOrg.SCJT))
                    {
                        sdatas = temps[InfoMineOrg.SCJT];
                        if (sdatas != null && sdatas.Count > 0)
                        {
                            for (int i = 0; i < sdatas.Count; i++)
                            {
                                if (sdatas[i].PublishDate >= tradedate)
                                {
                                    datas.Add(sdatas[i]);
                                }
                            }
                        }
                    }
                }

                if (datas.Count > 0)
                {
                    datas.Sort(
                    (OneInfoMineOrgDataRec m, OneInfoMineOrgDataRec n) =>
                    {
                        // Records with PublishDate 0 sort after dated ones; dated records compare
                        // by the combined date and time, negated so later times come first.
                        if (m.PublishDate == 0 && n.PublishDate > 0) return 1;
                        if (m.PublishDate == 0 && n.PublishDate == 0) return 0;
                        if (m.PublishDate > 0 && n.PublishDate == 0) return -1;

                        DateTime dtM = TimeUtilities.GetTimeFromInt(m.PublishDate, m.PublishTime);
                        DateTime dtN = TimeUtilities.GetTimeFromInt(n.PublishDate, n.PublishTime);
                        return dtM.CompareTo(dtN) * -1;
                    });

                    StringBuilder sb = new StringBuilder();
                    foreach (OneInfoMineOrgDataRec data in datas)
                    {
                        // The second field is the speaker value DataCenterCore holds for the code,
                        // not a field of the record.
                        sb.AppendFormat("{0}∽{1}∽{2}∽{3}∽{4}∽{5}∽{6}∽{7}∽{8}∽{9}≮", data.Code, _Dc.GetFieldDataString(data.Code, FieldIndex.SCSJ_Speaker), data.InfoCode, (int)(data.InfoType), data.PublishDate, data.PublishTime, data.Title, data.Url, data.Star, data.MediaName);
                    }

                    if (sb.Length > 0)
                    {
                        sb.Length--;
                    }

                    return sb.ToString();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns "code≮tagDate≮remark" only when the code's IsTag value cast to StockTag is LHB;
        /// any other tag or a non-integer request gives an empty string, and a null remark becomes
        /// empty.
        /// </summary>
        public string GetStockTagText(string request)
        {
            int code = 0;
            if (int.TryParse(request, out code))
            {
                int istag = _Dc.GetFieldDataInt32(code, FieldIndex.IsTag);

                StockTag stockTag = (StockTag)istag;
                if (stockTag == StockTag.LHB)
                {
                    string tagdate = _Dc.GetFieldDataString(code, FieldIndex.LHB_TagDate);
                    string objd = _Dc.GetFieldDataString(code, FieldIndex.RemarkEx);
                    string remarkex = (objd == null) ? string.Empty : objd.ToString();

                    return string.Format("{0}≮{1}≮{2}", code, tagdate, remarkex);
                }
            }

            return string.Empty;
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Quote pushes need a subscriber, type ResBlockReportDataPacket and a MsgId equal to
        /// _CurrentMsgId; packets with other statuses are ignored. Example: ChangedFields {1001:
        /// [3, 5], 1002: []} produces "1001^3|5", with 1002 dropped for having no fields.
        /// </summary>
        private void _Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResBlockReportDataPacket && _CurrentMsgId == e.DataPacket.MsgId)
            {
                if (OnDataReceived != null)
                {
                    ResBlockReportDataPacket temp = (ResBlockReportDataPacket)e.DataPacket;

                    if (temp.PacketStatus == DataPacketStatus.ChangedPacket)
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (KeyValuePair<int, List<FieldIndex>> item in temp.ChangedFields)
                        {
                            if (item.Value.Count > 0)
                            {
                                sb.AppendFormat("{0}^", item.Key);
                                foreach (FieldIndex i in item.Value)
                                {
                                    sb.AppendFormat("{0}|", (int)i);
                                }

                                // Removes the trailing '|'; the Count > 0 check guarantees at
                                // least one was written.
                                sb.Length--;
                                sb.Append(";");
                            }
                        }

                        if (sb.Length > 0)
                        {
                            sb.Length--;
                        }

                        // If no code had changed fields the payload is empty, the same string a
                        // full packet produces.
                        OnDataReceived(this, new DataPushArgs(sb.ToString()));
                        return;
                    }
                    else if (temp.PacketStatus == DataPacketStatus.FullPacket)
                    {
                        LogUtilities.LogMessage(string.Format("[自选股报价公共服务] 收到报价数据全量包，耗时：{0}(ms)，Flag：{1}", (DateTime.Now - _debugDT).TotalMilliseconds, _Flag));
                        _debugDT = DateTime.Now;

                        OnDataReceived(this, new DataPushArgs(string.Empty));

                        LogUtilities.LogMessage(string.Format("[自选股报价公共服务] 报价PushData，耗时：{0}(ms)，Flag：{1}", (DateTime.Now - _debugDT).TotalMilliseconds, _Flag));
                        return;
                    }
                }
            }
            else if (e.DataPacket is ResVersionedInfoDataPacket)
            {
                // News responses are matched only against the last news MsgId, independent of the
                // quote subscription.
                if (_NewsRequestMsgId == e.DataPacket.MsgId)
                {
                    if (OnDataReceived != null)
                    {
                        OnDataReceived(this, new DataPushArgs("InfoMineReceived"));
                    }
                }
            }
        }

        /// <summary>
        /// Replays the stored subscription and refreshes _CurrentMsgId from it, so responses to the
        /// replay pass the MsgId filter; after a cancel nothing is replayed.
        /// </summary>
        private void _Cm_DoAddOneClient(object sender, ConnectEventArgs e)
        {
            if (_reqDataPacket != null)
            {
                _CurrentMsgId = _reqDataPacket.MsgId;//标记一下此次发起请求时的报文id
                _Cm.Request(_reqDataPacket);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Expects "blockID^code|blockType|reportType|colname;...". Anything other than two '^'
        /// parts leaves the block id and codes empty. Segments that are not four parts with an
        /// integer code are skipped; each accepted code is also passed to
        /// DllImportHelper.SetStockBasicField.
        /// </summary>
        private void DecodeSecurityInfo(string securityInfo)
        {
            _BlockID = String.Empty;
            _BlockElements.Clear();

            string[] parts = securityInfo.Split(new string[] { "^" }, StringSplitOptions.None);
            if (parts.Length != 2) { return; }
            _BlockID = parts[0];

            string[] codeInfos = parts[1].Split(new char[] { ';' });
            int code = 0;
            string blockType = string.Empty;
            string reportType = string.Empty;
            string colname = string.Empty;
            for (int i = 0; i < codeInfos.Length; i++)
            {
                string[] info = codeInfos[i].Split('|');
                if (info.Length == 4 && int.TryParse(info[0], out code))
                {
                    blockType = info[1];
                    reportType = info[2];
                    colname = info[3];
                    _BlockElements.Add(code);
                    DllImportHelper.SetStockBasicField(code, blockType, reportType, colname);
                }
            }
        }

        /// <summary>
        /// Returns the first column whose name matches exactly, searching selected columns before
        /// expanded ones; null when the config or the column is missing.
        /// </summary>
        private GridColumn FetchGridColumn(string blockType, string reportType, string columnName)
        {
            ReportGridConfigAdapter reportConfig = ReportConfigMananger.GetInstance().GetReportConfig(blockType, reportType);
            if (reportConfig != null)
            {
                foreach (GridColumn col in reportConfig.ColSelected)
                {
                    if (col.Name == columnName)
                    {
                        return col;
                    }
                }
                foreach (GridColumn col in reportConfig.ColExpand)
                {
                    if (col.Name == columnName)
                    {
                        return col;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns "text∽htmlColor". An unknown column yields "N/A" with BrushColorEqual, and an
        /// exception yields "Error" with the brush as it stood. InfoMineOrg columns show the number
        /// of SCSJ and SCJT records dated on or after the trade date, capped: 0 gives "0", 1 gives
        /// "1", and 3 gives "2". IsTag columns show the raw integer; other columns use
        /// ReadFieldInfo for both text and brush.
        /// </summary>
        private string GetGridItemText(string blockType, string reportType, string columnName, int code)
        {
            string gridItem = "N/A";
            SolidBrush sbrush = QuoteDrawService.BrushColorEqual;

            GridColumn col = FetchGridColumn(blockType, reportType, columnName);

            if (col != null)
            {
                try
                {
                    if (col.BindIndex == FieldIndex.InfoMineOrg)
                    {
                        int latestnews = 0;
                        int tradedate = _Dc.GetTradeDate(code);
                        Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> temps = _Dc.GetInfoMineOrg(code);
                        if (temps != null)
                        {
                            List<OneInfoMineOrgDataRec> tempData = null;
                            if (temps.ContainsKey(InfoMineOrg.SCSJ))
                            {
                                tempData = temps[InfoMineOrg.SCSJ];
                                if (tempData != null && tempData.Count > 0)
                                {
                                    for (int i = 0; i < tempData.Count; i++)
                                    {
                                        if (tempData[i].PublishDate >= tradedate)
                                        {
                                            latestnews++;
                                        }
                                    }
                                }
                            }

                            if (temps.ContainsKey(InfoMineOrg.SCJT))
                            {
                                tempData = temps[InfoMineOrg.SCJT];
                                if (tempData != null && tempData.Count > 0)
                                {
                                    for (int i = 0; i < tempData.Count; i++)
                                    {
                                        if (tempData[i].PublishDate >= tradedate)
                                        {
                                            latestnews++;
                                        }
                                    }
                                }
                            }
                        }

                        if (latestnews == 1)
                        {
                            gridItem = "1";
                        }
                        else if (latestnews > 1)
                        {
                            gridItem = "2";
                        }
                        else
                        {
                            gridItem = "0";
                        }
                    }
                    else if (col.BindIndex == FieldIndex.IsTag)
                    {
                        gridItem = _Dc.GetFieldDataInt32(code, FieldIndex.IsTag).ToString();
                    }
                    else
                    {
                        ReadFieldInfo.GetFieldInfo(code, col.Format, out gridItem, out sbrush);
                    }
                }
                catch (Exception)
                {
                    gridItem = "Error";
                }
            }
            // ColorTranslator.ToHtml gives a color name for known colors and "#RRGGBB" otherwise.
            return String.Format("{0}∽{1}", gridItem, ColorTranslator.ToHtml(sbrush.Color));
        }

        /// <summary>
        /// The current subscription is cancelled even when the new block is empty, so an empty
        /// decode still stops the old push. Exceptions are swallowed, leaving only the timing log.
        /// </summary>
        private void InnerRequestData()
        {
            _debugDT = DateTime.Now;
            _Flag = _debugDT.Ticks;
            LogUtilities.LogMessage(string.Format("[自选股报价公共服务] 准备发送报价请求，Flag：{0}", _Flag));

            try
            {
                InnerCancelSubscribeData();

                if (String.IsNullOrEmpty(_BlockID) || _BlockElements.Count == 0) { return; }
                _reqDataPacket = ReportFormRequestFieldMananger.GetCustomBlockReportDataPacket(_BlockID);
                (_reqDataPacket as ReqCustomReportOrgDataPacket).CustomCodeList = new List<int>(_BlockElements);
                _CurrentMsgId = _reqDataPacket.MsgId;//标记一下此次发起请求时的报文MsgId
                _Cm.Request(_reqDataPacket);
            }
            catch (Exception) { }

            LogUtilities.LogMessage(string.Format("[自选股报价公共服务] 发送报价请求结束，耗时：{0}(ms)，Flag：{1}", (DateTime.Now - _debugDT).TotalMilliseconds, _Flag));
            _debugDT = DateTime.Now;
        }

        /// <summary>
        /// Unsubscribing resends the same packet with IsPush false; clearing the field afterwards
        /// keeps the add-client handler from replaying it and makes a second call do nothing.
        /// </summary>
        private void InnerCancelSubscribeData()
        {
            if (_reqDataPacket != null)
            {
                _reqDataPacket.IsPush = false;
                _Cm.Request(_reqDataPacket);
                _reqDataPacket = null;
            }
        }
        #endregion

        #region IDisposable 成员

        /// <summary>
        /// Removing freshly created delegates works because delegate equality compares target and
        /// method, so these detach the handlers added in the constructor.
        /// </summary>
        public void Dispose()
        {
            CancelSubscribeData();
            _Cm.DoCMReceiveData -= new EventHandler<CMRecvDataEventArgs>(_Cm_DoCMReceiveData);
            _Cm.DoAddOneClient -= new EventHandler<ConnectEventArgs>(_Cm_DoAddOneClient);
        }

        #endregion
    }
}
