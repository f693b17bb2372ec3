namespace ZenraBex
{
    /// <summary>
    /// 服务器状态
    /// </summary>
    public enum ServerState
    {
        /// <summary>
        /// 无连接，服务器关闭
        /// </summary>
        Connectless = 0,
        /// <summary>
        /// 正在连接
        /// </summary>
        Connecting,
        /// <summary>
        /// 可以连接
        /// </summary>
        Connectable,
    }
}
