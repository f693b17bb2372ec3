/*
 * Holds the parts of one formula request as plain settable properties with no validation: security
 * code, equation and function name, raw and typed parameters, indicator and its function map,
 * data-source alias, filter and unit. Two helpers read only the typed parameter list,
 * ParameterObjs. GetIdentity builds a key from the indicator's code and the parameters' name:value
 * pairs. GetReportDate turns the first parameter of type "100" or "451" into a yyyy-MM-dd string.
 * Both replace a null ParameterObjs with an empty list, so calling either one changes the object.
 */
using System;
using System.Text;
using System.Collections.Generic;
using LanraVel;
using QuateMex.Entity;
using GalraNix.Enumerate;
namespace BrisaTia.Entity
{
    /// <summary>
    /// Describes one formula request: the security, the function and its parameters, the indicator
    /// and the query to run.
    /// </summary>
    public class FunctionRequest
    {
        #region property
        /// <summary>
        /// 证券代码
        /// </summary>
        private string secuCode;

        /// <summary>
        /// Like every property here, this only reads or writes its field. Arrays, lists and objects
        /// are stored by reference, so the caller and this request share one instance.
        /// </summary>
        public string SecuCode
        {
            get
            {
                return secuCode;
            }
            set
            {
                this.secuCode = value;
            }
        }
        /// <summary>
        /// 函数名称,随Excel公式中的函数变化而变化
        /// </summary>
        private string equation;

        public string Equation
        {
            get
            {
                return this.equation;
            }
            set
            {
                this.equation = value;
            }
        }

        private string functionName;

        /// <summary>
        /// The equation and the function name are kept separately; neither helper method in this
        /// class reads them.
        /// </summary>
        public string FunctionName
        {
            get
            {
                return this.functionName;
            }
            set
            {
                this.functionName = value;
            }
        }

        private string[] parameters;

        /// <summary>
        /// Neither GetIdentity nor GetReportDate reads these raw strings; both work only on
        /// ParameterObjs.
        /// </summary>
        public string[] Parameters
        {
            get
            {
                return this.parameters;
            }
            set
            {
                this.parameters = value;
            }
        }

        /// <summary>
        /// 指标代码
        /// </summary>
        private string indicatorCode;

        /// <summary>
        /// This code is separate from Indicator.IndicatorCode; GetIdentity uses the indicator's
        /// code, not this property.
        /// </summary>
        public string IndicatorCode
        {
            get
            {
                return indicatorCode;
            }
            set
            {
                indicatorCode = value;
            }
        }

        private bool isFinancialFunc;

        /// <summary>
        /// 是否为财务函数
        /// </summary>
        public bool IsFinancialFunc
        {
            get { return isFinancialFunc; }
            set { isFinancialFunc = value; }
        }

        /// <summary>
        /// 指标方法映射表
        /// </summary>
        private IndicatorFunctionMap indicatorFunctionMap;

        public IndicatorFunctionMap IndicatorFunctionMap
        {
            get
            {
                return indicatorFunctionMap;
            }
            set
            {
                indicatorFunctionMap = value;
            }
        }
        /// <summary>
        /// 请求值
        /// </summary>
        private object requestValue;

        public object RequestValue
        {
            get
            {
                return requestValue;
            }
            set
            {
                requestValue = value;
            }
        }

        private decimal unit;

        /// <summary>
        /// 请求单位
        /// </summary>
        public decimal Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
            }
        }

        private List<ObjectParamter> parameterObjs;

        /// <summary>
        /// Both helper methods loop over this list, and each replaces a null list with an empty
        /// one.
        /// </summary>
        public List<ObjectParamter> ParameterObjs
        {
            get
            {
                return parameterObjs;
            }
            set
            {
                parameterObjs = value;
            }
        }

        private Indicator indicator;

        /// <summary>
        /// 指标
        /// </summary>
        public Indicator Indicator
        {
            get
            {
                return indicator;
            }
            set
            {
                indicator = value;
            }
        }

        private DataTransmission dataTransmission;

        public DataTransmission DataTransmission
        {
            get
            {
                return dataTransmission;
            }
            set
            {
                dataTransmission = value;
            }
        }

        private string defautltField;

        /// <summary>
        /// Stored and returned as given; nothing in this class reads it.
        /// </summary>
        public string DefautltField
        {
            get
            {
                return defautltField;
            }
            set
            {
                defautltField = value;
            }
        }

        private string dataSourceNameAlias;

        /// <summary>
        /// 数据源别名，有的数据源指向的物理表是同一张表时，会涉及数据源别名的问题
        /// 比如两个同值指标，一个从现金流量表取值，一个从利润表取值，两个指标的原始列都相同，需要使用该属性来做区分
        /// </summary>
        public string DataSourceNameAlias
        {
            get
            {
                return dataSourceNameAlias;
            }
            set
            {
                dataSourceNameAlias = value;
            }
        }

        private string filterString;

        public string FilterString
        {
            get
            {
                return filterString;
            }
            set
            {
                filterString = value;
            }
        }        
        #endregion       

        #region function
        /// <summary>
        /// 获取一个说明请求元组组成的字符串
        /// </summary>
        public string GetIdentity()
        {
            // Requires Indicator to be set; a null Indicator throws.
            StringBuilder sb = new StringBuilder();
            // The key starts with the indicator's code and has no separator before the first pair.
            sb.Append(indicator.IndicatorCode);
            // A null parameter list is replaced with an empty one, so calling this method changes
            // ParameterObjs.
            if (this.parameterObjs == null)
            {
                this.parameterObjs = new List<ObjectParamter>();
            }
            // The security code is left out of the key, both from SecuCode and from any
            // SECURITYCODE parameter, so requests that differ only in security get the same
            // identity.
            foreach (ObjectParamter param in this.parameterObjs)
            {
                //查询条件中如果包含DataSourceParamCategoryExtension或者文件，则不在标识中显示
                if ( (param.Type != "261" )&& (!param.Name.Equals(ParameterEnumerate.DataSourceParamCategoryExtension.SECURITYCODE.ToString())))
                {
                    // Pairs are joined with no delimiter. For example, code "X" with parameters
                    // A=1 and B=2 gives "XA:1B:2".
                    sb.AppendFormat("{0}:{1}",param.Name,param.DefaultValue);
                }
            }
            // If no parameter passes the filter, the identity is just the indicator code.
            return sb.ToString();
        }

        /// <summary>
        /// 获取FunctionRequest的最新报告期
        /// </summary>
        public string GetReportDate()
        {
            // The empty string stays the result only when no parameter of type "100" or "451"
            // exists, so callers can tell "no date" apart from "bad date".
            string lastReportDate = "";
            if (this.parameterObjs == null)
            {
                this.parameterObjs = new List<ObjectParamter>();
            }
            foreach (ObjectParamter param in this.parameterObjs)
            {
                // Only the first parameter of type "100" or "451" is used; returns an empty string
                // when there is none.
                if (param.Type.Equals("100") || param.Type.Equals("451"))
                {
                    DateTime dateTime;
                    // TryParse without a format provider uses the current culture, so the same
                    // text can parse differently on machines with other regional settings.
                    if (DateTime.TryParse(param.DefaultValue.ToString(),out dateTime))
                    { 
                        // A parsed date keeps only its date part. For example, "2020/3/31 10:00"
                        // becomes "2020-03-31".
                        lastReportDate = dateTime.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        DateTime minDateTime = DateTime.MinValue;
                        // Text that cannot be parsed gives "0001-01-01", not an empty string.
                        lastReportDate = minDateTime.ToString("yyyy-MM-dd");
                    }
                    // The loop stops even when parsing failed, so a later matching parameter is
                    // never tried.
                    break;

                }
            }
            return lastReportDate;
        }
        #endregion
    }
}
