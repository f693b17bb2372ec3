/*
 * Wraps a reply from the data controller to the client: an untyped payload, a send time, a success
 * flag, an optional server exception and an untyped tag. Because the class is Serializable, the
 * payload, the exception and the tag must themselves be serializable for the whole object to
 * serialize.
 */
using System;

namespace LanraVel
{
    /// <summary>
    /// 数据控制器返回客户端的消息对象
    /// </summary>
    [Serializable]
    public class MessageEntity
    {

        private object msgBody;
        /// <summary>
        /// 传输的消息载体内容
        /// </summary>
        public object MsgBody
        {
            get { return msgBody; }
            set { msgBody = value; }
        }

        private DateTime sysDateTime;
        /// <summary>
        /// 传输时间
        /// </summary>
        public DateTime SysDateTime
        {
            get { return sysDateTime; }
            set { sysDateTime = value; }
        }

        /// <summary>
        /// Starts as true, so a reply counts as successful unless a caller sets it to false.
        /// </summary>
        private bool _isSuccess=true;
        /// <summary>
        /// 是否获取数据成功
        /// </summary>
        public bool IsSuccess
        {
            get { return _isSuccess; }
            set { _isSuccess = value; }
        }

        private Exception serverException;
        /// <summary>
        /// 服务器的异常对象
        /// </summary>
        public Exception ServerException
        {
            get { return serverException; }
            set { serverException = value; }
        }

        private object tag;
        /// <summary>
        /// 作为控制器标识
        /// </summary>
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }


    }
}
