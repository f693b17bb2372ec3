using System;

namespace LanraVel
{
    /// <summary>
    /// 银行间用户信息对象
    /// </summary>
   [Serializable]
    public class BondUserInfo
    {
        /// <summary>
        /// ID and UserID are easy to swap. Per the comments, ID matches DS_User.UserID, while
        /// UserID holds DS_User.UserName.
        /// </summary>
        private string iD;
        /// <summary>
        /// 对应的Ds_User 的UserID 匹配客户登录的userId
        /// </summary>
        public string ID
        {
            get { return iD; }
            set { iD = value; }
        }
        private string userID;
        /// <summary>
        /// 客户端传回的UserID,值存储DS_User.UserName
        /// </summary>
        public string UserID
        {
            get { return userID; }
            set { userID = value; }
        }
        private string debeMemberID;
        /// <summary>
        /// 银行间属于债券会员的会员代码
        /// </summary>
        public string DebeMemberID
        {
            get { return debeMemberID; }
            set { debeMemberID = value; }
        }
        /// <summary>
        /// Defaults to DateTime.MinValue; this class never compares it with Status.
        /// </summary>
        private DateTime expirationDate;
        /// <summary>
        /// 银行间的到期日期
        /// </summary>
        public DateTime ExpirationDate
        {
            get { return expirationDate; }
            set { expirationDate = value; }
        }


        /// <summary>
        /// Status and IsDebtMember default to false, so a fresh instance is invalid and not a
        /// member.
        /// </summary>
        private bool status;
        /// <summary>
        /// 用户数据的状态
        /// True 表示 有效
        /// False 表示 无效
        /// </summary>
        public bool Status
        {
            get { return status; }
            set { status = value; }
        }

        private bool isDebtMember;
        /// <summary>
        /// 该用户是否为债券会员标志
        /// 用来判断用户是否自己可以创建银行间债券会员
        /// True 表示 是
        /// False 是 否
        /// </summary>
        public bool IsDebtMember
        {
            get { return isDebtMember; }
            set { isDebtMember = value; }
        }


    }
}
