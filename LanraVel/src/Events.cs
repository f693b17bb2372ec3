/*
 * Two event-argument types for connection outcomes: one carries the client and the address it
 * connected to, the other adds a failure reason. The success type can be changed after
 * construction; the failure type cannot.
 */
using System;

namespace LanraVel
{
    /// <summary>
    /// 连接服务器事件参数，连接的EMTcpClient对象和连接的IpAddressPort参数
    /// </summary>
    public class ConnectEventArgs : EventArgs
    {
        /// <summary>
        /// The constructor stores both values as given; null is accepted and later returned as
        /// null.
        /// </summary>
        public ConnectEventArgs(EMTcpClient tcpConnect, IpAddressPort ap)
        {
            this.EMTcpClient = tcpConnect;
            this.Ap = ap;
        }

        private EMTcpClient connect;

        public EMTcpClient EMTcpClient
        {
            get { return connect; }
            set { connect = value; }
        }

        private IpAddressPort ap;

        public IpAddressPort Ap
        {
            get { return ap; }
            set { ap = value; }
        }
    }
    /// <summary>
    /// 连接失败时的事件参数（连接的EMTcpClient，连接的IpAddressPort，和失败原因）
    /// </summary>
    public class ConnectFailEventArgs : EventArgs
    {
        /// <summary>
        /// The setters are private, so the client, address and reason passed here are fixed for the
        /// object's lifetime.
        /// </summary>
        public ConnectFailEventArgs(EMTcpClient Connect, IpAddressPort ap, string reason)
        {
            this.EMTcpClient = Connect;
            this.Ap = ap;
            this.FailReason = reason;
        }

        private EMTcpClient connect;

        public EMTcpClient EMTcpClient
        {
            get { return connect; }
            private set { connect = value; }
        }
        private IpAddressPort ap;

        public IpAddressPort Ap
        {
            get { return ap; }
            private set { ap = value; }
        }
        private string failReason;

        public string FailReason
        {
            get { return failReason; }
            private set { failReason = value; }
        }
    }
}
