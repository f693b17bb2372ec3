/*
 * Wraps a list of DescRange items in a public field that callers can modify or replace.
 */
using System.Collections.Generic;

namespace GalraNix.Entity
{
    /// <summary>
    /// 实体容器对象
    /// </summary>
    public class DescRanges
    {
        public IList<DescRange> Items = new List<DescRange>();
    }
}
