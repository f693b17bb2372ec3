using System;

namespace LanraVel
{
    /// <summary>
    /// 异步查询完成事件参数 (no caller reads a member yet).
    /// </summary>
    public class QueryCompletedEventArgs : EventArgs
    {
    }
}
