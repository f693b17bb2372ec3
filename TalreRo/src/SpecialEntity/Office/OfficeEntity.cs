/*
 * Describes one column: three caption levels, the bound field name, width, auto-fill and fixed
 * flags, value type, format string and sort value. Each is a get/set property over a private
 * field. The properties carry CustomProperty, ClientType and Remark attributes. Only BandsDisplay
 * and BandDisplay are marked [XmlAttribute], so XmlSerializer writes them as XML attributes and
 * the other public members as elements. OfficeCol declares no members.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using TalreRo.SpecialAttribute;
using TalreRo.SpecialEntity.Attribute;

namespace TalreRo.SpecialEntity.Office
{
    public class OfficeEntity
    {
        /// <summary>
        /// ID and PID are public fields without any of the custom attributes that the properties
        /// carry.
        /// </summary>
        public int ID;

        public int PID;

        /// <summary>
        /// Setters store whatever they are given: Width and Sort have no range check and the
        /// strings have no null check, so a negative width or a null caption is kept.
        /// </summary>
        private int _width;

        private string _display;

        private string _bandsDisplay;

        private string _bandDisplay;

        private string _fieldName;

        private bool _isAutoFill;

        private bool _isFixed;

        /// <summary>
        /// Holds a System.Type object and is null until set.
        /// </summary>
        private Type _dataType;

        private int _sort;

        private string _formatStyle;
        /// <summary>
        /// 三层标题
        /// </summary>
        [CustomProperty("BandName")]
        [ClientType(false, true)]
        [XmlAttribute]
        [Remark("三层标题")]
        public string BandsDisplay
        {
            get { return _bandsDisplay; }
            set { _bandsDisplay = value; }
        }
        /// <summary>
        /// 二层标题
        /// </summary>
        [ClientType(false, true)]
        [CustomProperty("BandName")]
        [XmlAttribute]
        [Remark("二层标题")]
        public string BandDisplay
        {
            get { return _bandDisplay; }
            set { _bandDisplay = value; }
        }
        /// <summary>
        /// 一层标题
        /// 
        /// </summary>
        [ClientType(false, true)]
        [CustomProperty("DisplayName")]
        [Remark("一层标题")]
        public string Display
        {
            // Unlike the two band captions, Display is not marked [XmlAttribute].
            get { return _display; }
            set { _display = value; }
        }

        /// <summary>
        /// 表字段名称
        /// </summary>
        [CustomProperty("FieldName")]
        [Remark("表字段名称")]
        [ClientType(false, true)]
        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }


        /// <summary>
        /// 是否自适应列宽
        /// </summary>
        [CustomProperty("IsAutoFill")]
        [ClientType(false, true)]
        [Remark("是否自适应列宽")]
        public bool IsAutoFill
        {
            get { return _isAutoFill; }
            set { _isAutoFill = value; }
        }

        /// <summary>
        /// 宽度
        /// </summary>
        [CustomProperty("Width")]
        [ClientType(false, true)]
        [Remark("宽度")]
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }


        /// <summary>
        /// (Office)是否锁定列
        /// </summary>
        [ClientType(false, true)]
        [CustomProperty("IsFixed")]
        [Remark("(Office)是否锁定列")]
        public bool IsFixed
        {
            get { return _isFixed; }
            set { _isFixed = value; }
        }

        /// <summary>
        /// (Office)列的值对应的类型
        /// </summary>
        [Remark("(Office)列的值对应的类型")]
        [ClientType(false, true)]
        [CustomProperty("DataType")]
        public Type DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        /// <summary>
        /// (Office)格式化
        /// </summary>
        [ClientType(false, true)]
        [CustomProperty("FormatStyle")]
        [Remark("(Office)格式化")]
        public string FormatStyle
        {
            get { return _formatStyle; }
            set { _formatStyle = value; }
        }

        /// <summary>
        /// 排序
        /// </summary>
        [ClientType(false, true)]
        [CustomProperty("Sort")]
        [Remark("排序")]
        public int Sort
        {
            // Sort is a plain int that defaults to 0, and nothing in this class orders columns by
            // it.
            get { return _sort; }
            set { _sort = value; }
        }
    }

    public class OfficeCol
    {
    }
}
