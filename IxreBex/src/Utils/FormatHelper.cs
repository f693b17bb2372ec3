/*
 * Maps a format code string to a DevExpress FormatType through a read-only indexer.
 */
using System;
using DevExpress.Utils;

namespace IxreBex.Utils
{
    public class FormatHelper
    {
        public FormatType this[string indexStr]
        {
            get
            {
                //获取格式化信息
                if (indexStr == "d")
                {
                    // Only the exact, case-sensitive "d" yields DateTime; "D", "n2" and "f4" all
                    // yield Numeric, because every later branch returns the same value. A null
                    // code fails the equality test and then throws on Contains.
                    return FormatType.DateTime;
                }
                else if (indexStr.Contains("n"))
                {
                    return FormatType.Numeric;
                }
                else if (indexStr.Contains("f"))
                {
                    return FormatType.Numeric;
                }
                else
                {
                    return FormatType.Numeric;
                }
            }
        }
    } 
}
