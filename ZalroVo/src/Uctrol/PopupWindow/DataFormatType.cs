/*
 * Four implicit values; Number is 0 and the default.
 */
namespace ZalroVo.Uctrol.PopupWindow
{
    public enum DataFormatType
    {
        Number,
        Percent,
        ScientificNotation,
        Million
    }
}
