/*
 * Four layout menu items with implicit values 0 to 3, in order.
 */
using System;

namespace WeltaTia.Entity
{
    /// <summary>
    /// 菜单项与布局项相对应
    /// </summary>
    [Serializable]
    public enum EnumStyleMenu
    {
        Style1,
        Style2,
        Style3,
        Style4
    }
}
