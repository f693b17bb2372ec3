/*
 * Plain data record for one indicator category: an ID, its CategoryCode and PCategoryCode, name,
 * description, usable flag, level and two ordering values. Every property reads or writes its
 * backing field with no validation, and unlike the settings classes it is not marked Serializable.
 */
namespace GalraNix.Entity
{
    /// <summary>
    /// 指标菜单
    /// </summary>
    public class IndicatorCate
    {
        private long iD;
        private string categoryCode;
        private string pCategoryCode;
        /// <summary>
        /// CategoryName and CategoryDesc read and write these fields, so renaming the fields does
        /// not change the public property names.
        /// </summary>
        private string cateogryName;
        private string cateogryDesc;
        /// <summary>
        /// Stored as int rather than bool, so any integer value is accepted.
        /// </summary>
        private int isUsable;
        private int categoryLevel;
        private int orderNum;
        private string oderNum_Cust;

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
            get { return cateogryDesc; }
            set { cateogryDesc = value; }
        }

        public int IsUsable
        {
            get { return isUsable; }
            set { isUsable = value; }
        }
        public int CategoryLevel
        {
            get { return categoryLevel; }
            set { categoryLevel = value; }
        }
        public int OrderNum
        {
            get { return orderNum; }
            set { orderNum = value; }
        }
        /// <summary>
        /// A string, unlike OrderNum, so sorting by it compares text: "10" orders before "9".
        /// </summary>
        public string OrderNum_Cust
        {
            get { return oderNum_Cust; }
            set { oderNum_Cust = value; }
        }
    }
}
