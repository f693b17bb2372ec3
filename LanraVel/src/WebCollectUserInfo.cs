using System;

namespace LanraVel
{
    /// <summary>
    /// 网页收藏用户数据 (no caller reads a member).
    /// </summary>
    [Serializable]
    public class WebCollectUserInfo
    {

    }
}
