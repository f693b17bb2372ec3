/*
 * Describes one indicator: its category, name, code, unit type and display unit settings, source
 * field and data source, the raw data source and indicator parameter strings, and a merged
 * parameter list. AddParameter fills that list by wrapping each ParameterObj in an IndexParamMap
 * tagged with an indicator code and a data-source flag. Repeated calls append to the same list, so
 * IsDatasourceParam records which call each entry came from.
 */
using System.Collections.Generic;


namespace IxreBex.Domain
{
    /// <summary>
    /// 指标映射对象,SysIndex表
    /// </summary>
    public class SysIndexObj
    {
        private string _IndCategoryName;
        /// <summary>
        /// 指标基本类型名称
        /// </summary>
        public string IndCategoryName
        {
            get { return _IndCategoryName; }
            set { _IndCategoryName = value; }
        }

        private string _IndicatorName;
        /// <summary>
        /// 指标名称
        /// </summary>
        public string IndicatorName
        {
            get { return _IndicatorName; }
            set { _IndicatorName = value; }
        }

        private string _IndicatorCode;
        /// <summary>
        /// 指标代码
        /// </summary>
        public string IndicatorCode
        {
            get { return _IndicatorCode; }
            set { _IndicatorCode = value; }
        }

        private string _UnitTypeCode;
        /// <summary>
        /// 指标的单位类型
        /// </summary>
        public string UnitTypeCode
        {
            get { return _UnitTypeCode; }
            set { _UnitTypeCode = value; }
        }

        private string _FieldName;
        /// <summary>
        /// 数据源表 字段名
        /// </summary>
        public string FieldName
        {
            get { return _FieldName; }
            set { _FieldName = value; }
        }               

        /// <summary>
        /// Stays null until AddParameter runs or the list is assigned from outside.
        /// </summary>
        private List<IndexParamMap> _MergeParamterList;

        public List<IndexParamMap> MergeParamterList
        {
            get { return _MergeParamterList; }
            set { _MergeParamterList = value; }
        }

        public void AddParameter(IList<ParameterObj> pobjs, string indCode, bool isdatasourceparam)
        {
            // The list is created once and then reused, so each call adds to what earlier calls
            // put there.
            if (MergeParamterList == null)
            {
                MergeParamterList = new List<IndexParamMap>();
            }
            // With a null pobjs the list still gets created, so after the call MergeParamterList
            // is never null.
            if (pobjs != null)
            {
                foreach (ParameterObj pobj in pobjs)
                {
                    // Parameters named exactly "SECUCODE" (case-sensitive) are left out of the
                    // merged list; a null element would throw here.
                    if(pobj.Name == "SECUCODE")
                    {
                        continue;
                    }
                    // Each entry is a copy, so setting IndicatorCode and IsDatasourceParam does
                    // not change the caller's ParameterObj.
                    IndexParamMap obj = new IndexParamMap(pobj);
                    obj.IndicatorCode = indCode;
                    obj.IsDatasourceParam = isdatasourceparam;
                    MergeParamterList.Add(obj);
                }
            }
        }

        private string _DatasourceParameterString;

        public string DatasourceParameterString
        {
            get { return _DatasourceParameterString; }
            set { _DatasourceParameterString = value; }
        }

        private string _IndicatorParameterString;

        public string IndicatorParameterString
        {
            get { return _IndicatorParameterString; }
            set { _IndicatorParameterString = value; }
        }

        private string _DataSourceCode;

        public string DataSourceCode
        {
            get { return _DataSourceCode; }
            set { _DataSourceCode = value; }
        }

        private string _DataSourceEngName;

        public string DataSourceEngName
        {
            get { return _DataSourceEngName; }
            set { _DataSourceEngName = value; }
        }


        private string _UnitTypeName;

        public string UnitTypeName
        {
            get { return _UnitTypeName; }
            set { _UnitTypeName = value; }
        }

        private double _UnitCoefficient;

        public double UnitCoefficient
        {
            get { return _UnitCoefficient; }
            set { _UnitCoefficient = value; }
        }

        private string _CategoryCode;

        public string CategoryCode
        {
            get { return _CategoryCode; }
            set { _CategoryCode = value; }
        }

        private string _EngAbbr;

        public string EngAbbr
        {
            get { return _EngAbbr; }
            set { _EngAbbr = value; }
        }

        private string _ShowUnitCode;
        public string ShowUnitCode
        {
            get { return _ShowUnitCode; }
            set { _ShowUnitCode = value; }
        }

        private string _SourceUnitCode;
        public string SourceUnitCode
        {
            get { return _SourceUnitCode; }
            set { _SourceUnitCode = value; }
        }

        private string _ShowFormat;
        public string ShowFormat
        {
            get { return _ShowFormat; }
            set { _ShowFormat = value; }
        }

    }
  

}
