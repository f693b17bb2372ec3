/*
 * Turns loosely typed values into int, double or DateTime by parsing their string form with the
 * current culture. A failed parse, or a null whose ToString call throws, yields 0 or
 * DateTime.MinValue instead of an exception.
 */
using System;

namespace BraraTo.Data
{
    public class DBDataConverter
    {
        /// <summary>
        /// obj 转化为 Int
        /// </summary>
        public static int ConvertToInt(object obj)
        {
            try
            {
                // A decimal string such as "12.5" fails int.Parse and so returns 0, not 12.
                return int.Parse(obj.ToString());
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// obj 转化为 Double
        /// </summary>
        public static double ConvertToDouble(object obj)
        {
            try
            {
                return double.Parse(obj.ToString());
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// obj 转化为 DateTime
        /// </summary>
        public static DateTime ConvertToDateTime(object obj)
        {
            try
            {
                return DateTime.Parse(obj.ToString());
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }
    }
}
