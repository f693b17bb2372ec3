/*
 * Runs inside a data process and keeps the local global-data folders current: it answers client
 * messages that arrive through SeverCallBack, handles data-connection loss, reconnection, logout
 * and quote reconnection, and applies full data packages. Work passes through two queues. Any
 * download request enqueues a GUID token on list; the DownloadGlobalData thread takes tokens one
 * by one and has DownloadALLPage fetch a zip into tempPath and put its path on terminalDataInfos.
 * The CheckProcessPushData thread unzips that zip into tempDataPath, copies the files into dataDir
 * with .bak rollback, deletes the files named in delete.xml and updates the version file. It then
 * compares file timestamps taken before and after to choose which events to raise. Only the two
 * queues are guarded by locks; the connection flags are plain fields read and written from the
 * message handler and the worker threads.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security.Permissions;
using System.Threading;
using SelraDex;
using System.Timers;
using CyriTo;
using System.Collections.Generic;
namespace DraviNix
{
    /// <summary>
    /// Builds all its paths and starts its two worker threads in the constructor, so creating an
    /// instance is enough to start processing; the three public events are raised from the
    /// CheckProcessPushData thread, not from the caller's thread.
    /// </summary>
    public class ServerGlobalDataService
    {
        /// <summary>
        /// 拉全局数据的头用来标识用户请求全局数据
        /// </summary>
        public const string HEADER_STRING = "GLOBALFILE";
        /// <summary>
        /// 用户数据请求字符串常量
        /// </summary>
        public const string DATA_REQUEST = "DATA_REQUEST";
        /// <summary>
        /// 记录是否要发送下线消息
        /// </summary>
        private bool loginoutFlag = false;
        /// <summary>
        /// 全局数据中是否包含BLK_BLOCKTREE.DAT
        /// </summary>
        private string BLK_BLOCKTREE = "BLK_BLOCKTREE";
        /// <summary>
        /// 获取全局数据的线程活动
        /// </summary>
        private bool globeThreadIsRunning = true;
        /// <summary>
        /// 待处理的数据包队列
        /// </summary>
        private Queue<string> terminalDataInfos = new Queue<string>();
        /// <summary>
        /// 行情客户端上次请求重连时间
        /// </summary>
        private DateTime lastPriceConnectDate = DateTime.MinValue;
        /// <summary>
        /// 是否需要注册连接中断回调
        /// </summary>
        private bool isConnectError = true;
        /// <summary>
        /// 是否是第一次加载全局数据
        /// </summary>
        private bool isFirstLoad = true;
        /// <summary>
        /// 用户登录后用户ID
        /// </summary>
        private string userID;
        /// <summary>
        /// 数据目录
        /// </summary>
        private string dataDir;
        /// <summary>
        /// 是否已经在处理重连操作
        /// </summary>
        private bool isConnectDataQuerying = false;
        /// <summary>
        /// 是否已经登录
        /// </summary>
        private bool IsLogin = false;
        /// <summary>
        /// 存放最新版本文件路径
        /// </summary>
        private string path;
        /// <summary>
        /// 申请下载的ALLData文件流
        /// </summary>
        private string originalZipFileName;
        /// <summary>
        /// 存储路径
        /// </summary>
        private string xmlFileName;
        /// <summary>
        /// Folder where DownloadALLPage writes the downloaded zip; it is deleted and recreated on
        /// each download.
        /// </summary>
        private string tempPath;
        /// <summary>
        /// 当前版本
        /// </summary>
        private string newest;
        /// <summary>
        /// 解压缩目录
        /// </summary>
        private string tempDataPath;
        /// <summary>
        /// 要替换的版本
        /// </summary>
        private string tempNewest;
        /// <summary>
        /// Version file that only SetVer(true) reads; its first line is copied into newest and the
        /// file is then deleted.
        /// </summary>
        private string tempVerFile;
        /// <summary>
        /// NecessaryData folder under dataDir; CheckDirectory creates it, and its file timestamps
        /// decide whether IsChangeData is raised.
        /// </summary>
        private string necessaryDataFileName;

        /// <summary>
        /// 获取全局数据的线程活动
        /// </summary>
        private bool threadIsRuning;

        /// <summary>
        /// 队列链表
        /// </summary>
        private Queue<string> list = new Queue<string>();

        /// <summary>
        /// 全局数据请求完成事件处理委托
        /// </summary>
        public delegate void DownLoadHander(bool b);
        /// <summary>
        /// 全局数据请求完成事件处理委托
        /// </summary>
        public event DownLoadHander DownLoadEvent;

        /// <summary>
        /// 数据改变事件处理代理
        /// </summary>
        /// <param name="changeFiles">变化的文件名集合</param>
        public delegate void DataEventHandle(List<string> changeFiles);

        /// <summary>
        /// 全局数据有变化
        /// </summary>
        public event DataEventHandle IsChangeData;

        /// <summary>
        /// 全局数据请求完成事件处理委托
        /// </summary>
        public delegate void KeySpriteAndStockBlockDataEventHandle(bool b);
        /// <summary>
        /// 全局数据请求完成事件处理委托
        /// </summary>
        public event KeySpriteAndStockBlockDataEventHandle IsChangeKeySpriteAndStockBlockData;

        /// <summary>
        /// Steps run in order: build paths, remove leftover temp folders, subscribe to messages,
        /// start the consumer and download threads, then recreate the folders with CheckDirectory.
        /// </summary>
        public ServerGlobalDataService()
        {
            dataDir = PublicPath.Instance.SdataDir;//获取本机数据存储路径
            string tempDir = PublicPath.Instance.TempDir;
            // Paths are joined with literal backslashes, so they follow Windows layout; for
            // example a TempDir of C:\t gives C:\t\ALLPackedData, C:\t\ALLPackedData\temp and
            // C:\t\ALLPackedData\tempData.
            path = tempDir + @"\ALLPackedData";
            tempDataPath = path + @"\tempData";//解压缩目录
            tempPath = path + @"\temp";
            // The file GetVer reads to report the local package version to the server, and that
            // SetVer overwrites after a package is applied.
            newest = dataDir + @"\packVersion722.txt";//最新版本号
            tempVerFile = dataDir + @"\newest.txt";//获取最新的版本号（重新登录）
            originalZipFileName = path + @"\ALLData.zip";//保存最新数据包文件流
            // delete.xml and newest.txt are expected inside the unzipped package, so they exist
            // only while an unpacked package sits in tempDataPath.
            xmlFileName = path + @"\tempData\delete.xml";//操作xml文件
            tempNewest = path + @"\tempData\newest.txt";//另存最新版本号
            necessaryDataFileName = dataDir + @"\NecessaryData";//NecessaryData文件夹
            //清空解压缩文件数据
            if (Directory.Exists(tempDataPath))
            {
                // CheckProcessPushData treats a non-empty tempDataPath as an already unzipped
                // package and applies it directly, so removing it here keeps leftover files from
                // an earlier run from being applied.
                Directory.Delete(tempDataPath, true);
            }
            //清空tmep文件数据
            if (Directory.Exists(tempPath))
            {
                Directory.Delete(tempPath, true);
            }
            // Every message from SeverCallBack goes through
            // ServerGlobalDataService_MessageReceived, which runs the matching handler directly on
            // the thread that delivers the message.
            SeverCallBack.GetInstance().MessageReceived += new SeverCallBack.MessageReceivedHandler(ServerGlobalDataService_MessageReceived);
            // Consumer thread that applies zips queued on terminalDataInfos; it loops while
            // globeThreadIsRunning is true.
            Thread td = new Thread(CheckProcessPushData);
            td.IsBackground = true;
            td.Start();
            // Set before the download thread starts so that the while loop in DownloadGlobalData
            // is entered on its first check.
            threadIsRuning = true;
            Thread tdPageDataDown = new Thread(DownloadGlobalData);
            tdPageDataDown.IsBackground = true;
            tdPageDataDown.Start();
            // Creates the folders removed above, plus dataDir, NecessaryData and the package
            // folder, before any package is processed.
            CheckDirectory();//文件校验
        }
        /// <summary>
        /// Clearing both flags lets each worker loop end at its next loop check, after its current
        /// sleep or job; it also detaches the message handler from the SeverCallBack singleton.
        /// </summary>
        ~ServerGlobalDataService()
        {
            threadIsRuning = false;
            globeThreadIsRunning = false;
            SeverCallBack.GetInstance().MessageReceived -= new SeverCallBack.MessageReceivedHandler(ServerGlobalDataService_MessageReceived);

        }

        /// <summary>
        /// 客户端消息响应判断：="GLOBALFILE" and ="DATA_REQUEST"：客户端消息请求
        /// </summary>
        /// <param name="rs"></param>
        private void ServerGlobalDataService_MessageReceived(ProcessMessage rs)
        {
            // This header check is case-sensitive, whereas every other request type below is
            // compared after converting both sides to upper case.
            if (rs.RequestType == HEADER_STRING)
            {
                switch (rs.RequestString)
                {
                    case DATA_REQUEST:
                        //有用户请求拉最新数据包，返回true。
                        Connect(rs);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                //客户端询问是否可以拉最新数据包的请求
                if (rs.RequestType.ToUpper() == "ReConnectDataQuery".ToUpper())
                {
                    // Runs when a client asks whether the data connection may be rebuilt; the
                    // answer goes to every client as an isConnectDataQueryResult message.
                    string message;
                    //尝试重新连接服务端
                    try
                    {
                        //可以重连
                        if (ReConnect(out message))
                        {
                            // On a passed check the session is logged in again, global data is
                            // requested with a comma-separated string such as "u1,1,5,3" for user
                            // u1 and version 5, pushes are routed to PushDataHandle, and clients
                            // are told the reconnect succeeded.
                            LanraVel.LogWriter.Write("数据进程", String.Format("重连身份验证通过:/r/n"), LanraVel.LogScope.Debug);
                            //调用重新登录
                            SeverCallBack.GetInstance().LoginService.DataQuery.ReLogin();
                            //请求拉取最新数据包
                            SeverCallBack.GetInstance().LoginService.DataQuery.QueryGlobalData(string.Format("{0},1,{1},3", SeverCallBack.GetInstance().LoginService.Entity.UserID, GetVer()), PushDataHandle);
                            //发消息给客户端启动行情重连的操作
                            ReConnectSucess();
                        }

                        //不能重连
                        else
                        {
                            LanraVel.LogWriter.Write("数据进程", String.Format("重连身份验证不通过:/r/n"), LanraVel.LogScope.Debug);
                            // Set here and cleared again right after the try/catch, so the flag is
                            // only true while the failure reply is being sent.
                            isConnectDataQuerying = true;
                            ReConnectError(message);
                        }
                    }
                    //与服务端的通讯出现异常
                    catch (Exception ex)
                    {
                        // Any exception from the login calls is treated as a network failure: the
                        // server session is logged out and clients get the text mapped to code
                        // "99".
                        LanraVel.LogWriter.Write("数据进程", String.Format(" SeverCallBack.GetInstance().LoginService.DataQuery.ReLogin()方法异常:/r/n{0}", ex.ToString()), LanraVel.LogScope.Debug);
                        isConnectDataQuerying = true;
                        LoginOut();
                        ReConnectError(ResultToMessage("99"));
                    }
                    //恢复重连状态为未重连
                    isConnectDataQuerying = false;
                }

                //处理重连消息：两种情况（1：dataquery连接中。2：dataquery连接成功后）
                if (rs.RequestType.ToUpper() == "ConnectError".ToUpper())
                {
                    // ConnectError ignores its argument, so null is passed here.
                    LanraVel.LogWriter.Write("数据进程", String.Format("收到客户端断线重连消息！:/r/n"), LanraVel.LogScope.Debug);
                    //回掉重连处理函数
                    ConnectError(null);
                }


                //处理客户端消息拉取最新数据包的请求
                if (rs.RequestType.ToUpper() == "DownloadGlobalData".ToUpper())
                {
                    LanraVel.LogWriter.Write("数据进程", String.Format("收到客户端消息下载最新数据包:/r/n"), LanraVel.LogScope.Debug);
                    // Starts a thread that waits for login to finish before queueing a download,
                    // so this message handler returns at once.
                    ThreadDownload();
                }


                //处理注销消息
                if (rs.RequestType.ToUpper() == "DATAQUERYLOGINOUT".ToUpper())
                {
                    // Logs the server session out; when PushDataHandle has set loginoutFlag
                    // through a state-2 push, this also tells clients to close IxmeVio and ends
                    // the process.
                    try
                    {
                        //在服务端断开dataQuery连接
                        LanraVel.LogWriter.Write("数据进程", String.Format("收到客户端消息断开服务端DataQuery连接:/r/n"), LanraVel.LogScope.Debug);
                        SeverCallBack.GetInstance().LoginService.DataQuery.LoginOut("");
                        if (loginoutFlag)
                        {
                            //发送客户端 断开连接消息，关掉IxmeVio
                            CloseIxmeVio();
                            loginoutFlag = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        LanraVel.LogWriter.Write("DraviNix", String.Format("[IxmeVio]LoginOut异常！\r\n{0}", ex.ToString()), LanraVel.LogScope.Debug);
                    }
                }
                //处理客户端消息行情重连消息：两种情况（1：price连接中。2：price连接成功后）
                else if (rs.RequestType.ToUpper() == "PriceReConnect".ToUpper())
                {
                    // Part of an else-if chain with DATAQUERYLOGINOUT, while the earlier request
                    // types are separate ifs; only one type can match a message, so the result is
                    // the same.
                    try
                    {
                        LanraVel.LogWriter.Write("数据进程", String.Format("收到客户端消息行情重连消息:/r/n"), LanraVel.LogScope.Debug);
                        // PriceReConnect ignores its argument; it is throttled to one run per ten
                        // seconds.
                        PriceReConnect(null);
                    }
                    catch (Exception ex)
                    {
                        LanraVel.LogWriter.Write("DraviNix", String.Format("[IxmeVio]异常！\r\n{0}", ex.ToString()), LanraVel.LogScope.Debug);
                    }
                }

            }

        }

        /// <summary>
        /// 客户端有第一请求时="DATA_REQUEST"，用户数据请求字符串常量，返回true。
        /// </summary>
        /// <param name="msg"></param>
        public void Connect(ProcessMessage msg)
        {
            //只有第一次登录的时候进入下面的if代码段。
            if (!PublicPath.OffLine && IsLogin == false)
            {
                // Runs only when online and not yet logged in: a background thread requests global
                // data with the current login entity, and nothing is started when that entity is
                // null.
                ConnectALLPackedData(SeverCallBack.GetInstance().LoginService.Entity);
                // On the first load only, a USERDATAOPTIONS request with body "UserBlock\r\n2\r\n"
                // is passed straight to the user-data sync handler, built from msg.Response() so
                // it keeps the reply routing of the original message.
                if (isFirstLoad)//第一次
                {
                    isFirstLoad = false;
                    ProcessMessage req = msg.Response();
                    req.RequestType = "USERDATAOPTIONS";
                    req.RequestString = "UserBlock\r\n2\r\n";
                    SeverCallBack.GetInstance().UserDataSync.ServerUserDataSync_MessageReceived(req);
                }
                // Setting IsLogin blocks repeated global-data requests from later DATA_REQUEST
                // messages.
                IsLogin = true;//已经连接
            }
            // The reply is sent on every call, whether or not a login ran, as a JSON
            // RemoteFileReceiveEventArgs carrying DATA_REQUEST and true under the GLOBALFILE
            // header.
            ProcessMessage _msg = msg.Response();
            _msg.RequestType = HEADER_STRING;
            RemoteFileReceiveEventArgs args = new RemoteFileReceiveEventArgs(DATA_REQUEST, true);
            _msg.RequestString = LanraVel.JSONHelper.SerializeObject(args);
            SeverCallBack.GetInstance().Send(_msg);
        }

        /// <summary>
        /// 启动线程上锁防止多次点击卡顿，不影响IxmeVio
        /// </summary>
        public void ThreadDownload()
        {
            // Folders are created on the calling thread; the new thread only polls for login and
            // then enqueues one download token.
            CheckDirectory();
            Thread d = new Thread(Listener);//主动向数据中心拉数据
            d.IsBackground = true;
            d.Start();
        }

        /// <summary>
        /// 拉取最新数据
        /// </summary>
        public void Download()
        {
            // Unlike ThreadDownload, this enqueues the token at once without waiting for login;
            // the download thread still handles it at its next one-second turn.
            CheckDirectory();
            AddDownloadGlobalData();
        }
        /// <summary>
        /// 重新连接
        /// </summary>
        /// <returns></returns>
        private bool ReConnect(out string message)
        {
            // Checks the current user again with a "ReConnection" auth request; success is decided
            // only from the text ResultToMessage maps the code to.
            LanraVel.LogWriter.Write("数据进程", String.Format("重新创建登录对象。/r/n"), LanraVel.LogScope.Debug);
            //创建身份验证库对象
            LanraVel.AuthEntity AE = new LanraVel.AuthEntity(SeverCallBack.GetInstance().LoginService.Entity.UserID, string.Empty, "YOUR_SYS_ID", "ReConnection");
            string result = "";

            // The machine identifier, the fixed IP value and the display version go into the same
            // auth entity shape that RemindRegister uses.
            AE.SID = SystemInfo.GetJQM();
            AE.Ip = "203.0.113.10";
            AE.VersionID = ServerLoginService.GetDisplayVersion();
            // Any exception from the auth query is turned into code "99", so the caller receives
            // the network-failure text rather than an exception.
            try
            {
                result = SeverCallBack.GetInstance().LoginService.DataQuery.QueryUserAuth(AE).ToString();
            }
            catch
            {
                result = "99";//网络异常
            }
            // Codes with no case in ResultToMessage map to an empty string and count as a pass;
            // for example "1" gives "" and returns true, while "30" gives the expired-account text
            // and returns false.
            message = ResultToMessage(result);
            LanraVel.LogWriter.Write("数据进程", String.Format("重连结果：{0}。/r/n", result), LanraVel.LogScope.Debug);
            //过滤显示的信息
            if (message.Trim() == "")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 重新连接映射出错信息
        /// </summary>
        /// <param name="result">连接返回的结果</param>
        /// <returns></returns>
        private string ResultToMessage(string result)
        {
            // Maps auth result codes to user-facing text; "0" and "40" share one text and "50" and
            // "70" share another, and every other code, null included, returns the empty string
            // that ReConnect reads as success.
            string _return = "";
            switch (result)
            {
                case "0":
                    _return = "尊敬的用户\r\n您的用户名密码错误，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    break;
                case "10":
                    _return = "尊敬的用户\r\n您的帐号不能绑定多台机器，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    break;
                case "20":
                    _return = "尊敬的用户\r\n您的帐号所在网络IP非法，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    break;
                case "30":
                    _return = "尊敬的用户\r\n您的帐号已经过期，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    break;
                case "40":
                    _return = "尊敬的用户\r\n您的用户名密码错误，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    break;
                case "50":
                    _return = "尊敬的用户\r\n您的绑定信息有错误，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    break;
                case "70":
                    _return = "尊敬的用户\r\n您的绑定信息有错误，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    break;
                case "99":
                    _return = "尊敬的用户\r\n您的网络链接异常，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    break;
                default:
                    break;
            }
            return _return;

        }

        /// <summary>
        /// 重新连接失败
        /// </summary>
        /// <param name="message">信息</param>
        private void ReConnectError(string message)
        {
            // The message passes through unchanged, so an empty one still yields a "false|" reply
            // to each client.
            LanraVel.LogWriter.Write("数据进程", String.Format("连接失败结果：{0}。/r/n", message), LanraVel.LogScope.Debug);
            // Client maps a process id to an int; only the key is used, as the ReceivePID of each
            // reply.
            foreach (KeyValuePair<string, int> client in SeverCallBack.GetInstance().Client)
            {
                ProcessMessage msg = new ProcessMessage();
                msg.ReceivePID = client.Key;
                msg.RequestString = string.Format("false|{0}", message);
                msg.RequestType = "isConnectDataQueryResult";
                SeverCallBack.GetInstance().Send(msg);
            }
        }

        /// <summary>
        /// Runs RemindRegister on a background thread so the caller does not block while login is
        /// polled.
        /// </summary>
        public void ThreadRemindRegister()
        {
            Thread td = new Thread(this.RemindRegister);
            td.IsBackground = true;
            td.Start();
        }
        private void RemindRegister()
        {
            // Polls every 500 ms with no timeout, so if login does not complete the thread keeps
            // waiting until the process ends.
            while (!SeverCallBack.GetInstance().LoginService.LoginCompleted)
            {
                Thread.Sleep(500);
            }

            LanraVel.LogWriter.Write("数据进程", String.Format("注册框消息触发。"), LanraVel.LogScope.Every);
            //创建身份验证库对象
            LanraVel.AuthEntity AE = new LanraVel.AuthEntity(SeverCallBack.GetInstance().LoginService.Entity.UserID, string.Empty, "YOUR_SYS_ID", "AdListbyUserId");
            string result = "";

            AE.SID = SystemInfo.GetJQM();
            AE.Ip = "203.0.113.10";
            AE.VersionID = ServerLoginService.GetDisplayVersion();
            try
            {
                result = SeverCallBack.GetInstance().LoginService.DataQuery.QueryUserAuth(AE).ToString();

                LanraVel.LogWriter.Write("数据进程", String.Format("注册框消息。{0}", result), LanraVel.LogScope.Every);
                // One RemindRegister message goes to each known client; an exception during the
                // query or the sends is only logged, so clients not yet reached receive nothing.
                foreach (KeyValuePair<string, int> client in SeverCallBack.GetInstance().Client)
                {
                    ProcessMessage msg = new ProcessMessage();
                    msg.ReceivePID = client.Key;
                    msg.RequestString = string.Format("{0}", result);
                    msg.RequestType = "RemindRegister";
                    SeverCallBack.GetInstance().Send(msg);
                    LanraVel.LogWriter.Write("数据进程", String.Format("注册框消息，发送完成！"), LanraVel.LogScope.Every);
                }
            }
            catch
            {
                LanraVel.LogWriter.Write("数据进程", String.Format("注册框消息异常。"), LanraVel.LogScope.Every);
            }
        }

        /// <summary>
        /// dataquery重连成功
        /// </summary>
        private void ReConnectSucess()
        {
            string message;
            // The && means IsNewVer is only called when a disconnect had set
            // isConnectDataQuerying; a return of 0, the case the log line describes as the local
            // version being the newest, sends RELOADQUOTO with state 2 before the success replies.
            if (isConnectDataQuerying && DownloadALLPageData.IsNewVer(out message) == 0)
            {
                SendReloadQuoto(2);
                LanraVel.LogWriter.Write("数据进程", String.Format("发送板块变化消息，全局服务中，重连成功后发送，只有当当前版本号为最时发送！"), LanraVel.LogScope.Debug);
            }
            LanraVel.LogWriter.Write("数据进程", String.Format("发送连接成功结果！"), LanraVel.LogScope.Debug);

            foreach (KeyValuePair<string, int> client in SeverCallBack.GetInstance().Client)
            {
                ProcessMessage msg = new ProcessMessage();
                msg.ReceivePID = client.Key;
                // "true|" keeps the same "flag|message" shape as the failure reply, with an empty
                // message part.
                msg.RequestString = "true|";
                msg.RequestType = "isConnectDataQueryResult";
                SeverCallBack.GetInstance().Send(msg);
            }
        }


        private void Listener()
        {
            // Waits for login in 500 ms steps; the download token is queued only after
            // LoginCompleted is true.
            while (!SeverCallBack.GetInstance().LoginService.LoginCompleted)
            {
                Thread.Sleep(500);
            }
            AddDownloadGlobalData();
        }

        /// <summary>
        /// 该方法用于判断文件更改的文件，以及对应的时间戳。
        /// </summary>
        /// <param name="oldFiles"></param>
        /// <param name="newFiles"></param>
        /// <returns></returns>
        private List<string> GetDirectoryFileDateTimeChange(Dictionary<string, DateTime> oldFiles, Dictionary<string, DateTime> newFiles)
        {
            // Only names from oldFiles are checked, so the result lists files that were removed or
            // whose write time changed; files that are new in newFiles are not listed. Example:
            // old {a:t1, b:t2} and new {a:t1, b:t3, c:t4} give [b].
            List<string> changeFile = new List<string>();
            // A null side means that folder did not exist at snapshot time; the result is then
            // empty, so a folder created by the package reports no changes.
            if (oldFiles == null || newFiles == null)
            {
                return changeFile;
            }
            foreach (KeyValuePair<string, DateTime> f in oldFiles)
            {
                if (newFiles.ContainsKey(f.Key))
                {
                    // Exact tick equality; any difference in either direction counts as a change.
                    if ((f.Value - newFiles[f.Key]).Ticks == 0)
                    {
                        continue;
                    }
                }
                changeFile.Add(f.Key);
            }

            return changeFile;
        }
        /// <summary>
        /// 返回一个由所有文件和文件最后更改时间组成字典。
        /// </summary>
        /// <param name="directoryPath"></param>
        /// <returns></returns>
        private Dictionary<string, DateTime> GetDirectoryFileDateTime(string directoryPath)
        {
            // Returns null rather than an empty map for a missing folder, which
            // GetDirectoryFileDateTimeChange then reads as "no comparison possible".
            if (!Directory.Exists(directoryPath))
            {
                return null;
            }
            DirectoryInfo directoryInfo = new DirectoryInfo(directoryPath);
            Dictionary<string, DateTime> _return = new Dictionary<string, DateTime>();
            // Only files directly in the folder are read; subfolders are not included in the
            // snapshot.
            FileInfo[] files = directoryInfo.GetFiles();
            foreach (FileInfo file in files)
            {
                if (!_return.ContainsKey(file.Name))
                {
                    _return.Add(file.Name, file.LastWriteTime);
                }
                else
                {
                    // If a name repeats, the later write time is kept.
                    if ((file.LastWriteTime - _return[file.Name]).Ticks > 0)
                    {
                        _return[file.Name] = file.LastWriteTime;
                    }
                }
            }
            return _return;
        }

        /// <summary>
        /// 在添加服务端公共机制的时候
        /// 通过发送消息把 authentity 传输給客户端
        /// 然后在有时候申请 一个本地连接。
        /// </summary>
        /// <param name="au"></param>
        private void ConnectALLPackedData(LanraVel.AuthEntity au)
        {
            // A null entity starts no thread, so nothing is requested and the ConnectError
            // callback is not registered.
            if (au != null)
            {
                Thread thread = new Thread(GetALLPackedData);
                thread.IsBackground = true;//网络异常自动停止线程。
                thread.Start(au);
            }
        }

        /// <summary>
        /// 申请全局数据
        /// </summary>
        /// <param name="obj"></param>
        private void GetALLPackedData(object obj)
        {
            // Offline mode skips the request, which also leaves the disconnect callback
            // unregistered.
            if (PublicPath.OffLine)
            {
                return;
            }
            try
            {
                if (obj is LanraVel.AuthEntity)
                {
                    LanraVel.AuthEntity au = obj as LanraVel.AuthEntity;
                    userID = au.UserID;
                    LanraVel.LogWriter.Write("数据进程", String.Format("全局数据申请"), LanraVel.LogScope.Debug);
                    // This first request passes the user id and version as separate arguments,
                    // while the reconnect path passes one comma-separated string.
                    SeverCallBack.GetInstance().LoginService.DataQuery.QueryGlobalData(userID, GetVer(), PushDataHandle);
                    // isConnectError starts true and is cleared after the first registration, so
                    // ConnectError is registered as the disconnect callback once per instance.
                    if (isConnectError)
                    {
                        DorsaTec.DataQuery.InitConnectErrorHandle(ConnectError);//Init ConnectError delegate
                        isConnectError = false;
                    }

                }
            }
            //客户端中断连接时触发ConnectError
            catch (System.Exception)
            {
                LanraVel.LogWriter.Write("数据进程", String.Format("全局数据申请发生错误"), LanraVel.LogScope.Debug);
            }
        }

        /// <summary>
        /// dataquery断开处理：1通知所有客户端dataquery已下线。2.客户端收到dataquery下线后，行情也下线，等待重新连接消息。
        /// </summary>
        /// <param name="obj"></param>
        private void ConnectError(object obj)
        {
            // The flag makes repeated disconnect callbacks a no-op until the ReConnectDataQuery
            // handler clears it, so clients get one isConnectDataQuery notice per outage.
            if (isConnectDataQuerying == false)
            {
                isConnectDataQuerying = true;

                LanraVel.LogWriter.Write("数据进程", String.Format("触发服务端重连委托！"), LanraVel.LogScope.Debug);
                //在服务端断开所有连接
                LanraVel.LogWriter.Write("数据进程", String.Format("断开所有连接！"), LanraVel.LogScope.Debug);
                // Logging out first sends DATAQUERYLOGINOUT to clients before the reconnect notice
                // below goes out.
                LoginOut();
                //通知客户端dataquery连接已断开
                LanraVel.LogWriter.Write("数据进程", String.Format("向客户端发送重连消息！"), LanraVel.LogScope.Debug);
                foreach (KeyValuePair<string, int> client in SeverCallBack.GetInstance().Client)
                {
                    ProcessMessage msg = new ProcessMessage();
                    msg.ReceivePID = client.Key;
                    msg.RequestString = "isConnectDataQuery";
                    msg.RequestType = "isConnectDataQuery";
                    SeverCallBack.GetInstance().Send(msg);
                }
            }
        }


        /// <summary>
        /// 行情重连处理
        /// </summary>
        /// <param name="obj"></param>
        private void PriceReConnect(object obj)
        {
            // lastPriceConnectDate starts at DateTime.MinValue, so the first call runs; after a
            // run at t = 0 s, a call at t = 5 s is ignored and one at t = 11 s runs.
            if (lastPriceConnectDate.AddSeconds(10) < DateTime.Now)
            {
                LanraVel.LogWriter.Write("数据进程", String.Format("触发服务端行情重连委托！"), LanraVel.LogScope.Debug);
                string message;
                // IsNewVer is called twice: a positive result queues a full download, a zero from
                // the second call sends RELOADQUOTO state 2, and a negative result does nothing.
                if (DownloadALLPageData.IsNewVer(out message) > 0)
                {


                    AddDownloadGlobalData();
                    LanraVel.LogWriter.Write("数据进程", String.Format("有新版本拉取最新数据包！"), LanraVel.LogScope.Debug);
                }
                else if (DownloadALLPageData.IsNewVer(out message) == 0)
                {
                    SendReloadQuoto(2);
                    LanraVel.LogWriter.Write("数据进程", String.Format("无新版本不拉取最新数据包！"), LanraVel.LogScope.Debug);
                }

                // The timestamp is updated whichever branch ran, so the ten-second window starts
                // from every accepted call.
                lastPriceConnectDate = DateTime.Now;
            }
        }

        /// <summary>
        /// 断开所有连接（下线）=""LoginOut"服务端消息：EmHost断开服务端连接。
        /// </summary>
        private void LoginOut()
        {
            // The server logout comes first and the client notices after it; if the logout throws,
            // the notices are skipped and the exception is only logged.
            try
            {
                LanraVel.LogWriter.Write("DraviNix", String.Format("dataquery下线！"), LanraVel.LogScope.Debug);
                SeverCallBack.GetInstance().LoginService.DataQuery.LoginOut("");
                //发送客户端 断开连接消息，关掉IxmeVio
                foreach (KeyValuePair<string, int> client in SeverCallBack.GetInstance().Client)
                {

                    ProcessMessage msg = new ProcessMessage();
                    msg.ReceivePID = client.Key;
                    msg.RequestString = "DATAQUERYLOGINOUT";
                    msg.RequestType = "DATAQUERYLOGINOUT";
                    SeverCallBack.GetInstance().Send(msg);
                }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("DraviNix", String.Format("[IxmeVio]LoginOut异常！\r\n{0}", ex.ToString()), LanraVel.LogScope.Debug);
            }

        }

        /// <summary>
        /// 关闭IxmeVio
        /// </summary>
        private void CloseIxmeVio()
        {
            // Notifies every client with the upper-cased ISCLOSEIXMEVIO type and body.
            LanraVel.LogWriter.Write("DraviNix", String.Format("关闭IxmeVio消息！"), LanraVel.LogScope.Debug);
            foreach (KeyValuePair<string, int> client in SeverCallBack.GetInstance().Client)
            {

                ProcessMessage msg = new ProcessMessage();
                msg.ReceivePID = client.Key;
                msg.RequestString = "IsCloseIxmeVio".ToUpper();
                msg.RequestType = "IsCloseIxmeVio".ToUpper();
                SeverCallBack.GetInstance().Send(msg);
            }
            // The one-second pause comes before Environment.Exit(0), which ends the whole process,
            // background threads included.
            Thread.Sleep(1000);
            System.Environment.Exit(0);
        }

        /// <summary>
        /// 初始化NecessaryData文件夹
        /// </summary>
        private void CheckDirectory()
        {
            // Creates dataDir, NecessaryData, the package folder and its temp and tempData
            // subfolders; a folder that already exists is left as it is, so repeated calls change
            // nothing.
            if (!Directory.Exists(dataDir))
            {
                Directory.CreateDirectory(dataDir);
            }
            if (!Directory.Exists(necessaryDataFileName))
            {
                Directory.CreateDirectory(necessaryDataFileName);
            }
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            if (!Directory.Exists(tempDataPath))
            {
                Directory.CreateDirectory(tempDataPath);
            }
        }

        /// <summary>
        /// 取版本号
        /// </summary>
        /// <returns></returns>
        private string GetVer()
        {
            // Returns "0" when the file is missing, unreadable or blank. Only spaces are removed,
            // so a file holding "1 2 3" followed by a line break returns "123" with that line
            // break kept.
            string _return = "0";
            try
            {
                string ver = File.ReadAllText(newest).Replace(" ", "");
                if (ver.Trim() != "")
                {
                    _return = ver;
                }
            }
            catch { }
            return _return;
        }

        /// <summary>
        /// 删除总注册表的文件
        /// </summary>
        /// <returns></returns>
        private bool DeleteFilesFromXML()
        {
            // Holds every file backed up so far, so a failure part way restores all deletions done
            // in this call.
            List<string> backupsList = new List<string>();
            try
            {
                // With no delete.xml in the package there is nothing to delete and the method
                // returns true.
                if (File.Exists(xmlFileName))
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(xmlFileName);
                    XmlNodeList nodeList = document.GetElementsByTagName("FileInfo");
                    foreach (XmlElement node in nodeList)
                    {
                        string filePath = node.GetAttribute("path");
                        if (filePath.Trim() != "")
                        {
                            // The path attribute is appended to dataDir as written, so it needs
                            // its own leading separator; for example "\NecessaryData\a.dat"
                            // resolves under dataDir\NecessaryData.
                            string fileName = dataDir + filePath;
                            // A path that resolves outside dataDir, such as "\..\x.txt", or a file
                            // that does not exist is skipped without error.
                            if (IsUnderDataDir(fileName) && File.Exists(fileName))
                            {
                                backupsList.Add(fileName);
                                // Each file is copied to a .bak before deletion so Recover can
                                // copy it back if a later entry throws.
                                Backups(fileName);
                                File.Delete(fileName);
                            }
                        }
                    }
                }
            }
            catch
            {
                //异常恢复
                Recover(backupsList.ToArray());
                // After a restore the .bak copies stay on disk, and SetData then skips the version
                // update and the temp cleanup.
                return false;
            }
            //只删除备份文件
            DeleteBackups(backupsList.ToArray());
            return true;

        }

        /// <summary>
        /// 判断文件是否位于数据目录内
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns></returns>
        private bool IsUnderDataDir(string fileName)
        {
            try
            {
                // An empty dataDir falls back to the current directory; the trailing separator
                // keeps C:\data from matching C:\data2\x.txt as a prefix.
                string basePath = Path.GetFullPath(string.IsNullOrEmpty(dataDir) ? "." : dataDir)
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(fileName);
                // Comparison ignores case; any exception from GetFullPath, for a malformed path
                // for example, returns false so the file is skipped.
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 设置版本号
        /// </summary>
        /// <param name="isFirst">是否第一次登录</param>
        /// <returns></returns>
        private bool SetVer(bool isFirst)
        {
            try
            {
                // First-login branch: moves the first line of newest.txt in dataDir into the
                // version file and deletes newest.txt, with no backup taken.
                if (isFirst)
                {
                    using (StreamReader source = new StreamReader(tempVerFile))
                    {
                        using (StreamWriter dest = new StreamWriter(newest, false))
                        {
                            string version = source.ReadLine();
                            dest.WriteLine(version);
                        }
                    }
                    File.Delete(tempVerFile);
                    return true;
                }
                else
                {
                    // Applied-package branch: the version comes from newest.txt inside
                    // tempDataPath; a package without it returns false and the version file is
                    // left unchanged.
                    if (File.Exists(tempNewest))
                    {
                        //备份旧版本号
                        Backups(newest);
                        // Only the first line is carried over, and WriteLine adds a line break
                        // after it; false for the StreamWriter means the old content is replaced.
                        using (StreamReader source = new StreamReader(tempNewest))
                        {
                            using (StreamWriter dest = new StreamWriter(newest, false))
                            {
                                string version = source.ReadLine();
                                dest.WriteLine(version);
                            }
                        }
                        //删除备份
                        DeleteBackups(newest);
                        return true;
                    }
                    return false;
                }
            }
            catch
            {
                //修改版本号时写入异常，从备份恢复版本号文件
                Recover(newest);
                return false;
            }
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        private void DeleteData()
        {
            // Removes the whole unzipped package; CheckDirectory recreates the empty folder before
            // the next package is handled.
            if (Directory.Exists(tempDataPath))
            {
                Directory.Delete(tempDataPath, true);
            }
        }

        /// <summary>
        /// 拷贝文件
        /// </summary>
        /// <returns></returns>
        private bool SetData()
        {
            //直接拷贝文件夹到指定文件夹
            if (SetFiles(tempDataPath, dataDir))
            {
                // Order matters: files are copied first, then the listed files are deleted, then
                // the version is written, and the unzipped folder is removed last. If copying or
                // deleting fails, the version stays old and tempDataPath keeps its contents.
                if (DeleteFilesFromXML())
                {
                    // SetVer's result is not checked, so SetData returns true even when the
                    // package carried no version file.
                    SetVer(false);
                    DeleteData();
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// 文件复制
        /// </summary>
        /// <param name="sourceFolder">源文件夹</param>
        /// <param name="destFolder">目标文件夹</param>
        private bool SetFiles(string sourceFolder, string destFolder)
        {
            if (!Directory.Exists(destFolder))
            {
                // The destination folder is created first, which lets the recursive call below
                // copy into subfolders that do not yet exist.
                Directory.CreateDirectory(destFolder);
            }

            // Backups are tracked per folder level, so a restore only covers files copied at this
            // level of the recursion.
            List<string> backupsList = new List<string>();
            try
            {
                //原文件
                string[] files = Directory.GetFiles(sourceFolder);
                foreach (string file in files)
                {
                    string name = Path.GetFileName(file);
                    string dest = Path.Combine(destFolder, name);
                    //备份操作
                    Backups(dest);
                    backupsList.Add(dest);
                    // The package file overwrites the destination whether or not the destination
                    // is newer.
                    File.Copy(file, dest, true);
                }
                //只是删除备份文件
                DeleteBackups(backupsList.ToArray());
                //子文件夹
                string[] folders = Directory.GetDirectories(sourceFolder);
                foreach (string folder in folders)
                {
                    // Folders whose names end in .svn, in any letter case, are not copied.
                    if (folder.ToLower().EndsWith(".svn"))
                    {
                        //排除.svn文件
                        continue;
                    }
                    string name = Path.GetFileName(folder);
                    string dest = Path.Combine(destFolder, name);
                    // A failure in a subfolder makes the parent return false as well.
                    if (!SetFiles(folder, dest))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                //异常恢复
                LanraVel.LogWriter.Write("数据进程", string.Format("文件复制失败，错误位置SetFiles，错误：{0}", ex.Message), LanraVel.LogScope.Debug);
                Recover(backupsList.ToArray());
                return false;
            }
        }

        /// <summary>
        /// 处理 推送数据
        /// </summary>
        private void CheckProcessPushData()
        {
            // Each pass runs while holding the terminalDataInfos lock, so DownloadALLPage waits
            // until a package is fully applied before it clears the queue and downloads again.
            while (globeThreadIsRunning)
            {
                //请求拉最新数据包的请求
                lock (terminalDataInfos)
                {
                    if (terminalDataInfos.Count > 0)
                    {
                        try
                        {
                            CheckDirectory();//初始化Necessary文件夹

                            // Peek rather than Dequeue: the zip path leaves the queue only in the
                            // branches below, so a failed pass retries the same item.
                            string localZipFileName = terminalDataInfos.Peek();

                            //变化前文件
                            LanraVel.LogWriter.Write("数据进程", string.Format("获取旧文件列表开始。"), LanraVel.LogScope.Debug);
                            // Snapshots of the five watched folders are taken before the package
                            // is applied; each is null if that folder is missing.
                            Dictionary<string, DateTime> oldNecessaryDataFile = GetDirectoryFileDateTime(necessaryDataFileName);
                            Dictionary<string, DateTime> oldKeySpriteDataFile = GetDirectoryFileDateTime(PublicPath.Instance.KeySpriteDir);
                            Dictionary<string, DateTime> oldStockBlockDataFile = GetDirectoryFileDateTime(PublicPath.Instance.StockBlockDataDir);
                            Dictionary<string, DateTime> oldSpecialComboxDataFile = GetDirectoryFileDateTime(PublicPath.Instance.SpecialComboxDir);
                            Dictionary<string, DateTime> oldStockBlockDataCombineFile = GetDirectoryFileDateTime(PublicPath.Instance.StockBlockDataCombineDir);
                            LanraVel.LogWriter.Write("数据进程", string.Format("获取旧文件列表结束。"), LanraVel.LogScope.Debug);

                            LanraVel.LogWriter.Write("数据进程", string.Format("处理推送文件开始。"), LanraVel.LogScope.Debug);
                            // An empty tempDataPath means the queued zip has not been unzipped.
                            // The zip is dequeued and deleted even if unzipping or SetData fails,
                            // while a non-empty folder is applied again each second until SetData
                            // succeeds.
                            if (Directory.GetFiles(tempDataPath).Length == 0)
                            {
                                // DeCompressLocal also returns true for a missing zip, so SetData
                                // then runs on an empty folder and copies nothing.
                                if (DeCompressLocal(localZipFileName, tempDataPath))
                                {
                                    SetData();
                                }
                                // File.Delete does not throw for a missing file, so a zip path
                                // already removed from disk still leaves the queue.
                                File.Delete(terminalDataInfos.Dequeue());
                            }
                            else
                            {
                                if (SetData())
                                {
                                    File.Delete(terminalDataInfos.Dequeue());
                                }
                            }

                            LanraVel.LogWriter.Write("数据进程", string.Format("处理推送文件结束。"), LanraVel.LogScope.Debug);

                            //变化后文件
                            LanraVel.LogWriter.Write("数据进程", string.Format("获取新文件列表开始。"), LanraVel.LogScope.Debug);
                            // Second set of snapshots after the package is applied; each pair goes
                            // to GetDirectoryFileDateTimeChange.
                            Dictionary<string, DateTime> newNecessaryDataFile = GetDirectoryFileDateTime(necessaryDataFileName);
                            Dictionary<string, DateTime> newKeySpriteDataFile = GetDirectoryFileDateTime(PublicPath.Instance.KeySpriteDir);
                            Dictionary<string, DateTime> newStockBlockDataFile = GetDirectoryFileDateTime(PublicPath.Instance.StockBlockDataDir);
                            Dictionary<string, DateTime> newSpecialComboxDataFile = GetDirectoryFileDateTime(PublicPath.Instance.SpecialComboxDir);
                            Dictionary<string, DateTime> newStockBlockDataCombineFile = GetDirectoryFileDateTime(PublicPath.Instance.StockBlockDataCombineDir);
                            LanraVel.LogWriter.Write("数据进程", string.Format("获取新文件列表结束。"), LanraVel.LogScope.Debug);

                            LanraVel.LogWriter.Write("数据进程", string.Format("获取改变文件列表。"), LanraVel.LogScope.Debug);
                            //变化的文件
                            List<string> changeNecessaryDataFile = GetDirectoryFileDateTimeChange(oldNecessaryDataFile, newNecessaryDataFile);
                            List<string> changeKeySpriteDataFile = GetDirectoryFileDateTimeChange(oldKeySpriteDataFile, newKeySpriteDataFile);
                            List<string> changeStockBlockDataFile = GetDirectoryFileDateTimeChange(oldStockBlockDataFile, newStockBlockDataFile);
                            List<string> changeSpecialComboxDataFile = GetDirectoryFileDateTimeChange(oldSpecialComboxDataFile, newSpecialComboxDataFile);
                            List<string> changeStockBlockDataCombineFile = GetDirectoryFileDateTimeChange(oldStockBlockDataCombineFile, newStockBlockDataCombineFile);


                            foreach (string f in changeNecessaryDataFile)
                            {
                                LanraVel.LogWriter.Write("数据进程", string.Format("necessaryData改变的文件:" + f), LanraVel.LogScope.Debug);
                            }

                            foreach (string f in changeKeySpriteDataFile)
                            {
                                LanraVel.LogWriter.Write("数据进程", string.Format("KeySprite改变的文件:" + f), LanraVel.LogScope.Debug);
                            }
                            foreach (string f in changeStockBlockDataFile)
                            {
                                LanraVel.LogWriter.Write("数据进程", string.Format("StockBlockData改变的文件:" + f), LanraVel.LogScope.Debug);
                            }
                            foreach (string f in changeSpecialComboxDataFile)
                            {
                                LanraVel.LogWriter.Write("数据进程", string.Format("SpecialCombox改变的文件:" + f), LanraVel.LogScope.Debug);
                            }
                            foreach (string f in changeStockBlockDataCombineFile)
                            {
                                LanraVel.LogWriter.Write("数据进程", string.Format("StockBlockDataCombine改变的文件:" + f), LanraVel.LogScope.Debug);
                            }
                            LanraVel.LogWriter.Write("数据进程", string.Format("获取新文件列表结束。"), LanraVel.LogScope.Debug);


                            // IsChangeData may be raised twice in one pass, once with the
                            // NecessaryData list and once with the SpecialCombox list, each
                            // carrying only that folder's file names.
                            if (IsChangeData != null)
                            {
                                if (changeNecessaryDataFile.Count > 0)
                                {
                                    IsChangeData(changeNecessaryDataFile);//消息发送
                                    LanraVel.LogWriter.Write("数据进程", string.Format("发送necessaryData文件夹中内容变化消息。"), LanraVel.LogScope.Debug);
                                }
                                if (changeSpecialComboxDataFile.Count > 0)
                                {
                                    IsChangeData(changeSpecialComboxDataFile);
                                    LanraVel.LogWriter.Write("数据进程", string.Format("发送SpecialCombox文件夹中内容变化消息。"), LanraVel.LogScope.Debug);
                                }


                            }

                            // While any handler is attached to DownLoadEvent it receives true on
                            // every pass, changes or not, and IsChangeKeySpriteAndStockBlockData
                            // is not raised in that pass.
                            if (DownLoadEvent != null)
                            {
                                //发送请求文件
                                DownLoadEvent(true);
                                LanraVel.LogWriter.Write("数据进程", string.Format("手动拉取解压全量包成功。"), LanraVel.LogScope.Debug);
                            }
                            else
                            {
                                // Raised once when any KeySprite, StockBlockData or
                                // StockBlockDataCombine file changed, or when the NecessaryData
                                // change list holds a name exactly equal to the value of
                                // BLK_BLOCKTREE.
                                if (IsChangeKeySpriteAndStockBlockData != null && (changeKeySpriteDataFile.Count > 0 || changeStockBlockDataFile.Count > 0 || changeStockBlockDataCombineFile.Count > 0 || changeNecessaryDataFile.Contains(BLK_BLOCKTREE)))
                                {
                                    IsChangeKeySpriteAndStockBlockData(true);
                                    LanraVel.LogWriter.Write("数据进程", string.Format("发送KeySprite,StockBlockDataCombine和StockBlockData文件夹中内容变化消息。"), LanraVel.LogScope.Debug);
                                }
                            }


                        }
                        catch (Exception ex)
                        {
                            LanraVel.LogWriter.Write("数据进程", string.Format("处理推送文件异常。{0}", ex.ToString()), LanraVel.LogScope.Debug);
                            // The five-second pause runs while the lock is still held, and the
                            // item stays queued for the next pass.
                            Thread.Sleep(5000);
                        }
                    }
                }
                // The sleep is outside the lock, which gives DownloadALLPage a chance to take the
                // lock between passes.
                Thread.Sleep(1000);
            }
        }
        /// <summary>
        /// 发送数据包更新消息
        /// </summary>
        public void SendReloadQuoto(int state)
        {
            // No ReceivePID is set, unlike the per-client messages elsewhere in this class; the
            // state goes out as a decimal string, and every caller here passes 2.
            ProcessMessage msg = new ProcessMessage();
            msg.RequestType = "RELOADQUOTO";
            msg.RequestString = state.ToString();
            SeverCallBack.GetInstance().Send(msg);
            LanraVel.LogWriter.Write("数据进程", string.Format("发送板块改变消息RELOADQUOTO:{0}", state), LanraVel.LogScope.Debug);
        }

        /// <summary>
        /// 处理推送消息
        /// </summary>
        /// <param name="cmdType"></param>
        /// <param name="data"></param>
        /// <param name="dataType"></param>
        private void PushDataHandle(byte cmdType, byte[] data, int dataType)
        {
            try
            {
                LanraVel.LogWriter.Write("数据进程", string.Format("推送最新的状态：cmdType:{0},dataType:{1}", cmdType, dataType), LanraVel.LogScope.Debug);
                // Only dataType 2 is handled; other pushes are logged and ignored.
                if (dataType == 2)
                {
                    // An empty payload gives state 0, which matches neither branch; a null payload
                    // throws and is caught and logged below.
                    byte state = 0;
                    if (data.Length > 0)
                    {
                        state = data[0];
                    }
                    LanraVel.LogWriter.Write("数据进程", string.Format("推送最新的状态：状态位:{0}", state), LanraVel.LogScope.Debug);
                    //发送新数据包更新消息
                    if (state == 1)
                    {
                        string message;
                        // An up-to-date local version sends RELOADQUOTO first, but a download is
                        // queued in either case.
                        if (DownloadALLPageData.IsNewVer(out message) == 0)
                        {
                            SendReloadQuoto(2);
                            LanraVel.LogWriter.Write("数据进程", String.Format("发送板块变化消息，全局服务中，重连成功后发送，只有当当前版本号为最时发送！"), LanraVel.LogScope.Debug);
                        }
                        AddDownloadGlobalData();//推送消息
                    }
                    else if (state == 2)
                    {
                        // The flag is set before LoginOut so that the next DATAQUERYLOGINOUT
                        // request from a client closes IxmeVio and exits this process.
                        loginoutFlag = true;
                        // LoginOut sends DATAQUERYLOGINOUT to clients; the process only exits if a
                        // DATAQUERYLOGINOUT request then arrives while loginoutFlag is set.
                        LoginOut();
                    }
                }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("数据进程", string.Format("推送失败，错误位置PushDataHandle，错误：{0}", ex.Message), LanraVel.LogScope.Debug);
            }



        }

        /// <summary>
        /// 拉取全局数据
        /// </summary>
        private void AddDownloadGlobalData()
        {
            // The token only needs to be non-empty; each enqueue produces one full download, so
            // three requests in a row mean three downloads.
            string UID;
            lock (list)
            {
                UID = System.Guid.NewGuid().ToString();
                list.Enqueue(UID);
            }
        }

        /// <summary>
        /// 下载线程
        /// </summary>
        private void DownloadGlobalData()
        {
            LanraVel.LogWriter.Write("数据进程", "DownloadGlobalData开始", LanraVel.LogScope.Debug);

            // Handles at most one token per second plus the download time; the loop stops once
            // threadIsRuning is false.
            while (threadIsRuning)
            {
                string UID = "";

                lock (list)
                {
                    // 队列空时不在锁里等(本线程一直占着锁，AddDownloadGlobalData会长时间等不到)，由循环末尾等1秒
                    if (list.Count > 0)
                    {
                        UID = list.Dequeue();
                    }
                }

                // UID stays empty when the queue was empty, so this pass only sleeps.
                if (null != UID && UID.Length > 0)
                {
                    // Runs outside the list lock, so requests can keep being queued while a
                    // download is in progress.
                    DownloadALLPage();
                }

                Thread.Sleep(1000);
            }

            LanraVel.LogWriter.Write("数据进程", "DownloadGlobalData结束", LanraVel.LogScope.Debug);
        }

        /// <summary>
        /// 异常全局数据拉取
        /// </summary>
        private void DownloadALLPage()
        {
            try
            {
                // Taking the consumer's lock keeps the queue clear and the temp folder reset from
                // running while a package is being applied.
                lock (terminalDataInfos)
                {

                    LanraVel.LogWriter.Write("数据进程", string.Format("手动拉取数据包开始！"), LanraVel.LogScope.Debug);
                    // Pending zips are dropped from the queue, and their files are removed with
                    // tempPath, so only the newest full package is applied.
                    terminalDataInfos.Clear();
                    // Directory.Delete throws if tempPath is missing; the catch below logs it and
                    // no download happens in that case.
                    Directory.Delete(tempPath, true);
                    Directory.CreateDirectory(tempPath);

                    //全局拉取
                    string fileName = string.Format(@"{0}\ALLData{1}.zip", tempPath, "0");

                    // The path is queued only after Download returns without an exception; a throw
                    // skips the enqueue and is logged below.
                    DownloadALLPageData.Download(fileName);

                    terminalDataInfos.Enqueue(fileName);
                    LanraVel.LogWriter.Write("数据进程", string.Format("手动拉取数据包结束！"), LanraVel.LogScope.Debug);
                }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("数据进程", string.Format("手动拉取数据包错误：{0}", ex.ToString()), LanraVel.LogScope.Debug);
            }
        }

        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="localZipFileName"></param>
        /// <param name="targetDir"></param>
        /// <returns></returns>
        private bool DeCompressLocal(string localZipFileName, string targetDir)
        {
            try
            {
                // A missing zip counts as success with nothing to unpack, so the caller goes on to
                // SetData.
                if (!File.Exists(localZipFileName))
                {
                    LanraVel.LogWriter.Write("数据进程", string.Format("无解压数据！"), LanraVel.LogScope.Debug);
                    return true;
                }
                if (!Directory.Exists(targetDir))
                {
                    Directory.CreateDirectory(targetDir);
                }
                // The result of the unzip call is returned as given; exceptions are logged and
                // give false.
                bool result = ICSharpCode.SharpZipLib.Zip.Compression.Zip.DeCompress(localZipFileName, targetDir, "", false);
                LanraVel.LogWriter.Write("数据进程", string.Format("推送数据解压成功！"), LanraVel.LogScope.Debug);
                return result;
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("数据进程", string.Format("解压失败，错误位置DeCompressLocal，错误：{0}", ex.Message), LanraVel.LogScope.Debug);
            }
            return false;
        }

        /// <summary>
        /// 恢复文件
        /// </summary>
        /// <param name="dir">文件数组</param>
        private void Recover(string[] dir)
        {
            // A null array is ignored; each file is restored separately.
            if (dir != null)
            {
                foreach (string fileName in dir)
                {
                    Recover(fileName);
                }
            }
        }

        /// <summary>
        /// 文件恢复
        /// </summary>
        /// <param name="fileName">文件名</param>
        private void Recover(string fileName)
        {
            // Copies name.bak back over the file and leaves the .bak in place; with no .bak the
            // file is left as it is.
            string backupFileName = fileName + ".bak";
            if (File.Exists(backupFileName))
            {
                try
                {
                    File.Copy(backupFileName, fileName, true);
                }
                catch (Exception ex)
                {
                    LanraVel.LogWriter.Write("数据进程", string.Format("恢复文件失败，错误位置Recover，错误：{0}", ex.Message), LanraVel.LogScope.Debug);
                }
            }
        }

        /// <summary>
        /// 备份文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        private void Backups(string fileName)
        {
            // Only existing files are copied to name.bak, overwriting an older backup; a failed
            // copy is only logged, so a later Recover for that file finds no backup or an older
            // one.
            string backupFileName = fileName + ".bak";
            if (File.Exists(fileName))
            {
                try
                {
                    File.Copy(fileName, backupFileName, true);
                }
                catch (Exception ex)
                {
                    LanraVel.LogWriter.Write("数据进程", string.Format("恢复文件失败，错误位置Backups，错误：{0}", ex.Message), LanraVel.LogScope.Debug);
                }
            }
        }

        /// <summary>
        /// 备份文件
        /// </summary>
        /// <param name="dir">文件数组</param>
        private void Backups(string[] dir)
        {
            // A null array is ignored; each file is backed up separately.
            if (dir != null)
            {
                foreach (string fileName in dir)
                {
                    Backups(fileName);
                }
            }
        }

        /// <summary>
        /// 删除备份文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        private void DeleteBackups(string fileName)
        {
            // Deletes name.bak if present; failures are logged and the backup stays.
            string backupFileName = fileName + ".bak";
            if (File.Exists(backupFileName))
            {
                try
                {
                    File.Delete(backupFileName);
                }
                catch (Exception ex)
                {
                    LanraVel.LogWriter.Write("数据进程", string.Format("删除备份文件失败，错误位置DeleteBackups，错误：{0}", ex.Message), LanraVel.LogScope.Debug);
                }
            }
        }

        /// <summary>
        /// 删除备份文件
        /// </summary>
        /// <param name="dir">文件数组</param>
        private void DeleteBackups(string[] dir)
        {
            // A null array is ignored; each name's .bak is deleted separately.
            if (dir != null)
            {
                foreach (string fileName in dir)
                {
                    DeleteBackups(fileName);
                }
            }
        }
    }
}
