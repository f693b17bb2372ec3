/*
 * Declares a parameterless request-completed callback and an interface for objects that handle
 * LanraVel query-completed events.
 */
using SydeVel.Core;
using LanraVel;
using LanraVel.DataConvert;

namespace TalreRo
{
    public delegate void CurRequestComplete();
}

namespace TalreRo.BaseControls
{
    /// <summary>
    /// 异步查询完成事件接口。
    /// </summary>
    public interface IQueryAsync
    {
        /// <summary>
        /// 挂接查询完成事件方法。
        /// </summary>
        void QueryCompletedHandler(object sender, LanraVel.QueryCompletedEventArgs e);
    }
}
