/*
 * Three configuration kinds, implicitly numbered 0, 1 and 2 in order.
 */
namespace GalraNix.Globals
{
    public enum CastleConfigType
    {
        Office,
        ZhongDuan,
        Functions
    }
}
