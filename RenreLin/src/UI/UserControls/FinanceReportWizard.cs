/*
 * A WinForms control that collects a choice of securities, indicators, years and quarters, an
 * output layout and a report type, then fills new Excel worksheets with EM_ formulas that
 * reference header cells. The constructor binds the dropdowns and trees. Any insert button leads
 * to InsertFuncToExcel, which validates the choices, copies them into fields and runs
 * InsertToExcels on a thread-pool thread behind a modal progress dialog. InsertToExcels picks one
 * of five sheet writers. Each writer builds a sorted date map, writes row labels with
 * InsertSheetRowHead, which sets totalRows, and writes the header columns while collecting cell
 * addresses. Only then does it build and fill the formula array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using RenreLin.Utils;
using GaldaLix.ComponentUI.Assist;
using GaldaLix.ComponentUI.UserControls;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Const;
using GalraNix.Helper;
using BrisaTia.Entity;
using RenreLin.OfficeData;
using DataTable = System.Data.DataTable;
using CheckBox = System.Windows.Forms.CheckBox;
using Point = System.Drawing.Point;


namespace RenreLin.UI.UserControls
{
    [ComVisible(true)]
    public partial class FinanceReportWizard : UserControl
    {
        private List<KeyValuePair<string, string>> selectedIndex = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Tree-shaped indicator selection taken in InsertFuncToExcel; an empty list stops
        /// generation, it names the sheet in layouts 1 and 2, and InsertToExcels flattens it into
        /// selectIndicators.
        /// </summary>
        private List<IndicatorNode> selectedCategory = new List<IndicatorNode>();//载入指标时的树型格式

        /// <summary>
        /// Flattened indicator levels read by InsertSheetRowHead and both formula builders; the
        /// per-category writers overwrite it once per sheet, so it must be assigned before row
        /// labels or formulas are built for that sheet.
        /// </summary>
        private List<IndicatorNode> selectIndicators = new List<IndicatorNode>();//GetSelectedFormatedIndex时，所对应的点集

        /// <summary>
        /// Relative A1 addresses (no $) of the security-code header cells that formulas point at,
        /// collected while headers are written and cleared at the start of each sheet; it runs
        /// parallel to selectedStockMarketType.
        /// </summary>
        private List<string> selectedStockCodeAddress = new List<string>();//获取选择的StockCode的地址
        IList<string> _checkedIndexes;
        /// <summary>
        /// Relative A1 addresses of the report-date header cells, one per data column:
        /// security-major in the layouts grouped by security, date-major in those grouped by report
        /// date. The formula builders index it with the same arithmetic that produced it.
        /// </summary>
        private List<string> selectedDateTimeAddress = new List<string>();//获取选择的DateTime的地址
        /// <summary>
        /// Security type per entry of selectedStockCodeAddress, taken from the pool's hashtable;
        /// GetSecuType falls back to "Stock" for unknown codes.
        /// </summary>
        private List<string> selectedStockMarketType = new List<string>();//获取选择的证券的类型

        /// <summary>
        /// Limit on securities × report dates before CheckSheetColumn asks the user to confirm; it
        /// does not cut the output.
        /// </summary>
        private const int SheetMaxColCount = 1000;
        /// <summary>
        /// Names of workbook cell styles handed to RangeStylesOperator for header cells, the three
        /// row-label levels and the A1:A4 caption block.
        /// </summary>
        private const string ColTitleStyle = "CAIWUBAOBIAO_COL_TITLE";
        private const string RowTitleCodeStyle = "CAIWUBAOBIAO_ROW_TITLE_CODE";
        private const string RowTitleToplevelStyle = "CAIWUBAOBIAO_ROW_TITLE_TOPLEVEL";
        private const string RowTitleSecondlevelStyle = "CAIWUBAOBIAO_ROW_TITLE_SECONDLEVEL";
        private const string RowTitleThirdlevelStyle = "CAIWUBAOBIAO_ROW_TITLE_THIRDLEVEL";
        
        private const string RowLefthead = "CAIWUBAOBIAO_ROW_LEFTHEAD";
        /// <summary>
        /// Cursor down column A. Each writer resets it to A6 before InsertSheetRowHead, which moves
        /// it one cell per label row; the level-2 branch of the formula builders also moves it.
        /// </summary>
        Range rowHeadRange;
        Dictionary<string, string> selectedStockCode;
        /// <summary>
        /// Number of label rows, spacer rows included, counted by InsertSheetRowHead; it sets the
        /// row count of the formula arrays, so the row labels must be written first.
        /// </summary>
        int totalRows;
        /// <summary>
        /// Unit item chosen in the dropdown (1, 10000 or 1000000 with its label), stored by
        /// InsertFuncToExcel.
        /// </summary>
        ExcelKeyValueType<int, string> selectedUnite;
        /// <summary>
        /// Display text of the chosen report type, written into row 4 under every date column.
        /// </summary>
        string selectedReportType;
        /// <summary>
        /// Code from GetReportTypeInFunction ("1" to "4") passed as the last, quoted argument of
        /// the indicator formulas.
        /// </summary>
        string selectedReportTypeInFunction;
        string selectedReportDate;
        /// <summary>
        /// DataSet that GetCellValue filters; InsertToExcels replaces it with an empty one on each
        /// run.
        /// </summary>
        DataSet dsTotal = new DataSet();
        /// <summary>
        /// Report dates keyed "year_quarter" and sorted by key; InitQueryDate rebuilds it from the
        /// checked tree nodes.
        /// </summary>
        Dictionary<string, string> _queryDatetime;
        DataTable _seasonDataTable = null;

        /// <summary>
        /// Backing delegates for the two events below; the explicit add/remove accessors just
        /// combine and remove handlers on these fields.
        /// </summary>
        WinformCollapsingHandler _collapsingHandler;
        EventHandler _finishedEvent;
     
        /// <summary>
        /// Raised by CollapseEvent with the new state and the width (540 or 270) the host should
        /// give the control.
        /// </summary>
        public event WinformCollapsingHandler CollapsingEvent
        {
            add
            {
                _collapsingHandler += value;
            }
            remove
            {
                _collapsingHandler -= value;
            }
        }

        /// <summary>
        /// Raised with null sender and args from the finally block of InsertFuncToExcel, so it
        /// fires after the progress dialog returns even if that path throws; validation failures
        /// return earlier and never raise it.
        /// </summary>
        public event EventHandler FinishedEvent
        {
            add
            {
                _finishedEvent += value;
            }
            remove
            {
                _finishedEvent -= value;
            }
        }

        /// <summary>
        /// The designer controls must exist before LoadForm binds them, hence the order of these
        /// two calls.
        /// </summary>
        public FinanceReportWizard()
        {
            InitializeComponent();
            LoadForm();
           
        }


        private void LoadForm()
        {
            // The year handlers are detached during binding so that setting the year text in
            // BindDDL does not rebuild the tree and clear the quarter boxes on each change; they
            // are attached again once everything is bound.
            this.ddlStartYear.SelectedIndexChanged -= new EventHandler(ddlStartYear_SelectedIndexChanged);
            this.ddlEndYear.SelectedIndexChanged -= new EventHandler(ddlStartYear_SelectedIndexChanged);

            // Loads the indicator tree inside the custom indicator control.
            this.indexTreeList.BindTreeList();
            SetSeasonCollections();
            // BindDDL has to run before BindTreeList, because the year tree is built from the
            // selected start and end years.
            BindDDL();
            BindTreeList();
            BindSheetsConifg();
            BindUnits();
            BindTypes();
            this.ddlStartYear.SelectedIndexChanged += new EventHandler(ddlStartYear_SelectedIndexChanged);
            this.ddlEndYear.SelectedIndexChanged += new EventHandler(ddlStartYear_SelectedIndexChanged);

            // Defaults to the annual report: checking the box and running the shared handler with
            // this box as sender checks the tag-4 child under every year node.
            this.ckbFourSeason.Checked = true;
            ckbFirstSeason_CheckedChanged(this.ckbFourSeason, null);

            // Both trees are scrolled back to the top while their horizontal positions are kept,
            // so the newest year and the first indicators show first.
            RenreLin.Utils.WindowsAPI.SetTreeViewScrollPos(this.threeStateOfficeTree1, new Point(RenreLin.Utils.WindowsAPI.GetTreeViewScrollPos(this.threeStateOfficeTree1).X, 0));

            RenreLin.Utils.WindowsAPI.SetTreeViewScrollPos(this.indexTreeList.treeView1, new Point(RenreLin.Utils.WindowsAPI.GetTreeViewScrollPos(this.indexTreeList.treeView1).X, 0));
                
        }
        /// <summary>
        /// Narrow hosting mode: the right-hand options panel is collapsed, the insert button under
        /// the securities pool is used instead of the one in the options panel, and the collapse
        /// toggle is shown so the user can open the panel.
        /// </summary>
        public void PrepareForCtpForm()
        {
            splitContainerControl1.Panel2Collapsed = true;
            this.btnInsert.Visible = true;
            this.btnInsertSheets.Visible = false;
            spSecuPool.HideInsertButton();
            spSecuPool.HideOpenPanelBtn();
            btnCollapse.Visible = true;
        }
        /// <summary>
        /// Wide hosting mode with the options panel always visible and its own insert button.
        /// </summary>
        public void PrepareForPopUpForm()
        {
            splitContainerControl1.Panel2Collapsed = false;
            btnInsertSheets.Visible = true;
            btnInsert.Visible = false;
            spSecuPool.HideInsertButton();
            spSecuPool.HideOpenPanelBtn();
            // Removes the last row style (the fixed 28-pixel row of btnInsert and btnCollapse) so
            // the two group boxes take the full height; every call removes one more style, so this
            // method should run only once per control.
            this.tableLayoutPanel1.RowStyles.RemoveAt(tableLayoutPanel1.RowStyles.Count-1);
            btnCollapse.Visible = false;
        }

        private void FinanceReportWizard_Load(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Builds the quarter table (values 1 to 4 with their labels) once and caches it; later
        /// calls find the field set and return at once.
        /// </summary>
        private void SetSeasonCollections()
        {
            if (_seasonDataTable == null)
            {
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("value",typeof(int)));
                dt.Columns.Add(new DataColumn("text"));
                DataRow dr0 = dt.NewRow();
                dr0["value"] = 1;
                dr0["text"] = "一季";
                dt.Rows.Add(dr0);
                DataRow dr1 = dt.NewRow();
                dr1["value"] = 2;
                dr1["text"] = "中期";
                dt.Rows.Add(dr1);
                DataRow dr2 = dt.NewRow();
                dr2["value"] = 3;
                dr2["text"] = "三季";
                dt.Rows.Add(dr2);

                DataRow dr3 = dt.NewRow();
                dr3["value"] = 4;
                dr3["text"] = "年度";
                dt.Rows.Add(dr3);

                _seasonDataTable = dt;
            }
        }

        /// <summary>
        /// Returns a table with a "全部" row (value 0, pid -1) followed by one row per year from
        /// endYear down to startYear, each with pid 1.
        /// </summary>
        private DataTable GetYearCollections(int startYear,int endYear)
        {
            
            DataTable dt = new DataTable();
 
            dt.Columns.Add(new DataColumn("id", typeof(int)));
            dt.Columns.Add(new DataColumn("value",typeof(int)));
            dt.Columns.Add(new DataColumn("text",typeof(string)));
            dt.Columns.Add(new DataColumn("pid",typeof(int)));
            DataRow drAll = dt.NewRow();
            drAll["id"] = 1;
            drAll["text"] = "全部";
            drAll["value"] = 0;
            drAll["pid"] = -1;
            dt.Rows.Add(drAll);
            int curYear = DateTime.Now.Year;
            // An end year in the future or before 1900 (such as the 0 passed by BindDDL) becomes
            // the current year.
            if (endYear > curYear || endYear < 1900)
            {
                endYear = curYear;
            }

            // If the start is still later than the end, the end becomes start + 1, so the loop
            // always yields at least one year.
            if(endYear  < startYear)
            {
                endYear = startYear+1;
            }
            for (int i = endYear; i >= startYear;i-- )
            {
                DataRow dr = dt.NewRow();
                dr["id"] = i;
                dr["text"] = string.Format("{0}年",i);
                dr["value"] =i;
                dr["pid"] = 1;
                dt.Rows.Add(dr);
            }
            
            return dt;
        }


        #region 获取值
        /// <summary>
        /// Looks up one field for a security and report date in the named table of dsTotal; it
        /// returns an empty string when the table has no rows, when no row matches or when more
        /// than one row matches.
        /// </summary>
        private string GetCellValue(string tableName, string fieldName, string stockCode, string reportTime)
        {
            string strReturn = string.Empty;
            DataTable dt = dsTotal.Tables[tableName];
            if (dt.Rows.Count < 1)
                return strReturn;
            try
            {
                // Builds a DataTable.Select filter such as SECURITYCODE='X' and REPORTDATE='Y';
                // both values go through EscapeFilterValue so a quote inside them cannot end the
                // literal.
                string strWhere = string.Format("{0}='{1}' and {2}='{3}'", "SECURITYCODE", EscapeFilterValue(stockCode), "REPORTDATE", EscapeFilterValue(reportTime));
                DataRow[] dtArray = dt.Select(strWhere);
                if (dtArray.Length == 1)
                {
                    strReturn = dtArray[0][fieldName].ToString();
                }
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                // The error is logged, then thrown again as a plain Exception that only carries
                // the original text.
                throw new Exception(e.ToString());
            }
            return strReturn;
        }

        /// <summary>
        /// Doubles single quotes, the escape for string literals in DataTable filter expressions;
        /// null is passed through unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 初始化年度树
        /// </summary>
        private void BindTreeList()
        {
            // Rebuilding discards every check in the tree, which is why the year-change handler
            // also clears the four quarter boxes.
            this.threeStateOfficeTree1.Nodes.Clear();
            int startYear = Convert.ToInt32(this.ddlStartYear.SelectedItem);
            int endYear = Convert.ToInt32(ddlEndYear.SelectedItem);

            this.threeStateOfficeTree1.Nodes.AddRange(GetYearsCollections(startYear, endYear));
            this.threeStateOfficeTree1.ExpandAll();
        }

        /// <summary>
        /// Returns a new set of four quarter nodes tagged 1 to 4 on each call, because a WinForms
        /// TreeNode can belong to only one parent and every year node needs its own children.
        /// </summary>
        private TreeNode[] CreateReportDateNode()
        {
            TreeNode[] trs = new TreeNode[4];

            trs[0] = new TreeNode("一季");
            trs[0].Tag = 1;
            trs[1] = new TreeNode("中期");
            trs[1].Tag = 2;
            trs[2] = new TreeNode("三季");
            trs[2].Tag = 3;
            trs[3] = new TreeNode("年度");
            trs[3].Tag = 4;
            return trs;
        }
        /// <summary>
        /// Year nodes run from endYear down to startYear, each tagged with its year and holding the
        /// four quarter children; startYear 2019 and endYear 2021 give nodes for 2021, 2020 and
        /// 2019.
        /// </summary>
        private TreeNode[] GetYearsCollections(int startYear, int endYear)
        {
            int curYear = DateTime.Now.Year;
            
            
            // The same clamping as GetYearCollections: an end year after the current year or
            // before 1900 becomes the current year.
            if (endYear > curYear || endYear < 1900)
            {
                endYear = curYear;
            }

            if (endYear < startYear)
            {
                endYear = startYear + 1;
            }
            // Inclusive count, for example 2021 − 2019 + 1 = 3 nodes.
            int yearCount = endYear - startYear +1;
            TreeNode[] trs = new TreeNode[yearCount];
            for (int i = 0; i <yearCount ; i++)
            {
                trs[i] = new TreeNode(string.Format("{0}年", endYear - i), CreateReportDateNode());
                trs[i].Tag = endYear - i;
            }

            return trs;
        }

        /// <summary>
        /// Both year dropdowns get the same list of years from the current year down to 1990.
        /// </summary>
        private void BindDDL()
        {
            // Passing 0 as the end year makes GetYearCollections clamp it to the current year.
            DataTable dtYearCollection = GetYearCollections(1990, 0);
            this.ddlStartYear.Items.Clear();
            this.ddlEndYear.Items.Clear();
            // The filter drops the "全部" row (value 0) and the sort keeps the newest year first.
            foreach (DataRow dr in dtYearCollection.Select("value > 0","value desc"))
            {
                this.ddlStartYear.Items.Add(dr["value"]);
                this.ddlEndYear.Items.Add(dr["value"]);
            }
            // Defaults to a five-year span ending in the current year, for example from current−4
            // to current.
            ddlStartYear.Text = (DateTime.Now.Year - 4).ToString();
            ddlEndYear.Text = DateTime.Now.Year.ToString();
        }

        //设置SheetsConfig
        private void BindSheetsConifg()
        {
            // The integer keys 1 to 5 are what InsertToExcels switches on, so their order here and
            // the case labels there must stay in step.
            this.ddlSheetConfig.Items.Add(new ExcelKeyValueType<int, string>(1, "输出到同一表格，按证券分组"));
            this.ddlSheetConfig.Items.Add(new ExcelKeyValueType<int, string>(2, "输出到同一表格，按报告期分组"));
            this.ddlSheetConfig.Items.Add(new ExcelKeyValueType<int, string>(3, "不同报表输出到不同Sheet页，按证券分组"));
            this.ddlSheetConfig.Items.Add(new ExcelKeyValueType<int, string>(4, "不同报表输出到不同Sheet页，按报告期分组"));
            this.ddlSheetConfig.Items.Add(new ExcelKeyValueType<int, string>(5, "不同证券输出到不同表格"));
            this.ddlSheetConfig.SelectedIndex = 0;
        }
        //设置单位
        private void BindUnits()
        {
            // The key of each item is the divisor for its unit; the item is stored in
            // selectedUnite.
            this.ddlUnitSet.Items.Add(new ExcelKeyValueType<int, string>(1, "元"));
            this.ddlUnitSet.Items.Add(new ExcelKeyValueType<int, string>(10000, "万元"));
            this.ddlUnitSet.Items.Add(new ExcelKeyValueType<int, string>(1000000, "百万"));

            this.ddlUnitSet.SelectedIndex = 0;
        }

        //设置报表类型
        private void BindTypes()
        {
            // These texts must match GetReportTypeInFunction exactly, or their codes "1" to "4"
            // are not found and the raw text is passed into the formulas.
            this.ddlType.Items.Add("合并报表");
            this.ddlType.Items.Add("母公司报表");
            this.ddlType.Items.Add("合并报表(调整)");
            this.ddlType.Items.Add("母公司报表(调整)");
            this.ddlType.SelectedIndex = 0;
        }

        /// <summary>
        /// 改变树的年度和季度控件的CheckBox的样式状态
        /// </summary>
        private void ChangeCheckBoxChecked(TreeNode node, CheckState state, int tag)
        {
            // Year nodes carry the year as their tag and quarter nodes carry 1 to 4, so a tag of 1
            // to 4 only ever matches quarter nodes; each node must have a tag, because
            // Tag.ToString() is called on it.
            var ntag = Convert.ToInt32(node.Tag.ToString());
            if (ntag == tag)
            {
                node.Checked = state == CheckState.Checked;
            }

            if (node.Nodes.Count > 0)
            {
                // Nodes that have children are expanded while the walk goes down, so the nodes
                // that change stay in view.
                node.ExpandAll();

                foreach (TreeNode n in node.Nodes)
                {
                    ChangeCheckBoxChecked(n, state, tag);
                }
            }
        }

        /// <summary>
        /// Each assignment that changes a box raises the shared CheckedChanged handler, which then
        /// unchecks the matching quarter nodes as well.
        /// </summary>
        private void UnCheckSeasonBox()
        {
            this.ckbFirstSeason.Checked = false;
            this.ckbSecondSeason.Checked = false;
            this.ckbThirdSeason.Checked = false;
            this.ckbFourSeason.Checked = false;
        }

        /// <summary>
        /// Resizes A2 to three rows in one column and merges A2:A4 on the active sheet.
        /// </summary>
        private static void MergeTopCell()
        {
            Range range = ExcelGlobals.CurrentWorkbook.Application.get_Range("A2");
            range = range.get_Resize(3, 1);
            range.Merge();
        }

        #endregion


        #region 事件处理

        //打开证券池选择框
        private void spSecuPool_OpenEvent(object openFlag, EventArgs e)
        {
            // The sender carries a boxed bool. CollapseEvent receives its inverse and sets
            // OpenFlag again, so the flag ends up as the inverse: passing false expands the panel
            // and leaves OpenFlag true.
            this.spSecuPool.OpenFlag = (bool)openFlag;
            this.CollapseEvent(null, !(bool)openFlag);
        }

        private void ckbFirstSeason_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by all four quarter boxes; the box's Tag ("1" to "4") chooses the quarter
            // nodes in every year to check or uncheck together with it.
            CheckBox ckb = (CheckBox)sender;
            CheckState state = ckb.CheckState;
            int tag = Convert.ToInt32(ckb.Tag);

            foreach (TreeNode node in threeStateOfficeTree1.Nodes)
            {
                ChangeCheckBoxChecked(node, state, tag);
            }
        }

        /// <summary>
        /// Shared by both year dropdowns: any change rebuilds the year tree from scratch and clears
        /// the quarter boxes, so the user's date choices are reset.
        /// </summary>
        private void ddlStartYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindTreeList();
            UnCheckSeasonBox();
        }

        /// <summary>
        /// A true argument shows the options panel, reports width 540 and moves insertion to
        /// btnInsertSheets; false hides it, reports 270 and shows btnInsert. The toggle text
        /// becomes "&lt;&lt;" or "&gt;&gt;" to match, which btnCollapse_Click reads as the current
        /// state.
        /// </summary>
        private void CollapseEvent(object sender, bool isCollapsed)
        {
            int winWidth;

            if (isCollapsed)
            {
                this.spSecuPool.OpenFlag = true;
                winWidth = 540;
                btnInsert.Visible = false;

                splitContainerControl1.Panel2Collapsed = false;
                btnInsertSheets.Visible = true;

                this.btnCollapse.Text = "<<";
            }
            else
            {
                this.spSecuPool.OpenFlag = false;
                winWidth = 270;
                btnInsert.Visible = true;

                splitContainerControl1.Panel2Collapsed = true;
                btnInsertSheets.Visible = false;

                this.btnCollapse.Text = ">>";
            }
            
            // Hosts that handle CollapsingEvent get the state and the width here; with no
            // subscriber only the control itself changes.
            if (this._collapsingHandler != null)
            {
                WinformCollapsingEventArgs arg =
                    new WinformCollapsingEventArgs(isCollapsed, winWidth);
                this._collapsingHandler(arg);
            }
        }

        //增加指标按照层次
        private void InsertFuncToExcel()
        {
            // Checks, in order, that indicators, at least one report date and at least one
            // security are chosen, showing a message and returning at the first one missing; then
            // it stores the remaining choices in fields and starts the background generation.
            ExcelHelper.UpdateStatusBar(Messages.FinacialReprot_ValidatingParams);
            selectedCategory = indexTreeList.GetSelectedFormatedIndexCategory();
            if (selectedCategory.Count <= 0)
            {
                MessageBox.Show("您还没有选择指标!");
                return;
            }

            // A date counts as chosen if any year node or any quarter node is checked; the inner
            // break only leaves the quarter loop, but the flag already stays true.
            bool isCheckDateTime = false;
            foreach (TreeNode n in threeStateOfficeTree1.Nodes)
            {
                if (n.Checked)
                {
                    isCheckDateTime = true;
                    break;
                }
                if (n.Nodes.Count > 0)
                {
                    foreach (TreeNode nd in n.Nodes)
                    {
                        if (nd.Checked)
                        {
                            isCheckDateTime = true;
                            break;
                        }
                    }
                }
            }

            if (!isCheckDateTime)
            {
                MessageBox.Show("您还没有选择报告日期!");
                spSecuPool.ExChangeOpeningText(false);
                return;
            }

            // Checked after the dates, so a missing security is only reported once indicators and
            // dates are in place.
            if (this.spSecuPool.SecuCodeCollection.Count < 1)
            {
                MessageBox.Show("您还没选择股票或债券代码!");
                return;
            }

            // Maps each security's entry in SecuInfo to its entry in SecuGaCodeInfo.
            // Dictionary.Add throws on a repeated key, and this runs before the try block.
            this.selectedStockCode = new Dictionary<string, string>();
            foreach (string secuCode in this.spSecuPool.SecuCodeCollection)
            {
                this.selectedStockCode.Add(this.spSecuPool.SecuInfo[secuCode].ToString(), this.spSecuPool.SecuGaCodeInfo[secuCode].ToString());
            }

            // The combo box selections are read here on the UI thread and kept in fields (the
            // layout key goes in the thread parameter) for the worker thread to use.
            int sheetConfig = ((ExcelKeyValueType<int, string>)this.ddlSheetConfig.SelectedItem).Value;
            this.selectedUnite = (ExcelKeyValueType<int, string>)this.ddlUnitSet.SelectedItem;
            this.selectedReportType = this.ddlType.SelectedItem.ToString();
            selectedReportTypeInFunction = GetReportTypeInFunction(selectedReportType);

            try
            {
                ExcelHelper.UpdateStatusBar(Messages.FinacialReprot_GeneratingReport);
                ThreadDialogWithProcess processStep = new ThreadDialogWithProcess();
                processStep.Text = "生成报表中……";
                ThreadInfoClass parameter = new ThreadInfoClass();
                parameter.ShowForm = processStep;
                parameter.Params = sheetConfig;
                // The work runs on a thread-pool thread while ShowDialog blocks this thread;
                // InsertToExcels ends the dialog in its finally block, which lets this call
                // return.
                ThreadPool.QueueUserWorkItem(new WaitCallback(InsertToExcels), parameter);
                processStep.ShowDialog();
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                throw new Exception(e.ToString());
            }
            finally
            {
                // Runs after the dialog returns, even when it throws, so listeners learn that
                // generation finished and the status bar is cleared.
                if (_finishedEvent != null)
                {
                    _finishedEvent(null, null);
                }
                ExcelHelper.UpdateStatusBar(string.Empty);
            }
        }

        #endregion
        #region 插入Excel

        /// <summary>
        /// Maps the four report-type texts to the codes "1" to "4" used in the formulas; any other
        /// text is returned unchanged.
        /// </summary>
        private string GetReportTypeInFunction(string reportType)
        {
            string reportTypeInFunction = string.Empty;
            if (reportType.Equals("合并报表"))
            {
                reportTypeInFunction = "1";
            }
            else if (reportType.Equals("母公司报表"))
            {
                reportTypeInFunction = "2";
            }
            else if (reportType.Equals("合并报表(调整)"))
            {
                reportTypeInFunction = "3";
            }
            else if (reportType.Equals("母公司报表(调整)"))
            {
                reportTypeInFunction = "4";
            }
            else
            {
                reportTypeInFunction = reportType;
            }
            return reportTypeInFunction;
        }

        #region 统一按照多线程过程
        /// <summary>
        /// Worker body run on the thread pool: it reports progress through the dialog, flattens the
        /// selected indicators, then calls the writer for the chosen layout. Exceptions are logged
        /// and not thrown again, and the dialog is always ended.
        /// </summary>
        private void InsertToExcels(object parms)
        {
            ThreadInfoClass threadInfo = parms as ThreadInfoClass;
            ThreadDialogWithProcess processStep = (ThreadDialogWithProcess)threadInfo.ShowForm;
            string sheetConfig = (threadInfo.Params).ToString();
            int sheetConfigInt = int.Parse(sheetConfig);
            // Five fixed steps plus one per security; for example 3 securities give 8 steps. Only
            // layout 5 steps per security, and the final StepTo fills the bar in every layout.
            int totalStep = 5 + spSecuPool.SecuCodeCollection.Count;
            try
            {
                processStep.SetupThread(0, totalStep);
                processStep.SetDisplayText("正在查询数据……");
                processStep.StepTo(1);

                // A new, empty DataSet on each run, so GetCellValue never sees rows from an
                // earlier run.
                dsTotal = new DataSet();
                if (dsTotal == null)
                {
                    MessageBox.Show("指标参数类别下面没有指标!");
                    return;
                }

                processStep.SetDisplayText("正在获取指标数据……");
                // Turns the tree-shaped selection into the level structure that the row-label and
                // formula builders walk.
                selectIndicators = indexTreeList.GetSelectedFormatedIndex(selectedCategory);
                processStep.StepTo(2);

                processStep.SetDisplayText("正在填充数据……");
                
                ExcelHelper.UpdateStatusBar(Messages.FinacialReprot_FilingData);
                // If the user aborted through the dialog before any sheet is written, nothing is
                // produced; the finally block still ends the dialog.
                if (processStep.IsAborting)
                {
                    return;
                }

                // Keys from ddlSheetConfig: 1 one sheet grouped by security, 2 one sheet grouped
                // by report date, 3 and 4 one sheet per indicator category grouped by security or
                // by date, 5 one sheet per security.
                switch (sheetConfigInt)
                {
                    case 1:
                        InsertSheetByStockCode(processStep);
                        break;
                    case 2:
                        InsertSheetByReportDate(processStep);
                        break;
                    case 3:
                        InsertSheetsBySelectedIndexGroupByStockCode(processStep);
                        break;
                    case 4:
                        InsertSheetsBySelectedIndexGroupByReportDate(processStep);
                        break;
                    case 5:
                        InsertSheetsByStockCode(processStep);
                        break;                 

                    default:
                        break;
                }
                processStep.StepTo(totalStep);
            }
            catch (Exception ex)
            {
                // Failures are only logged; the user sees the dialog close with whatever was
                // written up to that point.
                LogHelper.Error(ex);
            }
            finally
            {
                if (processStep != null)
                {
                    processStep.End();
                }
                ExcelHelper.UpdateStatusBar(string.Empty);
            }
        }
        #endregion


        #region 根据证券代码,按照selectedIndex(选择的指标)分组生成数据

        /// <summary>
        /// Layout 1: one sheet whose columns form one block per security, each block with one
        /// column per report date and a blank column between blocks, and rows for every selected
        /// indicator.
        /// </summary>
        private void InsertSheetByStockCode(ThreadDialogWithProcess processForm)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            int stockCount = 0, reportDateCount = 0;
            // Counts checked quarter nodes and securities; if their product passes 1000 and the
            // user cancels, nothing is written.
            bool passed = CheckSheetColumn(ref stockCount, ref reportDateCount);

            if (!passed)
            {
                return;
            }
            // Screen updating is switched off while the headers are written and on again before
            // the content fill, which switches it off once more around its own writes.
            ExcelGlobals.Application.ScreenUpdating = false;

            // The sheet is named after the first few leaf categories of the selection, see
            // GetFristFiveTableName.
            string secuCommonSheet = GetFristFiveTableName(selectedCategory);
            //添加新的sheet页，以及第一行第一列以及第一列的信息
            _Worksheet secuCommonShet = ExcelHelper.CreateNewWorkSheet(secuCommonSheet);
            secuCommonShet.Activate();
            _checkedIndexes = new List<string>();
            // Builds the sorted date map for all checked quarters; the date columns follow its
            // order.
            this.InitQueryDate(null);
            processForm.SetDisplayText("正在填充表头行头数据……");
            ExcelHelper.UpdateStatusBar(Messages.FinacialReprot_FilingTableHead);
            // A1:A4 hold the captions for the four header rows: code, name, report date and report
            // type.
            Range firstRange = ExcelGlobals.CurrentWorkbook.Application.get_Range("A1");
            Range firstRow = firstRange.Application.get_Range(firstRange, firstRange.NextCell(Direct.Down, 3));
            firstRow.FillRange(
                        new object[,]
                            {
                                {"证券代码"},//证券代码
                                {"证券简称"},//证券名称
                                {"报告参数"},
                                {"报表类型"}
                            });

            Range topTwoRow = ExcelGlobals.CurrentWorkbook.Application.get_Range(firstRange, firstRange.NextCell(Direct.Down, 3));

            RangeStylesOperator.SetRangeStyle(topTwoRow, RowLefthead);

            // Selecting B5 before freezing keeps rows 1 to 4 and column A in view while scrolling.
            RenreLin.Utils.ExcelGlobals.Application.get_Range("A1").NextCell(Direct.Down, 4).NextCell(Direct.Right, 1).Select();
            ExcelGlobals.Application.ActiveWindow.FreezePanes = true;

            //    Insert selected index info

            rowHeadRange = firstRange.NextCell(Direct.Down, 5);

            //获取报告日期

            List<string> reportDates = new List<string>();
            // Values look like "2021-12-31" and come in the key order that InitQueryDate sorted.
            foreach (KeyValuePair<string, string> item in _queryDatetime)
            {
                reportDates.Add(item.Value);
            }

            // Must run before the formula array is built: it sets totalRows, which sizes that
            // array, and it writes the labels from A7 downward.
            InsertSheetRowHead();

            //配合公式部分

            Range secuFirstRange = ExcelGlobals.CurrentWorkbook.Application.get_Range("B1");    //基础范围
            // Header cursors: B1 for the code, B2 for the name and B3 for the first date; row 4
            // under each date holds the report type.
            Range secuCodeRange = secuFirstRange;
            Range secuNameRange = secuFirstRange.NextCell(Direct.Down, 1);
            Range reportDateRange = secuFirstRange.NextCell(Direct.Down, 2);
            

            // These lists must start empty so their positions match the columns of this sheet
            // only.
            selectedStockCodeAddress.Clear();
            selectedStockMarketType.Clear();
            selectedDateTimeAddress.Clear();

            #region 统一按照证券输出
            // For each security, the code and name go in the first column of its block and the
            // date and report type go in each of its date columns.
            foreach (string secuCode in spSecuPool.SecuCodeContainMarketCollection)
            {
                //证券代码
                string stockCode = secuCodeRange.get_Address(false, false, XlReferenceStyle.xlA1, false, false).Replace("$","");
                RangeStylesOperator.SetRangeStyle(secuCodeRange, RowTitleCodeStyle);
                // The leading apostrophe makes Excel store the code as text, so leading zeros
                // stay.
                secuCodeRange.set_Value(Type.Missing, "'" + secuCode);//证券代码

                //证券简称
                RangeStylesOperator.SetRangeStyle(secuNameRange, RowTitleSecondlevelStyle);
                // The name cell holds a formula that reads the code cell next to it; bonds use
                // EM_B_INFO_NAME, everything else EM_S_INFO_NAME.
                secuNameRange.Formula = GetNameFormula(stockCode, secuCode, spSecuPool.SecuInfoContainMarketAndSecuType);
                selectedStockCodeAddress.Add(stockCode);
                selectedStockMarketType.Add(GetSecuType(secuCode, spSecuPool.SecuInfoContainMarketAndSecuType));

                #region 报告参数
                Range dtRange = reportDateRange;
                // Each date column's address is recorded in order, giving securities × dates
                // entries in security-major order that GetFunctionStringGroupByStockCode later
                // splits back apart.
                foreach (string dateTime in reportDates)
                {
                    selectedDateTimeAddress.Add(dtRange.get_Address(false, false, XlReferenceStyle.xlA1, false, false).Replace("$", ""));
                    dtRange.NumberFormat = "yyyy-MM-dd";
                    RangeStylesOperator.SetRangeStyle(dtRange, RowTitleCodeStyle);
                    dtRange.FillRange(new object[,]{{dateTime}},true);
                    RangeStylesOperator.SetRangeStyle(dtRange.NextCell(Direct.Down, 1), RowTitleSecondlevelStyle);

                    //报表类型
                    dtRange.NextCell(Direct.Down, 1).FillRange(
                        new object[,]
                            {
                                {selectedReportType}//报表类型
                            });
                    dtRange = dtRange.NextCell(Direct.Right, 1);
                }
                #endregion
                //移动到下一个证券代码
                secuCodeRange = secuCodeRange.NextCell(Direct.Right, reportDates.Count + 1);
                // Moves one block width plus one, leaving a blank column; with 3 dates the blocks
                // start at B, F, J.
                secuNameRange = secuNameRange.NextCell(Direct.Right, reportDates.Count + 1);
                reportDateRange = reportDateRange.NextCell(Direct.Right, reportDates.Count + 1);
            }
            #endregion

            //插入Sheet内容
            processForm.StepTo(3);
            ExcelHelper.UpdateStatusBar(Messages.FinacialReprot_FilingTableContent);
            processForm.SetDisplayText("正在填充内容……");

            // Screen updating is switched back on here, and the state is then saved in
            // beforeUpdate before being switched off for the fill.
            ExcelGlobals.Application.ScreenUpdating = true;

            Range tableContentRange = secuCommonShet.Application.get_Range(secuFirstRange.NextCell(Direct.Down, 5));

            //填充单元格
            Range cellRange = tableContentRange;

            // Manual calculation stops the new formulas from being calculated one by one while the
            // array is written; automatic calculation is restored afterwards.
            ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationManual;
            bool beforeUpdate = ExcelGlobals.Application.ScreenUpdating;
            ExcelGlobals.Application.ScreenUpdating = false;
            // Row r of the result maps to sheet row 6 + r starting at B6; row 0 is never written,
            // so row 6 stays empty and the first formulas line up with the first label in A7.
            string[,] resultAddresses = GetFunctionStringGroupByStockCode(selectedStockCodeAddress, selectedStockMarketType, selectedReportTypeInFunction, selectedDateTimeAddress);
            // Grows B6 by the array's size minus one in each direction, so the range exactly
            // covers the formula array.
            cellRange = ExcelGlobals.CurrentWorkbook.Application.get_Range(cellRange, cellRange.Application.get_Range(cellRange, cellRange.NextCell(Direct.Down, resultAddresses.GetLength(0) - 1).NextCell(Direct.Right, resultAddresses.GetLength(1) - 1)));
            // Applies "#,##0.0000", Arial 9 and no borders to the whole data area, gap columns
            // included.
            cellRange = FormatRange(cellRange, false);
            ExcelHelper.FillRange(cellRange, resultAddresses, null, false, true);
            ExcelGlobals.Application.ScreenUpdating = beforeUpdate;
            ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationAutomatic;

            // Adds a "less than 0" condition to the data area and gives it font colour index 3.
            var conditionFormat = ExcelHelper.AddConditionValue(cellRange, XlFormatConditionOperator.xlLess, "=0");
            conditionFormat.Font.ColorIndex = 3;

            stopWatch.Stop();
        }

        /// <summary>
        /// Counts checked leaf nodes only; a checked year node with quarter children adds nothing
        /// by itself, only its checked quarters count.
        /// </summary>
        private static void GetReportDateCount(TreeNode node,ref int count)
        {
            if (node.Nodes.Count > 0)
            {
                foreach (var n in node.Nodes)
                {
                    GetReportDateCount((TreeNode)n, ref count);
                }
            }
            else if (node.Checked)
            {
                count = count + 1;
            }
        }
        #region 按照Excel表格样式组合FunctionString方式

        #region IndicatorNode.ItemId为Key时
        /// <summary>
        /// Builds the formula grid for layouts grouped by security: one block of reportCount
        /// columns per security with one blank column between blocks. Its row stepping must mirror
        /// InsertSheetRowHead, or formulas shift away from their labels.
        /// </summary>
        private string[,] GetFunctionStringGroupByStockCode(List<string> secuCol,List<string> secuType,string reportType, List<string> selectedQueryDate)
        {
            //selectedQueryDate的个数为 报表的年数*报表一年的季度数的组合 除以证券代码的个数
            int reportCount = selectedQueryDate.Count / secuCol.Count;

            // Width is S × reportCount + S − 1, where S is the size of the pool's code collection:
            // 2 securities with 3 dates give 7 columns, data in 0–2 and 4–6 and a gap in 3.
            string[,] functionStringCollection =
                new string[ totalRows,
                            spSecuPool.SecuCodeCollection.Count*reportCount + spSecuPool.SecuCodeCollection.Count - 1];

            try
            {

                int secuIndex = 0;
                for (int n = 0; n < secuCol.Count; n++)
                {
                    string secuCode = secuCol[n];
                    string stockType = secuType[n];
                    //每个证券代码分组
                    int btIndex = 0;
                    // Column btIndex + secuIndex is the j-th date of security n, whose date cell
                    // address sits at position n × reportCount + j.
                    for (int j = 0; j < reportCount; j++)
                    {
                        int rowIndex = 0;

                        foreach (var item in selectIndicators)
                        {
                            // For a level "2" node its children are headings and their children
                            // are lines, matching the first branch of InsertSheetRowHead.
                            if (item.NodeShowLevel.Equals("2"))
                            {
                                foreach (var item1 in item.ChildrenNodes)
                                {
                                    rowIndex = rowIndex + 1;
                                    // The index is raised before the write, so the first formula
                                    // lands in array row 1 (sheet row 7), next to the first label.
                                    functionStringCollection[rowIndex, btIndex + secuIndex] =
                                       FillCell(item1, secuCode, stockType, selectedQueryDate[n * reportCount + j], reportType);

                                    foreach (var item2 in item1.ChildrenNodes)
                                    {

                                        rowIndex = rowIndex + 1;
                                        functionStringCollection[rowIndex, btIndex + secuIndex] =
                                            FillCell(item2, secuCode, stockType, selectedQueryDate[n * reportCount + j], reportType);
                                    }
                                    rowHeadRange = rowHeadRange.NextCell(Direct.Down, 3);
                                    // Skips the three spacer rows that InsertSheetRowHead adds
                                    // after each heading group.
                                    rowIndex = rowIndex + 3;
                                }
                            }
                            else if (item.NodeShowLevel.Equals("1"))
                            {
                                // A level "1" node has one more level: its grandchildren are
                                // headings and their children are lines, matching the second
                                // branch of InsertSheetRowHead.
                                foreach (var item1 in item.ChildrenNodes)
                                {
                                    foreach (var item2 in item1.ChildrenNodes)
                                    {

                                        rowIndex = rowIndex + 1;
                                        functionStringCollection[rowIndex, btIndex + secuIndex] =
                                            FillCell(item2, secuCode, stockType, selectedQueryDate[n * reportCount + j], reportType);

                                        foreach (var item3 in item2.ChildrenNodes)
                                        {

                                            rowIndex = rowIndex + 1;
                                            functionStringCollection[rowIndex, btIndex + secuIndex] =
                                                FillCell(item3, secuCode, stockType, selectedQueryDate[n * reportCount + j], reportType);
                                        }
                                        rowIndex = rowIndex + 3;
                                    }
                                }
                            }
                        }
                        // Next date column inside this security's block.
                        btIndex = btIndex + 1;
                    }
                    // Skips the block and its gap; with reportCount 3 the blocks start at columns
                    // 0, 4, 8.
                    secuIndex = secuIndex + reportCount + 1;
                }
            }
            catch (Exception e)
            {
                // An error is logged and the grid filled so far is returned; the cells not yet
                // filled stay null.
                LogHelper.Error(e);
            }
            
            return functionStringCollection;
        }

        /// <summary>
        /// Builds the formula grid for layouts grouped by date: one block per report date holding
        /// one column per security, with one blank column between blocks. Code and date addresses
        /// come in pairs per column, so both are read at the same index.
        /// </summary>
        private string[,] GetFunctionStringGroupByReportDate(List<string> secuCol, List<string> secuType, string reportType, List<string> selectedQueryDate,int reportCount)
        {

            //报表的年数固定 除以证券代码的个数为证券组 
            int banchOfSecu = secuCol.Count/reportCount;

            // Width is S × D + D − 1: 3 securities and 2 dates give 7 columns, data in 0–2 and 4–6
            // and a gap in 3.
            string[,] functionStringCollection =
                            new string[totalRows,
                                        banchOfSecu* reportCount + reportCount - 1];

            try
            {


                int reportIndex = 0;
                for (int i = 0; i < reportCount; i++)
                {

                    // Entry i × banchOfSecu + j is the j-th security under date i; the row counter
                    // restarts for each column.
                    for (int j = 0; j < banchOfSecu; j++)
                    {
                        //按照报表顺序分组
                        string secuCode = secuCol[i * banchOfSecu + j];
                        string stockType = secuType[i * banchOfSecu + j];
                        int btIndex = 0;
                        foreach (var item in selectIndicators)
                        {
                            if (item.NodeShowLevel.Equals("2"))
                            {
                                foreach (var item1 in item.ChildrenNodes)
                                {
                                    btIndex = btIndex + 1;
                                    functionStringCollection[btIndex, reportIndex + j] =
                                       FillCell(item1, secuCode, stockType, selectedQueryDate[i * banchOfSecu + j], reportType);

                                    foreach (var item2 in item1.ChildrenNodes)
                                    {
                                        btIndex = btIndex + 1;
                                        functionStringCollection[btIndex, reportIndex + j] =
                                            FillCell(item2, secuCode, stockType, selectedQueryDate[i * banchOfSecu + j], reportType);

                                    }
                                    rowHeadRange = rowHeadRange.NextCell(Direct.Down, 3);
                                    btIndex = btIndex + 3;
                                }
                            }
                            else if (item.NodeShowLevel.Equals("1"))
                            {
                                foreach (var item1 in item.ChildrenNodes)
                                {
                                    foreach (var item2 in item1.ChildrenNodes)
                                    {

                                        btIndex = btIndex + 1;
                                        functionStringCollection[btIndex, reportIndex + j] =
                                            FillCell(item2, secuCode, stockType, selectedQueryDate[i * banchOfSecu + j], reportType);

                                        foreach (var item3 in item2.ChildrenNodes)
                                        {

                                            btIndex = btIndex + 1;
                                            functionStringCollection[btIndex, reportIndex + j] =
                                                FillCell(item3, secuCode, stockType, selectedQueryDate[i * banchOfSecu + j], reportType);
                                        }
                                        btIndex = btIndex + 3;

                                    }
                                }
                            }
                        }
                    }
                    // Skips past the date block and its gap column.
                    reportIndex = reportIndex + banchOfSecu + 1;
                }
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
            }

            return functionStringCollection;
        }



        /// <summary>
        /// Builds one cell formula from the indicator and the header addresses, e.g. function S_X
        /// with item 12, code cell B1, date cell B3 and type "1" gives =EM_S_X(B1,12,B3,"1"). A
        /// node with no function name or item id, such as a category heading, gives an empty cell.
        /// </summary>
        private string FillCell(IndicatorNode indicator, string stockCodeAddress, string stockType, string dateTime,string reportType)
        {
            string cellString=string.Empty;
            if (!string.IsNullOrEmpty(indicator.FunctionName) && !string.IsNullOrEmpty(indicator.ItemId))
            {
                // Item id "0" means the function takes only the code and date addresses, with no
                // item or report type.
                if (!indicator.ItemId.Equals("0"))
                {
                    cellString = string.Format("=EM_{0}({1},{2},{3},\"{4}\")", this.GetProperFunctionName(indicator.FunctionName, stockType), 
                                               stockCodeAddress, indicator.ItemId, dateTime, reportType);
                }
                else
                {
                    cellString = string.Format("=EM_{0}({1},{2})", this.GetProperFunctionName(indicator.FunctionName, stockType), stockCodeAddress, dateTime);
                }
                
               
            }

            return cellString;
        }


        /// <summary>
        /// For bonds the first character of the function name is replaced by "B", e.g. S_X becomes
        /// B_X, so bond formulas call the bond form of the same function.
        /// </summary>
        private string GetProperFunctionName(string FunctionName, string stockType)
        {
            string functionName = FunctionName;
            if (stockType == "Bond")
            {
                functionName = FunctionName.Remove(0, 1).Insert(0, "B");
            }
            return functionName;
        }

        /// <summary>
        /// Writes the row labels into column A from A7 down and styles them by level. It walks
        /// selectIndicators in the same order and with the same row counts as the formula builders:
        /// one heading row, one row per line item, then three blank spacer rows for each group.
        /// </summary>
        private void InsertSheetRowHead()
        {
            List<string> firstLevelAdress = new List<string>();
            List<string> secondLevelAdress = new List<string>();
            List<string> thirdLevelAdress = new List<string>();
            List<string> levelValueCollection = new List<string>();
            
            // Reset for each sheet; every label, spacer included, adds one, so
            // levelValueCollection always ends with exactly totalRows entries.
            totalRows = 0;
            foreach (var item in selectIndicators)
            {
                if (item.NodeShowLevel.Equals("2"))
                {
                    foreach (var item1 in item.ChildrenNodes)
                    {
                        totalRows = totalRows + 1;
                        // Heading labels read "parent-child", e.g. a category and its group joined
                        // by a hyphen, and get the top-level style.
                        levelValueCollection.Add(string.Format("{0}-{1}", item.NodeShowName, item1.NodeShowName));
                        firstLevelAdress.Add(rowHeadRange.NextCell(Direct.Down, 1).get_Address(false, false, XlReferenceStyle.xlA1, false, false));
                        rowHeadRange = rowHeadRange.NextCell(Direct.Down, 1);

                        foreach (var item2 in item1.ChildrenNodes)
                        {
                            totalRows = totalRows + 1;
                            levelValueCollection.Add(item2.NodeShowName);
                            // Bold line items get the second-level style, the rest the third-level
                            // style.
                            if (item2.IsBold)
                            {
                                secondLevelAdress.Add(rowHeadRange.NextCell(Direct.Down, 1).get_Address(false, false, XlReferenceStyle.xlA1, false, false));
                            }
                            else
                            {
                                thirdLevelAdress.Add(rowHeadRange.NextCell(Direct.Down, 1).get_Address(false, false, XlReferenceStyle.xlA1, false, false));
                            }
                            rowHeadRange = rowHeadRange.NextCell(Direct.Down, 1);
                        }

                        // Three empty labels reserve the spacer rows that the formula builders
                        // skip with their +3; for one heading with 2 lines the group takes 1 + 2 +
                        // 3 = 6 rows.
                        levelValueCollection.Add(string.Empty);
                        thirdLevelAdress.Add(rowHeadRange.NextCell(Direct.Down, 1).get_Address(false, false, XlReferenceStyle.xlA1, false, false));
                        levelValueCollection.Add(string.Empty);
                        thirdLevelAdress.Add(rowHeadRange.NextCell(Direct.Down, 2).get_Address(false, false, XlReferenceStyle.xlA1, false, false));
                        levelValueCollection.Add(string.Empty);
                        thirdLevelAdress.Add(rowHeadRange.NextCell(Direct.Down, 3).get_Address(false, false, XlReferenceStyle.xlA1, false, false));
                        rowHeadRange = rowHeadRange.NextCell(Direct.Down, 3);
                        totalRows = totalRows + 3;
                    }
                }
                else if(item.NodeShowLevel.Equals("1"))
                {
                    // Level "1" nodes are one level deeper, so the heading joins the grandchild to
                    // its parent and the lines are the children one level below.
                    foreach (var item1 in item.ChildrenNodes)
                    {
                        foreach (var item2 in item1.ChildrenNodes)
                        {
                            totalRows = totalRows + 1;
                            levelValueCollection.Add(string.Format("{0}-{1}", item1.NodeShowName, item2.NodeShowName));
                            firstLevelAdress.Add(rowHeadRange.NextCell(Direct.Down, 1).get_Address(false, false, XlReferenceStyle.xlA1, false, false));
                            rowHeadRange = rowHeadRange.NextCell(Direct.Down, 1);

                            foreach (var item3 in item2.ChildrenNodes)
                            {
                                totalRows = totalRows + 1;
                                levelValueCollection.Add(item3.NodeShowName);
                                if (item3.IsBold)
                                {
                                    secondLevelAdress.Add(rowHeadRange.NextCell(Direct.Down, 1).get_Address(false, false, XlReferenceStyle.xlA1, false, false));
                                }
                                else
                                {
                                    thirdLevelAdress.Add(rowHeadRange.NextCell(Direct.Down, 1).get_Address(false, false, XlReferenceStyle.xlA1, false, false));
                                }
                                rowHeadRange = rowHeadRange.NextCell(Direct.Down, 1);
                            }

                            levelValueCollection.Add(string.Empty);
                            thirdLevelAdress.Add(rowHeadRange.NextCell(Direct.Down, 1).get_Address(false, false, XlReferenceStyle.xlA1, false, false));
                            levelValueCollection.Add(string.Empty);
                            thirdLevelAdress.Add(rowHeadRange.NextCell(Direct.Down, 2).get_Address(false, false, XlReferenceStyle.xlA1, false, false));
                            levelValueCollection.Add(string.Empty);
                            thirdLevelAdress.Add(rowHeadRange.NextCell(Direct.Down, 3).get_Address(false, false, XlReferenceStyle.xlA1, false, false)); rowHeadRange = rowHeadRange.NextCell(Direct.Down, 3);
                            totalRows = totalRows + 3;
                        }
                    }
                }
                
            }
            Range labelRange = ExcelGlobals.CurrentWorkbook.Application.get_Range("A1");
            // Starts at A7 (A1 plus 6), directly under the blank row 6 that lines up with the
            // unused array row 0.
            Range labelRangeSecond = ExcelGlobals.CurrentWorkbook.Application.get_Range(labelRange.NextCell(Direct.Down, 6), labelRange.NextCell(Direct.Down, 6 + totalRows));
            // Sized by totalRows, which always equals the number of labels collected, so the copy
            // loop cannot overrun.
            string[,] valueList = new string [totalRows,1];
            for (int i = 0; i < levelValueCollection.Count; i++)
            {
                valueList[i, 0] = levelValueCollection[i];
               
            }
            labelRangeSecond.FillRange(valueList, null, false, true);
            // Each level's addresses are joined into one range so its style is applied in a single
            // call; an empty list is skipped.
            if (firstLevelAdress.Count > 0)
            {
                Range firstLevelRange = ExcelHelper.GetRangeFromAddress(firstLevelAdress);
                RangeStylesOperator.SetRangeStyle(firstLevelRange, RowTitleToplevelStyle);
            }
            if (secondLevelAdress.Count > 0)
            {
                Range secondLevelRange = ExcelHelper.GetRangeFromAddress(secondLevelAdress);
                RangeStylesOperator.SetRangeStyle(secondLevelRange, RowTitleSecondlevelStyle);
            }
            if (thirdLevelAdress.Count > 0)
            {
                Range thirdLevelRange = ExcelHelper.GetRangeFromAddress(thirdLevelAdress);
                RangeStylesOperator.SetRangeStyle(thirdLevelRange, RowTitleThirdlevelStyle);
            }
            // Autofits column A to the longest label.
            ExcelGlobals.CurrentWorkbook.Application.get_Range(labelRange.NextCell(Direct.Down, 6), labelRange.NextCell(Direct.Down, 6 + totalRows)).Columns.AutoFit();
            
        }
        #endregion


        /// <summary>
        /// With a null node every year in the tree is read, otherwise only the given year node.
        /// Each checked quarter gives a key "year_quarter" and a date string; for year 2021 and
        /// quarter 4 that is "2021_4" → "2021-12-31".
        /// </summary>
        private void InitQueryDate(TreeNode pnode)
        {
            _queryDatetime = new Dictionary<string, string>();
            var tempQueryDt = new List<KeyValuePair<string, string>>();
            if (pnode == null)
            {
                foreach (TreeNode node in this.threeStateOfficeTree1.Nodes)
                {
                    foreach (TreeNode n in node.Nodes)
                    {
                        if (n.Checked)
                        {
                            var key = string.Format("{0}_{1}", node.Tag, n.Tag);
                            var value = string.Format("{0}{1}", node.Tag, GetQueryDate(n.Tag.ToString()));
                            tempQueryDt.Add(new KeyValuePair<string, string>(key, value));
                        }
                    }   
                }
            }else
            {
                foreach (TreeNode n in pnode.Nodes)
                {
                    if (n.Checked)
                    {
                        var key = string.Format("{0}_{1}", pnode.Tag, n.Tag);
                        var value = string.Format("{0}{1}", pnode.Tag, GetQueryDate(n.Tag.ToString()));
                        tempQueryDt.Add(new KeyValuePair<string, string>(key, value));
                    }
                }   
            }
           
            // The tree lists years newest first; sorting by key orders the dates from oldest to
            // newest, quarters included, since both parts have a fixed width.
            tempQueryDt.Sort((x, y) => x.Key.CompareTo(y.Key));
            foreach (var var in tempQueryDt)
            {
                _queryDatetime.Add(var.Key, var.Value);
            }
        }


        #region 公共静态方法

        /// <summary>
        /// 格式化单元格
        /// </summary>
        /// <param name="range"></param>
        /// <param name="isBold"></param>
        /// <returns></returns>
        private static Range FormatRange(Range range, bool isBold)
        {
            // Format for the formula area: no borders, four decimal places with thousands
            // separators, Arial 9.
            range.Borders.ColorIndex = XlColorIndex.xlColorIndexNone;
            range.Borders.LineStyle = XlLineStyle.xlLineStyleNone;
            range.NumberFormatLocal = "#,##0.0000";
            range.Font.Name = "Arial";
            range.Font.Bold = isBold;
            range.Font.Size = 9;

            return range;
        }

        /// <summary>
        /// 根据选择的指标获取Sheet页面的名字
        /// </summary>
        /// <param name="selectIndicators"></param>
        /// <returns></returns>
        private string GetFristFiveTableName(List<IndicatorNode> selectIndicators)
        {
            // Joins the leaf category names in depth-first order, separated by commas, and stops
            // once the text passes 20 characters.
            StringBuilder indictors=new StringBuilder();
            List<string> allCategoryName=new List<string>();
            GetAllCategoryName(allCategoryName, selectIndicators);
            foreach (string item in allCategoryName)
            {
                indictors.AppendFormat("{0},", item);
                // With 8-character names: 9, 18, then 27 characters; the third passes 20, so its
                // trailing comma is dropped and the loop ends with three names (26 characters).
                if (indictors.Length > 20)
                {
                    indictors.Remove(indictors.Length - 1,1);
                    break;
                }
            }

            // Parentheses and colons are replaced or removed because Excel does not allow some of
            // these characters in sheet names.
            return indictors.ToString().TrimEnd(',').Replace("(", "_").Replace(")", string.Empty).Replace(":", "_");
        }

        /// <summary>
        /// Depth-first walk that adds the display names of leaf nodes only; nodes with children
        /// just lead the walk down.
        /// </summary>
        private void GetAllCategoryName(List<string> allCategoryName, List<IndicatorNode> allCategory)
        {
            var tempIndicators = allCategory;
            foreach (var item in tempIndicators)
            {
                if (item.ChildrenNodes.Count > 0)
                {
                    GetAllCategoryName(allCategoryName, item.ChildrenNodes);   
                }
                else
                {
                    allCategoryName.Add(item.NodeShowName);
                }
            }
        }





        #endregion

        #endregion

        #endregion

        #region 根据证券代码,按照报告期段分组生成数据

        /// <summary>
        /// 生成按股票分组的Sheet表
        /// </summary>
        /// <param name="processForm"></param>
        private void InsertSheetsByStockCode(ThreadDialogWithProcess processForm)
        {
            // Layout 5: one sheet per security, each laid out like layout 1 with a single security
            // block.
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            int stockCount = 0, reportDateCount = 0;
            // False counts one security per sheet, so the 1000-column check weighs only the number
            // of report dates.
            bool passed = CheckSheetColumn(ref stockCount, ref reportDateCount,false);
            
            if (!passed)
            {
                return;
            }
            

            //插入Sheet内容
            
           
                InitQueryDate(null);
                processForm.SetDisplayText("正在填充表头行头数据……");
                processForm.StepTo(3);
                processForm.SetDisplayText("正在填充内容……");
                ExcelHelper.UpdateStatusBar(Messages.FinacialReprot_FilingData);
                int processCounter = 1;

                // Each pass builds a complete sheet; the three address lists are cleared so the
                // grid holds this security alone.
                foreach (string secukey in spSecuPool.SecuCodeContainMarketCollection)
                {
                    selectedDateTimeAddress.Clear();
                    selectedStockCodeAddress.Clear();
                    selectedStockMarketType.Clear();
                    // The sheet name comes from SecuGaCodeInfo, keyed by the security code without
                    // the part after its last dot.
                    string secuCommonSheet = spSecuPool.SecuGaCodeInfo[secukey.Contains(".") ? secukey.Substring(0, secukey.LastIndexOf('.')) : secukey].ToString();
                    //添加新的sheet页，以及第一行第一列以及第一列的信息
                    _Worksheet secuCommonShet = ExcelHelper.CreateNewWorkSheet(secuCommonSheet);
                    secuCommonShet.Activate();
                    _checkedIndexes = new List<string>();
                    InitQueryDate(null);
                    ExcelGlobals.Application.ScreenUpdating = false;
                    Range firstRange = ExcelGlobals.CurrentWorkbook.Application.get_Range("A1");
                    Range firstRow = firstRange.Application.get_Range(firstRange, firstRange.NextCell(Direct.Down, 3));
                    firstRow.FillRange(
                                new object[,]
                            {
                                {"证券代码"},//证券代码
                                {"证券简称"},//证券名称
                                {"报告参数"},
                                {"报表类型"}
                            });

                    Range topTwoRow = ExcelGlobals.CurrentWorkbook.Application.get_Range(firstRange, firstRange.NextCell(Direct.Down, 3));

                    RangeStylesOperator.SetRangeStyle(topTwoRow, RowLefthead);

                    RenreLin.Utils.ExcelGlobals.Application.get_Range("A1").NextCell(Direct.Down, 4).NextCell(Direct.Right, 1).Select();
                    ExcelGlobals.Application.ActiveWindow.FreezePanes = true;

                    //    Insert selected index info

                    rowHeadRange = firstRange.NextCell(Direct.Down, 5);

                    // rowHeadRange has just been reset to A6, so each sheet gets its own labels
                    // and its own totalRows.
                    InsertSheetRowHead();


                    #region 配合公式部分
                    Range secuFirstRange = ExcelGlobals.CurrentWorkbook.Application.get_Range("B1");    //基础范围
                    Range secuCodeRange = secuFirstRange;
                    Range secuNameRange = secuFirstRange.NextCell(Direct.Down, 1);
                    Range reportDateRange = secuFirstRange.NextCell(Direct.Down, 2);
                    
                    string stockCode = secuCodeRange.get_Address(false, false, XlReferenceStyle.xlA1, false, false).Replace("$","");
                    RangeStylesOperator.SetRangeStyle(secuCodeRange, RowTitleCodeStyle);
                    // The code goes in B1; the name formula in B2 refers to it.
                    secuCodeRange.set_Value(Type.Missing, "'" + secukey);//证券代码
                    secuCodeRange.FillRange(
                        new object[,]
                            {
                                {secukey}//证券代码
                            });
                    //证券简称
                    RangeStylesOperator.SetRangeStyle(secuNameRange, RowTitleSecondlevelStyle);
                    secuNameRange.Formula = GetNameFormula(stockCode, secukey, spSecuPool.SecuInfoContainMarketAndSecuType);
                    selectedStockCodeAddress.Add(stockCode);
                    selectedStockMarketType.Add(GetSecuType(secukey, spSecuPool.SecuInfoContainMarketAndSecuType));
                    #region 
                    Range dtRange = reportDateRange;
                    foreach (string dateTime in _queryDatetime.Values)
                    {
                        selectedDateTimeAddress.Add(dtRange.get_Address(false, false, XlReferenceStyle.xlA1, false, false).Replace("$", ""));
                        dtRange.NumberFormat = "yyyy-MM-dd";
                        RangeStylesOperator.SetRangeStyle(dtRange, RowTitleCodeStyle);
                        dtRange.FillRange(new object[,] { { dateTime } }, true);
                        RangeStylesOperator.SetRangeStyle(dtRange.NextCell(Direct.Down, 1), RowTitleSecondlevelStyle);

                        //报表类型
                        dtRange.NextCell(Direct.Down, 1).FillRange(
                            new object[,]
                            {
                                {selectedReportType}   //报表类型
                            });
                        dtRange = dtRange.NextCell(Direct.Right, 1);
                    }
                    #endregion
                    ExcelGlobals.Application.ScreenUpdating = true;


                    //填充单元格
                    Range cellRange = ExcelGlobals.CurrentWorkbook.Application.get_Range(secuFirstRange.NextCell(Direct.Down, 5));

                    ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationManual;
                    bool beforeUpdate = ExcelGlobals.Application.ScreenUpdating;
                    ExcelGlobals.Application.ScreenUpdating = false;
                    string[,] resultAddresses = GetFunctionStringGroupByStockCode(selectedStockCodeAddress, selectedStockMarketType, selectedReportTypeInFunction, selectedDateTimeAddress);
                    cellRange = ExcelGlobals.CurrentWorkbook.Application.get_Range(cellRange, cellRange.Application.get_Range(cellRange, cellRange.NextCell(Direct.Down, resultAddresses.GetLength(0) - 1).NextCell(Direct.Right, resultAddresses.GetLength(1) - 1)));
                    cellRange = FormatRange(cellRange, false);
                    ExcelHelper.FillRange(cellRange, resultAddresses, null, false, true);

                    ExcelGlobals.Application.ScreenUpdating = beforeUpdate;
                    ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationAutomatic;
                    // A failure while adding the conditional format is logged and the loop goes on
                    // with the next security.
                    try
                    {
                        var conditionFormat = ExcelHelper.AddConditionValue(cellRange, XlFormatConditionOperator.xlLess, "=0");
                        conditionFormat.Font.ColorIndex = 3;
                    }
                    catch (Exception e)
                    {
                        LogHelper.Error(e);
                    }

                    // Progress moves one step per finished sheet, which matches the per-security
                    // part of totalStep.
                    processForm.StepTo(3 + processCounter);
                    processCounter = processCounter + 1;
                    #endregion
                }

                stopWatch.Stop();
            
        }

        #endregion
        #region 按照报告参数分组
        /// <summary>
        /// 生成按报告期分组的Sheet表
        /// </summary>
        /// <param name="processForm"></param>
        private void InsertSheetByReportDate(ThreadDialogWithProcess processForm)
        {
            // Layout 2: one sheet with one block per report date, each column holding its own
            // security's code, name, date and report type, with a blank column between date
            // blocks.
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            int stockCount = 0, reportDateCount = 0;
            
            bool passed = CheckSheetColumn(ref stockCount, ref reportDateCount);
            if (!passed)
            {
                return;
            }
            ExcelGlobals.Application.ScreenUpdating = false;

            string secuCommonSheet = GetFristFiveTableName(selectedCategory);
            //添加新的sheet页，以及第一行第一列以及第一列的信息
            _Worksheet secuCommonShet = ExcelHelper.CreateNewWorkSheet(secuCommonSheet);
            secuCommonShet.Activate();
            _checkedIndexes = new List<string>();
            this.InitQueryDate(null);
            processForm.SetDisplayText("正在填充表头行头数据……");
            ExcelHelper.UpdateStatusBar(Messages.FinacialReprot_FilingTableHead);
            Range firstRange = ExcelGlobals.CurrentWorkbook.Application.get_Range("A1");
            Range firstRow = firstRange.Application.get_Range(firstRange, firstRange.NextCell(Direct.Down, 3));
            firstRow.FillRange(
                        new object[,]
                            {
                                {"证券代码"},//证券代码
                                {"证券简称"},//证券名称
                                {"报告参数"},
                                {"报表类型"}
                            });

            Range topTwoRow = ExcelGlobals.CurrentWorkbook.Application.get_Range(firstRange, firstRange.NextCell(Direct.Down, 3));

            RangeStylesOperator.SetRangeStyle(topTwoRow, RowLefthead);

            RenreLin.Utils.ExcelGlobals.Application.get_Range("A1").NextCell(Direct.Down, 4).NextCell(Direct.Right, 1).Select();
            ExcelGlobals.Application.ActiveWindow.FreezePanes = true;

            //    Insert selected index info

            rowHeadRange = firstRange.NextCell(Direct.Down, 5);

            //获取报告日期

            List<string> reportDates = new List<string>();
            foreach (KeyValuePair<string, string> item in _queryDatetime)
            {
                reportDates.Add(item.Value);
            }

            InsertSheetRowHead();

            //配合公式部分

            Range secuFirstRange = ExcelGlobals.CurrentWorkbook.Application.get_Range("B1");    //基础范围
            Range secuCodeRange = secuFirstRange;
            Range secuNameRange = secuFirstRange.NextCell(Direct.Down, 1);
            Range reportDateRange = secuFirstRange.NextCell(Direct.Down, 2);


            selectedStockCodeAddress.Clear();
            selectedStockMarketType.Clear();
            selectedDateTimeAddress.Clear();

            #region 统一按照answerdata输出
            // Date-major loops: every column records its own code and date address, so both lists
            // end up with dates × securities entries in the same order.
            foreach (string reportDate in reportDates)
            {
                foreach (string secuCode in spSecuPool.SecuCodeContainMarketCollection)
                {
                    selectedDateTimeAddress.Add(reportDateRange.get_Address(false, false, XlReferenceStyle.xlA1, false, false).Replace("$", ""));
                    reportDateRange.NumberFormat = "yyyy-MM-dd";
                    RangeStylesOperator.SetRangeStyle(reportDateRange, RowTitleCodeStyle);
                    reportDateRange.FillRange(new object[,] { { reportDate } }, true);
                    RangeStylesOperator.SetRangeStyle(reportDateRange.NextCell(Direct.Down, 1), RowTitleSecondlevelStyle);
                    reportDateRange.NextCell(Direct.Down, 1).FillRange(
                            new object[,]
                            {
                                {selectedReportType}   //报表类型
                            });
                    string stockCode = secuCodeRange.get_Address(false, false, XlReferenceStyle.xlA1, false, false).Replace("$","");
                    RangeStylesOperator.SetRangeStyle(secuCodeRange, RowTitleCodeStyle);
                    secuCodeRange.set_Value(Type.Missing, "'" + secuCode);//证券代码

                    //证券简称
                    RangeStylesOperator.SetRangeStyle(secuNameRange, RowTitleSecondlevelStyle);
                    secuNameRange.Formula = GetNameFormula(stockCode, secuCode, spSecuPool.SecuInfoContainMarketAndSecuType);
                    selectedStockCodeAddress.Add(stockCode);
                    selectedStockMarketType.Add(GetSecuType(secuCode, spSecuPool.SecuInfoContainMarketAndSecuType));
                    //每个报告参数循环证券代码
                    reportDateRange = reportDateRange.NextCell(Direct.Right, 1);
                    // Every column is a complete header, so all three cursors move together.
                    secuCodeRange = secuCodeRange.NextCell(Direct.Right, 1);
                    secuNameRange = secuNameRange.NextCell(Direct.Right, 1);
                }

                //移动到下一个报告期


                secuCodeRange = secuCodeRange.NextCell(Direct.Right, 1);
                // The extra step leaves a blank column between date blocks: 3 securities give
                // blocks at B–D and F–H.
                secuNameRange = secuNameRange.NextCell(Direct.Right, 1);
                reportDateRange = reportDateRange.NextCell(Direct.Right, 1);
            }
            #endregion

            //插入Sheet内容
            processForm.StepTo(3);
            ExcelHelper.UpdateStatusBar(Messages.FinacialReprot_FilingTableContent);
            processForm.SetDisplayText("正在填充内容……");

            ExcelGlobals.Application.ScreenUpdating = true;

            Range tableContentRange = secuCommonShet.Application.get_Range(secuFirstRange.NextCell(Direct.Down, 5));

            //填充单元格
            Range cellRange = ExcelGlobals.CurrentWorkbook.Application.get_Range(tableContentRange);

            ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationManual;
            bool beforeUpdate = ExcelGlobals.Application.ScreenUpdating;
            ExcelGlobals.Application.ScreenUpdating = false;
            // The number of dates is passed in, because each security appears once per date and
            // the count cannot be split back out of the lists.
            string[,] resultAddresses = GetFunctionStringGroupByReportDate(selectedStockCodeAddress, selectedStockMarketType,  selectedReportTypeInFunction, selectedDateTimeAddress,reportDates.Count);
            cellRange = ExcelGlobals.CurrentWorkbook.Application.get_Range(cellRange, cellRange.Application.get_Range(cellRange, cellRange.NextCell(Direct.Down, resultAddresses.GetLength(0) - 1).NextCell(Direct.Right, resultAddresses.GetLength(1) - 1)));
            cellRange = FormatRange(cellRange, false);
            ExcelHelper.FillRange(cellRange, resultAddresses, null, false, true);
            ExcelGlobals.Application.ScreenUpdating = beforeUpdate;
            ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationAutomatic;

            var conditionFormat = ExcelHelper.AddConditionValue(cellRange, XlFormatConditionOperator.xlLess, "=0");
            conditionFormat.Font.ColorIndex = 3;

            stopWatch.Stop();
        }

        #endregion

        #region 一个报告期,插入选择的多个指标

        /// <summary>
        /// Layout 4: the layout 2 sheet repeated once per indicator category group, each sheet
        /// holding only that group's indicators.
        /// </summary>
        private void InsertSheetsBySelectedIndexGroupByReportDate(ThreadDialogWithProcess processForm)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            int stockCount = 0, reportDateCount = 0;

            bool passed = CheckSheetColumn(ref stockCount, ref reportDateCount);

            if (!passed)
            {
                return;
            }

            ExcelGlobals.Application.ScreenUpdating = false;

            // One list per category; each list becomes its own sheet.
            List<List<IndicatorNode>> categorizedIndicatorList = this.indexTreeList.GetSelectedSingleFormatedIndexCategory();

           
            foreach (List<IndicatorNode> formatedIndicator in categorizedIndicatorList)
            {
                // Replaces the shared selectIndicators before InsertSheetRowHead and the formula
                // builder read it for this sheet.
                selectIndicators = indexTreeList.GetSelectedFormatedIndex(formatedIndicator);
                string secuCommonSheet = GetFristFiveTableName(formatedIndicator);
                //添加新的sheet页，以及第一行第一列以及第一列的信息
                _Worksheet secuCommonShet = ExcelHelper.CreateNewWorkSheet(secuCommonSheet);
                secuCommonShet.Activate();
                _checkedIndexes = new List<string>();
                this.InitQueryDate(null);
                processForm.SetDisplayText("正在填充表头行头数据……");
                ExcelHelper.UpdateStatusBar(Messages.FinacialReprot_FilingTableHead);
                Range firstRange = ExcelGlobals.CurrentWorkbook.Application.get_Range("A1");
                Range firstRow = firstRange.Application.get_Range(firstRange, firstRange.NextCell(Direct.Down, 3));
                firstRow.FillRange(
                            new object[,]
                                {
                                    {"证券代码"},//证券代码
                                    {"证券简称"},//证券名称
                                    {"报告参数"},
                                    {"报表类型"}
                                });

                Range topTwoRow = ExcelGlobals.CurrentWorkbook.Application.get_Range(firstRange, firstRange.NextCell(Direct.Down, 3));

                RangeStylesOperator.SetRangeStyle(topTwoRow, RowLefthead);

                Utils.ExcelGlobals.Application.get_Range("A1").NextCell(Direct.Down, 4).NextCell(Direct.Right, 1).Select();
                ExcelGlobals.Application.ActiveWindow.FreezePanes = true;

                //    Insert selected index info

                rowHeadRange = firstRange.NextCell(Direct.Down, 5);

                //获取报告日期

                List<string> reportDates = new List<string>();
                foreach (KeyValuePair<string, string> item in _queryDatetime)
                {
                    reportDates.Add(item.Value);
                }

                InsertSheetRowHead();

                //配合公式部分

                Range secuFirstRange = ExcelGlobals.CurrentWorkbook.Application.get_Range("B1");    //基础范围
                Range secuCodeRange = secuFirstRange;
                Range secuNameRange = secuFirstRange.NextCell(Direct.Down, 1);
                Range reportDateRange = secuFirstRange.NextCell(Direct.Down, 2);


                // Cleared for each sheet so addresses from the previous sheet do not shift this
                // grid.
                selectedStockCodeAddress.Clear();
                selectedStockMarketType.Clear();
                selectedDateTimeAddress.Clear();

                #region 统一按照answerdata输出
                foreach (string reportDate in reportDates)
                {
                    foreach (string secuCode in spSecuPool.SecuCodeContainMarketCollection)
                    {
                        selectedDateTimeAddress.Add(reportDateRange.get_Address(false, false, XlReferenceStyle.xlA1, false, false).Replace("$","" ));
                        reportDateRange.NumberFormat = "yyyy-MM-dd";
                        RangeStylesOperator.SetRangeStyle(reportDateRange, RowTitleCodeStyle);
                        reportDateRange.FillRange(new object[,] { { reportDate } },true);
                        RangeStylesOperator.SetRangeStyle(reportDateRange.NextCell(Direct.Down, 1), RowTitleSecondlevelStyle);
                        reportDateRange.NextCell(Direct.Down, 1).FillRange(
                                new object[,]
                            {
                                {selectedReportType}   //报表类型
                            });
                        string stockCode = secuCodeRange.get_Address(false, false, XlReferenceStyle.xlA1, false, false).Replace("$","");
                        RangeStylesOperator.SetRangeStyle(secuCodeRange, RowTitleCodeStyle);
                        secuCodeRange.set_Value(Type.Missing, "'" + secuCode);//证券代码

                        //证券简称
                        RangeStylesOperator.SetRangeStyle(secuNameRange, RowTitleSecondlevelStyle);
                        secuNameRange.Formula = GetNameFormula(stockCode, secuCode, spSecuPool.SecuInfoContainMarketAndSecuType);
                        selectedStockCodeAddress.Add(stockCode);
                        selectedStockMarketType.Add(GetSecuType(secuCode, spSecuPool.SecuInfoContainMarketAndSecuType));
                        //每个报告参数循环证券代码
                        reportDateRange = reportDateRange.NextCell(Direct.Right, 1);
                        secuCodeRange = secuCodeRange.NextCell(Direct.Right, 1);
                        secuNameRange = secuNameRange.NextCell(Direct.Right, 1);
                    }
                    //移动到下一个报告期
                    secuCodeRange = secuCodeRange.NextCell(Direct.Right, 1);
                    secuNameRange = secuNameRange.NextCell(Direct.Right, 1);
                    reportDateRange = reportDateRange.NextCell(Direct.Right, 1);
                }
                #endregion

                //插入Sheet内容
                processForm.StepTo(3);
                ExcelHelper.UpdateStatusBar(Messages.FinacialReprot_FilingTableContent);
                processForm.SetDisplayText("正在填充内容……");

                ExcelGlobals.Application.ScreenUpdating = true;

                Range tableContentRange = secuCommonShet.Application.get_Range(secuFirstRange.NextCell(Direct.Down, 5));

                //填充单元格
                Range cellRange = ExcelGlobals.CurrentWorkbook.Application.get_Range(tableContentRange);

                ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationManual;
                bool beforeUpdate = ExcelGlobals.Application.ScreenUpdating;
                ExcelGlobals.Application.ScreenUpdating = false;
                string[,] resultAddresses = GetFunctionStringGroupByReportDate(selectedStockCodeAddress, selectedStockMarketType, selectedReportTypeInFunction, selectedDateTimeAddress, reportDates.Count);
                cellRange = ExcelGlobals.CurrentWorkbook.Application.get_Range(cellRange, cellRange.Application.get_Range(cellRange, cellRange.NextCell(Direct.Down, resultAddresses.GetLength(0) - 1).NextCell(Direct.Right, resultAddresses.GetLength(1) - 1)));
                cellRange = FormatRange(cellRange, false);
                ExcelHelper.FillRange(cellRange, resultAddresses, null, false, true);
                ExcelGlobals.Application.ScreenUpdating = beforeUpdate;
                ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationAutomatic;

                var conditionFormat = ExcelHelper.AddConditionValue(cellRange, XlFormatConditionOperator.xlLess, "=0");
                conditionFormat.Font.ColorIndex = 3;
            }
            stopWatch.Stop();
        }
        #endregion

        #region 一个证券代码或ReportDate，插入多个选择的指标
        /// <summary>
        /// Layout 3: the layout 1 sheet repeated once per indicator category group.
        /// </summary>
        private void InsertSheetsBySelectedIndexGroupByStockCode(ThreadDialogWithProcess processForm)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            int stockCount = 0, reportDateCount = 0;
            bool passed = CheckSheetColumn(ref stockCount, ref reportDateCount);

            if (!passed)
            {
                return;
            }

            ExcelGlobals.Application.ScreenUpdating = false;

            List<List<IndicatorNode>> categorizedIndicatorList = this.indexTreeList.GetSelectedSingleFormatedIndexCategory();


            foreach (List<IndicatorNode> formatedIndicator in categorizedIndicatorList)
            {
                // Same per-sheet step as layout 4: the group's flattened indicators replace the
                // shared list before rows and formulas are built.
                selectIndicators = indexTreeList.GetSelectedFormatedIndex(formatedIndicator);
                string secuCommonSheet = GetFristFiveTableName(formatedIndicator);
                //添加新的sheet页，以及第一行第一列以及第一列的信息
                _Worksheet secuCommonShet = ExcelHelper.CreateNewWorkSheet(secuCommonSheet);
                secuCommonShet.Activate();
                _checkedIndexes = new List<string>();
                this.InitQueryDate(null);
                processForm.SetDisplayText("正在填充表头行头数据……");
                ExcelHelper.UpdateStatusBar(Messages.FinacialReprot_FilingTableHead);
                Range firstRange = ExcelGlobals.CurrentWorkbook.Application.get_Range("A1");
                Range firstRow = firstRange.Application.get_Range(firstRange, firstRange.NextCell(Direct.Down, 3));
                firstRow.FillRange(
                            new object[,]
                                {
                                    {"证券代码"},//证券代码
                                    {"证券简称"},//证券名称
                                    {"报告参数"},
                                    {"报表类型"}
                                });

                Range topTwoRow = ExcelGlobals.CurrentWorkbook.Application.get_Range(firstRange, firstRange.NextCell(Direct.Down, 3));

                RangeStylesOperator.SetRangeStyle(topTwoRow, RowLefthead);

                Utils.ExcelGlobals.Application.get_Range("A1").NextCell(Direct.Down, 4).NextCell(Direct.Right, 1).Select();
                ExcelGlobals.Application.ActiveWindow.FreezePanes = true;

                //    Insert selected index info

                rowHeadRange = firstRange.NextCell(Direct.Down, 5);

                //获取报告日期

                List<string> reportDates = new List<string>();
                foreach (KeyValuePair<string, string> item in _queryDatetime)
                {
                    reportDates.Add(item.Value);
                }

                InsertSheetRowHead();

                //配合公式部分

                Range secuFirstRange = ExcelGlobals.CurrentWorkbook.Application.get_Range("B1");    //基础范围
                Range secuCodeRange = secuFirstRange;
                Range secuNameRange = secuFirstRange.NextCell(Direct.Down, 1);
                Range reportDateRange = secuFirstRange.NextCell(Direct.Down, 2);


                selectedStockCodeAddress.Clear();
                selectedStockMarketType.Clear();
                selectedDateTimeAddress.Clear();

                #region 统一按照answerdata输出
                // Security-major header loop as in layout 1, matching the column arithmetic of
                // GetFunctionStringGroupByStockCode.
                foreach (string secuCode in spSecuPool.SecuCodeContainMarketCollection)
                {

                    string stockCode = secuCodeRange.get_Address(false, false, XlReferenceStyle.xlA1, false, false).Replace("$","");
                    RangeStylesOperator.SetRangeStyle(secuCodeRange, RowTitleCodeStyle);
                    secuCodeRange.set_Value(Type.Missing, "'" + secuCode);//证券代码

                    //证券简称
                    RangeStylesOperator.SetRangeStyle(secuNameRange, RowTitleSecondlevelStyle);
                    secuNameRange.Formula = GetNameFormula(stockCode, secuCode, spSecuPool.SecuInfoContainMarketAndSecuType);
                    selectedStockCodeAddress.Add(stockCode);
                    selectedStockMarketType.Add(GetSecuType(secuCode, spSecuPool.SecuInfoContainMarketAndSecuType));
                    Range dtRange = reportDateRange;

                    //按照证券代码循环报告参数
                    foreach (string reportDate in reportDates)
                    {
                        selectedDateTimeAddress.Add(dtRange.get_Address(false, false, XlReferenceStyle.xlA1, false, false).Replace("$",""));
                        dtRange.NumberFormat = "yyyy-MM-dd";
                        RangeStylesOperator.SetRangeStyle(dtRange, RowTitleCodeStyle);
                        dtRange.FillRange(new object[,] { { reportDate } }, true);
                        RangeStylesOperator.SetRangeStyle(dtRange.NextCell(Direct.Down, 1), RowTitleSecondlevelStyle);

                        //报表类型
                        dtRange.NextCell(Direct.Down, 1).FillRange(
                            new object[,]
                            {
                                {selectedReportType}   //报表类型
                            });
                        dtRange = dtRange.NextCell(Direct.Right, 1);
                    }
                    // Moves one block width plus one, leaving the blank gap column between
                    // securities.
                    secuCodeRange = secuCodeRange.NextCell(Direct.Right, reportDates.Count + 1);
                    secuNameRange = secuNameRange.NextCell(Direct.Right, reportDates.Count + 1);
                    reportDateRange = reportDateRange.NextCell(Direct.Right, reportDates.Count + 1);
                }
                #endregion

                //插入Sheet内容
                processForm.StepTo(3);
                ExcelHelper.UpdateStatusBar(Messages.FinacialReprot_FilingTableContent);
                processForm.SetDisplayText("正在填充内容……");

                ExcelGlobals.Application.ScreenUpdating = true;

                Range tableContentRange = secuCommonShet.Application.get_Range(secuFirstRange.NextCell(Direct.Down, 5));

                //填充单元格
                Range cellRange = ExcelGlobals.CurrentWorkbook.Application.get_Range(tableContentRange);

                ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationManual;
                bool beforeUpdate = ExcelGlobals.Application.ScreenUpdating;
                ExcelGlobals.Application.ScreenUpdating = false;
                string[,] resultAddresses = GetFunctionStringGroupByStockCode(selectedStockCodeAddress,selectedStockMarketType, selectedReportTypeInFunction, selectedDateTimeAddress);
                cellRange = ExcelGlobals.CurrentWorkbook.Application.get_Range(cellRange, cellRange.Application.get_Range(cellRange, cellRange.NextCell(Direct.Down, resultAddresses.GetLength(0) - 1).NextCell(Direct.Right, resultAddresses.GetLength(1) - 1)));
                cellRange = FormatRange(cellRange, false);
                ExcelHelper.FillRange(cellRange, resultAddresses, null, false, true);
                ExcelGlobals.Application.ScreenUpdating = beforeUpdate;
                ExcelGlobals.Application.Calculation = XlCalculation.xlCalculationAutomatic;

                var conditionFormat = ExcelHelper.AddConditionValue(cellRange, XlFormatConditionOperator.xlLess, "=0");
                conditionFormat.Font.ColorIndex = 3;
            }
            stopWatch.Stop();

        }

        #endregion


        /// <summary>
        /// 格式化单元格
        /// </summary>
        /// <param name="range"></param>
        /// <param name="isBold"></param>
        /// <param name="isCenter"></param>
        /// <returns></returns>
        private static Range FormatRange(Range range, bool isBold, bool isCenter)
        {

            // Bordered form of the cell format: thin continuous borders, optional bold, and
            // centring on both axes when isCenter is true.
            range.Borders.ColorIndex = XlColorIndex.xlColorIndexNone;
            range.Borders.LineStyle = XlLineStyle.xlContinuous;
            range.Borders.Weight = XlBorderWeight.xlThin;
            range.Font.Bold = isBold;
            if (isCenter)
            {
                range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                range.VerticalAlignment = XlVAlign.xlVAlignCenter;
            }

            return range;
        }

        private static Range FormatRange2(Range range, bool isBold, bool isCenter)
        {

            // Borderless form with font size 9 and optional centring; unlike the two-argument
            // FormatRange it sets no number format or font name.
            range.Borders.ColorIndex = XlColorIndex.xlColorIndexNone;
            range.Borders.LineStyle = XlLineStyle.xlLineStyleNone;
            range.Font.Bold = isBold;
            range.Font.Size = 9;
            if (isCenter)
            {
                range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                range.VerticalAlignment = XlVAlign.xlVAlignCenter;
            }

            return range;
        }

        /// <summary>
        /// 检查以股票代码、Sheet方式插入indicator是否超过最大列数
        /// </summary>
        /// <param name="stockCount"></param>
        /// <param name="reportDateCount"></param>
        /// <returns></returns>
        private bool CheckSheetColumn(ref int stockCount, ref int reportDateCount)
        {
            // Default form that weighs the full number of selected securities against the report
            // dates.
            return CheckSheetColumn(ref stockCount, ref reportDateCount,true);
        }

        private bool CheckSheetColumn(ref int stockCount, ref int reportDateCount,bool isMultiStockCount)
        {
            // The report-date count is added into the caller's variable, which all callers start
            // at 0.
            foreach (var n in this.threeStateOfficeTree1.Nodes)
            {
                GetReportDateCount((TreeNode)n, ref reportDateCount);
            }
            // Per-security sheets pass false and count one security, since each sheet holds only
            // one.
            if (isMultiStockCount)
            {
                stockCount = this.spSecuPool.SecuCodeCollection.Count;
            }
            else
            {
                stockCount = 1;    
            }
            

            // Example: 30 securities × 40 quarters = 1200 > 1000 brings up the prompt; OK goes on
            // and Cancel makes the caller write nothing.
            if (stockCount * reportDateCount > SheetMaxColCount)
            {
                DialogResult dr = MessageBox.Show("您选择过多的股票或者报告日期，导致列的数量过大! 您确定要生成吗？", "确定",MessageBoxButtons.OKCancel,MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                {
                    return true;
                }
                return false;
            }

            return true;
        }

        #endregion

        #region 其他事件
        /// <summary>
        /// The button text holds the state: "&gt;&gt;" expands the options panel and "&lt;&lt;"
        /// collapses it, both through spSecuPool_OpenEvent and CollapseEvent.
        /// </summary>
        private void btnCollapse_Click(object sender, EventArgs e)
        {
            if (this.btnCollapse.Text.Equals(">>"))
            {
                this.spSecuPool_OpenEvent(false, null);
                this.btnCollapse.Text = "<<";
                btnInsert.Visible = false;
                // The return is needed: the text is now "<<", so the check below would otherwise
                // collapse the panel again at once.
                return;
            }

            if (this.btnCollapse.Text.Equals("<<"))
            {
                this.spSecuPool_OpenEvent(true, null);
                this.btnCollapse.Text = ">>";
                btnInsert.Visible = true;
            }
        }

        #endregion
        

        /// <summary>
        /// Shared by btnInsertSheets, btnInsert and the pool's InsertEvent, so every insert path
        /// runs the same validation and generation.
        /// </summary>
        private void btnInsertSheets_Click(object sender, EventArgs e)
        {
            this.InsertFuncToExcel();
        }

        

        /// <summary>
        /// Turns a quarter tag into the month-day suffix of its period end, e.g. "2" gives
        /// "-06-30"; InitQueryDate adds it after the year.
        /// </summary>
        private static string GetQueryDate(string key)
        {
            string val = string.Empty;
            switch (key)
            {
                case "1":
                    val = "-03-31";
                    break;
                case "2":
                    val = "-06-30";
                    break;
                case "3":
                    val = "-09-30";
                    break;
                case "4":
                    val = "-12-31";
                    break;
                // Any other tag falls back to the first-quarter date.
                default:
                    val = "-03-31";
                    break;
            }
            return val;
        }

        /// <summary>
        /// Returns the type stored for the code, e.g. "Bond", or "Stock" if the code is not in the
        /// table.
        /// </summary>
        private string GetSecuType(string securityCode, Hashtable hashtable)
        {
            if (hashtable.ContainsKey(securityCode))
            {
                return hashtable[securityCode].ToString();
            }
            return "Stock";
        }
        /// <summary>
        /// Bond codes get EM_B_INFO_NAME, any other type or a code missing from the table gets
        /// EM_S_INFO_NAME, each pointing at the given code cell.
        /// </summary>
        private string GetNameFormula(string codeAddress, string securityCode, Hashtable hashtable)
        {
            
            if (hashtable.ContainsKey(securityCode))
            {
                if (hashtable[securityCode].ToString().Equals("Bond"))
                {
                    return string.Format("=EM_B_INFO_NAME({0})", codeAddress);
                }
                else
                {
                    return string.Format("=EM_S_INFO_NAME({0})", codeAddress);
                }   
            }
            return string.Format("=EM_S_INFO_NAME({0})", codeAddress);
        }
    }
}
