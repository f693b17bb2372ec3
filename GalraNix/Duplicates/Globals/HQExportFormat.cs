/*
 * Two export format kinds, implicitly numbered: GpIndex 0, GpMark 1.
 */
namespace GalraNix.Globals
{
    public enum HQExportFormat
    {
        GpIndex,
        GpMark
    }
}
