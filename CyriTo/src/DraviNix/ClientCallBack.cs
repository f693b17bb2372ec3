using System;
using System.Collections.Concurrent;
using System.Threading;
using CyriTo;

namespace DraviNix
{
    /// <summary>
    /// 客户端与数据进程通信的入口：收发进程间消息并分给各客户端服务
    /// </summary>
    public class ClientCallBack
    {
        private static ClientCallBack instance;
        private static readonly object instanceLock = new object();

        /// <summary>
        /// 桌面程序里数据进程与客户端同在一个进程：数据进程启动时把它的消息处理登记在这里，
        /// 发往数据进程的消息直接交给它(见ClientCallBackFrm.SendMessage)
        /// </summary>
        public static ClientCallBackFrm.MessageReceivedHandler SeverMessageReceived;

        private ClientCallBackFrm clientCallBackFrm;
        private ClientSyncFrm clientSyncFrm;
        private volatile bool servicesOk;
        private int requestID;

        private readonly ClientUIService uiService = new ClientUIService();
        private readonly ClientExportService exportService = new ClientExportService();
        private readonly ClientLoginService loginService = new ClientLoginService();
        private readonly ClientUserDataSync userDataSync = new ClientUserDataSync();
        private readonly ClientSecuAsstService secuAsstService = new ClientSecuAsstService();
        private readonly ClientWebViewService webViewService = new ClientWebViewService();
        private readonly ClientBlockService blockService = new ClientBlockService();
        private readonly ClientCommonDataService commonDataService = new ClientCommonDataService();

        private ClientCallBack()
        {
        }

        public static ClientCallBack GetInstance()
        {
            if (instance == null)
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new ClientCallBack();
                    }
                }
            }
            return instance;
        }

        /// <summary>桌面程序(不是Excel插件)</summary>
        public bool IsNotOffice
        {
            get { return !AppHost.IsOffice; }
        }

        /// <summary>消息窗口和服务已建好</summary>
        public bool ServicesOk
        {
            get { return servicesOk; }
        }

        /// <summary>取一个新的请求号(每读一次加一)</summary>
        public int RequestID
        {
            get { return Interlocked.Increment(ref requestID); }
        }

        public ClientUIService UIService { get { return uiService; } }
        public ClientExportService ExportService { get { return exportService; } }
        public ClientLoginService LoginService { get { return loginService; } }
        public ClientUserDataSync UserDataSync { get { return userDataSync; } }
        public ClientSecuAsstService SecuAsstService { get { return secuAsstService; } }
        public ClientWebViewService WebViewService { get { return webViewService; } }
        public ClientBlockService BlockService { get { return blockService; } }
        public ClientCommonDataService CommonDataService { get { return commonDataService; } }

        public ClientCallBackFrm ClientCallBackFrm
        {
            get { return clientCallBackFrm; }
        }

        /// <summary>
        /// 建立消息窗口(窗口名AppHost.ClientName / ClientSyncName)，此后可收发消息；须在界面线程调用
        /// </summary>
        public void BeginSever()
        {
            if (clientCallBackFrm != null)
            {
                return;
            }
            clientCallBackFrm = new ClientCallBackFrm();
            clientCallBackFrm.MessageReceived += new ClientCallBackFrm.MessageReceivedHandler(Dispatch);
            IntPtr handle = clientCallBackFrm.Handle;
            clientSyncFrm = new ClientSyncFrm();
            clientSyncFrm.FormName = AppHost.ClientSyncName;
            handle = clientSyncFrm.Handle;
            servicesOk = true;
        }

        /// <summary>发给数据进程(接收方未填时)</summary>
        public void Send(ProcessMessage message)
        {
            if (string.IsNullOrEmpty(message.ReceivePID))
            {
                message.ReceivePID = AppHost.HostName;
            }
            if (clientCallBackFrm == null)
            {
                AppBaseLog.WriteAppBaseLog("[IxmeVio]消息窗口未建立，丢弃消息:" + message.RequestType);
                return;
            }
            clientCallBackFrm.SendMessage(message);
        }

        /// <summary>
        /// 发出请求并等应答(按请求号配对)；超时返回null
        /// </summary>
        public ProcessMessage SendSync(ProcessMessage message, int timeout)
        {
            message.RequestID = RequestID;
            message.MsgSyncType = 1;
            ClientSync.Wait(message.RequestID);
            try
            {
                if (IsNotOffice || clientSyncFrm == null)
                {
                    Send(message);
                }
                else
                {
                    message.ReceivePID = AppHost.HostName;
                    clientSyncFrm.Send(message);
                }
                return ClientSync.Take(message.RequestID, timeout);
            }
            finally
            {
                ClientSync.Cancel(message.RequestID);
            }
        }

        /// <summary>
        /// 收到消息(数据进程在同一进程时由它直接调用)：等待中的应答交给ClientSync，其余分给各服务
        /// </summary>
        public void Receive(ProcessMessage message)
        {
            if (ClientSync.Put(message))
            {
                return;
            }
            if (clientCallBackFrm != null)
            {
                clientCallBackFrm.ReceiveMessage(message);
            }
            else
            {
                Dispatch(message);
            }
        }

        private void Dispatch(ProcessMessage message)
        {
            if (ClientSync.Put(message))
            {
                return;
            }
            if (loginService.Receive(message) || userDataSync.Receive(message) || secuAsstService.Receive(message)
                || uiService.Receive(message) || webViewService.Receive(message))
            {
                return;
            }
        }
    }

    /// <summary>
    /// 同步请求的应答(按请求号)
    /// </summary>
    public static class ClientSync
    {
        /// <summary>已到的应答(同步窗口收到的直接写入)</summary>
        public static readonly ConcurrentDictionary<int, ProcessMessage> Messages = new ConcurrentDictionary<int, ProcessMessage>();
        private static readonly ConcurrentDictionary<int, bool> waiting = new ConcurrentDictionary<int, bool>();
        private static readonly object signal = new object();

        internal static void Wait(int requestID)
        {
            waiting[requestID] = true;
        }

        internal static void Cancel(int requestID)
        {
            bool flag;
            ProcessMessage message;
            waiting.TryRemove(requestID, out flag);
            Messages.TryRemove(requestID, out message);
        }

        /// <summary>是等待中的应答则收下</summary>
        internal static bool Put(ProcessMessage message)
        {
            if (!waiting.ContainsKey(message.RequestID))
            {
                return false;
            }
            Messages[message.RequestID] = message;
            lock (signal)
            {
                Monitor.PulseAll(signal);
            }
            return true;
        }

        internal static ProcessMessage Take(int requestID, int timeout)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (true)
            {
                ProcessMessage message;
                if (Messages.TryGetValue(requestID, out message))
                {
                    return message;
                }
                TimeSpan left = end - DateTime.Now;
                if (left <= TimeSpan.Zero)
                {
                    return null;
                }
                // 插件(已与EmStart以窗口消息往来)在Excel界面线程上同步请求时，应答经本线程的同步窗口送到：如Windows的等待那样处理送来的消息
                // (按窗口所在线程判断：mono在一个模态对话框关闭后Application.MessageLoop即为false，其后的同步请求都要等到超时)
                ClientCallBackFrm window = ClientCallBack.GetInstance().ClientCallBackFrm;
                if (AppHost.IsOffice && User32StandIn.WindowMessages.Active && window != null && !window.InvokeRequired) System.Windows.Forms.Application.DoEvents();
                // 同步窗口直接写Messages时不会唤醒，所以最多等100毫秒再看
                lock (signal)
                {
                    Monitor.Wait(signal, left < TimeSpan.FromMilliseconds(100) ? left : TimeSpan.FromMilliseconds(100));
                }
            }
        }
    }
}
