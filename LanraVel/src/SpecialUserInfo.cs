using System;

namespace LanraVel
{
    /// <summary>
    /// 专题用户数据 (no caller reads a member).
    /// </summary>
    [Serializable]
    public class SpecialUserInfo
    {

    }
}
