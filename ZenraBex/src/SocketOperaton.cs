namespace ZenraBex
{
    /// <summary>
    /// Socket异步请求类型
    /// </summary>
    public enum SocketOperaton
    {
        /// <summary>
        /// 连接
        /// </summary>
        Connect = 0,
        /// <summary>
        /// 发送
        /// </summary>
        Send = 1,
        /// <summary>
        /// 接收
        /// </summary>
        Receive = 2,                    // Request for a receive operation.
    }
}
