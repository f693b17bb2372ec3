/*
 * Probes whether the WebApi server and the other configured servers can be reached, picks a
 * working port from the backup ports, builds a connection-status report, and measures connection
 * speed either by ping or through a proxy. ChoseNetCondition and BuildSocketReport both depend on
 * CheckGetData. CheckGetData first opens a bare socket and then sends a login request that carries
 * the static info credentials; when the socket cannot open, pinging the host classifies the
 * failure. The static m_DefaultPort, set by ChoseNetCondition, decides whether GetTestPackage
 * switches ports. SocketStatusReport carries the proxy settings and the per-service results.
 */
using LanraVel;
using EmSocketClient;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace DorsaTec
{
    /// <summary>
    /// 网络状况检测
    /// </summary>
    public class NetConditionUtil
    {
        /// <summary>
        /// Credentials sent by CheckGetData as the body of its verification request; a response
        /// code other than OK turns the check into DisQuery.
        /// </summary>
        public static AuthEntity info = new AuthEntity("probe_user", "<password>", "<user-id>", "GetUserModule");
        /// <summary>
        /// WebApi port read at the start of ChoseNetCondition; it stays 0 until then, so an earlier
        /// GetTestPackage call treats every port as non-default.
        /// </summary>
        private static int m_DefaultPort = 0;
        /// <summary>
        /// 选择网络线路
        /// </summary>
        /// <returns></returns>
        public static bool ChoseNetCondition()
        {
            try
            {
                TcpServerEntity ent = ServiceAddressManager.GetServer(TcpService.WebApi, EmSocketClientFactory.Net);
                string ip = ent.Host;
                m_DefaultPort = ent.Port;

                // The configured port is probed first; if it passes, no port is changed.
                bool falg = GetTestPackage(ip, m_DefaultPort);
                if (falg) { return true; }

                // Backup ports are tried only when the net condition file exists; otherwise the
                // failed default check is final.
                if (ServiceAddressManager.ExistNetConditionFile() == false)
                { return false; }

                foreach (int port in ServiceAddressManager.LsBackUpPort)
                {
                    // Skipping the default port leaves falg as it was, which is false here because
                    // every earlier success has already returned.
                    if (port != m_DefaultPort)
                    {
                        falg = GetTestPackage(ip, port);
                    }
                    if (falg)
                    {
                        // GetTestPackage has already rewritten the server ports and reset the
                        // connections; the port is also handed to SetDefaultPort.
                        ServiceAddressManager.SetDefaultPort(port);
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception, including one from the server lookup, is logged and reported as
                // no working line.
                QueryLogger.LogError("网络检测失败", ex);
                return false;
            }
        }

        private static bool GetTestPackage(string ip, int port)
        {
            try
            {
                // Only a full OK counts, meaning the socket opened and the login was answered with
                // OK; DisQuery, DisConnect, PingError and Other all give false.
                SocketErrorType errType = CheckGetData(ip, port);
                if (errType == SocketErrorType.OK)
                {
                    // 修改默认port
                    if (port != m_DefaultPort)
                    {
                        // Moving to a non-default port updates the server ports and resets the
                        // client factory's connections, so later requests use the new port.
                        ServiceAddressManager.SetServersPort(port);
                        EmSocketClientFactory.ResetConn();
                    }
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        #region 网络连接状态报告
        /// <summary>
        /// 根据报告范围级别生成服务器端口连接报告
        /// </summary>
        /// <param name="scopeType">报表级别： 1生成所有端口连接情况, 其他仅生成当前端口连接情况</param>
        /// <returns>网络连接状态报告</returns>
        public static SocketStatusReport BuildSocketReport(int scopeType)
        {
            QueryLogger.LogInfo("开始生成网络连接状态报告...");
            SocketStatusReport report = new SocketStatusReport();

            #region 构造本地网络情况信息
            // NoSetProxy is shown as readable text; any other proxy type is shown by its enum
            // name.
            string proxyType = SocketFactory.ProxyInfo.ProxyType == ServerVistorType.NoSetProxy ? "不使用代理" : SocketFactory.ProxyInfo.ProxyType.ToString();
            report.NetType = EmSocketClientFactory.Net.ToString();
            report.ProxyType = proxyType;
            report.ProxyIP = SocketFactory.ProxyInfo.ProxyAddress == null ? string.Empty : SocketFactory.ProxyInfo.ProxyAddress.ToString();
            report.ProxyPort = SocketFactory.ProxyInfo.ProxyPort.ToString();
            report.ProxyUserName = SocketFactory.ProxyInfo.ProxyCredential.UserName;
            report.ProxyPassWord = SocketFactory.ProxyInfo.ProxyCredential.Password;
            report.ProxyDomain = SocketFactory.ProxyInfo.ProxyCredential.Domain;
            #endregion

            List<TcpServerEntity> lsServices = ServiceAddressManager.GetServers(EmSocketClientFactory.Net);
            // Port 0 makes GetStatus check each service on its own configured port.
            report.ServiceStatus = GetStatus(lsServices, 0);

            // Scope 1 adds one round per backup port, and each round checks every service on that
            // port; any other value keeps only the current ports.
            if (scopeType == 1)
            {
                foreach (int port in ServiceAddressManager.LsBackUpPort)
                {
                    // The first server's port stands for the current port, so it is not checked a
                    // second time.
                    if (port != lsServices[0].Port)
                    {
                        var ls = GetStatus(lsServices, port);
                        report.ServiceStatus.AddRange(ls);
                    }
                }
            }

            QueryLogger.LogInfo("生成网络连接状态报告完成！");
            return report;
        }

        /// <summary>
        /// 检测端口是否可用
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public static bool CheckUseablePort(string ip, ref int port)
        {
            // Tries each backup port except the one passed in, with a 5-second connect timeout.
            // The first port that connects within 3000 ms (OK, not Delay) is written back through
            // port. If none qualifies, the method returns false and port is left unchanged.
            long spandTime = 0;
            foreach (int curPort in ServiceAddressManager.LsBackUpPort)
            {
                if (curPort == port) { continue; }
                if (CheckConnect(ip, curPort, 5 * 1000, out spandTime) == ConnectStatus.OK)
                {
                    port = curPort;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 收集网络状态
        /// </summary>
        /// <param name="lsServices"></param>
        /// <returns></returns>
        private static List<SocketStatusEnt> GetStatus(List<TcpServerEntity> lsServices, int port)
        {
            List<SocketStatusEnt> lsSocketStatusEnts = new List<SocketStatusEnt>();
            // The WebApi server gets one login round trip, and its errType is shared by every
            // service entry; without a WebApi entry the result is empty.
            TcpServerEntity tcpServerEntity = lsServices.Find(ent => ent.Type == TcpService.WebApi);
            if (tcpServerEntity == null) { return lsSocketStatusEnts; }
            int checkPort = port == 0 ? tcpServerEntity.Port : port;
            SocketErrorType errType = CheckGetData(tcpServerEntity.Host, checkPort);

            // Each service is probed on a thread-pool worker; the worker whose entry brings the
            // count up to the number of services sets the event.
            System.Threading.ManualResetEvent mre = new System.Threading.ManualResetEvent(false);
            foreach (TcpServerEntity ser in lsServices)
            {
                // curport is a local of each iteration, so each lambda captures its own port
                // value.
                int curport = port == 0 ? ser.Port : port;
                System.Threading.ThreadPool.QueueUserWorkItem((arg) =>
                {
                    TcpServerEntity curSer = arg as TcpServerEntity;

                    SocketStatusEnt ent = CheckService(curSer, errType, curport);
                    lock (lsSocketStatusEnts)
                    {
                        lsSocketStatusEnts.Add(ent);
                        if (lsSocketStatusEnts.Count >= lsServices.Count)
                        {
                            mre.Set();
                        }
                    }
                }, ser);
            }
            // Waits at most 13 seconds, which covers a 10-second connect plus a 3-second ping.
            // Workers still running then are missing from the result, so a copy of the list is
            // taken under the lock.
            mre.WaitOne(13 * 1000, false);
            lock (lsSocketStatusEnts)
            {
                return new List<SocketStatusEnt>(lsSocketStatusEnts);
            }
        }

        private static SocketStatusEnt CheckService(TcpServerEntity ser, SocketErrorType errType, int port)
        {
            SocketStatusEnt ent = new SocketStatusEnt();
            try
            {
                ent.ServiceName = ser.SerName;
                ent.ServiceIP = ser.Host;
                ent.ServicePort = port.ToString();
                // If the WebApi login was refused, no connect is attempted and the entry reports
                // OK with the DisQuery error type.
                if (errType == SocketErrorType.DisQuery)
                {
                    ent.Status = ConnectStatus.OK;
                    ent.ErrorType = SocketErrorType.DisQuery;
                    return ent;
                }

                long spandTime = 0;
                // 10-second connect timeout; the measured time goes into ConnectTime, and only
                // UnConnect is then classified further by ping.
                ent.Status = CheckConnect(ser.Host, port, 10 * 1000, out spandTime);
                ent.ConnectTime = spandTime;
                ent.ErrorType = GetErrorType(ent.Status, ser.Host);
            }
            catch
            {
                // On an exception the entry keeps only the fields filled in so far.
                return ent;
            }
            return ent;
        }

        private static SocketErrorType CheckGetData(string ip, int port)
        {
            SocketErrorType ret = SocketErrorType.OK;
            Socket socket = null;
            try
            {
                // First step is a bare TCP connect with a 6000 ms timeout. If it fails, a ping
                // decides the result: a host that answers ping gives DisConnect, and one that does
                // not gives PingError.
                socket = SocketFactory.CreateShortSocket(ip, port, 6000);
            }
            catch
            {
                if (CheckPing(ip))
                {
                    ret = SocketErrorType.DisConnect;
                }
                else
                {
                    ret = SocketErrorType.PingError;
                }
                return ret;
            }
            finally
            {
                // The probe socket is closed whether or not it opened, because this step only
                // tests reachability.
                ConnectUtil.SafeClose(socket);
            }

            EmSocketClient.EmSocketClient esClient = null;
            try
            {
                // Second step uses a new client connection to send a header-only message, then a
                // request carrying info. A response code other than OK gives DisQuery, and any
                // exception gives Other.
                esClient = new EmSocketClient.EmSocketClient(ip, port);
                esClient.SendWithoutResponse(new EmSocketClient.MsgHeader((EmCommandType)100, default(EmDataType)), "M");
                EmSocketClient.MsgHeader msgHeader = new EmSocketClient.MsgHeader();
                EmSocketClient.SocketMessageStatus sms = esClient.Send(msgHeader, info);
                if (sms.ResponseStatusCode != LanraVel.EmMessageCode.OK)
                {
                    ret = SocketErrorType.DisQuery;
                }
                QueryLogger.LogInfo(string.Format("连接验证完成，状态:{0},数据大小：{1}", sms.ResponseStatusCode, sms.ResponseBytes.Length));
            }
            catch
            {
                ret = SocketErrorType.Other;
            }
            finally
            {
                esClient.SafeClose();
            }
            return ret;
        }

        /// <summary>
        /// 检测端口是否可用
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        private static ConnectStatus CheckConnect(string ip, int port, int timeOut, out long spandTime)
        {
            // spandTime is the connect time in ms. A connect over 3000 ms counts as Delay, e.g.
            // 3500 ms is Delay and 800 ms is OK. A failed connect sets spandTime to 99999 and the
            // status to UnConnect.
            ConnectStatus ret = ConnectStatus.UnConnect;
            Stopwatch sw = new Stopwatch();
            sw.Start();
            try
            {
                Socket sc = SocketFactory.CreateShortSocket(ip, port, timeOut);
                sw.Stop();
                spandTime = sw.ElapsedMilliseconds;
                ConnectUtil.SafeClose(sc);
                if (spandTime > 3000) { ret = ConnectStatus.Delay; }
                else
                {
                    ret = ConnectStatus.OK;
                }
            }
            catch
            {
                spandTime = 99999;
                ret = ConnectStatus.UnConnect;
            }
            return ret;
        }

        /// <summary>
        /// Only UnConnect is classified, by ping: a reply gives DisConnect, no reply gives
        /// PingError. OK and Delay both map to OK.
        /// </summary>
        private static SocketErrorType GetErrorType(ConnectStatus status, string ip)
        {
            if (status == ConnectStatus.UnConnect)
            {
                if (CheckPing(ip))
                {
                    return SocketErrorType.DisConnect;
                }
                else
                {
                    return SocketErrorType.PingError;
                }
            }
            return SocketErrorType.OK;
        }

        /// <summary>
        /// 3-second ping; any status other than Success, or any exception, returns false.
        /// </summary>
        private static bool CheckPing(string ip)
        {
            try
            {
                System.Net.NetworkInformation.Ping p1 = new System.Net.NetworkInformation.Ping();
                System.Net.NetworkInformation.PingReply pr;
                pr = p1.Send(ip, 3000);
                if (pr.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        } 
        #endregion

        #region 拨测网络连接速度
        /// <summary>
        /// Shared 5120-byte payload sent with every ping in DetectPingSpeed.
        /// </summary>
        private static byte[] pingBuffer = new byte[5120];
        public static int DetectSpeed(string netType, ServerVistorType proxyType, string proxyIP, int proxyPort, string userName, string password, string domain)
        {
            // netType is converted to an integer to match the server's Net, so a non-numeric
            // string throws here; when nothing matches, int.MaxValue is returned as the slowest
            // result.
            TcpServerEntity ent = ServiceAddressManager.ServerList.Find(e => e.Type == TcpService.WebApi && e.Net == Convert.ToInt32(netType));
            if (ent == null) { return int.MaxValue; }

            // Without a proxy the ping round trip is measured; otherwise the time to connect
            // through the proxy is measured.
            if (proxyType == ServerVistorType.NoSetProxy)
            {
                return DetectPingSpeed(ent.Host);
            }

            NetworkCredential Proxycredential = null;

            // Credentials are built only when a user name is given; otherwise null is passed on.
            if (!string.IsNullOrEmpty(userName))
            {
                Proxycredential = new NetworkCredential();
                Proxycredential.UserName = userName;
                Proxycredential.Password = password;
                Proxycredential.Domain = domain;
            }

            // 检测网站连接速度
            return DetectConnSpeed(ent, proxyType, proxyIP, proxyPort, Proxycredential);
        }

        /// <summary>
        /// 使用代理连接检测连接速度
        /// </summary>
        /// <param name="ser"></param>
        /// <param name="proxyType"></param>
        /// <param name="proxyAddr"></param>
        /// <param name="proxyPort"></param>
        /// <param name="proxyCred"></param>
        /// <returns></returns>
        private static int DetectConnSpeed(TcpServerEntity ser,
            ServerVistorType proxyType,
            string proxyAddr,
            int proxyPort,
            NetworkCredential proxyCred)
        {
            // 先测试一下，以便预先加载
            ConnectUtil.DetectConnSpeed(ser.Host, ser.Port, proxyType, proxyAddr, proxyPort, proxyCred);

            // The warm-up call above is not timed; the three timed calls are averaged, e.g. 900 ms
            // in total gives 300.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            for (int i = 0; i < 3; i++)
            {
                ConnectUtil.DetectConnSpeed(ser.Host, ser.Port, proxyType, proxyAddr, proxyPort, proxyCred);
            }
            sw.Stop();
            return Convert.ToInt32(sw.ElapsedMilliseconds / 3);
        }

        /// <summary>
        /// 检测Ping速度
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        private static int DetectPingSpeed(string ip)
        {
            // The warm-up ping is outside any try, so its exception reaches the caller.
            System.Net.NetworkInformation.Ping p1 = new System.Net.NetworkInformation.Ping();
            // 先测试一下，以便预先加载
            p1.Send(ip, 3000, pingBuffer);

            Stopwatch sw = new Stopwatch();
            sw.Start();
            // Five timed pings with a 5000 ms timeout, each with its failure ignored. The average
            // uses integer division, e.g. 1234 ms gives 246, and time spent on failed pings still
            // counts.
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    p1.Send(ip, 5000, pingBuffer);
                }
                catch { }
            }
            sw.Stop();
            return Convert.ToInt32(sw.ElapsedMilliseconds / 5);
        }
        #endregion
    }

    /// <summary>
    /// 网络状况报告
    /// </summary>
    public class SocketStatusReport
    {
        private string netType;
        private string proxyType;
        private string proxyIP;
        private string proxyPort;
        private string proxyUserName;
        private string proxyPassWord;
        private string proxyDomain;

        private List<SocketStatusEnt> serviceStatus;

        public SocketStatusReport()
        {
        }

        /// <summary>
        /// 当前网络类型
        /// </summary>
        public string NetType
        {
            get { return netType; }
            set { netType = value; }
        }

        /// <summary>
        /// 本地IP
        /// </summary>
        public string LocalHost
        {
            // Read-only, and taken from the static cache, so every report shows the same value.
            get { return LocalIP; }
        }

        /// <summary>
        /// 代理类型
        /// </summary>
        public string ProxyType
        {
            get { return proxyType; }
            set { proxyType = value; }
        }

        /// <summary>
        /// 代理IP
        /// </summary>
        public string ProxyIP
        {
            get { return proxyIP; }
            set { proxyIP = value; }
        }

        /// <summary>
        /// 代理端口
        /// </summary>
        public string ProxyPort
        {
            get { return proxyPort; }
            set { proxyPort = value; }
        }
        /// <summary>
        /// 如果需要验证，用户名
        /// </summary>
        public string ProxyUserName
        {
            get { return proxyUserName; }
            set { proxyUserName = value; }
        }
        /// <summary>
        /// 如果需要验证，密码
        /// </summary>
        public string ProxyPassWord
        {
            get { return proxyPassWord; }
            set { proxyPassWord = value; }
        }
        /// <summary>
        /// 如果需要验证，域
        /// </summary>
        public string ProxyDomain
        {
            get { return proxyDomain; }
            set { proxyDomain = value; }
        }

        /// <summary>
        /// 所有服务器状态
        /// </summary>
        public List<SocketStatusEnt> ServiceStatus { get => serviceStatus; set => serviceStatus = value; }

        /// <summary>
        /// Cached once per process. If both lookups fail it stays "UnKnow", which is not empty, so
        /// no lookup is tried again.
        /// </summary>
        private static string localIP;
        /// <summary>
        /// 获取本机IP地址
        /// </summary>
        /// <returns></returns>
        private static string LocalIP
        {
            get
            {
                if (string.IsNullOrEmpty(localIP))
                {
                    localIP = "UnKnow";
                    try
                    {
                        // On success the first lookup's answer is kept and the fallback is
                        // skipped.
                        localIP = GetIP();
                        return localIP;
                    }
                    catch
                    {
                    }
                    try
                    {
                        localIP = GetIP2();
                    }
                    catch
                    {
                    }
                }
                return localIP;
            }
        }
        private static string GetIP()
        {
            // Returns the response body with trailing newline characters removed.
            WebRequest request = WebRequest.Create("http://www.3322.org/dyndns/getip");
            using (Stream s = request.GetResponse().GetResponseStream())
            {
                using (StreamReader sr = new StreamReader(s, System.Text.Encoding.Default))
                {
                    String all = sr.ReadToEnd(); //读取网站的数据
                    return all.TrimEnd('\n');
                }
            }
        }

        private static string GetIP2()
        {
            WebRequest request = WebRequest.Create("http://iframe.ip138.com/ic.asp");
            using (Stream s = request.GetResponse().GetResponseStream())
            {
                using (StreamReader sr = new StreamReader(s, System.Text.Encoding.Default))
                {
                    String all = sr.ReadToEnd(); //读取网站的数据

                    // Returns the text between the first '[' and the next ']' after it.
                    int start = all.IndexOf("[") + 1;//字符串起
                    int end = all.IndexOf("]", start);//字符串止
                    return all.Substring(start, end - start);//截取IP
                }
            }
        }
    }
}
