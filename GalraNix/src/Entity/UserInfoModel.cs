/*
 * Serializable record of a saved login: user name, password, whether to remember the password, and
 * last login time. The second constructor copies these four values from an OfficeUserInfo, mapping
 * UserPwd to PassWord and IsKeepPwd to RememberPassword.
 */
using System;

namespace GalraNix.Entity
{
    [Serializable]
    public class UserInfoModel
    {
        private string _UserName;

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        private string _PassWord;

        public string PassWord
        {
            get { return _PassWord; }
            set { _PassWord = value; }
        }

        private bool _RememberPassword;

        public bool RememberPassword
        {
            get { return _RememberPassword; }
            set { _RememberPassword = value; }
        }

        /// <summary>
        /// Reads DateTime.MinValue when never set.
        /// </summary>
        private DateTime lastLoginTime;

        public DateTime LastLoginTime
        {
            get { return lastLoginTime; }
            set { lastLoginTime = value; }
        }

        public UserInfoModel()
        {

        }

        public UserInfoModel(OfficeUserInfo userInfo)
        {
            // A null userInfo throws NullReferenceException here.
            UserName = userInfo.UserName;
            PassWord = userInfo.UserPwd;
            RememberPassword = userInfo.IsKeepPwd;
            LastLoginTime = userInfo.LastLoginTime;
        }
    }
}
