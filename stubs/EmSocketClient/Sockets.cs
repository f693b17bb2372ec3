// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// Real TCP probes (direct or through an HTTP proxy) used by the network checks.
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using LanraVel;

namespace EmSocketClient
{
    /// <summary>Proxy settings applied to new connections.</summary>
    public class ProxySetting
    {
        public ServerVistorType ProxyType = ServerVistorType.NoSetProxy;
        public IPAddress ProxyAddress;
        public int ProxyPort;
        public NetworkCredential ProxyCredential = new NetworkCredential();
    }

    public static class SocketFactory
    {
        public static ProxySetting ProxyInfo = new ProxySetting();

        /// <summary>Opens a TCP connection to ip:port (through the proxy when one is set) within timeout ms; throws when it fails.</summary>
        public static Socket CreateShortSocket(string ip, int port, int timeout)
        {
            return Connect(ip, port, timeout, ProxyInfo);
        }

        public static Socket CreateNewSocketConn(string host, int port)
        {
            return Connect(host, port, 10000, ProxyInfo);
        }

        internal static Socket Connect(string host, int port, int timeout, ProxySetting proxy)
        {
            if (proxy.ProxyType == ServerVistorType.Http && proxy.ProxyAddress != null)
            {
                NetworkCredential cred = string.IsNullOrEmpty(proxy.ProxyCredential.UserName) ? null : proxy.ProxyCredential;
                HttpProxy proxySocket = new HttpProxy(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp, proxy.ProxyAddress, proxy.ProxyPort, cred);
                proxySocket.Connect(host, port);
                return proxySocket;
            }
            if (proxy.ProxyType != ServerVistorType.NoSetProxy && proxy.ProxyAddress != null)
                throw new NotSupportedException("数据服务替身: 不支持的代理类型 " + proxy.ProxyType);
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                IAsyncResult ar = socket.BeginConnect(host, port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(timeout))
                    throw new SocketException((int)SocketError.TimedOut);
                socket.EndConnect(ar);
                return socket;
            }
            catch
            {
                socket.Close();
                throw;
            }
        }

        internal static ProxySetting MakeProxy(ServerVistorType proxyType, string proxyIP, int proxyPort, NetworkCredential credential)
        {
            ProxySetting p = new ProxySetting();
            p.ProxyType = proxyType;
            IPAddress address;
            p.ProxyAddress = IPAddress.TryParse(proxyIP ?? "", out address) ? address : null;
            p.ProxyPort = proxyPort;
            p.ProxyCredential = credential ?? new NetworkCredential();
            return p;
        }
    }

    public static class ConnectUtil
    {
        public static void SetProxyConnection(ServerVistorType proxyType, string proxyIP, int proxyPort, string userName, string password, string domain)
        {
            SocketFactory.ProxyInfo = SocketFactory.MakeProxy(proxyType, proxyIP, proxyPort, new NetworkCredential(userName ?? "", password ?? "", domain ?? ""));
        }

        /// <summary>Whether host:port can be reached through the given proxy.</summary>
        public static bool ProxyConnDetect(string host, int port, ServerVistorType proxyType, string proxyIP, int proxyPort, string userName, string password, string domain)
        {
            return DetectConnSpeed(host, port, proxyType, proxyIP, proxyPort, new NetworkCredential(userName ?? "", password ?? "", domain ?? "")) != int.MaxValue;
        }

        /// <summary>Milliseconds one connection to host:port takes through the proxy; int.MaxValue when it fails.</summary>
        public static int DetectConnSpeed(string host, int port, ServerVistorType proxyType, string proxyAddr, int proxyPort, NetworkCredential proxyCred)
        {
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                SafeClose(SocketFactory.Connect(host, port, 6000, SocketFactory.MakeProxy(proxyType, proxyAddr, proxyPort, proxyCred)));
                return (int)sw.ElapsedMilliseconds;
            }
            catch
            {
                return int.MaxValue;
            }
        }

        public static void SafeClose(Socket socket)
        {
            if (socket == null)
                return;
            try
            {
                if (socket.Connected)
                    socket.Shutdown(SocketShutdown.Both);
            }
            catch
            {
            }
            socket.Close();
        }
    }
}
