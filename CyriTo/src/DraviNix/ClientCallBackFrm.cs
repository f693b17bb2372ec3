/*
 * Hides a 1x1 off-screen window, titled with the client name, that exchanges ProcessMessage
 * objects with other windows through WM_COPYDATA. To send, a message is stamped with this client's
 * name and its target window is resolved, either as a handle taken from ReceivePID or by a title
 * lookup through FindWindow; the payload is then copied into unmanaged memory and passed with a
 * blocking SendMessage. To receive, DefWndProc turns the UTF-16 payload back into a ProcessMessage
 * and passes it to ReceiveMessage, which raises MessageReceived. Messages with MsgSyncType 0 are
 * handled on a background thread that first waits for ClientCallBack's ServicesOk, and type 1 is
 * handled inline. Each FindWindow and SendMessage call goes to WindowMessages when
 * WindowMessages.Active is set, and to user32 otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using CyriTo;
using User32StandIn;

namespace DraviNix
{
    public class ClientCallBackFrm : Form
    {
        private IContainer components;

        /// <summary>
        /// Serves as SendPID on outgoing messages and as the window title, which is how peers find
        /// this window with FindWindow(null, name).
        /// </summary>
        private string clientName = "";

        #region dll引用
        public enum ChangeWindowMessageFilterFlags : uint
        {
            Add = 1,
            Remove = 2
        }

        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageA")]
        private static extern Int32 RegisterWindowMessage(String lpString);

        [DllImport(@"user32", EntryPoint = "ChangeWindowMessageFilter")]
        public static extern bool ChangeWindowMessageFilter(uint msg, ChangeWindowMessageFilterFlags flags);

        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindowUser32(string lpClassName, string lpWindowName);
        /// <summary>
        /// Returns 0 when no window matches, and the send methods treat 0 as "no target" and skip
        /// sending.
        /// </summary>
        private static int FindWindow(string lpClassName, string lpWindowName) { return WindowMessages.Active ? WindowMessages.FindWindow(lpClassName, lpWindowName) : FindWindowUser32(lpClassName, lpWindowName); }
        private static int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam) { return WindowMessages.Active ? WindowMessages.SendMessage(hWnd, Msg, wParam, ref lParam) : SendMessageUser32(hWnd, Msg, wParam, ref lParam); }
        [DllImport("User32.dll", EntryPoint = "SendMessageA")]
        private static extern int SendMessageUser32(
            int hWnd,			// handle to destination window 
            int Msg,			// message 
            int wParam,		// first message parameter 
            ref COPYDATASTRUCT lParam	// second message parameter 
            );
        /// <summary>
        /// Matches the native COPYDATASTRUCT layout, where dwData is a caller-chosen tag, cbData is
        /// the payload size in bytes and lpData points to the payload.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }
        /// <summary> 
        /// 指定发送/接收消息的窗格的句柄 
        /// </summary> 
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        #endregion//dll引用

        /// <summary>
        /// 74 is 0x4A, the WM_COPYDATA message number.
        /// </summary>
        private const int WM_COPYDATA = 74;
        /// <summary>
        /// The tiny size and the far off-screen manual position keep the form out of sight while it
        /// still owns a window handle, and its Text must equal clientName so peers can locate it by
        /// title.
        /// </summary>
        public ClientCallBackFrm()
        {
            this.InitializeComponent();
            this.clientName = AppHost.ClientName;
            this.StartPosition = FormStartPosition.Manual;
            this.Size = new Size(1, 1);
            this.Location = new Point(-1000000, -1000000);
            this.Text = this.clientName;
            WindowMessages.Register(this);

            this.Load += new EventHandler(ClientCallBackFrm_Load);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new Size(1, 1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.DoubleBuffered = false;
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lets WM_COPYDATA pass the window message filter. Any exception is swallowed, so the form
        /// still loads where the call fails, for example when user32 lacks this entry point.
        /// </summary>
        void ClientCallBackFrm_Load(object sender, EventArgs e)
        {
            try
            {
                ChangeWindowMessageFilter(WM_COPYDATA, ChangeWindowMessageFilterFlags.Add);
            }
            catch { };
        }

        public string ClientName
        {
            get { return this.clientName; }
            // Updating Text together with the field keeps the window findable under its new name.
            set
            {
                this.clientName = value;
                this.Text = value;
            }
        }
        //发送应答消息
        public void SendMessage2(ProcessMessage message, byte[] bytes)
        {
            // Sends the raw bytes unchanged and puts RequestID in dwData, where SendMessage puts a
            // fixed tag. Targets are resolved the same way as in SendMessage, but there is no
            // in-process shortcut.
            try
            {
                message.SendPID = this.clientName;
                string data = message.ToString();
                int iTargetHwnd = 0;
                // For web messages, ReceivePID is expected to be "handle,other", for example
                // "1234,x", giving handle 1234. Any other number of parts leaves 0, so nothing is
                // sent, and a non-numeric first part makes Parse throw into the logging catch.
                if (message.ServiceName == "_ServiceName_Web")
                {
                    string[] array = message.ReceivePID.Split(',');
                    if (array.Length == 2)
                    {
                        iTargetHwnd = Int32.Parse(array[0]);
                    }
                }
                else
                {
                    // In office mode, a message addressed to the host name goes to the window
                    // titled AppHost.OfficeTargetClient rather than to a window named after the
                    // host.
                    if (!ClientCallBack.GetInstance().IsNotOffice && message.ReceivePID == AppHost.HostName)
                    {
                        iTargetHwnd = ClientCallBackFrm.FindWindow(null, AppHost.OfficeTargetClient);
                    }
                    else
                    {
                        iTargetHwnd = ClientCallBackFrm.FindWindow(null, message.ReceivePID);
                    }
                }
                if (iTargetHwnd != 0)
                {
                    // SendMessage blocks until the receiver's window procedure returns, so the
                    // buffer is freed only after the receiver has had the chance to read it.
                    IntPtr pData = Marshal.AllocHGlobal(bytes.Length);
                    Marshal.Copy(bytes, 0, pData, bytes.Length);
                    ClientCallBackFrm.COPYDATASTRUCT myCopyData = new ClientCallBackFrm.COPYDATASTRUCT();
                    //1声明一个值，用来平衡双方的对于信息处理方式的认同调用端和接收端要一致
                    myCopyData.dwData = (IntPtr)message.RequestID;//应答消息，不要打乱顺序
                    myCopyData.cbData = bytes.Length;
                    myCopyData.lpData = pData;
                    ClientCallBackFrm.SendMessage(
                        iTargetHwnd,
                        ClientCallBackFrm.WM_COPYDATA,
                        0,
                        ref myCopyData
                        );
                    Marshal.FreeHGlobal(pData);
                }
            }
            catch (Exception ex)
            {
                AppBaseLog.WriteAppBaseLog("[IxmeVio]向EmHost发送进程间消息发生错误:" + ex.Message + "\r\n" + ex.StackTrace);
            }

        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="message">消息</param>
        public void SendMessage(ProcessMessage message)
        {
            try
            {
                // SendPID is set before ToString so the serialized text carries this client as
                // sender.
                message.SendPID = this.clientName;
                string data = message.ToString();
                int iTargetHwnd = 0;
                // && binds tighter than ||, so in non-office mode, a message addressed to the host
                // with this client as sender, or any message with an empty ReceivePID, is
                // delivered in-process through ClientCallBack.SeverMessageReceived and no window
                // message is sent.
                if (ClientCallBack.GetInstance().IsNotOffice)
                {
                    if (message.ReceivePID == AppHost.HostName && message.SendPID == this.clientName  || message.ReceivePID=="")
                    {
                        ClientCallBack.SeverMessageReceived(message);
                        return;
                    }
                }
                if (message.ServiceName == "_ServiceName_Web")
                {
                    string[] array = message.ReceivePID.Split(',');
                    if (array.Length == 2)
                    {
                        iTargetHwnd = Int32.Parse(array[0]);
                    }
                }
                else
                {
                    if (!ClientCallBack.GetInstance().IsNotOffice && message.ReceivePID == AppHost.HostName)
                    {
                        iTargetHwnd = ClientCallBackFrm.FindWindow(null, AppHost.OfficeTargetClient);
                    }
                    else
                    {
                        iTargetHwnd = ClientCallBackFrm.FindWindow(null, message.ReceivePID);
                    }
                }
                if (iTargetHwnd != 0)
                {
                    if (message.RequestType.ToUpper() == "QUERYINDICATOR")
                    {
                        System.Console.WriteLine("1");
                    }
                    // StringToHGlobalUni writes UTF-16 plus a terminator, and cbData counts only
                    // the characters, so "abc" is sent as 6 bytes. The tag 59 in dwData is what
                    // marks a string payload here.
                    IntPtr pData = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(data);
                    ClientCallBackFrm.COPYDATASTRUCT myCopyData = new ClientCallBackFrm.COPYDATASTRUCT();
                    myCopyData.dwData = (IntPtr)59;
                    myCopyData.cbData = data.Length * 2;
                    myCopyData.lpData = pData;
                    ClientCallBackFrm.SendMessage(
                        iTargetHwnd,
                        ClientCallBackFrm.WM_COPYDATA,
                        0,
                        ref myCopyData
                        );
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(pData);
                }
            }
            catch (Exception ex)
            {
                AppBaseLog.WriteAppBaseLog("[IxmeVio]向EmHost发送进程间消息发生错误:" + ex.Message + "\r\n" + ex.StackTrace);
            }

        }


        #region 消息接收
        public delegate void MessageReceivedHandler(ProcessMessage rs);
        /// <summary>
        /// Holds the subscribers behind MessageReceived.
        /// </summary>
        private MessageReceivedHandler dh;
        public event MessageReceivedHandler MessageReceived
        {
            // Adding and removing under lock(this) keeps subscriptions made from different threads
            // from overwriting each other.
            add
            {
                lock (this)
                {
                    this.dh += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.dh -= value;
                }
            }
        }

        /// <summary>
        /// The object parameter lets this method be used directly as a thread start. It returns at
        /// once when there are no subscribers.
        /// </summary>
        public void ReceiveMessage(object request)
        {
            try
            {
                if (this.dh != null)
                {
                    ProcessMessage message = request as ProcessMessage;
                    if (message.MsgSyncType == 0)
                    {
                        // Polls every 100 ms until ClientCallBack reports its services ready, and
                        // drops the message if AppHost.IsExit turns true first.
                        while (!ClientCallBack.GetInstance().ServicesOk)
                        {
                            if (AppHost.IsExit)
                            {
                                return;
                            }
                            Thread.Sleep(100);
                        }
                    }
                    if (message != null)
                    {
                        // Test messages are delivered without being logged.
                        if (message.RequestType.ToLower() != "testmessage".ToLower())
                        {
                        AppBaseLog.WriteAppBaseLog("[IxmeVio]收到EmHost进程间消息:" + message.RequestType);
                        }
                        // Handlers run on the caller's thread, which is the background thread for
                        // type 0 and the window's UI thread for type 1.
                        this.dh(message);
                    }

                }
            }
            catch (Exception ex)
            {
                AppBaseLog.WriteAppBaseLog("[IxmeVio]处理EmHost进程间消息发生错误:" + ex.Message + "\r\n" + ex.StackTrace);
            }

        }

        #endregion
        protected override void DefWndProc(ref Message m)
        {
            if (m.Msg == WM_COPYDATA)
            {
                try
                {
                    //接收数据
                    ClientCallBackFrm.COPYDATASTRUCT cds = new ClientCallBackFrm.COPYDATASTRUCT();
                    // Copies the sender's struct out of lParam. lpData is only valid while this
                    // call is in progress, so the string must be read before returning.
                    cds = (ClientCallBackFrm.COPYDATASTRUCT)m.GetLParam(typeof(ClientCallBackFrm.COPYDATASTRUCT));
                    if (cds.cbData > 0)
                    {
                        // cbData is a byte count and two bytes make one UTF-16 character, so 6
                        // bytes give 3 characters. A zero-length payload is ignored.
                        int iLength = cds.cbData / 2;
                        string strData = System.Runtime.InteropServices.Marshal.PtrToStringUni(cds.lpData, iLength);
                        if (strData.Length > iLength)
                        {
                            strData = strData.Substring(0, iLength);
                        }
                        ProcessMessage pm = new ProcessMessage();
                        pm.ToClass(strData);
                        // Type 0 runs on a new background thread, so the window procedure returns
                        // at once and the sender's SendMessage unblocks while ReceiveMessage waits
                        // on ServicesOk. Type 1 runs inline, so the sender stays blocked until the
                        // handlers finish. Any other type is decoded and then dropped.
                        if (pm.MsgSyncType == 0)
                        {
                            Thread OfficeThreadService = new Thread(ReceiveMessage);
                            OfficeThreadService.IsBackground = true;
                            OfficeThreadService.Start(pm);
                        }
                        else if (pm.MsgSyncType == 1)
                        {
                            ReceiveMessage(pm);
                        }
                    }
                }
                catch (Exception ex)
                {
                    AppBaseLog.WriteAppBaseLog("[IxmeVio]接收EmHost进程消息时发生错误:" + ex.Message + "\r\n" + ex.StackTrace);
                }
            }
            else
            {
                // Every message other than WM_COPYDATA keeps its default handling.
                base.DefWndProc(ref m);
            }
        }
    }
}
