namespace LanraVel
{
    /// <summary>
    /// 计算样本所属的品种类别 (CalIndexArgument.Block). Not LanraVel.Block.BlockType, which is the
    /// block-category record class. GPStock is the stock category and OpenFund the fund one.
    /// </summary>
    public enum BlockType
    {
        Unknown = 0,
        STOCK = 1,
        GPStock = 1,
        BOND = 2,
        FUND = 3,
        OpenFund = 3,
        Industry = 4,
    }
}
