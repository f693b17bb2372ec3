/*
 * A serializable settings record for a user-defined index: identity and description, base date and
 * base points, price rules for bonds and funds, how new, suspended and resumed securities are
 * handled, the constituent list, weighting rules and rate settings. The class has no logic; each
 * property returns or stores its field directly. Because there is no constructor, strings start as
 * null, numbers as 0, the bool as false and the dates as DateTime.MinValue.
 */
using System;
using System.Windows.Forms;
namespace LanraVel
{
    /// <summary>
    /// Runtime binary serialization stores these private fields by name, so renaming or retyping
    /// one changes the stored form and breaks reading data saved earlier.
    /// </summary>
    [Serializable]
    public class IndexAnalysisUserInfo
    {
        private string userID;//用户ID
        private string indexCode;//指数代码
        private string indexName;//指数名称
        private string creator;//创建者,如:机构名称
        private DateTime basePeriod;//指数基期
        private DateTime createDate;//指数发布日期,指数发布日期当天收盘时指数点位为基点
        private double basePoints;//基点
        /// <summary>
        /// The bond and fund rules are short codes; nothing here checks that a value is one of the
        /// listed codes, so any short is stored.
        /// </summary>
        private short bondPriceRule;//债券使用全价还是净价(债券价格类型,0表示全价,1表示净价,2表示结算价)
        private short fundPriceRule;//基金使用的取价规则(0表示用收盘价,1表示用前复权单位净值,2表示用单位净值)
        /// <summary>
        /// The three handling rules for new, suspended and resumed securities are plain int codes.
        /// Any int is accepted, and the codes do not share one numbering: suspension starts at 0,
        /// the other two at 1.
        /// </summary>
        private int whenAddAfterRelease;//新证券入库处理方式,1:开始计算，2:下一交易日开始计算,3:无特殊处理，即当日计算,4，发行日期+年
        private int whenDelAferStop;//证券停牌处理方式,0,仍然使用停牌前收盘价,1剔除，2.下一交易日开始剔除计算,3无特殊处理
        private int whenRevert;//证券复牌处理方式,1:保持原价到复牌后，2.保持原权重直到市值计算法进行权重调整，3.停牌股同比例调整,4，当日剔除
        /// <summary>
        /// The value 0 stands for no limit; the class itself does not act on it.
        /// </summary>
        private int leftLimitMonths;//剩余期限限定,0表示无限定
        private DateTime calTime;//计算日期
        private string indexDesc;//描述
        /// <summary>
        /// The constituents are kept as one comma-separated string; nothing here splits or checks
        /// the codes.
        /// </summary>
        private string indexIngredients;//指数成份股,如:'600000.SH,000001.SZ'
        /// <summary>
        /// Both weighting rules are short codes from 1 to 3 by the comments, but values outside
        /// that range are stored without complaint.
        /// </summary>
        private short weightNumRule;//计权方式,1按成份股数计算 2按成份股流通股数计算 3按成份股总股数计算
        private short weightPerRule;//成份股占比计算方式,1按等权计算 2按市值计权 3按流通市值计算
        private int rateCategory;//使用的国债利率的分类，如:3表示3年期国债
        private bool isAfterTaxRate;//是否使用税后国债利率
        /// <summary>
        /// No code here assigns 365, so the field is 0 until a caller sets it.
        /// </summary>
        private int daysOneYear;//一年的计息天数,默认值为365

        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserID
        {
            get
            {
                return userID;
            }
            set
            {
                userID = value;
            }
        }

        /// <summary>
        /// 指数代码
        /// </summary>
        public string IndexCode
        {
            get
            {
                return indexCode;
            }
            set
            {
                indexCode = value;
            }
        }

        /// <summary>
        /// 指数名称
        /// </summary>
        public string IndexName
        {
            get
            {
                return indexName;
            }
            set
            {
                indexName = value;
            }
        }

        /// <summary>
        /// 创建者,如:机构名称
        /// </summary>
        public string Creator
        {
            get
            {
                return creator;
            }
            set
            {
                creator = value;
            }
        }

        /// <summary>
        /// 指数基期
        /// </summary>
        public DateTime BasePeriod
        {
            get
            {
                return basePeriod;
            }
            set
            {
                basePeriod = value;
            }
        }

        /// <summary>
        /// 指数发布日期
        /// </summary>
        public DateTime CreateDate
        {
            get
            {
                return createDate;
            }
            set
            {
                createDate = value;
            }
        }

        /// <summary>
        /// 基点
        /// </summary>
        public double BasePoints
        {
            get
            {
                return basePoints;
            }
            set
            {
                basePoints = value;
            }
        }

        /// <summary>
        /// 债券使用全价还是净价(债券价格类型,0表示全价,1表示净价,2表示结算价)
        /// </summary>
        public short BondPriceRule
        {
            get
            {
                return bondPriceRule;
            }
            set
            {
                bondPriceRule = value;
            }
        }

        /// <summary>
        /// 基金使用的取价规则(0表示用收盘价,1表示用前复权单位净值,2表示用单位净值)
        /// </summary>
        public short FundPriceRule
        {
            get
            {
                return fundPriceRule;
            }
            set
            {
                fundPriceRule = value;
            }
        }

        /// <summary>
        /// 新证券入库处理方式,1:开始计算，2:下一交易日开始计算,3:无特殊处理，即当日计算,4，发行日期+年
        /// </summary>
        public int WhenAddAfterRelease
        {
            get
            {
                return whenAddAfterRelease;
            }
            set
            {
                whenAddAfterRelease = value;
            }
        }

        /// <summary>
        /// 证券停牌处理方式,0,仍然使用停牌前收盘价,1剔除，2.下一交易日开始剔除计算,3无特殊处理
        /// </summary>
        public int WhenDelAferStop
        {
            // This property reads and writes the suspension-handling code directly, with no range
            // check.
            get
            { return whenDelAferStop; }
            set
            { whenDelAferStop = value; }
        }

        /// <summary>
        /// 证券复牌处理方式,1:保持原价到复牌后，2.保持原权重直到市值计算法进行权重调整，3.停牌股同比例调整,4，当日剔除
        /// </summary>
        public int WhenRevert
        {
            get
            {
                return whenRevert;
            }
            set
            {
                whenRevert = value;
            }
        }

        /// <summary>
        /// 剩余期限限定,0表示无限定
        /// </summary>
        public int LeftLimitMonths
        {
            get
            {
                return leftLimitMonths;
            }
            set
            {
                leftLimitMonths = value;
            }
        }

        /// <summary>	
        /// 计算日期	
        /// </summary>	
        public DateTime CalTime
        {
            get
            {
                return calTime;
            }
            set
            {
                calTime = value;
            }
        }
        /// <summary>	
        /// 描述	
        /// </summary>	
        public string IndexDesc
        {
            get
            {
                return indexDesc;
            }
            set
            {
                indexDesc = value;
            }
        }

        /// <summary>	
        /// 指数成份股,如:'600000.SH,000001.SZ'
        /// </summary>	
        public string IndexIngredients
        {
            get
            {
                return indexIngredients;
            }
            set
            {
                indexIngredients = value;
            }
        }

        /// <summary>
        /// 计权方式,1按成份股数计算 2按成份股流通股数计算 3按成份股总股数计算
        /// </summary>
        public short WeightNumRule
        {
            get
            {
                return weightNumRule;
            }
            set
            {
                weightNumRule = value;
            }
        }

        /// <summary>
        /// 成份股占比计算方式,1按等权计算 2按市值计权 3按流通市值计算
        /// </summary>
        public short WeightPerRule
        {
            get
            {
                return weightPerRule;
            }
            set
            {
                weightPerRule = value;
            }
        }

        /// <summary>
        /// 使用的国债利率的分类，如:3表示3年期国债
        /// </summary>
        public int RateCategory
        {
            get
            {
                return rateCategory;
            }
            set
            {
                rateCategory = value;
            }
        }

        /// <summary>
        /// 是否使用税后国债利率
        /// </summary>
        public bool IsAfterTaxRate
        {
            get
            {
                return isAfterTaxRate;
            }
            set
            {
                isAfterTaxRate = value;
            }
        }

        /// <summary>
        /// 一年的计息天数,默认值为365
        /// </summary>
        public int DaysOneYear
        {
            get
            {
                return daysOneYear;
            }
            // Any int is accepted here, including 0 or a negative number.
            set
            {
                daysOneYear = value;
            }
        }

    }
}
