/*
 * Records one user's stored entry in the law library by user id, info code, state and add date, as
 * [Serializable] plain properties.
 */
using System;

namespace LanraVel
{
    /// <summary>
    /// 法律法规库实体类
    /// </summary>
    [Serializable]
    public class Web_Law_Store
    {
        private string _UserId;
        /// <summary>
        /// 用户Id
        /// </summary>
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        private string _InfoCode;
        /// <summary>
        /// 信息编码
        /// </summary>
        public string InfoCode
        {
            get { return _InfoCode; }
            set { _InfoCode = value; }
        }
        /// <summary>
        /// State is free text, and no set of allowed values is enforced here.
        /// </summary>
        private string _State;
        /// <summary>
        /// 状态
        /// </summary>
        public string State
        {
            get { return _State; }
            set { _State = value; }
        }
        /// <summary>
        /// AddDate defaults to DateTime.MinValue until it is set.
        /// </summary>
        private DateTime _AddDate;
        /// <summary>
        /// 收藏日期
        /// </summary>
        public DateTime AddDate
        {
            get { return _AddDate; }
            set { _AddDate = value; }
        }
    }
}
