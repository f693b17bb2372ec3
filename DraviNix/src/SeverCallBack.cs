/*
 * Singleton hub for requests from client windows. Requests arrive through ServerCallBackFrm's
 * MessageReceived event, or through ClientCallBack.SeverMessageReceived once Start has run.
 * DisplayMessageReceived registers each sender, answers a few request types itself and passes the
 * rest on through its own MessageReceived event. Replies go through Send into a locked queue that
 * a background thread drains once a target window is found or the client form lives in this
 * process. A second background thread checks every second that the registered client windows still
 * exist, and kills the process when none are found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using EmSocketClient;

namespace DraviNix
{
    public class SeverCallBack
    {
        /// <summary>
        /// Handler type for requests that DisplayMessageReceived does not answer itself.
        /// </summary>
        public delegate void MessageReceivedHandler(ProcessMessage rs);
        /// <summary>
        /// Created once by GetInstance, under _lock.
        /// </summary>
        static private SeverCallBack instance;

        public static volatile object secuLock = new object();

        List<string> sessions;

        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Loop condition of the client-watch thread; set true by BeginIsCloseSever.
        /// </summary>
        bool threadingIsCloseSever;//客户端监控线程公共布尔值

        Thread acceptThreadCloseSever;//客户端监控线程


        /// <summary>
        /// Outgoing messages; Send and QueueSend both lock on the queue object itself.
        /// </summary>
        Queue<ProcessMessage> que;

        /// <summary>
        /// 客户端信息 string:窗口标题，int：序号
        /// </summary>
        private Dictionary<string, int> client;
        /// <summary>
        /// Loop condition of QueueSend; cleared just before the process is killed.
        /// </summary>
        private bool isSend;
        /// <summary>
        /// Static, so it holds for the whole process: the first LOGINED request starts the reminder
        /// and download work, and later ones are ignored.
        /// </summary>
        private static bool isLogin;//避免登陆过多请求下载文件

        /// <summary>
        /// Returns the live dictionary that the watch thread edits; readers should lock on it, as
        /// CheckClient and DisplayMessageReceived do.
        /// </summary>
        public Dictionary<string, int> Client
        {
            get { return client; }
        }

        /// <summary>
        /// Starts the background watch thread, which idles until the first request sets
        /// beginCheckClose.
        /// </summary>
        public void BeginIsCloseSever()
        {
            threadingIsCloseSever = true;
            acceptThreadCloseSever = new Thread(CheckClientNum);
            acceptThreadCloseSever.IsBackground = true;
            acceptThreadCloseSever.Start();
        }

        /// <summary>
        /// Stays false until the first request arrives, so the process is not killed before any
        /// client has registered.
        /// </summary>
        private bool beginCheckClose;

        public event MessageReceivedHandler MessageReceived;

        /// <summary>
        /// 检查客户端运行情况
        /// </summary>
        private bool CheckClient()
        {
            // Holds the client lock while probing, so DisplayMessageReceived cannot add a sender
            // mid-scan. Keys are looked up as window titles, and missing ones are removed after
            // the loop. Returns false only when every registered title is gone, which includes an
            // empty dictionary. For example, with keys A and B, losing only A removes A and
            // returns true, while losing both returns false.
            lock (client)
            {
                List<string> l = new List<string>();
                bool flag = true;
                foreach (string key in client.Keys)
                {
                    int WINDOW_HANDLER = FindWindow(null, key);
                    if (WINDOW_HANDLER == 0)
                    {
                        l.Add(key);
                    }
                }

                if (l.Count == client.Count)
                {
                    flag = false;
                }

                foreach (string key in l)
                {
                    client.Remove(key);
                }

                l.Clear();

                return flag;
            }
        }

        /// <summary>
        /// 检查客户端线程
        /// </summary>
        private void CheckClientNum()
        {
            // Waits in one-second steps until a first request has registered a client.
            while (!beginCheckClose)
            {
                Thread.Sleep(1000);
            }
            while (threadingIsCloseSever == true)
            {
                Thread.Sleep(1000);
                // 桌面程序：客户端消息窗口就在本进程，不按窗口标题查找，也不结束进程
                if (ClientInProcess)
                {
                    continue;
                }
                // When no client window remains, QueueSend is told to stop and the process is
                // terminated at once, without further cleanup.
                if (CheckClient() == false)
                {
                    isSend = false;
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }
        }

        public ServerCallBackFrm ServerCallBackFrm
        {
            set { serverCallBackFrm = value; }
            get { return serverCallBackFrm; }
        }

        /// <summary>
        /// Private, so instances come only from GetInstance. Builds the form, queue and dictionary,
        /// then starts the send thread and the watch thread before hooking the form's message
        /// event.
        /// </summary>
        private SeverCallBack()
        {
            serverCallBackFrm = new ServerCallBackFrm();
            que = new Queue<ProcessMessage>();
            sessions = new List<string>();
            client = new Dictionary<string, int>();
            isSend = true;

            // Starts before any handler is attached; it dequeues nothing until a target is
            // available.
            Thread tsend = new Thread(QueueSend);
            tsend.IsBackground = true;
            tsend.Start();

            serverCallBackFrm.MessageReceived += DisplayMessageReceived;
            BeginIsCloseSever();
            serverCallBackFrm.Shown += new EventHandler(serverCallBackFrm_Shown);
        }

        void serverCallBackFrm_Shown(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Double-checked lock: the inner test stops two threads that both saw null from each
        /// creating an instance.
        /// </summary>
        public static SeverCallBack GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new SeverCallBack();
                }
            }
            return instance;
        }

        /// <summary>
        /// 获取请求并处理
        /// </summary>
        private void DisplayMessageReceived(ProcessMessage db)
        {
            // Each new SendPID is registered with the next sequence number, so the third distinct
            // sender gets 3. CheckClient later treats these keys as window titles.
            lock (client)
            {
                if (!client.ContainsKey(db.SendPID))
                {
                    client.Add(db.SendPID, client.Count + 1);
                }
                beginCheckClose = true;
            }
            // ToUpper makes the match case-insensitive, so "testmessage" and "TestMessage" both
            // reach the first case.
            switch (db.RequestType.ToUpper())
            {
                case "TESTMESSAGE":
                    // Response() builds the reply, which is queued through Send rather than sent
                    // directly.
                    db = db.Response();
                    db.RequestString = "TestMessage";
                    db.RequestType = "TestMessage";
                    Send(db);
                    break;
                case "LOGINED":
                    //已登陆过 不重新下载新文件
                    if (isLogin)
                    {
                        break;
                    }
                    // Runs only on the first LOGINED request in this process, because of the check
                    // above.
                    globalDataService.ThreadRemindRegister();
                    globalDataService.ThreadDownload();
                    isLogin = true;
                    break;
                case "ISCLOSEEMSTART"://判断Emstart是否关闭
                    db = db.Response();
                    db.RequestString = "IsCloseEmStart";
                    db.RequestType = "IsCloseEmStart";
                    Send(db);
                    break;
                default:
                    // Waits in 100 ms steps until something subscribes to MessageReceived, so
                    // early requests are held rather than dropped; this blocks the thread that
                    // delivered the request.
                    while (true)
                    {
                        try
                        {
                            if (MessageReceived != null)
                            {
                                break;
                            }
                            Thread.Sleep(100);
                        }
                        catch
                        {
                            Thread.Sleep(100);
                        }
                    }
                    MessageReceived(db);
                    break;
            }
        }

        /// <summary>
        /// 发送
        /// </summary>
        public void Send(ProcessMessage db)
        {
            lock (que)
            {
                que.Enqueue(db);
            }
        }

        /// <summary>
        /// 发送队列
        /// </summary>
        private void QueueSend()
        {
            // Polls every millisecond and dequeues at most one message per pass, only once a
            // target exists: the in-process client form, or a window found by the client name.
            // Until then, messages stay queued in order.
            while (isSend)
            {
                ProcessMessage db;
                lock (que)
                {
                    if (que.Count > 0)
                    {
                        if (WINDOW_HANDLER == 0 && !ClientInProcess)
                        {
                            WINDOW_HANDLER = FindWindow(null, serverCallBackFrm.ClientName);
                        }
                        if (WINDOW_HANDLER != 0 || ClientInProcess)
                        {
                            db = que.Dequeue();
                            // Each message gets its own background thread, so a slow SendMessage
                            // does not hold the queue lock; the order in which those threads
                            // deliver is not fixed.
                            Thread s = new Thread(SendMessageInThread);
                            s.IsBackground = true;
                            s.Start(db);
                        }
                    }
                }
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// 用单独线程发数据
        /// </summary>
        /// <param name="ProcessMessage">要发送的消息</param>
        private void SendMessageInThread(object ProcessMessage)
        {
            // The as cast yields null when the argument is not a ProcessMessage.
            serverCallBackFrm.SendMessage(ProcessMessage as ProcessMessage);
        }

        /// <summary>
        /// Cached handle of the client window, where 0 means not yet found; once non-zero it is not
        /// reset in this class.
        /// </summary>
        private static int WINDOW_HANDLER = 0;

        /// <summary>
        /// 客户端消息窗口(ClientCallBack.BeginSever)在本进程，即桌面程序：消息直接交给它(见ServerCallBackFrm.SendMessage)
        /// </summary>
        private static bool ClientInProcess
        {
            get { return ClientCallBack.GetInstance().ClientCallBackFrm != null; }
        }

        private bool mustRepair;

        public bool MustRepair
        {
            get { return mustRepair; }
            set { mustRepair = value; }
        }

        private ServerCallBackFrm serverCallBackFrm;//窗体

        private ServerExportService exportService;

        private TaskSchedulerService taskSchedulerService;

        private UserDataService userDataService;

        private ServerLoginService loginService;

        private static ServerSecuAsstService secuAsstService;

        private static ServerBlockService blockService;

        private ServerGlobalDataService globalDataService;

        private ServerTreeService treeService;

        private ServerUserDataSync userDataSync;

        /// <summary>
        /// Creates each missing service once, and repeated calls keep the existing instances. If
        /// any constructor throws, the empty catch ends Start silently: services not yet created
        /// stay null, and isLoadedComplete stays false.
        /// </summary>
        public void Start()
        {
            try
            {
                if (loginService == null)
                {
                    loginService = new ServerLoginService();
                }
                if (userDataSync == null)
                {
                    userDataSync = new ServerUserDataSync();
                }
                if (globalDataService == null)
                {
                    globalDataService = new ServerGlobalDataService();
                }
                if (secuAsstService == null)
                {
                    secuAsstService = new ServerSecuAsstService();
                }
                if (blockService == null)
                {
                    blockService = new ServerBlockService();
                }
                if (treeService == null)
                {
                    treeService = new ServerTreeService();
                }
                if (taskSchedulerService == null)
                {
                    taskSchedulerService = new TaskSchedulerService();
                }
                if (userDataService == null)
                {
                    userDataService = new UserDataService();
                }
                if (exportService == null)
                {
                    exportService = new ServerExportService();
                }

                // 桌面程序里客户端发往数据进程的消息经此直接处理(ClientCallBackFrm.SendMessage)
                ClientCallBack.SeverMessageReceived = DisplayMessageReceived;

                // Set only after every service exists and the direct message path is wired.
                isLoadedComplete = true;
            }
            catch
            { }
        }

        public ServerExportService ExportService
        {
            get { return exportService; }
        }

        public TaskSchedulerService TaskSchedulerService
        {
            get { return taskSchedulerService; }
        }

        public UserDataService UserDataService
        {
            get { return userDataService; }
        }

        /// <summary>
        /// 获取登录服务(Excel插件进程没有Start，插件设代理时在此建)
        /// </summary>
        public ServerLoginService LoginService
        {
            // Created on first access when Start has not run, so unlike the other service getters
            // this one does not return null.
            get { return loginService ?? (loginService = new ServerLoginService()); }
        }

        public ServerSecuAsstService SecuAsstService
        {
            get { return secuAsstService; }
        }

        /// <summary>
        /// 获取板块服务
        /// </summary>
        public ServerBlockService BlockService
        {
            get { return blockService; }
        }

        /// <summary>
        /// 获取全局数据服务
        /// </summary>
        public ServerGlobalDataService GlobalDataService
        {
            get { return globalDataService; }
        }

        /// <summary>
        /// 获取树服务
        /// </summary>
        public ServerTreeService TreeService
        {
            get { return treeService; }
        }

        public ServerUserDataSync UserDataSync
        {
            get { return userDataSync; }
        }

        /// <summary>
        /// Guards instance creation in GetInstance.
        /// </summary>
        private static object _lock = new object();
        /// <summary>
        /// Public static flag that Start sets once loading has finished.
        /// </summary>
        public static bool isLoadedComplete = false;

    }



}
