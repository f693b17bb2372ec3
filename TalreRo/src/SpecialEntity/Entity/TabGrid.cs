/*
 * Holds the configuration of one tab page: its grid columns, filter modes, chart data source and
 * chart display settings, and flags for sending and responding to messages between reports. Each
 * setting is a plain backing field behind a property. XmlAttribute or XmlElement on each property
 * tells XmlSerializer how to write it, next to descriptive Remark and CustomProperty attributes.
 * Deserialize rebuilds the object by hand from an XmlNode, reading child elements from a copy of
 * the node and attributes from the node itself. It overwrites a setting only when the matching
 * element or attribute is present, so field initializers act as defaults. Clone copies the
 * settings into a new instance, making fresh copies of the column array and chart data source and
 * sharing other reference-typed values such as FilterMode and RecSourceType.
 */
#region

using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using TalreRo.Controls;
using TalreRo.SpecialAttribute;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity.Attribute;
using TalreRo.SpecialEntity.ChartEntity;

#endregion

namespace TalreRo.SpecialEntity.Entity
{
    /// <summary>
    /// Tab页的子实体类
    /// </summary>
    [Serializable]
    public class TabGrid : ICloneable
    {
        #region ========列表Tab属性========

        /// <summary>
        /// Backing fields for the properties below. Unless an initializer says otherwise, these
        /// start at their type's default (false, 0 or null) and change only through a property
        /// setter, Clone or Deserialize.
        /// </summary>
        private TABTYPE _tabType;
        private string _showTabKey;
        private string _showTabValue;
        private bool _needToSendNativeMsg;
        private bool _needToSendTable;
        private bool _needToSendStatic;
        private bool _needToGroup;
        private bool _blnOverCaption;
        private int _legendPosition;
        /// <summary>
        /// Integer channel types for the chart. Deserialize always replaces this with a new list,
        /// which is empty when no RecSourceType element exists. Clone hands the same list instance
        /// to the copy, so adding to one list shows in the other.
        /// </summary>
        private List<int> _recSourceType;
        private bool _showSideBar;
        private bool _blnMultyCheck;
        private bool _blnRowToColumn;
        private string _strExpressionOfCaption;
        private bool _showSideTitle;
        private int _angle;
        private DatePart _datePart;
        private bool _isResponseFilter;
        private bool _isGroup;
        private string _formatString;
        private bool _isReplace;
        /// <summary>
        /// Starts true, so a tab whose XML has no BlnVisible attribute is still visible after
        /// Deserialize. A new TabGrid built by Clone also starts true before the copied value is
        /// assigned.
        /// </summary>
        private bool _blnVisible = true; //默认显示
        private bool _blnAtuoRange;
        private int _gridSpacing;
        private bool _blnAtuoRight;
        /// <summary>
        /// Clone writes this field directly instead of going through DataCount. Both paths give the
        /// same result because the DataCount setter only stores the value.
        /// </summary>
        private int _dataCount;
        private string _tabName;
        private COMMANDS _command;
        private string _dataSourceName;
        /// <summary>
        /// Null until something assigns it. Deserialize assigns an array, empty when no GridColumns
        /// elements match. Clone copies it only when it is non-null.
        /// </summary>
        private GridColumn[] _gridColumns;
        private string _statisticsEngName;
        private bool _filterRespond;
        private bool _nativeRespond;
        /// <summary>
        /// Written as an XML attribute and read back by Deserialize from the BlnClientChineseOrder
        /// attribute; like the other flags, only the exact text "true" sets it.
        /// </summary>
        private bool _blnClientChineseOrder;
        /// <summary>
        /// Tab页标题
        /// </summary>
        [Remark("Tab页标题")]
        [XmlAttribute]
        [CustomProperty("TabName")]
        public string TabName
        {
            // Read from the TabName attribute of the passed node. A node without that attribute
            // leaves the current name, including null on a fresh instance.
            get { return _tabName; }
            set { _tabName = value; }
        }

        /// <summary>
        /// 选择的操作方式
        /// </summary>
        [Remark("数据操作命令")]
        [XmlAttribute]
        public COMMANDS Command
        {
            get { return _command; }
            set { _command = value; }
        }

        /// <summary>
        /// 数据源
        /// 存储数据处理时,需要的处理数据源的类名称
        /// </summary>
        [CustomProperty("DataSourceName")]
        [Remark("初始化数据请求数据参数")]
        [XmlElement]
        public string DataSourceName
        {
            // Stored as a child element. Deserialize takes the inner text of the first
            // DataSourceName element found anywhere under the node.
            get { return _dataSourceName; }
            set { _dataSourceName = value; }
        }


        #region ========Grid数据========

        /// <summary>
        /// Grid列
        /// </summary>
        [Remark("为表格添加/修改列")]
        [XmlElement]
        [VaildProperty]
        public GridColumn[] GridColumns
        {
            // Replacing this array is the only way to change the columns. Clone and Deserialize
            // both assign a whole new array rather than editing entries in place.
            get { return _gridColumns; }
            set { _gridColumns = value; }
        }

        #endregion

        #region ========初始化统计数据参数========

        /// <summary>
        /// 统计名
        /// </summary>
        [Remark("统计名称")]
        [CustomProperty("StatisticsEngName")]
        [XmlElement]
        public string StatisticsEngName
        {
            // Read by Deserialize from the inner text of the first StatisticsEngName element, kept
            // as an unparsed string.
            get { return _statisticsEngName; }
            set { _statisticsEngName = value; }
        }
        #endregion

        #region ========Tab页展示配置========

        /// <summary>
        /// tab页类型
        /// </summary>
        [XmlAttribute]
        [Remark("过滤条件变化响应")]
        [CustomProperty("TabType", TABTYPE.GRID)]
        public TABTYPE TabType
        {
            get { return _tabType; }
            // Deserialize fills this with Enum.Parse on the TabType attribute. A name that is not
            // a member of TABTYPE throws ArgumentException.
            set { _tabType = value; }
        }

        /// <summary>
        /// 显示控制键
        /// </summary>
        [CustomProperty("ShowTabKey")]
        [Remark("显示控制键")]
        [XmlAttribute]
        public string ShowTabKey
        {
            // ShowTabKey and ShowTabValue are kept as raw strings. Deserialize copies the
            // attribute text verbatim, so an empty attribute gives an empty string, not null.
            get { return _showTabKey; }
            set { _showTabKey = value; }
        }

        /// <summary>
        /// 显示控制值
        /// </summary>
        [Remark("显示控制值")]
        [CustomProperty("ShowTabValue")]
        [XmlAttribute]
        public string ShowTabValue
        {
            get { return _showTabValue; }
            set { _showTabValue = value; }
        }

        /// <summary>
        /// Tab页默认显示
        /// </summary>
        [XmlAttribute]
        [Remark("Tab页默认显示")]
        [CustomProperty("ShowTabValue")]
        public bool BlnVisible
        {
            // See the field initializer: true unless set otherwise. Clone carries the value over
            // explicitly, so a hidden tab stays hidden in the copy.
            get { return _blnVisible; }
            set { _blnVisible = value; }
        }

        /// <summary>
        /// 过滤条件改变响应
        /// </summary>
        [CustomProperty("FilterRespond", false)]
        [XmlAttribute]
        [Remark("过滤条件变化响应")]
        public bool FilterRespond
        {
            get { return _filterRespond; }
            set { _filterRespond = value; }
        }

        /// <summary>
        /// 是否需要发送消息
        /// </summary>
        [CustomProperty("NeedToSendMsg")]
        [XmlAttribute]
        [Remark("Grid是否分发选中数据")]
        public bool NeedToSendNativeMsg
        {
            get { return _needToSendNativeMsg; }
            set
            {
                _needToSendNativeMsg = value;
            }
        }

        /// <summary>
        /// 是否初始化发送选中数据
        /// </summary>
        [CustomProperty("NeedToInitSendNativeMsg")]
        [Remark("Grid是初始化时否分发选中数据")]
        [XmlAttribute]
        public bool NeedToInitSendNativeMsg
        {
            // The backing field is declared further down and starts true, so sending at
            // initialization is on by default. It turns off only when the NeedToInitSendNativeMsg
            // attribute is present with a value other than exactly "true".
            get { return _needToInitSendNativeMsg; }
            set
            {
                _needToInitSendNativeMsg = value;
            }
        }

        /// <summary>
        /// 分发当前报表数据
        /// </summary>
        [Remark("Grid是否分发报表数据")]
        [CustomProperty("NeedToSendTable")]
        [XmlAttribute]
        public bool NeedToSendTable
        {
            get { return _needToSendTable; }
            set { _needToSendTable = value; }
        }

        /// <summary>
        /// 分发统计名
        /// </summary>
        [CustomProperty("NeedToSendTable")]
        [Remark("Grid是否分发统计名")]
        [XmlAttribute]
        public bool NeedToSendStatic
        {
            get { return _needToSendStatic; }
            set { _needToSendStatic = value; }
        }

        /// <summary>
        /// 报表间响应
        /// </summary>
        [CustomProperty("NativeRespond", false)]
        [XmlAttribute]
        [Remark("报表之间联动变化响应")]
        public bool NativeRespond
        {
            get { return _nativeRespond; }
            set { _nativeRespond = value; }
        }

        /// <summary>
        /// 请求统计
        /// </summary>
        [XmlAttribute]
        [CustomProperty("请求统计数据")]
        public bool NeedToGroup
        {
            get { return _needToGroup; }
            set { _needToGroup = value; }
        }

        /// <summary>
        /// 行列控制显示反转
        /// </summary>
        [Remark("行列控制显示反转")]
        [XmlAttribute]
        [CustomProperty("BlnOverCaption")]
        public bool BlnOverCaption
        {
            get { return _blnOverCaption; }
            set { _blnOverCaption = value; }
        }

        /// <summary>
        /// 是否客户端中文排序
        /// </summary>
        [CustomProperty("BlnClientChineseOrder", false)]
        [Remark("是否客户端中文排序")]
        [XmlAttribute]
        public bool BlnClientChineseOrder
        {
            get { return _blnClientChineseOrder; }
            set { _blnClientChineseOrder = value; }
        }

        /// <summary>
        /// 行列转换时，列序升序
        /// </summary>
        [XmlAttribute]
        [Remark("行列换转时列序升序")]
        [CustomProperty("ColumnsAsc")]
        public bool ColumnsAsc
        {
            // The backing field starts true. Clone copies the current value to the new instance.
            get { return _columnsAsc; }
            set { _columnsAsc = value; }
        }


        /// <summary>
        /// 过滤条件属性
        /// </summary>
        [CustomProperty("FilterMode")]
        [Remark("Tab页过滤栏")]
        [CustomSetValue("PelriVex.FM.SpecialConfigControls.FilterSettingForm,PelriVex.FM.SpecialConfigControls")]
        [XmlElement]
        public FilterMode[] FilterMode
        {
            // Deserialize replaces this with an array built from every FilterMode element under
            // the node, in document order. Clone passes the same array reference to the copy, so
            // changes to its elements are visible through both objects.
            get { return _filterMode; }
            set { _filterMode = value; }
        }


        #region ========板块过滤适配器========

        /// <summary>
        /// 是否板块过滤
        /// </summary>
        [ClientType(true)]
        [CustomProperty("Block")]
        [XmlElement]
        [Remark("板块筛选")]
        public bool Block
        {
            // Written as a child element rather than an attribute. Deserialize therefore reads the
            // element's inner text, and only the exact text "true" turns it on.
            get { return _block; }
            set
            {
                _block = value;
            }
        }

        /// <summary>
        /// 使用板块的时候对应的列名
        /// </summary>
        [CustomProperty("BlockColumnName")]
        [ClientType(true)]
        [XmlElement]
        [Remark("证券代码列名")]
        public string BlockColumnName
        {
            get { return _blockColumnName; }
            set { _blockColumnName = value; }
        }

        /// <summary>
        /// 板块过滤方式
        /// </summary>
        [XmlElement]
        [ClientType(true)]
        [Remark("是否远程过滤板块")]
        [CustomProperty("BlnRemoteFilterBlock")]
        public bool BlnRemoteFilterBlock
        {
            get { return _blnRemoteFilterBlock; }
            set { _blnRemoteFilterBlock = value; }
        }

        /// <summary>
        /// 远程取数据时用BLOCKNAME或是COMPYCODE
        /// </summary>
        [CustomProperty("BlnRemoteFilterForComp")]
        [ClientType(true)]
        [XmlElement]
        [Remark("远程取数据用公司Code")]
        public bool BlnRemoteFilterForComp
        {
            get { return _blnRemoteFilterForComp; }
            set { _blnRemoteFilterForComp = value; }
        }
        #endregion

        #region ========图形展示配置========

        /// <summary>
        /// 图形数据源
        /// </summary>
        [CustomSetValue("PelriVex.FM.SpecialConfigControls.ChartSettingForm, PelriVex.FM.SpecialConfigControls")]
        [Remark("图形数据源")]
        [XmlElement]
        [CustomProperty]
        public DataSourceAdaptor dataSourceAdaptor
        {
            // Deserialize replaces this only when a dataSourceAdaptor element exists, otherwise
            // the current adaptor stays. Clone calls the adaptor's own Clone, so the copy does not
            // share this instance.
            get { return _dataSourceAdaptor; }
            set { _dataSourceAdaptor = value; }
        }


        /// <summary>
        /// 图形数据源类型
        /// </summary>
        [CustomProperty]
        [Postulate("dataSourceAdaptor")]
        [Remark("图形数据源类型")]
        [XmlElement]
        [CustomSetValue("PelriVex.FM.ChartControlAttribute.Costumizor.ChartDisplayConfigure, PelriVex.FM.SpecialControlSet")]
        public ChartDisplayAdaptor ChartStyle
        {
            // Deserialize builds a fresh ChartDisplayAdaptor from the first ChartStyle element
            // when one exists. Clone copies only the reference, so the original and the copy share
            // one display adaptor.
            get { return _chartStyle; }
            set { _chartStyle = value; }
        }

        /// <summary>
        /// 图形选择图表样式
        /// </summary>
        [Remark("图形配置图表样式")]
        [XmlElement]
        [CustomProperty]
        public string Customizor
        {
            get { return _customizor; }
            set { _customizor = value; }
        }

        /// <summary>
        /// 图例位置
        /// </summary>
        [XmlElement]
        [Remark("图例位置")]
        [CustomProperty]
        public int LegendPosition
        {
            // Deserialize parses this from a LegendPosition child element with int.Parse.
            // Non-numeric text throws FormatException.
            get { return _legendPosition; }
            set { _legendPosition = value; }
        }

        /// <summary>
        /// 图形数据通道类型
        /// </summary>
        [CustomSetValue("PelriVex.FM.SpecialStatistics.SpecialControlSet.ChartControl.SetRecSourceForm,PelriVex.FM.SpecialControlSet")]
        [Remark("图形获取数据通道类型")]
        [CustomProperty]
        [XmlElement]
        public List<int> RecSourceType
        {
            // See the backing field: Deserialize always replaces the list, possibly with an empty
            // one.
            get { return _recSourceType; }
            set { _recSourceType = value; }
        }

        /// <summary>
        /// 图形显示右侧多选栏
        /// </summary>
        [CustomProperty]
        [XmlAttribute]
        [Remark("图形显示右侧多选栏")]
        public bool ShowSideBar
        {
            get { return _showSideBar; }
            set { _showSideBar = value; }
        }

        /// <summary>
        /// 右侧多选栏单选控制
        /// </summary>
        [XmlAttribute]
        [Remark("右侧多选栏单选控制")]
        [CustomProperty]
        public bool BlnMultyCheck
        {
            get { return _blnMultyCheck; }
            set { _blnMultyCheck = value; }
        }

        /// <summary>
        /// 是否需要行转列
        /// </summary>
        [XmlAttribute]
        [Remark("是否需要行转列展示")]
        [CustomProperty]
        public bool BlnRowToColumn
        {
            get { return _blnRowToColumn; }
            set { _blnRowToColumn = value; }
        }

        /// <summary>
        /// 分组查询行转列
        /// </summary>
        [XmlAttribute]
        [Remark("横向分组取数据")]
        [CustomProperty]
        public bool BlnGrouByRowToColumn
        {
            get { return _blnGrouByRowToColumn; }
            set { _blnGrouByRowToColumn = value; }
        }

        /// <summary>
        /// 图形行转列名称表达式
        /// </summary>
        [Remark("图形行转列标题表达式")]
        [CustomProperty]
        [XmlAttribute]
        public string StrExpressionOfCaption
        {
            get { return _strExpressionOfCaption; }
            set { _strExpressionOfCaption = value; }
        }

        /// <summary>
        /// 显示下拉框
        /// </summary>
        [XmlAttribute]
        [CustomProperty]
        [Remark("显示下拉框栏")]
        public bool ShowSimpleCombox
        {
            get { return _showSimpleCombox; }
            set { _showSimpleCombox = value; }
        }

        /// <summary>
        /// 显示标题
        /// </summary>
        [CustomProperty]
        [Remark("显示标题")]
        [XmlAttribute]
        public bool ShowTitle
        {
            get { return _showTitle; }
            set { _showTitle = value; }
        }

        /// <summary>
        /// 显示侧标题
        /// </summary>
        [Remark("显示侧标题")]
        [XmlAttribute]
        [CustomProperty]
        public bool ShowSideTitle
        {
            get { return _showSideTitle; }
            set { _showSideTitle = value; }
        }

        /// <summary>
        /// X轴标题旋转
        /// </summary>
        [XmlAttribute]
        [Remark("X轴标题旋转角度")]
        [CustomProperty]
        public int Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }

        /// <summary>
        /// 时间类型
        /// </summary>
        [Remark("时间格式化类型")]
        [XmlAttribute]
        [CustomProperty]
        public DatePart DatePart
        {
            get { return _datePart; }
            set { _datePart = value; }
        }

        /// <summary>
        /// 是否显示时间控件
        /// </summary>
        [Remark("显示时间格式化控件")]
        [CustomProperty]
        [XmlAttribute]
        public bool ShowDateControl
        {
            get { return _showDateControl; }
            set { _showDateControl = value; }
        }

        /// <summary>
        /// 是否显示图形选择功能
        /// </summary>
        [XmlAttribute]
        [Remark("提供图形选择功能")]
        [CustomProperty]
        public bool BlnShowCanSelectedChartType
        {
            // Backed by _showCanSelectedChartType, which starts true, so the chart type selection
            // is offered unless turned off.
            get { return _showCanSelectedChartType; }
            set { _showCanSelectedChartType = value; }
        }

        /// <summary>
        /// 过滤条件改变响应
        /// </summary>
        [Remark("响应过滤条件")]
        [XmlAttribute]
        [CustomProperty]
        public bool IsResponseFilter
        {
            get { return _isResponseFilter; }
            set { _isResponseFilter = value; }
        }

        /// <summary>
        /// 是否分组
        /// </summary>
        [Remark("请求统计")]
        [CustomProperty]
        [XmlAttribute]
        public bool IsGroup
        {
            get { return _isGroup; }
            set { _isGroup = value; }
        }

        /// <summary>
        /// 格式化类型
        /// </summary>
        [XmlAttribute]
        [CustomProperty]
        [Remark("时间类型格式化")]
        public string FormatString
        {
            get { return _formatString; }
            set { _formatString = value; }
        }

        /// <summary>
        /// 是否替换统计名
        /// </summary>
        [XmlAttribute]
        [CustomProperty]
        [Remark("替换统计名")]
        public bool IsReplace
        {
            get { return _isReplace; }
            set { _isReplace = value; }
        }

        /// <summary>
        /// 自动设置Y轴的刻度
        /// </summary>
        [XmlAttribute]
        [CustomProperty]
        [Remark("自动设置Y轴的刻度")]
        public bool BlnAtuoRange
        {
            get { return _blnAtuoRange; }
            set { _blnAtuoRange = value; }
        }

        /// <summary>
        /// Y轴刻度间距
        /// </summary>
        [CustomProperty]
        [XmlAttribute]
        [Remark("Y轴刻度间距")]
        public int GridSpacing
        {
            get { return _gridSpacing; }
            set { _gridSpacing = value; }
        }

        /// <summary>
        /// 与Y轴设置一起
        /// 自动右轴显示
        /// </summary>
        [XmlAttribute]
        [CustomProperty]
        [Remark("与Y轴设置一起自动右轴显示")]
        public bool BlnAtuoRight
        {
            get { return _blnAtuoRight; }
            set { _blnAtuoRight = value; }
        }

        /// <summary>
        /// 报表类型
        /// </summary>
        [XmlAttribute]
        [CustomProperty]
        [Remark("报表类型,默认为自动匹配")]
        public ReportDataType ReportDataType
        {
            get { return _reportDataType; }
            set { _reportDataType = value; }
        }

        /// <summary>
        /// 当选择指标大于三时,图形样式变为线条
        /// </summary>
        [XmlAttribute]
        [Remark("当选择指标大于三时,图形样式变为线条")]
        [CustomProperty]
        public bool BlnAtuoLine
        {
            get { return _blnAtuoLine; }
            set { _blnAtuoLine = value; }
        }

        /// <summary>
        /// 是否不完美自动去重叠
        /// </summary>
        [CustomProperty]
        [Remark("是否不完美自动去重叠")]
        [XmlElement]
        public bool BlnAtuoHide
        {
            // The backing field starts true. Deserialize reads both a BlnAtuoHide child element
            // and a BlnAtuoHide attribute. The attribute is read later, so when both exist the
            // attribute's value is the one kept.
            get { return _blnAtuoHide; }
            set { _blnAtuoHide = value; }
        }

        /// <summary>
        /// 取数据的条数
        /// </summary>
        [XmlElement]
        [Remark("取数据的条数")]
        [CustomProperty]
        public int DataCount
        {
            // Deserialize reads this from a DataCount child element with int.Parse. A missing
            // element leaves the current count, 0 on a fresh instance.
            get { return _dataCount; }
            set { _dataCount = value; }
        }

        /// <summary>
        /// 取最后值
        /// </summary>
        [XmlElement]
        [CustomProperty]
        [Remark("取数据方向")]
        public bool BlnDest
        {
            // The backing field starts true. Only a BlnDest element whose text is not exactly
            // "true" clears it.
            get { return _blnDest; }
            set { _blnDest = value; }
        }

        /// <summary>
        /// 是否对其他数据汇总
        /// </summary>
        [CustomProperty]
        [Remark("是否对其他数据汇总")]
        [XmlElement]
        public bool BlnSum
        {
            get { return _blnSum; }
            set { _blnSum = value; }
        }

        /// <summary>
        /// 报表一页显示数据
        /// </summary>
        [CustomProperty]
        [XmlElement]
        [Remark("报表页数据行数")]
        public int PageCount
        {
            // The backing field has a non-zero initializer. Deserialize keeps that value unless a
            // PageCount element is present, in which case its text is parsed with int.Parse.
            get { return _pageCount; }
            set { _pageCount = value; }
        }

        /// <summary>
        /// 汇总名
        /// </summary>
        [XmlElement]
        [CustomProperty]
        [Remark("汇总的显示名")]
        public string OtherCaption
        {
            get { return _otherCaption; }
            set { _otherCaption = value; }
        }

        /// <summary>
        /// 远程取数据的名字
        /// </summary>
        [CustomProperty("FundRemoteCode")]
        [Remark("基金取远程表报名字")]
        [XmlAttribute]
        public string FundRemoteCode
        {
            get { return _fundRemoteCode; }
            set
            {
                // The setter only stores the value. Deserialize copies the FundRemoteCode
                // attribute text verbatim.
                _fundRemoteCode = value;
            }
        }

        /// <summary>
        /// 是否动态显示指标
        /// </summary>
        [XmlElement]
        [CustomProperty]
        [Remark("是否动态显示指标")]
        public bool BlnDynamic
        {
            get { return _blnDynamic; }
            set { _blnDynamic = value; }
        }

        /// <summary>
        /// 报表服务连接串
        /// </summary>
        [CustomProperty("RptRequestConnString")]
        [Remark("报表服务连接串")]
        [XmlAttribute]
        public string RptRequestConnString
        {
            // Kept as the raw attribute string. Neither Clone nor Deserialize inspects or alters
            // its content.
            get { return _rptRequestConnString; }
            set { _rptRequestConnString = value; }
        }
        #endregion

        /// <summary>
        /// 报表服务连接地址
        /// </summary>
        private string _rptRequestConnString;

        /// <summary>
        /// 动态显示指标
        /// </summary>
        private bool _blnDynamic;

        /// <summary>
        /// 是否需要初始化发送
        /// </summary>
        private bool _needToInitSendNativeMsg = true;


        /// <summary>
        /// 基金远程报表名
        /// </summary>
        private string _fundRemoteCode;

        /// <summary>
        /// 行列转换时，是否以列序进行升降
        /// </summary>
        private bool _columnsAsc = true;

        /// <summary>
        /// 多条显示名
        /// </summary>
        private string _otherCaption;

        /// <summary>
        /// 报表数据类型
        /// </summary>
        private ReportDataType _reportDataType;

        /// <summary>
        /// 筛选器模式
        /// </summary>
        private FilterMode[] _filterMode;


        #region ========板块过滤适配器========

        /// <summary>
        /// 是否板块过滤
        /// </summary>
        private bool _block;

        /// <summary>
        /// 使用板块的时候对应的列名
        /// </summary>
        private string _blockColumnName;

        /// <summary>
        /// 板块过滤方式
        /// </summary>
        private bool _blnRemoteFilterBlock;

        /// <summary>
        /// 远程取数据时用BLOCKNAME或是COMPYCODE
        /// </summary>
        private bool _blnRemoteFilterForComp;
        #endregion

        #region ========图形展示配置========

        /// <summary>
        /// 图形数据源类型
        /// </summary>
        private DataSourceAdaptor _dataSourceAdaptor;

        /// <summary>
        /// 图形数据源类型
        /// </summary>
        private ChartDisplayAdaptor _chartStyle;

        /// <summary>
        /// 图形选中的图表样式
        /// </summary>
        private string _customizor;

        /// <summary>
        /// 是否提供图形选择功能
        /// </summary> 
        private bool _showCanSelectedChartType = true;

        /// <summary>
        /// 图形是否显示下拉框
        /// </summary>
        private bool _showSimpleCombox = true;

        /// <summary>
        /// 图形显示标题
        /// </summary>
        private bool _showTitle = true;

        /// <summary>
        /// 分组查询行转列
        /// </summary>
        private bool _blnGrouByRowToColumn;

        /// <summary>
        /// 是否显示时间类型选择控件
        /// </summary>
        private bool _showDateControl = true;

        /// <summary>
        /// 当选择指标大于3时,动态画线图形
        /// </summary>
        private bool _blnAtuoLine;

        #endregion

        /// <summary>
        /// 是否自动隐藏
        /// </summary>
        private bool _blnAtuoHide = true;

        /// <summary>
        /// 数据顺逆
        /// </summary>
        private bool _blnDest = true;
        /// <summary>
        /// 是否对其他数据汇总
        /// </summary>
        private bool _blnSum = false;
        /// <summary>
        /// 设置报表一页显示行
        /// </summary>
        private int _pageCount = 115500;
        #endregion

        #endregion

        #region ICloneable 成员

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The object initializer sets the first three settings and the rest are assigned
            // afterwards. The order of these assignments has no effect, because every setter used
            // here only stores its value.
            var tabgrid = new TabGrid
            {
                TabName = TabName,
                Command = Command,
                DataSourceName = DataSourceName,
            };

            // The null check keeps CommonService.Clone from being called with no array. When the
            // source has no columns, the copy keeps its own null default.
            if (GridColumns != null)
            {
                // ToArray produces a new array for the copy, so replacing an entry in one object's
                // array does not replace it in the other's.
                tabgrid.GridColumns = CommonService.Clone(GridColumns).ToArray();
            }
            // Copies the backing field directly; the value is the same as the DataCount property
            // returns.
            tabgrid._dataCount = _dataCount;
            tabgrid.BlnSum = BlnSum;
            tabgrid.OtherCaption = OtherCaption;
            tabgrid.BlnDest = BlnDest;
            tabgrid.StatisticsEngName = StatisticsEngName;
            tabgrid.TabType = TabType;
            tabgrid.ShowTabKey = ShowTabKey;
            tabgrid.ShowTabValue = ShowTabValue;
            tabgrid.FilterRespond = FilterRespond;
            tabgrid.NativeRespond = NativeRespond;
            tabgrid.NeedToGroup = NeedToGroup;
            // Array reference is shared, not copied, so both objects see the same FilterMode
            // entries.
            tabgrid.FilterMode = FilterMode;
            // Only a non-null adaptor is cloned. Its Clone returns object, so the result is cast
            // back to DataSourceAdaptor.
            if (dataSourceAdaptor != null)
            {
                tabgrid.dataSourceAdaptor = (DataSourceAdaptor)dataSourceAdaptor.Clone();
            }
            // ChartStyle and RecSourceType are reference types assigned directly, so the copy
            // points at the same instances. Customizor is a string, and strings are immutable, so
            // sharing it has no visible effect.
            tabgrid.ChartStyle = ChartStyle;
            tabgrid.Customizor = Customizor;
            tabgrid.RecSourceType = RecSourceType;
            tabgrid.ShowSideBar = ShowSideBar;
            tabgrid.BlnMultyCheck = BlnMultyCheck;
            tabgrid.BlnRowToColumn = BlnRowToColumn;
            tabgrid.StrExpressionOfCaption = StrExpressionOfCaption;
            tabgrid.LegendPosition = LegendPosition;
            tabgrid.ColumnsAsc = ColumnsAsc;
            // Needed because a new TabGrid starts visible; without this line a hidden tab would
            // become visible in the copy.
            tabgrid.BlnVisible = BlnVisible;
            tabgrid.ShowSimpleCombox = ShowSimpleCombox;
            tabgrid.ShowTitle = ShowTitle;
            tabgrid.ShowSideTitle = ShowSideTitle;
            tabgrid.Angle = Angle;
            tabgrid.DatePart = DatePart;
            tabgrid.ShowDateControl = ShowDateControl;
            tabgrid.BlnShowCanSelectedChartType = BlnShowCanSelectedChartType;
            tabgrid.IsResponseFilter = IsResponseFilter;
            tabgrid.IsGroup = IsGroup;
            tabgrid.FormatString = FormatString;
            tabgrid.IsReplace = IsReplace;
            tabgrid.BlnAtuoRange = BlnAtuoRange;
            tabgrid.GridSpacing = GridSpacing;
            tabgrid.BlnAtuoRight = BlnAtuoRight;
            // Reads the backing field rather than the property, which returns the same value.
            tabgrid.BlnOverCaption = _blnOverCaption;
            tabgrid.NeedToSendNativeMsg = NeedToSendNativeMsg;
            tabgrid.BlnAtuoLine = BlnAtuoLine;
            tabgrid.Block = Block;
            tabgrid.BlockColumnName = BlockColumnName;
            tabgrid.BlnRemoteFilterBlock = BlnRemoteFilterBlock;
            tabgrid.BlnRemoteFilterForComp = BlnRemoteFilterForComp;
            tabgrid.ReportDataType = ReportDataType;
            tabgrid.NeedToSendStatic = NeedToSendStatic;
            tabgrid.NeedToSendTable = NeedToSendTable;
            // Writes the backing field of the copy directly; the value matches what the
            // NeedToInitSendNativeMsg setter would store.
            tabgrid._needToInitSendNativeMsg = NeedToInitSendNativeMsg;
            tabgrid.BlnAtuoHide = BlnAtuoHide;
            tabgrid.BlnDynamic = BlnDynamic;
            tabgrid.FundRemoteCode = FundRemoteCode;
            tabgrid.PageCount = PageCount;
            tabgrid.RptRequestConnString = RptRequestConnString;
            tabgrid.BlnClientChineseOrder = BlnClientChineseOrder;
            // Returned as object to satisfy ICloneable, so callers cast the result to TabGrid.
            return tabgrid;
        }
        #endregion

        #region ========反序列化========
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="xml"></param>
        public void Deserialize(XmlNode xml)
        {
            // A null node leaves every setting unchanged.
            if (xml == null)
            {
                return;
            }
            // Loads the node's outer XML into a new standalone XmlDocument. Its document element
            // is a copy of the passed node, so the element lookups below work on that copy and
            // never touch the caller's document.
            var xdoc = new XmlDocument();
            xdoc.LoadXml(xml.OuterXml);
            if (xdoc.DocumentElement != null)
            {
                #region ========列表========
                // GetElementsByTagName matches descendants at any depth, in document order, not
                // only direct children of the node.
                var nodelist = xdoc.DocumentElement.GetElementsByTagName("GridColumns");
                var columns = new List<GridColumn>();
                foreach (XmlNode node in nodelist)
                {

                    // Each matched element gets a fresh GridColumn that reads its own settings
                    // through GridColumn.Deserialize. The columns keep document order, so three
                    // GridColumns elements yield a three-entry array.
                    var column = new GridColumn();
                    if (node.Attributes != null)
                    {
                        column.Deserialize(node);
                        columns.Add(column);
                    }
                }
                // Assigned even when no elements matched, so after this point GridColumns is an
                // empty array rather than null.
                GridColumns = columns.ToArray();


                #endregion

                #region ========反序列化搜索器========
                {
                    // Same pattern as the columns: every FilterMode element becomes one entry, and
                    // the property is replaced even when the result is empty.
                    var filterMode = xdoc.DocumentElement.GetElementsByTagName("FilterMode");

                    var filtermodelst = new List<FilterMode>();
                    foreach (XmlNode node in filterMode)
                    {

                        var filterModelEntity = new FilterMode();
                        if (node.Attributes != null)
                        {
                            filterModelEntity.Deserialize(node);
                            filtermodelst.Add(filterModelEntity);
                        }
                    }
                    FilterMode = filtermodelst.ToArray();
                }

                #endregion

                #region ========反序列图形数据结构========
                {
                    // XmlNodeList's indexer returns null instead of throwing when the index is
                    // past the end. So [0] on an empty match gives null and the block is skipped,
                    // keeping the current adaptor.
                    var datasourceadaptor = xdoc.DocumentElement.GetElementsByTagName("dataSourceAdaptor")[0];
                    if (datasourceadaptor != null)
                    {
                        var datasourceadap = new DataSourceAdaptor();
                        datasourceadap.Deserialize(datasourceadaptor);
                        dataSourceAdaptor = datasourceadap;
                    }
                }
                #endregion

                #region ========反序列化图形控制器========
                {
                    // Takes only the first ChartStyle element in document order; any later ones
                    // are ignored.
                    XmlNode chartControl = xdoc.DocumentElement.GetElementsByTagName("ChartStyle")[0];
                    if (chartControl != null)
                    {
                        ChartDisplayAdaptor chartDisplay = new ChartDisplayAdaptor();
                        chartDisplay.Deserialize(chartControl);
                        ChartStyle = chartDisplay;
                    }
                }
                #endregion

                #region ========反序列化图形通道类型========
                {
                    // The inner brace block only scopes the list variable. The list is built and
                    // assigned whether or not any RecSourceType elements exist.
                    XmlNodeList rectypes = xdoc.DocumentElement.GetElementsByTagName("RecSourceType");
                    {
                        var recsourceTypelst = new List<int>();
                        foreach (XmlNode rectype in rectypes)
                        {
                            // Each element's inner text must be a plain integer. For example, "3"
                            // adds 3, while "3.0" or an empty element throws FormatException and
                            // stops Deserialize with earlier settings already applied.
                            var recty = int.Parse(rectype.InnerText);
                            recsourceTypelst.Add(recty);
                        }
                        RecSourceType = recsourceTypelst;
                    }
                }
                #endregion



                // Each scalar element is looked up twice, once to test and once to read. Only the
                // first match in document order is used.
                if (xdoc.DocumentElement.GetElementsByTagName("DataSourceName")[0] != null)
                {
                    DataSourceName = xdoc.DocumentElement.GetElementsByTagName("DataSourceName")[0].InnerText;
                }


                if (xdoc.DocumentElement.GetElementsByTagName("StatisticsEngName")[0] != null)
                {
                    StatisticsEngName = xdoc.DocumentElement.GetElementsByTagName("StatisticsEngName")[0].InnerText;
                }

                if (xdoc.DocumentElement.GetElementsByTagName("Block")[0] != null)
                {
                    // Booleans compare the inner text with the exact lowercase string "true",
                    // which is how XmlSerializer writes bool. "True", "1" or text padded with
                    // whitespace all give false.
                    Block = xdoc.DocumentElement.GetElementsByTagName("Block")[0].InnerText == "true";
                }

                if (xdoc.DocumentElement.GetElementsByTagName("BlockColumnName")[0] != null)
                {
                    BlockColumnName = xdoc.DocumentElement.GetElementsByTagName("BlockColumnName")[0].InnerText;
                }

                if (xdoc.DocumentElement.GetElementsByTagName("BlnRemoteFilterBlock")[0] != null)
                {
                    // The verbatim string @"true" is the same value as "true"; the comparison
                    // works exactly like the other flags.
                    BlnRemoteFilterBlock = xdoc.DocumentElement.GetElementsByTagName("BlnRemoteFilterBlock")[0].InnerText == @"true";
                }

                if (xdoc.DocumentElement.GetElementsByTagName("DataCount")[0] != null)
                {
                    // int.Parse throws on empty or non-numeric text, so an empty DataCount element
                    // stops the method here.
                    DataCount = int.Parse(xdoc.DocumentElement.GetElementsByTagName("DataCount")[0].InnerText);
                }

                if (xdoc.DocumentElement.GetElementsByTagName("BlnDest")[0] != null)
                {
                    BlnDest = xdoc.DocumentElement.GetElementsByTagName("BlnDest")[0].InnerText == "true";
                }

                if (xdoc.DocumentElement.GetElementsByTagName("Customizor")[0] != null)
                {
                    Customizor = xdoc.DocumentElement.GetElementsByTagName("Customizor")[0].InnerText;
                }

                if (xdoc.DocumentElement.GetElementsByTagName("LegendPosition")[0] != null)
                {
                    LegendPosition = int.Parse(xdoc.DocumentElement.GetElementsByTagName("LegendPosition")[0].InnerText);
                }

                if (xdoc.DocumentElement.GetElementsByTagName("BlnRemoteFilterForComp")[0] != null)
                {
                    BlnRemoteFilterForComp = xdoc.DocumentElement.GetElementsByTagName("BlnRemoteFilterForComp")[0].InnerText == @"true";
                }

                // This element value can be overwritten further down when a BlnAtuoHide attribute
                // is also present on the node.
                if (xdoc.DocumentElement.GetElementsByTagName("BlnAtuoHide")[0] != null)
                {
                    BlnAtuoHide = xdoc.DocumentElement.GetElementsByTagName("BlnAtuoHide")[0].InnerText == "true";
                }

                if (xdoc.DocumentElement.GetElementsByTagName("BlnSum")[0] != null)
                {
                    BlnSum = xdoc.DocumentElement.GetElementsByTagName("BlnSum")[0].InnerText == "true";
                }

                if (xdoc.DocumentElement.GetElementsByTagName("OtherCaption")[0] != null)
                {
                    OtherCaption = xdoc.DocumentElement.GetElementsByTagName("OtherCaption")[0].InnerText;
                }

                if (xdoc.DocumentElement.GetElementsByTagName("BlnDynamic")[0] != null)
                {
                    BlnDynamic = xdoc.DocumentElement.GetElementsByTagName("BlnDynamic")[0].InnerText == "true";
                }

                if (xdoc.DocumentElement.GetElementsByTagName("PageCount")[0] != null)
                {
                    // Absent element keeps the field's non-zero initializer or whatever value was
                    // set earlier.
                    PageCount = int.Parse(xdoc.DocumentElement.GetElementsByTagName("PageCount")[0].InnerText);
                }
            }

            // Attributes are read from the passed node, which carries the same attributes as the
            // copied document element. A present attribute overwrites the setting and an absent
            // one leaves it unchanged.
            if (xml.Attributes["TabName"] != null)
            {
                TabName = xml.Attributes["TabName"].Value;
            }

            if (xml.Attributes["Command"] != null)
            {
                // Enum.Parse without an ignoreCase argument is case-sensitive. It also accepts a
                // numeric string such as "2", even if no member has that value. A name that
                // matches no member throws ArgumentException.
                Command = (COMMANDS)Enum.Parse(typeof(COMMANDS), xml.Attributes["Command"].Value);
            }

            if (xml.Attributes["TabType"] != null)
            {
                // Parsed the same way as Command, with the same case-sensitivity and failure
                // behaviour.
                TabType = (TABTYPE)Enum.Parse(typeof(TABTYPE), xml.Attributes["TabType"].Value);
            }

            if (xml.Attributes["ShowTabKey"] != null)
            {
                ShowTabKey = xml.Attributes["ShowTabKey"].Value;
            }

            if (xml.Attributes["ShowTabValue"] != null)
            {
                ShowTabValue = xml.Attributes["ShowTabValue"].Value;
            }

            if (xml.Attributes["FilterRespond"] != null)
            {
                // Every boolean attribute below follows one rule: present and exactly "true" gives
                // true, present with any other text gives false, absent leaves the current value.
                FilterRespond = xml.Attributes["FilterRespond"].Value == "true";
            }

            if (xml.Attributes["NeedToSendNativeMsg"] != null)
            {
                NeedToSendNativeMsg = xml.Attributes["NeedToSendNativeMsg"].Value == "true";
            }

            if (xml.Attributes["NeedToInitSendNativeMsg"] != null)
            {
                // For example, NeedToInitSendNativeMsg="false" turns initial sending off, while a
                // node without the attribute leaves it at its true default.
                NeedToInitSendNativeMsg = xml.Attributes["NeedToInitSendNativeMsg"].Value == "true";
            }

            if (xml.Attributes["NeedToSendTable"] != null)
            {
                NeedToSendTable = xml.Attributes["NeedToSendTable"].Value == "true";
            }

            if (xml.Attributes["NeedToSendStatic"] != null)
            {
                NeedToSendStatic = xml.Attributes["NeedToSendStatic"].Value == "true";
            }

            if (xml.Attributes["NativeRespond"] != null)
            {
                NativeRespond = xml.Attributes["NativeRespond"].Value == "true";
            }

            if (xml.Attributes["BlnOverCaption"] != null)
            {
                BlnOverCaption = xml.Attributes["BlnOverCaption"].Value == "true";
            }

            if (xml.Attributes["BlnVisible"] != null)
            {
                // For example, BlnVisible="False" (capital F) gives false because it is not
                // exactly "true". BlnVisible="True" also gives false, hiding the tab.
                BlnVisible = xml.Attributes["BlnVisible"].Value == "true";
            }


            if (xml.Attributes["StrExpressionOfCaption"] != null)
            {
                // Copied verbatim; the expression text is not checked here.
                StrExpressionOfCaption = xml.Attributes["StrExpressionOfCaption"].Value;
            }

            if (xml.Attributes["ShowSimpleCombox"] != null)
            {
                ShowSimpleCombox = xml.Attributes["ShowSimpleCombox"].Value == "true";
            }

            if (xml.Attributes["ShowSideBar"] != null)
            {
                ShowSideBar = xml.Attributes["ShowSideBar"].Value == "true";
            }

            if (xml.Attributes["NeedToGroup"] != null)
            {
                NeedToGroup = xml.Attributes["NeedToGroup"].Value == "true";
            }

            if (xml.Attributes["BlnMultyCheck"] != null)
            {
                BlnMultyCheck = xml.Attributes["BlnMultyCheck"].Value == "true";
            }

            if (xml.Attributes["BlnRowToColumn"] != null)
            {
                BlnRowToColumn = xml.Attributes["BlnRowToColumn"].Value == "true";
            }

            if (xml.Attributes["BlnGrouByRowToColumn"] != null)
            {
                BlnGrouByRowToColumn = xml.Attributes["BlnGrouByRowToColumn"].Value == "true";
            }

            if (xml.Attributes["ShowTitle"] != null)
            {
                ShowTitle = xml.Attributes["ShowTitle"].Value == "true";
            }

            if (xml.Attributes["ShowSideTitle"] != null)
            {
                ShowSideTitle = xml.Attributes["ShowSideTitle"].Value == "true";
            }

            if (xml.Attributes["Angle"] != null)
            {
                // int.Parse accepts an optional sign and surrounding whitespace. "45" gives 45,
                // while "45.5" or "45deg" throws FormatException.
                Angle = int.Parse(xml.Attributes["Angle"].Value);
            }

            if (xml.Attributes["DatePart"] != null)
            {
                // Parsed with the same case-sensitive Enum.Parse rules as Command.
                DatePart = (DatePart)Enum.Parse(typeof(DatePart), xml.Attributes["DatePart"].Value);
            }

            if (xml.Attributes["ShowDateControl"] != null)
            {
                ShowDateControl = xml.Attributes["ShowDateControl"].Value == "true";
            }

            if (xml.Attributes["BlnShowCanSelectedChartType"] != null)
            {
                BlnShowCanSelectedChartType = xml.Attributes["BlnShowCanSelectedChartType"].Value == "true";
            }

            if (xml.Attributes["IsResponseFilter"] != null)
            {
                IsResponseFilter = xml.Attributes["IsResponseFilter"].Value == "true";
            }

            if (xml.Attributes["IsGroup"] != null)
            {
                IsGroup = xml.Attributes["IsGroup"].Value == "true";
            }

            if (xml.Attributes["FormatString"] != null)
            {
                // Copied as-is; an empty attribute yields an empty format string rather than
                // leaving the previous value.
                FormatString = xml.Attributes["FormatString"].Value;
            }

            if (xml.Attributes["IsReplace"] != null)
            {
                IsReplace = xml.Attributes["IsReplace"].Value == "true";
            }

            if (xml.Attributes["GridSpacing"] != null)
            {
                // Same integer parsing as Angle; a non-numeric value throws FormatException.
                GridSpacing = int.Parse(xml.Attributes["GridSpacing"].Value);
            }

            if (xml.Attributes["BlnAtuoRange"] != null)
            {
                BlnAtuoRange = xml.Attributes["BlnAtuoRange"].Value == "true";
            }

            if (xml.Attributes["BlnAtuoRight"] != null)
            {
                BlnAtuoRight = xml.Attributes["BlnAtuoRight"].Value == "true";
            }

            if (xml.Attributes["ReportDataType"] != null)
            {
                // Parsed with the same case-sensitive Enum.Parse rules as Command.
                ReportDataType = (ReportDataType)Enum.Parse(typeof(ReportDataType), xml.Attributes["ReportDataType"].Value);
            }

            if (xml.Attributes["BlnAtuoLine"] != null)
            {
                BlnAtuoLine = xml.Attributes["BlnAtuoLine"].Value == "true";
            }

            if (xml.Attributes["BlnAtuoHide"] != null)
            {
                // Runs after the element read above, so this attribute decides the final value.
                // For example, element text "true" with attribute "false" ends as false.
                BlnAtuoHide = xml.Attributes["BlnAtuoHide"].Value == "true";
            }

            if (xml.Attributes["FundRemoteCode"] != null)
            {
                FundRemoteCode = xml.Attributes["FundRemoteCode"].Value;
            }

            if (xml.Attributes["RptRequestConnString"] != null)
            {
                // Stored exactly as written in the attribute, with no trimming or validation.
                RptRequestConnString = xml.Attributes["RptRequestConnString"].Value;
            }

            if (xml.Attributes["BlnClientChineseOrder"] != null)
            {
                // Last attribute read. Any attribute not listed in this method is ignored, and its
                // property keeps its current value.
                BlnClientChineseOrder = xml.Attributes["BlnClientChineseOrder"].Value == "true";
            }


        }
        #endregion
    }
}
