/*
 * Keeps a news list for one stock code or for all members of a block, fetches it from the server,
 * and paints the visible page of it. SetCode or SetBlockID fills _Codes; block members arrive
 * later through RecBlockSet, and ClearView rebuilds the list and repaints. RequestData, also fired
 * by a two-minute timer, sends one packet per bound info type, and all of them share one MsgId.
 * Cm_DoCMReceiveData accepts only responses with that MsgId, runs BuildNewsSet on the UI thread
 * and invalidates. Subclasses supply column widths, _PageSize, _NewsRowHeight and per-row drawing.
 * Mouse moves record the hovered title row in _CurrentRowIndex, which a click then opens.
 */
#region NameSpace
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using System.Collections.Generic;

using System.Globalization;

using LorreNor;
using EmQTCP;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.SectorCtrl;
using DalsaVexDataCore;
using SolveZa.Service;
#endregion

namespace SolveZa.NewsReport
{
    /// <summary>
    /// 用于显示数据列表的容器基类，处理数据请求与响应、坐标轴计算等非绘制事项
    /// </summary>
    abstract class NewsListViewBaseContainer : QuoteControlBase
    {
        #region 属性
        /// <summary>
        /// 当前数据项的索引
        /// </summary>
        protected int _CurrentRowIndex = -1;
        /// <summary>
        /// 数据列（由外部传入并保存其引用）
        /// </summary>
        protected NewsListColumn[] _Columns;
        /// <summary>
        /// 数据列x轴位置的缓存
        /// </summary>
        protected int[] _ColumnXAxis;
        /// <summary>
        /// 数据列宽度的缓存
        /// </summary>
        protected int[] _ColumnWidth;
        /// <summary>
        /// 数据列表区域的Rect
        /// </summary>
        protected Rectangle _ListViewDataRegion;
        /// <summary>
        /// 列表的滚动条
        /// </summary>
        protected VScrollContainer _VScroll;
        /// <summary>
        /// 记录是否在列表首页，自动刷新将根据该值进行自动滚动
        /// 处于首页就自动滚动，处于非首页就不滚动
        /// </summary>
        private bool _isOnTop;
        /// <summary>
        /// 记录请求数据包的ID
        /// </summary>
        private long _TickFlag;
        /// <summary>
        /// 当前的板块ID
        /// </summary>
        protected string _BlockID = string.Empty;
        /// <summary>
        /// 动态板块 || 静态板块的成分列表
        /// </summary>
        private List<int> _Codes;
        /// <summary>
        /// 用于绑定的资讯数据种类（外部设置）
        /// </summary>
        private List<InfoMineOrg> _BindInfoMineOrgs;
        /// <summary>
        /// 用于显示的数据源
        /// </summary>
        private List<OneInfoMineOrgDataRec> _NewsSet;
        /// <summary>
        /// 一页可以显示的记录条数（通过计算获得）
        /// </summary>
        protected int _PageSize;
        /// <summary>
        /// 从哪条新闻开始显示（滚动条位置）
        /// </summary>
        protected int _SerialNumber;
        /// <summary>
        /// 标识当前正在进行数据请求
        /// </summary>
        private bool _Requesting;
        /// <summary>
        /// 由代码或者成分列表变化引发的数据请求
        /// </summary>
        private bool _IsRequest;
        /// <summary>
        /// 显示的记录条数（原始数据条数）
        /// </summary>
        protected int _NewsCount;
        /// <summary>
        /// 显示的记录条数的最大值
        /// </summary>
        protected ushort _NewsListMaxCount;
        /// <summary>
        /// 用于资讯列表的字体
        /// </summary>
        protected Font _Font;
        /// <summary>
        /// 资讯列表自动刷新的时间间隔
        /// </summary>
        private double _NewsRefreshInterval = 2 * 60 * 1000;
        /// <summary>
        /// 用于刷新资讯列表的计时器
        /// </summary>
        private System.Timers.Timer _RefreshNewsListViewTimer;
        /// <summary>
        /// 单条新闻高度
        /// </summary>
        protected int _NewsRowHeight;
        /// <summary>
        /// The order of this list matters: BuildNewsSet merges types in this order, so when two
        /// types hold the same InfoCode the first type's record is kept, and RequestData builds its
        /// packets in this order.
        /// </summary>
        public List<InfoMineOrg> InfoMineTypes
        {
            get
            {
                return _BindInfoMineOrgs;
            }
            set
            {
                _BindInfoMineOrgs = value;
            }
        }

        /// <summary>
        /// 当前绑定的InfoMineOrg列表，用于绘制Tooltip
        /// </summary>
        protected string[] InfoMineOrgStrArray
        {
            get
            {
                // Produces one string per bound type, in the same order as the list.
                string[] infoMineOrgSet = new string[_BindInfoMineOrgs.Count];
                for (int i = 0; i < _BindInfoMineOrgs.Count; i++)
                    infoMineOrgSet[i] = _BindInfoMineOrgs[i].ToString();
                return infoMineOrgSet;
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// The column array is kept by reference, and the two cache arrays are sized to match it,
        /// so Layout can index all three in parallel.
        /// </summary>
        public NewsListViewBaseContainer(NewsListColumn[] columns)
        {
            _Codes = new List<int>();
            _NewsSet = new List<OneInfoMineOrgDataRec>();

            _Columns = columns;
            _ColumnXAxis = new int[_Columns.Length];
            _ColumnWidth = new int[_Columns.Length];

            _VScroll = new VScrollContainer();
            // Wheel or drag moves on the scroll bar come back through VScrollPositionChanged,
            // which sets the first drawn row.
            _VScroll.PositionChanged += new VScrollContainer.PositionChangedHandle(VScrollPositionChanged);
            Charts.Add(_VScroll);

            // The timer starts at once with a 120000 ms interval (2*60*1000); System.Timers.Timer
            // raises Elapsed on a thread-pool thread, not on the UI thread.
            _RefreshNewsListViewTimer = new System.Timers.Timer();
            _RefreshNewsListViewTimer.Interval = _NewsRefreshInterval;
            _RefreshNewsListViewTimer.Elapsed += new ElapsedEventHandler(_RefreshNewsListViewTimer_Elapsed);
            _RefreshNewsListViewTimer.Start();

            _isOnTop = true;
            // The tick value only tags log lines so that one request can be followed through them;
            // RequestData replaces it on every call.
            _TickFlag = DateTime.Now.Ticks;
        }
        #endregion

        /// <summary>
        /// 定时自动刷新新闻资讯列表元素
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _RefreshNewsListViewTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a timer thread; the response is brought back to the UI thread by the Invoke
            // calls in Cm_DoCMReceiveData.
            RequestData();
        }
        /// <summary>
        /// 滚动条位置变化的事件处理
        /// </summary>
        /// <param name="pos"></param>
        private void VScrollPositionChanged(int pos)
        {
            _SerialNumber = pos;
            // A position of 0 marks the list as being on its first page.
            _isOnTop = (pos == 0) ? true : false;//先获取首行的位置，再绘制新闻资讯列表

            InvalidateRegion(this);
        }

        /// <summary>
        /// 获取到动态板块 || 静态板块的数据后进行绘制
        /// </summary>
        /// <param name="block"></param>
        /// <param name="blockStocks"></param>
        private void RecBlockSet(string block, List<int> blockStocks)
        {
            // The ID check drops member lists for a block that has since been replaced, for
            // example when SetCode cleared _BlockID or SetBlockID switched blocks before this
            // reply arrived.
            if (_BlockID == block)
            {
                LogUtilities.LogMessage(string.Format("[NewsListView], RecBlockSet 获取到板块成分，板块ID: {0}, 成分数量: {1} , TickFlag: {2}", block, blockStocks.Count,_TickFlag));
                _Codes.Clear();
                _Codes.AddRange(blockStocks);
                // Rebuilds at once from data already held by Dc, so the view changes before any
                // new response comes in.
                ClearView();
      
                LogUtilities.LogMessage(string.Format("[NewsListView], RecBlockSet 获取到板块成分，IsRequest: {0}, TickFlag: {1}", _IsRequest,_TickFlag));
                // The flag stored by SetBlockID is used only once: it is cleared before the
                // request so that a second callback for the same block does not send again.
                if (_IsRequest)
                {
                    _IsRequest = false;
                    RequestData();
                }
            }
        }
        #region Public

        /// <summary>
        /// 设置数据的显示目标
        /// </summary>
        /// <param name="code"></param>
        /// <param name="isRequest"></param>
        public sealed override void SetCode(int code, bool isRequest)
        {
            LogUtilities.LogMessage(string.Format("[NewsListView], SetCode(int {0}, bool {1})", code, isRequest));
            // A change of code, or a current Code of 0, switches the view to single-stock mode.
            // Clearing _BlockID makes RecBlockSet ignore any late block reply, and _Codes is
            // reduced to this one code.
            if (Code == 0 || Code != code)
            {
                if (!string.IsNullOrEmpty(_BlockID))
                {
                    _BlockID = string.Empty;
                }
                _Codes.Clear();
                _Codes.Add(code);
                ClearView();
            }
            base.SetCode(code, isRequest);
        }

        /// <summary>
        /// 设置板块ID
        /// </summary>
        /// <param name="blockID"></param>
        public void SetBlockID(string blockID,bool enforceRefreshBlockElement,bool isRequest)
        {
            LogUtilities.LogMessage(string.Format("[NewsListView], SetBlockID(string {0}, bool {1}, bool {2}), TickFlag: {3}", blockID, enforceRefreshBlockElement,isRequest,_TickFlag));
            // A member lookup is sent only when the block changes or a refresh is forced. For the
            // same block without force, nothing happens and isRequest is ignored.
            if (_BlockID != blockID)
            {
                _IsRequest = isRequest;
                _BlockID = blockID;
                Dc.GetBlockStockListOrg(blockID, RecBlockSet);
            }
            else
            {
                if (enforceRefreshBlockElement)
                {
                    _IsRequest = isRequest;
                    _BlockID = blockID;
                    Dc.GetBlockStockListOrg(blockID, RecBlockSet);
                }
            }
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void ClearView()
        {
            // Rebuilds from Dc's current data and repaints synchronously through Invoke.
            // ParentControl must be a CtrlCommon with a created handle, because the cast and
            // Invoke need both.
            LogUtilities.LogMessage(string.Format("[NewsListView], ClearView(), TickFlag: {0}", _TickFlag));
            BuildNewsSet();
            SafeDrawChart drawQuote = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
            ParentControl.Invoke(drawQuote, this);
        }

        #endregion

        #region Process Data

        /// <summary>
        /// 根据Region来计算各列的位置与宽度
        /// </summary>
        protected void Layout(Rectangle region)
        {
            // Two passes: fixed widths first, then the title column gets what is left and x
            // positions are accumulated. Example: region X=10, Width=500, columns [date, title,
            // stock name] with widths 60 and 80 give a title width of 500-140=360 and x positions
            // 10, 70, 430.
            if (_Columns == null)
                return;

            int titleIndex = -1;
            int sumWidth = 0;
            NewsListColumn column;
            //首先计算出标题**除外**的其他列的宽度
            for (int i = 0; i < _Columns.Length; i++)
            {
                column = _Columns[i];
                if (column == NewsListColumn.Title)
                    titleIndex = i;
                else
                {
                    _ColumnWidth[i] = CalcColumnWidth(column);
                    sumWidth += _ColumnWidth[i];
                }
            }
            //计算出标题字段占用宽度
            if (titleIndex != -1)
                _ColumnWidth[titleIndex] = region.Width - sumWidth;

            //根据每列的宽度计算出其在区域内的x坐标
            int xAxis = region.X;
            for (int i = 0; i < _ColumnXAxis.Length; i++)
            {
                _ColumnXAxis[i] = xAxis;
                xAxis += _ColumnWidth[i];//下一个坐标加上当前宽度
            }
        }
        /// <summary>
        /// 每一个列都将执行依次
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        protected abstract int CalcColumnWidth(NewsListColumn column);

        /// <summary>
        /// Dates are ints in yyyyMMdd form and times are ints in HHmmss form; D8 and D6 pad them
        /// with zeros so the fixed Substring offsets hold. Seconds are never shown, stock names are
        /// cut to four characters, and a column not listed here yields an empty string.
        /// </summary>
        protected string ConvertShowString(NewsListColumn column, OneInfoMineOrgDataRec newsInfo)
        {
            string str = string.Empty;

            switch (column)
            {
                case NewsListColumn.DateSimple:
                    string d1 = newsInfo.PublishDate.ToString("D8");
                    str = string.Format("{0}-{1}", d1.Substring(4, 2), d1.Substring(6, 2));
                    break;
                case NewsListColumn.DateNormale:
                    string d2 = newsInfo.PublishDate.ToString("D8");
                    str = string.Format("{0}-{1}-{2}", d2.Substring(0, 4), d2.Substring(4, 2), d2.Substring(6, 2));
                    break;
                case NewsListColumn.DateTime:
                    string d = newsInfo.PublishDate.ToString("D8");
                    string t = newsInfo.PublishTime.ToString("D6");
                    str = string.Format("{0}-{1}-{2} {3}:{4}", d.Substring(0, 4), d.Substring(4, 2), d.Substring(6, 2), t.Substring(0, 2), t.Substring(2, 2));
                    break;
                case NewsListColumn.StockName:
                    string stockName = Dc.GetFieldDataString(newsInfo.Code, FieldIndex.StockName);
                    str = string.Format(CultureInfo.CurrentCulture,"[{0}]", stockName.Length > 4 ? stockName.Substring(0, 4) : stockName);
                    break;
                case NewsListColumn.InfoType:
                    str = string.Format(CultureInfo.CurrentCulture, "[{0}]", EnumUtility.GetInfoMineString(newsInfo.InfoType));
                    break;
                case NewsListColumn.StockNameWithInfoType:
                    string stockName1 = Dc.GetFieldDataString(newsInfo.Code, FieldIndex.StockName);
                    str = string.Format(CultureInfo.CurrentCulture, "[{0}·{1}]", stockName1.Length > 4 ? stockName1.Substring(0, 4) : stockName1, EnumUtility.GetInfoMineString(newsInfo.InfoType));
                    break;
                case NewsListColumn.Title:
                    str = newsInfo.Title;
                    break;
            }
            return str;
        }
        /// <summary>
        /// 整合新数据元素，每次列表中有变化另需清空原数据列表
        /// </summary>
        private void BuildNewsSet()
        {
            // Every rebuild resets the count, the scroll start and the hover index, so a click
            // after a rebuild cannot open a stale row.
            _NewsSet.Clear();
            _NewsCount = 0;
            _SerialNumber = 0;
            _CurrentRowIndex = -1;

            if (_Codes != null)
            {
                try
                {
                    List<OneInfoMineOrgDataRec> remindSet = null;
                    // Reminder records get special handling. They are gathered from all codes,
                    // duplicates by InfoCode are dropped, and the result is filtered by date
                    // before the main merge.
                    if (_BindInfoMineOrgs.Contains(InfoMineOrg.ImoReminded))
                    {
                        List<OneInfoMineOrgDataRec> remindSetTotal = new List<OneInfoMineOrgDataRec>(0);
                        foreach (int code in _Codes)
                        {
                            Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> _Infos = Dc.GetInfoMineOrg(code);
                            if (_Infos != null && _Infos.Count != 0)
                            {
                                List<OneInfoMineOrgDataRec> remindSetSingle;
                                if (_Infos.TryGetValue(InfoMineOrg.ImoReminded, out remindSetSingle))
                                {
                                    foreach (var newsRecord in remindSetSingle)
                                    {
                                        bool containFlag = false;
                                        foreach (var remindeRecord in remindSetTotal)
                                        {
                                            if (remindeRecord.InfoCode == newsRecord.InfoCode)
                                            {
                                                containFlag = true;
                                                break;
                                            }
                                        }
                                        if (!containFlag)
                                        {
                                            remindSetTotal.Add(newsRecord);
                                        }
                                    }
                                }
                            }
                        }
                        if (remindSetTotal.Count > 0)
                        {
                            remindSet = new List<OneInfoMineOrgDataRec>(0);
                            // Sorting uses the record type's own comparison, and the loop below
                            // walks from the end of the sorted list.
                            remindSetTotal.Sort();

                            // Today and tomorrow are packed as yyyyMMdd ints
                            // (Year*10000+Month*100+Day) so they can be compared with PublishDate
                            // directly.
                            int todayTime = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
                            int tomorrowTime = DateTime.Now.AddDays(1).Year * 10000 + DateTime.Now.AddDays(1).Month * 100 + DateTime.Now.AddDays(1).Day;
                            int todayCount = 0;
                            int tomorrowCount = 0;
                            // Records for today and tomorrow are always kept. A record with any
                            // other date is added only while tomorrowCount is below 5, and it adds
                            // to that same counter, so the cap is shared. Example: if two tomorrow
                            // records are visited first, at most three other-date records follow
                            // before the loop stops. todayCount is counted but never limits
                            // anything.
                            for (int i = remindSetTotal.Count - 1; i >= 0; i--)
                            {
                                OneInfoMineOrgDataRec remind = remindSetTotal[i];
                                if (remind.PublishDate == todayTime) //当天日期
                                {
                                    remindSet.Add(remind);
                                    todayCount += 1;
                                }
                                else if (remind.PublishDate == tomorrowTime) //后一天日期
                                {
                                    remindSet.Add(remind);
                                    tomorrowCount += 1;
                                }
                                else //最后一天日期之前的
                                {
                                    if (tomorrowCount >= 5)
                                        break;

                                    remindSet.Add(remind);
                                    tomorrowCount += 1;
                                }
                            }
                        }
                    }

                    // Main merge: for each code and each bound type, records are added unless
                    // their InfoCode is already in _NewsSet, checked by a linear scan, and the
                    // first occurrence wins. The prebuilt reminder set is offered once for each
                    // code, so after the first time its records are all duplicates. Codes whose
                    // info dictionary is null are skipped, including for reminders.
                    foreach (int code in _Codes)
                    {
                        Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> infoSet = Dc.GetInfoMineOrg(code);
                        if (infoSet == null)
                            continue;

                        foreach (InfoMineOrg newsType in _BindInfoMineOrgs)
                        {
                            if (newsType == InfoMineOrg.ImoReminded)
                            {
                                if (remindSet != null && remindSet.Count > 0)
                                {
                                    foreach (var newsRecord in remindSet)
                                    {
                                        bool hasHold = false;
                                        foreach (var newsInStorage in _NewsSet)
                                        {
                                            if (newsInStorage.InfoCode == newsRecord.InfoCode)
                                            {
                                                hasHold = true;
                                                break;
                                            }
                                        }
                                        if (!hasHold)
                                        {
                                            _NewsSet.Add(newsRecord);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                List<OneInfoMineOrgDataRec> newsSet;
                                if (infoSet.TryGetValue(newsType, out newsSet))
                                {
                                    foreach (var newsRecord in newsSet)
                                    {
                                        bool hasHold = false;
                                        foreach (var newsInStorage in _NewsSet)
                                        {
                                            if (newsInStorage.InfoCode == newsRecord.InfoCode)
                                            {
                                                hasHold = true;
                                                break;
                                            }
                                        }
                                        if (!hasHold)
                                        {
                                            _NewsSet.Add(newsRecord);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On an exception the records merged so far are kept, and they are still
                    // sorted and counted below.
                    LogUtilities.LogMessage(string.Format("NewsListView, BuildNewsSet()，error: {0}, TickFlag：{1}", ex.ToString(), _TickFlag));
                }

                _NewsSet.Sort();

                if (_isOnTop) _SerialNumber = 0;
                // _NewsSet may hold more than the cap; drawing and hit testing use only
                // _NewsCount, so records past the cap are never shown. With a cap left at its
                // default of 0, nothing appears.
                _NewsCount = _NewsSet.Count > _NewsListMaxCount ? _NewsListMaxCount : _NewsSet.Count;
            }
            // The scroll bar is updated even when nothing was merged, so it always matches
            // _NewsCount.
            _VScroll.SetScrollData(_PageSize, _NewsCount);
            _VScroll.SetPostion(_SerialNumber);
            LogUtilities.LogMessage(string.Format("[NewsListView], BuildNewsSet()，newsCount: {0}, serialNumber: {1}, currentRowIndex: {2}, pageSize: {3}, TickFlag: {4}", _NewsCount, _SerialNumber, _CurrentRowIndex, _PageSize,_TickFlag));
        }

        private ReqImportantEventVesionedDataPacket CreateRemindReqPacket()
        {
            DateTime today = DateTime.Now;
            // The reminder window runs from today to eight days ahead, with both ends packed as
            // yyyyMMdd ints. The packet shares the _Codes list itself.
            DateTime tomorrowplusonedays = today.AddDays(8);
            ReqImportantEventVesionedDataPacket req = new ReqImportantEventVesionedDataPacket();
            req.CodeList = _Codes;
            req.StartDate = today.Year * 10000 + today.Month * 100 + today.Day;
            req.EndDate = tomorrowplusonedays.Year * 10000 + tomorrowplusonedays.Month * 100 + tomorrowplusonedays.Day;
            req.RecsCount = _NewsListMaxCount;
            req.InfoOrg = InfoMineOrg.ImoReminded;
            return req;
        }
        #endregion
        #region Quote Data
        /// <summary>
        /// 发送请求
        /// </summary>
        public sealed override void RequestData()
        {
            // A new tick value is taken before the guard so that skipped calls are logged too.
            _TickFlag = DateTime.Now.Ticks;
            LogUtilities.LogMessage(string.Format("[NewsListView], RequestData(), 自选股板块监控, 请求新闻数据，_Requesting: {0}, _Codes.Count: {1}, TickFlag: {2}", _Requesting, _Codes.Count,_TickFlag));
            // _Requesting is true only while packets are being built and sent; the finally block
            // clears it, so it does not block a new request while a response is still pending.
            // Without codes or bound types nothing is sent.
            if (_Requesting || _Codes.Count == 0 || _BindInfoMineOrgs == null || _BindInfoMineOrgs.Count == 0)
                return;

            try
            {
                _Requesting = true;
                List<DataPacket> sendList = new List<DataPacket>();

                int msgId = -1;
                string reqInfoStrAll = string.Empty;
                foreach (InfoMineOrg imo in _BindInfoMineOrgs)
                {
                    reqInfoStrAll += "[" + imo.ToString() + "]";
                    ReqVersionedInfoDataPacket req;
                    if (imo == InfoMineOrg.ImoReminded)
                    {
                        req = CreateRemindReqPacket();
                    }
                    else
                    {
                        // A type that the factory has no versioned packet for is skipped, so it
                        // never gets data from a request.
                        req = VersionRequestPacketFactory.GetVersionRequestPacket(imo);
                        if (req == null)
                            continue; // 没有版本请求的资讯类型（如 survey）不请求
                        req.CodeList = _Codes;
                        req.RecsCount = _NewsListMaxCount;
                        req.InfoOrg = imo;
                    }
                    // Every packet takes the first packet's MsgId, so a response to any of them
                    // passes the single CurrentMsgId check. If every type was skipped, msgId stays
                    // -1 and CurrentMsgId becomes -1.
                    if (msgId == -1)
                        msgId = req.MsgId;
                    else
                        req.MsgId = msgId;

                    sendList.Add(req);
                }
                CurrentMsgId = msgId;
                Cm.Request(sendList);
                LogUtilities.LogMessage(string.Format("[NewsListView], RequestData(), 自选股板块监控, 请求新闻数据：{0}, MsgID：{1}, TickFlag: {2}", reqInfoStrAll,msgId,_TickFlag));
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(string.Format("[NewsListView], RequestData(), error：{0}, TickFlag: {1}", ex.ToString(), _TickFlag));
            }
            finally
            {
                _Requesting = false;
            }

        }

        /// <summary>
        /// 接收数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public sealed override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Only versioned info responses for the latest request are handled. The handle check
            // is required because Invoke needs a created handle, and the CtrlCommon check covers
            // the cast below. Each matching packet, one per type, causes a full rebuild.
            if (e.DataPacket is ResVersionedInfoDataPacket && ParentControl.IsHandleCreated && ParentControl is CtrlCommon && CurrentMsgId == e.DataPacket.MsgId)
            {
                LogUtilities.LogMessage(string.Format("[NewsListView], Cm_DoCMReceiveData 自选股板块监控, 收到新闻数据, 开始构建NewsSet, MsgID：{0}, TickFlag：{1}", CurrentMsgId, _TickFlag));
                // The payload in e is not read: BuildNewsSet rebuilds from Dc's cache. Invoke
                // waits for the rebuild, so the next log line already shows the new count.
                ParentControl.Invoke(new MethodInvoker(BuildNewsSet));
                LogUtilities.LogMessage(string.Format("[NewsListView], Cm_DoCMReceiveData 自选股板块监控, 收到新闻数据, NewsSet构建完成, 得到{0}条新闻, MsgID：{1}, TickFlag：{2}", _NewsCount, CurrentMsgId, _TickFlag));
                SafeDrawChart drawQuote = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                ParentControl.Invoke(drawQuote, this);
            }
        }
        /// <summary>
        /// 绘制数据
        /// </summary>
        /// <param name="graphics"></param>
        public sealed override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            LogUtilities.LogMessage(string.Format("[NewsListView], DrawBackground 自选股板块监控, 开始绘制新闻数据, NewsSet中有{0}条新闻, TickFlag：{1}", _NewsCount,_TickFlag));
            if (_NewsCount == 0 || _Columns.Length == 0) return;

            // The number of rows drawn is a full page, or whatever remains after _SerialNumber.
            // Example: 23 records, a page of 10 and a start of 20 draw 3 rows, with indices 20 to
            // 22.
            int realDraw = _SerialNumber + _PageSize <= _NewsCount ? _PageSize : _NewsCount - _SerialNumber;
            int rowIndex = 0;
            try
            {
                for (int i = _SerialNumber; i < _SerialNumber + realDraw; i++)
                {
                    OneInfoMineOrgDataRec newsInfo = _NewsSet[i];

                    // rowIndex is the on-screen slot counted from 0, while i is the index into
                    // _NewsSet.
                    DrawSingleNews(graphics, newsInfo, rowIndex);
                    rowIndex += 1;
                }
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(string.Format("[NewsListView], DrawBackground error: {0}, TickFlag：{1}", ex.ToString(), _TickFlag));
            }
            LogUtilities.LogMessage(string.Format("[NewsListView], DrawBackground 自选股板块监控, 新闻数据绘制完成, NewsSet中有{0}条新闻, TickFlag：{1}", _NewsCount, _TickFlag));

        }
        protected abstract void DrawSingleNews(Graphics graphics, OneInfoMineOrgDataRec newsInfo, int rowIndex);
        #endregion
        #region 事件响应
        /// <summary>
        /// 响应大小改变
        /// </summary>
        /// <param name="e"></param>
        protected abstract override void OnSizeChanged(EventArgs e);

        public sealed override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            //光标在滚动条上
            if (_VScroll.ClientRectangle.Contains(e.Location))
            {
                if (_CurrentRowIndex != -1)
                {
                    _CurrentRowIndex = -1;
                    InvalidateRegion(this);
                }
                return;
            }

            //寻找标题列，更改鼠标样式
            //寻找标题列的Index
            int titleIndex = -1;
            // Only the first title column is used for hit testing; without a title column the
            // cursor is never changed.
            for (int i = 0; i < _Columns.Length; i++)
            {
                if (_Columns[i] == NewsListColumn.Title)
                {
                    titleIndex = i;
                    break;
                }
            }
            //没有后续处理
            if (titleIndex == -1)
                return;

            //y小于第一条行
            if (e.Y < _ListViewDataRegion.Y)
            {
                if (ParentControl.Cursor == Cursors.Hand)
                {
                    ParentControl.Cursor = Cursors.Default;
                    _CurrentRowIndex = -1;
                    InvalidateRegion(this);
                }
                return;
            }

            //获取当前行的索引
            int currentRow = (e.Y - _ListViewDataRegion.Y) / _NewsRowHeight;
            //大于记录条数或者大于页面尺寸
            if (_SerialNumber + currentRow >= _NewsCount || currentRow >= _PageSize)
            {
                if (ParentControl.Cursor == Cursors.Hand)
                {
                    ParentControl.Cursor = Cursors.Default;
                    _CurrentRowIndex = -1;
                    InvalidateRegion(this);
                    return;
                }
            }
            else
            {
                if (_SerialNumber + currentRow >= _NewsSet.Count)
                    return;

                // The hit area is the measured width of the title text from the column's left
                // edge, so blank space after a short title does not count as a hit.
                int txtLength = TextRenderer.MeasureText(_NewsSet[_SerialNumber + currentRow].Title, _Font).Width;
                if (e.X >= _ColumnXAxis[titleIndex] && e.X <= _ColumnXAxis[titleIndex] + txtLength)
                {
                    ParentControl.Cursor = Cursors.Hand;
                    // The stored index is absolute in _NewsSet (scroll start plus page row), which
                    // is what OnMouseDown uses.
                    _CurrentRowIndex = _SerialNumber + currentRow;
                    InvalidateRegion(this);
                    return;
                }
                else
                {
                    if (ParentControl.Cursor == Cursors.Hand)
                    {
                        ParentControl.Cursor = Cursors.Default;
                        _CurrentRowIndex = -1;
                        InvalidateRegion(this);
                    }
                }
            }
        }
        /// <summary>
        /// 处理按下事件
        /// </summary>
        /// <param name="e"></param>
        public sealed override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
            //打开浏览器
            if (_CurrentRowIndex >= 0)
            {
                // Only a row hovered by OnMouseMove can be opened. The full list is passed along
                // with the chosen record.
                InfoMineTools.ShowNewsWebContent(_NewsSet[_CurrentRowIndex],_NewsSet);
            }
        }
        /// <summary>
        /// 处理鼠标移出
        /// </summary>
        /// <param name="e"></param>
        public sealed override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (_CurrentRowIndex >= 0)
            {
                _CurrentRowIndex = -1;
                InvalidateRegion(this);
            }
        }
        public sealed override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel moves the scroll bar, which raises PositionChanged and so updates
            // _SerialNumber and repaints; the method always returns true.
            _VScroll.OnMouseWheel(sender, e);
            return true;
        }

        public sealed override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            return base.OnKeyDown(sender, e);
        }

        #endregion
        #region Dispose
        public override void Dispose()
        {
            // The timer is stopped and its handler removed before it is disposed, so no further
            // automatic refresh is started.
            if (_RefreshNewsListViewTimer.Enabled)
                _RefreshNewsListViewTimer.Stop();
            _RefreshNewsListViewTimer.Elapsed -= new ElapsedEventHandler(_RefreshNewsListViewTimer_Elapsed);
            _RefreshNewsListViewTimer.Dispose();
            base.Dispose();
        }
        #endregion
    }
}
