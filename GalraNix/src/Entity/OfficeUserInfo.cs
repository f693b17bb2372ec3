/*
 * Holds one login's credentials, remember-password and auto-login flags, status message, login
 * state and two timestamps, and compares instances only by credentials and flags. Every
 * constructor clears Message and stamps LoginTime with the current time. The constructors differ
 * in what else they set: LastLoginTime ends up equal to LoginTime in the parameterless, two-string
 * and copy paths, and stays at DateTime.MinValue in the other three. All constructors but the one
 * taking a state start logged out.
 */
using CyriTo;
using System;

namespace GalraNix.Entity
{
    public class OfficeUserInfo : IEquatable<OfficeUserInfo>
    {
        /// <summary>
        /// 用户名
        /// </summary>
        private string userName;
        /// <summary>
        /// 密码
        /// </summary>
        private string userPwd;
        /// <summary>
        /// 消息
        /// </summary>
        private string message;
        /// <summary>
        /// 登陆状态
        /// </summary>
        private em_LoginState loginState;
        /// <summary>
        /// 登陆时间 
        /// </summary>
        private DateTime loginTime;

        /// <summary>
        /// 上次登陆时间
        /// </summary>
        private DateTime lastLoginTime;
        /// <summary>
        /// 是否记住密码
        /// </summary>
        private bool isKeepPwd;
        /// <summary>
        /// 是否自动登陆
        /// </summary>
        private bool isAutoLogin;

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

        /// <summary>
        /// 消息
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        /// <summary>
        /// 登陆状态
        /// </summary>
        public em_LoginState LoginState
        {
            get { return loginState; }
            set { loginState = value; }
        }

        /// <summary>
        /// 登陆的时间
        /// </summary>
        public DateTime LoginTime
        {
            get { return loginTime; }
            set { loginTime = value; }
        }
        /// <summary>
        /// 上次登陆时间
        /// </summary>
        public DateTime LastLoginTime
        {
            get { return lastLoginTime; }
            set { lastLoginTime = value; }
        }
        /// <summary>
        /// 是否记住密码
        /// </summary>
        public bool IsKeepPwd
        {
            get { return isKeepPwd; }
            set { isKeepPwd = value; }
        }

        /// <summary>
        /// 是否自动登陆
        /// </summary>
        public bool IsAutoLogin
        {
            get { return isAutoLogin; }
            set { isAutoLogin = value; }
        }

        /// <summary>
        /// 初试化 用户信息 新建对象
        /// </summary>
        public OfficeUserInfo()
        {
            UserName = String.Empty;
            UserPwd = string.Empty;
            Message = "";
            IsKeepPwd = false;
            IsAutoLogin = false;
            LoginState = em_LoginState.LogingOut;
            LoginTime = DateTime.Now;
            // Both timestamps start out identical, so a fresh object shows no earlier login.
            LastLoginTime = LoginTime;
        }
        /// <summary>
        /// 初试化 用户信息 新建对象
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        public OfficeUserInfo(string userName, string password)
        {
            UserName = userName;
            UserPwd = password;
            Message = "";
            IsKeepPwd = false;
            IsAutoLogin = false;
            LoginState = em_LoginState.LogingOut;
            LoginTime = DateTime.Now;
            // On a newly built object the field still holds default(DateTime), which equals
            // DateTime.MinValue, so this test is true here and LastLoginTime becomes LoginTime.
            if (LastLoginTime == DateTime.MinValue)
            {
                LastLoginTime = LoginTime;
            }

        }
        /// <summary>
        /// 初试化 用户信息 新建对象
        /// </summary>
        /// <param name="userInfo">用户信息实例</param>
        public OfficeUserInfo(OfficeUserInfo userInfo)
        {
            // A null source falls back to the same values as the parameterless constructor.
            if (userInfo != null)
            {
                UserName = userInfo.UserName;
                UserPwd = userInfo.UserPwd;
                // Only the name, the password and both flags come from the source; the copy gets
                // an empty message, the logged-out state and a new LoginTime, and the source's
                // LastLoginTime is not carried over.
                Message = "";
                IsKeepPwd = userInfo.IsKeepPwd;
                IsAutoLogin = userInfo.IsAutoLogin;
                LoginState = em_LoginState.LogingOut;
                LoginTime = DateTime.Now;
                if (LastLoginTime == DateTime.MinValue)
                {
                    LastLoginTime = LoginTime;
                }
            }
            else
            {
                UserName = String.Empty;
                UserPwd = string.Empty;
                Message = "";
                IsKeepPwd = false;
                IsAutoLogin = false;
                LoginState = em_LoginState.LogingOut;
                LoginTime = DateTime.Now;
                LastLoginTime = LoginTime;
            }
        }
        /// <summary>
        /// 初试化 用户信息 新建对象
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="isKeepPwd">是否保存密码</param>
        public OfficeUserInfo(string userName, string password, bool isKeepPwd)
        {
            UserName = userName;
            UserPwd = password;
            Message = "";
            IsKeepPwd = isKeepPwd;
            IsAutoLogin = false;
            LoginState = em_LoginState.LogingOut;
            // LastLoginTime is not assigned here, so it stays at DateTime.MinValue.
            LoginTime = DateTime.Now;
        }

        /// <summary>
        /// 初试化 用户信息 新建对象
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="passWord">密码</param>
        /// <param name="state">登陆状态</param>
        public OfficeUserInfo(string userName, string passWord, em_LoginState state)
        {
            UserName = userName;
            UserPwd = passWord;
            Message = "";
            IsKeepPwd = false;
            IsAutoLogin = false;
            // This is the only constructor whose login state comes from the caller.
            LoginState = state;
            LoginTime = DateTime.Now;
        }

        /// <summary>
        /// 初试化 用户信息 新建对象
        /// </summary>
        public OfficeUserInfo(UserInfoModel model)
        {
            // The model must not be null, because its members are read directly. PassWord maps to
            // UserPwd and RememberPassword maps to IsKeepPwd, while IsAutoLogin is always false.
            UserName = model.UserName;
            UserPwd = model.PassWord;
            Message = "";
            IsKeepPwd = model.RememberPassword;
            IsAutoLogin = false;
            LoginState = em_LoginState.LogingOut;
            LoginTime = DateTime.Now;
        }

        /// <summary>
        /// 用户信息是否相等
        /// </summary>
        /// <param name="other">要对比的对象</param>
        public bool Equals(OfficeUserInfo other)
        {
            // Message, LoginState and both times are ignored, so objects built at different
            // moments can still be equal. For example, new OfficeUserInfo("a","p") equals new
            // OfficeUserInfo("a","p",false), because both flags are false in each. The argument
            // must be non-null, since its members are read directly.
            return  this.UserName == other.UserName
                && this.UserPwd == other.UserPwd 
                && this.IsKeepPwd == other.IsKeepPwd 
                && this.IsAutoLogin == other.IsAutoLogin;
        }
    }
}
