namespace ZenraBex
{
    /// <summary>
    /// IboRepoType 
    /// </summary>
    public enum IboRepoType
    {
        /// <summary>
        /// 拆借
        /// </summary>
         Ibo = 1,
        /// <summary>
        /// 质押式回购
        /// </summary>
        Collateral = 9,
        /// <summary>
        /// 买断式回购
        /// </summary>
        Outright = 10,

    }
}
