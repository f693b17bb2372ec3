/*
 * Serves real-time quotes to Excel cells through the COM RTD interface. On Excel's thread,
 * ConnectData registers each topic (a security code plus an indicator) in a shared request list. A
 * polling thread started by ServerStart regularly sends the list's distinct codes to a
 * security-lookup service. The lookup reply gives each request a category code, groups requests
 * under the quote interface whose category list holds that code, and posts one HTTP request per
 * interface, waiting on a shared AutoResetEvent until the response handler signals. The handler
 * parses each reply into a per-interface result list and asks Excel to call RefreshData, which
 * hands back topic IDs with their values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Office.Interop.Excel;
using LanraVel;
using IxtaLio.DataCore;
using IxtaLio.Entity;
using DraviNix;
using GalraNix;
using GalraNix.Const;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Helper;
using GalraNix.Manager;
using CyriTo.Constants;
using CyriTo.DraviNix;
using CyriTo.DraviNix.Event;

namespace IxtaLio
{
    /// <summary>
    /// Excel实时行情
    /// </summary>
    [ComVisible(true), Guid("EBD9B4A9-3E17-45F0-A1C9-E134043923D3"),
    ProgId("EM.RTQ"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class EmQuotRtd : IRtdServer
    {

		#region 常量变量

        /// <summary>
        /// 各行情接口支持的指标
        /// </summary>
        private static Dictionary<QuoteInterfaceType, List<int>> _quoteInterfaceDict;
        /// <summary>
        /// 通知Excel客户端刷新的回调
        /// </summary>
        private static IRTDUpdateEvent _rtdUpdateEvent;
        /// <summary>
        /// 已订阅的主题ID
        /// </summary>
        private List<int> requestTopicIDList;
        /// <summary>
        /// 负责请求、通知的线程
        /// </summary>
        private static Thread _requestThread;
        /// <summary>
        /// 锁
        /// </summary>
        private static readonly object _queryObj = new object();
        /// <summary>
        /// 请求队列 (Excel's thread adds and removes topics while the polling, lookup and response threads read it:
        /// each takes the list's own lock, which is never held across a wait)
        /// </summary>
        private static List<RTDRequest> _requestList = new List<RTDRequest>();
        /// <summary>
        /// 行情返回队列
        /// </summary>
        private static Dictionary<QuoteInterfaceType, List<RTDRequest>> _receivedDict =
            new Dictionary<QuoteInterfaceType, List<RTDRequest>>();
        /// <summary>
        /// 行情服务器Dict
        /// </summary>
        private static Dictionary<QuoteInterfaceType, DataServer> _quoteServerDict =
            new Dictionary<QuoteInterfaceType, DataServer>();
        /// <summary>
        /// Lazily filled cache behind CategoryUrlDict, mapping each quote interface to its URL and
        /// the category codes it serves.
        /// </summary>
        private static Dictionary<QuoteInterfaceType, CategoryUrlInfo> _categoryUrlDict;

        /// <summary>
        /// Counts ServerTerminate calls; ServerStart subscribes to the security-lookup reply only
        /// while this is still 0, so that handler is attached once, before the first termination.
        /// </summary>
        private static int _serverTerminateCount = 0;

        /// <summary>
        /// Shared handshake: the response handler sets it to release the lookup handler waiting
        /// after each HTTP post, and login, ServerStart and ServerTerminate set it to wake a
        /// polling thread that is waiting for login.
        /// </summary>
        private static AutoResetEvent _auotReset = new AutoResetEvent(false);

        #endregion

        #region 属性

        /// <summary>
        /// On first use, loads the interface-to-URL table from the HTTP quote settings JSON under
        /// the application directory, or builds a default table when the file is absent; the result
        /// is cached for later calls.
        /// </summary>
        public static Dictionary<QuoteInterfaceType, CategoryUrlInfo> CategoryUrlDict
        {
            get
            {
                if (_categoryUrlDict != null) return _categoryUrlDict;
                try
                {
                    var settingFile = System.IO.Path.Combine(AppGlobal.App.AppDir, ConstPath.HttpQuoteSettingsPath);
                    if (System.IO.File.Exists(settingFile))
                    {
                        using (var sr = new System.IO.StreamReader(settingFile))
                        {
                            var settingCode = sr.ReadToEnd();
                            _categoryUrlDict = JSONHelper.DeserializeObject<Dictionary<QuoteInterfaceType, CategoryUrlInfo>>(settingCode);
                        }
                    }
                    else
                    {
                        _categoryUrlDict = new Dictionary<QuoteInterfaceType, CategoryUrlInfo>();
                        List<int> levelACategory = new List<int>(6)
                        {
                            1,2,3,4,5,6
                        };
                        // Only AGlobal gets an entry by default, so GetDataServer returns null for
                        // every other interface, and securities whose category is outside 1 to 6
                        // are routed to no interface.
                        _categoryUrlDict[QuoteInterfaceType.AGlobal] =
                            new CategoryUrlInfo("沪深股票",
                                "http://203.0.113.9/quote/customStockIndex", levelACategory);
                    }
                }
                catch (Exception e)
                {
                    LogHelper.Error("获取HTTP行情接口配置异常！" + e);
                }

                // May be null when reading or parsing failed; the cache then stays unset, so the
                // next access tries the load again.
                return _categoryUrlDict;
            }
        }
    #endregion

		/// <summary>
        /// 新建行情订阅,提交认证、连接行情、发送请求指令
        /// </summary>
        /// <param name="TopicID">主题ID，可以唯一标识一个数据订阅，相同主题请求数据重用已连接成功的主题，不连接新的服务器</param>
        /// <param name="Strings">订阅数据参数字符串数组</param>
        /// <param name="GetNewValues">值有变化则通知客户端刷新数据</param>
        /// <returns>该主题的数据初始值(未取回数据前，先返回给客户端的临时数据)</returns>
		#region 接口方法
		
        public object ConnectData(int TopicID, ref Array Strings, ref bool GetNewValues)
        {
            // A topic that is already registered returns an empty string and is not queued again.
            if (requestTopicIDList.Contains(TopicID))
                return string.Empty;
            GetNewValues = true;
            // Strings must hold the security code first and the indicator name second; the code is
            // normalized, e.g. "600000" becomes "600000.SH".
            var secuCode = GetSecuCode(Strings.GetValue(0).ToString().Trim());
            var quoteIndex = Strings.GetValue(1).ToString();

            // Blank input still returns the placeholder but registers nothing, so the cell keeps
            // showing "0.0000".
            if (string.IsNullOrEmpty(secuCode) || string.IsNullOrEmpty(quoteIndex))
                return "0.0000";
            // An unknown indicator name falls back to A代码 inside GetQuoteIndex instead of failing.
            var quoteIndexType = GetQuoteIndex(quoteIndex);

            QueueRequest(TopicID, secuCode, quoteIndexType);
            return "0.0000";
        }

        /// <summary>
        /// 取消行情订阅
        /// </summary>
        /// <param name="TopicID">主题ID</param>
        public void DisconnectData(int TopicID)
        {
            try
            {
                // Removing the topic from both lists stops it from being polled and matched; only
                // the first request with this topic is removed, which is enough because
                // QueueRequest adds at most one per topic.
                lock (requestTopicIDList)
                {
                    requestTopicIDList.Remove(TopicID);
                }
                lock (_requestList)
                {
                    int count = _requestList.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (_requestList[i].TopicID == TopicID)
                        {
                            // Breaking right after RemoveAt keeps the loop from reading past the
                            // shortened list with the count taken before removal.
                            _requestList.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Error("删除TOPIC异常," + e);
            }
        }

        /// <summary>
        /// 心跳包
        /// </summary>
        /// <returns>对COM组件，是否继续服务标志，如果返回0表明服务器应该关闭，不再为COM组件提供服务</returns>
        public int Heartbeat()
        {
            // Always 1, so Excel keeps the server running.
            return 1;
        }

        /// <summary>
        /// 更新已改变的值
        /// </summary>
        /// <param name="TopicCount">快照版本Id</param>
        /// <returns>快照中变化的主题值数组</returns>
        public Array RefreshData(ref int TopicCount)
        {
            try
            {
                // A first pass counts results to size the array: row 0 holds topic IDs and row 1
                // their values, column by column. For example, 3 AGlobal and 2 HKGlobal results
                // give a 2×5 array.
                Dictionary<QuoteInterfaceType, int> receivedCount = new Dictionary<QuoteInterfaceType, int>();
                int recordCount = 0;
                // Entries are not cleared after being read, so each refresh returns every
                // interface's last batch again until a newer response replaces it.
                foreach (var kv in _receivedDict)
                {
                    if (kv.Value == null || kv.Value.Count == 0) continue;
                    receivedCount[kv.Key] = kv.Value.Count;
                    recordCount += kv.Value.Count;
                }
                object[,] ret = new object[2, recordCount];
                int index = 0;
                foreach (var kv in _receivedDict)
                {
                    if (kv.Value == null || kv.Value.Count == 0) continue;
                    // Uses the count from the first pass, so the column index stays within the
                    // array sized then.
                    int count = receivedCount[kv.Key];
                    for (int i = 0; i < count; i++)
                    {
                        ret[0, index] = kv.Value[i].TopicID;
                        ret[1, index] = kv.Value[i].Value;
                        index++;
                    }
                }
                receivedCount.Clear();
                // TopicCount tells Excel how many columns of the returned array to read.
                TopicCount = recordCount;
                return ret;
            }
            catch (Exception ee)
            {
                LogHelper.Error("数据刷新异常," + ee);
            }
            // Reached only after a failure was logged; Excel then gets null.
            return null;
        }

        /// <summary>
        /// 启动行情服务器
        /// </summary>
        /// <param name="CallbackObject">可以增加,请求成功通知Excel客户端进行刷新</param>
        /// <returns>是否成功</returns>
        public int ServerStart(IRTDUpdateEvent CallbackObject)
        {
            // Kept static so the static HTTP response handler can reach it.
            _rtdUpdateEvent = CallbackObject;
            // Starts the polling thread if there is none or the last one has ended; if it is
            // blocked or sleeping, setting the event releases its next or current WaitOne.
            if ((_requestThread == null) || _requestThread.ThreadState == System.Threading.ThreadState.Stopped)
            {
                _requestThread = new Thread(ExecuteRequestQuote);
                _requestThread.Start();
            }
            else if (_requestThread != null && _requestThread.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
            {
                _auotReset.Set();
            }
            // Indicator codes accepted by each non-A interface; for interfaces other than AGlobal,
            // AAIndex and ValueScoreChart, the lookup handler drops requested indicators that are
            // not listed here.
            if (_quoteInterfaceDict == null)
            {
                _quoteInterfaceDict = new Dictionary<QuoteInterfaceType, List<int>>();
                _quoteInterfaceDict[QuoteInterfaceType.HKGlobal] = new List<int>();
                _quoteInterfaceDict[QuoteInterfaceType.HKGlobal]
                    .AddRange(new[] { 8044, 8042, 8028, 8040, 8002, 8024, 8006, 8004, 8005,
                        8060, 8008, 8011, 8012, 8013, 8028, 8031, 8032, 8033, 8034,
                        8063, 8071, 8072, 8073, 8074, 8064, 8091, 8092, 8093, 8094,
                        8103});
                _quoteInterfaceDict[QuoteInterfaceType.HGTPlus] = new List<int>();
                _quoteInterfaceDict[QuoteInterfaceType.HGTPlus]
                    .AddRange(new[] { 8044, 8042, 8028, 8040, 8002, 8060, 8005, 8004, 8024, 8006,
                        8063, 8008, 8064,8020});
                _quoteInterfaceDict[QuoteInterfaceType.HKWarrant] = new List<int>();
                _quoteInterfaceDict[QuoteInterfaceType.HKWarrant]
                    .AddRange(new[] { 8044, 8042, 8028, 8040, 8002, 8060, 8005, 8004, 8024, 8006,
                         8103
                    });

                _quoteInterfaceDict[QuoteInterfaceType.AsTipTop] = new List<int>();
                _quoteInterfaceDict[QuoteInterfaceType.AsTipTop]
                    .AddRange(new[] { 8044, 8042, 8028, 8040, 8002, 8005, 8004, 8024, 8006,8103,
                                    8060,8063,8008,8064,8020});

                _quoteInterfaceDict[QuoteInterfaceType.ASZAIndex] = new List<int>();
                _quoteInterfaceDict[QuoteInterfaceType.ASZAIndex]
                    .AddRange(new[] { 8044, 8042, 8028, 8040, 8002, 8060, 8005, 8004, 8024, 8006,
                         8103,
                    });
            }

            // Servers are built only once. An interface without an entry in CategoryUrlDict gets
            // no server and is never requested.
            if (_quoteServerDict.Count == 0)
            {
                _quoteServerDict[QuoteInterfaceType.ASZAIndex] = GetDataServer(QuoteInterfaceType.ASZAIndex);
                _quoteServerDict[QuoteInterfaceType.AAIndex] = GetDataServer(QuoteInterfaceType.AAIndex);
                _quoteServerDict[QuoteInterfaceType.AGlobal] = GetDataServer(QuoteInterfaceType.AGlobal);
                _quoteServerDict[QuoteInterfaceType.AsTipTop] = GetDataServer(QuoteInterfaceType.AsTipTop);
                _quoteServerDict[QuoteInterfaceType.ValueScoreChart] = GetDataServer(QuoteInterfaceType.ValueScoreChart);
                _quoteServerDict[QuoteInterfaceType.HKGlobal] = GetDataServer(QuoteInterfaceType.HKGlobal);
                _quoteServerDict[QuoteInterfaceType.HKWarrant] = GetDataServer(QuoteInterfaceType.HKWarrant);
												_quoteServerDict[QuoteInterfaceType.HGTPlus] = GetDataServer(QuoteInterfaceType.HGTPlus);

                
                // Every non-null server reports to one shared static handler, which tells
                // interfaces apart by the packet Id set from the interface value in GetDataServer.
                foreach (var kv in _quoteServerDict)
                {
                    if (kv.Value == null) continue;
                    kv.Value.HttpRequestDataReceived += _ADataServer_HttpRequestDataReceived;
                }
            }

            // The topic list belongs to the instance and is created on the first start.
            if (requestTopicIDList == null)
                requestTopicIDList = new List<int>();
            // Subscribes only before the first ServerTerminate; later starts rely on the existing
            // subscription.
            if (_serverTerminateCount == 0)
            {
                //股票订阅通知
                ClientCallBack.GetInstance().SecuAsstService.SearchMultiSecuInfosReceive += SecuAsstService_SearchMultiSecuInfosReceive;
            }
            // Each start adds one login handler and each ServerTerminate removes one.
            UserManager.UserLoggedIn += UserManager_UserLoggedIn;

            LogHelper.Info("ServerStart ended");

            return 1;
        }

        /// <summary>
        /// Handles the lookup reply for the codes the polling thread sent: it assigns each matching
        /// request its category, routes the requests to an interface, then posts each interface's
        /// request in turn, waiting for every response before moving on.
        /// </summary>
        private void SecuAsstService_SearchMultiSecuInfosReceive(SearchSecuInfosFromSecuCodeEventArgs args)
        {
            try
            {
                if (args.LstSecurityInfos == null || args.LstSecurityInfos.Count == 0) return;
                // Buckets are preset for the same eight interfaces that get servers in
                // ServerStart.
                Dictionary<QuoteInterfaceType, List<RTDRequest>> dict = new Dictionary<QuoteInterfaceType, List<RTDRequest>>();
                
                dict[QuoteInterfaceType.ASZAIndex] = new List<RTDRequest>();
                dict[QuoteInterfaceType.AAIndex] = new List<RTDRequest>();
                dict[QuoteInterfaceType.AGlobal] = new List<RTDRequest>();
                dict[QuoteInterfaceType.AsTipTop] = new List<RTDRequest>();
                dict[QuoteInterfaceType.ValueScoreChart] = new List<RTDRequest>();
                dict[QuoteInterfaceType.HKGlobal] = new List<RTDRequest>();
                dict[QuoteInterfaceType.HKWarrant] = new List<RTDRequest>();
								dict[QuoteInterfaceType.HGTPlus] = new List<RTDRequest>();

                var list = args.LstSecurityInfos;
                foreach (var security in list)
                {
                    if (security == null || security.EmCode == null) continue;
                    List<RTDRequest> descReqList;
                    lock (_requestList)
                    {
                        // Matches the exact full code, so a request stored as "600000.SH" matches
                        // only an EmCode in that same form.
                        descReqList = _requestList.FindAll(r => r != null && r.SecuCode != null && r.SecuCode.Equals(security.EmCode));
                    }
                    if (descReqList == null || descReqList.Count == 0) continue;
                    // StrTypeCode must be numeric; otherwise int.Parse throws, and the catch below
                    // ends the whole pass.
                    int cateCode = int.Parse(security.StrTypeCode);
                    foreach (var req in descReqList)
                    {
                        req.CategoryCode = cateCode;
                    }
                    // Requests go to the first interface, in dictionary order, whose category list
                    // contains the code; a code found in no list leaves its requests unrouted.
                    foreach (var kv in CategoryUrlDict)
                    {
                        if (kv.Value.CategoryCodeList.Contains(cateCode))
                        {
                            dict[kv.Key].AddRange(descReqList);
                            break;
                        }
                    }
                }
                //把当前订阅分类放置到server中
                foreach (var kv in dict)
                {
                    // Holding _queryObj through the post and WaitOne keeps the polling thread from
                    // starting a new pass while a response is pending.
                    lock (_queryObj)
                    {
                        Stopwatch sw = new Stopwatch();
                        sw.Start();
                        if (!ExistQuoteRTDRequest(kv.Key, dict)) continue;
                        Dictionary<string, string> param = new Dictionary<string, string>();
                        List<string> lstSecucode = new List<string>();
                        List<string> lstIndex = new List<string>();
                        var itemCount = kv.Value.Count;
                        for (var i = 0; i < itemCount; i++)
                        {
                            RTDRequest req = null;

                            // Reads the bucket by index with a bounds check and skips null
                            // entries.
                            if (kv.Value.Count > i) req = kv.Value[i];
                            if (req == null) continue;
                            if (!lstSecucode.Contains(req.SecuCode))
                            {
                                lstSecucode.Add(req.SecuCode);
                            }
                            // For the three interfaces below, indicators longer than four digits
                            // are cut to their first four, e.g. 80440 and 804400 both become
                            // "8044", and they are sent without checking _quoteInterfaceDict.
                            int reqIndex = (int)req.Index;
                            //行情指标
                            if (kv.Key == QuoteInterfaceType.AGlobal || kv.Key == QuoteInterfaceType.AAIndex
                                    || kv.Key == QuoteInterfaceType.ValueScoreChart)//港股的8010-》7010,8011-》7011,8012-》7012,8014-》7014
                            {
                                string sReq = reqIndex.ToString();
                                if (sReq.Length > 4)
                                {
                                    sReq = sReq.Substring(0, 4);
                                    reqIndex = int.Parse(sReq);
                                }
                                if (!lstIndex.Contains(sReq))
                                {
                                    lstIndex.Add(sReq);
                                }
                            }
                            else if (_quoteInterfaceDict.ContainsKey(kv.Key) && _quoteInterfaceDict[kv.Key].Contains(reqIndex))
                            {
                                string sReq = reqIndex.ToString();
                                if (!lstIndex.Contains(sReq))
                                {
                                    lstIndex.Add(sReq);
                                }
                            }
                        }
                        // Nothing to send for this interface, so it is skipped without posting or
                        // waiting.
                        if (lstSecucode.Count == 0 || lstIndex.Count == 0) continue;
                        // AAIndex always asks for 7026 as well; GetReceivedQuoteDataListEx reads
                        // it from the last column as the adjustment value passed to GetValue.
                        if (kv.Key == QuoteInterfaceType.AAIndex) lstIndex.Add("7026");
                        // Codes and indicators are each joined with "|" and posted as the code and
                        // index form fields.
                        var secuStr = string.Join("|", lstSecucode.ToArray());
                        var condStr = string.Join("|", lstIndex.ToArray());
                        param.Add("code", secuStr);
                        param.Add("index", condStr);
                        LogHelper.InfoDebug("请求的代码数量:" + lstSecucode.Count + "," + secuStr);
                        LogHelper.InfoDebug("请求的指标:" + condStr);
                        var dataServer = _quoteServerDict[kv.Key];
                        LogHelper.InfoDebug("请求URL," + dataServer.Url);
                        sw.Stop();
                        LogHelper.InfoDebug("构造请求命令耗时," + sw.ElapsedMilliseconds);
                        dataServer.Connect(param, HttpRequestMethod.POST);
                        // Waits, with no timeout, for the response handler's signal before the
                        // next interface is posted.
                        _auotReset.WaitOne();

                    }
                }
                dict.Clear();
            }
            catch (Exception e)
            {
                LogHelper.Error(e.ToString());
            }
        }

        /// <summary>
        /// 根据不同的行情接口，生成不同的ClientCallBack
        /// </summary>
        /// <returns></returns>
        private static DataServer GetDataServer(QuoteInterfaceType quoteInterface)
        {
            // Returns null when CategoryUrlDict has no entry; the server's Id is the interface
            // value, which lets the response handler recover the interface.
            CategoryUrlInfo info;
            if (!CategoryUrlDict.TryGetValue(quoteInterface, out info)) return null;
            return new DataServer(info.Url, (int)quoteInterface);
        }

        /// <summary>
        /// 终止行情服务器
        /// </summary>
        public void ServerTerminate()
        {
            try
            {
                // Once this is non-zero, later ServerStart calls do not subscribe to the lookup
                // reply again.
                _serverTerminateCount++;
                // Wakes or restarts the polling thread just as ServerStart does; the thread keeps
                // running after termination.
                if ((_requestThread == null) || (_requestThread.ThreadState == System.Threading.ThreadState.Stopped))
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
                // With the callback cleared, later responses still fill _receivedDict but skip
                // UpdateNotify.
                _rtdUpdateEvent = null;
            }
            catch (Exception e)
            {
                LogHelper.Error("行情RTD服务器结束异常", e);
            }
        }
		#endregion

        #region 实用方法

        /// <summary>
        /// 转换为证券代码格式
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private static string GetSecuCode(string code)
        {
            // An empty or null code becomes an empty string, which makes ConnectData register
            // nothing.
            if (string.IsNullOrEmpty(code)) return string.Empty;
            //代码中已经携带证券交易所后缀，则替换为大写
            var codes = code.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            // Split drops empty pieces, so "600000.sh" becomes "600000.SH", while ".sh" or
            // "600000." leave one piece and fall through to the length checks.
            if (codes.Length == 2)
            {
                codes[1] = codes[1].ToUpper();
                code = string.Join(".", codes);
                return code;
            }

            // Without a suffix, 5 characters is treated as a Hong Kong code ("00700" →
            // "00700.HK"); 6 characters starting with 6 or 9 get .SH, and starting with 0, 3 or 2
            // get .SZ ("000001" → "000001.SZ"); anything else is returned unchanged.
            switch (code.Length)
            {
                case 5://港股证券
                    code = code + ".HK";
                    return code;
                case 6://不带有证券交易所后缀
                    if (code.StartsWith("6") || code.StartsWith("9"))
                        return code + ".SH";
                    if (code.StartsWith("0") || code.StartsWith("3") || code.StartsWith("2")) return code + ".SZ";
                    return code;
            }
            return code;
        }

        /// <summary>
        /// EXCEL的字段名转换为客户端字段名
        /// </summary>
        /// <param name="quoteIndex"></param>
        /// <returns></returns>
        private static QuoteIndexType GetQuoteIndex(string quoteIndex)
        {
            // Enum.Parse accepts a member name or a numeric string; on failure the error is logged
            // and this default is returned.
            QuoteIndexType ret = QuoteIndexType.A代码;
            try
            {
                ret = (QuoteIndexType)Enum.Parse(typeof(QuoteIndexType), quoteIndex);
            }
            catch (Exception err)
            {
                LogHelper.Error("实时行情转换客户端字段名出错:", err);
            }

            return ret;
        }

        /// <summary>
        /// 排队请求，插入队列头
        /// </summary>
        /// <param name="topicID">主题</param>
        /// <param name="secuCode">标的</param>
        /// <param name="quoteIndex">指标</param>
        private void QueueRequest(int topicID, string secuCode, QuoteIndexType quoteIndex)
        {
            try
            {
                // Registers the topic once; repeated calls for the same topic add nothing.
                if (requestTopicIDList.Contains(topicID)) return;
                requestTopicIDList.Add(topicID);
                var req = new RTDRequest(topicID, secuCode, quoteIndex);
                lock (_requestList)
                {
                    _requestList.Add(req);
                }
            }
            catch (Exception e)
            {
                LogHelper.Error("RTD服务器异常," + e);
            }
        }

        /// <summary>
        /// 处理HTTP服务器返回数据
        /// </summary>
        /// <param name="obj"></param>
        private static void _ADataServer_HttpRequestDataReceived(HttpRequestDataPacket obj)
        {
            // A missing or failed packet still sets the event, so the lookup handler's WaitOne
            // returns and the next interface can be posted.
            if (obj == null || !obj.Success)
            {
                _auotReset.Set();
                return;
            }

            #region 处理Http发送来行情数据
            // The packet Id is the interface value given to the server in GetDataServer.
            QuoteInterfaceType iType = (QuoteInterfaceType)obj.Id;
            //计算返回的股票数据
            _receivedDict[iType] = GetReceivedQuoteDataListEx(obj);
            _auotReset.Set();

            // UpdateNotify is posted to Excel's thread, and Excel answers by calling RefreshData.
            ExcelGlobal.PostActionBackToExcel(new System.Windows.Forms.MethodInvoker(() =>
            {
                if (_rtdUpdateEvent != null)
                    _rtdUpdateEvent.UpdateNotify();
            }));
            #endregion
        }

        /// <summary>
        /// 解析行情收到的数据
        /// </summary>
        /// <param name="dataPacket"></param>
        /// <returns></returns>
        private static List<RTDRequest> GetReceivedQuoteDataListEx(HttpRequestDataPacket dataPacket)
        {
            // Every early return yields this empty list.
            List<RTDRequest> receivedList = new List<RTDRequest>();
            try
            {
                var response = JSONHelper.DeserializeObject<ResponseInfo>(dataPacket.Data);
                if (response == null || !response.IsResult) return receivedList;
                if (response.Result.Total == 0) return receivedList;

                ResultInfo resultInfo = response.Result;
                var indexList = resultInfo.Index;

                if (indexList == null || indexList.Length == 0) return receivedList;
                var stkValueList = resultInfo.List;
                for (var i = 0; i < stkValueList.Count; i++)
                {
                    StockIndexValue item = resultInfo.List[i];
                    //与item.Code和item.Value对应的请求，可能一个代码为多个请求
                    List<RTDRequest> realtyRequestList;
                    lock (_requestList)
                    {
                        // For AsTipTop and ValueScoreChart, the stored code's suffix is cut before
                        // comparing, e.g. "600000.SH" compares as "600000"; other interfaces
                        // compare full codes.
                        realtyRequestList = _requestList.FindAll(req => (
                            dataPacket.Id == (int)QuoteInterfaceType.AsTipTop
                            || dataPacket.Id == (int)QuoteInterfaceType.ValueScoreChart
                            ) ?
                            (req.SecuCode.IndexOf('.') < 0 ? req.SecuCode
                                : req.SecuCode.Substring(0, req.SecuCode.IndexOf('.'))).Equals(item.Code)
                            : req.SecuCode.Equals(item.Code));
                    }

                    if (realtyRequestList == null || realtyRequestList.Count == 0) continue;
                    int length = indexList.Length;
                    object rateValue = null;
                    //特殊处理 港股细颗粒： 指标中没有成交额(接口中，7026表示成交额，所以拿7026和7002(成交量)相除计算真实价格)
                    //A级企标： 指标里面的涨跌幅是乘以100的,客户端设定的按比例返回数据，这里转换
                    QuoteInterfaceType interfaceType = (QuoteInterfaceType)dataPacket.Id;
                    // For AAIndex the last column holds the 7026 value appended to the request;
                    // shrinking length keeps that column from matching a topic and saves it as
                    // rateValue.
                    if (interfaceType == QuoteInterfaceType.AAIndex)
                    {
                        length --;
                        rateValue = item.Value[length];
                    }
                    foreach (var rq in realtyRequestList)
                    {
                        // Each request's indicator is cut to its first four digits to find its
                        // column, e.g. 80440 → 8044; an indicator with fewer than four digits
                        // makes Substring throw into the catch below.
                        var indexStr = ((int)rq.Index).ToString();
                        short reqIndex = short.Parse(indexStr.Substring(0, 4));
                        for (var j = 0; j < length; j++)
                        {
                            if (reqIndex != indexList[j]) continue;
                            // A non-null value for indicator 8103 is formatted as a time; a null
                            // 8103 value goes through GetValue instead.
                            if ((int)rq.Index == 8103 && item.Value[j] != null)
                            {
                                rq.Value = GetDateTimeValue(item.Value[j].ToString());
                                receivedList.Add(rq);
                            }
                            else
                            {
                                rq.Value = GetValue(interfaceType, rq,
                                    item.Value[j],rateValue);
                                receivedList.Add(rq);
                            }
                            // Only the first matching column is used for each request.
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Error("RTD服务器数据解析异常," + e);
            }
            return receivedList;
        }

        /// <summary>
        /// 支持10为数值的相减
        /// </summary>
        /// <param name="one"></param>
        /// <param name="two"></param>
        /// <returns></returns>
        private static object Decrease(object one, object two)
        {
            // Returns one minus two as a double, e.g. "12.5" and "0.3" give 12.2; a null or "0"
            // first value returns int 0, a null second value counts as 0, and text that does not
            // parse counts as 0.
            double value1 = 0;
            double value2 = 0;
            if (one == null || one.ToString().Equals("0")) return 0;
            double.TryParse(one.ToString(), out value1);
            if (two == null) value2 = 0;
            else double.TryParse(two.ToString(), out value2);
            return value1 - value2;
        }

        /// <summary>
        /// 支持10位数值的相加
        /// </summary>
        /// <param name="one"></param>
        /// <param name="two"></param>
        /// <returns></returns>
        private static object Increase(object one, object two)
        {
            // Returns one plus two as a double, e.g. "12.5" and "0.3" give 12.8; a null or "0"
            // first value returns int 0, a null second value counts as 0, and text that does not
            // parse counts as 0.
            double value1 = 0;
            double value2 = 0;
            if (one == null || one.ToString().Equals("0")) return 0;
            double.TryParse(one.ToString(), out value1);
            if (two == null) value2 = 0;
            else double.TryParse(two.ToString(), out value2);
            return value1 + value2;
        }

        /// <summary>
        /// 为Request中的Value赋值
        /// </summary>
        /// <param name="req"></param>
        /// <param name="v"></param>
        private static object GetValue(QuoteInterfaceType interfaceType, RTDRequest req, object v , object rateValue)
        {
            // AAIndex adjusts a few indicators by rateValue: for category 10 the five-digit codes
            // subtract it, and for other categories the six-digit codes add it; every other
            // indicator is returned unchanged.
            if (interfaceType == QuoteInterfaceType.AAIndex)//港股细颗粒数据特殊情况
            {
                if (req.CategoryCode == 10)//新增港股证券特殊处理
                {
                    if ((int)req.Index == 80440
                           || (int)req.Index == 80420
                           || (int)req.Index == 80020
                           || (int)req.Index == 80280
                           || (int)req.Index == 80400)
                        return Decrease(v, rateValue);
                    return v;
                }
                else
                {
                    if ((int)req.Index == 804400
                           || (int)req.Index == 804200
                           || (int)req.Index == 800200
                           || (int)req.Index == 802800
                           || (int)req.Index == 804000)
                        return Increase(v, rateValue);
                    return v;
                }
            }
            else if (interfaceType == QuoteInterfaceType.HKWarrant)//A级企标特殊处理
            {
                // HKWarrant indicator 8005 is divided by 100, e.g. 250 → 2.5; null or "0" is
                // passed through unchanged.
                if ((int)req.Index == 8005)
                {
                    if (v != null && !v.ToString().Equals("0"))
                    {
                        double value = 0;
                        double.TryParse(v.ToString(), out value);
                        return value/100;
                    }
                    return v;

                }
                return v;
            }
            else
            {
                return v;
            }
        }

        /// <summary>
        /// A completed login releases the polling thread if it is waiting for one.
        /// </summary>
        private static void UserManager_UserLoggedIn(object sender, EventArgs e)
        {
            _auotReset.Set();
        }

        /// <summary>
        /// 行情服务器是否需要发数据请求
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <param name="dict"></param>
        /// <returns></returns>
        private static bool ExistQuoteRTDRequest(QuoteInterfaceType interfaceType,
            Dictionary<QuoteInterfaceType,List<RTDRequest>> dict)
        {
            // The interface key must exist in dict, or the indexer throws.
            List<RTDRequest> reqList = dict[interfaceType];
            if (reqList.Count == 0) return false;
            int count = reqList.Count;
            return count > 0;
        }

        /// <summary>
        /// Turns hhmmss text into hh:mm:ss, e.g. "143005" → "14:30:05", and pads five digits, e.g.
        /// "93005" → "09:30:05"; any other length is returned as is.
        /// </summary>
        private static object GetDateTimeValue(string time)
        {
            try
            {
                if (time.Length == 6)
                    return string.Format("{0}:{1}:{2}", time.Substring(0, 2),
                        time.Substring(2, 2), time.Substring(4, 2));
                if (time.Length == 5)
                    return string.Format("0{0}:{1}:{2}",
                        time.Substring(0, 1), time.Substring(1, 2),
                        time.Substring(3, 2));
                return time;
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
            }
            return time;
        }

        #endregion

        #region 多线程执行的函数

        /// <summary>
        /// 简单排队处理类,
        /// </summary>
        private static void ExecuteRequestQuote()
        {
            // Runs forever on its own thread. Each pass waits 500 ms, starts a login if one is
            // pending, blocks until login when not logged in, sends the distinct codes for lookup,
            // then sleeps for the rest of the RTD interval.
            while (true)
            {
                try
                {
                    Thread.Sleep(500);
                    if (UserManager.UserState == LoginStatues.DolspLogging)
                    {
                        UserManager.LoginOn();
                    }

                    LogHelper.Info("Begin to Request Quote");
                    // When not logged in, waits for a Set from login, start, terminate or a
                    // response; Reset then clears any signal left over while the thread was
                    // sleeping.
                    if (UserManager.UserState != LoginStatues.LoggedIn)
                        _auotReset.WaitOne();
                    _auotReset.Reset();
                    List<string> lstCode = new List<string>();
                    // Taking _queryObj first waits out any interface post that is still waiting
                    // for its response.
                    lock (_queryObj)
                    lock (_requestList)
                    {
                        string excelCode;
                        for (int i = 0; i < _requestList.Count; i++)
                        {
                            excelCode = _requestList[i].SecuCode;
                            if (lstCode.Contains(excelCode))
                                continue;
                            lstCode.Add(excelCode);

                        }
                    }
                    if (lstCode.Count == 0)
                    {
                        // Sleeps for RTDInterval seconds minus the 500 ms at the top of the loop,
                        // e.g. an interval of 3 gives 2500 ms here.
                        Thread.Sleep(ExcelGlobal.ExcelSettings.RTDInterval * 1000 - 500);
                        LogHelper.Info("End Request Quote");
                        continue;
                    }
                    int iReq = ClientCallBack.GetInstance().RequestID;
                    // Codes are comma-joined; the reply arrives in
                    // SecuAsstService_SearchMultiSecuInfosReceive.
                    ClientCallBack.GetInstance().SecuAsstService.SearchMulitSecuInfos(iReq, string.Join(",", lstCode.ToArray()));

                    Thread.Sleep(ExcelGlobal.ExcelSettings.RTDInterval * 1000 - 500);
                    LogHelper.Info("End Request Quote");
                }
                catch (Exception e)
                {
                    LogHelper.Error(e.ToString());
                }
            }
        }
        #endregion
        
    }
    
}
