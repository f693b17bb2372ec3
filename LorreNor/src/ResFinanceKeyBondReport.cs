/*
 * Reuses the heavy-bond decoding of ResKeyBondReport unchanged under another packet type.
 */
namespace LorreNor
{
    public class ResFinanceKeyBondReport:ResKeyBondReport
    {
    }
}
