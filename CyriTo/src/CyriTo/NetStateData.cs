/*
 * Gathers a local machine and network diagnostic report and renders it as Chinese text. GetLocInfo
 * fills the user name, OS name and disk size synchronously, starts the physical memory query on a
 * thread-pool thread through a delegate's BeginInvoke, and resets socketStatusReportInfo to an
 * empty report. GetAllInfo reads proxy settings from temp\ServerTest.txt under the application
 * directory, builds a connection report chosen by NetStateModeStyle, and fills the CPU and IP
 * values. ToString reads socketStatusReportInfo, so one of those two methods must run first.
 * rAMInfo is written later by the memory callback and may still be empty when the text is built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using DorsaTec;

namespace CyriTo
{
    public class NetStateData
    {
        private string userName;
        /// <summary>
        /// The OS and CPU strings start empty; the other strings stay null until GetLocInfo or
        /// GetAllInfo fills them, and String.Format prints a null as empty text.
        /// </summary>
        private string oSInfo = "";
        private string cPUInfo = "";
        private string iPInfo;
        private string dISCInfo;
        private string rAMInfo;
        /// <summary>
        /// Null until GetLocInfo or GetAllInfo assigns a report, and ToString dereferences it
        /// without a check.
        /// </summary>
        SocketStatusReport socketStatusReportInfo;
        /// <summary>
        /// Set this before calling GetAllInfo; its value selects which connection report is built.
        /// </summary>
        NetStateMode netStateModeStyle;

        public NetStateData()
        { }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string OSInfo
        {
            get { return oSInfo; }
            set { oSInfo = value; }
        }

        public string CPUInfo
        {
            get { return cPUInfo; }
            set { cPUInfo = value; }
        }

        public string IPInfo
        {
            get { return iPInfo; }
            set { iPInfo = value; }
        }

        public string DISCInfo
        {
            get { return dISCInfo; }
            set { dISCInfo = value; }
        }

        public string RAMInfo
        {
            get { return rAMInfo; }
            set { rAMInfo = value; }
        }

        public SocketStatusReport SocketStatusReportInfo
        {
            get { return socketStatusReportInfo; }
            set { socketStatusReportInfo = value; }
        }

        public NetStateMode NetStateModeStyle
        {
            get { return netStateModeStyle; }
            set { netStateModeStyle = value; }
        }
        /// <summary>
        /// Builds the report in fixed sections: user, computer, network type and local address,
        /// proxy, then one block per entry in ServiceStatus.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("--------------------网络测试报告--------------------\r\n");
            sb.Append(String.Format("用户名:{0}\r\n", userName));
            sb.Append("计算机信息：\r\n");
            sb.Append(String.Format("操作系统:{0}\r\n", oSInfo));
            sb.Append(String.Format("CPU信息:{0}\r\n", cPUInfo));
            sb.Append(String.Format("本机IP地址:{0}\r\n", iPInfo));
            sb.Append(String.Format("磁盘容量:{0}\r\n", dISCInfo));
            sb.Append(String.Format("内存信息:{0}\r\n", rAMInfo));
            sb.Append(String.Format("网络类型:{0}\r\n", socketStatusReportInfo.NetType));
            sb.Append(String.Format("本地地址:{0}\r\n", socketStatusReportInfo.LocalHost));
            sb.Append("代理信息：\r\n");
            sb.Append(String.Format("代理类型:{0}\r\n", socketStatusReportInfo.ProxyType));
            sb.Append(String.Format("代理地址:{0}\r\n", socketStatusReportInfo.ProxyIP));
            sb.Append(String.Format("代理端口:{0}\r\n", socketStatusReportInfo.ProxyPort));
            sb.Append(String.Format("代理用户名:{0}\r\n", socketStatusReportInfo.ProxyUserName));
            // The password itself is never written: a non-empty value prints as six asterisks, and
            // a null or empty one prints as nothing.
            sb.Append(String.Format("代理密码:{0}\r\n",
                String.IsNullOrEmpty(socketStatusReportInfo.ProxyPassWord) ? "" : "******"));
            sb.Append(String.Format("代理域:{0}\r\n", socketStatusReportInfo.ProxyDomain));
            sb.Append("服务器信息：\r\n");
            // Each SocketStatusEnt gets its own block framed by dashed lines.
            foreach (SocketStatusEnt item in socketStatusReportInfo.ServiceStatus)
            {
                sb.Append("--------------------------------\r\n");
                sb.Append(String.Format("服务器名称:{0}\r\n", item.ServiceName));
                sb.Append(String.Format("服务器地址:{0}\r\n", item.ServiceIP));
                sb.Append(String.Format("服务器端口:{0}\r\n", item.ServicePort));
                sb.Append(String.Format("服务器状态:{0}\r\n", item.Status));
                sb.Append(String.Format("服务器错误:{0}\r\n", item.ErrorType));
                sb.Append("--------------------------------\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds the network part of the report and returns true whenever it completes; exceptions
        /// from the service lookup or the connection queries propagate instead of producing false.
        /// </summary>
        public bool GetAllInfo()
        {
            IApp app = ServiceHelper.GetService<IApp>();
            // The settings file is <AppDir>\temp\ServerTest.txt; a missing or unreadable file
            // yields default proxy settings rather than an error.
            string appTempPath = Path.Combine(app.AppDir, "temp");
            string testFPath = Path.Combine(appTempPath, "ServerTest.txt");
            NetModel testnet = GetNetModel(testFPath);
            int port;
            // TryParse leaves port at 0 when ProxyPort is empty, null or not a number, so "abc"
            // gives 0.
            int.TryParse(testnet.ProxyPort, out port);
            SocketStatusReport report = new SocketStatusReport();
            // ALL passes the proxy settings to BuildAllConnReport, Part calls
            // BuildCurrentConnReport with no arguments, and any other value keeps the freshly
            // constructed report from above.
            switch (netStateModeStyle)
            {
                case NetStateMode.ALL:
                    report = DataQuery.BuildAllConnReport(testnet.ProxyType, testnet.ProxyIP, port,
                        testnet.UserName, testnet.UserPassWord, testnet.ProxyDomain);
                    break;
                case NetStateMode.Part:
                    report = DataQuery.BuildCurrentConnReport();
                    break;
                default:
                    break;
            }
            // The local IP comes from the report's LocalHost rather than from GetIP, so it shows
            // the address the connection report recorded.
            cPUInfo = GetCPUInfo();
            iPInfo = report.LocalHost;
            // Replaces any report set earlier by GetLocInfo, so a later ToString shows the proxy
            // and server details.
            socketStatusReportInfo = report;
            return true;
        }

        public void GetLocInfo()
        {
            // The memory query runs on a thread-pool thread and this method does not wait for it;
            // the delegate is passed as the async state so the callback can call EndInvoke on it.
            GetPhisicalMemoryHandlr gh = new GetPhisicalMemoryHandlr(GetPhisicalMemory);
            gh.BeginInvoke(new AsyncCallback(GetPhisicalMemoryCompleted), gh);
            userName = GetUserName();
            oSInfo = GetVersionEx();

            // Size of the drive holding the current directory, in whole gigabytes: with root C:\
            // and 256060514304 bytes, 256060514304 / 1073741824 truncates to 238, giving "238G";
            // an unmatched root gives "0G".
            dISCInfo = string.Format("{0}G",
                GetHardDiskSpace(Path.GetPathRoot(Environment.CurrentDirectory)));

            // The proxy fields get empty strings and the server list an empty list, so a report
            // built after only this method prints blank proxy values and no server blocks.
            socketStatusReportInfo = new SocketStatusReport();
            socketStatusReportInfo.NetType = "";
            socketStatusReportInfo.ProxyDomain = "";
            socketStatusReportInfo.ProxyIP = "";
            socketStatusReportInfo.ProxyPassWord = "";
            socketStatusReportInfo.ProxyPort = "";
            socketStatusReportInfo.ProxyType = "";
            socketStatusReportInfo.ProxyUserName = "";
            socketStatusReportInfo.ServiceStatus = new List<SocketStatusEnt>();
        }

        /// <summary>
        /// Checks versions from oldest to newest and returns the first match; anything unmatched,
        /// or any exception while reading the version, gives 未知.
        /// </summary>
        private string GetVersionEx()
        {
            try
            {
                if (IsWindows98)
                {
                    return "Windows98";
                }
                else if (IsWindows98Second)
                {
                    return "Windows98第二版";
                }
                else if (IsWindows2000)
                {
                    return "Windows2000";
                }
                else if (IsWindowsXP)
                {
                    return "WindowsXP";
                }
                else if (IsWindows2003)
                {
                    return "Windows2003";
                }
                else if (IsWindowsVista)
                {
                    return "WindowsVista";
                }
                else if (IsWindows7)
                {
                    return "Windows7";
                }
                else if (IsWindows8)
                {
                    return "Windows8";
                }
                else if (IsUnix)
                {
                    return "Unix";
                }
            }
            catch
            { }
            return "未知";
        }

        /// <summary>
        /// 获取一个值，该值指示当前操作系统是否为32位的Windows 98操作系统。
        /// </summary>
        public static bool IsWindows98
        {
            get
            {
                // Win32Windows is the 9x family; within it only minor version 10 goes on to the
                // revision check.
                if (Environment.OSVersion.Platform != PlatformID.Win32Windows)
                    return false;
                if (Environment.OSVersion.Version.Minor != 10)
                    return false;
                return (Environment.OSVersion.Version.Revision.ToString() != "2222A");
            }
        }

        /// <summary>
        /// 获取一个值，该值指示当前操作系统是否为32位的Windows 98第二版操作系统。
        /// </summary>
        public static bool IsWindows98Second
        {
            get
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32Windows)
                    return false;
                if (Environment.OSVersion.Version.Minor != 10)
                    return false;
                return (Environment.OSVersion.Version.Revision.ToString() == "2222A");
            }
        }

        /// <summary>
        /// 获取一个值，该值指示当前操作系统是否为32位的Windows 2000操作系统。
        /// </summary>
        public static bool IsWindows2000
        {
            get
            {
                // The NT checks map major 5 with minor 0, 1 and 2 to 2000, XP and 2003, and major
                // 6 with minor 0 and 1 to Vista and 7.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    return false;
                if (Environment.OSVersion.Version.Major != 5)
                    return false;

                return (Environment.OSVersion.Version.Minor == 0);
            }
        }

        /// <summary>
        /// 获取一个值，该值指示当前操作系统是否为32位的Windows XP操作系统。
        /// </summary>
        public static bool IsWindowsXP
        {
            get
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    return false;
                if (Environment.OSVersion.Version.Major != 5)
                    return false;
                return (Environment.OSVersion.Version.Minor == 1);
            }
        }

        /// <summary>
        /// 获取一个值，该值指示当前操作系统是否为32位的Windows 2003操作系统。
        /// </summary>
        public static bool IsWindows2003
        {
            get
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    return false;
                if (Environment.OSVersion.Version.Major != 5)
                    return false;
                return (Environment.OSVersion.Version.Minor == 2);
            }
        }

        /// <summary>
        /// 获取一个值，该值指示当前操作系统是否为32位的Windows Vista操作系统。
        /// </summary>
        public static bool IsWindowsVista
        {
            get
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    return false;
                if (Environment.OSVersion.Version.Major != 6)
                    return false;
                return (Environment.OSVersion.Version.Minor == 0);
            }
        }

        /// <summary>
        /// 获取一个值，该值指示当前操作系统是否为32位的Windows 7操作系统
        /// </summary>
        public static bool IsWindows7
        {
            get
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    return false;
                if (Environment.OSVersion.Version.Major != 6)
                    return false;
                return (Environment.OSVersion.Version.Minor == 1);
            }
        }

        /// <summary>
        /// 获取一个值，该值指示当前操作系统是否为Windows 8及以上版本的操作系统
        /// </summary>
        public static bool IsWindows8
        {
            get
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    return false;
                if (Environment.OSVersion.Version.Major != 6)
                    return false;
                // Any 6.x above minor 1, such as 6.2 or 6.3, counts; a major version above 6
                // matches none of the Windows checks, so GetVersionEx reports 未知 for it.
                return (Environment.OSVersion.Version.Minor > 1);
            }
        }

        /// <summary>
        /// 获取一个值，该值指示当前操作系统是否为32位的Unix操作系统。
        /// </summary>
        public static bool IsUnix
        {
            get
            {
                return Environment.OSVersion.Platform == PlatformID.Unix;
            }
        }

        /// <summary>
        /// 获取CPU名称
        /// </summary>
        /// <returns></returns>
        public static string GetCPUInfo()
        {
            // WMI exists only on Windows.
            if (IsUnix)
                return string.Empty;
            // Appends the Name of every Win32_Processor instance with no separator, so a
            // two-socket machine gives both names run together.
            StringBuilder sb = new StringBuilder();
            System.Management.ManagementObjectSearcher info = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            foreach (System.Management.ManagementObject o in info.Get())
            {
                sb.Append(o["Name"].ToString());
            }
            return sb.ToString();
        }

        /// <summary> 
        /// 获取本机内网IP地址 
        /// </summary> 
        /// <returns></returns> 
        private string GetIP()
        {
            StringBuilder sb = new StringBuilder();
            System.Net.IPAddress[] addressList = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName());
            foreach (System.Net.IPAddress item in addressList)
            {
                if (item.AddressFamily.Equals(System.Net.Sockets.AddressFamily.InterNetwork))
                {
                    sb.Append(item.ToString());
                    sb.Append(" ");
                    return sb.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// 获取硬盘总体容量
        /// </summary>
        /// <param name="str_HardDiskName"></param>
        /// <returns></returns>
        public static long GetHardDiskSpace(string str_HardDiskName)
        {
            // Drive names are compared exactly, so the argument must include the trailing
            // separator, e.g. "C:\"; the result is whole gigabytes with the remainder dropped, and
            // it stays 0 when no drive matches.
            long totalSize = new long();
            System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
            foreach (System.IO.DriveInfo drive in drives)
            {
                if (drive.Name == str_HardDiskName)
                {
                    totalSize = drive.TotalSize / (1024 * 1024 * 1024);
                }
            }
            return totalSize;
        }

        /// <summary>
        /// 获取硬盘剩余空间
        /// </summary>
        /// <param name="str_HardDiskName"></param>
        /// <returns></returns>
        public static long GetHardDiskFreeSpace(string str_HardDiskName)
        {
            // Matches drives the same way as GetHardDiskSpace but reads free space, so 5368709119
            // free bytes truncate to 4.
            long freeSpace = new long();
            System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
            foreach (System.IO.DriveInfo drive in drives)
            {
                if (drive.Name == str_HardDiskName)
                {
                    freeSpace = drive.TotalFreeSpace / (1024 * 1024 * 1024);
                }
            }
            return freeSpace;
        }

        /// <summary>
        /// Runs on the worker thread once GetPhisicalMemory finishes. An exception that the query
        /// raised, rethrown by EndInvoke, is dropped and leaves rAMInfo unset.
        /// </summary>
        void GetPhisicalMemoryCompleted(IAsyncResult asyncResult)
        {
            // Without a result handle there is nothing to end, so rAMInfo is left as it was.
            if (asyncResult == null)
                return;
            try
            {
                // EndInvoke returns the whole-gigabyte count from GetPhisicalMemory, so 16 becomes
                // "16G", and 0 on Unix becomes "0G".
                rAMInfo = string.Format("{0}G",
                    (asyncResult.AsyncState as GetPhisicalMemoryHandlr).EndInvoke(asyncResult));
            }
            catch
            { }
        }

        /// <summary>
        /// Matches the signature of GetPhisicalMemory so that method can be started with
        /// BeginInvoke.
        /// </summary>
        private delegate int GetPhisicalMemoryHandlr();

        /// <summary>
        /// Static, so it is shared by all instances and overwritten by each completed memory query.
        /// </summary>
        private static int totalMemory;

        /// <summary>
        /// 获取物理内存
        /// </summary>
        /// <returns></returns>
        private static int GetPhisicalMemory()
        {
            if (IsUnix)
                return 0;
            System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher();
            // Selects only the Capacity property of each memory module; the capacities are in
            // bytes and are summed across modules.
            searcher.Query = new System.Management.SelectQuery("Win32_PhysicalMemory ", "", new string[] { "Capacity" });
            System.Management.ManagementObjectCollection moc = searcher.Get();
            long capacity = 0;
            foreach (System.Management.ManagementObject mo in moc)
            {
                if (mo.Properties["Capacity"].Value != null)
                {
                    try
                    {
                        // A single unparsable capacity makes the whole result 0 and discards the
                        // modules already counted.
                        capacity = capacity + long.Parse(mo.Properties["Capacity"].Value.ToString());
                    }
                    catch
                    {
                        return 0;
                    }

                }
            }
            // Converts bytes to whole gigabytes with truncation: two 8589934592-byte modules sum
            // to 17179869184, which gives 16, while 4294967295 bytes would give 3.
            totalMemory = (int)(capacity / 1024 / 1024 / 1024);
            return (int)(capacity / 1024 / 1024 / 1024);
        }

        /// <summary>
        /// 获取网络测试配置数据
        /// temp\ServerTest.txt
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private NetModel GetNetModel(string path)
        {
            // ToClass fills the model from the file's text; a missing file, or any failure while
            // reading or parsing it, returns a default NetModel.
            if (!File.Exists(path))
                return new NetModel();
            try
            {
                NetModel model = new NetModel();
                model.ToClass(File.ReadAllText(path));
                return model;
            }
            catch { return new NetModel(); }
        }

        private string GetUserName()
        {
            string userNameT = null;
            try
            {
                // Any exception from Authentication is swallowed, and the user name is then
                // reported as null, which prints as empty text.
                userNameT = Authentication.UserName;
            }
            catch { }
            return userNameT;
        }
    }
}
