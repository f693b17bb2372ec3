using System;

namespace LanraVel
{
    /// <summary>
    /// 板块明细用户数据 (no caller reads a member).
    /// </summary>
    [Serializable]
    public class BlockDetailsUserInfo
    {

    }
}
