/*
 * Runs the server side of login for a separate client process: it listens for messages on the
 * shared callback channel, authenticates through one long-lived data query object, and answers
 * over the same channel. A LOGIN message calls Login, which produces a result code, a user message
 * and the permission menu, extracts the user ID and copies it into several static services. The
 * menu is then cached to a temp file, so once isLogin is true, later Login calls read that file
 * instead of querying again. GETMODULES and ISLOGINED depend on the userID and entity that a
 * successful login left behind, and SETPROXY reconfigures the data connection. While the channel
 * reports that repair is required, LOGIN, SETPROXY and GETMODULES launch a repair tool and send no
 * reply.
 */
using System;
using System.Text;
using LanraVel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Management;
using System.Diagnostics;

namespace DraviNix
{
    public class ServerLoginService
    {
        /// <summary>
        /// Product identifier placed in every AuthEntity this class builds, for login, user ID
        /// lookup and module requests.
        /// </summary>
        public const string PRODUCTID = "YOUR_PRODUCT_ID";
        /// <summary>
        /// Once true, after a successful or offline Login, Login skips the remote query and reads
        /// the cached menu file instead; nothing in this class sets it back to false.
        /// </summary>
        private bool isLogin;//判断是不是已经登陆过
        /// <summary>
        /// Set only when a LOGINCOMPLETED message arrives; no reply is sent for that message.
        /// </summary>
        private bool loginCompleted;
        private DorsaTec.DataQuery dataQuery;//只连接一次特意提出来作为成员变量
        /// <summary>
        /// Built on the first Login and kept afterwards; its UserID is filled in after success, and
        /// its credentials are echoed back for ISLOGINED.
        /// </summary>
        private AuthEntity entity;//只连接一次特意提出来作为成员变量
        /// <summary>
        /// Log directory, set in the constructor to the parent of the host directory plus a log
        /// folder.
        /// </summary>
        private string dataDir;

        public bool LoginCompleted
        {
            get { return loginCompleted; }
        }
        /// <summary>
        /// 登陆状态
        /// 方便外界判断是否已经登陆
        /// </summary>
        public bool IsLogin
        {
            get { return isLogin; }
        }
        /// <summary>
        /// EmStart登陆后EmHost保存用户ID。
        /// </summary>
        public string UserID
        {
            get { return userID; }
        }
        /// <summary>
        /// 为了先初始化DorsaTec.DataQuery实例ServerBlock_PSR
        /// </summary>
        public DorsaTec.DataQuery DataQuery
        {
            get
            {
                return this.dataQuery;
            }
            // Replacing the instance affects every later Login and GetModules call, since both
            // query through this field.
            set
            {
                this.dataQuery = value;
            }
        }
        public AuthEntity Entity
        {
            get
            {
                return this.entity;
            }
            set
            {
                this.entity = value;
            }
        }
        /// <summary>
        /// 获取物理硬盘0的序列号
        /// </summary>
        /// <returns></returns>
        public string returnDISKID()
        {
            // Scans WMI Win32_DiskDrive for the IDE disk with Index 0 and returns its Model
            // property; the result is an empty string when no such disk exists or WMI throws.
            string diskNumber = "";
            ManagementClass mc = null;
            ManagementObjectCollection moc = null;
            try
            {
                mc = new ManagementClass("Win32_DiskDrive");
                moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    // Both values are compared as strings, so disks on another interface or index
                    // are skipped; a null property value throws and falls into the empty catch,
                    // leaving the result empty.
                    if (mo.Properties["InterfaceType"].Value.ToString() == "IDE" && mo.Properties["Index"].Value.ToString() == "0")//只读取物理硬盘号为0的信息
                    {
                        diskNumber = (string)mo.Properties["Model"].Value;
                        break;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Disposing the class and the collection releases the WMI objects whether or not
                // the search succeeded.
                if (mc != null)
                    mc.Dispose();
                if (moc != null)
                    moc.Dispose();
            }
            return diskNumber;
        }


        private string userID = "";//保存用户ID

        /// <summary>
        /// 获得机器码
        /// </summary>
        private string jqm = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ServerLoginService()
        {
            try
            {
                // A failure here is swallowed and leaves dataQuery null, so later queries throw:
                // Login then reports code 99 and GetModules returns an empty string.
                dataQuery = new DorsaTec.DataQuery();//保证服务端只连接数据库进行验证一次

            }
            catch (Exception)
            {
                
            }
            // Subscribing to the singleton callback routes every incoming process message to
            // LoginMessageReceived.
            SeverCallBack.GetInstance().MessageReceived += new SeverCallBack.MessageReceivedHandler(LoginMessageReceived);//登陆事件
            //初始化日志目录
            DirectoryInfo dir = PublicPath.Instance.HostDir;
            // Example: a host directory of C:\App\host gives C:\App\log\.
            dataDir = dir.Parent.FullName + "\\log\\";//运行日志保存目录根据安装目录配置
        }
        ~ServerLoginService()
        {
            // A newly created delegate still removes the subscription, because delegate equality
            // compares target and method.
            SeverCallBack.GetInstance().MessageReceived -= new SeverCallBack.MessageReceivedHandler(LoginMessageReceived); 
        }

        /// <summary>
        /// 连接数据库获取权限菜单
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="passWord"></param>
        /// <returns></returns>
        public object GetModules(string userID,string passWord)
        {
            // Offline mode returns the text of config\UserModules.xml from the run directory
            // without contacting the server.
            if (PublicPath.OffLine)
            {
                return File.ReadAllText(PublicPath.Instance.RunDir + "\\config\\UserModules.xml");
            }
            // this.userID is the ID stored by the last successful Login; the request type asks for
            // that user's module list.
            AuthEntity entity = new AuthEntity(this.userID,passWord, PRODUCTID, "GetUserModule");

            object moduleData = null;
            try
            {
                //连接数据库获取权限菜单
                moduleData = dataQuery.QueryUserAuth(entity);
                // An empty reply is only logged and still returned; the GETMODULES handler then
                // turns it into false.
                if (moduleData == null || moduleData.ToString().Trim() == "")
                {
                    LogWriter.Write("数据进程", string.Format("userModule为空"), LogScope.Info);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("userModule获取异常\r\n{0}", ex.ToString()), LogScope.Info);
                // On a query failure, callers get an empty string rather than null.
                moduleData = string.Empty;
            }

            return moduleData;
        }
        /// <summary>
        /// 服务端只连接一次数据库利用dataQuery，进行登陆处理
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="passWord"></param>
        /// <param name="result"></param>
        /// <param name="message"></param>
        /// <param name="userAuth"></param>
        public void Login(string userName, string passWord, out string result, out string message, out string userAuth)
        {
            // All outputs start empty, so every early return leaves defined values.
            result = "";
            message = "";
            userAuth = "";

            // Offline mode accepts any credentials: the result is 100 and isLogin becomes true,
            // with an empty message and menu.
            if (PublicPath.OffLine)
            {
                result = "100";
                isLogin = true;
                return;
            }
            // The entity is rebuilt only for the first login; later calls reuse it along with its
            // stored credentials.
            if (!isLogin)//如果用户没有登陆
            {
                entity = new AuthEntity(userName, passWord, PRODUCTID, "AuthenticationAndUserModuleV2");
                entity.Ip = "203.0.113.66";
                // The launcher's file version goes with the request, or an empty string if it
                // cannot be read.
                entity.VersionID = GetDisplayVersion();
            }
            //连接数据权限
            try
            {
                // The first login queries the server; after that, the menu cached by
                // LoginMessageReceived is read back, so a missing cache file also ends in code 99.
                if (!isLogin)
                {
                    result = (dataQuery.QueryUserAuth(entity)).ToString();
                    
                    LogWriter.Write("数据进程", string.Format("dataQuery.QueryUserAuth获取的数据\r\n{0}", result), LogScope.Debug);
                }
                else
                {
                    result = File.ReadAllText(Path.Combine(PublicPath.Instance.TempDir, "LayoutMenuCache.xml"), System.Text.Encoding.UTF8);
                }
            }
            catch (Exception)
            {
                // Any exception, from either the query or the file read, becomes code 99, which
                // the switch maps to the network error message.
                result = "99";
            }
            #region 判断
            // Known numeric codes set a user message and return, with result still holding the
            // code; any other value is treated as the successful reply, which is the permission
            // menu.
            switch (result)
            {
                case "0":
                    message = "尊敬的用户\r\n您的用户名密码错误，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    return;
                case "10":
                    message = "尊敬的用户\r\n您已超过最大用户数，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    return;
                case "20":
                    message = "尊敬的用户\r\n您所在网络IP非法，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    return;
                case "30":
                    message = "尊敬的用户\r\n您的帐号已经过期，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    return;
                case "40":
                    message = "尊敬的用户\r\n您的用户名密码错误，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    return;
                case "50":
                    message = "尊敬的用户\r\n您的绑定信息有错误，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    return;
                case "70":
                    message = "尊敬的用户\r\n您的绑定信息有错误，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    return;
                case "99":
                    message = "尊敬的用户\r\n您的网络链接异常，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                    return;
                default:
                    break;
            }
            #endregion 判断
            if (result != "0")//如果登录成功
            {
                // The whole reply becomes the menu returned in userAuth.
                userAuth = result;
                // An empty reply means the combined call gave no menu. In that case the menu is
                // downloaded over HTTP, and a separate Authentication request returns the user ID
                // on its own.
                if (userAuth == null || userAuth.Length == 0)
                {
                    string FullUrl = "http://203.0.113.102/GloabData/choicemeun.xml";
                    userAuth = DownloadALLPageData.DownloadHttpString(FullUrl);
                    //先获取用户ID
                    AuthEntity entity2 = new AuthEntity(userName, passWord, PRODUCTID, "Authentication");
                    entity2.Ip = "203.0.113.66";
                    entity2.VersionID = GetDisplayVersion();
                    try
                    {
                        userID = dataQuery.QueryUserAuth(entity2).ToString();
                    }
                    catch (Exception ex)
                    {
                        LogWriter.Write("数据进程", string.Format("获取用户ID异常\r\n{0}", ex.ToString()), LogScope.Info);
                        // A failure while fetching the ID overrides the login with code 99 and the
                        // network message, and isLogin stays false.
                        result = "99";
                        message = "尊敬的用户\r\n您的网络链接异常，导致无法正常登录\r\n如有疑问，请联系客服：400-000-0000";
                        return;
                    }
                }
                else
                {
                    // Example: if the reply starts with <UNIQUEID>123</UNIQUEID>, the start tag is
                    // at 0 and is 10 characters long, the end tag is at 13, and Substring(10, 3)
                    // yields 123.
                    int UNIQUEID_Cell = result.IndexOf("<UNIQUEID>");
                    int UNIQUEID_End = result.IndexOf("</UNIQUEID>");
                    // If the start tag is missing or the end tag does not follow it, Login returns
                    // with the menu in userAuth, result unchanged and isLogin still false.
                    if (UNIQUEID_Cell < 0 || UNIQUEID_End < UNIQUEID_Cell + 10)
                        return;
                    userID = result.Substring(UNIQUEID_Cell + 10, UNIQUEID_End - UNIQUEID_Cell - 10);
                }
                entity.UserID = this.userID;//保存用户ID

                // These static IDs let the other services fetch per-user data; they are set on
                // every successful Login, including repeats served from the cache.
                ServerBlockService.UserId = userID;//设置服务的系统ID，以便板块数据取数
                UserDataService.UserID = userID;//设置用户数据服务的用户ID
                ServerSecuAsstService.UserId = userID;//设置个股专家的ID
                ServerUserDataSync.UserId = userID;//设置用户数据同步的用户ID

                // Replacing the menu in result with 100 means the menu reaches callers only
                // through userAuth.
                result = "100";//之前登陆web返回的是100，此处应该返回100才能通过登陆。
                isLogin = true;//表示已经登陆完毕
            }
        }

        public static string GetDisplayVersion()
        {
            // Reads the file version of the launcher executable in the run directory; any
            // exception yields an empty string.
            string version = "";
            try
            {
                FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(PublicPath.Instance.RunDir + "\\" + PublicPath.Instance.EmStartName);
                if (fileInfo != null)
                    return fileInfo.FileVersion;
            }
            catch(Exception)
            {
            }
            return version;
        }

        /// <summary>
        /// 按保存的网络设置(temp\ServerTest.txt)设置数据连接的代理；没有保存的设置时不用代理
        /// </summary>
        public void SetDefaultProxy()
        {
            // Starts from a default NetModel, so when the settings file is absent or unreadable,
            // the connection is configured from that object's defaults.
            CyriTo.NetModel proxy = new CyriTo.NetModel();
            try
            {
                if (File.Exists(PublicPath.Instance.ProxyAddress))
                {
                    proxy.ToClass(File.ReadAllText(PublicPath.Instance.ProxyAddress));
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("读取网络设置发生错误:{0}", ex.Message), LogScope.Info);
            }
            int proxyPort;
            // A missing or non-numeric port parses to 0.
            Int32.TryParse(proxy.ProxyPort, out proxyPort);
            DorsaTec.DataQuery.SetProxyConnection(proxy.ProxyType, proxy.ProxyIP, proxyPort, proxy.UserName, proxy.UserPassWord, proxy.ProxyDomain);
        }

        public void StartRepair()
        {
            // Launches the repair tool from the bin folder without a shell or window and does not
            // wait for it; disposing the Process object only releases its handle and leaves the
            // tool running.
            Process process = new Process();
            process.StartInfo.FileName = PublicPath.Instance.RunDir + "\\bin\\EmTools.exe";
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardInput = false;
            process.StartInfo.RedirectStandardOutput = false;
            process.StartInfo.RedirectStandardError = false;
            process.StartInfo.CreateNoWindow = true;
            process.Start();
            process.Dispose();
            process = null;
        }

        /// <summary>
        /// 登陆消息接收到时响应
        /// </summary>
        /// <param name="db"></param>
        private void LoginMessageReceived(ProcessMessage db)
        {//EmStart发送过来的登陆
            // Request types are compared case-insensitively through ToUpper; any other type is
            // ignored without a reply.
            if (db.RequestType.ToUpper() == "LOGIN")//如果是登陆消息
            {
                // While repair is required, the login request is dropped: the repair tool starts
                // and the client gets no reply.
                if (SeverCallBack.GetInstance().MustRepair)
                {
                    LogWriter.Write("数据进程", string.Format("因需要修复,EmHost屏蔽LOGIN消息"), LogScope.Debug);
                    StartRepair();
                    return;
                }
        
                LogWriter.Write("数据进程", string.Format("收到EmStart登录消息"), LogScope.Info);
                ProcessMessage result = db.Response();
                // RequestString must hold at least two comma-separated fields, user name then
                // password.
                string[] login = db.RequestString.Split(',');//分隔用户名与密码
                string userName = login[0];
                string passWord = login[1];
                string s = string.Empty;
                string msg = string.Empty;
                string modeule = string.Empty;
                LogWriter.Write("数据进程", string.Format("尝试使用通道进程登录"), LogScope.Info);
                
                //存储EmStart发送的验证信息，是服务器向数据服务器发送验证请求的依据。
                Login(userName, passWord, out s, out msg, out modeule);
                // Reply format is user|userID|result code|message|menu, for example
                // user|123|100||menu on success.
                result.RequestString = userName + "|" + userID + "|" + s + "|" + msg + "|" + modeule;
                SeverCallBack.GetInstance().Send(result);
                //缓存布局菜单
                File.WriteAllText(Path.Combine(PublicPath.Instance.TempDir, "LayoutMenuCache.xml"), modeule, System.Text.Encoding.UTF8);
                LogWriter.Write("数据进程", string.Format("完成登录，并向客户端发送登录状态消息"), LogScope.Info);
            }
            else if (db.RequestType.ToUpper() == "SETPROXY")
            {
                if (SeverCallBack.GetInstance().MustRepair)
                {
                    StartRepair();
                    return;
                }

                LogWriter.Write("数据进程", string.Format("收到EmStart设置代理消息"), LogScope.Info);

                ProcessMessage result = db.Response();
                try
                {
                    // Seven comma-separated fields are expected, with a ServerVistorType name
                    // third and the numeric port fifth; a short list or an unknown type name lands
                    // in the outer catch, which replies false.
                    string[] login = db.RequestString.Split(',');
                    string proxyIP = login[0];
                    string port = login[1];
                    Int32 proxyPort = 0;
                    LanraVel.ServerVistorType sType = (LanraVel.ServerVistorType)Enum.Parse(typeof(LanraVel.ServerVistorType), login[2]);
                    string s1 = login[3];
                    Int32.TryParse(login[4],out proxyPort);
                    string S2 = login[5];
                    string netType = login[6];

                    try
                    {
                        // Only the two recognised network type names change NetType; any other
                        // value leaves it as it was.
                        if (netType.Trim() == "电信")
                            DorsaTec.DataQuery.NetType = EmSocketClient.EmNetType.Telecom;
                        else if (netType.Trim() == "网通")
                            DorsaTec.DataQuery.NetType = EmSocketClient.EmNetType.Netcom;

                        // Arguments go in the callee's order, not the message's: the field at
                        // index 4 becomes the numeric port, while the field at index 1 is passed
                        // as a string.
                        DorsaTec.DataQuery.InitNetCondition(
                            sType,
                                s1, proxyPort, proxyIP, port, S2
                            );
                        result.RequestString = "true";
                    }
                    catch (Exception ex)
                    {
                        LogWriter.Write("数据进程", string.Format("设置代理发生错误:{0}", ex.Message), LogScope.Info);
                        result.RequestString = "false";
                    }
                    SeverCallBack.GetInstance().Send(result);
                }
                catch
                {
                    result.RequestString = "false";
                    SeverCallBack.GetInstance().Send(result);
                }
                LogWriter.Write("数据进程", string.Format("向EmStart返回设置代理消息"), LogScope.Info);
            }
            else if (db.RequestType.ToUpper() == "GETMODULES")//获取权限菜单
            {
                if (SeverCallBack.GetInstance().MustRepair)
                {
                    StartRepair();
                    return;
                }

                LogWriter.Write("数据进程", string.Format("收到获取权限菜单消息"), LogScope.Info);
                ProcessMessage result = db.Response();

                // Only the password field is used; the user ID comes from the last successful
                // login, so a request before any login sends an empty ID.
                string[] login = db.RequestString.Split(',');
                string passWord = login[1];

                LogWriter.Write("数据进程", string.Format("申请权限菜单用户名:{0}",userID), LogScope.Info);

                LogWriter.Write("数据进程", string.Format("尝试获取权限菜单消息"), LogScope.Info);

                object moduleData = GetModules(userID, passWord);//获取权限菜单
                // An empty reply, or one holding just a null character, is sent back as the string
                // false.
                if (moduleData == null || moduleData.ToString() == "" || moduleData.ToString() == "\0")
                {
                    LogWriter.Write("数据进程", string.Format("权限菜单为空,获取失败！"), LogScope.Info);
                    moduleData = "false";
                }
                string result_str= moduleData.ToString();
                UserModuleReceiveEventArgs userModule = new UserModuleReceiveEventArgs(result_str);
                result.RequestString = result_str;
                SeverCallBack.GetInstance().Send(result);

                moduleData = null;
                result_str = null;
                // References are cleared before a forced full collection so the module data can be
                // reclaimed.
                GC.Collect();
                
                LogWriter.Write("数据进程", string.Format("完成权限菜单获取，向EmStart返回权限菜单消息"), LogScope.Info);
            }
            else if (db.RequestType.ToUpper() == "ISLOGINED")
            {
                ProcessMessage result = db.Response();

                result.RequestType = "ISLOGINED";
                // Replies userID,userName,password when logged in with an entity; otherwise it
                // replies false.ToString(), which is False. An offline-only login leaves Entity
                // null and so also replies False.
                if (isLogin && Entity != null)
                    result.RequestString = string.Format("{0},{1},{2}",
                        Entity.UserID,
                        Entity.UserName, Entity.Password);
                else
                    result.RequestString = false.ToString();

                SeverCallBack.GetInstance().Send(result);
            }
            else if (db.RequestType.ToUpper() == "LOGINCOMPLETED")
            {
                loginCompleted = true;
                LogWriter.Write("数据进程", string.Format("收到LOGINCOMPLETED消息！"), LogScope.Info);
            } 
        }

    }
}
