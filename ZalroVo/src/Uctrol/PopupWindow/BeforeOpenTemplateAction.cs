/*
 * Na is -1, so the default value 0 is Append, not Na.
 */
namespace ZalroVo.Uctrol.PopupWindow
{
    public enum BeforeOpenTemplateAction
    {
        Na = -1,
        Append = 0,
        Replace = 1
    }
}
