/*
 * Static helpers that turn loosely typed values into strings, numbers, dates and booleans without
 * throwing. Each typed parser has a one-argument form that delegates to a two-argument form with a
 * fallback value. The fallback is returned for null, for an empty ToString() and for any parse
 * exception, which the empty catch blocks swallow. Numeric text is read with the current culture's
 * number format, because the plain Parse overloads are used.
 */
using System;

namespace TorroVan.Utils
{

    /// <summary>
    /// 转换帮助类
    /// </summary>
    public abstract class ConvertUtil
    {

        /// <summary>
        /// Null yields an empty string; anything else yields its ToString().
        /// </summary>
        public static string Parsestring(object obj)
        {
            string result = string.Empty;
            if (obj != null)
            {
                result = obj.ToString();
            }
            return result;
        }
        /// <summary>
        /// Only null takes str0. A non-null value whose ToString() is empty still returns the empty
        /// string.
        /// </summary>
        public static string Parsestring(object obj, string str0)
        {
            string result = "";
            if (obj == null)
            {
                result = str0;
            }
            else
            {
                result = obj.ToString();
            }
            return result;


        }
        /// <summary>
        /// 转换成byte
        /// </summary>
        public static byte ParseByte(object obj)
        {
            // The fallback is 0, so "abc", "" and "300" (beyond byte's 0–255 range) all give 0.
            return ParseByte(obj, 0);
        }
        public static byte ParseByte(object obj, byte obj0)
        {
            byte result = obj0;
            try
            {
                if (obj != null)
                {
                    string str = obj.ToString();
                    if (!string.IsNullOrEmpty(str))
                    {
                        result = byte.Parse(str);
                    }
                }
            }
            catch
            {
            }
            return result;
        }


        /// <summary>
        /// 转换成short
        /// </summary>
        public static short ParseShort(object obj)
        {
            // The fallback is short.MinValue; for example, "40000" overflows short and returns
            // -32768.
            return ParseShort(obj, short.MinValue);
        }
        public static short ParseShort(object obj, short obj0)
        {
            short result = obj0;
            try
            {
                if (obj != null)
                {
                    string str = obj.ToString();
                    if (!string.IsNullOrEmpty(str))
                    {
                        result = short.Parse(str);
                    }
                }
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// 转换为int
        /// </summary>
        public static int ParseInt(object obj)
        {
            // The fallback is int.MinValue. "12.5" is not an integer for int.Parse, so it also
            // returns int.MinValue.
            return ParseInt(obj, int.MinValue);
        }
        public static int ParseInt(object obj, int obj0)
        {
            int result = obj0;
            try
            {
                if (obj != null)
                {
                    string str = obj.ToString();
                    if (!string.IsNullOrEmpty(str))
                    {
                        result = int.Parse(str);
                    }
                }
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// 转换成long
        /// </summary>
        public static long ParseLong(object obj)
        {
            // The fallback is long.MinValue for null, empty or unparsable text.
            return ParseLong(obj, long.MinValue);
        }
        public static long ParseLong(object obj, long obj0)
        {
            long result = obj0;
            try
            {
                if (obj != null)
                {
                    string str = obj.ToString();
                    if (!string.IsNullOrEmpty(str))
                    {
                        result = long.Parse(str);
                    }
                }
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// 转换成float数
        /// </summary>
        public static float ParseFloat(object obj)
        {
            // The fallback is NaN. Test the result with float.IsNaN, because NaN never equals
            // itself.
            return ParseFloat(obj, float.NaN);
        }
        public static float ParseFloat(object obj, float obj0)
        {
            float result = obj0;
            try
            {
                if (obj != null)
                {
                    string str = obj.ToString();
                    if (!string.IsNullOrEmpty(str))
                    {
                        result = float.Parse(str);
                    }
                }
            }
            catch
            {
            }

            return result;

        }
        /// <summary>
        /// 转换成double
        /// </summary>
        public static double ParseDouble(object obj)
        {
            // As with ParseFloat, NaN marks missing or bad input; check it with double.IsNaN.
            return ParseDouble(obj, double.NaN);
        }
        public static double ParseDouble(object obj, double obj0)
        {
            double result = obj0;
            try
            {
                if (obj != null)
                {
                    string str = obj.ToString();
                    if (!string.IsNullOrEmpty(str))
                    {
                        result = double.Parse(str);
                    }
                }
            }
            catch
            {
            }
            return result;

        }

        /// <summary>
        /// 转换成DateTime
        /// </summary>
        public static DateTime ParseDateTime(object obj)
        {
            DateTime result;
            string str = ConvertUtil.Parsestring(obj);
            // Null becomes "" through Parsestring, and TryParse rejects "". Null and bad text
            // therefore both end as 1 January 1900, with no exception path needed.
            if (!DateTime.TryParse(str, out result))
            {
                result = new DateTime(1900, 1, 1);
            }
            return result;

        }

        /// <summary>
        /// 转换成Bool
        /// </summary>
        public static bool ParseBool(object obj)
        {
            return ParseBool(obj, false);
        }
        public static bool ParseBool(object obj, bool obj1)
        {
            bool result = obj1;
            try
            {
                // bool.Parse accepts only "True" or "False", ignoring case and surrounding
                // whitespace, so "1" or "yes" fall back to obj1. A null obj throws on ToString(),
                // which is caught, so it falls back as well.
                result = bool.Parse(obj.ToString());
            }
            catch
            {
            }
            return result;

        }
        /// <summary>
        /// 转换为int
        /// </summary>
        public static int ParseInt(bool obj)
        {
            // Maps false to 0 and true to 1.
            if (!obj)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// 转换为decimal
        /// </summary>
        public static decimal ParseDecimal(object obj)
        {
            // The fallback is decimal.MinValue for null, empty or unparsable text.
            return ParseDecimal(obj, decimal.MinValue);
        }
        public static decimal ParseDecimal(object obj, decimal obj0)
        {
            decimal result = obj0;
            try
            {
                if (obj != null)
                {
                    string str = obj.ToString();
                    if (!string.IsNullOrEmpty(str))
                    {
                        result = decimal.Parse(str);
                    }
                }
            }
            catch
            {
            }
            return result;

        }
    }
}
