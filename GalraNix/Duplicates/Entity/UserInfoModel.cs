/*
 * Serializable login record of user name, password, remember-password flag and last login time,
 * which is either filled from an OfficeUserInfo or set property by property.
 */
using System;

namespace GalraNix.Entity
{
    /// <summary>
    /// 用户信息类
    /// </summary>
    [Serializable]
    public class UserInfoModel
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public UserInfoModel()
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="userInfo">用户信息对象</param>
        public UserInfoModel(OfficeUserInfo userInfo)
        {
            // Copies four values with renamed sources: UserPwd becomes PassWord and IsKeepPwd
            // becomes RememberPassword; a null userInfo throws NullReferenceException here.
            this.UserName = userInfo.UserName;
            this.PassWord = userInfo.UserPwd;
            this.RememberPassword = userInfo.IsKeepPwd;
            this.LastLoginTime = userInfo.LastLoginTime;
        }

        #region 属性
        private String _UserName;
        /// <summary>
        /// 用户名
        /// </summary>
        public String UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        private String _PassWord;
        /// <summary>
        /// 密码
        /// </summary>
        public String PassWord
        {
            get { return _PassWord; }
            set { _PassWord = value; }
        }

        private Boolean _RememberPassword;
        /// <summary>
        /// 是否保存密码
        /// </summary>
        public Boolean RememberPassword
        {
            get { return _RememberPassword; }
            set { _RememberPassword = value; }
        }

        /// <summary>
        /// Stays DateTime.MinValue when the parameterless constructor is used and nothing assigns
        /// it.
        /// </summary>
        private DateTime lastLoginTime;

        public DateTime LastLoginTime
        {
            get { return lastLoginTime; }
            set { lastLoginTime = value; }
        }

        #endregion
    }
}
