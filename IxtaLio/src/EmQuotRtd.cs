/*
 * Serves Excel RTD topics with live quotes: Excel's calls add and remove requests keyed by topic
 * ID, and a background thread repeatedly sends the distinct security codes to a security lookup
 * service. The lookup reply tags each request with a category code and routes it to the HTTP quote
 * interface whose category list contains that code, and one POST per interface carries the codes
 * and index numbers. Each interface's response replaces that interface's result list and triggers
 * UpdateNotify, after which RefreshData hands Excel every stored topic value. A single
 * AutoResetEvent paces the cycle: responses, logins, start and terminate set it, and both the
 * poller and the request sender wait on it. ServerStart must run before ConnectData, since it
 * creates the topic ID list and the data servers.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using IxtaLio.Entity;
using System.IO;
using LanraVel;
using IxtaLio.DataCore;
using GalraNix.Globals;
using GalraNix.Const;
using GalraNix.Entity;
using GalraNix.Helper;
using GalraNix.Manager;
using DraviNix;
using System.Diagnostics;


namespace IxtaLio
{
    /// <summary>
    /// 实时行情COM服务器
    /// </summary>
    [ComVisible(true)]
    [Guid("EBD9B4A9-3E17-45F0-A1C9-E134043923D3")]
    [ProgId("EM.RTQ")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class EmQuotRtd : IRtdServer
    {
        /// <summary>
        /// Held by the lookup handler while it builds, sends and waits on each interface request,
        /// and by the poller while it snapshots codes, so a new code list is not taken while a
        /// request is in flight.
        /// </summary>
        private static readonly object _queryObj = new object();

        /// <summary>
        /// 请求记录列表 (Excel's thread adds and removes topics while the polling, lookup and response threads read
        /// it: each takes the list's own lock, which is never held across a wait)
        /// </summary>
        static List<RTDRequest> _requestList = new List<RTDRequest>();

        /// <summary>
        /// 返回结果字典
        /// </summary>
        static Dictionary<QuoteInterfaceType, List<RTDRequest>> _receivedDict = new Dictionary<QuoteInterfaceType, List<RTDRequest>>();

        /// <summary>
        /// 数据服务器
        /// </summary>
        static Dictionary<QuoteInterfaceType, DataServer> _quoteServerDict = new Dictionary<QuoteInterfaceType, DataServer>();

        /// <summary>
        /// Cache behind CategoryUrlDict; once set it is returned as is and never reloaded.
        /// </summary>
        static Dictionary<QuoteInterfaceType, CategoryUrlInfo> _categoryUrlDict;
        /// <summary>
        /// 各行情接口类型支持的指标字典
        /// </summary>
        private static Dictionary<QuoteInterfaceType, List<int>> _quoteInterfaceDict;

        /// <summary>
        /// Excel's callback from ServerStart; the response handler calls UpdateNotify on it only
        /// while it is not null, and ServerTerminate clears it.
        /// </summary>
        static IRTDUpdateEvent _rtdUpdateEvent;

        /// <summary>
        /// Static, so one polling thread serves every instance; its loop never ends, and
        /// ServerStart or ServerTerminate only create a new one when it is missing or stopped.
        /// </summary>
        static Thread _requestThread;
        //服务器结束调用次数计数器
        static int _serverTerminateCount = 0;
        //线程等待对象
        static AutoResetEvent _auotReset = new AutoResetEvent(false);
        /// <summary>
        /// Topic IDs already queued; ConnectData and QueueRequest use it to ignore a repeated
        /// connect. It is created in ServerStart, so ConnectData relies on ServerStart having run
        /// on this instance.
        /// </summary>
        List<int> requestTopicIDList;

        /// <summary>
        /// Without the settings file, only the stock interface is configured, with category codes 1
        /// to 6. GetDataServer then finds no entry for the other interface types, which get no data
        /// server and are never requested.
        /// </summary>
        public static Dictionary<QuoteInterfaceType, CategoryUrlInfo> CategoryUrlDict
        {
            get 
            {
                // If reading or parsing the settings throws, the error is logged and the cache
                // stays null, so the next access tries again.
                if (_categoryUrlDict != null)
                {
                    return _categoryUrlDict;
                }

                try
                {
                    // The settings file is deserialized into one CategoryUrlInfo per interface
                    // type, whose Url and CategoryCodeList are used by GetDataServer and the
                    // lookup handler.
                    string path = Path.Combine(AppGlobal.App.AppDir, ConstPath.HttpQuoteSettingsPath);
                    if (File.Exists(path))
                    {
                        using (StreamReader sr = new StreamReader(path))
                        {
                            string str = sr.ReadToEnd();
                            _categoryUrlDict = JSONHelper.DeserializeObject<Dictionary<QuoteInterfaceType, CategoryUrlInfo>>(str);
                        }
                    }
                    else
                    {
                        _categoryUrlDict = new Dictionary<QuoteInterfaceType, CategoryUrlInfo>();
                        List<int> list = new List<int>(6);
                        list.Add(1);
                        list.Add(2);
                        list.Add(3);
                        list.Add(4);
                        list.Add(5);
                        list.Add(6);
                        _categoryUrlDict[QuoteInterfaceType.股票] = new CategoryUrlInfo("沪深股票", "http://203.0.113.9/quote/customStockIndex", list);
                    }
                }
                catch (Exception exc)
                {
                    LogHelper.Error("获取HTTP行情接口配置异常！" + exc);
                }
                return _categoryUrlDict;
            }
        }

        /// <summary>
        /// Excel passes the code in Strings[0] and the index name in Strings[1]; every new topic
        /// gets the placeholder "0.0000" and its real value arrives later through RefreshData. A
        /// topic already in the list returns an empty string and leaves GetNewValues untouched.
        /// </summary>
        public object ConnectData(int TopicID, ref Array Strings, ref bool GetNewValues)
        {
            if (requestTopicIDList.Contains(TopicID))
            {
                return string.Empty;
            }

            GetNewValues = true;
            string secuCode = GetSecuCode(Strings.GetValue(0).ToString().Trim());
            string index = Strings.GetValue(1).ToString();
            // An empty code or index queues nothing, so the cell keeps the placeholder with no
            // request behind it.
            if (string.IsNullOrEmpty(secuCode) || string.IsNullOrEmpty(index))
            {
                return "0.0000";
            }

            // An unknown index name becomes the enum's default value, and the request is still
            // queued with it.
            QuoteIndexType quoteIndex = GetQuoteIndex(index);
            QueueRequest(TopicID, secuCode, quoteIndex);
            return "0.0000";
        }

        /// <summary>
        /// Removes the topic from both lists; only the first request with that ID is removed, which
        /// matches QueueRequest adding each topic once. Errors are logged, not thrown back to
        /// Excel.
        /// </summary>
        public void DisconnectData(int TopicID)
        {
            try
            {
                Monitor.Enter(requestTopicIDList);
                requestTopicIDList.Remove(TopicID);
                Monitor.Exit(requestTopicIDList);
                lock (_requestList)
                {
                    for (int i = 0, loopTo = _requestList.Count; i < loopTo; i++)
                    {
                        if (_requestList[i].TopicID == TopicID)
                        {
                            _requestList.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LogHelper.Error("删除TOPIC异常," + exc);
            }
        }

        public int Heartbeat()
        {
            return 1;
        }

        /// <summary>
        /// Builds the two-row array Excel expects: row 0 holds topic IDs and row 1 their values,
        /// one column per stored result across all interfaces. For example, two stock results and
        /// one fund result give totals 3 and a 2 by 3 array. The stored lists are not cleared, so
        /// each call resends the latest results until a new response replaces them; on an exception
        /// it logs and returns null.
        /// </summary>
        public Array RefreshData(ref int TopicCount)
        {
            try
            {
                // The first pass counts results per interface so the array can be sized before the
                // second pass fills it.
                Dictionary<QuoteInterfaceType, int> dict = new Dictionary<QuoteInterfaceType, int>();
                int totals = 0;

                foreach (var kv in _receivedDict)
                {
                    if (kv.Value == null || kv.Value.Count == 0)
                    {
                        continue;
                    }
                    dict[kv.Key] = kv.Value.Count;
                    totals += kv.Value.Count;
                }

                // With no results totals is 0, so an empty 2 by 0 array is returned with
                // TopicCount 0.
                object[,] array = new object[2, totals];
                int nIndex = 0;
                foreach (var kv in _receivedDict)
                {
                    if (kv.Value == null || kv.Value.Count == 0)
                    {
                        continue;
                    }

                    for (int i = 0; i < dict[kv.Key]; ++i)
                    {
                        array[0, nIndex] = kv.Value[i].TopicID;
                        array[1, nIndex] = kv.Value[i].Value;
                        nIndex++;
                    }
                }
                dict.Clear();
                TopicCount = totals;
                return array;
            }
            catch (Exception exc)
            {
                LogHelper.Error("数据刷新异常," + exc);
            }
            return null;
        }

        public int ServerStart(IRTDUpdateEvent CallbackObject)
        {
            _rtdUpdateEvent = CallbackObject;

            // A missing or stopped thread is started anew; one in WaitSleepJoin gets the event
            // set, which wakes a pending WaitOne or stays signalled until a wait or the poller's
            // Reset takes it.
            if (_requestThread == null || _requestThread.ThreadState == System.Threading.ThreadState.Stopped)
            {
                _requestThread = new Thread(ExecuteRequestQuote);
                _requestThread.Start();
            }
            else if (_requestThread != null && _requestThread.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
            {
                _auotReset.Set();
            }

            // Built once per process. Bond, index, fund, futures and all-types requests only send
            // indices found in these lists; stock, ETF and Hong Kong have no entry here and are
            // not filtered.
            if (_quoteInterfaceDict == null)
            {
                _quoteInterfaceDict = new Dictionary<QuoteInterfaceType, List<int>>();
                _quoteInterfaceDict[QuoteInterfaceType.债券] = new List<int>();
                _quoteInterfaceDict[QuoteInterfaceType.债券].AddRange(new int[] { 8044, 8042, 8028, 8040, 8002, 8024, 8006, 8004, 8005, 8060, 8008, 8011, 8012, 8013, 8028, 8031, 8032, 8033, 8034, 8063, 8071, 8072, 8073, 8074, 8064, 8091, 8092, 8093, 8094, 8103 });
                _quoteInterfaceDict[QuoteInterfaceType.指数] = new List<int>();
                _quoteInterfaceDict[QuoteInterfaceType.指数].AddRange(new int[] { 8044, 8042, 8028, 8040, 8002, 8060, 8005, 8004, 8024, 8006, 8063, 8008, 8064, 8020 });
                _quoteInterfaceDict[QuoteInterfaceType.基金] = new List<int>();
                _quoteInterfaceDict[QuoteInterfaceType.基金].AddRange(new int[] { 8044, 8042, 8028, 8040, 8002, 8060, 8005, 8004, 8024, 8006, 8103 });
                _quoteInterfaceDict[QuoteInterfaceType.期货] = new List<int>();
                _quoteInterfaceDict[QuoteInterfaceType.期货].AddRange(new int[] { 8044, 8042, 8028, 8040, 8002, 8005, 8004, 8024, 8006, 8103, 8060, 8063, 8008, 8064, 8020 });
                _quoteInterfaceDict[QuoteInterfaceType.所有类型] = new List<int>();
                _quoteInterfaceDict[QuoteInterfaceType.所有类型].AddRange(new int[] { 8044, 8042, 8028, 8040, 8002, 8060, 8005, 8004, 8024, 8006, 8103 });
            }

            // Servers are created once per process; an interface type missing from CategoryUrlDict
            // gets null and no response handler.
            if (_quoteServerDict.Count == 0)
            {
                _quoteServerDict[QuoteInterfaceType.所有类型] = GetDataServer(QuoteInterfaceType.所有类型);
                _quoteServerDict[QuoteInterfaceType.ETF] = GetDataServer(QuoteInterfaceType.ETF);
                _quoteServerDict[QuoteInterfaceType.股票] = GetDataServer(QuoteInterfaceType.股票);
                _quoteServerDict[QuoteInterfaceType.期货] = GetDataServer(QuoteInterfaceType.期货);
                _quoteServerDict[QuoteInterfaceType.港股] = GetDataServer(QuoteInterfaceType.港股);
                _quoteServerDict[QuoteInterfaceType.债券] = GetDataServer(QuoteInterfaceType.债券);
                _quoteServerDict[QuoteInterfaceType.基金] = GetDataServer(QuoteInterfaceType.基金);
                _quoteServerDict[QuoteInterfaceType.指数] = GetDataServer(QuoteInterfaceType.指数);
                foreach (var kv in _quoteServerDict)
                {
                    if (kv.Value == null)
                    {
                        continue;
                    }
                    // Every server reports to the same static handler, which tells interfaces
                    // apart by the packet Id set in GetDataServer.
                    kv.Value.HttpRequestDataReceived += _ADataServer_HttpRequestDataReceived;
                }
            }

            if (requestTopicIDList == null)
            {
                requestTopicIDList = new List<int>();
            }

            // The lookup handler is added only while no terminate has happened; that subscription
            // is never removed, so later starts keep the one already added.
            if (_serverTerminateCount == 0)
            {
                ClientCallBack.GetInstance().SecuAsstService.SearchMultiSecuInfosReceive += SecuAsstService_SearchMultiSecuInfosReceive;
            }

            // Added on every start and removed in ServerTerminate; a login sets the event so a
            // poller waiting while logged out continues.
            UserManager.UserLoggedIn += UserManager_UserLoggedIn;
            LogHelper.Info("ServerStart ended");
            return 1;
        }

        /// <summary>
        /// Runs when the security lookup answers the poller: it tags each queued request with its
        /// category code, groups requests by quote interface, then sends one HTTP request per
        /// non-empty group and waits for its answer before the next.
        /// </summary>
        void SecuAsstService_SearchMultiSecuInfosReceive(SearchSecuInfosFromSecuCodeEventArgs args)
        {
            try
            {
                if (args.LstSecurityInfos == null || args.LstSecurityInfos.Count == 0)
                {
                    return;
                }

                // One list per interface type that can have a data server, so routing and
                // ExistQuoteRTDRequest can index by key directly.
                Dictionary<QuoteInterfaceType, List<RTDRequest>> mulitReqDict = new Dictionary<QuoteInterfaceType, List<RTDRequest>>();
                mulitReqDict[QuoteInterfaceType.所有类型] = new List<RTDRequest>();
                mulitReqDict[QuoteInterfaceType.ETF] = new List<RTDRequest>();
                mulitReqDict[QuoteInterfaceType.股票] = new List<RTDRequest>();
                mulitReqDict[QuoteInterfaceType.期货] = new List<RTDRequest>();
                mulitReqDict[QuoteInterfaceType.港股] = new List<RTDRequest>();
                mulitReqDict[QuoteInterfaceType.债券] = new List<RTDRequest>();
                mulitReqDict[QuoteInterfaceType.基金] = new List<RTDRequest>();
                mulitReqDict[QuoteInterfaceType.指数] = new List<RTDRequest>();
                List<LanraVel.Security> lstSecuInfo = args.LstSecurityInfos;
                {
                    List<RTDRequest> list;
                    foreach (LanraVel.Security security in lstSecuInfo)
                    {
                        if (security == null || security.EmCode == null)
                        {
                            continue;
                        }
                        lock (_requestList)
                        {
                            // Several topics can share a code with different indices, so all
                            // requests for the code are collected.
                            list = _requestList.FindAll((r) => r != null && r.SecuCode != null ? r.SecuCode.Equals(security.EmCode) : false);
                        }
                        if (list == null || list.Count == 0)
                        {
                            continue;
                        }
                        // StrTypeCode is parsed as an integer and stored on each request, because
                        // GetValue later treats ETF requests of category 10 differently.
                        int categoryCode = int.Parse(security.StrTypeCode);
                        foreach (var rt in list)
                        {
                            rt.CategoryCode = categoryCode;
                        }
                        // The requests join the first interface, in the dictionary's enumeration
                        // order, whose category list contains the code; a category in no list
                        // leaves them unrequested this cycle.
                        foreach (var kv in CategoryUrlDict)
                        {
                            if (kv.Value.CategoryCodeList.Contains(categoryCode))
                            {
                                mulitReqDict[kv.Key].AddRange(list);
                                break;
                            }
                        }
                    }
                }

                foreach (var kv in mulitReqDict)
                {
                    // Holding _queryObj through the send and wait keeps the poller from
                    // snapshotting codes until this interface's response or timeout.
                    lock (_queryObj)
                    {
                        Stopwatch sw = new Stopwatch();
                        sw.Start();
                        if (!ExistQuoteRTDRequest(kv.Key, mulitReqDict))
                        {
                            continue;
                        }
                        Dictionary<string, string> dict = new Dictionary<string, string>();
                        var codes = new List<string>();
                        var indices = new List<string>();
                        for (int k = kv.Value.Count, i = 0; i < k; i++)
                        {
                            RTDRequest request = null;
                            if (kv.Value.Count > i)
                            {
                                request = kv.Value[i];
                            }

                            if (request != null)
                            {
                                if (!codes.Contains(request.SecuCode))
                                {
                                    codes.Add(request.SecuCode);
                                }

                                int idx = (int)request.Index;
                                // Stock, ETF and Hong Kong send only the first four digits of an
                                // index, e.g. 80440 or 804400 become 8044; other interfaces send
                                // the index unchanged, but only if it is listed in
                                // _quoteInterfaceDict.
                                if (kv.Key == QuoteInterfaceType.股票 || kv.Key == QuoteInterfaceType.ETF || kv.Key == QuoteInterfaceType.港股)
                                {
                                    var t = idx.ToString();
                                    if (t.Length > 4)
                                    {
                                        t = t.Substring(0, 4);
                                        idx = int.Parse(t);
                                    }

                                    if (!indices.Contains(t))
                                    {
                                        indices.Add(t);
                                    }
                                }
                                else if (_quoteInterfaceDict.ContainsKey(kv.Key) && _quoteInterfaceDict[kv.Key].Contains(idx))
                                {
                                    var t = idx.ToString();
                                    if (!indices.Contains(t))
                                    {
                                        indices.Add(t);
                                    }
                                }
                            }
                        }

                        // A group with nothing to send, for example one with only unsupported
                        // indices, is skipped with no request and no wait.
                        if (codes.Count == 0 || indices.Count == 0)
                        {
                            continue;
                        }

                        if (kv.Key == QuoteInterfaceType.ETF)
                        {
                            // ETF requests carry one more index after all requested ones; the
                            // response parser reads the last value column of an ETF response as
                            // this extra value and passes it to GetValue.
                            indices.Add("7026");
                        }
                        // Codes and indices are pipe-joined, e.g. two codes give
                        // "600000.SH|000001.SZ" and two indices give "8044|8002".
                        var strCodes = string.Join("|", codes.ToArray());
                        var strIndices = string.Join("|", indices.ToArray());
                        dict.Add("code", strCodes);
                        dict.Add("index", strIndices);
                        LogHelper.InfoDebug($"请求的代码数量:{codes.Count},{strCodes}");
                        LogHelper.InfoDebug($"请求的指标:{strIndices}");

                        // An interface is reached only through CategoryUrlDict, the same source
                        // GetDataServer used to create this server.
                        DataServer dataServer = _quoteServerDict[kv.Key];
                        LogHelper.InfoDebug("请求URL," + dataServer.Url);

                        sw.Stop();
                        LogHelper.InfoDebug("构造请求命令耗时," + sw.ElapsedMilliseconds);
                        // Connect sends the code and index pairs by POST; the answer comes back
                        // through _ADataServer_HttpRequestDataReceived, which sets the event
                        // waited on below.
                        dataServer.Connect(dict, HttpRequestMethod.POST);
                        // Waits for the response handler (or a login) to set the event, at most as long as the
                        // request itself may take: the polling thread shares the event (its Reset or offline wait
                        // can take the signal), and an endless wait here would keep the lock for the process.
                        _auotReset.WaitOne(15000);
                    }
                }

                mulitReqDict.Clear();

            }
            catch (Exception exc)
            {
                // Any failure, such as a category code that does not parse, is logged and ends
                // handling of this reply.
                LogHelper.Error(exc.ToString());
            }
        }

        /// <summary>
        /// Returns null for interface types without settings; otherwise a server whose Id is the
        /// interface's enum value, which the response handler casts back.
        /// </summary>
        private static DataServer GetDataServer(QuoteInterfaceType quoteInterface)
        {
            CategoryUrlInfo info;
            if (!CategoryUrlDict.TryGetValue(quoteInterface, out info))
            {
                return null;
            }
            return new DataServer(info.Url, (int)quoteInterface);
        }

        /// <summary>
        /// Counts terminations, which stops later starts from subscribing the lookup handler, wakes
        /// or restarts the polling thread, removes the login handler and drops Excel's callback so
        /// later responses send no UpdateNotify.
        /// </summary>
        public void ServerTerminate()
        {
            try
            {
                _serverTerminateCount++;

                if (_requestThread == null || _requestThread.ThreadState == System.Threading.ThreadState.Stopped)
                {
                    _requestThread = new Thread(ExecuteRequestQuote);
                    _requestThread.Start();
                }
                else if (_requestThread != null && _requestThread.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
                {
                    _auotReset.Set();
                }
                UserManager.UserLoggedIn -= UserManager_UserLoggedIn;

                LogHelper.Info("ServerTerminate线程：" + Thread.CurrentThread.ManagedThreadId);
                _rtdUpdateEvent = null;
            }
            catch (Exception ex)
            {
                LogHelper.Error("行情RTD服务器结束异常", ex);
            }
        }

        /// <summary>
        /// 返回GetSecuCode带市场代码代码证券代码
        /// </summary>
        /// <param name="code">只有数字代码</param>
        /// <returns>GetSecuCode带市场代码代码证券代码</returns>
        private static string GetSecuCode(string code)
        {
            // Null or empty input returns an empty string, which ConnectData treats as no request.
            if (string.IsNullOrEmpty(code))
            {
                return string.Empty;
            }
            //带有市场代码不必再添加
            string[] parts = code.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            // A code with exactly two dot-separated parts only has its suffix upper-cased, e.g.
            // "600000.sh" becomes "600000.SH"; empty parts are dropped first, so ".SH" counts as
            // one part.
            if (parts.Length == 2)
            {
                parts[1] = parts[1].ToUpper();
                code = string.Join(".", parts);
                return code;
            }

            // Otherwise the market is added by length and first digit: "00700" gives "00700.HK",
            // "600000" gives "600000.SH", "000001" gives "000001.SZ"; other six-digit codes and
            // other lengths stay unchanged.
            switch (code.Length)
            {
                case 5:
                    return code + ".HK";//港股代码为5位，本身带有市场代码可从证券列表选取
                case 6:
                    if (code.StartsWith("6") || code.StartsWith("9"))
                    {
                        return code + ".SH";
                    }
                    else if (code.StartsWith("0") || code.StartsWith("3") || code.StartsWith("2"))
                    {
                        return code + ".SZ";
                    }
                    return code;
                default:
                    return code;
            }
        }

        /// <summary>
        /// 返回RTD服务器实时行情索引
        /// </summary>
        /// <param name="quoteIndex">指标名称</param>
        /// <returns>RTD服务器实时行情索引</returns>
        private static QuoteIndexType GetQuoteIndex(string quoteIndex)
        {
            // Enum.Parse takes a member name or a numeric string, e.g. "8044" gives the value
            // 8044; any failure is logged and the enum's default value is returned.
            QuoteIndexType index = default(QuoteIndexType);
            try
            {
                index = (QuoteIndexType)Enum.Parse(typeof(QuoteIndexType), quoteIndex);
            }
            catch (Exception exc)
            {
                LogHelper.Error("实时行情转换客户端字段名出错:", exc);
            }
            return index;
        }


        /// <summary>
        /// 将请求信息加入请求队列
        /// </summary>
        /// <param name="topicID">在选项板中显示的唯一标识符</param>
        /// <param name="secuCode">证券代码</param>
        /// <param name="quoteIndex">行情指标</param>
        private void QueueRequest(int topicID, string secuCode, QuoteIndexType quoteIndex)
        {
            try
            {
                // A topic already listed is not queued twice, which keeps one RTDRequest per topic
                // ID for DisconnectData.
                if (requestTopicIDList.Contains(topicID))
                {
                    return;
                }

                requestTopicIDList.Add(topicID);

                RTDRequest req = new RTDRequest(topicID, secuCode, quoteIndex);
                lock (_requestList)
                {
                    _requestList.Add(req);
                }
            }
            catch (Exception exc)
            {
                LogHelper.Error("RTD服务器异常," + exc);
            }
        }

        /// <summary>
        /// Shared by all data servers. A failed or null packet only sets the event, releasing the
        /// lookup handler's wait, and leaves earlier results in place.
        /// </summary>
        private static void _ADataServer_HttpRequestDataReceived(HttpRequestDataPacket obj)
        {
            if (obj == null || !obj.Success)
            {
                _auotReset.Set();
                return;
            }

            QuoteInterfaceType interfaceType = (QuoteInterfaceType)obj.Id;
            // The interface's whole result list is replaced, so a topic missing from the latest
            // response drops out of the next RefreshData.
            _receivedDict[interfaceType] = GetReceivedQuoteDataListEx(obj);
            // Set before the Excel notification is posted, so the lookup handler can send the next
            // interface's request at once.
            _auotReset.Set();
            // UpdateNotify goes through ExcelGlobal.PostActionBackToExcel; Excel answers it by
            // calling RefreshData to pull the values.
            ExcelGlobal.PostActionBackToExcel(new MethodInvoker(() =>
            {
                if (_rtdUpdateEvent != null)
                {
                    _rtdUpdateEvent.UpdateNotify();
                }
            }));
        }

        /// <summary>
        /// Turns a JSON response into the matched requests with their values filled in: each
        /// response row is matched to queued requests by code, and each request to a column by its
        /// index. Any exception is logged and the requests matched so far are returned.
        /// </summary>
        private static List<RTDRequest> GetReceivedQuoteDataListEx(HttpRequestDataPacket dataPacket)
        {
            List<RTDRequest> ret = new List<RTDRequest>();

            try
            {
                ResponseInfo resp = JSONHelper.DeserializeObject<ResponseInfo>(dataPacket.Data);

                if (resp == null || !resp.IsResult)
                {
                    return ret;
                }

                // A response with Total 0 or no index array yields an empty list, which still
                // replaces the interface's previous results.
                if (resp.Result.Total == 0)
                {
                    return ret;
                }

                ResultInfo res = resp.Result;

                short[] respIndices = res.Index;
                if (respIndices == null || respIndices.Length == 0)
                {
                    return ret;
                }

                List<StockIndexValue> listStkIndexes = res.List;
                for (int i = 0; i < listStkIndexes.Count; ++i)
                {
                    var item = res.List[i];
                    QuoteInterfaceType interfaceType = (QuoteInterfaceType)dataPacket.Id;
                    List<RTDRequest> reqLists;
                    lock (_requestList)
                    {
                        // For futures and Hong Kong only the part before the dot is compared, e.g.
                        // request "00700.HK" matches row code "00700"; other interfaces compare
                        // the full code.
                        reqLists = _requestList.FindAll(req =>
                        {
                            //股指期货需要去掉后面的月份编码才能与返回的数据匹配
                            if (interfaceType == QuoteInterfaceType.期货 || interfaceType == QuoteInterfaceType.港股)
                            {
                                int dotIndex = req.SecuCode.IndexOf('.');
                                if (dotIndex >= 0)
                                {
                                    return req.SecuCode.Substring(0, dotIndex).Equals(item.Code);
                                }
                            }

                            return req.SecuCode.Equals(item.Code);
                        });
                    }

                    if (reqLists == null || reqLists.Count == 0)
                    {
                        continue;
                    }

                    // Columns of item.Value follow res.Index; for ETF the last column is excluded
                    // from matching and kept as rateValue.
                    int c = respIndices.Length;

                    //ETF请求的额外字段：净值涨跌额和净值涨跌幅
                    object rateValue = null;
                    if (interfaceType == QuoteInterfaceType.ETF)
                    {
                        c -= 1;
                        rateValue = item.Value[c];
                    }

                    foreach (var req in reqLists)
                    {
                        string indexText = ((int)req.Index).ToString();
                        // The request's index is cut to four digits to match the response indices,
                        // e.g. 804400 matches column 8044; a request whose index has no column
                        // gets no value and is not returned.
                        var idx = short.Parse(indexText.Length > 4 ? indexText.Substring(0, 4) : indexText);
                        for (int j = 0; j < c; ++j)
                        {
                            if (idx == respIndices[j])
                            {
                                // Index 8103 with a non-null value is formatted as a time instead
                                // of going through GetValue.
                                if ((int)req.Index == 8103 && item.Value[j] != null)
                                {
                                    req.Value = GetDateTimeValue(item.Value[j].ToString());
                                    ret.Add(req);
                                    break;
                                }

                                req.Value = GetValue(interfaceType, req, item.Value[j], rateValue);
                                ret.Add(req);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LogHelper.Error("RTD服务器数据解析异常," + exc);
            }
            return ret;
        }


        /// <summary>
        /// Subtracts the second value from the first as doubles, e.g. ("2.50", "0.10") gives about
        /// 2.4. A null or "0" first value returns the integer 0; an unparseable part counts as 0,
        /// and a null second value subtracts nothing.
        /// </summary>
        private static object Decrease(object one, object two)
        {
            double first = 0;
            double second = 0;

            if (one == null || one.ToString().Equals("0"))
            {
                return 0;
            }

            double.TryParse(one.ToString(), out first);

            if (two == null)
            {
                second = 0;
            }
            else
            {
                double.TryParse(two.ToString(), out second);
            }
            return first - second;
        }

        /// <summary>
        /// Same rules as Decrease but adds, e.g. ("2.40", "0.10") gives about 2.5.
        /// </summary>
        private static object Increase(object one, object two)
        {
            double first = 0;
            double second = 0;

            if (one == null || one.ToString().Equals("0"))
            {
                return 0;
            }

            double.TryParse(one.ToString(), out first);
            if (two == null)
            {
                second = 0;
            }
            else
            {
                double.TryParse(two.ToString(), out second);
            }
            return first + second;
        }

        /// <summary>
        /// Adjusts raw values by interface: ETF requests of category 10 with one of the five-digit
        /// indices below subtract rateValue, other ETF requests with the six-digit indices add it,
        /// and fund index 8005 is divided by 100. Everything else is returned unchanged.
        /// </summary>
        private static object GetValue(QuoteInterfaceType interfaceType, RTDRequest req, object v, object rateValue)
        {
            object val = null;
            if (interfaceType == QuoteInterfaceType.ETF)
            {
                // CategoryCode comes from the lookup reply; the five-digit and six-digit index
                // forms both read the same four-digit response column.
                if (req.CategoryCode == 10)
                {
                    if ((int)req.Index == 80440 ||
                    (int)req.Index == 80420 ||
                    (int)req.Index == 80020 ||
                    (int)req.Index == 80280 ||
                    (int)req.Index == 80400)
                    {
                        val = Decrease(v, rateValue);
                    }
                    else
                    {
                        val = v;
                    }
                }
                else
                {
                    if ((int)req.Index == 804400 ||
                    (int)req.Index == 804200 ||
                    (int)req.Index == 800200 ||
                    (int)req.Index == 802800 ||
                    (int)req.Index == 804000)
                    {
                        val = Increase(v, rateValue);
                    }
                    else
                    {
                        val = v;
                    }
                }
            }
            else if (interfaceType == QuoteInterfaceType.基金)
            {
                if ((int)req.Index == 8005)
                {
                    // Non-zero fund values are scaled, e.g. "150" gives 1.5; null or "0" is passed
                    // through as is.
                    if (v != null && !v.ToString().Equals("0"))
                    {
                        double d = 0;
                        double.TryParse(v.ToString(), out d);
                        val = d / 100;
                    }
                    else
                    {
                        val = v;
                    }
                }
                else
                {
                    val = v;
                }
            }
            else
            {
                val = v;
            }
            return val;
        }

        /// <summary>
        /// Wakes any thread waiting on the shared event once the user logs in.
        /// </summary>
        private static void UserManager_UserLoggedIn(object sender, EventArgs e)
        {
            _auotReset.Set();
        }


        /// <summary>
        /// True when the group for the interface has at least one request; the key must exist in
        /// the dictionary passed in, or indexing throws.
        /// </summary>
        private static bool ExistQuoteRTDRequest(QuoteInterfaceType interfaceType, Dictionary<QuoteInterfaceType, List<RTDRequest>> dict)
        {
            var items = dict[interfaceType];
            if (items.Count == 0)
            {
                return false;
            }

            var cnt = items.Count;
            return cnt > 0;
        }

        /// <summary>
        /// 处理服务器返回时间格式
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private static object GetDateTimeValue(string time)
        {
            try
            {
                // Six digits become "hh:mm:ss", e.g. "145959" gives "14:59:59"; five digits get a
                // leading zero, e.g. "93000" gives "09:30:00"; any other length is returned
                // unchanged.
                if (time.Length == 6)
                {

                    return $"{time.Substring(0, 2)}:{time.Substring(2, 2)}:{time.Substring(4, 2)}";
                }
                else if (time.Length == 5)
                {
                    return $"0{time.Substring(0, 1)}:{time.Substring(1, 2)}:{time.Substring(3, 2)}";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            return time;
        }

        /// <summary>
        /// Polling loop that runs for the life of the process: each pass waits for a logged-in
        /// user, snapshots the distinct codes and asks the lookup service about them, which drives
        /// SecuAsstService_SearchMultiSecuInfosReceive. Exceptions are logged and the loop goes on.
        /// </summary>
        private static void ExecuteRequestQuote()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(500);

                    // A user who is not logged in (and was not refused) is logged on first, so
                    // polling can move to online mode.
                    if (UserManager.UserState == LoginStatues.NotLogined &&
                        UserManager.UserState != LoginStatues.RefusedLogin)
                    {
                        UserManager.LoginOn();
                    }

                    LogHelper.Info("Begin to Request Quote");

                    // While not logged in the thread blocks with no timeout until something sets
                    // the event, such as a login, a response, ServerStart or ServerTerminate.
                    if (UserManager.UserState != LoginStatues.AlreadyLogined)
                    {
                        _auotReset.WaitOne();
                    }

                    // Clears a signal left from an earlier Set so it does not release a later wait
                    // at once.
                    _auotReset.Reset();

                    List<string> codes = new List<string>();
                    // Taking _queryObj first makes the snapshot wait while the lookup handler is
                    // sending or awaiting a request.
                    lock (_queryObj)
                    lock (_requestList)
                    {
                        string lastCode = string.Empty;
                        for (int i = 0; i < _requestList.Count; i++)
                        {
                            lastCode = _requestList[i].SecuCode;

                            if (!codes.Contains(lastCode))
                            {
                                codes.Add(lastCode);
                            }

                        }
                    }

                    if (codes.Count == 0)
                    {
                        // The cycle lasts about RTDInterval seconds: e.g. RTDInterval 3 gives 3000
                        // - 500 = 2500 ms here plus the 500 ms sleep at the loop start.
                        Thread.Sleep(ExcelGlobal.ExcelSettings.RTDInterval * 1000 - 1000 / 2);
                        LogHelper.Info("End Request Quote");
                        continue;
                    }

                    int requestID = ClientCallBack.GetInstance().RequestID;
                    // Codes are comma-joined for the lookup; its reply arrives through the
                    // SearchMultiSecuInfosReceive event handled above.
                    ClientCallBack.GetInstance().SecuAsstService.SearchMulitSecuInfos(requestID, string.Join(",", codes.ToArray()));
                    Thread.Sleep(ExcelGlobal.ExcelSettings.RTDInterval * 1000 - 1000 / 2);
                    LogHelper.Info("End Request Quote");
                }
                catch (Exception ex)
                {
                    LogHelper.Error(ex.ToString());
                }
            }
        }
    }

}
