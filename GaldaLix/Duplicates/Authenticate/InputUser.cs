/*
 * Carries the details of one login attempt: the user's IP, login time, ID, name, password and the
 * two remember-password and auto-login choices. Each property stores and returns its value
 * unchanged, with no checks or conversion. Any value never set keeps its type default: null for
 * strings, zero for the ID, false for both flags and DateTime.MinValue for the time.
 */
using System;

namespace GaldaLix.Authenticate
{
    /// <summary>
    /// 输入用户实体类
    /// </summary>
    public class InputUser
    {
        #region 私有属性
        private string lastLoginIP;
        /// <summary>
        /// Left at DateTime.MinValue until set, so a reader cannot tell "never logged in" from an
        /// unset value.
        /// </summary>
        private DateTime lastLoginTime;
        private long userid;
        private string username;
        private string password;
        private bool isKeepPwd;
        private bool isAutoLogin;
        #endregion

        #region 公共属性
        /// <summary>
        /// 用户登录IP
        /// </summary>
        public string LastLoginIP
        {
            get { return lastLoginIP; }
            set { lastLoginIP = value; }
        }

        /// <summary>
        /// 用户登录时间
        /// </summary>
        public DateTime LastLoginTime
        {
            get { return lastLoginTime; }
            set { lastLoginTime = value; }
        }

        /// <summary>
        /// 用户根据ID
        /// </summary>
        public long Userid
        {
            get { return userid; }
            set { userid = value; }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        /// <summary>
        /// 登录密码
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// 保存密码
        /// </summary>
        public bool IsKeepPwd
        {
            get { return isKeepPwd; }
            set { isKeepPwd = value; }
        }

        /// <summary>
        /// 自动登录
        /// </summary>
        public bool IsAutoLogin
        {
            get { return isAutoLogin; }
            set { isAutoLogin = value; }
        }
        #endregion
    }
}
