/*
 * Holds one notice record as [Serializable] plain get/set properties over private fields, with no
 * validation or derived values.
 */
using System;

namespace LanraVel
{
    /// <summary>
    /// 公告实体
    /// </summary>
    [Serializable]
   public class NoticeEntity
    {
        /// <summary>
        /// Both DateTime fields are DateTime.MinValue when never set, so an unset time cannot be
        /// told apart from a stored MinValue.
        /// </summary>
        private DateTime _entryTime;
        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime EntryTime
        {
            get { return _entryTime; }
            set { _entryTime = value; }
        }
        private DateTime _updateTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return _updateTime; }
            set { _updateTime = value; }
        }
        private string _title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        private string _description;
        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// PDFUrl is kept as a plain string, and nothing here checks its format.
        /// </summary>
        private string _PDFUrl;
        public string PDFUrl
        {
            get { return _PDFUrl; }
            set { _PDFUrl = value; }
        }
        /// <summary>
        /// UpdatePerson is a long, not a string, and defaults to 0 when unset.
        /// </summary>
        private long _updatePerson;
        /// <summary>
        ///设置更新人
        /// </summary>
        public long UpdatePerson
        {
            get { return _updatePerson; }
            set { _updatePerson = value; }
        }

    }
}
