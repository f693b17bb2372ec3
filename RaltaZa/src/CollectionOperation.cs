/*
 * List-based set helpers for any element type. Each method walks setA in order and tests
 * membership with List.Contains, which uses T's default equality. For EssayBase that means two
 * articles with the same Link count as the same item. Results are always new lists, the inputs are
 * left unchanged, and duplicates inside setA are carried through.
 */
using System;
using System.Collections.Generic;

namespace RaltaZa
{
    /// <summary>
    /// 集合类，可以做一些交集，并集的操作。
    /// </summary>
    public sealed class CollectionOperation
    {
        // 返回：交集
        public static List<T> Intersect<T>(List<T> setA, List<T> setB)
        {
            // Duplicates and order of setA are kept: A=[1,2,2] with B=[2,3] gives [2,2].
            List<T> result = new List<T>();
            foreach (T t1 in setA)
            {
                if (setB.Contains(t1))
                {
                    result.Add(t1);
                }
            }
            return result;
        }

        // 返回：B不足A的部分
        public static List<T> Except<T>(List<T> setA, List<T> setB)
        {
            // Only the items of setA missing from B are kept; items that appear only in B are
            // ignored, so A=[1,2], B=[2,3] gives [1].
            List<T> result = new List<T>();
            foreach (T t1 in setA)
            {
                if (!setB.Contains(t1))
                {
                    result.Add(t1);
                }
            }
            return result;
        }

        // 返回：并集
        public static List<T> Union<T>(List<T> setA, List<T> setB)
        {
            List<T> result = new List<T>();
            // All of setA goes in unfiltered, and then only items of setB not already present are
            // appended: A=[1,2,2], B=[2,3] gives [1,2,2,3].
            result.AddRange(setA);
            foreach (T t1 in setB)
            {
                if (!result.Contains(t1))
                {
                    result.Add(t1);
                }
            }
            return result;
        }

        /// <summary>
        /// Splits setA in one pass into what Intersect and Except would return. For example,
        /// A=[1,2] with B=[2] yields intersect [2] and subAB [1].
        /// </summary>
        public static void IntersectAndExcept<T>(List<T> setA, List<T> setB, out List<T> intersect, out List<T> subAB)
        {
            intersect = new List<T>();
            subAB = new List<T>();
            foreach (T t1 in setA)
            {
                if (setB.Contains(t1))
                {
                    intersect.Add(t1);
                }
                else
                {
                    subAB.Add(t1);
                }
            }
        }
    }
}
