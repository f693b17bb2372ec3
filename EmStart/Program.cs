using System;
using System.IO;
using System.Windows.Forms;
using CyriTo;
using CyriTo.Login;
using DraviNix;
using LanraVel;
using TorroVan.Service;

namespace EmStart
{
    /// <summary>
    /// 主程序：日志、目录、服务登记，数据进程服务(同一进程)和消息窗口，登录，主窗体
    /// </summary>
    public static class Program
    {
        /// <summary>首页(行情模块在模块表中时打开)</summary>
        public const string HomeUrl = "EM://quoteloader?view=quotemainview&container=qm_defaultview";

        private static string loginPassword = string.Empty;

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // 安装时EmStart在<程序根目录>\bin下(插件以<根>\bin\EmStart.exe -h启动)，根目录为bin的上级，与插件共用<根>\data、<根>\config
            DirectoryInfo exeDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            Start(exeDir.Name.Equals("bin", StringComparison.OrdinalIgnoreCase) ? exeDir.Parent.FullName : exeDir.FullName);
            // Excel插件启动("-h <Excel窗口句柄>")：数据进程服务窗口以AppHost.OfficeTargetClient为名，插件经它收发消息
            if (Array.IndexOf(args, "-h") >= 0)
            {
                User32StandIn.WindowMessages.Enable();
                SeverCallBack.GetInstance().ServerCallBackFrm.HostName = AppHost.OfficeTargetClient;
                IntPtr handle = SeverCallBack.GetInstance().ServerCallBackFrm.Handle;
            }
            // 主窗体先建好(登记为IApp)：登录框的网络设置(NSPForm、代理设置)要用IApp的目录
            ControlBaseForm mainForm = new ControlBaseForm();
            using (LoginForm loginForm = new LoginForm(Login))
            {
                if (loginForm.ShowDialog() != DialogResult.OK)
                {
                    AppHost.IsExit = true;
                    return;
                }
            }
            Application.Run(OpenMainForm(mainForm));
            AppHost.IsExit = true;
        }

        /// <summary>
        /// 日志和目录(appDir为程序根目录：config\ data\mdata\ data\sdata\ temp\ user\)，登记服务，启动消息窗口；须在界面线程调用
        /// </summary>
        public static void Start(string appDir)
        {
            AppDomain.CurrentDomain.SetData("appdir", appDir);
            LogWriter.Configure(Path.Combine(appDir, "config", "Log", "log4start.xml"));
            foreach (string dir in new string[] { "data/mdata", "data/sdata", "temp", "user", "log" })
            {
                Directory.CreateDirectory(Path.Combine(appDir, dir));
            }
            ServiceHelper.Register<IPathHelper>(new PathHelper());
            SeverCallBack.GetInstance().Start();
            ClientCallBack.GetInstance().BeginSever();
            ServiceHelper.Register<IBlockService>(new BlockService());
            LogWriter.Write("EmStart", "启动:" + appDir, LogScope.Info);
        }

        /// <summary>
        /// 经数据进程登录(SETPROXY、LOGIN)：成功时填好Authentication并返回null，否则返回提示
        /// </summary>
        public static string Login(string userName, string password)
        {
            ProcessMessage proxy = new ProcessMessage();
            proxy.RequestType = "SETPROXY";
            proxy.RequestString = ProxyRequest();
            ClientCallBack.GetInstance().SendSync(proxy, ClientCallBack.GetInstance().LoginService.Timeout);
            string reply = ClientCallBack.GetInstance().LoginService.Login(userName, password);
            if (reply == null)
            {
                return "登录超时：数据进程没有应答";
            }
            // 用户名|用户ID|状态|消息|菜单
            string[] parts = reply.Split(new char[] { '|' }, 5);
            if (parts.Length < 5 || parts[2] != "100")
            {
                LogWriter.Write("EmStart", "登录被拒绝:" + userName + " " + (parts.Length > 2 ? parts[2] : reply), LogScope.Info);
                return parts.Length > 3 && parts[3].Length > 0 ? parts[3] : "登录失败";
            }
            loginPassword = password;
            return null;
        }

        /// <summary>
        /// SETPROXY "代理用户名,密码,代理类型,代理地址,代理端口,域,电信|网通"：按网络设置 temp\ServerTest.txt
        /// (NSPForm写主站序号和网络服务商，代理设置写代理)；没有时不设代理，电信线路
        /// </summary>
        public static string ProxyRequest()
        {
            NetModel net = new NetModel();
            string file = Path.Combine(ServiceHelper._pathHelper.TempDir, "ServerTest.txt");
            if (File.Exists(file))
            {
                net.ToClass(File.ReadAllText(file));
            }
            string netType = net.ServiceName == EmSocketClient.EmNetType.Netcom.ToString() ? "网通" : "电信";
            return string.Join(",", new string[] { net.UserName, net.UserPassWord, net.ProxyType.ToString(), net.ProxyIP, net.ProxyPort, net.ProxyDomain, netType });
        }

        /// <summary>
        /// 登录之后：LOGINED(全局数据)、GETMODULES(权限菜单)、LOGINCOMPLETED，建主窗体和它的菜单
        /// </summary>
        public static ControlBaseForm OpenMainForm()
        {
            // 主窗体登记为IApp并设为MainFormFactory.MainForm(见其构造)
            return OpenMainForm(new ControlBaseForm());
        }

        public static ControlBaseForm OpenMainForm(ControlBaseForm form)
        {
            ClientCallBack client = ClientCallBack.GetInstance();
            ProcessMessage logined = new ProcessMessage();
            logined.RequestType = "LOGINED";
            client.Send(logined);
            ProcessMessage modules = new ProcessMessage();
            modules.RequestType = "GETMODULES";
            modules.RequestString = Authentication.UserName + "," + loginPassword;
            ProcessMessage reply = client.SendSync(modules, client.LoginService.Timeout);
            if (reply != null && reply.RequestString.TrimStart().StartsWith("<"))
            {
                Authentication.ModuleXml = reply.RequestString;
            }
            ProcessMessage completed = new ProcessMessage();
            completed.RequestType = "LOGINCOMPLETED";
            client.Send(completed);

            ModuleTable table = new ModuleTable(Path.Combine(form.ConfigDir, "ModuleTable.xml"));
            ShellMenu.Build(form, Authentication.ModuleXml, table);
            KeyboardWizard.Attach(form);
            Reconnecting.Attach(form);
            if (table.Has("quoteloader"))
            {
                form.Shown += delegate { form.OpenPage("行情首页", HomeUrl, true); };
            }
            return form;
        }
    }
}
