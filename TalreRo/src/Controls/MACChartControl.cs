/*
 * Shows a data table as a chart in a split panel, with a checklist of indicators on the right and
 * a bottom strip of chart-type, legend, value, title and date-format controls. Data reaches
 * OraginalDataSource by several routes: RecFilterTable, the tab-page receivers, or a DataHelper
 * query started from filter or navigation input whose result comes back through QueryHandler.
 * RefreshChart, ReBindDataSource or the parameterless DrawChart then build SeriesInfo objects,
 * cache one per indicator in seriesCache and fill the checklist. CheckedListBoxMultyNormItemCheck
 * and RefreshCheckedItems then show the series of the checked items and call the chart's
 * DrawChart. Most drawing paths return early unless the current page's layout is this control's
 * MainForm. Set MainForm, then DataSourceAdaptor, then DatePart, since each setter relies on the
 * one before it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using WellaNia.XtraBars;
using WellaNia.XtraEditors;
using LanraVel;
using EmGraph;
using EmGraph.EMChart;
using TalreRo.BaseControls;
using TalreRo.Business;
using TalreRo.SpecialAttribute;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity;
using TalreRo.SpecialEntity.ChartEntity;
using TalreRo.SpecialEntity.Delegate;
using TalreRo.SpecialEntity.Entity;
using TalreRo.SpecialEntity.Interface;
using EmSocketClient;

namespace TalreRo.Controls
{
	/// <summary>
	/// Implements the page interfaces so the host form can hand it filters, navigation rows,
	/// tab-page tables and query results. Being listed in the current page's OwerControls, which
	/// the MainForm setter arranges, is what lets QueryData and QueryHandler go ahead.
	/// </summary>
	public class MACChartControl : EMUserControl, IRecFilterTable, IPosition, IRecTabPageTable, IRecFilter, IRecNative, IRecStaticticsParams, IFirstReQuest, ISpecailRequestId, IMainForm, ICustomDispose,IClearData
	{

		#region 控件
		private System.ComponentModel.IContainer components;
		private SplitContainerControl splitContainerControl1;
		public CheckedListBoxControl CheckedListBox_MultyNorm;
		public SCKeyCombox cbeDateFormat;
		public EMTextEdit txtTitle;
		public EMCheckEdit chkTitle;
		public EMCheckEdit chkNumer;
		public EMCheckEdit chkLegend;
		public EMComboBoxEdit cbxChartType;
		public EMChart ChartControl1;
		EMPanelControl emPanelControl1;
		#endregion

		#region 变量

		#region 主页面变量
		/// <summary>
		/// Guards DataState, the handshake between OnLoad and RecFilterTable: 0 means neither has
		/// run yet. Whichever runs first only sets it to 1, so the second one is the one that calls
		/// RefreshChart. Reset puts it back to 0.
		/// </summary>
		public object LockObj = new object();
		private IForm _mainForm;
		public CommonContant CommonContant;
		public int DataState;
		//原始数据集
		public DataTable OraginalDataSource;
		/// <summary>
		/// Per-group tables with PieName and PieValue columns, built by the parameterless DrawChart
		/// and keyed by the text of the caption column. The pie-split branch of RefreshCheckedItems
		/// picks one by the checked item's name.
		/// </summary>
		private Dictionary<string, DataTable> PieDataTables = new Dictionary<string, DataTable>();
		/// <summary>
		/// True until the first DrawChart(DataTable, List) call, which alone takes its value-label
		/// setting from the adaptor's ShowLable; every later call passes false to the value check
		/// box.
		/// </summary>
		private bool _isFirst = true;
		private bool _showSideBar;
		private int _legendPosition;
		private  bool _blnMultyCheck;
		private bool _blnRowToColumn;
		private DatePart _datePart;
		private bool _showSimpleCombox = true;
		private bool _showDateControl;
		private bool _showCanSelectedChartType;
		private bool _showTitle = true;
		private bool _showSideTitle;
		private bool _isResponseFilter;
		private bool _isResponseNative;
		private bool _isGroup;
		private bool _isReplace;
		private bool _mergeCaption;
		private int _angle;
		private string _formatString;
		private int _sortX;

		/// <summary>
		/// Indicator groups keyed by band name in band mode, or by indicator name otherwise.
		/// propertyGroups holds the same group objects in the order they were first added, and its
		/// first entry decides the chart title and the default checked item.
		/// </summary>
		private  SortedList<string, EMChartControl.PropertyGroup> _propertyGroupList = new SortedList<string, EMChartControl.PropertyGroup>();
		public List<EMChartControl.PropertyGroup> propertyGroups = new List<EMChartControl.PropertyGroup>();
		private string _otherFieldName = Guid.NewGuid().ToString();
		public List<PropertiyName> CurrentProperties;
		private  DataSourceAdaptor _dataSourceAdaptor = null;
		private  ChartDisplayAdaptor _chartStyle = null;
		private  List<FilterMode> _filterModes = null;
		/// <summary>
		/// Maps each indicator to the series drawn for it, so the checklist can show or hide a
		/// series by looking up the checked item's PropertiyName. It is cleared and refilled on
		/// every full draw.
		/// </summary>
		public Dictionary<PropertiyName, SeriesInfo> seriesCache = new Dictionary<PropertiyName, SeriesInfo>();
		/// <summary>
		/// Per-series chart types, recorded when series use their own style, so that the default
		/// chart-type choice can restore them after a line or bar override.
		/// </summary>
		private Dictionary<SeriesInfo, ChartType> seriestype = new Dictionary<SeriesInfo, ChartType>();

		public List<SeriesInfo> list = new List<SeriesInfo>();
		#endregion

		#region IFilterTable成员
		private BindCompleted _completed;
		#endregion

		/// <summary>
		/// Backing field for FilterModes, the filters this control sends with each query.
		/// _filterModes holds the cloned filters last received through ReceiveFilter, and
		/// _receivedFilterModes tracks which entries of FilterModes came from that call.
		/// </summary>
		private List<FilterMode> _filterModes1;
		private List<FilterMode> _receivedFilterModes;
		private bool _blnFirst = true;

		/// <summary>
		/// Running counter for SeriesInfo.Index, reset to 0 whenever the chart's series list is
		/// cleared.
		/// </summary>
		private int Index = 0;
		public bool ShowTitleState;
		private double _xmlY;
		private double _xmlX;
		private double _xmlWidth;
		private double _xmlHeight;
		private int _uniqueId;
		private List<int> _recSourceType;
		private int _intGroupRow;
		private string _strExpressionOfCaption;
		private bool _blnGrouByRowToColumn = false;
		private int _gridSpacing = 0;
		private bool _blnAtuoRange = false;
		private bool _blnAtuoLine = false;
		private Dictionary<DevExpress.XtraCharts.Series, SeriesPoint> _otherSeriesPoint;
		private int _serialId;
		private bool _blnAtuoRight = false;
		private bool _state;
		private int _squenceNumber;
		public bool BlnAtuoLine
		{
			get { return _blnAtuoLine; }
			set { _blnAtuoLine = value; }
		}
		private ReportDataType _reportDataType;
		#endregion 变量

		/// <summary>
		/// The split bar is placed so the indicator checklist on the right keeps a width of 180
		/// pixels, and the resize handler repeats this. The combo, legend and value check-box
		/// handlers are not attached here but in the DatePart setter.
		/// </summary>
		public MACChartControl()
		{
			CurrentProperties = new List<PropertiyName>();
			InitializeComponent();
			splitContainerControl1.SplitterPosition = Width - 180;
			CheckedListBox_MultyNorm.ItemCheck += CheckedListBoxMultyNormItemCheck;
			cbxChartType.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
			txtTitle.TextChanged += txtTitle_TextChanged;
			Resize += MACChartControl_Resize;
			ChartControl1.IsZeroLine = false;
		}

		#region 属性
		public bool ShowSideBar
		{
			get
			{
				return _showSideBar;
			}
			set
			{
				_showSideBar = value;
			}
		}

		/// <summary>
		/// Clears the caches, then disposes the data tables, the child controls and the chart. Any
		/// exception is logged instead of leaving the disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				// 释放资源
				foreach (DataTable dataTable in PieDataTables.Values)
				{
					dataTable.Dispose();
				}
				PieDataTables.Clear();
				if (OraginalDataSource != null)
					OraginalDataSource.Dispose();
				if (FilterModes != null)
					FilterModes.Clear();
				if (OtherSeriesPoint != null)
					OtherSeriesPoint.Clear();
				_propertyGroupList.Clear();

				propertyGroups.Clear();

				if (_dataSourceAdaptor != null)
				{
					if (_dataSourceAdaptor.PropertiesToShow != null)
						_dataSourceAdaptor.PropertiesToShow.Clear();
					if (_dataSourceAdaptor.FilterLists != null)
						_dataSourceAdaptor.FilterLists.Clear();
				}
				#region
				if (splitContainerControl1 != null)
				{
					splitContainerControl1.Dispose();
				}
				if (CheckedListBox_MultyNorm != null)
				{
					CheckedListBox_MultyNorm.Dispose();
				}
				if (cbeDateFormat != null)
				{
					cbeDateFormat.Dispose();
				}
				if (txtTitle != null)
				{
					txtTitle.Dispose();
				}
				if (chkTitle != null)
				{
					chkTitle.Dispose();
				}
				if (chkNumer != null)
				{
					chkNumer.Dispose();
				}
				if (chkLegend != null)
				{
					chkLegend.Dispose();
				}
				if (cbxChartType != null)
				{
					cbxChartType.Dispose();
				}
				if (emPanelControl1 != null)
				{
					emPanelControl1.Dispose();
				}
				if (disposing && (components != null))
				{
					components.Dispose();
				}
				#endregion
				if (ChartControl1 != null)
				{
					ChartControl1.Dispose();
				}
				base.Dispose(disposing);
			}
			catch (Exception ex)
			{
				CommonService.Log(ex);
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Designer layout: the chart fills the left panel above a 25-pixel bottom strip whose
		/// controls are docked left. The indicator checklist fills the right panel, which the split
		/// container can collapse. The chart-type combo starts on its first item.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.emPanelControl1 = new WellaNia.XtraBars.EMPanelControl();
			this.cbeDateFormat = new SCKeyCombox();
			this.txtTitle = new EMTextEdit();
			this.chkTitle = new WellaNia.XtraEditors.EMCheckEdit();
			this.chkNumer = new WellaNia.XtraEditors.EMCheckEdit();
			this.chkLegend = new WellaNia.XtraEditors.EMCheckEdit();
			this.cbxChartType = new WellaNia.XtraEditors.EMComboBoxEdit();
			this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
			this.ChartControl1 = new EmGraph.EMChart.EMChart();
			this.CheckedListBox_MultyNorm = new DevExpress.XtraEditors.CheckedListBoxControl();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
			this.splitContainerControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtTitle.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkTitle.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNumer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkLegend.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxChartType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CheckedListBox_MultyNorm)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainerControl1
			// 
			this.splitContainerControl1.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
			this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
			this.splitContainerControl1.Name = "splitContainerControl1";
			// 
			// splitContainerControl1.Panel1
			// 
			this.splitContainerControl1.Panel1.Controls.Add(this.ChartControl1);
			this.splitContainerControl1.Panel1.Controls.Add(this.emPanelControl1);
			this.splitContainerControl1.Panel1.Text = "Panel1";
			// 
			// splitContainerControl1.Panel2
			// 
			this.splitContainerControl1.Panel2.Controls.Add(this.CheckedListBox_MultyNorm);
			this.splitContainerControl1.Panel2.Text = "Panel2";
			this.splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;
			this.splitContainerControl1.Size = new System.Drawing.Size(670, 457);
			this.splitContainerControl1.SplitterPosition = 604;
			this.splitContainerControl1.TabIndex = 10;
			this.splitContainerControl1.Text = "splitContainerControl1";
			// 
			// emPanelControl1
			// 
			this.emPanelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.emPanelControl1.Appearance.Options.UseBackColor = true;
			this.emPanelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.emPanelControl1.Controls.Add(this.cbeDateFormat);
			this.emPanelControl1.Controls.Add(this.txtTitle);
			this.emPanelControl1.Controls.Add(this.chkTitle);
			this.emPanelControl1.Controls.Add(this.chkNumer);
			this.emPanelControl1.Controls.Add(this.chkLegend);
			this.emPanelControl1.Controls.Add(this.cbxChartType);
			this.emPanelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.emPanelControl1.EMName = null;
			this.emPanelControl1.Location = new System.Drawing.Point(0, 452);
			this.emPanelControl1.Name = "emPanelControl1";
			this.emPanelControl1.Size = new System.Drawing.Size(670, 25);
			this.emPanelControl1.TabIndex = 9;
			// 
			// ChartControl1
			// 
			this.ChartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ChartControl1.IsEnableHZoom = false;
			this.ChartControl1.IsEnableVZoom = false;
			this.ChartControl1.IsEnableWheelZoom = false;
			this.ChartControl1.IsEnableZoom = false;
			this.ChartControl1.IsShowToolbar = false;
			this.ChartControl1.IsShowXAxisTile = false;
			this.ChartControl1.IsShowYAxisTile = false;
			this.ChartControl1.LegendPosition = EmGraph.LegendPos.RightTop;
			this.ChartControl1.Location = new System.Drawing.Point(0, 0);
			this.ChartControl1.Name = "ChartControl1";
			this.ChartControl1.Size = new System.Drawing.Size(670, 452);
			this.ChartControl1.TabIndex = 8;
			// 
			// cbeDateFormat
			// 
			this.cbeDateFormat.Dock = System.Windows.Forms.DockStyle.Left;
			this.cbeDateFormat.EMName = null;
			this.cbeDateFormat.Location = new System.Drawing.Point(330, 0);
			this.cbeDateFormat.Name = "cbeDateFormat";
			this.cbeDateFormat.TextInfo = "日期格式";
			this.cbeDateFormat.Size = new System.Drawing.Size(140, 20);
			this.cbeDateFormat.TabIndex = 7;
			// 
			// txtTitle
			// 
			this.txtTitle.Dock = System.Windows.Forms.DockStyle.Left;
			this.txtTitle.EMName = null;
			this.txtTitle.Location = new System.Drawing.Point(225, 0);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(105, 20);
			this.txtTitle.TabIndex = 5;
			// 
			// chkTitle
			// 
			this.chkTitle.Dock = System.Windows.Forms.DockStyle.Left;
			this.chkTitle.EditValue = true;
			this.chkTitle.EMName = null;
			this.chkTitle.Location = new System.Drawing.Point(180, 0);
			this.chkTitle.Name = "chkTitle";
			this.chkTitle.Properties.Caption = "标题";
			this.chkTitle.Size = new System.Drawing.Size(45, 19);
			this.chkTitle.TabIndex = 4;
			this.chkTitle.CheckedChanged += new System.EventHandler(this.chkTitle_CheckedChanged);
			// 
			// chkNumer
			// 
			this.chkNumer.Dock = System.Windows.Forms.DockStyle.Left;
			this.chkNumer.EMName = null;
			this.chkNumer.Location = new System.Drawing.Point(135, 0);
			this.chkNumer.Name = "chkNumer";
			this.chkNumer.Properties.Caption = "数值";
			this.chkNumer.Size = new System.Drawing.Size(45, 19);
			this.chkNumer.TabIndex = 3;
			// 
			// chkLegend
			// 
			this.chkLegend.Dock = System.Windows.Forms.DockStyle.Left;
			this.chkLegend.EMName = null;
			this.chkLegend.Location = new System.Drawing.Point(90, 0);
			this.chkLegend.Name = "chkLegend";
			this.chkLegend.Properties.Caption = "图例";
			this.chkLegend.Size = new System.Drawing.Size(45, 19);
			this.chkLegend.TabIndex = 2;
			// 
			// cbxChartType
			// 
			this.cbxChartType.Dock = System.Windows.Forms.DockStyle.Left;
			this.cbxChartType.EditValue = "默认";
			this.cbxChartType.EMName = null;
			this.cbxChartType.Location = new System.Drawing.Point(0, 0);
			this.cbxChartType.Name = "cbxChartType";
			this.cbxChartType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbxChartType.Properties.Items.AddRange(new object[] {
            "默认",
            "折线图",
            "柱状-簇图"});
			this.cbxChartType.Size = new System.Drawing.Size(86, 20);
			this.cbxChartType.TabIndex = 1;
			// 
			// CheckedListBox_MultyNorm
			// 
			this.CheckedListBox_MultyNorm.CheckOnClick = true;
			this.CheckedListBox_MultyNorm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CheckedListBox_MultyNorm.HorizontalScrollbar = true;
			this.CheckedListBox_MultyNorm.Location = new System.Drawing.Point(0, 0);
			this.CheckedListBox_MultyNorm.Name = "CheckedListBox_MultyNorm";
			this.CheckedListBox_MultyNorm.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.CheckedListBox_MultyNorm.Size = new System.Drawing.Size(0, 0);
			this.CheckedListBox_MultyNorm.TabIndex = 0;
			// 
			// MACChartControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainerControl1);
			this.Name = "MACChartControl";
			this.Size = new System.Drawing.Size(670, 457);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
			this.splitContainerControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtTitle.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkTitle.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNumer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkLegend.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxChartType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CheckedListBox_MultyNorm)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public bool State
		{
			get
			{
				return _state;
			}
			set
			{
				_state = value;
			}
		}
		#region IMainForm Members
		public IForm MainForm
		{
			get
			{
				return _mainForm;
			}
			// Assigning a form registers this control in its OwerControls and takes over its
			// CommonContant. The many checks against CurSpeicalPageInfo.SpecialLayoutDetails
			// compare with this form to decide whether the control is on the current page.
			set
			{
				_mainForm = value;
				if (value != null)
				{
					_mainForm.OwerControls.Add(this);
					CommonContant = value.CommonContant;
				}
			}
		}
		#endregion
		public ReportDataType ReportDataType
		{
			get
			{
				return _reportDataType;
			}
			set
			{
				_reportDataType = value;
			}
		}

		public int SerialID
		{
			get
			{
				return _serialId;
			}

			set
			{
				_serialId = value;
			}
		}

		public bool BlnFirst
		{
			get
			{
				return _blnFirst;
			}
			set
			{
				_blnFirst = value; ;
			}
		}

		public int UniqueID
		{
			get
			{
				return _uniqueId;
			}
			set
			{
				_uniqueId = value;
			}
		}

		public List<FilterMode> FilterModes
		{
			get
			{
				return _filterModes1;
			}
			set
			{
				_filterModes1 = value;
			}
		}

		public Dictionary<DevExpress.XtraCharts.Series, SeriesPoint> OtherSeriesPoint
		{
			get
			{
				return _otherSeriesPoint;
			}
			set
			{
				_otherSeriesPoint = value;
			}
		}

		/// <summary>
		/// 图例显示位置
		/// </summary>
		public int LegendPosition
		{
			get
			{
				return _legendPosition;
			}
			set
			{
				_legendPosition = value;
			}
		}

		/// <summary>
		/// 多指标且多选
		/// </summary>
		public bool BlnMultyCheck
		{
			get
			{
				return _blnMultyCheck;
			}
			set
			{
				_blnMultyCheck = value;
			}
		}

		/// <summary>
		/// 自动调整指标显示范围
		/// </summary>
		public bool BlnAtuoRange
		{
			get
			{
				return _blnAtuoRange;
			}
			set
			{
				_blnAtuoRange = value;
			}
		}


		public int GridSpacing
		{
			get
			{
				return _gridSpacing;
			}
			set
			{
				_gridSpacing = value;
			}
		}

		/// <summary>
		/// 列向指标
		/// </summary>
		public bool BlnRowToColumn
		{
			get
			{
				return _blnRowToColumn;
			}
			set
			{
				_blnRowToColumn = value;
			}
		}
		/// <summary>
		/// 对数据集指定且多行转列进行分组，以列名作为标题，以行决定指标
		/// </summary>
		public bool BlnGrouByRowToColumn
		{
			get
			{
				return _blnGrouByRowToColumn;
			}
			set
			{
				_blnGrouByRowToColumn = value;
			}
		}
		
		/// <summary>
		/// BlnGrouByRowToColumn=true的时候操作
		/// </summary>
		public string StrExpressionOfCaption
		{
			get
			{
				return _strExpressionOfCaption;
			}
			set
			{
				_strExpressionOfCaption = value;
			}
		}
		
		/// <summary>
		/// BlnGrouByRowToColumn=true的时候操作
		/// </summary>
		public int IntGroupRow
		{
			get
			{
				return _intGroupRow;
			}
			set
			{
				_intGroupRow = value;
			}
		}

		/// <summary>
		/// 是否显示简易选项选择框
		/// </summary>
		public bool ShowSimpleCombox
		{
			get
			{
				return _showSimpleCombox;
			}
			set
			{
				_showSimpleCombox = value;
			}
		}

		/// <summary>
		/// 日期类型格式
		/// </summary>
		public DatePart DatePart
		{
			get
			{
				return _datePart;
			}
			set
			{
				// Nothing is stored until DataSourceAdaptor is set. With an adaptor, the
				// date-format combo is refilled for the new part (and left empty for DEFAULT), its
				// first entry is selected, and the combo, chart-type, legend and value handlers
				// are attached. The legend and value check boxes then take the adaptor's
				// ShowLegend and ShowLable.
				if (_dataSourceAdaptor != null)
				{
					_datePart = value;
					cbeDateFormat.cbInfo.Properties.Items.Clear();
					if (_datePart != DatePart.DEFAULT)
						cbeDateFormat.cbInfo.Properties.Items.AddRange(GetComboxDates(_datePart));

					cbeDateFormat.cbInfo.SelectedIndex = 0;
					
					cbeDateFormat.cbInfo.SelectedIndexChanged += CbeDateFormatSelectedIndexChanged;
					cbxChartType.SelectedIndexChanged += CbxChartTypeSelectedIndexChanged;
					chkLegend.Checked = _dataSourceAdaptor.ShowLegend;
					ChartControl1.IsShowLegend = _dataSourceAdaptor.ShowLegend;
					chkLegend.CheckedChanged += ChkLegendCheckedChanged;
					chkNumer.Checked = _dataSourceAdaptor.ShowLable;
					chkNumer.CheckedChanged += ChkNumerCheckedChanged;
				}
			}
		}

		/// <summary>
		/// 时间控件
		/// </summary>
		public bool ShowDateControl
		{
			get
			{
				return _showDateControl;
			}
			set
			{
				_showDateControl = value;
				cbeDateFormat.Visible = value;
			}
		}


		/// <summary>
		/// 是否显示可选图形样式
		/// </summary>
		public bool BlnShowCanSelectedChartType
		{
			get
			{
				return _showCanSelectedChartType;
			}
			set
			{
				_showCanSelectedChartType = value;
				cbxChartType.Visible = value;
				// Hiding the chart-type combo moves the legend, value, title check boxes and title
				// text box left by the combo's width.
				if (!value)
				{
					int width = cbxChartType.Width;
					chkLegend.Location = new Point(chkLegend.Location.X - width, chkLegend.Location.Y);
					chkNumer.Location = new Point(chkNumer.Location.X - width, chkNumer.Location.Y);
					chkTitle.Location = new Point(chkTitle.Location.X - width, chkTitle.Location.Y);
					txtTitle.Location = new Point(txtTitle.Location.X - width, txtTitle.Location.Y);
				}
			}
		}        

		/// <summary>
		/// 列向指标自动靠右显示
		/// </summary>
		public bool BlnAtuoRight
		{
			get
			{
				return _blnAtuoRight;
			}
			set
			{
				_blnAtuoRight = value;
			}
		}
		/// <summary>
		/// 是否显示底部标题
		/// </summary>
		public bool ShowTitle
		{
			get
			{
				return _showTitle;
			}
			set
			{
				_showTitle = value;
				// Changing the check box raises its CheckedChanged handler, which copies the state
				// into ShowTitleState and redraws the chart.
				if (value)
				{
					chkTitle.Checked = true;
				}
				else
				{
					chkTitle.Checked = false;
				}
			}
		}

		public bool ShowSideTitle
		{
			get
			{
				return _showSideTitle;
			}
			set
			{
				_showSideTitle = value;
			}
		}


		/// <summary>
		/// 是否响应过滤条件
		/// </summary>
		public  bool IsResponseFilter
		{
			get
			{
				return _isResponseFilter;
			}
			set
			{
				_isResponseFilter = value;
			}
		}
		/// <summary>
		/// 是否响应导航条
		/// </summary>
		public bool IsResponseNative
		{
			get
			{
				return _isResponseNative;
			}
			set
			{
				_isResponseNative = value;
			}
		}
		/// <summary>
		/// 是否是分组接收
		/// </summary>
		public bool IsGroup
		{
			get
			{
				return _isGroup;
			}
			set
			{
				_isGroup = value;
			}
		} 
		/// <summary>
		/// 是否是替换字段名
		/// </summary>
		public bool IsReplace
		{
			get
			{
				return _isReplace;
			}
			set
			{
				_isReplace = value;
			}
		}
		/// <summary>
		/// 带单位的列合并
		/// </summary>
		public bool MergeCaption
		{
			get
			{
				return _mergeCaption;
			}
			set
			{
				_mergeCaption = value;
			}
		}

		/// <summary>
		/// 坐标显示角度
		/// </summary>
		public int Angle
		{
			get
			{
				return _angle;
			}
			set
			{
				_angle = value;
			}
		}
		/// <summary>
		/// 日期字符串格式
		/// </summary>
		public string FormatString
		{
			get
			{
				return _formatString;
			}
			set
			{
				_formatString = value;
			}
		}
		/// <summary>
		/// X轴排序
		/// </summary>
		public int SortX
		{
			get
			{
				return _sortX;
			}
			set
			{
				_sortX = value;
			}
		}

		public SortedList<string, EMChartControl.PropertyGroup> PropertyGroupList
		{
			get
			{
				return _propertyGroupList;
			}
			set
			{
				_propertyGroupList = value;
			}
		}
		#endregion

		/// <summary>
		/// 根据DataSourceAdaptor，转化内部使用的数据
		/// </summary>
		public void InitByDataSourceAdaptor()
		{
			// Rebuilds the group list from the adaptor's indicators, then the checklist. In band
			// mode, indicators sharing a BandName form one group named after the first of them.
			// Otherwise each named indicator gets its own group. With MergeCaption, BandName Price
			// and Caption Close give the caption Price--Close, and an empty band gives just Close,
			// since null concatenates as an empty string.
			try
			{
				if (_dataSourceAdaptor == null) return;
				_sortX = _dataSourceAdaptor.SortX;
				_propertyGroupList.Clear();

				if (_dataSourceAdaptor.PropertiesToShow != null && _dataSourceAdaptor.PropertiesToShow.Count > 0)
				{
					for (int ii = 0; ii < _dataSourceAdaptor.PropertiesToShow.Count; ii++)
					{
						PropertiyName pn = _dataSourceAdaptor.PropertiesToShow[ii];

						// An indicator without a band name falls through to the per-name branch
						// even in band mode, and one with an empty Name as well is left out.
						if (_dataSourceAdaptor.IsBand && !string.IsNullOrEmpty(pn.BandName))
						{
							if (!_propertyGroupList.ContainsKey(pn.BandName))
							{
								_propertyGroupList[pn.BandName] = new EMChartControl.PropertyGroup();
								_propertyGroupList[pn.BandName].BandName = pn.BandName;
								_propertyGroupList[pn.BandName].Caption = pn.BandName;
								_propertyGroupList[pn.BandName].Name = pn.Name;

								propertyGroups.Add(_propertyGroupList[pn.BandName]);
							}
							_propertyGroupList[pn.BandName].PropertyNames.Add(pn);
						}
						else if (!string.IsNullOrEmpty(pn.Name))
						{
							_propertyGroupList[pn.Name] = new EMChartControl.PropertyGroup();
							_propertyGroupList[pn.Name].Name = pn.Name;
							_propertyGroupList[pn.Name].BandName =  pn.Name;

							if (MergeCaption)
							{
								_propertyGroupList[pn.Name].Caption = (string.IsNullOrEmpty(pn.BandName) ? null : pn.BandName + "--") + pn.Caption;
							}
							else
							{
								_propertyGroupList[pn.Name].Caption = pn.Caption;
							}

							_propertyGroupList[pn.Name].PropertyNames.Add(pn);

							propertyGroups.Add(_propertyGroupList[pn.Name]);
						}
					}
				}
				ChartControl1.IsShowLegend = _dataSourceAdaptor.ShowLegend;
				CheckedListBoxMultyNormInit(_dataSourceAdaptor);
			}
			catch (Exception ex)
			{
				CommonService.Log(ex);
			}
		}

		/// <summary>
		/// Fills the checklist and CurrentProperties unless multi-check mode is on; in
		/// row-to-column mode, or with no groups, the list is left empty. The items are added in
		/// one batch between BeginUpdate and EndUpdate.
		/// </summary>
		private void CheckedListBoxMultyNormInit(DataSourceAdaptor dsa)
		{
			if (BlnMultyCheck == true)
			{
				return;
			}
			CheckedListBox_MultyNorm.BeginUpdate();
			CheckedListBox_MultyNorm.Items.Clear();
			List<CheckedListBoxItem> items = new List<CheckedListBoxItem>();
			CurrentProperties.Clear();
			if (BlnRowToColumn == false)
			{
				//获取到的新的指标的组信息（包含指标名称，显示名，显示颜色等）
				if (propertyGroups.Count > 0)
				{
					EMChartControl.PropertyGroup pg = propertyGroups[0];
					if (_dataSourceAdaptor.IsBand)//如果指标是组
					{
						if (pg != null && pg.PropertyNames != null && pg.PropertyNames.Count > 0)
						{
							CurrentProperties.AddRange(pg.PropertyNames);
							for (int jj = 0; jj < pg.PropertyNames.Count; jj++)
							{
								string strCaption = null;
								// This branch only runs when IsBand is true, so the merged-caption
								// test never passes and each item shows its plain Caption, checked
								// according to IsDefaultChecked.
								if (MergeCaption && _dataSourceAdaptor.IsBand == false && string.IsNullOrEmpty(pg.PropertyNames[jj].BandName) == false)
								{
									strCaption = string.IsNullOrEmpty(pg.PropertyNames[jj].BandName) ? null : pg.PropertyNames[jj].BandName + "--" + pg.PropertyNames[jj].Caption;
								}
								else
								{
									strCaption = pg.PropertyNames[jj].Caption;
								}
								CheckedListBoxItem item = new CheckedListBoxItem(pg.PropertyNames[jj], strCaption);
								items.Add(item);
								item.CheckState = pg.PropertyNames[jj].IsDefaultChecked ? CheckState.Checked : CheckState.Unchecked;
							}
						}
					}
					else if (ShowSideBar)//如果指标很多
					{
						// Every indicator that has its own group is listed and added to
						// CurrentProperties. Its check follows IsDefaultChecked.
						List<PropertiyName> pns = _dataSourceAdaptor.PropertiesToShow;
						for (int jj = 0; jj < pns.Count; jj++)
						{
							EMChartControl.PropertyGroup pg1 = null;
							if (_propertyGroupList.ContainsKey(pns[jj].Name))
							{
								pg1 = _propertyGroupList[_dataSourceAdaptor.PropertiesToShow[jj].Name];
							}
							if (pg1 != null && pg1.PropertyNames != null && pg1.PropertyNames.Count > 0)
							{
								CheckedListBoxItem item = null;
								string strCaption = null;
								if (MergeCaption)
								{
									strCaption = string.IsNullOrEmpty(pg1.PropertyNames[0].BandName) ? null : pg1.PropertyNames[0].BandName + "--" + pg1.PropertyNames[0].Caption;
								}
								else
								{
									strCaption = pg1.PropertyNames[0].Caption;
								}
								item = new CheckedListBoxItem(pg1.PropertyNames[0], strCaption);
								items.Add(item);
								item.CheckState = pg1.PropertyNames[0].IsDefaultChecked ? CheckState.Checked : CheckState.Unchecked;
								CurrentProperties.Add(pg1.PropertyNames[0]);
							}
						}
					}
					else
					{
						// Items are added up to and including the one whose group is the first
						// group; that item is checked, it alone goes into CurrentProperties, and
						// the loop stops. With indicators A, B and C and A's group first, the list
						// shows only A, checked.
						List<PropertiyName> pns = _dataSourceAdaptor.PropertiesToShow;
						for (int jj = 0; jj < pns.Count; jj++)
						{
							EMChartControl.PropertyGroup pg1 = null;
							if (_propertyGroupList.ContainsKey(pns[jj].Name))
							{
								pg1 = _propertyGroupList[_dataSourceAdaptor.PropertiesToShow[jj].Name];
							}
							if (pg1 != null && pg1.PropertyNames != null && pg1.PropertyNames.Count > 0)
							{
								CheckedListBoxItem item = null;
								string strCaption = null;
								if (MergeCaption)
								{
									strCaption = pg1.PropertyNames[0].BandName + "--" + pg1.PropertyNames[0].Caption;
								}
								else
								{
									strCaption = pg1.PropertyNames[0].Caption;
								}
								item = new CheckedListBoxItem(pg1.PropertyNames[0], strCaption);
								items.Add(item);
								if (pg1.Name == pg.Name)
								{
									item.CheckState = CheckState.Checked;
									CurrentProperties.Add(pg1.PropertyNames[0]);
									break;
								}
							}
						}
					}
				}
			}
			CheckedListBox_MultyNorm.Items.AddRange(items.ToArray());
			CheckedListBox_MultyNorm.EndUpdate();
		}

		/// <summary>
		/// 本控件初始化数据结构对象
		/// 可视化配置参数对象
		/// </summary>
		public DataSourceAdaptor DataSourceAdaptor
		{
			get
			{
				return _dataSourceAdaptor;
			}
			set
			{
				// The adaptor is stored even without a form, but the form's NativeFields only
				// learns the indicator, X-axis and filter column names when MainForm is already
				// set. Names already present are not added again.
				_dataSourceAdaptor = value;
				if (value == null || MainForm == null)
					return;
				foreach (PropertiyName @field in _dataSourceAdaptor.PropertiesToShow)
				{
					if (!MainForm.NativeFields.Contains(@field.Name))
						MainForm.NativeFields.Add(@field.Name);
				}

				if (!MainForm.NativeFields.Contains(_dataSourceAdaptor.XAxis.name))
					MainForm.NativeFields.Add(_dataSourceAdaptor.XAxis.name);

				foreach (string @field in _dataSourceAdaptor.FilterLists)
				{
					if (!MainForm.NativeFields.Contains(@field))
					{
						MainForm.NativeFields.Add(@field);
					}
				}
			}
		}

		/// <summary>
		/// 图表显示样式
		/// </summary>
		public ChartDisplayAdaptor ChartStyle
		{
			get
			{
				return _chartStyle;
			}
			set
			{
				_chartStyle = value;
			}
		}

		#region IRecTabPageTable Members

		public List<int> RecSourceType
		{
			get
			{
				return _recSourceType;
			}
			set
			{
				_recSourceType = value;
			}
		}
		#endregion

		#region IPosition Members

		double IPosition.XmlHeight
		{
			get
			{
				return _xmlHeight;
			}
			set
			{
				_xmlHeight = value;
			}
		}

		double IPosition.XmlWidth
		{
			get
			{
				return _xmlWidth;
			}
			set
			{
				_xmlWidth = value;
			}
		}

		double IPosition.XmlX
		{
			get
			{
				return _xmlX;
			}
			set
			{
				_xmlX = value;
			}
		}

		double IPosition.XmlY
		{
			get
			{
				return _xmlY;
			}
			set
			{
				_xmlY = value;
			}
		}
		#endregion
        
        #region IFilterTable Members

        public event BindCompleted Completed
		{
			add
			{
				_completed += value;
			}
			remove
			{
				_completed -= value;
			}
		}

		#endregion

        #region 控件事件
        void CbxChartTypeSelectedIndexChanged(object sender, EventArgs e)
		{
			// Acts only once data exists. The default item restores the configured styles. The
			// line and clustered-bar items turn off per-series types so one chart-wide type covers
			// every series. The checklist handler then reapplies visibility and redraws.
			if (cbxChartType.SelectedIndex >= 0 && OraginalDataSource != null)
			{
				string style = cbxChartType.SelectedItem as string;
				switch (style)
				{
					case "默认":
						SetDefaultChartType();
						break;
					case "折线图":
						if (ChartControl1.IsUseSeriesType)
						{
							ChartControl1.IsUseSeriesType = false;
						}
						ChartControl1.ChartType = ChartType.Line;
						break;
					case "柱状-簇图":
						if (ChartControl1.IsUseSeriesType)
						{
							ChartControl1.IsUseSeriesType = false;
						}
						ChartControl1.ChartType = ChartType.Bar;
						break;
				}
				CheckedListBoxMultyNormItemCheck(null, null);
			}
		}
		/// <summary>
		/// 给单指标图附默认样式
		/// </summary>
		void SetDefaultChartType()
		{
			for (int ii = 0; ii < _dataSourceAdaptor.PropertiesToShow.Count; ii++)//从第二个指标开始使用指标自身样式，且重寄图形样式为ISeriesInfo
			{
				PropertiyName pn = _dataSourceAdaptor.PropertiesToShow[ii];
				if (ii != 0 && pn.Style != _dataSourceAdaptor.PropertiesToShow[0].Style && ChartControl1.IsUseSeriesType == false)
				{
					ChartControl1.IsUseSeriesType = true;
					break;
				}
			}
			// In per-series mode each series gets back the type saved in seriestype by
			// DrawChart(DataTable, List). Otherwise the adaptor's Style picks one type for the
			// whole chart.
			if (ChartControl1.IsUseSeriesType)
			{
				foreach (SeriesInfo series in ChartControl1.SeriesInfos)
				{
					series.ChartType = seriestype[series];
				}
			}
			else
			{
				GetDefaultViewType();
			}
		}

		void ChkNumerCheckedChanged(object sender, EventArgs e)
		{
			SetLabelShow();
		}
		void ChkLegendCheckedChanged(object sender, EventArgs e)
		{
			SetLegend();
		}

		private void MACChartControl_Resize(object sender, EventArgs e)
		{
			// Skipped while the control has no height or is hidden, so the splitter does not get a
			// position from a collapsed size.
			if (Height == 0 || !Visible)
				return;
			splitContainerControl1.SplitterPosition = Width - 180;
		}
        #endregion

        
        #region 实例方法

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			lock (LockObj)
			{
				// Load is one half of the DataState handshake: if data has already arrived the
				// chart is drawn now, otherwise the flag lets RecFilterTable draw when the data
				// comes.
				if (DataState != 0)
				{
					RefreshChart();
				}
				else
				{
					DataState = 1;
				}
			}
		}
		/// <summary>
		/// 恢复参数
		/// </summary>
		public void Restore()
		{
			// Shows the right-hand checklist only when ShowSideBar is set. Each call takes the
			// next value of the shared ObjDataIndex counter as this control's UniqueID and
			// advances it for the next control.
			splitContainerControl1.PanelVisibility = ShowSideBar ? SplitPanelVisibility.Both : SplitPanelVisibility.Panel1;
			UniqueID = CommonContant.ObjDataIndex++;
		}


		/// <summary>
		/// 得到日期格式集合
		/// </summary>
		/// <param name="datePart"></param>
		/// <returns></returns>
		private ComboxItem[] GetComboxDates(DatePart datePart)
		{
			// Builds the date-format choices for a date part. Each item's Text previews today's
			// date in that format, and its Value is the key that the axis-label handlers switch
			// on. Parts other than MONTH, YEAR, QUERTER and DAY return null, which the DatePart
			// setter avoids by not adding items for DEFAULT.
			ComboxItem[] cx = null;
			ComboxItem info;
			DateTime t = DateTime.Now;
			switch (datePart)
			{
				case DatePart.MONTH:
					cx = new ComboxItem[3];
					info = new ComboxItem();
					info.Text = t.ToString("yyyy-MM");
					info.Value = "yyyy-MM";
					cx[0] = info;
					info = new ComboxItem();
					info.Text = t.ToString("yyyy年MM月");
					info.Value = "yyyy年MM月";
					cx[1] = info;

					info = new ComboxItem();
					string engDate = GetEngDate(t);
					info.Text = t.ToString(engDate + "-yyyy");
					info.Value = "Jan-2004";
					cx[2] = info;
					break;
				case DatePart.YEAR:
					cx = new ComboxItem[2];
					info = new ComboxItem();
					info.Text = t.ToString("yyyy");
					info.Value = "yyyy";
					cx[0] = info;
					info = new ComboxItem();
					info.Text = t.ToString("yy");
					info.Value = "yy";
					cx[1] = info;
					break;
				case DatePart.QUERTER:
					cx = new ComboxItem[2];
					info = new ComboxItem();
					// Month divided by 3, rounded up, gives the quarter. For month 5, 5/3 is 1.67,
					// which Convert.ToInt32 rounds to 2, and 1.67 is not above 2, so the quarter
					// is 2. For month 4, 1.33 rounds to 1 and is above 1, so it also becomes 2.
					// Month 6 gives exactly 2.
					double res = Convert.ToDouble(t.Month) / 3;
					int resL;
					if (res > Convert.ToInt32(res))
					{
						resL = Convert.ToInt32(res) + 1;
					}
					else
					{
						resL = Convert.ToInt32(res);
					}
					info.Text = t.ToString("yyyyQ" + resL);
					info.Value = "Q1";
					cx[0] = info;
					info = new ComboxItem();
					// The same quarter is computed again and turned into a Chinese numeral for the
					// second preview; a month always yields 1 to 4, and the default branch uses
					// the numeral for 1.
					double res1 = Convert.ToDouble(t.Month) / 3;
					int res1L;
					if (res1 > Convert.ToInt32(res1))
					{
						res1L = Convert.ToInt32(res1) + 1;
					}
					else
					{
						res1L = Convert.ToInt32(res1);
					}
					string strRes;
					switch (res1L)
					{
						case 1:
							strRes = "一";
							break;
						case 2:
							strRes = "二";
							break;
						case 3:
							strRes = "三";
							break;
						case 4:
							strRes = "四";
							break;
						default:
							strRes = "一";
							break;
					}
					info.Text = t.ToString("yyyy年第" + strRes + "季");
					info.Value = "第一季";
					cx[1] = info;

					break;
				case DatePart.DAY:
					cx = new ComboxItem[3];
					info = new ComboxItem();
					info.Text = t.ToString("yyyy-MM-dd");
					info.Value = "yyyy-MM-dd";
					cx[0] = info;
					info = new ComboxItem();
					info.Text = t.ToString("yyyy年MM月dd日");
					info.Value = "yyyy年MM月dd日";
					cx[1] = info;

					info = new ComboxItem();

					string engDate2 = GetEngDate(t);
					info.Text = t.ToString("dd-" + engDate2 + "-yyyy");
					info.Value = "01-Jan-2004";
					cx[2] = info;
					break;
			}
			return cx;
		}

		/// <summary>
		/// Returns the three-letter English month name. Any month not matched from 1 to 11, which
		/// for a DateTime can only be 12, returns Dec.
		/// </summary>
		private string GetEngDate(DateTime date)
		{
			int month = date.Month;
			string engMonth = null;
			switch (month.ToString(CultureInfo.InvariantCulture))
			{
				case "1":
					engMonth = "Jan";
					break;
				case "2":
					engMonth = "Feb";
					break;
				case "3":
					engMonth = "Mar";
					break;
				case "4":
					engMonth = "Apr";
					break;
				case "5":
					engMonth = "May";
					break;
				case "6":
					engMonth = "Jun";
					break;
				case "7":
					engMonth = "Jul";
					break;
				case "8":
					engMonth = "Aug";
					break;
				case "9":
					engMonth = "Sep";
					break;
				case "10":
					engMonth = "Oct";
					break;
				case "11":
					engMonth = "Nov";
					break;
				default:
					engMonth = "Dec";
					break;
			}
			return engMonth;
		}

		void CbeDateFormatSelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignored until the control has a parent. It then reapplies the X-axis settings and
			// redraws so axis labels use the newly chosen format.
			if (cbeDateFormat.cbInfo.SelectedIndex >= 0 && Parent != null)
			{
				SetAxisX();
				SetSeriesInfoShowType();
				ChartControl1.DrawChart();
			}
		}

		void RefreshChart()
		{
			// In row-to-column mode the whole chart is rebuilt by DrawChart(), marshalled to the
			// UI thread with Invoke once a handle exists. Otherwise the indicator list is built
			// first if it is empty, and DrawChart(List) redraws with it.
			if (BlnRowToColumn)
			{
				if (IsDisposed)
					return;
				if (IsHandleCreated)
				{
					RefreshChartDraw d = DrawChart;
					Invoke(d);
				}
				else
					DrawChart();
			}
			else
			{
				if (CurrentProperties == null || CurrentProperties.Count == 0)
				{
					InitByDataSourceAdaptor();
				}
				DrawChart(CurrentProperties);
			}
		}
		void DrawChartRefresh(DataTable dt, List<PropertiyName> propertyList)
		{
			DrawChart(dt, propertyList);
			// The checklist pass that shows series and draws runs only when this control belongs
			// to the current page.
			if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != MainForm)
				return;
			CheckedListBoxMultyNormItemCheck(null, null);
		}

		/// <summary>
		/// Uses the adaptor's column limit when Limits is enabled, otherwise the application
		/// default converted to int.
		/// </summary>
		private int GetColumnCount()
		{
			int columnCount = 0;
			if (DataSourceAdaptor.Limits.Enable)
			{
				columnCount = DataSourceAdaptor.Limits.ColumnLimit;
			}
			else
			{
				columnCount = Convert.ToInt32(DefaulteValue.ChartDefaultRowCount);
			}
			return columnCount;
		}

		/// <summary>
		/// 复合指标选择后，刷新图形
		/// </summary>
		public void CheckedListBoxMultyNormItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			// Nothing is redrawn for a control that is not on the current page. Before a handle
			// exists, the list is wrapped in BeginUpdate and EndUpdate while items are rechecked.
			if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != MainForm)
				return;
			if (IsHandleCreated)
			{
				RefreshCheckedItems(e, null);
				return;
			}
			CheckedListBox_MultyNorm.BeginUpdate();
			RefreshCheckedItems(e, null);
			CheckedListBox_MultyNorm.EndUpdate();
		}
        /// <summary>
        /// Makes the series of the checked items visible and draws the chart. More than three
        /// checked items with BlnAtuoLine forces a line chart. In multi-check mode the list acts as
        /// a single choice: checking an item unchecks the others and shows only its series, and
        /// unchecking clears the chart.
        /// </summary>
        public  void RefreshCheckedItems(DevExpress.XtraEditors.Controls.ItemCheckEventArgs e, object o)
		{
			try
			{
				bool blnTimeLine = false;
				if (CheckedListBox_MultyNorm.CheckedItems.Count > 3 && BlnAtuoLine)
				{
					blnTimeLine = true;
				}


				// Held with the same lock as the parameterless DrawChart, so visibility is not
				// applied while series are being rebuilt.
				lock (CommonContant.LockMacChartControl)
				{
					if (BlnMultyCheck)
					{
						Dictionary<CheckedListBoxItem, CheckState> di = new Dictionary<CheckedListBoxItem, CheckState>();
						if (e != null)
						{
							if (e.State == CheckState.Checked)
							{
								foreach (SeriesInfo item in ChartControl1.SeriesInfos)
								{
									item.Visible = false;
								}
								foreach (CheckedListBoxItem item in CheckedListBox_MultyNorm.CheckedItems)
								{
									PropertiyName pn = item.Value as PropertiyName;
									// Other checked items are collected and unchecked after the
									// loop, because changing CheckState while walking CheckedItems
									// would change the collection being enumerated.
									if (item != CheckedListBox_MultyNorm.Items[e.Index])
									{
										di[item] = CheckState.Unchecked;
									}
									else
									{
										if (pn != null && seriesCache.ContainsKey(pn))
										{
											SeriesInfo sf = seriesCache[pn];
											sf.Visible = true;
											if (blnTimeLine)
											{
												ChartControl1.ChartType = ChartType.Line;
											}
											else
											{
												string style = (string)cbxChartType.SelectedItem;
												switch (style)
												{
													case "默认":
														SetDefaultChartType();
														break;
													case "折线图":
														if (ChartControl1.IsUseSeriesType)
														{
															ChartControl1.IsUseSeriesType = false;
														}
														ChartControl1.ChartType = ChartType.Line;
														break;
													case "柱状-簇图":
														if (ChartControl1.IsUseSeriesType)
														{
															ChartControl1.IsUseSeriesType = false;
														}
														ChartControl1.ChartType = ChartType.Bar;
														break;
												}
											}

										}
									}
								}
								foreach (CheckedListBoxItem item in di.Keys)
								{
									item.CheckState = di[item];
								}
							}
							else
							{
								ChartControl1.ClearChart();
								return;
							}
						}
						// For the pie-split style, one pie series reads PieName and PieValue, and
						// the chart table becomes the pie table of the checked item. With several
						// items checked, the last one sets both the title and the table.
						if (_dataSourceAdaptor.Style == "饼图分割")
						{
							foreach (CheckedListBoxItem item in CheckedListBox_MultyNorm.CheckedItems)
							{//在饼图的情况下，控件的指标值将会取第一个对应的子表数据
								txtTitle.Text = item.Value.ToString();
							}
							ChartControl1.ChartType = ChartType.Pie;
							SeriesInfo sri = new SeriesInfo();
							sri.XAxisFiledName = "PieName";
							sri.YAxisFiledName = "PieValue";
							List<SeriesInfo> _sri = new List<SeriesInfo>();
							_sri.Add(sri);
							ChartControl1.SeriesInfos = _sri;
							foreach (CheckedListBoxItem item in CheckedListBox_MultyNorm.CheckedItems)
							{
								PropertiyName pn = item.Value as PropertiyName;
								ChartControl1.DataTable = PieDataTables[pn.Name];
							}
						}
						if (ChartControl1.DataTable != null)
						{
							// The X axis is first set to text; SetAxisX switches it to date time
							// when STR_DATE holds DateTime values and the chart is not a pie.
							ChartControl1.XAxisDataType = AxisType.Text;
							SetSeriesInfoShowType();
							SetAxisX();
							ChartControl1.SeriesInfos.Sort();
							ChartControl1.DrawChart();
						}
						return;
					}


					List<PropertiyName> pns = new List<PropertiyName>();
					foreach (SeriesInfo item in ChartControl1.SeriesInfos)
					{
						item.Visible = false;
					}

					foreach (CheckedListBoxItem item in CheckedListBox_MultyNorm.CheckedItems)
					{
						// Items whose value is not a PropertiyName are skipped. A checked item
						// with no cached series shows nothing.
						if (item.Value is PropertiyName)
						{
							PropertiyName pn = (item.Value as PropertiyName);

							if (seriesCache.ContainsKey(pn))
							{
								SeriesInfo sf = seriesCache[pn];
								
								sf.Visible = true;

								if (blnTimeLine)
								{
									if (ChartControl1.ChartType != ChartType.Line)
									{
										ChartControl1.ChartType = ChartType.Line;
									}
								}
								else
								{
									string style = (string)cbxChartType.SelectedItem;
									switch (style)
									{
										case "默认":
											SetDefaultChartType();
											break;
										case "折线图":
											if (ChartControl1.IsUseSeriesType)
											{
												ChartControl1.IsUseSeriesType = false;
											}
											if (ChartControl1.ChartType != ChartType.Line)
												ChartControl1.ChartType = ChartType.Line;
											break;
										case "柱状-簇图":
											if (ChartControl1.IsUseSeriesType)
											{
												ChartControl1.IsUseSeriesType = false;
											}
											if (ChartControl1.ChartType != ChartType.Bar)
												ChartControl1.ChartType = ChartType.Bar;
											break;
									}
								}
							}
							pns.Add(pn);
						}
					}

					if (ChartControl1.DataTable != null)
					{
						ChartControl1.XAxisDataType = AxisType.Text;
						SetSeriesInfoShowType();
						SetAxisX();
						ChartControl1.SeriesInfos.Sort();
						ChartControl1.DrawChart();
					}

				}
			}
			catch (Exception ex)
			{
				// The log entry carries the topic name from the main form along with the message
				// and stack trace.
				CommonService.Log(string.Format("***专题logStart***\r\n TalreRo 专题 {0} 出错 RefreshCheckedItems \r\n{1} {2}\r\n***专题logEnd***", MainForm.ModSpecialtopic.SpecialTopicName, ex.Message, ex.StackTrace));
			}
		}


		/// <summary>
		/// The chart's own legend check boxes are turned off while the side checklist is visible,
		/// so series visibility is driven from the checklist.
		/// </summary>
		private void SetSeriesInfoShowType()
		{
			if (CheckedListBox_MultyNorm.Visible)
			{
				ChartControl1.IsShowLegendCheckBox = false;
			}
		}
        
        /// <summary>
        /// Rebuilds one series per indicator over the given table and resets the caches. Series
        /// start hidden unless BlnAtuoRange; the checklist pass that follows makes the checked ones
        /// visible. Finally the title comes from the first group's first NameOfCaption, shown on
        /// the chart when ShowTitleState is set.
        /// </summary>
        public void DrawChart(DataTable dataTable, List<PropertiyName> propertyList)
		{
			if (ChartControl1.SeriesInfos != null)
			{
				ChartControl1.SeriesInfos.Clear();
				Index = 0;
			}
			ChartControl1.ChartTitle.Text = string.Empty;
			seriesCache.Clear();
			seriestype.Clear();
			list.Clear();
			try
			{
				bool showData = false;//表格右侧的数据开关
				if (_isFirst)
				{
					_isFirst = false;
					showData = _dataSourceAdaptor.ShowLable;//获取是否默认显示数据信息
				}
				GetDefaultViewType();
				// The adaptor's style is applied first, then replaced by the combo's choice when
				// anything but the first (default) item is selected.
				if (cbxChartType.SelectedIndex > 0)//暂时取第一个
				{
					GetDefaultViewType(cbxChartType.SelectedItem as string);
				}
				for (int ii = 0; ii < propertyList.Count; ii++)
				{
					PropertiyName pn = propertyList[ii];
					// One indicator whose Style differs from the first turns on per-series types.
					// Each series then gets its own type below, and that type is saved in
					// seriestype.
					if (ii != 0 && pn.Style != propertyList[0].Style && ChartControl1.IsUseSeriesType == false)
					{
						ChartControl1.IsUseSeriesType = true; break;
					}
				}

				foreach (PropertiyName property in propertyList)
				{
					SeriesInfo item = new SeriesInfo();

					//实例缓存，指标和图形的匹配页面逻辑操作
					seriesCache[property] = item;
					//主数据时间标签
					item.XAxisFiledName = "STR_DATE";//数据源横坐标中文时间需要保持一致
					item.YAxisFiledName = property.Name;
					if (!string.IsNullOrEmpty(property.FormatString))
					{
						item.ValueFormat = property.FormatString;
					}
					if (!BlnAtuoRange)
					{
						item.Visible = false;
					}
					if (_dataSourceAdaptor.IsBand)
					{
						item.LegendName = property.Caption;
					}
					else if (MergeCaption && !string.IsNullOrEmpty(property.BandName))
					{
						item.LegendName = property.BandName + "--"+ property.Caption;
					}
					else
					{
						item.LegendName = property.Caption;
					}
					// A value of 1 puts the series on the second Y axis and turns that axis on for
					// the whole chart.
					if (property.xYShaft == 1)
					{
						ChartControl1.IsShowDoubleYAxis = true;
						item.IsY2Axis = true;
					}
					// A unit becomes the title of the series' Y axis, and units containing the
					// letter n are not shown. When several series on one axis have units, the last
					// one processed sets the title.
					if (!string.IsNullOrEmpty(property.Unit) && !property.Unit.Contains("n"))//存在单位
					{
						if (item.IsY2Axis)
						{
							ChartControl1.IsShowY2AxisTitle = true;
							ChartControl1.Y2AxisColumnName = property.Unit;
						}
						else
						{
							ChartControl1.IsShowYAxisTile = true;
							ChartControl1.YAxisColumnName = property.Unit;
						}
					}
					if (ChartControl1.IsUseSeriesType)
					{
						GetDefaultViewType(property.Style, item);
						seriestype[item] = item.ChartType;
					}

					list.Add(item);
				}

				ChartControl1.SeriesInfos = list;

				// Series read X from STR_DATE, so the adaptor's X column is renamed in place when
				// the table has no such column. This changes the table object passed in.
				if (!dataTable.Columns.Contains("STR_DATE") && dataTable.Columns.Contains(_dataSourceAdaptor.XAxis.name))
				{
					dataTable.Columns[_dataSourceAdaptor.XAxis.name].ColumnName = "STR_DATE";
				}

				// 重置顺序
				foreach (SeriesInfo info in list)
					info.Index = Index++;

				#region 逻辑块：指标逻辑块--显示的指标只能是一个
				{
					//在指标列不为空的情况下才显示
					if (propertyGroups != null && propertyGroups.Count > 0)
					{
						EMChartControl.PropertyGroup pg = propertyGroups[0];
						string strTitle = pg.PropertyNames[0].NameOfCaption;
						SetTxtTitle(strTitle);
						try
						{
							if (ShowTitleState)
							{
								ChartControl1.ChartTitle.Text = txtTitle.Text.Trim();
								ChartControl1.ChartTitle.IsVisible = true;
							}
						}
						catch (Exception ex)
						{
							CommonService.Log(ex);
						}
					}
					// Value labels are on only after the first draw, and only when the adaptor
					// asks for them; every later draw unchecks the value box.
					chkNumer.Checked = showData;
				}
				#endregion
			}
			catch (Exception ex)
			{
				CommonService.Log(ex);
			}
		}

		/// <summary>
		/// 依指标所有的显示样式构造指标对应的图形显示类型
		/// </summary>
		/// <param name="style">显示类型</param>
		/// <param name="series">序列类</param>
		private void GetDefaultViewType(string style, SeriesInfo series)
		{
			// Maps a style name to one series' type. Stacked and percent-stacked variants share
			// one type, and an unknown or null name gives a line.
			switch (style)
			{
				case "折线图":
					series.ChartType = ChartType.Line;
					break;
				case "柱状-簇图":
					series.ChartType = ChartType.Bar;
					break;
				case "条形图":
					series.ChartType = ChartType.Bar;
					break;
				case "柱状-堆积图":
					series.ChartType = ChartType.StackedBar;
					break;
				case "散点图":
					series.ChartType = ChartType.Point;//新增散点图
					break;
				case "曲线图":
					series.ChartType = ChartType.Line;//曲线图
					break;
				case "柱状-百分比堆积图":
					series.ChartType = ChartType.StackedBar;
					break;
				case "条形-堆积图":
					series.ChartType = ChartType.StackedBar;//条形-堆积图
					break;
				case "条形-百分比堆积图":
					series.ChartType = ChartType.Doughnut;
					break;
				case "面积图":
					series.ChartType = ChartType.StackedArea;// 面积图
					break;
				case "面积-堆积图":
					series.ChartType = ChartType.StackedArea;// 面积-堆积图
					break;
				case "面积-百分比堆积图":
					series.ChartType = ChartType.StackedArea;// 面积-百分比堆积图
					break;
				case "饼图分割":
					series.ChartType = ChartType.Pie;// 饼图分割
					break;
				case "雷达图":
					series.ChartType = ChartType.Point;//暂时未定 雷达图
					break;
				case "占比图":
					series.ChartType = ChartType.Doughnut;// 占比图
					break;
				default:
					series.ChartType = ChartType.Line;
					break;
			}
		}

		/// <summary>
		/// Only a non-pie chart whose STR_DATE column holds DateTime gets a date-time X axis. Its
		/// format follows DatePart, and quarters use the month format.
		/// </summary>
		private void SetAxisX()
		{
			if (ChartControl1.DataTable == null) return;
			if (ChartControl1.ChartType != ChartType.Pie && ChartControl1.DataTable.Columns.Contains("STR_DATE")
				&& ChartControl1.DataTable.Columns["STR_DATE"].DataType == typeof(DateTime))
			{
				ChartControl1.XAxisFiledName = "STR_DATE";
				ChartControl1.XAxisDataType = AxisType.Datetime;
				switch (DatePart)
				{
					case DatePart.YEAR:
						ChartControl1.XAxisFormat = "yyyy年";
						break;
					case DatePart.MONTH:
					case DatePart.QUERTER:
						ChartControl1.XAxisFormat = "yyyy年MM月";
						break;
					default:
						ChartControl1.XAxisFormat = "yyyy年MM月dd日";
						break;
				}
			}
			ChartControl1.HandleTextLableForAxis += ChartControl1HandleTextLableForAxis;

		}

		/// <summary>
		/// Formats a DateTime axis value with the selected format item, or with the first item when
		/// none is selected. Returns the input unchanged when the date combo is hidden, and a pie
		/// chart hides the combo. Format keys with no special case go straight to
		/// DateTime.ToString, and an exception is logged and leaves the input as it was.
		/// </summary>
		private string ChartControl1HandleTextLableForAxisObj(string strIn, object obj)
		{
			if (!cbeDateFormat.Visible)
				return strIn;
			if (ChartControl1.ChartType == ChartType.Pie)
			{
				cbeDateFormat.Visible = false;
				return strIn;
			}
			string ss = strIn;
			DateTime dt = (DateTime)obj;
			ComboxItem ci = (cbeDateFormat.cbInfo.SelectedItem ?? cbeDateFormat.cbInfo.Properties.Items[0]) as ComboxItem;
			try
			{
				switch (DatePart)
				{
					case DatePart.MONTH:
						switch (ci.Value)
						{
							case "Jan-2004":
								ss = ComputeService.ConvertToEngMon(dt.ToString("MM")) + dt.ToString("-yyyy");
								break;
							default:
								ss = dt.ToString(ci.Value);
								break;
						}
						break;
					case DatePart.YEAR:
						ss = dt.ToString(ci.Value);
						break;
					case DatePart.QUERTER:
						switch (ci.Value)
						{
							case "Q1":
								ss = dt.ToString("yyyyQ") + ComputeService.ConvertToEng(dt.Month);
								break;
							case "第一季":
								ss = dt.ToString("yyyy年第") + ComputeService.ConvertToEng(dt.Month) + "季";
								break;
						}
						break;
					case DatePart.DAY:
						switch (ci.Value)
						{
							case "01-Jan-2004":
								ss = dt.ToString("dd-") + ComputeService.ConvertToEngMon(dt.ToString("MM")) + dt.ToString("-yyyy");
								break;
							default:
								ss = dt.ToString(ci.Value);
								break;
						}
						break;
				}
			}
			catch (Exception ex)
			{
				CommonService.Log(ex);
			}
			return ss;
		}

		/// <summary>
		/// Rewrites an axis label produced with the XAxisFormat patterns from SetAxisX. For MONTH
		/// and yyyy-MM, a yyyy年MM月 label has 年 replaced by a dash and 月 removed, giving yyyy-MM.
		/// For YEAR and yy, characters 2 and 3 of the label keep the last two year digits.
		/// </summary>
		private string ChartControl1HandleTextLableForAxis(string strIn)
		{
			// With the combo hidden or empty there is no chosen format, so the label passes
			// through unchanged.
			if (!cbeDateFormat.Visible || cbeDateFormat.cbInfo.Properties.Items.Count == 0)
				return strIn;
			if (ChartControl1.ChartType == ChartType.Pie)
			{
				cbeDateFormat.Visible = false;
				return strIn;
			}
			string ss = strIn;
			ComboxItem ci = (cbeDateFormat.cbInfo.SelectedItem ?? cbeDateFormat.cbInfo.Properties.Items[0]) as ComboxItem;
			try
			{
				switch (DatePart)
				{
					#region
					case DatePart.MONTH:
						switch (ci.Value)
						{
							case "yyyy年MM月":
								break;
							case "yyyy-MM":
								ss = strIn.Replace("年", "-");
								ss = ss.Replace("月", "");
								break;
							case "Jan-2004":
								ss = ComputeService.DateConvert(ss);
								break;
						}
						break;
					case DatePart.YEAR:
						switch (ci.Value)
						{
							case "yyyy":
								ss = strIn.Replace("年", "");
								break;
							case "yy":
								ss = strIn.Substring(2, 2);
								break;
						}
						break;

					case DatePart.QUERTER:
						switch (ci.Value)
						{
							case "Q1":
								// Quarter labels use the yyyy年MM月 pattern, so after 年 becomes Q
								// the character at index 5 is the second month digit. That digit
								// is replaced by the result of ComputeService.ConvertToEng.
								ss = strIn.Replace("年", "Q");
								string ynum = ss.Substring(5, 1);
								ss = ss.Replace(ynum, ComputeService.ConvertToEng(ynum).ToString());
								ss = ss.Replace("季", "");
								break;
							case "第一季":
								ss = strIn.Replace("年", "年第");
								break;
						}
						break;
					case DatePart.DAY:
						switch (ci.Value)
						{
							case "yyyy-MM-dd":
								ss = strIn.Replace("年", "-");
								ss = ss.Replace("月", "-");
								ss = ss.Replace("日", "");
								break;
							case "yyyy年MM月dd日":
								DateTime dt;
								// A label that fails to parse leaves dt at DateTime.MinValue, and
								// that value is what gets formatted.
								DateTime.TryParse(strIn, out dt);
								ss = dt.ToString(ci.Value);
								break;
							case "01-Jan-2004":
								ss = ComputeService.DateConvert(ss);
								break;
						}
						break;
						#endregion
				}
			}
			catch (Exception ex)
			{
				CommonService.Log(ex);
			}
			return ss;
		}

		/// <summary>
		/// Rebuilds the series, checklist and pie tables from OraginalDataSource under the shared
		/// chart lock. Outside the lock, it then runs the checklist pass that shows the checked
		/// series and draws. Grouped row-to-column mode builds a new wide chart table. The other
		/// mode groups by the caption column and fills PieDataTables.
		/// </summary>
		public void DrawChart()
		{
			DataTable dataTable = OraginalDataSource;
			if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != MainForm) return;
			lock (CommonContant.LockMacChartControl)
			{
				try
				{
					bool hasDateTime = false;
					// The combo's choice wins over the adaptor's style unless the first (default)
					// item is selected.
					if (cbxChartType.SelectedIndex > 0)
					{
						GetDefaultViewType(cbxChartType.SelectedItem as string);
					}
					else
					{
						GetDefaultViewType(_dataSourceAdaptor.Style);
					}
					seriesCache.Clear();
					CurrentProperties.Clear();
					CheckedListBox_MultyNorm.Items.Clear();
					PieDataTables.Clear();
					List<CheckedListBoxItem> cbItems = new List<CheckedListBoxItem>();
					List<SeriesInfo> infos = new List<SeriesInfo>();
					string strGroupExpr = StrExpressionOfCaption;
					#region 行列置换
					if (BlnGrouByRowToColumn)
					{
						
						List<string> groupFields=new List<string>();
						List<PropertiyName> otherFields=new List<PropertiyName>();
						// Indicators flagged BlnRowGroup define the groups; the rest are drawn
						// once per group.
						foreach (PropertiyName str in _dataSourceAdaptor.PropertiesToShow)
						{
							if (str.BlnRowGroup)
								groupFields.Add(str.Name);
							else
								otherFields.Add(str);
						}
						List<DataTable> dataTables = new List<DataTable>();
						// GridBusiness.GroupDataRows fills dataTables with the row groups for the
						// BlnRowGroup columns. Each group then becomes one set of series.
						GridBusiness.GroupDataRows(dataTable.DataTableToArray(), dataTables, groupFields.ToArray(), 0);

						double minDouble = Double.MaxValue;
						double maxDouble = Double.MinValue;
						// The chart draws from one table: one row per X value, one column per
						// group and indicator.
						DataTable chartTable = new DataTable();
						chartTable.Columns.Add(_dataSourceAdaptor.XAxis.name, dataTable.Columns[_dataSourceAdaptor.XAxis.name].DataType);
						// Finds the chart row for an X value, so every group writes into the same
						// row for the same X.
						Dictionary<object, DataRow> chartRows = new Dictionary<object, DataRow>();

						for (int ii = 0; ii < dataTables.Count; ii++)
						{
							DataTable dt = dataTables[ii];
							strGroupExpr = StrExpressionOfCaption;
							DataRow drCur = dt.Rows[0];
							//遍历表头所需要的字段
							Dictionary<string, List<SeriesPoint>> seriesHedders
								    = new Dictionary<string, List<SeriesPoint>>();
							//按照字段数循环
							foreach (PropertiyName s in otherFields)
							{
								seriesHedders[s.Name] = new List<SeriesPoint>();
								// Each indicator gets one column per group, named by appending
								// (group index + 1) * 1000 to its name. Sales in the first group
								// becomes Sales1000, and in the second Sales2000.
								chartTable.Columns.Add(s.Name + (ii + 1) * 1000, typeof(double));
							}
							
							//替换自定义表达式
							for (int jj = 0; jj < dt.Columns.Count; jj++)
							{
								DataColumn dc = dt.Columns[jj];

								// Every column name found in the caption expression is replaced by
								// that column's value in the group's first row. With expression
								// REGION-Caption and first-row REGION North, it becomes
								// North-Caption, and below Caption is replaced by each indicator's
								// caption, giving North-Sales.
								if (strGroupExpr.Contains(dc.ColumnName))
								{
									strGroupExpr = strGroupExpr.Replace(dc.ColumnName, drCur[jj].ToString());
								}
							}

							//遍历数据
							for (int jj = dt.Rows.Count - 1; jj >= 0 ; jj--)
							{
								drCur = dt.Rows[jj];

								//遍历需要显示的字段
								foreach (PropertiyName s in otherFields)
								{
									//s是指标
									List<SeriesPoint> seriesPoints = seriesHedders[s.Name];

									double dd;
									// A value that does not parse as a double is charted as 0.
									double.TryParse(drCur[s.Name].ToString(), out dd);

									if (minDouble > dd)
										minDouble = dd;
									if (maxDouble < dd)
										maxDouble = dd;

									SeriesPoint seriesPoint = new SeriesPoint(drCur[_dataSourceAdaptor.XAxis.name], new object[] { dd });
									if (drCur[_dataSourceAdaptor.XAxis.name] != DBNull.Value && drCur[_dataSourceAdaptor.XAxis.name] is DateTime)
									{
										hasDateTime = true;
									}
									seriesPoints.Add(seriesPoint);
									DataRow chartRow;
									if (!chartRows.TryGetValue(drCur[_dataSourceAdaptor.XAxis.name], out chartRow))
										chartRows[drCur[_dataSourceAdaptor.XAxis.name]] = chartRow = chartTable.Rows.Add(drCur[_dataSourceAdaptor.XAxis.name]);
									chartRow[s.Name + (ii + 1) * 1000] = dd;
								}
							}

							foreach (PropertiyName s in otherFields)
							{
								string newCaption = strGroupExpr.Replace("Caption", s.Caption);
								PropertiyName pp = new PropertiyName();
								pp.Name = newCaption;
								pp.Caption = newCaption;

								SeriesInfo item = new SeriesInfo();
								item.LegendName = newCaption;
								item.XAxisFiledName = _dataSourceAdaptor.XAxis.name;
								item.YAxisFiledName = s.Name + (ii + 1) * 1000;

								infos.Add(item);
								if (!string.IsNullOrEmpty(pp.FormatString))
								{
									item.ValueFormat = pp.FormatString;
								}
								// An indicator enters CurrentProperties only once a DateTime X
								// value has been seen in some group processed so far.
								if (hasDateTime)
								{
									CurrentProperties.Add(pp);
								}
								//实例缓存，指标和图形的匹配页面逻辑操作
								seriesCache[pp] = item;

								CheckedListBoxItem cbitem = new CheckedListBoxItem(pp, newCaption);
								// Inside this loop otherFields has at least one entry, so every
								// item starts checked and its series visible.
								if (ii == 0 || otherFields.Count > 0)
								{
									cbitem.CheckState = CheckState.Checked;
									item.Visible = true;
								}
								else
								{
									item.Visible = false;
								}
								cbItems.Add(cbitem);
							}
						}
						ChartControl1.DataTable = chartTable;
						ChartControl1.SeriesInfos = infos;
					}
					else
					{
						List<DataTable> dataTables = new List<DataTable>();
						// Groups by the column named in StrExpressionOfCaption. Each group's pie
						// table has one row per indicator found among its columns, holding the
						// value from the group's first row.
						GridBusiness.GroupDataRows( dataTable.DataTableToArray(), dataTables, new[] { strGroupExpr }, 0);
						foreach (DataTable dt in dataTables)
						{
							DataTable table = new DataTable();
							table.Columns.Add("PieName", typeof(string));
							table.Columns.Add("PieValue", typeof(object));
							foreach (PropertiyName p in _dataSourceAdaptor.PropertiesToShow)
							{
								DataRow dr = table.NewRow();
								dr["PieName"] = p.Caption;
								foreach (DataColumn dd in dt.Columns)
								{
									if (dd.ColumnName == p.Name)
									{
										dr["PieValue"] = dt.Rows[0][dd.ColumnName];
										table.Rows.Add(dr);
										break;
									}
								}
							}
							// Pie tables are keyed by the group's caption-column text; two groups
							// with the same text keep only the later one.
							PieDataTables[dt.Rows[0][strGroupExpr].ToString()] = table;
						}
						dataTables.Clear();
						// Every source row becomes a checklist entry named by its caption-column
						// text. Only the first entry is checked and shown, and it also turns value
						// labels on.
						for (int ii = 0; ii < dataTable.Rows.Count; ii++)
						{
							DataRow dr = dataTable.Rows[ii];

							string s = dr[strGroupExpr].ToString();
							PropertiyName pp = new PropertiyName();
							pp.Name = s;
							pp.Caption = s;
							SeriesInfo item = new SeriesInfo();
							item.LegendName = strGroupExpr;
							if (!string.IsNullOrEmpty(pp.FormatString))
							{
								item.ValueFormat = pp.FormatString;
							}
							infos.Add(item);
							CurrentProperties.Add(pp);
							//实例缓存，指标和图形的匹配页面逻辑操作
							//图表可视化指标参数配置匹配处理
							seriesCache[pp] = item;

							CheckedListBoxItem cbitem = new CheckedListBoxItem(pp, s);
							if (ii == 0)
							{
								cbitem.CheckState = CheckState.Checked;
								item.Visible = true;
								chkNumer.Checked = true;
							}
							else
							{
								item.Visible = false;
							}
							cbItems.Add(cbitem);
						}
					}
					#endregion

					CheckedListBox_MultyNorm.Items.AddRange(cbItems.ToArray());

					// The caption expression, or the expression text after substitution in grouped
					// mode, becomes the title.
					SetTxtTitle(strGroupExpr);
					try
					{
						if (ShowTitleState)
						{
							ChartControl1.ChartTitle.Text = txtTitle.Text.Trim();
							ChartControl1.ChartTitle.IsVisible = true;
						}
					}
					catch (Exception ex)
					{
						CommonService.Log(ex);
					}
				}
				catch (Exception ex)
				{
					CommonService.Log(ex);
				}
			}
            if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != MainForm) return;
			// This checklist pass applies the check states built above to series visibility and
			// draws the chart.
			CheckedListBoxMultyNormItemCheck(null, null);
		}

        private void DrawChart(List<PropertiyName> propertyList)
		{
			// Returns early until some data has arrived in OraginalDataSource, but it draws from
			// the table the chart already holds.
			if (OraginalDataSource == null)
			{
				return;
			}
			splitContainerControl1.SplitterPosition = Width - 180;
			if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != MainForm)
				return;
			// Invoke runs DrawChartRefresh on the thread that created the handle. Before a handle
			// exists it is called directly.
			if(IsHandleCreated)
				Invoke(new DelegateDrawChart(DrawChartRefresh), new object[] { ChartControl1.DataTable, propertyList });//跨线程操作控件
			else
				DrawChartRefresh(ChartControl1.DataTable, propertyList);
		}

        #endregion
        #region 选项卡接收导航事件
        /// <summary>
		/// 布局图当前选项卡接收导航
		/// </summary>
		public void RecTabPageFilter(object obj)
		{
			try
			{
				DataTable _DataTable = obj as DataTable;
				// Only a DataTable whose TableName equals the adaptor's DataSourceName is taken;
				// other tables are ignored.
				if (_DataTable == null)
					return;
				if (DataSourceAdaptor == null || DataSourceAdaptor.DataSourceName != _DataTable.TableName)
					return;

				OraginalDataSource = (obj as DataTable);
				DrawChart(CurrentProperties);
			}
			catch (Exception ex)
			{
				CommonService.Log(ex);
			}
		}
		/// <summary>
		/// 布局图接收选项卡
		/// </summary>
		public void RecTabPageFilter(object obj, string sourcename)
		{
			// This overload also requires the given source name to match and source type 5 among
			// RecSourceType.
			if (_dataSourceAdaptor == null || sourcename != _dataSourceAdaptor.DataSourceName || !RecSourceType.Contains(5))
				return;

			try
			{
				DataTable _DataTable = obj as DataTable;
				if (_DataTable == null)
					return;
				if (DataSourceAdaptor == null || DataSourceAdaptor.DataSourceName != _DataTable.TableName)
					return;

				OraginalDataSource = (obj as DataTable);
				DrawChart(CurrentProperties);
			}
			catch (Exception ex)
			{
				CommonService.Log(ex);
			}
		}
		#endregion

		#region 统一逻辑

		/// <summary>
		/// 布局图页面统一响应导航操作，并进行数据查询
		/// </summary>
		/// <param name="sender">发送者</param>
		/// <param name="obj">接收数据</param>
		/// <param name="code">接收命令类型</param>
		/// <returns>null</returns>
		public object ReceiveNative(object sender, object obj, List<FilterMode> code)
		{
			// Answers only when navigation is enabled and the control is not fed directly through
			// RecFilterTable (source type 1). It always returns null; results come back later
			// through QueryHandler.
			if (!IsResponseNative || RecSourceType.Contains(1) )
				return null;

			// An array passes its first row, and any other object leaves the row null, so only the
			// stored filters are sent.
			DataRow drCur = null;
			if (obj is DataRow)
				drCur = obj as DataRow;
			else if (obj is DataRow[] && (obj as DataRow[]).Length > 0)
				drCur = (obj as DataRow[])[0];
			List<FilterMode> nFilterModes = new List<FilterMode>();
			//装入查询数据
			if (_filterModes != null)
			{
				foreach (FilterMode fm in _filterModes)
				{
					// Each received filter is cloned. When its Tag is a ComboxItem whose Key is a
					// column of the row, the clone binds to that column and takes the row's value.
					FilterMode nFM = (fm.Clone() as FilterMode);

					ComboxItem cbi = nFM.Tag as ComboxItem;

					if (cbi != null && drCur != null && cbi.Key != null && drCur.Table.Columns.Contains(cbi.Key))
					{
						nFM.Value = drCur[cbi.Key];
						nFM.BindParam = cbi.Key;
					}
					nFilterModes.Add(nFM);
				}
			}
			//获取导航条指标值对
			if (drCur != null)
			{
				// Adds an equality filter for each of the adaptor's filter columns that the row
				// contains.
				foreach (string s in _dataSourceAdaptor.FilterLists)
				{
					if (drCur.Table.Columns.Contains(s))
					{
						FilterMode filterMode = new FilterMode();
						filterMode.BindParam = s;
						filterMode.Value = drCur[s];
						filterMode.Filter = FILTER.DENGYU;
						nFilterModes.Add(filterMode);
					}
				}
			}
			if (FilterModes != null)
			{
				// This control's own filters are rewritten in place to their OtherBindParam and
				// appended as the same objects, so the rewrite persists between calls.
				foreach (FilterMode fm in FilterModes)
				{
					if (!string.IsNullOrEmpty(fm.OtherBindParam))
					{
						fm.BindParam = fm.OtherBindParam;
					}
				}
				nFilterModes.AddRange(FilterModes);
			}
			QueryData(nFilterModes, null);
			return null;
		}
        /// <summary>
		/// 图形控件接收筛选条件
		/// </summary>
		public object ReceiveFilter(object obj)
		{
			return ReceiveFilter(obj, false);
		}

		/// <summary>
		/// Works on a clone of the received list: ChartFilter replaces Filter unless it is UNKONW,
		/// OtherBindParam replaces BindParam, and DateTime values become strings in FormatString.
		/// Does nothing when IsResponseFilter is off, and queries only for source type 4 without
		/// navigation response.
		/// </summary>
		public object ReceiveFilter(object obj, bool isFirst)
		{

			if (IsResponseFilter)
			{
				_filterModes = obj as List<FilterMode>;
				if (_filterModes != null)
				{
					_filterModes = CommonService.Clone(_filterModes);
					foreach (FilterMode fm in _filterModes)
					{
						if (fm.ChartFilter != FILTER.UNKONW)
						{
							fm.Filter = fm.ChartFilter;
						}
						if (!string.IsNullOrEmpty(fm.OtherBindParam))
						{
							fm.BindParam = fm.OtherBindParam;
						}
						if (fm.Value is DateTime && !string.IsNullOrEmpty(FormatString))
						{
							fm.Value = ((DateTime)fm.Value).ToString(FormatString);
						}
					}
				}

				// With type 4 and no navigation response, the received filters replace those
				// added by the previous call in FilterModes; other entries in FilterModes stay.
				if (RecSourceType.Contains(4))
				{
					if (!IsResponseNative)
					{

						List<FilterMode> fil = CommonService.Clone(_filterModes);
						if (FilterModes != null && _receivedFilterModes != null)
						{
							// ToArray copies first because _receivedFilterModes can be the same
							// list as FilterModes, when FilterModes was null on the previous call.
							// Removing from a list while enumerating it would throw.
							foreach (FilterMode old in _receivedFilterModes.ToArray())
								FilterModes.Remove(old);
						}
						_receivedFilterModes = fil;
						if (FilterModes == null)
						{
							FilterModes = fil;
						}
						else
						{
							foreach (FilterMode mode in FilterModes)
							{
								if (!string.IsNullOrEmpty(mode.OtherBindParam))
								{
									mode.BindParam = mode.OtherBindParam;
								}
							}
							FilterModes.AddRange(fil);
						}

						QueryData(FilterModes, null);
					}
				}
			}
			return null;
		}

        /// <summary>
        /// 接收数据表,更新当前数据表值
        /// </summary>
        public void RecFilterTable(object objTable)
		{
			// Takes a table only for source type 1 and only once an adaptor is set.
			if (RecSourceType == null || !RecSourceType.Contains(1))
			{
				return;
			}
			DataTable dt = objTable as DataTable;
			if (dt == null)
				return;
			if (DataSourceAdaptor == null)
				return;
			this.OraginalDataSource = dt;
			if (ChartControl1.DataTable != null)
			{
				// The chart's previous table is cleared and disposed before being replaced.
				ChartControl1.DataTable.Clear();
				ChartControl1.DataTable.Dispose();
			}
			// The chart keeps the table returned by ReverseDataTable, while OraginalDataSource
			// keeps the received one.
			ChartControl1.DataTable = dt.ReverseDataTable();
			if (IsDisposed)
				return;
			// Data arrival is the other half of the DataState handshake with OnLoad; it draws only
			// if the control has already loaded.
			lock (LockObj)
			{
				if (DataState != 0)
				{

					RefreshChart();
				}
				else
				{
					DataState = 1;
				}
			}
		}

		/// <summary>
		/// 采用websocket用于查询数据集 
		/// </summary>
		/// <param name="FilterModes">FilterMode集合</param>
		/// <param name="fields">需要输出的字段名</param>
		public void QueryData(List<FilterMode> FilterModes, List<string> fields)
		{
			DataSet ds = null;
			if (ds == null)
			{
                // A control no longer in the current page's OwerControls sends no query.
                if (!CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails.OwerControls.Contains(this as ICustomDispose))
                {
                    return;

                }
				// The query runs by data-source name, or by statistics name when IsGroup.
				// QueryHandler receives the result.
				DataHelper.QueryData(_dataSourceAdaptor.DataSourceName
                               , FilterModes
                               , null
                               , null
                               , null
                               , IsGroup
                               , _dataSourceAdaptor.StatisticsEngName
                               , QueryHandler,
							   MainForm);
			}

			BlnFirst = false;
		}
		/// <summary>
		/// Completes a query: counts down the form's pending requests, or resets the count to 0
		/// when this control has left the current page. Results arriving after DestroyAll, or after
		/// disposal, are disposed instead of drawn. An error code is logged with the statistics or
		/// source name and ends the call.
		/// </summary>
		protected virtual void QueryHandler(ResultData data)
		{
            if (MainForm != null)
            {
                MainForm.CurRequestCount -= 1;
                if (!CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails.OwerControls.Contains(this as ICustomDispose))
                {
                    MainForm.CurRequestCount=0;
                    return;

                }
            }
            // Checked under LockState so it cannot interleave with DestroyAll setting State.
            lock (LockState)
            {
                if (State == true && data.Data != null)
                {
                    data.Data.Clear();
                    data.Data.Dispose();
                    return;
                }
            }
			if (data.ErrCode != ResultCode.ENone)
			{
				if (IsGroup)
				{
					CommonService.Log(new Exception("ERROR: 图形 统计名: " + _dataSourceAdaptor.StatisticsEngName + "\n" + data.Message));
				}
				else
				{
					CommonService.Log(new Exception("ERROR: 图形 源名: " + _dataSourceAdaptor.DataSourceName + "\n" + data.Message));
				}
				return;
			}
			if (IsDisposed)
			{
				try
				{
					if (data.Data != null)
					{
						data.Data.Clear();
						data.Data.Dispose();
					}
				}
				catch (Exception ex)
				{
					CommonService.Log(ex);
				}
			}
			else
			{
				ReBindDataSource(data.Data);
			}
		}
		public void ReBindDataSource(DataSet ds)
		{
			//数据集
			OraginalDataSource = ds.Tables[0];//第一个
			if (BlnRowToColumn)
			{
				RefreshChart();
			}
			else
			{
				DrawChart(CurrentProperties);
			}
		}


		public void RecStatictics(DataTable dataTable, string sourcenname, string staticticsname, bool isgroup)
		{
		}

        public int SquenceNumber
        {
            get{
            return _squenceNumber ;
        }
            set{
            _squenceNumber = value ;
        }
        }
        #endregion
		private void txtTitle_TextChanged(object sender, EventArgs e)
		{
			// While the title is shown, each edit reapplies it and redraws.
			if (chkTitle.Checked)
				chkTitle_CheckedChanged(null,null);
		}

		public void SetLabelShow()
		{
			if (ChartControl1.SeriesInfos == null)
			{
				return;
			}
			// Stops once series exist; the flag redraws the chart with or without value tips.
			ChartControl1.IsShowItemTipWithRefresh = chkNumer.Checked;
		}

		public void SetLegend()
		{
			ChartControl1.IsShowLegend = chkLegend.Checked;
		}
		/// <summary>
		/// 根据图类型进行转换并刷新图
		/// </summary>
		/// <param name="viewtype">图形的类型</param>
		public void GetDefaultViewType(string viewtype)
		{
			// Same mapping as the per-series overload, applied to the whole chart; an unknown or
			// null name gives a line.
			switch (viewtype)
			{
				case "折线图":
					ChartControl1.ChartType = ChartType.Line;
					break;
				case "柱状-簇图":
					ChartControl1.ChartType = ChartType.Bar;
					break;
				case "条形图":
					ChartControl1.ChartType = ChartType.Bar;
					break;
				case "柱状-堆积图":
					ChartControl1.ChartType = ChartType.StackedBar;
					break;
				case "散点图":
					ChartControl1.ChartType = ChartType.Point;//新增散点图
					break;
				case "曲线图":
					ChartControl1.ChartType = ChartType.Line;//曲线图
					break;
				case "柱状-百分比堆积图":
					ChartControl1.ChartType = ChartType.StackedBar;
					break;
				case "条形-堆积图":
					ChartControl1.ChartType = ChartType.StackedBar;//条形-堆积图
					break;
				case "条形-百分比堆积图":
					ChartControl1.ChartType = ChartType.Doughnut;
					break;
				case "面积图":
					ChartControl1.ChartType = ChartType.StackedArea;// 面积图
					break;
				case "面积-堆积图":
					ChartControl1.ChartType = ChartType.StackedArea;// 面积-堆积图
					break;
				case "面积-百分比堆积图":
					ChartControl1.ChartType = ChartType.StackedArea;// 面积-百分比堆积图
					break;
				case "饼图分割":
					ChartControl1.ChartType = ChartType.Pie;// 饼图分割
					break;
				case "雷达图":
					ChartControl1.ChartType = ChartType.Point;//暂时未定 雷达图
					break;
				case "占比图":
					ChartControl1.ChartType = ChartType.Doughnut;// 占比图
					break;

				default:
					ChartControl1.ChartType = ChartType.Line;
					break;
			}
		}

		/// <summary>
		/// 默认根据dsa来取图的类型（仅限于图内只有一个指标的情况下）
		/// </summary>
		public void GetDefaultViewType()
		{
			// Reads the adaptor's Style, so DataSourceAdaptor must already be set.
			GetDefaultViewType(DataSourceAdaptor.Style);
		}

		/// <summary>
		/// 图标题赋值
		/// </summary>
		public void SetTxtTitle(string title)
		{
			// The text box gets the trimmed title and the chart the raw one. A null title is
			// logged rather than thrown.
			try
			{
				txtTitle.Text = title.Trim();
				ChartControl1.ChartTitle.Text = title;
			}
			catch (Exception ex)
			{
				CommonService.Log(ex);
			}
		}

		private void chkTitle_CheckedChanged(object sender, EventArgs e)
		{
			// ShowTitleState mirrors the check box and decides whether the draw methods put the
			// title on the chart.
			this.ShowTitleState = chkTitle.Checked;
			if (chkTitle.Checked)
			{
				ChartControl1.ChartTitle.Text = txtTitle.Text.Trim();
				ChartControl1.ChartTitle.IsVisible = true;
			}
			else
			{
				ChartControl1.ChartTitle.IsVisible = false;
			}
			SetAxisX();
			SetSeriesInfoShowType();
			ChartControl1.DrawChart();
		}
		#region IDestroy Members
		private object LockState = new object();
		/// <summary>
		/// Marks the control as destroyed under LockState, so QueryHandler drops any result still
		/// in flight. It then releases filters, groups, caches and the source table.
		/// </summary>
		public void DestroyAll()
		{
			lock (LockState)
			{
				State = true;
			}
			this.FilterModes = null;
			_otherSeriesPoint = null;
			_propertyGroupList.Clear();
			PropertyGroupList.Clear();

			propertyGroups.Clear();

			propertyGroups.Clear();

			// Clears the adaptor's own indicator list, which any other holder of the same adaptor
			// object also sees.
			if (this.DataSourceAdaptor != null)
				this.DataSourceAdaptor.PropertiesToShow.Clear();
			this.DataSourceAdaptor = null;
			this._filterModes = null;
			seriesCache.Clear();
			seriestype.Clear();
			list.Clear();
			if (OraginalDataSource != null)
			{
				OraginalDataSource.Clear();
				OraginalDataSource.Dispose();
			}

		}
		#endregion
        #region IClearData 成员

        /// <summary>
        /// Drops the chart's table and clears what it shows; the source table and caches are left
        /// as they are.
        /// </summary>
        void IClearData.ClearViewData()
        {
			ChartControl1.DataTable = null;
            if (ChartControl1 != null)
            {
				ChartControl1.DataTable = null;
                ChartControl1.ClearChart();
            }
        }

        #endregion

    
        
        /// <summary>
        /// Returns the control to its initial state so it can be reused, and sets DataState to 0 so
        /// the next load and data arrival redo the handshake.
        /// </summary>
        public void Reset()
        {
            State = false;
            _reportDataType = ReportDataType.Default;
            DataState = 0;
            _serialId = -1;
            _blnFirst = true;
            PieDataTables.Clear();
            _blnAtuoLine = false;
            _uniqueId = 0;
            OraginalDataSource = null;
            _filterModes1 = null;
            _showSideBar = false;
            _isFirst = true;
            _otherSeriesPoint = null;
            _legendPosition = 0;
            _blnMultyCheck = false;
            _blnAtuoRange = false;
            _gridSpacing = 0;
            _blnRowToColumn = false;
            _blnGrouByRowToColumn = false;
            _strExpressionOfCaption = null;
            _intGroupRow = 0;
            _showSimpleCombox = true;
            _showSimpleCombox = false; 
            _datePart = DatePart.DEFAULT;
            // These go through their setters, so the date and chart-type combos are hidden and the
            // title box is unchecked, and the unchecking redraws through its handler.
            ShowDateControl = false;
            BlnShowCanSelectedChartType = false;
            _blnAtuoRight = false;
            ShowTitle = false;
            _showSideTitle = false; ;
            ShowSideTitle = false;
            _isResponseFilter = false;
            _isResponseNative = false;
            _isResponseNative = false;
            IsGroup = false;
            _isReplace = false; 
            _mergeCaption = false;
            _angle = 0;
            _formatString = null;
            _sortX = 0;
            _propertyGroupList.Clear();

            propertyGroups.Clear();

            seriestype.Clear();
            _otherFieldName = null;
            CurrentProperties = null;
            _dataSourceAdaptor = null;
            _chartStyle = null;
            _filterModes = null;
            seriesCache.Clear();
            list.Clear();
            SquenceNumber = 0;
            CheckedListBox_MultyNorm.Items.Clear();
            ChartControl1.DataTable = null;
            ChartControl1.SeriesInfos = null;
        }

		/// <summary>
		/// Holder for one indicator group: its key Name, BandName, display Caption and member
		/// indicators. PropertyNames starts as an empty list.
		/// </summary>
		public class PropertyGroup
		{
			private string _bandName;
			private string _caption;
			private string _name;
			private List<PropertiyName> _propertyNames = new List<PropertiyName>();
			public string Name { get { return _name; } set { _name = value; } }
			public string BandName { get { return _bandName; } set { _bandName = value; } }
			public string Caption { get { return _caption; } set { _caption = value; } }
			public List<PropertiyName> PropertyNames { get { return _propertyNames; } set { _propertyNames = value; } }
		}

	    /// <summary>
	    /// A NormItem with an extra Tag of any type; the constructor passes name and caption
	    /// straight to the base class.
	    /// </summary>
	    public class NormItemExtend : NormItem
	    {
	        private object _tag;
	        public NormItemExtend(string name, string caption)
	            : base(name, caption)
	        {
	        }

	        public object Tag
	        {
	            get { return _tag; }
	            set { _tag = value; }
	        }
	    }
    }
}
