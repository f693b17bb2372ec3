using System;
using System.Collections.Generic;
using LanraVel;
using LordeRex.Entity;
using LordeRex.Entity2;
using LordeRex.Util;

namespace LordeRex
{
    /// <summary>
    /// 参数类型表（ParameterType.xml，按类型代码索引）及按类型的判断
    /// </summary>
    public class CreateParameter
    {
        private static Dictionary<long, ParameterType> paramType;

        /// <summary>
        /// 类型代码 -&gt; 参数类型；首次使用时读取 ParameterType.xml，读不到时为空表
        /// </summary>
        public static Dictionary<long, ParameterType> ParamType
        {
            get
            {
                if (paramType == null)
                {
                    Dictionary<long, ParameterType> dict = new Dictionary<long, ParameterType>();
                    try
                    {
                        foreach (ParameterType item in new ParameterTypeHelper().GetParameterTypeXml())
                        {
                            dict[item.TYPECODE] = item;
                        }
                    }
                    catch (Exception ex)
                    {
                        ParameterTypeHelper.ParamTypeList = null;
                        LogWriter.Write("读取参数类型失败", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
                    }
                    paramType = dict;
                }
                return paramType;
            }
            set { paramType = value; }
        }

        public static Dictionary<long, ParameterType> GetParamType()
        {
            return ParamType;
        }

        /// <summary>
        /// 类型的可选值列表（CUSTOMVALUE）；没有时为null
        /// </summary>
        public static List<NameValue> GetCustomValues(string type)
        {
            long code;
            ParameterType pt;
            if (!long.TryParse(type, out code) || !ParamType.TryGetValue(code, out pt) || string.IsNullOrEmpty(pt.CUSTOMVALUE))
            {
                return null;
            }
            try
            {
                return JSONHelper.DeserializeObject<List<NameValue>>(pt.CUSTOMVALUE);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 多选下拉类型：类型的可选值中带默认选择（Selected），参数默认值即为该 NameValue 列表的JSON
        /// </summary>
        public static bool IsDropDownSet(string type)
        {
            List<NameValue> list = GetCustomValues(type);
            return list != null && list.Exists(x => x.Selected);
        }

        /// <summary>
        /// 指标函数参数类型（SOURCETYPE 为 INDEX）：带这种参数的指标以函数调用取数，参数列表随请求作为 Arguments 发送
        /// </summary>
        public static bool IsIndexFormType(string type)
        {
            long code;
            ParameterType pt;
            return long.TryParse(type, out code) && ParamType.TryGetValue(code, out pt)
                && string.Equals(pt.SOURCETYPE, "INDEX", StringComparison.OrdinalIgnoreCase);
        }
    }
}
