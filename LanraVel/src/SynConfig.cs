using System;

namespace LanraVel
{
    /// <summary>
    /// 同步配置项 (no caller reads a member).
    /// </summary>
    [Serializable]
    public class SynConfig
    {

    }
}
