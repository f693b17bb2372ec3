/*
 * Static conversion helpers. They convert a value at runtime to a type given by name, copy
 * dictionary values into an array, format a date with a default pattern, and turn any value into
 * either a rounded double or a string.
 */
using System;
using System.Collections.Generic;
using GalraNix.Const;

namespace GalraNix.Helper
{
    public static class TypeHelper
    {
        /// <summary>
        /// 动态类型转换
        /// </summary>
        /// <param name="obj">当前值</param>
        /// <param name="typeName">类型名称</param>
        /// <returns>转换后的值</returns>
        public static object GetTrueType(object obj, string typeName)
        {
            // Type.GetType needs a namespace-qualified name such as System.Int32. An unknown name
            // yields null, and ChangeType then throws ArgumentNullException.
            return Convert.ChangeType(obj, Type.GetType(typeName));
        }

        /// <summary>
        /// 字典值转为数组
        /// </summary>
        /// <param name="list">需要转换的字典</param>
        /// <returns>包含所有values的数组</returns>
        public static T2[] ValueToArray<T1, T2>(IDictionary<T1, T2> list)
        {
            List<T2> array = new List<T2>();
            // The array keeps the dictionary's enumeration order; an empty dictionary gives an
            // empty array.
            foreach (KeyValuePair<T1, T2> pair in list)
                array.Add(pair.Value);
            return array.ToArray();
        }

        /// <summary>
        /// 日期格式化显示，未指定格式时按yyyy-MM-dd显示
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string ToShortDateString(DateTime dt, string format)
        {
            // Only a null format falls back to the yyyy-MM-dd pattern.
            return dt.ToString(format ?? "yyyy-MM-dd");
        }

        /// <summary>
        /// 默认的转换器
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static object DefaultFormatToObject(object obj)
        {
            // Null input returns string.Empty, so callers always get either a string or a double.
            if (obj != null)
            {
                object result;
                if (obj is DateTime)
                {
                    try
                    {
                        result = Convert.ToDateTime(obj).ToString(Consts.Excel_DefaultDateFormat);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Error(ex);
                        return string.Empty;
                    }
                }
                else if (obj is Double || obj is decimal)
                {
                    try
                    {
                        // Rounds to two decimals with halves away from zero, so 2.345 gives 2.35
                        // and -2.345 gives -2.35. NaN, infinity, or a value outside the decimal
                        // range makes ToDecimal throw, and the method then returns an empty
                        // string.
                        result = Convert.ToDouble(decimal.Round(Convert.ToDecimal(obj), 2, MidpointRounding.AwayFromZero));
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
                else if (obj is Int32 || obj is Int64 || obj is Int16)
                {
                    // Integers become double without rounding. Other numeric types, such as float
                    // and byte, fall through to ToString below.
                    result = Convert.ToDouble(obj);
                }
                else
                {
                    result = obj.ToString();
                }
                return result;
            }

            return string.Empty;
        }
    }
}
