/*
 * Serves keyboard-assistant lookups for securities and menu functions inside the data process. It
 * loads the KeySprite type, Url and menu files into static dictionaries and into the native
 * EMGData search engine, then answers ProcessMessage requests that arrive through
 * SeverCallBack.MessageReceived and replies through SeverCallBack.Send. The constructor starts a
 * loader thread and a polling thread. Keyword searches are pushed onto a stack and answered by the
 * polling thread, while every other request type is handled inside the event handler. The handler
 * and the reloads share SeverCallBack.secuLock, and handlers wait in CheckSecuDataLoad until
 * secuDataIsLoaded is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using CyriTo;
using PriroVel.Common;
using PriroVel.Data;
using LanraVel;
using System.Diagnostics;
using System.Reflection;
namespace DraviNix
{
    /// <summary>
    /// All lookup tables and caches are static, so every instance shares them, while the loaded
    /// flag, the request stack and the polling thread belong to one instance. Each constructor call
    /// subscribes to the callback events and starts its own two threads.
    /// </summary>
    public class ServerSecuAsstService
    {

        #region 变量

        /// <summary>
        /// '}' ends one record and '$' separates fields in the type file, the Url files and the
        /// native search output. For example "K1$V1}K2$V2}" splits into the records "K1$V1" and
        /// "K2$V2", and each record splits at its first '$' into key and value.
        /// </summary>
        private const string SEPARATER_1 = "}";
        private const string SEPARATER_2 = "$";
        /// <summary>
        /// '|' separates a type code from its second part in the type file, and ',' separates those
        /// code pairs; only the text before '|' is kept as the code.
        /// </summary>
        private const string SEPARATER_3 = "|";
        /// <summary>
        /// Every native search result is cut at the first "\t\n" and only the text before it is
        /// parsed. If the marker is missing, IndexOf gives -1 and the Substring call throws, which
        /// each caller catches.
        /// </summary>
        private const string SEPARATER_4 = "\t\n";
        private const string SEPARATER_5 = ",";
        /// <summary>
        /// Name of the menu-function category. FiterSecuCategoryKeys puts it first when asked, the
        /// module name tabGN maps to it, its type-file record gains the code 999 on load, and
        /// single-code lookups of that type return an empty SecurityCode.
        /// </summary>
        private const string FUNCTION_NAME = "功能";
        /// <summary>
        /// Type code of the menu entries. LoadFunctionSecu reads the file KeySprite\999 and
        /// registers it as type "999", which is also the code added to the 功能 category so keyword
        /// searches can reach menu entries.
        /// </summary>
        private const int USER_MENU_TYPE = 999;
        /// <summary>
        /// Second part of the ",999|259" pair that UpdateTypeNotHasMemn writes into the type file;
        /// only the 999 before '|' is used as a code when the file is parsed.
        /// </summary>
        private const int USER_MENU_COUNT = 259;  
        /// <summary>
        /// Set by the handler right after it pushes a keyword request, inside the stack's lock, and
        /// cleared by the polling thread at the end of each pass; the polling thread looks at the
        /// stack only while this is true.
        /// </summary>
        private bool isQuery = false;
        /// <summary>
        /// Polling thread that answers keyword searches; it loops while isThreadRunning is true,
        /// which only the finalizer clears.
        /// </summary>
        private Thread matchThread;
        /// <summary>
        /// Backing field of SecuDataIsLoaded. Loads and reloads set it to false while they rebuild
        /// data and back to true when done, and CheckSecuDataLoad spins until it is true.
        /// </summary>
        private bool secuDataIsLoaded = false;
        /// <summary>
        /// Status text from the last LoadSecuData call. A LOADSECUDATA request sends it back as is,
        /// so it is null until the first load has returned.
        /// </summary>
        private string returnMsg;
        /// <summary>
        /// 0 while no native keyword search is running from the polling thread. It is raised to 1
        /// just before EMGFindSecu and set back to 0 afterwards, and a request that finds it
        /// nonzero gets a reply holding only the keyword.
        /// </summary>
        private static int _EnterTag = 0;

        /// <summary>
        /// 匹配结果中代码与名称的分隔符
        /// </summary>
        private static char KEY_SEPARATER;

        /// <summary>
        /// Resolved once per instance. LoadFunctionSecu takes the menu file folder from it, while
        /// the other loaders use PublicPath.Instance.SdataDir or resolve their own IApp.
        /// </summary>
        private IApp _app = CyriTo.ServiceHelper.GetService<IApp>();

        /// <summary>
        /// 查询线程是否运行
        /// </summary>
        private bool isThreadRunning = true;

        /// <summary>
        /// 键盘精灵的查询请求
        /// </summary>
        private Stack<ProcessMessage> allSecuAsstRequest = new Stack<ProcessMessage>();

        /// <summary>
        /// 需要更新的键盘精灵股票信息
        /// </summary>
        private string newStockInfo = string.Empty;

        /// <summary>
        /// 是否是调试
        /// </summary>
        private static bool IsDebug = true;

        /// <summary>
        /// 是否需要更新键盘精灵用户配置信息
        /// </summary>
        private static bool needUpdateSecuAsstCfgService = false;

       

        /// <summary>
        /// 用户ID
        /// </summary>
        public static string UserId = "";

        /// <summary>
        /// 键盘精灵分区配置
        /// </summary>
        private static List<PriroVel.Data.SecuAsstUserConfig> lstSecuAsstUserConfig = new List<PriroVel.Data.SecuAsstUserConfig>();

        /// <summary>
        /// 证券结构数据，汉字首字母为key，一个首字母下的证券信息数据，如证券汉字首字母相同，则以键盘精灵类型名为KEY，剩下的证券信息数据为value
        /// </summary>
        private static IDictionary<string, Dictionary<string, string>> allSecurityStruct = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// 证券结构数据，汉字首字母为key，一个首字母下的证券信息数据，如证券汉字首字母相同，则以键盘精灵类型名为KEY，剩下的证券信息数据为value
        /// </summary>
        private static IDictionary<string, SortedList<string, string>> allSortedSecurityStruct = new Dictionary<string, SortedList<string, string>>();
        /// <summary>
        /// 键盘精灵从文件里边加载的查询码，以36个字母和数字查询码做的预加现在。36个单字母超预加开关list 的C#封装
        /// </summary>
        private static IDictionary<string, List<MatchResultData>> preMatchCache36ForCharacterData = new Dictionary<string, List<MatchResultData>>();

        /// <summary>
        /// 键盘精灵查询结果的缓存。
        /// </summary>
        private static List<KeyValuePair<string, SortedList<SecuAsstSortData, MatchResultData>>> preMatchCache = new List<KeyValuePair<string, SortedList<SecuAsstSortData, MatchResultData>>>();

      
        /// <summary>
        /// 键盘精灵基础查询表（主窗体上显示的产品类别）
        /// </summary>
        private static List<string> allSearchBaseCategory= new List<string>();

        /// <summary>
        /// 键盘精灵查询多线程锁
        /// </summary>
        private static volatile object lockObject=new object();

        /// <summary>
        /// Maps a category name to rows of fields and is filled by InitiateSecuData3 from the
        /// KeySprite data file. Column use in the code: 0 to 3 are the fields keyword searches
        /// test, with 0 the code and 2 the name; 4 is the order number, 5 the type code, 6 to 13
        /// details read by SearchSecuFromCode, 14 the market code and 15 a field written to
        /// AllStockData.
        /// </summary>
        private static IDictionary<string, List<string[]>> allSortedSecurityStruct3 = new Dictionary<string, List<string[]>>();
        private static IDictionary<string, List<string[]>> allSortedSecurityStruct4 = new Dictionary<string, List<string[]>>();

        /// <summary>
        /// 之前的搜索结果
        /// </summary>
        private static List<KeyValuePair<string, string>> previouseSearchResult = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// 上一次设置的查询顺序
        /// </summary>
        private static string lastSearchOrder = string.Empty;

        /// <summary>
        /// 菜单跳转的键值对信息
        /// </summary>
        private static IDictionary<string, string> allSecuUrl = new Dictionary<string, string>();

        private static IDictionary<string, List<string>> allSecuStruct = new Dictionary<string, List<string>>();

        /// <summary>
        /// 键盘精灵类型名与类型编码的对应关系
        /// </summary>
        private static Dictionary<string, List<string>> allSecuType = new Dictionary<string, List<string>>();

        /// <summary>
        /// 是否已经为单个证券的查询设置了查询顺序
        /// </summary>
        private static bool firstSetSecuOrderForSecu = false;

        /// <summary>
        /// 键盘精灵数据是否加载完毕
        /// </summary>
        public bool SecuDataIsLoaded
        {
            get { return secuDataIsLoaded; }
            set { secuDataIsLoaded = value; }
        }
        #endregion

        /// <summary>
        /// Thin static wrappers over EMGData, each returning its int status unchanged. The callers
        /// in this class treat 0 as success, except after EMGInitLogFileName, where only a value
        /// above 0 is logged as an error.
        /// </summary>
        public static int EMGInitLogFileName(string filePath) { return EMGData.EMGInitLogFileName(filePath); }

        public static int EMGInitSecu(string filePath) { return EMGData.EMGInitSecu(filePath); }

        public static int EMGUninitSecu() { return EMGData.EMGUninitSecu(); }

        /// <summary>
        /// The callers pass a StringBuilder created with capacity 4096 and read it with ToString
        /// only when the call returns 0.
        /// </summary>
        public static int EMGFindSecu(string key, StringBuilder result) { return EMGData.EMGFindSecu(key, result); }

        public static int EMGFindOneSecu(string key, StringBuilder result) { return EMGData.EMGFindOneSecu(key, result); }

        /// <summary>
        /// Takes the comma-joined list of type codes the searches should follow, as built by the
        /// polling thread, SearchSecuFromCode5 and MatchSecuAsstFromKeyBoardService.
        /// </summary>
        public static int EMGSetSecuOrder(string order) { return EMGData.EMGSetSecuOrder(order); }

        public static int EMGSetSecuType(string filePath) { return EMGData.EMGSetSecuType(filePath); }

        /// <summary>
        /// Called only by LoadFunctionSecu, with type 999 and the path of the KeySprite\999 file as
        /// the second argument.
        /// </summary>
        public static int EMGLoadSpecifyTypeSecu(int type, string fileContent) { return EMGData.EMGLoadSpecifyTypeSecu(type, fileContent); }

        public static int EMGInsertSecuSpecifyType(string type, string sameFunctionType) { return EMGData.EMGInsertSecuSpecifyType(type, sameFunctionType); }

        /// <summary>
        /// Called with the raw content of an UPDATESTOCKINFO2 request, and again with the stored
        /// newStockInfo after each reload.
        /// </summary>
        public static int EMGUpdateSecuAsstInfo(string content) { return EMGData.EMGUpdateSecuAsstInfo(content); }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ServerSecuAsstService()
        {
            // KEY_SEPARATER is static but set here, so it holds '\0' until the first instance is
            // built. ForamtSecuAsstDrawData splits on it, and the Value strings it splits are
            // joined with the same '¶' literal.
            KEY_SEPARATER = Convert.ToChar("¶");
            // Every request reaches SecuAsstMessageReceived through this event; the finalizer
            // removes the same handler.
            SeverCallBack.GetInstance().MessageReceived += new SeverCallBack.MessageReceivedHandler(SecuAsstMessageReceived);

            // The polling thread starts before any data is loaded. It does no work until a handler
            // sets isQuery, and handlers do that only after CheckSecuDataLoad returns.
            matchThread = new Thread(new ThreadStart(queryTimer_Tick));
            matchThread.IsBackground = true;
            matchThread.Start();

            // The first load runs on its own background thread so the constructor returns at once;
            // requests that arrive meanwhile wait in CheckSecuDataLoad until the loader sets
            // secuDataIsLoaded.
            Thread t = new Thread(new ThreadStart(LoadSecuDataInThread));
            t.IsBackground = true;
            t.Start();

            //接收更新板块数据的事件
            SeverCallBack.GetInstance().GlobalDataService.IsChangeKeySpriteAndStockBlockData+= new ServerGlobalDataService.KeySpriteAndStockBlockDataEventHandle(ReloadKeySpiritAndBlock);
        }

        /// <summary>
        /// 读取系统功能的键盘精灵
        /// </summary>
        /// <param name="type"></param>
        private void LoadFunctionSecu(int type)
        {
            // Monitor locks are reentrant, so calls from ReloadKeySpiritAndBlock and from the
            // LOADMENUCOMPLETE branch, which already hold secuLock, enter at once; a call from
            // another thread waits for the holder.
            lock (SeverCallBack.secuLock)
            {
                // Searches that wait in CheckSecuDataLoad are held while the menu data loads; the
                // finally releases them whether or not the native load of type 999 succeeds.
                secuDataIsLoaded = false;
                 // Two roots are used: the menu file comes from _app.SdataDir, the Url1 file from
                 // PublicPath.Instance.SdataDir.
                 string SharePath = PublicPath.Instance.SdataDir;
                
                //键盘精灵Url文件夹
                string CfgPath = SharePath + "KeySprite\\";
                // Url1 holds menu jump entries in the same key$value} format as the Url file read
                // at startup; both feed allSecuUrl.
                string UrlPath = CfgPath + "Url1";
                string[] records = null;
                try
                {
                    //读取菜单数据
                    string specifyFilePath = _app.SdataDir + "KeySprite\\" + type.ToString();
                    // Without the menu file the native load and the type registration are skipped,
                    // but the Url1 entries below are still read.
                    if (File.Exists(specifyFilePath))
                    {
                        // The native library returns 0 on success. On failure only the menu
                        // entries are missing; the finally sets the flag again.
                        if (EMGLoadSpecifyTypeSecu(type, specifyFilePath) == 0)
                        {
                            secuDataIsLoaded = true;
                            LogWriter.Write("数据进程", string.Format("系统功能的键盘精灵数据加载完毕。"), LogScope.Detail);
                        }
                        else
                        {
                            LogWriter.Write("数据进程", string.Format("系统功能的键盘精灵数据加载失败。"), LogScope.Detail);
                        }

                        // Registers type "999" with "0" as the second argument whether or not the
                        // load above succeeded; its result is only logged.
                        if (EMGInsertSecuSpecifyType(type.ToString(), "0") == 0)
                        {
                            LogWriter.Write("数据进程", string.Format("加载的键盘精灵指定类型完毕。"), LogScope.Detail);
                        }
                        else
                        {
                            LogWriter.Write("数据进程", string.Format("加载的键盘精灵指定类型失败。"), LogScope.Detail);
                        }
                    }
                    //存储菜单跳转的键值对信息。把菜单的跳转路径也加载到内存中。
                    if (File.Exists(UrlPath))
                    {
                        // Example: "K1$V1}K2$V2}" adds K1→V1 and K2→V2. Keys already in allSecuUrl
                        // keep their first value, so a later entry for the same key is ignored. A
                        // record without '$' makes Substring throw; the catch logs it, later
                        // records are not read, and the finally still sets the loaded flag.
                        records = File.ReadAllText(UrlPath).Split(SEPARATER_1.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (records != null)
                        {
                            foreach (string record in records)
                            {
                                string key = record.Substring(0, record.IndexOf(SEPARATER_2));
                                // The value is everything after the first '$', so any further '$'
                                // characters stay in it.
                                string value = record.Substring(record.IndexOf(SEPARATER_2) + 1);
                                if (!allSecuUrl.ContainsKey(key))
                                {
                                    allSecuUrl.Add(key, value);
                                }
                                key = null;
                                value = null;
                            }
                        }
                    }
                    specifyFilePath = null; 
                }
                catch (Exception e)
                {
                    LogWriter.Write("数据进程", string.Format("LoadFunctionSecu（系统功能的键盘精灵数据加载）发生错误! \r\n 错误信息为：{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Detail);
                }
                finally
                {
                    secuDataIsLoaded = true;
                    records = null; 
                    SharePath = null; 
                    CfgPath = null; 
                    UrlPath = null; 
                } 
            }
        }

        /// <summary>
        /// 更新板块数据
        /// </summary>
        /// <param name="isNeedUpdate"></param>
        private void ReloadKeySpiritAndBlock(bool isNeedUpdate)
        {
            // A false argument does nothing; the RELOADKEYSPIRIT branch of the handler always
            // passes true.
            if (isNeedUpdate)
            {
                //计时开始
                Stopwatch stopwatch = Stopwatch.StartNew();
                stopwatch.Start();
                DateTime start = DateTime.Now;
                LogWriter.Write("数据进程加载键盘精灵数据", string.Format("开始时间：{0}。", start.ToString("HH:mm:ss:fff")), LogScope.Detail);
                // The whole rebuild holds secuLock, the same lock the request handler takes, so no
                // request is handled in the middle of a reload.
                lock (SeverCallBack.secuLock)
                {
                    // Cleared for the whole rebuild. LoadFunctionSecu below clears and sets it
                    // again by itself, and the assignment after that call marks the end of the
                    // reload.
                    secuDataIsLoaded = false;
                    try
                    {
                        LogWriter.Write("数据进程加载键盘精灵数据", string.Format("键盘精灵中设置EMGData的日志文件完毕\r\n开始加载系统键盘精灵"), LogScope.Normal);
                        // Same load as at startup. In the native path the type table is rebuilt,
                        // new Url keys are added to allSecuUrl, the user configuration is read
                        // again and the native engine is initialised from the KeySprite folder.
                        returnMsg = LoadSecuData();
                        if (returnMsg != null && returnMsg.Length > 0)
                            LogWriter.Write("数据进程加载键盘精灵数据", string.Format("系统键盘精灵数据加载状态：{0}", returnMsg), LogScope.Normal);
                        LogWriter.Write("数据进程加载键盘精灵数据", string.Format("读取键盘精灵类型文件。"), LogScope.Normal);
                        string sharePath = PublicPath.Instance.SdataDir;
                        string typeFile = sharePath + "KeySprite\\type";
                        // The type file is handed to the native engine only after LoadSecuData, in
                        // the same order as in LoadSecuDataInThread.
                        int returnThree = EMGSetSecuType(typeFile);
                        if (returnThree == 0)
                        {
                            LogWriter.Write("数据进程加载键盘精灵数据", string.Format("读取键盘精灵类型文件成功。"), LogScope.Normal);
                        }
                        else
                        {
                            LogWriter.Write("数据进程加载键盘精灵数据", string.Format("读取键盘精灵类型文件失败。"), LogScope.Normal);
                        }
                        LogWriter.Write("数据进程加载键盘精灵数据", string.Format("加载功能的键盘精灵数据"), LogScope.Normal);
                        // The startup path waits for a LOADMENUCOMPLETE request before loading
                        // menus, but a reload loads menu type 999 directly.
                        LoadFunctionSecu(USER_MENU_TYPE);
                        secuDataIsLoaded = true;
                        LogWriter.Write("数据进程加载键盘精灵数据", string.Format("系统键盘精灵加载完毕"), LogScope.Normal);
                        //把通过EMGUpdateSecuAsstInfo插入的股票信息重新更新
                        if ((newStockInfo != null) && (newStockInfo.Length > 0))
                        {
                            // newStockInfo keeps only the content of the latest UPDATESTOCKINFO2
                            // request, so just that one update is applied again. A failing return
                            // shows only as a missing success line in the log.
                            LogWriter.Write("数据进程", string.Format("更新键盘精灵股票信息。\r\n更新内容：{0}", newStockInfo), LogScope.Normal);
                            if (EMGUpdateSecuAsstInfo(newStockInfo) == 0)
                            {
                                LogWriter.Write("数据进程", string.Format("更新键盘精灵股票信息成功。\r\n更新内容：{0}", newStockInfo), LogScope.Normal);
                            }
                            LogWriter.Write("数据进程", string.Format("更新键盘精灵股票信息完成。\r\n更新内容：{0}", newStockInfo), LogScope.Normal);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter.Write("数据进程加载键盘精灵数据", string.Format("ReloadKeySpirit（更新板块数据）发生错误! \r\n 错误信息为：{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.Detail);
                    }
                }
                LogWriter.Write("数据进程加载键盘精灵数据", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.Normal);
                stopwatch.Stop();
                // The elapsed time covers the whole reload, including any wait for secuLock,
                // because the stopwatch started before the lock.
                LogWriter.Write("数据进程加载键盘精灵数据", string.Format("重新加载键盘精灵数据，耗时;{0}", stopwatch.ElapsedMilliseconds.ToString()), LogScope.Normal);
                //计时结束
            }
        }

        /// <summary>
        /// 键盘精灵启动的时候来初始化键盘精灵从文件里边加载证券数据，加载的同时创建证券的分类结构
        /// </summary>
        public void LoadSecuDataInThread()
        {
            // The native log file name carries the current date in yyyyMMdd form, giving
            // EMGData_yyyyMMdd.log inside PublicPath.Instance.LogDir.
            System.Text.StringBuilder logName = new System.Text.StringBuilder();
            logName.Append("EMGData_");
            logName.Append(DateTime.Now.ToString("yyyyMMdd"));
            logName.Append(".log");

            string logFile = PublicPath.Instance.LogDir + logName.ToString();

            string SharePath = PublicPath.Instance.SdataDir;

            //键盘精灵的类型文件
            string typeFile = SharePath + "KeySprite\\type";
            try
            {
                LogWriter.Write("数据进程", string.Format("键盘精灵中初始化设置EMGData的日志文件"), LogScope.Normal);
                // The native log file is set before any other native call so that the later calls
                // can write to it; only a return above 0 is treated as failure here.
                int returnInt = EMGInitLogFileName(logFile);
                if (returnInt > 0)
                {
                    LogWriter.Write("数据进程", string.Format("键盘精灵中设置EMGData的日志文件 出错，设置的路径为：{0}EMGData.log", PublicPath.Instance.LogDir), LogScope.Normal);
                }
                LogWriter.Write("数据进程", string.Format("键盘精灵中设置EMGData的日志文件完毕\r\n开始加载系统键盘精灵"), LogScope.Normal);
                // Startup order is LoadSecuData, then the type file, then the loaded flag. Menu
                // type 999 is not loaded here; it comes later through a LOADMENUCOMPLETE request.
                returnMsg = LoadSecuData();
                if (returnMsg != null && returnMsg.Length > 0)
                    LogWriter.Write("数据进程", string.Format("系统键盘精灵数据加载状态：{0}",returnMsg ), LogScope.Normal);
                LogWriter.Write("数据进程", string.Format("读取键盘精灵类型文件。"), LogScope.Normal);
                int returnThree = EMGSetSecuType(typeFile);
                if (returnThree == 0)
                {
                    LogWriter.Write("数据进程", string.Format("读取键盘精灵类型文件成功。"), LogScope.Normal);
                }
                else
                {
                    LogWriter.Write("数据进程", string.Format("读取键盘精灵类型文件失败。"), LogScope.Normal);
                }
                // Reached only when no step above threw; setting it lets requests waiting in
                // CheckSecuDataLoad go on.
                secuDataIsLoaded = true;
                LogWriter.Write("数据进程", string.Format("系统键盘精灵加载完毕"), LogScope.Normal);
            }
            catch
            {
            }
            finally
            {
                logName = null; 
                logFile = null; 
                SharePath = null; 
                typeFile = null; 
            }
        }

        /// <summary>
        /// 键盘精灵查询线程，处理排队的检索请求并返回检索结果
        /// </summary>
        private void queryTimer_Tick()
        {
            // Polls every 20 ms; the loop ends when the finalizer clears isThreadRunning.
            while (isThreadRunning)
            {
                // isQuery is read without the stack's lock; the handler sets it inside that lock
                // right after Push.
                if (isQuery)
                {
                    // The whole answer, including the native search and the Send, runs inside this
                    // lock, so a handler pushing a new request waits until this reply has gone
                    // out.
                    lock (allSecuAsstRequest)
                    {
                        try
                        {
                            if (allSecuAsstRequest.Count == 0)
                                break;
                            // The stack is LIFO, so Pop yields the newest request; Clear then
                            // drops every older one, and those get no reply. Example: if "6", "60"
                            // and "600" were pushed before this pass, only "600" is answered.
                            ProcessMessage requestProcessMessage = allSecuAsstRequest.Pop();
                            allSecuAsstRequest.Clear();
                            Stopwatch stopwatch = Stopwatch.StartNew();
                            stopwatch.Start();
                            // The reply message is created from the request up front; its type and
                            // body are filled in at the end.
                            ProcessMessage returnProcessMessage = requestProcessMessage.Response();

                            // RequestString is keyword`searchType`moduleList, with the module list
                            // separated by ';', for example "60`128`tabHS;tabJJ". With fewer than
                            // three parts the index access throws, the catch writes it to the
                            // console and no reply is sent.
                            string[] requestStrings = requestProcessMessage.RequestString.Split(new char[] { '`' });
                            string requestFilterCode = requestStrings[0];
                            string strRequestTypes = requestStrings[1];
                            int requestTypes;
                            // A type that is not an integer falls back to 128, which the cast
                            // below turns into a SecuAsstBlockType value.
                            if (!int.TryParse(strRequestTypes, out requestTypes))
                                requestTypes = 128;
                            string requestlstBlockTypes = requestStrings[2];
                            List<string> lstRequestBlockTypes = new List<string>();
                            // An empty module list stays an empty list rather than a list with one
                            // empty entry.
                            if (requestlstBlockTypes != null && requestlstBlockTypes.Length > 0)
                            {
                                string[] strBlockTypes = requestlstBlockTypes.Split(new char[] { ';' });
                                lstRequestBlockTypes.AddRange(strBlockTypes);
                            }
                            if (needUpdateSecuAsstCfgService)
                            {
                                lstSecuAsstUserConfig.Clear();
                                System.IO.DirectoryInfo dir = PublicPath.Instance.HostDir;
                                string userPath = string.Format("{0}{1}", dir.Parent.FullName, @"\user\login\");
                                string xmlfile = string.Format("{0}{1}{2}", userPath, UserId, @"\SecuAsst");
                                lstSecuAsstUserConfig = Utility.GetUserConfigData(xmlfile);
                                needUpdateSecuAsstCfgService = false;
                            }
                            SecuAsstBlockType requestType = (SecuAsstBlockType)requestTypes;

                            //用户定义可能的产品类别与分析数据类表里边的产品类别的映射
                            ConvertModuleNametoCode(lstRequestBlockTypes);
                            List<string> lstSecuBlockTypes = new List<string>();
                            // ByCategory searches every base category that is visible in the user
                            // configuration, with 功能 put first. Any other type uses only the
                            // request's entries, matched against each visible configuration's
                            // category name or key, and adds no 功能 entry of its own.
                            if (requestType == SecuAsstBlockType.ByCategory)
                            {
                                //获取用户过滤后的列表
                                lstSecuBlockTypes = FiterSecuCategoryKeys(allSearchBaseCategory, true);
                            }
                            else
                            {
                                lstSecuBlockTypes = FiterSecuCategoryKeys(lstRequestBlockTypes, false);
                            }

                            List<MatchResultData> resultAll = new List<MatchResultData>();
                            // With IsDebug false the search runs over the managed arrays in
                            // allSortedSecurityStruct3; with IsDebug true, its initial value, it
                            // goes to the native engine below.
                            if (!IsDebug)
                            {
                                resultAll = FilterSecuAsst3(requestFilterCode, lstSecuBlockTypes);
                            }
                            else
                            {
                                // Expands categories into type codes in category order and records
                                // each code's category position. k advances for every category,
                                // even one missing from allSecuType, so positions can have gaps:
                                // for [功能, 沪深股票, 基金] with 沪深股票 unknown, 功能's codes get 0 and 基金's
                                // get 2. A code listed under two categories makes Add throw, and
                                // the catch drops the request without a reply.
                                List<string> secuTyps = new List<string>();
                                IDictionary<string, int> secuTypePrioritySequence = new Dictionary<string, int>();
                                int k = 0;
                                foreach (string blockType in lstSecuBlockTypes)
                                {
                                    List<string> secuTypeValues = null;
                                    if (allSecuType.TryGetValue(blockType, out secuTypeValues))
                                    {
                                        secuTyps.AddRange(secuTypeValues);
                                        foreach (string secuTypeValue in secuTypeValues)
                                        {
                                            secuTypePrioritySequence.Add(secuTypeValue, k);
                                        }
                                    }
                                    k += 1;
                                }
                                //set search order.
                                StringBuilder sb = new StringBuilder();
                                foreach (string blockType in secuTyps)
                                {
                                    sb.AppendFormat("{0},", blockType);
                                }
                                // Example: codes 999, 1 and 2 give "999,1,2"; TrimEnd removes the
                                // final comma.
                                string newSearchOrder = sb.ToString().TrimEnd(",".ToCharArray());
                                // The native order is sent only when it differs from the last one
                                // set, whether that came from here or from
                                // MatchSecuAsstFromKeyBoardService, so repeated keystrokes in the
                                // same categories skip the call.
                                if (!newSearchOrder.Equals(lastSearchOrder))
                                {
                                    LogWriter.Write("数据进程", string.Format("开始设置键盘精灵查询的顺序 EMGSetSecuOrder，循序为：{0}", newSearchOrder), LogScope.Normal);
                                    EMGSetSecuOrder(newSearchOrder);
                                    LogWriter.Write("数据进程", string.Format("设置键盘精灵查询的顺序 EMGSetSecuOrder 结束，循序为{0}：", newSearchOrder), LogScope.Normal);
                                    lastSearchOrder = newSearchOrder;
                                }
                                sb = null;
                                secuTyps = null;

                                //search security.
                                StringBuilder strResult = new StringBuilder(4096);

                                // While _EnterTag is nonzero the native search is skipped and
                                // resultAll stays empty, so the reply carries the keyword only.
                                if (_EnterTag == 0)
                                {
                                    _EnterTag += 1;
                                    // A nonzero return also leaves resultAll empty; the text in
                                    // strResult is read only after a 0 return.
                                    int returnValue = EMGFindSecu(requestFilterCode, strResult);
                                    if (returnValue == 0)
                                    {
                                        string searchResult = strResult.ToString();
                                        string repeatShieldResult = searchResult.Substring(0, searchResult.IndexOf(SEPARATER_4));
                                        LogWriter.Write("数据进程", string.Format("键盘精灵检索结果 EMGFindSecu 匹配的关键字：【{0}】，结果：【{1}】", requestFilterCode, repeatShieldResult), LogScope.Normal);
                                        // The category positions computed above become each
                                        // result's OrderType; ConvertToFormatedResult keeps the
                                        // records in the order the native output lists them.
                                        resultAll = ConvertToFormatedResult(requestFilterCode, repeatShieldResult, secuTypePrioritySequence);
                                    }
                                    _EnterTag = 0;
                                }
                                newSearchOrder = null;
                            }

                            returnProcessMessage.RequestType = "FilterSecuAsst";
                            // The reply body is the keyword on the first line, then one line per
                            // result from MatchResultData.ToString(), joined with "\r\n"; with no
                            // results the body is the keyword alone.
                            StringBuilder sbContent = new StringBuilder();
                            sbContent.Append(requestFilterCode);
                            if (resultAll != null && resultAll.Count != 0)
                            {
                                foreach (var rd in resultAll)
                                {
                                    sbContent.Append("\r\n");
                                    sbContent.Append(rd.ToString());
                                }
                            }
                            returnProcessMessage.RequestString = sbContent.ToString();
                            stopwatch.Stop();
                            System.Diagnostics.Trace.WriteLine(string.Format("query:{0} time:{1}", requestFilterCode, stopwatch.ElapsedMilliseconds));
                            LogWriter.Write("数据进程", String.Format("键盘精灵检索结果 EMGFindSecu 匹配的关键字：【{0}】，耗时：【{1}】", requestFilterCode, stopwatch.ElapsedMilliseconds), LogScope.Normal);
                            // The reply is sent from the polling thread, not from the thread that
                            // delivered the request.
                            SeverCallBack.GetInstance().Send(returnProcessMessage);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("发生错误:" + ex.ToString());
                        }
                        finally
                        {
                            // Cleared in the finally, before the stack's lock is released, so a
                            // request the handler pushes after this pass sets it again and is not
                            // missed.
                            isQuery = false;
                        }
                    }
                }
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// 返回格式化后的值，作为当主键盘为空时的搜索结果显示
        /// </summary>
        /// <param name="formatedResult"></param>
        private void SavePreviousSearchResultFromReturnValueToCache(string formatedResult)
        {
            // The input is records separated by '}', each starting with a code and a ','. For each
            // code not yet stored, the rest of the record plus its url is kept: "A,x}B,y}" with a
            // url u known only for A stores (A, "x,u") and (B, "y,"), because a missing url
            // formats as empty text.
            string[] items = formatedResult.Split(SEPARATER_1.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);


            foreach (string item in items)
            {
                string secuCode = item.Substring(0, item.IndexOf(","));

                string tmp1 = item.Substring(item.IndexOf(",") + 1);
                string tmp2 = string.Empty;
                allSecuUrl.TryGetValue(secuCode, out tmp2);
                tmp1 = string.Format("{0},{1}", tmp1, tmp2);

                if (!previouseSearchResult.Exists(pair => pair.Key.Equals(secuCode)))
                {
                    KeyValuePair<string, string> keyValuePair = new KeyValuePair<string, string>(secuCode, tmp1);
                    previouseSearchResult.Add(keyValuePair);
                    // Holds at most 100 codes; the 101st addition drops the oldest entry at index
                    // 0. A code already present is neither moved nor updated.
                    if (previouseSearchResult.Count > 100)
                    {
                        previouseSearchResult.RemoveAt(0);
                    }
                }
            }
        }



        ~ServerSecuAsstService()
        {
            // Runs on the finalizer thread. Removing a newly created delegate works because
            // delegates compare equal when their target and method match. Clearing isThreadRunning
            // ends the polling loop after its current sleep, while nulling matchThread only drops
            // the reference.
            SeverCallBack.GetInstance().MessageReceived -= new SeverCallBack.MessageReceivedHandler(SecuAsstMessageReceived);
            SeverCallBack.GetInstance().GlobalDataService.IsChangeKeySpriteAndStockBlockData -= new ServerGlobalDataService.KeySpriteAndStockBlockDataEventHandle(ReloadKeySpiritAndBlock);

            //Set thread end flag!
            isThreadRunning = false;

            if (matchThread != null)
            {
                matchThread = null;
            }
        }

        /// <summary>
        /// 格式化后的返回结果
        /// </summary>
        /// <param name="requestFilterCode">关键字</param>
        /// <param name="filterResult">检索返回的结果数据</param>
        /// <param name="allSecuTypeMapping">类型编码与优先顺序的对应表</param>
        /// <returns></returns>
        private static List<MatchResultData> ConvertToFormatedResult(string requestFilterCode, string filterResult, IDictionary<string, int> allSecuTypeMapping)
        {
            // Turns the native result text into MatchResultData. Records split on '}' and fields
            // on '$'. Fields 0 to 3 are tested against the keyword with case-sensitive comparison,
            // field 4 and the type code in field 5 go into Tag, and fields 0 and 1 go into Value.
            List<MatchResultData> allSortedMatchedSecurity = new List<MatchResultData>();
            char[] SEPARATOR_SEUC = "}".ToCharArray();
            char[] SEPARATOR_TYPE_SEC = "$".ToCharArray();

            string[] records = filterResult.Split(SEPARATOR_SEUC, StringSplitOptions.RemoveEmptyEntries);
            if (records == null)
                return allSortedMatchedSecurity;
            string[] recordDatas = null;
            MatchResultData mr = null;
            int i = 0;
            int j;
            int t;
            foreach (string record in records)
            {
                recordDatas = record.Split(SEPARATOR_TYPE_SEC);
                if (records != null)
                {
                    j = 0;
                    mr = new MatchResultData();
                    // Int32.MaxValue means no field contains the keyword; for such a record it
                    // stays so, and MatchFiledValue stays unset.
                    mr.MatchStartPostion = Int32.MaxValue;
                    foreach (string recordData in recordDatas)
                    {
                        // j++ > 3 breaks on the fifth field, so only fields 0 to 3 are tested.
                        if (j++ > 3)
                            break;
                        // An exact field match wins outright with position -1; otherwise the field
                        // where the keyword starts earliest wins. Example: keyword "AB" with
                        // fields "C1", "N1", "XAB", "ABX" gives position 0 from "ABX", while a
                        // field equal to "AB" would give -1 and stop the scan.
                        if (recordData == requestFilterCode)
                        {
                            mr.MatchStartPostion = -1;
                            mr.MatchFiledValue = recordData;
                            break;
                        }
                        if (recordData.Contains(requestFilterCode))
                        {
                            t = recordData.IndexOf(requestFilterCode);
                            if (t < mr.MatchStartPostion)
                            {
                                mr.MatchStartPostion = t;
                                mr.MatchFiledValue = recordData;
                            }
                        }
                    }
                    // OrderType is set only when the type code appears in the mapping built by the
                    // polling thread; otherwise it is not assigned here.
                    if (recordDatas.Length > 5)
                    {
                        if (allSecuTypeMapping.ContainsKey(recordDatas[5]))
                        {
                            mr.OrderType = allSecuTypeMapping[recordDatas[5]];
                        }
                    }
                    // Index records the record's position in the native output, counting from 0.
                    mr.Index = i++;
                    if (recordDatas.Length > 2)
                    {
                        // Example: record "C1$N1$AB$X$7$T" gives Value "C1¶N1" and, with T listed
                        // under category K and url u stored for C1, Tag "K,T,7,u".
                        mr.Value = recordDatas[0] + "¶" + recordDatas[1];
                    }
                    string tmp2 = string.Empty;
                    allSecuUrl.TryGetValue(recordDatas[0], out tmp2);
                    mr.Tag = string.Format("{0},{1},{2},{3}", GetTypeFromTypeCode(recordDatas[5]), recordDatas[5], recordDatas[4], tmp2);
                    allSortedMatchedSecurity.Add(mr);

                }
            }
            return allSortedMatchedSecurity;
        }

        public void CheckSecuDataLoad()
        {
            // Spins in 10 ms steps with no timeout. The handler calls it while holding secuLock,
            // so a reload or menu load from another thread also waits until the flag is set.
            while (!this.secuDataIsLoaded)
            {
                Thread.Sleep(10);
            }
        }
        #region 事件

        /// <summary>
        /// 键盘精灵请求的回调函数
        /// </summary>
        /// <param name="db"></param>
        private void SecuAsstMessageReceived(ProcessMessage db)
        {
            // The whole dispatch holds secuLock, so requests are handled one at a time and never
            // during a reload or menu load on another thread. Type names are compared after
            // ToUpper, so their case does not matter.
            lock (SeverCallBack.secuLock)
            {
                // This branch is not chained with else, so after a reload the FILTERSECUASST test
                // below still runs and matches nothing for this type.
                if (db.RequestType.ToUpper() == "RELOADKEYSPIRIT")
                {
                    ReloadKeySpiritAndBlock(true);
                }
                // A keyword search is only queued here; the polling thread builds and sends the
                // reply later.
                if (db.RequestType.ToUpper() == "FILTERSECUASST")
                {
                    CheckSecuDataLoad();
                    try
                    {
                        lock (allSecuAsstRequest)
                        {
                            allSecuAsstRequest.Push(db);
                            isQuery = true;
                        }
                    }
                    catch (System.Exception e)
                    {
                        LogWriter.Write("数据进程", string.Format("FILTERSECUASST发生错误!\r\n{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Detail);
                    }
                }
                else if (db.RequestType.ToUpper() == "FILTERONESECU")
                {
                    // Looks up one code taken from the whole RequestString. The reply is sent at
                    // once, and its event arguments are built with a null security when nothing
                    // was found.
                    CheckSecuDataLoad();
                    try
                    {
                        ProcessMessage returnProcessMessage2 = db.Response();

                        Security security = null;
                        if (IsDebug)
                        {
                            // SearchSecuFromCode5 asks the native engine; SearchSecuFromCode scans
                            // the managed arrays.
                            security = this.SearchSecuFromCode5(db.RequestString);
                        }
                        else
                            security = this.SearchSecuFromCode(db.RequestString);
                        SearchSecuInfoFromSecuCodeEventArgs arg = new SearchSecuInfoFromSecuCodeEventArgs(security);
                        returnProcessMessage2.RequestType = "FILTERONESECU";
                        returnProcessMessage2.RequestString = JSONHelper.SerializeObject(arg);
                        SeverCallBack.GetInstance().Send(returnProcessMessage2);
                    }
                    catch (Exception e)
                    {
                        LogWriter.Write("数据进程", string.Format("FILTERONESECU发生错误!\r\n{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Detail);
                    }
                }
                else if (db.RequestType.ToUpper() == "SEARCHMULITSECUINFOS")
                {
                    CheckSecuDataLoad();
                    try
                    {
                        ProcessMessage returnProcessMessage = db.Response();

                        List<Security> securityArray = new List<Security>();
                        // Codes are comma-separated and empty entries are dropped. Unknown codes
                        // are left out, so the list can be shorter than the request while keeping
                        // request order: "A,,B" with B unknown yields only A.
                        string[] codes = db.RequestString.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (codes != null && codes.Length != 0)
                        {
                            foreach (string code in codes)
                            {
                                Security security = null;
                                if (IsDebug)
                                {
                                    security = this.SearchSecuFromCode5(code);
                                }
                                else
                                    security = this.SearchSecuFromCode(code);
                                if (security != null)
                                {
                                    securityArray.Add(security);
                                }
                            }
                        }

                        // The reply carries the RequestID of the reply message together with the
                        // list.
                        SearchSecuInfosFromSecuCodeEventArgs arg = new SearchSecuInfosFromSecuCodeEventArgs(returnProcessMessage.RequestID, securityArray);
                        returnProcessMessage.RequestType = "SEARCHMULITSECUINFOS";
                        returnProcessMessage.RequestString = JSONHelper.SerializeObject(arg);
                        // The list is cleared only after JSON serialization has produced the
                        // string, so the reply body is unaffected.
                        for (int i = 0; i < securityArray.Count; i++)
                        {
                            securityArray[i] = null;
                        }
                        securityArray.Clear();
                        securityArray = null;
                        codes = null; 
                        SeverCallBack.GetInstance().Send(returnProcessMessage);
                    }
                    catch (Exception e)
                    {
                        LogWriter.Write("数据进程", string.Format("FILTERONESECU发生错误!\r\n{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Detail);
                    }
                }
                else if (db.RequestType.ToUpper() == "FILTERONESECUSYNC")
                {
                    CheckSecuDataLoad();
                    try
                    {
                        // Same lookup as FILTERONESECU; only the reply type FILTERONESECUSYNC
                        // differs.
                        ProcessMessage returnProcessMessage = db.Response();

                        Security security = null;
                        if (IsDebug)
                        {
                            security = this.SearchSecuFromCode5(db.RequestString);
                        }
                        else
                            security = this.SearchSecuFromCode(db.RequestString);
                        SearchSecuInfoFromSecuCodeEventArgs arg = new SearchSecuInfoFromSecuCodeEventArgs(security);
                        returnProcessMessage.RequestType = "FILTERONESECUSYNC";
                        returnProcessMessage.RequestString = JSONHelper.SerializeObject(arg);
                        SeverCallBack.GetInstance().Send(returnProcessMessage);
                    }
                    catch (Exception e)
                    {
                        LogWriter.Write("数据进程", string.Format("FILTERONESECUSYNC发生错误\r\n{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Detail);
                    }
                }
                else if (db.RequestType.ToUpper() == "LOADSECUDATA")
                {
                    try
                    {
                        // LOADSECUDATA skips CheckSecuDataLoad and answers at once with the
                        // current returnMsg.
                        ProcessMessage returnProcessMessage = db.Response();

                        LoadSecuAsstReceiveEventArgs arg = new LoadSecuAsstReceiveEventArgs(returnMsg);
                        returnProcessMessage.RequestType = "LoadSecuData";
                        returnProcessMessage.RequestString = JSONHelper.SerializeObject(arg);
                        SeverCallBack.GetInstance().Send(returnProcessMessage);
                    }
                    catch (System.Exception)
                    {
                        Log.WriteLog("[DraviNix]LOADSECUDATA发生错误!");
                        LogWriter.Write("数据进程", string.Format("LOADSECUDATA发生错误"), LogScope.Detail);
                    }
                }
                else if (db.RequestType.ToUpper() == "UPDATESECUCFG")
                {
                    CheckSecuDataLoad();
                    // Only marks the configuration as stale and sends no reply. The polling thread
                    // reads the file again before its next keyword search, and FilterSecuAsst3
                    // ignores its cache while the mark is set.
                    needUpdateSecuAsstCfgService = true;
                }
                else if (db.RequestType.ToUpper().Equals("MATCHSECUASST"))
                {
                    CheckSecuDataLoad();
                    try
                    {
                        ProcessMessage returnProcessMessage = db.Response();

                        char[] proSeparator = "|".ToCharArray();
                        // RequestString is keywords`modules, each list separated by '|'. For
                        // example "A|B`tabHS|tabXX" gives keywords [A, B] and, after conversion,
                        // categories [沪深股票], because unknown module names are dropped. An empty
                        // module list uses Const.FM_SecuAsstClassifyTypeNms instead.
                        string[] proInformation = db.RequestString.Split(new char[] { '`' });
                        string[] lstRequestFilterCode = proInformation[0].Split(proSeparator, StringSplitOptions.RemoveEmptyEntries);
                        string[] lstRequestBlockTypes = proInformation[1].Split(proSeparator, StringSplitOptions.RemoveEmptyEntries);
                        if (lstRequestBlockTypes.Length == 0)
                        {
                            lstRequestBlockTypes = Const.FM_SecuAsstClassifyTypeNms;
                        }
                        else
                        {
                            List<string> tmp = new List<string>();
                            foreach (string item in lstRequestBlockTypes)
                            {
                                tmp.Add(item);
                            }
                            lstRequestBlockTypes = ConvertModuleNametoCode(tmp).ToArray();
                        }
                        // Each keyword contributes at most its first native match to the result.
                        List<string> result = MatchSecuAsstFromKeyBoardService(lstRequestFilterCode, lstRequestBlockTypes);
                        MatchSecuAsstReceiveEventArgs arg = new MatchSecuAsstReceiveEventArgs(result);
                        returnProcessMessage.RequestType = "MATCHSECUASST";
                        returnProcessMessage.RequestString = JSONHelper.SerializeObject(arg);
                        SeverCallBack.GetInstance().Send(returnProcessMessage);
                    }
                    catch (Exception e)
                    {
                        LogWriter.Write("数据进程", string.Format("MATCHSECUASST发生错误!\r\n{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Detail);
                    }
                }
                else if (db.RequestType.ToUpper().Equals("FINDONESECUASST"))
                {
                    CheckSecuDataLoad();
                    try
                    {
                        ProcessMessage returnProcessMessage = db.Response();

                        char[] proSeparator = "|".ToCharArray();
                        // FINDONESECUASST adds a leading part: keyword`codes`modules. The keyword
                        // is only echoed back in the reply arguments; the search runs on the
                        // '|'-separated codes.
                        string[] proInformation = db.RequestString.Split(new char[] { '`' });
                        string requestFilterCode = proInformation[0];
                        string[] lstRequestFilterCode = proInformation[1].Split(proSeparator, StringSplitOptions.RemoveEmptyEntries);
                        string[] lstRequestBlockTypes = proInformation[2].Split(proSeparator, StringSplitOptions.RemoveEmptyEntries);
                        
                        if (lstRequestBlockTypes.Length == 0)
                        {
                            lstRequestBlockTypes = Const.FM_SecuAsstClassifyTypeNms;
                        }
                        else
                        {
                            List<string> tmp = new List<string>();
                            foreach (string item in lstRequestBlockTypes)
                            {
                                tmp.Add(item);
                            }
                            lstRequestBlockTypes = ConvertModuleNametoCode(tmp).ToArray();
                        }
                        List<string> result = MatchSecuAsstFromKeyBoardService(lstRequestFilterCode, lstRequestBlockTypes);
                        FindSecuAsstReceiveEventArgs arg = new FindSecuAsstReceiveEventArgs(requestFilterCode, result);
                        returnProcessMessage.RequestType = "FINDONESECUASST";
                        returnProcessMessage.RequestString = JSONHelper.SerializeObject(arg);
                        SeverCallBack.GetInstance().Send(returnProcessMessage);
                    }
                    catch (Exception e)
                    {
                        LogWriter.Write("数据进程", string.Format("MATCHSECUASST发生错误!\r\n{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Detail);
                    }
                }
                else if (db.RequestType.ToUpper().Equals("LOADMENUCOMPLETE"))//加载菜单完毕
                {
                    LogWriter.Write("数据进程", string.Format("加载功能的键盘精灵数据"), LogScope.Normal);
                    CheckSecuDataLoad();
                    // After a LOADMENUCOMPLETE request the menu type is loaded; CheckSecuDataLoad
                    // first makes sure the startup load has finished.
                    LoadFunctionSecu(USER_MENU_TYPE);
                }
                else if (db.RequestType.ToUpper().Equals("UPDATESTOCKINFO2"))//更新通过EMGUpdateSecuAsstInfo插入的股票信息
                {
                    // Stored before it is checked, so an empty request clears the content that
                    // reloads replay. Non-empty content is applied to the native engine at once,
                    // without waiting for the loaded flag.
                    newStockInfo = db.RequestString;
                    if (newStockInfo != "")
                    {
                        LogWriter.Write("数据进程", string.Format("更新键盘精灵股票信息。\r\n更新内容：{0}", newStockInfo), LogScope.Normal);
                        if (EMGUpdateSecuAsstInfo(newStockInfo) == 0)
                        {
                            LogWriter.Write("数据进程", string.Format("更新键盘精灵股票信息成功。\r\n更新内容：{0}", newStockInfo), LogScope.Normal);
                        }
                        LogWriter.Write("数据进程", string.Format("更新键盘精灵股票信息完成。\r\n更新内容：{0}", newStockInfo), LogScope.Normal);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 数据初始化方法
        /// </summary>
        /// <returns></returns>
        public static string LoadSecuData()
        {
            // IsDebug selects the native initialisation; otherwise the managed arrays are built
            // from the data file.
            if (IsDebug)
                return InitiaterSecuDataUsingCPlusPlus();
            return InitiateSecuData3();
        }

        /// <summary>
        /// 检测请求的  codeBegin  是否存在于缓缓存中
        /// </summary>
        /// <param name="codeBegin"></param>
        /// <param name="cachedDic"></param>
        /// <returns></returns>
        private static bool IsExistInCacheByTotalMatch(string codeBegin, ref SortedList<SecuAsstSortData, MatchResultData> cachedDic)
        {
            bool isExist = false;

            // List.Find returns a default pair with null key and value when nothing matches, so
            // comparing with default tells a hit from a miss. Keys are compared exactly and with
            // case, and when a keyword was cached twice the earlier entry is returned.
            KeyValuePair<string, SortedList<SecuAsstSortData, MatchResultData>> preSearchCacheItem = preMatchCache.Find(t => (t.Key.Equals(codeBegin)));

            if (!preSearchCacheItem.Equals(default(KeyValuePair<string, SortedList<SecuAsstSortData, MatchResultData>>)))
            {
                cachedDic = preSearchCacheItem.Value;
                isExist = true;
            }

            return isExist;
        }

        /// <summary>
        /// 添加缓存
        /// </summary>
        /// <param name="codeBegin"></param>
        /// <param name="preAllMatchedSecurity"></param>
        private static void UpdateSearchCache2(string codeBegin, SortedList<SecuAsstSortData, MatchResultData> preAllMatchedSecurity)
        {
            // Appends without checking for the same keyword. When the list reaches 21 entries the
            // oldest is removed, so at most 20 stay.
            preMatchCache.Add(new KeyValuePair<string, SortedList<SecuAsstSortData, MatchResultData>>(codeBegin, preAllMatchedSecurity));

            if (preMatchCache.Count == 21)
            {
                preMatchCache.RemoveAt(0);
            }
        }

        #region 键盘精灵数据初始化

        /// <summary>
        /// 键盘精灵数据初始化方法--从文件加载证券数据，并按板块存储
        /// </summary>
        public static string InitiateSecuData3()
        {
            // Builds the managed search data. Without the KeySprite data file nothing is loaded
            // and only the elapsed-time text is returned; on an exception the text gets " 加载失败。"
            // and the exception appended instead.
            string returnString = "";
            try
            {
                Stopwatch stopw = new Stopwatch();
                stopw.Start();

              IApp _app = CyriTo.ServiceHelper.GetService<IApp>();
                // The source lives under NecessaryData and the export under Quoto, both below
                // _app.DataDir.
                string securityFilePath =_app.DataDir+ "NecessaryData\\KeySprite";

                string allStockFilePath = _app.DataDir + "Quoto\\AllStockData";

                PriroVel.Common.Utility utility = new PriroVel.Common.Utility();
                if (File.Exists(securityFilePath))
                {
                    // The previous structure is replaced, not merged.
                    allSortedSecurityStruct3 = utility.GetAllSecurityInfoAndOrderByCategoryStoreInArray(securityFilePath);

                    // Every key of the new structure is appended to allSearchBaseCategory, the
                    // candidate list for ByCategory searches.
                    foreach (string key in allSortedSecurityStruct3.Keys)//板块名称
                    {
                        //根据需求设置需要搜索的类型 
                        allSearchBaseCategory.Add(key);
                    }
                    //用户配置
                    lstSecuAsstUserConfig.Clear();
                    System.IO.DirectoryInfo dir = PublicPath.Instance.HostDir;
                    string userPath = string.Format("{0}{1}", dir.Parent.FullName, @"\user\login\");
                    string xmlfile = string.Format("{0}{1}{2}", userPath, UserId, @"\SecuAsst");
                    lstSecuAsstUserConfig = Utility.GetUserConfigData(xmlfile);

                    //将证券信息写入文件
                    using (FileStream allStockFS = System.IO.File.Create(allStockFilePath))
                    {
                        StringBuilder builder;
                        using (StreamWriter sw = new StreamWriter(allStockFS))
                        {
                            builder = new StringBuilder();
                            List<string[]> secuList;
                            foreach (KeyValuePair<string, List<string[]>> kv in allSortedSecurityStruct3)
                            {
                                secuList = kv.Value;
                                foreach (var item in secuList)
                                {
                                    builder.AppendFormat("{0}◎{1}◎{2}◎{3}", item[0], item[2], item[15], item[5]);
                                    builder.AppendLine();
                                }
                            }
                            // WriteLine adds a line break after the last row's own AppendLine, so
                            // the file ends with an empty line.
                            sw.WriteLine(builder.ToString());
                            builder = null;
                        }
                    }
                }
                stopw.Stop();
                returnString += "\r\n键盘精灵加载用时" + stopw.ElapsedMilliseconds.ToString() + "毫秒";
            }
            catch (Exception e)
            {
                returnString += " 加载失败。" + e.ToString();
            }
            return returnString;
        }


        //解析键盘精灵类型的数据结构
        private static void ClearAllSecuType()
        {
            // Empties each code list before clearing the dictionary, so any code still holding one
            // of those lists sees it empty too.
            if (allSecuType != null)
            {
                List<string> tmpSecuTypes = null;
                foreach (var k in allSecuType.Keys)
                {
                    tmpSecuTypes = allSecuType[k];
                    if (tmpSecuTypes != null)
                    {
                        tmpSecuTypes.Clear();
                    }
                }
                allSecuType.Clear();
            }
        }

        /// <summary>
        /// 上海行情的需求，在类型文件中加入菜单的数据
        /// 从配置文件中读取功能列表
        /// 
        /// 2014-04-20 修改两处：
        /// 1.配置文件的文件名由“FunctionList” 改为“GongNengMenu”
        /// 2.文件位置由原来与执行文件相同该为放置在资源数据("\NecessaryData\")下的KeySprite目录下。
        /// </summary>
        private static void UpdateTypeNotHasMemn()
        {
            // Adds the menu pair ",999|259" to the 功能 record of the type file when that pair is
            // missing.
            string SharePath = PublicPath.Instance.SdataDir;

            //键盘精灵Url文件夹
            string CfgPath = SharePath + "KeySprite\\";

            //文件名
            string typeFilePath = CfgPath + "type";

            string content = "";
            string menu = "";

            System.Text.StringBuilder menuBuilder = new System.Text.StringBuilder();
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

            LogWriter.Write("数据进程", string.Format("如果Type文件中不含有菜单的配置信息，则添加。"), LogScope.Normal);

            try
            {
                LogWriter.Write("数据进程", string.Format("菜单的配置信息添加开始。"), LogScope.Normal);
                if (!File.Exists(typeFilePath))
                {
                    return;
                }
                content = File.ReadAllText(typeFilePath);
                if (content == null || content == "")
                {
                    return;
                }

                // IndexOf finds the first 功能 anywhere in the text, and the record is taken up to
                // the next '}'. Example: "X$1|1}功能$5|5}Y$2|2}" yields menu "功能$5|5" and is
                // rewritten as "X$1|1}功能$5|5,999|259}Y$2|2}".
                int startIndex = content.IndexOf(FUNCTION_NAME);
                if (startIndex < 0)
                {
                    return;
                }
                int endIndex = content.IndexOf(SEPARATER_1, startIndex);

                if (endIndex < 0)
                {
                    return;
                }
                menu = content.Substring(startIndex, endIndex - startIndex);
                menuBuilder.Append(SEPARATER_5);
                menuBuilder.Append(USER_MENU_TYPE);
                menuBuilder.Append(SEPARATER_3);
                menuBuilder.Append(USER_MENU_COUNT);

                // If the pair is already present the file is left as it is, so running this again
                // changes nothing.
                if (menu.Contains(menuBuilder.ToString()))
                    return;

                stringBuilder.Append(content.Substring(0, startIndex));
                stringBuilder.Append(menu);
                stringBuilder.Append(menuBuilder.ToString());
                stringBuilder.Append(content.Substring(endIndex));

                // The old file is deleted and the new text written as UTF-8.
                File.Delete(typeFilePath);
                File.WriteAllText(typeFilePath, stringBuilder.ToString(), Encoding.UTF8);
                LogWriter.Write("数据进程", string.Format("菜单的配置信息添加成功。"), LogScope.Normal);
            }
            catch (Exception e)
            {
                LogWriter.Write("数据进程", string.Format("菜单的配置信息添加发生错误!\r\n{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Detail);
            }
            finally
            {
                menuBuilder = null;
                stringBuilder = null;
                SharePath = null; 
                CfgPath = null; 
                typeFilePath = null; 
                content = null;
                menu = null; 
            }
        }

        private static string InitiaterSecuDataUsingCPlusPlus()
        {
            // Native-path load. In this order, it rebuilds allSecuType from the type file, adds
            // Url entries, reads the user configuration and initialises the native engine from the
            // KeySprite folder.
            string SharePath = PublicPath.Instance.SdataDir;
            //键盘精灵Url文件夹
            string CfgPath = SharePath + "KeySprite\\";
            //键盘精灵类型文件
            string typeFile = CfgPath + "type";
            //键盘精灵URL文件
            string UrlFile = CfgPath + "Url";
            string[] records = null;
            try
            {
                // The type table is rebuilt from scratch on every call, unlike allSecuUrl, which
                // only gains new keys.
                ClearAllSecuType();

                if (File.Exists(typeFile))
                {
                    LogWriter.Write("数据进程", string.Format("初始化键盘精灵的类型匹配关系。"), LogScope.Normal);
                    records = File.ReadAllText(typeFile).Split("}".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    #region 解析键盘精灵数据
                    if (records != null)
                    {
                        foreach (string record in records)
                        {
                            // Each record is name$code|x,code|x…, and only the codes before '|'
                            // are kept. Example: "指数$1|a,2|b" maps 指数 to [1, 2].
                            string key = record.Substring(0, record.IndexOf("$"));
                            string value = record.Substring(record.IndexOf("$") + 1);

                            //2014-04-20 上证指数的需求
                            if(key==FUNCTION_NAME)
                            {
                                // The 功能 record also gets code 999, the type LoadFunctionSecu
                                // registers, so menu entries take part in 功能 searches; only the
                                // 999 before '|' is stored.
                                value = value + ",999|999";
                            }

                            // Two records with the same name merge their codes into one list.
                            if (!allSecuType.ContainsKey(key))
                            {
                                allSecuType.Add(key, new List<string>());
                            }
                            foreach (string subitem in value.Split(",".ToCharArray()))
                            {
                                // A code pair without '|' makes Substring throw; the catch logs
                                // it, and the Url, configuration and native steps after it are
                                // skipped.
                                allSecuType[key].Add(subitem.Substring(0, subitem.IndexOf("|")));
                            }
                            // Category names go into allSearchBaseCategory in file order.
                            allSearchBaseCategory.Add(key);
                        }
                    }
                    #endregion
                    LogWriter.Write("数据进程", string.Format("初始化键盘精灵的类型匹配关系成功。"), LogScope.Normal);
                }

                if (File.Exists(UrlFile))
                {
                    LogWriter.Write("数据进程", string.Format("存储菜单跳转的键值对信息。"), LogScope.Normal);
                    // The Url file uses the same key$value} records as Url1; existing keys keep
                    // their first value.
                    records = File.ReadAllText(UrlFile).Split(SEPARATER_1.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (records != null)
                    {
                        foreach (string record in records)
                        {
                            string key = record.Substring(0, record.IndexOf(SEPARATER_2));
                            string value = record.Substring(record.IndexOf(SEPARATER_2)+1);
                            if (!allSecuUrl.ContainsKey(key))
                            {
                                allSecuUrl.Add(key, value);
                            }
                            key = null;
                            value = null;
                        }
                    }
                    LogWriter.Write("数据进程", string.Format("存储菜单跳转的键值对信息成功。"), LogScope.Normal);
                }

                //用户配置
                lstSecuAsstUserConfig.Clear();
                System.IO.DirectoryInfo dir = PublicPath.Instance.HostDir;
                string userPath = string.Format("{0}{1}", dir.Parent.FullName, @"\user\login\");
                string xmlfile = string.Format("{0}{1}{2}", userPath, UserId, @"\SecuAsst");
                // UserId is not assigned anywhere in this class, so the path uses whatever value
                // it holds when the load runs.
                lstSecuAsstUserConfig = Utility.GetUserConfigData(xmlfile);
                // 登录前(主窗体未建)读不到配置时，第一次检索再读
                needUpdateSecuAsstCfgService = lstSecuAsstUserConfig.Count == 0;
                Stopwatch stopw = new Stopwatch();
                stopw.Start();

                // The native engine receives the KeySprite folder path itself, with its trailing
                // backslash.
                int returnValue = EMGInitSecu(CfgPath);

                if (returnValue == 0)
                {
                    LogWriter.Write("数据进程", string.Format("初始化键盘精灵数据成功"), LogScope.Normal);
                    Trace.WriteLine("初始化键盘精灵数据成功!");
                }
                else
                {
                    LogWriter.Write("数据进程", string.Format("初始化键盘精灵数据失败"), LogScope.Normal);
                    Trace.WriteLine("初始化键盘精灵数据失败!");
                }

                stopw.Stop();
                Trace.WriteLine(string.Format("加载键盘精灵耗时{0}", stopw.ElapsedMilliseconds));
            }
            catch (Exception e)
            {
                LogWriter.Write("数据进程", string.Format("初始化键盘精灵数据失败!\r\n{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Detail);
            }
            finally
            {
                SharePath = null; 
                CfgPath = null; 
                typeFile = null; 
                UrlFile = null; 
                records = null; 
            }
            // The same text is returned whether or not a step failed; failures show only in the
            // log and trace output.
            return "初始化成功";
        }

        /// <summary>
        /// 预加证市场36单个字母和汉字的值 --3.7的版本，
        /// </summary>
        private static void LoadSecuCodePreCacheFor36Characters3()
        {
            try
            {
                List<MatchResultData> matchedDatas;
                // Adds an empty result list for each word in Const.PreLoadWords that is not yet a
                // key; existing lists stay untouched.
                foreach (string preLoadWord in PriroVel.Common.Const.PreLoadWords)
                {
                    matchedDatas = new List<MatchResultData>();

                    if (!preMatchCache36ForCharacterData.ContainsKey(preLoadWord))
                    {
                        preMatchCache36ForCharacterData.Add(preLoadWord, matchedDatas);
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 键盘精灵核心方法
        /// <summary>
        /// 检索板块数据并返回检索结果
        /// </summary>
        /// <param name="requestFilterCode">件盘输入的字符串</param>
        /// <param name="requestLstBlockTypes">客户端传过来的键盘精灵分区的各个类型</param>
        /// <returns>匹配的结果</returns>
        private static List<MatchResultData> FilterSecuAsst3(string requestFilterCode, List<string> requestLstBlockTypes)
        {
            // The first character picks which fields are tested. Digits '0' to '9' test fields 0
            // and 1, ASCII letters test 0, 1 and 3, characters from U+4E00 to U+9FA5 test field 2,
            // and anything else tests 0 to 3. Example: "60" tests {0,1} and "中" tests {2}.
            int matchKey = requestFilterCode.ToCharArray()[0];
            byte[] matchedKeyIndex;
            if (matchKey >= 48 && matchKey <= 57)
            {
                matchedKeyIndex = new byte[] { 0, 1 };
            }
            else if ((matchKey >= 65 && matchKey <= 90) || (matchKey >= 97 && matchKey <= 122))
            {
                matchedKeyIndex = new byte[] { 0, 1, 3 };
            }
            else if ((matchKey >= 0x4e00 && matchKey <= 0x9FA5))
            {
                matchedKeyIndex = new byte[] { 2 };
            }
            else
            {
                matchedKeyIndex = new byte[] { 0, 1, 2, 3 };
            }

            SortedList<SecuAsstSortData, MatchResultData> allSortedMatchedSecuritys = new SortedList<SecuAsstSortData, MatchResultData>();

            if (requestFilterCode != null && requestFilterCode.Length > 0)
            {
                SortedList<SecuAsstSortData, MatchResultData> cacheInfo = new SortedList<SecuAsstSortData, MatchResultData>();
                // An exactly cached keyword is reused unless a configuration update is pending,
                // because cached results were ranked with the old category order.
                if (IsExistInCacheByTotalMatch(requestFilterCode, ref cacheInfo)&&(!needUpdateSecuAsstCfgService))
                {
                    allSortedMatchedSecuritys = cacheInfo;
                }
                else
                {
                    // Short keywords and keywords with three or four leading digits go to the
                    // prefix search, everything else to the substring search; see
                    // CheckThreeLenthDigital.
                    allSortedMatchedSecuritys = CheckThreeLenthDigital(requestFilterCode) ? FilterSecurityBlockForOneWord3(requestFilterCode, requestLstBlockTypes, matchedKeyIndex) : FilterSecurityBlock3(requestFilterCode, requestLstBlockTypes, matchedKeyIndex);
                }
            }
            List<MatchResultData> result = new List<MatchResultData>();
            // Values come out in the SortedList's key order, which SecuAsstSortData's comparison
            // decides.
            foreach (MatchResultData item in allSortedMatchedSecuritys.Values)
            {
                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// 检索单个证券板块- 
        /// </summary>
        /// <param name="codeBegin">键盘精灵输入的字符串</param>
        /// <param name="lstCategoryKeys">键盘精灵输入字符串匹配的产品类型</param>
        /// <param name="matchedKeyIndex"> 0 1 2 3;搜索码的位置码</param>
        /// <returns>查询结果</returns>
        private static SortedList<SecuAsstSortData, MatchResultData> FilterSecurityBlockForOneWord3(string codeBegin, List<string> lstCategoryKeys, byte[] matchedKeyIndex)
        {
            // Prefix search: a row matches when one of the chosen fields, upper-cased, starts with
            // the keyword. BlockId records the category's 1-based position in lstCategoryKeys.
            SortedList<SecuAsstSortData, MatchResultData> allSortedMatchedSecurity = new SortedList<SecuAsstSortData, MatchResultData>(11);
            byte blockNameCount = 0;
            string firstWord = string.Empty;
            SecuAsstSortData smr = null;

            try
            {
                blockNameCount = 0;
                firstWord = string.Empty;
                int postion = 0;

                foreach (string category in lstCategoryKeys)
                {
                    blockNameCount++;
                    // The 50-hit limit is checked only when moving to the next category, so one
                    // large category can push postion well past 50 before the search stops.
                    if (postion > 50)
                    {
                        UpdateSearchCache3(codeBegin, allSortedMatchedSecurity);
                        return allSortedMatchedSecurity;
                    }
                    List<string[]> lstCodeInfo = new List<string[]>();
                    if (allSortedSecurityStruct3.TryGetValue(category, out lstCodeInfo))
                    {
                        if (postion > 50)
                        {
                            UpdateSearchCache3(codeBegin, allSortedMatchedSecurity);
                            return allSortedMatchedSecurity;
                        }
                        foreach (string[] info in lstCodeInfo)
                        {
                            string matchFiled = string.Empty;
                            firstWord = string.Empty;
                            MatchResultData mr = new MatchResultData();
                            foreach (byte index in matchedKeyIndex)
                            {
                                string field = info[index].ToUpper();
                                if (field.StartsWith(codeBegin))
                                {
                                    // postion counts every field that matched, including rows
                                    // later skipped as duplicates.
                                    postion++;
                                    matchFiled = field;

                                    // Since the field starts with the keyword, this gives -1 for
                                    // an exact match and otherwise position 0 with firstWord the
                                    // whole field; for keyword "60", the field "600" gives
                                    // position 0 and firstWord "600".
                                    if (matchFiled.Equals(codeBegin))
                                    {
                                        mr.MatchStartPostion = -1;
                                        firstWord = matchFiled;
                                    }
                                    else if (matchFiled.Contains(codeBegin))
                                    {
                                        mr.MatchStartPostion = matchFiled.IndexOf(codeBegin);
                                        firstWord = matchFiled.Substring(mr.MatchStartPostion);
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                    smr = new SecuAsstSortData();
                                    smr.MatchStartPostion = mr.MatchStartPostion;
                                    smr.BlockId = blockNameCount;
                                    smr.Index = index;
                                    smr.FirstMatchWord = firstWord;
                                    smr.StockCd = info[0].ToUpper();
                                    mr.MatchFiledValue = matchFiled;
                                    mr.Value = info[0] + "¶" + info[2];
                                    // A row whose sort key is already present is skipped. The
                                    // break leaves the field loop either way, so each row adds at
                                    // most one entry.
                                    if (allSortedMatchedSecurity.ContainsKey(smr))
                                        break;
                                    allSortedMatchedSecurity.Add(smr, mr);
                                    // When an 11th entry arrives the last one in sort order is
                                    // removed, keeping the best ten.
                                    if (allSortedMatchedSecurity.Count == 11)
                                    {
                                        allSortedMatchedSecurity.RemoveAt(10);
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }
                // With fewer than ten results the substring search runs instead and caches its own
                // result, and this prefix result is not cached. For example "60" with four prefix
                // hits goes on to FilterSecurityBlock3.
                if (allSortedMatchedSecurity.Count < 10)
                {
                    return FilterSecurityBlock3(codeBegin, lstCategoryKeys, matchedKeyIndex);
                }
            }
            catch
            {
                // On an exception the partial result is returned without being cached.
                return allSortedMatchedSecurity;
            }

            UpdateSearchCache3(codeBegin, allSortedMatchedSecurity);
            return allSortedMatchedSecurity;
        }

        /// <summary>
        /// 搜索板块类型数据，返回结果，仅当长度大于 1 的搜索时被调用
        /// </summary>
        /// <param name="codeBegin">键盘精灵输入的字符串</param>
        /// <param name="lstCategoryKeys">键盘精灵输入字符串匹配的产品类型</param>
        /// <param name="matchedKeyIndex"> 0 1 2 3;搜索码的位置码</param>
        /// <returns>查询结果，key=codeBegin：搜索码，value=匹配后的搜索字符串（前后加上了分隔符及套数据项）</returns>
        private static SortedList<SecuAsstSortData, MatchResultData> FilterSecurityBlock3(string codeBegin, List<string> lstCategoryKeys, byte[] matchedKeyIndex)
        {
            // Substring search over the chosen categories. Results are kept to the best ten by the
            // same rule of removing the 11th, and the scan stops after 21 matched rows.
            SortedList<SecuAsstSortData, MatchResultData> allSortedMatchedSecurity = new SortedList<SecuAsstSortData, MatchResultData>(11);
            byte blockNameCount = 0;
            string firstWord = string.Empty;
            int postion = 0;
            SecuAsstSortData smr = null;

            blockNameCount = 0;
            foreach (string category in lstCategoryKeys)//产品种类；类型数目
            {
                blockNameCount++;

                List<string[]> lstCodeInfo = new List<string[]>();
                if (allSortedSecurityStruct3.TryGetValue(category, out lstCodeInfo))
                {
                    foreach (string[] info in lstCodeInfo)
                    {
                        bool existTotalMatched = false;
                        // A quick check over every field of the row, ignoring case, skips rows in
                        // which no field contains the keyword before any upper-casing. A row can
                        // pass through a field outside matchedKeyIndex and still fail the test
                        // below.
                        foreach (string item in info)
                        {
                            if (item.IndexOf(codeBegin, StringComparison.OrdinalIgnoreCase) > -1)
                            {
                                existTotalMatched = true;
                                break;
                            }
                        }
                        if (!existTotalMatched)
                            continue;

                        MatchResultData mr = new MatchResultData();
                        string matchFiled;
                        firstWord = "";
                        matchFiled = string.Empty;
                        bool isMatched = false;
                        byte matchedIndex = 0;
                        // The first field in matchedKeyIndex order that matches wins, not the one
                        // with the earliest position. Example: keyword "AB" with index order
                        // {0,1,3}, field 0 "XAB" and field 1 "AB" picks field 0, position 1 and
                        // firstWord "AB".
                        foreach (byte item in matchedKeyIndex)
                        {
                            matchFiled = info[item].ToUpper();
                            if (matchFiled.Equals(codeBegin))
                            {
                                {
                                    mr.MatchStartPostion = -1;
                                    firstWord = matchFiled;
                                    matchedIndex = item;
                                    isMatched = true;
                                    break;
                                }
                            }
                            else if (matchFiled.Contains(codeBegin))
                            {
                                {
                                    mr.MatchStartPostion = matchFiled.IndexOf(codeBegin);
                                    firstWord = matchFiled.Substring(mr.MatchStartPostion);
                                    matchedIndex = item;
                                    isMatched = true;
                                    break;
                                }
                            }
                        }
                        if (isMatched)
                        {
                            postion++;
                            smr = new SecuAsstSortData();
                            smr.MatchStartPostion = mr.MatchStartPostion;
                            smr.BlockId = blockNameCount;
                            smr.Index = matchedIndex;
                            smr.FirstMatchWord = firstWord;
                            smr.StockCd = info[0].ToUpper();
                            mr.MatchFiledValue = matchFiled;
                            mr.Value = info[0] + "¶" + info[2];
                            // Duplicate sort keys are skipped but are still counted in postion.
                            if (!allSortedMatchedSecurity.ContainsKey(smr))
                            {
                                allSortedMatchedSecurity.Add(smr, mr);
                                if (allSortedMatchedSecurity.Count == 11)
                                    allSortedMatchedSecurity.RemoveAt(10);
                            }
                            // After the 21st matched row the partial result is cached and
                            // returned; this stop is separate from the ten-entry cap.
                            if (postion > 20)
                            {
                                UpdateSearchCache3(codeBegin, allSortedMatchedSecurity);
                                return allSortedMatchedSecurity;
                            }
                        }
                    }
                }
            }

            UpdateSearchCache3(codeBegin, allSortedMatchedSecurity);

            return allSortedMatchedSecurity;
        }

        /// <summary>
        /// 检索证券缓存
        /// </summary>
        /// <param name="codeBegin">证券代码</param>
        /// <param name="cachedDic">缓存中的证券信息</param>
        /// <returns>证券信息</returns>
        private static SortedList<SecuAsstSortData, MatchResultData> SearchInCache3(string codeBegin, SortedList<SecuAsstSortData, MatchResultData> cachedDic)
        {
            // Narrows a cached result to entries whose matched field contains the keyword. The
            // returned list keeps the best ten, while dicCacheAdded keeps every hit, and for
            // keywords longer than three characters that full set is cached under the new keyword.
            SortedList<SecuAsstSortData, MatchResultData> allSortedMatchedSecurity = new SortedList<SecuAsstSortData, MatchResultData>(11);
            SortedList<SecuAsstSortData, MatchResultData> dicCacheAdded = new SortedList<SecuAsstSortData, MatchResultData>();

            foreach (KeyValuePair<SecuAsstSortData, MatchResultData> data in cachedDic)
            {
                if (data.Value.MatchFiledValue.Contains(codeBegin))
                {
                    dicCacheAdded.Add(data.Key, data.Value);
                    allSortedMatchedSecurity.Add(data.Key, data.Value);
                    if (allSortedMatchedSecurity.Count == 11)
                    {
                        allSortedMatchedSecurity.RemoveAt(10);
                    }
                }
            }

            if (codeBegin.Length > 3)
            {
                //进行缓存检索的情况下，出预加缓存的数据外，将返回值（dicCacheAdded）也加入到匹配结果缓存里边（作为下次搜索可命中的缓存）。
                UpdateSearchCache3(codeBegin, dicCacheAdded);
            }
            return allSortedMatchedSecurity;
        }

        /// <summary>
        /// if codeBegin exist in preMatchCache
        /// </summary>
        /// <param name="codeBegin"></param>
        /// <param name="isTotalMatched"></param>
        /// <param name="cachedDic"></param>
        /// <returns></returns>
        private static bool IsExistInCache3(string codeBegin, ref bool isTotalMatched, ref SortedList<SecuAsstSortData, MatchResultData> cachedDic)
        {
            //先根据codeBegin查询缓存
            //如果存在，直接获取；
            //如果结果存在部分匹配，将取最后一个.

            bool isExist = false;

            //总体匹配的
            KeyValuePair<string, SortedList<SecuAsstSortData, MatchResultData>> preSearchCacheItem = preMatchCache.Find(t => (t.Key.Equals(codeBegin)));
            //部分匹配的
            SortedList<int, SortedList<SecuAsstSortData, MatchResultData>> preSearchCacheItems = new SortedList<int, SortedList<SecuAsstSortData, MatchResultData>>();

            // An exact keyword hit is used directly. Otherwise every cached keyword the request
            // starts with, ignoring case, is collected by its length and the longest one is used.
            // Example: cached "6", "60" and "61" with request "605" pick "60".
            if (!preSearchCacheItem.Equals(default(KeyValuePair<string, SortedList<SecuAsstSortData, MatchResultData>>)))
            {
                cachedDic = preSearchCacheItem.Value;
                isExist = true;
                isTotalMatched = true;
            }
            else
            {
                isTotalMatched = false;
                foreach (KeyValuePair<string, SortedList<SecuAsstSortData, MatchResultData>> item in preMatchCache)
                {
                    if (codeBegin.StartsWith(item.Key, StringComparison.OrdinalIgnoreCase))
                    {
                        preSearchCacheItems.Add(item.Key.Length, item.Value);
                    }
                }
                if (preSearchCacheItems.Count > 0)
                {
                    isExist = true;
                    // A SortedList keyed by length holds its values in ascending length, so the
                    // last one belongs to the longest prefix.
                    cachedDic = preSearchCacheItems.Values[preSearchCacheItems.Count - 1];
                }
            }
            return isExist;
        }

        /// <summary>
        /// if codeBegin exist in preMatchCache
        /// only total match 
        /// </summary>
        /// <param name="codeBegin"></param>
        /// <param name="cachedDic"></param>
        /// <returns></returns>
        private static bool IsExistInCacheByTotalMatch3(string codeBegin, ref SortedList<SecuAsstSortData, MatchResultData> cachedDic)
        {
            //先根据codeBegin查询缓存
            //如果存在，直接获取；
            bool isExist = false;

            KeyValuePair<string, SortedList<SecuAsstSortData, MatchResultData>> preSearchCacheItem = preMatchCache.Find(t => (t.Key.Equals(codeBegin)));

            if (!preSearchCacheItem.Equals(default(KeyValuePair<string, SortedList<string, MatchResultData>>)))
            {
                cachedDic = preSearchCacheItem.Value;
                isExist = true;
            }

            return isExist;
        }
        

        /// <summary>
        /// 添加缓存
        /// </summary>
        /// <param name="codeBegin"></param>
        /// <param name="preAllMatchedSecurity"></param>
        private static void UpdateSearchCache3(string codeBegin, SortedList<SecuAsstSortData, MatchResultData> preAllMatchedSecurity)
        {
            // Used by the managed search methods; it works like UpdateSearchCache2. Example: with
            // 20 entries, adding one makes 21, and the first keyword cached is dropped.
            preMatchCache.Add(new KeyValuePair<string, SortedList<SecuAsstSortData, MatchResultData>>(codeBegin, preAllMatchedSecurity));

            if (preMatchCache.Count == 21)
            {
                preMatchCache.RemoveAt(0);
            }
        }

        /// <summary>
        /// 根据证券代码获取所有产品的数据
        /// </summary>
        /// <param name="secuCode"></param>
        /// <returns></returns>
        private Security SearchSecuFromCode(string secuCode)
        {
            Security security = null;
            // Scans every row of every category and does not stop at a hit, so when a code appears
            // in several categories the last match wins. Codes are compared ignoring case, and
            // rows need at least 15 fields because index 14 is read.
            foreach (KeyValuePair<string, List<string[]>> item in allSortedSecurityStruct3)
            {
                foreach (string[] record in item.Value)
                {
                    if (secuCode.Equals(record[0], StringComparison.OrdinalIgnoreCase))
                    {
                        security = new Security();
                        if (record[0] != null)
                            security.EmCode = record[0];
                        if (record[1] != null)
                            security.ChineseAbridge = record[1];
                        if (record[2] != null)
                            security.Chinese = record[2];
                        if (record[3] != null)
                            security.ShortCut = record[3];
                        int orderNum;
                        // OrderNum is set only when field 4 parses as an integer.
                        if (record[4] != null && int.TryParse(record[4], out orderNum))
                            security.OrderNum = orderNum;
                        if (record[6] != null)
                            security.EnglishAbridge = record[6];
                        if (record[7] != null)
                            security.English = record[7];
                        if (record[8] != null)
                            security.UserDefine = record[8];
                        if (record[9] != null)
                            security.Url = record[9];
                        if (record[10] != null)
                            security.Remark = record[10];
                        if (record[11] != null)
                            security.Type = record[11];
                        if (record[12] != null)
                            security.SecurityCode = record[12];
                        if (record[13] != null)
                            security.MarketRelation = record[13];
                        if (record[5] != null)//2014-07-12 增加StrTypeCode和StrMarketCode
                            security.StrTypeCode = record[5];
                        if (record[14] != null)
                            security.StrMarketCode = record[14];
                    }
                }
            }
            return security;

        }

        /// <summary>
        /// 根据证券代码获取所有产品的数据--通过EMGFindOneSecu接口来实现
        /// </summary>
        /// <param name="secuCode"></param>
        /// <returns></returns>
        private Security SearchSecuFromCode5(string secuCode)
        {
            Security security = null;
            try
            {
                // On the first lookup the native order is set to all visible categories with 功能
                // first. The flag is set only when EMGSetSecuOrder returns 0, so a failed attempt
                // is repeated on the next lookup.
                if (!firstSetSecuOrderForSecu)
                {

                    List<string> secuTyps = FiterSecuCategoryKeys(allSearchBaseCategory, true);
                    List<string> secuOrderValues = new List<string>();
                    List<string> secuTypeValues;
                    foreach (string blockType in secuTyps)
                    {
                        secuTypeValues = null;
                        if (allSecuType.TryGetValue(blockType, out secuTypeValues))
                        {
                            secuOrderValues.AddRange(secuTypeValues);
                        }
                    }
                    //set search order.
                    StringBuilder sb = new StringBuilder();

                    foreach (string blockType in secuOrderValues)
                    {
                        sb.AppendFormat("{0},", blockType);
                    }
                    string newSearchOrder = sb.ToString().TrimEnd(",".ToCharArray());
                    if (EMGSetSecuOrder(newSearchOrder) == 0)
                    {
                        firstSetSecuOrderForSecu = true;
                    }
                }
                StringBuilder strResult = new StringBuilder(4096);
                int returnValue = EMGFindOneSecu(secuCode, strResult);
                if (returnValue == 0)
                {
                    string searchResult = strResult.ToString();
                    // After the cut at "\t\n", trailing '}' characters are trimmed. Only text that
                    // then splits into exactly six '$' fields is used; any other count, including
                    // output holding several records, returns null, as does an empty result.
                    string repeatShieldResult = searchResult.Substring(0, searchResult.IndexOf(SEPARATER_4)).TrimEnd("}".ToCharArray());

                    if (!string.IsNullOrEmpty(repeatShieldResult))
                    {
                        string[] repeatShieldResultDatas = repeatShieldResult.Split(SEPARATER_2.ToCharArray());
                        if (repeatShieldResultDatas.Length == 6)
                        {
                            security = new Security();
                            security.EmCode = repeatShieldResultDatas[0];
                            // SecurityCode is the code up to its first '.', so "C1.XX" gives "C1",
                            // and a code without '.' is used whole. Menu entries of type 功能 get an
                            // empty SecurityCode below.
                            security.SecurityCode = repeatShieldResultDatas[0].Contains(".") ? repeatShieldResultDatas[0].Substring(0, repeatShieldResultDatas[0].IndexOf(".")) : repeatShieldResultDatas[0];
                            security.Chinese = repeatShieldResultDatas[1];
                            security.UserDefine = repeatShieldResultDatas[4];
                            security.StrTypeCode = repeatShieldResultDatas[5];
                            // Type is the category name looked up from the type code in field 5,
                            // and it is empty when no category lists that code.
                            security.Type = GetTypeFromTypeCode(repeatShieldResultDatas[5]);
                            if (security.Type.Equals(FUNCTION_NAME))
                            {
                                security.SecurityCode = string.Empty;
                            }
                            string tmp2 = string.Empty;
                            allSecuUrl.TryGetValue(repeatShieldResultDatas[0], out tmp2);
                            security.Url = tmp2;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogWriter.Write("数据进程", string.Format("SearchSecuFromCode5发生错误!\r\n{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Detail);
            }
            return security;
        }

        /// <summary>
        /// 根据类型编码获取类型的名称
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private static string GetTypeFromTypeCode(string p)
        {
            // Linear search over the categories in the dictionary's enumeration order; the first
            // one whose list contains the code wins. Example: "999" resolves to 功能 because the
            // native loader appends it there.
            string name = string.Empty;
            foreach (var item in allSecuType)
            {
                if (item.Value.Contains(p))
                {
                    name = item.Key;
                    break;
                }
            }
            return name;
        }

        /// <summary>
        /// 调用第三方的c++实现的方法 提供搜索菜单数据的结果
        /// </summary>
        /// <param name="requestFilterCode">件盘输入的字符串</param>
        /// <param name="requestBlockTypes">客户端传过来的键盘精灵分区的各个类型</param>
        /// <returns>匹配的结果</returns>
        private List<string> MatchSecuAsst(string[] requestFilterCode, string[] requestBlockTypes)
        {
            // Builds one field-index set per keyword with the same first-character rule as
            // FilterSecuAsst3, then runs the exact-match overload.
            List<byte[]> matchedKeyIndex = new List<byte[]>();
            for (int i = 0; i < requestFilterCode.Length; i++)
            {
                int matchKey = requestFilterCode[i].ToCharArray()[0];
                if (matchKey >= 48 && matchKey <= 57)
                {

                    matchedKeyIndex.Add(new byte[2] { 0, 1 });
                    int requestNumber;
                    // Digit keywords that parse as an int get ".SH" appended in the caller's array
                    // itself, so "123" becomes "123.SH". A digit string beyond the int range, such
                    // as one of eleven digits, fails TryParse and stays unchanged.
                    if (int.TryParse(requestFilterCode[i], out requestNumber) && (!requestFilterCode[i].Contains(".")))
                        requestFilterCode[i] = string.Format("{0}.SH", requestFilterCode[i]);
                }
                else if ((matchKey >= 65 && matchKey <= 90) || (matchKey >= 97 && matchKey <= 122))
                {
                    matchedKeyIndex.Add(new byte[3] { 0, 1, 3 });
                }
                else if (matchKey >= 0x4e00 && matchKey <= 0x9FA5)
                {
                    matchedKeyIndex.Add(new byte[1] { 2 });

                }
                else
                {
                    matchedKeyIndex.Add(new byte[4] { 0, 1, 2, 3 });
                }

            }

            return MatchSecuAsst(requestFilterCode, requestBlockTypes, matchedKeyIndex);

        }

        /// <summary>
        /// 调用第三方的c++实现的方法 提供搜索菜单数据的结果
        /// </summary>
        /// <param name="requestFilterCode">件盘输入的字符串</param>
        /// <param name="blockType">客户端传过来的键盘精灵分区的各个类型</param>
        /// <param name="matchedKeyIndex">搜索标识</param>
        /// <returns>匹配的结果</returns>
        private List<string> MatchSecuAsst(string[] requestFilterCode, string[] blockType, List<byte[]> matchedKeyIndex)
        {
            // Compares fields exactly, ignoring case, against the '◎'-joined keys of
            // allSortedSecurityStruct, and each hit adds "field0|field2" once. Example: key
            // "C1◎A◎N1◎B" and keyword "b" with fields {0,1,3} adds "C1|N1".
            List<string> searchResult = new List<string>();

            for (int i = 0; i < requestFilterCode.Length; i++)
            {
                foreach (string blockName in blockType)
                {
                    SortedList<string, string> secuList = new SortedList<string, string>();
                    if (allSortedSecurityStruct.TryGetValue(blockName, out secuList))
                    {
                        foreach (KeyValuePair<string, string> item in secuList)
                        {
                            string[] key = item.Key.Split(new char[] { '◎' });
                            string resValue = string.Format("{0}|{1}", key[0], key[2]);
                            //extract stockcode and stockname
                            foreach (byte index in matchedKeyIndex[i])
                            {
                                if ((key[index].Equals(requestFilterCode[i], StringComparison.OrdinalIgnoreCase)) && (!searchResult.Contains(resValue)))
                                {
                                    searchResult.Add(resValue);
                                }
                            }
                        }
                    }
                }
            }
            return searchResult;
        }

        /// <summary>
        /// 调用第三方的c++实现的方法 提供搜索菜单数据的结果
        /// </summary>
        /// <param name="requestFilterCode">件盘输入的字符串</param>
        /// <param name="requestBlockTypes">键盘精灵分区的各个类型</param>
        /// <returns>匹配的结果</returns>
        private List<string> MatchSecuAsstFromKeyBoardService(string[] requestFilterCode, string[] requestBlockTypes)
        {
            // Resolves the categories to type codes, sets the native order and runs one native
            // search per keyword, keeping only the first record of each result as "f0$f1$f4$f5".
            // Example: first record "C1$N1$AB$X$7$T" gives "C1$N1$7$T"; identical strings from
            // different keywords are kept once.
            List<string> searchResult = new List<string>();

            List<string> lstBaseRequestBlockTypes = new List<string>();
            foreach (string blockType in requestBlockTypes)
            {
                List<string> secuTypeValues = null;
                if (allSecuType.TryGetValue(blockType, out secuTypeValues))
                {
                    lstBaseRequestBlockTypes.AddRange(secuTypeValues);
                }
            }//set search order.
            StringBuilder sb = new StringBuilder();
            foreach (string blockType in lstBaseRequestBlockTypes)
            {
                sb.AppendFormat("{0},", blockType);
            }
            string strRequestBlockTypes = sb.ToString().TrimEnd(",".ToCharArray());
            LogWriter.Write("数据进程", string.Format("开始设置键盘精灵查询的顺序 EMGSetSecuOrder，循序为：{0}", strRequestBlockTypes), LogScope.Normal);
            // The native order is set on every call and kept in lastSearchOrder, so the next
            // keyword search sets its own order again.
            EMGSetSecuOrder(strRequestBlockTypes);
            lastSearchOrder = strRequestBlockTypes;
            LogWriter.Write("数据进程", string.Format("设置键盘精灵查询的顺序 EMGSetSecuOrder 结束，循序为：{0}", strRequestBlockTypes), LogScope.Normal);
            //search security.
            StringBuilder strResult = new StringBuilder(4096);

            foreach (string filterCode in requestFilterCode)
            {
                // The same StringBuilder is passed for every keyword; its text is read only after
                // a 0 return.
                if (EMGFindSecu(filterCode, strResult) == 0)
                {
                    string strSearchResult = strResult.ToString();
                    string strRepeatShieldResult = strSearchResult.Substring(0, strSearchResult.IndexOf(SEPARATER_4)).TrimEnd("}".ToCharArray());
                    if (!string.IsNullOrEmpty(strRepeatShieldResult))
                    {
                        char[] SEPARATOR_SEUC = "}".ToCharArray();
                        char[] SEPARATOR_TYPE_SEC = "$".ToCharArray();
                        string[] records = strRepeatShieldResult.Split(SEPARATOR_SEUC, StringSplitOptions.RemoveEmptyEntries);
                        if (records != null)
                        {
                            string[] recordDatas = null;
                            if (records.Length >= 1)
                            {
                                recordDatas = records[0].Split(SEPARATOR_TYPE_SEC);
                                // A first record with fewer than six fields adds nothing for that
                                // keyword.
                                if (recordDatas.Length >= 6)
                                {
                                    string resultWord = string.Format("{0}${1}${2}${3}",recordDatas[0],recordDatas[1], recordDatas[4], recordDatas[5]);
                                    if (!searchResult.Contains(resultWord))
                                    {
                                        searchResult.Add(resultWord);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return searchResult;
        }

        /// <summary>
        /// 将客户端的模块名称转换为键盘精灵的产品类别名称
        /// </summary>
        /// <param name="requestLstBlockTypes">模块名称</param>
        /// <returns>产品类别名称</returns>
        private static List<string> ConvertModuleNametoCode(List<string> requestLstBlockTypes)
        {
            // Maps client module names to category names in input order; unknown names are dropped
            // and repeats kept. Example: [tabHS, tabGN, tabXX] gives [沪深股票, 功能]. The input list is
            // left unchanged and a new list is returned.
            List<string> lstCategory = new List<string>();
            string category;
            foreach (string moduleName in requestLstBlockTypes)
            {
                category = string.Empty;
                switch (moduleName)
                {
                    case "tabGG":
                        category = "香港股票";
                        break;
                    case "tabHS":
                        category = "沪深股票";
                        break;
                    case "tabSB":
                        category = "三板股票";
                        break;
                    case "tabJJ":
                        category = "基金";
                        break;
                    case "tabZS":
                        category = "指数";
                        break;
                    case "tabZQ":
                        category = "债券";
                        break;
                    case "tabQH":
                        category = "期货";
                        break;
                    case "tabLC":
                        category = "理财";
                        break;
                    case "tabLL":
                        category = "利率";
                        break;
                    case "tabGN":
                        category = FUNCTION_NAME;
                        break;
                    case "tabMGGP":
                        category = "美国股票";
                        break;
                    case "tabWH":
                        category = "外汇";
                        break;
                    case "tabWPQH":
                        category = "外盘期货";
                        break;
                }
                if (category != null && category.Length > 0)
                {
                    lstCategory.Add(category);
                }
            }
            return lstCategory;
        }

        /// <summary>
        /// 获取排序字典中最后一项的键
        /// </summary>
        /// <param name="allSortedMatchedSecurity"></param>
        /// <returns></returns>
        private static string GetTheLastItemKeyInSortedDictionary(SortedDictionary<string, MatchResultData> allSortedMatchedSecurity)
        {
            // Walks the keys in order up to position Count - 1 and returns that key; an empty
            // dictionary gives lastIndex -1 and returns string.Empty.
            byte index = 0;
            string lastKey = string.Empty;
            int lastIndex = allSortedMatchedSecurity.Count - 1;
            foreach (string key in allSortedMatchedSecurity.Keys)
            {
                if (index == lastIndex)
                {
                    lastKey = key;
                    break;
                }
                index++;
            }
            return lastKey;
        }

        /// <summary>
        /// 将匹配结果格式化为键盘精灵的绘制数据，最多10条
        /// </summary>
        /// <param name="lstMatchResultData">匹配结果</param>
        /// <param name="searchText">搜索的关键字</param>
        /// <returns>绘制数据</returns>
        private static List<SecuAsstDrawData> ForamtSecuAsstDrawData<T>(IDictionary<T, MatchResultData> lstMatchResultData, string searchText)
        {
            // Turns up to ten results into draw data of up to three parts: text before the match,
            // the matched keyword and text after it. Each part is marked as match or not and
            // shortened by Utility.GetLimitedString with limit 11 and a shared running length.
            List<SecuAsstDrawData> lstDrawData = new List<SecuAsstDrawData>();
            List<string> lstStockCode = new List<string>();
            List<string> lstStockName = new List<string>();
            int count = 0;
            int length = 0;
            SecuAsstDrawData drawData = null;
            SecuAsstDrawSingleData singleData = null;
            string[] values;
            foreach (MatchResultData item in lstMatchResultData.Values)
            {
                drawData = new SecuAsstDrawData();
                values = item.Value.Split(new char[] { KEY_SEPARATER });
                if (values.Length >= 2)
                {
                    drawData.StockCode = values[0];
                    drawData.StockName = values[1];
                    drawData.Value = item.Value;
                    // An entry is skipped only when both its code and its name were seen before,
                    // not necessarily on the same earlier entry.
                    if (!lstStockCode.Contains(drawData.StockCode) || !lstStockName.Contains(drawData.StockName))
                    {
                        lstStockCode.Add(drawData.StockCode);
                        lstStockName.Add(drawData.StockName);
                        length = 0;
                        // Position -1, where the whole field equals the keyword, draws the field
                        // alone as the highlighted part.
                        if (item.MatchStartPostion == -1)
                        {
                            singleData = new SecuAsstDrawSingleData();
                            singleData.IsMatchWord = true;
                            singleData.StrValue = item.MatchFiledValue;
                            singleData.StrValue = Utility.GetLimitedString(singleData.StrValue, true, 11, "", ref length);
                            drawData.PreData = singleData;
                        }
                        else if (item.MatchStartPostion == 0)
                        {
                            // Position 0 draws the keyword first, then the rest of the field after
                            // the keyword's length.
                            singleData = new SecuAsstDrawSingleData();
                            singleData.IsMatchWord = true;
                            singleData.StrValue = searchText;
                            drawData.PreData = singleData;
                            singleData.StrValue = Utility.GetLimitedString(singleData.StrValue, true, 11, "", ref length);
                            singleData = new SecuAsstDrawSingleData();
                            singleData.IsMatchWord = false;
                            singleData.StrValue = item.MatchFiledValue.Substring(searchText.Length);
                            drawData.MiddleData = singleData;
                            singleData.StrValue = Utility.GetLimitedString(singleData.StrValue, false, 11, "", ref length);
                        }
                        else
                        {
                            // Other positions put the keyword in the middle, the text before it in
                            // PreData and the rest in PostData. Example: field "XABY", keyword
                            // "AB", position 1 gives "X", "AB", "Y". The middle is limited first,
                            // so the running length counts the keyword before the prefix.
                            singleData = new SecuAsstDrawSingleData();
                            singleData.IsMatchWord = true;
                            singleData.StrValue = searchText;
                            drawData.MiddleData = singleData;
                            singleData.StrValue = Utility.GetLimitedString(singleData.StrValue, true, 11, "", ref length);
                            singleData = new SecuAsstDrawSingleData();
                            singleData.IsMatchWord = false;
                            singleData.StrValue = item.MatchFiledValue.Substring(0, item.MatchStartPostion);
                            drawData.PreData = singleData;
                            singleData.StrValue = Utility.GetLimitedString(singleData.StrValue, true, 11, "", ref length);
                            singleData = new SecuAsstDrawSingleData();
                            singleData.IsMatchWord = false;
                            singleData.StrValue = item.MatchFiledValue.Substring(item.MatchStartPostion + searchText.Length);
                            drawData.PostData = singleData;
                            singleData.StrValue = Utility.GetLimitedString(singleData.StrValue, false, 11, "", ref length);
                        }
                        lstDrawData.Add(drawData);
                        count++;
                        // Stops after ten drawn entries.
                        if (count == 10)
                        {
                            break;
                        }
                    }
                }
            }
            lstStockCode.Clear();
            lstStockName.Clear();
            return lstDrawData;
        }
        #endregion


        #region        分类过滤
        /// <summary>
        /// 获取板块过滤条件
        /// </summary>
        /// <param name="lstKeys"></param>
        /// <param name="isAddGN"></param>
        public static List<string> FiterSecuCategoryKeys(List<string> lstKeys, bool isAddGN)
        {
            // Reads the shared configuration list, and only visible entries count.
            IList<PriroVel.Data.SecuAsstUserConfig> lstUserConfig = lstSecuAsstUserConfig;
            List<PriroVel.Data.SecuAsstUserConfig> lstTmp = new List<PriroVel.Data.SecuAsstUserConfig>();
            foreach (PriroVel.Data.SecuAsstUserConfig item in lstUserConfig)
            {
                if (item.IsVisiable)
                {
                    lstTmp.Add(item);
                }
            }
            // Sorted by SecuCategorySortNo; List.Sort is not stable, so entries with equal numbers
            // can come out in any order.
            lstTmp.Sort(delegate(PriroVel.Data.SecuAsstUserConfig x, PriroVel.Data.SecuAsstUserConfig y)
            {
                return x.SecuCategorySortNo.CompareTo(y.SecuCategorySortNo);
            });
            List<string> data = new List<string>();
            if (isAddGN)
            {
                // 功能 is added first without looking at the configuration, so it can appear twice
                // when a visible configuration entry for 功能 also matches. Example: configs 基金
                // (sort 2), 指数 (sort 1) and hidden 债券, with keys [基金, 指数, 债券] and isAddGN true,
                // give [功能, 指数, 基金].
                data.Add(FUNCTION_NAME);
            }
            foreach (var item in lstTmp)
            {
                // An entry counts when the keys contain either its display name or its key, and
                // the name is what is returned.
                if (lstKeys.Contains(item.SecuCategoryName)|| lstKeys.Contains(item.SecuCategoryKey))
                {
                    data.Add(item.SecuCategoryName);
                }
            }
            return data;
        }
        #endregion
        /// <summary>
        /// 判断是否为长度不超过2，或前3位为数字的长度为3、4的搜索码
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private static bool CheckThreeLenthDigital(string code)
        {
            // Keywords of up to two characters, empty ones included, return true. Longer ones
            // count the digits among the first three characters: "600" and "6001" return true,
            // while "60A", "600A" and "60001" return false, since a four-character keyword also
            // needs a digit in fourth place and five or more characters always give false.
            var tmp = code.ToCharArray();
            if (tmp != null && tmp.Length <= 2)
            {
                return true;
            }
            byte t = 0;
            for (byte i = 0; i < 3; i++)
            {
                char ch = tmp[i];
                if (ch >= '0' && ch <= '9')
                {
                    t++;
                }
            }
            if (tmp.Length == 3 && t == 3)
            {
                return true;
            }
            else if (tmp.Length == 4)
            {
                char ch = tmp[3];
                if (ch >= '0' && ch <= '9' && t == 3)
                {
                    return true;
                }

                return false;
            }
            else
            {
                return false;
            }
        }
    }
}
