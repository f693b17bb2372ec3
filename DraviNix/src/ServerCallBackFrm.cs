/*
 * Runs a hidden form that swaps serialized ProcessMessage strings with other windows over
 * WM_COPYDATA. Outbound, SendMessage turns the message into text once. It then hands a copy
 * straight to this process's ClientCallBackFrm when the receiver matches, or finds the receiver
 * window by title and sends the text from unmanaged memory. Inbound, DefWndProc copies the UTF-16
 * text out of the COPYDATASTRUCT and starts a background thread. On that thread ReceiveMessage
 * rebuilds the ProcessMessage and raises MessageReceived. The FindWindow and SendMessage wrappers
 * go through WindowMessages when its Active flag is set, and through user32 otherwise.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using User32StandIn;

namespace DraviNix
{
    /// <summary>
    /// 服务端回调窗口[提供给数据进程使用]
    /// </summary>
    public partial class ServerCallBackFrm : Form
    {
        /// <summary>
        /// Default receiver title, used by SendMessage when a message names no ReceivePID; it stays
        /// null until ClientName is set.
        /// </summary>
        private String clientName;
        public ServerCallBackFrm()
        {
            InitializeComponent();

            //将窗体位置移到屏幕之外
            this.StartPosition = FormStartPosition.Manual;
            // A 1x1 size at a far negative position keeps the form off the visible screen while it
            // can still own a window handle.
            this.Size = new System.Drawing.Size(1, 1);
            this.Location = new System.Drawing.Point(-1000000, -1000000);
            this.Load += new EventHandler(ServerCallBackFrm_Load);
            WindowMessages.Register(this);
        }

        /// <summary>
        /// 当窗体Loader
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ServerCallBackFrm_Load(object sender, EventArgs e)
        {
            try
            {
                // Adds WM_COPYDATA (74) to the UIPI allow list so the message can come in from a
                // lower-integrity process. Any exception, such as a missing entry point, is
                // swallowed so loading still finishes.
                ChangeWindowMessageFilter((uint)WM_COPYDATA, ChangeWindowMessageFilterFlags.Add);
            }
            catch
            { 
            
            }
        }

        /// <summary>
        /// 客户窗口的名称
        /// </summary>
        public String ClientName
        {
            get { return clientName; }
            set { clientName = value; }
        }

        /// <summary>
        /// 服务窗口的名称
        /// </summary>
        public String HostName
        {
            // Write-only; the value becomes the window title, which is the text FindWindow in this
            // code matches, so a sender's ReceivePID must equal it.
            set { this.Text = value; }
        }

        /// <summary>
        /// 发送消息给客户端
        /// </summary>
        /// <param name="message">消息体</param>
        public void SendMessage(ProcessMessage message)
        {
            try
            {
                // Changes the caller's message in place: an empty receiver falls back to
                // clientName.
                if (message.ReceivePID == null || message.ReceivePID.Length == 0)
                {
                    message.ReceivePID = clientName;
                }
                // The text is made once, before the branch, so local and cross-process delivery
                // carry identical content.
                String tmpRequestStr = message.ToString();
                // 桌面程序：收方是本进程的客户端消息窗口(或未指定)时直接交给它，内容同WM_COPYDATA一样经过序列化
                ClientCallBackFrm localClient = ClientCallBack.GetInstance().ClientCallBackFrm;
                // Example: with localClient.ClientName "A", a ReceivePID of "A" is delivered
                // locally, while "B" falls through to FindWindow. An empty receiver stays empty
                // here only when clientName is also null or empty.
                if (localClient != null && (String.IsNullOrEmpty(message.ReceivePID) || message.ReceivePID == localClient.ClientName))
                {
                    // Rebuilding from the string hands the receiver a new object, not the sender's
                    // instance.
                    ProcessMessage copy = new ProcessMessage();
                    copy.ToClass(tmpRequestStr);
                    ClientCallBack.GetInstance().Receive(copy);
                    return;
                }
                // tmpCallBackControlName 客户端的Title
                int wParent = FindWindow(null, message.ReceivePID);
                // FindWindow returns 0 when no title matches; the message is then dropped with no
                // log entry.
                if (wParent != 0)
                {
                    LanraVel.LogWriter.Write("数据进程","向EmStart发送进程间消息:" + message.RequestType, LanraVel.LogScope.Info);
                    //分配内存存储字串并返回地址 这个地址在COPYDATASTRUCT返回自定义类型消息给接受方了。
                    IntPtr stringPointer = Marshal.StringToHGlobalUni(tmpRequestStr);
                    COPYDATASTRUCT copyData = new COPYDATASTRUCT();
                    copyData.dwData = (IntPtr)59; //这个数字是对应的VC数据类型CString，可随意更改，对应发送端COPYDATASTRUCT类型的dwData
                    // Byte count is two per UTF-16 char, so a 5-char string gives 10. The
                    // receiving side divides by 2 to get the chars back.
                    copyData.cbData = tmpRequestStr.Length * 2;//发送的总字节大小(UNICODE和ASCII需要添加的字节数不同)
                    copyData.lpData = stringPointer;//由ReturnStringPointer字符串生成的地址
                    // SendMessage blocks until the target's window procedure returns, so the
                    // buffer stays valid until it is freed below.
                    SendMessage(wParent, WM_COPYDATA, 0, ref copyData);
                    LanraVel.LogWriter.Write("数据进程", "向EmStart发送进程间消息结束:" + message.RequestType, LanraVel.LogScope.Info);
                    //发送完成后，释放内存
                    Marshal.FreeHGlobal(stringPointer);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so the caller gets no sign that sending
                // failed.
                LanraVel.LogWriter.Write("数据进程", "向EmStart发送进程间消息发生错误:\r\n"+ex.Message+"\r\n"+ex.StackTrace, LanraVel.LogScope.Error);
            }
        }

        /// <summary>
        /// 接收到进程间消息
        /// </summary>
        /// <param name="request">请求的字符串</param>
        public void ReceiveMessage(Object request)
        {
            try
            {
                // With no subscriber, the text is thrown away without being parsed.
                if (MessageReceived != null)
                {
                    ProcessMessage message = new ProcessMessage();
                    message.ToClass(request.ToString());
                    if (message != null)
                    {
                        // This case-insensitive check skips the Info log for "testmessage"
                        // requests, but the event is still raised for them.
                        if (message.RequestType.ToLower() != "testmessage".ToLower())
                        {
                            LanraVel.LogWriter.Write("数据进程", "收到EmStart进程间消息:" + message.RequestType, LanraVel.LogScope.Info);
                        }
                        // Handlers run on the background thread started in DefWndProc, not on the
                        // UI thread.
                        MessageReceived(message);
                    }
                }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("数据进程", "处理EmStart进程间消息时发生错误:\r\n"+ex.Message+"\r\n"+ex.StackTrace, LanraVel.LogScope.Error);
            }
        }

        /// <summary>
        /// 重写WIN消息响应
        /// </summary>
        /// <param name="m">Windows消息</param>
        protected override void DefWndProc(ref Message m)
        {
            // Only WM_COPYDATA is caught here; every other message goes on to the base procedure.
            if (m.Msg == WM_COPYDATA)//接收到客户端发送的消息, 进程间消息
            {
                try
                {
                    COPYDATASTRUCT mystr = new COPYDATASTRUCT();
                    Type mytype = mystr.GetType();
                    // LParam points to the sender's structure, which is only valid during this
                    // call, so the struct and string are copied out at once.
                    mystr = (COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, mytype);
                    if (mystr.cbData > 0)
                    {
                        // Bytes to chars by integer division: 10 gives 5, and 11 also gives 5,
                        // dropping the odd byte.
                        int length = mystr.cbData / 2;
                        String tmpMessageStr = Marshal.PtrToStringUni(mystr.lpData, length);
                        // A thread per message lets the window procedure return quickly, which
                        // unblocks the sender. The order of handling across messages is not fixed.
                        // Being a background thread, it does not keep the process alive.
                        Thread tmpThread = new Thread(new ParameterizedThreadStart(ReceiveMessage));
                        tmpThread.IsBackground = true;
                        tmpThread.Start(tmpMessageStr);
                    }
                }
                catch (Exception ex)
                {
                    LanraVel.LogWriter.Write("数据进程", "收到EmStart进程间消息时发生错误:\r\n" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Error);
                }
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }

        #region 变量

        /// <summary>
        /// 注册进程消息
        /// </summary>
        /// <param name="lpString">lpString</param>
        /// <returns>返回</returns>
        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageA")]
        static extern int RegisterWindowMessage(string lpString);

        /// <summary>
        /// UIPI消息过滤器标识
        /// </summary>
        public enum ChangeWindowMessageFilterFlags : uint
        {
            /// <summary>
            /// 添加
            /// </summary>
            Add = 1,
            /// <summary>
            /// 移除
            /// </summary>
            Remove = 2
        } ;

        /// <summary>
        /// 改变消息过滤器
        /// </summary>
        /// <param name="msg">消息ID</param>
        /// <param name="flags">标识</param>
        /// <returns>是否修改成功</returns>
        [DllImport("user32", EntryPoint = "ChangeWindowMessageFilter")]
        public static extern bool ChangeWindowMessageFilter(
            uint msg, 
            ChangeWindowMessageFilterFlags flags);

        /// <summary>
        /// 进程间消息结构体
        /// </summary>
        public struct COPYDATASTRUCT
        {
            /// <summary>
            /// Field order and types follow the Win32 COPYDATASTRUCT layout and must not change:
            /// tag value, byte count, data pointer.
            /// </summary>
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        /// <summary>
        /// 发送进程间字符串信息
        /// </summary>
        /// <param name="hWnd">窗口句柄</param>
        /// <param name="Msg">消息</param>
        /// <param name="wParam">参数1</param>
        /// <param name="lParam">参数2</param>
        /// <returns>是否发送成功</returns>
        [DllImport("User32.dll", EntryPoint = "SendMessageA")]
        private static extern int SendMessageUser32(int hWnd, // handle to destination window 
            int Msg, // message 
            int wParam, // first message parameter 
            ref COPYDATASTRUCT lParam  // second message parameter 
            ); 

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="wMsg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// 按标题查找窗口
        /// </summary>
        /// <param name="lpClassName"></param>
        /// <param name="lpWindowName"></param>
        /// <returns></returns>
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindowUser32(string lpClassName, string lpWindowName);
        /// <summary>
        /// Each wrapper picks its path on every call, so changes to WindowMessages.Active apply to
        /// the next lookup or send.
        /// </summary>
        private static int FindWindow(string lpClassName, string lpWindowName) { return WindowMessages.Active ? WindowMessages.FindWindow(lpClassName, lpWindowName) : FindWindowUser32(lpClassName, lpWindowName); }
        private static int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam) { return WindowMessages.Active ? WindowMessages.SendMessage(hWnd, Msg, wParam, ref lParam) : SendMessageUser32(hWnd, Msg, wParam, ref lParam); }

        /// <summary>
        /// 委托:进程间消息回调函数
        /// </summary>
        /// <param name="rs"></param>
        public delegate void MessageReceivedHandler(ProcessMessage rs);

        /// <summary>
        /// 事件:进程间消息接收事件
        /// </summary>
        public event MessageReceivedHandler MessageReceived;

        /// <summary>
        /// 进程间消息发送标识
        /// </summary>
        private int WM_COPYDATA = 74 /*发送进程间字符串信息*/;

        #endregion

    }
}
