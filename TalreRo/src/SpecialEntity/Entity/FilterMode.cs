using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace TalreRo.SpecialEntity.Entity
{
    /// <summary>
    /// 筛选条件: one filter of a report (the bound parameter, its operator and value), also the description of the
    /// filter-bar item that edits it (control type, default value, linked data source).
    /// </summary>
    [Serializable]
    public class FilterMode : ICloneable, IComparable<FilterMode>
    {
        /// <summary>
        /// 筛选控件类型
        /// </summary>
        public enum ContnrolModeType
        {
            ComBoxControl, DateControl, TextControl, ButtonControl, SpinnerControl, CheckedComBox, SCKeyCombox,
            SCBondCombox, SCGroupCombox, LabbleControl, CheckBox, DependControl, TreeView, FileApply, SocPopup,
            EnumPopup, WebSearch
        }

        /// <summary>
        /// 值绑定方式
        /// </summary>
        public enum ValueBindingType
        {
            BindParam, BindValue
        }

        public FilterMode()
        {
            Filter = FILTER.DENGYU;
            ChartFilter = FILTER.UNKONW;
            MergeItems = -1;
        }

        public FilterMode(string bindParam, FILTER filter, object value) : this()
        {
            BindParam = bindParam;
            Filter = filter;
            Value = value;
        }

        [XmlAttribute] public string BindParam { get; set; }
        [XmlAttribute] public string OtherBindParam { get; set; }
        [XmlAttribute] public FILTER Filter { get; set; }
        [XmlAttribute] public FILTER ChartFilter { get; set; }
        public object Value { get; set; }
        public object DefaultValue { get; set; }
        [XmlAttribute] public string Key { get; set; }
        [XmlAttribute] public string Text { get; set; }
        [XmlAttribute] public int Index { get; set; }
        [XmlAttribute] public int RowIndex { get; set; }
        [XmlAttribute] public int MergeItems { get; set; }
        [XmlAttribute] public int XmlWidth { get; set; }
        [XmlAttribute] public decimal MinValue { get; set; }
        [XmlAttribute] public ContnrolModeType ControlType { get; set; }
        [XmlAttribute] public ValueBindingType BindingType { get; set; }
        [XmlAttribute] public string BindValue { get; set; }
        [XmlAttribute] public string BindingLastDateKey { get; set; }
        [XmlAttribute] public string ComplexSourceName { get; set; }
        [XmlAttribute] public string SCItemComType { get; set; }
        [XmlAttribute] public string SCItemComboColName { get; set; }
        [XmlAttribute] public string ReportTypeIndex { get; set; }
        [XmlAttribute] public int ReportValueType { get; set; }
        [XmlAttribute] public MonthOrQuarter MonthOrQuarter { get; set; }
        [XmlAttribute] public bool IsSingleQuarter { get; set; }
        [XmlAttribute] public bool IsChangeToLastTime { get; set; }
        [XmlAttribute] public bool BlnAll { get; set; }
        [XmlAttribute] public bool BlnChangeComboValue { get; set; }
        [XmlAttribute] public bool BlnDateToString { get; set; }
        [XmlAttribute] public bool BlnIsshowSureButton { get; set; }
        [XmlAttribute] public bool BlnMaxDayIsToday { get; set; }
        [XmlAttribute] public bool BlnNeedToTradingDay { get; set; }
        [XmlAttribute] public bool BlnNewReportMoren { get; set; }
        [XmlAttribute] public bool BlnSCItemDynamic { get; set; }
        /// <summary>the filter's value goes into the band captions (Excel special statistics)</summary>
        [XmlAttribute] public bool BlnControlCaption { get; set; }
        /// <summary>
        /// 联动数据源
        /// </summary>
        public BindFilter BindFilter { get; set; }
        /// <summary>
        /// 默认日期 (相对服务器日期)
        /// </summary>
        public CustomDate OtherDefaultValue { get; set; }
        /// <summary>
        /// 一起查询的默认日期
        /// </summary>
        public CustomDate FirstDefaultCustomDateValue { get; set; }
        /// <summary>
        /// 联动控件的筛选条件
        /// </summary>
        [XmlIgnore] public List<FilterMode> Filters { get; set; }
        /// <summary>
        /// 选中项 (ComboxItem or list of them)
        /// </summary>
        [XmlIgnore] public object Tag { get; set; }

        public object Clone()
        {
            FilterMode copy = (FilterMode)MemberwiseClone();
            if (Filters != null) copy.Filters = new List<FilterMode>(Filters);
            return copy;
        }

        /// <summary>
        /// Reads a BindControls node: the attributes and simple child elements, the BindFilter element and the
        /// two custom-date elements.
        /// </summary>
        public void Deserialize(XmlNode node)
        {
            EntityXml.Fill(this, node);
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case "BindFilter": BindFilter = new BindFilter(); EntityXml.Fill(BindFilter, child); break;
                    case "OtherDefaultValue": OtherDefaultValue = new CustomDate(); EntityXml.Fill(OtherDefaultValue, child); break;
                    case "FirstDefaultCustomDateValue": FirstDefaultCustomDateValue = new CustomDate(); EntityXml.Fill(FirstDefaultCustomDateValue, child); break;
                }
            }
        }

        /// <summary>
        /// Filter-bar order: by row, then by Index within the row.
        /// </summary>
        public int CompareTo(FilterMode other)
        {
            if (other == null) return 1;
            int c = RowIndex.CompareTo(other.RowIndex);
            return c != 0 ? c : Index.CompareTo(other.Index);
        }

        public override string ToString()
        {
            return BindParam + " " + Filter + " " + Value;
        }
    }

    /// <summary>
    /// 下拉框数据源绑定: where a combo box takes its items and how it passes its choice on.
    /// </summary>
    [Serializable]
    public class BindFilter
    {
        [XmlAttribute] public string SourceName { get; set; }
        [XmlAttribute] public string OrderName { get; set; }
        [XmlAttribute] public string ValueColumn { get; set; }
        [XmlAttribute] public string TextColumn { get; set; }
        [XmlAttribute] public string ChangedFilterName { get; set; }
        [XmlAttribute] public string DefaultFilterName { get; set; }
        public object DefaultValue { get; set; }
        [XmlAttribute] public bool RecFilter { get; set; }
        [XmlAttribute] public bool SendFilter { get; set; }
    }

    /// <summary>
    /// 自定义日期: a date computed from a base date (CommonService.GetCustomDate): the base date moved by
    /// AddYears/AddMonths/AddDays, then by CalType "BeginMonth" to the first and "EndMonth" to the last day of its
    /// month, "EndQuarter" to the end of the quarter before it, "EndYear" to the end of the year before it.
    /// BindDateType 1/2/3 picks day, month or year of the result; ValueType 0/1/2 stores it as date, int or string.
    /// </summary>
    [Serializable]
    public class CustomDate
    {
        [XmlAttribute] public string CalType { get; set; }
        [XmlAttribute] public int AddYears { get; set; }
        [XmlAttribute] public int AddMonths { get; set; }
        [XmlAttribute] public int AddDays { get; set; }
        [XmlAttribute] public int BindDateType { get; set; }
        [XmlAttribute] public int ValueType { get; set; }
        [XmlAttribute] public string MaxValueType { get; set; }
    }
}
