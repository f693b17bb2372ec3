/*
 * Converts loosely typed values: to a type named by a string, from a dictionary's values to an
 * array, and from cell data to the default form used for Excel output, where dates become text,
 * fractional numbers are rounded to two places and integers become doubles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GalraNix.Const;

namespace GalraNix.Helper
{
    public static class TypeHelper
    {
        /// <summary>
        /// 获取真实的类型
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="typeName">字段类型名称 如 System.Int32</param>
        /// <returns></returns>
        public static object GetTrueType(object obj, string typeName)
        {
            // Type.GetType needs an assembly-qualified name for types outside the core library; an
            // unresolved name yields null and ChangeType then throws, and obj must implement
            // IConvertible unless it already has the target type.
            object trueType = Convert.ChangeType(obj, Type.GetType(typeName));
            return trueType;
        }

        /// <summary>
        /// 数组值
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <typeparam name="T2"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static T2[] ValueToArray<T1, T2>(IDictionary<T1, T2> list)
        {
            List<T2> resultCollection = new List<T2>();
            // Values come out in the dictionary's enumeration order, which for Dictionary is not
            // guaranteed to match insertion order.
            foreach (KeyValuePair<T1, T2> kv in list)
            {
                resultCollection.Add(kv.Value);
            }

            return resultCollection.ToArray();
        }

        /// <summary>
        /// 转换string.tostring("yyyy-MM-dd")
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="format">转换格式</param>
        /// <returns></returns>
        public static string ToShortDateString(DateTime dt,string format)
        {
            // Only null selects the default; an empty format string makes DateTime.ToString use
            // its general format.
            format = format ?? "yyyy-MM-dd";
            return dt.ToString(format);
        }

        /// <summary>
        /// excel 默认格式
        /// datetime=yyyy-MM-dd
        /// decimal=2,最后小数位有时候会有数据，其他地方不会有这种原因不明，然后第三步进行四舍五入舍去
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static object DefaultFormatToObject(object obj)
        {
            object result;
            if (obj == null)
            {
                result = string.Empty;
                return result;
            }
            try
            {
                if (obj is DateTime)
                {
                    result = Convert.ToDateTime(obj).ToString(Consts.Excel_DefaultDateFormat);
                    return result;
                }
            }
            catch (Exception exp1)
            {
                LogHelper.Error(exp1);
                result = string.Empty;
                return result;
            }
            try
            {
                if (obj is Double || obj is Decimal)
                {
                    // Rounding happens on the decimal value, so 2.345 becomes 2.35 and -2.345
                    // becomes -2.35; NaN, infinities and doubles beyond decimal range throw
                    // OverflowException, which the catch turns into an empty string.
                    result = Convert.ToDouble(Decimal.Round(Convert.ToDecimal(obj),2, MidpointRounding.AwayFromZero));
                    return result;
                }
            }
            catch
            {
                result = string.Empty;
                return result;
            }
            try
            {
                if (obj is int || obj is long || obj is short)
                {
                    // int, long and short come back as double, so 5 becomes 5.0; other integer
                    // types such as byte or uint fall through to ToString.
                    result = Convert.ToDouble(obj);
                    return result;
                }
            }
            catch
            {
            }
            result = obj.ToString();
            return result;
        }
    } 
}
