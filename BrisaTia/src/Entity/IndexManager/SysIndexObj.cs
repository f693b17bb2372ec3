/*
 * Holds one indicator's display, unit, category and data-source settings, together with the
 * parameters merged from the indicator and its data source. All members except AddParameter are
 * plain properties over private fields. AddParameter fills MergeParamterList, creating the list on
 * first use, and leaves the two parameter strings untouched.
 */
using System.Collections;
using System.Collections.Generic;
using LanraVel;
using BrisaTia.Dao;
using BrisaTia.Entity.IndexManager;



namespace BrisaTia.Entity.IndexManager
{
    /// <summary>
    /// 指标管理信息
    /// </summary>
    public class SysIndexObj
    {
        /// <summary>
        /// Category name shown for the indicator; stored as given, with no lookup against
        /// CategoryCode.
        /// </summary>
        private string indCategoryName;
        /// <summary>
        /// 指标类别名称
        /// </summary>
        public string IndCategoryName
        {
            get { return indCategoryName; }
            set { indCategoryName = value; }
        }

        private string indicatorName;
        /// <summary>
        /// 指标显示名称
        /// </summary>
        public string IndicatorName
        {
            get { return indicatorName; }
            set { indicatorName = value; }
        }

        /// <summary>
        /// Indicator code; AddParameter takes its own indCode argument and does not read this
        /// field.
        /// </summary>
        private string indicatorCode;

        /// <summary>
        /// 指标编码
        /// </summary>
        public string IndicatorCode
        {
            get { return indicatorCode; }
            set { indicatorCode = value; }
        }

        private string unitTypeCode;

        /// <summary>
        /// 指标单位类别
        /// </summary>
        public string UnitTypeCode
        {
            get { return unitTypeCode; }
            set { unitTypeCode = value; }
        }

        private string fieldName;
        /// <summary>
        /// 指标原始名称
        /// </summary>
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }


        #region 指标和数据源参数合并

        /// <summary>
        /// Stays null until AddParameter or the setter assigns it; AddParameter appends to whatever
        /// list is current, including a list assigned from outside.
        /// </summary>
        private List<IndexParamMap> mergeParamterList;
        /// <summary>
        /// 合并后的参数列表
        /// </summary>
        public List<IndexParamMap> MergeParamterList
        {
            get { return mergeParamterList; }
            set { mergeParamterList = value; }
        }

        /// <summary>
        /// Kept apart from MergeParamterList; nothing in this type parses this string into that
        /// list or builds it from that list.
        /// </summary>
        private string datasourceParameterString;
        /// <summary>
        /// 数据源参数串
        /// </summary>
        public string DatasourceParameterString
        {
            get { return datasourceParameterString; }
            set { datasourceParameterString = value; }
        }

        private string indicatorParameterString;
        /// <summary>
        /// 指标参数串
        /// </summary>
        public string IndicatorParameterString
        {
            get { return indicatorParameterString; }
            set { indicatorParameterString = value; }
        }

        #endregion


        private string dataSourceCode;

        /// <summary>
        /// 数据源编码
        /// </summary>
        public string DataSourceCode
        {
            get { return dataSourceCode; }
            set { dataSourceCode = value; }
        }

        /// <summary>
        /// Data source name kept as text; this type does not check it against DataSourceCode.
        /// </summary>
        private string dataSourceEngName;

        /// <summary>
        /// 数据源英文名称
        /// </summary>
        public string DataSourceEngName
        {
            get { return dataSourceEngName; }
            set { dataSourceEngName = value; }
        }

        private string unitTypeName;

        /// <summary>
        /// 单位类别名称
        /// </summary>
        public string UnitTypeName
        {
            get { return unitTypeName; }
            set { unitTypeName = value; }
        }


        /// <summary>
        /// A double that is 0 until set; nothing in this type applies it to a value or links it to
        /// ShowUnitCode and SourceUnitCode.
        /// </summary>
        private double unitCoefficient;

        /// <summary>
        /// 单位系数
        /// </summary>
        public double UnitCoefficient
        {
            get { return unitCoefficient; }
            set { unitCoefficient = value; }
        }

        private string categoryCode;

        /// <summary>
        /// 类别代码
        /// </summary>
        public string CategoryCode
        {
            get { return categoryCode; }
            set { categoryCode = value; }
        }


        private string engAbbr;

        /// <summary>
        /// 函数英文简称
        /// </summary>
        public string EngAbbr
        {
            get { return engAbbr; }
            set { engAbbr = value; }
        }

        /// <summary>
        /// ShowUnitCode and SourceUnitCode are plain strings; this type does no unit conversion
        /// between them.
        /// </summary>
        private string showUnitCode;

        /// <summary>
        /// 显示单位
        /// </summary>
        public string ShowUnitCode
        {
            get { return showUnitCode; }
            set { showUnitCode = value; }
        }

        private string sourceUnitCode;

        /// <summary>
        /// 原始单位
        /// </summary>
        public string SourceUnitCode
        {
            get { return sourceUnitCode; }
            set { sourceUnitCode = value; }
        }

        /// <summary>
        /// Stored as given; no format is applied or checked here.
        /// </summary>
        private string showFormat;

        /// <summary>
        /// 显示格式
        /// </summary>
        public string ShowFormat
        {
            get { return showFormat; }
            set { showFormat = value; }
        }

        /// <summary>
        /// 添加参数
        /// </summary>
        /// <param name="pobjs"></param>
        /// <param name="indCode"></param>
        /// <param name="isdatasourceparam"></param>
        public void AddParameter(IList<ParameterObj> pobjs, string indCode, bool isdatasourceparam)
        {
            // The list is created before pobjs is checked, so even a null pobjs leaves
            // MergeParamterList non-null and empty.
            if (this.MergeParamterList == null)
            {
                this.MergeParamterList = new List<IndexParamMap>();
            }

            if (pobjs != null)
            {
                foreach (ParameterObj pobj in pobjs)
                {
                    // Parameters named exactly SECUCODE, compared case-sensitively, are skipped;
                    // every other one becomes an IndexParamMap carrying indCode and the
                    // data-source flag. Calls accumulate, so a parameter added twice appears
                    // twice.
                    if (pobj.Name != "SECUCODE")
                    {
                        mergeParamterList.Add(new IndexParamMap(pobj, indCode, isdatasourceparam));
                    }
                }
            }
        }
    }

}
