/*
 * Builds IPv4 sockets from the shared server configuration and runs simple connection probes. Each
 * creation path takes its socket type, protocol and default send/receive timeout from
 * ServerConfig.serverSection. CreateSocket(host, port, tryConnected) is the one that may connect,
 * and CreateProxySocket and the IPEndPoint overload both build on it. DetectConnect opens and
 * closes a single TCP connection, and DetectSpeed times four such probes in a row.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace ZenraBex.Communication
{
    public static class SocketManager
    {
        /// <summary>
        /// Creates the socket.
        /// </summary>
        public static Socket CreateSocket()
        {
            // Uses the configured command timeout, so the result matches CreateSocket(int) called
            // with cmdTimeOut.
            return CreateSocket(ServerConfig.serverSection.cmdTimeOut);
        }

        /// <summary>
        /// 创建Socket
        /// </summary>
        public static Socket CreateSocket(int receiveOrSendTimeout)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork,
                ServerConfig.serverSection.socketType,
                ServerConfig.serverSection.protocolType);

            // The socket timeout options are in milliseconds and apply to blocking Send and
            // Receive calls.
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, receiveOrSendTimeout);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, receiveOrSendTimeout);

            return socket;

        }

        /// <summary>
        /// 创建Socket
        /// </summary>
        public static Socket CreateSocket(IPEndPoint remoteEndPoint)
        {
            // Passes false, so the returned socket is configured but not connected; the caller
            // must connect it.
            return CreateSocket(remoteEndPoint.Address.ToString(), remoteEndPoint.Port, false);
        }

        /// <summary>
        /// 创建Socket
        /// </summary>
        public static Socket CreateSocket(string host, int port, bool tryConnected)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork,
                ServerConfig.serverSection.socketType,
                ServerConfig.serverSection.protocolType);

            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout,
                ServerConfig.serverSection.cmdTimeOut);

            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout,
                ServerConfig.serverSection.cmdTimeOut);

            // When tryConnected is false, host and port are not used, and the socket is returned
            // unconnected.
            if (tryConnected)
            {
                try
                {
                    // Resolving the host gives every address it maps to, and Connect tries them in
                    // turn until one succeeds.
                    IPAddress[] ipAddressArray = Dns.GetHostAddresses(host);
                    socket.Connect(ipAddressArray, port);
                }
                catch (Exception ex)
                {
                    // Closing before rethrowing means a failed connect releases the socket instead
                    // of handing the caller nothing to dispose.
                    if (socket != null)
                    {
                        socket.Close();
                    }
                    throw ex;
                }
            }

            return socket;
        }

        /// <summary>
        /// Creates the proxy socket.
        /// 建立与代理服务器上的Socket连接
        /// </summary>
        public static Socket CreateProxySocket(string serverHost, int serverPort, ProxyType proxyType, IPAddress proxyAddr, int proxyPort, NetworkCredential proxyCred)
        {
            Socket socket = null;
            try
            {
                // Only proxy types outside the listed cases produce a socket; the listed ones
                // leave it null, so callers must check for null.
                switch (proxyType)
                {
                    case ProxyType.Socket5:
                        socket = null;
                        break;
                    case ProxyType.webProxy:
                    case ProxyType.HttpProxy:
                    case ProxyType.Socket4:
                        socket = null;
                        break;
                    default:
                        socket = CreateSocket(serverHost, serverPort, false);
                        break;
                }
                return socket;
            }
            catch (Exception ex)
            {
                Logger.Write("建立连接出错", ex, DataConst.ModuleBond);
                throw ex;
            }
        }

        /// <summary>
        /// 探测Socket代理是否是可用的
        /// </summary>
        public static bool DetectProxy(ProxyType proxyType, string proxyIP, int proxyPort, string userName, string password, string domain)
        {
            try
            {
                string serverHost = "203.0.113.10";
                int serverPort = 8999;

                NetworkCredential proxyCred = null;

                if (!string.IsNullOrEmpty(userName))
                {
                    proxyCred = new NetworkCredential();
                    proxyCred.UserName = userName;
                    proxyCred.Password = password;
                    proxyCred.Domain = domain;
                }

                IPAddress proxyAddr = null;
                // The parse result is ignored, so an unparsable proxyIP leaves proxyAddr null.
                IPAddress.TryParse(proxyIP, out proxyAddr);

                Socket socket = CreateProxySocket(serverHost, serverPort, proxyType, proxyAddr, proxyPort, proxyCred);

                // A null socket, as returned for the listed proxy types, skips cleanup.
                if (socket != null)
                {
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                }

                // The result is true whenever CreateProxySocket does not throw; failures surface
                // as the rethrown exception, not as false.
                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 探测是否可用
        /// </summary>
        public static bool DetectConnect(IPEndPoint serverIPEndPoint)
        {
            // This probe always uses a TCP stream socket, regardless of the configured socket type
            // and protocol.
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                socket.Connect(serverIPEndPoint);
                return true;
            }
            catch
            {
                throw;
            }
            finally
            {
                // The finally block shuts down and closes the socket on both success and failure.
                if (socket != null)
                {
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                }
            }
        }

        /// <summary>
        /// 检测连接速度
        /// 返回4次连接的平均时间
        /// </summary>
        public static long DetectSpeed(IPEndPoint serverIPEndPoint)
        {
            try
            {
                System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
                watch.Start();
                // Each probe is a full connect plus shutdown, so the time covers four complete
                // round trips.
                for (int i = 0; i < 4; ++i)
                {
                    DetectConnect(serverIPEndPoint);
                }
                watch.Stop();

                // Integer division truncates; for example, 410 ms in total gives 102.
                return watch.ElapsedMilliseconds / 4;
            }
            catch
            {
                // Any failed probe makes the whole measurement -1, so a negative result means the
                // host could not be reached.
                return -1;
            }
        }


    }

}
