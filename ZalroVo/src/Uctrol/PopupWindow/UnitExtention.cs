/*
 * Four implicit values; Percent is 0 and the default.
 */
namespace ZalroVo.Uctrol.PopupWindow
{
    public enum UnitExtention
    {
        Percent,
        PerThousand,
        TenThousand,
        HundredMillion
    }
}
