using LanraVel;

namespace DraviNix
{
    /// <summary>
    /// 进程间消息：客户端(EmStart/Office)与数据进程之间按窗口标题收发；序列化为json放进WM_COPYDATA
    /// </summary>
    public class ProcessMessage
    {
        /// <summary>请求号，应答带回同一个号</summary>
        public int RequestID { get; set; }
        /// <summary>消息类型，如 LOGIN、ISLOGINED</summary>
        public string RequestType { get; set; }
        /// <summary>消息内容</summary>
        public string RequestString { get; set; }
        /// <summary>发送窗口名</summary>
        public string SendPID { get; set; }
        /// <summary>接收窗口名</summary>
        public string ReceivePID { get; set; }
        public string ServiceName { get; set; }
        /// <summary>0 异步(另起线程处理) 1 同步</summary>
        public int MsgSyncType { get; set; }

        public ProcessMessage()
        {
            RequestType = string.Empty;
            RequestString = string.Empty;
            SendPID = string.Empty;
            ReceivePID = string.Empty;
            ServiceName = string.Empty;
        }

        /// <summary>应答：同号同类型，发回给发送方</summary>
        public ProcessMessage Response()
        {
            ProcessMessage response = new ProcessMessage();
            response.RequestID = RequestID;
            response.RequestType = RequestType;
            response.ServiceName = ServiceName;
            response.MsgSyncType = MsgSyncType;
            response.SendPID = ReceivePID;
            response.ReceivePID = SendPID;
            return response;
        }

        public override string ToString()
        {
            return JSONHelper.SerializeObject(this);
        }

        /// <summary>由ToString的文本还原</summary>
        public void ToClass(string text)
        {
            ProcessMessage m = JSONHelper.DeserializeObject<ProcessMessage>(text);
            RequestID = m.RequestID;
            RequestType = m.RequestType ?? string.Empty;
            RequestString = m.RequestString ?? string.Empty;
            SendPID = m.SendPID ?? string.Empty;
            ReceivePID = m.ReceivePID ?? string.Empty;
            ServiceName = m.ServiceName ?? string.Empty;
            MsgSyncType = m.MsgSyncType;
        }
    }
}
