/*
 * Holds the values returned for one sync pass: last record id, record count, table name, Eid,
 * time, handled flag and database type, each as a plain get/set property. Unlike the other
 * entities here, it is not marked [Serializable].
 */
using System;

namespace LanraVel
{
    /// <summary>
    /// 同步返回实体
    /// </summary>
    public class SynReturn
    {
        /// <summary>
        /// Lastid and Count default to 0 and InTime to DateTime.MinValue, while the string fields
        /// default to null.
        /// </summary>
        private long _lastid;
        private int _count;
        private string m_tableName;
        private string m_eid;
        private DateTime m_inTime;
        /// <summary>
        /// Handled is a string rather than a bool and accepts any text; the setter does not limit
        /// it to the two values its summary lists.
        /// </summary>
        private string _handled;
        private string _dbType;

        /// <summary>
        /// 最后一条更新的记录ID
        /// </summary>
        public long Lastid
        {
            get { return _lastid; }
            set { _lastid = value; }
        }

        /// <summary>
        /// 本次更新的总记录数
        /// </summary>
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// 表名
        /// </summary>
        public string TableName
        {
            get { return m_tableName; }
            set { m_tableName = value; }
        }

        /// <summary>
        /// 唯一标识
        /// </summary>
        public string Eid
        {
            get { return m_eid; }
            set { m_eid = value; }
        }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime InTime
        {
            get { return m_inTime; }
            set { m_inTime = value; }
        }

        /// <summary>
        /// 是否已经处理过该表(1:已经处理了，0:未处理)
        /// </summary>
        public string Handled
        {
            get { return _handled; }
            set { _handled = value; }
        }

        /// <summary>
        /// 数据库类型
        /// </summary>
        public string DbType
        {
            get { return _dbType; }
            set { _dbType = value; }
        }
    }
}
