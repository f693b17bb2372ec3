/*
 * Picks the deal-detail container for a market: index futures and foreign futures get
 * IndexFutureDealDetailContainer, and any other market type gets DealDatailContainer.
 */
using LorreNor;
using SolveZa.Base;

namespace SolveZa.DealDetail
{
    public class CreateDealDeatilContainerInstance
    {
        public static QuoteControlBase CreateDealDetailInstance(MarketType marketType)
        {
            switch (marketType)
            {
                case MarketType.IndexFuture:
                case MarketType.ForeignFutures:
                    return new IndexFutureDealDetailContainer();
                default:
                    return new DealDatailContainer();
            }
        }
    }
}
