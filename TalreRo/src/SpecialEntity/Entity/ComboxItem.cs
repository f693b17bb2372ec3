/*
 * Holds one selectable option for a report or query selector as a set of string settings plus two
 * enums, mostly mapped to XML attributes so XmlSerializer can read and write lists of items.
 * Construction runs through a chain of overloads that pads omitted arguments and ends in one
 * constructor that sets every property except Description. Clone rebuilds an item through that
 * same constructor and then copies Description by hand. The IConvertible members let an item be
 * handed to Convert: string conversions yield Text, a few others return fixed values, and the
 * remaining numeric conversions throw.
 */
using System;
using System.Xml.Serialization;
using TalreRo.SpecialCommon;

namespace TalreRo.SpecialEntity.Entity
{
    /// <summary>
    /// Option shown in a selector; the display string is Text, both from ToString and from every
    /// string conversion, so an item with a null Text shows as empty.
    /// </summary>
    [Serializable]
    public class ComboxItem : IConvertible, ICloneable
    {
        /// <summary>
        /// Backing fields for the properties below; each property reads and writes its field
        /// directly, with no checks or conversion, so any string, including null, is accepted.
        /// </summary>
        private string _id;
        private string _showControl;
        private string _sourceColumnName;
        private string _tabPageStatistics;
        private string _statistics;
        private string _key;
        private string _description;
        private string _sourceName;
        private string _value;
        private string _text;
        private string _endDate;
        private string _startDate;
        private string _columnName;
        private string _spesourcename;
        /// <summary>
        /// Unlike the string fields, this and the next field can never be null; an item made with
        /// the parameterless constructor or by deserialization without the attribute holds the
        /// enum's zero member here.
        /// </summary>
        private ValueType _valueType;
        private FILTER _subFilterSign;
        private string _subFilterValue;
        private string _subFilter;
        private string _defaultChecked;
        private string _subStatistics1;
        private string _tabKey;
        private string _type;
        private string _subType;
        private string _mainType;
        private string _pid;
        private string _rptName;

        /// <summary>
        /// Caption of the option; ToString, ToString(provider) and ToType all return this value as
        /// it stands.
        /// </summary>
        [XmlAttribute("Text")]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// The value the option stands for, separate from its caption; no conversion method reads
        /// it.
        /// </summary>
        [XmlAttribute("Value")]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Filled from the first constructor argument, which is named typeName there, so callers
        /// pass the source name under that name.
        /// </summary>
        [XmlAttribute("SourceName")]
        public string SourceName
        {
            get { return _sourceName; }
            set { _sourceName = value; }
        }

        [XmlAttribute("Description")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [XmlAttribute("Key")]
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        [XmlAttribute("Statistics")]
        public string Statistics
        {
            get { return _statistics; }
            set { _statistics = value; }
        }

        [XmlAttribute("TabPageStatistics")]
        public string TabPageStatistics
        {
            get { return _tabPageStatistics; }
            set { _tabPageStatistics = value; }
        }

        [XmlAttribute("SourceColumnName")]
        public string SourceColumnName
        {
            get { return _sourceColumnName; }
            set { _sourceColumnName = value; }
        }

        [XmlAttribute("ShowControl")]
        public string ShowControl
        {
            get { return _showControl; }
            set { _showControl = value; }
        }

        /// <summary>
        /// The constructor chain only accepts ID and PID together, in one overload; shorter
        /// overloads leave both null.
        /// </summary>
        [XmlAttribute("ID")]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [XmlAttribute("PID")]
        public string PID
        {
            get { return _pid; }
            set { _pid = value; }
        }

        [XmlAttribute("MainType")]
        public string MainType
        {
            get { return _mainType; }
            set { _mainType = value; }
        }

        [XmlAttribute("SubType")]
        public string SubType
        {
            get { return _subType; }
            set { _subType = value; }
        }

        [XmlAttribute("Type")]
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        [XmlAttribute("TabKey")]
        public string TabKey
        {
            get { return _tabKey; }
            set { _tabKey = value; }
        }

        [XmlAttribute("SubStatistics1")]
        public string SubStatistics1
        {
            get { return _subStatistics1; }
            set { _subStatistics1 = value; }
        }

        [XmlAttribute("DefaultChecked")]
        public string DefaultChecked
        {
            get { return _defaultChecked; }
            set { _defaultChecked = value; }
        }

        [XmlAttribute("SubFilter")]
        public string SubFilter
        {
            get { return _subFilter; }
            set { _subFilter = value; }
        }

        [XmlAttribute("SubFilterValue")]
        public string SubFilterValue
        {
            get { return _subFilterValue; }
            set { _subFilterValue = value; }
        }

        /// <summary>
        /// Serialized under the enum member's name, so an XML value that names no FILTER member
        /// makes deserialization fail.
        /// </summary>
        [XmlAttribute("SubFilterSign")]
        public FILTER SubFilterSign
        {
            get { return _subFilterSign; }
            set { _subFilterSign = value; }
        }

        /// <summary>
        /// This ValueType is the enum with a STRING member, not System.ValueType; STRING is what
        /// the constructor chain supplies when no type is given.
        /// </summary>
        [XmlAttribute("ValueType")]
        public ValueType ValueType
        {
            get { return _valueType; }
            set { _valueType = value; }
        }

        /// <summary>
        /// The XML attribute name is all capitals, matching the property, so files must spell it
        /// exactly this way to be read back.
        /// </summary>
        [XmlAttribute("SPESOURCENAME")]
        public string SPESOURCENAME
        {
            get { return _spesourcename; }
            set { _spesourcename = value; }
        }

        /// <summary>
        /// Set by the constructor parameter spelled columnanme; the property name is the one XML
        /// and callers see.
        /// </summary>
        [XmlAttribute("ColumnName")]
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }

        /// <summary>
        /// StartDate, EndDate and RptName carry no XmlAttribute, so XmlSerializer writes them as
        /// child elements instead of attributes, and XML that supplies them as attributes leaves
        /// them null.
        /// </summary>
        public string StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }
        public string EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }
        public string RptName
        {
            get { return _rptName; }
            set { _rptName = value; }
        }
        /// <summary>
        /// Parameterless constructor needed by XmlSerializer, which fills the attribute-mapped
        /// properties afterwards; every field stays null and the two enum fields take their zero
        /// value.
        /// </summary>
        public ComboxItem()
        {

        }
        /// <summary>
        /// Each shorter overload forwards to the next longer one, padding the extra arguments with
        /// null, so all construction ends in the 25-argument constructor.
        /// </summary>
        public ComboxItem(string typeName, string value, string text)
            : this(typeName, value, text, null)
        {
        }
        /// <summary>
        /// Adds the key; statistics and every later argument fall to null or to the enum defaults
        /// further down the chain.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key)
            : this(typeName, value, text, key, null)
        {
        }
        /// <summary>
        /// Adds the statistics string; the source column name and everything after it are padded.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key, string statistics)
            : this(typeName, value, text, key, statistics, null)
        {
        }
        /// <summary>
        /// Adds the source column name; the show-control value and the rest default to null.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key, string statistics, string sourceColumnName)
            : this(typeName, value, text, key, statistics, sourceColumnName, null)
        {

        }
        /// <summary>
        /// Adds the show-control value and skips one step of the chain, passing null for both ID
        /// and PID at once.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key, string statistics, string sourceColumnName, string showcontrol)
            : this(typeName, value, text, key, statistics, sourceColumnName, showcontrol, null, null)
        {

        }
        /// <summary>
        /// ID and PID arrive together; main type, sub type and type are padded with null in one
        /// step.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key, string statistics, string sourceColumnName, string showcontrol, string id, string pid)
            : this(typeName, value, text, key, statistics, sourceColumnName, showcontrol, id, pid, null, null,
                   null)
        {

        }
        /// <summary>
        /// Main type, sub type and type are set together; the tab key and later arguments are
        /// padded.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key, string statistics, string sourceColumnName, string showcontrol, string id, string pid, string maintype, string subtype, string type)
            : this(typeName, value, text, key, statistics, sourceColumnName, showcontrol, id, pid, maintype, subtype, type, null)
        {
        }
        /// <summary>
        /// Adds the tab key; the first sub-statistics value and later arguments default.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key, string statistics, string sourceColumnName, string showcontrol, string id, string pid, string maintype, string subtype, string type, string tabkey)
            : this(typeName, value, text, key, statistics, sourceColumnName, showcontrol, id, pid, maintype, subtype, type, tabkey, null)
        {
        }
        /// <summary>
        /// Adds the first sub-statistics value; the default-checked flag and later arguments
        /// default.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key, string statistics, string sourceColumnName, string showcontrol, string id, string pid, string maintype, string subtype, string type, string tabkey, string subStatistics1)
            : this(typeName, value, text, key, statistics, sourceColumnName, showcontrol, id, pid, maintype, subtype, type, tabkey, subStatistics1, null)
        {
        }
        /// <summary>
        /// Adds the default-checked string; the sub-filter and its value are then padded with null
        /// together.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key, string statistics, string sourceColumnName, string showcontrol, string id, string pid, string maintype, string subtype, string type, string tabkey, string subStatistics1, string defaultChecked)
            : this(typeName, value, text, key, statistics, sourceColumnName, showcontrol, id, pid, maintype, subtype, type, tabkey, subStatistics1, defaultChecked, null, null)
        {
        }
        /// <summary>
        /// Omitting the filter sign here defaults it to FILTER.DENGYU rather than the enum's zero
        /// value that the parameterless constructor leaves.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key, string statistics, string sourceColumnName, string showcontrol, string id, string pid, string maintype, string subtype, string type, string tabkey, string subStatistics1, string defaultChecked, string subfilter, string subfiltervalue)
            : this(typeName, value, text, key, statistics, sourceColumnName, showcontrol, id, pid, maintype, subtype, type, tabkey, subStatistics1, defaultChecked, subfilter, subfiltervalue, FILTER.DENGYU)
        {
        }
        /// <summary>
        /// Omitting the value type here defaults it to ValueType.STRING.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key, string statistics, string sourceColumnName, string showcontrol, string id, string pid, string maintype, string subtype, string type, string tabkey, string subStatistics1, string defaultChecked, string subfilter, string subfiltervalue, FILTER subfiltersign)
            : this(typeName, value, text, key, statistics, sourceColumnName, showcontrol, id, pid, maintype, subtype, type, tabkey, subStatistics1, defaultChecked, subfilter, subfiltervalue, subfiltersign, ValueType.STRING)
        {
        }
        /// <summary>
        /// Caller chooses the value type; the special source name, column name, dates, tab-page
        /// statistics and report name are still padded.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key, string statistics, string sourceColumnName, string showcontrol, string id, string pid, string maintype, string subtype, string type, string tabkey, string subStatistics1, string defaultChecked, string subfilter, string subfiltervalue, FILTER subfiltersign, ValueType valueType)
            : this(typeName, value, text, key, statistics, sourceColumnName, showcontrol, id, pid, maintype, subtype, type, tabkey, subStatistics1, defaultChecked, subfilter, subfiltervalue, subfiltersign, valueType, null)
        {
        }

        /// <summary>
        /// The column name, start date and end date are all defaulted to null together; there is no
        /// overload taking only one of them.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key, string statistics, string sourceColumnName, string showcontrol, string id, string pid, string maintype, string subtype, string type, string tabkey, string subStatistics1, string defaultChecked, string subfilter, string subfiltervalue, FILTER subfiltersign, ValueType valueType, string speSourcename)
            : this(typeName, value, text, key, statistics, sourceColumnName, showcontrol, id, pid, maintype, subtype, type, tabkey, subStatistics1, defaultChecked, subfilter, subfiltervalue, subfiltersign, valueType, speSourcename, null, null, null)
        {
        }

        /// <summary>
        /// Column name and both dates are set; the tab-page statistics and the report name default
        /// to null.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key, string statistics, string sourceColumnName, string showcontrol, string id, string pid, string maintype, string subtype, string type, string tabkey, string subStatistics1, string defaultChecked, string subfilter, string subfiltervalue, FILTER subfiltersign, ValueType valueType, string speSourcename, string columnanme, string startdate, string enddate)
            : this(typeName, value, text, key, statistics, sourceColumnName, showcontrol, id, pid, maintype, subtype, type, tabkey, subStatistics1, defaultChecked, subfilter, subfiltervalue, subfiltersign, valueType, speSourcename, columnanme, startdate, enddate, null)
        {
        }

        /// <summary>
        /// Only the report name is padded here, so this is one step from the constructor that
        /// assigns fields.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key, string statistics, string sourceColumnName, string showcontrol, string id, string pid, string maintype, string subtype, string type, string tabkey, string subStatistics1, string defaultChecked, string subfilter, string subfiltervalue, FILTER subfiltersign, ValueType valueType, string speSourcename, string columnanme, string startdate, string enddate, string TabPageStatistics)
            : this(typeName, value, text, key, statistics, sourceColumnName, showcontrol, id, pid, maintype, subtype, type, tabkey, subStatistics1, defaultChecked, subfilter, subfiltervalue, subfiltersign, valueType, speSourcename, columnanme, startdate, enddate,TabPageStatistics, null)
        {
            
        }
        /// <summary>
        /// Sole constructor that assigns fields; a new field must be added here and passed through
        /// Clone, or copies will lose it.
        /// </summary>
        public ComboxItem(string typeName, string value, string text, string key, string statistics, string sourceColumnName, string showcontrol, string id, string pid, string maintype, string subtype, string type, string tabkey, string subStatistics1, string defaultChecked, string subfilter, string subfiltervalue, FILTER subfiltersign, ValueType valueType, string speSourcename, string columnanme, string startdate, string enddate, string TabPageStatistics, string rptName)
        {
            // Assignment goes through the property setters, which only store the value, so the
            // order of these lines does not matter.
            SourceName = typeName;
            Value = value;
            Text = text;
            Key = key;
            Statistics = statistics;
            SourceColumnName = sourceColumnName;
            ShowControl = showcontrol;
            ID = id;
            PID = pid;
            MainType = maintype;
            SubType = subtype;
            Type = type;
            TabKey = tabkey;
            SubStatistics1 = subStatistics1;
            DefaultChecked = defaultChecked;
            SubFilter = subfilter;
            SubFilterValue = subfiltervalue;
            // The sign and the value type are enums, so here they take whatever the caller or the
            // chain supplied; for example the three-argument constructor ends with DENGYU and
            // STRING.
            SubFilterSign = subfiltersign;
            ValueType = valueType;
            SPESOURCENAME = speSourcename;
            ColumnName = columnanme;
            StartDate = startdate;
            EndDate = enddate;
            // The parameter shadows the property of the same name, so "this." is required; without
            // it the parameter would be assigned to itself and the property stay null.
            this.TabPageStatistics = TabPageStatistics;
            // Description is not among the constructor parameters, so it is still null after any
            // constructor runs.
            this.RptName = rptName;
        }
        #region ICloneable
        /// <summary>
        /// Shallow copy built through the full constructor; every member is a string or enum, so
        /// the copy shares no mutable state with the original.
        /// </summary>
        public object Clone()
        {
            // Arguments are given in the constructor's parameter order; since almost all are
            // strings, swapping two would still compile but move data into the wrong properties.
            ComboxItem item = new ComboxItem(this.SourceName, this.Value, this.Text, this.Key, this.Statistics, this.SourceColumnName, this.ShowControl, this.ID, this.PID, this.MainType, this.SubType, this.Type, this.TabKey, this.SubStatistics1, this.DefaultChecked, this.SubFilter, this.SubFilterValue, this.SubFilterSign, this.ValueType, this.SPESOURCENAME, this.ColumnName, this.StartDate, this.EndDate,this.TabPageStatistics , this.RptName);
            // Needed because the constructor has no Description parameter; without this line every
            // clone would lose its description.
            item.Description = this.Description;
            // Returned as object per ICloneable, so callers cast back to ComboxItem.
            return item;
        }
        #endregion
        /// <summary>
        /// Selector controls call ToString for the caption, so this returns Text rather than Value
        /// or Key.
        /// </summary>
        public override string ToString()
        {
            // Gives back Text unchanged, including null when no caption was set.
            return this.Text;
        }

        #region IConvertible 成员

        /// <summary>
        /// Reporting Object makes Convert route through the interface methods below instead of
        /// treating the item as a primitive value.
        /// </summary>
        public TypeCode GetTypeCode()
        {
            return TypeCode.Object;
        }

        /// <summary>
        /// Fixed results that ignore the item's contents: any item converts to true, 0, '0' and 1.
        /// </summary>
        public bool ToBoolean(IFormatProvider provider)
        {
            // Always true, so Convert.ToBoolean treats every item as true whatever its settings.
            return true;
        }

        public byte ToByte(IFormatProvider provider)
        {
            // Always zero, independent of Value or Text.
            return 0;
        }

        public char ToChar(IFormatProvider provider)
        {
            // Returns the digit character '0', not the null character.
            return '0';
        }

        /// <summary>
        /// Returns the server time held in CommonContant rather than either date stored on the
        /// item.
        /// </summary>
        public DateTime ToDateTime(IFormatProvider provider)
        {
            // Every item converts to the same moment, so two items with different dates still
            // compare equal after Convert.ToDateTime.
            return CommonContant.ServerDateTime;
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            // Always one, so Convert.ToDecimal gives 1 for any item.
            return new decimal(1);
        }

        /// <summary>
        /// Numeric conversions other than byte and decimal always throw InvalidCastException, so
        /// Convert.ToInt32 and similar calls on an item fail.
        /// </summary>
        public double ToDouble(IFormatProvider provider)
        {
            // Double conversion is refused even when Value holds a number such as "3.5".
            throw new InvalidCastException();
        }

        public short ToInt16(IFormatProvider provider)
        {
            // Same refusal for 16-bit integers.
            throw new InvalidCastException();
        }

        public int ToInt32(IFormatProvider provider)
        {
            // Same refusal for 32-bit integers, so Convert.ToInt32 on an item throws even if Value
            // holds "3".
            throw new InvalidCastException();
        }

        public long ToInt64(IFormatProvider provider)
        {
            // Same refusal for 64-bit integers.
            throw new InvalidCastException();
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            // Same refusal for signed bytes, while ToByte above returns 0.
            throw new InvalidCastException();
        }

        public float ToSingle(IFormatProvider provider)
        {
            // Same refusal for single-precision values.
            throw new InvalidCastException();
        }

        public string ToString(IFormatProvider provider)
        {
            // The provider is ignored; the result matches ToString() and is null when Text is
            // unset.
            return this.Text;
        }

        /// <summary>
        /// Returns Text whatever conversionType is asked for, so Convert.ChangeType yields a
        /// string, or null, even when another type is requested.
        /// </summary>
        public object ToType(Type conversionType, IFormatProvider provider)
        {
            // Neither conversionType nor provider is read; asking for int still gives back the
            // Text string.
            return this.Text;
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            // Unsigned conversions are refused like the signed ones.
            throw new InvalidCastException();
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            // Same refusal for unsigned 32-bit values.
            throw new InvalidCastException();
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            // Same refusal for unsigned 64-bit values, ending the set of throwing numeric
            // conversions.
            throw new InvalidCastException();
        }

        #endregion
    }
}
