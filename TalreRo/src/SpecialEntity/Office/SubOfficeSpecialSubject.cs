/*
 * Describes a tabular layout as plain data with no behaviour of its own. A subject holds a data
 * source name, a parameter list and rows. Each row holds columns, and each column holds a field
 * name, a display name, column and row spans, a width, flags, a format string and a value type.
 * XmlSerializer attributes decide the shape: arrays become wrapped lists, scalars become
 * attributes, and DataType is left out of the XML.
 */
using System;
using System.Xml.Serialization;
using LanraVel;
using TalreRo.SpecialAttribute;
using TalreRo.SpecialEntity.Attribute;

namespace TalreRo.SpecialEntity.Office
{
    [Serializable]
    public class SubOfficeSpecialSubject
    {
        #region XmlElement

        /// <summary>
        /// XmlArray writes a RowList wrapper element containing one element per SubRow, and a
        /// missing wrapper leaves the array null after reading.
        /// </summary>
        private SubRow[] _rowList;
        /// <summary>
        /// 行集合
        /// </summary>
        [CustomProperty("RowList")]
        [XmlArray()]
        [Remark("行集合")]
        public SubRow[] RowList
        {
            get { return _rowList; }
            set { _rowList = value; }
        }
        /// <summary>
        /// 参数列表
        /// </summary>
        private ObjectParamter[] _paramterList;
        /// <summary>
        /// Like RowList, the parameters are written inside a ParamterList wrapper element, and the
        /// property is null when nothing sets it.
        /// </summary>
        [Remark("参数列表")]
        [CustomProperty("ParamterList")]
        [XmlArray()]
        public ObjectParamter[] ParamterList
        {
            get { return _paramterList; }
            set { _paramterList = value; }
        }

        /// <summary>
        /// Written as an attribute of the subject element, so it is omitted from the XML when null.
        /// </summary>
        private string _dataSourceName;
        /// <summary>
        /// 数据源名称
        /// </summary>
        [CustomProperty("DataSourceName")]
        [XmlAttribute()]
        [Remark("数据源名称")]
        public string DataSourceName
        {
            get { return _dataSourceName; }
            set { _dataSourceName = value; }
        }

        #endregion
    }

    /// <summary>
    /// 行
    /// </summary>
    public class SubRow
    {
        /// <summary>
        /// The columns of one row, written inside a ColList wrapper with one element per SubCol.
        /// </summary>
        private SubCol[] _colList;
        /// <summary>
        /// 列集合
        /// </summary>
        [CustomProperty("RowList")]
        [XmlArray]
        [Remark("列集合")]
        public SubCol[] ColList
        {
            get { return _colList; }
            set { _colList = value; }
        }
    }
    /// <summary>
    /// 列
    /// </summary>
    public class SubCol
    {

        #region XmlElement
        private string _fieldName;
        /// <summary>
        /// 表字段名称
        /// </summary>
        [CustomProperty("FieldName")]
        [XmlAttribute()]
        [Remark("表字段名称")]
        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        private string _displayName;
        /// <summary>
        /// 展示名称
        /// </summary>
        [CustomProperty("DisplayName")]
        [XmlAttribute()]
        [Remark("展示名称")]
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        /// <summary>
        /// ColSpan and RowSpan are plain ints. When the attribute is absent from the XML they stay
        /// at 0.
        /// </summary>
        private int _colSpan;
        /// <summary>
        /// 列合并
        /// </summary>
        [CustomProperty("ColSpan")]
        [XmlAttribute()]
        [Remark("列合并")]
        public int ColSpan
        {
            get { return _colSpan; }
            set { _colSpan = value; }
        }

        private int _rowSpan;
        /// <summary>
        /// 行合并
        /// </summary>
        [CustomProperty("RowSpan")]
        [XmlAttribute()]
        [Remark("行合并")]
        public int RowSpan
        {
            get { return _rowSpan; }
            set { _rowSpan = value; }
        }

        /// <summary>
        /// Defaults to false when the IsAutoFill attribute is missing.
        /// </summary>
        private bool _isAutoFill;
        /// <summary>
        /// 是否自动适应列宽
        /// </summary>
        [CustomProperty("IsAutoFill")]
        [XmlAttribute()]
        [Remark("是否自适应列宽")]
        public bool IsAutoFill
        {
            get { return _isAutoFill; }
            set { _isAutoFill = value; }
        }

        /// <summary>
        /// Width is stored as given, with no range check, so 0 results when the attribute is
        /// absent.
        /// </summary>
        private int _width;
        /// <summary>
        /// 宽度
        /// </summary>
        [CustomProperty("Width")]
        [XmlAttribute()]
        [Remark("宽度")]
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }


        /// <summary>
        /// Defaults to false when the IsFixed attribute is missing from the XML.
        /// </summary>
        private bool _isFixed;
        /// <summary>
        /// (Office)是否锁定列
        /// </summary>
        [CustomProperty("IsFixed")]
        [XmlAttribute()]
        [Remark("(Office)是否锁定列")]
        public bool IsFixed
        {
            get { return _isFixed; }
            set { _isFixed = value; }
        }

        /// <summary>
        /// XmlIgnore keeps System.Type out of the XML, since XmlSerializer cannot write it. After a
        /// round trip through XML, DataType is null until code sets it again.
        /// </summary>
        private Type _dataType;
        /// <summary>
        /// (Office)列的值对应的类型
        /// </summary>
        [CustomProperty("DataType")]
        [XmlIgnore()]
        [Remark("(Office)列的值对应的类型")]
        public Type DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        /// <summary>
        /// Stored and serialized as free text. Nothing in this class checks or applies the format.
        /// </summary>
        private string _formatStyle;
        /// <summary>
        /// (Offce)格式化
        /// </summary>
        [CustomProperty("FormatStyle")]
        [XmlAttribute()]
        [Remark("(Office)格式化")]
        public string FormatStyle
        {
            get { return _formatStyle; }
            set { _formatStyle = value; }
        }
        #endregion
    }
}
