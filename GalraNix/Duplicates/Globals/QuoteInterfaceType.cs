/*
 * Eight quote interface kinds in camelCase, implicitly numbered 0 to 7 in order.
 */
namespace GalraNix.Globals
{
    public enum QuoteInterfaceType
    {
        customStockIndex,
        hkIndex,
        ussIndex,
        bondStockIndex,
        fundStockIndex,
        interestRateIndex,
        blockIndex,
        financialFuturesIndex
    }
}
