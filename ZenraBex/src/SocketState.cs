namespace ZenraBex
{
    /// <summary>
    /// Socket连接状态
    /// </summary>
    internal enum SocketState
    {

        /// <summary>
        /// 初始
        /// </summary>
        Initial = 0,

        /// <summary>
        /// 正在使用
        /// </summary>
        Using,

        /// <summary>
        /// 已经使用
        /// </summary>
        Used,

        /// <summary>
        /// 空闲
        /// </summary>
        Idle,
    }
}
