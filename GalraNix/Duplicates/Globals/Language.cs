/*
 * Two language kinds, explicitly numbered: CSharp 0, EMFunction 1.
 */
namespace GalraNix.Globals
{
    public enum Language
    {
        CSharp=0,
        EMFunction=1       
    }
}
