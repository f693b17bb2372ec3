/*
 * Carries one row of a function-category record as settable properties with no validation or
 * logic. Categories nest through PCategoryCode and CategoryLevel, and OrderNum sets their order.
 * Numeric fields are value types, so an unset field reads as 0 rather than null, and an unset code
 * cannot be told apart from an explicit 0.
 */
using System;

namespace BrisaTia.Entity.FunctionLib
{
    public class PAD_FinaFuncCategory
    {
        /// <summary>
        /// ID
        /// </summary>
        private long iD;
        /// <summary>
        /// ID is a long separate from CategoryCode; nothing in this class ties the two together or
        /// checks that either is unique.
        /// </summary>
        public long ID
        {
            get { return iD; }
            set { iD = value; }
        }

        /// <summary>
        /// 分类代码
        /// </summary>
        private long categoryCode;
        public long CategoryCode
        {
            get { return categoryCode; }
            set { categoryCode = value; }
        }

        /// <summary>
        /// 分类名称
        /// </summary>
        private string categoryName;
        public string CategoryName
        {
            get { return categoryName; }
            set { categoryName = value; }
        }
       
        /// <summary>
        /// 父分类代码
        /// </summary>
        private long pCategoryCode;
        public long PCategoryCode
        {
            get { return pCategoryCode; }
            set { pCategoryCode = value; }
        }

        /// <summary>
        /// 应用范围,12-导航器
        /// </summary>
        private int appCategory;
        /// <summary>
        /// AppCategory is a plain int with no range check, so any code can be stored here.
        /// </summary>
        public int AppCategory
        {
            get { return appCategory; }
            set { appCategory = value; }
        }

        /// <summary>
        /// 分类描述
        /// </summary>
        private string categoryDesc;
        public string CategoryDesc
        {
            get { return categoryDesc; }
            set { categoryDesc = value; }
        }

        /// <summary>
        /// 是否可用
        /// </summary>
        private string isUsable;
        /// <summary>
        /// IsUsable is text, not a bool, so callers compare string values; it stays null until set.
        /// </summary>
        public string IsUsable
        {
            get { return isUsable; }
            set { isUsable = value; }
        }

        /// <summary>
        /// 分类级别
        /// </summary>
        private int categoryLevel;
        public int CategoryLevel
        {
            get { return categoryLevel; }
            set { categoryLevel = value; }
        }

        /// <summary>
        /// 排序号
        /// </summary>
        private int orderNum;
        public int OrderNum
        {
            get { return orderNum; }
            set { orderNum = value; }
        }

        /// <summary>
        /// 录入时间
        /// </summary>
        private DateTime entryTime;
        /// <summary>
        /// EntryTime and UpdateTime are DateTime values, so a time that was never assigned reads as
        /// DateTime.MinValue, not null.
        /// </summary>
        public DateTime EntryTime
        {
            get { return entryTime; }
            set { entryTime = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        private DateTime updateTime;
        public DateTime UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }

        /// <summary>
        /// 更新编码
        /// </summary>
        private long updateID;
        /// <summary>
        /// UpdateID and UpdatePerson are plain long values; the class does not check them against
        /// any other record.
        /// </summary>
        public long UpdateID
        {
            get { return updateID; }
            set { updateID = value; }
        }

        /// <summary>
        /// 更新人
        /// </summary>
        private long updatePerson;
        public long UpdatePerson
        {
            get { return updatePerson; }
            set { updatePerson = value; }
        }
    }
}
