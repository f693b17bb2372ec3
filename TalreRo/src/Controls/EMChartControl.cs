/*
 * Shows query results as a chart, with a combo box for picking an indicator group and an optional
 * side checklist that decides which series are visible. Setting DataSourceAdaptor builds property
 * groups from its PropertiesToShow, fills the combo and checklist, and picking a combo entry
 * builds one SeriesInfo per property into seriesCache. Tables come in through RecFilterTable,
 * RecRowToColFilterTable, RecTabPageFilter and the query callback QueryHandler, which calls
 * ReBindDataSource. Each replaces ChartControl1.DataTable, then draws at once or waits for OnLoad,
 * using the DataState handshake. Link filters from other panels arrive through ReceiveFilter and
 * ReceiveNative and start QueryData, whose answer is bound on return. DestroyAll sets State under
 * LockState, so results that arrive late are thrown away.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using WellaNia.XtraBars;
using WellaNia.XtraEditors;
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
using LanraVel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using ItemCheckEventArgs = DevExpress.XtraEditors.Controls.ItemCheckEventArgs;
using ItemCheckEventHandler = DevExpress.XtraEditors.Controls.ItemCheckEventHandler;



namespace TalreRo.Controls {
    /// <summary>
    /// Summary description for EMChart.
    /// </summary>
    [SpecialAttribute.EMChart]
    public sealed class EMChartControl : EMUserControl, IRecFilterTable, IPosition, IRecTabPageTable, IRecFilter, IRecNative, IRecStaticticsParams, IFirstReQuest, ISpecailRequestId, IMainForm, ICustomDispose, IClearData, IRecRowToCol {

        #region 成员变量

        private System.ComponentModel.IContainer components;

        private EMPanelControl emPanelControl1;

        private EMLabelControl emLabelControl1;

        public ComboBoxEdit comb_Norm;

        private SplitContainerControl splitContainerControl1;

        public EmGraph.EMChart.EMChart ChartControl1;

        public CheckedListBoxControl CheckedListBox_MultyNorm;

        /// <summary>
        /// While true, the list-based DrawChart may reverse the rows when the adaptor's SortX is 2.
        /// CombNormSelectedIndexChanged turns it off for the length of one redraw.
        /// </summary>
        private bool _sortFlag = true;

        /// <summary>
        /// Starts true and is set to false once QueryData has sent a request. It is exposed through
        /// BlnFirst.
        /// </summary>
        private bool _blnFirst = true;

        private bool _isFirst = true;

        /// <summary>
        /// Guards the check-then-set of DataState in RecRowToColFilterTable and ReBindDataSource,
        /// which can run on a query callback thread.
        /// </summary>
        public object lockObj = new object();

        private IForm _mainForm;

        /// <summary>
        /// Taken from the main form when MainForm is set. Through it the control reaches the shared
        /// id counter, the current page info and the lock that serialises chart redraws.
        /// </summary>
        private CommonContant CommonContant;

        private bool _blnDest = true;

        private bool _showSimpleCombox = true;

        private bool _blnAtuoHide = true;

        private bool _showSideBar;

        /// <summary>
        /// Starts at 0, which means the control is neither loaded nor holding data. OnLoad and the
        /// data entry points move it to 1 or 2.
        /// </summary>
        public int DataState;

        private int _legendPosition;

        private bool _blnMultyCheck;

        private bool _blnRowToColumn;

        /// <summary>
        /// When non-zero, the list-based DrawChart replaces the bound table with the result of
        /// CopyToNewTable, passing this count, BlnSum, OtherCaption and BlnDest.
        /// </summary>
        private int _dataCount = 0;

        private DatePart _datePart = DatePart.DEFAULT;

        private bool _showDateControl = false;

        private bool _showCanSelectedChartType = false;

        private bool _showTitle = true;

        private bool _showSideTitle;

        /// <summary>
        /// Lookup of property groups keyed by band name in band mode, or by property name
        /// otherwise. It is rebuilt from scratch on each InitByDataSourceAdaptor call.
        /// </summary>
        private SortedList<string, PropertyGroup> _propertyGroupList = new SortedList<string, PropertyGroup>();

        private bool _isResponseFilter;

        private bool _isResponseNative;

        private bool _isGroup;

        private bool _isReplace;

        private bool _mergeCaption;

        private int _angle;

        private string _formatString;

        /// <summary>
        /// The same groups as _propertyGroupList, but in the order they were first met.
        /// GetNormItemCollectionForDataSourceAdaptor turns this order into the combo's item order.
        /// </summary>
        private List<PropertyGroup> propertyGroups = new List<PropertyGroup>();

        /// <summary>
        /// The properties whose series the list-based DrawChart builds.
        /// CheckedListBox_MultyNormInit fills it from the selected group, and the row-to-column
        /// DrawChart clears it.
        /// </summary>
        private List<PropertiyName> currentProperties = new List<PropertiyName>(); 

        private int sortX;

        /// <summary>
        /// When non-empty, this overrides the adaptor's Style when the chart type is chosen in both
        /// DrawChart paths.
        /// </summary>
        public string CurrentSeriesViewType;

        /// <summary>
        /// Holds the adaptor's original PropertiesToShow list, captured on the first
        /// RefreshChart(GridColumn[]) call and used as the template for the cloned indicators.
        /// </summary>
        private List<PropertiyName> _spePropertiyNames;

        private DataSourceAdaptor _dataSourceAdaptor;

        private ChartDisplayAdaptor _chartStyle;

        private DataTable _dataSource;

        /// <summary>
        /// The filters last accepted by ReceiveFilter, after cloning and rewriting. ReceiveNative
        /// clones them again for each query it builds.
        /// </summary>
        private List<FilterMode> _filterModes;

        private int _uniqueId;

        private int _intGroupRow;

        private string _strExpressionOfCaption;

        private bool _blnGrouByRowToColumn;

        private string _otherCaption;

        private bool _blnSum;

        private int _gridSpacing;

        private bool _blnAtuoRange;

        private bool _blnDynamic;

        private ReportDataType _reportDataType;

        /// <summary>
        /// Backing field of FilterModes. It is a second clone of _filterModes, so rewriting it in
        /// ReceiveNative leaves _filterModes unchanged.
        /// </summary>
        private List<FilterMode> _filterModes1;

        private int _squenceNumber;

        /// <summary>
        /// Numbers that switch entry points on. 1 enables RecFilterTable and
        /// RecRowToColFilterTable, 4 enables ReceiveFilter and ReceiveNative, and 5 enables the
        /// two-argument RecTabPageFilter.
        /// </summary>
        private List<int> _recSourceType;

        #endregion


        #region 构造函数

        public EMChartControl() {
            InitializeComponent();
            // The handlers are attached here, after InitializeComponent has created the combo and
            // the checklist. Before that call both fields are still null.
            comb_Norm.SelectedIndexChanged += new EventHandler(CombNormSelectedIndexChanged);
            CheckedListBox_MultyNorm.ItemCheck += new ItemCheckEventHandler(CheckedListBox_MultyNorm_ItemCheck);
            ChartControl1.IsHorizontalBarVisible = false;
            ChartControl1.IsMulHistogramVisible = false;
            ChartControl1.IsZeroLine = false;
        }

        /// <summary>
        /// Lays out a 25 px top panel holding the label and the indicator combo, and below it a
        /// split container with the chart in Panel1 and the hidden checklist in Panel2. The fixed
        /// splitter position set here is replaced by EMChartControlResize when the side bar is
        /// shown.
        /// </summary>
        private void InitializeComponent() {
            this.emPanelControl1 = new EMPanelControl();
            this.emLabelControl1 = new EMLabelControl();
            this.comb_Norm = new ComboBoxEdit();
            this.splitContainerControl1 = new SplitContainerControl();
            this.ChartControl1 = new EmGraph.EMChart.EMChart();
            this.CheckedListBox_MultyNorm = new CheckedListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl1)).BeginInit();
            this.emPanelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comb_Norm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CheckedListBox_MultyNorm)).BeginInit();
            this.SuspendLayout();
            // 
            // emPanelControl1
            // 
            this.emPanelControl1.Appearance.BackColor = Color.Transparent;
            this.emPanelControl1.Appearance.Options.UseBackColor = true;
            this.emPanelControl1.BorderStyle = BorderStyles.NoBorder;
            this.emPanelControl1.Controls.Add(this.emLabelControl1);
            this.emPanelControl1.Controls.Add(this.comb_Norm);
            this.emPanelControl1.Dock = DockStyle.Top;
            this.emPanelControl1.Location = new Point(0, 0);
            this.emPanelControl1.Size = new Size(721, 25);
            // 
            // emLabelControl1
            // 
            this.emLabelControl1.Location = new Point(6, 5);
            this.emLabelControl1.Size = new Size(48, 13);
            this.emLabelControl1.Text = "选择指标";
            // 
            // comb_Norm
            // 
            this.comb_Norm.Location = new Point(65, 3);
            this.comb_Norm.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.comb_Norm.Properties.DropDownRows = 10;
            this.comb_Norm.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            this.comb_Norm.Size = new Size(171, 20);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.CollapsePanel = SplitCollapsePanel.Panel2;
            this.splitContainerControl1.Dock = DockStyle.Fill;
            this.splitContainerControl1.Location = new Point(0, 25);
            this.splitContainerControl1.Panel1.Controls.Add(this.ChartControl1);
            this.splitContainerControl1.Panel2.Controls.Add(this.CheckedListBox_MultyNorm);
            this.splitContainerControl1.Size = new Size(721, 606);
            this.splitContainerControl1.SplitterPosition = 973;
            // 
            // ChartControl1
            // 
            this.ChartControl1.AutoScroll = true;
            this.ChartControl1.Dock = DockStyle.Fill;
            this.ChartControl1.Location = new Point(0, 0);
            this.ChartControl1.Name = "EMChart_Chart";
            this.ChartControl1.Size = new Size(620, 606);
            this.ChartControl1.IsShowXAxisTile = false;
            this.ChartControl1.IsShowYAxisTile = false;
            this.ChartControl1.IsEnableHZoom = false;
            this.ChartControl1.IsEnableWheelZoom = false;
            this.ChartControl1.IsEnableVZoom = false;
            this.ChartControl1.IsEnableZoom = false;
            this.ChartControl1.IsShowToolbar = true;
            this.ChartControl1.LegendPosition = LegendPos.RightTop;
            this.ChartControl1.IsSetNullValueToZero = false;
            this.ChartControl1.AllowCustomizeAxisAndTitle = false;
            // 
            // CheckedListBox_MultyNorm
            // 
            this.CheckedListBox_MultyNorm.CheckOnClick = true;
            this.CheckedListBox_MultyNorm.Dock = DockStyle.Fill;
            this.CheckedListBox_MultyNorm.HorizontalScrollbar = true;
            this.CheckedListBox_MultyNorm.Location = new Point(0, 0);
            this.CheckedListBox_MultyNorm.SelectionMode = SelectionMode.None;
            this.CheckedListBox_MultyNorm.Size = new Size(96, 606);
            this.CheckedListBox_MultyNorm.Visible = false;
            // 
            // EMChartControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.emPanelControl1);
            this.Name = "EMChartControl";
            this.Size = new Size(721, 631);
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl1)).EndInit();
            this.emPanelControl1.ResumeLayout(false);
            this.emPanelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comb_Norm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CheckedListBox_MultyNorm)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region 重写基类函数

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            if (CheckedListBox_MultyNorm != null)
            {
                // The checklist is shown only when ShowSideBar is set. It still holds items while
                // hidden, and those items decide which series are drawn.
                CheckedListBox_MultyNorm.Visible = ShowSideBar;
            }
            Dock = DockStyle.Fill;
            splitContainerControl1.PanelVisibility = ShowSideBar ? SplitPanelVisibility.Both : SplitPanelVisibility.Panel1;
            // Called with null arguments, it applies the checklist's current state to the chart.
            // If no table is bound yet, it returns at once.
            CheckedListBox_MultyNorm_ItemCheck(null, null);
            // The control is sized to its grandparent, then Dock is switched off and back on to
            // force the fill layout to be applied again.
            Size = Parent.Parent.Size;
            Dock = DockStyle.None;
            Dock = DockStyle.Fill;
            // The handler is attached only after the size and dock have been settled, and is then
            // run once by hand so the splitter matches the final width.
            Resize += EMChartControlResize;
            EMChartControlResize(null, null);

            // DataState is a small handshake between data arrival and loading: 1 means the control
            // has loaded and new data can be drawn at once, 2 means data arrived before load and
            // is waiting. Data that came in early is drawn here; otherwise the control marks
            // itself ready so the next arrival draws straight away.
            if (DataState == 2) {
                RefreshChart();
            } else {
                DataState = 1;
            }
        }

        public void EMChartControlResize(object sender, EventArgs e) {
            // A zero height skips the update, leaving the splitter where it was.
            if (Height == 0) {
                return;
            }
            // For example, a width of 721 puts the splitter at 541, leaving 180 px for Panel2.
            if (_showSideBar) {
                // Keeps the side checklist 180 px wide by placing the splitter 180 px from the
                // right edge.
                splitContainerControl1.SplitterPosition = (Width - 180);
            }
        }

        #endregion

        #region 公共函数

        /// <summary>
        /// Set to true only by DestroyAll. QueryHandler reads it under LockState to decide whether
        /// to drop a result.
        /// </summary>
        public bool State { get; set; }

        /// <summary>
        /// Setting a non-null form copies its CommonContant, adds this control to the form's
        /// OwerControls and assigns a new UniqueID. Setting null only clears the field, and the
        /// earlier registration stays in place.
        /// </summary>
        public IForm MainForm {
            get { return _mainForm; }
            set {
                _mainForm = value;
                if (value != null) {
                    CommonContant = value.CommonContant;
                    _mainForm.OwerControls.Add(this);
                    // Each control takes the next sequential id from the shared counter when it is
                    // attached to a form.
                    UniqueID = CommonContant.ObjDataIndex++;
                }
            }
        }

        public int SerialID { get; set; }

        public bool BlnFirst {
            get { return _blnFirst; }
            set { _blnFirst = value; }
        }

        public int UniqueID {
            get { return _uniqueId; }
            set { _uniqueId = value; }
        }

        /// <summary>
        /// Filters stored by ReceiveFilter. ReceiveNative rewrites their BindParam and appends them
        /// to every query it builds.
        /// </summary>
        public List<FilterMode> FilterModes {
            get { return _filterModes1; }
            set { _filterModes1 = value; }
        }

        public ReportDataType ReportDataType {
            get { return _reportDataType; }
            set { _reportDataType = value; }
        }

        public bool BlnDynamic {
            get { return _blnDynamic; }
            set { _blnDynamic = value; }
        }

        /// <summary>
        /// Read by OnLoad, the resize handler and CheckedListBox_MultyNormInit. Changing it after
        /// load does not change the split panel's visibility until OnLoad runs again.
        /// </summary>
        public bool ShowSideBar {
            get { return _showSideBar; }
            set { _showSideBar = value; }
        }

        public int LegendPosition {
            get { return _legendPosition; }
            set { _legendPosition = value; }
        }

        /// <summary>
        /// When true, RefreshCheckedItems keeps at most the newly checked item checked and shows
        /// only that series. CheckedListBox_MultyNormInit then leaves the list untouched.
        /// </summary>
        public bool BlnMultyCheck {
            get { return _blnMultyCheck; }
            set { _blnMultyCheck = value; }
        }

        /// <summary>
        /// When false, the list-based DrawChart creates every series hidden. The checklist handler
        /// then makes the checked ones visible.
        /// </summary>
        public bool BlnAtuoRange {
            get { return _blnAtuoRange; }
            set { _blnAtuoRange = value; }
        }

        public int GridSpacing {
            get { return _gridSpacing; }
            set { _gridSpacing = value; }
        }

        /// <summary>
        /// Chooses the RefreshChart path: when true, the row-to-column DrawChart(DataTable) runs;
        /// when false, the property-list DrawChart runs. It also makes CheckedListBox_MultyNormInit
        /// skip the combo-driven fill.
        /// </summary>
        public bool BlnRowToColumn {
            get { return _blnRowToColumn; }
            set { _blnRowToColumn = value; }
        }

        public int DataCount {
            get { return _dataCount; }
            set { _dataCount = value; }
        }

        public bool BlnDest {
            get { return _blnDest; }
            set { _blnDest = value; }
        }

        public bool BlnSum {
            get { return _blnSum; }
            set { _blnSum = value; }
        }

        public string OtherCaption {
            get { return _otherCaption; }
            set { _otherCaption = value; }
        }

        /// <summary>
        /// Turns on the grouping branch of DrawChart(DataTable). Without it, that method produces
        /// no series at all.
        /// </summary>
        public bool BlnGrouByRowToColumn {
            get { return _blnGrouByRowToColumn; }
            set { _blnGrouByRowToColumn = value; }
        }

        /// <summary>
        /// Caption template for the row-to-column series. Any column name inside it is replaced
        /// with the group's value, and the word "Caption" is replaced with the measure's caption.
        /// </summary>
        public string StrExpressionOfCaption {
            get { return _strExpressionOfCaption; }
            set { _strExpressionOfCaption = value; }
        }

        public int IntGroupRow {
            get { return _intGroupRow; }
            set { _intGroupRow = value; }
        }

        /// <summary>
        /// Shows the top panel with the combo. When the side bar is off, it also chooses between
        /// listing one checked property and listing every property.
        /// </summary>
        public bool ShowSimpleCombox {
            get { return _showSimpleCombox; }
            set { _showSimpleCombox = value; }
        }

        public bool BlnAtuoHide {
            get { return _blnAtuoHide; }
            set { _blnAtuoHide = value; }
        }

        /// <summary>
        /// Any value other than DEFAULT gives the row-to-column series a DateTime axis data type.
        /// </summary>
        public DatePart DatePart {
            get { return _datePart; }
            set { _datePart = value; }
        }

        public bool ShowDateControl {
            get { return _showDateControl; }
            set { _showDateControl = value; }
        }

        public bool BlnShowCanSelectedChartType {
            get { return _showCanSelectedChartType; }
            set { _showCanSelectedChartType = value; }
        }

        public bool BlnAtuoRight {
            get { return _blnAtuoRight; }
            set { _blnAtuoRight = value; }
        }

        public bool ShowTitle {
            get { return _showTitle; }
            set { _showTitle = value; }
        }

        public bool ShowSideTitle {
            get { return _showSideTitle; }
            set { _showSideTitle = value; }
        }


        /// <summary>
        /// ReceiveFilter ignores everything unless this is true, even when source type 4 is
        /// enabled.
        /// </summary>
        public bool IsResponseFilter {
            get { return _isResponseFilter; }
            set { _isResponseFilter = value; }
        }

        /// <summary>
        /// Gates ReceiveNative. It also makes ReceiveFilter store filters without querying, so the
        /// query waits for a row from ReceiveNative.
        /// </summary>
        public bool IsResponseNative {
            get { return _isResponseNative; }
            set { _isResponseNative = value; }
        }

        /// <summary>
        /// Passed straight to DataHelper.QueryData as its grouping flag.
        /// </summary>
        public bool IsGroup {
            get { return _isGroup; }
            set { _isGroup = value; }
        }

        public bool IsReplace {
            get { return _isReplace; }
            set { _isReplace = value; }
        }

        /// <summary>
        /// When true, band names are put in front of captions as "Band--Caption" in group captions,
        /// checklist items and legends, unless the caption already contains the band name.
        /// </summary>
        public bool MergeCaption {
            get { return _mergeCaption; }
            set { _mergeCaption = value; }
        }

        public int Angle {
            get { return _angle; }
            set { _angle = value; }
        }

        /// <summary>
        /// Format used to turn DateTime filter values into strings in ReceiveFilter. An empty value
        /// leaves them as DateTime.
        /// </summary>
        public string FormatString {
            get { return _formatString; }
            set { _formatString = value; }
        }

        /// <summary>
        /// Copied from the adaptor in InitByDataSourceAdaptor. DrawChart reads the adaptor's own
        /// SortX rather than this copy.
        /// </summary>
        public int SortX {
            get { return sortX; }
            set { sortX = value; }
        }

        public SortedList<string, PropertyGroup> PropertyGroupList {
            get { return _propertyGroupList; }
            set { _propertyGroupList = value; }
        }

        /// <summary>
        /// Rebuilds the property groups from the adaptor, then fills the combo and the checklist
        /// from them. Any exception is logged and not rethrown, so a failure can leave the groups
        /// half built.
        /// </summary>
        public void InitByDataSourceAdaptor() {
            try {
                if (_dataSourceAdaptor == null) {
                    return;
                }
                sortX = _dataSourceAdaptor.SortX;
                _propertyGroupList.Clear();
                if (_dataSourceAdaptor.PropertiesToShow != null
                    && _dataSourceAdaptor.PropertiesToShow.Count > 0) {
                    for (int index = 0; index < _dataSourceAdaptor.PropertiesToShow.Count; index++) {
                        PropertiyName prop = _dataSourceAdaptor.PropertiesToShow[index];
                        // In band mode, properties that share a BandName are gathered into one
                        // group keyed by that band. Otherwise each named property becomes its own
                        // group, but only if the current chart table has that column or no table
                        // is bound yet.
                        if (_dataSourceAdaptor.IsBand && prop.BandName != null && prop.BandName.Length > 0) {
                            if (!_propertyGroupList.ContainsKey(prop.BandName)) {
                                _propertyGroupList[prop.BandName] = new PropertyGroup();
                                _propertyGroupList[prop.BandName].BandName = prop.BandName;
                                _propertyGroupList[prop.BandName].Caption = prop.BandName;
                                _propertyGroupList[prop.BandName].Name = prop.Name;
                                // propertyGroups keeps the order in which groups were first seen,
                                // for the combo box; _propertyGroupList is sorted by key and is
                                // used for lookup. propertyGroups is not cleared here, so calling
                                // this again without clearing it first adds the same groups twice.
                                this.propertyGroups.Add(_propertyGroupList[prop.BandName]);
                            }
                            _propertyGroupList[prop.BandName].PropertyNames.Add(prop);
                        } else if (!string.IsNullOrEmpty(prop.Name)) {
                            // For example, with a bound table that has columns DATE and VAL, a
                            // property named VAL becomes a group and one named QTY is skipped.
                            // With no table bound, every named property becomes a group.
                            if (ChartControl1.DataTable == null || ChartControl1.DataTable.Columns.Contains(prop.Name)) {
                                _propertyGroupList[prop.Name] = new PropertyGroup();
                                _propertyGroupList[prop.Name].Name = prop.Name;
                                _propertyGroupList[prop.Name].BandName = prop.Name;
                                // MergeCaption examples: BandName "North" and Caption "Sales" give
                                // "North--Sales". Caption "North Sales" already contains the band,
                                // so it is kept as it is. An empty band keeps the plain caption.
                                if (this.MergeCaption) {
                                    if (string.IsNullOrEmpty(prop.BandName)) {
                                        _propertyGroupList[prop.Name].Caption = prop.Caption;
                                    } else if (prop.Caption.Contains(prop.BandName)) {
                                        _propertyGroupList[prop.Name].Caption = prop.Caption;
                                    } else {
                                        _propertyGroupList[prop.Name].Caption = prop.BandName + "--" + prop.Caption;
                                    }
                                } else {
                                    _propertyGroupList[prop.Name].Caption = prop.Caption;
                                }
                                _propertyGroupList[prop.Name].PropertyNames.Add(prop);
                                this.propertyGroups.Add(_propertyGroupList[prop.Name]);
                            }
                        }
                    }
                }
                //初始化Combox ItemS
                ComboNormInit(this, _dataSourceAdaptor);
                CheckedListBox_MultyNormInit(this, _dataSourceAdaptor);
            } catch (Exception e) {
                CommonService.Log(e);
            }
        }

        /// <summary>
        /// Fills the side checklist and currentProperties from the group selected in the combo.
        /// Band mode lists every property of that group. Otherwise it lists the first property of
        /// each group in PropertiesToShow order, or, with the simple combo shown and no side bar,
        /// stops at the selected one.
        /// </summary>
        private void CheckedListBox_MultyNormInit(EMChartControl emChartControl, DataSourceAdaptor dsa) {
            // In multi-check mode the side list is left as it is; it is rebuilt by the
            // row-to-column drawing path instead.
            if (this.BlnMultyCheck) {
                return;
            }
            CheckedListBox_MultyNorm.BeginUpdate();
            CheckedListBox_MultyNorm.Items.Clear();
            this.currentProperties.Clear();

            // With no selection, or in row-to-column mode, the list and currentProperties are left
            // empty after being cleared above.
            if (emChartControl.comb_Norm.SelectedItem != null 
                && !this.BlnRowToColumn) {
                //通过Combox初始化请款
                NormItemExtend normItemExtend = emChartControl.comb_Norm.SelectedItem as NormItemExtend;
                if (normItemExtend != null && normItemExtend.Tag != null) {
                    PropertyGroup propertyGroup = normItemExtend.Tag as PropertyGroup;
                    if (_dataSourceAdaptor.IsBand) {
                        if (propertyGroup != null && propertyGroup.PropertyNames != null && propertyGroup.PropertyNames.Count > 0) {
                            // In band mode every property of the selected group is drawn. The
                            // default check state only decides which series start visible.
                            this.currentProperties.AddRange(propertyGroup.PropertyNames);
                            for (int i = 0; i < propertyGroup.PropertyNames.Count; i++) {
                                string caption = null;
                                // This branch is already inside IsBand, so the merge condition is
                                // never true here and the plain caption is always used.
                                if (this.MergeCaption && !_dataSourceAdaptor.IsBand  ) {
                                    caption = String.IsNullOrEmpty(propertyGroup.PropertyNames[i].BandName) ? null : propertyGroup.PropertyNames[i].BandName + "--" + propertyGroup.PropertyNames[i].Caption;
                                } else {
                                    caption = propertyGroup.PropertyNames[i].Caption;
                                }
                                CheckedListBoxItem item = new CheckedListBoxItem(propertyGroup.PropertyNames[i], caption);
                                this.CheckedListBox_MultyNorm.Items.Add(item);
                                item.CheckState = (propertyGroup.PropertyNames[i].IsDefaultChecked ? CheckState.Checked : CheckState.Unchecked);
                            }
                        }
                    } else {
                        // With the side bar shown, each property that has a group adds its group's
                        // first property. Check states come from IsDefaultChecked, so several
                        // series can start visible at once.
                        if (this.ShowSideBar) {
                            List<PropertiyName> propertiesToShow = _dataSourceAdaptor.PropertiesToShow;
                            for (int i = 0; i < propertiesToShow.Count; i++) {
                                PropertyGroup propertyGroup1 = null;
                                if (this._propertyGroupList.ContainsKey(propertiesToShow[i].Name)) {
                                    propertyGroup1 = _propertyGroupList[_dataSourceAdaptor.PropertiesToShow[i].Name];
                                    if (propertyGroup1.PropertyNames != null) {
                                        if (propertyGroup1.PropertyNames.Count > 0) {
                                            CheckedListBoxItem item = null;
                                            String caption = null;
                                            if (MergeCaption) {
                                                caption = string.IsNullOrEmpty(propertyGroup1.PropertyNames[0].BandName) ? null : propertyGroup1.PropertyNames[0].BandName + "--" + propertyGroup1.PropertyNames[0].Caption;
                                            } else {
                                                caption = propertyGroup1.PropertyNames[0].Caption;
                                            }
                                            item = new CheckedListBoxItem(propertyGroup1.PropertyNames[0], caption);
                                            CheckedListBox_MultyNorm.Items.Add(item);
                                            item.CheckState = (propertyGroup1.PropertyNames[0].IsDefaultChecked ? CheckState.Checked : CheckState.Unchecked);
                                            this.currentProperties.Add(propertyGroup1.PropertyNames[0]);
                                        }
                                    }
                                }

                            }
                        } else {
                            // Neither the side bar nor the combo is shown, so every group is
                            // listed and drawn. The list stays hidden, but its check states still
                            // pick the visible series.
                            if (!ShowSideBar && !ShowSimpleCombox) {
                                List<PropertiyName> propertiesToShow = _dataSourceAdaptor.PropertiesToShow;
                                for (int i = 0; i < propertiesToShow.Count; i++) {
                                    PropertyGroup propertyGroup1 = null;
                                    if (this._propertyGroupList.ContainsKey(propertiesToShow[i].Name)) {
                                        propertyGroup1 = _propertyGroupList[_dataSourceAdaptor.PropertiesToShow[i].Name];
                                        if (propertyGroup1.PropertyNames != null) {
                                            if (propertyGroup1.PropertyNames.Count > 0) {
                                                CheckedListBoxItem item = null;
                                                String caption = null;
                                                if (MergeCaption)
                                                {
                                                    caption = string.IsNullOrEmpty(propertyGroup1.PropertyNames[0].BandName) ? null : propertyGroup1.PropertyNames[0].BandName + "--" + propertyGroup1.PropertyNames[0].Caption;
                                                }
                                                else
                                                {
                                                    caption = propertyGroup1.PropertyNames[0].Caption;
                                                }
                                                item = new CheckedListBoxItem(propertyGroup1.PropertyNames[0], caption);
                                                CheckedListBox_MultyNorm.Items.Add(item);
                                                item.CheckState = (propertyGroup1.PropertyNames[0].IsDefaultChecked ? CheckState.Checked : CheckState.Unchecked);
                                                this.currentProperties.Add(propertyGroup1.PropertyNames[0]);
                                            }
                                        }
                                    }
                                }
                            } else {
                                // With the simple combo shown, items are added only up to and
                                // including the property that matches the selected group, which is
                                // checked, and the loop stops there.
                                List<PropertiyName> propertiesToShow = _dataSourceAdaptor.PropertiesToShow;
                                for (int i = 0; i < propertiesToShow.Count; i++) {
                                    PropertyGroup propertyGroup1 = null;
                                    if (this._propertyGroupList.ContainsKey(propertiesToShow[i].Name)) {
                                        propertyGroup1 = _propertyGroupList[_dataSourceAdaptor.PropertiesToShow[i].Name];
                                        if (propertyGroup1.PropertyNames != null) {
                                            if (propertyGroup1.PropertyNames.Count > 0) {
                                                CheckedListBoxItem item = null;
                                                String caption = null;
                                                if (MergeCaption) {
                                                    caption = propertyGroup1.PropertyNames[0].BandName + "--" + propertyGroup1.PropertyNames[0].Caption;
                                                } else {
                                                    caption = propertyGroup1.PropertyNames[0].Caption;
                                                }
                                                item = new CheckedListBoxItem(propertyGroup1.PropertyNames[0], caption);
                                                CheckedListBox_MultyNorm.Items.Add(item);
                                                // propertyGroup comes from the combo selection and
                                                // can be null if the Tag is not a PropertyGroup;
                                                // this comparison would then throw.
                                                if (propertyGroup1.Name == propertyGroup.Name) {
                                                    item.CheckState = CheckState.Checked;
                                                    this.currentProperties.Add(propertyGroup1.PropertyNames[0]);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            // Matching EndUpdate for the BeginUpdate above. All item changes are shown in one
            // repaint.
            CheckedListBox_MultyNorm.EndUpdate();
        }

        /// <summary>
        /// 数据源 建议不要用Set方法
        /// </summary>
        public DataSourceAdaptor DataSourceAdaptor {
            // Returns the adaptor as last set. Setting null only stores null and returns, leaving
            // the existing groups, combo items and checklist as they were.
            get {
                return _dataSourceAdaptor;
            }
            set {
                _dataSourceAdaptor = value;
                if (value == null) {
                    return;
                }
                // Groups and the combo are rebuilt before the fields are registered. Without a
                // MainForm, registration is skipped but the control still works on its own.
                InitByDataSourceAdaptor();
                if (MainForm == null) {
                    return;
                }

                // Every indicator, the X axis field and the filter fields are registered with the
                // main form, without duplicates, so that local queries from other panels can bind
                // to them.
                foreach (PropertiyName prop in _dataSourceAdaptor.PropertiesToShow) {
                    if (!MainForm.NativeFields.Contains(prop.Name)) {
                        MainForm.NativeFields.Add(prop.Name);
                    }
                }
                if (!MainForm.NativeFields.Contains(_dataSourceAdaptor.XAxis.name)) {
                    MainForm.NativeFields.Add(_dataSourceAdaptor.XAxis.name);
                }
                foreach (string filedname in _dataSourceAdaptor.FilterLists) {
                    if (!MainForm.NativeFields.Contains(filedname)) {
                        MainForm.NativeFields.Add(filedname);
                    }
                }
            }
        }

        public ChartDisplayAdaptor ChartStyle {
            get { return _chartStyle; }
            set { _chartStyle = value; }
        }

        public List<int> RecSourceType {
            get { return _recSourceType; }
            set { _recSourceType = value; }
        }

        //选择框设定
        private void ComboNormInit(EMChartControl emChartControl, DataSourceAdaptor dsa) {
            //取得数据源
            NormItemCollection normItemCollection = GetNormItemCollectionForDataSourceAdaptor(dsa);
            // Builds the combo entries from propertyGroups, which must already be filled by
            // InitByDataSourceAdaptor.
            ComboBoxItemCollection comboItems = emChartControl.comb_Norm.Properties.Items;
            // When there is nothing to show, the method returns before clearing, so the combo
            // keeps its previous items and selection.
            if (normItemCollection == null || normItemCollection.NormItems.Count == 0) {
                return;
            }
            comboItems.BeginUpdate();
            try {
                comboItems.Clear();
                int width = 200;
                // The combo is widened to fit its longest caption plus 40 px of padding, never
                // narrower than 200 px. For example, a caption measuring 250 px gives a width of
                // 290.
                Graphics graphics = comb_Norm.CreateGraphics();
                StringFormat format = new StringFormat();
                foreach (NormItem normItem in normItemCollection.NormItems) {
                    // Each caption is measured with no width limit, so a long caption is measured
                    // on a single line.
                    SizeF size = graphics.MeasureString(normItem.Caption, comb_Norm.Font, Int32.MaxValue, format);
                    if (size.Width > width - 40) {
                        width = (int)size.Width + 40;
                    }
                    comboItems.Add(normItem);
                }
                comb_Norm.Width = width;
                // Setting the index to 0 raises SelectedIndexChanged, which rebuilds the side list
                // and draws, if a table is already bound.
                comb_Norm.SelectedIndex = 0;
                graphics.Dispose();
                format.Dispose();
                // The top panel follows ShowSimpleCombox each time the combo is filled. A control
                // without the simple combo still uses the combo's selection internally.
                if (ShowSimpleCombox) {
                    emPanelControl1.Visible = true;
                } else {
                    emPanelControl1.Visible = false;
                }
                // The legend flag from the adaptor is applied here. The list-based DrawChart later
                // sets IsShowLegend to true regardless.
                this.ChartControl1.IsShowLegend = this._dataSourceAdaptor.ShowLegend;
            } catch (Exception e) {
                CommonService.Log(e);
            } finally {
                comboItems.EndUpdate();
            }
        }

        /// <summary>
        /// Wraps each group in propertyGroups as a NormItemExtend carrying the group in Tag, in
        /// first-seen order. The combo handler and DrawChart cast Tag back to PropertyGroup.
        /// </summary>
        private NormItemCollection GetNormItemCollectionForDataSourceAdaptor(DataSourceAdaptor dsa)
        {

            NormItemCollection normItemCollection = new NormItemCollection();
            // Returns null when there is nothing to show; ComboNormInit treats null and an empty
            // collection the same way and leaves the combo unchanged.
            if (dsa == null || dsa.PropertiesToShow.Count == 0)
            {
                return null;
            }
            List<NormItemExtend> localNormList = new List<NormItemExtend>();
            for (int i = 0; i < propertyGroups.Count; i++)
            {
                PropertyGroup propertyGroup = propertyGroups[i];
                NormItemExtend normItemExtend = new NormItemExtend(propertyGroup.BandName, propertyGroup.Caption);
                normItemExtend.Tag = propertyGroup;
                localNormList.Add(normItemExtend);
            }

            normItemCollection.NormItems.Clear();
            normItemCollection.NormItems.AddRange(localNormList.ToArray());
            return normItemCollection;
        }

        #endregion

        #region 图形处理
        /// <summary>
        /// 点击比较对象选中事件
        /// </summary>
        private void CombNormSelectedIndexChanged(object sender, EventArgs e) {
            // The checklist and currentProperties are rebuilt first, because the DrawChart call
            // below builds its series from currentProperties.
            CheckedListBox_MultyNormInit(this, _dataSourceAdaptor);
            if (ChartControl1.DataTable != null) {
                // Rows were already reversed when the data arrived; switching the indicator only
                // redraws, so the reversal in DrawChart is suppressed for this pass.
                _sortFlag = false;
                DrawChart(currentProperties);
                _sortFlag = true;
            }

            if (ChartControl1.DataTable == null) {
                return;
            }
            // The second step applies the checklist states to the fresh series, which makes the
            // checked ones visible and renders the chart.
            CheckedListBox_MultyNorm_ItemCheck(null, null);
        }

        /// <summary>
        /// 接收选中事件
        /// </summary>
        public void RecFilterTable(object objTable) {
            // Source type 1 must be enabled. In dynamic mode this table is handled by
            // RecRowToColFilterTable instead.
            if (RecSourceType == null || !RecSourceType.Contains(1)) {
                return;
            }

            //动态行转列
            if (BlnDynamic) {
                return;
            }

            DataTable filterTable = objTable as DataTable;
            if (filterTable == null) {
                return;
            }
            // The incoming table is copied through its DefaultView, so the chart works on a
            // snapshot that honours the sender's row filter and sort. The chart's previous table
            // is disposed before the copy is set.
            filterTable = filterTable.DefaultView.ToTable();
            if (ChartControl1.DataTable != null) {
                ChartControl1.DataTable.Clear();
                ChartControl1.DataTable.Dispose();
            }
            ChartControl1.DataTable = filterTable;

            // The table is bound even if the control is already disposed. Only the drawing is
            // skipped.
            if (IsDisposed) {
                return;
            }
            // Same handshake as in OnLoad: draw now if the control has already loaded (state 1),
            // or park the table with state 2 so OnLoad draws it later.
            if (DataState == 1) {
                RefreshChart();
                return;
            }
            DataState = 2;
        }

        /// <summary>
        /// The dynamic counterpart of RecFilterTable. The grid columns passed in become the new
        /// indicator list before drawing.
        /// </summary>
        public void RecRowToColFilterTable(DataTable dt, GridColumn[] columns) {
            if (RecSourceType == null || !RecSourceType.Contains(1)) {
                return;
            }

            //动态行转列
            if (!BlnDynamic) {
                return;
            }

            if (ChartControl1.DataTable != null) {
                ChartControl1.DataTable.Clear();
                ChartControl1.DataTable.Dispose();
            }
            ChartControl1.DataTable = dt.DefaultView.ToTable();
            if (IsDisposed) {
                return;
            }
            // DataState is read and written from the data callback thread and from OnLoad, so the
            // check-then-set is done under lockObj.
            lock (lockObj) {
                if (DataState == 1) {
                    RefreshCombox refreshCombox = new RefreshCombox(RefreshCombox);
                    // Invoke runs RefreshCombox on the UI thread and waits for it, because
                    // rebuilding the combo and checklist touches controls.
                    Invoke(refreshCombox, new object[] { columns });
                } else {
                    DataState = 2;
                }
            }
        }

        /// <summary>
        /// The order matters: the indicators are rebuilt from the columns first, then the chart is
        /// drawn from the newly selected group.
        /// </summary>
        public void RefreshCombox(GridColumn[] cols) {
            RefreshChart(cols);
            RefreshChart();
        }

        /// <summary>
        /// Rebuilds PropertiesToShow from the grid columns by cloning the template properties. For
        /// example, one template property and columns "A_1", "B_2" and "周期" give two properties,
        /// named A_1 and B_2 and captioned with the column captions.
        /// </summary>
        private void RefreshChart(GridColumn[] columns) {
            List<PropertiyName> properties = new List<PropertiyName>();
            // The first call keeps the original PropertiesToShow list as the template. On later
            // calls that same list object is still the template, so clearing PropertiesToShow here
            // also empties the template when the two still refer to the same list.
            if (_spePropertiyNames == null) {
                _spePropertiyNames = _dataSourceAdaptor.PropertiesToShow;
            } else {
                _dataSourceAdaptor.PropertiesToShow.Clear();
            }

            foreach (GridColumn gridColumn in columns) {
                foreach (PropertiyName spePropertiyName in _spePropertiyNames) {
                    // Only grid columns whose name contains "_" become indicators, with the fixed
                    // "周期" column excluded. Every original property is cloned once per matching
                    // column, so with several original properties each column yields several
                    // entries.
                    if (gridColumn.Name.Contains("_")
                        && gridColumn.Caption != "周期") {//行转列查询结果的固定字段"周期"不作为指标
                        PropertiyName cloneName = spePropertiyName.Clone() as PropertiyName;
                        cloneName.Caption = gridColumn.Caption;
                        cloneName.Name = gridColumn.Name;
                        properties.Add(cloneName);
                    }
                }
            }
            // propertyGroups is cleared before the rebuild so that the combo lists only the new
            // column-based groups.
            _dataSourceAdaptor.PropertiesToShow = properties;
            this.propertyGroups.Clear();
            InitByDataSourceAdaptor();

        }

        /// <summary>
        /// Draws with whatever is bound. The row-to-column path takes the table directly, and the
        /// other path uses currentProperties from the checklist fill.
        /// </summary>
        private void RefreshChart() {
            if (BlnRowToColumn) {
                if (IsDisposed) {
                    return;
                }
                // This can be reached off the UI thread from a query callback. The loop waits in
                // 10 ms steps until the window handle exists, because Invoke throws without one,
                // and it gives up if the control is disposed meanwhile.
                if (InvokeRequired) {
                    while (true) {
                        if (IsHandleCreated && !IsDisposed) {
                            RefreshDrawChart rdc = new RefreshDrawChart(DrawChart);
                            Invoke(rdc, ChartControl1.DataTable);
                            return;
                        }
                        if (IsDisposed) {
                            return;
                        }
                        CommonService.Log("线程休眠10MS再刷新UI");
                        Thread.Sleep(10);
                    }
                }
                // Reached directly on the UI thread, or by falling out of the if when no
                // marshalling is needed.
                DrawChart(ChartControl1.DataTable);
            } else {
                DrawChart(this.currentProperties);
            }
        }

        /// <summary>
        /// Builds the series, then applies the checklist only when this control's form is the page
        /// currently shown. On other pages the series stay as DrawChart left them.
        /// </summary>
        private void DrawChartRefresh(DataTable dt, List<PropertiyName> propertyList) {
            DrawChart(dt, propertyList);
            if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != MainForm) {
                return;
            }
            CheckedListBox_MultyNorm_ItemCheck(null, null);
        }

        /// <summary>
        /// 选择事件
        /// </summary>
        public void NewRefreshCheckedItems(ItemCheckEventArgs e) {
            // BeginUpdate and EndUpdate batch the check-state changes made inside
            // RefreshCheckedItems into one repaint of the list.
            CheckedListBox_MultyNorm.BeginUpdate();
            RefreshCheckedItems(e, null);
            CheckedListBox_MultyNorm.EndUpdate();
        }
        
        /// <summary>
        /// Also called directly with null arguments to re-apply the current states. Invoke runs
        /// RefreshCheckedItems on the UI thread and waits, and is skipped until the window handle
        /// exists.
        /// </summary>
        void CheckedListBox_MultyNorm_ItemCheck(object sender, ItemCheckEventArgs e) {
            if (ChartControl1.DataTable == null) {
                return;
            }
            if (IsHandleCreated)
            {
                RefreshCheckedItems rci = new RefreshCheckedItems(RefreshCheckedItems);
                Invoke(rci, e, null);
            }
        }

        /// <summary>
        /// Turns the checklist state into series visibility and renders. Single-select mode and
        /// multi-select mode have separate branches, and both end by picking the chart type, the X
        /// axis type and the title before DrawChart.
        /// </summary>
        public void RefreshCheckedItems(ItemCheckEventArgs e, object o) {
            // An empty or missing table clears the chart and leaves seriesCache untouched.
            if ((ChartControl1.DataTable == null) || ChartControl1.DataTable.Rows.Count == 0) {
                ChartControl1.ClearChart();
                return;
            }
            // ListSeries collects the series made visible in this pass only.
            ListSeries.Clear();
            try {
                lock (CommonContant.LockMacChartControl) {
                    // Drawing is serialized on a lock shared through CommonContant, so several
                    // chart panels do not redraw at the same time.
                    if (CheckedListBox_MultyNorm.CheckedItems.Count == 0) {
                        ChartControl1.ClearChart();
                    }
                    if (BlnMultyCheck) {
                        {
                            // Single-select mode: checking one item unchecks all the others, and
                            // only the newly checked series is shown. The new states are collected
                            // first and applied after the loop, because changing CheckState while
                            // walking CheckedItems would change the collection being enumerated.
                            Dictionary<CheckedListBoxItem, CheckState> itemstates = new Dictionary<CheckedListBoxItem, CheckState>();
                            // A null argument, as from the direct calls, takes the else branch.
                            // That branch shows every checked item's series without unchecking
                            // anything.
                            if ((e != null) && (e.State == CheckState.Checked)) {
                                foreach (CheckedListBoxItem item in CheckedListBox_MultyNorm.CheckedItems) {
                                    PropertiyName decClientService = ((item.Value) as PropertiyName);
                                    if (item != CheckedListBox_MultyNorm.Items[e.Index]) {
                                        itemstates[item] = CheckState.Unchecked;
                                    } else if (seriesCache.ContainsKey(decClientService)) {
                                        SeriesInfo curSeriesInfo = seriesCache[decClientService];
                                        curSeriesInfo.Visible = true;
                                        ChartControl1.ChartTitle.Text = decClientService.Caption;
                                        ListSeries.Add(curSeriesInfo);
                                        foreach (SeriesInfo si in seriesCache.Values) {
                                            if (si != seriesCache[decClientService]) {
                                                si.Visible = false;
                                            }
                                        }
                                    }
                                }
                                foreach (CheckedListBoxItem key in itemstates.Keys) {
                                    key.CheckState = itemstates[key];
                                }
                            } else {
                                foreach (CheckedListBoxItem item in CheckedListBox_MultyNorm.CheckedItems) {
                                    PropertiyName decService = (item.Value) as PropertiyName;
                                    if (seriesCache.ContainsKey(decService)) {
                                        SeriesInfo curSeriesInfo = seriesCache[decService];
                                        curSeriesInfo.Visible = true;
                                        ChartControl1.ChartTitle.Text = decService.Caption;
                                        ListSeries.Add(curSeriesInfo);
                                    }
                                }
                            }
                            // Any Style starting with "饼图" forces the pie chart and disables the
                            // chart type button. Other styles hide the pie option.
                            if (_dataSourceAdaptor.Style != null && _dataSourceAdaptor.Style.StartsWith("饼图")) {
                                ChartControl1.ChartType = ChartType.PieChart;
                                SetPieChartMenuState();
                            } else {
                                ChartControl1.IsPieChartVisible = false;
                            }
                            // A chart type equal to 0 is replaced with the one derived from the
                            // adaptor's Style.
                            if (ChartControl1.ChartType == 0) {
                                GetDefaultViewType();
                            }

                            if (ChartControl1.DataTable != null) {
                                SetXAxisType();
                                SetSeriesInfoShowType();
                                // The placeholder titles "Title" and "标题" are replaced with the
                                // current special topic's name.
                                if ((ChartControl1.ChartTitle.Text == "Title") || (ChartControl1.ChartTitle.Text == "标题")) {
                                    ChartControl1.ChartTitle.Text = CommonContant.CurSpeicalPageInfo.CurModSpecialtopic.SpecialTopicName;
                                }
                                ChartControl1.ResetToolsState();
                                ChartControl1.DrawChart();
                            }
                            return;
                        }
                    }
                    List<PropertiyName> curProperties = new List<PropertiyName>();

                    // Every series is hidden first, so that only the currently checked ones end up
                    // visible.
                    foreach (SeriesInfo si in seriesCache.Values) {
                        si.Visible = false;
                    }
                    foreach (CheckedListBoxItem item in CheckedListBox_MultyNorm.CheckedItems) {
                        if (item.Value is PropertiyName) {
                            PropertiyName curProp = item.Value as PropertiyName;
                            if (seriesCache.ContainsKey(curProp)) {
                                SeriesInfo curSeriesInfo = seriesCache[curProp];
                                curSeriesInfo.Visible = true;
                                ListSeries.Add(curSeriesInfo);
                            }

                            curProperties.Add(curProp);
                        }
                    }

                    if (_dataSourceAdaptor.Style != null && _dataSourceAdaptor.Style.StartsWith("饼图")) {
                        ChartControl1.ChartType = ChartType.PieChart;
                        SetPieChartMenuState();
                    } else {
                        ChartControl1.IsPieChartVisible = false;
                    }
                    if (ChartControl1.ChartType == 0) {
                        GetDefaultViewType();
                    }

                    if ((ChartControl1.DataTable != null) && (ChartControl1.DataTable.Rows.Count != 0)) {
                        SetXAxisType();
                        SetSeriesInfoShowType();
                        if ((ChartControl1.ChartTitle.Text == "Title") || (ChartControl1.ChartTitle.Text == "标题")) {
                            ChartControl1.ChartTitle.Text = CommonContant.CurSpeicalPageInfo.CurModSpecialtopic.SpecialTopicName;
                        }
                        ChartControl1.ResetToolsState();
                        ChartControl1.DrawChart();
                    }
                    // This is reached only when the table is non-null: the early return at the top
                    // of the method leaves when the table is null or empty.
                    if (ChartControl1.DataTable.Rows.Count == 0) {
                        ChartControl1.ResetToolsState();
                        ChartControl1.DrawChart();
                    }
                }
            } catch (Exception e1) {
                CommonService.Log(e1);
                return;
            }
            {
                // Counted over all series in seriesCache after drawing. For example, 3 visible
                // series enable the multi-single-map view, while 1 or 7 disable it.
                int visibleCount = 0;
                foreach (SeriesInfo si in seriesCache.Values) {
                    if (si.Visible) {
                        visibleCount++;
                    }
                }
                // The multi-single-map view is offered only when between 2 and 6 series are
                // visible.
                if (visibleCount > 1 && visibleCount <= 6)
                {
                    ChartControl1.IsMultiSingleMapEnable = true;
                }
                else
                {
                    ChartControl1.IsMultiSingleMapEnable = false;
                }
            }
        }

        /// <summary>
        /// When the side list is visible, the legend check boxes are turned off. Nothing here turns
        /// them back on when the list is hidden.
        /// </summary>
        private void SetSeriesInfoShowType() {
            if (CheckedListBox_MultyNorm.Visible) {
                ChartControl1.IsShowLegendCheckBox = false;
            }
        }

        /// <summary>
        /// Builds one SeriesInfo per property into seriesCache and list, hands a copy to the chart,
        /// may reverse the rows, and sets the title from the combo's group. It does not render;
        /// RefreshCheckedItems sets visibility and draws.
        /// </summary>
        public void DrawChart(DataTable dataTable, List<PropertiyName> propertyList)
        {
            try {
                if (_isFirst)
                {
                    _isFirst = false;
                }
                seriesCache.Clear();
                list.Clear();
                // Whole-chart type precedence: a non-empty CurrentSeriesViewType first, then the
                // adaptor's Style, then a line chart.
                if (!string.IsNullOrEmpty(this.CurrentSeriesViewType))
                {
                    this.GetDefaultViewType(CurrentSeriesViewType);
                }
                else {
                    if(_dataSourceAdaptor.Style != null && _dataSourceAdaptor.Style.Length > 0){
                        GetDefaultViewType();
                    }else{
                        ChartControl1.ChartType = ChartType.LineChart;
                    }
                }
                
                for(int i= 0;i< propertyList.Count;i++) {
                    PropertiyName prop = propertyList[i];
                    SeriesInfo series = new SeriesInfo();
                    // A property with its own Style gets a per-series chart type, and the chart is
                    // told to honour per-series types.
                    if(!string.IsNullOrEmpty(prop.Style)) { 
                        ChartControl1.IsUseSeriesType = true;
                        GetSeriesInfoViewType(prop.Style, series);
                    }

                    if(!string.IsNullOrEmpty(prop.FormatString)) {
                        series.ValueFormat = prop.FormatString;
                    }
                    // Keyed by the PropertiyName object. RefreshCheckedItems looks series up
                    // through the values of the checklist items, which were added from the same
                    // group lists.
                    seriesCache[prop] = series;
                    // Series start hidden unless auto range is set; the checklist handler makes
                    // the checked ones visible.
                    if(!BlnAtuoRange) {
                        series.Visible = false;
                    }
                    series.XAxisFiledName = _dataSourceAdaptor.XAxis.name; //X轴字段可以来源于Native
                    series.YAxisFiledName = prop.Name;  //绑定Y轴名称
                    // Legend names: band mode uses the caption alone. With MergeCaption, band
                    // "North" and caption "Sales" give "North--Sales", but a caption already
                    // containing "North-" is kept as it is.
                    if(_dataSourceAdaptor.IsBand) {
                        series.LegendName = prop.Caption;//如果是频段同步，则图形标题为频段名称
                    } else if(MergeCaption && !string.IsNullOrEmpty(prop.BandName) && !prop.Caption.Contains(prop.BandName + "-")) {
                        series.LegendName = prop.BandName + "--" + prop.Caption;//绑定列显示名称
                    } else {
                        series.LegendName = prop.Caption;//绑定列显示名称
                    }
                    // A property on the second Y axis turns on the double axis and locks the chart
                    // type.
                    if(prop.xYShaft == 1) {
                        ChartControl1.IsShowDoubleYAxis = true;
                        ChartControl1.UnAllowChangeChartType = true;
                        series.IsY2Axis = true;
                    }
                    // A unit containing "n" is not used as an axis title. Otherwise it becomes the
                    // Y or Y2 axis title, depending on the series' axis; the last series processed
                    // wins.
                    if(!string.IsNullOrEmpty(prop.Unit) && !prop.Unit.Contains("n"))
                    {
                        if(series.IsY2Axis) {
                            ChartControl1.IsShowY2AxisTitle = true;
                            ChartControl1.Y2AxisColumnName = prop.Unit;
                        } else {
                            ChartControl1.YAxisColumnName = prop.Unit;
                            ChartControl1.IsShowYAxisTile = true;
                        }
                    }
                    list.Add(series);
                }
                // A new list is passed so that clearing list on the next DrawChart does not empty
                // the list the chart already holds.
                List<SeriesInfo> cloneSeriesInfos = new List<SeriesInfo>();
                cloneSeriesInfos.AddRange(list);
                ChartControl1.SeriesInfos = cloneSeriesInfos;

                // SortX 2 flips the row order of the bound table; the old table is cleared and
                // disposed once replaced. _sortFlag is cleared by the indicator combo handler so a
                // plain indicator switch does not flip the rows a second time.
                if (_dataSourceAdaptor.SortX == 2 && _sortFlag) {//将DataTable上下颠倒
                    DataTable curTab = ChartControl1.DataTable;
                    ChartControl1.DataTable = DataTableExtentions.ReverseDataTable(ChartControl1.DataTable);
                    if (curTab != null) {
                        curTab.Clear();
                        curTab.Dispose();
                    }
                    // Resets the flag so the next data load flips again.
                    _sortFlag = true;
                }

                if (comb_Norm.SelectedItem != null) {
                    NormItemExtend normItemExtend = comb_Norm.SelectedItem as NormItemExtend;
                    if (normItemExtend != null && normItemExtend.Tag != null) {
                        PropertyGroup propertyGroup = normItemExtend.Tag as PropertyGroup;
                        // The title comes from the first property's NameOfCaption, falling back to
                        // the group caption; this assumes the selected group has at least one
                        // property.
                        string title = string.IsNullOrEmpty(propertyGroup.PropertyNames[0].NameOfCaption) ? propertyGroup.Caption : propertyGroup.PropertyNames[0].NameOfCaption;
                        if (ShowTitle) {
                            //重置图形Title
                            ChartControl1.ChartTitle.Text = title;
                            ChartControl1.ChartTitle.IsVisible = true;
                        } else {
                            ChartControl1.ChartTitle.IsVisible = false;
                        }
                    }
                }
                // The legend is switched on here for every draw, whatever ShowLegend the adaptor
                // gave in ComboNormInit.
                ChartControl1.IsShowLegend = true;
            } catch (Exception e) {
                CommonService.Log(e);
            }
        }

        /// <summary>
        /// Looks for the adaptor's X field among the table's columns and sets the axis type from
        /// its value in the first row. A table without that column leaves the axis type unchanged.
        /// </summary>
        private void SetXAxisType() {
            if (ChartControl1.DataTable != null) {
                foreach (DataColumn column in ChartControl1.DataTable.Columns) {
                    if (column.ColumnName != _dataSourceAdaptor.XAxis.name) {
                        continue;
                    }
                    // The X axis type is taken from the value type in the first row only, so a
                    // DBNull there makes it text. Callers reach this only with at least one row.
                    Type type = ChartControl1.DataTable.Rows[0][column.ColumnName].GetType();
                    // Only string and DateTime are told apart. For example, an int or double X
                    // value is drawn as text, and a DateTime value gets a date axis shown as
                    // yyyy-MM-dd.
                    switch (type.Name) {
                        case "String":
                            ChartControl1.XAxisDataType = AxisType.Text;
                            break;
                        case "DateTime":
                            ChartControl1.XAxisDataType = AxisType.DateTime;
                            ChartControl1.XAxisFormat = "yyyy-MM-dd";
                            break;
                        default:
                            ChartControl1.XAxisDataType = AxisType.Text;
                            break;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Maps a series style name to a chart type. Several styles share one type (all stacked bar
        /// and column variants map to StackedBarChart, the radar chart maps to ScatterChart), and
        /// unknown names fall back to a line chart.
        /// </summary>
        private void GetSeriesInfoViewType(string p, SeriesInfo series) {
            switch (p) {
                case "折线图":
                    series.ChartType = ChartType.LineChart;
                    break;
                case "柱状-簇图":
                    series.ChartType = ChartType.HorizontalBarChart;
                    break;
                case "条形图":
                    series.ChartType = ChartType.HorizontalBarChart;
                    break;
                case "柱状-堆积图":
                    series.ChartType = ChartType.StackedBarChart;
                    break;
                case "散点图":
                    series.ChartType = ChartType.ScatterChart;
                    break;
                case "曲线图":
                    series.ChartType = ChartType.LineChart;
                    break;
                case "柱状-百分比堆积图":
                    series.ChartType = ChartType.StackedBarChart;
                    break;
                case "条形-堆积图":
                    series.ChartType = ChartType.StackedBarChart;
                    break;
                case "条形-百分比堆积图":
                    series.ChartType = ChartType.StackedBarChart;
                    break;
                case "面积图":
                    series.ChartType = ChartType.AreaChart;
                    break;
                case "面积-堆积图":
                    series.ChartType = ChartType.AreaChart;
                    break;
                case "面积-百分比堆积图":
                    series.ChartType = ChartType.AreaChart;
                    break;
                case "饼图分割":
                    series.ChartType = ChartType.PieChart;
                    break;
                case "雷达图":
                    series.ChartType = ChartType.ScatterChart;
                    break;
                case "占比图":
                    series.ChartType = ChartType.ProportionChart;
                    break;
                default:
                    series.ChartType = ChartType.LineChart;
                    break;
            }
        }

        /// <summary>
        /// 设置图表默认显示类型
        /// </summary>
        public void GetDefaultViewType(string viewtype) {
            // Uses the same style table as GetSeriesInfoViewType, but sets the type of the whole
            // chart instead of a single series.
            switch (viewtype) {
                case "折线图":
                    ChartControl1.ChartType = ChartType.LineChart;
                    break;
                case "柱状-簇图":
                    ChartControl1.ChartType = ChartType.HorizontalBarChart;
                    break;
                case "条形图":
                    ChartControl1.ChartType = ChartType.HorizontalBarChart;
                    break;
                case "柱状-堆积图":
                    ChartControl1.ChartType = ChartType.StackedBarChart;
                    break;
                case "散点图":
                    ChartControl1.ChartType = ChartType.ScatterChart;
                    break;
                case "曲线图":
                    ChartControl1.ChartType = ChartType.LineChart;
                    break;
                case "柱状-百分比堆积图":
                    ChartControl1.ChartType = ChartType.StackedBarChart;
                    break;
                case "条形-堆积图":
                    ChartControl1.ChartType = ChartType.StackedBarChart;
                    break;
                case "条形-百分比堆积图":
                    ChartControl1.ChartType = ChartType.StackedBarChart;
                    break;
                case "面积图":
                    ChartControl1.ChartType = ChartType.AreaChart;
                    break;
                case "面积-堆积图":
                    ChartControl1.ChartType = ChartType.AreaChart;
                    break;
                case "面积-百分比堆积图":
                    ChartControl1.ChartType = ChartType.AreaChart;
                    break;
                case "饼图分割":
                    ChartControl1.ChartType = ChartType.PieChart;
                    break;
                case "雷达图":
                    ChartControl1.ChartType = ChartType.ScatterChart;
                    break;
                case "占比图":
                    ChartControl1.ChartType = ChartType.ProportionChart;
                    break;
                default:
                    ChartControl1.ChartType = ChartType.LineChart;
                    break;
            }
        }
        
        /// <summary>
        /// A shorter table than the one-argument overload: styles not listed here, such as area or
        /// scatter, are drawn as line charts.
        /// </summary>
        public void GetDefaultViewType() {
            // Reads the adaptor through the DataSourceAdaptor property, so an adaptor must be set
            // before this is called.
            switch (DataSourceAdaptor.Style) {
                case "折线图":
                    ChartControl1.ChartType = ChartType.LineChart;
                    break;
                case "柱状-簇图":
                    ChartControl1.ChartType = ChartType.HorizontalBarChart;
                    break;
                case "条形图":
                    ChartControl1.ChartType = ChartType.HorizontalBarChart;
                    break;
                case "柱状-堆积图":
                    ChartControl1.ChartType = ChartType.StackedBarChart;
                    break;
                case "饼图分割":
                    ChartControl1.ChartType = ChartType.PieChart;
                    break;
                case "占比图":
                    ChartControl1.ChartType = ChartType.ProportionChart;
                    break;
                default:
                    ChartControl1.ChartType = ChartType.LineChart;
                    break;
            }
        }

        /// <summary>
        /// Row-to-column drawing: splits the rows by the group fields, renames each group's measure
        /// columns, merges the groups into one table keyed on the X field, and builds one series
        /// and one checklist item per group and measure.
        /// </summary>
        public void DrawChart(DataTable dataTable) {
            try {
                bool blnFirst = false;
                if (!string.IsNullOrEmpty(this.CurrentSeriesViewType))
                {
                    // On this path any non-empty CurrentSeriesViewType gives a bar chart, whatever
                    // its value.
                    ChartControl1.ChartType = ChartType.HorizontalBarChart;
                }
                else
                {
                    if (!string.IsNullOrEmpty(_dataSourceAdaptor.Style))
                    {
                        GetDefaultViewType();
                    }
                    else
                    {
                        ChartControl1.ChartType = ChartType.LineChart;
                    }
                }
                // The cache, currentProperties and the checklist are emptied before rebuilding.
                // The series are collected in local lists and applied only at the end.
                seriesCache.Clear();
                currentProperties.Clear();
                CheckedListBox_MultyNorm.Items.Clear();

                List<CheckedListBoxItem> localCheckedItems = new List<CheckedListBoxItem>();
                List<SeriesInfo> localSeriesInfos = new List<SeriesInfo>();

                //度量数据列显示规则
                string caption = StrExpressionOfCaption;

                if (BlnGrouByRowToColumn) {
                    //分组行号
                    List<string> groupRow = new List<string>();
                    //非分组项
                    List<PropertiyName> lsProp = new List<PropertiyName>();
                    // Properties flagged BlnRowGroup become the grouping fields; the rest are the
                    // measures drawn for each group.
                    foreach (PropertiyName decClientService in _dataSourceAdaptor.PropertiesToShow) {
                        if (decClientService.BlnRowGroup) {
                            groupRow.Add(decClientService.Name);
                        } else {
                            lsProp.Add(decClientService);
                        }
                    }

                    //分组标记
                    List<DataTable> tabList = new List<DataTable>();
                    GridBusiness.GroupDataRows(DataTableExtentions.DataTableToArray(dataTable), tabList, groupRow.ToArray(), 0);
                    // The default selection count runs down across all groups. For example, with
                    // DefaultSelectCount 3 and two groups of two measures each, the first three
                    // items start checked and the fourth does not.
                    int dftSelectCount = _dataSourceAdaptor.DefaultSelectCount;
                    for (int i = 0; i < tabList.Count; i++) {
                        DataTable localCurrentTable = tabList[i];
                        List<string> filedList = new List<string>();

                        // The caption template is reset for each group, then every column name it
                        // contains is replaced with that column's value from the group's first
                        // row. For example "AREA Caption" with AREA = "North" becomes "North
                        // Caption", and "Caption" is later swapped for the measure caption.
                        caption = StrExpressionOfCaption;
                        // GroupDataRows is relied on to produce only non-empty tables; an empty
                        // group would throw here.
                        DataRow dr = localCurrentTable.Rows[0];//取以上查询结果的第一行
                        for (int col = 0; col < localCurrentTable.Columns.Count; col++) {
                            if (caption.Contains(localCurrentTable.Columns[col].ColumnName)) {
                                caption = caption.Replace(localCurrentTable.Columns[col].ColumnName, dr[col].ToString());//替换
                            }
                        }

                        foreach (PropertiyName decClientService in lsProp) {
                            SeriesInfo seriesInfo = new SeriesInfo();
                            seriesInfo.XAxisFiledName = _dataSourceAdaptor.XAxis.name;
                            // The X field is added once per measure. Repeats in filedList are
                            // harmless, because it is only used for Contains checks.
                            filedList.Add(seriesInfo.XAxisFiledName);
                            foreach (DataColumn column in localCurrentTable.Columns) {
                                if (column.ColumnName != decClientService.Name) {
                                    continue;
                                }

                                // Each group's copy of a measure column gets a unique name by
                                // adding (group index + 1) * 1000, e.g. column "VAL" becomes
                                // "VAL1000" in group 0 and "VAL2000" in group 1, so the group
                                // tables can be merged side by side without clashing.
                                column.ColumnName = column.ColumnName + (i + 1) * 1000;
                                seriesInfo.YAxisFiledName = column.ColumnName;
                                filedList.Add(seriesInfo.YAxisFiledName);
                                localCurrentTable.AcceptChanges();
                            }
                            //新列名
                            PropertiyName decCloneService1 = new PropertiyName();
                            decCloneService1.Name = caption;
                            decCloneService1.Caption = caption;
                            decCloneService1.Caption = decCloneService1.Caption.Replace("Caption", decClientService.Caption);
                            seriesInfo.LegendName = decCloneService1.Caption;
                            if (!string.IsNullOrEmpty(decCloneService1.FormatString)) {
                                seriesInfo.ValueFormat = decCloneService1.FormatString;
                            }
                            localSeriesInfos.Add(seriesInfo);

                            // blnFirst is never set to true, so currentProperties is not filled on
                            // this path.
                            if (blnFirst) {
                                currentProperties.Add(decCloneService1);
                            }
                            if (DatePart != DatePart.DEFAULT) {
                                seriesInfo.AxisDataType = AxisDataType.DateTime;
                            }
                            // Keyed by the new object, which is also the value of the checklist
                            // item below. This lets RefreshCheckedItems find the series again.
                            seriesCache[decCloneService1] = seriesInfo;
                            CheckedListBoxItem item = new CheckedListBoxItem(decCloneService1, decCloneService1.Caption);
                            // lsProp.Count > 0 always holds inside this loop, so every series goes
                            // through the default-selection branch. With a DefaultSelectCount of
                            // N, only the first N items start checked, but every series stays
                            // visible.
                            if (i == 0 || lsProp.Count > 0) {
                                if (_dataSourceAdaptor.DefaultSelectCount == 0) {
                                    item.CheckState = CheckState.Checked;
                                    seriesInfo.Visible = true;
                                } else {
                                    if (dftSelectCount > 0) {
                                        item.CheckState = CheckState.Checked;
                                        dftSelectCount--;
                                    } else {
                                        item.CheckState = CheckState.Unchecked;
                                    }
                                    seriesInfo.Visible = true;
                                }
                            } else {
                                seriesInfo.Visible = false;
                            }
                            localCheckedItems.Add(item);
                        }

                        try {
                            List<DataColumn> localDeleteColumns = new List<DataColumn>();
                            // Keeps only the X field and the renamed measure columns of this
                            // group, so that the merge below adds nothing else.
                            for (int j = 0; j < localCurrentTable.Columns.Count; j++) {
                                if (!filedList.Contains(localCurrentTable.Columns[j].ColumnName)) {
                                    localDeleteColumns.Add(localCurrentTable.Columns[j]);
                                }
                            }
                            foreach (DataColumn column in localDeleteColumns) {
                                localCurrentTable.Columns.Remove(column);
                                localCurrentTable.AcceptChanges();
                            }
                            // Every group after the first is keyed on the X axis field and merged
                            // into the first table, which adds its renamed columns as new columns.
                            // Duplicate or empty X values make the key fail, and that failure is
                            // logged in the catch below.
                            if (i != 0) {
                                localCurrentTable.PrimaryKey = GridBusiness.GetKeyColumns(localCurrentTable, new[] { _dataSourceAdaptor.XAxis.name });
                                tabList[0].Merge(localCurrentTable, false, MissingSchemaAction.Add);

                                localCurrentTable.Clear();
                                localCurrentTable.Dispose();
                            }
                            // Only after the last group is merged does the combined first table
                            // become the chart's data source.
                            if (i == tabList.Count - 1)//全部转换完成 
                            {
                                if (ChartControl1.DataTable != null) {
                                    ChartControl1.DataTable.Clear();
                                    ChartControl1.DataTable.Dispose();
                                }
                                ChartControl1.DataTable = tabList[0];
                                ChartControl1.IsShowLegend = true;
                            }
                        }
                        catch (Exception ex) {
                            CommonService.Log("行转列时,作为RowKey的字段存在重复数据或者空数据" + ex.Message);
                        }
                    }
                }
                // Without BlnGrouByRowToColumn, the local lists are still empty here, so the chart
                // gets no series and the checklist stays empty.
                ChartControl1.ChartTitle.IsVisible = false;
                ChartControl1.IsShowLegend = true;
                ChartControl1.SeriesInfos = localSeriesInfos;
                CheckedListBox_MultyNorm.Items.AddRange(localCheckedItems.ToArray());
                // Applying the new check states here is what makes the series visible and renders
                // the chart.
                CheckedListBox_MultyNorm_ItemCheck(null, null);
            } catch (Exception ex) {
                CommonService.Log(ex);
            }
        }

        /// <summary>
        /// Optionally trims the bound table by DataCount, then builds the series on the UI thread
        /// when a handle exists. Otherwise it builds them on the calling thread.
        /// </summary>
        private void DrawChart(List<PropertiyName> propertyList) {
            try {
                if (ChartControl1.DataTable == null) {
                    return;
                }
                if (DataCount != 0) {
                    List<string> columns = new List<string>();
                    foreach (PropertiyName prop in _dataSourceAdaptor.PropertiesToShow) {
                        columns.Add(prop.Name);
                    }
                    // The columns passed are the names of every property in PropertiesToShow, not
                    // only the checked ones.
                    ChartControl1.DataTable = DataTableExtentions.CopyToNewTable(ChartControl1.DataTable, DataCount, BlnSum, columns, _dataSourceAdaptor.XAxis.name, OtherCaption, BlnDest);
                }
                // Nothing is drawn unless this control's form is the page currently shown; results
                // for other pages are left undrawn.
                if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != MainForm) {
                    return;
                }
                if (IsHandleCreated) {
                    Invoke(new DelegateDrawChart(DrawChartRefresh), ChartControl1.DataTable, propertyList);
                } else {
                    DrawChartRefresh(ChartControl1.DataTable, propertyList);
                }
            } catch (Exception e) {
                CommonService.Log(e);
            }
        }

        /// <summary>
        /// This overload does not check RecSourceType. Any table whose TableName equals the
        /// adaptor's DataSourceName replaces the bound table without disposing the previous one.
        /// </summary>
        public void RecTabPageFilter(object obj) {
            try {
                DataTable dataTable = obj as DataTable;
                if (dataTable == null) {
                    return;
                }
                dataTable = dataTable.DefaultView.ToTable();
                // Tables from other data sources are ignored, matched by table name.
                if (DataSourceAdaptor == null || DataSourceAdaptor.DataSourceName != dataTable.TableName) {
                    return;
                }
                ChartControl1.DataTable = dataTable;
                DrawChart(currentProperties);
            }
            catch (Exception ex) {
                CommonService.Log(ex);
            }
        }

        /// <summary>
        /// Same as the one-argument overload, but matched on the source name passed in instead of
        /// the table's name.
        /// </summary>
        public void RecTabPageFilter(Object obj, string sourcename) {
            // Source type 5 turns on tab-page filtering, and the table must belong to this
            // control's data source.
            if (_dataSourceAdaptor == null || sourcename != _dataSourceAdaptor.DataSourceName || !RecSourceType.Contains(5)) {
                return;
            }
            try {
                DataTable dataTable = obj as DataTable;
                if (dataTable == null) {
                    return;
                }
                dataTable = dataTable.DefaultView.ToTable();
                if (DataSourceAdaptor == null) {
                    return;
                }
                ChartControl1.DataTable = dataTable;
                DrawChart(currentProperties);
            }
            catch (Exception ex) {
                CommonService.Log(ex);
            }
        }
        #endregion

        #region 联动

        /// <summary>
        /// 响应本地查询
        /// </summary>
        /// <param name="sender">发送本地查询方</param>
        /// <param name="obj">本地查询传递之DataRow</param>
        /// <param name="code">查询参数 绑定到此DataRow上</param>
        /// <returns></returns>
        public object ReceiveNative(object sender, object obj, List<FilterMode> code) {
            // Source type 4 turns on linked filtering; ReceiveNative and ReceiveFilter both ignore
            // calls without it.
            if (!RecSourceType.Contains(4)) {
                return null;
            }
            if (!IsResponseNative) {
                return null;
            }
            // A DataRow is used as it is, and for an array only the first row counts. Any other
            // object leaves localRow null, so only the stored filters are sent.
            DataRow localRow = null;
            if (obj is DataRow) {
                localRow = obj as DataRow;
            } else if (obj is DataRow[] && ((DataRow[])obj).Length > 0) {
                localRow = (obj as DataRow[])[0];
            }
            // Filter order in the query: clones of the filters stored by ReceiveFilter, then one
            // equality filter per FilterLists field found in the row, then the FilterModes list.
            List<FilterMode> curFilterModes = new List<FilterMode>();
            //按绑定指标名称查询

            if (_filterModes != null) {
                foreach (FilterMode filterMode in _filterModes) {
                    FilterMode localFilterModeClone = filterMode.Clone() as FilterMode;
                    ComboxItem localItemClone = localFilterModeClone.Tag as ComboxItem;
                    // A cloned filter whose Tag key is a column of the passed row takes its value
                    // from that row; the others keep their stored value.
                    if (localItemClone != null && (localRow != null && (localItemClone.Key != null && localRow.Table.Columns.Contains(localItemClone.Key)))) {
                        localFilterModeClone.Value = localRow[localItemClone.Key];
                        localFilterModeClone.BindParam = localItemClone.Key;
                    }
                    curFilterModes.Add(localFilterModeClone);
                }
            }

            if (localRow != null) {
                // Each FilterLists field present in the row adds an equality filter on that row's
                // value.
                foreach (string filedName in _dataSourceAdaptor.FilterLists) {//绑定--用于FGT各点名联动
                    if (!localRow.Table.Columns.Contains(filedName)) {
                        continue;
                    }
                    FilterMode filterMode = new FilterMode();
                    filterMode.BindParam = filedName;
                    filterMode.Value = localRow[filedName];
                    filterMode.Filter = FILTER.DENGYU;
                    curFilterModes.Add(filterMode);
                }
            }
            if (FilterModes != null) {
                // This rewrites BindParam on the shared FilterModes list itself, not on a copy, so
                // the change stays for later calls.
                foreach (FilterMode filterMode in FilterModes) {
                    if(!string.IsNullOrEmpty(filterMode.OtherBindParam)) {
                        filterMode.BindParam = filterMode.OtherBindParam;
                    }
                }
                curFilterModes.AddRange(FilterModes);
            }
            QueryData(curFilterModes, null);
            return null;
        }

        /// <summary>
        /// 外部控件联动本地查询
        /// </summary>
        /// <param name="obj">联动过滤条件</param>
        /// <returns></returns>
        public object ReceiveFilter(object obj) {
            // Forwards with isFirst set to false.
            return ReceiveFilter(obj, false);
        }

        /// <summary>
        /// 得到其他控件的联动过滤条件
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="isFirst">是否是从服务器内取数据</param>
        /// <returns></returns>
        public object ReceiveFilter(object obj, bool isFirst) {
            if (!RecSourceType.Contains(4)) {
                return null;
            }
            // The incoming list is cloned before rewriting, so the sender's FilterMode objects
            // keep their own Filter, BindParam and Value.
            if (IsResponseFilter) {
                _filterModes = obj as List<FilterMode>;
                if (_filterModes != null) {
                    _filterModes = CommonService.Clone<FilterMode>(_filterModes);
                    foreach (FilterMode filterMode in _filterModes) {
                        // A chart-specific operator replaces the general one, and DateTime values
                        // are formatted to strings when FormatString is set. This is done on a
                        // clone so the sender's list is left unchanged.
                        if (filterMode.ChartFilter != FILTER.NULL && filterMode.ChartFilter != FILTER.UNKONW) {
                            filterMode.Filter = filterMode.ChartFilter;
                        }
                        if (!string.IsNullOrEmpty(filterMode.OtherBindParam)) {
                            filterMode.BindParam = filterMode.OtherBindParam;
                        }
                        if (filterMode.Value is DateTime && !string.IsNullOrEmpty(FormatString)) {
                            filterMode.Value = ((DateTime)filterMode.Value).ToString(FormatString);
                        }
                    }
                }
                // Cloned again into FilterModes. ReceiveNative rewrites FilterModes in place, and
                // this keeps those changes away from _filterModes.
                List<FilterMode> cloneFilterModes = CommonService.Clone(_filterModes);
                FilterModes = cloneFilterModes;
                // When native linking is on, the filters are only stored here and the query runs
                // when ReceiveNative supplies a row.
                if (IsResponseNative) { //收到本地查询的请求，不请求数据
                    return null;
                }
                foreach (FilterMode filterModeInClone in FilterModes) {
                    if (!string.IsNullOrEmpty(filterModeInClone.OtherBindParam)) {
                        filterModeInClone.BindParam = filterModeInClone.OtherBindParam;
                    }
                }
                QueryData(FilterModes, null);
            }
            return null;
        }

        public List<FilterMode> ChangeSpecialTopicFilters(List<FilterMode> filterModes) {//FGT特殊处理 这里只是处理热词过滤条件和专题运行过滤条件冲突的问题
            // Special case for one data source when only a single filter is given: that filter
            // becomes a range from 9 days before its DateTime value up to the value itself,
            // inclusive at both ends. Value must be a DateTime or the cast throws.
            if(this.DataSourceAdaptor.DataSourceName == "MSPE_SCJYZJQST" && filterModes.Count == 1) {
                List<FilterMode> curFilterModes = new List<FilterMode>();
                FilterMode localGteFilterMode = filterModes[0].Clone() as FilterMode;
                localGteFilterMode.Value = ((DateTime)filterModes[0].Value).AddDays(-9);
                localGteFilterMode.Filter = FILTER.DAYUDENGYU;

                // The upper bound keeps the original value unchanged. For a value on day D, the
                // query covers D minus 9 days through D.
                FilterMode localLteFilterMode = filterModes[0].Clone() as FilterMode;
                localLteFilterMode.Filter = FILTER.XIAOYUDENGYU;

                curFilterModes.Add(localGteFilterMode);
                curFilterModes.Add(localLteFilterMode);
                return curFilterModes;
            }
            return filterModes;
        }

        /// <summary>
        /// 请求数据方法
        /// </summary>
        public void QueryData(List<FilterMode> FilterModes, List<string> fields) {
            // Sends the query asynchronously. QueryHandler receives the result, and DataHelper
            // gets the main form along with the request.
            DataSet dss = null;

            if (dss == null) {
                Dictionary<String, Boolean> notCalcDate = new Dictionary<string, bool>();
                // For this source the STR_DATE field is passed with false so the query leaves it
                // out of the date range.
                if (_dataSourceAdaptor.DataSourceName == "BSPE_ISSUE_STATISTICS")
                {
                    //"课程(班次)应上传"指标统计时 不需考虑时间范围
                    notCalcDate["STR_DATE"] = false;
                }
                // The filters go through ChangeSpecialTopicFilters first, so the single-filter
                // date range rule applies to every query sent from here.
                DataHelper.QueryData(_dataSourceAdaptor.DataSourceName, ChangeSpecialTopicFilters(FilterModes), null, null, notCalcDate, IsGroup, _dataSourceAdaptor.StatisticsEngName, QueryHandler, MainForm);
            }
            // Cleared as soon as the request is sent, not when the answer arrives.
            _blnFirst = false;
        }

        /// <summary>
        /// 绑定数据查询后回调方法
        /// </summary>
        /// <param name="resultdata"></param>
        private void QueryHandler(ResultData resultdata) {
            // With no main form, the result is disposed and no request count is adjusted.
            if (MainForm == null) {
                if (resultdata.Data != null) {
                    try {
                        resultdata.Data.Clear();
                        resultdata.Data.Dispose();
                    } catch (Exception e) {
                        CommonService.Log(e);
                    }
                }
                return;
            }
            // The result belongs to a page that is no longer current, so the data is disposed and
            // the form's pending-request count is reset to zero instead of decremented.
            if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != MainForm) {
                if (resultdata.Data != null) {
                    try {
                        resultdata.Data.Clear();
                        resultdata.Data.Dispose();
                    } catch (Exception e) {
                        CommonService.Log(e);
                    }
                }
                MainForm.CurRequestCount = 0;
                return;
            }
            // The count goes down for every answer on the current page, including failed ones,
            // before the error check.
            MainForm.CurRequestCount--;
            // A failed query leaves the chart showing its previous table.
            if (resultdata.ErrCode != ResultCode.Succeed) {
                return;
            }
            if (IsDisposed) {
                if (resultdata.Data != null) {
                    try {
                        resultdata.Data.Clear();
                        resultdata.Data.Dispose();
                    } catch (Exception e) {
                        CommonService.Log(e);
                    }
                }
                return;
            }
            // State is set by DestroyAll under the same lock; once set, late query results are
            // disposed instead of being bound to a torn-down control.
            lock (LockState) {
                if (State && resultdata.Data != null) {
                    resultdata.Data.Clear();
                    resultdata.Data.Dispose();
                    return;
                }
            }
            // Only a result that passes all the checks above reaches the chart. It replaces the
            // bound table and is drawn now or after load.
            ReBindDataSource(resultdata.Data);
        }

        public void ReBindDataSource(DataSet ds) {
            if (ChartControl1.DataTable != null) {
                ChartControl1.DataTable.Clear();
                ChartControl1.DataTable.Dispose();
            }
            // Only the first table of the returned set is charted, and the previous table is
            // cleared and disposed before it is replaced.
            this.ChartControl1.DataTable = ds.Tables[0];
            // Same DataState handshake as OnLoad, under lockObj because this runs on the query
            // callback thread.
            lock (lockObj) {
                // State 1 draws at once on this thread. RefreshChart marshals to the UI thread
                // only in row-to-column mode.
                if (DataState == 1) {
                    RefreshChart();
                } else {
                    DataState = 2;
                }
            }
        }

        #endregion

        #region 拾取事件
        public event BindCompleted Completed;
        #endregion

        #region 不用 需屏蔽
        /// <summary>
        /// 接收统计参数
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="sourcenname"></param>
        /// <param name="staticticsname"></param>
        /// <param name="isgroup"></param>
        public void RecStatictics(DataTable dataTable, string sourcenname, string staticticsname, bool isgroup) {
        }

        public int SquenceNumber {
            get { return _squenceNumber; }
            set { _squenceNumber = value; }
        }

        #endregion

        #region 实现IDispose接口

        /// <summary>
        /// Tears down the data side of the control. It runs first under LockState, so results that
        /// come in during or after the clearing are dropped.
        /// </summary>
        public void DestroyAll() {
            lock (LockState) {
                // Marks the control as torn down under LockState, so QueryHandler drops results
                // that arrive later.
                State = true;
            }
            FilterModes = null;
            _propertyGroupList.Clear();
            PropertyGroupList.Clear();
            this.propertyGroups.Clear();
            this.propertyGroups.Clear();
            if (DataSourceAdaptor != null) {
                // The adaptor's own PropertiesToShow list is emptied before the reference is
                // dropped. Any other holder of the same adaptor sees an empty list.
                DataSourceAdaptor.PropertiesToShow.Clear();
                // Setting null runs the property setter, which only stores null and returns.
                DataSourceAdaptor = null;
            }
            _filterModes = null;
            seriesCache.Clear();
            list.Clear();
            _dataSource = null;
            ListSeries = null;
        }
        #endregion

        #region 饼图误差处理
        private void SetPieChartMenuState() {
            // Used whenever the pie chart is forced by the style, so the user cannot switch a pie
            // chart to another type.
            ChartControl1.IsChartTypeButtonEnable(false);
        }
        #endregion

        #region Dispose 修改此方法，以清理指定服务引用的任意资源
        /// <summary>
        /// Releases the designer container, clears shared lists and disposes the child controls
        /// before the base class. Any exception along the way is logged and the rest of the
        /// disposal is skipped.
        /// </summary>
        protected override void Dispose(bool disposing) {
            try {

                if (disposing && (components != null)) {
                    components.Dispose();
                }

                if (_dataSource != null) {
                    _dataSource.Dispose();
                }
                // The lists are emptied, not just dropped, so every other holder of this adaptor
                // also sees them empty.
                if (_dataSourceAdaptor != null) {
                    if(_dataSourceAdaptor.PropertiesToShow != null) {
                        _dataSourceAdaptor.PropertiesToShow.Clear();
                    }
                    if(_dataSourceAdaptor.FilterLists != null) {
                        _dataSourceAdaptor.FilterLists.Clear();
                    }
                }
                foreach (Control control in Controls) {
                    if(control != null){
                        CommonService.DisposeControl(control);
                    }
                }
                if(RecSourceType != null) {
                    RecSourceType.Clear();
                }
                if(FilterModes != null) {
                    FilterModes.Clear();
                }
                if(this.emPanelControl1 != null) {
                    this.emPanelControl1.Dispose();
                }
                if(this.emLabelControl1 != null) {
                    this.emLabelControl1.Dispose();
                }
                if(this.comb_Norm != null) {
                    this.comb_Norm.Dispose();
                }
                if(this.splitContainerControl1 != null) {
                    this.splitContainerControl1.Dispose();
                }
                if(this.ChartControl1 != null) {
                    this.ChartControl1.Dispose();
                }
                if(this.CheckedListBox_MultyNorm != null) {
                    this.CheckedListBox_MultyNorm.Dispose();
                }
                base.Dispose(disposing);
            } catch (Exception e) {
                CommonService.Log(e);
            }
        }
        #endregion

        #region 项目扩展枚举 ItemNormExtend

        /// <summary>
        /// A combo item that carries the PropertyGroup it stands for in Tag. The combo handler and
        /// DrawChart read the group back from the selected item.
        /// </summary>
        public class NormItemExtend : NormItem {
            private object _tag;
            public NormItemExtend(String name, String caption)
                : base(name, caption) {
            }


            public object Tag {
                get { return _tag; }
                set { _tag = value; }
            }
        }

        /// <summary>
        /// One combo entry's worth of properties. In band mode Name is the first property's name
        /// and the key is the band name; otherwise Name, BandName and the key are all the
        /// property's name.
        /// </summary>
        [Serializable]
        public class PropertyGroup {
            private string bandName;
            private string caption;
            private string _name;

            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            public string BandName {
                get { return bandName; }
                set { bandName = value; }
            }

            public string Caption {
                get { return caption; }
                set { caption = value; }
            }

            public List<PropertiyName> PropertyNames {
                get { return _propertyNames; }
                set { _propertyNames = value; }
            }

            /// <summary>
            /// Created with each instance, so that PropertyNames.Add works without a null check.
            /// </summary>
            private List<PropertiyName> _propertyNames = new List<PropertiyName>();
        }
        #endregion

        #region 位置
        /// <summary>
        /// The explicit IPosition members only store the values they are given. They are reachable
        /// only through an IPosition reference.
        /// </summary>
        private double _xmlY;
        double IPosition.XmlY {
            get {
                return this._xmlY;
            }
            set {
                this._xmlY = value;
            }
        }
        private double _xmlX;
        double IPosition.XmlX {
            get {
                return this._xmlX;
            }
            set {
                this._xmlX = value;
            }
        }
        private double _xmlWidth;
        double IPosition.XmlWidth {
            get {
                return this._xmlWidth;
            }
            set {
                this._xmlWidth = value;
            }
        }
        private double _xmlHeight;
        double IPosition.XmlHeight {
            get {
                return this._xmlHeight;
            }
            set {
                this._xmlHeight = value;
            }
        }

        private bool _blnAtuoRight;
        #endregion

        #region emp
        /// <summary>
        /// The series shown by the last RefreshCheckedItems pass. DestroyAll sets it to null.
        /// </summary>
        private List<SeriesInfo> ListSeries = new List<SeriesInfo>();
        /// <summary>
        /// PropertiyName 键,SeriesInfo 值
        /// </summary>
        private Dictionary<PropertiyName, SeriesInfo> seriesCache = new Dictionary<PropertiyName, SeriesInfo>();

        /// <summary>
        /// The series built by the list-based DrawChart. The chart receives a copy of it, not this
        /// list.
        /// </summary>
        private List<SeriesInfo> list = new List<SeriesInfo>();

        /// <summary>
        /// Shared by DestroyAll and QueryHandler, so that setting State and checking it cannot
        /// interleave.
        /// </summary>
        private object LockState = new object();
        #endregion

        /// <summary>
        /// Unbinds the table from the chart without clearing or disposing it. The chart is left
        /// with no data until the next table arrives.
        /// </summary>
        public void ClearViewData() {
            ChartControl1.DataTable = null;
            if (this.ChartControl1 != null) {
                this.ChartControl1.DataTable = null;
            }
        }
    }
}
