/*
 * Drives a bond-quote analysis page. On load it starts two worker threads (bond-type popup data
 * and the per-bond quote table schema), then sends a report request whose DataTable returns
 * through BindData. UpdateData runs on the UI thread: it strips a trailing date row, renames
 * columns, adds a checkbox column keyed by bond code and rebinds the main grid. It then restores
 * focus and checks from _currentBondCode and _selectedCodes. Detail tables pass through
 * Update_MiXi, which fills the buy/sell grid and copies yields into _allBaoJiaoInfoTable. The
 * FocusedRowChanged handler is detached while rows are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CyriTo;
using ZenraBex;
using LanraVel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using LorreNor;
using DevExpress.XtraGrid.Columns;
using DraviNix;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Views.Grid;
using TorroVan;
using PriroVel;


namespace RenmeDor
{
    /// <summary>
    /// 债券报价深度分析页面
    /// </summary>
    public partial class QuotedPricesOfBonds : ControlBase, ISecurityCallBack
    {
        /// <summary>
        /// 通过事件把选中Code和类型传到收益率曲线分析进行加载
        /// </summary>
        public event EventHandler PropertyChanged;

        /// <summary>
        /// The null check lets the event be raised safely when nobody has subscribed; the sender
        /// passed on is always this control.
        /// </summary>
        private void OnPropertyChanged(EventArgs eventArgs)
        {
            //激活
            if (PropertyChanged != null)
                PropertyChanged(this, eventArgs);
        }

        /// <summary>
        /// 改变选中的行
        /// </summary>
        private void p_PropertyChanged(object sender, EventArgs e)
        {
            // Forwards any change notification to BondSelectionChanged, so the dependent views
            // reload for the current selection.
            BondSelectionChanged();
        }

        public QuotedPricesOfBonds()
        {
            InitializeComponent();
            // Subscribes on the shared ClientCallBack instance in the constructor, so
            // SecuAsstService_SearchSecuInfoReceive is wired before Load runs and before any
            // search result can arrive.
            DraviNix.ClientCallBack.GetInstance().SecuAsstService.SearchSecuInfoReceive += new DraviNix.SearchSecuInfoFromSecuCodeEventHandle(SecuAsstService_SearchSecuInfoReceive);
        }

        #region 全局变量
        /// <summary>
        /// These names are public; NAME_CURVE_NODE_NAME also serves as the main grid's bond-name
        /// column key when a row is read (see UpdateData and FilterDataForSelectData).
        /// </summary>
        public const string NAME_CURVE_NODE_ID = "Id";
        public const string NAME_CURVE_NODE_NAME = "Name";
        public const string NAME_CURVE_NODE_PID = "PId";
        public const string NAME_CURVE_NODE_TYPE = "Type";
        public const string NAME_CURVE_NODE_Code = "Code";
        /// <summary>
        /// Each '^' starts a column group of field|caption pairs, and the group's own caption
        /// follows its last pair. The field names are exactly isChecked plus the names in
        /// columnStr, so renaming in UpdateData must keep these two in step.
        /// </summary>
        private const string header = "^isChecked|选择,emCode|债券代码,Name|债券简称,remainYears|剩余年限,@@基本信息^buyPrice|平均买入报价,buyPriceSpread|利差,buyYtm|平均买入报价,buyYtmSpread|利差,买入^sellPrice|平均卖出报价,sellPriceSpread|利差,sellYtm|平均卖出报价,sellYtmSpread|利差,卖出^deltaPrice|买卖报价差,cnbPrice|中债净价估值,deltaYtm|买卖报价差,cnbYtm|中债净价估值,empty^Price|成交价,Ytm|收益率,Amount|成交量(万元),Date|日期,bondTypeCode|债券类型,couponKind|息票类型,最新一笔成交";
        /// <summary>
        /// The buy group lists Column4 to Column7 and the sell group lists Column11 down to
        /// Column8. These are the same positions BindDataForBaoJiaFangXiang reads for the buy and
        /// sell rows.
        /// </summary>
        private const string header_MingXi = "^Column0|债券代码,Column1|债券简称,Column2|剩余年限,Column3|中债估值, ^Column4|报价方,Column5|面额(万元),Column6|净价,Column7|收益率,买入^Column11|报价方,Column10|面额(万元),Column9|净价,Column8|收益率,卖出";
        /// <summary>
        /// Matches the four columns BindDataForBaoJiaFangXiang creates: quoter, direction, net
        /// price and yield.
        /// </summary>
        private const string header_XinXi = "Column0|报价方,Column1|报价方向,Column2|净价,Column3|收益率";
        private const string header_Shouyiquxian = "^Column1|期限(年),Column2|利率(%),曲线名称";
        private DevExpress.XtraTreeList.Nodes.TreeListNode _currentNode;

        private string _curvesCode = string.Empty;
        private string _selectTitle = string.Empty;
        private string _rootCode = string.Empty;
        private string _curveType = string.Empty;
        private string _cmdCurve = string.Empty;
        /// <summary>
        /// Code of the focused bond. UpdateData uses it to find the same row again after a reload,
        /// and FilterDataForSelectData clears it before re-filtering.
        /// </summary>
        private string _currentBondCode = string.Empty;
        private string _currentBondName = string.Empty;
        private string _keyYearValues = string.Empty;
        /// <summary>
        /// Holds float.MaxValue formatted with the current culture.
        /// </summary>
        private string _flaotMaxStr = System.Single.MaxValue.ToString();
        private bool _isScrolling = false;
        private bool _isNeedChangeWhenOnFocus = true;
        private ChartTitle chartTitle2 = new ChartTitle();
        /// <summary>
        /// Replaced by every table UpdateData receives, and keyed on emCode.
        /// </summary>
        private DataTable _mainDataSource = new DataTable();
        /// <summary>
        /// Its schema comes from InitBaoJiaInfo; the emCode primary key is what makes Rows.Find in
        /// Update_MiXi work.
        /// </summary>
        private DataTable _allBaoJiaoInfoTable = new DataTable();
        DateTime _curveDateTime = DateTime.Now;
        bool _isGetFirst = false;
        IApp app = ServiceHelper.GetService<IApp>();
        float _startNian = 0.00f;
        float _endNian = 0.00f;
        DevExpress.Utils.ToolTipControllerShowEventArgs _tArgs = new DevExpress.Utils.ToolTipControllerShowEventArgs();
        DataTable m_TermStructureDataSource;
        /// <summary>
        /// Used as a set, with key equal to value. An empty set makes UpdateData auto-select a row;
        /// a non-empty set makes it re-check the listed codes.
        /// </summary>
        Dictionary<string, string> _selectedCodes = new Dictionary<string, string>();
        string selectColumnFieldName = "isChecked";
        string emCodeFieldName = "emCode";
        /// <summary>
        /// The order must match the column order of the report result; the 21 names are applied
        /// only when the counts agree.
        /// </summary>
        string columnStr = "emCode,Name,remainYears,buyPrice,buyPriceSpread,sellPrice,sellPriceSpread,deltaPrice,cnbPrice,buyYtm,buyYtmSpread,sellYtm,sellYtmSpread,deltaYtm,cnbYtm,Price,Ytm,Amount,Date,bondTypeCode,couponKind";
        /// <summary>
        /// Registered as ImmediatelyServer.CurrentQuery. Its QueryDataCommand calls QueryData, and
        /// UpdateData suspends or resumes it according to the data date.
        /// </summary>
        ThreadQueryClass threadQueryClass = new ThreadQueryClass();
        bool isFirstDraw = true;
        public int CHART_LEFT_PIXEL;
        public int CHART_RIGHT_PIXEL;
        public int CHART_TOP_PIXEL;
        public int CHART_BOTTOM_PIXEL;
        private DevExpress.Utils.Menu.DXPopupMenu m_ChartPopupMenu;
        private bool isRightMouse;
        private int x;
        private int y;
        #endregion

        #region 控件
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btn_GetData;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit cmbJiaGeLeiXing;
        private DevExpress.XtraEditors.DateEdit dateEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ComboBoxEdit cmbLiChaJiSuanJiZhun;
        private DevExpress.XtraEditors.ComboBoxEdit cmbJunJiaJiSuanFangShi;
        private DevExpress.XtraEditors.ComboBoxEdit cmbPiaoXiLeiXing;
        private UCGridTableView ucGridTableView1;
        private CyriTo.EMTabControl xtraTabControl1;
        private CyriTo.EMTabPage xtraTabPage1;
        private CyriTo.EMTabPage xtraTabPage2;
        private CyriTo.EMTabPage xtraTabPage3;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.SpinEdit spEndNianXian;
        private DevExpress.XtraEditors.SpinEdit spStartNianXian;
        private PopupControl pcZhaiQuanLeiXing;
        private DevExpress.XtraEditors.SimpleButton btn_Export;
        private DevExpress.XtraEditors.ButtonEdit buttonBondCode;
        private DevExpress.XtraEditors.LabelControl lblTiShi;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private UCGridTableView ucGridTableView2_FangXiang;
        private DevExpress.XtraEditors.LabelControl lblJianCheng;
        private DevExpress.XtraEditors.CheckEdit ckJiaGeFanWei;
        private DevExpress.XtraEditors.CheckEdit ckChengJiaoJia;
        private DevExpress.XtraEditors.CheckEdit ckPingJunMaiRu;
        private DevExpress.XtraEditors.CheckEdit ckMaiRuBaoJia;
        private DevExpress.XtraEditors.SpinEdit spJiaGeJuLi;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private UCGridTableView ucGridTableView3_MingXi;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.CheckEdit ckShowGuanJian;
        private DevExpress.XtraEditors.LabelControl lblShowGuanJian;
        private UCGridTableView ucGridTableView4_Curve;
        private DevExpress.XtraEditors.CheckEdit ckPingJunMaiChu;
        private DevExpress.XtraEditors.CheckEdit ckMaiChuBaoJia;
        private DevExpress.XtraEditors.ButtonEdit btnCurve;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.SimpleButton btnChangeChart;
        private DevExpress.XtraCharts.ChartControl chartStructure;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.LabelControl lblShowNoCode;
        #endregion

        #region 数据初始化
        /// <summary>
        /// 控件进行数据初始化加载
        /// </summary>
        private void QuotedPricesOfBonds_Load(object sender, EventArgs e)
        {
            // Both jobs run off the UI thread. LoadPupopData marshals its result back with Invoke,
            // while InitBaoJiaInfo only adds columns and a key to a table.
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(LoadPupopData));
            thread.Start();
            System.Threading.Thread thread1 = new System.Threading.Thread(new System.Threading.ThreadStart(InitBaoJiaInfo));
            thread1.Start();

            // Far alignment together with Bottom docking puts the data-source caption at the lower
            // right of the chart.
            chartTitle2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            chartTitle2.Antialiasing = false;
            chartTitle2.Alignment = System.Drawing.StringAlignment.Far;
            chartTitle2.Dock = ChartTitleDockStyle.Bottom;
            chartTitle2.Text = "数据来源:Choice数据";
            chartTitle2.TextColor = System.Drawing.Color.FromArgb(254, 174, 126);
            this.chartStructure.Titles.Add(chartTitle2);
            // Closing the bond-type popup re-runs the filter, which also resets every selection.
            this.pcZhaiQuanLeiXing.PopupClosed += new PopupControl.PopupCloseddelegate(FilterDataForSelectData);
            // The price-distance spinner is limited to 0 through 100.
            this.spJiaGeJuLi.Properties.MinValue = 0;
            this.spJiaGeJuLi.Properties.MaxValue = 100;
            this.dateEdit1.DateTime = DateTime.Now;
            // Both icons are 16x16 cuts from the same sprite: x=16 for the fetch button and x=0
            // for export.
            this.btn_GetData.Image = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new System.Drawing.Point(16, 0), new System.Drawing.Size(16, 16));
            this.btn_Export.Image = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new System.Drawing.Point(0, 0), new System.Drawing.Size(16, 16));
            this.InitControls();
            // The query callback is wired before the first fetch, so later refreshes take the same
            // GetData path.
            threadQueryClass.QueryDataCommand += new ThreadQueryClass.QueryDataDelegate(QueryData);
            ImmediatelyServer.CurrentQuery = threadQueryClass;
            // GetData only sends an asynchronous request; the grid fills later through BindData
            // and UpdateData.
            this.GetData();
            QueryCurveData(null);
        }

        /// <summary>
        /// 初始化实时报买入卖出价
        /// </summary>
        private void InitBaoJiaInfo()
        {
            // The emCode column becomes the primary key, so Rows.Find can look rows up by bond
            // code, and adding a second row with the same code throws a ConstraintException.
            _allBaoJiaoInfoTable.Columns.Add("emCode", Type.GetType("System.String"));
            _allBaoJiaoInfoTable.Columns.Add("name", Type.GetType("System.String"));
            _allBaoJiaoInfoTable.Columns.Add("remainYears", Type.GetType("System.Single"));
            _allBaoJiaoInfoTable.Columns.Add("mairu", Type.GetType("System.Single"));
            _allBaoJiaoInfoTable.Columns.Add("maichu", Type.GetType("System.Single"));
            _allBaoJiaoInfoTable.Columns.Add("pingjunmairu", Type.GetType("System.Single"));
            _allBaoJiaoInfoTable.Columns.Add("pingjumaichu", Type.GetType("System.Single"));
            _allBaoJiaoInfoTable.Columns.Add("chengjiaojia", Type.GetType("System.Single"));
            DataColumn column = _allBaoJiaoInfoTable.Columns.Add("magnifyIndex", Type.GetType("System.Int32"));
            // A row added without a magnifyIndex value gets 0.
            column.DefaultValue = 0;
            _allBaoJiaoInfoTable.PrimaryKey = new DataColumn[] { _allBaoJiaoInfoTable.Columns["emCode"] };
        }

        #region 初始化
        /// <summary>
        /// 给页面时间、价格、债券类型赋初始值
        /// </summary>
        private void Initialize()
        {
            // Repeats the Load-time setup inside try/catch, so a failure is logged instead of
            // propagating.
            try
            {
                this.dateEdit1.DateTime = DateTime.Now;
                this.btn_GetData.Image = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new System.Drawing.Point(16, 0), new System.Drawing.Size(16, 16));
                this.btn_Export.Image = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new System.Drawing.Point(0, 0), new System.Drawing.Size(16, 16));
                this.InitControls();
                InitBaoJiaInfo();
                threadQueryClass.QueryDataCommand += new ThreadQueryClass.QueryDataDelegate(QueryData);
                ImmediatelyServer.CurrentQuery = threadQueryClass;
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("债券报价深度分析", "设置默认数据报错：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }
        #endregion

        public void QueryData()
        {
            // Runs on the query thread. Invoke blocks until GetData has run on the UI thread,
            // which is required because GetData reads the date and combo-box controls.
            this.Invoke(new ThreadQueryClass.QueryDataDelegate(GetData));
        }

        /// <summary>
        /// 加载控件数据
        /// </summary>
        public void GetData()
        {
            // The date is sent as eight digits (year, month, day), and the two combo indexes are
            // shifted to be 1-based: SelectedIndex 0 gives mode=1, SelectedIndex 2 gives spread=3.
            string strCmd = string.Format("rpt name=DeepAnalysis date={0} mode={1} spread={2}", dateEdit1.DateTime.ToString("yyyyMMdd"),
                (cmbJunJiaJiSuanFangShi.SelectedIndex + 1), (cmbLiChaJiSuanJiZhun.SelectedIndex + 1));
            // The callback may run off the UI thread, which is why BindData marshals the table
            // before touching any control.
            ZenraBex.Requestor.AsyncBindDataSource<DataTable>(strCmd, (dtSource) =>
            {
                BindData(dtSource);
            }, "Bond", null, null, null);
        }

        /// <summary>
        /// 绑定实时报价数据到页面
        /// </summary>
        /// <param name="dtSource"></param>
        private void BindData(DataTable dtSource)
        {
            UpdateDataSource call = new UpdateDataSource(UpdateData);
            // Invoke is synchronous, so the request callback returns only after UpdateData has
            // finished.
            this.Invoke(call, new object[] { dtSource });
        }

        /// <summary>
        /// 更新实时报价数据到页面
        /// </summary>
        /// <param name="info"></param>
        private void UpdateData(DataTable dtSource)
        {
            try
            {
                // Detaching keeps focus moves made during rebinding from running the selection
                // handler. The finally block reattaches it on every exit, including the null
                // return and exceptions, leaving exactly one subscription.
                this.ucGridTableView1.GridView.FocusedRowChanged -= new FocusedRowChangedEventHandler(GridView_FocusedRowChanged);
                _isNeedChangeWhenOnFocus = true;

                // A null result clears the selection and notifies the dependent views, leaving the
                // grid as it was.
                if (dtSource == null)
                {
                    _selectedCodes.Clear();
                    BondSelectionChanged();
                    return;
                }
                // The last row carries the data date in its first column. It is read here and
                // removed at the next step so it never reaches the grid. On an empty table,
                // Rows[-1] throws, and the catch logs it.
                string dateStr = dtSource.Rows[dtSource.Rows.Count - 1][0].ToString();
                DateTime dt = DateTime.Now;
                if (DateTime.TryParse(dateStr, out dt))
                {
                    this.dateEdit1.DateTime = dt;
                    // Compares year, month and day with today. A past date suspends the polling
                    // thread; today's date resumes it.
                    if ((dt.Year != DateTime.Now.Year) || (dt.Month != DateTime.Now.Month) || (dt.Day != DateTime.Now.Day))
                    {
                        this.threadQueryClass.SuspendThread();
                    }
                    else
                    {
                        this.threadQueryClass.ResumeThread();
                    }
                }
                dtSource.Rows.RemoveAt(dtSource.Rows.Count - 1);
                string[] arr = columnStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Renaming happens only when exactly 21 columns arrive. Otherwise the server's
                // names stay, and later lookups of emCode depend on that name being present.
                if (dtSource.Columns.Count == arr.Length)
                {
                    for (int i = 0; i < dtSource.Columns.Count; i++)
                    {
                        dtSource.Columns[i].ColumnName = arr[i];
                    }
                }

                // Every row starts unchecked; the checks are then reapplied below from the
                // selection state.
                DataColumn selectColumn = new DataColumn("isChecked");
                selectColumn.DataType = Type.GetType("System.Boolean");
                selectColumn.DefaultValue = false;
                dtSource.Columns.Add(selectColumn);
                // The emCode key enables Rows.Find for the chosen bond below.
                dtSource.PrimaryKey = new DataColumn[] { dtSource.Columns[emCodeFieldName] };
                _mainDataSource = dtSource;
                if (_mainDataSource.PrimaryKey.Length == 0)
                {
                    _mainDataSource.PrimaryKey = new DataColumn[] { _mainDataSource.Columns[emCodeFieldName] };
                }
                ucGridTableView1.GridRefreshDataSource(dtSource);
                // With nothing selected, one bond is chosen, added to _selectedCodes and
                // announced.
                if (_selectedCodes.Count == 0)
                {
                    if ((string.IsNullOrEmpty(_currentBondCode)) || (this.ucGridTableView1.GridView.RowCount > 0))
                    {
                        // Focuses and checks the first visible row (handle 0), then takes its code
                        // and name for the label.
                        this.ucGridTableView1.GridView.FocusedRowHandle = 0;
                        this.ucGridTableView1.GridView.SetRowCellValue(0, selectColumnFieldName, true);
                        this._currentBondCode = this.ucGridTableView1.GridView.GetDataRow(0)[emCodeFieldName].ToString();
                        _currentBondName = this.ucGridTableView1.GridView.GetDataRow(0)[NAME_CURVE_NODE_NAME].ToString();
                        this.lblJianCheng.Text = _currentBondCode + "(" + _currentBondName + ")";
                    }
                    else
                    {
                        // Looks for the row whose code equals the remembered one, focuses and
                        // checks it, and stops at the first match.
                        for (int i = 0; i < this.ucGridTableView1.GridView.RowCount; i++)
                        {
                            if (this.ucGridTableView1.GridView.GetDataRow(i)[emCodeFieldName].ToString() == _currentBondCode)
                            {
                                this.ucGridTableView1.SetFocusedRow(i);
                                this.ucGridTableView1.GridView.SetRowCellValue(i, selectColumnFieldName, true);
                                this._currentBondCode = this.ucGridTableView1.GridView.GetDataRow(i)[emCodeFieldName].ToString();
                                _currentBondName = this.ucGridTableView1.GridView.GetDataRow(i)[NAME_CURVE_NODE_NAME].ToString();
                                this.lblJianCheng.Text = _currentBondCode + "(" + _currentBondName + ")";
                                break;
                            }
                        }
                    }
                    //添加买入卖出价格
                    DataRow row = dtSource.Rows.Find(_currentBondCode);
                    AddBaoJiaDataFromMain(row);

                    // Dictionary.Add throws on a duplicate key, so the code is added only when it
                    // is absent.
                    if (!_selectedCodes.ContainsKey(_currentBondCode))
                    {
                        _selectedCodes.Add(_currentBondCode, _currentBondCode);
                    }
                    BondSelectionChanged();
                }
                else
                {
                    // Each reload arrives with isChecked false, so every row whose code is in
                    // _selectedCodes is re-checked, and focus returns to the row matching
                    // _currentBondCode.
                    for (int i = 0; i < this.ucGridTableView1.GridView.RowCount; i++)
                    {
                        if (_selectedCodes.ContainsKey(this.ucGridTableView1.GridView.GetDataRow(i)[emCodeFieldName].ToString()))
                        {
                            this.ucGridTableView1.GridView.SetRowCellValue(i, selectColumnFieldName, true);
                        }
                        if (this.ucGridTableView1.GridView.GetDataRow(i)[emCodeFieldName].ToString() == _currentBondCode)
                        {
                            this.ucGridTableView1.SetFocusedRow(i);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("债券报价深度分析", "绑定数据报错：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
            finally
            {
                this.ucGridTableView1.GridView.FocusedRowChanged += new FocusedRowChangedEventHandler(GridView_FocusedRowChanged);
            }
        }

        /// <summary>
        /// 绑定明细数据表
        /// </summary>
        /// <param name="dtSource"></param>
        private void BindDetailData_MinXi(DataTable dtSource)
        {
            UpdateDataSource call = new UpdateDataSource(Update_MiXi);
            this.Invoke(call, new object[] { dtSource });
        }

        /// <summary>
        /// 更新明细数据表
        /// </summary>
        /// <param name="dtSource"></param>
        private void Update_MiXi(DataTable dtSource)
        {
            try
            {
                // The grid is rebound before the checks below, so a null table still empties the
                // detail grid.
                ucGridTableView3_MingXi.GridRefreshDataSource(dtSource);

                if (dtSource == null)
                {
                    return;
                }
                // With no current bond there is nothing to show in the direction grid and no
                // quotes to copy.
                if (string.IsNullOrEmpty(_currentBondCode))
                {
                    return;
                }
                // A copy is passed because BindDataForBaoJiaFangXiang sets a primary key on its
                // argument; the detail grid's own table keeps its schema.
                BindDataForBaoJiaFangXiang(dtSource.Copy());
                if (dtSource != null)
                {
                    if (dtSource.Rows.Count > 0)
                    {
                        // For each detail row, Column0 gives the bond code. The buy yield
                        // (Column7) goes to mairu and the sell yield (Column8) to maichu. Codes
                        // missing from _allBaoJiaoInfoTable are skipped, so only bonds already
                        // added there are updated.
                        for (int i = 0; i < dtSource.Rows.Count; i++)
                        {
                            string findCode = dtSource.Rows[i]["Column0"].ToString();
                            DataRow findRow = _allBaoJiaoInfoTable.Rows.Find(findCode);
                            if (findRow != null)
                            {
                                findRow["mairu"] = dtSource.Rows[i]["Column7"];
                                findRow["maichu"] = dtSource.Rows[i]["Column8"];
                            }
                        }
                    }

                }

                // The chart is redrawn only while the first tab is showing.
                if ((this.xtraTabControl1.SelectedTabPage != null) && (this.xtraTabControl1.SelectedTabPageIndex == 0))
                {
                    SetDataForChart();
                }
            }
            catch (Exception e)
            {
                LanraVel.LogWriter.Write("债券报价深度分析", "绑定明细数据报错：" + e.Message + "\r\n" + e.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 给买入、卖出方向数据表加载数据
        /// </summary>
        /// <param name="dtSource"></param>
        private void BindDataForBaoJiaFangXiang(DataTable dtSource)
        {
            try
            {
                if (dtSource == null)
                {
                    return;
                }
                // Keys the copy on bond code so the current bond can be found. If a code appears
                // twice, setting the key throws, and the catch logs it.
                dtSource.PrimaryKey = new DataColumn[] { dtSource.Columns["Column0"] };
                DataRow findRow = dtSource.Rows.Find(_currentBondCode);
                if (findRow == null)
                {
                    return;
                }
                // Builds a two-row table. Row 0 is the buy quote (quoter Column4, price Column6,
                // yield Column7) and row 1 is the sell quote (quoter Column11, price Column9,
                // yield Column8).
                DataTable newTable = new DataTable();
                newTable.Columns.Add("Column0", Type.GetType("System.String"));
                newTable.Columns.Add("Column1", Type.GetType("System.String"));
                newTable.Columns.Add("Column2", Type.GetType("System.Single"));
                newTable.Columns.Add("Column3", Type.GetType("System.Single"));
                DataRow newRow = newTable.NewRow();
                newRow[0] = findRow["Column4"];
                newRow[1] = "买入";
                newRow[2] = findRow["Column6"];
                newRow[3] = findRow["Column7"];
                newTable.Rows.Add(newRow);
                DataRow newRow1 = newTable.NewRow();
                newRow1[0] = findRow["Column11"];
                newRow1[1] = "卖出";
                newRow1[2] = findRow["Column9"];
                newRow1[3] = findRow["Column8"];
                newTable.Rows.Add(newRow1);
                this.ucGridTableView2_FangXiang.GridView.FocusedRowHandle = 1;
                this.ucGridTableView2_FangXiang.GridRefreshDataSource(newTable);
                // After rebinding, focus ends on the buy row at handle 0.
                this.ucGridTableView2_FangXiang.GridView.FocusedRowHandle = 0;
                lblJianCheng.Text = _currentBondCode + "(" + _currentBondName + ")";
            }
            catch (Exception e)
            {
                LanraVel.LogWriter.Write("债券报价深度分析", "绑定买入、卖出方向数据报错：" + e.Message + "\r\n" + e.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 选中债券被筛选过滤
        /// </summary>
        private void FilterDataForSelectData()
        {
            // Clears every piece of selection state, the detail grid, the direction grid and the
            // quote table, so no bond picked before the filter change carries over.
            this.buttonBondCode.Text = string.Empty;
            _isGetFirst = true;
            _isNeedChangeWhenOnFocus = true;
            _currentBondCode = string.Empty;
            _currentBondName = string.Empty;
            _selectedCodes.Clear();
            ucGridTableView3_MingXi.GridRefreshDataSource(null);
            _allBaoJiaoInfoTable.Clear();
            lblJianCheng.Text = string.Empty;
            this.ucGridTableView2_FangXiang.GridRefreshDataSource(null);
            ucGridTableView1_ClearAll(null, null);

            // Changing filters can move the focused row, so the handler is detached while the new
            // filters are applied.
            this.ucGridTableView1.GridView.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView_FocusedRowChanged);
            // The value "全部" clears the type filter. Any other ValueString is placed inside an IN
            // (...) criteria expression, so it must already be a comma-separated list in that
            // syntax.
            if (this.pcZhaiQuanLeiXing.ValueString == "全部")
            {
                this.ucGridTableView1.GridGetColumns()["bondTypeCode"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(DevExpress.XtraGrid.Columns.ColumnFilterType.None, string.Empty);
            }
            else
            {
                this.ucGridTableView1.GridGetColumns()["bondTypeCode"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(DevExpress.XtraGrid.Columns.ColumnFilterType.Value, null, "[bondTypeCode] in (" + this.pcZhaiQuanLeiXing.ValueString + ")");
            }
            // Index 0 means no coupon filter. Index n filters couponKind to the text of n-1; for
            // example, index 2 keeps rows whose couponKind is '1'.
            if (this.cmbPiaoXiLeiXing.SelectedIndex == 0)
            {
                this.ucGridTableView1.GridGetColumns()["couponKind"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(DevExpress.XtraGrid.Columns.ColumnFilterType.None, string.Empty);
            }
            else
            {
                this.ucGridTableView1.GridGetColumns()["couponKind"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(DevExpress.XtraGrid.Columns.ColumnFilterType.Value, null, "[couponKind] in ('" + (this.cmbPiaoXiLeiXing.SelectedIndex - 1) + "')");
            }
            this.ucGridTableView1.GridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView_FocusedRowChanged);

            // If focus is already on handle 0, no FocusedRowChanged will fire, so the first row is
            // selected here by hand. Otherwise, setting handle 0 with the handler attached raises
            // the event and GridView_FocusedRowChanged takes over.
            if (this.ucGridTableView1.GridView.FocusedRowHandle == 0)
            {
                if (this.ucGridTableView1.GridControl.DataSource == null)
                {
                    return;
                }

                // The check is set on a copy. The grid is then rebound to null and then to the
                // copy, which forces it to show the change. DataTable.Copy keeps the emCode key,
                // so Rows.Find still works.
                DataTable copy = (this.ucGridTableView1.GridControl.DataSource as DataTable).Copy();
                if (copy == null)
                {
                    return;
                }
                // GetDataRow(0) is the first row of the filtered view, and it is null when the
                // filter leaves no rows.
                DataRow datarow1 = this.ucGridTableView1.GridView.GetDataRow(0);
                if (datarow1 != null)
                {
                    _currentBondCode = datarow1[emCodeFieldName].ToString();
                    _currentBondName = datarow1[NAME_CURVE_NODE_NAME].ToString();
                    DataRow row = copy.Rows.Find(_currentBondCode);
                    row[selectColumnFieldName] = true;
                    AddBaoJiaDataFromMain(datarow1);
                    if (!_selectedCodes.ContainsKey(_currentBondCode))
                    {
                        _selectedCodes.Add(_currentBondCode, _currentBondCode);
                        // The dependent views are notified only when the code was newly added to
                        // the selection.
                        BondSelectionChanged();
                    }
                    this.ucGridTableView1.GridRefreshDataSource(null);
                    this.ucGridTableView1.GridRefreshDataSource(copy);
                    lblJianCheng.Text = _currentBondCode + "(" + _currentBondName + ")";                    
                }
            }
            else
            {
                this.ucGridTableView1.GridView.FocusedRowHandle = 0;
            }
        }

        /// <summary>
        /// 加载债券类型数据
        /// </summary>
        private void LoadPupopData()
        {
            try
            {
                // Starts from the popup's base rows and appends one row per bond type, with the
                // bond type's name, its numeric key as ID and "全部" as PID. Two type keys are left
                // out of the list.
                DataTable dtSource = DataHelper.GetPopupData(null, null);
                DataRow saveRow;
                foreach (int k in ZenraBex.DataConst.BondTypeDict.Keys)
                {
                    if (k == 617012 || k == 617013)
                    {
                        continue;
                    }
                    saveRow = dtSource.NewRow();
                    saveRow["EMCODE"] = ZenraBex.DataConst.BondTypeDict[k];
                    saveRow["ID"] = k;
                    saveRow["PID"] = "全部";
                    dtSource.Rows.Add(saveRow);
                }
                // The table is built on a worker thread, so SetData is marshaled onto the UI
                // thread.
                this.Invoke((Action)(() => this.pcZhaiQuanLeiXing.SetData(dtSource)));
            }
            catch (Exception e)
            {
                LanraVel.LogWriter.Write("债券报价深度分析", "从缓存里面读取债券类型报错：" + e.Message + "\r\n" + e.StackTrace, LogScope.Error);
            }
        }

        #endregion
        #region 曲线树绑定数据
        /// <summary>
        /// 加载曲线树列表数据
        /// </summary>
        private void LoadTreeData()
        {
            try
            {
                //读取缓存的曲线树数据进行绑定
                string filePath = base.App.AppDir + "\\data\\mdata\\BondData\\CurvesTreeList.dat";
                // Reads the cached curve tree from the data folder under the application
                // directory.
                DataTable dtSource = ZenraBex.Utils.ReadCurveTree(filePath);
                // A missing file result or an empty table leaves the tree untouched.
                if (dtSource == null || dtSource.Rows.Count < 1)
                {
                    return;
                }
                // The first row is dropped before binding, so a one-row table binds as empty.
                dtSource.Rows.RemoveAt(0);
                SetDataForControl call = new SetDataForControl(SetDataForTree);
                // Invoke marshals the table onto the UI thread because this method runs on a
                // worker thread.
                this.Invoke(call, new object[] { dtSource });
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("债券报价深度分析", "绑定曲线数据失败：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }


        /// <summary>
        /// 绑定树的数据
        /// </summary>
        /// <param name="data">数据</param>
        private void SetDataForTree(object data)
        {
        }
        #endregion
    }
}
