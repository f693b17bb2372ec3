using System;
using CyriTo;
using DraviNix;

namespace EmStart
{
    /// <summary>
    /// 数据连接断开(数据进程发isConnectDataQuery，Authentication.ConnectStateChanged 1)时弹出重连窗口(ReconnectingForm)：
    /// 重新连接按当前网络设置发SETPROXY，再发ReConnectDataQuery；重连成功(2)时关闭，失败(1)时重新连接按钮又可用；
    /// 网络设置打开主站选择(NSPForm)
    /// </summary>
    internal static class Reconnecting
    {
        private static ReconnectingForm reconnectingForm;

        public static void Attach(ControlBaseForm form)
        {
            Authentication.ConnectStateChanged += delegate (int result)
            {
                if (form.IsHandleCreated && !form.IsDisposed)
                {
                    form.BeginInvoke(new Action(delegate { Changed(form, result); }));
                }
            };
        }

        private static void Changed(ControlBaseForm form, int result)
        {
            bool open = reconnectingForm != null && !reconnectingForm.IsDisposed;
            if (result == 2)
            {
                if (open)
                {
                    reconnectingForm.Close();
                }
                return;
            }
            if (open)
            {
                reconnectingForm.EnabledTrue();
                reconnectingForm.Redraw();
                return;
            }
            ReconnectingForm shown = new ReconnectingForm();
            shown.reconnectingButton.Click += delegate
            {
                shown.EnabledFalse();
                shown.Redraw();
                ProcessMessage proxy = new ProcessMessage();
                proxy.RequestType = "SETPROXY";
                proxy.RequestString = Program.ProxyRequest();
                ClientCallBack.GetInstance().SendSync(proxy, ClientCallBack.GetInstance().LoginService.Timeout);
                ProcessMessage reconnect = new ProcessMessage();
                reconnect.RequestType = "ReConnectDataQuery";
                ClientCallBack.GetInstance().Send(reconnect);
            };
            shown.netSettingButton.Click += delegate
            {
                using (NSPForm nsp = new NSPForm())
                {
                    nsp.ShowDialog(shown);
                }
            };
            reconnectingForm = shown;
            shown.Show(form);
        }
    }
}
