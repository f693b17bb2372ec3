/*
 * Holds one indicator category row with code, parent code, name, description, usability flag,
 * level and two ordering values, without any checks.
 */
namespace GalraNix.Entity
{
    /// <summary>
    /// 实体  指标分类链表
    /// </summary>
    public class IndicatorCate
    {
        /// <summary>
        /// ID is a long here, whereas IndicatorCategory keeps its ID as a string, so values cannot
        /// move between the two types without conversion.
        /// </summary>
        private long iD;             //链接ID
        private string categoryCode;     //分类代码
        private string pCategoryCode;    //父代码
        private string cateogryName;     //分类名称
        private string cateogryDesc;     //分类描述
        /// <summary>
        /// IsUsable is an int rather than a bool, so a flag check compares numbers.
        /// </summary>
        private int isUsable;      //是否可用
        private int categoryLevel;   //分类层级
        private int orderNum;     //索引

        /// <summary>
        /// Ordering comes in two forms: OrderNum is an int, OrderNum_Cust a string, so sorting by
        /// the latter is textual and "10" sorts before "9".
        /// </summary>
        private string oderNum_Cust;			//用户自定义索引

        public long ID
        {
            get { return iD; }
            set { iD = value; }
        }

        public string CategoryCode
        {
            get { return categoryCode; }
            set { categoryCode = value; }
        }

        public string PCategoryCode
        {
            get { return pCategoryCode; }
            set { pCategoryCode = value; }
        }

        public string CategoryName
        {
            get { return cateogryName; }
            set { cateogryName = value; }
        }

        public string CategoryDesc
        {
            set { cateogryDesc = value; }
            get { return cateogryDesc; }
        }
        public int IsUsable
        {
            set { isUsable = value; }
            get { return isUsable; }
        }
        public int CategoryLevel
        {
            set { categoryLevel = value; }
            get { return categoryLevel; }
        }
        public int OrderNum
        {
            set { orderNum = value; }
            get { return orderNum; }
        }
        public string OrderNum_Cust
        {
            set { oderNum_Cust = value; }
            get { return oderNum_Cust; }
        }
    }
}
