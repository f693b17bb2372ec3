using System;

namespace LanraVel
{
    /// <summary>
    /// 期限结构用户数据 (no caller reads a member).
    /// </summary>
    [Serializable]
    public class TermStructureUserInfo
    {

    }
}
