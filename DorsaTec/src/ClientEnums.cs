using EmSocketClient;

namespace DorsaTec
{
    /// <summary>
    /// 客户端的连接状态
    /// </summary>
    public enum ConnectStatus
    {
        /// <summary>
        /// OK is 0 in both enums, so a default value means no error.
        /// </summary>
        OK = 0,
        /// <summary>
        /// 未连接
        /// </summary>
        UnConnect = 1,
        /// <summary>
        /// 正在连延时大
        /// </summary>
        Delay  = 2

    }
    public enum SocketErrorType
    {
        OK = 0,
        /// <summary>
        /// Error codes start at 101; 109 covers everything else.
        /// </summary>
        PingError = 101,
        DisConnect = 102,
        DisQuery  = 103,
        Other = 109,

    }
}
