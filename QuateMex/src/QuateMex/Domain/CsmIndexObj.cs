using System.Collections.Generic;

namespace QuateMex.Domain
{
    /// <summary>
    /// An indicator definition with its display settings and, in ListRefIndex, the indicators it
    /// refers to.
    /// </summary>
    public class CsmIndexObj
    {
        /// <summary>
        /// 来判定数据库数据是否已经加载
        /// </summary>
        private string _ID;
        /// <summary>
        /// 来判定数据库数据是否已经加载
        /// </summary>
        public string ID
        {
            // Null until assigned; nothing in this class fills it from the database.
            get { return _ID; }
            set { _ID = value; }
        }
        /// <summary>
        /// 用户编号
        /// </summary>
        private string _UserCode;
        /// <summary>
        /// 用户编号
        /// </summary>
        public string UserCode
        {
            get { return _UserCode; }
            set { _UserCode = value; }
        }
        /// <summary>
        /// 指标编码
        /// </summary>
        private string _IndicatorCode;
        /// <summary>
        /// 指标编码
        /// </summary>
        public string IndicatorCode
        {
            get { return _IndicatorCode; }
            set { _IndicatorCode = value; }
        }
        /// <summary>
        /// 指标名称
        /// </summary>
        private string _IndicatorName;
        /// <summary>
        /// 指标名称
        /// </summary>
        public string IndicatorName
        {
            get { return _IndicatorName; }
            set { _IndicatorName = value; }
        }
        /// <summary>
        /// 引用指标编码
        /// </summary>
        private string _RefIndicatorCode;
        /// <summary>
        /// 引用指标编码
        /// </summary>
        public string RefIndicatorCode
        {
            get { return _RefIndicatorCode; }
            set { _RefIndicatorCode = value; }
        }
        /// <summary>
        /// 分类編碼
        /// </summary>
        private string _CategoryCode;
        /// <summary>
        /// 分类編碼
        /// </summary>
        public string CategoryCode
        {
            get { return _CategoryCode; }
            set { _CategoryCode = value; }
        }
        /// <summary>
        /// 分类名称
        /// </summary>
        private string _CategoryName;
        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName
        {
            get { return _CategoryName; }
            set { _CategoryName = value; }
        }
        /// <summary>
        /// 单位
        /// </summary>
        private long? _UnitTypeCode;
        /// <summary>
        /// 单位
        /// </summary>
        public long? UnitTypeCode
        {
            // Nullable, so a missing unit stays null rather than reading as 0. The same holds for
            // UnitCoefficient, DeciNum and ShowUnitCode.
            get { return _UnitTypeCode; }
            set { _UnitTypeCode = value; }
        }
        /// <summary>
        /// 系数
        /// </summary>
        private long? _UnitCoefficient;
        /// <summary>
        /// 系数
        /// </summary>
        public long? UnitCoefficient
        {
            get { return _UnitCoefficient; }
            set { _UnitCoefficient = value; }
        }
        /// <summary>
        /// 精度
        /// </summary>
        private long? _DeciNum;
        /// <summary>
        /// 精度
        /// </summary>
        public long? DeciNum
        {
            get { return _DeciNum; }
            set { _DeciNum = value; }
        }
        /// <summary>
        /// 为哪个类型的证券定义
        /// </summary>
        private int _SecuCategoryCode;
        /// <summary>
        /// 为哪个类型的证券定义
        /// </summary>
        public int SecuCategoryCode
        {
            // Not nullable, so an unset category reads as 0.
            get { return _SecuCategoryCode; }
            set { _SecuCategoryCode = value; }
        }
        /// <summary>
        /// 説明
        /// </summary>
        private string _IndicatorDesc;
        /// <summary>
        /// 説明
        /// </summary>
        public string IndicatorDesc
        {
            get { return _IndicatorDesc; }
            set { _IndicatorDesc = value; }
        }
        /// <summary>
        /// 指标序号
        /// </summary>
        private int _OrderNum;
        /// <summary>
        /// 指标序号
        /// </summary>
        public int OrderNum
        {
            get { return _OrderNum; }
            set { _OrderNum = value; }
        }
        /// <summary>
        /// 拼音编码
        /// </summary>
        private string _PYAbbr;
        /// <summary>
        /// 拼音编码
        /// </summary>
        public string PYAbbr
        {
            get { return _PYAbbr; }
            set { _PYAbbr = value; }
        }
        /// <summary>
        /// 計算公式的缓存
        /// </summary>
        private string _CALFormula;
        /// <summary>
        /// 計算公式的缓存
        /// </summary>
        public string CALFormula
        {
            // Stored as text exactly as given; nothing here parses or validates the formula.
            get { return _CALFormula; }
            set { _CALFormula = value; }
        }
        /// <summary>
        /// 指标类型
        /// </summary>
        private long _IndicatorType;
        /// <summary>
        /// 指标类型
        /// </summary>
        public long IndicatorType
        {
            get { return _IndicatorType; }
            set { _IndicatorType = value; }
        }
        /// <summary>
        /// 录入时间
        /// </summary>
        private string _EntryTime;
        /// <summary>
        /// 录入时间
        /// </summary>
        public string EntryTime
        {
            // Entry and update times are strings, and no format is enforced here.
            get { return _EntryTime; }
            set { _EntryTime = value; }
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        private string _UpdateTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        public string UpdateTime
        {
            get { return _UpdateTime; }
            set { _UpdateTime = value; }
        }
        /// <summary>
        /// 更新人员代码
        /// </summary>
        private long _UpdateID;
        /// <summary>
        /// 更新人员代码
        /// </summary>
        public long UpdateID
        {
            // Typed long, unlike the string UpdateID in RefIndexObj; UpdatePerson below is also a
            // long.
            get { return _UpdateID; }
            set { _UpdateID = value; }
        }
        /// <summary>
        /// 更新人员姓名
        /// </summary>
        private long _UpdatePerson;
        /// <summary>
        /// 更新人员姓名
        /// </summary>
        public long UpdatePerson
        {
            get { return _UpdatePerson; }
            set { _UpdatePerson = value; }
        }
        /// <summary>
        /// 返回指标在客户端显示时应用的单位
        /// </summary>
        private long? _ShowUnitCode;
        /// <summary>
        /// 返回指标在客户端显示时应用的单位
        /// </summary>
        public long? ShowUnitCode
        {
            get { return _ShowUnitCode; }
            set { _ShowUnitCode = value; }
        }
        /// <summary>
        /// 参数
        /// </summary>
        private string _IndicatorParam;
        /// <summary>
        /// 参数
        /// </summary>
        public string IndicatorParam
        {
            // A single string here, whereas RefIndexObj carries its parameters as a list of
            // CsmParameterObj.
            get { return _IndicatorParam; }
            set { _IndicatorParam = value; }
        }
        /// <summary>
        /// 精度表达式
        /// </summary>
        private string _ShowFormat;
        /// <summary>
        /// 精度表达式
        /// </summary>
        public string ShowFormat
        {
            get { return _ShowFormat; }
            set { _ShowFormat = value; }
        }
        /// <summary>
        /// Starts as an empty list, so a new object can be iterated at once. The setter accepts
        /// null, which undoes that.
        /// </summary>
        private List<RefIndexObj> _ListRefIndex = new List<RefIndexObj>();
        /// <summary>
        /// 指标引用的参数
        /// </summary>
        public List<RefIndexObj> ListRefIndex
        {
            // Returns the stored list itself, so changes made through it alter this object.
            get { return _ListRefIndex; }
            set { _ListRefIndex = value; }
        }
    }
}
