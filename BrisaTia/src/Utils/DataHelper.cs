/*
 * Provides static helpers that turn lists, arrays and dictionaries into strings or new lists,
 * compare collections, read and write whole text files, and find substring positions. The methods
 * are independent of each other and keep no state. The collection methods do not guard against
 * null arguments.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace BrisaTia.Utils
{
    /// <summary>
    /// 数据处理辅助类
    /// </summary>
    public class DataHelper
    {
        /// <summary>
        /// 将List类型转换字符串并进行分割,list末尾会附带分割符,需注意
        /// </summary>
        public static string ConvertList2String<T>(IList<T> list, string splier)
        {
            // An empty list returns early; without this, Remove below would be called with index
            // -1 and throw.
            if (list.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();
            foreach (T t in list)
            {
                // Each item is followed by the separator, e.g. {1,2} with "," builds "1,2,", and
                // the last character is then dropped, giving "1,2".
                builder.AppendFormat("{0}{1}", t, splier);
            }
            builder.Remove(builder.Length - 1, 1);
            return builder.ToString();
        }

        /// <summary>
        /// 转化为字符串，并且排除空项
        /// </summary>
        public static string ConvertList2StringExceptEmpty(IList<string> list, string splier)
        {
            if (list.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();
            foreach (string t in list)
            {
                // Null and empty strings are skipped, and the trailing separator is kept, so
                // {"a","","b"} with "," returns "a,b," and a list holding only empty strings
                // returns "".
                if (!string.IsNullOrEmpty(t))
                {
                    builder.AppendFormat("{0}{1}", t, splier);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// 将类型转化为字符串
        /// </summary>
        public static string ConvertList2String(List<KeyValuePair<string, string>> list, string splier)
        {
            if (list.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, string> t in list)
            {
                // Only the keys are written; the values are ignored.
                builder.AppendFormat("{0}{1}", t.Key, splier);
            }
            builder.Remove(builder.Length - 1, 1);
            return builder.ToString();
        }

        /// <summary>
        /// 两个集合中元素是否相同无论位置（两个对比的集合元素是对等的，没有重复元素）,该方法并没有实现Collection的null判断
        /// </summary>
        public static bool ScrambledEquals<T>(ICollection<T> list1, ICollection<T> list2)
        {
            if (!list1.Count.Equals(list1.Count))
            {
                return false;
            }

            // Counts each element of list1, then subtracts one for each matching element of list2;
            // any element of list2 absent from list1 returns false at once.
            Dictionary<T, int> tmp = new Dictionary<T, int>();

            foreach (T t in list1)
            {
                if (tmp.ContainsKey(t))
                {
                    tmp[t]++;
                }
                else
                {
                    tmp.Add(t, 1);
                }
            }


            foreach (T t in list2)
            {
                if (tmp.ContainsKey(t))
                {
                    tmp[t]--;
                }
                else
                {
                    return false;
                }
            }

            // A repeated element in list1 leaves the dictionary with fewer entries than list1 has
            // items, so only duplicate-free collections can compare equal.
            if (tmp.Count != list1.Count)
            {
                return false;
            }

            // A count left non-zero means an element occurred a different number of times in the
            // two collections, e.g. list1 {a,b} against list2 {a,a} leaves a at -1 and b at 1.
            foreach (var t in tmp)
            {
                if (t.Value != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 两个集合中元素是否相同位置,该方法并没有实现Collection的null判断
        /// </summary>
        public static bool SequenceEquals<T>(IList<T> list1, IList<T> list2)
        {
            if (!list1.Count.Equals(list2.Count))
            {
                return false;
            }

            for (int i = 0; i < list1.Count; i++)
            {
                // Equals is called on list1's element, so a null element in list1 throws
                // NullReferenceException.
                if (!list1[i].Equals(list2[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 读取纯文本格式文件中的内容
        /// </summary>
        public static string ReadFile(string path)
        {
            string content = null;

            // A missing file returns null rather than an empty string or an exception.
            if (File.Exists(path))
            {
                // FileShare.ReadWrite lets the file open even while another process has it open
                // for writing.
                using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read,
                    FileShare.ReadWrite, 1000, true))
                {
                    using (StreamReader reader = new StreamReader(fileStream))
                    {
                        content = reader.ReadToEnd();
                    }
                }
            }

            return content;
        }

        public static void WriteFile(string path, string content)
        {
            // FileMode.Create creates the file or truncates an existing one, so old contents are
            // replaced, not appended to.
            using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite,
                FileShare.ReadWrite, 1000, true))
            {
                using (StreamWriter writer = new StreamWriter(fileStream))
                {
                    writer.Write(content);
                }
            }
        }
        /// <summary>
        /// 返回字符串中所有匹配的字符索引集合
        /// </summary>
        public static int[] FindAll(string searchedStr, string matchStr, int startPos)
        {
            int num = -1;
            int i = 0;
            List<int> list = new List<int>();
            do
            {
                // Ordinal comparison, so matching is char by char with no culture rules.
                num = searchedStr.IndexOf(matchStr, startPos, StringComparison.Ordinal);
                if (num > -1)
                {
                    // Restarting one character after each hit keeps overlapping matches:
                    // FindAll("aaa", "aa", 0) finds 0, then 1, then stops, returning {0, 1}.
                    startPos = num + 1;
                    i++;
                    list.Add(num);
                }
            }
            while (num > -1 && startPos < searchedStr.Length);
            return list.ToArray();
        }
        #region
        public static bool IsContains(string[] ArrayFileType, string FileFormat)
        {
            bool flag = false;
            foreach (string str in ArrayFileType)
            {
                // string.Equals is ordinal and case-sensitive, so "PDF" does not match "pdf".
                if (FileFormat.Equals(str))
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        public static List<string> ConvertDictionaryKeys2List(Dictionary<string, string> dics)
        {
            List<string> SecurityKeysList = new List<string>();
            foreach (KeyValuePair<string, string> dic in dics)
            {
                SecurityKeysList.Add(dic.Key);
            }
            return SecurityKeysList;
        }
        /// <summary>
        /// 将一个List集合转换为List<T>类型
        /// </summary>
        public static List<T> ConvertIEnumerable2List<T>(IEnumerable<T> dics)
        {
            List<T> SecurityKeysList = new List<T>();
            foreach (T dic in dics)
            {
                SecurityKeysList.Add(dic);
            }
            return SecurityKeysList;
        }

        public static List<T> ConvertIList2List<T>(IList<T> dics)
        {
            List<T> SecurityKeysList = new List<T>();
            foreach (T dic in dics)
            {
                SecurityKeysList.Add(dic);
            }
            return SecurityKeysList;
        }

        public static List<T> ConvertArray2List<T>(T[] arrays)
        {
            List<T> SecurityKeysList = new List<T>();
            foreach (T array in arrays)
            {
                SecurityKeysList.Add(array);
            }
            return SecurityKeysList;
        }
        /// <summary>
        /// 获取集合元素数
        /// </summary>
        public static int GetEnumerableElementCount<T>(IEnumerable<T> arrays)
        {
            // Counts by walking the whole sequence, which uses up one enumeration of it.
            int count = 0;
            foreach (T array in arrays)
            {
                count++;
            }
            return count;
        }

        /// <summary>
        /// 将一个列表数据转换为数组
        /// </summary>
        public static T[] ConvertList2Array<T>(IList<T> arrays)
        {
            List<T> SecurityKeysList = new List<T>();
            foreach (T array in arrays)
            {
                SecurityKeysList.Add(array);
            }
            return SecurityKeysList.ToArray();
        }
        /// <summary>
        /// 将数组前topN个元素删除，返回后面的元素，将数组转换为List
        /// </summary>
        public static List<T> SkipFirstNElementInArray<T>(T[] arrays, int topN)
        {
            List<T> SecurityKeysList = new List<T>();
            // If topN is at least the array length, the loop never runs and an empty list comes
            // back; a negative topN makes arrays[i] throw.
            for (int i = topN; i < arrays.Length; i++)
            {
                SecurityKeysList.Add(arrays[i]);
            }
            return SecurityKeysList;
        }

        public static List<T> SelectDistinctOfList<T>(List<T> list)
        {
            List<T> templist = new List<T>();
            foreach (T s in list)
            {
                // Keeps the first occurrence of each value in its original order: {b,a,b} gives
                // {b,a}.
                if (!templist.Contains(s))
                {
                    templist.Add(s);
                }
            }

            return templist;
        }
        #endregion
    }
}
