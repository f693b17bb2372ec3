/*
 * Serves as the abstract base for sockets that connect through a proxy server: it derives from
 * Socket and stores the proxy host, port and optional credential for subclasses. Subclasses supply
 * every Connect, BeginConnect and EndConnect overload declared here, presumably running their
 * proxy handshake over this same socket. For that handshake they get helpers to validate a port,
 * encode it as two bytes, and read either an exact byte count or whatever the peer sends next.
 * Both read helpers block on Receive. ProxyHost has to be set before ProxyEndPoint is read.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;

namespace LanraVel
{
    /// <summary>
    /// 抽象代理Socket类
    /// </summary>
    public abstract class ProxySocket:Socket
    {
        #region 构造函数

        /// <summary>
        /// This constructor leaves proxyHost null and proxyPort 0, so both must be set through the
        /// properties before ProxyEndPoint is used, because IPEndPoint rejects a null address.
        /// </summary>
        protected ProxySocket(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType)
            : base(addressFamily, socketType, protocolType)
        {
        }

        protected ProxySocket(
            AddressFamily addressFamily,
            SocketType socketType,
            ProtocolType protocolType,
            IPAddress proxyHost,
            int proxyPort)
            : base(addressFamily, socketType, protocolType)
        {
            this.proxyHost = proxyHost;
            this.proxyPort = proxyPort;
        }

        /// <summary>
        /// Chains to the host/port constructor, so the host and port rules are shared, and then
        /// adds the credential.
        /// </summary>
        protected ProxySocket(
            AddressFamily addressFamily,
            SocketType socketType,
            ProtocolType protocolType,
            IPAddress proxyHost,
            int port,
            NetworkCredential credential)
            : this(addressFamily, socketType, protocolType, proxyHost, port)
        {
            this.proxyCredential = credential;
        }
        #endregion

        #region Socket

        /// <summary>
        /// 获取内部Socket对象
        /// </summary>
        protected Socket InnerSocket
        {
            // Returns this instance itself. The read helpers therefore receive on the very
            // connection the subclass opened, not on a separate socket.
            get { return this; }
        }
        #endregion

        #region 成员变量
        private IPAddress proxyHost;
        private int proxyPort;
        private NetworkCredential proxyCredential;
        #endregion

        #region 代理属性

        /// <summary>
        /// 代理服务器主机地址
        /// </summary>
        public IPAddress ProxyHost
        {
            get
            {
                return proxyHost;
            }
            set
            {
                this.proxyHost = value;
            }
        }

        /// <summary>
        /// 代理服务器端口号
        /// </summary>
        public int ProxyPort
        {
            get
            {
                return proxyPort;
            }
            set
            {
                this.proxyPort = value;
            }
        }

        /// <summary>
        /// 代理服务器终结点
        /// </summary>
        public IPEndPoint ProxyEndPoint
        {
            get
            {
                // Builds a new endpoint on every read, so it reflects the current ProxyHost and
                // ProxyPort values.
                return new IPEndPoint(proxyHost, proxyPort);
            }
        }

        /// <summary>
        /// 代理身份验证凭证
        /// </summary>
        public NetworkCredential ProxyCredential
        {
            get
            {
                return this.proxyCredential;
            }
            set
            {
                this.proxyCredential = value;
            }
        }
        #endregion

        #region implement Interfaces

        /// <summary>
        /// Socket's own methods of these signatures are not virtual, so these declarations hide
        /// them. A call through a ProxySocket-typed reference reaches the subclass, while a call
        /// through a plain Socket reference reaches the base implementation.
        /// </summary>
        public abstract void Connect(EndPoint remoteEP);
        public abstract void Connect(IPAddress host, int port);
        public abstract void Connect(IPAddress[] hosts, int port);
        public abstract void Connect(string host, int port);

        public abstract IAsyncResult BeginConnect(
            EndPoint remoteEP,
            AsyncCallback callback,
            object state);
        public abstract IAsyncResult BeginConnect(
            string host, int port,
            AsyncCallback callback,
            object state);
        public abstract IAsyncResult BeginConnect(
            IPAddress host,
            int port,
            AsyncCallback callback,
            object state);
        public abstract IAsyncResult BeginConnect(
            IPAddress[] hosts,
            int port,
            AsyncCallback callback,
            object state);

        public abstract void EndConnect(IAsyncResult asyncResult);
        #endregion

        #region protected members

        /// <summary>
        /// 检测端口号是否在0～65535范围内
        /// </summary>
        /// <param name="port">请求验证的端口号</param>
        protected void CheckPort(int port)
        {
            // The bounds are inclusive, so 0 and 65535 pass. Anything else throws before any bytes
            // are built.
            if (port < 0 || port > 65535)
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// 将16位无符号整数端口号转换成2字节数组
        /// </summary>
        /// <param name="port">待转换的端口号</param>
        /// <returns></returns>
        protected byte[] PortToBytes(int port)
        {
            byte[] bytes = new byte[2];
            // No range check happens here, and the unchecked cast keeps only the low 16 bits. The
            // result is big-endian, high byte first. For example, port 1080 gives 1080/256 = 4 and
            // 1080%256 = 56, so the bytes are {4, 56}.
            ushort num1 = (ushort)port;
            //port/256 获取高位
            bytes[0] = (byte)(num1 / 256);
            //port%256 获取低位
            bytes[1] = (byte)(num1 % 256);
            return bytes;
        }

        /// <summary>
        /// 从Socket中读取指定长度的数据
        /// </summary>
        /// <param name="count">读取的长度</param>
        /// <returns>返回读取指定字节的数据包</returns>
        protected byte[] ReadBytes(int count)
        {
            byte[] bytes;

            // A count of zero or less throws rather than returning an empty array.
            if (count <= 0)
                throw new ArgumentException();

            bytes = new byte[count];
            int alreadyReadCont = 0;
            // Receive may return fewer bytes than requested, so the loop asks only for the
            // remainder each time, at offset alreadyReadCont, until exactly count bytes are
            // filled.
            while (alreadyReadCont != count)
            {
                int received = InnerSocket.Receive(
                    bytes,
                    alreadyReadCont,
                    count - alreadyReadCont,
                    SocketFlags.None);
                // Receive returns 0 when the peer has closed the connection. Here that is raised
                // as ConnectionReset instead of returning a short array.
                if (received == 0)
                    throw new SocketException((int)SocketError.ConnectionReset);
                alreadyReadCont += received;
            }
            return bytes;
        }

        /// <summary>
        /// 从Socket中读取所有的数据
        /// </summary>
        /// <returns>返回读取的数据包</returns>
        protected byte[] ReadBytes()
        {
            List<byte> listBytes = new List<byte>();
            // Reads in 255-byte chunks and appends them to the list.
            byte[] readBytes = new byte[255];
            int byteReaded = 0;
            while (true)
            {
                byteReaded = this.InnerSocket.Receive(
                    readBytes,
                    0,
                    readBytes.Length,
                    SocketFlags.None);
                if (byteReaded > 0)
                {
                    for (int i = 0; i < byteReaded; i++)
                    {
                        listBytes.Add(readBytes[i]);
                    }

                    // A chunk shorter than the buffer is taken as the end of the data. For
                    // example, a 300-byte reply arrives as 255 + 45 and stops after the 45. A
                    // reply whose length is an exact multiple of 255 leads to one more Receive,
                    // which waits for more data or for the peer to close.
                    if (byteReaded < readBytes.Length)
                        break;
                }
                else
                {
                    // Zero bytes means the peer closed; whatever was collected so far is returned,
                    // possibly an empty array.
                    break;
                }
                
            }
            return listBytes.ToArray();
        }
        #endregion
    }
}
