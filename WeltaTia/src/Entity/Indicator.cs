/*
 * A serializable description of one indicator: codes, names, data source, type and unit. Setting
 * Unit or calling resetUnit recomputes Divisor from the unit name. Setting UnitType fills in a
 * default unit only when none is set, and writes the field directly, so Divisor is not updated.
 * CNName appends the unit in parentheses. Clone copies a subset of the fields, and GetUnit reads a
 * unit id out of the JSON in parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using LanraVel;

namespace WeltaTia.Entity
{
    [Serializable]
    public class Indicator :ICloneable
    {

        //指标数据类型
        public string IndDataType;
        public int OrderNum;
        public string NorveLix;
        public string IndicatorType;
        public string StaticName;
        //展示时应该要带的格式 如非数额要显示%
        public string ShowFormat;
        /// <summary>
        /// 单位的名称
        /// </summary>
        public string UnitRelationName;
        /// <summary>
        /// 单位描述
        /// </summary>
        public string UnitRelationDesc;
        /// <summary>
        /// 占用系数
        /// </summary>
        public double UnitCoefficient;
        /// <summary>
        /// 展示单位的代码
        /// </summary>
        public double ShowUnitCode;
        /// <summary>
        /// 原始单位的代码
        /// </summary>
        public double OriginalUnitCode;
        public string FieldName;
        public string IndicatorPYName;        

        #region 属性

        /// <summary>
        /// 数据源名称
        /// </summary>
        private string _DataSourceName;
        public string DataSourceName
        {
            get { return _DataSourceName; }
            set { _DataSourceName = value; }
        }

        /// <summary>
        /// 指标编码
        /// </summary>
        private string _Code;
        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        /// <summary>
        /// 指标中文名
        /// </summary>
        public string _CNName;
        /// <summary>
        /// Read-only. When _CNName is "Revenue" and the unit is "万元", it returns "Revenue(万元)";
        /// with a null or empty unit it returns the bare name.
        /// </summary>
        public string CNName
        {
            get
            {
                if (_Unit != null && _Unit != string.Empty)
                {
                    return _CNName + "(" + _Unit + ")";
                }
                return _CNName;
            }
        }

        /// <summary>
        /// 指标英文名

        /// </summary>
        private string _ENName;
        public string ENName
        {
            get { return _ENName; }
            set { _ENName = value; }
        }

        /// <summary>
        /// 指标分类

        /// </summary>
        private string _CategoryCode;
        public string CategoryCode
        {
            get { return _CategoryCode; }
            set { _CategoryCode = value; }
        }

        /// <summary>
        /// 单位类型
        /// "21":1元
        /// "2":1股
        /// "4":1%
        /// </summary>
        private string _UnitType;
        public string UnitType
        {
            get { return _UnitType; }
            // A default unit is chosen only while _Unit is null. Codes other than "21", "2" and
            // "4" fall back to "股". Writing _Unit directly skips MakeDivisor.
            set
            {
                //此处用来设置默认单位的类型。
                if (_Unit == null)
                {
                    //   1-元 2-股 3-口 4-% 5-百分点 6-手 7-户 8-次
                    switch (value)
                    {
                        case "21":
                            _Unit = "元";
                            break;
                        case "2":
                            _Unit = "股";
                            break;
                        case "4":
                            _Unit = "%";
                            break;
                        default:
                            _Unit = "股";
                            break;
                    }
                }
                _UnitType = value;
            }
        }

        /// <summary>
        /// 重置单位 去掉单位上的系数
        /// </summary>
        public void resetUnit()
        {
            if (_UnitType != null)
            {
                //   1-元 2-股 3-口 4-% 5-百分点 6-手 7-户 8-次
                switch (_UnitType)
                {

                    case "21":
                        _Unit = "元";
                        break;
                    case "2":
                        _Unit = "股";
                        break;
                    case "4":
                        _Unit = "%";
                        break;
                    default:
                        _Unit = "股";
                        break;
                }
                MakeDivisor();
            }
        }


        /// <summary>
        /// 单位 元、股、%
        /// </summary>
        public string _Unit;
        public string Unit
        {
            get { return _Unit; }
            // Each assignment recomputes Divisor, so the two always match when set through this
            // property.
            set
            {
                _Unit = value;
                MakeDivisor();

            }
        }

        /// <summary>
        /// 指标ID
        /// </summary>
        private string _ID;
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Stays 1 until a unit is set through Unit, resetUnit or Clone.
        /// </summary>
        public double Divisor = 1;
        #endregion

        public string IndexDescription;

        public string parameter;

        public Indicator()
        {

        }

        public override string ToString()
        {
            // List controls therefore show the name together with its unit.
            return this.CNName;
        }

        /// <summary>
        /// Maps a unit name to its scale factor, for example "万元" to 10000 and "%" to 0.01. Null
        /// and unlisted units give 1.
        /// </summary>
        internal double GetDivisor()
        {
            switch (_Unit)
            {
                case "元": return 1;
                case "千元": return 1000;
                case "万元": return 10000;
                case "百万元": return 1000000;
                case "亿元": return 100000000;
                case "十亿元": return 1000000000;
                case "股": return 1;
                case "千股": return 1000;
                case "万股": return 10000;
                case "百万股": return 1000000;
                case "亿股": return 100000000;
                case "十亿股": return 1000000000;
                case "%": return 0.01;
                case "‰": return 0.001;
                default: return 1;
            }
        }

        internal void MakeDivisor()
        {
            this.Divisor = GetDivisor();
        }

        /// <summary>
        /// Reads the parameter JSON and takes the first entry whose Type is "261". Its DefaultValue
        /// is used as the id looked up in UnitDataHandle. Returns null when no entry matches.
        /// </summary>
        public string GetUnit()
        {
            List<ObjectParamter> paramList = JSONHelper.DeserializeObject<List<ObjectParamter>>(parameter);
            if (paramList != null)
            {
                foreach (ObjectParamter item in paramList)
                {
                    if (item.Type == "261")
                    {
                        string id = item.DefaultValue.ToString();
                        return QuateMex.UnitDataHandle.GetUnit(id).Name;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Copies only the fields below. Divisor follows the copied unit, and OrderNum, IndicatorPYName,
        /// FieldName and the format and unit-code fields keep their defaults in the copy.
        /// </summary>
        public object Clone()
        {
            Indicator temp = new Indicator();

          
            temp._CategoryCode =  _CategoryCode;
            temp._CNName  =  _CNName ;
            temp._Code  =  _Code ;
            temp._DataSourceName  =  _DataSourceName ;
            temp._ENName  =  _ENName ;
            temp._ID  =  _ID ;
            temp.Unit  =    _Unit ;
            // Written to the field directly so that the UnitType setter does not run and the
            // copied unit stays untouched.
            temp._UnitType  =  _UnitType ;
            temp.IndicatorType =IndicatorType;
            temp.parameter = parameter;

            return temp;
        }

    }
}
