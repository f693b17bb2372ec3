/*
 * Shows yield-curve term structures as a DevExpress line-and-bar chart and a banded grid. A leaf
 * picked in a curve tree, which is read from disk on a worker thread, fills a list of up to five
 * TermStructureModel requests. LoadTermStructureSource joins them into one '#'-separated query,
 * and the async reply is marshalled to the UI thread by DealData. CheckData and
 * FilterTermStructureSource then merge every returned curve into one table sorted by term, and
 * LoadGridTermStructure and LoadChartTermStructure bind that table. The _getDataType field records
 * which action sent the request and decides which snapshot list Refresh updates afterwards. The
 * overlay dialogs, saved templates, key-year dots and crosshair painter all read and write the
 * same shared lists, so those lists must stay parallel by index.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using CyriTo;
using TorroVan;
using TorroVan.BlockTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using System.Data;
using System.Drawing;
using DevExpress.XtraGrid.Views.BandedGrid;
using System.Threading;
using System.IO;
using LanraVel;
using ZenraBex;
using DraviNix;
using System.Collections;
using System.Drawing.Imaging;


namespace RenmeDor
{
    /// <summary>
    /// Construction only builds controls and the shared lists, and all data work begins in the Load
    /// handler, which starts the tree read. Every later request leaves through ExtractCurvesData
    /// and comes back through DealData on a worker thread.
    /// </summary>
    public class TermStructureMain : ControlBase
    {
        #region Fields

        //窗体的一些标识
        public const int MAX_CURVES_COUNT_SCR = 5;
        /// <summary>
        /// With the maximum above, these bracket the curve counts the page works with.
        /// LoadSelectedCurvesData starts with two models, and the model list is padded out to five
        /// in several places through the literal 5 rather than through these constants.
        /// </summary>
        public const int MIN_CURVES_COUNT_SCR = 2;
        /// <summary>
        /// Used as the tree's ParentFieldName. Together with KeyFieldName "Id" and RootValue " ", a
        /// row whose PId holds a single space becomes a root, and every other row hangs under the
        /// row whose Id equals its PId.
        /// </summary>
        public const string NAME_CURVE_NODE_PID = "PId";
        /// <summary>
        /// Acts as a plain factor of 100. It turns a yield difference in percent into basis points,
        /// and it pads the chart's scroll range by one hundredth of the last term.
        /// </summary>
        public const double BAR_WIDTH_RATIO = 100;
        /// <summary>
        /// Joined to BASE_PATH by plain string concatenation, which works because BASE_PATH ends
        /// with a backslash.
        /// </summary>
        public const string TEMPLATE_FILE = "TeMpLaTe.dat";

        /// <summary>
        /// Static, so it is computed once, when the type is first used, from the user directory
        /// known at that moment. dirPath below builds the same path again for each instance.
        /// </summary>
        public static string BASE_PATH = Path.Combine(Authentication.UserInfoDir, "BondData\\");

        //获取应用程序接口
        public IApp App
        {
            // Each read asks ServiceHelper for the service again. The app field below holds the
            // instance fetched at construction, and message boxes go through either one depending
            // on the handler.
            get
            {
                return ServiceHelper.GetService<IApp>();
            }
        }
        /// <summary>
        /// Fetched once when the control is constructed. The image-export handler uses it for its
        /// overwrite question and success message.
        /// </summary>
        private IApp app = ServiceHelper.GetService<IApp>();
        /// <summary>
        /// These chart parts are created by the field initialisers and then created again in
        /// InitializeComponent, which overwrites the fields. Dispose releases whichever instances
        /// the fields hold at that moment.
        /// </summary>
        private XYDiagram xyDiagram1 = new XYDiagram();
        private XYDiagramPane xyDiagramPane1 = new XYDiagramPane();
        private SecondaryAxisY secondaryAxisY1 = new SecondaryAxisY();
        private Series series1 = new Series();
        private PointSeriesLabel pointSeriesLabel1 = new PointSeriesLabel();
        private LineSeriesView lineSeriesView1 = new LineSeriesView();
        private Series series2 = new Series();
        private SideBySideBarSeriesLabel sideBySideBarSeriesLabel1 = new SideBySideBarSeriesLabel();
        private SideBySideBarSeriesView sideBySideBarSeriesView1 = new SideBySideBarSeriesView();
        private PointSeriesLabel pointSeriesLabel2 = new PointSeriesLabel();
        private LineSeriesView lineSeriesView2 = new LineSeriesView();

        /// <summary>
        /// The container passed to barManager and to the popup menu built in InitMenu, so both are
        /// released when Dispose runs with disposing set to true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The merged display table bound to both the chart and the grid. Column0 is the term and
        /// Column1 the reference curve's yield. Each further curve i owns Column(2i) for its yield
        /// and Column(2i+1) for its spread in basis points. Rows stay sorted by term with one row
        /// per term.
        /// </summary>
        private DataTable m_TermStructureDataSource;
        /// <summary>
        /// Holds one date per requested curve, parallel to the code and colour lists.
        /// FilterTermStructureSource trims it when tables come back empty and overwrites its
        /// entries with the dates the server actually returned.
        /// </summary>
        private List<DateTime> m_TermStructureDateList;//点击提取数据按钮时保存的日期列表
        /// <summary>
        /// Parallel to the reply tables. Entry 0 names the reference curve and its NK filter key,
        /// and entry i is the filter key for table i during the merge.
        /// </summary>
        private IList<string> m_TermStructureCodeList;//保存代码的集合
        /// <summary>
        /// Maps a curve code to its forward term as text: a positive N, a negated K, or "0". The
        /// value is pasted into DataTable filter expressions such as "Column3=2", so it must stay
        /// numeric text.
        /// </summary>
        private Dictionary<string, string> m_TermStructureNKList;
        /// <summary>
        /// Colour i paints line series i and the key-year dots of curve i. Its count also caps how
        /// many curves DrawPoint handles and how many models the second mode of ConfirmCurvesDate
        /// rewrites.
        /// </summary>
        private List<Color> m_TermStructureColorList;
        /// <summary>
        /// Comma-separated key years, used unparsed in three places: the grid filter "[Column0] in
        /// (...)", the X-axis custom labels and the bar series data filters. An empty value makes
        /// DrawPoint and the axis-label step skip their work.
        /// </summary>
        private string m_TermStructureKeyYear = string.Empty;
        /// <summary>
        /// The parsed copy of m_TermStructureKeyYear, refreshed by Transm_TermStructureKeyYear
        /// whenever the text is replaced. It gives the initial X range and decides which grid cells
        /// are masked.
        /// </summary>
        private List<double> m_TermStructureKeyYearDouble = new List<double>();
        /// <summary>
        /// The column and band spec handed to CreateGridControl. SetGridDisplayTitles rebuilds it
        /// from scratch before every grid load.
        /// </summary>
        private string m_GridColumnInfo;

        /// <summary>
        /// The working list of curve requests, usually five long. Only models with IsEnabled set
        /// are sent, and reply table j belongs to the j-th enabled model.
        /// </summary>
        private List<TermStructureModel> m_TermStructureModelList;
        /// <summary>
        /// A snapshot of the model list taken after loads, which the overlay-dates dialog restores
        /// from. The dialog therefore opens from the last loaded state rather than from edits made
        /// since.
        /// </summary>
        private List<TermStructureModel> m_TermStructureModelListForDate;

        /// <summary>
        /// The name of the focused tree leaf. It becomes the curve title and the default file name
        /// for both exports, and it is one of the conditions in the grid cell masking.
        /// </summary>
        private string _selectTitle = string.Empty;
        /// <summary>
        /// The Id of the root node above the focused leaf. It decides the term unit (days or
        /// years), where key years come from, and whether the forward-term panel is shown.
        /// </summary>
        private string _rootCode = string.Empty;
        /// <summary>
        /// The curve tree rows read from disk by InitTreeListData, with Id as primary key.
        /// TreeSource exposes the same table.
        /// </summary>
        private DataTable m_TreeSource;
        //chartTermStructure隐藏的标题
        private ChartTitle chartTitle2 = new ChartTitle();

        /// <summary>
        /// The dates shown by the overlay-dates dialog. Refresh fills it with five entries after a
        /// forward-term reload, and LoadSelectedCurvesData empties it when a new curve is picked.
        /// </summary>
        private List<DateTime> _dateList = new List<DateTime>();
        /// <summary>
        /// Public and keyed by colour, so each colour can carry only one date. The overlay-dates
        /// dialog receives it and hands back its own version.
        /// </summary>
        public Dictionary<Color, DateTime> m_SelectedColorAndDate = new Dictionary<Color, DateTime>();

        /// <summary>
        /// It must be set just before each request, because it is read only when the reply arrives.
        /// CheckData reads key years and N/K only when it is 0, and Refresh picks which snapshot to
        /// update from its value.
        /// </summary>
        private int _getDataType;//0:选择曲线，1：远期期限，2：叠加日期，3：叠加曲线，4：模板
        /// <summary>
        /// The focused leaf of the curve tree. Its Code column goes into the CurveBasic request and
        /// becomes the key of the single NK entry written by SetKeyYearNKValue.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode _currentSelectNode;
        /// <summary>
        /// The snapshot for the overlay-curves dialog. It is seeded with model 0 when a curve is
        /// picked and replaced with clones after each curve-overlay request.
        /// </summary>
        private List<TermStructureModel> m_TermStructureModelListForCurve = new List<TermStructureModel>();
        /// <summary>
        /// The string form of float.MaxValue. LoadChartTermStructure compares it with each cell's
        /// ToString text to find placeholder values.
        /// </summary>
        private string _floatMax = float.MaxValue.ToString();

        //图形显示设置
        private double _minValue;
        /// <summary>
        /// Together with _minValue, it defines an optional range. Both start at 0, and the
        /// overrides that read them apply only while _minValue &lt; _maxValue.
        /// </summary>
        private double _maxValue;
        /// <summary>
        /// The right end of the initial visible X range, taken from the key-year list at load time.
        /// It also fixes the bar width and is restored when the toggle button returns to the
        /// scrolling view.
        /// </summary>
        private double xRang;

        /// <summary>
        /// 用于保存关键点的PointF和画刷，便于唯一的删除重绘
        /// </summary>
        private Dictionary<PointF, Brush> _keyPoint = new Dictionary<PointF, Brush>();

        #endregion

        /// <summary>
        /// Replaced in InitMenu, which the Load handler reaches through InitEntire, by a menu
        /// created with the components container that carries the rename and delete items.
        /// </summary>
        private PopupMenu pmuGridMenu = new PopupMenu();
        /// <summary>
        /// The template tree shown on the second tab of the tool pane. Its Modules collection is
        /// what save, rename, delete and load all read from.
        /// </summary>
        UserModuleTree _userModuleTree = new UserModuleTree();

        /// <summary>
        /// Built lazily by RootCodes and cleared by Dispose.
        /// </summary>
        private Dictionary<string, bool> _rootCodes;

        /// <summary>
        /// Readout labels added to the chart by InitCrossItem and left hidden. The crosshair values
        /// themselves are drawn straight onto the chart's Graphics in CustomPaint.
        /// </summary>
        private LabelControl _LocaValueX;
        private LabelControl _LocaValueY;
        /// <summary>
        /// The plot-area bounds in chart pixels, recomputed by InitCross. CustomPaint draws the
        /// crosshair only while the pointer lies inside them.
        /// </summary>
        public int CHART_LEFT_PIXEL;
        public int CHART_RIGHT_PIXEL;
        public int CHART_TOP_PIXEL;
        public int CHART_BOTTOM_PIXEL;
        /// <summary>
        /// Popup menu items created in InitMenu for renaming and deleting a template.
        /// </summary>
        private BarButtonItem btnModifyName;
        private BarButtonItem btnDeleteModule;
        /// <summary>
        /// The last pointer position over the chart, written by MouseMove and zeroed by MouseLeave.
        /// An x equal to 0 suppresses the crosshair.
        /// </summary>
        private int x;
        private int y;
        /// <summary>
        /// The curve tree control, built in InitTreeList and bound to m_TreeSource by
        /// AddDataForTree on the UI thread.
        /// </summary>
        private TreeListBase curvesTreeList;
        /// <summary>
        /// The same folder as BASE_PATH, computed per instance.
        /// </summary>
        private string dirPath = Path.Combine(Authentication.UserInfoDir, "BondData\\");
        /// <summary>
        /// True means the next press of the toggle button switches to the full-range view. Each
        /// press flips it, and picking a new curve resets it to true.
        /// </summary>
        private bool isScrolling = true;

        /// <summary>
        /// Delegate types used with Invoke, so tree binding and reply handling run on the UI
        /// thread.
        /// </summary>
        private delegate void AddDataForTreeDelegate(DataTable dt);
        private delegate void SetDataForControlDelegate();

        /// <summary>
        /// Releases chart parts, lists and controls one by one, nulling the fields it owns so a
        /// repeated call skips them. Everything sits in one try block. If any step throws, the
        /// remaining steps, base.Dispose included, are skipped and only a log entry remains.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                #region IDisposeForm
                if (btnModifyName != null) { btnModifyName.Dispose(); btnModifyName = null; }
                if (btnDeleteModule != null) { btnDeleteModule.Dispose(); btnDeleteModule = null; }
                if (_LocaValueX != null) { _LocaValueX.Dispose(); _LocaValueX = null; }
                if (_LocaValueY != null) { _LocaValueY.Dispose(); _LocaValueY = null; }
                if (m_TreeSource != null) { m_TreeSource.Dispose(); m_TreeSource = null; }
                // The lazily built root-code map is emptied and dropped, so a later RootCodes read
                // would build a fresh one.
                if (_rootCodes != null) { _rootCodes.Clear(); _rootCodes = null; }
                if (m_TermStructureDataSource != null) { m_TermStructureDataSource.Dispose(); m_TermStructureDataSource = null; }
                if (m_TermStructureKeyYearDouble != null) { m_TermStructureKeyYearDouble.Clear(); m_TermStructureKeyYearDouble = null; }
                if (m_TermStructureDateList != null) { m_TermStructureDateList.Clear(); m_TermStructureDateList = null; }
                if (m_TermStructureCodeList != null) { m_TermStructureCodeList.Clear(); m_TermStructureCodeList = null; }
                if (m_TermStructureNKList != null) { m_TermStructureNKList.Clear(); m_TermStructureNKList = null; }
                if (m_TermStructureColorList != null) { m_TermStructureColorList.Clear(); m_TermStructureColorList = null; }
                if (m_TermStructureModelList != null) { m_TermStructureModelList.Clear(); m_TermStructureModelList = null; }
                if (m_TermStructureModelListForDate != null) { m_TermStructureModelListForDate.Clear(); m_TermStructureModelListForDate = null; }
                if (chartTitle2 != null) { chartTitle2.Dispose(); chartTitle2 = null; }
                if (_dateList != null) { _dateList.Clear(); _dateList = null; }
                if (m_SelectedColorAndDate != null) { m_SelectedColorAndDate.Clear(); m_SelectedColorAndDate = null; }
                if (m_TermStructureModelListForCurve != null) { m_TermStructureModelListForCurve.Clear(); m_TermStructureModelListForCurve = null; }
                if (_keyPoint != null) { _keyPoint.Clear(); _keyPoint = null; }
                if (pmuGridMenu != null) { pmuGridMenu.Dispose(); pmuGridMenu = null; }
                // The tree control built in InitTreeList is released here, along with its bound
                // data view.
                if (curvesTreeList != null) { curvesTreeList.Dispose(); curvesTreeList = null; }
                if (xyDiagram1 != null) { xyDiagram1.Dispose(); xyDiagram1 = null; }
                if (secondaryAxisY1 != null) { secondaryAxisY1.Dispose(); secondaryAxisY1 = null; }
                if (xyDiagramPane1 != null) { xyDiagramPane1.Dispose(); xyDiagramPane1 = null; }
                if (series1 != null) { series1.Dispose(); series1 = null; }
                if (pointSeriesLabel1 != null) { pointSeriesLabel1.Dispose(); pointSeriesLabel1 = null; }
                if (lineSeriesView1 != null) { lineSeriesView1.Dispose(); lineSeriesView1 = null; }
                if (series2 != null) { series2.Dispose(); series2 = null; }
                if (sideBySideBarSeriesLabel1 != null) { sideBySideBarSeriesLabel1.Dispose(); sideBySideBarSeriesLabel1 = null; }
                if (sideBySideBarSeriesView1 != null) { sideBySideBarSeriesView1.Dispose(); sideBySideBarSeriesView1 = null; }
                if (pointSeriesLabel2 != null) { pointSeriesLabel2.Dispose(); pointSeriesLabel2 = null; }
                if (lineSeriesView2 != null) { lineSeriesView2.Dispose(); lineSeriesView2 = null; }


                // The chart holds its own reference to the bound table, so that table is disposed
                // and unbound here even though the field that owned it has already been cleared.
                if (chartTermStructure.DataSource != null)
                {
                    (chartTermStructure.DataSource as DataTable).Dispose();
                    chartTermStructure.DataSource = null;
                }
                if (chartTermStructure.Series != null)
                {
                    // The series added by LoadChartTermStructure are released before the
                    // collection is cleared.
                    for (int i = 0; i < chartTermStructure.Series.Count; i++)
                    {
                        chartTermStructure.Series[i].Dispose();
                    }
                    chartTermStructure.Series.Clear();
                }


                // Designer controls are disposed, but their fields are not set to null.
                if (splitterControl1 != null) { splitterControl1.Dispose(); }
                if (dockPanel1 != null) { dockPanel1.Dispose(); }
                if (xtraTabGongJuLan != null) { xtraTabGongJuLan.Dispose(); }
                if (xtraTabPage1 != null) { xtraTabPage1.Dispose(); }
                if (treeListColumnName != null) { treeListColumnName.Dispose(); }
                if (xtraTabPage2 != null) { xtraTabPage2.Dispose(); }
                if (panelControl2 != null) { panelControl2.Dispose(); }
                if (xtraTabChart != null) { xtraTabChart.Dispose(); }
                if (xtraTabPage3 != null) { xtraTabPage3.Dispose(); }
                if (panelControl3 != null) { panelControl3.Dispose(); }
                if (checkSpread != null) { checkSpread.Dispose(); }
                if (buttonDifferentCurve != null) { buttonDifferentCurve.Dispose(); }
                if (buttonDifferentDate != null) { buttonDifferentDate.Dispose(); }
                if (dateEdit != null) { dateEdit.Dispose(); }
                if (labelControl2 != null) { labelControl2.Dispose(); }
                if (xtraTabPage4 != null) { xtraTabPage4.Dispose(); }
                if (ucGridTermStructure != null) { ucGridTermStructure.Dispose(); }
                if (panelControl4 != null) { panelControl4.Dispose(); }
                if (checkGridSpread != null) { checkGridSpread.Dispose(); }
                if (checkKeyYear != null) { checkKeyYear.Dispose(); }
                if (barManager != null) { barManager.Dispose(); }
                if (bar1 != null) { bar1.Dispose(); }
                if (barButtonExtractData != null) { barButtonExtractData.Dispose(); }
                if (barButtonExportGraph != null) { barButtonExportGraph.Dispose(); }
                if (barButtonExportExcel != null) { barButtonExportExcel.Dispose(); }
                if (barButtonExportHisotry != null) { barButtonExportHisotry.Dispose(); }
                if (barButtonSaveTemp != null) { barButtonSaveTemp.Dispose(); }
                if (barButtonDeleteTemp != null) { barButtonDeleteTemp.Dispose(); }
                if (barButtonNewTemp != null) { barButtonNewTemp.Dispose(); }
                if (treeListColumnId != null) { treeListColumnId.Dispose(); }
                if (panelForward != null) { panelForward.Dispose(); }
                if (labelControl4 != null) { labelControl4.Dispose(); }
                if (comboBoxK != null) { comboBoxK.Dispose(); }
                if (labelControl3 != null) { labelControl3.Dispose(); }
                if (comboBoxN != null) { comboBoxN.Dispose(); }
                if (labelControl1 != null) { labelControl1.Dispose(); }
                if (chartTermStructure != null) { chartTermStructure.Dispose(); }
                if (labelControl5 != null) { labelControl5.Dispose(); }
                if (curveTitle != null) { curveTitle.Dispose(); }
                if (btn_ChangeChart != null) { btn_ChangeChart.Dispose(); }
                #endregion
                // The components container owns barManager and the popup menu created in InitMenu.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                // The base class is disposed last, after every field above has been released.
                base.Dispose(disposing);
            }
            catch (Exception e)
            {
                // Errors are written to the log and not rethrown, so a failing Dispose still
                // returns normally to its caller.
                LogWriter.Write("债券", "初始化错误：" + e.Message + "\r\n" + e.StackTrace, LogScope.Error);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            this.xyDiagramPane1 = new DevExpress.XtraCharts.XYDiagramPane();
            this.secondaryAxisY1 = new DevExpress.XtraCharts.SecondaryAxisY();
            this.series1 = new DevExpress.XtraCharts.Series();
            this.pointSeriesLabel1 = new DevExpress.XtraCharts.PointSeriesLabel();
            this.lineSeriesView1 = new DevExpress.XtraCharts.LineSeriesView();
            this.series2 = new DevExpress.XtraCharts.Series();
            this.sideBySideBarSeriesLabel1 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            this.sideBySideBarSeriesView1 = new DevExpress.XtraCharts.SideBySideBarSeriesView();
            this.pointSeriesLabel2 = new DevExpress.XtraCharts.PointSeriesLabel();
            this.lineSeriesView2 = new DevExpress.XtraCharts.LineSeriesView();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.dockPanel1 = new DevExpress.XtraEditors.GroupControl();
            this.xtraTabGongJuLan = new CyriTo.EMTabControl();
            this.xtraTabPage1 = new CyriTo.EMTabPage();
            this.xtraTabPage2 = new CyriTo.EMTabPage();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barButtonExtractData = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonExportGraph = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonExportExcel = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonExportHisotry = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonNewTemp = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSaveTemp = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDeleteTemp = new DevExpress.XtraBars.BarButtonItem();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.xtraTabChart = new CyriTo.EMTabControl();
            this.xtraTabPage3 = new CyriTo.EMTabPage();
            this.chartTermStructure = new DevExpress.XtraCharts.ChartControl();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.btn_ChangeChart = new DevExpress.XtraEditors.SimpleButton();
            this.curveTitle = new DevExpress.XtraEditors.LabelControl();
            this.panelForward = new DevExpress.XtraEditors.PanelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxK = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxN = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.checkSpread = new DevExpress.XtraEditors.CheckEdit();
            this.buttonDifferentCurve = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDifferentDate = new DevExpress.XtraEditors.SimpleButton();
            this.dateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage4 = new CyriTo.EMTabPage();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.checkGridSpread = new DevExpress.XtraEditors.CheckEdit();
            this.checkKeyYear = new DevExpress.XtraEditors.CheckEdit();
            this.ucGridTermStructure = new UCGridTableView();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            ((System.ComponentModel.ISupportInitialize)(this.dockPanel1)).BeginInit();
            this.dockPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabGongJuLan)).BeginInit();
            this.xtraTabGongJuLan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabChart)).BeginInit();
            this.xtraTabChart.SuspendLayout();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartTermStructure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyDiagramPane1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondaryAxisY1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pointSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sideBySideBarSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sideBySideBarSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pointSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelForward)).BeginInit();
            this.panelForward.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxK.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxN.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSpread.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit.Properties)).BeginInit();
            this.xtraTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkGridSpread.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkKeyYear.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // chartTermStructure
            // 
            this.chartTermStructure.SuspendLayout();
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.xtraTabGongJuLan);
            this.dockPanel1.Location = new System.Drawing.Point(0, 0);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Size = new System.Drawing.Size(326, 637);
            this.dockPanel1.Appearance.ForeColor = Color.Transparent;
            this.dockPanel1.Appearance.Options.UseForeColor = true;
            this.dockPanel1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.dockPanel1.AppearanceCaption.ForeColor = System.Drawing.Color.DarkGray;
            this.dockPanel1.AppearanceCaption.Options.UseFont = true;
            this.dockPanel1.AppearanceCaption.Options.UseForeColor = true;
            this.dockPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockPanel1.Location = new System.Drawing.Point(0, 0);
            this.dockPanel1.Size = new System.Drawing.Size(App.TreeWidth, 500);
            this.dockPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockPanel1.Text = "工具栏";

            this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Left;
            // 
            // xtraTabGongJuLan
            // 
            this.xtraTabGongJuLan.AlwaysShowClose = false;
            this.xtraTabGongJuLan.AlwaysShowMenuGlyph = false;
            this.xtraTabGongJuLan.ShowBorder = false;
            this.xtraTabGongJuLan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabGongJuLan.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabGongJuLan.HeaderPosition = CyriTo.TabHeaderPosition.Left;
            this.xtraTabGongJuLan.Location = new System.Drawing.Point(0, 0);
            this.xtraTabGongJuLan.LockTabControl = false;
            this.xtraTabGongJuLan.Name = "xtraTabGongJuLan";
            this.xtraTabGongJuLan.NewBackColor = System.Drawing.Color.Empty;
            this.xtraTabGongJuLan.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabGongJuLan.SelectedTabPageIndex = 0;
            this.xtraTabGongJuLan.Size = new System.Drawing.Size(318, 610);
            this.xtraTabGongJuLan.TabHeaderStyle = CyriTo.TabHeaderStyle.Style1;
            this.xtraTabGongJuLan.TabIndex = 2;
            this.xtraTabGongJuLan.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            this.xtraTabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Selected = true;
            this.xtraTabPage1.Size = new System.Drawing.Size(318, 590);
            this.xtraTabPage1.TabIndex = 0;
            this.xtraTabPage1.Text = "曲线";
            this.xtraTabPage1.Title = "曲线";
            this.xtraTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.xtraTabPage2.IsDrawn = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(318, 590);
            this.xtraTabPage2.TabIndex = 1;
            this.xtraTabPage2.Text = "我的模板";
            this.xtraTabPage2.Title = "我的模板";
            // 
            // treeListColumnName
            // 
            this.treeListColumnName.Caption = "name";
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 0;
            // 
            // treeListColumnId
            // 
            this.treeListColumnId.Caption = "treeListColumn2";
            this.treeListColumnId.FieldName = "Id";
            this.treeListColumnId.Name = "treeListColumnId";
            // 
            // barManager
            // 
            this.barManager.AllowQuickCustomization = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager.Form = this.panelControl2;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonExtractData,
            this.barButtonExportGraph,
            this.barButtonExportExcel,
            this.barButtonExportHisotry,
            this.barButtonSaveTemp,
            this.barButtonDeleteTemp,
            this.barButtonNewTemp});
            this.barManager.MaxItemId = 7;
            // 
            // bar1
            // 
            this.bar1.BarName = "Custom 2";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonExtractData),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonExportGraph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonExportExcel),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonExportHisotry),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonNewTemp),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonSaveTemp),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonDeleteTemp)});
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Custom 2";
            // 
            // barButtonExtractData
            // 
            this.barButtonExtractData.Caption = "提取数据";
            this.barButtonExtractData.Id = 0;
            this.barButtonExtractData.Name = "barButtonExtractData";
            this.barButtonExtractData.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonExtractData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExtractData_ItemClick);
            // 
            // barButtonExportGraph
            // 
            this.barButtonExportGraph.Caption = "导出图形";
            this.barButtonExportGraph.Id = 1;
            this.barButtonExportGraph.Name = "barButtonExportGraph";
            this.barButtonExportGraph.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonExportGraph.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExportGraph_ItemClick);
            // 
            // barButtonExportExcel
            // 
            this.barButtonExportExcel.Caption = "导出Excel";
            this.barButtonExportExcel.Id = 2;
            this.barButtonExportExcel.Name = "barButtonExportExcel";
            this.barButtonExportExcel.Enabled = false;
            this.barButtonExportExcel.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonExportExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExportExcel_ItemClick);
            // 
            // barButtonExportHisotry
            // 
            this.barButtonExportHisotry.Caption = "导出历史数据";
            this.barButtonExportHisotry.Id = 3;
            this.barButtonExportHisotry.Name = "barButtonExportHisotry";
            this.barButtonExportHisotry.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonExportHisotry.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExportHisotry_ItemClick);
            // 
            // barButtonNewTemp
            // 
            this.barButtonNewTemp.Caption = "新建模板";
            this.barButtonNewTemp.Id = 6;
            this.barButtonNewTemp.Name = "barButtonNewTemp";
            this.barButtonNewTemp.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonNewTemp.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            // 
            // barButtonSaveTemp
            // 
            this.barButtonSaveTemp.Caption = "保存模板";
            this.barButtonSaveTemp.Id = 4;
            this.barButtonSaveTemp.Name = "barButtonSaveTemp";
            this.barButtonSaveTemp.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonSaveTemp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSaveTemp_ItemClick);
            // 
            // barButtonDeleteTemp
            // 
            this.barButtonDeleteTemp.Caption = "删除模板";
            this.barButtonDeleteTemp.Id = 5;
            this.barButtonDeleteTemp.Name = "barButtonDeleteTemp";
            this.barButtonDeleteTemp.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonDeleteTemp.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.xtraTabChart);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(326, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(954, 637);
            this.panelControl2.TabIndex = 6;
            // 
            // xtraTabChart
            // 
            this.xtraTabChart.AlwaysShowClose = false;
            this.xtraTabChart.AlwaysShowMenuGlyph = false;
            this.xtraTabChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabChart.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabChart.HeaderPosition = CyriTo.TabHeaderPosition.Bottom;
            this.xtraTabChart.Location = new System.Drawing.Point(2, 31);
            this.xtraTabChart.LockTabControl = false;
            this.xtraTabChart.Name = "xtraTabChart";
            this.xtraTabChart.NewBackColor = System.Drawing.Color.Empty;
            this.xtraTabChart.SelectedTabPage = this.xtraTabPage3;
            this.xtraTabChart.SelectedTabPageIndex = 0;
            this.xtraTabChart.Size = new System.Drawing.Size(950, 604);
            this.xtraTabChart.TabHeaderStyle = CyriTo.TabHeaderStyle.Style1;
            this.xtraTabChart.TabIndex = 3;
            this.xtraTabChart.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPage3,
            this.xtraTabPage4});
            this.xtraTabChart.TabPageSelectionChanged += new CyriTo.EMTabPageChangedHandler(this.xtraTabControl_TabPageSelectionChanged);
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.xtraTabPage3.Controls.Add(this.chartTermStructure);
            this.xtraTabPage3.Controls.Add(this.panelControl3);
            this.xtraTabPage3.IsDrawn = true;
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Selected = true;
            this.xtraTabPage3.Size = new System.Drawing.Size(950, 584);
            this.xtraTabPage3.TabIndex = 0;
            this.xtraTabPage3.Text = "图形";
            this.xtraTabPage3.Title = "图形";
            // 
            // chartTermStructure
            // 
            this.chartTermStructure.Cursor = Cursors.Arrow;
            this.xyDiagram1.AxisX.GridLines.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            this.xyDiagram1.AxisX.GridLines.MinorLineStyle.Thickness = 3;
            this.xyDiagram1.AxisX.GridLines.Visible = true;
            this.xyDiagram1.AxisX.Range.Auto = false;
            this.xyDiagram1.AxisX.Range.MaxValueSerializable = "5";
            this.xyDiagram1.AxisX.Range.MinValueSerializable = "0";
            this.xyDiagram1.AxisX.Range.ScrollingRange.Auto = false;
            this.xyDiagram1.AxisX.Range.ScrollingRange.MaxValueSerializable = "4.5";
            this.xyDiagram1.AxisX.Range.ScrollingRange.MinValueSerializable = "-0.5";
            this.xyDiagram1.AxisX.Range.ScrollingRange.SideMarginsEnabled = true;
            this.xyDiagram1.AxisX.Range.SideMarginsEnabled = true;
            this.xyDiagram1.AxisX.Thickness = 2;
            this.xyDiagram1.AxisX.VisibleInPanesSerializable = "0";
            this.xyDiagram1.AxisY.GridLines.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            this.xyDiagram1.AxisY.GridLines.MinorLineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            this.xyDiagram1.AxisY.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xyDiagram1.AxisY.NumericOptions.Format = DevExpress.XtraCharts.NumericFormat.Percent;
            this.xyDiagram1.AxisY.NumericOptions.Precision = 4;
            this.xyDiagram1.AxisY.Range.AlwaysShowZeroLevel = false;
            this.xyDiagram1.AxisY.Range.ScrollingRange.SideMarginsEnabled = true;
            this.xyDiagram1.AxisY.Range.SideMarginsEnabled = false;
            this.xyDiagram1.AxisY.ScaleBreakOptions.SizeInPixels = 2;
            this.xyDiagram1.AxisY.Tickmarks.MinorVisible = false;
            this.xyDiagram1.AxisY.Tickmarks.Thickness = 2;
            this.xyDiagram1.AxisY.Title.Font = new System.Drawing.Font("Tahoma", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xyDiagram1.AxisY.Title.Text = "利率(%)";
            this.xyDiagram1.AxisY.Title.Visible = true;
            this.xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            this.xyDiagram1.DefaultPane.EnableAxisXScrolling = DevExpress.Utils.DefaultBoolean.True;
            this.xyDiagram1.DefaultPane.EnableAxisXZooming = DevExpress.Utils.DefaultBoolean.False;
            this.xyDiagram1.DefaultPane.ScrollBarOptions.XAxisScrollBarVisible = false;
            this.xyDiagram1.DefaultPane.Weight = 4.94300518134715D;
            this.xyDiagram1.PaneDistance = 0;
            // 
            // xyDiagramPane1
            // 
            this.xyDiagramPane1.EnableAxisXScrolling = DevExpress.Utils.DefaultBoolean.True;
            this.xyDiagramPane1.Name = "Pane 1";
            this.xyDiagramPane1.PaneID = 0;
            this.xyDiagramPane1.Weight = 3D;
            this.xyDiagram1.Panes.AddRange(new DevExpress.XtraCharts.XYDiagramPane[] {
            this.xyDiagramPane1});
            // 
            // secondaryAxisY1
            // 
            this.secondaryAxisY1.Alignment = DevExpress.XtraCharts.AxisAlignment.Near;
            this.secondaryAxisY1.AxisID = 0;
            this.secondaryAxisY1.GridLines.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            this.secondaryAxisY1.GridLines.MinorLineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            this.secondaryAxisY1.GridLines.Visible = true;
            this.secondaryAxisY1.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secondaryAxisY1.Label.TextColor = System.Drawing.Color.SaddleBrown;
            this.secondaryAxisY1.Name = "Secondary AxisY 1";
            this.secondaryAxisY1.NumericOptions.Format = DevExpress.XtraCharts.NumericFormat.Percent;
            this.secondaryAxisY1.NumericOptions.Precision = 4;
            this.secondaryAxisY1.Range.AlwaysShowZeroLevel = false;
            this.secondaryAxisY1.Range.ScrollingRange.SideMarginsEnabled = false;
            this.secondaryAxisY1.Range.SideMarginsEnabled = true;
            this.secondaryAxisY1.Thickness = 2;
            this.secondaryAxisY1.Tickmarks.MinorVisible = false;
            this.secondaryAxisY1.Title.Font = new System.Drawing.Font("Tahoma", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secondaryAxisY1.Title.Text = "利差(bp)";
            this.secondaryAxisY1.Title.TextColor = System.Drawing.Color.SaddleBrown;
            this.secondaryAxisY1.Title.Visible = true;
            this.secondaryAxisY1.VisibleInPanesSerializable = "0";
            this.xyDiagram1.SecondaryAxesY.AddRange(new DevExpress.XtraCharts.SecondaryAxisY[] {
            this.secondaryAxisY1});
            // 
            // chartTermStructure
            // 
            this.chartTermStructure.Diagram = this.xyDiagram1;
            this.chartTermStructure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartTermStructure.Legend.AlignmentHorizontal = DevExpress.XtraCharts.LegendAlignmentHorizontal.Center;
            this.chartTermStructure.Legend.AlignmentVertical = DevExpress.XtraCharts.LegendAlignmentVertical.BottomOutside;
            this.chartTermStructure.Legend.Border.Visible = false;
            this.chartTermStructure.Legend.Direction = DevExpress.XtraCharts.LegendDirection.LeftToRight;
            this.chartTermStructure.Legend.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chartTermStructure.Location = new System.Drawing.Point(0, 24);
            this.chartTermStructure.Name = "chartTermStructure";
            this.series1.ArgumentDataMember = "Column0";
            this.series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            this.pointSeriesLabel1.LineVisible = true;
            this.pointSeriesLabel1.Visible = false;
            this.series1.Label = this.pointSeriesLabel1;
            this.series1.Name = "Series 11";
            this.series1.ValueDataMembersSerializable = "Column1";
            this.lineSeriesView1.Color = System.Drawing.Color.White;
            this.lineSeriesView1.LineMarkerOptions.Visible = false;
            this.series1.View = this.lineSeriesView1;
            this.series2.ArgumentDataMember = "Column0";
            this.series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            this.sideBySideBarSeriesLabel1.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            this.sideBySideBarSeriesLabel1.LineVisible = true;
            this.sideBySideBarSeriesLabel1.Visible = false;
            this.series2.Label = this.sideBySideBarSeriesLabel1;
            this.series2.Name = "Series 3";
            this.series2.ShowInLegend = false;
            this.series2.ValueDataMembersSerializable = "Column3";
            this.sideBySideBarSeriesView1.AxisYName = "Secondary AxisY 1";
            this.sideBySideBarSeriesView1.BarWidth = 0.25D;
            this.sideBySideBarSeriesView1.PaneName = "Pane 1";
            this.series2.View = this.sideBySideBarSeriesView1;
            this.chartTermStructure.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            this.series1,
            this.series2};
            this.pointSeriesLabel2.LineVisible = true;
            this.chartTermStructure.SeriesTemplate.Label = this.pointSeriesLabel2;
            this.chartTermStructure.SeriesTemplate.View = this.lineSeriesView2;
            this.chartTermStructure.Size = new System.Drawing.Size(950, 560);
            this.chartTermStructure.TabIndex = 3;
            this.chartTermStructure.CustomPaint += new DevExpress.XtraCharts.CustomPaintEventHandler(this.chartTermStructure_CustomPaint);
            this.chartTermStructure.CustomDrawAxisLabel += new DevExpress.XtraCharts.CustomDrawAxisLabelEventHandler(this.chartTermStructure_CustomDrawAxisLabel);
            this.chartTermStructure.CustomDrawSeries += new DevExpress.XtraCharts.CustomDrawSeriesEventHandler(this.chartTermStructure_CustomDrawSeries);
            this.chartTermStructure.MouseLeave += new EventHandler(chartTermStructure_MouseLeave);
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.btn_ChangeChart);
            this.panelControl3.Controls.Add(this.curveTitle);
            this.panelControl3.Controls.Add(this.panelForward);
            this.panelControl3.Controls.Add(this.checkSpread);
            this.panelControl3.Controls.Add(this.buttonDifferentCurve);
            this.panelControl3.Controls.Add(this.buttonDifferentDate);
            this.panelControl3.Controls.Add(this.dateEdit);
            this.panelControl3.Controls.Add(this.labelControl2);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl3.Location = new System.Drawing.Point(0, 0);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(950, 24);
            this.panelControl3.TabIndex = 2;
            //
            //btn_ChangeChart
            //
            this.btn_ChangeChart.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_ChangeChart.Location = new System.Drawing.Point(854, 2);
            this.btn_ChangeChart.Name = "btn_ChangeChart";
            this.btn_ChangeChart.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.btn_ChangeChart.Size = new System.Drawing.Size(94, 20);
            this.btn_ChangeChart.TabIndex = 7;
            this.btn_ChangeChart.Text = "图形显示切换";
            this.btn_ChangeChart.Click += new System.EventHandler(this.btn_ChangeChart_Click);
            // 
            // curveTitle
            // 
            this.curveTitle.Location = new System.Drawing.Point(434, 5);
            this.curveTitle.Name = "curveTitle";
            this.curveTitle.Size = new System.Drawing.Size(84, 14);
            this.curveTitle.TabIndex = 6;
            this.curveTitle.Text = "选中曲线的名称";
            // 
            // panelForward
            // 
            this.panelForward.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelForward.Controls.Add(this.labelControl4);
            this.panelForward.Controls.Add(this.comboBoxK);
            this.panelForward.Controls.Add(this.labelControl3);
            this.panelForward.Controls.Add(this.comboBoxN);
            this.panelForward.Controls.Add(this.labelControl1);
            this.panelForward.Location = new System.Drawing.Point(434, 1);
            this.panelForward.Name = "panelForward";
            this.panelForward.Size = new System.Drawing.Size(227, 22);
            this.panelForward.TabIndex = 5;
            this.panelForward.Visible = false;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(205, 4);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(12, 14);
            this.labelControl4.TabIndex = 4;
            this.labelControl4.Text = "年";
            // 
            // comboBoxK
            // 
            this.comboBoxK.EditValue = "K";
            this.comboBoxK.Location = new System.Drawing.Point(147, 1);
            this.comboBoxK.MenuManager = this.barManager;
            this.comboBoxK.Name = "comboBoxK";
            this.comboBoxK.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxK.Properties.Items.AddRange(new object[] {
            "K",
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.comboBoxK.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxK.Size = new System.Drawing.Size(52, 21);
            this.comboBoxK.TabIndex = 3;
            this.comboBoxK.SelectedIndexChanged += new System.EventHandler(this.comboBoxK_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(117, 4);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(24, 14);
            this.labelControl3.TabIndex = 2;
            this.labelControl3.Text = "年后";
            // 
            // comboBoxN
            // 
            this.comboBoxN.EditValue = "1";
            this.comboBoxN.Location = new System.Drawing.Point(59, 1);
            this.comboBoxN.MenuManager = this.barManager;
            this.comboBoxN.Name = "comboBoxN";
            this.comboBoxN.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxN.Properties.Items.AddRange(new object[] {
            "N",
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.comboBoxN.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxN.Size = new System.Drawing.Size(52, 21);
            this.comboBoxN.TabIndex = 1;
            this.comboBoxN.SelectedIndexChanged += new System.EventHandler(this.comboBoxN_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "远期期限";
            // 
            // checkSpread
            // 
            this.checkSpread.EditValue = true;
            this.checkSpread.Location = new System.Drawing.Point(358, 3);
            this.checkSpread.Name = "checkSpread";
            this.checkSpread.Properties.Caption = "显示利差";
            this.checkSpread.Size = new System.Drawing.Size(78, 19);
            this.checkSpread.TabIndex = 4;
            this.checkSpread.CheckedChanged += new System.EventHandler(this.checkSpread_CheckedChanged);
            // 
            // buttonDifferentCurve
            // 
            this.buttonDifferentCurve.Location = new System.Drawing.Point(250, 2);
            this.buttonDifferentCurve.Name = "buttonDifferentCurve";
            this.buttonDifferentCurve.Size = new System.Drawing.Size(102, 20);
            this.buttonDifferentCurve.TabIndex = 3;
            this.buttonDifferentCurve.Text = "叠加不同曲线";
            this.buttonDifferentCurve.Click += new System.EventHandler(this.buttonDifferentCurve_Click);
            // 
            // buttonDifferentDate
            // 
            this.buttonDifferentDate.Location = new System.Drawing.Point(129, 2);
            this.buttonDifferentDate.Name = "buttonDifferentDate";
            this.buttonDifferentDate.Size = new System.Drawing.Size(110, 20);
            this.buttonDifferentDate.TabIndex = 2;
            this.buttonDifferentDate.Text = "叠加不同时间曲线";
            this.buttonDifferentDate.Click += new System.EventHandler(this.buttonDifferentDate_Click);
            // 
            // dateEdit
            // 
            this.dateEdit.EditValue = null;
            this.dateEdit.Location = new System.Drawing.Point(30, 3);
            this.dateEdit.Name = "dateEdit";
            this.dateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.dateEdit.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit.Size = new System.Drawing.Size(93, 21);
            this.dateEdit.TabIndex = 1;
            this.dateEdit.DateTimeChanged += new System.EventHandler(this.dateEdit_DateTimeChanged);
            this.dateEdit.KeyDown += dateEdit_KeyDown;

            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(4, 5);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(24, 14);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "日期";
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.xtraTabPage4.Controls.Add(this.panelControl4);
            this.xtraTabPage4.IsDrawn = true;
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Size = new System.Drawing.Size(950, 584);
            this.xtraTabPage4.TabIndex = 1;
            this.xtraTabPage4.Text = "数据";
            this.xtraTabPage4.Title = "数据";
            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.labelControl5);
            this.panelControl4.Controls.Add(this.checkGridSpread);
            this.panelControl4.Controls.Add(this.checkKeyYear);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl4.Location = new System.Drawing.Point(0, 0);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(950, 21);
            this.panelControl4.TabIndex = 0;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(209, 4);
            this.labelControl5.Size = new System.Drawing.Size(240, 14);
            this.labelControl5.Text = "请与中国债券信息网联系购买非关键年限数据";
            // 
            // checkGridSpread
            // 
            this.checkGridSpread.EditValue = true;
            this.checkGridSpread.Location = new System.Drawing.Point(120, 1);
            this.checkGridSpread.Name = "checkGridSpread";
            this.checkGridSpread.Properties.Caption = "显示利差";
            this.checkGridSpread.Size = new System.Drawing.Size(69, 19);
            this.checkGridSpread.CheckedChanged += new System.EventHandler(this.checkGridSpread_CheckedChanged);
            // 
            // checkKeyYear
            // 
            this.checkKeyYear.Location = new System.Drawing.Point(4, 1);
            this.checkKeyYear.Name = "checkKeyYear";
            this.checkKeyYear.Properties.Caption = "只显示关键年限";
            this.checkKeyYear.Size = new System.Drawing.Size(110, 19);
            this.checkKeyYear.TabIndex = 0;
            this.checkKeyYear.CheckedChanged += new System.EventHandler(this.checkKeyYear_CheckedChanged);
            // 
            // ucGridTermStructure
            // 
            this.ucGridTermStructure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTermStructure.GridControl = null;
            this.ucGridTermStructure.GridView = null;
            this.ucGridTermStructure.Location = new System.Drawing.Point(0, 21);
            this.ucGridTermStructure.Name = "ucGridTermStructure";
            this.ucGridTermStructure.Size = new System.Drawing.Size(950, 563);
            this.ucGridTermStructure.TabIndex = 1;
            // 
            // TermStructureMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.dockPanel1);
            InitLists();

            InitTreeList();
            curveTitle.Text = string.Empty;
            this.Size = new System.Drawing.Size(1280, 637);
            this.Load += new EventHandler(TermStructureMain_Load);

            this.chartTermStructure.ResumeLayout(false);
            this.dockPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabGongJuLan)).EndInit();
            this.xtraTabGongJuLan.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabChart)).EndInit();
            this.xtraTabChart.ResumeLayout(false);
            this.xtraTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dockPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyDiagramPane1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondaryAxisY1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pointSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sideBySideBarSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sideBySideBarSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pointSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTermStructure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            this.panelControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelForward)).EndInit();
            this.panelForward.ResumeLayout(false);
            this.panelForward.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxK.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxN.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSpread.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit.Properties)).EndInit();
            this.xtraTabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            this.panelControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkGridSpread.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkKeyYear.Properties)).EndInit();

            this.ResumeLayout(false);
        }

        #endregion
        #region Fields

        /// <summary>
        /// Designer-created controls. Each one is also disposed explicitly in Dispose.
        /// </summary>
        private SplitterControl splitterControl1;
        private GroupControl dockPanel1;
        private EMTabControl xtraTabGongJuLan;
        private EMTabPage xtraTabPage1;
        private TreeListColumn treeListColumnName;
        private EMTabPage xtraTabPage2;
        private PanelControl panelControl2;
        private EMTabControl xtraTabChart;
        private EMTabPage xtraTabPage3;
        private PanelControl panelControl3;
        private CheckEdit checkSpread;
        private SimpleButton buttonDifferentCurve;
        private SimpleButton buttonDifferentDate;
        private DateEdit dateEdit;
        private LabelControl labelControl2;
        private EMTabPage xtraTabPage4;
        /// <summary>
        /// Created in InitializeComponent, but added to the data tab only the first time that tab
        /// is selected, in xtraTabControl_TabPageSelectionChanged.
        /// </summary>
        private UCGridTableView ucGridTermStructure;
        private PanelControl panelControl4;
        private CheckEdit checkGridSpread;
        private CheckEdit checkKeyYear;
        private BarManager barManager;
        private Bar bar1;
        private BarButtonItem barButtonExtractData;
        private BarButtonItem barButtonExportGraph;
        private BarButtonItem barButtonExportExcel;
        private BarButtonItem barButtonExportHisotry;
        private BarButtonItem barButtonSaveTemp;
        private BarButtonItem barButtonDeleteTemp;
        /// <summary>
        /// It has no ItemClick handler and is visible only while the bar is being customised.
        /// </summary>
        private BarButtonItem barButtonNewTemp;
        #endregion
        private TreeListColumn treeListColumnId;
        private PanelControl panelForward;
        private LabelControl labelControl4;
        private ComboBoxEdit comboBoxK;
        private LabelControl labelControl3;
        private ComboBoxEdit comboBoxN;
        private LabelControl labelControl1;
        /// <summary>
        /// The chart has two panes. The default pane holds the yield lines on AxisY, and Panes[0]
        /// holds the spread bars on the secondary Y axis.
        /// </summary>
        private ChartControl chartTermStructure;
        private LabelControl labelControl5;
        /// <summary>
        /// Shows _selectTitle after a successful reply. Its X position depends on whether the
        /// forward-term panel is visible, since both use the same spot.
        /// </summary>
        private LabelControl curveTitle;
        private SimpleButton btn_ChangeChart;

        #region Init

        /// <summary>
        /// All setup happens in InitializeComponent, which also creates the shared lists and the
        /// tree control before any event can fire.
        /// </summary>
        public TermStructureMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the curve tree control around the designer columns. The tree stays empty until
        /// AddDataForTree binds m_TreeSource after the background read.
        /// </summary>
        private void InitTreeList()
        {
            #region 树形列表

            // A fresh TreeListBase is made here. Its inner treeList is cast to the DevExpress
            // TreeList to reach settings the wrapper does not expose.
            curvesTreeList = new TreeListBase();
            curvesTreeList.SuspendLayout();
            (curvesTreeList.treeList as DevExpress.XtraTreeList.TreeList).BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            (curvesTreeList.treeList as DevExpress.XtraTreeList.TreeList).Columns.AddRange(new TreeListColumn[] { treeListColumnName, treeListColumnId });
            curvesTreeList.Dock = DockStyle.Fill;
            (curvesTreeList.treeList as DevExpress.XtraTreeList.TreeList).KeyFieldName = "Id";
            curvesTreeList.Location = new Point(0, 0);
            curvesTreeList.Name = "curvesTreeList";
            (curvesTreeList.treeList as DevExpress.XtraTreeList.TreeList).OptionsBehavior.Editable = false;
            (curvesTreeList.treeList as DevExpress.XtraTreeList.TreeList).OptionsView.ShowColumns = false;
            (curvesTreeList.treeList as DevExpress.XtraTreeList.TreeList).OptionsView.ShowHorzLines = false;
            (curvesTreeList.treeList as DevExpress.XtraTreeList.TreeList).OptionsView.ShowIndentAsRowStyle = true;
            (curvesTreeList.treeList as DevExpress.XtraTreeList.TreeList).OptionsView.ShowIndicator = false;
            (curvesTreeList.treeList as DevExpress.XtraTreeList.TreeList).OptionsView.ShowVertLines = false;
            (curvesTreeList.treeList as DevExpress.XtraTreeList.TreeList).ParentFieldName = NAME_CURVE_NODE_PID;
            (curvesTreeList.treeList as DevExpress.XtraTreeList.TreeList).PreviewFieldName = "Name";
            (curvesTreeList.treeList as DevExpress.XtraTreeList.TreeList).RootValue = " ";
            curvesTreeList.Size = new Size(320, 589);
            curvesTreeList.TabIndex = 0;
            // Placed on the first tab of the left tool pane, next to the template tab.
            xtraTabPage1.Controls.Add(curvesTreeList);
            curvesTreeList.ResumeLayout(false);
            #endregion
        }

        #region 方法

        /// <summary>
        /// Reads the CurveBasic row. Column 0 holds the comma-separated key years, column 1 holds
        /// the K choices and column 2 holds the N choices. The N and K combos are refilled only
        /// when the N list has more than one entry. The first N entry becomes the default, and the
        /// last K entry is selected, so K starts in its "unset" position.
        /// </summary>
        private void SetKeyYearNKValue(DataTable dtSource)
        {
            //添加关键年限列表
            if (dtSource != null && dtSource.Rows.Count > 0)
            {
                // Table 0 of the reply is read from its first row only.
                LogWriter.Write("期限结构", "获取关键年限及NK值成功", LogScope.Debug);
                // The key-year string is kept both as raw text and, through
                // Transm_TermStructureKeyYear, as parsed doubles. The text feeds grid filters and
                // axis labels. The doubles feed the bar width and the grid cell masking.
                m_TermStructureKeyYear = dtSource.Rows[0][0].ToString();
                // Refreshes the double list together with the text, so both describe the same
                // curve.
                Transm_TermStructureKeyYear(m_TermStructureKeyYear);
                string apartKey = dtSource.Rows[0][2].ToString();
                string backKey = dtSource.Rows[0][1].ToString();
                // results is used only for its count. The combos below split the strings again to
                // get their items.
                IList<string> results = StringHelper.SplitString(apartKey, ',');
                IList<string> backs = StringHelper.SplitString(backKey, ',');
                // Both combos are cleared even when the new lists turn out to be too short to
                // refill. In that case the forward panel has no choices until another curve with N
                // and K values is loaded.
                this.comboBoxN.Properties.Items.Clear();
                this.comboBoxK.Properties.Items.Clear();
                // Only the N list's length decides whether the combos are refilled. The K list is
                // added as it stands.
                if (results != null && results.Count > 1)
                {
                    this.comboBoxN.Properties.Items.AddRange(StringHelper.SplitString(apartKey, ','));
                    this.comboBoxK.Properties.Items.AddRange(StringHelper.SplitString(backKey, ','));
                    // These programmatic index changes may raise the combo handlers, which pair N
                    // and K and can send a forward-term request of their own.
                    this.comboBoxN.SelectedIndex = 0;
                    this.comboBoxK.SelectedIndex = this.comboBoxK.Properties.Items.Count - 1;

                    //添加N值列表
                    m_TermStructureNKList.Clear();
                    // This is the first N item, since SelectedIndex was just set to 0.
                    string NValue = this.comboBoxN.SelectedItem.ToString();
                    string Code = string.Empty;
                    // The node is the one stored by the focus handler before the request was sent.
                    if (_currentSelectNode != null)
                    {
                        Code = _currentSelectNode.GetValue("Code").ToString();
                    }
                    // When no tree node is selected, the entry is stored under an empty-string
                    // code.
                    m_TermStructureNKList.Add(Code, NValue);
                }
            }
            else
            {
                LogWriter.Write("期限结构", "获取关键年限及NK值失败", LogScope.Debug);
                // With empty key-year text, the axis labels, the key-year dots and the bar filters
                // are skipped on the next chart rebuild.
                m_TermStructureKeyYear = string.Empty;
            }
        }

        /// <summary>
        /// Parses the key-year text into m_TermStructureKeyYearDouble. Empty pieces are skipped and
        /// non-numeric pieces are dropped silently. For example, "0.5,1,,x,2" becomes [0.5, 1, 2].
        /// The list is cleared first, so it never mixes two curves.
        /// </summary>
        private void Transm_TermStructureKeyYear(string yearStr)
        {
            // Cleared before parsing, even when yearStr is empty, so an empty string leaves an
            // empty list.
            m_TermStructureKeyYearDouble.Clear();
            string[] returnValue = yearStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (returnValue.Length > 0)
            {
                for (int i = 0; i < returnValue.Length; i++)
                {
                    double tempDouble = 0;
                    // TryParse uses the current culture, so the key-year text has to match that
                    // culture's number format to be kept.
                    if (double.TryParse(returnValue[i], out tempDouble))
                    {
                        m_TermStructureKeyYearDouble.Add(tempDouble);
                    }
                }
            }
        }

        /// <summary>
        /// 过滤数据源（第一个表为标准）
        /// </summary>
        /// <param name="dsSource"></param>
        /// <returns></returns>
        private bool FilterTermStructureSource(DataSet dsSource)
        {
            // Builds m_TermStructureDataSource from the curve tables of a reply whose basics table
            // is already gone. Table 0 is the reference curve. Any exception, such as a
            // non-numeric cell, ends in the catch and returns false.
            try
            {
                #region 只有一个数据源
                // Single-curve path. The table still gets four columns, so later code that assumes
                // a spread column at index 3 keeps working. Columns 2 and 3 stay DBNull.
                if (dsSource.Tables.Count == 1 || dsSource.Tables[1].Rows.Count == 0)
                {
                    // The old table is disposed before a new one is made. The chart stays bound to
                    // it until LoadChartTermStructure rebinds.
                    if (m_TermStructureDataSource != null)
                        m_TermStructureDataSource.Dispose();
                    m_TermStructureDataSource = new DataTable();
                    for (int i = 0; i < 4; i++)
                    {
                        // Every column is typed double, so DBNull is the only empty marker in the
                        // table.
                        m_TermStructureDataSource.Columns.Add("Column" + i, typeof(double));
                    }
                    // An empty filter makes Select() return all rows.
                    string keyFilterExpression = string.Empty;
                    // The filter key is the first code in the code list. The list must therefore
                    // be non-empty and in the same order as the tables.
                    string key = m_TermStructureCodeList[0];

                    if (m_TermStructureNKList.ContainsKey(key))
                    {
                        // For root "103" curves the rows carry an NK term in Column3. Only rows
                        // whose Column3 equals the selected N value (or the negative K value) are
                        // kept. If no NK entry exists, the filter is empty and Select() returns
                        // every row.
                        keyFilterExpression = "Column3=" + m_TermStructureNKList[key];
                    }
                    DataView dataView = dsSource.Tables[0].DefaultView;
                    // Sorting by Column1 (the term, in the source layout) makes the rows ascending
                    // by term. The merge in SetTermStructureDisplaySource depends on that order.
                    dataView.Sort = "Column1";
                    DataRow[] drKeyStandard = null;
                    // The root is read from model 0, so this assumes table 0 belongs to the first
                    // model.
                    if (m_TermStructureModelList[0].RootCode == "103" && dsSource.Tables[0].Columns.Contains("Column3"))
                    {
                        // ToTable copies the rows in the view's sorted order, so Select returns
                        // them ascending by term.
                        drKeyStandard = dataView.ToTable().Select(keyFilterExpression);
                    }
                    else
                    {
                        drKeyStandard = dataView.ToTable().Select();
                    }
                    // Each source row becomes one display row. Term and yield are parsed from
                    // text, so a non-numeric value throws into the catch.
                    for (int j = 0; j < drKeyStandard.Length; j++)
                    {
                        DataRow dr = m_TermStructureDataSource.NewRow();
                        // Source layout is [0]=date as OLE automation number, [1]=term, [2]=yield.
                        // The display table keeps only term and yield.
                        dr[0] = double.Parse(drKeyStandard[j][1].ToString());
                        dr[1] = double.Parse(drKeyStandard[j][2].ToString());
                        dr[2] = DBNull.Value;
                        dr[3] = DBNull.Value;
                        m_TermStructureDataSource.Rows.Add(dr);
                    }

                    return true;
                }
                #endregion
                #region 有2个及以上数据源
                // Multi-curve path. Empty tables are counted and then removed. The parallel code,
                // date and colour lists are trimmed at the same positions, so index i keeps
                // referring to the same curve everywhere.
                int tableCount = 0;
                // Filled in ascending order because the loop runs upward. The index shifting below
                // relies on that order.
                List<int> noDataTablesIndex = new List<int>();

                for (int i = 0; i < dsSource.Tables.Count; i++)
                {
                    // A null table and a table without rows are both treated as empty.
                    if (dsSource.Tables[i] == null || dsSource.Tables[i].Rows.Count < 1)
                    {
                        noDataTablesIndex.Add(i);
                    }
                    else
                    {
                        tableCount += 1;
                    }
                }

                // With data for only one curve or none, there is nothing to compare. Returning
                // false makes Refresh skip the grid and chart rebuild, so the previous display
                // stays.
                if (tableCount < 2)
                {
                    return false;
                }
                // noDataIndex counts the removals done so far, and finalDataIndex is the shifted
                // position of the next one.
                int noDataIndex = 0;
                int finalDataIndex = 0;
                foreach (int i in noDataTablesIndex)
                {
                    // Each earlier removal shifts the later indexes down by one. Example: if
                    // tables 1 and 3 are empty, the first pass removes index 1, and the second
                    // removes index 3-1=2.
                    finalDataIndex = i - noDataIndex;
                    // Each list is trimmed only while it holds more than one item. A list that is
                    // already down to one entry is left alone rather than emptied.
                    if (m_TermStructureCodeList.Count > 1)
                    {
                        m_TermStructureCodeList.RemoveAt(finalDataIndex);
                    }
                    if (m_TermStructureDateList.Count > 1)
                    {
                        m_TermStructureDateList.RemoveAt(finalDataIndex);
                    }
                    if (m_TermStructureColorList.Count > 1)
                    {
                        m_TermStructureColorList.RemoveAt(finalDataIndex);
                    }

                    // The table is removed after the lists, so all of them lose the same position
                    // in the same pass.
                    dsSource.Tables.RemoveAt(finalDataIndex);
                    noDataIndex += 1;
                }
                if (m_TermStructureDataSource != null)
                    m_TermStructureDataSource.Dispose();
                // Unlike the single-curve path, the column count here follows the number of curves
                // with data.
                m_TermStructureDataSource = new DataTable();
                // Two columns per remaining curve. With three curves that gives Column0..Column5:
                // term and reference yield, then yield and spread for curve 1, then yield and
                // spread for curve 2.
                for (int i = 0; i < tableCount * 2; i++)
                {
                    m_TermStructureDataSource.Columns.Add("Column" + i, typeof(double));
                }
                // The reference filter comes from the first code's NK entry, with the same rule as
                // the single-curve path.
                string filterExpression = string.Empty;
                string Key = m_TermStructureCodeList[0];
                if (m_TermStructureNKList.ContainsKey(Key))
                {
                    filterExpression = "Column3 = " + m_TermStructureNKList[Key] + "";
                }
                DataView dataViewStandard = dsSource.Tables[0].DefaultView;
                dataViewStandard.Sort = "Column1";
                DataRow[] drKeyStandard2 = null;
                if (m_TermStructureModelList[0].RootCode == "103" && dsSource.Tables[0].Columns.Contains("Column3"))
                {
                    drKeyStandard2 = dataViewStandard.ToTable().Select(filterExpression);
                }
                else
                {
                    drKeyStandard2 = dataViewStandard.ToTable().Select();
                }
                // Reused across iterations. It holds the rows of the curve being merged.
                DataRow[] drKey = null;
                // Curves from index 1 onward are merged one at a time against the same reference
                // rows. Each call may insert new term rows, so the row set grows to the union of
                // all terms.
                for (int i = 1; i < tableCount; i++)
                {
                    // If the code list is shorter than the table count, the previous Key is
                    // reused. The filter then falls back to that curve's NK value.
                    if (m_TermStructureCodeList.Count > i)
                    {
                        // Entry i is used as the NK key for table i, which relies on the code list
                        // having been trimmed in step with the tables above.
                        Key = m_TermStructureCodeList[i];
                    }
                    if (m_TermStructureNKList.ContainsKey(Key))
                    {
                        filterExpression = "Column3=" + m_TermStructureNKList[Key] + "";
                    }
                    else
                    {
                        // Without an NK entry for the code, the filter is cleared, so the previous
                        // curve's filter is not applied to this one.
                        filterExpression = string.Empty;
                    }
                    DataView dataView = dsSource.Tables[i].DefaultView;
                    dataView.Sort = "Column1";
                    // drKey points into this sorted copy, which is disposed once the merge is
                    // done.
                    DataTable dtStandard = dataView.ToTable();
                    // m_TermStructureModelList is indexed by the table index here. Removing empty
                    // tables above does not touch the model list, so the two stay aligned only
                    // when no enabled table was dropped.
                    if (m_TermStructureModelList[i].RootCode == "103" && dsSource.Tables[i].Columns.Contains("Column3"))
                    {
                        drKey = dtStandard.Select(filterExpression);
                    }
                    else
                    {
                        drKey = dtStandard.Select();
                    }

                    // Passing i places this curve's yield and spread in Column(2i) and
                    // Column(2i+1). Column1 is rewritten on every call with the same reference
                    // values.
                    SetTermStructureDisplaySource(drKeyStandard2, drKey, i);
                    if (dtStandard != null)
                    {
                        dtStandard.Dispose();
                        dtStandard = null;
                    }

                }

                // The date control is reset to the date the server actually returned for the
                // reference curve. That date can differ from the requested one when the requested
                // day has no data.
                dateEdit.DateTime = DateTime.FromOADate(double.Parse(dsSource.Tables[0].Rows[0][0].ToString()));

                //更新查询日期，保持修改起始日期后的N月N年和叠加不同日期曲线的曲线数据一致，通过返回的数据来确定

                {
                    int j = 0;
                    // j counts enabled models, so table j is paired with the j-th enabled model.
                    // Example: with models 0 and 2 enabled and model 1 disabled, table 0 dates
                    // model 0 and table 1 dates model 2, while the two dates land in date-list
                    // slots 0 and 1.
                    for (int i = 0; i < m_TermStructureModelList.Count && j < m_TermStructureDateList.Count; i++)
                    {
                        if (m_TermStructureModelList[i].IsEnabled)
                        {
                            // Cell [0][0] of every curve table holds the reply date as an OLE
                            // automation number.
                            DateTime date = DateTime.FromOADate(double.Parse(dsSource.Tables[j].Rows[0][0].ToString()));

                            m_TermStructureModelList[i].LoadDate = date;
                            m_TermStructureDateList[j] = date;
                            j++;
                        }
                    }
                }

                // The DataSet is disposed here only on the multi-curve path. The caller must not
                // use it after a successful return.
                dsSource.Dispose();
                // Nulling the parameter affects only this method's reference. The caller's
                // variable still points at the disposed set.
                dsSource = null;
                return true;
                #endregion
            }
            catch (Exception)
            {
                // Every exception is turned into false, with no log entry.
                return false;
            }
        }
        //将数据赋值给m_TermStructureModelList[i].LoadDate
        private void RefrashData()
        {
            // Copies each date into the model at the same index, but only when both lists have the
            // same length. Otherwise the models keep their dates.
            if (m_TermStructureModelList != null && m_TermStructureModelList.Count == m_TermStructureDateList.Count)
            {
                for (int i = 0; i < m_TermStructureModelList.Count; i++)
                {
                    m_TermStructureModelList[i].LoadDate = m_TermStructureDateList[i];
                }
            }
        }

        /// <summary>
        /// Builds one request string of '#'-separated commands. The first is CurveBasic for the
        /// selected node, followed by one CurveData command per enabled model. The reply DataSet
        /// comes back in the same order, with table 0 as the basics and then one table per enabled
        /// curve.
        /// </summary>
        private void LoadTermStructureSource()
        {
            #region 构建字符串
            // With no models nothing is sent, so no reply and no Refresh follow.
            if (m_TermStructureModelList == null || m_TermStructureModelList.Count < 1)
            {
                return;
            }
            string keys = string.Empty;
            // The code comes from the focused leaf, not from the models, so the basics describe
            // the curve selected in the tree.
            if (_currentSelectNode != null)
            {
                keys = _currentSelectNode.GetValue("Code").ToString();
            }
            // With no selected node the code part is empty, but the command is still sent so that
            // table 0 exists in the reply.
            string strQuery = "rpt name=CurveBasic code=" + keys;
            string parameters = string.Empty;
            string strQuery1 = "rpt name=CurveData";
            // Order matters. The reply tables follow the order of enabled models, and both
            // FilterTermStructureSource and SetChartDisplayTitles rely on it.
            foreach (TermStructureModel item in m_TermStructureModelList)
            {
                if (item.IsEnabled)
                {
                    if (!string.IsNullOrEmpty(parameters))
                    {
                        // Separators are added before every command except the first, so the
                        // string never starts or ends with '#'.
                        parameters = parameters.Trim() + "#";
                    }

                    {
                        // Roots other than "103" need only date, code and root code.
                        if (item.RootCode != "103")
                        {
                            // Dates are sent as yyyyMMdd. For example, a LoadDate of the 5th of
                            // March of some year is sent as YYYY0305.
                            parameters = parameters + strQuery1 + " date=" + item.LoadDate.ToString("yyyyMMdd") + " code=" + item.BondCode + " rootCode=" + item.RootCode;
                        }
                        else
                        {
                            string keyYear = string.Empty;
                            // keyYear follows the N/K rule: the model's own NKValue when N has no
                            // choices, the N text when N is set, and "-" plus the K text when N is
                            // in its last, unset slot.
                            if (this.comboBoxN.Properties.Items.Count == 0)
                            {
                                keyYear = item.NKValue;
                            }
                            else
                            {
                                //T-N,交易市场选择等于N即银行间市场,N值可以为1、2、3、4、5，缺省为1
                                if (this.comboBoxN.SelectedIndex != this.comboBoxN.Properties.Items.Count - 1)
                                {
                                    keyYear = this.comboBoxN.Text;
                                }
                                //T-N-K,交易市场选择等于空即全部市场,N值可以为1、2、3、4、5，缺省为1；K值可以为1、2、3、4、5，缺省为5
                                else
                                {
                                    keyYear = "-" + this.comboBoxK.Text;
                                }
                            }
                            // The command has the same shape as for other roots.
                            parameters = parameters + strQuery1 + " date=" + item.LoadDate.ToString("yyyyMMdd") + " code=" + item.BondCode + " rootCode=" + item.RootCode;
                        }
                    }

                }
            }
            // The log entry lists only the curve commands, not the CurveBasic part.
            LogWriter.Write("期限结构", "加载期限结构数据源" + parameters, LogScope.Debug);

            // The reply arrives on a worker thread. DealData marshals it back to the UI thread.
            Requestor.AsyncBindDataSource<DataSet>(strQuery + "#" + parameters, DealData, "Bond");

            #endregion
        }

        /// <summary>
        /// Invoke blocks the worker until Refresh has finished on the UI thread. The control must
        /// therefore still have a live handle when the reply arrives.
        /// </summary>
        private void DealData(DataSet dsSource)
        {
            // The lambda captures dsSource, so Refresh receives the same DataSet on the UI thread.
            SetDataForControlDelegate setDataDelegate = new SetDataForControlDelegate(() => { Refresh(dsSource); });
            Invoke(setDataDelegate);
        }

        /// <summary>
        /// Applies a reply. It rebuilds the table and chart, then snapshots the model list
        /// according to _getDataType: 0 for a new curve, 1 for a forward-term change, 2 for
        /// overlaid dates, 3 for overlaid curves, 4 for a template. The snapshots are what the
        /// overlay dialogs later restore from.
        /// </summary>
        private void Refresh(DataSet dsSource)
        {
            #region 获取数据
            // If the check fails, the grid and chart are left as they were, but the snapshot step
            // below still runs with the current _getDataType.
            if (CheckData(dsSource))
            {
                //刷新标题
                curveTitle.Text = this._selectTitle;
                // For these roots the key years are not taken from CurveBasic. Every term present
                // in the merged table becomes a key year, so all points are marked and labelled.
                if (_rootCode == "108" || _rootCode == "111" || _rootCode == "112" || _rootCode == "113" || _rootCode == "114")
                {
                    // Example: merged terms 7, 14 and 30 give "7,14,30", so every row becomes a
                    // key year.
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < m_TermStructureDataSource.Rows.Count; i++)
                    {
                        sb.Append(m_TermStructureDataSource.Rows[i]["Column0"].ToString());
                        sb.Append(",");
                    }
                    m_TermStructureKeyYear = sb.ToString().TrimEnd(',');
                    Transm_TermStructureKeyYear(m_TermStructureKeyYear);
                }
                if (_rootCode == "105" || _rootCode == "110")
                {
                    // These roots use a fixed key-year list.
                    m_TermStructureKeyYear = "0.5,1,2,3,4,5,6,7,8,9,10,15,20,30";
                    Transm_TermStructureKeyYear(m_TermStructureKeyYear);
                }
                //清空之前保存的关键点
                if (m_TermStructureDataSource != null && m_TermStructureDataSource.Rows.Count > 0)
                {
                    // Cleared only when there is data to redraw. DrawPoint clears it again on each
                    // paint.
                    _keyPoint.Clear();
                }
                // The grid goes first. The chart rebuild swallows its own errors, so it cannot
                // stop the grid update.
                LoadGridTermStructure();//刷新表格 
                LoadChartTermStructure();//刷新图形
            }
            #endregion
            #region 添加到各个列表中
            // Type 0 follows a new tree selection.
            if (_getDataType == 0)//前端加按钮
            {
                //当为五条曲线时，后面的曲线日期依次为第二条曲线往前推若干周
                if (m_TermStructureModelList.Count == 5)
                {
                    // Example: model 1 dated D gives models 2, 3 and 4 the dates D-7, D-14 and
                    // D-21. The steps count from model 1, not model 0.
                    for (int i = 2; i < m_TermStructureModelList.Count; i++)
                    {
                        m_TermStructureModelList[i].LoadDate = m_TermStructureModelList[1].LoadDate.AddDays(-7 * (i - 1));
                    }
                }

                if (m_TermStructureModelListForDate != null)
                {
                    m_TermStructureModelListForDate.Clear();
                }
                // Clones keep the snapshot apart from later edits to the working list.
                m_TermStructureModelListForDate = new List<TermStructureModel>();
                foreach (TermStructureModel tempModel in m_TermStructureModelList)
                {
                    TermStructureModel model = tempModel.Clone();
                    m_TermStructureModelListForDate.Add(model);
                }
                // The one-shot MouseEnter handler is attached again. Crosshair bounds are then
                // recomputed against the freshly laid-out chart on the next hover.
                chartTermStructure.MouseEnter += chartTermStructure_MouseEnter;
            }
            else if (_getDataType == 1)//日期选择
            {
                // At least two models are needed to fill the first two dates.
                if (m_TermStructureModelList.Count > 1)
                {
                    _dateList.Clear();
                    _dateList.Add(m_TermStructureModelList[0].LoadDate);
                    _dateList.Add(m_TermStructureModelList[1].LoadDate);
                    // _dateList always ends up with five entries. Entries 2..4 continue the weekly
                    // step back from model 1.
                    for (int i = 2; i < 5; i++)
                    {
                        _dateList.Add(m_TermStructureModelList[1].LoadDate.AddDays(-7 * (i - 1)));
                    }
                    m_SelectedColorAndDate.Clear();
                    // The dictionary is keyed by colour. Two models that share a DisplayColor
                    // would throw on the second Add.
                    m_SelectedColorAndDate.Add(m_TermStructureModelList[0].DisplayColor, m_TermStructureModelList[0].LoadDate);
                    // Only the first two models get colour-and-date entries.
                    m_SelectedColorAndDate.Add(m_TermStructureModelList[1].DisplayColor, m_TermStructureModelList[1].LoadDate);
                }
                #region//处理较旧的数据
                // A fresh snapshot is taken even when fewer than two models exist.
                m_TermStructureModelListForDate = new List<TermStructureModel>();
                foreach (TermStructureModel tempModel in m_TermStructureModelList)
                {
                    TermStructureModel model = tempModel.Clone();
                    m_TermStructureModelListForDate.Add(model);
                }
                // The snapshot may hold fewer than five models. The index failure is swallowed so
                // the rest of the refresh still applies.
                try
                {
                    for (int i = 2; i < 5; i++)
                    {
                        // Example: if model 1 is dated D, snapshot models 2 to 4 get D-7, D-14 and
                        // D-21, matching _dateList above.
                        m_TermStructureModelListForDate[i].LoadDate = m_TermStructureModelListForDate[1].LoadDate.AddDays(-7 * (i - 1));
                    }
                }
                catch (Exception)
                {
                }
                #endregion
            }
            else if (_getDataType == 2)//曲线选择
            {
                // Type 2 follows the overlay-dates dialog, and only the date snapshot is
                // refreshed.
                m_TermStructureModelListForDate = new List<TermStructureModel>();
                foreach (TermStructureModel tempModel in m_TermStructureModelList)
                {
                    TermStructureModel model = tempModel.Clone();
                    m_TermStructureModelListForDate.Add(model);
                }
            }
            else if (_getDataType == 3)
            {
                // Type 3 follows the overlay-curves dialog, and only the curve snapshot is
                // refreshed.
                m_TermStructureModelListForCurve = new List<TermStructureModel>();
                foreach (TermStructureModel tempModel in m_TermStructureModelList)
                {
                    TermStructureModel model = tempModel.Clone();
                    m_TermStructureModelListForCurve.Add(model);
                }
            }
            else if (_getDataType == 4)
            {
                // The module is found by name. If no module with the current node's name exists,
                // module stays null.
                string tempName = _userModuleTree.CurrentNode.GetValue("Name").ToString();
                // Stays null when no module has the node's name. Nothing below changes then.
                TermStructureModule module = null;
                foreach (TermStructureModule tempModule in _userModuleTree.Modules)
                {
                    if (tempModule.Name == tempName)
                    {
                        module = tempModule;
                        break;
                    }
                }
                if (module != null && module.TermStructureModel.Count > 0)
                {
                    bool visible = false;
                    // The forward-term panel is shown only when the template's first curve is root
                    // "103". When hidden, the curve title moves into the panel's place. When
                    // shown, the title sits to its right at x=653.
                    if (module.TermStructureModel[0].RootCode == "103")
                    {
                        visible = true;
                    }
                    else
                    {
                        visible = false;
                    }
                    // The panel shows N and K only when the template's first curve has root "103".
                    this.panelForward.Visible = visible;
                    if (!visible)
                    {
                        this.curveTitle.Location = new Point(panelForward.Location.X, this.curveTitle.Location.Y);
                    }
                    else
                    {
                        this.curveTitle.Location = new Point(653, this.curveTitle.Location.Y);
                    }
                }
            }

            #endregion



        }
        /// <summary>
        /// Validates a reply. It needs at least the basics table plus one curve table, and the
        /// first curve table must have rows, or the user is told the date has no data. For a new
        /// curve it reads the key years and N/K from table 0. It then removes table 0, so the
        /// remaining tables line up with the curves.
        /// </summary>
        private bool CheckData(DataSet dsSource)
        {
            // A missing DataSet, or one without any curve table, is logged and ignored.
            if (dsSource == null || dsSource.Tables.Count < 2)
            {
                LogWriter.Write("期限结构", "加载期限结构数据源失败！", LogScope.Debug);
                return false;
            }
            // Only the first curve table is checked here. Empty later tables are dropped in
            // FilterTermStructureSource.
            if (dsSource.Tables[1].Rows.Count == 0)
            {
                // The message box opens on the UI thread, since Refresh runs there through Invoke.
                App.ShowMessageBox("系统提示", "该日期没有数据，请重新设置！", MessageBoxButtonType.OK, MessageBoxFormType.Stop);
                return false;
            }
            #region 提取关键年限和定义N、K
            // Other request types keep the key years and N/K that are already loaded.
            if (_getDataType == 0)
            {
                // A copy is passed because table 0 is removed from the DataSet right after.
                SetKeyYearNKValue(dsSource.Tables[0].Copy());//获取关键年限和N、K

            }
            #endregion
            #region 刷新图形和数据
            // After this removal, table index i refers to curve i.
            dsSource.Tables.RemoveAt(0);
            int tableCount = 0;
            for (int i = 0; i < dsSource.Tables.Count; i++)
            {
                if (dsSource.Tables[i] != null && dsSource.Tables[i].Rows.Count > 0)
                {
                    tableCount += 1;
                }
            }
            LogWriter.Write("期限结构", "加载期限结构数据源成功", LogScope.Debug);
            // The result of the merge becomes the result of the check.
            return FilterTermStructureSource(dsSource);
            #endregion
        }

        /// <summary>
        /// Assigns legend text to the first series only. Line series are added first, one per
        /// curve, so series index i matches the i-th enabled model. The text reads
        /// "name(type)[yyyy-MM-dd]", and the type in brackets is omitted when empty.
        /// </summary>
        private void SetChartDisplayTitles()
        {
            // Counts enabled models, so i indexes the chart's line series in the order they were
            // added.
            int i = 0;
            for (int j = 0; j < m_TermStructureModelList.Count; j++)
            {
                if (m_TermStructureModelList[j].IsEnabled)
                {
                    // Example: a model named A with type B and date D gives "A(B)[D]". With no
                    // type it gives "A[D]".
                    string bondType = string.IsNullOrEmpty(m_TermStructureModelList[j].BondType) ? string.Empty : "(" + m_TermStructureModelList[j].BondType + ")";
                    chartTermStructure.Series[i].LegendText = m_TermStructureModelList[j].BondName + "" + bondType + "[" + m_TermStructureModelList[j].LoadDate.ToString("yyyy-MM-dd") + "]";
                    i++;
                }
            }
        }

        /// <summary>
        /// Builds the grid column spec that UCGridTableView parses. Bands are separated by '^'.
        /// Each band lists "ColumnN|caption" pairs and ends with the band title.
        /// </summary>
        private void SetGridDisplayTitles()
        {
            // Example for two enabled models: "Column0|期限(年), ^Column1|利率(%),A[D1]" followed by
            // "^Column2|利率(%),Column3|利差(bp),B[D2]".
            for (int i = 0; i < m_TermStructureModelList.Count; i++)
            {
                if (m_TermStructureModelList[i].IsEnabled)
                {
                    string bond = string.IsNullOrEmpty(m_TermStructureModelList[i].BondType) ? string.Empty : "(" + m_TermStructureModelList[i].BondType + ")";

                    // Model 0's band carries the term column and the reference yield. Assigning
                    // the string here restarts the spec and drops any earlier text.
                    if (i == 0)
                    {
                        // These roots measure terms in days, so the term column caption changes
                        // accordingly.
                        if (_rootCode == "108" || _rootCode == "111" || _rootCode == "112" || _rootCode == "113" || _rootCode == "114")
                        {
                            this.m_GridColumnInfo = "Column0|期限(天), ^Column1|利率(%)," + m_TermStructureModelList[i].BondName + bond + "[" + m_TermStructureModelList[i].LoadDate.ToString("yyyy-MM-dd") + "]";
                        }
                        else
                        {
                            this.m_GridColumnInfo = "Column0|期限(年), ^Column1|利率(%)," + m_TermStructureModelList[i].BondName + bond + "[" + m_TermStructureModelList[i].LoadDate.ToString("yyyy-MM-dd") + "]";
                        }
                    }
                    else
                    {
                        // Band columns for model i are Column(2i) and Column(2i+1). This uses the
                        // model index, not the enabled count, so a disabled model in the middle
                        // would shift captions against the data columns.
                        this.m_GridColumnInfo = m_GridColumnInfo + "^Column" + (i * 2) + "|利率(%),Column" + (i * 2 + 1) + "|利差(bp)," + m_TermStructureModelList[i].BondName + bond + "[" + m_TermStructureModelList[i].LoadDate.ToString("yyyy-MM-dd") + "]";
                    }
                }
            }
        }

        /// <summary>
        /// Returns the index of the row whose Column0 equals term, inserting a new row if none
        /// exists. Rows are kept in ascending term order. Example: with terms [1, 3], asking for 2
        /// inserts at index 1 and returns 1, and asking for 5 appends at index 2.
        /// </summary>
        private int GetTermStructureDisplaySourceRowIndex(double term)
        {
            // An empty table gets the term as its first row.
            if (m_TermStructureDataSource.Rows.Count == 0)
            {
                DataRow drNew = m_TermStructureDataSource.NewRow();
                drNew[0] = term;
                m_TermStructureDataSource.Rows.Add(drNew);
                return 0;

            }
            double preTerms = 0;
            // A linear scan over the sorted rows. The first row with a larger term marks the
            // insert position.
            for (int i = 0; i < m_TermStructureDataSource.Rows.Count; i++)
            {
                // Each stored term is parsed from its text form before it is compared.
                preTerms = double.Parse(m_TermStructureDataSource.Rows[i][0].ToString());

                // Exact double comparison. Terms must come from the same parsing path to match,
                // otherwise near-equal values produce duplicate rows.
                if (preTerms == term)
                {
                    return i;
                }
                else if (preTerms < term)
                {
                    continue;
                }
                else if (preTerms > term)
                {
                    DataRow drNew = m_TermStructureDataSource.NewRow();
                    drNew[0] = term;
                    m_TermStructureDataSource.Rows.InsertAt(drNew, i);//在之前插入条数据
                    // The new row holds only the term. The caller fills in yields and spreads.
                    return i;
                }
            }
            DataRow drForN = m_TermStructureDataSource.NewRow();
            drForN[0] = term;

            m_TermStructureDataSource.Rows.Add(drForN);
            // term is larger than every existing term, so the new row is last.
            return m_TermStructureDataSource.Rows.Count - 1;
        }

        /// <summary>
        /// Merges the reference rows with one other curve's rows, both sorted by term, and writes
        /// into columns 1, 2c and 2c+1 for curve c. When both share a term, the spread is computed.
        /// A term present on only one side gets that side's value alone.
        /// </summary>
        private void SetTermStructureDisplaySource(DataRow[] drKeyStandard, DataRow[] drKey, int columnIndex)
        {
            double compareTermsStandard = 0;
            double compareTermsCurrent = 0;

            double nowShowYield = 0;
            double nowShowSpread = 0;
            string[] tempShowKeyYears = StringHelper.SplitString(m_TermStructureKeyYear, ',');

            int insertIndex = 0;

            // A curve with no rows, or an empty reference, contributes nothing, and the table is
            // left as it was.
            if ((drKey == null || drKeyStandard == null || drKey.Length == 0 || drKeyStandard.Length == 0))
            {
                return;
            }
            // The loop runs until both sides are exhausted. Once one side is
            // exhausted, the other side's remaining rows are written through the first branch.
            int rowCount = (drKeyStandard.Length > drKey.Length ? drKeyStandard.Length : drKey.Length);
            int standardIndex = 0;
            int currentIndex = 0;
            // Example: reference terms [1, 2] and curve terms [1, 3]. Pass 1 matches at 1 and
            // writes both yields and the spread. Pass 2 sees 3 > 2, writes the reference yield at
            // 2 and advances the reference, which is now exhausted. Pass 3 takes the one-side
            // branch and writes the curve yield at 3, with Column1 cleared.
            while (standardIndex < drKeyStandard.Length || currentIndex < drKey.Length)
            {
                // True when exactly one side still has rows.
                if ((standardIndex >= drKeyStandard.Length && currentIndex < drKey.Length) ||
                    (standardIndex < drKeyStandard.Length && currentIndex >= drKey.Length))
                {
                    if (standardIndex >= drKeyStandard.Length)
                    {
                        compareTermsCurrent = double.Parse(drKey[currentIndex][1].ToString());
                        insertIndex = GetTermStructureDisplaySourceRowIndex(compareTermsCurrent);
                        nowShowYield = double.Parse(drKey[currentIndex][2].ToString());

                        // Rounded to four decimals, the precision the grid shows.
                        nowShowYield = Math.Round(nowShowYield, 4);
                        // The reference side has run out. Column1 is cleared for this term, so the
                        // reference line does not show a point there.
                        m_TermStructureDataSource.Rows[insertIndex][1] = DBNull.Value;
                        m_TermStructureDataSource.Rows[insertIndex][columnIndex * 2] = nowShowYield;
                        m_TermStructureDataSource.Rows[insertIndex][columnIndex * 2 + 1] = DBNull.Value;
                        currentIndex += 1;
                    }
                    else if (currentIndex >= drKey.Length)
                    {
                        compareTermsStandard = double.Parse(drKeyStandard[standardIndex][1].ToString());
                        // Rows are found or inserted by term, so a term first met here still lands
                        // in sorted position.
                        insertIndex = GetTermStructureDisplaySourceRowIndex(compareTermsStandard);
                        nowShowSpread = double.Parse(drKeyStandard[standardIndex][2].ToString());

                        nowShowSpread = Math.Round(nowShowSpread, 4);
                        // The other curve has run out. Only the reference yield is written at this
                        // term, and the curve's yield and spread stay empty.
                        m_TermStructureDataSource.Rows[insertIndex][1] = nowShowSpread;
                        m_TermStructureDataSource.Rows[insertIndex][columnIndex * 2] = DBNull.Value;
                        m_TermStructureDataSource.Rows[insertIndex][columnIndex * 2 + 1] = DBNull.Value;
                        standardIndex += 1;
                    }
                }
                else
                {
                    // Both sides still have rows here, so both comparisons read fresh terms.
                    if (standardIndex < drKeyStandard.Length)
                    {
                        compareTermsStandard = double.Parse(drKeyStandard[standardIndex][1].ToString());
                    }
                    if (currentIndex < drKey.Length)
                    {
                        compareTermsCurrent = double.Parse(drKey[currentIndex][1].ToString());
                    }
                    // Only one of the three comparisons below may match in one pass. The indexes
                    // advance inside each branch, so a later branch can see updated values.
                    if (compareTermsCurrent == compareTermsStandard)
                    {
                        // nowShowSpread holds the reference yield here, not a spread.
                        insertIndex = GetTermStructureDisplaySourceRowIndex(compareTermsCurrent);
                        nowShowYield = double.Parse(drKey[currentIndex][2].ToString());
                        nowShowSpread = double.Parse(drKeyStandard[standardIndex][2].ToString());
                        nowShowYield = Math.Round(nowShowYield, 4);
                        nowShowSpread = Math.Round(nowShowSpread, 4);
                        // Column1 gets the reference yield for this shared term.
                        m_TermStructureDataSource.Rows[insertIndex][1] = nowShowSpread;
                        m_TermStructureDataSource.Rows[insertIndex][columnIndex * 2] = nowShowYield;
                        // Spread in basis points, on yields given in percent. For example, a
                        // reference of 2.5000 and a curve of 2.7350 give (2.7350-2.5000)*100 =
                        // 23.5 bp. BAR_WIDTH_RATIO is used here as the percent-to-bp factor.
                        m_TermStructureDataSource.Rows[insertIndex][columnIndex * 2 + 1] = (nowShowYield - nowShowSpread) * BAR_WIDTH_RATIO;
                        standardIndex += 1;
                        currentIndex += 1;
                    }
                    // The other curve has a term the reference lacks. Its yield is written with no
                    // spread, and the reference is not advanced.
                    if (compareTermsCurrent < compareTermsStandard)
                    {
                        insertIndex = GetTermStructureDisplaySourceRowIndex(compareTermsCurrent);
                        if (currentIndex < drKey.Length)
                        {
                            m_TermStructureDataSource.Rows[insertIndex][columnIndex * 2] = double.Parse(drKey[currentIndex][2].ToString());
                            currentIndex += 1;
                        }
                        else
                        {
                            standardIndex += 1;
                        }
                    }
                    if (compareTermsCurrent > compareTermsStandard)
                    {
                        // The reference has a term the other curve lacks. The reference yield is
                        // written, and the curve's cells stay as they are.
                        insertIndex = GetTermStructureDisplaySourceRowIndex(compareTermsStandard);
                        if (standardIndex < drKeyStandard.Length)
                        {
                            m_TermStructureDataSource.Rows[insertIndex][1] = double.Parse(drKeyStandard[standardIndex][2].ToString());
                            standardIndex += 1;
                        }
                        else
                        {
                            currentIndex += 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 加载表格
        /// </summary>
        private void LoadGridTermStructure()
        {
            // Must run first, because CreateGridControl reads m_GridColumnInfo.
            SetGridDisplayTitles();
            this.ucGridTermStructure.GridShowIndicator = true;
            // On an empty table the grid is not rebuilt, but the key-year filter below still runs
            // against the existing grid.
            if (m_TermStructureDataSource != null && m_TermStructureDataSource.Rows.Count > 0)
            {
                try
                {
                    // The band layout comes from the spec. The same table object is also the
                    // chart's data.
                    this.ucGridTermStructure.CreateGridControl(GridShowStyle.BandGridView, m_GridColumnInfo, m_TermStructureDataSource);
                    // The draw handler is attached after CreateGridControl, so it goes onto the
                    // newly created view.
                    this.ucGridTermStructure.GridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
                }
                catch (Exception)
                {
                    // The exception is rethrown unchanged, so a grid failure propagates out of
                    // Refresh.
                    throw;
                }
            }
            // Setting Checked may raise checkKeyYear_CheckedChanged, which applies the same
            // filter. The block below then applies it again.
            checkKeyYear.Checked = true;
            #region 只显示关键年限
            if (checkKeyYear.Checked == true)
            {
                // Example: key years "0.5,1,2" give the filter "[Column0] in (0.5,1,2)".
                this.ucGridTermStructure.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column0] in (" + m_TermStructureKeyYear + ")");
            }
            else
            {
                // The filter is removed, so every term is shown.
                this.ucGridTermStructure.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, String.Empty);
            }
            #endregion
        }

        /// <summary>
        /// 绘制前自定义数据格式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // DBNull.ToString() is the empty string, so this check treats empty text and DBNull
            // the same way.
            if (e.CellValue == null || e.CellValue.ToString() == DBNull.Value.ToString())
            {
                // Missing values are shown as "--".
                e.DisplayText = "--";
                return;
            }
            //标准,保留四位小数
            if (e.CellValue != null && !string.IsNullOrEmpty(e.CellValue.ToString()))
            {
                // Example: 2.735 is displayed as "2.7350".
                e.DisplayText = double.Parse(e.CellValue.ToString()).ToString("f4");
            }
            else
            {
                e.DisplayText = "--";
            }
            DataRow dr = this.ucGridTermStructure.GridView.GetDataRow(e.RowHandle);
            // Masking needs a row and key years. Without them the formatted value stands.
            if (dr == null || string.IsNullOrEmpty(m_TermStructureKeyYear))
            {
                return;
            }

            string term = dr[0].ToString();
            // The mask applies only under the root whose name contains this literal, and only to
            // terms outside the key years.
            if (_currentSelectNode != null && _currentSelectNode.RootNode.GetValue("Name").ToString().Contains("中债"))
            {
                double dou = 0;
                if (double.TryParse(term, out dou))
                {
                    if (!m_TermStructureKeyYearDouble.Contains(dou))
                    {
                        // This one curve title is exempt, so all its terms stay visible.
                        if (_selectTitle == "银行间固定利率国债收益率曲线")
                        {
                            return;
                        }
                        // Masking applies only when Authentication.IsDebtMember is false.
                        if (!Authentication.IsDebtMember)
                        {
                            // A banded view is a GridView subclass, so the cast gives its column
                            // collection.
                            DevExpress.XtraGrid.Views.Grid.GridView gv = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                            // ColumnHandle counts from 0, so Count-1 is the last column.
                            if (e.Column.ColumnHandle == gv.Columns.Count - 1)
                            {
                                // The last column shows a fixed zero instead of the value.
                                e.DisplayText = "0.0000";
                                return;
                            }

                            // Column 0 is the term and stays visible, so the user still sees which
                            // term is masked.
                            if (e.Column.ColumnHandle > 0)
                            {
                                // Every column after the term shows "--" for a masked row.
                                e.DisplayText = "--";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 加载图形并刷新
        /// </summary>
        private void LoadChartTermStructure()
        {
            //坐标轴的标尺重设
            try
            {
                // Nothing is rebuilt when the table is empty, so the old chart stays in place.
                if (m_TermStructureDataSource != null && m_TermStructureDataSource.Rows.Count > 0)
                {
                    XYDiagram xyDiagram = chartTermStructure.Diagram as XYDiagram;

                    // Series are cleared before the table is rebound, so the designer series do
                    // not linger bound to old columns.
                    chartTermStructure.Series.Clear();


                    #region 点。。
                    if (m_TermStructureDataSource.Columns.Count > 0)
                    {
                        // The first row has the smallest term, because rows stay sorted.
                        string firstCellText = m_TermStructureDataSource.Rows[0][0].ToString();
                        float dataTemp = 0;
                        #region 当曲线的第一行期限为0时，清空第一行的利差
                        if (float.TryParse(firstCellText, out dataTemp))
                        {
                            // When the first term is 0, its spread cells are cleared so no bar is
                            // drawn at the origin. The loop starts at i=2 and writes column i*2-1,
                            // which gives 3, 5, 7 … For example, with 6 columns it clears Column3
                            // and Column5.
                            if (dataTemp == 0)
                            {
                                // Example with the single-curve table of four columns: the loop
                                // clears Column3 only.
                                for (int i = 2, rowCount = m_TermStructureDataSource.Columns.Count / 2; i < rowCount || (i * 2 - 1) < m_TermStructureDataSource.Columns.Count; i++)
                                {
                                    m_TermStructureDataSource.Rows[0][i * 2 - 1] = DBNull.Value;
                                }
                            }
                        }
                        #endregion
                    }
                    #endregion
                    #region 为 float.MaxValue的点设置为空
                    if (m_TermStructureDataSource != null && m_TermStructureDataSource.Rows.Count > 0)
                    {
                        for (int i = 0; i < m_TermStructureDataSource.Rows.Count; i++)
                        {
                            for (int j = 0; j < m_TermStructureDataSource.Columns.Count; j++)
                            {
                                // Values equal to float.MaxValue, compared through their string
                                // form, are treated as missing, so they are not plotted as huge
                                // spikes.
                                if (m_TermStructureDataSource.Rows[i][j].ToString() == _floatMax)
                                {
                                    m_TermStructureDataSource.Rows[i][j] = DBNull.Value;
                                }
                            }
                        }
                    }
                    #endregion
                    // Axis labels are replaced only when key years are known. Otherwise the
                    // previous labels remain.
                    if (!string.IsNullOrEmpty(m_TermStructureKeyYear))
                    {
                        bool rateBenchmark = false;
                        // The same five root codes mark day-based terms in Refresh, in the grid
                        // caption and here, where they pick the "d" unit.
                        if (_rootCode == "108" || _rootCode == "111" || _rootCode == "112" || _rootCode == "113" || _rootCode == "114")
                        {
                            rateBenchmark = true;
                        }
                        //设置横坐标标尺的文字
                        SetAxisXLabels(xyDiagram, m_TermStructureKeyYear.Split(','), rateBenchmark);
                    }
                    // One line series per column pair. Six columns give three lines.
                    int chart1Count = m_TermStructureDataSource.Columns.Count / 2;

                    double MinValue = double.Parse(m_TermStructureDataSource.Rows[0][0].ToString());
                    // The last row holds the largest term, which sets the end of the scroll range.
                    double lastValue = double.Parse(m_TermStructureDataSource.Rows[m_TermStructureDataSource.Rows.Count - 1][0].ToString());

                    // The bar series read their values from this binding by column name, while the
                    // line series below are filled point by point.
                    chartTermStructure.DataSource = m_TermStructureDataSource;
                    //设置折线图的数据源
                    for (int i = 0; i < chart1Count; i++)
                    {
                        // Line series i uses colour i and becomes legend entry i.
                        Series pointSeries = new Series();
                        pointSeries.ArgumentDataMember = "Column0";
                        string valueColumns = string.Empty;
                        // The reference yield lives in Column1. Every other curve's yield is in
                        // Column(2i).
                        if (i == 0)
                        {
                            valueColumns = "Column1";
                        }
                        else
                        {
                            // Example: i=1 reads Column2, and i=2 reads Column4.
                            valueColumns = "Column" + (i * 2);
                        }

                        // Point labels are hidden, so lines show no value text.
                        pointSeries.Label.Visible = false;
                        ///这个是选择能使得数据轴的数据精确，不至于出现0.0080000（八定点数）的情况
                        pointSeries.ValueScaleType = ScaleType.Numerical;

                        for (int rowIndex = 0; rowIndex < m_TermStructureDataSource.Rows.Count; rowIndex++)
                        {
                            // Missing values are skipped rather than added as zero, so a curve
                            // with gaps still draws only its real points.
                            if (m_TermStructureDataSource.Rows[rowIndex][valueColumns] != DBNull.Value)
                            {
                                // Each point uses the term as argument and the yield cell as
                                // value.
                                pointSeries.Points.Add(new SeriesPoint(m_TermStructureDataSource.Rows[rowIndex]["Column0"], m_TermStructureDataSource.Rows[rowIndex][valueColumns]));
                            }
                        }
                        pointSeries.ArgumentScaleType = ScaleType.Numerical;

                        LineSeriesView lineSeriesView = new LineSeriesView();
                        lineSeriesView.LineMarkerOptions.FillStyle.FillMode = FillMode.Solid;
                        // Lines go to the default pane on the primary Y axis. Bars go to Panes[0]
                        // on the secondary axis.
                        lineSeriesView.Pane = xyDiagram.DefaultPane;
                        lineSeriesView.LineMarkerOptions.Visible = false;
                        lineSeriesView.LineStyle.Thickness = 1;
                        // The colour list must hold at least as many entries as there are curves,
                        // otherwise indexing throws and the catch ends the rebuild.
                        lineSeriesView.Color = m_TermStructureColorList[i];
                        lineSeriesView.AxisY = xyDiagram.AxisY;
                        pointSeries.View = lineSeriesView;
                        // Added in curve order, so the series index matches the colour and legend
                        // order that SetChartDisplayTitles relies on.
                        chartTermStructure.Series.Add(pointSeries);
                    }

                    #region 柱图(利差)
                    // The initial visible X range ends at the eighth key year, or at the last one
                    // when there are eight or fewer. For example, with the fixed list
                    // "0.5,1,2,…,30" index 7 is 7, so the first view shows 0 to 7 years. An empty
                    // key-year list gives index -1 and throws.
                    int keyYearCount = 7;
                    // Example: a list of five key years gives index 4, its last entry.
                    if (m_TermStructureKeyYearDouble.Count <= 7)
                    {
                        keyYearCount = m_TermStructureKeyYearDouble.Count - 1;
                    }
                    xRang = m_TermStructureKeyYearDouble[keyYearCount];
                    // One bar series is made per non-reference curve. With the four-column
                    // single-curve table there is one, reading Column3, which holds only DBNull,
                    // so no bars appear.
                    for (int i = 0; i < chart1Count - 1; i++)
                    {
                        Series barSeries = new Series();
                        barSeries.ArgumentDataMember = "Column0";
                        // The bar for non-reference curve i reads spread column ((i+2)*2-1). For
                        // i=0 that is Column3, for i=1 it is Column5, and so on, matching the
                        // layout built in FilterTermStructureSource.
                        barSeries.ValueDataMembers[0] = "Column" + ((i + 2) * 2 - 1);

                        barSeries.Label.Visible = false;
                        barSeries.Visible = true;
                        // Numeric scales match the double columns, so the Equal filters compare
                        // numbers.
                        barSeries.ValueScaleType = ScaleType.Numerical;
                        barSeries.ArgumentScaleType = ScaleType.Numerical;


                        // Bars carry no legend entries, so the legend lists only the lines.
                        barSeries.ShowInLegend = false;

                        SideBySideBarSeriesView barSeriesView = new SideBySideBarSeriesView();

                        // Bar width scales with the visible range, so bars keep the same pixel
                        // width. For example, xRang=7 gives 7/60 ≈ 0.117 argument units.
                        double barWidth = 1.0 / 60 * xRang;//宽度为每一年的同样的pixel值

                        barSeriesView.BarWidth = barWidth;

                        // Panes[0] is the lower pane made in InitializeComponent.
                        barSeriesView.Pane = (xyDiagram as DevExpress.XtraCharts.XYDiagram2D).Panes[0];
                        barSeriesView.AxisY = xyDiagram.SecondaryAxesY[0];
                        // Bars are drawn only at key-year terms. The filters are OR-ed, so a point
                        // passes if it equals any key year.
                        FilterKeyYears(barSeries, m_TermStructureKeyYear.Split(','));
                        barSeries.View = barSeriesView;

                        // Bars are added after all lines, so line series keep indexes 0 to n-1.
                        chartTermStructure.Series.Add(barSeries);
                    }
                    #endregion

                    #region  设置坐标轴的标尺围

                    (xyDiagram as DevExpress.XtraCharts.XYDiagram2D).Panes[0].EnableAxisXScrolling = DevExpress.Utils.DefaultBoolean.True;
                    // The visible window starts at 0 and ends at xRang, and the user scrolls
                    // through the rest.
                    xyDiagram.AxisX.Range.Auto = false;
                    xyDiagram.AxisX.Range.MinValue = 0;
                    xyDiagram.AxisX.Range.MaxValue = xRang;
                    xyDiagram.AxisX.Range.ScrollingRange.Auto = false;
                    xyDiagram.AxisX.Range.ScrollingRange.MinValue = 0;
                    // The scroll range ends 1% beyond the last term, so the last point is not
                    // drawn on the edge. For example, a last term of 30 gives 30.3.
                    xyDiagram.AxisX.Range.ScrollingRange.MaxValue = lastValue + (1 * lastValue / BAR_WIDTH_RATIO);//最后一点的范围空出1/BAR_WIDTH_RATIO的距离
                    // _minValue and _maxValue are never assigned in this class and both stay 0.
                    // This override applies only if some code sets them with min below max.
                    if (_minValue < _maxValue)
                    {
                        xyDiagram.AxisX.Range.ScrollingRange.MaxValue = _maxValue;
                        xyDiagram.AxisX.Range.ScrollingRange.MinValue = _minValue;
                    }
                    // Two decimals on X values. The custom labels from SetAxisXLabels supply the
                    // text at key years.
                    xyDiagram.AxisX.NumericOptions.Precision = 2;
                    xyDiagram.AxisX.ScaleBreakOptions.Style = DevExpress.XtraCharts.ScaleBreakStyle.Straight;

                    #endregion

                    //设置曲线的标题
                    SetChartDisplayTitles();
                }
            }
            catch (Exception)
            {
            }

        }

        ///为了每种期限结构可以自动绘制相应的图形，需要针对每种同时设置到series集合中,根据其每段的数据进行区分
        private void FilterKeyYears(Series series, string[] keyYears)
        {
            // Example: "1,2,3" adds three Equal filters on Column0. A new series is built on each
            // rebuild, so filters do not pile up.
            foreach (string keyYear in keyYears)
            {
                // Setting OR mode inside the loop is harmless. It only has to be set once before
                // drawing.
                series.DataFiltersConjunctionMode = DevExpress.XtraCharts.ConjunctionTypes.Or;
                // The value is passed as text together with the type name "System.Double".
                series.DataFilters.Add(new DataFilter("Column0", "System.Double", DevExpress.XtraCharts.DataFilterCondition.Equal, keyYear));
            }
        }

        #endregion

        /// <summary>
        /// 选中节点后加载数据
        /// </summary>
        /// <param name="node"></param>
        private void LoadSelectedCurvesData(TreeListNode node)
        {
            // Clearing these makes the overlay dialogs start over for the new curve.
            _dateList.Clear();
            m_TermStructureModelListForCurve.Clear();
            m_SelectedColorAndDate.Clear();
            // The node's Code, Type and Name columns fill the model, and rootCode is the Id of the
            // root node.
            string code = node.GetValue("Code").ToString();
            string type = node.GetValue("Type").ToString();
            string rootCode = node.RootNode.GetValue("Id").ToString();
            string bondName = node.GetValue("Name").ToString();
            bool visible = false;
            // This reads _rootCode, which was set from the node just before this call, so it
            // matches the node's root.
            if (_rootCode == "103")
            {
                visible = true;
            }
            else
            {
                visible = false;
            }
            this.panelForward.Visible = visible;
            if (!visible)
            {
                this.curveTitle.Location = new Point(panelForward.Location.X, this.curveTitle.Location.Y);
            }
            else
            {
                this.curveTitle.Location = new Point(653, this.curveTitle.Location.Y);
            }
            // A new curve means a single code, so the first-table filter key is this curve.
            this.m_TermStructureCodeList.Clear();
            m_TermStructureCodeList.Add(code);

            // Five colours in a fixed order. LoadChartTermStructure and DrawPoint index them by
            // curve.
            this.m_TermStructureColorList.Clear();
            this.m_TermStructureColorList.Add(TermStructureColor.FirstColor);
            this.m_TermStructureColorList.Add(TermStructureColor.SecondColor);
            this.m_TermStructureColorList.Add(TermStructureColor.ThirdColor);
            this.m_TermStructureColorList.Add(TermStructureColor.FourthColor);
            this.m_TermStructureColorList.Add(TermStructureColor.FifthColor);

            // Rebuilds five weekly dates starting from the date the focus handler just set.
            InitDateList();

            m_TermStructureModelList.Clear();

            // The "0" is the initial NK value. It is replaced below when a real N value is chosen.
            m_TermStructureModelList.Add(new TermStructureModel(code, bondName, dateEdit.DateTime, TermStructureColor.FirstColor, false, type, "0", rootCode));
            // The same instance, not a clone, becomes the seed of the curve-overlay list.
            m_TermStructureModelListForCurve.Add(m_TermStructureModelList[0]);
            // Model 1 is the same curve one week earlier, so a first load compares two dates.
            m_TermStructureModelList.Add(new TermStructureModel(code, bondName, dateEdit.DateTime.AddDays(-7), TermStructureColor.SecondColor, false, type, "0", rootCode));
            // Example: two models so far give three disabled clones, making five in all.
            int length = 5 - m_TermStructureModelList.Count;
            for (int i = 0; i < length; i++)
            {
                // Clones of model 0 keep its code, root and date until a dialog or
                // ConfirmCurvesDate changes them.
                TermStructureModel model = m_TermStructureModelList[0].Clone();
                model.IsEnabled = false;
                m_TermStructureModelList.Add(model);
            }
            // The N value is copied to the first two models only when the forward panel applies
            // and N is not in its unset slot.
            if (visible && comboBoxN.Text != string.Empty && comboBoxN.Text != "N")
            {
                m_TermStructureModelList[0].NKValue = comboBoxN.Text;
                m_TermStructureModelList[1].NKValue = comboBoxN.Text;
            }
            // Type 0 makes CheckData read key years and N/K from the reply.
            _getDataType = 0;
            ExtractCurvesData();
        }

        /// <summary>
        /// 加载各种数据
        /// </summary>
        private void ExtractCurvesData()
        {
            #region 执行提取数据
            // Sends the request. The reply is handled later through DealData.
            LoadTermStructureSource();
            #endregion
        }

        /// <summary>
        /// Shows or hides the spread columns. Odd indexes from 3 upward are spread columns. Index 1
        /// is the reference yield and is always left visible.
        /// </summary>
        private void SetCheckGridSpread()
        {
            // Example: with Column0 to Column5, columns 3 and 5 are toggled, column 1 stays
            // visible, and even columns are never changed.
            GridColumnCollection columns = this.ucGridTermStructure.GridGetColumns();
            for (int i = 0; i < columns.Count; i++)
            {
                if (i == 1)
                {
                }
                else if (i % 2 == 1)
                {
                    if (checkGridSpread.Checked == false)
                    {
                        columns[i].Visible = false;
                    }
                    else
                    {
                        columns[i].Visible = true;
                    }
                }
            }
        }

        #endregion
        #region Event Process
        /// <summary>
        /// Runs once when the control loads. InitEntire wires the crosshair and template tree
        /// before the tree read starts, so the first reply finds them ready.
        /// </summary>
        void TermStructureMain_Load(object sender, EventArgs e)
        {
            //树初始化
            InitEntire();
            // The legend handler is attached here, not in InitializeComponent.
            chartTermStructure.CustomizeLegend += chartTermStructure_CustomizeLegend;
            // Toolbar icons are cut from one sprite at 16-pixel offsets.
            barButtonExtractData.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(16, 0), new Size(16, 16));
            // Each glyph is a 16×16 cut at a different horizontal offset of the same image.
            barButtonExportGraph.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(304, 0), new Size(16, 16));
            barButtonExportExcel.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(0, 0), new Size(16, 16));
            barButtonExportHisotry.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(0, 0), new Size(16, 16));
            barButtonSaveTemp.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(64, 0), new Size(16, 16));
            barButtonDeleteTemp.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(128, 0), new Size(16, 16));

            // The default date is yesterday. Picking a tree node overrides this per root.
            dateEdit.DateTime = DateTime.Now.AddDays(-1);

            // A title docked at the bottom right of the chart, with fixed font and colour.
            chartTitle2.Alignment = StringAlignment.Far;
            chartTitle2.Dock = ChartTitleDockStyle.Bottom;
            chartTitle2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            chartTitle2.Text = "数据来源:Choice数据";
            chartTitle2.TextColor = System.Drawing.Color.FromArgb(254, 174, 126);
            chartTitle2.Antialiasing = false;
            chartTermStructure.Titles.Add(chartTitle2);

            // The curve tree is read from disk off the UI thread. The result is pushed back via
            // Invoke in InitTreeListData.
            Thread t2 = new Thread(new ThreadStart(InitTreeListData));
            // A background thread does not keep the process alive if the page closes during the
            // read.
            t2.IsBackground = true;
            t2.Start();
        }

        /// <summary>
        /// Starts the same tree read as the Load handler, then unsubscribes itself so it runs only
        /// once.
        /// </summary>
        void Application_Idle(object sender, EventArgs e)
        {
            Thread t2 = new Thread(new ThreadStart(InitTreeListData));
            t2.IsBackground = true;
            t2.Start();
            Application.Idle -= Application_Idle;
        }

        /// <summary>
        /// Runs on a worker thread. It loads the curve tree file, drops its first row, keys the
        /// table by Id, and hands it to the UI thread. It gives up quietly when the file yields no
        /// rows. It skips the handoff if the control has no handle yet or is already disposed.
        /// </summary>
        private void InitTreeListData()
        {
            try
            {
                // The tree file sits under the application folder, not the user folder used for
                // templates.
                string fileName = App.AppDir + @"\data\mdata\BondData\CurvesTreeList.dat";
                m_TreeSource = Utils.ReadCurveTree(fileName);
                if (m_TreeSource == null || m_TreeSource.Rows.Count < 1)
                {
                    // With no rows nothing is bound, so no node is selected and no data request is
                    // made.
                    return;
                }

                // The first row of the file is not a tree node and is removed before binding.
                m_TreeSource.Rows.RemoveAt(0);

                // The primary key on Id means a duplicate Id in the file throws here.
                m_TreeSource.PrimaryKey = new DataColumn[] { m_TreeSource.Columns["Id"] };

                if (this.IsHandleCreated && !this.IsDisposed)
                {
                    Delegate dele = new AddDataForTreeDelegate(AddDataForTree);
                    // Invoke blocks this worker until AddDataForTree has bound the tree.
                    base.Invoke(dele, m_TreeSource);
                }
                fileName = null;
            }
            catch (Exception)
            {
                // The exception is rethrown on the worker thread.
                throw;
            }
        }

        ///用于重新绑定数据，防止子线程跨线程访问UI而出错
        private void AddDataForTree(DataTable dt)
        {
            // Binds the field itself. dt refers to the same table, since the worker passes
            // m_TreeSource.
            curvesTreeList.treeList.DataSource = m_TreeSource;
            // Attached after binding, so focus changes caused by the binding itself are not
            // handled. The first load starts from Loader.
            curvesTreeList.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(curvesTreeList_FocusedNodeChanged);
            Loader();
        }

        /// <summary>
        /// Picks the start node. It uses the "code" parameter, matched against node Id, when given
        /// and found. Otherwise it uses the first leaf. Selecting the node leads to the first data
        /// request.
        /// </summary>
        void Loader()
        {
            #region 设置树形列表
            // Parameters is the page's start-up parameter set, and only its "code" entry is read.
            string code = null;
            if (Parameters != null)
            {
                if (Parameters.ContainsKey("code"))
                {
                    code = Parameters["code"].ToString();
                }
            }
            TreeListNode node = null;
            if (string.IsNullOrEmpty(code))
            {
                node = FindFirstLeaf(curvesTreeList);
            }
            else
            {
                node = FindNode(curvesTreeList, code);
            }
            // Falls back to the first leaf when the code matches no node.
            if (node == null)
            {
                node = FindFirstLeaf(curvesTreeList);
            }
            if (node != null)
            {
                // The whole branch is expanded, so the selected leaf is visible.
                node.ExpandAll();
                curvesTreeList.treeList.MoveFirst();
                node.Selected = true;
            }
            #endregion
        }

        private void xtraTabControl_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            // Tab 0 is the chart and tab 1 is the grid. Each export button works only on its own
            // tab.
            if (xtraTabChart.SelectedTabPageIndex == 0)
            {
                // On the chart tab only image export is available. Excel export is enabled on the
                // data tab.
                barButtonExportExcel.Enabled = false;
                barButtonExportGraph.Enabled = true;
            }
            else
            {
                barButtonExportExcel.Enabled = true;
                barButtonExportGraph.Enabled = false;
                // The grid control is attached to its tab lazily, on the first switch to the data
                // tab.
                if (!xtraTabPage4.Controls.Contains(ucGridTermStructure))
                {
                    // Added only once. Later switches find it already present.
                    xtraTabPage4.Controls.Add(ucGridTermStructure);
                    ucGridTermStructure.BringToFront();
                }
            }
        }

        private void checkSpread_CheckedChanged(object sender, EventArgs e)
        {
            XYDiagram xyDiagram = chartTermStructure.Diagram as XYDiagram;

            // With spreads shown, the X axis moves to the spread pane below and the scroll bar is
            // hidden. With spreads hidden, the axis and scroll bar return to the default pane.
            if (checkSpread.Checked == true)
            {
                (xyDiagram as DevExpress.XtraCharts.XYDiagram2D).Panes[0].Visible = true;
                // With spreads on, the X axis labels the lower pane.
                xyDiagram.AxisX.SetVisibilityInPane(true, (xyDiagram as DevExpress.XtraCharts.XYDiagram2D).Panes[0]);
                xyDiagram.AxisX.SetVisibilityInPane(false, (xyDiagram as DevExpress.XtraCharts.XYDiagram2D).DefaultPane);

                (xyDiagram as DevExpress.XtraCharts.XYDiagram2D).DefaultPane.ScrollBarOptions.XAxisScrollBarVisible = false;
            }
            else
            {
                (xyDiagram as DevExpress.XtraCharts.XYDiagram2D).Panes[0].Visible = false;
                // With spreads off, the X axis returns to the upper pane and the lower pane is
                // hidden.
                xyDiagram.AxisX.SetVisibilityInPane(true, (xyDiagram as DevExpress.XtraCharts.XYDiagram2D).DefaultPane);
                xyDiagram.AxisX.SetVisibilityInPane(false, (xyDiagram as DevExpress.XtraCharts.XYDiagram2D).Panes[0]);

                (xyDiagram as DevExpress.XtraCharts.XYDiagram2D).DefaultPane.ScrollBarOptions.XAxisScrollBarVisible = true;
            }

        }

        private void barButtonExportHisotry_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The history dialog receives this page, is shown modally and is disposed when it
            // closes.
            TermStructureHistoryData tsHisotryData = new TermStructureHistoryData(this);
            tsHisotryData.ShowInTaskbar = false;
            tsHisotryData.ShowDialog();
            tsHisotryData.Dispose();
        }

        private void curvesTreeList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // Only leaves are curves. Clicking a group node changes nothing.
            if (e.Node != null && !e.Node.HasChildren)
            {
                // Stored before loading, because LoadTermStructureSource and SetKeyYearNKValue
                // read the node's Code.
                _currentSelectNode = e.Node;
                string code = e.Node.GetValue("Code").ToString();
                this._selectTitle = e.Node.GetValue("Name").ToString();
                // The root's Id, not the leaf's, decides the day or year unit and the forward
                // panel.
                this._rootCode = e.Node.RootNode.GetValue("Id").ToString();
                // These roots have data for the current day. All other roots default to yesterday.
                if (this._rootCode == "107" || this._rootCode == "113")
                {
                    dateEdit.DateTime = DateTime.Now;
                }
                else
                {
                    dateEdit.DateTime = DateTime.Now.AddDays(-1);
                }
                LogWriter.Write("期限结构", "选择节点切换", LogScope.Debug);
                // The date box has just been set, so the new models start from it.
                LoadSelectedCurvesData(e.Node);
                // The next press of the chart toggle button switches to the full-range view.
                isScrolling = true;
            }
        }

        private void ucGridTermStructure_GridCustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {

        }

        private void checkGridSpread_CheckedChanged(object sender, EventArgs e)
        {
            SetCheckGridSpread();
        }

        /// <summary>
        /// The last item of each combo is its unset slot, and exactly one of N or K must be set.
        /// Choosing a real N moves K to unset. Unsetting N while K is also unset moves K to its
        /// first item. Programmatic index changes re-enter the other handler, so one user change
        /// can send up to two requests.
        /// </summary>
        private void comboBoxN_SelectedIndexChanged(object sender, EventArgs e)
        {
            //N与k不可同时设置为空
            if (this.comboBoxN.SelectedIndex == (this.comboBoxN.Properties.Items.Count - 1))
            {
                // Example: N moved to its unset last slot while K is unset too, so K moves to its
                // first item and one of the two stays set.
                if (this.comboBoxK.SelectedIndex == (this.comboBoxK.Properties.Items.Count - 1))
                {
                    this.comboBoxK.SelectedIndex = 0;
                }
            }
            else
            {
                // Choosing a real N moves K to its unset slot, so the request carries N.
                this.comboBoxK.SelectedIndex = this.comboBoxK.Properties.Items.Count - 1;
            }

            // Reloads with the models re-dated a week apart from the date box.
            if (ConfirmCurvesDate(false, true, this.panelForward.Visible))
            {
                // Type 1 makes Refresh rebuild _dateList and the date snapshot.
                _getDataType = 1;
                ExtractCurvesData();
            }
        }

        /// <summary>
        /// Mirror of the N handler with the roles of N and K swapped.
        /// </summary>
        private void comboBoxK_SelectedIndexChanged(object sender, EventArgs e)
        {
            //N与k不可同时设置为空
            if (this.comboBoxK.SelectedIndex == (this.comboBoxK.Properties.Items.Count - 1))
            {
                // Example: K moved to unset while N is unset too, so N goes to its first item.
                if (this.comboBoxN.SelectedIndex == (this.comboBoxN.Properties.Items.Count - 1))
                {
                    this.comboBoxN.SelectedIndex = 0;
                }
            }
            else
            {
                // Choosing a real K moves N to its unset slot, so the stored value becomes the
                // negated K.
                this.comboBoxN.SelectedIndex = this.comboBoxN.Properties.Items.Count - 1;
            }

            if (ConfirmCurvesDate(false, true, this.panelForward.Visible))
            {
                _getDataType = 1;
                ExtractCurvesData();
            }
        }

        private void checkKeyYear_CheckedChanged(object sender, EventArgs e)
        {
            #region 只显示关键年限
            if (checkKeyYear.Checked == true)
            {
                // Same filter rule as in LoadGridTermStructure, applied whenever the box is
                // toggled.
                this.ucGridTermStructure.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column0] in (" + m_TermStructureKeyYear + ")");
            }
            else
            {
                this.ucGridTermStructure.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, String.Empty);
            }
            #endregion
        }

        /// <summary>
        /// Re-requests the current setup. For a single-curve view the colour list is reset to the
        /// first two colours, so only two curves are drawn.
        /// </summary>
        private void barButtonExtractData_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Nothing can be extracted before a curve is picked.
            if (m_TermStructureCodeList == null || m_TermStructureCodeList.Count == 0)
            {
                return;
            }
            if (_getDataType == 0)
            {
                // After a single-curve load only two colours remain, so ConfirmCurvesDate re-dates
                // only model 1.
                m_TermStructureColorList.Clear();
                m_TermStructureColorList.Add(TermStructureColor.FirstColor);
                m_TermStructureColorList.Add(TermStructureColor.SecondColor);
            }
            // The second mode re-dates the models from the date box before the request.
            if (ConfirmCurvesDate(false, true, this.panelForward.Visible))
            {
                ExtractCurvesData();
            }
        }

        /// <summary>
        /// Sets both DateTime and EditValue and repaints, so the box shows the new date at once.
        /// </summary>
        public void SetDateEdit(DateTime dateTime)
        {
            this.dateEdit.DateTime = dateTime;
            this.dateEdit.EditValue = dateTime;
            this.dateEdit.Refresh();
        }

        /// <summary>
        /// Opens the overlay-dates dialog. Before it opens, the model list is restored from the
        /// snapshot taken at the last load and padded to five models, each a week earlier than
        /// model 0. After the dialog is saved, its lists replace the local ones.
        /// </summary>
        private void buttonDifferentDate_Click(object sender, EventArgs e)
        {
            // The dialog receives this page plus the colour and date lists.
            TermStructureDate tsDateForm = new TermStructureDate(this);
            tsDateForm.TermStructureColorList = this.m_TermStructureColorList;
            tsDateForm.TermStructureDateList = this.m_TermStructureDateList;
            // _dateList is empty right after a new curve is picked.
            if (_dateList.Count == 0)
            {
                // This assigns the same list instance, not a copy. Edits the dialog makes to
                // _dateList also change m_TermStructureDateList.
                _dateList = this.m_TermStructureDateList;
            }
            // This replaces the assignment two lines up, so the dialog always receives _dateList.
            tsDateForm.TermStructureDateList = _dateList;
            // With no snapshot yet, one is taken from the working list. Otherwise the working list
            // is restored from the snapshot.
            if (m_TermStructureModelListForDate == null || m_TermStructureModelListForDate.Count == 0)
            {
                m_TermStructureModelListForDate = new List<TermStructureModel>();
                foreach (TermStructureModel tempModel in m_TermStructureModelList)
                {
                    TermStructureModel model = tempModel.Clone();
                    m_TermStructureModelListForDate.Add(model);
                }
            }
            else
            {
                m_TermStructureModelList.Clear();
                foreach (TermStructureModel tempModel in m_TermStructureModelListForDate)
                {
                    TermStructureModel model = tempModel.Clone();
                    m_TermStructureModelList.Add(model);
                }
            }

            // Example: two models with model 0 dated D give models 2, 3 and 4 the dates D-14, D-21
            // and D-28, each a disabled clone of model 1.
            if (m_TermStructureModelList.Count < 5)
            {
                int startCount = m_TermStructureModelList.Count;
                DateTime startDate = m_TermStructureModelList[0].LoadDate;
                for (int i = m_TermStructureModelList.Count; i < 5; i++)
                {
                    // Cloning model 1 keeps its code, root and NK value for the padded entries.
                    TermStructureModel model = m_TermStructureModelList[1].Clone();
                    model.LoadDate = startDate.AddDays(-7 * i);
                    model.IsEnabled = false;
                    m_TermStructureModelList.Add(model);
                }
            }
            tsDateForm.TermStructureModelList = m_TermStructureModelList;
            tsDateForm.SelectedColorAndDate = this.m_SelectedColorAndDate;
            tsDateForm.ShowInTaskbar = false;
            tsDateForm.ShowDialog();
            // Nothing changes if the dialog is closed without saving.
            if (tsDateForm.IsSavedSuccess)
            {
                // The page now uses the dialog's lists in place of its own.
                _dateList = tsDateForm.DateList;
                this.m_TermStructureDateList = tsDateForm.TermStructureDateList;
                this.m_TermStructureColorList = tsDateForm.TermStructureColorList;
                this.m_TermStructureModelList = tsDateForm.TermStructureModelList;
                m_SelectedColorAndDate = tsDateForm.SelectedColorAndDate;
                // Several dates mean a single curve, so the code list is reduced to its first
                // code. A single date with a single code gets a second date one day earlier, so
                // two curves are still requested.
                if (this.m_TermStructureDateList.Count > 1)
                {
                    string Key = this.m_TermStructureCodeList[0];
                    this.m_TermStructureCodeList.Clear();
                    this.m_TermStructureCodeList.Add(Key);
                }
                else
                {
                    if (m_TermStructureCodeList.Count == 1)
                    {
                        m_TermStructureDateList.Add(m_TermStructureDateList[0].AddDays(-1));
                    }
                }
                // Type 2 makes Refresh refresh only the date snapshot.
                if (ConfirmCurvesDate(false, true, this.panelForward.Visible))
                {
                    _getDataType = 2;
                    ExtractCurvesData();
                }
            }
            // The dialog is disposed whether or not it was saved.
            tsDateForm.Dispose();
        }

        /// <summary>
        /// Opens the overlay-curves dialog on clones of the curve snapshot, so cancelling leaves it
        /// untouched. After saving, each chosen code is looked up in the tree to fill in root,
        /// name, type and date, and is enabled.
        /// </summary>
        private void buttonDifferentCurve_Click(object sender, EventArgs e)
        {
            // A date snapshot is taken first when none exists, so the dates dialog still has one
            // after a curve overlay.
            if (m_TermStructureModelListForDate == null || m_TermStructureModelListForDate.Count == 0)
            {
                m_TermStructureModelListForDate = new List<TermStructureModel>();
                foreach (TermStructureModel tempModel in m_TermStructureModelList)
                {
                    TermStructureModel model = tempModel.Clone();
                    m_TermStructureModelListForDate.Add(model);
                }
            }
            TermStructureCurve tsCurveForm = new TermStructureCurve(this);
            if (m_TermStructureModelListForCurve.Count == 0)
            {
                // With no curve overlay yet, the dialog starts from the current first model.
                m_TermStructureModelListForCurve.Add(DefaultCurve);
            }
            // The code and colour lists are passed as instances, so the dialog may edit them in
            // place.
            tsCurveForm.TermStructureCodeList = this.m_TermStructureCodeList;
            tsCurveForm.TermStructureColorList = this.m_TermStructureColorList;
            // The dialog works on clones, so cancelling leaves the curve snapshot unchanged.
            tsCurveForm.TermStructureModelList = new List<TermStructureModel>();
            foreach (TermStructureModel tempModel in m_TermStructureModelListForCurve)
            {
                TermStructureModel model = tempModel.Clone();
                tsCurveForm.TermStructureModelList.Add(model);
            }

            tsCurveForm.ShowInTaskbar = false;
            tsCurveForm.ShowDialog();
            if (tsCurveForm.IsSavedSuccess)
            {
                this.m_TermStructureCodeList = tsCurveForm.TermStructureCodeList;
                this.m_TermStructureColorList = tsCurveForm.TermStructureColorList;
                this.m_TermStructureModelList = tsCurveForm.TermStructureModelList;
                foreach (TermStructureModel item in m_TermStructureModelList)
                {
                    // Nodes are matched on Code. A code with no node keeps its fields as the
                    // dialog left them.
                    TreeListNode node = curvesTreeList.treeList.FindNodeByFieldValue("Code", item.BondCode);
                    if (node != null)
                    {
                        item.RootCode = node.RootNode.GetValue("Id").ToString();
                        item.BondName = node.GetValue("Name").ToString();
                        item.LoadDate = this.dateEdit.DateTime;
                        item.IsEnabled = true;
                        item.BondType = node.GetValue("Type").ToString();
                    }
                }
                // Several curves share one date. That date is clamped to no earlier than yesterday
                // when it is older.
                if (this.m_TermStructureCodeList.Count > 1)
                {
                    DateTime dateTemp= m_TermStructureDateList[0];
                    // Example: a first date older than yesterday becomes yesterday.
                    if (m_TermStructureDateList[0] < DefaultDate)
                    {
                        dateTemp = DefaultDate;
                    }
                    this.m_TermStructureDateList.Clear();
                    this.m_TermStructureDateList.Add(dateTemp);
                }
                else
                {
                    if (this.m_TermStructureDateList.Count == 1)
                    {
                        // A single curve keeps two dates, the second one day earlier.
                        this.m_TermStructureDateList.Add(this.m_TermStructureDateList[0].AddDays(-1));
                    }
                }
                // The third mode copies codes from the code list into the models.
                if (ConfirmCurvesDate(false, false, this.panelForward.Visible))
                {
                    // Type 3 makes Refresh replace the curve snapshot.
                    _getDataType = 3;
                    ExtractCurvesData();
                }
            }
            tsCurveForm.Dispose();
        }

        #endregion
        #region Properities
        /// <summary>
        /// 默认日期（昨天）
        /// </summary>
        public DateTime DefaultDate
        {
            // Uses Today, so the time part is midnight, unlike the date-box defaults, which are
            // set from Now.
            get { return DateTime.Today.AddDays(-1); }

        }
        /// <summary>
        /// 日期框的日期（叠加不同日期时第一条曲线的日期）
        /// </summary>
        public DateTime CurveDate
        {
            // The date currently in the date box.
            get { return dateEdit.DateTime; }
        }
        /// <summary>
        /// 树形列表使用的数据
        /// </summary>
        public DataTable TreeSource
        {
            get { return m_TreeSource; }
        }
        /// <summary>
        /// 第一条默认曲线
        /// </summary>
        public TermStructureModel DefaultCurve
        {
            // Throws if the model list is empty.
            get
            {
                // Throws when the model list is empty.
                return m_TermStructureModelList[0];
            }
        }

        /// <summary>
        /// Created once on first access. Only "103" maps to true, which is the root whose curves
        /// use the N/K forward term.
        /// </summary>
        public Dictionary<string, bool> RootCodes
        {
            get{
                // Created on first access. Later reads return the same dictionary.
                if (_rootCodes == null)
                {

                    _rootCodes = new Dictionary<string, bool>();
                    _rootCodes.Add("110", false);
                    _rootCodes.Add("101", false);
                    _rootCodes.Add("102", false);
                    _rootCodes.Add("103", true);
                    _rootCodes.Add("104", false);
                    _rootCodes.Add("105", false);
                    _rootCodes.Add("106", false);
                    _rootCodes.Add("108", false);
                }
                return _rootCodes;
            }
        }

        #endregion

        #region 加载

        /// <summary>
        ///  根据选择的基点，刷新日期列表
        /// </summary>
        private void InitDateList()
        {
            // Example: a box date D gives D, D-7, D-14, D-21 and D-28.
            m_TermStructureDateList.Clear();
            for (int i = 0; i < 5; i++)
            {
                m_TermStructureDateList.Add(dateEdit.DateTime.AddDays(-7 * i));
            }
        }

        /// <summary>
        /// 确定各曲线的日期、代码等设置
        /// </summary>
        /// <param name="focusFirst"></param>
        /// <returns></returns>
        private bool ConfirmCurvesDate(bool focusFirst, bool diffDateOrCurve, bool isForward)
        {
            // There are three modes: focusFirst, diffDateOrCurve, or neither for curve overlays.
            // It returns false only in the second mode with no models. The other paths return true
            // or throw on lists that are too short.
            if (focusFirst)
            {
                //每次修改起始日期都清空其他曲线设置
                for (int i = 2; i < m_TermStructureModelList.Count; i++)
                {
                    if (i >= 2)
                    {
                        // Every model from index 2 on is disabled, so only the first two are
                        // requested.
                        m_TermStructureModelList[i].IsEnabled = false;
                    }
                }
                // Model 0 takes the box date, and model 1 the same curve a week earlier.
                m_TermStructureModelList[0].LoadDate = dateEdit.DateTime;
                m_TermStructureModelList[1].LoadDate = dateEdit.DateTime.AddDays(-7);
                m_TermStructureModelList[1].BondCode = m_TermStructureModelList[0].BondCode;
                m_TermStructureModelList[1].BondName = m_TermStructureModelList[0].BondName;
                m_TermStructureModelList[1].BondType = m_TermStructureModelList[0].BondType;
                m_TermStructureModelList[1].RootCode = m_TermStructureModelList[0].RootCode;
                m_TermStructureModelList[1].NKValue = m_TermStructureModelList[0].NKValue;
                if (isForward)
                {
                    // SetNKYear writes the dictionary entry that is read on the next line, so the
                    // entry always exists there.
                    this.SetNKYear(m_TermStructureNKList, m_TermStructureModelList[0].BondCode, this.comboBoxN.SelectedItem.ToString(), this.comboBoxK.SelectedItem.ToString());
                    m_TermStructureModelList[0].NKValue = this.m_TermStructureNKList[m_TermStructureModelList[0].BondCode];
                    m_TermStructureModelList[1].NKValue = this.m_TermStructureNKList[m_TermStructureModelList[1].BondCode];
                }
            }
            else if (diffDateOrCurve)//比较不同日期的曲线，修改TermStructureModel的LoadDate
            {
                if (m_TermStructureModelList == null || m_TermStructureModelList.Count == 0)
                {
                    return false;
                }
                // Forward terms are stored under model 0's code from the current combo choices.
                if (isForward)
                {
                    this.SetNKYear(m_TermStructureNKList, m_TermStructureModelList[0].BondCode, this.comboBoxN.SelectedItem.ToString(), this.comboBoxK.SelectedItem.ToString());
                }
                // After a curve overlay, the other models keep their own codes and dates.
                if (_getDataType != 3)
                {
                    m_TermStructureModelList[0].LoadDate = dateEdit.DateTime;
                    // This loops over the colour count, not the model count. The model list must
                    // hold at least as many entries as there are colours.
                    for (int i = 1; i < m_TermStructureColorList.Count; i++)
                    {
                        // Example: three colours and box date D give models 1 and 2 the dates D-7
                        // and D-14, along with model 0's code.
                        m_TermStructureModelList[i].LoadDate = m_TermStructureModelList[0].LoadDate.AddDays(-7 * i);
                        m_TermStructureModelList[i].BondCode = m_TermStructureModelList[0].BondCode;
                        m_TermStructureModelList[i].BondName = m_TermStructureModelList[0].BondName;
                        m_TermStructureModelList[i].BondType = m_TermStructureModelList[0].BondType;
                        m_TermStructureModelList[i].RootCode = m_TermStructureModelList[0].RootCode;
                        m_TermStructureModelList[i].NKValue = m_TermStructureModelList[0].NKValue;
                    }
                }
            }
            //比较不同曲线
            else
            {
                //设置代码
                for (int i = 0; i < m_TermStructureModelList.Count; i++)
                {
                    m_TermStructureModelList[i].BondCode = m_TermStructureCodeList[i];
                    // The NK value is taken only when one was stored for that code.
                    if (m_TermStructureNKList.ContainsKey(m_TermStructureModelList[i].BondCode))
                    {
                        m_TermStructureModelList[i].NKValue = m_TermStructureNKList[m_TermStructureModelList[i].BondCode];
                    }
                    TreeListNode node = curvesTreeList.treeList.FindNodeByFieldValue("Code", m_TermStructureModelList[i].BondCode);
                    if (node != null)
                    {
                        m_TermStructureModelList[i].RootCode = node.RootNode.GetValue("Id").ToString();
                        m_TermStructureModelList[i].BondName = node.GetValue("Name").ToString();
                        // Every model found in the tree gets the box date and is enabled.
                        m_TermStructureModelList[i].LoadDate = dateEdit.DateTime;
                        m_TermStructureModelList[i].IsEnabled = true;
                        m_TermStructureModelList[i].BondType = node.GetValue("Type").ToString();
                    }
                }

                // The curve snapshot is replaced with clones, so later edits in the dialog do not
                // touch it.
                m_TermStructureModelListForCurve = new List<TermStructureModel>();
                foreach (TermStructureModel tempModel in m_TermStructureModelList)
                {
                    TermStructureModel model = tempModel.Clone();
                    m_TermStructureModelListForCurve.Add(model);
                }
            }
            return true;
        }

        #endregion

        #region 查找
        /// <summary>
        /// Returns the first leaf reached by always taking child 0. Accepts a TreeListBase or a
        /// node, and returns null for anything else or for an empty tree.
        /// </summary>
        private TreeListNode FindFirstLeaf(object obj)
        {
            // A null argument gives null.
            if (obj == null)
                return null;
            if (obj is TreeListBase)
            {
                TreeListBase temp = obj as TreeListBase;
                if (temp.HasChildren)
                {
                    // Only the first top-level node is followed, so the result is in the first
                    // root's subtree.
                    return FindFirstLeaf((temp.treeList as DevExpress.XtraTreeList.TreeList).Nodes[0]);
                }
                else
                {
                    return null;
                }
            }
            else if (obj is TreeListNode)
            {
                TreeListNode summary = obj as TreeListNode;
                if (summary.HasChildren)
                {
                    return FindFirstLeaf(summary.Nodes[0]);
                }
                else
                {
                    return summary;
                }
            }
            return null;
        }

        /// <summary>
        /// Depth-first search for a node whose Id equals code. When found, the first leaf under it
        /// is returned, so the code may name a group.
        /// </summary>
        private TreeListNode FindNode(object obj, string code)
        {
            if (obj == null)
                return null;
            if (obj is TreeListBase)
            {
                TreeListBase temp = obj as TreeListBase;
                if (temp.HasChildren)
                {
                    // Top-level nodes are searched in order, and the first match wins.
                    foreach (TreeListNode child in (temp.treeList as DevExpress.XtraTreeList.TreeList).Nodes)
                    {
                        TreeListNode result = FindNode(child, code);
                        if (result != null)
                        {
                            return result;
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (obj is TreeListNode)
            {
                TreeListNode node = obj as TreeListNode;
                // Matches on the Id column, while the other lookups in this page use Code.
                string tempCode = node.GetValue("Id").ToString();
                if (tempCode == code)
                {
                    return FindFirstLeaf(node);
                }
                else
                {
                    if (node.HasChildren)
                    {
                        foreach (TreeListNode child in node.Nodes)
                        {
                            TreeListNode result = FindNode(child, code);
                            if (result != null)
                            {
                                return result;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Expands every ancestor of node. The loop climbs until the parent is the root, then
        /// expands the root itself.
        /// </summary>
        private void ExpandToNode(TreeListNode node)
        {
            node.ParentNode.Expanded = true;
            while (node.ParentNode != node.RootNode)
            {
                node.Expanded = true;
                node = node.ParentNode;
            }
            node.RootNode.Expanded = true;
        }

        #endregion

        private void InitLists()
        {
            // Created from InitializeComponent, before the Load handler and before any request.
            m_TermStructureDateList = new List<DateTime>();
            m_TermStructureCodeList = new List<string>();
            m_TermStructureColorList = new List<Color>();
            m_TermStructureNKList = new Dictionary<string, string>();
            m_TermStructureModelList = new List<TermStructureModel>();
        }

        /// <summary>
        /// Replaces the X labels with the key years, each suffixed "d" for day-based roots or "y"
        /// otherwise. ".00" is stripped from the text only, so "1.00" is shown as "1y" but still
        /// placed at 1.
        /// </summary>
        private void SetAxisXLabels(XYDiagram xyDiagram, string[] labels, bool isBenchmarkRate)
        {
            // A null diagram leaves the labels unchanged.
            if (xyDiagram == null)
            {
                return;
            }
            //benChmarkRate基准利率
            string unit = (isBenchmarkRate ? "d" : "y");
            // Old labels are removed first, so labels from a previous curve do not remain.
            xyDiagram.AxisX.CustomLabels.Clear();//清除掉里面的标签
            foreach (string label in labels)
            {
                // Example: "7" becomes "7d" on a day-based root, and "0.5" becomes "0.5y"
                // otherwise.
                xyDiagram.AxisX.CustomLabels.Add(new CustomAxisLabel(label.Replace(".00", string.Empty) + unit, label));
            }
        }

        /// <summary>
        /// Blanks the spread columns (3, 5, …) on every row whose term is not among labels. Parse
        /// errors are swallowed, and rows processed before the error stay changed.
        /// </summary>
        private void FilterYieldDelta(DataTable source, string[] labels)
        {
            try
            {
                bool safe;
                // The column count bounds the loop over spread columns.
                int columnIndex = source.Columns.Count;
                foreach (DataRow dr in source.Rows)
                {
                    safe = false;
                    foreach (string label in labels)
                    {
                        // The row term is unboxed as a double, so a DBNull term throws into the
                        // catch.
                        if (double.Parse(label) == (double)dr[0])
                        {
                            safe = true;
                            break;
                        }
                    }
                    if (!safe)
                    {
                        // Example: with six columns, columns 3 and 5 are cleared.
                        for (int i = 3; i < columnIndex; i += 2)
                        {
                            dr[i] = DBNull.Value;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Stores the forward term for code as text. A numeric N is stored as is. Otherwise a
        /// numeric K is stored negated. Otherwise "0" is stored. For example, N="2" gives "2", and
        /// N="N", K="3" gives "-3". An existing entry is overwritten.
        /// </summary>
        private void SetNKYear(Dictionary<string, string> nKYearsList, string code, string n, string k)
        {
            // Empty inputs become the unset markers, so they fail to parse below.
            if (string.IsNullOrEmpty(n))
            {
                n = "N";
            }
            if (string.IsNullOrEmpty(k))
            {
                k = "K";
            }

            float value = 0;
            ///此处赋值加“-”，与之后判断N、K是否有值对应相应FinancialPro.dll版本号为3.3.5
            if (float.TryParse(n, out value))
            {
            }
            else if (float.TryParse(k, out value))
            {
                // K is stored negative, so the sign tells N and K apart.
                value = -value;
            }
            else
            {
                // When neither parses, "0" is stored.
                value = 0;
            }
            if (nKYearsList.ContainsKey(code))
            {
                // Example: N "N" and K "3" store "-3", and N "2" stores "2".
                nKYearsList[code] = value.ToString();
            }
            else
            {
                nKYearsList.Add(code, value.ToString());
            }
        }

        /// <summary>
        /// The public entry writes into the page's own dictionary, which the next request's filters
        /// read.
        /// </summary>
        public void SetNKYear(string code, string n, string k)
        {
            SetNKYear(m_TermStructureNKList, code, n, k);
        }

        /// <summary>
        /// Synchronous CurveBasic lookup. Column order matches SetKeyYearNKValue: [0] key years,
        /// [1] K, [2] N. On no data, all outputs are empty and false is returned.
        /// </summary>
        public bool GetBondBasic(string code, out string keyYears, out string n, out string k)
        {
            string query = "rpt name=CurveBasic";
            string parameters = "code=" + code;

            // A synchronous query, so the caller waits for the reply.
            DataTable dt = DataHelper.QueryDataSource(query, parameters, string.Empty, "--");

            if (dt != null && dt.Rows.Count > 0)
            {
                // Key years are read from column 0, N from column 2 and K from column 1, as in
                // SetKeyYearNKValue.
                keyYears = dt.Rows[0][0].ToString();
                n = dt.Rows[0][2].ToString();
                k = dt.Rows[0][1].ToString();
                return true;
            }
            else
            {
                keyYears = string.Empty;
                n = string.Empty;
                k = string.Empty;
                return false;
            }
        }


        private void FilterTreeNodes(TreeListBase treeList)
        {
        }

        /// <summary>
        /// Wired to DateTimeChanged but empty, so a new date is sent only by Enter or Extract Data.
        /// </summary>
        private void dateEdit_DateTimeChanged(object sender, EventArgs e)
        {
        }

        //树的初始化
        private void InitEntire()
        {
            #region 初始化十字光标功能
            // Hooks the mouse handlers and computes the first bounds.
            InitCrossItem();
            InitCross(chartTermStructure);
            #endregion

            #region 代表曲线的树
            // The template tree fills the second tab.
            _userModuleTree.Dock = DockStyle.Fill;
            _userModuleTree.ShowListMenuEvent += new UserModuleTree.ShowListMenuEventHandler(_userModuleTree_ShowListMenuEvent);
            _userModuleTree.ShowSelectModuleEvent += new UserModuleTree.ShowListMenuEventHandler(_userModuleTree_ShowSelectModuleEvent);
            xtraTabPage2.Controls.Add(_userModuleTree);
            xtraTabGongJuLan.TabPageSelectionChanged += new EMTabPageChangedHandler(xtraTabControl1_TabPageSelectionChanged);
            #endregion
            // Replaces pmuGridMenu after the template tree events are wired.
            InitMenu();
        }

        /// <summary>
        /// Loads a saved template by name. The page works on copies of the module's lists and models,
        /// so later edits here change the stored module only when it is saved again.
        /// </summary>
        void _userModuleTree_ShowSelectModuleEvent()
        {
            // Without a current template node there is nothing to load.
            if (_userModuleTree.CurrentNode == null)
            {
                return;
            }
            string name = _userModuleTree.CurrentNode.GetValue("Name").ToString();
            TermStructureModule module = null;
            foreach (TermStructureModule temp in _userModuleTree.Modules)
            {
                if (temp.Name == name)
                {
                    module = temp;
                    break;
                }
            }
            if (module != null)
            {
                // Clones, so edits here do not change the stored module until it is saved.
                m_TermStructureModelList = module.TermStructureModel.ConvertAll(model => model.Clone());
                m_TermStructureCodeList = new List<string>(module.TermStructureCodeList);
                m_TermStructureColorList = new List<Color>(module.TermStructureColorList);
                m_TermStructureDateList = new List<DateTime>(module.TermStructureDateList);
                // Key years come from the module. With type 4, CheckData does not replace them
                // from the reply.
                m_TermStructureKeyYear = module.TermStructureKeyYear;
                Transm_TermStructureKeyYear(m_TermStructureKeyYear);
                m_TermStructureNKList = new Dictionary<string, string>(module.TermStructureNKList);
                // Type 4 makes Refresh position the forward panel from the template's first curve.
                _getDataType = 4;
                ExtractCurvesData();
            }
        }

        void _userModuleTree_ShowListMenuEvent()
        {
            // Shown at the mouse position in screen coordinates.
            pmuGridMenu.ShowPopup(Control.MousePosition);
        }

        private void InitMenu()
        {
            #region
            // Owned by the components container, so it is released with the container.
            pmuGridMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.pmuGridMenu.Name = "pmuGridMenu";
            // Uses the page's bar manager, which also receives the new items.
            this.pmuGridMenu.Manager = barManager;
            btnModifyName = new DevExpress.XtraBars.BarButtonItem();
            btnDeleteModule = new DevExpress.XtraBars.BarButtonItem();
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnModifyName,
            this.btnDeleteModule});
            this.btnModifyName.Caption = "修改名称";
            // Both menu items share one category GUID, so they group together in the bar manager.
            this.btnModifyName.CategoryGuid = new Guid("e6dad673-61c4-4970-82e1-0764781c7994");
            // These Ids match Ids already held by toolbar items in the same manager.
            this.btnModifyName.Id = 3;
            this.btnModifyName.Name = "modifyParameter";
            this.btnModifyName.ItemClick += btnModifyName_ItemClick;
            this.pmuGridMenu.AddItem(btnModifyName);
            this.btnDeleteModule.Caption = "删除模板";
            this.btnDeleteModule.CategoryGuid = new Guid("e6dad673-61c4-4970-82e1-0764781c7994");
            this.btnDeleteModule.Id = 4;
            this.btnDeleteModule.Name = "exportToExcel";
            this.btnDeleteModule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDelete_ItemClick);
            this.pmuGridMenu.AddItem(this.btnDeleteModule);
            #endregion
        }

        private void btnDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_userModuleTree.CurrentNode == null)
            {
                return;
            }
            string name = _userModuleTree.CurrentNode.GetValue("Name").ToString();
            // Deletion is by name, and the tree handles storage.
            _userModuleTree.DeleteModule(name);
        }

        /// <summary>
        /// Renames a template. If the new name matches any existing template, including the current
        /// one, the rename is refused.
        /// </summary>
        private void btnModifyName_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_userModuleTree.CurrentNode == null)
            {
                return;
            }
            string name = _userModuleTree.CurrentNode.GetValue("Name").ToString();
            string path = BASE_PATH + TEMPLATE_FILE;
            SaveModule form = new SaveModule("修改模块名称", name);
            // The dialog gets the module list, so it can check names against it.
            form.Modules = _userModuleTree.Modules;
            #region
            if (form.ShowDialog() == DialogResult.OK)
            {
                if (string.IsNullOrEmpty(form.ModuleName))
                {
                    App.ShowMessageBox("系统提示", "名称不可以为空!", MessageBoxButtonType.OK, MessageBoxFormType.Stop);
                    form.Dispose();
                    return;
                }

                TermStructureModule module = new TermStructureModule();
                foreach (TermStructureModule temp in _userModuleTree.Modules)
                {
                    // There is no break, so the loop goes on to check every module for the new
                    // name.
                    if (name == temp.Name)
                    {
                        module = temp;
                    }
                    // Any module with the new name, the current one included, stops the rename.
                    if (temp.Name == form.ModuleName)
                    {
                        App.ShowMessageBox("系统提示", "名称重复!", MessageBoxButtonType.OK, MessageBoxFormType.Stop);
                        form.Dispose();
                        return;
                    }
                }
                module.Name = form.ModuleName;
                // The tree writes the renamed module back.
                _userModuleTree.ModifyModule();
            }
            #endregion
            form.Dispose();
        }

        private void xtraTabControl1_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
        }

        private void InitTreeList(ref TreeListBase treeList)
        {
            #region 树形列表

            // treeList is used here without a cast, unlike the other settings.
            treeList.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            (treeList.treeList as DevExpress.XtraTreeList.TreeList).Columns.AddRange(new TreeListColumn[] { treeListColumnName, treeListColumnId });
            treeList.Dock = DockStyle.Fill;
            (treeList.treeList as DevExpress.XtraTreeList.TreeList).KeyFieldName = "Id";
            treeList.Location = new Point(0, 0);
            treeList.Name = "MyTreeList";
            (treeList.treeList as DevExpress.XtraTreeList.TreeList).OptionsBehavior.Editable = false;
            (treeList.treeList as DevExpress.XtraTreeList.TreeList).OptionsView.ShowColumns = false;
            (treeList.treeList as DevExpress.XtraTreeList.TreeList).OptionsView.ShowHorzLines = false;
            (treeList.treeList as DevExpress.XtraTreeList.TreeList).OptionsView.ShowIndentAsRowStyle = true;
            (treeList.treeList as DevExpress.XtraTreeList.TreeList).OptionsView.ShowIndicator = false;
            (treeList.treeList as DevExpress.XtraTreeList.TreeList).OptionsView.ShowVertLines = false;
            (treeList.treeList as DevExpress.XtraTreeList.TreeList).ParentFieldName = NAME_CURVE_NODE_PID;
            (treeList.treeList as DevExpress.XtraTreeList.TreeList).PreviewFieldName = "Name";
            (treeList.treeList as DevExpress.XtraTreeList.TreeList).RootValue = " ";
            treeList.Size = new Size(244, 589);
            treeList.TabIndex = 0;
            (treeList.treeList as DevExpress.XtraTreeList.TreeList).FocusedNodeChanged += treeList_FocusedNodeChanged;
            treeList.Click += treeList_Click;

            #endregion
        }

        /// <summary>
        /// The delete-template button is shown only while a leaf is focused.
        /// </summary>
        void treeList_Click(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.TreeList tl = sender as DevExpress.XtraTreeList.TreeList;
            // The delete button's visibility follows whether the focused node is a leaf.
            if (!tl.FocusedNode.HasChildren)
            {
                barButtonDeleteTemp.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            }
            else
            {
                barButtonDeleteTemp.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
        }
        void treeList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {

        }

        private void InitMyTemplate()
        {
        }

        #region 鼠标十字光标

        private void DismissTree(DevExpress.XtraTreeList.TreeList treeList)
        {
            // Hides each top-level node and all its descendants.
            foreach (TreeListNode node in treeList.Nodes)
            {
                DismissNode(node);
            }
        }

        private void DismissNode(TreeListNode node)
        {
            node.Visible = false;
            // Recursion stops at leaves.
            if (node.HasChildren && node.Nodes.Count > 0)
            {
                foreach (TreeListNode child in node.Nodes)
                {
                    DismissNode(child);
                }
            }
        }

        private void ShowNode(TreeListNode node)
        {
            if (node == null)
                return;
            // Walks up to the root, making each ancestor visible, so a node hidden by DismissTree
            // can be shown together with its path.
            node.Visible = true;
            if (node.ParentNode != null)
            {
                ShowNode(node.ParentNode);
            }
        }

        /// <summary>
        /// Hooks the crosshair. It adds two labels for X and Y readouts to the chart's child
        /// controls. They start hidden.
        /// </summary>
        private void InitCrossItem()
        {
            // Move records the position, while Down and resize recompute the bounds.
            chartTermStructure.MouseMove += new MouseEventHandler(chartTermStructure_MouseMove);
            chartTermStructure.MouseDown += new MouseEventHandler(chartTermStructure_MouseDown);
            chartTermStructure.ClientSizeChanged += chartTermStructure_ClientSizeChanged;

            #region 图表上显示坐标值的Label
            _LocaValueX = new DevExpress.XtraEditors.LabelControl();
            _LocaValueX.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            _LocaValueX.Visible = false;
            _LocaValueX.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            _LocaValueX.Height = 15;
            _LocaValueX.Width = 60;
            _LocaValueY = new DevExpress.XtraEditors.LabelControl();
            _LocaValueY.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            _LocaValueY.Visible = false;
            _LocaValueY.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            _LocaValueY.Height = 15;
            _LocaValueY.Width = 60;
            // Added as child controls of the chart, so they move with it.
            this.chartTermStructure.Controls.Add(_LocaValueX);
            this.chartTermStructure.Controls.Add(_LocaValueY);
            #endregion
        }

        void chartTermStructure_ClientSizeChanged(object sender, EventArgs e)
        {
            // The bounds change with size, so they are recomputed at once.
            InitCross(chartTermStructure);
            // A resize re-arms the one-shot MouseEnter, so bounds are recomputed once the new
            // layout has been drawn.
            chartTermStructure.MouseEnter += chartTermStructure_MouseEnter;
        }

        /// <summary>
        /// Recomputes the bounds once, then detaches itself. Both resize and refresh re-attach it.
        /// </summary>
        void chartTermStructure_MouseEnter(object sender, EventArgs e)
        {
            InitCross(sender as ChartControl);

            (sender as ChartControl).MouseEnter -= chartTermStructure_MouseEnter;//让该事件只进行一次
        }

        private void chartTermStructure_MouseDown(object sender, MouseEventArgs e)
        {
            InitCross(sender as ChartControl);
        }

        /// <summary>
        /// 初始化与画面边界的坐标
        /// </summary>
        private void InitCross(ChartControl parent)
        {
            // Without an XY diagram there are no bounds to compute.
            XYDiagram xy = parent.Diagram as XYDiagram;

            if (xy == null)
                return;

            // The left edge is 4 px right of the pixel for point (0, 0).
            CHART_LEFT_PIXEL = (xy as DevExpress.XtraCharts.XYDiagram2D).DiagramToPoint(0, 0).Point.X + 4;
            // The right edge is at the X-axis maximum, and the top edge at the Y-axis maximum.
            CHART_RIGHT_PIXEL = (xy as DevExpress.XtraCharts.XYDiagram2D).DiagramToPoint((double)xy.AxisX.Range.MaxValue, 0).Point.X;
            CHART_TOP_PIXEL = (xy as DevExpress.XtraCharts.XYDiagram2D).DiagramToPoint(0, (double)xy.AxisY.Range.MaxValue).Point.Y;
            // The bottom is a fixed offset above the chart's bottom edge. Example: a height of 560
            // gives 560 - 83 = 477.
            CHART_BOTTOM_PIXEL = parent.Height - 60 - 23;
        }

        /// <summary>
        /// 获取鼠标的坐标
        /// </summary>
        private void chartTermStructure_MouseMove(object sender, MouseEventArgs e)
        {
            ChartControl usercontrol = sender as ChartControl;
            XYDiagram xyDiagram = usercontrol.Diagram as XYDiagram;

            // Coordinates are relative to the chart.
            x = e.X;
            y = e.Y;

            // Moves only update the stored position. All drawing happens in CustomPaint.
            chartTermStructure.Invalidate();
        }

        bool firstTime = true;

        /// <summary>
        /// 绘制十字光标及显示坐标数值的框
        /// </summary>
        /// <param name="e"></param>
        private void chartTermStructure_CustomPaint(object sender, CustomPaintEventArgs e)
        {
            // The key-year dots are drawn on every paint, even while the pointer is outside the
            // plot.
            DrawPoint(e.Graphics);

            // Outside the bounds, or after MouseLeave zeroed x, only the dots are drawn.
            if (x < CHART_LEFT_PIXEL || x > CHART_RIGHT_PIXEL || y < CHART_TOP_PIXEL || y > CHART_BOTTOM_PIXEL || x == 0)
            {
                return;
            }

            ChartControl usercontrol = sender as ChartControl;
            XYDiagram xyDiagram = usercontrol.Diagram as XYDiagram;

            if (xyDiagram == null)
                return;

            // A thin dashed grey pen for both guide lines.
            Pen pen = new Pen(Color.Gray, 0.5f);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            //绘制水平轨迹线
            e.Graphics.DrawLine(pen, new Point(CHART_LEFT_PIXEL, y), new Point(CHART_RIGHT_PIXEL, y));
            //绘制竖轨迹线
            e.Graphics.DrawLine(pen, new Point(x, CHART_BOTTOM_PIXEL), new Point(x, CHART_TOP_PIXEL));

            //绘制显示坐标值的框体（x轴）
            Pen pen1 = new Pen(Color.Black, 1);
            // DrawPoint left a clip starting at x=75. Resetting it lets the readout boxes draw
            // left of that line.
            e.Graphics.ResetClip();
            string xString;

            // Both readouts convert the pointer back to diagram units, so they show argument and
            // value at the cursor, not at the nearest data point.
            double xDouble = (xyDiagram as DevExpress.XtraCharts.XYDiagram2D).PointToDiagram(new Point(x, y)).NumericalArgument;
            xString = xDouble.ToString("f4");
            SizeF textSizeX = e.Graphics.MeasureString(xString, Font);
            // Example: text 41 px wide is centred on x, starting at x-20, 5 px below the bottom
            // bound.
            Rectangle backX = new Rectangle(x - (int)Math.Ceiling(textSizeX.Width) / 2, CHART_BOTTOM_PIXEL + 5, (int)Math.Ceiling(textSizeX.Width), (int)Math.Ceiling(textSizeX.Height));
            e.Graphics.FillRectangle(Brushes.Yellow, backX);
            e.Graphics.DrawRectangle(pen1, backX);
            e.Graphics.DrawString(xString, Font, Brushes.Black, backX);

            //绘制显示坐标值的框体（y轴）
            string yString = (xyDiagram as DevExpress.XtraCharts.XYDiagram2D).PointToDiagram(new Point(x, y)).NumericalValue.ToString("f4");
            SizeF textSizeY = e.Graphics.MeasureString(yString, Font);
            // The Y readout sits 10 px left of the plot. When that would be off-screen, it is
            // pinned at x=29.
            int backXTemp = (CHART_LEFT_PIXEL - (int)textSizeY.Width - 10) < 0 ? 29 : (CHART_LEFT_PIXEL - (int)textSizeY.Width - 10);
            // The Y box is centred on the pointer's height.
            Rectangle backY = new Rectangle(backXTemp, y - (int)Math.Ceiling(textSizeY.Height) / 2, (int)Math.Ceiling(textSizeY.Width), (int)Math.Ceiling(textSizeY.Height));
            e.Graphics.FillRectangle(Brushes.Yellow, backY);
            e.Graphics.DrawRectangle(pen1, backY);
            e.Graphics.DrawString(yString, Font, Brushes.Black, backY);

            // firstTime starts true and is never cleared, so this block never runs and the chart's
            // Graphics is never disposed here.
            if (!firstTime)
            {
                firstTime = false;
                e.Graphics.Dispose();
            }
            // Pens are created for each paint and released here.
            pen.Dispose();
            pen1.Dispose();

        }

        #endregion

        /// <summary>
        /// 绘制关键年限的点
        /// </summary>
        /// <param name="e"></param>
        private void DrawPoint(System.Drawing.Graphics e)
        {
            // Without key years or data there are no dots to draw.
            if (string.IsNullOrEmpty(m_TermStructureKeyYear) || m_TermStructureDataSource == null)
            {
                return;
            }
            XYDiagram xyDiagram = chartTermStructure.Diagram as XYDiagram;
            if (xyDiagram == null)
            {
                return;
            }
            //获取数据
            List<DataRow> drList = new List<DataRow>();
            string[] arrKeyYears = m_TermStructureKeyYear.Split(',');
            // Works on a copy, so adding a primary key does not change the bound table.
            DataTable dt = m_TermStructureDataSource.Copy();
            // Terms are unique, because rows are merged through
            // GetTermStructureDisplaySourceRowIndex.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Column0"] };
            foreach (string keyYear in arrKeyYears)
            {
                if (string.IsNullOrEmpty(keyYear))
                {
                    continue;
                }
                // The key-year text is matched against the double key, and years with no row are
                // skipped.
                DataRow dr = dt.Rows.Find(keyYear);
                if (dr != null)
                {
                    drList.Add(dr);
                }
            }
            string valueColumns = "Column0";
            string valueColumn = string.Empty;
            // Same pairing as the line series: curve 0 reads Column1 and curve i reads Column(2i).
            int chart1Count = m_TermStructureDataSource.Columns.Count / 2;
            // Dots are drawn only for curves that have a colour.
            chart1Count = (chart1Count <= m_TermStructureColorList.Count) ? chart1Count : m_TermStructureColorList.Count;
            _keyPoint.Clear();
            for (int i = 0; i < chart1Count; i++)
            {
                Series pointSeries = new Series();
                if (i == 0)
                {
                    valueColumn = "Column1";
                }
                else
                {
                    valueColumn = "Column" + (i * 2);
                }
                foreach (DataRow dr in drList)
                {
                    // DBNull gives empty text, so missing values draw no dot.
                    if (string.IsNullOrEmpty(dr[valueColumn].ToString()) || string.IsNullOrEmpty(dr[valueColumns].ToString()))
                    {
                        continue;
                    }
                    Brush redBrush = new SolidBrush(m_TermStructureColorList[i]);
                    float x = float.Parse(dr[valueColumns].ToString());
                    float y = float.Parse(dr[valueColumn].ToString());
                    // Converts data coordinates to chart pixels.
                    ControlCoordinates point = (xyDiagram as DevExpress.XtraCharts.XYDiagram2D).DiagramToPoint(x, y);
                    float drawX = point.Point.X;
                    float drawY = point.Point.Y;
                    // The clip starts at x=75 so dots never land on the Y-axis label area.
                    e.SetClip(new Rectangle(new Point(75, 0), chartTermStructure.Size));
                    // A 4×4 dot centred on the point.
                    e.FillEllipse(redBrush, drawX - 2f, drawY - 2f, 4f, 4f);
                }
            }
            // The copy is released after drawing.
            dt.Dispose();
            dt = null;
        }

        /// <summary>
        /// 保存模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barButtonSaveTemp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The template file is created empty when missing, before the dialog opens.
            string path = BASE_PATH + TEMPLATE_FILE;
            if (!Directory.Exists(BASE_PATH))
            {
                Directory.CreateDirectory(BASE_PATH);
            }
            if (!File.Exists(path))
            {
                // File.Create returns an open stream, which is closed at once.
                File.Create(path).Close();
            }
            // Example: with three saved modules, the suggested name is "Sheet4".
            string name = "Sheet" + (_userModuleTree.Modules.Count + 1);
            SaveModule form = new SaveModule("保存模块", name);
            form.Modules = _userModuleTree.Modules;
            #region
            if (form.ShowDialog() == DialogResult.OK)
            {
                if (string.IsNullOrEmpty(form.ModuleName))
                {
                    App.ShowMessageBox("系统提示", "名称不可以为空!", MessageBoxButtonType.OK, MessageBoxFormType.Stop);
                    form.Dispose();
                    return;
                }

                TermStructureModule module = null;
                foreach (TermStructureModule temp in _userModuleTree.Modules)
                {
                    // There is no break, so the last module with that name is overwritten.
                    if (temp.Name == form.ModuleName)
                    {
                        module = temp;
                    }
                }
                if (module == null)
                {
                    module = new TermStructureModule();
                    // A new template gets a fresh GUID id.
                    module.Id = Guid.NewGuid().ToString();
                    module.Name = form.ModuleName;
                }
                // Clones and copies, so later changes on the page do not reach the saved template.
                module.TermStructureModel = m_TermStructureModelList.ConvertAll(model => model.Clone());
                module.TermStructureCodeList = new List<string>(m_TermStructureCodeList);
                module.TermStructureColorList = new List<Color>(m_TermStructureColorList);
                module.TermStructureDateList = new List<DateTime>(m_TermStructureDateList);
                module.TermStructureKeyYear = m_TermStructureKeyYear;
                module.TermStructureNKList = new Dictionary<string, string>(m_TermStructureNKList);
                // The tree stores the module.
                _userModuleTree.SaveModule(module);
            }
            #endregion
            form.Dispose();
        }

        /// <summary>
        /// 处理模版，以数组形式读取所有的模版的name
        /// </summary>
        /// <param name="template"></param>
        /// <param name="newCode"></param>
        /// <param name="addOrDel"></param>
        private void ProcTemplate(ref List<string> template, string newCode, bool addOrDel)
        {
            // A null or empty list becomes a list holding only newCode, whatever addOrDel says.
            if (template == null || template.Count == 0)
            {
                template = new List<string>();
                template.Add(newCode);
                return;
            }

            bool flag = false;

            // Example: ["a", "", "b"] with newCode "b" gives ["a", "b"] when adding and ["a"] when
            // removing. Empty entries are always dropped.
            for (int i = 0; i < template.Count; i++)
            {
                if (string.IsNullOrEmpty(template[i]))
                {
                    template.RemoveAt(i);
                    // Stepping i back keeps the next entry from being skipped after a removal.
                    i--;
                    continue;
                }

                if (template[i] == newCode)
                {
                    flag = true;
                    if (!addOrDel)
                    {
                        template.RemoveAt(i);
                        i--;
                    }
                }
            }
            // A code is added only when it was not already present.
            if (addOrDel)
            {
                if (!flag)
                {
                    template.Add(newCode);
                }
            }
        }

        /// <summary>
        /// 保存模板TeMpLaTe.dat
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="content"></param>
        private void SaveTemplate(string fileName, List<string> content)
        {
            // Each entry is written followed by a comma. Example: ["a", "b"] becomes "a,b,".
            using (StreamWriter writer = new StreamWriter(fileName, false, _encoding))
            {
                foreach (string str in content)
                {
                    writer.Write(str + ',');
                }
                writer.Close();
            }
        }

        /// <summary>
        /// The parameterless UTF8Encoding writes no byte order mark.
        /// </summary>
        private Encoding _encoding = new UTF8Encoding();

        /// <summary>
        /// 加载TeMpLaTe.dat
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private List<string> LoadTemplate(string fileName)
        {
            // Any read error, such as a missing file, returns null.
            try
            {
                string n;
                using (StreamReader reader = new StreamReader(fileName, _encoding))
                {
                    n = reader.ReadToEnd();
                    reader.Close();
                }
                // The trailing comma written by SaveTemplate gives a last empty entry, which
                // ProcTemplate drops.
                string[] arr = n.Split(',');
                return new List<string>(arr);
            }
            catch { return null; }
        }

        /// <summary>
        /// Zeroing x hides the crosshair on the next paint, through the x==0 check in CustomPaint.
        /// </summary>
        private void chartTermStructure_MouseLeave(object sender, EventArgs e)
        {
            x = 0;
            y = 0;
            // The next paint runs with the zeroed position.
            chartTermStructure.Invalidate();
        }

        /// <summary>
        /// 导出图形
        /// </summary>
        private void barButtonExportGraph_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.DefaultExt = "bmp";
            saveDialog.Filter = "BMP文件|*.bmp";
            // The suggested name is the curve name with a suffix.
            saveDialog.FileName = _selectTitle + "图";
            DialogResult result = saveDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                string fileName = saveDialog.FileName;
                // The extension is appended if the user typed none, so ExportToImage always writes
                // a .bmp file.
                if (!fileName.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase))
                {
                    fileName = fileName + ".bmp";
                }
                if (File.Exists(fileName))
                {
                    // Cancel keeps the existing file, and any other answer overwrites it.
                    DialogResult overwrite = app.ShowMessageBox("提示", "已存在，是否覆盖？", MessageBoxButtonType.OKCancel, MessageBoxFormType.Stop);
                    if (overwrite == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                // Writes the chart's current view as a bitmap.
                chartTermStructure.ExportToImage(fileName, ImageFormat.Bmp);
                app.ShowMessageBox("提示", "保存成功!", MessageBoxButtonType.OK, MessageBoxFormType.Information);
            }
        }

        /// <summary>
        /// 导出Excel
        /// </summary>
        private void barButtonExportExcel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Needs a curve title and a bound grid. Otherwise nothing is exported.
            if (string.IsNullOrEmpty(_selectTitle) || ucGridTermStructure.GridControl == null || ucGridTermStructure.GridControl.MainView == null || ucGridTermStructure.GridControl.DataSource == null)
            {
                return;
            }
            // The grid is created in BandGridView style, so the main view is banded.
            BandedGridView bandedView = (BandedGridView)ucGridTermStructure.GridControl.MainView;
            // The header HTML carries a band row and a column row.
            string tableHtml = GetTableHtml(bandedView);
            string fileName = _selectTitle + ".xls";
            fileName = CommonHelper.ReName(fileName);
            ucGridTermStructure.GridControl.MainView.Name = fileName;
            ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(ucGridTermStructure.GridControl.MainView as DevExpress.XtraGrid.Views.Grid.GridView, tableHtml, 2, fileName);
        }

        /// <summary>
        /// 生成表头的html
        /// </summary>
        private string GetTableHtml(BandedGridView gridview)
        {
            // Example: bands A with one column and B with two give "<tr><td colspan='1'>A</td><td
            // colspan='2'>B</td></tr>", then a row of three column captions.
            string html = string.Empty;
            StringBuilder bandRow = new StringBuilder();
            StringBuilder columnRow = new StringBuilder();
            bandRow.Append("<tr>");
            columnRow.Append("<tr>");
            for (int i = 0; i < gridview.Bands.Count; i++)
            {
                // Each band cell spans as many columns as the band holds, so the second header row
                // lines up under it.
                bandRow.AppendFormat("<td colspan='{0}'>", gridview.Bands[i].Columns.Count);
                bandRow.Append(gridview.Bands[i].Caption);
                bandRow.Append("</td>");
                if (gridview.Bands[i].Columns.Count > 0)
                {
                    foreach (BandedGridColumn column in gridview.Bands[i].Columns)
                    {
                        columnRow.Append("<td>");
                        columnRow.Append(column.Caption);
                        columnRow.Append("</td>");
                    }
                }
            }
            bandRow.Append("</tr>");
            columnRow.Append("</tr>");
            html = "<table>" + bandRow.ToString() + columnRow.ToString() + "</table>";
            return html;
        }

        /// <summary>
        /// 图形显示切换
        /// </summary>
        private void btn_ChangeChart_Click(object sender, EventArgs e)
        {
            XYDiagram xyDiagram = chartTermStructure.Diagram as XYDiagram;
            if (xyDiagram == null || m_TermStructureDataSource == null)
            {
                return;
            }
            // Example: a last term of 30 gives a full view from 0 to 30.6, with scrolling turned
            // off.
            if (isScrolling)
            {
                xyDiagram.AxisX.Range.MinValue = 0;
                if (_minValue < _maxValue)
                {
                    xyDiagram.AxisX.Range.MaxValue = _maxValue;
                    xyDiagram.AxisX.Range.MinValue = _minValue;
                }
                string lastTerm = m_TermStructureDataSource.Rows[m_TermStructureDataSource.Rows.Count - 1][0].ToString();
                float lastValue = 0;
                float.TryParse(lastTerm, out lastValue);
                // The range is set again here, so the values from the check above are replaced.
                xyDiagram.AxisX.Range.MinValue = 0;
                // A 2% margin, twice the margin of the scroll range.
                xyDiagram.AxisX.Range.MaxValue = lastValue + 1d * lastValue / 50d;
                xyDiagram.Panes[0].EnableAxisXScrolling = DevExpress.Utils.DefaultBoolean.False;
                xyDiagram.EnableAxisXScrolling = false;
                xyDiagram.EnableAxisYScrolling = false;
            }
            else
            {
                // Back to the key-year window ending at xRang, with scrolling turned on.
                xyDiagram.Panes[0].EnableAxisXScrolling = DevExpress.Utils.DefaultBoolean.True;
                xyDiagram.AxisX.Range.Auto = false;
                xyDiagram.AxisX.Range.MinValue = 0;
                xyDiagram.AxisX.Range.MaxValue = xRang;
                xyDiagram.AxisX.Range.ScrollingRange.Auto = false;
                xyDiagram.AxisX.Range.ScrollingRange.MinValue = 0;
                xyDiagram.AxisX.NumericOptions.Precision = 2;
                xyDiagram.AxisX.ScaleBreakOptions.Style = DevExpress.XtraCharts.ScaleBreakStyle.Straight;
            }
            // Flipped after either branch, so presses alternate between the two views.
            isScrolling = !isScrolling;
            // Redraws the chart with the new range.
            chartTermStructure.RefreshData();
        }

        /// <summary>
        /// Wired in InitializeComponent with an empty body, so axis labels draw with their
        /// defaults.
        /// </summary>
        private void chartTermStructure_CustomDrawAxisLabel(object sender, CustomDrawAxisLabelEventArgs e)
        {
        }

        private void chartTermStructure_CustomizeLegend(object sender, CustomizeLegendEventArgs e)
        {
        }

        private void chartTermStructure_CustomDrawSeries(object sender, CustomDrawSeriesEventArgs e)
        {
        }

        private void dateEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the date box acts like the Extract Data button.
            if (e.KeyCode == Keys.Return)
            {
                // The handler ignores both arguments, so nulls are passed.
                barButtonExtractData_ItemClick(null, null);
            }
        }

        /// <summary>
        /// Focuses and selects the tree node whose Code equals row[0]. This fires
        /// FocusedNodeChanged, which loads that curve.
        /// </summary>
        public void LocateNodeAdd2Tempalte(object[] row)
        {
            // row[0] is compared with the Code column.
            TreeListNode node = curvesTreeList.treeList.FindNodeByFieldValue("Code", row[0]);
            if (node != null)
            {
                // Focusing the node raises FocusedNodeChanged, which loads the curve if the node
                // is a leaf.
                curvesTreeList.treeList.SetFocusedNode(node);
                curvesTreeList.treeList.Selection.Clear();
                curvesTreeList.treeList.Selection.Add(node);
            }
        }
    }
}
