/*
 * Holds two process-wide lists for parameter handling: a settable list of object parameters, and a
 * list of parameter types loaded once from an XML file under the application root. ConvertType
 * looks up a numeric type code in the type list and converts a value to the matching .NET type.
 * ResetParaList runs that conversion over each parameter's default value in list order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LanraVel;
using GalraNix.Helper;
using LordeRex.Entity2;

namespace GaldaLix.OfficeData
{
    /// <summary>
    /// Query对象辅助类
    /// 用于对Query中公共部分的处理(如：连接字符串)
    /// </summary>
    public class ParameterDataHelper
    {
        const string xmlname = "ParameterType.xml";

        /// <summary>
        /// Runs once, before the first use of any static member; if loading the XML throws, the
        /// exception surfaces as a TypeInitializationException on that first use.
        /// </summary>
        static ParameterDataHelper()
        {
            ParamTypeList = new List<ParameterType>();
            ParamTypeList = GetParameterTypeXml();
        }

        /// <summary>
        /// 对象参数集合，包含使用的对象集合和参数的集合
        /// </summary>
        static List<ObjectParamter> objectParamterList;
        public static List<ObjectParamter> ObjectParamterList
        {
            get { return ParameterDataHelper.objectParamterList; }
            set { ParameterDataHelper.objectParamterList = value; }
        }

        /// <summary>
        /// 格式类型集合,为外挂提供加载数据接口。根据类型不同，生成不同的数据类型
        /// </summary>
        static List<ParameterType> paramTypeList;
        public static List<ParameterType> ParamTypeList
        {
            get { return ParameterDataHelper.paramTypeList; }
            set { ParameterDataHelper.paramTypeList = value; }
        }

        public static void ResetParaList(List<ObjectParamter> dqList)
        {
            foreach (ObjectParamter global in dqList)
            {
                // Type goes through Convert.ToInt32, so a non-numeric type throws and stops the
                // loop at that item.
                ConvertType(Convert.ToInt32(global.Type), global.DefaultValue);
            }

        }
        private static object ConvertType(long code, object obj)
        {
            object _out;

            // Only the first entry with a matching TYPECODE counts; with no match, or an empty
            // DATATYE, the input object is returned unchanged.
            List<ParameterType> types = ParamTypeList.FindAll(delegate(
   ParameterType t)
            {
                return t.TYPECODE == code;
            });

            string type = string.Empty;
            if (types.Count > 0) type = types[0].DATATYE;
            if (type != null && type != string.Empty)
            {
                // Matching ignores case, e.g. "Int32" with "42" gives the int 42; any other type
                // name yields the value's string form, and a value the Convert call cannot parse
                // throws.
                switch (type.ToLower())
                {
                    case "datetime":
                        _out = Convert.ToDateTime(obj);
                        break;
                    case "int32":
                        _out = Convert.ToInt32(obj);
                        break;
                    case "int64":
                        _out = Convert.ToInt64(obj);
                        break;
                    case "double":
                        _out = Convert.ToDouble(obj);
                        break;
                    case "decimal":
                        _out = Convert.ToDecimal(obj);
                        break;
                    default:
                        _out = obj.ToString();
                        break;

                }
            }
            else return obj;
            return _out;
        }

        private static List<ParameterType> GetParameterTypeXml()
        {
            string root = RuntimeHelper.RootPath;
            // Resolves to RootPath\Data\ParameterType\ParameterType.xml.
            string path = Path.Combine(root, @"Data\ParameterType");
            string file = Path.Combine(path, xmlname);

            return (List<ParameterType>)XmlConvertor.Deserialize(typeof(List<ParameterType>), file);
        }

    }
}
