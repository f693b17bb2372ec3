using System;

namespace LanraVel
{
    /// <summary>
    /// 用户认证请求 (login and user-data calls through DataQuery.QueryUserAuth). Type names the
    /// operation the server performs, e.g. "Authentication" or "GetUserModule".
    /// </summary>
    [Serializable]
    public class AuthEntity
    {
        public AuthEntity(string userName, string password, string sysId, string type)
        {
            _userName = userName;
            _password = password;
            _sysId = sysId;
            _type = type;
        }

        private string _userName;
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        private string _sysId;
        /// <summary>
        /// 产品/系统编号
        /// </summary>
        public string SysId
        {
            get { return _sysId; }
            set { _sysId = value; }
        }

        private string _type;
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        private string _userID;
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        private string _ip;
        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        private string _versionID;
        public string VersionID
        {
            get { return _versionID; }
            set { _versionID = value; }
        }

        private string _sID;
        /// <summary>
        /// 机器码
        /// </summary>
        public string SID
        {
            get { return _sID; }
            set { _sID = value; }
        }
    }
}
