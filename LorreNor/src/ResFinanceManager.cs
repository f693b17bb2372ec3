/*
 * Reuses the manager-history decoding of ResFundManager unchanged under another packet type.
 */
namespace LorreNor
{
    public class ResFinanceManager : ResFundManager
    {
    }
}
