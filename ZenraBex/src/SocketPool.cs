using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace ZenraBex
{
    /// <summary>
    /// Keeps one shared list of clients per server group. Picking a client is done under a lock,
    /// so Get calls from several threads do not hand out the same pooled client.
    /// </summary>
    public class SocketPool
    {
        private const int RetryTimes = 3;

        static Dictionary<string, List<SocketClient>> socketDict;

        static SocketPool()
        {
            socketDict = new Dictionary<string, List<SocketClient>>();

            SocketClient socketClient = null;

            foreach (GroupElement ge in ServerConfig.serverSection.Groups)
            {
                // A group name may list several aliases. Every alias gets the same list instance,
                // so clearing one alias empties the others too, and a repeated alias throws during
                // type initialization.
                string[] groups = StringHelper.SplitString(ge.Name);
                if (groups != null && groups.Length > 0)
                {
                    List<SocketClient> psc = new List<SocketClient>();
                    foreach (NodeElement ne in ge.Nodes)
                    {
                        socketClient = new SocketClient(ne.Host, ne.Port, false);
                        socketClient.IsPoolSocket = true;
                        // Only the first node of each group is marked as the long connection that
                        // gets TCP keep-alive settings.
                        if (psc.Count == 0)
                        {
                            socketClient.IsPoolLongConn = true;
                        }
                        psc.Add(socketClient);
                    }
                    foreach (String g in groups)
                    {
                        socketDict.Add(g, psc);
                    }
                }
            }
        }

        /// <summary>
        /// 检测长连接客户端是否与服务器建立好之间的连接
        /// </summary>
        /// <param name="longSocketClient">长连接</param>
        private static bool CheckLongConnSocket(SocketClient longSocketClient)
        {
            // Keep-alive is set only when a reconnect happens here. If Connect returns false,
            // IOControl still runs on the unconnected socket and may throw, and Get then counts
            // that as a failed attempt.
            bool isConnected = longSocketClient.socket.Connected;
            //检查长连接是否已建立，如未建立则重新连接服务器
            if (!isConnected)
            {
                isConnected = longSocketClient.Connect();

                //自定义的KeepAlive机制
                uint dummy = 0;
                //构造结构体,下面已结构体格式发送结构体内容
                //以下参数的单位都为毫秒
                byte[] inOptionValues = new byte[System.Runtime.InteropServices.Marshal.SizeOf(dummy) * 3];
                // The tcp_keepalive struct has three uints: on (1), the idle time before the first
                // probe, and the probe interval. Both times take cmdTimeOut, in milliseconds.
                BitConverter.GetBytes((uint)1).CopyTo(inOptionValues, 0);
                BitConverter.GetBytes((uint)(ServerConfig.serverSection.cmdTimeOut)).CopyTo(inOptionValues, System.Runtime.InteropServices.Marshal.SizeOf(dummy));
                BitConverter.GetBytes((uint)(ServerConfig.serverSection.cmdTimeOut)).CopyTo(inOptionValues, System.Runtime.InteropServices.Marshal.SizeOf(dummy) * 2);
                longSocketClient.socket.IOControl(IOControlCode.KeepAliveValues, inOptionValues, null);
            }
            return isConnected;
        }

        /// <summary>
        /// Loops until a connected client is found. Every failed attempt counts toward the retry limit,
        /// including an unknown group or a connect that returns false without throwing.
        /// retryTime++ logs the count before incrementing, so the 4th failure throws after
        /// messages numbered 0 to 3.
        /// </summary>
        public static SocketClient Get(string group)
        {
            SocketClient sc = null;
            int retryTime = 0;
            while (true)
            {
                try
                {
                    sc = GetFreeConnection(group);
                    if (null != sc)
                    {
                        bool isConnected = sc.socket.Connected;
                        if (!isConnected)
                        //连接已断开，重新发起连接请求
                        {
                            if (sc.IsPoolLongConn)
                            {
                                isConnected = CheckLongConnSocket(sc);
                            }
                            else
                            {
                                isConnected = sc.Connect();
                            }
                        }

                        if (isConnected)
                        {
                            break;
                        }
                    }
                    throw new InvalidOperationException();
                }
                catch
                {
                    Logger.Write(string.Format("连接失败，第{0}次尝试重新连接...", retryTime++), "Bond");
                    if (retryTime > RetryTimes)
                        throw new Exception("无法建立与服务器的连接，请检查网络设置！");
                    System.Threading.Thread.Sleep(100);
                }
            }
            return sc;
        }

        /// <summary>
        /// Idle clients are marked Using. A Used client is renewed, marked Using and handed out.
        /// If nothing is free, a new client is made for the first node's endpoint. It is
        /// not added to the list, so it is never reused.
        /// </summary>
        private static SocketClient GetFreeConnection(string group)
        {
            SocketClient socket = null;
            List<SocketClient> lst;
            lock (socketDict)
            {
            if (group != null && socketDict.TryGetValue(group, out lst))
            {
                foreach (SocketClient s in lst)
                {
                    if (s.state == SocketState.Idle)
                    {
                        socket = s;
                        s.state = SocketState.Using;
                        break;
                    }
                    else if (s.state == SocketState.Used)
                    {
                        s.Renew();
                        socket = s;
                        s.state = SocketState.Using;
                        break;
                    }
                }
                if (socket == null && lst.Count > 0)
                {
                    socket = new SocketClient(lst[0].hostEndPoint);
                    socket.state = SocketState.Initial;
                }
            }
            }
            return socket;
        }

        /// <summary>
        /// 关闭group中的所有socket
        /// </summary>
        /// <param name="group"></param>
        public static void ClearSocketClients(string group)
        {
            List<SocketClient> socketClients;
            // Clearing the shared list leaves the group with no pooled clients, so later calls to
            // GetFreeConnection return null for that group.
            lock (socketDict)
            {
                if (socketDict.TryGetValue(group, out socketClients))
                {
                    for (int i = 0; i < socketClients.Count; i++)
                    {
                        socketClients[i].Close();
                    }
                    socketClients.Clear();
                }
            }
        }

    }
}
