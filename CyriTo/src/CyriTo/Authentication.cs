using System;
using System.IO;
using System.Xml;
using LanraVel;

namespace CyriTo
{
    /// <summary>
    /// 当前登录用户：登录应答 "用户名|用户ID|状态|消息|权限菜单XML" 到达后由Fill填写
    /// </summary>
    public static class Authentication
    {
        public delegate void ConnectStateChangedEventHandle(int result);

        /// <summary>数据连接状态变化：1 断开，2 重连成功</summary>
        public static event ConnectStateChangedEventHandle ConnectStateChanged;

        public static string UserName = string.Empty;
        public static string UserID = string.Empty;
        public static string RoleID = string.Empty;
        /// <summary>债券会员(权限 DebtMember)</summary>
        public static bool IsDebtMember;
        /// <summary>行情导出限300条</summary>
        public static bool LimitExportQuote_300;
        /// <summary>EDB导出限300条</summary>
        public static bool LimitExportEDB_300;
        /// <summary>权限菜单XML(用户模块)</summary>
        public static string ModuleXml = string.Empty;

        /// <summary>用户资料目录 user\&lt;用户ID&gt;\ (以分隔符结尾)</summary>
        public static string UserInfoDir
        {
            get
            {
                string dir = Path.Combine(Path.Combine(AppDirs.AppDir, "user"), string.IsNullOrEmpty(UserID) ? "default" : UserID) + Path.DirectorySeparatorChar;
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }

        /// <summary>给网页的用户信息(json)</summary>
        public static string CustomManagerInfo
        {
            get { return JSONHelper.SerializeObject(new { UserName = UserName, UserID = UserID, RoleID = RoleID }); }
        }

        /// <summary>
        /// 由登录应答填写；状态不是100(登录成功)时返回false，内容不变
        /// </summary>
        public static bool Fill(string loginReply)
        {
            string[] parts = (loginReply ?? string.Empty).Split(new char[] { '|' }, 5);
            if (parts.Length < 5 || parts[2] != "100")
            {
                return false;
            }
            UserName = parts[0];
            UserID = parts[1];
            ModuleXml = parts[4];
            string rights = string.Empty;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(ModuleXml);
                XmlNode role = doc.SelectSingleNode("//ROLEID");
                RoleID = role == null ? string.Empty : role.InnerText;
                XmlNode right = doc.SelectSingleNode("//RIGHTS");
                rights = right == null ? string.Empty : ";" + right.InnerText + ";";
            }
            catch (XmlException)
            {
                RoleID = string.Empty;
            }
            IsDebtMember = rights.Contains(";DebtMember;");
            LimitExportQuote_300 = rights.Contains(";LimitExportQuote_300;");
            LimitExportEDB_300 = rights.Contains(";LimitExportEDB_300;");
            return true;
        }

        public static void OnConnectStateChanged(int result)
        {
            ConnectStateChangedEventHandle handler = ConnectStateChanged;
            if (handler != null)
            {
                handler(result);
            }
        }
    }
}
