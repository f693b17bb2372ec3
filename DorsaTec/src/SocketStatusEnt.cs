/*
 * Holds one service's connection details as plain settable properties: its name, IP, port,
 * connection status, error type and connect time.
 */
namespace DorsaTec
{
    public class SocketStatusEnt
    {
        private string serviceName;
        private string serviceIP;
        /// <summary>
        /// The port is kept as text here, while TcpServerEntity exposes Port as an int.
        /// </summary>
        private string servicePort;
        private ConnectStatus status;
        private SocketErrorType errorType;
        /// <summary>
        /// The class sets no unit or epoch for this value; it only stores the number it is given.
        /// </summary>
        private long connectTime;

        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }
        public string ServiceIP
        {
            get { return serviceIP; }
            set { serviceIP = value; }
        }
        public string ServicePort
        {
            get { return servicePort; }
            set { servicePort = value; }
        }
        public ConnectStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        public SocketErrorType ErrorType
        {
            get { return errorType; }
            set { errorType = value; }
        }
        public long ConnectTime
        {
            get { return connectTime; }
            set { connectTime = value; }
        }
    }
}
