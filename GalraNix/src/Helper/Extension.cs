/*
 * Joins any sequence into one comma-separated string.
 */
using System.Text;
using System.Collections.Generic;

namespace GalraNix.Helper
{
    public static class Extension
    {
        /// <summary>
        /// 将一个集合泛型转换成字符串使用,连接起来
        /// </summary>
        /// <typeparam name="T">传入的列表的类型</typeparam>
        /// <param name="args">需要转换的集合</param>
        /// <returns></returns>
        public static string Flatten<T>(IEnumerable<T> args)
        {
            if (args == null)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder();
            foreach (T arg in args)
            {
                // Each item gets a leading comma, and the first comma is then cut: [1,2,3] builds
                // ",1,2,3" and returns "1,2,3". A null sequence gives null and an empty one gives
                // an empty string.
                sb.AppendFormat(",{0}", arg);
            }
            if (sb.Length == 0)
            {
                return string.Empty;
            }
            return sb.Remove(0, 1).ToString();
        }
    }
}
