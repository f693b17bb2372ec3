namespace QuateMex.Util
{
    /// <summary>
    /// 基金二级子项
    /// </summary>
    public enum FundSubType
    {
        /// <summary>
        /// 银行理财
        /// </summary>
        BankFinancial = 0,

        /// <summary>
        /// 券商理财
        /// </summary>
        BrokerageFinancial = 1,

        /// <summary>
        /// 保险理财
        /// </summary>
        InsuranceFinancial = 2,

        /// <summary>
        /// 阳光私募
        /// </summary>
        SunshinePrivate = 3,

        /// <summary>
        /// 信托理财
        /// </summary>
        TrustFinancial = 4,

        /// <summary>
        /// 无子类型
        /// </summary>
        None = 5,
    }
}
