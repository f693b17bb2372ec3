/*
 * Base for parsers run on a worksheet range, with a helper that rewrites a formula by putting each
 * plain cell reference's current value in its place as text; ParseCellReferencedValue splits the
 * formula and calls GetCellValueByAddress for each reference.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;

namespace RenreLin.CellParser
{
    public abstract class CellParserBase
    {
        public abstract void Run(Worksheet worksheet, Range range);

        /// <summary>
        /// 根据公式，获取类似sws,"1030000","N")中的关联单元格的值
        /// </summary>
        /// <param name="formula"></param>
        /// <returns></returns>
        public static string ParseCellReferencedValue(Worksheet worksheet, string formula)
        {
            // The capture group makes Split keep each matched address, so even indices hold
            // literal text and odd ones hold addresses of one capital letter and a number without
            // a leading zero: sws(A1,'N') gives sws(, A1 and ,'N').
            string[] str = Regex.Split(formula, @"\b(?<SubValue>[A-Z][1-9]\d*)\b", RegexOptions.Singleline);
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < str.Length; i++)
            {
                string s = str[i];
                if (i % 2 == 0)
                {
                    // Literal text is upper-cased; a lowercase a1 is not matched and stays as
                    // text.
                    sb.Append(s.ToUpperInvariant());
                }
                else
                {
                    sb.Append(GetCellValueByAddress(worksheet, s, i == 0 ? string.Empty : str[i - 1], i == str.Length - 1 ? string.Empty : str[i + 1]));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取公式中关联的单元格的值
        /// </summary>
        /// <returns></returns>
        private static string GetCellValueByAddress(Worksheet worksheet, string address, string prestring, string nextstring)
        {
            object o = worksheet.get_Range(address, Type.Missing).get_Value(Type.Missing);
            if (o == null) return string.Empty;

            string result;
            if (o is DateTime)
            {
                result = ((DateTime)o).ToString("yyyy-MM-dd");
            }
            else
            {
                result = o.ToString();
            }

            // A value already enclosed by matching quotes is left bare; otherwise A1 holding
            // 600000 becomes "600000". An empty cell gives an empty string.
            if ((prestring.TrimEnd().EndsWith("\"") && nextstring.TrimStart().StartsWith("\"")) ||
                (prestring.TrimEnd().EndsWith("'") && nextstring.TrimStart().StartsWith("'")))
            {
                // 如果当前字符模式符串用双引号（或单引号）引起来，则不需要重新附加"或'
                result = string.Format("{0}", result);
            }
            else
            {
                result = string.Format("\"{0}\"", result);
            }

            return result;
        }
    }
}
