using System;
using CyriTo;

namespace DraviNix
{
    /// <summary>
    /// 客户端登录服务：向数据进程登录、查询登录状态；数据连接状态变化转给Authentication
    /// </summary>
    public class ClientLoginService
    {
        /// <summary>同步请求等应答的时间(毫秒)</summary>
        public int Timeout = 30000;

        private bool officeRegistered;

        /// <summary>GetLoginInfo查到已登录</summary>
        public event EventHandler LoginSuccessCallBack;
        /// <summary>GetLoginInfo查到未登录</summary>
        public event EventHandler LoginFaileCallBack;
        /// <summary>主程序关闭或数据连接登出</summary>
        public event EventHandler Shutdown;

        /// <summary>
        /// 登录：发 LOGIN "用户名,密码"，等应答 "用户名|用户ID|状态|消息|菜单"；成功(状态100)时填Authentication。
        /// 没有应答时返回null
        /// </summary>
        public string Login(string userName, string password)
        {
            ProcessMessage message = new ProcessMessage();
            message.RequestType = "LOGIN";
            message.RequestString = userName + "," + password;
            ProcessMessage reply = ClientCallBack.GetInstance().SendSync(message, Timeout);
            if (reply == null)
            {
                return null;
            }
            Authentication.Fill(reply.RequestString);
            return reply.RequestString;
        }

        /// <summary>数据进程是否已登录(同步查询ISLOGINED)</summary>
        public bool Logined()
        {
            ProcessMessage message = new ProcessMessage();
            message.RequestType = "ISLOGINED";
            ProcessMessage reply = ClientCallBack.GetInstance().SendSync(message, Timeout);
            return reply != null && IsLoginedReply(reply.RequestString);
        }

        /// <summary>异步查询登录状态，结果以LoginSuccessCallBack/LoginFaileCallBack返回</summary>
        public void GetLoginInfo()
        {
            ProcessMessage message = new ProcessMessage();
            message.RequestType = "ISLOGINED";
            message.RequestID = ClientCallBack.GetInstance().RequestID;
            ClientCallBack.GetInstance().Send(message);
        }

        /// <summary>Office客户端登记到数据进程(此后收它的广播)</summary>
        public void RegisterOfficeLogin()
        {
            officeRegistered = true;
            ProcessMessage message = new ProcessMessage();
            message.RequestType = "TestMessage";
            ClientCallBack.GetInstance().Send(message);
        }

        public void RegisterOfficeLoginOut()
        {
            officeRegistered = false;
        }

        /// <summary>应答 "用户ID,用户名,密码" 为已登录，"False" 为未登录</summary>
        private static bool IsLoginedReply(string text)
        {
            return !string.IsNullOrEmpty(text) && !string.Equals(text, bool.FalseString, StringComparison.OrdinalIgnoreCase);
        }

        internal bool Receive(ProcessMessage message)
        {
            switch (message.RequestType.ToUpper())
            {
                case "ISLOGINED":
                    Raise(IsLoginedReply(message.RequestString) ? LoginSuccessCallBack : LoginFaileCallBack);
                    return true;
                case "ISCONNECTDATAQUERY":
                    // 数据进程的数据连接断开(等客户端发ReConnectDataQuery重连)
                    Authentication.OnConnectStateChanged(1);
                    return true;
                case "ISCONNECTDATAQUERYRESULT":
                    // "true|" 重连成功，"false|原因" 断开
                    Authentication.OnConnectStateChanged(message.RequestString.StartsWith("true", StringComparison.OrdinalIgnoreCase) ? 2 : 1);
                    return true;
                case "DATAQUERYLOGINOUT":
                case "ISCLOSEEMSTART":
                    if (officeRegistered || ClientCallBack.GetInstance().IsNotOffice)
                    {
                        Raise(Shutdown);
                    }
                    return true;
                default:
                    return false;
            }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
