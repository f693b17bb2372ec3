namespace RenmeDor
{
    /// <summary>
    /// 市场代码
    /// </summary>
    public enum TradeMarketType
    {
        #region 枚举
        /// <summary>
        /// 上证
        /// </summary>
        ShangHaiMarket,
        /// <summary>
        /// 深证
        /// </summary>
        ShenZhenMarket,
        /// <summary>
        /// 场外
        /// </summary>
        OverCounter,
        /// <summary>
        /// 银行间
        /// </summary>
        BankMarket
        #endregion
    };
}
