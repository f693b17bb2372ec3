/*
 * Bundles a data source name, message type, message body, user info and an extra tag into one
 * [Serializable] notification object with plain get/set properties.
 */
using System;

namespace LanraVel
{
    /// <summary>
    /// 消息通知实体
    /// </summary>
    [System.Serializable]
    public class SocketNoticeEnt
    {
        private string _DatasourceName;
        /// <summary>
        /// 数据源名称
        /// </summary>
        public string DatasourceName
        {
            get { return _DatasourceName; }
            set { _DatasourceName = value; }
        }

        /// <summary>
        /// MsgBody and Tag are typed as object, so for the whole instance to serialize, whatever is
        /// stored in them must be serializable too.
        /// </summary>
        private object _MsgBody;
        /// <summary>
        /// 消息内容体
        /// </summary>
        public object MsgBody
        {
            get { return _MsgBody; }
            set { _MsgBody = value; }
        }

        private string _MsgType;
        /// <summary>
        /// 消息类型
        /// </summary>
        public string MsgType
        {
            get { return _MsgType; }
            set { _MsgType = value; }
        }

        /// <summary>
        /// UserInfo starts as null, and nothing here fills it.
        /// </summary>
        private UserInfomation _UserInfo;
        /// <summary>
        /// 用户信息类
        /// </summary>
        public UserInfomation UserInfo
        {
            get { return _UserInfo; }
            set { _UserInfo = value; }
        }

        private object _Tag;
        /// <summary>
        /// 消息体Tag
        /// </summary>
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }
    }
}
