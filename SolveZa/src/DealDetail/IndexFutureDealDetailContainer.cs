using LorreNor;

namespace SolveZa.DealDetail
{
    /// <summary>
    /// 股指期货与外盘期货的分时成交：与一般分时成交相同的表，价格按合约的小数位数显示
    /// </summary>
    public class IndexFutureDealDetailContainer : DealDatailContainer
    {
        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            Market = Dc.GetMarketType(Code);
        }
    }
}
