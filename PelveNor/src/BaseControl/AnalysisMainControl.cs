/*
 * A Windows Forms user control that implements IndexDataCallBack and holds the state for the
 * analysis grids, toolbar buttons and filter check boxes. When built, it lays out its designer
 * controls and then subscribes to the shared client's user-data-sync completion event. Each
 * completion notification whose response names "AnalysisModulesService" is forwarded to
 * UserModuleManager.BindUserModule on the control's own UI thread. Other notifications are
 * ignored. Most fields here only receive their starting values: grid state, delegates for events
 * raised to listeners, lock objects and worker-thread flags.
 */
namespace PelveNor.BaseControl
{
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using CyriTo;
    using WellaNia.XtraGrid;
    using DraviNix;
    using QuateMex.DataService;
    using QuateMex.Entity;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    
    public partial class AnalysisMainControl : UserControl, IndexDataCallBack
    {
        private const int GridDefaultHeight = 18;
        private const string emptyWords = "--";
        private ShowGridMenuEventHandler showGridMenuHandler;
        private ShowHeaderParamEventHandler showHeaderParamHandler;
        private ShowHeaderMenuEventHandler showHeaderMenuHandler;
        private Hashtable analysisUrlParameters = null;
        private int foucusRowIndex;
        private int topRowIndex;
        private GridColumn _selectedColumn;
        private bool _isCalculation;
        private DataTable calcGridAllData;
        private List<AnalysisModuleModel> _analysisModuleList;
        private IApp App;
        private Image defaultParameterImage;
        private Image unDefaultParameterImage;
        private Thread countThread;
        private AnalysisMainForm analysisMainForm;
        /// <summary>
        /// Static, so every AnalysisMainControl instance shares this one dictionary rather than
        /// each control having its own.
        /// </summary>
        private static Dictionary<int, int> requests = new Dictionary<int, int>();
        private AcceptIndexHandle allDataAcceptIndexHandle;
        private EventHandler _selectedChangeHandler;
        private EventHandler _moreSelectedChangeHandler;
        private EventHandler _exportExcelHandler;
        private EventHandler _createNewSheetHandler;
        private EventHandler _rowDoubleClickHandler;
        private EventHandler _noOtherColumnHandler;
        private EventHandler _doubleClickHandler;
        private EventHandler _afterAddColumnHandler;
        private EventHandler _afterChangeShowButtonHandler;
        private EventHandler _clearIndexesColumnsHandler;
        private EventHandler _deleteIndexesColumnsHandler;
        private EventHandler _selectedSaveToSectorHandler;
        private EventHandler _rowSelectedChangeHandler;
        private PLModifyParams2 _btnPLModifyParamsHandler;
        private TableLayoutPanel tbPanel;
        private EMGridControl gcStockPool;
        private RepositoryItemCheckEdit chkItems;
        private GridView gvStockPool;
        private GridColumn SECURITYCODE;
        private GridColumn SECURITYSHORTNAME;
        private GridColumn ISCHECKED;
        private EMGridControl gcGridCount;
        private GridView gvGridCount;
        private GridColumn CaptionColumn;
        private PanelControl pcCheckedList;
        private PanelControl pcZQPJ;
        private ComboBoxEdit cbbEditBox;
        private LabelControl labelControl1;
        private CheckEdit chkJQPJ;
        private CheckEdit chkZTFC;
        private CheckEdit chkFC;
        private CheckEdit chkZWS;
        private CheckEdit chkZD;
        private CheckEdit chkJS;
        private CheckEdit chkZX;
        private CheckEdit chkZTBZC;
        private CheckEdit chkSSPJ;
        private CheckEdit chkBZC;
        private CheckEdit chkQH;
        private BarCheckItem barCheckItem11;
        private BarButtonItem barButtonItem31;
        private BarButtonItem btnDeleteIndex1;
        private BarButtonItem btnClearIndexes1;
        private BarManager barManager1;
        private Bar bar1;
        private BarButtonItem btnFetchData;
        private BarButtonItem btnHelper;
        private BarButtonItem btnCreateNewSheet;
        private RepositoryItemImageEdit repositoryItemImageEdit1;
        private RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private BarButtonItem btnShowData;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private BarButtonItem btnSave;
        private BarButtonItem btnShowPara;
        private BarButtonItem btnModifyPara;
        private BarButtonItem btnDelIndicator;
        private BarButtonItem btnClearIndicator;
        private BarSubItem btnDelRemark;
        private BarButtonItem barButtonItem14;
        private BarButtonItem barButtonItem15;
        private BarButtonItem barButtonItem16;
        private BarButtonItem btnUseDefaultParam;
        private BarButtonItem btnExportExcel;
        private BarButtonItem btnIndexManager;
        private SimpleButton btnPalDownFilter;
        private SimpleButton btnPalUpFilter;
        private SimpleButton btnPalUnSelectAll;
        private SimpleButton btnPalSelectAll;
        private PanelControl panel1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        /// <summary>
        /// The array reference is readonly and always has 11 slots, but each element starts null
        /// and can still be replaced.
        /// </summary>
        private readonly DataRow[] _accountArray = new DataRow[11];
        private readonly List<string> _selectedColValue = new List<string>();
        private readonly ArrayList _selection = new ArrayList();
        /// <summary>
        /// Starts at -1 rather than 0, so the initial value stays distinct from a count of zero.
        /// </summary>
        private int _indexCount = -1;
        public IList<GridColumn> SelectedColumnsList = null;
        private Hashtable selectedColumnHashtable = null;
        private List<DataTransPara> DataTransParaList = null;
        private IndexParaService indexParaService = null;
        private Indicator CurrentIndex = null;
        private Dictionary<string, Indicator> CurrentIndexList = null;
        public DataTable GridBindingSource = null;
        private Dictionary<string, DataRow> stockBlockDetails = new Dictionary<string, DataRow>();
        private DataTable dtOrginalBlockStructure = new DataTable();
        public string SelectPageTitle = "";
        public string analysisFileModuleDirectory = "";
        public string analysisFileModuleName = "";
        /// <summary>
        /// There are two separate lock objects, so code that locks one never blocks code that locks
        /// only the other.
        /// </summary>
        private object thisLock = new object();
        public bool IsTheFirstSearch = true;
        private List<string> nowBlocks = new List<string>();
        /// <summary>
        /// Each instance creates its own black, red and blue brushes, and each holds a GDI resource
        /// until it is disposed.
        /// </summary>
        private SolidBrush _brushblack = new SolidBrush(Color.Black);
        private SolidBrush _brushred = new SolidBrush(Color.Red);
        private SolidBrush _brushblue = new SolidBrush(Color.Blue);
        /// <summary>
        /// A freshly built control has its worker-thread flag set and its counting flag cleared, so
        /// it starts marked as running but not counting.
        /// </summary>
        private bool threadIsRunning = true;
        private bool beginCount = false;
        private List<string> countFields = new List<string>();
        private object dataLock = new object();
        private int _heightMax = 16;
        private bool showParameter = true;
        private Dictionary<string, ColumnInfo> colInfos = new Dictionary<string, ColumnInfo>();
        private IContainer components = null;

        public AnalysisMainControl()
        {
            // The designer layout is built before subscribing, so every child control exists
            // before any notification can reach this instance.
            this.InitializeComponent();
            // The singleton's event now holds a delegate to this instance, so the singleton keeps
            // a reference to the control for as long as the handler stays attached.
            ClientCallBack.GetInstance().UserDataSync.UserDataSyncCompleted += new ClientUserDataSync.UserDataSyncCompletedHandler(this.UserDataSync_UserDataSyncCompleted);
        }

        private void UserDataSync_UserDataSyncCompleted(string response)
        {
            // Any exception from the checks or from queuing the call is caught and discarded, so
            // it never travels back into the code that raised the sync event.
            try
            {
                // The comparison is exact and case-sensitive, so only this response causes a
                // rebind. For example, "analysismodulesservice" falls through and does nothing.
                if (response == "AnalysisModulesService")
                {
                    // The notification can arrive after the control has been disposed or before
                    // its window exists. BeginInvoke needs a created handle, so both cases are
                    // skipped instead of queuing the call.
                    if (!base.IsDisposed && base.IsHandleCreated)
                    {
                        // BeginInvoke posts BindUserModule to the message queue of the thread that
                        // owns this control and returns at once. The notifying thread therefore
                        // never waits for the rebind, which runs later on the UI thread.
                        base.BeginInvoke(new RebindUserModule(UserModuleManager.BindUserModule));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
