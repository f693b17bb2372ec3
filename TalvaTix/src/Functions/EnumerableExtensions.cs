using System.Collections.Generic;

namespace TalvaTix.Functions
{
    /// <summary>
    /// 参数序列的拼接
    /// </summary>
    internal static class EnumerableExtensions
    {
        /// <summary>
        /// 按顺序以逗号连接，如 {"A","B"} 为 "A,B"
        /// </summary>
        internal static string Flatten(this IEnumerable<string> items)
        {
            return string.Join(",", items);
        }
    }
}
