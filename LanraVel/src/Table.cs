using System;

namespace LanraVel
{
    /// <summary>
    /// 同步的数据表 (no caller reads a member).
    /// </summary>
    [Serializable]
    public class Table
    {

    }
}
