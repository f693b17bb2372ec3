/*
 * Tunnels a socket through an HTTP proxy by sending a CONNECT request for the target host and
 * port, and accepts the tunnel only on a 2xx status line. The synchronous Connect overloads
 * connect to ProxyEndPoint, send the request and parse the reply in one call. The asynchronous
 * path chains BeginConnect, the private Connect callback, SendNegotiate, ReceiveNegotiate and
 * ProtocolComplete, after which the caller's EndConnect rethrows any stored failure. These steps
 * share the callback, result, exception, buffer and receiveBuffer fields, so one instance carries
 * one pending connect at a time. Requests and replies are handled as Windows-1252 text.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Text;

namespace LanraVel
{
    /// <summary>
    /// 标准HTTP/HTTPS代理扩展类
    /// </summary>
    public class HttpProxy : ProxySocket
    {

        /// <summary>
        /// 异步完成回调函数
        /// </summary>
        private AsyncCallback callback;
        /// <summary>
        /// 异步执行结果
        /// </summary>
        private AsyncProxyResult result;
        /// <summary>
        /// 异步连接时的异常对象
        /// </summary>
        private Exception exception;
        /// <summary>
        /// 代理回复的正则表达式
        /// </summary>
        private Regex replyRegex = new Regex(
        @"^HTTP/\d+\.\d+ (?<code>\d\d\d) ?(?<reason>[^\r\n]*)?(\r)?\n", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Collects reply bytes across asynchronous reads. SendNegotiate creates it fresh for each
        /// connect.
        /// </summary>
        List<byte> receiveBuffer;
        /// <summary>
        /// Holds the outgoing CONNECT request until it has been sent, then is replaced by the
        /// 255-byte chunk that each receive fills.
        /// </summary>
        byte[] buffer;

        public HttpProxy(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType)
            : base(addressFamily, socketType, protocolType)
        {
        }

        public HttpProxy(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType, IPAddress proxyHost, int proxyPort)
            : base(addressFamily, socketType, protocolType, proxyHost, proxyPort)
        {
        }

        /// <summary>
        /// When a credential is given, every CONNECT request carries Basic authorization headers.
        /// </summary>
        public HttpProxy(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType, IPAddress proxyHost, int proxyPort, NetworkCredential credential)
            : base(addressFamily, socketType, protocolType, proxyHost, proxyPort,credential)
        {
        }

        #region 公共方法
        /// <summary>
        /// 使用已创建的代理与远程主机建立连接
        /// </summary>
        public override void Connect(EndPoint remoteEP)
        {
            // The TCP connection goes to the proxy, not to the target; the target only appears
            // inside the CONNECT request sent next.
            InnerSocket.Connect(ProxyEndPoint);
            IPEndPoint ep=remoteEP as IPEndPoint;
            byte[] bytes = GetEndPointBytes(remoteEP as IPEndPoint);
            InnerSocket.Send(bytes);

            //处理回复
            bytes = ReadBytes();
            // ProcessReply closes the socket and throws on a malformed or non-2xx reply, so
            // returning normally means the tunnel is open.
            ProcessReply(bytes);
        }

        /// <summary>
        /// 发送的远程主机进行代理连接
        /// </summary>
        /// <param name="host">远程主机IP</param>
        /// <param name="port">远程主机端口</param>
        public override void Connect(IPAddress host ,int port)
        {
            this.Connect(new IPEndPoint(host,port));
        }
        /// <summary>
        /// 连接远程主机
        /// </summary>
        public override void Connect(IPAddress[] hosts,int port)
        {
            if (hosts == null) throw new ArgumentNullException("hosts");
            CheckPort(port);
            IPAddress selectedHost = null;
            foreach (IPAddress host in hosts)
            {
                // Takes the first address whose family matches this socket's AddressFamily, e.g.
                // the IPv4 entry of {IPv6, IPv4} for an IPv4 socket. An empty array, or one with
                // no match, throws ArgumentException.
                if (host.AddressFamily == this.AddressFamily)
                {
                    selectedHost = host;
                    break;
                }
            }
            if (selectedHost == null) throw new ArgumentException();
            Connect(selectedHost, port);
        }

        /// <summary>
        /// 连接远程主机
        /// </summary>
        public override void Connect(string host,int port)
        {
            InnerSocket.Connect(ProxyEndPoint);
            // The host name is sent unresolved, so the proxy does the name lookup.
            byte[] bytes = GetHostPortBytes(host, port);
            InnerSocket.Send(bytes);


            //处理回复
            bytes = ReadBytes();
            ProcessReply(bytes);
        }

        #region 异步方法
        /// <summary>
        /// 发送远程主机进行代理连接
        /// </summary>
        public override IAsyncResult BeginConnect(EndPoint remoteEP, AsyncCallback callback, object state)
        {
            if (remoteEP == null) throw new ArgumentNullException("remoteEP");
            this.callback = callback;
            // The request is built before the proxy connect starts, so the Connect callback can
            // send buffer at once.
            buffer = GetEndPointBytes(remoteEP as IPEndPoint);
            // Connect here is the private IAsyncResult overload, the first step of the
            // asynchronous chain.
            InnerSocket.BeginConnect(ProxyEndPoint, Connect, null);
            result = new AsyncProxyResult(state);
            return result;
        }

        /// <summary>
        /// 异步连接的完成操作
        /// </summary>
        private void ProtocolComplete(Exception exception)
        {
            // On failure the socket is closed before the caller is notified, so a failed connect
            // leaves no half-open proxy connection; on success it stays open as the tunnel.
            if (exception != null)
            {
                Close();
            }
            // EndConnect later wraps and throws this stored exception; null marks success.
            this.exception = exception;
            result.Reset();
            if (callback != null)
            {
                callback(result);
            }
        }

        /// <summary>
        /// 异步连接操作
        /// </summary>
        private void Connect(IAsyncResult ar)
        {
            Exception exception;
            try
            {
                InnerSocket.EndConnect(ar);
            }
            catch (Exception ex)
            {
                // Each failing step ends the operation through ProtocolComplete and returns, so no
                // later step runs.
                exception = ex;
                ProtocolComplete(exception);
                return;
            }
            try
            {
                InnerSocket.BeginSend(buffer, 0, buffer.Length, SocketFlags.None, SendNegotiate, null);
            }
            catch(Exception ex)
            {
                exception = ex;
                ProtocolComplete(exception);
                return;
            }
        }

        /// <summary>
        /// 发送连接请求到代理服务器
        /// </summary>
        private void SendNegotiate(IAsyncResult ar)
        {
            try
            {
                // A partial send counts as failure, reported as a new SocketException, instead of
                // sending the remaining bytes.
                if (InnerSocket.EndSend(ar) < buffer.Length)
                {
                    ProtocolComplete(new SocketException());
                    return;
                }
            }
            catch (Exception exception)
            {
                ProtocolComplete(exception);
                return;
            }
            try
            {
                // buffer is reused for receiving only after the whole request has been sent.
                buffer = new byte[255];
                receiveBuffer = new List<byte>();
                InnerSocket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, ReceiveNegotiate, null);
            }
            catch (Exception exception)
            {
                ProtocolComplete(exception);
            }
        }

        private void ReceiveNegotiate(IAsyncResult asyncResult)
        {
            try
            {
                int bytesReceived = InnerSocket.EndReceive(asyncResult);
                // A read shorter than the 255-byte chunk is taken as the end of the reply. For
                // example, a 300-byte reply arriving as 255 and then 45 bytes is parsed after the
                // second read, as 300 bytes. A read of zero bytes gives whatever has been
                // collected so far, which can be empty, and ProcessReply rejects an empty reply.
                if (bytesReceived < buffer.Length)
                {
                    //收到了个多余的数据?
                    if (bytesReceived > 0)
                    {
                        for (int i = 0; i < bytesReceived; i++)
                        {
                            receiveBuffer.Add(buffer[i]);
                        }
                    }
                    // If ProcessReply throws, control goes to the catch below, so a rejected reply
                    // reaches the caller as the stored exception.
                    ProcessReply(receiveBuffer.ToArray());
                    ProtocolComplete(null);
                }
                else
                {
                    for (int i = 0; i < bytesReceived; i++)
                    {
                        receiveBuffer.Add(buffer[i]);
                    }
                    // A read that fills the whole chunk always asks for more, since the reply may
                    // continue.
                    InnerSocket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, ReceiveNegotiate, buffer);
                }
            }
            catch (Exception exception)
            {
                ProtocolComplete(exception);
            }
        }

        /// <summary>
        /// 异步方法，与代理服务器建立连接
        /// </summary>
        public override IAsyncResult BeginConnect(string host, int port, AsyncCallback callback, object state)
        {
            if (host == null) throw new ArgumentNullException("host");
            this.callback = callback;
            buffer = GetHostPortBytes(host, port);
            InnerSocket.BeginConnect(ProxyEndPoint, Connect, null);
            result = new AsyncProxyResult(state);
            return result;
        }

        /// <summary>
        /// 异步方法，与代理服务器建立连接
        /// </summary>
        public override IAsyncResult BeginConnect(IPAddress host, int port, AsyncCallback callback, object state)
        {
            if (host == null) throw new ArgumentNullException();

            CheckPort(port);
            return BeginConnect(new IPEndPoint(host, port), callback, state);
        }

        /// <summary>
        /// 异步方法，连接代理服务器
        /// </summary>
        public override IAsyncResult BeginConnect(IPAddress[] hosts, int port, AsyncCallback callback, object state)
        {
            // Picks the target address the same way as the synchronous Connect(IPAddress[], int).
            if (hosts == null) throw new ArgumentNullException("hosts");
            CheckPort(port);
            IPAddress selectedHost = null;
            foreach (IPAddress host in hosts)
            {
                if (host.AddressFamily == this.AddressFamily)
                {
                    selectedHost = host;
                    break;
                }
            }
            if (selectedHost == null) throw new ArgumentException();
            return BeginConnect(new IPEndPoint(selectedHost, port), callback, state);
        }

        /// <summary>
        /// 终止一个异步连接的操作
        /// </summary>
        public override void EndConnect(IAsyncResult asyncResult)
        {
            if (asyncResult == null) throw new ArgumentNullException();
            // EndConnect does not wait; it may be called only once the operation is completed, for
            // example from the callback.
            if (!asyncResult.IsCompleted) throw new ArgumentException();
            if (exception != null)
            {
                // Any failure, whether from the socket or from the protocol, is rethrown as
                // ProxyException with the original as its inner exception.
                throw new ProxyException(exception.Message, exception);
            }
        }
        #endregion
        #endregion

        #region 私有方法
        /// <summary>
        /// 获得发送到代理服务器的指定IP、端口的字符串
        /// </summary>
        private byte[] GetEndPointBytes(IPEndPoint ep)
        {
            //如果为无授权标记
            if (ProxyCredential == null)
            {
                // With no credential the request is just the CONNECT line and a matching Host
                // header, e.g. for port 443: "CONNECT host:443 HTTP/1.1", then "Host: host:443",
                // then a blank line that ends the headers.
                return Encoding.GetEncoding(1252).GetBytes(
                    string.Format(
                    "CONNECT {0}:{1} HTTP/1.1\r\nHost: {0}:{1}\r\n\r\n",
                    ep.Address,
                    ep.Port
                    )
                );
            }
            else//有授权标记
            {
                // Basic credentials are the Base64 of "UserName:Password" in Windows-1252. They
                // are sent both as Authorization and as Proxy-Authorization.
                string baseCredentials = Convert.ToBase64String(
                    Encoding.GetEncoding(1252).GetBytes(ProxyCredential.UserName + ":" + ProxyCredential.Password));
                return Encoding.GetEncoding(1252).GetBytes(
                    string.Format(
                    "CONNECT {0}:{1} HTTP/1.1\r\nHost: {0}:{1}\r\nAuthorization: Basic {2}\r\nProxy-Authorization: Basic {2}\r\n\r\n",
                    ep.Address,
                    ep.Port,
                    baseCredentials
                    )
                );
            }
        }

        /// <summary>
        /// Builds the same request as GetEndPointBytes, with a host name string in place of the IP
        /// address.
        /// </summary>
        private byte[] GetHostPortBytes(string host, int hostPort)
        {
            //如果为无授权标记
            if (ProxyCredential == null)
            {
                return Encoding.GetEncoding(1252).GetBytes(
                    string.Format(
                    "CONNECT {0}:{1} HTTP/1.1\r\nHost: {0}:{1}\r\n\r\n",
                    host,
                    hostPort
                    )
                );
            }
            else//有授权标记
            {
                string baseCredentials = Convert.ToBase64String(
                    Encoding.GetEncoding(1252).GetBytes(ProxyCredential.UserName + ":" + ProxyCredential.Password));
                return Encoding.GetEncoding(1252).GetBytes(
                    string.Format(
                    "CONNECT {0}:{1} HTTP/1.1\r\nHost: {0}:{1}\r\nAuthorization: Basic {2}\r\nProxy-Authorization: Basic {2}\r\n\r\n",
                    host,
                    hostPort,
                    baseCredentials
                    )
                );
            }
        }

        /// <summary>
        /// 处理收到的代理回复的信息
        /// </summary>
        private void ProcessReply(byte[] bytes)
        {
            // The reply must start with a status line such as "HTTP/1.1 200 Connection
            // established", matched without regard to case. Anything shorter than 14 bytes, the
            // length of "HTTP/1.1 200" plus CRLF, is rejected as a protocol violation.
            string reply = Encoding.GetEncoding(1252).GetString(bytes);
            Match match = replyRegex.Match(reply);
            if (bytes.Length < 14 || match.Groups.Count != 4)
            {
                Close();
                throw new ProtocolViolationException();
            }
            // code is three digits by the regex. For example, 407 or 502 closes the socket and
            // throws ProxyException carrying the whole reply text, while 200 returns normally.
            int code = int.Parse(match.Groups["code"].Value);
            string reason = match.Groups["reason"].Value;
            if (code < 200 || code > 299)
            {
                Close();
                throw new ProxyException(reply);
            }
        }
        #endregion
    }
}
