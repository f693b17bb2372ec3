// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// The socket clients: every request is answered in-process by DataServer from the tables in the
// stand-in's data folder; no bytes go on the network. Only this machine's addresses are served.
using System;
using System.Net;
using System.Threading;
using EmSocketClient.StandIn;

namespace EmSocketClient
{
    public interface IEmSocketClient
    {
        void GetServiceAddress(out string ip, out int port);
        bool SetServiceAddress(string ip, int port);
        SocketMessageStatus Send(MsgHeader msgHeader, object requestObj);
        void AsynSend(MsgHeader msgHeader, object requestObj, out string threadID, Action<SocketMessageStatus> callback);
        bool SendWithoutResponse(MsgHeader msgHeader, object requestObj);
        void SafeClose();
    }

    /// <summary>Request/reply client of one service address.</summary>
    public class EmSocketClient : IEmSocketClient
    {
        private string _host;
        private int _port;
        private bool _closed;
        protected readonly TcpServerEntity Server;

        public EmSocketClient(string ip, int port)
        {
            _host = ip;
            _port = port;
        }

        public EmSocketClient(TcpServerEntity server) : this(server.Host, server.Port)
        {
            Server = server;
        }

        public void GetServiceAddress(out string ip, out int port)
        {
            ip = _host;
            port = _port;
        }

        /// <summary>Points the client at ip:port and reopens it; false when that address is not served.</summary>
        public bool SetServiceAddress(string ip, int port)
        {
            _host = ip;
            _port = port;
            _closed = !IsServed(ip);
            return !_closed;
        }

        public bool IsConnected
        {
            get { return !_closed && IsServed(_host); }
        }

        public SocketMessageStatus Send(MsgHeader msgHeader, object requestObj)
        {
            SocketMessageStatus status = new SocketMessageStatus();
            status.MessageID = msgHeader.MsgId;
            status.ServiceName = Server != null ? Server.SerName : _host + ":" + _port;
            status.BeginSendTime = DateTime.Now;
            Reply reply;
            if (!IsConnected)
            {
                reply = Reply.Error(EmErrorType.ServerConnFail, string.Format("无法连接服务器 {0}:{1}", _host, _port));
            }
            else
            {
                WorkingStatusManager.Begin(msgHeader);
                try
                {
                    reply = DataServer.Handle(Server != null ? Server.Type : null, msgHeader, requestObj);
                }
                finally
                {
                    WorkingStatusManager.End(msgHeader);
                }
            }
            // The reply's header states what the body holds; the caller decodes by msgHeader.dataType.
            if (reply.Status == (int)EmErrorType.Success)
                msgHeader.dataType = reply.DataType;
            status.ResponseStatusCode = reply.Status;
            status.ResponseBytes = reply.Body;
            status.RecBytesLen = reply.Body == null ? 0 : reply.Body.Length;
            status.ServiceQueryTime = (long)(DateTime.Now - status.BeginSendTime).TotalMilliseconds;
            return status;
        }

        public void AsynSend(MsgHeader msgHeader, object requestObj, out string threadID, Action<SocketMessageStatus> callback)
        {
            threadID = msgHeader.MsgId.ToString();
            ThreadPool.QueueUserWorkItem(state => callback(Send(msgHeader, requestObj)));
        }

        /// <summary>One-way message (heartbeat, subscription): handed to the server, whose answer, if any, is pushed.</summary>
        public bool SendWithoutResponse(MsgHeader msgHeader, object requestObj)
        {
            if (!IsConnected)
                return false;
            Reply pushed = DataServer.HandleOneWay(Server != null ? Server.Type : null, msgHeader, requestObj);
            if (pushed != null)
                OnPush(msgHeader, pushed);
            return true;
        }

        internal virtual void OnPush(MsgHeader msgHeader, Reply pushed)
        {
        }

        public void SafeClose()
        {
            _closed = true;
        }

        /// <summary>The stand-in serves this machine only; placeholder hosts are never reached.</summary>
        private static bool IsServed(string host)
        {
            IPAddress address;
            return string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)
                || (IPAddress.TryParse(host ?? "", out address) && IPAddress.IsLoopback(address));
        }
    }

    /// <summary>Quote/push connection kept open (service group 1) or opened on demand (group 2).</summary>
    public class EmQuoteSocketClient : SelraDex.SelraDex
    {
        public EmQuoteSocketClient(TcpServerEntity server) : this(server, true)
        {
        }

        public EmQuoteSocketClient(TcpServerEntity server, bool keepConnection) : base(server)
        {
        }
    }

    /// <summary>Short connection per request (service group 3).</summary>
    public class EmShortSocketClient : EmSocketClient
    {
        public EmShortSocketClient(TcpServerEntity server) : base(server)
        {
        }
    }

    /// <summary>HTTP(S) tunnelled client (service group 4).</summary>
    public class HttpSocketClient : EmSocketClient
    {
        public HttpSocketClient(TcpServerEntity server) : base(server)
        {
        }
    }
}

namespace SelraDex
{
    using EmSocketClient;
    using EmSocketClient.StandIn;

    /// <summary>Long connection that receives pushed data (global data service).</summary>
    public class SelraDex : global::EmSocketClient.EmSocketClient
    {
        public DelegateMgr.PushDataHandle PushDataEvent;

        public SelraDex(TcpServerEntity server) : base(server)
        {
        }

        /// <summary>Reopens the connection; true when the address is served.</summary>
        public bool CheckConnection()
        {
            string ip;
            int port;
            GetServiceAddress(out ip, out port);
            return SetServiceAddress(ip, port);
        }

        internal override void OnPush(MsgHeader msgHeader, Reply pushed)
        {
            PushDataEvent?.Invoke((byte)(msgHeader == null ? 0 : (int)msgHeader.commandType), pushed.Body, (int)pushed.DataType);
        }
    }
}
