/*
 * Serializable request description for one data source: its English name, the indicators requested
 * from it, an '&'-separated parameter string, and a map from each indicator to its list record.
 * The constructor creates only the indicator list; the name, parameter string and record map stay
 * null until assigned.
 */
using System;
using System.Collections.Generic;
using QuateMex.Entity;

namespace QuateMex.Entity
{
    /// <summary>
    /// 数据源传输参数
    /// </summary>
    [Serializable]
    public class DataTransPara
    {
        /// <summary>
        /// 数据源英文名称
        /// </summary>
        private string dataSourceEngName;

        public string DataSourceEngName
        {
            get { return dataSourceEngName; }
            set { dataSourceEngName = value; }
        }


        public List<Indicator> IndicatorList
        {
            get { return indicatorList; }
            set { indicatorList = value; }
        }

        /// <summary>
        /// 该数据源完整的参数信息哈希表--“&”分割
        /// [{AR_DNNO, 非空};{AR_ENDDATE, 20100401};{AR_REPORTDATE, 20100401}]
        /// </summary>
        public string IndicatorParameters
        {
            get { return indicatorParameters; }
            set { indicatorParameters = value; }
        }

        private List<Indicator> indicatorList;
        /// <summary>
        /// 该数据源完整的参数信息哈希表--“&”分割
        /// [{AR_DNNO, 非空};{AR_ENDDATE, 20100401};{AR_REPORTDATE, 20100401}]
        /// </summary>
        private string indicatorParameters;  //合并数据源时用于存放需要合并的数据源参数信息，格式（"所选指标参数以&分隔"）


        public DataTransPara()
        {
            // Callers can add indicators straight away, as CustomIndexHandle does, without
            // creating the list themselves.
            IndicatorList = new List<Indicator>();
        }
        
        private Dictionary<Indicator, IndexListRecord> indicatorRecord;

        public Dictionary<Indicator, IndexListRecord> IndicatorRecord
        {
            get { return indicatorRecord; }
            set { indicatorRecord = value; }
        }
        
        
        
    }
}
