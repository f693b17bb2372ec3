namespace ZenraBex
{
    /// <summary>
    /// 代理类型
    /// </summary>
    public enum ProxyType
    {

        /// <summary>
        /// 默认IIS代理服务器
        /// </summary>
        webProxy = 0,
        /// <summary>
        /// Http代理
        /// </summary>
        HttpProxy,
        /// <summary>
        /// Socket4代理
        /// </summary>
        Socket4,
        /// <summary>
        /// Socket5代理
        /// </summary>
        Socket5,
        /// <summary>
        /// Standard标准
        /// </summary>
        Standard=999,
    }
}
