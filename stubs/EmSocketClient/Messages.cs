// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// Message header, reply status, server address and the query exception.
using System;
using System.Collections.Generic;
using System.Threading;
using LanraVel;

namespace EmSocketClient
{
    /// <summary>Header of one request. Send replaces dataType with the format of the reply.</summary>
    public class MsgHeader
    {
        private static long _lastId;

        internal EmCommandType commandType;
        public EmDataType dataType;
        public EmCompressType compressType = EmCompressType.None;
        /// <summary>Counted by WorkingStatusManager while the request is out.</summary>
        public bool RecordWorkingStatus = true;
        public long MsgId;

        public MsgHeader()
        {
            MsgId = Interlocked.Increment(ref _lastId);
        }

        public MsgHeader(EmCommandType commandType, EmDataType dataType) : this()
        {
            this.commandType = commandType;
            this.dataType = dataType;
        }
    }

    /// <summary>Outcome of one request: status code ((int)EmErrorType) and reply bytes.</summary>
    public class SocketMessageStatus
    {
        public long MessageID;
        public string ServiceName;
        public int ResponseStatusCode;
        public byte[] ResponseBytes;
        public int RecBytesLen;
        public DateTime RequestTime = DateTime.Now;
        public DateTime BeginSendTime = DateTime.MinValue;
        /// <summary>Milliseconds the server spent on the request.</summary>
        public long ServiceQueryTime;
    }

    /// <summary>One entry of config/ServerList.json.</summary>
    public class TcpServerEntity
    {
        public TcpService Type { get; set; }
        /// <summary>Line: tens digit = network (1 telecom, 2 netcom).</summary>
        public int Net { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        /// <summary>Client kind: 0 request/reply, 1 quote (kept open), 2 push, 3 short, 4 http.</summary>
        public int ServiceGroup { get; set; }
        public string SerName { get; set; }
    }

    [Serializable]
    public class EmQueryException : Exception
    {
        public EmQueryException(EmErrorType errorType, string message) : this((int)errorType, message)
        {
        }

        public EmQueryException(int errorCode, string message) : base(message)
        {
            ErrorType = (EmErrorType)errorCode;
            ErrorMessage = message;
        }

        public EmErrorType ErrorType { get; private set; }
        public string ErrorMessage { get; private set; }
    }

    /// <summary>Change notices sent with UpdateCache.</summary>
    [Serializable]
    public class SynNotifys : List<SynNotify>
    {
    }

    public static class DelegateMgr
    {
        public delegate void SendBackHandle(MessageEntity result);
        public delegate void QueryHandle(ResultData result);
        public delegate void PushDataHandle(byte cmdType, byte[] data, int dataType);
        public delegate void QuoteReceiveHandle(TcpService service, byte[] data);
        public delegate void QuoteConnCompleteHandle(TcpService service, object state);
        public delegate void ConnectErrorHandle(object state);
        public delegate void BoolHandle(bool value);
    }
}
