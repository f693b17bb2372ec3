/*
 * Serves block (sector) trees and member lists to client processes over SeverCallBack messages.
 * The data lives in a native store reached through the static EMGData pass-throughs, and user
 * blocks are mirrored into files. The constructor derives the data paths and starts a background
 * load of the system tree and details. BlockMessageReceived then dispatches each request by type
 * to a handler that waits in CheckBlockLoad, queries or changes the native store, writes any
 * user-block file and replies through db.Response(). User-block paths exist only after a
 * LOADBLOCKDATA request has run InitUserBlock, so handlers that write those files depend on that
 * order. System blocks of type "0" are read from raw files in the money directory, and two codes
 * are read from pre-merged *_TOTAL files.
 */
using System;
using System.Reflection;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EmSocketClient;
using CyriTo;
using LanraVel;
using System.Diagnostics;
using PriroVel;
using System.Threading;

namespace DraviNix
{
    /// <summary>
    /// Hosts the sector (block) tree and member lists for the client processes. Every request
    /// handler and every loader runs under SeverCallBack.secuLock. Handlers also wait for
    /// _blockIsLoaded, so no query runs against a half-loaded native store.
    /// </summary>
    public class ServerBlockService
    {
        /// <summary>
        /// Wire separators used throughout. '}' ends one entry or field, '$' splits a code from its
        /// details or lists ids, '~' ends one block's section, and "\t\n" is the end marker the
        /// native library writes into every output buffer.
        /// </summary>
        public const string SEPARATER_1 = "}";
        /// <summary>
        /// In FilterBlock requests, the prefix-search pairs, SORTBLOCKELEMENTS, UPDATEUSERBLOCKTREE
        /// and the special add and info requests, '$' separates ids or codes.
        /// FINDFIRSTBLOCKELEMENTS and DELETEBLOCKS split their id lists on a literal ',' instead,
        /// and DELETEUSERONESECURITYS splits its codes on '~'. A list format therefore cannot be
        /// assumed from this constant alone; check the handler that parses the request before
        /// changing a client.
        /// </summary>
        public const string SEPARATER_2 = "$";
        /// <summary>
        /// Besides closing a block's section in replies, '~' is also the separator of the code list
        /// in DELETEUSERONESECURITYS requests. FilterBlock strips every trailing copy of it from
        /// its final reply, so a client sees sections separated by '~' but not terminated by one.
        /// </summary>
        public const string SEPARATER_3 = "~";
        /// <summary>
        /// Native results are read only up to this marker. If it is absent, IndexOf returns -1 and
        /// the following ToString/Substring throws, which the surrounding catch then absorbs.
        /// </summary>
        public const string SEPARATER_4 = "\t\n";
        public const string SEPARATER_5 = ",";
        public const string SEPARATER_6 = "|";
        /// <summary>
        /// Payload of the CHECKUSERBLOCKCHANGE broadcast sent after every request that changes a
        /// user block.
        /// </summary>
        public const string USER_BLOCK_CHANGE_MESSAGE = "true|";
        /// <summary>
        /// Tree written to UserBlocks.dat when the user has no tree file yet, so the native
        /// user-block init always has a file to read.
        /// </summary>
        public const string DEFAULT_USER_BLOCK = "0.U$我的自选股$-100.U$0$$AStock$0$1}";

        /// <summary>
        /// Name of the merged detail file inside the combine directory. The constructor appends it
        /// to _initialBlockDir to form _comDescBlockFile. Whether that file exists, together with
        /// its index, decides whether a load can include details or must fall back to the tree
        /// alone.
        /// </summary>
        public const string DescBlockDetailTotal = "BlockDetailTotal";
        /// <summary>
        /// Companion index file name, built the same way into _comDescBlockIndexFile. Every load
        /// path tests it alongside the merged file, and a missing index on its own is enough to
        /// switch the current load to its tree-only branch or to make the older paths rebuild both
        /// files.
        /// </summary>
        public const string DescBlockDetailTotalIndex = "BlockDetailTotalIndex";

        /// <summary>
        /// MAX_DOWN_COUNT is not read anywhere in this class.
        /// </summary>
        public const int MAX_DOWN_COUNT = 3;

        // 封装内融合板块对应的板块Code/文件名称
        public const string BLOCK_CODE_BANK = "305001";     // 银行
        /// <summary>
        /// Name of the merged file for this block inside the money directory. It must equal the
        /// block code plus "_TOTAL", because EMGCombineBlockFile and FilterBlock build the same
        /// name from the code.
        /// </summary>
        public const string FILE_NAME_BANK = "305001_TOTAL";

        /// <summary>
        /// This code joins BLOCK_CODE_BANK in _lstNeedCombineBlockId during construction. That
        /// makes FilterBlock return the pre-merged *_TOTAL file for it instead of scanning and
        /// merging the raw files in the money directory on every request.
        /// </summary>
        public const string BLOCK_CODE_INSURANCE = "304001";        // 保险
        /// <summary>
        /// Follows the same code-plus-"_TOTAL" rule as FILE_NAME_BANK. EMGCombineBlockFile deletes
        /// the old file by this constant but recreates it from the block code, so the two must stay
        /// in step; otherwise a stale file would survive next to the rebuilt one and still be read.
        /// </summary>
        public const string FILE_NAME_INSURANCE = "304001_TOTAL";


        // ！！！！！！！不能更改，否则找不到自选股块！！！！
        public const string USER_BLOCK_TREE_FILENAME = "UserBlocks.dat";

        /// <summary>
        /// CACHE_PATH_USERBLOCKDATA is not referenced in this class. The user block path is built
        /// in InitUserBlock instead.
        /// </summary>
        public const string CACHE_PATH_USERBLOCKDATA = "{0}CustomBlock/{1}";

        /// <summary>
        /// Appended directly to _dataDir. Its trailing backslash is what separates it from the file
        /// names that FilterBlock, FindFirstBlockContainsGivingElements and EMGCombineBlockFile
        /// later concatenate onto _initialBlockDirMoney, since none of them uses Path.Combine.
        /// Dropping the backslash would make every one of those paths point one level up with a
        /// joined name.
        /// </summary>
        public const string STOCKBLOCKDATA_FILE_NAME_MONEY = @"StockBlockData\";
        /// <summary>
        /// Combine directory, passed to the native init and update calls as the detail folder. The
        /// merged detail file and its index are created inside it as well, so removing this folder
        /// takes away all three detail inputs at once and sends the current load and reload down
        /// their tree-only branches.
        /// </summary>
        public const string STOCKBLOCKDATA_FILE_NAME_COMBINE = @"StockBlockDataCombine\";

        /// <summary>
        /// Serializes writers and readers of the merged *_TOTAL files. It is separate from
        /// secuLock, so merging does not need the global lock.
        /// </summary>
        static object _blockCombineFileLock = new object();

        private static volatile object secuLock = new object();

        /// <summary>
        /// False while system blocks load or reload. CheckBlockLoad spins on it. Every load path
        /// sets it back to true in a finally or on each exit, so waiters are always released, even
        /// after a failed load.
        /// </summary>
        private bool _blockIsLoaded;
        /// <summary>
        /// Setting this to false from outside makes every handler that reaches CheckBlockLoad wait
        /// until something sets it back. In this class only the four load and reload methods and
        /// this setter ever set it to true, so a false written here stays until one of them runs.
        /// </summary>
        public bool BlockIsLoaded
        {
            get
            {
                return _blockIsLoaded;
            }
            set
            {
                _blockIsLoaded = value;
            }
        }

        /// <summary>
        /// Root of all system-block paths. The constructor builds every other system path by plain
        /// string concatenation onto it, so it has to end with a directory separator for the
        /// derived names to land inside it rather than beside it.
        /// </summary>
        private string _dataDir = string.Empty;

        /// <summary>
        /// Combine directory, the data root plus StockBlockDataCombine\. It is handed to the native
        /// library as the detail folder and is also the prefix of both merged file names, so moving
        /// it moves all three detail inputs together.
        /// </summary>
        private string _initialBlockDir = string.Empty;
        /// <summary>
        /// Money directory, the data root plus StockBlockData\. Type "0" blocks are read from files
        /// here by name prefix, and the merged *_TOTAL files for the two combined codes also live
        /// here, which is why deletion and reading in EMGCombineBlockFile and FilterBlock both
        /// build on this value.
        /// </summary>
        private string _initialBlockDirMoney = string.Empty;
        /// <summary>
        /// System tree file under NecessaryData. The current load and the current reload both
        /// return early without loading anything when it is missing. The older startup path only
        /// logs its absence and still calls the native library with the path.
        /// </summary>
        private string _blockTreeFile = string.Empty;

        /// <summary>
        /// Empty until the first LOADBLOCKDATA request. InitUserBlock then appends the user id and
        /// "\CustomBlock\" exactly once.
        /// </summary>
        private string userBlockDir = string.Empty;
        /// <summary>
        /// Set only in InitUserBlock. Handlers that write the user tree file need LOADBLOCKDATA to
        /// have run first, because an empty path makes File.WriteAllText throw.
        /// </summary>
        private string userBlockTreeFile = string.Empty;

        /// <summary>
        /// Full path of the merged detail file. The current load and reload attempt the combined
        /// tree-plus-detail native call only when this file, its index and the combine directory
        /// all exist; any one missing sends them to the tree-only call.
        /// </summary>
        private string _comDescBlockFile = string.Empty;
        /// <summary>
        /// Full path of the merged file's index. ReLoadData deletes it together with the merged
        /// file. After the following download, EMGInitSystemBlockInThread finds both missing and
        /// takes its tree-only branch.
        /// </summary>
        private string _comDescBlockIndexFile = string.Empty;

        /// <summary>
        /// 用户身份ID
        /// </summary>
        public static string UserId = "";

        // 需要合并的板块列表
        private List<string> _lstNeedCombineBlockId = new List<string>();

        /// <summary>
        /// Captured once, when the field initializer runs before the constructor body. ReLoadData
        /// subscribes to DownLoadEvent on this instance, and globalService_DownLoadEvent
        /// unsubscribes on the same one. Removing the handler from a different service object would
        /// leave the first subscription in place, so both sides must keep using this field.
        /// </summary>
        private ServerGlobalDataService _globalService = SeverCallBack.GetInstance().GlobalDataService;

        /// <summary>
        /// Last UPDATESTOCKINFO payload. It is kept so ReloadKeySpiritAndBlock can re-apply it
        /// after a reload has rebuilt the native data.
        /// </summary>
        private string newStockInfo = string.Empty;

        /// <summary>
        /// Wires message and reload events, derives all data paths, then starts the system-block
        /// load on a background thread. Requests that arrive before it finishes block in
        /// CheckBlockLoad.
        /// </summary>
        public ServerBlockService()
        {
            // Subscribed before any loading starts, so requests can already arrive. Because
            // _blockIsLoaded still holds its default of false, each request that gets the lock
            // waits in CheckBlockLoad until the background load started below sets the flag.
            SeverCallBack.GetInstance().MessageReceived += new SeverCallBack.MessageReceivedHandler(BlockMessageReceived);

            // The parent of the host directory, not the host directory itself, is where the
            // user\login\ tree used for user blocks begins.
            DirectoryInfo directoryInfo = PublicPath.Instance.HostDir;

            // All system paths hang off the data root by concatenation. With a root of "R\", for
            // example, the merged file becomes "R\StockBlockDataCombine\BlockDetailTotal", its
            // index "R\StockBlockDataCombine\BlockDetailTotalIndex", and the tree file
            // "R\NecessaryData\BLK_BLOCKTREE".
            _dataDir = PublicPath.Instance.SdataDir;
            _initialBlockDir = _dataDir + STOCKBLOCKDATA_FILE_NAME_COMBINE;
            _initialBlockDirMoney = _dataDir + STOCKBLOCKDATA_FILE_NAME_MONEY;
            _comDescBlockFile = _initialBlockDir + DescBlockDetailTotal;
            _comDescBlockIndexFile = _initialBlockDir + DescBlockDetailTotalIndex;
            _blockTreeFile = _dataDir + @"NecessaryData\BLK_BLOCKTREE";

            // The appended literal begins with a backslash because FullName of a non-root
            // directory has none at its end. The result ends with one, so InitUserBlock can append
            // the user id directly and then "\CustomBlock\".
            userBlockDir = string.Format("{0}{1}", directoryInfo.Parent.FullName, @"\user\login\");

            // Only FilterBlock consults this list, to decide which type "0" blocks are answered
            // from a single *_TOTAL file instead of from a prefix scan of the money directory.
            _lstNeedCombineBlockId.Add(BLOCK_CODE_BANK);
            _lstNeedCombineBlockId.Add(BLOCK_CODE_INSURANCE);

            // Loading runs off the constructor thread, because the native init can be slow.
            // _blockIsLoaded stays false until it ends.
            new Thread(new ThreadStart(EMGInitSystemBlockInThread)) { IsBackground = true }.Start();

            // Reload notices from the global data service arrive on whatever thread raises the
            // event. ReloadKeySpiritAndBlock takes SeverCallBack.secuLock itself, so a reload and
            // the request handlers never run at the same time.
            SeverCallBack.GetInstance().GlobalDataService.IsChangeKeySpriteAndStockBlockData += ReloadKeySpiritAndBlock;
            SeverCallBack.GetInstance().UserDataSync.UserBlockDataRefreshEvent += new ServerUserDataSync.UserBlockDataRefreshEventHandle(UserDataSync_UserBlockDataRefreshEvent);
        }

        /// <summary>
        /// Raised when synced user data arrives. It re-inits the native user blocks from the same
        /// directory and tree file that InitUserBlock set, so it depends on LOADBLOCKDATA having
        /// already run.
        /// </summary>
        void UserDataSync_UserBlockDataRefreshEvent()
        {
            LogWriter.Write("用户板块数据更新", string.Format("开始用户板块数据更新。", new object[0]), LogScope.c20debugInfo);

            string msg = "用户板块数据更新";
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write(msg, string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();
            // Taken before CheckBlockLoad, like the message handler does. The background loader
            // takes the same lock for its whole run.
            lock (SeverCallBack.secuLock)
            {
                CheckBlockLoad();
                LogWriter.Write("数据进程", string.Format("开始加载用户板块数据", new object[0]), LogScope.c20debugInfo);
                try
                {
                    // A return of 0 means success. Any other code is only logged, and clients are
                    // not notified.
                    if (EMGInitUserBlock(userBlockDir, userBlockTreeFile) == 0)
                    {
                        LogWriter.Write("数据进程", string.Format("更新用户板块数据成功", new object[0]), LogScope.c20debugInfo);
                    }
                    else
                    {
                        LogWriter.Write("数据进程", string.Format("更新用户板块数据失败", new object[0]), LogScope.c20debugInfo);
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("更新用户板块数据失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }
            }
            LogWriter.Write("用户板块数据更新", string.Format("重新加载用户板块数据结束。", new object[0]), LogScope.c20debugInfo);
            string strEndTime = DateTime.Now.ToString("HH:mm:ss:fff");
            LogWriter.Write("用户板块数据更新", string.Format("结束时间：{0}。", strEndTime), LogScope.c20debugInfo);
            sw.Stop();
            // The stopwatch starts before the lock is requested. The logged time therefore
            // includes waiting for secuLock and for any pending system load, not only the native
            // user-block re-init.
            LogWriter.Write("用户板块数据更新", string.Format("重新加载用户板块数据(UserDataSync_UserBlockDataRefreshEvent)耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);
        }

        /// <summary>
        /// Staged reload: build merged files if missing, update tree, update details, then swap the
        /// tree and detail structures into place. Each stage runs only if the previous one
        /// succeeded. _blockIsLoaded is set true on every path. The merged files are saved to disk
        /// only when all stages succeed.
        /// </summary>
        private void ReloadKeySpiritAndBlockOld(bool isNeedUpdate)
        {
            // The start line is written before the isNeedUpdate check, so a call with false still
            // logs the start in debug mode even though nothing else happens.
            if (LogWriter.DebugMode)
            {
                LogWriter.Write("数据进程", string.Format("开始重新加载板块数据。", new object[0]), LogScope.c20debugInfo);
            }
            // False means there is nothing to reload. It returns before touching _blockIsLoaded,
            // so waiters are unaffected.
            if (!isNeedUpdate)
            {
                return;
            }
            // Set by any failed stage. Inside the lock it gates the later stages; after the lock
            // it decides whether the merged files are saved to disk and whether clients get the
            // reload notice.
            bool isExit = false;
            lock (SeverCallBack.secuLock)
            {
                try
                {
                    // Cleared so request handlers that arrive during the reload wait instead of
                    // reading a structure that is being replaced.
                    _blockIsLoaded = false;
                    try
                    {
                        // Either merged file missing triggers a rebuild of both from the tree file
                        // and the combine directory. When both already exist, this stage is
                        // skipped and counts as success.
                        if (!File.Exists(_comDescBlockFile) || !File.Exists(_comDescBlockIndexFile))
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("板块大文件不存在，生成板块大文件和索引。C++", new object[0]), LogScope.c20debugInfo);
                            }
                            if (EMGCombineBlockDetail(_blockTreeFile, _initialBlockDir, _comDescBlockFile, _comDescBlockIndexFile) == 0)
                            {
                                if (LogWriter.DebugMode)
                                {
                                    LogWriter.Write("数据进程", string.Format("板块大文件不存在，生成板块大文件和索引成功。C++", new object[0]), LogScope.c20debugInfo);
                                }
                            }
                            else
                            {
                                if (LogWriter.DebugMode)
                                {
                                    LogWriter.Write("数据进程", string.Format("板块大文件不存在，生成板块大文件和索引失败。C++", new object[0]), LogScope.c20debugInfo);
                                }
                                isExit = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter.Write("数据进程", string.Format("板块大文件不存在，生成板块大文件和索引失败。", new object[0]), LogScope.c20debugInfo);
                        LogWriter.Write("数据进程", ex.Message, LogScope.c20debugInfo);
                        LogWriter.Write("数据进程", ex.StackTrace, LogScope.c20debugInfo);
                        isExit = true;
                    }
                    // The tree update runs even when the rebuild above set isExit. The first
                    // isExit check that stops later stages comes only after this try, so a failed
                    // rebuild still changes the staged tree.
                    try
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("开始更新板块树。C++", new object[0]), LogScope.c20debugInfo);
                        }
                        if (EMGUpdateSystemBlockTree(_blockTreeFile) == 0)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("更新板块树成功。C++", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                        else
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("更新板块树失败。C++", new object[0]), LogScope.c20debugInfo);
                            }
                            isExit = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("更新板块树失败。C++", new object[0]), LogScope.c20debugInfo);
                            LogWriter.Write("数据进程", ex.Message, LogScope.c20debugInfo);
                            LogWriter.Write("数据进程", ex.StackTrace, LogScope.c20debugInfo);
                        }
                        isExit = true;
                    }
                    // After a failed stage, the flag is still released so waiting handlers proceed
                    // on whatever the native store now holds.
                    if (isExit)
                    {
                        _blockIsLoaded = true;
                    }
                    else
                    {
                        try
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("开始更新板块明细。C++", new object[0]), LogScope.c20debugInfo);
                            }
                            // Reached only when the tree update succeeded. Details are refreshed
                            // from the combine directory against the merged file and index paths
                            // into the staged structures.
                            if (EMGUpdateSystemBlockDetail(_initialBlockDir, _comDescBlockFile, _comDescBlockIndexFile) == 0)
                            {
                                if (LogWriter.DebugMode)
                                {
                                    LogWriter.Write("数据进程", string.Format("更新板块明细成功。C++", new object[0]), LogScope.c20debugInfo);
                                }
                            }
                            else
                            {
                                if (LogWriter.DebugMode)
                                {
                                    LogWriter.Write("数据进程", string.Format("更新板块明细失败。C++", new object[0]), LogScope.c20debugInfo);
                                }

                                isExit = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("更新板块明细失败。C++", new object[0]), LogScope.c20debugInfo);
                                LogWriter.Write("数据进程", ex.Message, LogScope.c20debugInfo);
                                LogWriter.Write("数据进程", ex.StackTrace, LogScope.c20debugInfo);
                            }

                            isExit = true;
                        }

                        if (isExit)
                        {
                            _blockIsLoaded = true;
                        }
                        else
                        {
                            try
                            {
                                if (LogWriter.DebugMode)
                                {
                                    LogWriter.Write("数据进程", string.Format("板块树盘中更新成功后，板块树正式数据结构的更新。C++", new object[0]), LogScope.c20debugInfo);
                                }
                                // The update calls above write into staging structures. These Copy
                                // calls make them current, so the tree copy must follow a
                                // successful tree update.
                                if (CopySystemBlockTreeForUpdate() == 0)
                                {
                                    if (LogWriter.DebugMode)
                                    {
                                        LogWriter.Write("数据进程", string.Format("板块树盘中更新成功后，板块树正式数据结构的更新,更新板块树成功。C++", new object[0]), LogScope.c20debugInfo);
                                    }
                                }
                                else
                                {
                                    if (LogWriter.DebugMode)
                                    {
                                        LogWriter.Write("数据进程", string.Format("板块树盘中更新成功后，板块树正式数据结构的更新, 更新板块树失败。C++", new object[0]), LogScope.c20debugInfo);
                                    }
                                    isExit = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                if (LogWriter.DebugMode)
                                {
                                    LogWriter.Write("数据进程", string.Format("板块树盘中更新成功后，板块树正式数据结构的更新, 更新板块树失败。C++", new object[0]), LogScope.c20debugInfo);
                                    LogWriter.Write("数据进程", ex.Message, LogScope.c20debugInfo);
                                    LogWriter.Write("数据进程", ex.StackTrace, LogScope.c20debugInfo);
                                }
                                isExit = true;
                            }
                            if (isExit)
                            {
                                _blockIsLoaded = true;
                            }
                            else
                            {
                                try
                                {
                                    if (LogWriter.DebugMode)
                                    {
                                        LogWriter.Write("数据进程", string.Format("板块明细盘中更新成功后，板块明细正式数据结构的更新。C++", new object[0]), LogScope.c20debugInfo);
                                    }
                                    // Last stage. Only when this swap returns 0 does isExit stay
                                    // false, which is what later allows the save to disk and the
                                    // client notice.
                                    if (CopySystemBlockDetailForUpdate() == 0)
                                    {
                                        if (LogWriter.DebugMode)
                                        {
                                            LogWriter.Write("数据进程", string.Format("板块明细盘中更新成功后，板块明细正式数据结构的更新,更新板块树成功。C++", new object[0]), LogScope.c20debugInfo);
                                        }
                                    }
                                    else
                                    {
                                        if (LogWriter.DebugMode)
                                        {
                                            LogWriter.Write("数据进程", string.Format("板块明细盘中更新成功后，板块明细正式数据结构的更新, 更新板块树失败。C++", new object[0]), LogScope.c20debugInfo);
                                        }
                                        isExit = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    if (LogWriter.DebugMode)
                                    {
                                        LogWriter.Write("数据进程", string.Format("板块明细盘中更新成功后，板块明细正式数据结构的更新, 更新板块树失败。C++", new object[0]), LogScope.c20debugInfo);
                                        LogWriter.Write("数据进程", ex.Message, LogScope.c20debugInfo);
                                        LogWriter.Write("数据进程", ex.StackTrace, LogScope.c20debugInfo);
                                    }
                                    isExit = true;
                                }
                            }
                        }
                        // Runs on every path that got past the tree update: success, a failed
                        // detail update, or a failed swap. The branch for a failed rebuild or tree
                        // update sets the flag in its own block instead.
                        _blockIsLoaded = true;
                    }
                }
                catch (Exception ex)
                {
                    if (LogWriter.DebugMode)
                    {
                        LogWriter.Write("数据进程", string.Format("ReloadKeySpiritAndBlock（更新板块数据）发生错误! \r\n 错误信息为：{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                    }
                    // An exception that escapes the stage-level catches lands here. Setting isExit
                    // also blocks the save and the client notice after the lock.
                    isExit = true;
                }
            }
            // On failure, the merged files on disk are left as they were, and clients get no
            // reload notice.
            if (isExit)
            {
                return;
            }

            // 将内存数据写到文件里面
            try
            {
                if (LogWriter.DebugMode)
                {
                    LogWriter.Write("数据进程", string.Format("开始将内存数据写到文件里面。C++", new object[0]), LogScope.c20debugInfo);
                }
                // The in-memory merged data is persisted first. EMGDeleteFile is called only after
                // a successful save.
                if (EMGSaveBlockAndIndexFile(_comDescBlockFile, _comDescBlockIndexFile) == 0)
                {
                    if (LogWriter.DebugMode)
                    {
                        LogWriter.Write("数据进程", string.Format("内存数据写到文件成功。C++", new object[0]), LogScope.c20debugInfo);
                    }
                    if (LogWriter.DebugMode)
                    {
                        LogWriter.Write("数据进程", string.Format("开始删除文件。C++", new object[0]), LogScope.c20debugInfo);
                    }
                    // EMGDeleteFile takes no path, so what it removes is decided inside the native
                    // library. A non-zero result is only logged and does not stop the notice
                    // below.
                    if (EMGDeleteFile() == 0)
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("删除文件成功。C++", new object[0]), LogScope.c20debugInfo);
                        }
                    }
                    else
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("删除文件失败。C++", new object[0]), LogScope.c20debugInfo);
                        }
                    }
                }
                else
                {
                    if (LogWriter.DebugMode)
                    {
                        LogWriter.Write("数据进程", string.Format("内存数据写到文件失败。C++", new object[0]), LogScope.c20debugInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                if (LogWriter.DebugMode)
                {
                    LogWriter.Write("数据进程", string.Format("EMGSaveBlockAndIndexFile（内存数据写到文件里面）发生错误! \r\n 错误信息为：{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }
            }

            // Sent whenever all stages succeeded, even if the save or the delete above failed or
            // threw, because those outcomes only reach the log.
            SendReloadBlockSuccess();

            if (LogWriter.DebugMode)
            {
                LogWriter.Write("数据进程", string.Format("重新加载板块数据结束。", new object[0]), LogScope.c20debugInfo);
            }
        }

        /// <summary>
        /// Startup load. If the merged files are missing, they are built. If building fails, the
        /// merged files are deleted and a fresh download is started. Otherwise tree and details are
        /// loaded, and when the merged files already existed, detail updates are applied and saved
        /// back.
        /// </summary>
        private void EMGInitSystemBlockInThreadOld()
        {
            // Read twice later. When true, it skips both the detail update inside the lock and the
            // save to disk after the lock.
            bool hasDownload = false;
            // Any failed step sets it. The first check after the build sends the run to
            // ReLoadData; the later checks make the method return early.
            bool isExit = false;

            lock (SeverCallBack.secuLock)
            {
                try
                {
                    if (LogWriter.DebugMode)
                    {
                        LogWriter.Write("数据进程", string.Format("板块中设置EMGData的日志文件完毕", new object[0]), LogScope.c20debugInfo);
                    }
                    // 当前阳光线板块文件中没有内融合板块数据，合并板块明细文件
                    if (!File.Exists(_comDescBlockFile) || !File.Exists(_comDescBlockIndexFile))
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("板块大文件不存在，生成板块大文件和索引。", new object[0]), LogScope.c20debugInfo);
                        }
                        // A missing tree file is only logged here. The combine call below still
                        // runs with that path, and its return value alone decides whether this run
                        // continues or goes to ReLoadData.
                        if (!File.Exists(_blockTreeFile))
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("板块树文件不存在， 路径：{0}。", _blockTreeFile), LogScope.c20debugInfo);
                            }
                        }
                        // Builds both merged files from the tree file and the combine directory.
                        // Success continues to the load below; failure sets isExit and leads to
                        // ReLoadData.
                        if (EMGCombineBlockDetail(_blockTreeFile, _initialBlockDir, _comDescBlockFile, _comDescBlockIndexFile) == 0)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("板块大文件不存在，生成板块大文件和索引成功。", new object[0]), LogScope.c20debugInfo);
                                LogWriter.Write("数据进程", string.Format("开始删除文件。C++", new object[0]), LogScope.c20debugInfo);
                                if (EMGDeleteFile() == 0)
                                {
                                    LogWriter.Write("数据进程", string.Format("删除文件成功。C++", new object[0]), LogScope.c20debugInfo);
                                }
                                else
                                {
                                    LogWriter.Write("数据进程", string.Format("删除文件失败。C++", new object[0]), LogScope.c20debugInfo);
                                }
                            }
                        }
                        else
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("板块大文件不存在，生成板块大文件和索引失败。", new object[0]), LogScope.c20debugInfo);
                            }

                            isExit = true;
                        }

                        // Marks that the merged files were just built, so the later
                        // update-and-save steps are skipped for this run.
                        hasDownload = true;
                    }
                }
                catch (Exception ex)
                {
                    isExit = true;
                    if (LogWriter.DebugMode)
                    {
                        LogWriter.Write("数据进程", string.Format("板块大文件不存在，生成板块大文件和索引失败。", new object[0]), LogScope.c20debugInfo);
                        LogWriter.Write("数据进程", ex.Message, LogScope.c20debugInfo);
                        LogWriter.Write("数据进程", ex.StackTrace, LogScope.c20debugInfo);
                    }
                }

                if (isExit)
                {
                    // On failure, the load is retried through ReLoadData, which deletes the merged
                    // files and downloads again. _blockIsLoaded stays false until that retry's
                    // load finishes.
                    Thread threadReLoadData = new Thread(ReLoadData) { IsBackground = true };
                    threadReLoadData.Start();
                    return;
                }

                // 加载板块数据
                try
                {
                    if (LogWriter.DebugMode)
                    {
                        LogWriter.Write("数据进程", string.Format("开始加载系统板块树和板块明细", new object[0]), LogScope.c20debugInfo);
                    }
                    // As above, a missing tree file is only logged; the combined load call below
                    // still runs with the path, and its result decides what happens next.
                    if (!File.Exists(_blockTreeFile))
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("板块树文件不存在， 路径：{0}。", _blockTreeFile), LogScope.c20debugInfo);
                        }
                    }

                    // Loads tree and details together in one native call. A non-zero result sets
                    // isExit, and the method then returns before the detail update stage.
                    if (EMGInitSystemBlockBlockTreeDetail(_blockTreeFile, _initialBlockDir, _comDescBlockFile, _comDescBlockIndexFile) == 0)
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("加载系统板块树和板块明细成功。", new object[0]), LogScope.c20debugInfo);
                        }
                    }
                    else
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("加载系统板块树和板块明细失败。", new object[0]), LogScope.c20debugInfo);
                        }
                        isExit = true;
                    }
                }
                catch (Exception ex)
                {
                    isExit = true;
                    if (LogWriter.DebugMode)
                    {
                        LogWriter.Write("数据进程", string.Format("加载系统板块树和板块明细失败。", new object[0]), LogScope.c20debugInfo);
                        LogWriter.Write("数据进程", ex.Message, LogScope.c20debugInfo);
                        LogWriter.Write("数据进程", ex.StackTrace, LogScope.c20debugInfo);
                    }
                }

                if (isExit)
                {
                    return;
                }

                // Only when the merged files pre-existed are the pending detail updates applied on
                // top of them.
                if (!hasDownload)
                {
                    try
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("开始更新板块明细。C++", new object[0]), LogScope.c20debugInfo);
                        }
                        // Applies pending detail updates on top of the merged data loaded above,
                        // using the same combine directory and merged file paths as the load.
                        if (EMGUpdateSystemBlockDetail(_initialBlockDir, _comDescBlockFile, _comDescBlockIndexFile) == 0)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("更新板块明细成功。C++", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                        else
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("更新板块明细失败。C++", new object[0]), LogScope.c20debugInfo);
                            }

                            isExit = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        isExit = true;
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("EMGInitSystemBlock发生错误! \r\n 错误信息为：{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                            LogWriter.Write("数据进程", ex.Message, LogScope.c20debugInfo);
                            LogWriter.Write("数据进程", ex.StackTrace, LogScope.c20debugInfo);
                        }
                    }

                    if (isExit)
                    {
                        // On a failed detail update, the flag is released and the method returns
                        // at once, skipping both the swap and the save.
                        _blockIsLoaded = true;
                        return;
                    }
                    else
                    {
                        try
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("板块明细盘中更新成功后，板块明细正式数据结构的更新。C++", new object[0]), LogScope.c20debugInfo);
                            }
                            // Swaps the updated detail structure into place. A failure here still
                            // reaches the flag assignment below, but then skips the save through
                            // isExit.
                            if (CopySystemBlockDetailForUpdate() == 0)
                            {
                                if (LogWriter.DebugMode)
                                {
                                    LogWriter.Write("数据进程", string.Format("板块明细盘中更新成功后，板块明细正式数据结构的更新,更新板块树成功。C++", new object[0]), LogScope.c20debugInfo);
                                }
                            }
                            else
                            {
                                if (LogWriter.DebugMode)
                                {
                                    LogWriter.Write("数据进程", string.Format("板块明细盘中更新成功后，板块明细正式数据结构的更新, 更新板块树失败。C++", new object[0]), LogScope.c20debugInfo);
                                }
                                isExit = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("板块明细盘中更新成功后，板块明细正式数据结构的更新, 更新板块树失败。C++", new object[0]), LogScope.c20debugInfo);
                                LogWriter.Write("数据进程", ex.Message, LogScope.c20debugInfo);
                                LogWriter.Write("数据进程", ex.StackTrace, LogScope.c20debugInfo);
                            }
                            isExit = true;
                        }
                    }
                }
                // Set while secuLock is still held but before the save below. Once the lock is
                // released, waiting handlers can query the native store while the save runs
                // outside the lock.
                _blockIsLoaded = true;
                // 系统板块加载完毕
                if (LogWriter.DebugMode)
                {
                    LogWriter.Write("数据进程", string.Format("系统板块加载完毕", new object[0]), LogScope.c20debugInfo);
                }
            }
            if (isExit)
            {
                return;
            }
            // 将内存数据写到文件里面
            if (!hasDownload)
            {
                // The save runs outside secuLock and after the flag was set, so handlers may
                // already be querying the native store while the merged file and index are being
                // written.
                try
                {
                    if (LogWriter.DebugMode)
                    {
                        LogWriter.Write("数据进程", string.Format("开始将内存数据写到文件里面。C++", new object[0]), LogScope.c20debugInfo);
                    }
                    if (EMGSaveBlockAndIndexFile(_comDescBlockFile, _comDescBlockIndexFile) == 0)
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("内存数据写到文件成功。C++", new object[0]), LogScope.c20debugInfo);
                        }
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("开始删除文件。C++", new object[0]), LogScope.c20debugInfo);
                        }
                        if (EMGDeleteFile() == 0)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("删除文件成功。C++", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                        else
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("删除文件失败。C++", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                    }
                    else
                    {
                        isExit = true;
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("内存数据写到文件失败。C++", new object[0]), LogScope.c20debugInfo);
                        }
                    }
                }
                catch (Exception ex)
                {
                    isExit = true;
                    if (LogWriter.DebugMode)
                    {
                        LogWriter.Write("数据进程", string.Format("EMGSaveBlockAndIndexFile（内存数据写到文件里面）发生错误! \r\n 错误信息为：{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Active reload entry point, raised by the global data service and by
        /// RELOADKEYSPIRITANDBLOCK. Non-zero native results are logged but still count as a
        /// completed reload. Only an exception suppresses the client notifications.
        /// </summary>
        private void ReloadKeySpiritAndBlock(bool isNeedUpdate)
        {
            if (LogWriter.DebugMode)
            {
                LogWriter.Write("数据进程重新加载板块数据", string.Format("开始重新加载板块数据。", new object[0]), LogScope.c20debugInfo);
            }
            string msg = "数据进程重新加载板块数据";
            string strBeginTime = "开始时间：{0}。";
            // The start line is written unconditionally, before the isNeedUpdate check, so a call
            // with false leaves a start entry with no matching end entry.
            LogWriter.Write(msg, string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();
            // When isNeedUpdate is false, it returns after logging the start time, and the
            // stopwatch is not reported.
            if (!isNeedUpdate)
            {
                return;
            }
            // Set only by the catch below. A non-zero native result does not set it, so notices
            // still go out after a native failure.
            bool isExit = false;
            // Stays true only when the detail directory and both merged files exist. If any is
            // missing, only the tree is updated, so a reload never tries to rebuild details from
            // absent files.
            bool isDetailExit = true;
            // Waits for any handler or loader holding secuLock, so a reload never starts in the
            // middle of a request. When called from BlockMessageReceived, the same thread already
            // holds the lock.
            lock (SeverCallBack.secuLock)
            {
                try
                {
                    _blockIsLoaded = false;
                    // A missing tree file aborts inside the lock. The finally still sets
                    // _blockIsLoaded, but the early return skips both client notifications.
                    if (!File.Exists(_blockTreeFile))
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程重新加载板块数据", string.Format("板块树文件不存在， 路径：{0}。", _blockTreeFile), LogScope.c20debugInfo);
                        }
                        return;
                    }

                    // A missing combine directory does not abort the reload. It only clears
                    // isDetailExit, which turns this run into a tree-only update.
                    if (!Directory.Exists(_initialBlockDir))
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程重新加载板块数据", string.Format("板块明细目录不存在， 路径：{0}。", _initialBlockDir), LogScope.c20debugInfo);
                        }
                        isDetailExit = false;
                    }
                    if (!File.Exists(_comDescBlockFile))
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程重新加载板块数据", string.Format("板块文件不存在， 路径：{0}。", _comDescBlockFile), LogScope.c20debugInfo);
                        }
                        isDetailExit = false;
                    }
                    if (!File.Exists(_comDescBlockIndexFile))
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程重新加载板块数据", string.Format("板块文件不存在， 路径：{0}。", _comDescBlockIndexFile), LogScope.c20debugInfo);
                        }
                        isDetailExit = false;
                    }
                    int result = 0;
                    if (isDetailExit)
                    {
                        // Return codes used below: 0 is success, 2 is a damaged tree file, 3 is a
                        // damaged index file, and 4 is a damaged merged file. Other codes are not
                        // logged.
                        result = EMGUpdateSystemBlockBlockTreeDetail(_blockTreeFile, _initialBlockDir, _comDescBlockFile, _comDescBlockIndexFile);
                        if (result == 0)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程重新加载板块数据", string.Format("更新板块数据成功。", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                        else if (result == 2)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程重新加载板块数据", string.Format("加载板块数据失败，板块树文件损坏。", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                        else if (result == 3)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程重新加载板块数据", string.Format("加载板块数据失败，板块索引文件损坏。", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                        else if (result == 4)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程重新加载板块数据", string.Format("加载板块数据失败，板块大文件损坏。", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                    }
                    else
                    {
                        // Tree-only update. Apart from 0, only code 2 is logged here; any other
                        // code passes without a log line.
                        result = EMGOnlyUpdateSystemBlockTree(_blockTreeFile);
                        if (result == 0)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程重新加载板块数据", string.Format("只更新板块树成功。", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                        else if (result == 2)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程重新加载板块数据", string.Format("只更新板块树失败，板块树文件损坏。", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                    }


                    // The reload rebuilds native detail data, so the last stock-info update is
                    // applied again here. Otherwise it would be lost until the next
                    // UPDATESTOCKINFO.
                    if (newStockInfo != null && newStockInfo.Length > 0)
                    {
                        LogWriter.Write("数据进程", string.Format("更新板块股票信息。\r\n更新内容：{0}", newStockInfo), LogScope.c1general);
                        // Re-applied under the same lock, right after the native data was rebuilt.
                        // A non-zero result is not logged as a failure, and the completion line is
                        // written either way.
                        if (EMGUpdateBlockDetailInfo(newStockInfo) == 0)
                        {
                            LogWriter.Write("数据进程", string.Format("更新板块股票信息成功。\r\n更新内容：{0}", newStockInfo), LogScope.c1general);
                        }
                        LogWriter.Write("数据进程", string.Format("更新股板块票信息完成。\r\n更新内容：{0}", newStockInfo), LogScope.c1general);
                    }
                }
                catch (Exception ex)
                {
                    if (LogWriter.DebugMode)
                    {
                        LogWriter.Write("数据进程重新加载板块数据", string.Format("ReloadKeySpiritAndBlock（更新板块数据）发生错误! \r\n 错误信息为：{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                    }
                    isExit = true;
                }
                finally
                {
                    // Released in finally so handlers blocked in CheckBlockLoad resume even if the
                    // reload threw.
                    _blockIsLoaded = true;
                }
            }
            // Clients are told about the reload, and quotes are asked to reload, only when no
            // exception occurred. A failing native return code still leads to these messages.
            if (!isExit)
            {
                SendReloadBlockSuccess();

                SeverCallBack.GetInstance().GlobalDataService.SendReloadQuoto(1);

                if (LogWriter.DebugMode)
                {
                    LogWriter.Write("数据进程重新加载板块数据", string.Format("发送板块改变消息,板块中！", new object[0]), LogScope.c20debugInfo);
                }
            }
            if (LogWriter.DebugMode)
            {
                LogWriter.Write("数据进程重新加载板块数据", string.Format("重新加载板块数据结束。", new object[0]), LogScope.c20debugInfo);
            }
            string strEndTime = DateTime.Now.ToString("HH:mm:ss:fff");
            LogWriter.Write("数据进程重新加载板块数据", string.Format("结束时间：{0}。", strEndTime), LogScope.c20debugInfo);
            sw.Stop();
            // When the tree file is missing, the return inside the lock also skips these end
            // lines, so only the start time of that run appears in the log.
            LogWriter.Write("数据进程重新加载板块数据", string.Format("重新加载板块数据(ReloadKeySpiritAndBlock)耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);
        }

        /// <summary>
        /// Sends RELOADBLOCKSUCCESS with "True". It is sent after a completed reload and after each
        /// LOADBLOCKDATA.
        /// </summary>
        private void SendReloadBlockSuccess()
        {
            // Built fresh instead of from a request's Response(), and no ReceivePID is set here,
            // unlike the per-client messages in BroadcastMessageToAllClient. How it is routed is
            // left to SeverCallBack.Send.
            ProcessMessage outputMessage = new ProcessMessage();
            outputMessage.RequestType = "RELOADBLOCKSUCCESS";
            // Convert.ToString(true) yields "True", the same text that bool.ToString() gives in
            // the other replies, so clients can compare it the same way.
            outputMessage.RequestString = Convert.ToString(true);
            SeverCallBack.GetInstance().Send(outputMessage);
        }

        /// <summary>
        /// Startup load now in use. It loads tree and details together when every detail file
        /// exists, otherwise the tree alone. _blockIsLoaded is set in finally, so waiters are
        /// released even on failure or when the tree file is missing.
        /// </summary>
        private void EMGInitSystemBlockInThread()
        {
            bool isExit = false;
            int result = 0;
            // Held for the whole load. A LOADBLOCKDATA or any other request that arrives first
            // therefore waits on the lock, or gives it up inside CheckBlockLoad until this load
            // finishes.
            lock (SeverCallBack.secuLock)
            {
                try
                {
                    if (LogWriter.DebugMode)
                    {
                        LogWriter.Write("数据进程", string.Format("加载板块数据开始", new object[0]), LogScope.c20debugInfo);
                    }
                    // From here on, isExit means "all detail inputs are present". Any missing
                    // directory or file below clears it.
                    isExit = true;
                    if (!File.Exists(_blockTreeFile))
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("板块树文件不存在， 路径：{0}。", _blockTreeFile), LogScope.c20debugInfo);
                        }
                        // Without a tree file nothing is loaded. The finally still flips
                        // _blockIsLoaded, so handlers then run against an empty native store.
                        return;
                    }

                    // In debug mode, each missing input is logged separately before the branch
                    // decision, so a single run shows every absent path, not just the first one
                    // found.
                    if (!Directory.Exists(_initialBlockDir))
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("板块明细目录不存在， 路径：{0}。", _initialBlockDir), LogScope.c20debugInfo);
                        }
                        isExit = false;
                    }
                    if (!File.Exists(_comDescBlockFile))
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("板块文件不存在， 路径：{0}。", _comDescBlockFile), LogScope.c20debugInfo);
                        }
                        isExit = false;
                    }
                    if (!File.Exists(_comDescBlockIndexFile))
                    {
                        if (LogWriter.DebugMode)
                        {
                            LogWriter.Write("数据进程", string.Format("板块文件不存在， 路径：{0}。", _comDescBlockIndexFile), LogScope.c20debugInfo);
                        }
                        isExit = false;
                    }

                    result = 0;
                    if (isExit)
                    {
                        // Codes are the same as the reload: 0 is ok, 2 is tree, 3 is index, and 4
                        // is merged file damaged.
                        result = EMGInitSystemBlockBlockTreeDetail(_blockTreeFile, _initialBlockDir, _comDescBlockFile, _comDescBlockIndexFile);
                        if (result == 0)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("加载板块数据成功。", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                        else if (result == 2)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("加载板块数据失败，板块树文件损坏。", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                        else if (result == 3)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("加载板块数据失败，板块索引文件损坏。", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                        else if (result == 4)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("加载板块数据失败，板块大文件损坏。", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                    }
                    else
                    {
                        // Tree-only load. Detail lookups then depend on what the native library
                        // can serve without the merged files.
                        result = EMGInitSystemBlockTree(_blockTreeFile);
                        if (result == 0)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("只加载板块树成功。", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                        else if (result == 2)
                        {
                            if (LogWriter.DebugMode)
                            {
                                LogWriter.Write("数据进程", string.Format("只加载板块树失败，板块树文件损坏。", new object[0]), LogScope.c20debugInfo);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the native calls are only logged. The thread's starter gets
                    // no signal, and the finally still releases waiting handlers.
                    if (LogWriter.DebugMode)
                    {
                        LogWriter.Write("数据进程", string.Format("EMGSaveBlockAndIndexFile（加载板块数据）发生错误! \r\n 错误信息为：{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                        LogWriter.Write("数据进程", ex.Message, LogScope.c20debugInfo);
                        LogWriter.Write("数据进程", ex.StackTrace, LogScope.c20debugInfo);
                    }
                }
                finally
                {
                    _blockIsLoaded = true;
                }
            }
        }

        /// <summary>
        /// 合并板块文件
        /// </summary>
        private void EMGCombineBlockFile(string initialBlockDirMoney)
        {
            // Held for the whole rebuild, so FilterBlock never reads a *_TOTAL file that is half
            // deleted or half written.
            lock (_blockCombineFileLock)
            {
                // 需要合并的板块ID
                List<string> blockCodes = new List<string>();
                // Codes and file names are kept in two parallel lists. Deletion walks the names
                // and rebuilding walks the codes, so both lists must name the same blocks.
                blockCodes.Add(BLOCK_CODE_BANK);
                blockCodes.Add(BLOCK_CODE_INSURANCE);

                List<string> blockFileNames = new List<string>();
                blockFileNames.Add(FILE_NAME_BANK);
                blockFileNames.Add(FILE_NAME_INSURANCE);

                // Working variables are declared once outside the loop and reset for each code in
                // the finally below.
                StringBuilder elements = null;
                string fileName = "";
                string fileToWrite = "";
                List<string> sortElements = null;
                string[] elementsArray = null;
                DirectoryInfo directinfo = null;

                try
                {
                    LogWriter.Write("数据进程", string.Format("合并板块文件。", new object[0]), LogScope.c20debugInfo);


                    // 删除原板块文件
                    foreach (string blockFileName in blockFileNames)
                    {
                        // Deletion uses the _initialBlockDirMoney field, while reading and writing
                        // use the parameter. The two match only when the caller passes that same
                        // directory.
                        fileToWrite = _initialBlockDirMoney + blockFileName;
                        // Deleting every old *_TOTAL file first keeps it out of the prefix scan
                        // below when both refer to the same directory. Its name also starts with
                        // the block code, so otherwise it would be merged into its own
                        // replacement.
                        if (File.Exists(fileToWrite))
                        {
                            File.Delete(fileToWrite);
                        }
                    }

                    // The directory object is created once, but GetFiles below lists the directory
                    // again for each code, so files written for an earlier code are visible to the
                    // next scan.
                    directinfo = new DirectoryInfo(initialBlockDirMoney);
                    foreach (string blockCode in blockCodes)
                    {
                        sortElements = new List<string>();
                        elements = new StringBuilder();
                        // The output path is built from the code. For 305001 it is the money
                        // directory plus "305001_TOTAL", which matches FILE_NAME_BANK.
                        fileToWrite = initialBlockDirMoney + blockCode + "_TOTAL";

                        LogWriter.Write("数据进程", string.Format("合并板块文件。板块Code：{0}; 合并后的文件名：{1}", blockCode, fileToWrite), LogScope.c1general);
                        try
                        {
                            // Prefix match on the file name. For example, code "305001" picks up
                            // "305001", "305001_1" and similar, and also any other name that
                            // happens to begin with those digits.
                            foreach (FileInfo fileInfo in directinfo.GetFiles())
                            {
                                if (fileInfo.Name.StartsWith(blockCode))
                                {
                                    fileName = string.Format("{0}{1}", initialBlockDirMoney, fileInfo.Name);
                                    elementsArray = null;
                                    // Each matching file is read through the native reader. A null
                                    // result, from a failed read or an empty file, simply
                                    // contributes nothing to this block.
                                    elementsArray = GetBlockElementFromFile(fileName);
                                    if (elementsArray != null && elementsArray.Length > 0)
                                    {
                                        foreach (string element in elementsArray)
                                        {
                                            // A linear Contains keeps first-seen order but costs
                                            // O(n²) in the total member count.
                                            if (!sortElements.Contains(element))
                                            {
                                                sortElements.Add(element);
                                            }
                                        }
                                    }
                                }
                            }

                            // Every member is written with a trailing '}', so for members a and b
                            // the finished file holds "a}b}~".
                            foreach (string element in sortElements)
                            {
                                elements.Append(element);
                                elements.Append(SEPARATER_1);
                            }

                            // The trailing '~' closes the block section in the same way
                            // FilterBlock frames non-merged blocks, so the file can be appended to
                            // a reply unchanged.
                            elements.Append(SEPARATER_3);

                            // WriteAllText replaces any file of the same name. With no matching
                            // source files, the result is just "~".
                            File.WriteAllText(fileToWrite, elements.ToString());
                        }
                        finally
                        {
                            // Runs once per code. If GetFiles, a read or the write throws, the
                            // exception passes through here to the outer catch, so codes from the
                            // failing one onward keep no *_TOTAL file until a later run succeeds.
                            elements.Length = 0;
                            elements = null;
                            fileName = null;
                            fileToWrite = null;
                            if (sortElements != null && sortElements.Count > 0)
                            {
                                for (int i = 0; i < sortElements.Count; i++)
                                {
                                    sortElements[i] = null;
                                }
                            }
                            // sortElements is never null here, because it is assigned before the
                            // inner try begins.
                            sortElements.Clear();
                            sortElements = null;
                            elementsArray = null;
                        }
                    }


                    LogWriter.Write("数据进程", string.Format("合并板块文件结束。", new object[0]), LogScope.c20debugInfo);
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("合并板块文件,发生错误! \r\n 错误信息为：{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }
            }
        }

        /// <summary>
        /// Deleting the merged files makes the next startup load rebuild them from the freshly
        /// downloaded data.
        /// </summary>
        private void ReLoadData()
        {
            // Runs on its own background thread and takes neither secuLock nor
            // _blockCombineFileLock. It touches only the two merged files in the combine
            // directory.
            if (File.Exists(_comDescBlockFile))
            {
                File.Delete(_comDescBlockFile);
            }
            if (File.Exists(_comDescBlockIndexFile))
            {
                File.Delete(_comDescBlockIndexFile);
            }
            // This subscribes before Download, so a completion raised during the call is still
            // caught. The handler removes itself, so each download triggers at most one reload.
            _globalService.DownLoadEvent += new ServerGlobalDataService.DownLoadHander(globalService_DownLoadEvent);
            // Download is started after the subscription. The load itself happens in the event
            // handler, not here, and only when the download reports success.
            _globalService.Download();
        }

        /// <summary>
        /// The handler unsubscribes on its first call. The delegate created here compares equal to
        /// the one added in ReLoadData, so removal works.
        /// </summary>
        void globalService_DownLoadEvent(bool b)
        {
            // Removing the handler first means that a failure further down still leaves the
            // service without this subscription.
            _globalService.DownLoadEvent -= new ServerGlobalDataService.DownLoadHander(globalService_DownLoadEvent);
            if (b)
            {
                // Cleared before the thread starts, so handlers wait for the new load. On a failed
                // download, b is false and the flag is left as it was.
                _blockIsLoaded = false;
                // A new background load thread is started for each successful download. The flag
                // is cleared here outside secuLock, before that thread tries to take the lock.
                new Thread(new ThreadStart(EMGInitSystemBlockInThread)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Each call adds another subscription of RemoteFileService to IsChangeData, and each call
        /// of DlistenServerRemoteFileService removes one, so pairing the calls keeps at most one
        /// subscription.
        /// </summary>
        public void ListenServerRemoteFileService()
        {
            SeverCallBack.GetInstance().GlobalDataService.IsChangeData += RemoteFileService;

        }
        /// <summary>
        /// Removing a method that is not subscribed leaves the event unchanged, so an extra call
        /// here does nothing.
        /// </summary>
        public void DlistenServerRemoteFileService()
        {
            SeverCallBack.GetInstance().GlobalDataService.IsChangeData -= RemoteFileService;
        }

        /// <summary>
        /// The finalizer only detaches the message and reload handlers. As long as SeverCallBack
        /// holds these delegates, the instance stays reachable, so it does not run before then.
        /// </summary>
        ~ServerBlockService()
        {
            SeverCallBack.GetInstance().MessageReceived -= new SeverCallBack.MessageReceivedHandler(BlockMessageReceived);
            SeverCallBack.GetInstance().GlobalDataService.IsChangeKeySpriteAndStockBlockData -= ReloadKeySpiritAndBlock;
        }

        private void RemoteFileService(List<string> changFiles)
        {
        }

        #region  板块信息文件中的函数
        /// <summary>
        /// Every wrapper in this region forwards its arguments to the EMGData method of the same
        /// name and returns its integer unchanged. Most callers here treat 0 as success and cut any
        /// StringBuilder output at the "\t\n" marker; EMGElementsIsUserElement is read as 0 or 1
        /// instead.
        /// </summary>
        public static int EMGInitSystemBlock(string systemBlockfolder, string systemBlockTreeFile) { return EMGData.EMGInitSystemBlock(systemBlockfolder, systemBlockTreeFile); }

        public static int EMGUpdateSystemBlockTree(string systemBlockTreeFile) { return EMGData.EMGUpdateSystemBlockTree(systemBlockTreeFile); }

        public static int CopySystemBlockTreeForUpdate() { return EMGData.CopySystemBlockTreeForUpdate(); }

        public static int CopySystemBlockDetailForUpdate() { return EMGData.CopySystemBlockDetailForUpdate(); }

        public static int EMGInitUserBlock(string userBlockfolder, string userBlockTreeFile) { return EMGData.EMGInitUserBlock(userBlockfolder, userBlockTreeFile); }

        /// <summary>
        /// Writes the member list into blockResult. Callers pass buffers of 100K to 3000K
        /// characters and read only up to the end marker, so text left past the marker by an
        /// earlier call is ignored.
        /// </summary>
        public static int EMGFindBlockDetail(string blockId, StringBuilder blockResult) { return EMGData.EMGFindBlockDetail(blockId, blockResult); }

        /// <summary>
        /// Fills both buffers in one call. The three tree handlers each allocate 3000K-character
        /// buffers for them and cut each at its marker.
        /// </summary>
        public static int EMGFindBlockTree(StringBuilder systemBlockTree, StringBuilder userBlockTree) { return EMGData.EMGFindBlockTree(systemBlockTree, userBlockTree); }

        public static int EMGUpdateBlockDetail(string blockID, string blockDetail) { return EMGData.EMGUpdateBlockDetail(blockID, blockDetail); }

        public static int EMGUpdateUserBlockTree(string userBlockTreeDetails) { return EMGData.EMGUpdateUserBlockTree(userBlockTreeDetails); }

        /// <summary>
        /// Writes the block's type text into blockType. FilterBlock and
        /// FindFirstBlockContainsGivingElements branch on "1" or empty versus "0", and skip any
        /// other value.
        /// </summary>
        public static int EMGQueryBlockTreeType(string blockID, StringBuilder blockType) { return EMGData.EMGQueryBlockTreeType(blockID, blockType); }

        /// <summary>
        /// Native file reader used by GetBlockElementFromFile, whose caller cuts the result at the
        /// "\t\n" marker before splitting it.
        /// </summary>
        public static int ReadFileContent(string filePath, StringBuilder fileContent) { return EMGData.ReadFileContent(filePath, fileContent); }

        /// <summary>
        /// Receives the raw comma-separated id string from DELETEBLOCKS, empty pieces included. The
        /// files are deleted only after this returns 0.
        /// </summary>
        public static int EMGDeleteUserBlockIds(string blockIDs) { return EMGData.EMGDeleteUserBlockIds(blockIDs); }

        /// <summary>
        /// Callers read the result as a membership flag. The single-add paths proceed on 0, while
        /// DeleteUserElemet and IsUserElement act only on 1.
        /// </summary>
        public static int EMGElementsIsUserElement(string userBlockId, string userElementsId) { return EMGData.EMGElementsIsUserElement(userBlockId, userElementsId); }

        public static int EMGUninitBlock() { return EMGData.EMGUninitBlock(); }

        /// <summary>
        /// Fills addedBlockDetails with the block's resulting member list. AddBlockElementOnlyCode
        /// strips the leading block id from it before saving it to the user file.
        /// </summary>
        public static int EMGAddElement2UserBlock(string userblockID, string userElementId, StringBuilder addedBlockDetails) { return EMGData.EMGAddElement2UserBlock(userblockID, userElementId, addedBlockDetails); }

        /// <summary>
        /// Called with a single block id at a time from FindFirstBlockContainsGivingElements, and
        /// the matching details go into result.
        /// </summary>
        public static int EMGFindFirstBlockContainsGivingElements(string userblockIDs, string userElementId, StringBuilder result) { return EMGData.EMGFindFirstBlockContainsGivingElements(userblockIDs, userElementId, result); }

        /// <summary>
        /// The length is passed on as the text taken from the request; it is not parsed into a
        /// number in this class.
        /// </summary>
        public static int EMGFindBlockIDAndNameByBlockIdStartWithAndLength(string userblockID, string blockIdLength, StringBuilder result) { return EMGData.EMGFindBlockIDAndNameByBlockIdStartWithAndLength(userblockID, blockIdLength, result); }

        /// <summary>
        /// Takes no arguments. The older load paths call it after a successful build or save.
        /// </summary>
        public static int EMGDeleteFile() { return EMGData.EMGDeleteFile(); }

        public static int EMGUpdateBlockDetailInfo(string content) { return EMGData.EMGUpdateBlockDetailInfo(content); }

        #region 2015年9月8日21:52:13特殊处理
        /// <summary>
        /// Fills two buffers: addedBlockDetails with the block's member list and unicode with the
        /// returned code. The special add handlers cut both at the end marker.
        /// </summary>
        public static int EMGAddElementUserBlockByCode(string userblockID, string userElementId, StringBuilder addedBlockDetails, StringBuilder unicode) { return EMGData.EMGAddElementUserBlockByCode(userblockID, userElementId, addedBlockDetails, unicode); }

        /// <summary>
        /// Called once per requested code by GetStockInfoByCodeForSpecial, which reuses one
        /// 1024-character buffer for every call.
        /// </summary>
        public static int EMGGetStockInfoByCode(string userElementId, StringBuilder elementInfo) { return EMGData.EMGGetStockInfoByCode(userElementId, elementInfo); }
        #endregion


        #region 2015年7月24日18:18:07加载两个文件接口

        public static int EMGInitSystemBlockDetail(string systemBlockDetailsFolder
                                                          , string systemBlockDetailTotal
                                                          , string systemBlockDetailTotalIndex) { return EMGData.EMGInitSystemBlockDetail(systemBlockDetailsFolder, systemBlockDetailTotal, systemBlockDetailTotalIndex); }


        public static int EMGInitSystemBlockTree(string systemBlockTreeFile) { return EMGData.EMGInitSystemBlockTree(systemBlockTreeFile); }


        public static int EMGUpdateSystemBlockDetail(string systemBlockDetailsFolder
                                                            , string systemBlockDetailTotal
                                                            , string systemBlockDetailTotalIndex) { return EMGData.EMGUpdateSystemBlockDetail(systemBlockDetailsFolder, systemBlockDetailTotal, systemBlockDetailTotalIndex); }

        /// <summary>
        /// Used by the older load and reload paths to write the merged file and index from memory
        /// back to the two paths given.
        /// </summary>
        public static int EMGSaveBlockAndIndexFile(string systemBlockDetailTotal
                                                        , string systemBlockDetailTotalIndex) { return EMGData.EMGSaveBlockAndIndexFile(systemBlockDetailTotal, systemBlockDetailTotalIndex); }

        /// <summary>
        /// Rebuilds the merged file and its index from the tree file and the combine directory.
        /// </summary>
        public static int EMGCombineBlockDetail(string systemBlockTreeFile
                                                     , string systemBlockDetailsFolder
                                                     , string systemBlockDetailTotal
                                                     , string systemBlockDetailTotalIndex) { return EMGData.EMGCombineBlockDetail(systemBlockTreeFile, systemBlockDetailsFolder, systemBlockDetailTotal, systemBlockDetailTotalIndex); }



        /// <summary>
        /// Combined tree-plus-detail load used by EMGInitSystemBlockInThread. The codes 0, 2, 3 and
        /// 4 are logged there.
        /// </summary>
        public static int EMGInitSystemBlockBlockTreeDetail(string systemBlockTreeFile
                                                        , string systemBlockDetailsFolder
                                                        , string systemBlockDetailTotal
                                                        , string systemBlockDetailTotalIndex) { return EMGData.EMGInitSystemBlockBlockTreeDetail(systemBlockTreeFile, systemBlockDetailsFolder, systemBlockDetailTotal, systemBlockDetailTotalIndex); }

        /// <summary>
        /// Reload counterpart of the combined load. ReloadKeySpiritAndBlock calls it with the same
        /// four paths.
        /// </summary>
        public static int EMGUpdateSystemBlockBlockTreeDetail(string systemBlockTreeFile
                                                        , string systemBlockDetailsFolder
                                                        , string systemBlockDetailTotal
                                                        , string systemBlockDetailTotalIndex) { return EMGData.EMGUpdateSystemBlockBlockTreeDetail(systemBlockTreeFile, systemBlockDetailsFolder, systemBlockDetailTotal, systemBlockDetailTotalIndex); }


        /// <summary>
        /// Tree-only reload, used when any detail input is missing.
        /// </summary>
        public static int EMGOnlyUpdateSystemBlockTree(string systemBlockTreeFileName) { return EMGData.EMGOnlyUpdateSystemBlockTree(systemBlockTreeFileName); }
        #endregion
        #endregion

        /// <summary>
        /// Waits in 10 ms steps until a load finishes. Callers already hold secuLock; it is given
        /// up while waiting, so the loader can take it. It returns only after a loader has set
        /// _blockIsLoaded.
        /// </summary>
        public void CheckBlockLoad()
        {
            // When the flag is already true, the loop body never runs. Monitor.Wait, which throws
            // SynchronizationLockException if the caller does not own the lock, is therefore
            // reached only while a load is pending.
            while (!_blockIsLoaded)
            {
                // No Pulse or PulseAll appears in this class, so the 10 ms timeout is what brings
                // the loop back to re-check the flag. Each pass reacquires secuLock before the
                // test.
                Monitor.Wait(SeverCallBack.secuLock, 10);
            }
        }

        /// <summary>
        /// Single entry point for client requests. Dispatch runs under secuLock, so requests are
        /// handled one at a time and never overlap a load (one waiting in CheckBlockLoad gives the
        /// lock up meanwhile). Any exception is logged, and no reply is sent.
        /// </summary>
        private void BlockMessageReceived(ProcessMessage db)
        {
            // Every client request is handled under one lock. A slow native call or file write in
            // one handler therefore delays all others, and a load thread waiting to start.
            lock (SeverCallBack.secuLock)
            {
                try
                {
                    // Request types are matched case-insensitively. Unknown types are ignored
                    // without a reply.
                    switch (db.RequestType.ToUpper())
                    {
                        case "RELOADKEYSPIRITANDBLOCK":
                            // The reload runs on this thread. Its own lock on secuLock succeeds
                            // because Monitor locks are re-entrant, and no further request is
                            // dispatched until it returns.
                            ReloadKeySpiritAndBlock(true);
                            break;
                        case "LOADBLOCKDATA":
                            // Must come before any request that writes user files, because it sets
                            // userBlockDir and userBlockTreeFile.
                            InitUserBlock(db);
                            break;
                        case "GETBLOCKTREE":
                            // The three tree requests differ only in the reply type and in whether
                            // the system tree is part of the reply.
                            FindBlockDetail(db);
                            break;
                        case "GETUSERBLOCKTREE":
                            FindUserBlockDetail(db);
                            break;
                        case "GETBLOCKTREEFORQUOTO":
                            FindBlockDetailForQuoto(db);
                            break;
                        case "FILTERBLOCK":
                            // A read-only request, so no change broadcast follows it.
                            this.FilterBlock(db);
                            break;
                        case "UPDATEUSERBLOCKTREE":
                            UpdateUserBlockTree(db);
                            // Change notices go out after every mutating request, whether or not
                            // it succeeded, and also mark the synced user data modified.
                            BroadcastMessageToAllClient(USER_BLOCK_CHANGE_MESSAGE);
                            break;
                        case "UPDATEUSERBLOCKELEMENTS":
                            UpdateUserBlockDetails(db);
                            BroadcastMessageToAllClient(USER_BLOCK_CHANGE_MESSAGE);
                            break;
                        case "ADDUSERBLOCKTREEELEMENTS":
                            AddUserBlockTreeElements(db);
                            BroadcastMessageToAllClient(USER_BLOCK_CHANGE_MESSAGE);
                            break;
                        case "DELETEBLOCKS":
                            DeleteBlockElement(db);
                            BroadcastMessageToAllClient(USER_BLOCK_CHANGE_MESSAGE);
                            break;
                        case "QUERYELEMENTIDISUSERBLOCK":
                            // A read-only check; like the other queries, it is not followed by a
                            // broadcast.
                            IsUserElement(db);
                            break;
                        case "ADDUSERBLOCKELEMENTS":
                            AddUserElements(db);
                            BroadcastMessageToAllClient(USER_BLOCK_CHANGE_MESSAGE);
                            break;
                        case "ADDUSERONESECURITY":
                            AddUserElement(db);
                            BroadcastMessageToAllClient(USER_BLOCK_CHANGE_MESSAGE);
                            break;
                        case "DELETEUSERONESECURITY":
                            DeleteUserElemet(db);
                            BroadcastMessageToAllClient(USER_BLOCK_CHANGE_MESSAGE);
                            break;
                        case "DELETEUSERONESECURITYS":
                            DeleteUserElements(db);
                            BroadcastMessageToAllClient(USER_BLOCK_CHANGE_MESSAGE);
                            break;
                        case "FINDFIRSTBLOCKELEMENTS":
                            FindFirstBlockContainsGivingElements(db);
                            break;
                        case "ADDELEMENT2USERELEMENT":
                            AddBlockElementOnlyCode(db);
                            BroadcastMessageToAllClient(USER_BLOCK_CHANGE_MESSAGE);
                            break;
                        case "FINDBLOCKDETAILSBYBLOCKID":
                            FindBlockDetailsByBlockIdStartWithAndLength(db);
                            break;
                        case "FINDBLOCKIDANDNAMEBYBLOCKID":
                            FindBlockIDAndNameByBlockIdStartWithAndLength(db);
                            break;
                        #region 2015年9月8日21:37:10 特殊处理
                        case "ADDBLOCKTREEELEMENTCODES":
                            AddBlockTreeElementCodesForSpecial(db);
                            BroadcastMessageToAllClient(USER_BLOCK_CHANGE_MESSAGE);
                            break;
                        case "ADDBLOCKELEMENTS":
                            AddBlockElementsForSpecial(db);
                            BroadcastMessageToAllClient(USER_BLOCK_CHANGE_MESSAGE);
                            break;
                        case "GETSTOCKINFOBYCODE":
                            GetStockInfoByCodeForSpecial(db);
                            break;
                        #endregion
                        // 板块成分股排序
                        case "SORTBLOCKELEMENTS":
                            SortBlockElements(db);
                            BroadcastMessageToAllClient(USER_BLOCK_CHANGE_MESSAGE);
                            break;
                        // 更新股票信息
                        case "UPDATESTOCKINFO":
                            {
                                // Kept even when empty. An empty value turns off the re-apply step
                                // in ReloadKeySpiritAndBlock.
                                newStockInfo = db.RequestString;
                                if (newStockInfo != "")
                                {
                                    LogWriter.Write("数据进程", string.Format("更新板块股票信息。\r\n更新内容：{0}", newStockInfo), LogScope.c1general);
                                    if (EMGUpdateBlockDetailInfo(newStockInfo) == 0)
                                    {
                                        LogWriter.Write("数据进程", string.Format("更新板块股票信息成功。\r\n更新内容：{0}", newStockInfo), LogScope.c1general);
                                    }

                                    LogWriter.Write("数据进程", string.Format("更新股板块票信息完成。\r\n更新内容：{0}", newStockInfo), LogScope.c1general);
                                }
                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    // RequestType is read inside the try, so even a malformed message only
                    // produces this log entry and no reply.
                    LogWriter.Write("DraviNix", string.Format("收到的信息解析：失败\r\n错误：{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }
            }
        }

        #region FindBlockIDAndNameByBlockIdStartWithAndLength
        /// <summary>
        /// Request "id?prefix$len$prefix$len...". Reply "id?" followed by the result of the helper.
        /// For example, "7?30$6" yields "7?30}&lt;names&gt;~".
        /// </summary>
        private void FindBlockIDAndNameByBlockIdStartWithAndLength(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始：根据给定的blockID的起始以及blockID的宽度查找所有匹配上的板块及板块名称。\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();

            // Starts as an empty builder, so the reply can still be built when the helper throws.
            // The helper's own builder replaces it on success.
            StringBuilder resultBlockIDAndName = new StringBuilder();
            ProcessMessage outputMessage = db.Response();
            string[] infos = null;

            try
            {
                CheckBlockLoad();
                // Only infos[0] is used here. The helper reads infos[1], and anything after a
                // second '?' is ignored.
                infos = db.RequestString.Split("?".ToCharArray());
                try
                {
                    LogWriter.Write("数据进程", string.Format("开始：根据给定的blockID的起始以及blockID的宽度查找所有匹配上的板块及板块名称++", new object[0]), LogScope.c20debugInfo);
                    // The helper throws if a native result lacks the end marker. This inner catch
                    // then keeps the empty result, and the reply still goes out as "request?".
                    resultBlockIDAndName = FindBlockIDAndNameByBlockIdStartWithAndLength(infos);
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("根据给定的blockID的起始以及blockID的宽度查找所有匹配上的板块及板块名称：失败++。{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }

                outputMessage.RequestType = "FINDBLOCKIDANDNAMEBYBLOCKID";
                // When RequestString has no '?', infos[0] is the whole request and the reply is
                // just "request?".
                outputMessage.RequestString = string.Format("{0}{1}{2}", infos[0], "?", resultBlockIDAndName.ToString());
                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("根据给定的blockID的起始以及blockID的宽度查找所有匹配上的板块及板块名称：失败。{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("根据给定的blockID的起始，以及blockID的宽度，查找所有匹配上的板块及板块名称,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);

                sw = null;
                infos = null;
                resultBlockIDAndName = null;
                outputMessage = null;
            }
        }
        #endregion

        #region FindBlockDetailsByBlockIdStartWithAndLength

        /// <summary>
        /// Request as for FINDBLOCKIDANDNAMEBYBLOCKID. For every block found, this replies
        /// "id}name}members~", concatenated after "reqId?".
        /// </summary>
        private void FindBlockDetailsByBlockIdStartWithAndLength(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始：根据给定的blockID的起始以及blockID的宽度查找所有匹配上的板块及板块成分。\r\n命令格式：{0}", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();

            string[] infos = null;
            ProcessMessage outputMessage = db.Response();

            StringBuilder resultBlockDetails = new StringBuilder();
            // Filled by the same helper as FINDBLOCKIDANDNAMEBYBLOCKID. Its entries are then
            // looked up one by one to fetch each block's members.
            StringBuilder resultBlockIDAndName = new StringBuilder();
            // The native call writes into this preallocated buffer, so the capacity (307200 chars)
            // bounds how much a block's member list can return.
            StringBuilder blockDetail = new StringBuilder(307200);
            try
            {
                CheckBlockLoad();
                infos = db.RequestString.Split("?".ToCharArray());
                try
                {
                    LogWriter.Write("数据进程", string.Format("开始：根据给定的blockID的起始以及blockID的宽度查找所有匹配上的板块及板块成分++。", new object[0]), LogScope.c20debugInfo);
                    resultBlockIDAndName = FindBlockIDAndNameByBlockIdStartWithAndLength(infos);
                    string strResult = resultBlockIDAndName.ToString();
                    // Only the last '~' is stripped. With more than one prefix pair, the inner '~'
                    // markers stay inside entries and end up in the ids split below.
                    if (strResult.EndsWith(SEPARATER_3))
                    {
                        strResult = strResult.Substring(0, strResult.Length - SEPARATER_3.Length);
                    }
                    if (strResult.Length > 0)
                    {
                        string strID = "";
                        string strName = "";
                        // RemoveEmptyEntries drops the empty piece after a trailing '}', so only
                        // real entries are counted. At least two pieces are needed, because the
                        // first one is the prefix.
                        string[] blockIds = strResult.Split(SEPARATER_1.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (blockIds != null && blockIds.Length > 1)
                        {
                            int index = 0;
                            int len = 0;
                            // Starts at 1 because entry 0 is the prefix that the helper puts
                            // first. For example, "30}305001$Bank}304001$Ins" gives ids 305001 and
                            // 304001.
                            for (int i = 1; i < blockIds.Length; i++)
                            {
                                strID = blockIds[i];
                                index = strID.IndexOf(SEPARATER_2);
                                // len is the position just after the '$'. For "305001$Bank", index
                                // is 6, len is 7, and the name becomes "Bank".
                                len = index + SEPARATER_2.Length;
                                // When there is no '$' in the entry, the whole entry is used as
                                // the id and strName keeps the value from the previous entry.
                                if (index > 0)
                                {
                                    if (len < strID.Length)
                                    {
                                        strName = strID.Substring(len);
                                    }
                                    strID = strID.Substring(0, index);
                                }
                                LogWriter.Write("数据进程", string.Format("开始：根据板块ID查找板块明细++。", new object[0]), LogScope.c1general);
                                // The same buffer is reused for every id. Only the text up to the
                                // end marker is taken, so leftovers from a longer earlier result
                                // do not leak into this entry.
                                if (EMGFindBlockDetail(strID, blockDetail) == 0)
                                {
                                    resultBlockDetails.Append(strID);
                                    resultBlockDetails.Append(SEPARATER_1);
                                    resultBlockDetails.Append(strName);
                                    resultBlockDetails.Append(SEPARATER_1);
                                    // If the native text lacks the end marker, IndexOf gives -1
                                    // and ToString throws. The inner catch then skips the
                                    // remaining ids, but the entries already appended are still
                                    // sent.
                                    resultBlockDetails.Append(blockDetail.ToString(0, blockDetail.ToString().IndexOf(SEPARATER_4)));
                                    resultBlockDetails.Append(SEPARATER_3);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("根据给定的blockID的起始以及blockID的宽度查找所有匹配上的板块及板块成分：失败。{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }

                outputMessage.RequestType = "FINDBLOCKDETAILSBYBLOCKID";
                outputMessage.RequestString = string.Format("{0}{1}{2}", infos[0], "?", resultBlockDetails.ToString());
                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("根据给定的blockID的起始以及blockID的宽度查找所有匹配上的板块及板块成分：失败。{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("根据给定的blockID的起始以及blockID的宽度查找所有匹配上的板块及板块成分。,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);

                sw = null;
                infos = null;
                resultBlockDetails = null;
                resultBlockIDAndName = null;
                outputMessage = null;
                blockDetail = null;
            }
        }
        #endregion


        #region AddBlockElementOnlyCode
        /// <summary>
        /// Request "id?userBlockId?code". The native call adds the code only when it is not yet a
        /// member (0 from EMGElementsIsUserElement), then the returned member list is written to
        /// the block's file. Reply "id?True|False".
        /// </summary>
        private void AddBlockElementOnlyCode(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始：添加用户成分信息2\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();
            ProcessMessage outputMessage = db.Response();
            string[] infos = null;
            // Receives the block's whole member list from the native add. Its 307200-character
            // capacity is the room the native call has to write into.
            StringBuilder blockDetails = new StringBuilder(307200);

            bool returnValue = false;
            string strBlockDetails;
            string fileName;
            int index;

            try
            {
                CheckBlockLoad();
                infos = db.RequestString.Split("?".ToCharArray());
                returnValue = false;
                // With fewer than three fields nothing is attempted and the reply is False. Extra
                // fields are ignored.
                if (infos.Length >= 3)
                {   // 用户板块ID 证券ID
                    try
                    {
                        LogWriter.Write("数据进程", string.Format("开始：判断某一个成分是否是自定义板块里面的成分2++", new object[0]), LogScope.c20debugInfo);
                        // Only a 0 from the check lets the add go ahead. Any other value leaves
                        // the file untouched and the reply False.
                        if (EMGElementsIsUserElement(infos[1], infos[2]) == 0)
                        {
                            LogWriter.Write("数据进程", string.Format("是自选股2++。", new object[0]), LogScope.c20debugInfo);
                            // Computed before the native add. An id that resolves outside the user
                            // directory throws here, before memory is changed.
                            fileName = GetUserBlockFileName(infos[1]);

                            LogWriter.Write("数据进程", string.Format("开始：更新板块树内存信息2++。", new object[0]), LogScope.c20debugInfo);
                            if (EMGAddElement2UserBlock(infos[1], infos[2], blockDetails) == 0)
                            {
                                LogWriter.Write("数据进程", string.Format("开始：更新板块树内存信息2：成功++。", new object[0]), LogScope.c20debugInfo);
                                // Cut at the end marker before use. An empty list skips the file
                                // write and leaves the reply False, even though the native add
                                // returned 0.
                                strBlockDetails = blockDetails.ToString(0, blockDetails.ToString().IndexOf(SEPARATER_4));
                                LogWriter.Write("数据进程", string.Format("更新板块树内存信息，成分内容：{0}。", strBlockDetails), LogScope.c20debugInfo);
                                if (strBlockDetails != "")
                                {
                                    // The native result starts with "blockId}". Everything up to
                                    // the first '}' is dropped so the file holds only members, for
                                    // example "U1}a$x}b$y}" becomes "a$x}b$y}".
                                    index = strBlockDetails.IndexOf(SEPARATER_1);
                                    if (index > 0)
                                    {
                                        strBlockDetails = strBlockDetails.Substring(index + SEPARATER_1.Length);
                                    }
                                    // Files are kept '}'-terminated so later prepends and splits
                                    // line up.
                                    if (!strBlockDetails.EndsWith(SEPARATER_1))
                                    {
                                        strBlockDetails += SEPARATER_1;
                                    }

                                    // The file is replaced with the native list rather than
                                    // appended to, so disk matches memory after each add.
                                    File.WriteAllText(fileName, strBlockDetails);
                                    returnValue = true;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter.Write("数据进程", string.Format("添加用户成分信息2：失败++。\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                    }
                }
                LogWriter.Write("数据进程", string.Format("添加用户成分信息2，返回结果：{0}。", returnValue.ToString()), LogScope.c20debugInfo);
                outputMessage.RequestType = "ADDELEMENT2USERELEMENT";
                // This reply joins the request id and the result with '?', while the delete and
                // add-one handlers use '}'.
                outputMessage.RequestString = string.Format("{0}{1}{2}", infos[0], "?", returnValue.ToString());

                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("添加用户成分信息2：失败。\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("添加用户成分信息,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);

                sw = null;
                outputMessage = null;
                infos = null;
                blockDetails = null;
            }
        }
        #endregion

        #region FindFirstBlockContainsGivingElements
        /// <summary>
        /// Request "id?blockId,blockId?code". Blocks are tried in order, and the first one
        /// containing the code wins. Reply "id?code}details", or "id?" with nothing after when none
        /// match.
        /// </summary>
        private void FindFirstBlockContainsGivingElements(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("在给定的板块ID中,查找包含输入成分的第一个板块的详情。\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();

            ProcessMessage outputMessage = db.Response();
            // Receives the matching block details; 307200 characters of room are allocated for the
            // native call to write into.
            StringBuilder result = new StringBuilder(307200);
            StringBuilder resultMessage = new StringBuilder();
            // The type text is compared only against "1", "0" and empty, and 20 characters are
            // allocated for it.
            StringBuilder blockType = new StringBuilder(20);
            string[] infos = null;
            bool isExit = false;
            try
            {
                CheckBlockLoad();
                infos = db.RequestString.Split("?".ToCharArray());
                // With fewer than three fields the search is skipped, and the reply is just the
                // request id followed by '?'.
                if (infos.Length >= 3)
                {
                    try
                    {
                        // Block ids are comma-separated here. Empty pieces are dropped, so doubled
                        // commas do not cause a lookup of an empty id.
                        string[] lstBlockId = infos[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (lstBlockId != null)
                        {
                            string resBlockDetails = "";
                            foreach (string strBlockID in lstBlockId)
                            {
                                LogWriter.Write("数据进程", string.Format("开始查找板块数据成分类型", new object[0]), LogScope.c1general);
                                // A block whose type query fails is skipped, and the next id in
                                // the list is tried.
                                if (EMGQueryBlockTreeType(strBlockID, blockType) == 0)
                                {
                                    string BlockType = blockType.ToString(0, blockType.ToString().IndexOf(SEPARATER_4));
                                    LogWriter.Write("数据进程", string.Format("获取类型成功，类型为：{0}。", BlockType), LogScope.c1general);

                                    string fileName = string.Empty;

                                    // Type "1" or empty is answered from native memory. Type "0"
                                    // is answered from the raw files in the money directory. Other
                                    // types are skipped.
                                    if (BlockType.Equals("1") || string.IsNullOrEmpty(BlockType))
                                    {
                                        LogWriter.Write("数据进程", string.Format("走内存。", new object[0]), LogScope.c1general);

                                        LogWriter.Write("数据进程", string.Format("查找板块数据成分。", new object[0]), LogScope.c1general);
                                        if (EMGFindFirstBlockContainsGivingElements(strBlockID, infos[2], result) == 0)
                                        {
                                            LogWriter.Write("数据进程", string.Format("在给定的板块ID中,查找包含输入成分的第一个板块的详情：成功++。", new object[0]), LogScope.c1general);
                                            // An empty result after the cut means this block has
                                            // no match, so the loop moves on to the next id.
                                            resBlockDetails = result.ToString(0, result.ToString().IndexOf(SEPARATER_4));
                                            if (resBlockDetails != "")
                                            {
                                                isExit = true;
                                                resultMessage.Append(infos[2]);
                                                resultMessage.Append(SEPARATER_1);
                                                resultMessage.Append(resBlockDetails);
                                                break;
                                            }
                                        }
                                    }
                                    else if (BlockType.Equals("0"))
                                    {
                                        LogWriter.Write("数据进程", string.Format("走本地文件。", new object[0]), LogScope.c20debugInfo);

                                        string fileNameBlockDetail = "";
                                        string strNewBlockDetails = "";

                                        // For type "0" the money directory is listed again for
                                        // each block id in the request.
                                        DirectoryInfo directinfo = new DirectoryInfo(_initialBlockDirMoney);
                                        FileInfo[] fileinfo = directinfo.GetFiles();
                                        if (fileinfo != null && fileinfo.Length > 0)
                                        {
                                            foreach (FileInfo file in fileinfo) //遍历数组
                                            {
                                                if (file.Name.StartsWith(strBlockID))
                                                {
                                                    fileNameBlockDetail = string.Format("{0}{1}", _initialBlockDirMoney, file.Name);

                                                    // 从文件里面读取
                                                    strNewBlockDetails = File.ReadAllText(fileNameBlockDetail);
                                                    // The file match looks for "code$" anywhere in the
                                                    // raw text, and on a hit the whole file content is
                                                    // returned, not just the matching entry.
                                                    if (strNewBlockDetails != "" && strNewBlockDetails.Contains(string.Format("{0}{1}", infos[2], SEPARATER_2)))
                                                    {
                                                        LogWriter.Write("数据进程", string.Format("在给定的板块ID中,查找包含输入成分的第一个板块的详情：成功。", new object[0]), LogScope.c1general);

                                                        isExit = true;
                                                        resultMessage.Append(infos[2]);
                                                        resultMessage.Append(SEPARATER_1);
                                                        resultMessage.Append(strNewBlockDetails);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Stops at the first block with a match. The inner breaks only
                                    // leave the file loop.
                                    if (isExit)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter.Write("数据进程", string.Format("在给定的板块ID中,查找包含输入成分的第一个板块的详情：失败++。\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                    }
                }
                LogWriter.Write("数据进程", string.Format("在给定的板块ID中,查找包含输入成分的第一个板块的详情，返回结果：{0}。", resultMessage.ToString()), LogScope.c20debugInfo);
                outputMessage.RequestType = "FINDFIRSTBLOCKELEMENTS";
                // resultMessage stays empty when nothing matched, so the reply then carries only
                // the request id and '?'.
                outputMessage.RequestString = string.Format("{0}{1}{2}", infos[0], "?", resultMessage.ToString());
                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("在给定的板块ID中,查找包含输入成分的第一个板块的详情：失败。\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("在给定的板块ID中,查找包含输入成分的第一个板块的详情。,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);

                sw = null;
                outputMessage = null;
                result = null;
                resultMessage = null;
                blockType = null;
                infos = null;
            }
        }
        #endregion

        #region DeleteUserElements
        /// <summary>
        /// Request "id?userBlockId?code~code...". Entries whose text contains "code$" for any
        /// listed code are removed. The result is written to memory and to file. Reply uses '}' as
        /// the separator: "id}True|False".
        /// </summary>
        private void DeleteUserElements(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始删除用户成分信息。\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();

            ProcessMessage outputMessage = db.Response();
            StringBuilder finalBlockDetail = new StringBuilder();
            string[] infos = null;
            string[] securityIds = null;
            string[] sourceSecuritys = null;

            string userSecurityBlockDetails = "";

            string fileName = "";
            string strSecurityId = "";
            bool returnValue = false;
            bool isRemain = false;
            int i;
            try
            {
                CheckBlockLoad();
                infos = db.RequestString.Split("?".ToCharArray());
                returnValue = false;
                if (infos.Length >= 3)
                {   // 用户板块ID|证券ID
                    // Codes to delete are '~'-separated, unlike most lists here, which use '$'.
                    securityIds = infos[2].Split(SEPARATER_3.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (securityIds != null && securityIds.Length > 0)
                    {
                        userSecurityBlockDetails = "";
                        // Called outside any inner try here. An id that resolves outside the user
                        // directory throws to the outer catch, and no reply is sent at all.
                        fileName = GetUserBlockFileName(infos[1]);
                        // Without a file nothing changes, not even the native store, and the reply
                        // is False.
                        if (File.Exists(fileName))
                        {
                            // 从文件里面读取
                            userSecurityBlockDetails = File.ReadAllText(fileName);

                            // Entries are split on '}' with empty ones removed, so a file holding
                            // "a$x}b$y}" yields two entries.
                            sourceSecuritys = userSecurityBlockDetails.Split(SEPARATER_1.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                            if (sourceSecuritys != null && sourceSecuritys.Length > 0)
                            {
                                isRemain = false;
                                foreach (string source in sourceSecuritys)
                                {
                                    // isRemain is set when an entry contains any of the requested
                                    // codes. Only entries for which it stays false are copied
                                    // back.
                                    isRemain = false;
                                    for (i = 0; i < securityIds.Length; i++)
                                    {
                                        strSecurityId = string.Format("{0}{1}", securityIds[i], SEPARATER_2);
                                        // A substring test: "60$" also matches an entry such as
                                        // "600$..." wherever "60$" occurs inside it.
                                        if (source.Contains(strSecurityId))
                                        {
                                            isRemain = true;
                                            break;
                                        }
                                    }
                                    if (!isRemain)
                                    {
                                        finalBlockDetail.Append(source);
                                        finalBlockDetail.Append(SEPARATER_1);
                                    }
                                }

                                userSecurityBlockDetails = null;
                                userSecurityBlockDetails = finalBlockDetail.ToString();
                            }
                            else
                            {
                                // After this delete, the raw text is still passed to the native
                                // update below. If that text held only separators, it is
                                // non-empty, and the write below recreates the file with it.
                                File.Delete(fileName);
                            }
                            LogWriter.Write("数据进程", string.Format("开始删除用户成分信息++", new object[0]), LogScope.c20debugInfo);
                            // Memory is updated first. The file changes only when that call
                            // returns 0, so a native failure leaves the file unchanged and the
                            // reply False.
                            if (EMGUpdateBlockDetail(infos[1], userSecurityBlockDetails) == 0)
                            {
                                LogWriter.Write("数据进程", string.Format("删除用户成分信息成功++。", new object[0]), LogScope.c20debugInfo);

                                // An emptied block has its file deleted rather than left as an
                                // empty file.
                                if ("" == userSecurityBlockDetails)
                                {
                                    File.Delete(fileName);
                                }
                                else
                                {
                                    File.WriteAllText(fileName, userSecurityBlockDetails);
                                }

                                returnValue = true;
                            }
                        }
                    }

                }
                LogWriter.Write("数据进程", string.Format("删除用户成分信息，返回结果：{0}。", returnValue.ToString()), LogScope.c20debugInfo);

                outputMessage.RequestType = "DELETEUSERONESECURITYS";
                // The reply separator is '}' rather than '?'. For request id 7, a success reads
                // "7}True".
                outputMessage.RequestString = string.Format("{0}{1}{2}", infos[0], SEPARATER_1, returnValue.ToString());
                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("添加用户成分信息失败。\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("删除用户成分信息,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);
                sw = null;
                outputMessage = null;
                finalBlockDetail = null;
                infos = null;
                securityIds = null;
                userSecurityBlockDetails = null;
                fileName = null;
                sourceSecuritys = null;
            }
        }
        #endregion

        #region DeleteUserElemet
        /// <summary>
        /// Request "id?userBlockId?code". It runs only when the native check returns 1 (already a
        /// member), then filters the file as DeleteUserElements does. Reply "id}True|False".
        /// </summary>
        private void DeleteUserElemet(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始删除用户成分信息。\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();

            ProcessMessage outputMessage = db.Response();
            StringBuilder finalBlockDetail = new StringBuilder();
            string[] infos = null;

            string userSecurityBlockDetails = "";

            string fileName = "";
            bool returnValue = false;
            try
            {
                CheckBlockLoad();
                infos = db.RequestString.Split("?".ToCharArray());
                returnValue = false;
                if (infos.Length >= 3)
                {   // 用户板块ID 证券ID
                    try
                    {
                        LogWriter.Write("数据进程", string.Format("开始判断某一只成分是否是用户自定义板块++。", new object[0]), LogScope.c20debugInfo);
                        // Only a 1 from the check, read as membership, lets the delete proceed.
                        // Any other value replies False without touching the file or memory.
                        if (EMGElementsIsUserElement(infos[1], infos[2]) == 1)
                        {
                            LogWriter.Write("数据进程", string.Format("自选股++。", new object[0]), LogScope.c20debugInfo);
                            userSecurityBlockDetails = "";
                            fileName = GetUserBlockFileName(infos[1]);
                            if (File.Exists(fileName))
                            {
                                // 从文件里面读取
                                userSecurityBlockDetails = File.ReadAllText(fileName);

                                string[] sourceSecuritys = userSecurityBlockDetails.Split(SEPARATER_1.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                // The code is matched with a trailing '$', as in the plural
                                // delete, so "600" matches entries containing "600$" and also
                                // entries containing "1600$".
                                string strSecurityId = string.Format("{0}{1}", infos[2], SEPARATER_2);

                                // A file with no entries is deleted, and the native store is left
                                // unchanged.
                                if (sourceSecuritys == null || sourceSecuritys.Length == 0)
                                {
                                    File.Delete(fileName);
                                }
                                else
                                {
                                    foreach (string source in sourceSecuritys)
                                    {
                                        if (!source.Contains(strSecurityId))
                                        {
                                            finalBlockDetail.Append(source);
                                            finalBlockDetail.Append(SEPARATER_1);
                                        }
                                    }

                                    userSecurityBlockDetails = finalBlockDetail.ToString();

                                    LogWriter.Write("数据进程", string.Format("开始删除用户成分信息++", new object[0]), LogScope.c20debugInfo);
                                    // Memory gets the filtered list first. The file is deleted or
                                    // rewritten only after that succeeds.
                                    if (EMGUpdateBlockDetail(infos[1], userSecurityBlockDetails) == 0)
                                    {
                                        LogWriter.Write("数据进程", string.Format("删除用户成分信息成功++。", new object[0]), LogScope.c20debugInfo);

                                        if ("" == userSecurityBlockDetails)
                                        {
                                            File.Delete(fileName);
                                        }
                                        else
                                        {
                                            File.WriteAllText(fileName, userSecurityBlockDetails);
                                        }

                                        returnValue = true;
                                    }
                                }

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter.Write("数据进程", string.Format("添加用户成分信息失败++。\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                    }
                }
                LogWriter.Write("数据进程", string.Format("删除用户成分信息，返回结果：{0}。", returnValue.ToString()), LogScope.c20debugInfo);
                outputMessage.RequestType = "DELETEUSERONESECURITY";
                outputMessage.RequestString = string.Format("{0}{1}{2}", infos[0], SEPARATER_1, returnValue.ToString());
                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("添加用户成分信息失败。\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("删除用户成分信息,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);
                sw = null;
                outputMessage = null;
                finalBlockDetail = null;
                infos = null;
            }
        }
        #endregion

        #region AddUserElements
        /// <summary>
        /// Request "id?userBlockId?code$info}code$info}...". Non-members are prepended to the
        /// existing list. Memory and file are then updated. Reply "id}True|False".
        /// </summary>
        private void AddUserElements(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始添加用户成分信息。\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();
            ProcessMessage outputMessage = db.Response();
            string[] infos = null;

            bool returnValue = false;
            string blockID;
            string[] lstSecurityId;
            string[] securityId;
            string securityDetails;
            string fileName;
            string securityString;
            int i;
            try
            {
                CheckBlockLoad();
                infos = db.RequestString.Split("?".ToCharArray());
                returnValue = false;
                if (infos.Length >= 3)
                {
                    blockID = infos[1];
                    try
                    {
                        // Entries are split on '}', so each one keeps its "code$info" text intact.
                        lstSecurityId = infos[2].Split(SEPARATER_1.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        securityId = null;
                        if (lstSecurityId != null)
                        {
                            securityDetails = "";
                            // Here the path check sits inside the inner try, so a rejected id is
                            // logged and the reply is False rather than missing.
                            fileName = GetUserBlockFileName(infos[1]);
                            if (File.Exists(fileName))
                            {
                                // 从文件里面读取
                                securityDetails = File.ReadAllText(fileName);
                            }

                            securityString = "";
                            // Walks backwards while prepending, so the new items keep request
                            // order ahead of existing ones. For example, existing "c}" plus
                            // "a$x}b$y}" gives "a$x}b$y}c}".
                            for (i = lstSecurityId.Length - 1; i >= 0; i--)
                            {
                                securityString = lstSecurityId[i];
                                // Only the part before the first '$' is the code checked for
                                // membership. The full entry is what gets stored.
                                securityId = securityString.Split(SEPARATER_2.ToCharArray());
                                if (securityId != null && securityId.Length > 0)
                                {
                                    LogWriter.Write("数据进程", string.Format("判断某一个成分是否是自定义板块里面的成分：{0}++。", securityId[0]), LogScope.c1general);
                                    // The native update happens only after this loop. A code
                                    // listed twice in one request is therefore checked against the
                                    // same unchanged block both times and can be prepended twice.
                                    if (EMGElementsIsUserElement(blockID, securityId[0]) == 0)
                                    {
                                        LogWriter.Write("数据进程", string.Format("不是自选股++", new object[0]), LogScope.c1general);
                                        // Skipped entries leave securityDetails unchanged. If
                                        // every code is already a member, the unchanged text is
                                        // still sent to the native update and rewritten to the
                                        // file.
                                        securityDetails = string.Format("{0}{1}{2}", securityString, SEPARATER_1, securityDetails);
                                    }
                                }
                            }
                            LogWriter.Write("数据进程", string.Format("更新板块树内存信息++。", new object[0]), LogScope.c20debugInfo);
                            // The native update replaces the block's whole member list with the
                            // combined text.
                            if (EMGUpdateBlockDetail(blockID, securityDetails) == 0)
                            {
                                returnValue = true;
                            }
                            LogWriter.Write("数据进程", string.Format("更新板块树内存信息成功++。", new object[0]), LogScope.c20debugInfo);

                            // The file is written whether or not the native update returned 0, and
                            // it is created when none existed. Only the reply reflects the native
                            // result.
                            File.WriteAllText(fileName, securityDetails);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter.Write("数据进程", string.Format("添加用户成分信息失败++。\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                    }
                }
                LogWriter.Write("数据进程", string.Format("添加用户成分信息，返回结果：{0}。", returnValue.ToString()), LogScope.c20debugInfo);

                outputMessage.RequestType = "ADDUSERBLOCKELEMENTS";
                outputMessage.RequestString = string.Format("{0}{1}{2}", infos[0], SEPARATER_1, returnValue.ToString());
                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("添加用户成分信息失败。\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程", string.Format("添加用户成分信息,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);
                sw = null;
                outputMessage = null;
                infos = null;
            }
        }
        #endregion

        #region AddUserElement
        /// <summary>
        /// Request "id?userBlockId?code?entry". For a non-member, the entry is prepended to the
        /// file and then to memory. Reply "id}True|False".
        /// </summary>
        private void AddUserElement(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始添加用户成分信息。\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();
            ProcessMessage outputMessage = db.Response();
            string[] infos = null;

            bool returnValue = false;
            string securityDetails;
            string fileName;
            try
            {
                CheckBlockLoad();
                infos = db.RequestString.Split("?".ToCharArray());
                returnValue = false;
                // At least four '?' fields are needed. With fewer, nothing changes and the reply
                // is False.
                if (infos.Length >= 4)
                {   // 用户板块ID 证券ID 成分详情  
                    try
                    {
                        LogWriter.Write("数据进程", string.Format("判断某一个成分是否是自定义板块里面的成分++。", new object[0]), LogScope.c20debugInfo);
                        // A 0 from the check lets the add go ahead. Any other value replies False
                        // and changes nothing.
                        if (EMGElementsIsUserElement(infos[1], infos[2]) == 0)
                        {
                            LogWriter.Write("数据进程", string.Format("不自选股++。", new object[0]), LogScope.c20debugInfo);
                            securityDetails = "";
                            // Resolved inside the inner try, so an id outside the user directory
                            // yields a False reply.
                            fileName = GetUserBlockFileName(infos[1]);
                            if (File.Exists(fileName))
                            {
                                // 从文件里面读取
                                securityDetails = File.ReadAllText(fileName);
                            }

                            // Adds the '}' only when the entry lacks it, so the stored list never
                            // has an empty field between entries.
                            if (infos[3].EndsWith(SEPARATER_1))
                            {
                                securityDetails = string.Format("{0}{1}", infos[3], securityDetails);
                            }
                            else
                            {
                                securityDetails = string.Format("{0}{1}{2}", infos[3], SEPARATER_1, securityDetails);
                            }
                            LogWriter.Write("数据进程", string.Format("用户成分信息。{0}", securityDetails), LogScope.c20debugInfo);
                            // The file is written before the native update. If that update fails,
                            // the file already holds the new entry while the reply is False.
                            File.WriteAllText(fileName, securityDetails);
                            LogWriter.Write("数据进程", string.Format("更新板块树内存信息++", new object[0]), LogScope.c20debugInfo);
                            if (EMGUpdateBlockDetail(infos[1], securityDetails) == 0)
                            {
                                returnValue = true;
                            }
                            LogWriter.Write("数据进程", string.Format("更新板块树内存信息成功", new object[0]), LogScope.c20debugInfo);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter.Write("数据进程", string.Format("添加用户成分信息失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                    }
                }
                LogWriter.Write("数据进程", string.Format("添加用户成分信息，返回结果：{0}。", returnValue.ToString()), LogScope.c20debugInfo);
                outputMessage.RequestType = "ADDUSERONESECURITY";
                outputMessage.RequestString = string.Format("{0}{1}{2}", infos[0], SEPARATER_1, returnValue.ToString());
                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("添加用户成分信息失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("添加用户成分信息,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);
                sw = null;
                outputMessage = null;
                infos = null;
            }
        }
        #endregion

        #region IsUserElement
        /// <summary>
        /// Request must have exactly three '?' fields, "id?userBlockId?code". The native check
        /// returns 1 for a member. Any other value, or a malformed request, replies "id}False".
        /// </summary>
        private void IsUserElement(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始判断某一只成分是否是用户自定义板块\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();
            ProcessMessage outputMessage = db.Response();
            string[] infos = null;

            bool isUserElement;
            try
            {
                CheckBlockLoad();
                infos = db.RequestString.Split("?".ToCharArray());
                isUserElement = false;
                // Exactly three fields are required. A request with a fourth field, for example,
                // leaves the result False without asking the native store.
                if (infos.Length == 3)
                {   // 用户板块ID 证券ID
                    try
                    {
                        LogWriter.Write("数据进程", string.Format("开始判断某一只成分是否是用户自定义板块", new object[0]), LogScope.c20debugInfo);
                        // An exception from the native call is caught here, so the reply still
                        // goes out, with False.
                        isUserElement = EMGElementsIsUserElement(infos[1], infos[2]) == 1 ? true : false;
                    }
                    catch (Exception ex)
                    {
                        LogWriter.Write("数据进程", string.Format("判断某一只成分是否是用户自定义板块失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                    }
                }
                LogWriter.Write("数据进程", string.Format("判断某一只成分是否是用户自定义板块，返回结果：{0}", isUserElement.ToString()), LogScope.c20debugInfo);
                outputMessage.RequestType = "QUERYELEMENTIDISUSERBLOCK";
                outputMessage.RequestString = string.Format("{0}{1}{2}", infos[0], SEPARATER_1, isUserElement.ToString());
                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("判断某一只成分是否是用户自定义板块失败\r\n{0}\r\n", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("判断某一只成分是否是用户自定义板块,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);
                sw = null;
                outputMessage = null;
                infos = null;
            }
        }
        #endregion

        #region DeleteBlockElement
        /// <summary>
        /// Request "id?id1,id2,...". All ids go to the native delete at once. Their files are
        /// removed only if that succeeds. Reply "id}True|False".
        /// </summary>
        private void DeleteBlockElement(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始删除用户板块成分\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();
            ProcessMessage outputMessage = db.Response();
            string[] infos = null;

            string userBlockUnionId;
            string userBlockIds;
            bool returnValue;
            string fileName;
            try
            {
                CheckBlockLoad();
                infos = db.RequestString.Split("?".ToCharArray());
                // With no '?' in the request, infos[1] throws and no reply is sent.
                userBlockUnionId = infos[0];
                userBlockIds = infos[1];

                returnValue = false;
                try
                {
                    // The whole comma list, empty pieces included, goes to the native delete in
                    // one call. Files are touched only after it returns 0.
                    if (EMGDeleteUserBlockIds(userBlockIds) == 0)
                    {
                        LogWriter.Write("数据进程", string.Format("删除用户板块成分成功", new object[0]), LogScope.c20debugInfo);
                        foreach (string blockId in userBlockIds.Split(",".ToCharArray()))
                        {
                            // Empty pieces from leading, trailing or doubled commas are skipped,
                            // so Path.Combine never yields the bare directory.
                            if (blockId == "")
                            {
                                continue;
                            }
                            // The path check runs per id inside the inner try. A rejected id stops
                            // the loop, leaves later files in place and replies False, even though
                            // the native delete already succeeded.
                            fileName = GetUserBlockFileName(blockId);
                            if (File.Exists(fileName))
                            {
                                File.Delete(fileName);
                            }
                        }
                        returnValue = true;
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("删除用户板块成分失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }

                LogWriter.Write("数据进程", string.Format("删除用户板块成分，返回结果：{0}。", returnValue.ToString()), LogScope.c20debugInfo);
                outputMessage.RequestType = "DELETEBLOCKS";
                outputMessage.RequestString = string.Format("{0}{1}{2}", userBlockUnionId, SEPARATER_1, returnValue.ToString());
                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("删除用户板块成分失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("删除用户板块成分,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);
                sw = null;
                outputMessage = null;
                infos = null;
            }
        }
        #endregion

        #region SortBlockElements

        /// <summary>
        /// Request "replyId?blockId?code$code...". Members are rewritten in the given code order,
        /// and members whose code is not listed are dropped. Reply "replyId}True|False".
        /// </summary>
        private void SortBlockElements(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始对板块成分进行排序。\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();

            ProcessMessage outputMessage = db.Response();
            string customBlockId = "";
            string stockBlockId = "";
            string strCodes = "";
            string[] stockCodes = null;
            // Holds the current member list from the native lookup and is then reused for the
            // reordered output. 100K characters are allocated.
            StringBuilder blockDetail = new StringBuilder(1024 * 100);
            string[] lstSecurityId = null;
            string strSecurityId = "";

            int index;
            int newindex;
            bool returnValue;
            try
            {
                CheckBlockLoad();

                index = 0;
                // A manual parse keeps every '?' after the second one inside strCodes. For
                // example, "7?U1?a$b" gives "7", "U1" and "a$b". With a missing second '?',
                // IndexOf returns -1, Substring throws, and no reply is sent.
                newindex = db.RequestString.IndexOf("?");
                // Substring(0, newindex) takes the text before the first '?'. With no '?' at all,
                // newindex is -1, this throws, and no reply is built.
                customBlockId = db.RequestString.Substring(index, newindex);
                index = newindex + "?".Length;
                newindex = db.RequestString.IndexOf("?", index);
                stockBlockId = db.RequestString.Substring(index, newindex - index);
                index = newindex + "?".Length;

                // When the request ends right after the second '?', strCodes stays empty and the
                // later split yields no codes, so the reply is False.
                if (index < db.RequestString.Length)
                {
                    strCodes = db.RequestString.Substring(index);
                }

                returnValue = false;
                try
                {
                    // Requested codes are '$'-separated, and empty pieces are dropped.
                    stockCodes = strCodes.Split("$".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (stockCodes != null && stockCodes.Length > 0)
                    {
                        LogWriter.Write("数据进程", string.Format("查找板块数据成分", new object[0]), LogScope.c20debugInfo);
                        // The block's current members come from the native store, not from the
                        // user file.
                        if (EMGFindBlockDetail(stockBlockId, blockDetail) == 0)
                        {
                            LogWriter.Write("数据进程", string.Format("查找板块数据成分成功。", new object[0]), LogScope.c20debugInfo);
                            strCodes = null;
                            strCodes = blockDetail.ToString();
                            strCodes = strCodes.Substring(0, strCodes.IndexOf(SEPARATER_4));
                            lstSecurityId = strCodes.Split(SEPARATER_1.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (lstSecurityId != null && lstSecurityId.Length > 0)
                            {
                                // Reused as the output buffer once the current members have been
                                // copied out.
                                blockDetail.Length = 0;
                                // Output order follows the requested codes. With members
                                // "a$x}b$y}" and codes "b$a", the result is "b$y}a$x}". A code
                                // listed twice adds its member twice.
                                foreach (string stockCode in stockCodes)
                                {
                                    strSecurityId = null;
                                    strSecurityId = stockCode;
                                    foreach (string securityId in lstSecurityId)
                                    {
                                        // Substring test. The first member whose text contains the
                                        // code is taken, so a short code can pick a longer one
                                        // that contains it.
                                        if (securityId.Contains(strSecurityId))
                                        {
                                            blockDetail.Append(securityId);
                                            blockDetail.Append(SEPARATER_1);
                                            break;
                                        }
                                    }
                                }
                            }
                            strCodes = null;
                            strCodes = blockDetail.ToString();
                            // If no requested code matched, the block is left unchanged and the
                            // reply is False.
                            if (strCodes.Length > 0)
                            {
                                LogWriter.Write("数据进程", string.Format("开始更新用户板块成分", new object[0]), LogScope.c20debugInfo);
                                if (EMGUpdateBlockDetail(stockBlockId, strCodes) == 0)
                                {
                                    LogWriter.Write("数据进程", string.Format("更新用户板块成分成功", new object[0]), LogScope.c20debugInfo);
                                    // Resolved after the native update. An id rejected by the path
                                    // check leaves memory reordered but the file unchanged, and
                                    // the reply False.
                                    string fileName = GetUserBlockFileName(stockBlockId);
                                    if (File.Exists(fileName))
                                    {
                                        File.Delete(fileName);
                                    }
                                    // strCodes is non-empty here, so the file is always rewritten
                                    // after the delete above.
                                    if ("" != strCodes)
                                    {
                                        File.WriteAllText(fileName, strCodes);
                                    }

                                    returnValue = true;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("对板块成分进行排序失败。\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }
                LogWriter.Write("数据进程", string.Format("对板块成分进行排序，返回结果：{0}。", returnValue.ToString()), LogScope.c20debugInfo);
                outputMessage.RequestType = "SORTBLOCKELEMENTS";
                outputMessage.RequestString = string.Format("{0}{1}{2}", customBlockId, SEPARATER_1, returnValue.ToString());
                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("对板块成分进行排序失败。\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("对板块成分进行排序,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);

                sw = null;
                customBlockId = null;
                stockBlockId = null;
                strCodes = null;
                stockCodes = null;
                blockDetail = null;
                lstSecurityId = null;
                strSecurityId = null;
            }
        }
        #endregion

        #region UpdateUserBlockDetails
        /// <summary>
        /// Request "replyId?blockId?details". The details replace the block's members in memory. An
        /// empty list deletes the file, otherwise the file is rewritten. Reply
        /// "replyId}True|False".
        /// </summary>
        private void UpdateUserBlockDetails(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始更新用户板块成分\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();

            ProcessMessage outputMessage = db.Response();
            string userBlockDetails = "";
            string userBlockId = "";
            int index;
            int newIndex;
            string userBlockUnioId;
            bool returnValue;
            string fileName;
            try
            {
                CheckBlockLoad();
                index = 0;
                newIndex = db.RequestString.IndexOf("?");
                // The manual parse keeps any further '?' inside the details, which run to the end
                // of the request.
                userBlockUnioId = db.RequestString.Substring(index, newIndex);
                index = newIndex + "?".Length;
                newIndex = db.RequestString.IndexOf("?", index);
                // As in SortBlockElements, a missing second '?' makes Substring throw, and the
                // request gets no reply.
                userBlockId = db.RequestString.Substring(index, newIndex - index);
                index = newIndex + "?".Length;
                if (index < db.RequestString.Length)
                {
                    // Details stay empty when nothing follows the second '?'. That clears the
                    // block in memory and deletes its file.
                    userBlockDetails = db.RequestString.Substring(index);
                }

                returnValue = false;
                try
                {
                    LogWriter.Write("数据进程", string.Format("开始更新用户板块成分", new object[0]), LogScope.c20debugInfo);
                    // The details replace the member list exactly as given. No check or
                    // de-duplication happens here.
                    if (EMGUpdateBlockDetail(userBlockId, userBlockDetails) == 0)
                    {
                        LogWriter.Write("数据进程", string.Format("更新用户板块成分成功", new object[0]), LogScope.c20debugInfo);
                        // As in SortBlockElements, the path is checked only after memory was
                        // changed. A rejected id leaves memory updated and the reply False.
                        fileName = GetUserBlockFileName(userBlockId);
                        if (File.Exists(fileName))
                        {
                            // Delete, then write, so an empty list leaves no file rather than an
                            // empty one.
                            File.Delete(fileName);
                        }
                        if ("" != userBlockDetails)
                        {
                            File.WriteAllText(fileName, userBlockDetails);
                        }

                        returnValue = true;
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("更新用户板块成分失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }

                LogWriter.Write("数据进程", string.Format("更新用户板块成分，返回结果：{0}。", returnValue.ToString()), LogScope.c20debugInfo);
                outputMessage.RequestType = "UPDATEUSERBLOCKELEMENTS";
                outputMessage.RequestString = string.Format("{0}{1}{2}", userBlockUnioId, SEPARATER_1, returnValue.ToString());

                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("更新用户板块成分失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("更新用户板块成分,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);

                sw = null;
                outputMessage = null;
                userBlockDetails = null;
                userBlockId = null;
            }
        }
        #endregion

        #region UpdateUserBlockTree
        /// <summary>
        /// Request "replyId?tree?deletedId$deletedId...". The whole user tree is replaced in memory
        /// and on disk. Then each dropped block's members are cleared and its file deleted. Reply
        /// "replyId}True|False".
        /// </summary>
        private void UpdateUserBlockTree(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始更新用户板块树\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();

            ProcessMessage outputMessage = db.Response();
            string[] elements = null;
            string[] lstBlockIds = null;

            string userBlockUnionId;
            string userBlockTree;
            string userDeleteBlockIds;
            bool returnValue;

            try
            {
                CheckBlockLoad();

                // Split keeps every field, so a tree containing '?' would shift the later fields.
                // With fewer than three fields, indexing throws, the outer catch logs it, and no
                // reply is sent.
                elements = db.RequestString.Split("?".ToCharArray());
                userBlockUnionId = elements[0];
                userBlockTree = elements[1];
                userDeleteBlockIds = elements[2];

                returnValue = false;
                try
                {
                    LogWriter.Write("数据进程", string.Format("开始更新用户板块树", new object[0]), LogScope.c20debugInfo);
                    if (EMGUpdateUserBlockTree(userBlockTree) == 0)
                    {
                        LogWriter.Write("数据进程", string.Format("更新用户板块树成功", new object[0]), LogScope.c20debugInfo);
                        // The tree file is written only after the native update succeeds, so disk
                        // never holds a tree that memory rejected.
                        File.WriteAllText(userBlockTreeFile, userBlockTree);
                        // True as soon as the tree is saved. Failures while clearing the dropped
                        // blocks do not change it.
                        returnValue = true;
                        // Deleted block ids are '$'-separated. Each is cleared in memory with an
                        // empty list before its file is removed.
                        lstBlockIds = userDeleteBlockIds.Split(SEPARATER_2.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (lstBlockIds != null)
                        {
                            foreach (string blockId in lstBlockIds)
                            {
                                if (blockId == "")
                                {
                                    continue;
                                }

                                LogWriter.Write("数据进程", string.Format("开始更新用户板块成分", new object[0]), LogScope.c20debugInfo);
                                if (EMGUpdateBlockDetail(blockId, "") == 0)
                                {
                                    LogWriter.Write("数据进程", string.Format("更新用户板块成分成功", new object[0]), LogScope.c20debugInfo);
                                    // The path check runs inside the inner try. A rejected id ends
                                    // the loop and leaves later blocks uncleared, while the reply
                                    // stays True because it was set before the loop.
                                    string fileName = GetUserBlockFileName(blockId);
                                    if (File.Exists(fileName))
                                    {
                                        File.Delete(fileName);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("更新用户板块树失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }


                LogWriter.Write("数据进程", string.Format("更新用户板块树，返回结果：{0}。", returnValue.ToString()), LogScope.c20debugInfo);
                outputMessage.RequestType = "UPDATEUSERBLOCKTREE";
                outputMessage.RequestString = string.Format("{0}{1}{2}", userBlockUnionId, SEPARATER_1, returnValue.ToString());

                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("更新用户板块树失败。\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("更新用户板块树,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);

                sw = null;
                outputMessage = null;
                elements = null;
                lstBlockIds = null;
            }


        }
        #endregion

        #region AddUserBlockTreeElements
        /// <summary>
        /// Request "replyId?tree?details?newBlockId". It saves the tree, then fills the new block.
        /// Reply is True only when both steps succeed.
        /// </summary>
        private void AddUserBlockTreeElements(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            LogWriter.Write("数据进程板块", string.Format("开始添加用户板块树和明细\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();

            ProcessMessage outputMessage = db.Response();

            string[] elements;
            string userBlockUnionId;
            string userBlockTree;
            string userBlockDetail;
            string userBlockId;
            bool returnValue;

            try
            {
                CheckBlockLoad();

                // Four '?' fields are required. With fewer, indexing throws to the outer catch,
                // and no reply is sent.
                elements = db.RequestString.Split("?".ToCharArray());
                userBlockUnionId = elements[0];
                userBlockTree = elements[1];
                userBlockDetail = elements[2];
                userBlockId = elements[3];
                returnValue = false;

                try
                {
                    LogWriter.Write("数据进程", string.Format("开始添加用户板块树", new object[0]), LogScope.c20debugInfo);
                    // The tree is updated and saved first. A failure in the member step below
                    // still leaves the new tree in memory and on disk.
                    if (EMGUpdateUserBlockTree(userBlockTree) == 0)
                    {
                        LogWriter.Write("数据进程", string.Format("添加用户板块树成功", new object[0]), LogScope.c20debugInfo);
                        File.WriteAllText(userBlockTreeFile, userBlockTree);
                        returnValue = false;
                        // An empty block id leaves the reply False even though the tree was
                        // already saved.
                        if (userBlockId != "")
                        {
                            LogWriter.Write("数据进程", string.Format("开始添加用户板块成分", new object[0]), LogScope.c20debugInfo);
                            // Members are passed on as received, without a membership check.
                            if (EMGUpdateBlockDetail(userBlockId, userBlockDetail) == 0)
                            {
                                LogWriter.Write("数据进程", string.Format("添加用户板块成分成功", new object[0]), LogScope.c20debugInfo);
                                string fileName = GetUserBlockFileName(userBlockId);
                                // The file is written only after the native update succeeds, and
                                // it is overwritten rather than merged.
                                File.WriteAllText(fileName, userBlockDetail);
                                returnValue = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("添加用户板块树和明细\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }

                LogWriter.Write("数据进程", string.Format("添加用户板块树和明细，返回结果：{0}。", returnValue.ToString()), LogScope.c20debugInfo);
                outputMessage.RequestType = "ADDUSERBLOCKTREEELEMENTS";
                outputMessage.RequestString = string.Format("{0}{1}{2}", userBlockUnionId, SEPARATER_1, returnValue.ToString());

                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("添加用户板块树和明细\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("添加用户板块树和明细,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);

                sw = null;
                outputMessage = null;
            }

        }
        #endregion

        #region FilterBlock
        /// <summary>
        /// Request "replyId}id1$id2...". Reply "replyId}id1$id2}" followed by "id}members~" for
        /// each block found, with the final '~' trimmed.
        /// </summary>
        private void FilterBlock(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始查找板块数据成分\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();

            ProcessMessage outputMessage = db.Response();
            StringBuilder output = new StringBuilder();
            StringBuilder outputSubBlockDetail = new StringBuilder();
            // 100 characters of room are given for the type text. Only "1", "0" or empty are acted
            // on.
            StringBuilder blockType = new StringBuilder(100);
            // Receives one block's members per call. 3000K characters are allocated, and the text
            // is cut at the end marker each time.
            StringBuilder blockDetails = new StringBuilder(1024 * 3000);
            string[] lstBlockIds = null;

            int index;
            int newIndex;
            string localBlockUnionId;
            List<string> finalBlockDetails;
            string[] blockDetail;
            DirectoryInfo directinfo;
            FileInfo[] fileinfo;

            try
            {
                CheckBlockLoad();

                index = 0;
                newIndex = db.RequestString.IndexOf(SEPARATER_1);
                // The reply id is split on '}' here, unlike the '?' used by other requests.
                // Without a '}', IndexOf is -1 and Substring throws, so no reply is sent.
                localBlockUnionId = db.RequestString.Substring(index, newIndex);
                index = newIndex + SEPARATER_1.Length;
                // Ids follow the first '}' and are '$'-separated. Empty pieces are dropped, so
                // "9}a$$b" yields a and b.
                lstBlockIds = (db.RequestString.Substring(index)).Split(SEPARATER_2.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                output.AppendFormat("{0}{1}", localBlockUnionId, SEPARATER_1);
                foreach (string block in lstBlockIds)
                {
                    output.Append(block);
                    output.Append(SEPARATER_2);
                }
                // Drops the last character. For "9}a$b", output goes "9}a$b$", then "9}a$b", then
                // "9}a$b}". With no ids it removes the '}' after the reply id, which is then added
                // back.
                output.Remove(output.Length - 1, 1);
                output.Append(SEPARATER_1);

                try
                {
                    LogWriter.Write("数据进程", string.Format("开始查找板块数据成分", new object[0]), LogScope.c20debugInfo);
                    foreach (string blockCode in lstBlockIds)
                    {
                        LogWriter.Write("数据进程", string.Format("开始查找板块数据成分类型", new object[0]), LogScope.c1general);

                        // A failed type query appends nothing for that block, not even its id.
                        if (EMGQueryBlockTreeType(blockCode, blockType) == 0)
                        {
                            LogWriter.Write("数据进程", string.Format("获取类型成功", new object[0]), LogScope.c20debugInfo);

                            // Same type rule as FindFirstBlockContainsGivingElements: "1" or empty
                            // reads native memory, "0" reads the money directory files.
                            string BlockType = blockType.ToString(0, blockType.ToString().IndexOf(SEPARATER_4));
                            LogWriter.Write("数据进程", string.Format("获取类型成功，类型为：{0}。", BlockType), LogScope.c1general);

                            string type = string.Empty;

                            // Reset per block so a block whose lookup fails or whose type is
                            // unknown does not repeat the previous block's text. The output is
                            // appended after the type branch either way.
                            outputSubBlockDetail.Length = 0;
                            if (BlockType.Equals("1") || string.IsNullOrEmpty(BlockType))
                            {
                                LogWriter.Write("数据进程", string.Format("查找板块数据成分", new object[0]), LogScope.c1general);
                                if (EMGFindBlockDetail(blockCode, blockDetails) == 0)
                                {
                                    LogWriter.Write("数据进程", string.Format("查找板块数据成分成功", new object[0]), LogScope.c1general);

                                    // Stopping here fixes the elapsed time at the first block read
                                    // from memory. Later Stop calls do not restart it, so the
                                    // logged duration leaves out the rest of the request.
                                    sw.Stop();

                                    string strResult = blockDetails.ToString();

                                    // Substring throws if the marker is missing. The catch below
                                    // then ends the loop, and the blocks already appended are
                                    // still sent.
                                    string strBlockDetails = strResult.Substring(0, strResult.IndexOf(SEPARATER_4));

                                    outputSubBlockDetail.Append(blockCode);
                                    outputSubBlockDetail.Append(SEPARATER_1);
                                    outputSubBlockDetail.Append(strBlockDetails);
                                    outputSubBlockDetail.Append(SEPARATER_3);
                                }
                            }
                            else if (BlockType.Equals("0"))
                            {
                                string fileNameBlockDetail = "";

                                outputSubBlockDetail.Length = 0;
                                outputSubBlockDetail.Append(blockCode);
                                outputSubBlockDetail.Append(SEPARATER_1);

                                // 判断一下阳光线板块数据是否分过组了
                                if (_lstNeedCombineBlockId.Contains(blockCode))
                                {
                                    // Taken so the *_TOTAL file cannot be rebuilt by
                                    // EMGCombineBlockFile while it is being read. That file
                                    // already ends with '~'.
                                    lock (_blockCombineFileLock)
                                    {
                                        fileNameBlockDetail = string.Format("{0}{1}{2}", _initialBlockDirMoney, blockCode, "_TOTAL");

                                        LogWriter.Write("数据进程", string.Format("读取合并后的文件，文件名：{0}", fileNameBlockDetail), LogScope.c1general);
                                        // If the merged file is missing, the section is just "id}"
                                        // with no closing '~', and the next block's text follows
                                        // directly.
                                        if (File.Exists(fileNameBlockDetail))
                                        {
                                            outputSubBlockDetail.Append(File.ReadAllText(fileNameBlockDetail));
                                        }
                                    }
                                }
                                else
                                {
                                    // 从文件里面读取
                                    finalBlockDetails = new List<string>();

                                    blockDetail = null;

                                    // Same prefix scan as EMGCombineBlockFile. A non-merged code
                                    // that is a prefix of a *_TOTAL name, such as "305", would
                                    // also pick up that merged file.
                                    directinfo = new DirectoryInfo(_initialBlockDirMoney);
                                    try
                                    {
                                        fileinfo = directinfo.GetFiles();
                                        if (fileinfo != null && fileinfo.Length > 0)
                                        {
                                            foreach (FileInfo file in fileinfo) //遍历数组
                                            {
                                                if (file.Name.StartsWith(blockCode))
                                                {
                                                    fileNameBlockDetail = string.Format("{0}{1}", _initialBlockDirMoney, file.Name);

                                                    blockDetail = null;
                                                    blockDetail = GetBlockElementFromFile(fileNameBlockDetail);
                                                    if (blockDetail != null && blockDetail.Length > 0)
                                                    {
                                                        foreach (string blockDetailElement in blockDetail)
                                                        {
                                                            if (!finalBlockDetails.Contains(blockDetailElement))
                                                            {
                                                                finalBlockDetails.Add(blockDetailElement);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // Members from all matching files, de-duplicated in
                                        // first-seen order, the same way EMGCombineBlockFile
                                        // merges them.
                                        foreach (string blockDetail_ in finalBlockDetails)
                                        {
                                            outputSubBlockDetail.Append(blockDetail_);
                                            outputSubBlockDetail.Append(SEPARATER_1);
                                        }
                                    }
                                    finally
                                    {
                                        blockDetail = null;
                                        finalBlockDetails.Clear();
                                        finalBlockDetails = null;
                                    }

                                    // Closes the section. The pre-merged branch relies instead on
                                    // the '~' already stored in the file.
                                    outputSubBlockDetail.Append(SEPARATER_3);
                                }
                            }
                            // Appended for every block whose type query succeeded. For an unknown
                            // type, the buffer was just cleared, so nothing is added.
                            output.Append(outputSubBlockDetail.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("查找板块数据成分失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }

                outputMessage.RequestType = "FILTERBLOCK";
                // TrimEnd removes every trailing '~', so the last block's section ends without
                // one.
                outputMessage.RequestString = output.ToString().TrimEnd(SEPARATER_3.ToCharArray());

                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("查找板块数据成分失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                blockDetails = null;
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("查找板块数据成分,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);

                sw = null;
                outputMessage = null;
                output = null;
                outputSubBlockDetail = null;
                blockType = null;

                lstBlockIds = null;
            }
        }
        #endregion

        #region FindBlockDetail
        /// <summary>
        /// Reply "request?systemTree?userTree". If the native call fails, the reply is an empty
        /// string.
        /// </summary>
        private void FindBlockDetail(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始获取板块树\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();

            ProcessMessage outputMessage = db.Response();
            // One native call writes both trees into these 3000K-character buffers.
            StringBuilder systemTree = new StringBuilder(1024 * 3000);
            StringBuilder userTree = new StringBuilder(1024 * 3000);

            string newMessage;
            string strSystemTree;
            string strUserTree;
            try
            {
                CheckBlockLoad();
                // Stays empty unless the native call returns 0 and the trees are cut without
                // error. Clients then receive an empty reply string.
                newMessage = string.Empty;
                LogWriter.Write("数据进程", string.Format("开始获取板块树", new object[0]), LogScope.c20debugInfo);
                try
                {
                    if (EMGFindBlockTree(systemTree, userTree) == 0)
                    {
                        LogWriter.Write("数据进程", string.Format("获取板块树成功", new object[0]), LogScope.c20debugInfo);
                        // Stopping here lets the log line below report only the native call and
                        // the buffer reads. The final timing in finally then shows the same value.
                        sw.Stop();


                        strSystemTree = systemTree.ToString();
                        strUserTree = userTree.ToString();

                        LogWriter.Write("数据进程", string.Format("系统板块树长度：\r\n{0}\r\n{1}", strSystemTree.Length.ToString(), strUserTree.Length.ToString()), LogScope.c20debugInfo);

                        // Each tree is cut at its end marker. An empty system tree with a
                        // non-empty user tree still keeps both '?' so clients can split by
                        // position.
                        if (strSystemTree.Length == 0 && strUserTree.Length == 0)
                        {
                            newMessage = string.Format("{0}{1}{2}{3}{4}", db.RequestString, "?", "", "?", "");
                        }
                        else if (strSystemTree.Length == 0)
                        {
                            newMessage = string.Format("{0}{1}{2}{3}{4}", db.RequestString, "?", "", "?", strUserTree.Substring(0, strUserTree.IndexOf(SEPARATER_4)));
                        }
                        else
                        {
                            // Both trees are cut at their end markers. For request r, the reply
                            // takes the form "r?system?user".
                            newMessage = string.Format("{0}{1}{2}{3}{4}", db.RequestString, "?", strSystemTree.Substring(0, strSystemTree.IndexOf(SEPARATER_4)), "?", strUserTree.Substring(0, strUserTree.IndexOf(SEPARATER_4)));
                        }
                        LogWriter.Write("数据进程", string.Format("查询板块树, 耗时：{0}", sw.ElapsedMilliseconds), LogScope.c20debugInfo);
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("获取板块树失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }
                outputMessage.RequestType = "GETBLOCKTREE";
                outputMessage.RequestString = newMessage;
                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("获取板块树失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("获取板块树(FindBlockDetail)耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);

                sw = null;
                outputMessage = null;
                systemTree = null;
                userTree = null;
            }

        }
        #endregion

        #region Find user block
        /// <summary>
        /// Reply "request?userTree", or the request followed by a bare '?' when there is no user
        /// tree.
        /// </summary>
        private void FindUserBlockDetail(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始获取板块树\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();

            ProcessMessage outputMessage = db.Response();
            // This buffer is filled by the same native call but is not part of this reply.
            StringBuilder systemTree = new StringBuilder(1024 * 3000);
            StringBuilder userTree = new StringBuilder(1024 * 3000);

            string newMessage;
            string strSystemTree;
            string strUserTree;
            try
            {
                CheckBlockLoad();
                newMessage = string.Empty;
                LogWriter.Write("数据进程", string.Format("开始获取板块树", new object[0]), LogScope.c20debugInfo);
                try
                {
                    if (EMGFindBlockTree(systemTree, userTree) == 0)
                    {
                        LogWriter.Write("数据进程", string.Format("获取板块树成功", new object[0]), LogScope.c20debugInfo);
                        sw.Stop();


                        strSystemTree = systemTree.ToString();
                        strUserTree = userTree.ToString();

                        LogWriter.Write("数据进程", string.Format("系统板块树长度：\r\n{0}\r\n{1}", strSystemTree.Length.ToString(), strUserTree.Length.ToString()), LogScope.c20debugInfo);

                        if (strUserTree.Length == 0)
                        {
                            newMessage = string.Format("{0}{1}{2}", db.RequestString, "?", "");
                        }
                        else
                        {
                            // If the user text has no end marker, Substring throws, the inner
                            // catch logs it, and the reply string stays empty.
                            newMessage = string.Format("{0}{1}{2}", db.RequestString, "?", strUserTree.Substring(0, strUserTree.IndexOf(SEPARATER_4)));
                        }
                        LogWriter.Write("数据进程", string.Format("查询板块树, 耗时：{0}", sw.ElapsedMilliseconds), LogScope.c20debugInfo);
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("获取板块树失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }
                outputMessage.RequestType = "GETUSERBLOCKTREE";
                outputMessage.RequestString = newMessage;

                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("获取板块树失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("获取板块树(FindUserBlockDetail)耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);

                sw = null;
                outputMessage = null;
                systemTree = null;
                userTree = null;
            }

        }
        #endregion

        #region FindBlockDetailForQuoto
        /// <summary>
        /// Same reply shape as GETBLOCKTREE, sent under the GETBLOCKTREEFORQUOTO type.
        /// </summary>
        private void FindBlockDetailForQuoto(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始获取板块树(行情用)\r\n命令格式(行情用)：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();

            ProcessMessage outputMessage = db.Response();
            // Same 3000K-character buffers as GETBLOCKTREE. Only the request type and the log text
            // differ.
            StringBuilder systemTree = new StringBuilder(1024 * 3000);
            StringBuilder userTree = new StringBuilder(1024 * 3000);

            string newMessage;
            string strSystemTree;
            string strUserTree;
            try
            {
                CheckBlockLoad();
                newMessage = string.Empty;
                LogWriter.Write("数据进程", string.Format("开始获取板块树(行情用)", new object[0]), LogScope.c20debugInfo);
                try
                {
                    if (EMGFindBlockTree(systemTree, userTree) == 0)
                    {
                        LogWriter.Write("数据进程", string.Format("获取板块树成功(行情用)", new object[0]), LogScope.c20debugInfo);
                        sw.Stop();


                        strSystemTree = systemTree.ToString();
                        strUserTree = userTree.ToString();

                        LogWriter.Write("数据进程", string.Format("系统板块树长度(行情用)：{0}\r\n用户板块树长度(行情用)：{1}", strSystemTree.Length.ToString(), strUserTree.Length.ToString()), LogScope.c20debugInfo);

                        if (strSystemTree.Length == 0 && strUserTree.Length == 0)
                        {
                            newMessage = string.Format("{0}{1}{2}{3}{4}", db.RequestString, "?", "", "?", "");
                        }
                        else if (strSystemTree.Length == 0)
                        {
                            newMessage = string.Format("{0}{1}{2}{3}{4}", db.RequestString, "?", "", "?", strUserTree.Substring(0, strUserTree.IndexOf(SEPARATER_4)));
                        }
                        else
                        {
                            newMessage = string.Format("{0}{1}{2}{3}{4}", db.RequestString, "?", strSystemTree.Substring(0, strSystemTree.IndexOf(SEPARATER_4)), "?", strUserTree.Substring(0, strUserTree.IndexOf(SEPARATER_4)));
                        }
                        LogWriter.Write("数据进程", string.Format("(行情用)查询板块树, 耗时：{0}", sw.ElapsedMilliseconds), LogScope.c20debugInfo);
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("获取板块树失败(行情用)\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }
                outputMessage.RequestType = "GETBLOCKTREEFORQUOTO";
                outputMessage.RequestString = newMessage;

                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("获取板块树失败(行情用)\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("获取板块树(行情用)(FindBlockDetailForQuoto)耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);
                sw = null;
                outputMessage = null;
                systemTree = null;
                userTree = null;
            }

        }
        #endregion

        #region Init user block
        /// <summary>
        /// Prepares the user block directory and tree file, creating defaults when absent. It loads
        /// them into the native library, replies with a JSON result, then sends RELOADBLOCKSUCCESS.
        /// </summary>
        private void InitUserBlock(ProcessMessage db)
        {
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();
            LoadBlockResultReceiveEventArgs m_Para = null;
            ProcessMessage outPutMessage = db.Response();
            try
            {
                LogWriter.Write("数据进程", string.Format("开始加载用户板块数据", new object[0]), LogScope.c20debugInfo);
                // Runs under secuLock from the dispatcher and first waits for any pending system
                // load.
                CheckBlockLoad();
                // The user id and "\CustomBlock\" are appended only once. Later calls keep the
                // first user's directory even if UserId has changed.
                if (userBlockDir.IndexOf("CustomBlock") == -1)
                {
                    userBlockDir = string.Format("{0}{1}{2}", userBlockDir, UserId, "\\CustomBlock\\");
                }


                // Recomputed on every call, but from the directory fixed by the first call, so
                // repeated LOADBLOCKDATA requests always point at the same tree file.
                userBlockTreeFile = string.Format("{0}{1}", userBlockDir, USER_BLOCK_TREE_FILENAME);

                if (!Directory.Exists(userBlockDir))
                {
                    // CreateDirectory also creates any missing parent folders, so a new user id
                    // gets its whole path.
                    Directory.CreateDirectory(userBlockDir);
                }
                // A missing tree is seeded with DEFAULT_USER_BLOCK so the native init always finds
                // one.
                if (!File.Exists(userBlockTreeFile))
                {
                    File.WriteAllText(userBlockTreeFile, DEFAULT_USER_BLOCK);
                }
                sw.Start();
                string result = "";
                LogWriter.Write("数据进程", string.Format("开始加载用户板块数据", new object[0]), LogScope.c20debugInfo);
                try
                {
                    if (EMGInitUserBlock(userBlockDir, userBlockTreeFile) == 0)
                    {
                        result = "初始化板块数据成功。";
                        LogWriter.Write("数据进程", string.Format("初始化板块数据成功", new object[0]), LogScope.c20debugInfo);
                    }
                    else
                    {
                        result = "初始化板块数据失败。";
                        LogWriter.Write("数据进程", string.Format("初始化板块数据失败", new object[0]), LogScope.c20debugInfo);
                    }

                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("初始化板块数据失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }
                sw.Stop();
                Trace.WriteLine(string.Format("加载板块数据耗时{0}：", sw.ElapsedMilliseconds));
                LogWriter.Write("数据进程", string.Format("加载板块数据耗时{0}：", sw.ElapsedMilliseconds), LogScope.c20debugInfo);
                // The result is an empty string when the native call threw, and the client
                // receives that in the JSON.
                m_Para = new LoadBlockResultReceiveEventArgs(result);
                outPutMessage.RequestType = "LOADBLOCKDATA";
                // The serialized LoadBlockResultReceiveEventArgs carries the result text set
                // above.
                outPutMessage.RequestString = JSONHelper.SerializeObject(m_Para);
                SeverCallBack.GetInstance().Send(outPutMessage);
                // Checked again before RELOADBLOCKSUCCESS, so that notice is not sent while a load
                // is pending. Normally the flag is already true and this returns at once.
                CheckBlockLoad();
                SendReloadBlockSuccess();
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("初始化板块数据失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程", string.Format("查找板块数据成分,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);
                outPutMessage = null;
                sw = null;
                m_Para = null;
            }
        }
        #endregion

        #region AddBlockTreeElementCodesForSpecial

        /// <summary>
        /// 2015年9月8日21:05:54 添加用户板块
        /// </summary>
        /// <param name="db"></param>
        private void AddBlockTreeElementCodesForSpecial(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("添加用户板块树和明细\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();
            ProcessMessage outputMessage = db.Response();
            StringBuilder result = new StringBuilder(1024);

            string[] elements;
            string userBlockUnionId;
            string userBlockTree;
            string userBlockDetail;
            string userBlockId;
            string[] addElements = null;


            string elementUnicode = "";
            string exceptElementUnicode = "";
            string preBlockDetails = "";
            string exceptUnicode = "";
            string fileName;
            StringBuilder userBlockDetailField;
            StringBuilder unicodeField;
            try
            {
                CheckBlockLoad();
                // Four '?' fields are required: reply id, tree, '$'-separated codes and target
                // block id. Fewer throw to the outer catch, and no reply is sent.
                elements = db.RequestString.Split("?".ToCharArray());
                userBlockUnionId = elements[0];
                userBlockTree = elements[1];
                userBlockDetail = elements[2];
                userBlockId = elements[3];
                try
                {
                    // Receives the member list after each successful add. The same buffer is
                    // reused, so after the loop it holds whatever the last successful add wrote.
                    userBlockDetailField = new StringBuilder(1024 * 300);
                    unicodeField = new StringBuilder(1024);
                    LogWriter.Write("数据进程", string.Format("开始更新自定义板块树 C++", new object[0]), LogScope.c20debugInfo);
                    // The tree is replaced and saved before any code is added. If the tree update
                    // fails, no codes are processed and the reply carries no returned codes.
                    if (EMGUpdateUserBlockTree(userBlockTree) == 0)
                    {
                        LogWriter.Write("数据进程", string.Format("更新自定义板块树成功 C++", new object[0]), LogScope.c20debugInfo);
                        File.WriteAllText(userBlockTreeFile, userBlockTree);
                        addElements = userBlockDetail.Split(SEPARATER_2.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (addElements != null && addElements.Length > 0)
                        {
                            LogWriter.Write("数据进程", string.Format("开始添加用户板块成分 C++", new object[0]), LogScope.c20debugInfo);
                            for (int i = 0; i < addElements.Length; i++)
                            {
                                elementUnicode = addElements[i];
                                LogWriter.Write("数据进程", string.Format("判断某一个成分【{0}】是否是自定义板块【{1}】里面的成分 C++", elementUnicode, userBlockId), LogScope.c1general);
                                // Codes already in the block are skipped and add nothing to the
                                // reply.
                                if (EMGElementsIsUserElement(userBlockId, elementUnicode) == 0)
                                {
                                    LogWriter.Write("数据进程", string.Format("【{0}】不是自定义板块【{1}】里面的成分 C++", elementUnicode, userBlockId), LogScope.c1general);
                                    if (EMGAddElementUserBlockByCode(userBlockId, elementUnicode, userBlockDetailField, unicodeField) == 0)
                                    {
                                        LogWriter.Write("数据进程", string.Format("添加用户板块成分【{0}】成功 C++", elementUnicode), LogScope.c1general);
                                        // The returned code is cut at the end marker. An empty one
                                        // is not added to the reply.
                                        exceptUnicode = unicodeField.ToString(0, unicodeField.ToString().IndexOf(SEPARATER_4));
                                        if (exceptUnicode != "")
                                        {
                                            // Inserted at the front, so returned codes come back
                                            // in reverse request order. For example, adds
                                            // returning u1 then u2 give "u2$u1$".
                                            result.Insert(0, "$");
                                            result.Insert(0, exceptUnicode);
                                        }
                                    }
                                }
                            }

                            // The native member list contains "blockId}". Every occurrence is
                            // removed so the file holds only members.
                            exceptElementUnicode = string.Format("{0}{1}", userBlockId, SEPARATER_1);

                            preBlockDetails = userBlockDetailField.ToString(0, userBlockDetailField.ToString().IndexOf(SEPARATER_4));
                            // For example, with block id U1, "U1}a$x}b$y}" becomes "a$x}b$y}".
                            preBlockDetails = preBlockDetails.Replace(exceptElementUnicode, "");

                            // When nothing was added, the buffer is empty and the file is left
                            // untouched.
                            if (preBlockDetails.Length > 0)
                            {
                                fileName = GetUserBlockFileName(userBlockId);
                                // The file is overwritten with the native list, so it mirrors
                                // memory after the last add.
                                File.WriteAllText(fileName, preBlockDetails);
                            }

                            exceptElementUnicode = null;
                            preBlockDetails = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("添加用户板块树和明细\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }
                finally
                {
                    userBlockDetailField = null;
                    unicodeField = null;
                }
                LogWriter.Write("数据进程", string.Format("添加用户板块树和明细，返回内码结果：{0}。", result.ToString()), LogScope.c20debugInfo);
                outputMessage.RequestType = "ADDBLOCKTREEELEMENTCODES";
                // The reply is the request id, '}', and the collected codes, for example
                // "7}u2$u1$".
                outputMessage.RequestString = string.Format("{0}{1}{2}", userBlockUnionId, SEPARATER_1, result.ToString());
                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("添加用户板块树和明细\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("添加用户板块树和明细,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);

                sw = null;
                outputMessage = null;
            }
        }
        #endregion


        #region AddBlockElementsForSpecial
        /// <summary>
        /// Same as AddBlockTreeElementCodesForSpecial without the tree update. Request
        /// "replyId?blockId?code$code...". Returned codes are appended in request order, for
        /// example "u1$u2$".
        /// </summary>
        private void AddBlockElementsForSpecial(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始更新板块成分\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();
            ProcessMessage outputMessage = db.Response();
            StringBuilder result = new StringBuilder(1024);

            string[] elements;
            string userBlockUnionId;
            string userBlockId;
            string userBlockDetail;
            string[] addElements = null;


            string elementUnicode = "";
            string exceptElementUnicode = "";
            string preBlockDetails = "";
            string exceptUnicode = "";
            string fileName;
            StringBuilder userBlockDetailField;
            StringBuilder unicodeField;
            try
            {
                CheckBlockLoad();
                // Three '?' fields are used: reply id, block id and '$'-separated codes. Fewer
                // throw to the outer catch, and no reply is sent.
                elements = db.RequestString.Split("?".ToCharArray());
                userBlockUnionId = elements[0];
                userBlockId = elements[1];
                userBlockDetail = elements[2];
                try
                {
                    userBlockDetailField = new StringBuilder(1024 * 300);
                    unicodeField = new StringBuilder(1024);
                    LogWriter.Write("数据进程", string.Format("开始更新自定义板块树 C++", new object[0]), LogScope.c20debugInfo);
                    addElements = userBlockDetail.Split(SEPARATER_2.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (addElements != null && addElements.Length > 0)
                    {
                        LogWriter.Write("数据进程", string.Format("开始添加用户板块成分 C++", new object[0]), LogScope.c20debugInfo);
                        for (int i = 0; i < addElements.Length; i++)
                        {
                            elementUnicode = addElements[i];
                            LogWriter.Write("数据进程", string.Format("判断某一个成分【{0}】是否是自定义板块【{1}】里面的成分 C++", elementUnicode, userBlockId), LogScope.c1general);
                            // Each code is checked against the native store before it is added.
                            // Members are skipped and add nothing to the reply.
                            if (EMGElementsIsUserElement(userBlockId, elementUnicode) == 0)
                            {
                                LogWriter.Write("数据进程", string.Format("【{0}】不是自定义板块【{1}】里面的成分 C++", elementUnicode, userBlockId), LogScope.c1general);
                                if (EMGAddElementUserBlockByCode(userBlockId, elementUnicode, userBlockDetailField, unicodeField) == 0)
                                {
                                    LogWriter.Write("数据进程", string.Format("添加用户板块成分【{0}】成功 C++", elementUnicode), LogScope.c1general);
                                    exceptUnicode = unicodeField.ToString(0, unicodeField.ToString().IndexOf(SEPARATER_4));
                                    if (exceptUnicode != "")
                                    {
                                        // Appended in request order, unlike the tree variant,
                                        // which inserts at the front.
                                        result.Append(exceptUnicode);
                                        result.Append("$");
                                    }
                                }
                            }
                        }

                        exceptElementUnicode = string.Format("{0}{1}", userBlockId, SEPARATER_1);

                        // Reads the buffer filled by the last successful add. If no add succeeded,
                        // the buffer has no end marker and this throws into the catch below, and
                        // the reply still goes out.
                        preBlockDetails = userBlockDetailField.ToString(0, userBlockDetailField.ToString().IndexOf(SEPARATER_4));
                        preBlockDetails = preBlockDetails.Replace(exceptElementUnicode, "");

                        if (preBlockDetails.Length > 0)
                        {
                            fileName = GetUserBlockFileName(userBlockId);
                            // Overwrites the user file with the last returned list, after the
                            // block-id prefix was removed.
                            File.WriteAllText(fileName, preBlockDetails);
                        }

                        exceptElementUnicode = null;
                        preBlockDetails = null;
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("添加用户板块树和明细\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }
                finally
                {
                    userBlockDetailField = null;
                    unicodeField = null;
                }
                LogWriter.Write("数据进程", string.Format("添加用户板块树和明细，返回内码结果：{0}。", result.ToString()), LogScope.c20debugInfo);
                outputMessage.RequestType = "ADDBLOCKELEMENTS";
                outputMessage.RequestString = string.Format("{0}{1}{2}", userBlockUnionId, SEPARATER_1, result.ToString());
                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("添加用户板块树和明细\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("更新板块成分,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);

                sw = null;
                outputMessage = null;
            }
        }
        #endregion

        #region GetStockInfoByCodeForSpecial

        /// <summary>
        /// 2015年9月16日21:52:44 获取股票信息
        /// </summary>
        /// <param name="db"></param>
        private void GetStockInfoByCodeForSpecial(ProcessMessage db)
        {
            LogWriter.Write("数据进程板块", string.Format("开始根据证券Code返回证券信息\r\n命令格式：{0}。", db.RequestString), LogScope.c20debugInfo);
            string strBeginTime = "开始时间：{0}。";
            LogWriter.Write("数据进程板块", string.Format(strBeginTime, DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
            Stopwatch sw = Stopwatch.StartNew();
            sw.Start();
            ProcessMessage outputMessage = db.Response();
            StringBuilder result = new StringBuilder();

            string[] elements;
            string userBlockUnionId;
            string stockCode;
            string stockInfo = "";
            string resultStockInfo = "";
            string[] stockCodes = null;

            StringBuilder elementInfoField;
            try
            {
                CheckBlockLoad();
                elements = db.RequestString.Split("?".ToCharArray());
                userBlockUnionId = elements[0];
                // The codes are the second '?' field. With no '?', the index is out of range and
                // no reply is sent.
                stockCode = elements[1];
                try
                {
                    // The native call writes the info into it, so it is given room for a long info string.
                    elementInfoField = new StringBuilder(1024);
                    if (stockCode.Length > 0)
                    {
                        LogWriter.Write("数据进程", string.Format("开始获取成分的详细信息", new object[0]), LogScope.c20debugInfo);
                        // Codes are '$'-separated. Each successful lookup appends its info text
                        // with no separator added here.
                        stockCodes = stockCode.Split(SEPARATER_2.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        foreach (string code in stockCodes)
                        {
                            stockInfo = code;
                            // A code whose lookup fails contributes nothing, so the reply cannot
                            // show which codes were skipped.
                            if (EMGGetStockInfoByCode(stockInfo, elementInfoField) == 0)
                            {
                                resultStockInfo = elementInfoField.ToString(0, elementInfoField.ToString().IndexOf(SEPARATER_4));
                                LogWriter.Write("数据进程", string.Format("获取成分的详细信息成功。内容：[{0}]", resultStockInfo), LogScope.c1general);
                                result.Append(resultStockInfo);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("添加用户板块树和明细\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
                }
                finally
                {
                    elementInfoField = null;
                }
                LogWriter.Write("数据进程", string.Format("添加用户板块树和明细，返回结果：{0}。", result.ToString()), LogScope.c20debugInfo);
                outputMessage.RequestType = "GETSTOCKINFOBYCODE";
                // The reply is the request id, '}', then the concatenated info texts.
                outputMessage.RequestString = string.Format("{0}{1}{2}", userBlockUnionId, SEPARATER_1, result.ToString());
                SeverCallBack.GetInstance().Send(outputMessage);
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("添加用户板块树和明细\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.c20debugInfo);
            }
            finally
            {
                sw.Stop();
                LogWriter.Write("数据进程板块", string.Format("结束时间：{0}。", DateTime.Now.ToString("HH:mm:ss:fff")), LogScope.c20debugInfo);
                LogWriter.Write("数据进程板块", string.Format("根据证券Code返回证券信息,耗时：{0}。", sw.ElapsedMilliseconds.ToString()), LogScope.c20debugInfo);

                sw = null;
                outputMessage = null;
            }
        }
        #endregion

        /// <summary>
        /// Maps a block id to its file under userBlockDir. It throws when the full path falls
        /// outside that directory. For example, "..\x" or a rooted id, which Path.Combine returns
        /// unchanged, is rejected before any file access.
        /// </summary>
        private string GetUserBlockFileName(string blockId)
        {
            // Path.Combine returns the second argument alone when it is rooted. That is why the
            // check below resolves the combined path instead of relying on it.
            string fileName = Path.Combine(userBlockDir, blockId);
            // An empty userBlockDir is treated as the current directory, so the containment check
            // still has a base.
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(userBlockDir) ? "." : userBlockDir);
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                // The trailing separator stops a sibling such as "...\CustomBlockX\" from passing
                // the StartsWith test.
                baseDir += Path.DirectorySeparatorChar;
            }
            if (!Path.GetFullPath(fileName).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException(string.Format("板块ID无效：{0}", blockId));
            }
            return fileName;
        }

        /// <summary>
        /// Sends the change notice to every connected client id, then flags the user data for sync
        /// under "MyStockService".
        /// </summary>
        private void BroadcastMessageToAllClient(string message)
        {
            ProcessMessage outMessage;
            // One message goes to each entry in SeverCallBack's Client collection, addressed by
            // its Key through ReceivePID.
            foreach (var client in SeverCallBack.GetInstance().Client)
            {
                outMessage = new ProcessMessage();
                outMessage.ReceivePID = client.Key;
                outMessage.RequestString = message;
                outMessage.RequestType = "CHECKUSERBLOCKCHANGE";
                SeverCallBack.GetInstance().Send(outMessage);
            }


            // Set even when no clients are connected, because it does not depend on the loop.
            SeverCallBack.GetInstance().UserDataSync.SetModify("MyStockService", true);
        }
        #region 获取板块成分列表 根据传入的板块编码
        /// <summary>
        /// para[1] holds "prefix$length" pairs. An odd count yields an empty result. Each pair that
        /// is found adds "prefix}names~". For example, "30$6$31$6" makes two native queries.
        /// </summary>
        private StringBuilder FindBlockIDAndNameByBlockIdStartWithAndLength(string[] para)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder resultBlockName = new StringBuilder(1024 * 300);
            try
            {
                // Fewer than two fields gives an empty result, which the handlers send as an empty
                // payload after the '?'.
                if (para.Length >= 2)
                {
                    string[] parameters = para[1].Split("$".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // RemoveEmptyEntries runs before the parity test, so "30$$6" still counts as
                    // one pair, while "30$6$31" is odd and yields nothing.
                    if (parameters != null && parameters.Length % 2 == 0)
                    {
                        for (int i = 0; i < parameters.Length; i = i + 2)
                        {
                            // One buffer serves every pair. Each result is cut at the end marker,
                            // so text left from a longer earlier result is not copied.
                            if (EMGFindBlockIDAndNameByBlockIdStartWithAndLength(parameters[i], parameters[i + 1], resultBlockName) == 0)
                            {
                                result.Append(parameters[i]);
                                result.Append(SEPARATER_1);
                                // A missing marker throws here. This method has no catch, so the
                                // exception reaches the caller's inner catch, and any pairs
                                // already collected are lost with it.
                                result.Append(resultBlockName.ToString(0, resultBlockName.ToString().IndexOf(SEPARATER_4)));
                                result.Append(SEPARATER_3);
                            }
                        }
                    }
                }
            }
            finally
            {
                resultBlockName = null;
            }
            return result;
        }
        #endregion

        #region 根据文件路径 读取普通文件填充板块数据
        /// <summary>
        /// Reads a member file through the native reader and returns its '}'-separated entries. It
        /// returns null when the read fails, when the content is empty, or when the end marker is
        /// at position 0 or missing.
        /// </summary>
        private string[] GetBlockElementFromFile(string fileName)
        {
            // The native reader writes the whole file into this buffer; 3000K characters are
            // allocated.
            StringBuilder sortSecuritys = new StringBuilder(1024 * 3000);
            string tmpSecuritys = "";
            try
            {
                LogWriter.Write("数据进程", string.Format("读取文件。\r\n文件路径：{0}", fileName), LogScope.c20debugInfo);
                // A non-zero read result falls through to the final return of null.
                if (ReadFileContent(fileName, sortSecuritys) == 0)
                {
                    string strResult = sortSecuritys.ToString();

                    int index = strResult.IndexOf(SEPARATER_4);
                    // Index 0 is treated the same as no marker, so the file counts as empty.
                    if (index > 0)
                    {
                        tmpSecuritys = strResult.Substring(0, index);
                    }
                    strResult = string.Empty;

                    if (tmpSecuritys == "")
                    {
                        return null;
                    }
                    else
                    {
                        // Empty entries are removed, so "a}}b}" yields a and b.
                        return tmpSecuritys.Split(SEPARATER_1.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("读取文件失败。\r\n{0}\r\n{1}r\n文件路径：{2}", ex.Message, ex.StackTrace, fileName), LogScope.c20debugInfo);
            }
            finally
            {
                sortSecuritys = null;
                tmpSecuritys = null;
            }
            return null;
        }
        #endregion
    }
}
