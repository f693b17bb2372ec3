/*
 * Serializable record for one indicator category with code, name, parent code, security category,
 * description, level, order, last-update values and a usability flag; the properties only store
 * and return values.
 */
using System;

namespace GalraNix.Entity
{
    /// <summary>
    /// 指标名称，指标代码，上级指标，排序号，指标类型。默认显示的指标分类
    /// </summary>
    [Serializable]
    public class IndicatorCategory
    {
        private string _ID;//ID号	已有	是

        private string _CategoryCode; //指标分类代码	C_ICODE	是

        private string _CategoryName; //指标分类名称	C_INAME	是

        /// <summary>
        /// Nothing here checks that PCategoryCode names an existing category or that CateGoryLevel
        /// agrees with the parent's level.
        /// </summary>
        private string _PCategoryCode; //父节点ID	C_PICODE	是

        private string _SecuCategory; //证券种类	C_SECUCATEGORY	是

        private string _CateGoryDesc; //指标分类描述	C_IDESC	是

        private int _CateGoryLevel; //指标分类级别	N_ICLEVEL	是

        private int _OrderNum; //排序号	C_ORDERNUM	是

        /// <summary>
        /// UpdatePerson and UpdateID are doubles, so whole numbers round-trip exactly only up to
        /// 2^53.
        /// </summary>
        private double _UpdatePerson; //最新更新人	N_UPDATE_P	否

        private double _UpdateID; //最新更新日期	N_UPDATE_ID	否

        /// <summary>
        /// IsusAble is an int, not a bool, so callers compare it numerically.
        /// </summary>
        private int _IsusAble; //是否可用	C_ISUSEABLE	是


        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public string CategoryCode
        {
            get { return _CategoryCode; }
            set { _CategoryCode = value; }
        }

        public string CategoryName
        {
            get { return _CategoryName; }
            set { _CategoryName = value; }
        }

        public string PCategoryCode
        {
            get { return _PCategoryCode; }
            set { _PCategoryCode = value; }
        }

        public string SecuCategory
        {
            set { _SecuCategory = value; }
            get { return _SecuCategory; }
        }
        public string CateGoryDesc
        {
            set { _CateGoryDesc = value; }
            get { return _CateGoryDesc; }
        }
        public int CateGoryLevel
        {
            set { _CateGoryLevel = value; }
            get { return _CateGoryLevel; }
        }
        public int OrderNum
        {
            set { _OrderNum = value; }
            get { return _OrderNum; }
        }
        public double UpdatePerson
        {
            set { _UpdatePerson = value; }
            get { return _UpdatePerson; }
        }
        public double UpdateID
        {
            set { _UpdateID = value; }
            get { return _UpdateID; }
        }
        public int IsusAble
        {
            set { _IsusAble = value; }
            get { return _IsusAble; }
        }
    }
}
