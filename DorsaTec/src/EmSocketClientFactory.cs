/*
 * Keeps one lazily created socket client per TcpService in a shared static cache. Each client is
 * built from the server entry that ServiceAddressManager returns for that service and the current
 * Net value. GetSocketClient is the entry point for cached clients, and CreateNewClient picks the
 * client class from the server's ServiceGroup. StopClients clears ClientConfig.LifeStatus and
 * closes every cached client; StartClients sets it again and re-points every cached client through
 * ResetConn. GetSocketByService opens a raw Socket outside the cache.
 */
using LanraVel;
using EmSocketClient;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
namespace DorsaTec
{
    /// <summary>
    /// socket工厂类
    /// </summary>
    internal class EmSocketClientFactory
    {
        /// <summary>
        /// Taken by both GetSocketClient and ResetConn, so ResetConn never enumerates the cache
        /// while GetSocketClient is adding a client to it.
        /// </summary>
        private static object _lockObj = new object ();
        /// <summary>
        /// 存放socket客户端
        /// </summary>
        public static Dictionary<TcpService, IEmSocketClient> dicSockets = new Dictionary<TcpService, IEmSocketClient>();

        private static Queue<IEmSocketClient> newClients = new Queue<IEmSocketClient>();

        /// <summary>
        /// Holds one lock object per service, created on the first GetSocketClient call for that
        /// service.
        /// </summary>
        private static Dictionary<TcpService, object> dicLock = new Dictionary<TcpService, object>();

        private static bool _isWorking = false;
        /// <summary>
        /// 表示当前socket是否正在工作
        /// </summary>
        public static bool IsWorking
        {
            get { return EmSocketClientFactory._isWorking; }
            set { EmSocketClientFactory._isWorking = value; }
        }
        /// <summary>
        /// Passed with the service to ServiceAddressManager.GetServer, so changing it changes which
        /// server entry later client creation and ResetConn resolve to.
        /// </summary>
        private static int _net = 11;
        /// <summary>
        /// 主备站切换
        /// </summary>
        public static int Net
        {
            get { return EmSocketClientFactory._net; }
            set { EmSocketClientFactory._net = value; }
        }
        /// <summary>
        /// 获取socket客户端
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        public static IEmSocketClient GetSocketClient(TcpService service)
        {
            try {
                lock (_lockObj) {
                    lock (dicLock) {
                        // The per-service lock object is inserted under a lock on the dictionary
                        // itself, so two callers cannot both insert one.
                        if (!dicLock.ContainsKey(service)) {
                            dicLock[service] = new object();
                        }
                    }
                    lock (dicLock[service]) {
                        // Only the first request for a service creates a client; later calls get
                        // the same cached instance.
                        if (!dicSockets.ContainsKey(service)) {
                            IEmSocketClient client = CreateNewClient(service);
                            dicSockets.Add(service, client);
                        }
                    }
                    return dicSockets[service];
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 创建socket客户端
        /// </summary>
        /// <param name="serviceType"></param>
        /// <returns></returns>
        public static IEmSocketClient CreateNewClient(TcpService serviceType)
        {
            try
            {
            IEmSocketClient socket = null;
            TcpServerEntity server = ServiceAddressManager.GetServer(serviceType, Net);
            // Groups 0 to 4 each map to a class, and any other value falls back to
            // EmShortSocketClient, the same as group 3. For example, group 2 builds
            // EmQuoteSocketClient with false as a second argument, while group 1 uses the
            // one-argument form.
            switch (server.ServiceGroup)
            {
                case 0:
                    socket = new EmSocketClient.EmSocketClient(server);
                    break;
                case 1:
                    socket = new EmQuoteSocketClient(server);
                    break;
                case 2:
                    socket = new EmQuoteSocketClient(server, false);
                    break;
                case 3:
                    socket = new EmShortSocketClient(server);
                    break;
                case 4:
                    socket = new HttpSocketClient(server);
                    break;
                default:
                    socket = new EmShortSocketClient(server);
                    break;
            }
            return socket;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 关闭socket连接
        /// </summary>
        public static void StopClients(object stata)
        {
            // Acts only while the status is true, so repeated calls close the clients once until
            // StartClients sets it again.
            if (ClientConfig.LifeStatus)
            {
                ClientConfig.LifeStatus = false;
                QueryLogger.LogInfo("*************** 链接状态 置为False *********************");
                CloseAll();
            }
        }
        /// <summary>
        /// 关闭socket
        /// </summary>
        private static void CloseAll()
        {
            foreach (IEmSocketClient socket in dicSockets.Values)
            {
                socket.SafeClose();
            }
        }
        /// <summary>
        /// 启动
        /// </summary>
        public static void StartClients()
        {
            try
            {
                QueryLogger.LogInfo("*************** 开始重连 *********************");
                // The status is set before ResetConn runs; if ResetConn throws, the catch puts it
                // back to false before rethrowing.
                ClientConfig.LifeStatus = true;
                ResetConn();
                QueryLogger.LogInfo("*************** 链接状态 置为True *********************");
                // Raised only after every cached client has accepted its address.
                StaticEventHandle.QuoteConnComplete(TcpService.Imquote, null);
            }
            catch (Exception ex)
            {
                EmSocketClient.ClientConfig.LifeStatus = false;
                QueryLogger.LogInfo(string.Format("重新连接操作失败:{0}", ex .Message));
                throw;
            }
        }
        /// <summary>
        /// 重置连接地址
        /// </summary>
        public static void ResetConn()
        {
            lock (_lockObj)
            {
                foreach (KeyValuePair<TcpService, IEmSocketClient> item in dicSockets)
                {
                    TcpServerEntity server = ServiceAddressManager.GetServer(item.Key, Net);
                    int port = server.Port;
                    // If the configured port is rejected, CheckUseablePort may replace the port
                    // through ref. If the retry on that port succeeds, the new port is stored on
                    // the server entity. Otherwise a ServerConnFail error naming the service is
                    // thrown, and clients later in the loop are not re-pointed.
                    if (!item.Value.SetServiceAddress(server.Host, port))
                    {
                        if (NetConditionUtil.CheckUseablePort(server.Host, ref port) && item.Value.SetServiceAddress(server.Host, port))
                        {
                            server.Port = port;
                        }
                        else
                        {
                            throw new EmQueryException(EmErrorType.ServerConnFail, string.Format("{0}服务连接失败！", item.Key));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Opens a new connection to the service's current host and port on each call. The socket
        /// is not stored in dicSockets, so only the caller holds it.
        /// </summary>
        public static Socket GetSocketByService(TcpService service)
        {
            
            TcpServerEntity tmp = ServiceAddressManager.GetServer(service, Net);
            return SocketFactory.CreateNewSocketConn(tmp.Host, tmp.Port);
        }
    }
}
