/*
 * Provides two string helpers. Join concatenates a collection with a separator character and
 * returns an empty string for null or empty input. SplitString splits on a character, using a
 * comma by default, drops empty pieces and returns null for null or empty input. Requestor uses
 * SplitString to break '#'-separated commands into sub-commands.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ZenraBex
{
    public static class StringHelper
    {
        /// <summary>
        /// 将字符串集合拼接成一个字符串
        /// </summary>
        /// <param name="strList"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static string Join(ICollection<string> strList, char separator)
        {
            StringBuilder target = null;
            if (strList != null && strList.Count > 0)
            {
                target = new StringBuilder(128);
                foreach (string s in strList)
                {
                    // Every item is followed by the separator, and the trailing one is removed at
                    // the end: ["a","b"] becomes "a,b," and then "a,b". A null item contributes
                    // only the separator.
                    target.Append(s + separator);
                }
            }
            return target == null ? string.Empty : target.Remove(target.Length - 1, 1).ToString();
        }

        /// <summary>
        /// 以分隔符分割字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public static string[] SplitString(string str, char c)
        {
            string[] parts = null;
            if (!string.IsNullOrEmpty(str))
            {
                char[] separators = new char[] { c };
                // Empty pieces are dropped, so "a,,b" gives ["a","b"] and the later items shift
                // down in index.
                parts = str.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            }
            return parts;
        }

        /// <summary>
        /// 用逗号分割字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string[] SplitString(string str)
        {
            return SplitString(str, ',');
        }
    }
}
