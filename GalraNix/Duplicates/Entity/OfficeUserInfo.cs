/*
 * Holds one user's login credentials and session state: name, password, status message, login
 * state, current and previous login times, and the keep-password and auto-login flags. Every
 * constructor empties Message, turns auto-login off and stamps LoginTime with the current local
 * time. All constructors except the one taking a state start in LogingOut. Equality compares only
 * name, password and the two flags.
 */
using System;
using System.Security.Principal;

namespace GalraNix.Entity
{
    public class OfficeUserInfo : IEquatable<OfficeUserInfo>
    {
        #region 字段

        /// <summary>
        /// 用户名
        /// </summary>
        private string userName;

        /// <summary>
        /// 密码
        /// </summary>
        private string userPwd;

        private string message;

        private em_LoginState loginState;
        private DateTime loginTime;

        /// <summary>
        /// Only some constructors fill this. The others leave it at DateTime.MinValue.
        /// </summary>
        private DateTime lastLoginTime;

        /// <summary>
        /// 是否保存密码
        /// </summary>
        private bool isKeepPwd;

        private bool isAutoLogin;
        #endregion

        #region 属性

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string UserPwd
        {
            get { return userPwd; }
            set { userPwd = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public em_LoginState LoginState
        {
            get { return loginState; }
            set { loginState = value; }
        }

        public DateTime LoginTime
        {
            get { return loginTime; }
            set { loginTime = value; }
        }

        public DateTime LastLoginTime
        {
            get { return lastLoginTime; }
            set { lastLoginTime = value; }
        }

        /// <summary>
        /// 是否保存密码
        /// </summary>
        public bool IsKeepPwd
        {
            get { return isKeepPwd; }
            set { isKeepPwd = value; }
        }

        public bool IsAutoLogin
        {
            get { return isAutoLogin; }
            set { isAutoLogin = value; }
        }
        #endregion

        #region 构造函数
        public OfficeUserInfo()
        {
            this.UserName = string.Empty;
            this.UserPwd = string.Empty;
            this.Message = "";
            this.IsKeepPwd = false;
            this.IsAutoLogin = false;
            this.LoginState = em_LoginState.LogingOut;
            this.LoginTime = DateTime.Now;
            // A fresh object reports the same current time for both the current and the previous
            // login.
            this.LastLoginTime = LoginTime;
        }

        public OfficeUserInfo(string userName, string password)
        {
            this.UserName = userName;
            this.UserPwd = password;
            this.Message = "";
            this.IsKeepPwd = false;
            this.IsAutoLogin = false;
            this.LoginState = em_LoginState.LogingOut;
            this.LoginTime = DateTime.Now;
            // Inside a constructor this field still holds its default, DateTime.MinValue, so the
            // test always passes and LastLoginTime becomes LoginTime.
            if (LastLoginTime == DateTime.MinValue) LastLoginTime = LoginTime;
        }

        /// <summary>
        /// 使用指定参数，实例化该类的一个新实例。
        /// </summary>
        /// <param name="userInfo">用户信息对象</param>
        public OfficeUserInfo(OfficeUserInfo userInfo)
        {
            // A null source yields the same defaults as the parameterless constructor instead of
            // throwing.
            if (userInfo != null)
            {
                this.UserName = userInfo.UserName;
                this.UserPwd = userInfo.UserPwd;
                // Message and LoginState are reset and the times restamped, so the copy carries
                // over only the credentials and the two flags.
                this.Message = "";
                this.IsKeepPwd = userInfo.IsKeepPwd;
                this.IsAutoLogin = userInfo.IsAutoLogin;
                this.LoginState = em_LoginState.LogingOut;
                this.LoginTime = DateTime.Now;
                if (LastLoginTime == DateTime.MinValue) LastLoginTime = LoginTime;
            }
            else
            {
                this.UserName = string.Empty;
                this.UserPwd = string.Empty;
                this.Message = "";
                this.IsKeepPwd = false;
                this.IsAutoLogin = false;
                this.LoginState = em_LoginState.LogingOut;
                this.LoginTime = DateTime.Now;
                this.LastLoginTime = LoginTime;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public OfficeUserInfo(String userName, String password, Boolean isKeepPwd)
        {
            this.UserName = userName;
            this.UserPwd = password;
            this.Message = "";
            this.IsKeepPwd = isKeepPwd;
            this.IsAutoLogin = false;
            this.LoginState = em_LoginState.LogingOut;
            // LastLoginTime is not set here, so it stays DateTime.MinValue.
            this.LoginTime = DateTime.Now;
        }

        /// <summary>
        /// This is the only constructor that takes the login state from the caller. LastLoginTime
        /// stays DateTime.MinValue.
        /// </summary>
        public OfficeUserInfo(String userName, String passWord, em_LoginState state)
        {
            this.UserName = userName;
            this.UserPwd = passWord;
            this.Message = "";
            this.IsKeepPwd = false;
            this.IsAutoLogin = false;
            this.LoginState = state;
            this.LoginTime = DateTime.Now;
        }
        /// <summary>
        /// The model must not be null, since its members are read directly. PassWord maps to
        /// UserPwd and RememberPassword maps to IsKeepPwd. LastLoginTime stays DateTime.MinValue.
        /// </summary>
        public OfficeUserInfo(UserInfoModel model)
        {
            this.UserName = model.UserName;
            this.UserPwd = model.PassWord;
            this.Message = "";
            this.IsKeepPwd = model.RememberPassword;
            this.IsAutoLogin = false;
            this.LoginState = em_LoginState.LogingOut;
            this.LoginTime = DateTime.Now;
        }
        #endregion

        #region IEquatable
        /// <summary>
        /// String == compares by value. Message, LoginState and both times are ignored, so two
        /// logins of one account in different states are equal. other must be non-null, because its
        /// members are read without a check.
        /// </summary>
        public bool Equals(OfficeUserInfo other)
        {
            return this.UserName == other.UserName
                && this.UserPwd == other.UserPwd
                && this.IsKeepPwd == other.IsKeepPwd
                && this.IsAutoLogin == other.IsAutoLogin;
        }
        #endregion
    }
}
