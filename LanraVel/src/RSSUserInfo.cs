using System;

namespace LanraVel
{
    /// <summary>
    /// RSS订阅用户数据 (no caller reads a member).
    /// </summary>
    [Serializable]
    public class RSSUserInfo
    {

    }
}
