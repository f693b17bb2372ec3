namespace LanraVel
{
    /// <summary>
    /// IP地址端口类
    /// </summary>
    public class IpAddressPort
    {
        /// <summary>
        /// 无参构造方法
        /// </summary>
        public IpAddressPort()
        { }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="hostName"></param>
        /// <param name="port"></param>
        public IpAddressPort(string hostName, int port)
        {
            // Both values are stored as given. Nothing checks the host string, and any int,
            // including a negative one, is accepted as the port.
            HostName = hostName;
            Port = port;
        }

        private string _hostName;
        /// <summary>
        /// IP地址
        /// </summary>
        public string HostName
        {
            get { return _hostName; }
            set { _hostName = value; }
        }

        private int _port;
        /// <summary>
        /// 端口
        /// </summary>
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public override string ToString()
        {
            return HostName + ":" + Port;
        }
    }
}
