namespace ZenraBex
{
    /// <summary>
    /// 连接类型
    /// </summary>
    public enum ConnectType
    {

        /// <summary>
        /// 无
        /// </summary>
        None = 0,

        /// <summary>
        /// Http连接
        /// </summary>
        Http = 1,

        /// <summary>
        /// Socket连接
        /// </summary>
        Socket = 2,

        /// <summary>
        /// .Net Remoting连接
        /// </summary>
        Remoting = 3,
    }
}
