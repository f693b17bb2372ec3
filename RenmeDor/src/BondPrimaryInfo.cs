/*
 * Groups a bond's code, coupon kind, trading market and tax type.
 */
namespace RenmeDor
{
    public class BondPrimaryInfo
    {
        public string BondCode;
        public ZenraBex.CouponKind BondType;
        public TradeMarketType TradeMarket;
        public string TaxBondType;
    }
}
