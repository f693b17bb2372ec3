/*
 * Serializable entity for one indicator category, made of plain get/set properties over private
 * fields with no checks or logic.
 */
using System;

namespace QuateMex.Entity
{
    /// <summary>
    /// 指标分类实体
    /// </summary>
    [Serializable]
    public class IndCateGory
    {
        #region 页面属性

        /// <summary>
        /// ID
        /// </summary>
        private double _ID;
        /// <summary>
        /// 分类编号
        /// </summary>
        private string _CategoryCode;
        /// <summary>
        /// 分类名称
        /// </summary>
        private string _CategoryName;
        /// <summary>
        /// 父分类编号
        /// </summary>
        private string _PCategoryCode;
        /// <summary>
        /// 所属分类
        /// </summary>
        private string _SecuCategory;
        /// <summary>
        /// 分类描述
        /// </summary>
        private string _CateGoryDesc;
        /// <summary>
        /// 分类级别
        /// </summary>
        private int _CateGoryLevel;
        /// <summary>
        /// 排序
        /// </summary>
        private int _OrderNum;
        /// <summary>
        /// 修改人
        /// </summary>
        private double _UpdatePerson;
        /// <summary>
        /// 修改日期
        /// </summary>
        private double _UpdateID;
        /// <summary>
        /// 是否可用
        /// </summary>
        private int _IsusAble;

        /// <summary>
        /// ID is a double, not an integer, so it is stored as whatever floating value is assigned.
        /// </summary>
        public double ID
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
        /// <summary>
        /// Categories form a hierarchy only through this code and CateGoryLevel; no reference to a
        /// parent object is kept.
        /// </summary>
        public string PCategoryCode
        {
            get { return _PCategoryCode; }

            set { _PCategoryCode = value; }

        }
        public string SecuCategory
        {
            get { return _SecuCategory; }

            set { _SecuCategory = value; }

        }
        public string CateGoryDesc
        {
            get { return _CateGoryDesc; }

            set { _CateGoryDesc = value; }

        }
        public int CateGoryLevel
        {
            get { return _CateGoryLevel; }

            set { _CateGoryLevel = value; }

        }
        /// <summary>
        /// OrderNum is only stored; nothing in this class sorts by it.
        /// </summary>
        public int OrderNum
        {
            get { return _OrderNum; }

            set { _OrderNum = value; }

        }
        public double UpdatePerson
        {
            get { return _UpdatePerson; }

            set { _UpdatePerson = value; }

        }
        /// <summary>
        /// UpdateID is a double like UpdatePerson, so any value placed here must fit a double.
        /// </summary>
        public double UpdateID
        {
            get { return _UpdateID; }

            set { _UpdateID = value; }

        }
        /// <summary>
        /// IsusAble is an int rather than a bool, so this class does not decide which numbers mean
        /// usable.
        /// </summary>
        public int IsusAble
        {
            get { return _IsusAble; }

            set { _IsusAble = value; }

        }

        #endregion
    }
}
