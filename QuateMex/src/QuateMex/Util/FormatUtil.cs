/*
 * Formats numbers and dates with a format string supplied by the caller, falling back to the
 * default ToString() output when the format is rejected. Every overload uses the same try and
 * fallback pattern, so a bad format string never escapes as an exception. The int overload takes
 * the value first, while the others take the format first.
 */
using System;
using TorroVan.Utils;
namespace QuateMex.Util
{
    /// <summary>
    /// 格式化工具类
    /// </summary>
    public abstract class FormatUtil:ConvertUtil
    {
        /// <summary>
        /// Format(255, "X") gives "FF", and a specifier that int does not accept falls back to
        /// plain "255".
        /// </summary>
        public static string Format(int obj,string formatstr)
        {
            string formatStr = "";
            // A null format string behaves like "G" in the .NET ToString(string) overloads and
            // does not reach the catch.
            try
            {
                formatStr = obj.ToString(formatstr);
            }
            catch
            {
                formatStr = obj.ToString();
            }
            return formatStr;
        }

        public static string Format(string formatstr, Int16 obj)
        {
            string formatStr = "";
            try
            {
                formatStr = obj.ToString(formatstr);
            }
            catch
            {
                formatStr = obj.ToString();
            }
            return formatStr;
        }

        public static string Format(string formatstr, Int64 obj)
        {
            string formatStr = "";
            try
            {
                formatStr = obj.ToString(formatstr);
            }
            catch
            {
                formatStr = obj.ToString();
            }
            return formatStr;
        }

        /// <summary>
        /// Hex is accepted only for integral types, so Format("X", 10m) throws inside the try and
        /// returns "10".
        /// </summary>
        public static string Format(string formatstr, decimal obj)
        {
            string formatStr = "";
            try
            {
                formatStr = obj.ToString(formatstr);
            }
            catch
            {
                formatStr = obj.ToString();
            }
            return formatStr;
        }

        public static string Format(string formatstr, Single obj)
        {
            string formatStr = "";
            try
            {
                formatStr = obj.ToString(formatstr);
            }
            catch
            {
                formatStr = obj.ToString();
            }
            return formatStr;
        }

        /// <summary>
        /// Like the decimal overload, an integral-only specifier such as "X" falls back to the
        /// default text of the double.
        /// </summary>
        public static string Format(string formatstr, double obj)
        {
            string formatStr = "";
            try
            {
                formatStr = obj.ToString(formatstr);
            }
            catch
            {
                formatStr = obj.ToString();
            }
            return formatStr;
        }

        public static string Format(string formatstr, DateTime obj)
        {
            string formatStr = "";
            try
            {
                // An unknown single-letter specifier makes DateTime.ToString throw, and the
                // culture's default date and time text is returned instead.
                formatStr = obj.ToString(formatstr);
            }
            catch
            {
                formatStr = obj.ToString();
            }
            return formatStr;
        }
    }
}
