/*
 * Describes one server entry as a mutable record: type, network, name, host, port, URL, order, run
 * time, visitor and connect types, online flag, communication state and two counters. Every
 * property is a plain get/set with no validation or side effects, so callers own all state
 * changes. IsOnLine starts false and the counters start at 0.
 */
using System;
using ZenraBex;

namespace LanraVel
{
    /// <summary>
    /// 服务器
    /// </summary>
    public class Server
    {
        private ServerType _type;
        private ServerNet _net;
        private string _netName;
        private string _name;
        private string _host;
        /// <summary>
        /// The port is kept as text and is not parsed or range-checked here, unlike an int port.
        /// </summary>
        private string _port;
        private string _url;
        /// <summary>
        /// A plain sort value; nothing in this class enforces uniqueness or ordering.
        /// </summary>
        private int _order;
        private long _runTime;
        private ServerVistorType _vistorType;
        private ConnectType _connectType;
        /// <summary>
        /// The explicit false is the same as the default, so a new Server reads as offline until a
        /// caller sets IsOnLine.
        /// </summary>
        private bool _isOnLine = false;
        private CommuationState _csState;
        /// <summary>
        /// 提示次数
        /// </summary>
        private int _remindTime;
        /// <summary>
        /// 断开次数
        /// </summary>
        private int _offtimes;
        public ServerType Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public ServerNet Net
        {
            get { return _net; }
            set { _net = value; }
        }
        public string NetName
        {
            get { return _netName; }
            set { _netName = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }
        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
        /// <summary>
        /// 服务器顺序
        /// </summary>
        public int Order
        {
            get { return _order; }
            set { _order = value; }
        }
        public long RunTime
        {
            get { return _runTime; }
            set { _runTime = value; }
        }
        public ServerVistorType VistorType
        {
            get { return _vistorType; }
            set { _vistorType = value; }
        }
        public ConnectType ConnectType
        {
            get { return _connectType; }
            set { _connectType = value; }
        }
        /// <summary>
        /// 当前服务器是否联机
        /// </summary>
        public bool IsOnLine
        {
            get { return _isOnLine; }
            set { _isOnLine = value; }
        }
        /// <summary>
        /// 通信状态
        /// </summary>
        public CommuationState CsState
        {
            get { return _csState; }
            set { _csState = value; }

        }
        /// <summary>
        /// 服务器重连提示次数
        /// </summary>
        public int RemindTimes
        {
            get { return _remindTime; }
            set { _remindTime = value; }
        }
        /// <summary>
        /// 服务器断开次数
        /// </summary>
        public int Offtimes
        {
            get { return _offtimes; }
            set { _offtimes = value; }
        }

    }
}
