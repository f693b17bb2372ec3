/*
 * Four implicit values; Button_UP is 0 and the default.
 */
namespace ZalroVo.Uctrol.PopupWindow
{
    public enum ButtonState
    {
        Button_UP,
        Button_Focus,
        Button_Down,
        Button_Disabled
    }
}
