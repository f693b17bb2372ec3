namespace IxtaLio
{
    /// <summary>
    /// HTTP行情接口类型（HttpQuoteConfig.json 按名称配置各类型的地址和证券类别）
    /// </summary>
    public enum QuoteInterfaceType
    {
        所有类型,
        ETF,
        股票,
        期货,
        港股,
        债券,
        基金,
        指数
    }
}
