/*
 * Hides a 1x1 off-screen window, titled AppHost.ClientSyncName, that sends ProcessMessage objects
 * to a window found by title over WM_COPYDATA and collects incoming WM_COPYDATA messages in
 * ClientSync.Messages, keyed by RequestID. It raises no event, so received messages are visible
 * only through that shared dictionary. FindWindow and SendMessage route to WindowMessages when
 * WindowMessages.Active is set, and to user32 otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DraviNix;
using CyriTo;
using User32StandIn;

namespace DraviNix
{
    public class ClientSyncFrm : Form
    {
        private IContainer components;

        /// <summary>
        /// Matches the native COPYDATASTRUCT layout, which holds a tag, a byte count and a data
        /// pointer.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindowUser32(string lpClassName, string lpWindowName);
        private static int FindWindow(string lpClassName, string lpWindowName) { return WindowMessages.Active ? WindowMessages.FindWindow(lpClassName, lpWindowName) : FindWindowUser32(lpClassName, lpWindowName); }
        private static int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam) { return WindowMessages.Active ? WindowMessages.SendMessage(hWnd, Msg, wParam, ref lParam) : SendMessageUser32(hWnd, Msg, wParam, ref lParam); }
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "SendMessageA")]
        private static extern int SendMessageUser32(
            int hWnd,			// handle to destination window 
            int Msg,			// message 
            int wParam,		// first message parameter 
            ref COPYDATASTRUCT lParam	// second message parameter 
            );

        /// <summary>
        /// 0x4a is 74, the same WM_COPYDATA number the callback form uses.
        /// </summary>
        private int WM_COPYDATA = 0x4a;

        public ClientSyncFrm()
        {
            this.InitializeComponent();
            // FormName also sets the window title, which peers must see before they can find this
            // window, so it is assigned before WindowMessages.Register.
            this.FormName = AppHost.ClientSyncName;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(-1000, -1000);
            WindowMessages.Register(this);
        }

        private void InitializeComponent()
        {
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

        private string formName;
        /// <summary>
        /// 窗体名称
        /// </summary>
        public string FormName
        {
            get { return this.formName; }
            set
            {
                this.formName = value;
                this.Text = value;
            }
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="pm">消息</param>
        public void Send(ProcessMessage pm)
        {
            try
            {
                // ReceivePID must be the exact title of the target window, because it is passed to
                // FindWindow as the window name.
                pm.SendPID = this.formName;
                int iTargetHwnd = 0;
                iTargetHwnd = ClientSyncFrm.FindWindow(null, pm.ReceivePID);
                if (iTargetHwnd > 0)
                {
                    // Overwrites any ServiceName the caller set before the message is serialized.
                    pm.ServiceName = "_key_wizard_from_app";
                    string data = pm.ToString();
                    // The payload is UTF-16, and cbData counts two bytes per character without the
                    // terminator, so a 10-character string is sent as 20 bytes. The buffer is
                    // freed only after the blocking SendMessage returns.
                    IntPtr pData = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(data);
                    ClientSyncFrm.COPYDATASTRUCT myCopyData = new ClientSyncFrm.COPYDATASTRUCT();
                    myCopyData.dwData = (IntPtr)59;
                    myCopyData.cbData = data.Length * 2;
                    myCopyData.lpData = pData;
                    ClientSyncFrm.SendMessage(
                        iTargetHwnd,
                        this.WM_COPYDATA,
                        0,
                        ref myCopyData
                        );
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(pData);
                }
            }
            catch (System.Exception ex)
            {
                AppBaseLog.WriteAppBaseLog("[IxmeVio]同步消息发送发生错误:" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        protected override void DefWndProc(ref Message m)
        {
            if (m.Msg == this.WM_COPYDATA)
            {
                try
                {
                    ClientSyncFrm.COPYDATASTRUCT cds = new ClientSyncFrm.COPYDATASTRUCT();
                    // lpData is only valid during this call, so the payload is decoded
                    // immediately.
                    cds = (ClientSyncFrm.COPYDATASTRUCT)m.GetLParam(typeof(ClientSyncFrm.COPYDATASTRUCT));

                    if (cds.cbData > 0)
                    {
                        // Reads cbData / 2 characters, for example 20 bytes giving 10 characters,
                        // and the Substring guard trims anything longer to that length.
                        int iLength = cds.cbData / 2;
                        string strData = System.Runtime.InteropServices.Marshal.PtrToStringUni(cds.lpData, iLength);
                        if (strData.Length > iLength)
                        {
                            strData = strData.Substring(0, iLength);
                        }
                        ProcessMessage pm = new ProcessMessage();
                        pm.ToClass(strData);
                        // A later message with the same RequestID replaces the earlier entry
                        // instead of adding a second one.
                        ClientSync.Messages[pm.RequestID] = pm;
                    }
                }
                catch (Exception ex)
                {
                    AppBaseLog.WriteAppBaseLog("[IxmeVio]同步消息接收发生错误:" + ex.Message + "\r\n" + ex.StackTrace);
                }
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }
    }
}
