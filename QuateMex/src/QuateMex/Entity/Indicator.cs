/*
 * Holds one indicator's settings as a serializable set of plain get/set properties, and can fill
 * itself from a DefineIndicator. CopyFromDefine copies category, code, name and description from
 * the source and maps its numeric DataType to a type name. It also records a fresh GUID
 * registration id in the shared IndexDataService lists and stores it in DataSourceEngName. It then
 * serializes the converted parameter list to JSON in ParaMeters. Clone builds a new Indicator by a
 * JSON round trip through JSONHelper.
 */
using System;
using System.Collections.Generic;
using LanraVel;
using QuateMex.DataService;
using QuateMex.Domain;

namespace QuateMex.Entity
{
    /// <summary>
    /// 指标类  
    /// 由于兼容及时性工具已有指标机制，故部分属性与DefineIndicator相同
    /// </summary>
    [Serializable]
    public class Indicator
    {
        private string _no;
        public string NO
        {
            get { return _no; }
            set { _no = value; }
        }

        private double _ID;
        public double ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _IndicatorCode;
        public string IndicatorCode
        {
            get { return _IndicatorCode; }
            set { _IndicatorCode = value; }
        }

        private string _IndicatorName;
        public string IndicatorName
        {
            get { return _IndicatorName; }
            set { _IndicatorName = value; }
        }

        private string _RefIndicatorCode;
        /// <summary>
        /// 参考指标编码
        /// </summary>
        public string RefIndicatorCode
        {
            get { return _RefIndicatorCode; }
            set { _RefIndicatorCode = value; }
        }

        private string _FiledName;
        public string FieldName
        {
            get { return _FiledName; }
            set { _FiledName = value; }
        }

        private string _DataSourceEngName;
        /// <summary>
        /// 自定义指标时，数据源对应的业务寄存名称
        /// </summary>
        public string DataSourceEngName
        {
            get { return _DataSourceEngName; }
            set { _DataSourceEngName = value; }
        }

        private double  _OriginalUnitCode;
        public double OriginalUnitCode
        {
            get { return _OriginalUnitCode; }
            set { _OriginalUnitCode = value; }
        }

        private double _ShowUnitCode;
        public double ShowUnitCode
        {
            get { return _ShowUnitCode; }
            set { _ShowUnitCode = value; }
        }


        /// <summary>
        /// Backing field for ParaMeters; CopyFromDefine sets it to a JSON array of ObjectParamter
        /// items, or to an empty string when the source has no parameters.
        /// </summary>
        private string _ParaMeters;
        public string ParaMeters
        {
            get { return _ParaMeters; }
            set { _ParaMeters = value; }
        }

        private int _IndexType;
        /// <summary>
        /// 0 物理指标 1 自定义指标
        /// </summary>
        public int IndexType
        {
            get { return _IndexType; }
            set { _IndexType = value; }
        }


        private string _IndexDescription;
        public string IndexDescription
        {
            get { return _IndexDescription; }
            set { _IndexDescription = value; }
        }

        private double _UpdatePerson;
        public double UpdatePerson
        {
            get { return _UpdatePerson; }
            set { _UpdatePerson = value; }
        }

        private string _CategoryCode;
        public string CategoryCode
        {
            get { return _CategoryCode; }
            set { _CategoryCode = value; }
        }

        private string _CategoryName;
        public string CategoryName
        {
            get { return _CategoryName; }
            set { _CategoryName = value; }
        }

        private double _UintType;
        public double UintType
        {
            get { return _UintType; }
            set { _UintType = value; }
        }

        private string _UnitName;
        public string UnitName
        {
            get { return _UnitName; }
            set { _UnitName = value; }
        }

        private int _UnitCoefficient;
        public int UnitCoefficient
        {
            get { return _UnitCoefficient; }
            set { _UnitCoefficient = value; }
        }

        private string _UnitRelationName;
        public string UnitRelationName
        {
            get { return _UnitRelationName; }
            set { _UnitRelationName = value; }
        }

        private string _UnitRelationDesc;
        /// <summary>
        /// 单位关系描述
        /// </summary>
        public string UnitRelationDesc
        {
            get { return _UnitRelationDesc; }
            set { _UnitRelationDesc = value; }
        }


        private int _IsusAble;
        public int IsusAble
        {
            get { return _IsusAble; }
            set { _IsusAble = value; }
        }

        private string staticName;
        /// <summary>
        /// 静态指标编码
        /// </summary>
        public string StaticName
        {
            get { return staticName; }
            set { staticName = value; }
        }

        /// <summary>
        /// Backing field for IndDataType; CopyFromDefine sets it to one of "DECIMAL", "STRING",
        /// "DATETIME" or "LONG" through GetIndicatorTypeFromDefineIndicator.
        /// </summary>
        private string indDataType;
        /// <summary>
        /// 指标数据类型
        /// </summary>
        public string IndDataType
        {
            get
            {
                return indDataType;
            }
            set
            {
                indDataType = value;
            }
        }

        private string _ShowFormat;
        /// <summary>
        /// 数值格式（小数位、无逗号格式、几位一节等）
        /// </summary>
        public string ShowFormat
        {
            get { return _ShowFormat; }
            set { _ShowFormat = value; }
        }


        private string _DefaultValue;
        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return _DefaultValue;
            }

            set
            {
                _DefaultValue = value;
            }
        }

        private int _OrderNum;
        /// <summary>
        /// 指标参数顺序
        /// </summary>
        public int OrderNum
        {
            get
            {
                return _OrderNum;
            }

            set
            {
                _OrderNum = value;
            }
        }

        private string dataSourceName;
        /// <summary>
        /// 数据源名称
        /// </summary>
        public string DataSourceName
        {
            get { return dataSourceName; }
            set { dataSourceName = value; }
        }

        private int _ParamType;
        /// <summary>
        /// 参数类型
        /// </summary>
        public int ParamType
        {
            get { return _ParamType; }
            set { _ParamType = value; }

        }

        /// <summary>
        /// Backing field for DefineIndicator; CopyFromDefine sets it to the object it was copied
        /// from.
        /// </summary>
        private DefineIndicator defineIndicator;
        /// <summary>
        /// 自定义指标
        /// </summary>
        public DefineIndicator DefineIndicator
        {
            get { return defineIndicator; }
            set { defineIndicator = value; }
        }

        private string cmbStr;
        public string CmbStr
        {
            get { return cmbStr; }
            set { cmbStr = value; }
        }

        private string indicatorPYName;
        /// <summary>
        /// 指标名称拼音码
        /// </summary>
        public string IndicatorPYName
        {
            get { return indicatorPYName; }
            set { indicatorPYName = value; }
        }

        private string indicatorType;
        /// <summary>
        /// 指标类型（用于配合脚本控件整理指标界面展示）
        /// </summary>
        public string IndicatorType
        {
            get { return indicatorType; }
            set { indicatorType = value; }
        }


        private string engName;
        /// <summary>
        /// 指标对应的寄存id，计算结果时，依靠寄存id设置到界面或从运算表达式当中获取相关的计算结果
        /// </summary>
        public string EngName
        {
            get { return engName; }
            set { engName = value; }
        }

        private string norveLix;
        /// <summary>
        /// 运算表达式
        /// </summary>
        public string NorveLix
        {
            get { return norveLix; }
            set { norveLix = value; }
        }
        /// <summary>
        /// 从自定义指标复制来的指标
        /// </summary>
        /// <param name="defineIndicator"></param>
        public void CopyFromDefine(DefineIndicator defineIndicator)
        {
            // Only the members assigned in this method change; EngName, ShowFormat, unit fields
            // and the rest keep whatever values they already had.
            this.defineIndicator = defineIndicator;

            CategoryCode = defineIndicator.CategoryCode;
            IndicatorCode = defineIndicator.IndicatorCode;
            IndicatorName = defineIndicator.IndicatorName;
            IndexDescription = defineIndicator.IndexDescription;
            // The numeric type code becomes a name, e.g. DataType 3 gives "LONG" and DataType 7
            // falls to the default and gives "STRING".
            IndDataType = GetIndicatorTypeFromDefineIndicator(defineIndicator.DataType);

            //设置寄存id  
            string engName = Guid.NewGuid().ToString();
            // Both adds run under one lock on the identifier list, so concurrent CopyFromDefine
            // calls keep each identifier and its name at the same position in the two lists.
            lock (IndexDataService.CustomIndexsIdentifier)
            {
                IndexDataService.CustomIndexsIdentifier.Add(engName);
                IndexDataService.CustomIndexsName.Add(defineIndicator.IndicatorName);
            }
            DataSourceEngName = engName;

            List<ObjectParamter> paraVOList = new List<ObjectParamter>();
            // IndicatorPara must not be null, because the converter reads list.Count before
            // looping. An empty list yields an empty result, which leads to ParaMeters = "".
            paraVOList = ConvertParameterObj2ObjectParameter(defineIndicator.IndicatorPara);
            if (paraVOList != null && paraVOList.Count > 0)
                ParaMeters = JSONHelper.SerializeObject(paraVOList);
            else
                ParaMeters = "";
        }

        /// <summary>
        /// 通过类型编码获取自定义指标类型名称
        /// </summary>
        /// <param name="p">类型编码</param>
        /// <returns></returns>
        private string GetIndicatorTypeFromDefineIndicator(int p)
        {
            // Only codes 0, 2 and 3 get their own names; 1, 4, negative and any other value all
            // return "STRING".
            string result = string.Empty;
            switch (p)
            {
                case 0:
                    result = "DECIMAL";
                    break;
                case 1:
                    result = "STRING";
                    break;
                case 2:
                    result = "DATETIME";
                    break;
                case 3:
                    result = "LONG";
                    break;
                case 4:
                    result = "STRING";
                    break;
                default:
                    result = "STRING";
                    break;
            }
            return result;
        }

        /// <summary>
        /// 转化自定义指标参数列表
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private List<ObjectParamter> ConvertParameterObj2ObjectParameter(List<ParameterObj> list)
        {
            // The list is sized to the input count and keeps the input order, one ObjectParamter
            // per ParameterObj.
            List<ObjectParamter> paraObjList = new List<ObjectParamter>(list.Count);
            foreach (ParameterObj paraObj in list)
            {
                ObjectParamter objParam = new ObjectParamter();
                objParam.DataType = paraObj.Type;
                objParam.DefaultValue = paraObj.DefaultValue;
                objParam.Description = paraObj.Description;
                objParam.IsHide = paraObj.IsHide;
                objParam.Name = paraObj.Name;
                objParam.ParaType = paraObj.ParaType;
                // Sign must hold a SignType member name, or a number, as Enum.Parse accepts; the
                // match is case-sensitive and any other text throws ArgumentException, which stops
                // the whole CopyFromDefine before ParaMeters is set.
                objParam.Sign = (SignType)Enum.Parse(typeof(SignType), paraObj.Sign);
                objParam.Type = paraObj.Type;
                paraObjList.Add(objParam);
            }
            return paraObjList;
        }

        /// <summary>
        /// 复制操作
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The copy is rebuilt from the JSON text, so it carries only what JSONHelper writes
            // and reads back for Indicator and its nested DefineIndicator.
            string str = JSONHelper.SerializeObject(this);
            return JSONHelper.DeserializeObject<Indicator>(str);
        }
    }
}
