/*
 * Bundles a DataSet with a message, a ResultCode, a system time and a thread ID as a serializable
 * result. The two-argument constructor chains to the three-argument one, which casts the int error
 * code straight to ResultCode.
 */
using System;
using System.Data;

namespace LanraVel
{
    /// <summary>
    /// 返回数据类
    /// @ Data返回的数据集
    /// @ Message信息或错误信息
    /// @ errorCode错误码
    /// @ sysDateTime最后更新时间
    /// @ threadId线程id
    /// </summary>
    [Serializable]
    public class ResultData
    {

        private DataSet m_data;

        public DataSet Data
        {
            get { return m_data; }
            set { m_data = value; }
        }
        private string m_message;

        public string Message
        {
            get { return m_message; }
            set { m_message = value; }
        }
        private ResultCode m_errCode;

        public ResultCode ErrCode
        {
            get { return m_errCode; }
            set { m_errCode = value; }
        }
        private DateTime sysDateTime;

        public DateTime SysDateTime
        {
            get { return sysDateTime; }
            set { sysDateTime = value; }
        }

        private string threadId;

        public string ThreadId
        {
            get { return threadId; }
            set { threadId = value; }
        }

        /// <summary>
        /// SysDateTime stays DateTime.MinValue and ThreadId stays null unless they are set after
        /// construction.
        /// </summary>
        /// <summary>
        /// A successful result (error code 0).
        /// </summary>
        public ResultData(DataSet data, string message)
            : this(data, message, 0)
        {
        }

        public ResultData(DataSet data, string message, int errorCode)
        {
            Data = data;
            // The message goes straight into the field while Data and ErrCode go through their
            // setters; the effect is the same because those setters only store the value.
            m_message = message;
            // The cast does no range check: an int with no matching ResultCode member still
            // succeeds and is stored as that number.
            ErrCode = (ResultCode)errorCode;
        }
    }
}
