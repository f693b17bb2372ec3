/*
 * Replaces single-letter cell references in a formula string with the values of those cells, so
 * the text no longer depends on the worksheet. The formula is split on the references. The literal
 * pieces are upper-cased, and each reference is looked up through the private helper, which
 * formats dates and adds quotes unless the reference already sits inside quotes. Subclasses supply
 * Run to act on a worksheet range.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

using Excel = Microsoft.Office.Interop.Excel;

namespace RenreLin.CellParser
{
    public abstract class CellParserBase
    {
        public abstract void Run(Excel.Worksheet worksheet, Excel.Range range);

        public static string ParseCellReferencedValue(Excel.Worksheet worksheet, string formula)
        {
            // The capture group makes Regex.Split keep each matched address, so even indices hold
            // literal text and odd indices hold addresses; "A1+B2" splits into "", "A1", "+",
            // "B2", "". Only one letter followed by a number that does not start with 0 matches,
            // so "AA1" and "A0" stay literal.
            string[] result = Regex.Split(formula, @"\b(?<SubValue>[A-Z][1-9]\d*)\b", RegexOptions.Singleline);

            StringBuilder strBuilder = new StringBuilder();
            for (int i = 0; i < result.Length; i++)
            {
                string text = result[i];
                if (i % 2 == 0)
                {
                    strBuilder.Append(text.ToUpperInvariant());
                }
                else
                {
                    // The literal pieces on either side are passed so the helper can tell whether
                    // the reference is already quoted.
                    strBuilder.Append(GetCellValueByAddress(worksheet, text, i == 0 ? string.Empty : result[i - 1], i == result.Length - 1 ? string.Empty : result[i + 1]));
                }
            }
            return strBuilder.ToString();
        }

        private static string GetCellValueByAddress(Excel.Worksheet worksheet, string address, string prestring, string nextstring)
        {
            string sValue;
            object obj = worksheet.get_Range(address, Type.Missing).get_Value(Type.Missing);
            // An empty cell yields an empty string, and it gets no quotes.
            if (obj == null)
            {
                return string.Empty;
            }

            if (obj is DateTime)
            {
                sValue = ((DateTime)obj).ToString("yyyy-MM-dd");
            }
            else
            {
                sValue = obj.ToString();
            }

            // TrimEnd and TrimStart with an empty array trim whitespace. A reference wrapped in
            // matching quotes, as in 'A1', is inserted bare. Otherwise the value gets double
            // quotes, so if A1 holds 5, "A1+1" becomes "5"+1 with the quotes.
            if ((prestring.TrimEnd(new char[0]).EndsWith("\"")
                  && nextstring.TrimStart(new char[0]).StartsWith("\""))
                || ((prestring.TrimEnd(new char[0]).EndsWith("\'")
                     && nextstring.TrimStart(new char[0]).StartsWith("\'"))))
            {
                sValue = string.Format("{0}", sValue);
            }
            else
            {
                sValue = string.Format("\"{0}\"", sValue);
            }

            return sValue;
        }
    }
}
