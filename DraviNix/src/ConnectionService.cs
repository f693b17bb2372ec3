/*
 * Polls network reachability on its own thread. Every 30 seconds, while the event has a
 * subscriber, it tries a TCP connect to fourteen fixed host:port endpoints in a set order. It then
 * raises netConnectResult with the text paired to the first endpoint that fails, or with an
 * all-clear text when every connect succeeds. The constructor starts the thread at once, and
 * Dispose clears the flag the loop tests. Two other probes, one through InternetGetConnectedState
 * and one through IsNetworkAlive, plus an ICMP ping test, turn connection state into text or a
 * bool, but the loop does not call them.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using EmSocketClient;

namespace DraviNix
{
    /// <summary>
    /// 检测网络连接
    /// </summary>
    public class ConnectionService : IDisposable
    {
        /// <summary>
        /// Worker thread running CheckNetConnect; created and started by the constructor.
        /// </summary>
        private Thread th;
        /// <summary>
        /// Loop condition for the worker; true from construction until Dispose.
        /// </summary>
        private bool isRunning;
        /// <summary>
        /// Receives one status text per polling round: the error text of the first failing
        /// endpoint, or the all-clear text.
        /// </summary>
        public delegate void NetConnectResultHandler(string str);

        public ConnectionService()
        {
            // Set before Start so the new thread's first loop test already sees true.
            isRunning = true;
            th = new Thread(new ThreadStart(CheckNetConnect));
            th.Start();
        }

        /// <summary>
        /// Win32 call that returns whether any connection exists and writes a bit mask of
        /// connection kinds into dwFlag.
        /// </summary>
        [DllImport("winInet.dll")]
        private static extern bool InternetGetConnectedState(ref int dwFlag, int dwReserved);

        // 方法一
        private string Fun_InternetGetConnectedState()
        {
            // Bit values tested against the mask written by InternetGetConnectedState.
            const int INTERNET_CONNECTION_MODEM = 1;
            const int INTERNET_CONNECTION_LAN = 2;
            const int INTERNET_CONNECTION_PROXY = 4;
            const int INTERNET_CONNECTION_MODEM_BUSY = 0x08;

            string str = null;
            int intConn = 0;
            bool bReturn = true;
            bReturn = InternetGetConnectedState(ref intConn, 0);

            if (bReturn)
            {
                // The four tests run in order and each match overwrites str, so the last set bit
                // decides the text. For example, a mask of 6 (LAN and proxy) yields the proxy
                // text. If the call succeeds with none of these bits set, str stays null.
                if ((intConn & INTERNET_CONNECTION_MODEM) == INTERNET_CONNECTION_MODEM)
                {
                    str = "在线：拨号上网\n"; // 调制解调器已连接
                }
                if ((intConn & INTERNET_CONNECTION_LAN) == INTERNET_CONNECTION_LAN)
                {
                    str = "在线：通过局域网\n"; // 已安装局域网(LAN)卡
                }
                if ((intConn & INTERNET_CONNECTION_PROXY) == INTERNET_CONNECTION_PROXY)
                {
                    str = "在线：代理\n"; // 通过代理连接
                }
                if ((intConn & INTERNET_CONNECTION_MODEM_BUSY) == INTERNET_CONNECTION_MODEM_BUSY)
                {
                    str = "MODEM被其他非INTERNET连接占用\n"; // Modem已由非INTERNET的方式连接
                }
            }
            else
            {
                str = "不在线\n"; // 网络不可用
            }
            return str;
        }

        //方法二
        private string Fun_IsNetworkAlive()
        {
            // Flag values tested against the mask from IsNetworkAlive; as in method one, each
            // matching test replaces str, so the last match decides the text.
            const int NETWORK_ALIVE_LAN = 0x00000000;
            const int NETWORK_ALIVE_WAN = 0x00000002;
            const int NETWORK_ALIVE_AOL = 0x00000004;
            string str = null;
            int flags;
            bool bReturn = true;
            bReturn = IsNetworkAlive(out flags);
            if (bReturn)
            {
                if ((flags & NETWORK_ALIVE_LAN) == NETWORK_ALIVE_LAN)
                {
                    str = "在线：NETWORK_ALIVE_LAN\n";
                }
                if ((flags & NETWORK_ALIVE_WAN) == NETWORK_ALIVE_WAN)
                {
                    str = "在线：NETWORK_ALIVE_WAN\n";
                }
                if ((flags & NETWORK_ALIVE_AOL) == NETWORK_ALIVE_AOL)
                {
                    str = "在线：NETWORK_ALIVE_AOL\n";
                }
            }
            else
            {
                str = "不在线\n";
            }
            return str;
        }

        /// <summary>
        /// Returns whether a network is reachable and writes its connection type flags to
        /// connectionDescription.
        /// </summary>
        [DllImport("sensapi.dll")]
        private static extern bool IsNetworkAlive(out int connectionDescription);

        /// <summary>
        /// 检查IP地址的合法性
        /// </summary>
        private bool CheckIPAddr(string strIP)
        {
            // Null or empty input fails at once, before any split.
            if (string.IsNullOrEmpty(strIP))
            {
                return false;
            }
            bool blnReturn = true;
            int intSegment = 0;     //IP地址分段
            // Anything after a colon (a port) is dropped here, so plain addresses and host:port
            // text are checked alike; the port itself is not validated.
            string[] strTemp = strIP.Split(':');
            //检查IP地址的每一段是否合法
            string[] strArray = strTemp[0].Split('.');
            // Fails when there are fewer than four dot-separated parts, or when any of the first
            // four is empty.
            if (strArray.Length < 4 || string.IsNullOrEmpty(strArray[0])
                || string.IsNullOrEmpty(strArray[1]) || string.IsNullOrEmpty(strArray[2])
                || string.IsNullOrEmpty(strArray[3]))
            {
                blnReturn = false;
            }
            else
            {
                for (int i = 0; i < strArray.Length; i++)
                {
                    if (!int.TryParse(strArray[i], out intSegment) || intSegment < 0 || intSegment > 255)
                    {
                        blnReturn = false;
                        break;
                    }

                }
            }
            return blnReturn;
        }

        /// <summary>
        /// 测试IP地址连通性
        /// </summary>
        private bool TestNetConnectity(string strIP)
        {
            // Text that fails the format check returns false without sending a ping.
            if (!CheckIPAddr(strIP))
                return false;
            Ping pinger = new Ping();
            PingOptions options = new PingOptions();
            options.DontFragment = true; // 是否分块
            string data = "testtesttesttesttesttesttesttest"; // 测试数据
            byte[] DataBuffer = System.Text.Encoding.ASCII.GetBytes(data);
            // Timeout in milliseconds for Ping.Send; a reply slower than this does not yield
            // Success, so the method returns false.
            int intTimeout = 120; // 设置超时
            PingReply reply = pinger.Send(strIP, intTimeout, DataBuffer, options);
            return reply.Status == IPStatus.Success;
        }

        /// <summary>
        /// 通过访问端口测试连通性，比较准
        /// </summary>
        /// <param name="strIP">IP:端口</param>
        private bool cmdTelnet(string strIP)
        {
            // Only the address part is validated here; the port is converted inside the try.
            if (!CheckIPAddr(strIP))
                return false;
            try
            {
                string[] strSplit = strIP.Split(':');
                // Text without a colon has no index 1, so this throws and the catch turns it into
                // false. A port outside 0..65535 makes the IPEndPoint constructor throw, with the
                // same result.
                int port = Convert.ToInt32(strSplit[1]);   // or any other port.
                IPAddress valIP = IPAddress.Parse(strSplit[0]);
                IPEndPoint endpoint = new IPEndPoint(valIP, port);
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // Connect blocks until the TCP handshake completes or fails. A failure throws and
                // falls through to return false, so true means the port accepted a connection.
                socket.Connect(endpoint);  // 连接
                socket.Close();
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Each errN text is sent when ipN is the first endpoint in the round to fail. The port
        /// after the colon is shared within each server group.
        /// </summary>
        private string err1 = "连接不通畅,实时行情服务器:电信";
        private string ip1 = "203.0.113.1:1865";

        private string err2 = "连接不通畅,实时行情服务器:铁通";
        private string ip2 = "203.0.113.2:1865";

        private string err3 = "连接不通畅,实时行情服务器:教育网";
        private string ip3 = "203.0.113.3:1865";

        private string err4 = "连接不通畅,历史行情服务器:电信";
        private string ip4 = "203.0.113.4:1861";

        private string err5 = "连接不通畅,历史行情服务器:铁通";
        private string ip5 = "203.0.113.5:1861";

        private string err6 = "连接不通畅,历史行情服务器:教育网";
        private string ip6 = "203.0.113.6:1861";

        private string err7 = "连接不通畅,外盘服务器:电信";
        private string ip7 = "203.0.113.7:1860";

        private string err8 = "连接不通畅,外盘服务器:铁通";
        private string ip8 = "203.0.113.8:1860";

        private string err9 = "连接不通畅,外盘服务器:教育网";
        private string ip9 = "203.0.113.9:1860";

        private string err10 = "连接不通畅,资讯服务器:电信";
        private string ip10 = "203.0.113.10:80";

        private string err11 = "连接不通畅,资讯服务器:铁通";
        private string ip11 = "203.0.113.11:80";

        private string err12 = "连接不通畅,资讯服务器:教育网";
        private string ip12 = "203.0.113.12:80";

        private string err13 = "连接不通畅,资讯服务器:联通";
        private string ip13 = "203.0.113.13:80";

        private string err14 = "连接不通畅,机构版服务器:电信";
        private string ip14 = "203.0.113.14:1860";


        /// <summary>
        /// Sleeps before checking, so the first report arrives 30 seconds after construction. A
        /// round stops at the first failed endpoint, so later endpoints are not tried that round,
        /// and exactly one message is raised per round.
        /// </summary>
        private void CheckNetConnect()
        {
            while (isRunning)
            {
                Thread.Sleep(30000);
                // The null check and later invocations use one local copy of the field, so an
                // unsubscribe during the round does not affect them.
                NetConnectResultHandler netConnectResult = this.netConnectResult;
                // With no subscriber the whole round is skipped, and no connection is attempted.
                if (netConnectResult != null)
                {
                    // Order matters: if this endpoint is down, the state of all the others goes
                    // unreported that round.
                    if (cmdTelnet(ip1) == false)
                    {
                        netConnectResult(err1);
                    }
                    else if (cmdTelnet(ip2) == false)
                    {
                        netConnectResult(err2);
                    }
                    else if (cmdTelnet(ip3) == false)
                    {
                        netConnectResult(err3);
                    }
                    else if (cmdTelnet(ip4) == false)
                    {
                        netConnectResult(err4);
                    }
                    else if (cmdTelnet(ip5) == false)
                    {
                        netConnectResult(err5);
                    }
                    else if (cmdTelnet(ip6) == false)
                    {
                        netConnectResult(err6);
                    }
                    else if (cmdTelnet(ip7) == false)
                    {
                        netConnectResult(err7);
                    }
                    else if (cmdTelnet(ip8) == false)
                    {
                        netConnectResult(err8);
                    }
                    else if (cmdTelnet(ip9) == false)
                    {
                        netConnectResult(err9);
                    }
                    else if (cmdTelnet(ip10) == false)
                    {
                        netConnectResult(err10);
                    }
                    else if (cmdTelnet(ip11) == false)
                    {
                        netConnectResult(err11);
                    }
                    else if (cmdTelnet(ip12) == false)
                    {
                        netConnectResult(err12);
                    }
                    else if (cmdTelnet(ip13) == false)
                    {
                        netConnectResult(err13);
                    }
                    else if (cmdTelnet(ip14) == false)
                    {
                        netConnectResult(err14);
                    }
                    else
                    {
                        // Reached only when all fourteen connects succeeded in this round.
                        netConnectResult("网络通畅！");
                    }
                }
            }
        }

        /// <summary>
        /// Raised on the worker thread, so a handler that updates Windows Forms controls has to
        /// marshal to the UI thread itself.
        /// </summary>
        public event NetConnectResultHandler netConnectResult;

        /// <summary>
        /// Only stops future rounds. The worker may still be sleeping or mid-round, so one more
        /// event can be raised after Dispose returns.
        /// </summary>
        public void Dispose()
        {
            isRunning = false;
        }
    }
}
