/*
 * Plain data holder for one indicator definition: codes, display settings, formula text, audit
 * fields and the list of source indicators it refers to. Every property is a direct get/set over
 * its own private field, with no validation, conversion or change notification, so whatever a
 * caller assigns is exactly what the next reader gets.
 */
using System.Collections.Generic;

namespace IxreBex.Domain
{
    public class CsmIndexObj
    {
        #region Model
        /// <summary>
        /// Reference-type fields start as null and value-type fields at 0 until assigned, since no
        /// constructor sets anything.
        /// </summary>
        private string _ID;
        private string _UserCode;
        private string _IndicatorCode;
        private string _IndicatorName;
        private string _RefIndicatorCode;
        private string _CategoryCode;
        private string _CategoryName;
        /// <summary>
        /// The four long? fields (unit type, unit coefficient, decimal count, display unit) can be
        /// null, so readers need a HasValue check or a fallback before doing arithmetic or
        /// formatting with them.
        /// </summary>
        private long? _UnitTypeCode;
        private long? _UnitCoefficient;
        private long? _DeciNum;
        /// <summary>
        /// Non-nullable, so an object that never had this set reads back 0 rather than an "unknown"
        /// state.
        /// </summary>
        private int _SecuCategoryCode;
        /// <summary>
        /// Kept as a string rather than a bool, so any text can be stored and nothing restricts it
        /// to the two documented values.
        /// </summary>
        private string _IsUsable;
        private string _IndicatorDesc;
        private int _OrderNum;
        private string _PYAbbr;
        private string _CALFormula;
        /// <summary>
        /// Plain long with no enum behind it, so a value outside the documented codes is stored
        /// unchecked, and an unset object reads 0.
        /// </summary>
        private long _IndicatorType;
        /// <summary>
        /// Both timestamps are stored as strings and never parsed here, so their format is whatever
        /// the producer wrote.
        /// </summary>
        private string _EntryTime;
        private string _UpdateTime;
        private long _UpdateID;
        private long _UpdatePerson;
        private long? _ShowUnitCode;
        private string _IndicatorParam;
        private string _ShowFormat;
        /// <summary>
        /// Null until a caller assigns a list; the getter does not create one, so iterate only
        /// after a null check.
        /// </summary>
        private List<RefIndexObj> _ListRefIndex;

        /// <summary>
        /// ID串
        /// </summary>
        public string ID
        {
            set { _ID = value; }
            get { return _ID; }
        }
        /// <summary>
        /// 用户代码
        /// </summary>
        public string UserCode
        {
            set { _UserCode = value; }
            get { return _UserCode; }
        }
        /// <summary>
        /// ID指标代码
        /// </summary>
        public string IndicatorCode
        {
            set { _IndicatorCode = value; }
            get { return _IndicatorCode; }
        }
        /// <summary>
        /// 指标名称
        /// </summary>
        public string IndicatorName
        {
            set { _IndicatorName = value; }
            get { return _IndicatorName; }
        }
        /// <summary>
        /// 原指标代码
        /// </summary>
        public string RefIndicatorCode
        {
            set { _RefIndicatorCode = value; }
            get { return _RefIndicatorCode; }
        }
        /// <summary>
        /// 指标分类代码
        /// </summary>
        public string CategoryCode
        {
            set { _CategoryCode = value; }
            get { return _CategoryCode; }
        }
        /// <summary>
        /// 指标分类名称
        /// </summary>
        public string CategoryName
        {
            set { _CategoryName = value; }
            get { return _CategoryName; }
        }
        /// <summary>
        /// 单位类型代码
        /// </summary>
        public long? UnitTypeCode
        {
            set { _UnitTypeCode = value; }
            get { return _UnitTypeCode; }
        }
        /// <summary>
        /// 单位强度
        /// </summary>
        public long? UnitCoefficient
        {
            set { _UnitCoefficient = value; }
            get { return _UnitCoefficient; }
        }
        /// <summary>
        /// 小数位数
        /// </summary>
        public long? DeciNum
        {
            // Null means no decimal count was supplied, and no default is substituted here.
            set { _DeciNum = value; }
            get { return _DeciNum; }
        }
        /// <summary>
        /// 所属品种
        /// </summary>
        public int SecuCategoryCode
        {
            set { _SecuCategoryCode = value; }
            get { return _SecuCategoryCode; }
        }
        /// <summary>
        /// 是否可用（1可用/0不可用）
        /// </summary>
        public string IsUsable
        {
            set { _IsUsable = value; }
            get { return _IsUsable; }
        }
        /// <summary>
        /// 描述
        /// </summary>
        public string IndicatorDesc
        {
            set { _IndicatorDesc = value; }
            get { return _IndicatorDesc; }
        }
        /// <summary>
        /// 排序序号
        /// </summary>
        public int OrderNum
        {
            // Unset objects all read 0 and so tie when sorted by this value.
            set { _OrderNum = value; }
            get { return _OrderNum; }
        }
        /// <summary>
        /// 指标汉语拼音串
        /// </summary>
        public string PYAbbr
        {
            set { _PYAbbr = value; }
            get { return _PYAbbr; }
        }
        /// <summary>
        /// 原始公式
        /// </summary>
        public string CALFormula
        {
            set { _CALFormula = value; }
            get { return _CALFormula; }
        }
        /// <summary>
        /// 指标类型 1-ID指标；2-自定义指标；3-源指标；4-公式指标
        /// </summary>
        public long IndicatorType
        {
            set { _IndicatorType = value; }
            get { return _IndicatorType; }
        }
        /// <summary>
        /// 录入时间
        /// </summary>
        public string EntryTime
        {
            set { _EntryTime = value; }
            get { return _EntryTime; }
        }
        /// <summary>
        /// 指标张号时间
        /// </summary>
        public string UpdateTime
        {
            // A string, so sorting by it orders text, which matches time order only if every value
            // uses the same fixed-width format.
            set { _UpdateTime = value; }
            get { return _UpdateTime; }
        }
        /// <summary>
        /// 更新者UserID
        /// </summary>
        public long UpdateID
        {
            set { _UpdateID = value; }
            get { return _UpdateID; }
        }
        /// <summary>
        /// 更新者姓名
        /// </summary>
        public long UpdatePerson
        {
            set { _UpdatePerson = value; }
            get { return _UpdatePerson; }
        }
        /// <summary>
        /// 指标显示单位代码
        /// </summary>
        public long? ShowUnitCode
        {
            set { _ShowUnitCode = value; }
            get { return _ShowUnitCode; }
        }
        /// <summary>
        /// 指标参数串
        /// </summary>
        public string IndicatorParam
        {
            set { _IndicatorParam = value; }
            get { return _IndicatorParam; }
        }
        /// <summary>
        /// 指标显示格式串
        /// </summary>
        public string ShowFormat
        {
            set { _ShowFormat = value; }
            get { return _ShowFormat; }
        }

        /// <summary>
        /// 获取原指标信息
        /// </summary>
        public List<RefIndexObj> ListRefIndex
        {
            // The setter keeps the caller's list reference, so later changes to that list show
            // through this property.
            set { _ListRefIndex = value; }
            get { return _ListRefIndex; }
        }
        #endregion Model

    }
}
