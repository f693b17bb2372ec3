/*
 * Two packaging kinds: PackageByDate is 0, PackageByTradingCode is 1.
 */
namespace GalraNix.Globals
{
    public enum DataSourceType
    {
        PackageByDate,
        PackageByTradingCode
    }
}
