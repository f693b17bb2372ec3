/*
 * Three shell module names, numbered 0 to 2 in declaration order.
 */
namespace GalraNix.Globals
{
    public enum OfficeModuleName
    {
        excel_shell,
        word_shell,
        office_shell
    }
}
