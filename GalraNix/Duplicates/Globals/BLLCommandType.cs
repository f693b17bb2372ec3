/*
 * Two command kinds, explicitly numbered: Common is 0, Initialize is 1.
 */
namespace GalraNix.Globals
{
    public enum BLLCommandType
    {
        Common=0,
        Initialize=1
    }
}
