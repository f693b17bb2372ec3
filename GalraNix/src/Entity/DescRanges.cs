/*
 * Holds a mutable list of DescRange cells, empty at construction.
 */
using System.Collections.Generic;

namespace GalraNix.Entity
{
    /// <summary>
    /// 表格描述信息集合
    /// </summary>
    public class DescRanges
    {
        public IList<DescRange> Items = new List<DescRange>();
    }
}
