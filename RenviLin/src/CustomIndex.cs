/*
 * Plain data types that describe a user-defined index and carry no logic of their own. CustomIndex
 * holds the index's name and code, base period and base points, bond and fund price rules, an
 * OtherRule and the ingredient codes. Subclasses add the weighting rule. OtherRule holds integer
 * settings with preset defaults and a calculation time. RateRule holds the interest category, an
 * after-tax flag and the days in a year. The enums name the choices these objects store and the
 * operations on an index.
 */
using System;

namespace RenviLin
{
    public enum IndexCategory{
        WeightNumIndex,  //权重指数
        WeightPercentIndex, //市值加权指数
    }

    public enum PriceRule{
       TotalPrice,
       CleanPrice,
    }

    public enum WeightNumRuleType{
        TotalShare,
        TotalShareForSH,
        CirculationOfCapital,
        SamePercentageShare,
        CustomShare
    }

    public enum WeightPercentRuleType{
        SamePercent,
        CustomShare
    }

     /// <summary>
     /// SerializableAttribute is not inherited, so each subclass marks itself separately.
     /// </summary>
     [Serializable]
    public class CustomIndex
    {
        public CustomIndex()
        { 
           
        }

        public string IndexName { get; set; }
        public string IndexCode { get; set; }
        public string Creator { get; set; }      
        public DateTime BasePeriod { get; set; }
        public DateTime CreateDate { get; set; }
        public double BasePoints { get; set; }

        public PriceRule BondPriceRule { get; set; }
        public PriceRule FundPriceRule { get; set; }
        /// <summary>
        /// Auto-property, so it is null until assigned.
        /// </summary>
        public OtherRule OtherRule { get; set; }
        public string IndexDesc { get; set; }
        /// <summary>
        /// Null until assigned, and no count or duplicate check is applied.
        /// </summary>
        public string[] IndexIngredients { get; set; }       
    }

     public enum OperateType
     {
         BringInto,     //纳入
         Remove,       //剔除
         Adjust,      //调整
         Add,         //添加
         ImportOperation, //导入
     }

    public class OtherRule
    {
        /// <summary>
        /// Stays DateTime.MinValue until set.
        /// </summary>
        private DateTime _calTime;
        public OtherRule()
        { }

        /// <summary>
        /// Every new OtherRule starts with 10, 20, 2 and 10. The setters accept any int, including
        /// zero or negative values.
        /// </summary>
        private int _whenAddAfterRelease = 10;
        private int _whenDelAferStop = 20;
        private int _whenRevert = 2;
        private int _leftLimitMonths = 10;
        

        public int WhenAddAfterRelease
        {
            get { return _whenAddAfterRelease ; }
            set { _whenAddAfterRelease = value; }
        }

        public int WhenDelAferStop
        {
            get { return _whenDelAferStop; }
            set { _whenDelAferStop = value; }
        }

        public int WhenRevert
        {
            get { return _whenRevert; }
            set { _whenRevert = value; }
        }

        public int LeftLimitMonths
        {
            get { return _leftLimitMonths; }
            set { _leftLimitMonths = value; }
        }

        public DateTime CalTime
        {
            get { return _calTime; }
            set { _calTime = value; }
        }
    }

    public enum RateCategory
    {
        CompoundInterest, //复合利率
        SimpleInterest,  //单利
    }

    public class RateRule
    {
        public RateRule()
        { }
        
        /// <summary>
        /// Defaults to CompoundInterest, the enum's first member.
        /// </summary>
        private RateCategory _rateCategory;
        public RateCategory RateCategory
        {
            get { return _rateCategory; }
            set { _rateCategory = value; }
        }
        
        private bool _isAfterTaxRate ;      //是否税后利率
        public bool IsAfterTaxRate
        {
            get { return _isAfterTaxRate; }
            set { _isAfterTaxRate = value; }
        }

        /// <summary>
        /// Defaults to 0 and has no range check.
        /// </summary>
        private int _daysOneYear;     //选择基础利率的一年天数
        public int DaysOneYear
        {
            get { return _daysOneYear; }
            set { _daysOneYear = value; }
        }
    }
}
