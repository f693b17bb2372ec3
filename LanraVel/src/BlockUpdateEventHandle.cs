using System.Collections.Generic;

namespace LanraVel
{
    /// <summary>
    /// 自选板块列表变化
    /// </summary>
    public delegate void BlockUpdateEventHandle();

    /// <summary>
    /// 自选板块成分变化: the block, the codes added or updated, and the codes removed.
    /// </summary>
    public delegate void BlockElementUpdateEventHandle(string blockId, List<string> lstUpdCodes, List<string> lstDelCodes);
}
