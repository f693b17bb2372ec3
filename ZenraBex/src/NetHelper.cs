/*
 * Looks up the machine's own host name through DNS and takes the first address that is not IPv6,
 * returning it either as an IPEndPoint on a given port or as a string. It also exposes the system
 * web proxy. Both lookup methods filter the address list the same way but differ when nothing
 * matches.
 */
using System;
using System.Net.Sockets;

using System.Net;

namespace ZenraBex
{
    /// <summary>
    /// 网络助手
    /// </summary>
    public static class NetHelper
    {

        /// <summary>
        /// 获取本机IP
        /// </summary>
        /// <param name="port">端口</param>
        /// <returns>IPEndPoint</returns>
        public static IPEndPoint GetLocalEndPoint(int port)
        {
            IPHostEntry host = Dns.GetHostEntry(Environment.MachineName);
            // Stays null when no address passes the filter, so callers must check it before use.
            IPEndPoint EndPoint = null;
            foreach (IPAddress ip in host.AddressList)
            {
                // The second test already rules out every IPv6 address, link-local or not, so only
                // non-IPv6 families such as IPv4 can qualify.
                if (!ip.IsIPv6LinkLocal && ip.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    EndPoint = new IPEndPoint(ip, port);
                    break;
                }
            }
            return EndPoint;
        }

        /// <summary>
        /// 取本机IP
        /// </summary>
        /// <param name="isLocal">是否获取本机IP</param>
        /// <returns>IP或机名</returns>
        public static string GetIP(bool isLocal)
        {
            // Starts as the machine name and is returned unchanged if no address qualifies.
            string localName = Environment.MachineName;
            IPHostEntry host = Dns.GetHostEntry(localName);

            foreach (IPAddress ip in host.AddressList)
            {
                if (!ip.IsIPv6LinkLocal && ip.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    localName = ip.ToString();
                    break;
                }
            }
            return localName;
        }

        /// <summary>
        /// 获取默认IWebProxy
        /// 代理服务器设置，支持Internet Explorer 来设置代理服务器,.net 2.0以上才支持，要引用system.Net
        /// </summary>
        /// <returns>IWebProxy</returns>
        public static IWebProxy GetWebProxy()
        {
            //创建代理服务器对象，3.5以上用这个
            return WebRequest.GetSystemWebProxy();
        }

    }
}
