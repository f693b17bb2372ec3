/*
 * Plain data holder for one function-catalog entry used by the formula expert, with get/set
 * properties over private fields and no logic.
 */
using System;

namespace BrisaTia.Entity.FunctionLib
{
    /// <summary>
    /// 公式专家使用，函数目录，包括自定义函数
    /// </summary>
    public class PAD_FunctionCategory
    {
        /// <summary>
        /// Nothing here assigns the ID, so it stays 0 until set.
        /// </summary>
        private long id;

        public long ID
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// Stored as a long; no lookup against the category is done here.
        /// </summary>
        private long categoryCode;

        /// <summary>
        /// 对应PAD_CategoryInfo类中的ID
        /// </summary>
        public long CategoryCode
        {
            get { return categoryCode; }
            set { categoryCode = value; }
        }
        private string funcName;

        /// <summary>
        /// 功能名称
        /// </summary>
        public string FuncName
        {
            get { return funcName; }
            set { funcName = value; }
        }
        private int orderNum;

        /// <summary>
        /// 排序号
        /// </summary>
        public int OrderNum
        {
            get { return orderNum; }
            set { orderNum = value; }
        }
        /// <summary>
        /// DateTime is a value type, so an unset EntryTime or UpdateTime reads as
        /// DateTime.MinValue, not null.
        /// </summary>
        private DateTime entryTime;

        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime EntryTime
        {
            get { return entryTime; }
            set { entryTime = value; }
        }
        private DateTime updateTime;

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }
        private long updateID;

        /// <summary>
        /// 更新人工号
        /// </summary>
        public long UpdateID
        {
            get { return updateID; }
            set { updateID = value; }
        }
        /// <summary>
        /// Typed long like UpdateID, so it holds a number, not a name.
        /// </summary>
        private long updatePerson;

        /// <summary>
        /// 更新人
        /// </summary>
        public long UpdatePerson
        {
            get { return updatePerson; }
            set { updatePerson = value; }
        }
    }
}
