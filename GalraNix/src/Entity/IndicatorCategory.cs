/*
 * A serializable data holder for one indicator category. Every property only reads and writes its
 * own private field, with no validation and no defaults beyond the CLR ones. Categories relate to
 * each other only through matching code strings, and ordering and level are plain integers that
 * callers must keep consistent.
 */
using System;

namespace GalraNix.Entity
{
    [Serializable]
    public class IndicatorCategory
    {
        private string _ID;
        /// <summary>
        /// 自增主键
        /// </summary>
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private string _CategoryCode;
        /// <summary>
        /// Code
        /// </summary> 
        public string CategoryCode
        {
            get { return _CategoryCode; }
            set { _CategoryCode = value; }
        }
        private string _CategoryName;
        /// <summary>
        /// 名称
        /// </summary> 
        public string CategoryName
        {
            get { return _CategoryName; }
            set { _CategoryName = value; }
        }
        /// <summary>
        /// PCategoryCode is meant to match another instance's CategoryCode; nothing here checks
        /// that the parent exists or that CateGoryLevel agrees with the depth that chain implies.
        /// </summary>
        private string _PCategoryCode;
        /// <summary>
        /// 父ID
        /// </summary> 
        public string PCategoryCode
        {
            get { return _PCategoryCode; }
            set { _PCategoryCode = value; }
        }
        private string _SecuCategory;
        /// <summary>
        /// 默认类型ID
        /// </summary> 
        public string SecuCategory
        {
            get { return _SecuCategory; }
            set { _SecuCategory = value; }
        }
        private string _CateGoryDesc;
        /// <summary>
        /// 描述
        /// </summary> 
        public string CateGoryDesc
        {
            get { return _CateGoryDesc; }
            set { _CateGoryDesc = value; }
        }
        private int _CateGoryLevel;
        /// <summary>
        /// 层级
        /// </summary>
        public int CateGoryLevel
        {
            get { return _CateGoryLevel; }
            set { _CateGoryLevel = value; }
        }
        /// <summary>
        /// Like every int field, OrderNum starts at 0, so unset items tie and their relative order
        /// depends on whoever sorts them.
        /// </summary>
        private int _OrderNum;
        /// <summary>
        /// 排序编号
        /// </summary>
        public int OrderNum
        {
            get { return _OrderNum; }
            set { _OrderNum = value; }
        }
        /// <summary>
        /// Both update fields are stored as double, so any identifier assigned to them must be
        /// numeric.
        /// </summary>
        private double _UpdatePerson;
        /// <summary>
        /// 更新人员
        /// </summary> 
        public double UpdatePerson
        {
            get { return _UpdatePerson; }
            set { _UpdatePerson = value; }
        }
        private double _UpdateID;
        /// <summary>
        /// 更新操作人员编号
        /// </summary> 
        public double UpdateID
        {
            get { return _UpdateID; }
            set { _UpdateID = value; }
        }
        /// <summary>
        /// Held as an int, not a bool, so the class accepts any integer and readers must agree on
        /// which values mean enabled.
        /// </summary>
        private int _IsusAble;
        /// <summary>
        /// 是否启用
        /// </summary>
        public int IsusAble
        {
            get { return _IsusAble; }
            set { _IsusAble = value; }
        }
    }
}
