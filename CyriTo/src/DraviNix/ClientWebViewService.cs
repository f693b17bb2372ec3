namespace DraviNix
{
    public delegate void WebUrlCallBackHandler(string url);

    /// <summary>
    /// 网页窗口服务：网页窗口以"窗口句柄,编号"为接收方(ServiceName _ServiceName_Web)
    /// </summary>
    public class ClientWebViewService
    {
        private const string WebServiceName = "_ServiceName_Web";

        /// <summary>主网页窗口的接收方</summary>
        public string mainPageText = string.Empty;

        /// <summary>网页回传地址</summary>
        public event WebUrlCallBackHandler WebUrlCallBack;

        /// <summary>在接收方网页里执行脚本</summary>
        public void ExecuteJavsScript(string receiveID, string javaScript)
        {
            Send(receiveID, "EXECUTEJAVASCRIPT", javaScript);
        }

        /// <summary>关闭接收方网页窗口</summary>
        public void CloseClient(string receiveID)
        {
            Send(receiveID, "CLOSECLIENT", string.Empty);
        }

        private void Send(string receiveID, string requestType, string text)
        {
            if (string.IsNullOrEmpty(receiveID))
            {
                return;
            }
            ProcessMessage message = new ProcessMessage();
            message.ServiceName = WebServiceName;
            message.ReceivePID = receiveID;
            message.RequestType = requestType;
            message.RequestString = text;
            ClientCallBack.GetInstance().Send(message);
        }

        internal bool Receive(ProcessMessage message)
        {
            if (message.RequestType.ToUpper() != "WEBURLCALLBACK")
            {
                return false;
            }
            WebUrlCallBackHandler handler = WebUrlCallBack;
            if (handler != null)
            {
                handler(message.RequestString);
            }
            return true;
        }
    }
}
