/*
 * Serializable record for one indicator: codes, name, source and field names, parameter text,
 * type, description, default value, order, category and a list of parameter objects. Properties
 * only store and return values, and SqlParameter stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace GalraNix.Entity
{
    /// <summary>
    /// 实体  指标专题
    /// </summary>
    [Serializable]
    public class Indicator
    {
        #region API服务 Entity对象映射IndexTree

        /// <summary>
        /// ID is text, like IndicatorCategory.ID and unlike the long IDs of IndicatorCate and
        /// IndicatorFunc.
        /// </summary>
        private string iD;
        private string indicatorCode;
        private string indicatorName;
        private string refIndicatorCode;
        private string fieldname;

        private string dataSourceEngName;

        /// <summary>
        /// Parameters holds one string separate from the typed SqlParameter list; setting one does
        /// not update the other.
        /// </summary>
        private string parameters;

        private int indexType;
        private string indexDescription;
        private string defaultValue;
        private int orderNum;
        /// <summary>
        /// UpdatePerson and UintType are doubles and IndexType and IsusAble are ints, so these are
        /// compared numerically.
        /// </summary>
        private double updatePersion;
        private string categoryCode;
        private string categoryName;
        private double uintType;
        private int isusAble;

        /// <summary>
        /// Because of [Serializable], binary serialization also writes this list, so its element
        /// type must itself be serializable.
        /// </summary>
        private List<LanraVel.ObjectParamter> sqlParameter;

        public string ID
        {
            get { return iD; }
            set { iD = value; }
        }

        public string IndicatorCode
        {
            get { return indicatorCode; }
            set { indicatorCode = value; }
        }

        public string IndicatorName
        {
            get { return indicatorName; }
            set { indicatorName = value; }
        }

        public string RefIndicatorCode
        {
            get { return refIndicatorCode; }
            set { refIndicatorCode = value; }
        }
        public string FieldName
        {
            get { return fieldname; }
            set { fieldname = value; }
        }
        public string DataSourceEngName
        {
            get { return dataSourceEngName; }
            set { dataSourceEngName = value; }
        }

        public string Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        public int IndexType
        {
            set { indexType = value; }
            get { return indexType; }
        }

        public string IndexDescription
        {
            get { return indexDescription; }
            set { indexDescription = value; }
        }

        public string DefaultValue
        {
            set { defaultValue = value; }
            get { return defaultValue; }
        }
        public int OrderNum
        {
            get { return orderNum; }
            set { orderNum = value; }
        }
        public double UpdatePerson
        {
            get { return updatePersion; }
            set { updatePersion = value; }
        }
        public string CategoryCode
        {
            get { return categoryCode; }
            set { categoryCode = value; }
        }
        public string CategoryName
        {
            get { return categoryName; }
            set { categoryName = value; }
        }
        public double UintType
        {
            get { return uintType; }
            set { uintType = value; }
        }
        public int IsusAble
        {
            get { return isusAble; }
            set { isusAble = value; }
        }

        public List<LanraVel.ObjectParamter> SqlParameter
        {
            get { return sqlParameter; }
            set { sqlParameter = value; }
        }

        #endregion
    }
}
