/*
 * Lists three block filter choices; their values are implicit, starting at zero in the order
 * shown.
 */
using System.Windows.Forms;
using LanraVel;
using PelveNor.Comm;
using QuateMex;

namespace PelveNor
{
    public enum BlockFilterType
    {
        /// <summary>不过滤，保持不变</summary>
        NoFilter,
        /// <summary>复制上一版本过滤方式</summary>
        KeepCurrent,
        /// <summary>使用默认或指定的版本对点进行过滤</summary>
        Use,
    };
}
