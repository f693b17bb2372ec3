/*
 * Reuses the heavy-stock decoding of ResFundHeaveStockReport unchanged under another packet type.
 */
namespace LorreNor
{
    public class ResFinanceHeaveStockReport : ResFundHeaveStockReport
    {
    }
}
