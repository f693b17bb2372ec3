/*
 * Reuses the industry-allocation decoding of ResFundHYReport unchanged under another packet type.
 */
namespace LorreNor
{
    public class ResFinanceHYReport : ResFundHYReport
    {
    }
}
