using System;

namespace TalreRo.Utrol
{
    /// <summary>
    /// 专题板块树: the block tree beside the topic tree (system blocks of the topic's category, one block checked).
    /// </summary>
    public class SpecialBlockTreeList : TorroVan.BlockTreeList.BlockTreeList
    {
    }
}
