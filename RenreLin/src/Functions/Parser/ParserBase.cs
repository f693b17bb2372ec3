/*
 * Shared base for the function parsers: each subclass implements Parse, and all of them split the
 * argument text with ParseParametersToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RenreLin.OfficeData;
using BrisaTia.Utils;

namespace RenreLin.Functions.Parser
{
    /// <summary>
    /// 函数解析器的基类
    /// </summary>
    public abstract class ParserBase
    {
        /// <summary>
        /// 解析函数
        /// </summary>
        /// <param name="functionString">函数语句</param>
        /// <param name="category">类别</param>
        /// <returns></returns>
        public abstract FFMappingFunction Parse(string functionString, string category);

        /// <summary>
        /// 将字符序列解析为字符串数组
        /// </summary>
        /// <param name="parameters">参数字符序列</param>
        /// <returns></returns>
        public static List<string> ParseParametersToList(IEnumerable<char> parameters)
        {
            char[] parameterschars = DataHelper.ConvertIEnumerable2List<char>(parameters).ToArray();
            List<string> paramList = new List<string>();

            // pos counts double quotes; an odd count means the scan is inside a quoted string.
            int pos = 0;
            int currentPos = 0;
            StringBuilder sb = new StringBuilder();
            bool nested = false;
            // Splits on commas outside quotes and outside braces, trimming each piece and keeping
            // its quotes and braces. Example: 1,"a,b",{2,3} gives 1, "a,b" and {2,3}. Empty input
            // gives an empty list, so "F()" has no parameters.
            foreach (char c in parameterschars)
            {
                currentPos++;
                if (c.CompareTo('\"') == 0)
                {
                    pos++;
                }

                // Braces use one flag instead of a depth count, so the first '}' ends protection
                // even inside nested braces. Braces inside quotes also toggle the flag.
                if (c.CompareTo('{') == 0)
                {
                    nested = true;
                }
                if (c.CompareTo('}') == 0)
                {
                    nested = false;
                }

                // The last character always closes the current piece and is added to it, which is
                // how the final argument is stored. A comma in that last position is kept in the
                // last piece.
                if (c.CompareTo(',') == 0 && pos % 2 == 0 && !nested || currentPos.CompareTo(parameterschars.Length) == 0)
                {
                    if (currentPos.CompareTo(parameterschars.Length) == 0)
                    {
                        sb.Append(c);
                    }
                    paramList.Add(sb.ToString().Trim());
                    sb = new StringBuilder();
                }
                else
                {
                    sb.Append(c);
                }
            }
            return paramList;
        }
    }
}
