namespace DraviNix
{
    /// <summary>
    /// 用户数据同步：USERDATAOPTIONS "类型\r\n同步方式\r\n内容"(同步方式 0合并 1上传 2下载)，应答以UserDataSyncCompleted返回
    /// </summary>
    public class ClientUserDataSync
    {
        public delegate void UserDataSyncCompletedHandler(string response);

        private const string Separater = "\r\n";
        private bool isUpdateResult;

        /// <summary>同步完成，参数为应答内容</summary>
        public event UserDataSyncCompletedHandler UserDataSyncCompleted;

        /// <summary>本地用户数据有改动：设为true时请数据进程上传改动(USERDATAOPTIONS2)</summary>
        public bool IsUpdateResult
        {
            get { return isUpdateResult; }
            set
            {
                isUpdateResult = value;
                if (value)
                {
                    ProcessMessage message = new ProcessMessage();
                    message.RequestType = "USERDATAOPTIONS2";
                    ClientCallBack.GetInstance().Send(message);
                }
            }
        }

        /// <summary>请求同步一类用户数据</summary>
        public void Sync(string typeId, string syncType, string content)
        {
            ProcessMessage message = new ProcessMessage();
            message.RequestType = "USERDATAOPTIONS";
            message.RequestString = typeId + Separater + syncType + Separater + content;
            ClientCallBack.GetInstance().Send(message);
        }

        internal bool Receive(ProcessMessage message)
        {
            if (message.RequestType.ToUpper() != "USERDATAOPTIONS")
            {
                return false;
            }
            isUpdateResult = false;
            UserDataSyncCompletedHandler handler = UserDataSyncCompleted;
            if (handler != null)
            {
                handler(message.RequestString);
            }
            return true;
        }
    }
}
