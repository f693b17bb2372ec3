/*
 * Four Office products, implicitly numbered 0 to 3 in order.
 */
namespace GalraNix.Globals
{
    public enum OfficeProduct
    {
        Excel,
        Word,
        PowerPoint,
        OutLook
    }
}
