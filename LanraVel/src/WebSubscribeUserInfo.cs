using System;

namespace LanraVel
{
    /// <summary>
    /// 网页订阅用户数据 (no caller reads a member).
    /// </summary>
    [Serializable]
    public class WebSubscribeUserInfo
    {

    }
}
