/*
 * A plain data model of a table layout. An OfficeSpecialSubject holds a list of Row objects, each
 * Row holds Col cells, and the subject also carries a data source name, a parameter list and a
 * separate column list. None of these types contain logic: ordering and spans are stored in Sort,
 * RowSpan and ColSpan with no checks.
 */
using LanraVel;
using System;
using System.Collections.Generic;

namespace TalreRo.SpecialEntity.Office
{
    public class OfficeSpecialSubject
    {
        private List<Row> _RowList;
        /// <summary>
        /// ParamterList, DataSourceName and OrangeColList have no initializer and stay null until
        /// set; only the row list is created, in the constructor.
        /// </summary>
        private List<LanraVel.ObjectParamter> _paramterList;
        private string _dataSourceName;
        private List<Col> _orangeColList;
        public OfficeSpecialSubject()
        {
            _RowList = new List<Row>();
        }

        public List<Col> OrangeColList
        {
            get { return _orangeColList; }
            set { _orangeColList = value; }
        }
     
        public string DataSourceName
        {
            get { return _dataSourceName; }
            set { _dataSourceName = value; }
        }
      
        public List<ObjectParamter> ParamterList
        {
            get { return _paramterList; }
            set { _paramterList = value; }
        }

        /// <summary>
        /// 行
        /// </summary>
        public List<Row> RowList
        {
            get { return _RowList; }
            set { _RowList = value; }
        }
    }

    /// <summary>
    /// 表格的行
    /// </summary>
    public class Row
    {
        /// <summary>
        /// ColList starts empty, so a new Row can take cells at once.
        /// </summary>
        public Row()
        {
            _ColList = new List<Col>();
        }

        private List<Col> _ColList;

        /// <summary>
        /// 行中的列
        /// </summary>
        public List<Col> ColList
        {
            get { return _ColList; }
            set { _ColList = value; }
        }
        /// <summary>
        /// Sort defaults to 0; nothing here keeps rows ordered by it or checks for repeated values.
        /// </summary>
        private int _sort;

        /// <summary>
        /// 序号
        /// </summary>
        public int Sort
        {
            get { return _sort; }
            set { _sort = value; }
        }
    }

    /// <summary>
    /// 表格的列，也就是一个具体的单元格
    /// </summary>
    public class Col
    {
        /// <summary>
        /// Sort defaults to 0 and is not checked against the cell's position in ColList.
        /// </summary>
        private int _sort;
        /// <summary>
        /// 序号
        /// </summary>
        public int Sort
        {
            get { return _sort; }
            set { _sort = value; }
        }
        private string _formatStyle;

        /// <summary>
        /// 格式化风格
        /// </summary>
        public string FormatStyle
        {
            get { return _formatStyle; }
            set { _formatStyle = value; }
        }
        /// <summary>
        /// Holds a System.Type for the cell's value and is null until set.
        /// </summary>
        private Type _dataType;

        /// <summary>
        /// 数据类型
        /// </summary>
        public Type DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }
        /// <summary>
        /// IsFixed and IsAutoFill both default to false.
        /// </summary>
        private bool _isFixed;

        /// <summary>
        /// 是否固定的
        /// </summary>
        public bool IsFixed
        {
            get { return _isFixed; }
            set { _isFixed = value; }
        }
        /// <summary>
        /// A plain int with no unit or lower bound enforced; it defaults to 0.
        /// </summary>
        private int _width;

        /// <summary>
        /// 列宽度
        /// </summary>
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        private bool _isAutoFill;

        /// <summary>
        /// 是否自动填充
        /// </summary>
        public bool IsAutoFill
        {
            get { return _isAutoFill; }
            set { _isAutoFill = value; }
        }

        /// <summary>
        /// RowSpan and ColSpan both default to 0, not 1, and no range is checked, so a cell whose
        /// spans are never set has spans of 0.
        /// </summary>
        private int _rowSpan;
        /// <summary>
        /// 占据行数
        /// </summary>
        public int RowSpan
        {
            get { return _rowSpan; }
            set { _rowSpan = value; }
        }
        private int _colSpan;

        /// <summary>
        /// 占据列数
        /// </summary>
        public int ColSpan
        {
            get { return _colSpan; }
            set { _colSpan = value; }
        }
        private string _displayName;

        /// <summary>
        /// 列显示名称
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        /// <summary>
        /// FieldName names the data field and DisplayName the shown header; they are set
        /// independently and either may be null.
        /// </summary>
        private string _fieldName;

        /// <summary>
        /// 该列对应的字段
        /// </summary>
        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }
    }
}
