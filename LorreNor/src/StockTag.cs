namespace LorreNor
{
    /// <summary>
    /// 股票标记（字段 STOCK_TAG 的值）：S1..S9 为数字标记①..⑨，S10 为带文本的标记（列表中以提示框显示文本，
    /// 即 CustomerStock），LHB 为龙虎榜标记
    /// </summary>
    public enum StockTag
    {
        None = 0,
        S1 = 1,
        S2 = 2,
        S3 = 3,
        S4 = 4,
        S5 = 5,
        S6 = 6,
        S7 = 7,
        S8 = 8,
        S9 = 9,
        S10 = 10,
        CustomerStock = S10,
        LHB = 11,
    }
}
