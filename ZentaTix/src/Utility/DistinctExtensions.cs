using System;
using System.Collections.Generic;
using System.Linq;

namespace ZentaTix.Utility
{
    /// <summary>
    /// Keeps the first item of each group the predicate deems equal, in source order. Evaluation is
    /// deferred until the result is enumerated.
    /// </summary>
    public static class DistinctExtensions
    {
        /// <summary>
        /// 定制的类型为Source序列的和相关PredCicate实例相关的类别属性去重操作...
        /// Remove Duplicate Data In CurrentSource Based On Selected DataSource(e.g:remove recurrent currency type)
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static IEnumerable<TSource> Distinct<TSource>(this IEnumerable<TSource> source, Func<TSource, TSource, bool> predicate)
        {
            // 知识点：使用构造函数实例化对象、使用对象初始化器来实现，:表达式可以作为委托使用
            return source.Distinct(new PredicateEqualityComparer<TSource>(predicate));
        }
    }
}
