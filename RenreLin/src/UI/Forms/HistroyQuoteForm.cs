/*
 * Runs a four-page wizard that exports historical quote data for chosen securities and indicators
 * into an Excel worksheet. Pages are panels shown one at a time by SetPanelVisible according to
 * Step: securities from the hosted ImportByManualControl, indicators from a catalogue read from
 * QuoteInd.xml, query options, then a layout choice with a sample preview. On finish,
 * QueryHistoryQuote runs on a pool thread behind a progress dialog. It groups securities by type,
 * sends one query text per type, flattens the returned tables into an indicator|day|code
 * dictionary and writes a table in the chosen layout to Excel. indSelected, dicInd and importBK
 * carry state between the stages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using TorroVan.BlockDetails;
using TorroVan.Comm;
using LanraVel;
using RenreLin.UI.UserControls;
using RenreLin.Utils;
using GaldaLix.ComponentUI.Assist;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Helper;
using GalraNix.Manager;
using Range = Microsoft.Office.Interop.Excel.Range;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using XlReferenceStyle = Microsoft.Office.Interop.Excel.XlReferenceStyle;
using XlVAlign = Microsoft.Office.Interop.Excel.XlVAlign;

namespace RenreLin.UI.Forms
{
    public partial class HistroyQuoteForm : Form
    {
        /// <summary>
        /// Mirrors the rows of gv_2_Ind, one entry per indicator Id, in grid order. BindgvInd
        /// clears it together with the grid, and BindGvInd checks it to drop duplicates.
        /// AddInSelectedGV declares a local of the same name, so that method leaves this field
        /// alone.
        /// </summary>
        private List<QuoteInd> indReadySelect = new List<QuoteInd>(100);
        /// <summary>
        /// Security picker hosted in panel_1_import. Its CurrentSectorView table is the single
        /// source of selected securities. Columns 0 and 1 are written out as the code and name
        /// pair, and column 3 is parsed as an integer and looked up in the type file to find the
        /// security's type.
        /// </summary>
        private ImportByManualControl importBK;
        /// <summary>
        /// Copied from rbtn_CurrentSheet in btnFin_Click before the worker is queued, so
        /// QueryHistoryQuote picks the destination from this field instead of reading the radio
        /// button itself.
        /// </summary>
        private bool CurrentSheetChecked;
        /// <summary>
        /// Text of txtSheetAddress captured at finish. An empty value, or one ExcelHelper cannot
        /// resolve, makes the worker fall back to the active cell.
        /// </summary>
        private string ExcelAddress;
        /// <summary>
        /// Indicator catalogue keyed by the element names of QuoteInd.xml (Stock, Fund, Band,
        /// General, Index, HKStock). GetTargetInd, GetTargetFuncName and GetSelectedInd search it
        /// by Id to find the type-specific entry. QueryHistoryQuote declares a local with the same
        /// name that hides this field inside that method.
        /// </summary>
        private GalraNix.EMDictionary<string, List<QuoteInd>> dicInd = new GalraNix.EMDictionary<string, List<QuoteInd>>(5);
        /// <summary>
        /// Current wizard page, from 1 to 4. The Next and Previous handlers change it before
        /// calling SetPanelVisible, which steps it back by one when a page's checks fail, so it
        /// keeps matching the panel on screen.
        /// </summary>
        public int Step = 1;
        /// <summary>
        /// The type file that LoadSecuTypesAll parses into type name to security code lists.
        /// CheckedSecuTypeBox and GetSecuTypeByCode build the same path themselves rather than
        /// reading this field.
        /// </summary>
        private string SecuTypeFilePath = GalraNix.Helper.PathHelper.Instance.DataPath + @"KeySprite\type";

        /// <summary>
        /// Indicators the user picked, mirrored row for row by gv_2_Ind_Selected and unique by Id.
        /// Its order decides the order of indicators in the query text and in every output layout.
        /// </summary>
        private List<QuoteInd> indSelected = new List<QuoteInd>(100);
        /// <summary>
        /// Shared helper for turning the finished DataTable into a two-dimensional array for Excel
        /// and for turning column numbers into column letters when formatting.
        /// </summary>
        private CommonCalculation calcuation = new CommonCalculation("HistoryQuoteForm");

        public HistroyQuoteForm()
        {
            InitializeComponent();
        }

        #region 界面绘制事件
        /// <summary>
        /// Prepares page 1. The security control and the indicator catalogue are built here once,
        /// before the user can press Next, because later pages read both.
        /// </summary>
        private void HistroyQuoteForm_Load(object sender, EventArgs e)
        {
            // The designer spreads the step panels over a wider area. SetPanelVisible moves the
            // shown panel to (12,12), so the window only needs to be tall enough for one panel
            // plus the button row.
            this.Height = 366;
            panel_1_import.Visible = false;
            SetPanelVisible(1);
            CreateBKPanel();
            // Loading the catalogue also checks ck_General, and that check raises CheckedChanged,
            // which fills gv_2_Ind for the first time.
            CreateSecuTypeInd();
            // The designer leaves the current sheet selected. Switching to a new sheet here raises
            // rbtn_NewSheet_CheckedChanged, which disables the address box and the range button,
            // so a new worksheet is the default destination.
            rbtn_NewSheet.Checked = true;
        }

        /// <summary>
        /// 创建证券类型适用指标
        /// </summary>
        private void CreateSecuTypeInd()
        {
            // Reads the indicator catalogue. The root element QuoteInd has one child per security
            // type, and each grandchild is an indicator with id, engName, chiName, funcName,
            // weekName, monthName and yearName attributes.
            string secuTypeInds = Path.Combine(GalraNix.Helper.PathHelper.Instance.RootPath, @"Config\Office\Schema\QuoteInd.xml");
            // When the file is absent no checkbox gets a Tag, ck_General stays unchecked and the
            // indicator grid stays empty.
            if (File.Exists(secuTypeInds))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(secuTypeInds);
                    XmlNode root = doc.SelectSingleNode("QuoteInd");
                    foreach (XmlNode secuNode in root.ChildNodes)
                    {
                        // A recognised section is kept as the Tag of the matching checkbox so
                        // BindgvInd can read it back. HKStock is only registered in dicInd, and
                        // other element names are ignored.
                        switch (secuNode.Name)
                        {
                            case "Stock":
                                ck_Stock.Tag = CreateIndList(secuNode, secuNode.Name);
                                break;
                            case "Fund":
                                ck_Fund.Tag = CreateIndList(secuNode, secuNode.Name);
                                break;
                            case "Band":
                                ck_Band.Tag = CreateIndList(secuNode, secuNode.Name);
                                break;
                            case "General":
                                ck_General.Tag = CreateIndList(secuNode, secuNode.Name);
                                break;
                            case "Index":
                                ck_Index.Tag = CreateIndList(secuNode, secuNode.Name);
                                break;
                            case "HKStock":
                                CreateIndList(secuNode, secuNode.Name);
                                break;
                        }
                        // The first assignment of true raises CheckedChanged and rebinds the grid.
                        // Later assignments of the same value raise nothing, so the sections read
                        // after that first one do not trigger another rebind.
                        ck_General.Checked = true;
                    }
                    doc = null;
                }
                catch (Exception ex)
                {
                    // CreateIndList rethrows attribute errors, so one bad indicator stops the load
                    // here and the sections after it are not read.
                    LogHelper.Error(ex);
                }
            }
        }


        /// <summary>
        /// Turns one type section into QuoteInd objects. All seven attributes are required; a
        /// missing one makes the Attributes indexer return null, the Value access throws, and the
        /// error is logged and rethrown to CreateSecuTypeInd.
        /// </summary>
        private List<QuoteInd> CreateIndList(XmlNode secuNode, string userRange)
        {
            List<QuoteInd> indList = new List<QuoteInd>(secuNode.ChildNodes.Count);
            QuoteInd quoteInd;
            foreach (XmlNode ind in secuNode.ChildNodes)
            {
                quoteInd = new QuoteInd();
                try
                {
                    // Id is the identity used everywhere else (HasThisInd, GetIndex,
                    // GetTargetInd). The same id in two sections therefore names one indicator
                    // whose function names differ by security type.
                    quoteInd.Id = int.Parse(ind.Attributes["id"].Value);
                    quoteInd.EngName = ind.Attributes["engName"].Value;
                    quoteInd.ChiName = ind.Attributes["chiName"].Value;
                    quoteInd.FuncName = ind.Attributes["funcName"].Value;
                    quoteInd.FuncName_Week = ind.Attributes["weekName"].Value;
                    quoteInd.FuncName_Month = ind.Attributes["monthName"].Value;
                    quoteInd.FuncName_Year = ind.Attributes["yearName"].Value;
                    // The section name becomes UseRange. QueryHistoryQuote and
                    // GetIndicatorBySecuType compare it with "General" or a type's English code to
                    // decide whether an indicator applies to a security.
                    quoteInd.UseRange = userRange;
                    indList.Add(quoteInd);
                }
                catch (Exception ex)
                {
                    LogHelper.Error(ex);
                    throw;
                }
            }
            // Registers the list under its section name, which is the key GetTargetInd and
            // GetTargetFuncName later derive from a security type.
            dicInd.Add_Custom(userRange, indList, true);
            return indList;
        }

        /// <summary>
        /// Shared by all five type checkboxes. BindgvInd rebuilds the grid from the state of every
        /// box, so the sender's text and state only pass through.
        /// </summary>
        private void tmpChk_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            BindgvInd(chk.Text, chk.Checked);
        }

        /// <summary>
        /// Rebuilds the candidate list. General's indicators go first whatever ck_General's state,
        /// then each other checked box in panel_ind's control order. Duplicates by Id keep the
        /// first copy, so if General and Stock both list id 1, the grid shows General's row and
        /// UseRange for it.
        /// </summary>
        private void BindgvInd(string secuType, bool isChecked)
        {
            gv_2_Ind.Rows.Clear();
            indReadySelect.Clear();
            BindGvInd(ck_General.Tag as List<QuoteInd>);
            foreach (Control item in panel_ind.Controls)
            {
                // Every control in panel_ind in the designer is a CheckBox, so this cast does not
                // come back null for the controls shown.
                CheckBox chk = item as CheckBox;
                if (chk.Checked && chk.Name != "ck_General")
                {
                    BindGvInd(chk.Tag as List<QuoteInd>);
                }
            }
        }

        /// <summary>
        /// The cell order Id, FuncName, ChiName, EngName, UseRange matches the grid columns clID to
        /// IndRange. CreateQuoteIndByDataRow reads the cells back by these same indexes.
        /// </summary>
        private void BindGvInd(List<QuoteInd> indList)
        {
            for (int i = 0, count = indList.Count; i < count; i++)
            {
                QuoteInd item = indList[i];
                if (HasThisInd(indReadySelect, item) == -1)
                {
                    gv_2_Ind.Rows.Add(new object[] { item.Id, item.FuncName, item.ChiName, item.EngName, item.UseRange });
                    indReadySelect.Add(item);
                }
            }
        }

        /// <summary>
        /// Keeps indSelected and gv_2_Ind_Selected in the same order and unique by Id, so adding an
        /// indicator that is already chosen does nothing.
        /// </summary>
        private void BindgvSelectedInd(List<QuoteInd> indList)
        {
            for (int i = 0, count = indList.Count; i < count; i++)
            {
                QuoteInd item = indList[i];
                if (HasThisInd(indSelected, item) == -1)
                {
                    gv_2_Ind_Selected.Rows.Add(new object[] { item.Id, item.FuncName, item.ChiName, item.EngName, item.UseRange });
                    indSelected.Add(item);
                }
            }
        }

        /// <summary>
        /// Linear search by Id that returns the position, or -1 when absent. Only Id is compared;
        /// names and UseRange may differ.
        /// </summary>
        private int HasThisInd(List<QuoteInd> indList, QuoteInd ind)
        {
            for (int i = 0, count = indList.Count; i < count; i++)
            {
                QuoteInd item = indList[i];
                if (item.Id == ind.Id)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 创建历史行情导入界面
        /// </summary>
        private void CreateBKPanel()
        {
            // The control is created once. The category list and display flags are set on every
            // call, and the control is added to panel_1_import.
            if (importBK == null)
            {
                // 板块树用的板块服务：插件进程里没有主程序替它登记
                if (CyriTo.ServiceHelper.GetService<CyriTo.IBlockService>() == null) CyriTo.ServiceHelper.Register<CyriTo.IBlockService>(new TorroVan.Service.BlockService());
                importBK = new ImportByManualControl();
            }
            // Limits the block tree in the picker to these four categories.
            List<BlockTreeListCategory> categorys = new List<BlockTreeListCategory>();
            categorys.Add(BlockTreeListCategory.STOCK);
            categorys.Add(BlockTreeListCategory.WORLDWIDESTOCK);
            categorys.Add(BlockTreeListCategory.INDUSTRY);
            categorys.Add(BlockTreeListCategory.BLOCK);
            importBK.LstBlockTreeListCategoryCodes = categorys;
            //设置WindowsForm界面中，“确定”信号量的可视状态
            importBK.VisibleOKAndClose = false;
            importBK.EmShowCalculateBlock = false;
            importBK.Size = new Size(641, 330);
            panel_1_import.Controls.Add(importBK);
        }
        #endregion

        private void SetPanelVisible(int step)
        {
            switch (step)
            {
                case 1:
                    SetPanelVisible(panel_2_Ind, panel_3_Spe, panel_4_Time, panel_insert, panel_1_import);
                    break;
                case 2:
                    // Leaving page 1 needs at least one security. With an empty or missing view,
                    // Step goes back to 1, a message is shown, and the panels stay as they are.
                    if (importBK.CurrentSectorView == null || importBK.CurrentSectorView.Table.Rows.Count <= 0)
                    {
                        Step--;
                        MessageBox.Show("请选择一只证券");
                        return;
                    }
                    // Caps one export at 300 securities: 300 rows pass and 301 are refused with
                    // Step rolled back.
                    if (importBK.CurrentSectorView.Table.Rows.Count > 300)
                    {
                        Step--;
                        MessageBox.Show("一次最多可导出300只证券");
                        return;
                    }
                    // Ticks the type boxes for the chosen securities before the indicator page
                    // appears. Each change rebinds gv_2_Ind. Pressing Previous from page 3 also
                    // comes through here and recomputes the boxes.
                    CheckedSecuTypeBox(importBK.CurrentSectorView.Table);
                    SetPanelVisible(panel_1_import, panel_3_Spe, panel_4_Time, panel_insert, panel_2_Ind);
                    break;
                case 3:
                    // Both a selected row in the chosen-indicator grid and a non-empty indSelected
                    // are required; after Clear both are zero and the page cannot be left.
                    if (gv_2_Ind_Selected.SelectedRows.Count == 0 || indSelected.Count == 0)
                    {
                        Step--;
                        MessageBox.Show("请选择指标");
                        return;
                    }
                    SetPanelVisible(panel_2_Ind, panel_1_import, panel_4_Time, panel_insert, panel_3_Spe);
                    break;
                case 4:
                    // The preview is built before page 4 is shown. It throws when securities or
                    // indicators are missing, which the checks on pages 2 and 3 rule out.
                    RefreshDataFormat();
                    SetPanelVisible(panel_2_Ind, panel_3_Spe, panel_1_import, panel_insert, panel_4_Time);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 设置操作界面的panel可视状态
        /// </summary>
        /// <param name="_panel1"></param>
        /// <param name="_panel2"></param>
        /// <param name="_panel3"></param>
        /// <param name="_panel4"></param>
        /// <param name="_panel5"></param>
        private void SetPanelVisible(Panel _panel1, Panel _panel2, Panel _panel3, Panel _panel4, Panel _panel5)
        {
            // Hides the first four panels, shows the fifth at (12,12) and then adjusts the buttons
            // from its Name. The first page disables Previous and Finish. The last page disables
            // Next and shows the destination panel. Every other page disables Finish and hides
            // that panel. For step 4 this leaves Previous and Finish enabled and Next disabled.
            _panel1.Visible = _panel2.Visible = _panel3.Visible = _panel4.Visible = false;
            _panel5.Visible = true;
            _panel5.Location = new Point(12, 12);
            btnPre.Enabled = btnNext.Enabled = btnFin.Enabled = panel_insert.Visible = true;
            if (_panel5.Name == "panel_1_import")
            {
                btnPre.Enabled = false;
                btnFin.Enabled = false;
            }
            if (_panel5.Name == "panel_4_Time")
            {
                btnNext.Enabled = false;
                panel_insert.Visible = true;
            }
            else
            {
                btnFin.Enabled = false;
                panel_insert.Visible = false;
            }
        }

        #region 界面操作事件
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Next is disabled on page 4, so Step cannot pass 4 from here. A failed check inside
            // SetPanelVisible undoes this increment.
            Step++;
            SetPanelVisible(Step);
        }
        private void btnPre_Click(object sender, EventArgs e)
        {
            // Previous is disabled on page 1, so Step stays at 1 or above. Going back still runs
            // the checks of the page being entered.
            Step--;
            SetPanelVisible(Step);
        }
        private void btnQuit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btn_2_IndSeleted_Click(object sender, EventArgs e)
        {
            AddInSelectedGV();
        }
        /// <summary>
        /// Copies the selected candidate rows into the chosen list. The collection is walked from
        /// last to first, so rows are appended in that reverse order. The new objects carry only
        /// the five grid cells; GetTargetInd later looks up the catalogue entry by Id for the
        /// period-specific names.
        /// </summary>
        private void AddInSelectedGV()
        {
            DataGridViewSelectedRowCollection rows = gv_2_Ind.SelectedRows;
            List<QuoteInd> indReadySelect = new List<QuoteInd>(rows.Count);
            for (int i = rows.Count - 1; i >= 0; i--)
            {
                DataGridViewRow dr = rows[i];
                indReadySelect.Add(CreateQuoteIndByDataRow(dr));
            }
            BindgvSelectedInd(indReadySelect);
        }

        /// <summary>
        /// Rebuilds an indicator from the five cells in grid column order. Both grids share that
        /// layout, so it works for either. A null cell value fails at ToString.
        /// </summary>
        private QuoteInd CreateQuoteIndByDataRow(DataGridViewRow dr)
        {
            return new QuoteInd()
            {
                Id = int.Parse(dr.Cells[0].Value.ToString()),
                FuncName = dr.Cells[1].Value.ToString(),
                ChiName = dr.Cells[2].Value.ToString(),
                EngName = dr.Cells[3].Value.ToString(),
                UseRange = dr.Cells[4].Value.ToString()
            };
        }

        /// <summary>
        /// Double-clicking adds every selected row. With full-row selection the clicked row is
        /// among them.
        /// </summary>
        private void gv_2_Ind_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            AddInSelectedGV();
        }

        /// <summary>
        /// Removes the selected rows from both the grid and indSelected, matching by Id. The grid
        /// allows single selection, so at most one row is handled per click.
        /// </summary>
        private void btn_2_IndDel_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection rows = gv_2_Ind_Selected.SelectedRows;
            foreach (DataGridViewRow dr in rows)
            {
                QuoteInd ind = CreateQuoteIndByDataRow(dr);
                int index = GetIndex(indSelected, ind);
                if (index != -1)
                {
                    indSelected.RemoveAt(index);
                }
                gv_2_Ind_Selected.Rows.Remove(dr);
            }
        }

        /// <summary>
        /// Same search as HasThisInd; the parameter hides the field of the same name.
        /// </summary>
        private int GetIndex(List<QuoteInd> indSelected, QuoteInd ind)
        {
            for (int i = 0, count = indSelected.Count; i < count; i++)
            {
                if (indSelected[i].Id == ind.Id)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Clears the list and the grid together so they stay in step.
        /// </summary>
        private void btn_2_IndClear_Click(object sender, EventArgs e)
        {
            indSelected.Clear();
            gv_2_Ind_Selected.Rows.Clear();
        }

        /// <summary>
        /// Only the new-sheet button has this handler, but it fires on both check and uncheck. That
        /// covers switching back to the current sheet, which enables the address box and the range
        /// picker.
        /// </summary>
        private void rbtn_NewSheet_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtn_NewSheet.Checked)
            {
                txtSheetAddress.Enabled = btnRangeSelect.Enabled = false;
            }
            else
            {
                txtSheetAddress.Enabled = btnRangeSelect.Enabled = true;
            }
        }
        #endregion

        #region 格式处理
        /// <summary>
        /// 刷新预览窗口
        /// </summary>
        private void RefreshDataFormat()
        {
            // Builds a small sample of the chosen layout from at most two securities and two
            // indicators into a seven-column table. GetSelectedCode reads the picker's view itself
            // and returns "code,name,Type" strings. The sample has three header rows and four date
            // rows in the row layout, or one header row plus one row per security-indicator pair
            // in the column layout.
            string[] selectedCode = GetSelectedCode(importBK.CurrentSectorView.ToTable(), 2);
            string[] selectedInd = GetSelectedInd(indSelected, 2);
            // Three date labels: first, second and last in the chosen time order.
            string[] dateRange = GetSelectedDateRange();
            DataColumn[] preViewColumn;
            DataTable dtPreView = null;
            // Row layout puts securities and indicators across columns and days down rows. Column
            // 0 holds row labels.
            if (rbtn_Fmat_row.Checked)
            {
                preViewColumn = new DataColumn[7];
                dtPreView = CreateDataTableByColumns(preViewColumn);
                if (rbtn_Fmat_CodeGroup.Checked)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        DataRow dr = dtPreView.NewRow();
                        if (i == 0)
                        {
                            dr[0] = "代码";
                        }
                        if (i == 2)
                        {
                            dr[0] = "时间";
                        }
                        for (int j = 0, count = selectedCode.Length; j < count; j++)
                        {
                            if (i < 2)
                            {
                                string[] item = selectedCode[j].Split(',');
                                for (int k = 0, count1 = selectedInd.Length; k < count1; k++)
                                {
                                    // Column j*indCount+k+1 gives each security a block of
                                    // indicator columns. With two securities and two indicators,
                                    // the second security's first indicator lands in column 3. Row
                                    // i=0 writes the code and i=1 the name.
                                    dr[j * selectedInd.Length + k + 1] = item[i];
                                }
                            }
                            else
                            {
                                for (int k = 0, count1 = selectedInd.Length; k < count1; k++)
                                {
                                    // Header row 2 repeats the indicator names in each security
                                    // block.
                                    dr[j * selectedInd.Length + k + 1] = selectedInd[k];
                                }
                            }
                        }
                        dtPreView.Rows.Add(dr);
                    }
                    // Four sample date rows: the first two dates, an ellipsis row and the last
                    // date.
                    for (int i = 0; i < 4; i++)
                    {
                        DataRow dr = dtPreView.NewRow();
                        if (i < 2)
                        {
                            dr[0] = dateRange[i];
                        }
                        else if (i == 2)
                        {
                            dr[0] = " ... ...";
                        }
                        else
                        {
                            dr[0] = dateRange[2];
                        }
                        dtPreView.Rows.Add(dr);
                    }
                }
                else
                {
                    // Indicator grouping swaps the blocks. Row 0 holds the indicator name repeated
                    // once per security, and rows 1 and 2 hold each security's code and name from
                    // item[i-1].
                    for (int i = 0; i < 3; i++)
                    {
                        DataRow dr = dtPreView.NewRow();
                        if (i == 1)
                        {
                            dr[0] = "代码";
                        }
                        if (i == 2)
                        {
                            dr[0] = "时间";
                        }
                        if (i == 0)
                        {
                            for (int j = 0, count = selectedInd.Length; j < count; j++)
                            {
                                for (int k = 1, count1 = selectedCode.Length; k <= count1; k++)
                                {
                                    // Column j*codeCount+k, with k starting at 1: for two
                                    // securities the second indicator fills columns 3 and 4.
                                    dr[j * count1 + k] = selectedInd[j];
                                }
                            }
                        }
                        else
                        {
                            for (int j = 0, count = selectedInd.Length; j < count; j++)
                            {
                                string ind = selectedInd[j];
                                for (int k = 1, count1 = selectedCode.Length; k <= count1; k++)
                                {
                                    string[] item = selectedCode[k - 1].Split(',');
                                    dr[j * count1 + k] = item[i - 1];
                                }
                            }
                        }
                        dtPreView.Rows.Add(dr);
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        DataRow dr = dtPreView.NewRow();
                        if (i < 2)
                        {
                            dr[0] = dateRange[i];
                        }
                        else if (i == 2)
                        {
                            dr[0] = " ... ...";
                        }
                        else
                        {
                            dr[0] = dateRange[2];
                        }
                        dtPreView.Rows.Add(dr);
                    }
                }
            }
            else
            {
                // Column layout puts days across columns 3 to 6 and one row per security-indicator
                // pair below a single header row.
                preViewColumn = new DataColumn[7];
                dtPreView = CreateDataTableByColumns(preViewColumn);
                if (rbtn_Fmat_CodeGroup.Checked)
                {
                    DataRow dr = dtPreView.NewRow();
                    dr[0] = "代码";
                    dr[2] = "时间";
                    for (int i = 0; i < 4; i++)
                    {
                        if (i < 2)
                        {
                            dr[3 + i] = dateRange[i];
                        }
                        else if (i == 2)
                        {
                            dr[3 + i] = " ... ...";
                        }
                        else
                        {
                            dr[3 + i] = dateRange[2];
                        }
                    }
                    dtPreView.Rows.Add(dr);
                    // Security grouping: each security's code and name, then one indicator per
                    // row. Two securities and two indicators give four rows.
                    for (int i = 0, count = selectedCode.Length; i < count; i++)
                    {
                        string[] item = selectedCode[i].Split(',');
                        for (int j = 0, count1 = selectedInd.Length; j < count1; j++)
                        {
                            dr = dtPreView.NewRow();
                            for (int k = 0; k < 3; k++)
                            {
                                if (k < 2)
                                {
                                    dr[k] = item[k];
                                }
                                else
                                {
                                    dr[k] = selectedInd[j];
                                }
                            }
                            dtPreView.Rows.Add(dr);
                        }
                    }
                }
                else
                {
                    // Indicator grouping: the indicator name first, then the code and name of each
                    // security, so rows run indicator by indicator.
                    DataRow dr = dtPreView.NewRow();
                    dr[1] = "代码";
                    dr[2] = "时间";
                    for (int i = 0; i < 4; i++)
                    {
                        if (i < 2)
                        {
                            dr[3 + i] = dateRange[i];
                        }
                        else if (i == 2)
                        {
                            dr[3 + i] = " ... ...";
                        }
                        else
                        {
                            dr[3 + i] = dateRange[2];
                        }
                    }
                    dtPreView.Rows.Add(dr);
                    for (int i = 0, count = selectedInd.Length; i < count; i++)
                    {
                        for (int j = 0, count1 = selectedCode.Length; j < count1; j++)
                        {
                            string[] item = selectedCode[j].Split(',');

                            dr = dtPreView.NewRow();
                            for (int k = 0; k < 3; k++)
                            {
                                if (k == 0)
                                {
                                    dr[k] = selectedInd[i];
                                }
                                else
                                {
                                    dr[k] = item[k - 1];
                                }
                            }
                            dtPreView.Rows.Add(dr);
                        }
                    }
                }
            }
            // Column widths are fixed at 70, and the bound table is padded with blank rows up to
            // 15 so the preview area looks filled. Seven rows in the row layout get eight blank
            // ones, and five rows in the column layout get ten.
            gv_PreView.DataSource = dtPreView;
            for (int i = 0, count = gv_PreView.Columns.Count; i < count; i++)
            {
                gv_PreView.Columns[i].Width = 70;
            }
            for (int i = 0, count = 15 - gv_PreView.Rows.Count; i < count; i++)
            {
                DataRow dr = dtPreView.NewRow();
                dtPreView.Rows.Add(dr);
            }
        }
        /// <summary>
        /// Fills the caller's array with new unnamed columns, so the caller's array is changed as
        /// well as the table returned. DataTable gives unnamed columns default names, which the
        /// preview hides anyway.
        /// </summary>
        private DataTable CreateDataTableByColumns(DataColumn[] columns)
        {
            DataTable dataTable = new DataTable();
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i] = new DataColumn();
                dataTable.Columns.Add(columns[i]);
            }
            return dataTable;
        }

        /// <summary>
        /// Preview date labels only. Ascending order gives begin, begin plus one day, end;
        /// descending gives end, begin plus one day, begin. The real days come from the query
        /// result.
        /// </summary>
        private string[] GetSelectedDateRange()
        {
            string[] result = new string[3];
            DateTime beginDate = control_DateRange1.BeginDate;
            DateTime endDate = control_DateRange1.EndDate;
            if (rbtn_Fmat_timeAsc.Checked)
            {
                result[0] = FormatDateTime(beginDate);
                result[1] = FormatDateTime(beginDate.AddDays(1));
                result[2] = FormatDateTime(endDate);
            }
            else
            {
                result[0] = FormatDateTime(endDate);
                result[1] = FormatDateTime(beginDate.AddDays(1));
                result[2] = FormatDateTime(beginDate);
            }
            return result;
        }
        /// <summary>
        /// Parses a date string into an integer such as 20240105 taken from its yyyyMMdd form.
        /// Unparseable text leaves DateTime.MinValue, so the result is 10101.
        /// </summary>
        private int FormatDate(string dtime)
        {
            DateTime time = DateTime.MinValue;
            DateTime.TryParse(dtime, out time);
            return int.Parse(time.ToString("yyyyMMdd"));
        }

        /// <summary>
        /// The single formatter for day strings, used for preview labels, dicResult keys and output
        /// headers, so keys and headers always share one format. Both formats are zero-padded and
        /// year first, so sorting the strings sorts the days.
        /// </summary>
        private string FormatDateTime(DateTime dtime)
        {
            if (rbtn_Fmat_yyyy_MM_dd.Checked)
            {
                return dtime.ToString("yyyy-MM-dd");
            }
            return dtime.ToString("yyyyMMdd");
        }

        /// <summary>
        /// 返回选择指标列表（特定证券类型）
        /// </summary>
        /// <returns></returns>
        private GalraNix.EMDictionary<string, List<QuoteInd>> GetSelectedInd()
        {
            // For each chosen security, maps its type to em_SecuType and collects, in indSelected
            // order, the catalogue entries of that type's section whose Id was chosen. Result keys
            // are the enum names. A type with no section in dicInd yields an empty list.
            GalraNix.EMDictionary<string, List<QuoteInd>> result = new GalraNix.EMDictionary<string, List<QuoteInd>>(5);
            DataTable dtBK = importBK.CurrentSectorView.ToTable();
            if (dtBK.Rows.Count == 0)
            {
                // No securities means no output at all, so this stops the caller outright.
                throw new Exception("未发现选择的证券");
            }
            for (int i = 0; i < dtBK.Rows.Count; i++)
            {
                DataRow dr = dtBK.Rows[i];
                // GetSecuTypeByCode returns null for a code not in the type file, and
                // GetSecuTypeEnum turns that into General.
                em_SecuType secuType = GetSecuTypeEnum(GetSecuTypeByCode(int.Parse(dr[3].ToString())));
                List<QuoteInd> indList = new List<QuoteInd>();
                List<QuoteInd> tmpList = new List<QuoteInd>();
                for (int j = 0; j < indSelected.Count; j++)
                {
                    if (dicInd.TryGetValue(secuType.ToString(), out indList))
                    {
                        foreach (var item in indList)
                        {
                            if (item.Id == indSelected[j].Id)
                            {
                                tmpList.Add(item);
                                break;
                            }
                        }
                    }
                }
                result.Add_Custom(secuType.ToString(), tmpList, true);
            }
            return result;
        }

        /// <summary>
        /// Maps the four type-file keys to enum members. Any other key, including null, falls
        /// through to General.
        /// </summary>
        private em_SecuType GetSecuTypeEnum(string secuType)
        {
            switch (secuType)
            {
                case "沪深股票":
                    return em_SecuType.Stock;
                case "基金":
                    return em_SecuType.Fund;
                case "债券":
                    return em_SecuType.Band;
                case "指数":
                    return em_SecuType.Index;
            }
            return em_SecuType.General;
        }
        /// <summary>
        /// Turns the first min(count, selected) indicators into indicator codes through the cache,
        /// using the daily FuncName. A lookup that returns null leaves that array slot null. With
        /// count 2 and five indicators chosen, two codes are returned.
        /// </summary>
        private string[] GetSelectedIndCode(List<QuoteInd> indSelected, int count)
        {
            if (indSelected.Count == 0)
            {
                throw new Exception("未发现选择的指标");
            }
            int c = indSelected.Count > count ? count : indSelected.Count;
            string[] result = new string[c];
            for (int i = 0; i < c; i++)
            {
                IndicatorFunc indesrc =
                    CacheManager.Instance.GetIndicatorIDByFunc(indSelected[i].FuncName);
                if (indesrc != null)
                {
                    result[i] = indesrc.FuncIndicatorCode;
                }
            }
            return result;
        }
        /// <summary>
        /// Chinese names of the first min(count, selected) indicators. With one indicator chosen
        /// and count 2, the array has length 1.
        /// </summary>
        private string[] GetSelectedInd(List<QuoteInd> indSelected, int count)
        {
            if (indSelected.Count == 0)
            {
                throw new Exception("未发现选择的指标");
            }
            int c = indSelected.Count > count ? count : indSelected.Count;
            string[] result = new string[c];
            for (int i = 0; i < c; i++)
            {
                result[i] = string.Format("{0}", indSelected[i].ChiName);
            }
            return result;
        }
        /// <summary>
        /// Builds "code,name,Type" strings from the picker's own view; the dataTable parameter is
        /// not read. Later code splits them on ',' and reads parts 0 to 2.
        /// </summary>
        private string[] GetSelectedCode(DataTable dataTable, int count)
        {
            DataTable dtBK = importBK.CurrentSectorView.ToTable();
            if (dtBK.Rows.Count == 0)
            {
                throw new Exception("未发现选择的证券");
            }
            int c = dtBK.Rows.Count > count ? count : dtBK.Rows.Count;
            string[] result = new string[c];
            for (int i = 0; i < c; i++)
            {
                DataRow dr = dtBK.Rows[i];
                result[i] = string.Format("{0},{1},{2}", dr[0], dr[1], GetSecuTypeEnum(GetSecuTypeByCode(int.Parse(dr[3].ToString()))).ToString());
            }
            return result;
        }
        /// <summary>
        /// The form is hidden rather than closed so its controls remain readable by the worker.
        /// ShowDialog blocks the UI thread until the progress dialog closes, and the form is then
        /// closed.
        /// </summary>
        private void btnFin_Click(object sender, EventArgs e)
        {
            CurrentSheetChecked = rbtn_CurrentSheet.Checked;
            ExcelAddress = txtSheetAddress.Text;
            this.Visible = false;
            ThreadDialogWithProcess win;

            // The out argument is assigned before QueueUserWorkItem runs, so win already refers to
            // the dialog the worker will drive when ShowDialog is called.
            System.Threading.ThreadPool.QueueUserWorkItem(QueryHistoryQuote, InstaceThreadInfoClass(out win));
            win.ShowDialog();
            Close();
        }

        /// <summary>
        /// Runs on a pool thread. Its four StepTo stages match the count of 4 given in
        /// InitializeThreadForm. Every failure ends in the outer catch, and the finally always
        /// calls End on the dialog.
        /// </summary>
        private void QueryHistoryQuote(object parms)
        {
            ThreadDialogWithProcess winThreadDialog =
                InitializeThreadForm(parms);
            try
            {
                winThreadDialog.SetDisplayText("正在初始化……");
                winThreadDialog.StepTo(1);
                string strTradingSecuType;
                // Type key, then "code|name", then a list of "indicatorCode|chiName" in
                // indSelected order. This drives the security-grouped layouts.
                GalraNix.EMDictionary<string, Dictionary<string, List<string>>> dicSecuType =
                    new GalraNix.EMDictionary<string, Dictionary<string, List<string>>>(5);
                // "indicatorCode|chiName", then a list of "code|name". This drives the
                // indicator-grouped layouts.
                GalraNix.EMDictionary<string, List<string>> dicInd =
                    new GalraNix.EMDictionary<string, List<string>>(indSelected.Count);
                // The returned map is not kept here; GetSecuTypeByCode and GetDataSet each read
                // the file again.
                LoadSecuTypesAll(SecuTypeFilePath);
                DataTable dtBK = importBK.CurrentSectorView.ToTable();
                foreach (DataRow dr in dtBK.Rows)
                {
                    strTradingSecuType = GetSecuTypeByCode(int.Parse(dr[3].ToString()));

                    Dictionary<string, List<string>> dicCode = null;
                    if (!dicSecuType.TryGetValue(strTradingSecuType, out dicCode))
                    {
                        dicCode = new Dictionary<string, List<string>>(10);
                    }

                    List<string> indList = null;
                    string code = string.Format("{0}|{1}", dr[0].ToString(), dr[1].ToString());
                    if (!dicCode.TryGetValue(code, out indList))
                    {
                        indList = new List<string>(10);
                    }

                    // Each chosen indicator is resolved to the period-specific function in the
                    // security's own type section. Indicators absent from that section are
                    // skipped, and a repeat of the same code and name is dropped. UseRange is not
                    // checked in this pass.
                    foreach (QuoteInd ind in indSelected)
                    {
                        IndicatorFunc tmpInd = GetTargetInd(strTradingSecuType, ind);
                        if (tmpInd != null)
                        {
                            var rstr = string.Format("{0}|{1}", tmpInd.FuncIndicatorCode, tmpInd.FuncChiName);
                            if (!indList.Contains(rstr))
                            {
                                indList.Add(rstr);
                            }
                        }
                    }
                    // Stored back because a newly created list or dictionary is not yet in its
                    // parent.
                    dicCode[code] = indList;
                    dicSecuType[strTradingSecuType] = dicCode;
                }

                // Second pass, indicator first. The key is created for every resolvable pair, but
                // a security joins the list only when UseRange matches, so an indicator can end up
                // with an empty security list.
                foreach (var ind in indSelected)
                {
                    var usageRange = ind.UseRange;
                    foreach (DataRow dr in dtBK.Rows)
                    {
                        var strCode = string.Format("{0}|{1}", dr[0].ToString(), dr[1].ToString());
                        strTradingSecuType = GetSecuTypeByCode(int.Parse(dr[3].ToString()));
                        var indtmp = GetTargetInd(strTradingSecuType, ind);
                        if (indtmp != null)
                        {
                            List<string> lstInd = null;
                            string indkey = string.Format("{0}|{1}", indtmp.FuncIndicatorCode, indtmp.FuncChiName);
                            if (!dicInd.TryGetValue(indkey, out lstInd))
                            {
                                lstInd = new List<string>();
                            }
                            if ((usageRange == "General" || GetSecuTypeCodeEn(strTradingSecuType) == usageRange))//不吻合此类型适用指标，则此证券无此类型指标
                            {
                                if (!lstInd.Contains(strCode))
                                {
                                    lstInd.Add(strCode);//特定证券类型，指标
                                }
                            }
                            dicInd[indkey] = lstInd;
                        }
                    }
                }
                winThreadDialog.SetDisplayText("正在查询数据……");
                winThreadDialog.StepTo(2);
                // Sends the query texts and returns one table per indicator code.
                DataSet dsSource = GetDataSet();
                winThreadDialog.SetDisplayText("正在生成格式……");
                winThreadDialog.StepTo(3);

                Dictionary<string, string> dicResult = new Dictionary<string, string>();
                List<string> dayList = new List<string>();
                // dicResult keys are "indicator code|formatted day|security code". dayList
                // receives the days of every returned table, each day once.
                CreateDicResult(dsSource, dicResult, dayList);

                // String sort is chronological because FormatDateTime is zero-padded and year
                // first. Reverse then gives newest first for the descending option.
                dayList.Sort();
                if (rbtn_Fmat_timeDesc.Checked)
                {
                    dayList.Reverse();
                }
                var resultDs = AppendDataSet(dicSecuType, dicInd, dayList, dicResult);
                ///导出核心内容
                object[,] resultArray = calcuation.ConvertDataTableToArray(resultDs);
                // An array with no rows raises an error that the outer catch turns into the
                // failure message.
                if (resultArray.GetLength(0) == 0)
                {
                    throw new Exception("未获取到有效数据");
                }
                winThreadDialog.SetDisplayText("正在填充……");
                winThreadDialog.StepTo(4);
                Range rng = null;
                // The current sheet uses the typed address when it resolves, otherwise the active
                // cell; the new-sheet option writes from A1 of a freshly created worksheet.
                if (CurrentSheetChecked)
                {
                    if (!string.IsNullOrEmpty(ExcelAddress))
                    {
                        rng = ExcelHelper.GetRangeFromAddress(new List<string>() { ExcelAddress });
                    }
                    if (rng == null)
                    {
                        rng = ExcelHelper.CreateActivateSingleCell();
                    }
                }
                else
                {
                    Worksheet worksheet =
                        ExcelHelper.CreateNewWorkSheet("历史行情");
                    rng = worksheet.get_Range("A1", Missing.Value);
                }
                // Kept as the top-left cell for the merge passes, which step it along while rng is
                // widened.
                var startRng = rng;
                // Extends the range from the start cell to rows-1 cells down and columns-1 cells
                // right, so a 10 by 5 array fills exactly 10 rows and 5 columns.
                rng = rng.Application.get_Range(rng, ExcelHelper.NextCell(ExcelHelper.NextCell(rng, Direct.Down, resultArray.GetLength(0) - 1), Direct.Right, resultArray.GetLength(1) - 1));
                ExcelStockHelper.FormatRange(rng, false, false, ExcelStockHelper.DataType.None);
                ExcelHelper.FillRange(rng, resultArray);


                // Zero-based offsets of the start cell. Table indexes are added to them to get
                // sheet addresses; a start at C5 gives 4 and 2.
                var tmpRow = rng.Row - 1;
                var tmpClm = rng.Column - 1;
                List<int> rowIndexList = new List<int>();
                List<int> clmIndexList = new List<int>();

                // Only one list is filled: columns in the row layout, rows in the column layout.
                CheckChangeIndex(resultDs, rowIndexList, clmIndexList);
                if (rowIndexList.Count > 0)
                {
                    for (int i = 0; i < rowIndexList.Count; i++)
                    {
                        // Marks a whole data row. The sheet row is rowIndex+1+tmpRow, so table row
                        // 3 with a sheet start at row 1 lands on sheet row 4, and the columns run
                        // from column 4+tmpClm to past the last table column.
                        var tmpStrBegin = string.Format("{0}{1}", calcuation.GetColumnName(4 + tmpClm), rowIndexList[i] + 1 + tmpRow);
                        var tmpStrEnd = string.Format("{0}{1}", calcuation.GetColumnName(resultDs.Columns.Count + 1 + 4 + tmpClm), rowIndexList[i] + 1 + tmpRow);

                        Range tmpRng = ExcelGlobal.CurrentWorksheet.get_Range(tmpStrBegin, tmpStrEnd);
                        ExcelStockHelper.FormatConditionCellStyleRedAndBlue(tmpRng);
                    }
                }
                if (clmIndexList.Count > 0)
                {
                    for (int i = 0; i < clmIndexList.Count; i++)
                    {
                        // Marks one column from the first data row to the last. A start at row 1
                        // with three header rows and ten days spans sheet rows 4 to 13, matching
                        // table rows 3 to 12.
                        var tmpClmName = calcuation.GetColumnName(clmIndexList[i] + tmpClm + 1);
                        var tmpStrBegin = string.Format("{0}{1}", tmpClmName, resultDs.Rows.Count + tmpRow);
                        var tmpStrEnd = string.Format("{0}{1}", tmpClmName, 4 + tmpRow);

                        Range tmpRng = ExcelGlobal.CurrentWorksheet.get_Range(tmpStrEnd, tmpStrBegin);
                        ExcelStockHelper.FormatConditionCellStyleRedAndBlue(tmpRng);
                    }
                }

                // Excel warns before merging cells that hold values. Alerts are turned off for the
                // merge passes and restored in the finally, whether the merge succeeds or not.
                bool tmpDisplayAlert = ExcelGlobal.Application.DisplayAlerts;
                try
                {
                    // Row layout: merges runs of equal neighbours across each of the three header
                    // rows. Here rows holds the array's column count.
                    if (rbtn_Fmat_row.Checked)
                    {
                        var rows = resultArray.GetLength(1);
                        ExcelGlobal.Application.DisplayAlerts = false;
                        List<KeyValuePair<int, int>> stepList = new List<KeyValuePair<int, int>>();
                        for (int i = 0; i <= 2; i++)
                        {
                            for (int j = 0; j < rows; j++)
                            {
                                int k = 0;

                                for (int m = j + 1; m < rows; m++)
                                {
                                    // Two cells count as equal when both are null or their strings
                                    // match ordinally, so runs of empty cells merge too.
                                    if ((resultArray[i, j] != null || resultArray[i, m] != null)
                                        && (resultArray[i, j] == null || resultArray[i, m] == null || !string.Equals(resultArray[i, j].ToString(), resultArray[i, m].ToString(), StringComparison.Ordinal)))
                                    {
                                        break;
                                    }
                                    k++;
                                }
                                // k counts equal cells after j. For header values A, A, A, B, k is
                                // 2 at j=0, three cells merge and j jumps to 2, so the loop
                                // resumes at column 3.
                                if (k >= 1)
                                {
                                    stepList.Add(new KeyValuePair<int, int>(j, k + 1));
                                    Range mergRng = startRng.get_Offset(0, j);

                                    mergRng = mergRng.get_Resize(1, k + 1);
                                    mergRng.Merge(Missing.Value);
                                    mergRng.HorizontalAlignment = XlVAlign.xlVAlignCenter;
                                    j = j + k;
                                }
                            }
                            // Moves the anchor one row down for the next header row.
                            startRng = ExcelHelper.NextCell(startRng, Direct.Down, 1);
                        }
                    }
                    else
                    {
                        // Column layout: the same merge logic, run down each of the first three
                        // columns.
                        var rows = resultArray.GetLength(0);
                        ExcelGlobal.Application.DisplayAlerts = false;
                        List<KeyValuePair<int, int>> stepList = new List<KeyValuePair<int, int>>();
                        for (int i = 0; i <= 2; i++)
                        {
                            for (int j = 0; j < rows; j++)
                            {
                                int k = 0;

                                for (int m = j + 1; m < rows; m++)
                                {
                                    if ((resultArray[j, i] != null || resultArray[m, i] != null)
                                        && (resultArray[j, i] == null || resultArray[m, i] == null || !string.Equals(resultArray[j, i].ToString(), resultArray[m, i].ToString(), StringComparison.Ordinal)))
                                    {
                                        break;
                                    }
                                    k++;
                                }
                                if (k >= 1)
                                {
                                    stepList.Add(new KeyValuePair<int, int>(j, k + 1));
                                    Range mergRng = startRng.get_Offset(j, 0);

                                    mergRng = mergRng.get_Resize(k + 1, 1);
                                    mergRng.Merge(Missing.Value);
                                    mergRng.HorizontalAlignment = XlVAlign.xlVAlignCenter;
                                    j = j + k;
                                }
                            }
                            // Moves the anchor one column right for the next header column.
                            startRng = ExcelHelper.NextCell(startRng, Direct.Right, 1);
                        }
                    }
                }
                catch (IndexOutOfRangeException ioexp)
                {
                    // Merge failures are only logged; the data already written stays on the sheet.
                    LogHelper.Error(ioexp);
                }
                catch (COMException comexp)
                {
                    LogHelper.Error(comexp);
                }
                catch (Exception exp)
                {
                    LogHelper.Error(exp);
                }
                finally
                {
                    ExcelGlobal.Application.DisplayAlerts = tmpDisplayAlert;
                }

                // Range.Range is relative to rng's top-left cell, so with 10 rows "A12" is eleven
                // rows below the start, leaving one blank row above the footer.
                int afterWidth = resultArray.GetLength(0) + 2;
                Range footRng =
                    rng.get_Range("A" + afterWidth, "A" + afterWidth);
                ExcelHelper.SetRangeFoot(footRng);
            }
            catch (Exception exp)
            {
                // The message box is raised from the pool thread, and the finally still ends the
                // progress dialog.
                LogHelper.Error(exp);
                MessageBox.Show("查询失败");
            }
            finally
            {
                if (winThreadDialog != null)
                {
                    winThreadDialog.End();
                }
            }
        }

        /// <summary>
        /// Returns the range's local A1 address without dollar signs.
        /// </summary>
        public string RangeAddress(Range rng)
        {
            return rng.get_AddressLocal(false, false, XlReferenceStyle.xlA1, Missing.Value, Missing.Value);
        }

        /// <summary>
        /// Finds where cells contain "涨跌" so those rows or columns get the red and blue conditional
        /// style. The row layout scans the three header rows; setting i to 2 ends the scan after
        /// the first header row with a match, after all of its columns are checked. The column
        /// layout scans the first three cells of every row, and setting j to 2 stops after the
        /// first match in a row.
        /// </summary>
        private void CheckChangeIndex(DataTable resultTable, List<int> rowList, List<int> colList)
        {
            int rowCount = resultTable.Rows.Count;
            int columnCount = resultTable.Columns.Count;
            if (rbtn_Fmat_row.Checked)
            {
                for (int i = 0; i < 3; i++)
                {
                    DataRow tmpRow = resultTable.Rows[i];
                    for (int j = 0; j < columnCount; j++)
                    {
                        if (!colList.Contains(j) && tmpRow[j].ToString().Contains("涨跌"))
                        {
                            colList.Add(j);
                            i = 2;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < rowCount; i++)
                {
                    DataRow tmpRow = resultTable.Rows[i];

                    for (int j = 0; j < 3; j++)
                    {
                        if (!rowList.Contains(i) && tmpRow[j].ToString().Contains("涨跌"))
                        {
                            rowList.Add(i);
                            j = 2;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// parms must be the ThreadInfoClass built by InstaceThreadInfoClass. The range 0 to 4
        /// matches the StepTo calls 1 to 4 in the worker.
        /// </summary>
        private static ThreadDialogWithProcess InitializeThreadForm(
            object parms)
        {
            ThreadInfoClass ptrch = parms as ThreadInfoClass;
            ThreadDialogWithProcess monitor =
                (ThreadDialogWithProcess)ptrch.ShowForm;

            int Count = 4;
            monitor.SetupThread(0, Count);
            return monitor;
        }

        /// <summary>
        /// The dialog is created on the calling UI thread, the same thread that shows it modally.
        /// </summary>
        private static ThreadInfoClass InstaceThreadInfoClass(out ThreadDialogWithProcess threadDialogWithProcess)
        {
            threadDialogWithProcess = new ThreadDialogWithProcess();
            threadDialogWithProcess.Text = "正在生成历史行情……";
            return new ThreadInfoClass()
            {
                ShowForm = threadDialogWithProcess
                                            ,
                Params = "123"
            };
        }


        /// <summary>
        /// Tables are named by indicator code and their rows hold the security code, the date and
        /// the value in columns 0 to 2. A table "X" with row (C, day, 1.5) gives key "X|day|C" and
        /// value "1.5". When a key repeats, the first value is kept.
        /// </summary>
        private void CreateDicResult(DataSet dsSource, Dictionary<string, string> dicResult, List<string> dayList)
        {
            var str = string.Empty;
            string tmpstr;
            int i = 0;
            foreach (DataTable dt in dsSource.Tables)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    tmpstr = FormatDateTime(DateTime.Parse(dr[1].ToString()));
                    // Every table adds its days, each day once.
                    if (!dayList.Contains(tmpstr))
                    {
                        dayList.Add(tmpstr);
                    }
                    str = string.Format("{0}|{1}|{2}", dt.TableName, tmpstr, dr[0]);
                    // tmpstr is reused as the out slot; the day string was already used to build
                    // the key.
                    if (!dicResult.TryGetValue(str, out tmpstr))
                    {
                        dicResult.Add(str, dr[2].ToString());
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Distinct values of column 0, sorted as strings.
        /// </summary>
        private List<string> CreateTradeDay(DataTable dataTable)
        {
            List<string> lstDay = new List<string>(100);
            foreach (DataRow dr in dataTable.Rows)
            {
                if (!lstDay.Contains(dr[0].ToString()))
                {
                    lstDay.Add(dr[0].ToString());
                }
            }
            lstDay.Sort();
            return lstDay;
        }
        #endregion

        /// <summary>
        /// 取出所有指标数据
        /// </summary>
        /// <returns></returns>
        private DataSet GetDataSet()
        {
            // Builds one request text per type-file key: a header line with $-quote or $-fun, the
            // names and the security codes, then one $TableName line per indicator. GetRequest
            // groups the column-0 codes by type key.
            Dictionary<string, List<string>> dicCode = GetRequest(LoadSecuTypesAll(SecuTypeFilePath), importBK.CurrentSectorView.ToTable());
            Dictionary<string, string> dicRequest = new Dictionary<string, string>(dicCode.Keys.Count);
            foreach (string key in dicCode.Keys)
            {


                StringBuilder sbSelect = new StringBuilder();
                List<QuoteInd> tmpInds = new List<QuoteInd>(20);
                // tmpInds is filled in step with the returned codes, so index i names the same
                // indicator in both lists.
                List<string> tmpIndList = GetIndicatorBySecuType(key, tmpInds);
                for (int i = 0, count = tmpIndList.Count; i < count; i++)
                {
                    // Indicators with Id up to 120 on types other than "债券" and "指数" get a quote
                    // line with a date range and an AdjustFlag from GetFQ.
                    if (tmpInds[i].Id <= 120 && key != "债券" && key != "指数")
                    {
                        // The header goes in only once, before the first line added for this type.
                        if (sbSelect.Length == 0)
                        {
                            sbSelect.Append(
                            string.Format("$-quote{0}$name={1}{0}$secucode={2}{0}", Environment.NewLine,
                             AppendListToString(tmpIndList), AppendListToString(dicCode[key])));
                        }
                        sbSelect.Append(
                             string.Format(@"$TableName={1},TradeDate={2}~{3},AdjustFlag={4}{0}", Environment.NewLine, tmpIndList[i], control_DateRange1.BeginDate.ToString("yyyy-MM-dd"), control_DateRange1.EndDate.ToString("yyyy-MM-dd"), GetFQ()));
                    }
                    // Ids 211 to 215 get a date-range line without AdjustFlag, on any type.
                    if (tmpInds[i].Id >= 211 && tmpInds[i].Id <= 215)
                    {
                        if (sbSelect.Length == 0)
                        {
                            sbSelect.Append(
                                string.Format("$-quote{0}$name={1}{0}$secucode={2}{0}", Environment.NewLine,
                                 AppendListToString(tmpIndList), AppendListToString(dicCode[key])));
                        }
                        sbSelect.Append(
                             string.Format(@"$TableName={1},TradeDate={2}~{3}{0}", Environment.NewLine, tmpIndList[i], control_DateRange1.BeginDate.ToString("yyyy-MM-dd"), control_DateRange1.EndDate.ToString("yyyy-MM-dd")));
                    }
                    // Bond types use the $-fun header. Ids below 9 also pass GetDateStep as type,
                    // and every bond line passes GetBandPriceType as ComputingCycle.
                    if (key == "债券")
                    {
                        if (sbSelect.Length == 0)
                        {
                            sbSelect.Append(
                           string.Format("$-fun{0}$name={1}{0}$secucode={2}{0}", Environment.NewLine,
                            AppendListToString(tmpIndList), AppendListToString(dicCode[key])));
                        }
                        if (tmpInds[i].Id < 9)
                        {
                            sbSelect.Append(
                             string.Format(@"$TableName={1},StartDate={2},EndDate={3},ComputingCycle={4},type={5}{0}", Environment.NewLine, tmpIndList[i], control_DateRange1.BeginDate.ToString("yyyy-MM-dd"), control_DateRange1.EndDate.ToString("yyyy-MM-dd"), GetBandPriceType(), GetDateStep()));
                        }
                        else
                        {
                            sbSelect.Append(
                             string.Format(@"$TableName={1},StartDate={2},EndDate={3},ComputingCycle={4}{0}", Environment.NewLine, tmpIndList[i], control_DateRange1.BeginDate.ToString("yyyy-MM-dd"), control_DateRange1.EndDate.ToString("yyyy-MM-dd"), GetBandPriceType()));
                        }
                    }
                    // Index types get a plain date-range line for every indicator. An indicator
                    // matching none of these branches adds no line, and a type with no lines sends
                    // an empty text.
                    if (key == "指数")
                    {
                        if (sbSelect.Length == 0)
                        {
                            sbSelect.Append(
                           string.Format("$-quote{0}$name={1}{0}$secucode={2}{0}", Environment.NewLine,
                            AppendListToString(tmpIndList), AppendListToString(dicCode[key])));
                        }
                        sbSelect.Append(
                            string.Format(@"$TableName={1},TradeDate={2}~{3}{0}", Environment.NewLine, tmpIndList[i], control_DateRange1.BeginDate.ToString("yyyy-MM-dd"), control_DateRange1.EndDate.ToString("yyyy-MM-dd")));
                    }
                }
                // Dates in the request always use yyyy-MM-dd, whatever output format is chosen.
                dicRequest.Add(key, sbSelect.ToString());
            }

            DataSet dsSource = new DataSet();
            foreach (var key in dicRequest.Keys)
            {
                var tmpDs = AppGlobal.App.DataQuery.QueryIndicate(dicRequest[key]) as DataSet;//获取dataTable 串联不合并
                AppendDataSet(tmpDs, dsSource);
            }
            return dsSource;
        }

        /// <summary>
        /// Maps the period radio buttons to 1 to 4 in the order day, week, month, then the year
        /// button as the remaining case. The value is boxed because it only goes into
        /// string.Format.
        /// </summary>
        private object GetDateStep()
        {
            if (rbtn_day.Checked)
            {
                return 1;
            }
            if (rbtn_week.Checked)
            {
                return 2;
            }
            if (rbtn_Month.Checked)
            {
                return 3;
            }
            else
            {
                return 4;
            }
        }

        /// <summary>
        /// rbtn_JJ selected gives 1, otherwise 2.
        /// </summary>
        private object GetBandPriceType()
        {
            if (rbtn_JJ.Checked)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }

        /// <summary>
        /// Only three keys have English codes, so filters comparing UseRange against this treat
        /// index and any other type as General and accept only General indicators for them.
        /// </summary>
        private string GetSecuTypeCodeEn(string key)
        {
            switch (key)
            {
                case "沪深股票":
                    return "Stock";
                case "基金":
                    return "Fund";
                case "债券":
                    return "Band";
            }
            return "General";
        }

        /// <summary>
        /// rbtn_BFQ gives 1, rbtn_QFQ gives 3 and the remaining rbtn_HFQ gives 2.
        /// </summary>
        private object GetFQ()
        {
            if (rbtn_BFQ.Checked)
            {
                return 1;
            }
            if (rbtn_QFQ.Checked)
            {
                return 3;
            }
            else
            {
                return 2;
            }
        }

        private void AppendDataSet(DataSet tmpSource, DataSet resultSource)
        {
            // A DataTable belongs to one DataSet, so each table is copied before it can join
            // resultSource. The copy keeps its TableName, the indicator code that CreateDicResult
            // reads.
            DataTable[] tables = new DataTable[tmpSource.Tables.Count];
            for (int i = 0, count = tables.Length; i < count; i++)
            {
                tables[i] = tmpSource.Tables[i].Copy();
                if (resultSource.Tables.Contains(tables[i].TableName))
                {
                    // A clash is merged into the table already held, and AddRange skips the null
                    // entry, so its rows stay reachable by indicator code.
                    resultSource.Tables[tables[i].TableName].Merge(tables[i]);
                    tables[i] = null;
                }
            }
            resultSource.Tables.AddRange(tables);
        }
        /// <summary>
        /// Snapshot of the keys in enumeration order. The header loops and the value loops both
        /// call it on the same dictionary, so their columns line up.
        /// </summary>
        private string[] GetKeyArray(Dictionary<string, List<string>> dic)
        {
            string[] selectedInd = new string[dic.Keys.Count];
            int count = 0;
            foreach (string ind in dic.Keys)
            {
                selectedInd[count] = ind;
                count++;
            }
            return selectedInd;
        }

        /// <summary>
        /// 按所选格式生成输出表格，字典中的键值以“|”分隔
        /// </summary>
        /// <param name="dicRequest"></param>
        /// <param name="dicInd"></param>
        /// <param name="dayList"></param>
        /// <param name="dicSource"></param>
        private DataTable AppendDataSet(
            GalraNix.EMDictionary<string, Dictionary<string, List<string>>> dicRequest,
            Dictionary<string, List<string>> dicInd,
            List<string> dayList,
            Dictionary<string, string> dicSource)
        {
            // Lays out the final table from the two grouping maps and the flat values. Every key
            // and list entry is a '|' pair split back into code and name. Row layouts have three
            // header rows and then one row per day; column layouts have one day header row and
            // then one row per security-indicator pair.
            DataColumn[] preViewColumn;
            DataTable dtPreView;
            // Running output column. It starts at 1 because column 0 holds the day, and it is
            // reset to 1 after each row.
            var cl = 1;

            if (rbtn_Fmat_row.Checked)
            {
                // GetColumnsCount sums securities times indicators per type, plus one for the day
                // column.
                preViewColumn = new DataColumn[GetColumnsCount(dicRequest)];
                dtPreView = CreateDataTableByColumns(preViewColumn);
                if (rbtn_Fmat_CodeGroup.Checked)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        DataRow dr = dtPreView.NewRow();
                        foreach (var key in dicRequest.Keys)
                        {
                            var tmpDic = dicRequest[key];
                            var selectedCode = GetKeyArray(tmpDic);
                            List<string> tmpList = null;
                            for (int j = 0, count = selectedCode.Length; j < count; j++)
                            {
                                var drstr = selectedCode[j].Split('|');
                                tmpList = tmpDic[selectedCode[j]];
                                for (int k = 0, countk = tmpList.Count; k < countk; k++)
                                {

                                    if (i < 2)
                                    {
                                        // Header row 0 gets the code and row 1 the name, both
                                        // repeated once per indicator of that security.
                                        dr[cl] = drstr[i];
                                    }
                                    else
                                    {
                                        var strkey = tmpList[k].Split('|');
                                        dr[cl] = strkey[1];
                                    }
                                    cl++;
                                }
                            }
                        }
                        cl = 1;
                        dtPreView.Rows.Add(dr);
                    }
                    foreach (var strDay in dayList)
                    {
                        var dr = dtPreView.NewRow();
                        dr[0] = strDay;
                        foreach (var key in dicRequest.Keys)
                        {
                            var tmpDic = dicRequest[key];
                            var selectedCode = GetKeyArray(tmpDic);
                            List<string> tmpList = null;
                            for (int j = 0, count = selectedCode.Length; j < count; j++)
                            {
                                var drstr = selectedCode[j].Split('|');
                                tmpList = tmpDic[selectedCode[j]];

                                for (int k = 0, countk = tmpList.Count; k < countk; k++)
                                {
                                    var keystr = tmpList[k].Split('|');
                                    // Looks the value up by day, security code and indicator code;
                                    // a missing combination leaves the cell empty.
                                    dr[cl] = GetValueFromDic(strDay, drstr[0], keystr[0], dicSource);
                                    cl++;
                                }
                            }
                        }
                        dtPreView.Rows.Add(dr);
                        cl = 1;
                    }
                }
                else
                {
                    // Indicator grouping: row 0 is the indicator name, and rows 1 and 2 are the
                    // code and name of each security listed under it.
                    for (int i = 0; i < 3; i++)
                    {
                        var dr = dtPreView.NewRow();
                        foreach (var key in dicInd.Keys)
                        {
                            var strValue = dicInd[key];
                            foreach (var item in strValue)
                            {
                                if (i == 0)
                                {
                                    var strDr = key.Split('|');
                                    dr[cl] = strDr[1];
                                }
                                else
                                {
                                    var strDr = item.Split('|');
                                    dr[cl] = strDr[i - 1];
                                }
                                cl++;
                            }
                        }
                        cl = 1;
                        dtPreView.Rows.Add(dr);
                    }
                    foreach (var strDay in dayList)
                    {
                        var dr = dtPreView.NewRow();
                        dr[0] = strDay;
                        foreach (var key in dicInd.Keys)
                        {
                            var strkey = key.Split('|');
                            var strValue = dicInd[key];
                            foreach (var item in strValue)
                            {
                                var strDr = item.Split('|');
                                // strDr[0] is the security code and strkey[0] the indicator code.
                                dr[cl] = GetValueFromDic(strDay, strDr[0], strkey[0], dicSource);
                                cl++;
                            }
                        }
                        cl = 1;
                        dtPreView.Rows.Add(dr);
                    }
                }

            }
            else
            {
                cl = 3;//写入日期的数据时从第3列开始 （第1个表格，为该证券类型的代码、证券名称2列）
                preViewColumn = new DataColumn[dayList.Count + 3];
                dtPreView = CreateDataTableByColumns(preViewColumn);
                // Row 0 carries the days from column 3 onward, after the three label columns.
                var d = CreateFirstRow(dtPreView, dayList);
                dtPreView.Rows.Add(d);
                if (rbtn_Fmat_CodeGroup.Checked)
                {
                    foreach (var keyInd in dicRequest.Keys)
                    {
                        var tmpDic = dicRequest[keyInd];
                        var selectedCode = GetKeyArray(tmpDic);
                        List<string> tmpList = null;
                        for (int j = 0, countj = selectedCode.Length; j < countj; j++)
                        {
                            var drstr = selectedCode[j].Split('|');
                            tmpList = tmpDic[selectedCode[j]];
                            for (int k = 0, countk = tmpList.Count; k < countk; k++)
                            {
                                var datarow = dtPreView.NewRow();
                                // Each row starts with the code, the name and the indicator name,
                                // followed by one value per day.
                                datarow[0] = drstr[0];
                                datarow[1] = drstr[1];
                                var keystr = tmpList[k].Split('|');
                                datarow[2] = keystr[1];
                                foreach (var strDay in dayList)
                                {
                                    datarow[cl] = GetValueFromDic(strDay, drstr[0], keystr[0], dicSource);
                                    cl++;
                                }
                                cl = 3;
                                dtPreView.Rows.Add(datarow);
                            }
                        }
                    }
                }
                else
                {
                    //用一个指标名称对应多个代码
                    foreach (var keyInd in dicInd.Keys)
                    {
                        var strd = keyInd.Split('|');
                        var strValue = dicInd[keyInd];
                        foreach (var item in strValue)
                        {
                            var dr = dtPreView.NewRow();
                            // Row order here is indicator first: the indicator name, then the
                            // security code and name.
                            dr[0] = strd[1];
                            var strKey = item.Split('|');
                            dr[1] = strKey[0];
                            dr[2] = strKey[1];
                            foreach (var strDay in dayList)
                            {
                                dr[cl] = GetValueFromDic(strDay, strKey[0], strd[0], dicSource);
                                cl++;
                            }
                            dtPreView.Rows.Add(dr);
                            cl = 3;
                        }
                    }
                }
            }
            return dtPreView;
        }

        /// <summary>
        /// Fills days from column 3 and leaves columns 0 to 2 empty; the caller adds the row.
        /// </summary>
        private DataRow CreateFirstRow(DataTable dtPreView, List<string> dayList)
        {
            DataRow dr = dtPreView.NewRow();
            for (int i = 0, count = dayList.Count; i < count; i++)
            {
                dr[(i + 3)] = dayList[i];
            }
            return dr;
        }

        /// <summary>
        /// Key order indicator|day|code matches CreateDicResult. A missing key leaves str null
        /// through TryGetValue.
        /// </summary>
        private string GetValueFromDic(string day, string secuCode, string indCode, Dictionary<string, string> dicResult)
        {
            var str = string.Empty;
            var key = string.Format("{0}|{1}|{2}", indCode, day, secuCode);
            dicResult.TryGetValue(key, out str);
            return str;
        }

        /// <summary>
        /// Uses the indicator count of the first security in each type, which is safe because
        /// GetTargetInd depends only on the type and the indicator, so every security of a type
        /// gets the same list. Stock with 3 securities and 2 indicators plus Fund with 1 security
        /// and 4 indicators gives 6+4+1=11.
        /// </summary>
        private int GetColumnsCount(
            GalraNix.EMDictionary<string, Dictionary<string, List<string>>> dicCodeInd)
        {
            int columnCount = 0;
            foreach (var key in dicCodeInd.Keys)
            {
                var childDic = dicCodeInd[key];
                var tmpCount = 0;
                foreach (var childKey in childDic.Keys)
                {
                    
                    var tmpList = childDic[childKey];
                    tmpCount = tmpList.Count;
                    break;
                }
                columnCount += (childDic.Keys.Count*tmpCount);
            }
            return columnCount += 1;
        }
        /// <summary>
        /// 将所有指标的数据数据集合在一起
        /// </summary>
        /// <param name="dsSource"></param>
        /// <returns></returns>
        private DataTable AppendDataSet(DataSet dsSource)
        {
            // Alternative builder working from the raw DataSet: CreateDicByDt gathers each code
            // and day into one scratch row whose columns hold the indicator values, and
            // AppendToDataTable copies them into the output rows.
            GalraNix.EMDictionary<string, List<QuoteInd>> dicSecuType = GetSelectedInd();
            string[] selectedCode = GetSelectedCode(importBK.CurrentSectorView.ToTable(), importBK.CurrentSectorView.Count);
            string[] selectedInd = GetSelectedInd(indSelected, indSelected.Count);
            string[] selectedIndCode = GetSelectedIndCode(indSelected, indSelected.Count);
            DataColumn[] preViewColumn;
            DataTable dtPreView = null;
            GalraNix.EMDictionary<string, DataRow> dicValue = new GalraNix.EMDictionary<string, DataRow>(100);
            List<string> dayList = new List<string>();
            if (rbtn_Fmat_row.Checked)
            {
                // One column per security-indicator pair plus the day column.
                preViewColumn = new DataColumn[selectedCode.Length * selectedInd.Length + 1];
                dtPreView = CreateDataTableByColumns(preViewColumn);
                if (rbtn_Fmat_CodeGroup.Checked)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        DataRow dr = dtPreView.NewRow();
                        if (i == 0)
                        {
                            dr[0] = "代码";
                        }
                        if (i == 2)
                        {
                            dr[0] = "时间";
                        }
                        for (int j = 0, count = selectedCode.Length; j < count; j++)
                        {
                            if (i < 2)
                            {
                                string[] item = selectedCode[j].Split(',');
                                List<QuoteInd> indList = dicSecuType[item[2]];
                                for (int k = 0, count1 = indList.Count; k < count1; k++)
                                {
                                    // Column position for security j, so each security's block is
                                    // as wide as its type's indicator list.
                                    int i1 = j * indList.Count + k + 1;
                                    dr[i1] = item[i];
                                }
                            }
                            else
                            {
                                for (int k = 0, count1 = selectedInd.Length; k < count1; k++)
                                {
                                    dr[j * selectedInd.Length + k + 1] = selectedInd[k];
                                }
                            }

                        }
                        dtPreView.Rows.Add(dr);
                    }
                    for (int i = 0, count = selectedCode.Length; i < count; i++)
                    {
                        var item = selectedCode[i].Split(',');
                        List<QuoteInd> indList = dicSecuType[item[2]];
                        for (int j = 0, count1 = indList.Count; j < count1; j++)
                        {
                            // Looks up the returned table by the daily function's indicator code.
                            var tableDr = dsSource.Tables[GalraNix.Manager.CacheManager.Instance.GetIndicatorIDByFunc(indList[j].FuncName).FuncIndicatorCode];
                            if (tableDr != null)
                            {
                                // Column i*indicators+j+1 inside the scratch row, matching the
                                // header block of security i.
                                CreateDicByDt(dtPreView, tableDr, dicValue, i * selectedInd.Length + j + 1, dayList);
                            }
                        }
                    }
                    return AppendToDataTable(dtPreView, dayList, dicValue);

                }
                else //(指标分组)
                {
                    for (int i = 0; i < 3; i++)//3行表头
                    {
                        DataRow dr = dtPreView.NewRow();
                        if (i == 1)
                        {
                            dr[0] = "代码";
                        }
                        if (i == 2)
                        {
                            dr[0] = "时间";
                        }
                        if (i == 0)
                        {
                            for (int j = 0, count = selectedInd.Length; j < count; j++)
                            {
                                for (int k = 1, count1 = selectedCode.Length; k <= count1; k++)
                                {
                                    dr[j * count1 + k] = selectedInd[j];
                                }
                            }
                        }
                        else
                        {
                            for (int j = 0, count = selectedInd.Length; j < count; j++)
                            {
                                string ind = selectedInd[j];
                                for (int k = 1, count1 = selectedCode.Length; k <= count1; k++)
                                {
                                    string[] item = selectedCode[k - 1].Split(',');
                                    dr[j * count1 + k] = item[i - 1];
                                }
                            }
                        }
                        dtPreView.Rows.Add(dr);
                    }
                    for (int i = 0, count = selectedCode.Length; i < count; i++)//代码
                    {
                        var item = selectedCode[i].Split(',');
                        List<QuoteInd> indList = dicSecuType[item[2]];
                        for (int j = 0, count1 = indList.Count; j < count1; j++)
                        {
                            var tableDr = dsSource.Tables[GalraNix.Manager.CacheManager.Instance.GetIndicatorIDByFunc(indList[j].FuncName).FuncIndicatorCode];
                            if (tableDr != null)
                            {
                                CreateDicByDt(dtPreView, tableDr, dicValue, i * selectedInd.Length + j + 1, dayList);
                            }
                        }
                    }
                    return AppendToDataTable(dtPreView, selectedCode.Length, selectedInd.Length, dayList, dicValue);
                }
            }

            // Column layouts size the output from the first returned table: 3 label columns plus
            // rows per security, so 3 securities with 60 rows give 23 columns.
            if (rbtn_Fmat_CodeGroup.Checked)
            {
                preViewColumn = new DataColumn[selectedCode.Length * selectedIndCode.Length];
                var preViewTable = CreateDataTableByColumns(preViewColumn);
                for (int i = 0, count = selectedCode.Length; i < count; i++)
                {
                    for (int j = 0, count1 = selectedIndCode.Length; j < count1; j++)
                    {
                        var tableDr = dsSource.Tables[selectedIndCode[j]];
                        if (tableDr != null)
                        {
                            if (dtPreView == null)///将第一个指标表填入最后的显示表
                            {
                                // Integer division drops any remainder when securities return
                                // different row counts.
                                preViewColumn = new DataColumn[3 + tableDr.Rows.Count / selectedCode.Length];
                                dtPreView = CreateDataTableByColumns(preViewColumn);
                            }
                            // The scratch rows come from preViewTable, which has one column per
                            // security-indicator pair, so index i*indicators+j fits it.
                            CreateDicByDt(preViewTable, tableDr, dicValue, i * selectedInd.Length + j, dayList);
                        }
                    }
                }
                // Security-first rows.
                return AppendToDataTable(dtPreView, selectedCode, selectedInd, dayList, dicValue);
            }
            else
            {
                preViewColumn = new DataColumn[selectedCode.Length * selectedIndCode.Length];
                var preViewTable = CreateDataTableByColumns(preViewColumn);
                for (int i = 0, count = selectedCode.Length; i < count; i++)
                {
                    for (int j = 0, count1 = selectedIndCode.Length; j < count1; j++)
                    {
                        var tableDr = dsSource.Tables[selectedIndCode[j]];
                        if (tableDr != null)
                        {
                            if (dtPreView == null)///将第一个指标表填入最后的显示表
                            {
                                preViewColumn = new DataColumn[3 + tableDr.Rows.Count / selectedCode.Length];
                                dtPreView = CreateDataTableByColumns(preViewColumn);
                            }
                            CreateDicByDt(preViewTable, tableDr, dicValue, i * selectedIndCode.Length + j, dayList);
                        }
                    }
                }

                // Indicator-first rows.
                return AppendToDataTable1(dtPreView, selectedCode, selectedInd, dayList, dicValue);
            }


        }

        /// <summary>
        /// Writes one row per indicator and security, labelled by indicator name, code and name.
        /// The key code|day is rebuilt from the header cell, and the value is read from scratch
        /// column i*codes+j.
        /// </summary>
        private DataTable AppendToDataTable1(DataTable dtPreView, string[] selectedCode, string[] selectedInd, List<string> dayList, GalraNix.EMDictionary<string, DataRow> dicValue)
        {
            dayList.Sort();
            AddTableTitle(dtPreView, dayList);//增添时间列
            DataRow dr;
            DataRow title = dtPreView.Rows[0];
            DataRow tmpValue;
            for (int i = 0, count = selectedInd.Length; i < count; i++)
            {
                for (int j = 0, count1 = selectedCode.Length; j < count1; j++)
                {
                    string[] item = selectedCode[j].Split(',');
                    int index = i * selectedCode.Length + j;
                    dr = dtPreView.NewRow();
                    dr[0] = selectedInd[i];
                    dr[1] = item[0];
                    dr[2] = item[1];
                    for (int k = 0, count2 = dayList.Count; k < count2; k++)
                    {
                        string key = string.Format("{0}|{1}", item[0], FormatDateTime(DateTime.Parse(title[k + 3].ToString())));
                        if (dicValue.TryGetValue(key, out tmpValue))
                        {
                            dr[k + 3] = tmpValue[index];
                        }
                    }
                    dtPreView.Rows.Add(dr);
                }
            }
            return dtPreView;
        }

        /// <summary>
        /// Writes one row per security and indicator, reading scratch column i*indicators+j. The
        /// day header comes from AddTableTitle.
        /// </summary>
        private DataTable AppendToDataTable(DataTable dtPreView, string[] selectedCode, string[] selectedInd, List<string> dayList, GalraNix.EMDictionary<string, DataRow> dicValue)
        {
            dayList.Sort();
            AddTableTitle(dtPreView, dayList);//增添时间列
            DataRow dr;
            DataRow title = dtPreView.Rows[0];
            DataRow tmpValue;
            for (int i = 0, count = selectedCode.Length; i < count; i++)
            {
                string[] item = selectedCode[i].Split(',');
                for (int j = 0, count1 = selectedInd.Length; j < count1; j++)
                {
                    dr = dtPreView.NewRow();
                    int index = i * selectedInd.Length + j;
                    dr[0] = item[0];
                    dr[1] = item[1];
                    dr[2] = selectedInd[j];
                    for (int k = 0, count2 = dayList.Count; k < count2; k++)
                    {
                        string key = string.Format("{0}|{1}", item[0], FormatDateTime(DateTime.Parse(title[k + 3].ToString())));
                        if (dicValue.TryGetValue(key, out tmpValue))
                        {
                            dr[k + 3] = tmpValue[index];
                        }
                    }
                    dtPreView.Rows.Add(dr);
                }
            }
            return dtPreView;
        }

        /// <summary>
        /// Column 0 gets "时间" and the days go from column 3 on. A day that does not parse becomes
        /// DateTime.MinValue before formatting.
        /// </summary>
        private void AddTableTitle(DataTable dtPreView, List<string> dayList)
        {
            DateTime dtTmp;
            DataRow dr = dtPreView.NewRow();
            dr[0] = "时间";
            for (int i = 0, count = dayList.Count; i < count; i++)
            {
                DateTime.TryParse(dayList[i].ToString(), out dtTmp);
                dr[i + 3] = FormatDateTime(dtTmp);
            }
            dtPreView.Rows.Add(dr);
        }
        /// <summary>
        /// For the indicator-grouped row layout. Header row 1 holds the codes, so the key is
        /// code|day, and the value sits in the same column of the scratch row. With 2 securities
        /// and 3 indicators, j=1, k=2 reads column 5.
        /// </summary>
        private DataTable AppendToDataTable(DataTable dtPreView, int codeCount, int indCount, List<string> dayList, GalraNix.EMDictionary<string, DataRow> dicValue)
        {
            DataRow dr;
            DataRow title = dtPreView.Rows[1];
            DataRow tmpValue;
            dayList.Sort();
            for (int i = 0, count = dayList.Count; i < count; i++)
            {
                dr = dtPreView.NewRow();
                dr[0] = dayList[i];
                for (int j = 0, count1 = codeCount; j < count1; j++)
                {
                    for (int k = 1, count2 = indCount; k <= count2; k++)
                    {
                        string key = string.Format("{0}|{1}", title[j * indCount + k], dayList[i]);
                        if (dicValue.TryGetValue(key, out tmpValue))
                        {
                            dr[j * indCount + k] = tmpValue[j * indCount + k];
                        }
                    }
                }
                dtPreView.Rows.Add(dr);
            }
            return dtPreView;
        }

        /// <summary>
        /// For the security-grouped row layout. Header row 0 holds the codes, so each data column j
        /// reads the scratch row keyed by its own code and the day.
        /// </summary>
        private DataTable AppendToDataTable(DataTable dtPreView, List<string> dayList, GalraNix.EMDictionary<string, DataRow> dicValue)
        {
            DataRow dr;
            DataRow title = dtPreView.Rows[0];
            DataRow tmpValue;
            dayList.Sort();
            for (int i = 0, count = dayList.Count; i < count; i++)
            {
                dr = dtPreView.NewRow();
                dr[0] = dayList[i];
                for (int j = 1, count2 = dtPreView.Columns.Count; j < count2; j++)
                {
                    string key = string.Format("{0}|{1}", title[j], dayList[i]);
                    if (dicValue.TryGetValue(key, out tmpValue))
                    {
                        dr[j] = tmpValue[j];
                    }
                }
                dtPreView.Rows.Add(dr);
            }
            return dtPreView;
        }

        /// <summary>
        /// Returns null instead of throwing when the set has no table with that name.
        /// </summary>
        private DataTable GetTableFromDS(string indID, DataSet dsSource)
        {
            DataTable tableDr = null;
            if (dsSource.Tables.Contains(indID))
            {
                tableDr = dsSource.Tables[indID];
            }
            return tableDr;
        }

        /// <summary>
        /// Same as the overload below, but with the indicator name added at the front of the key,
        /// so each indicator gets its own scratch row.
        /// </summary>
        private void CreateDicByDt(string indName, DataTable resultTable, DataTable indTable, GalraNix.EMDictionary<string, DataRow> dicValue, int columnIndex, List<string> dayList)
        {
            DataRow indRow;
            DataRow tmpTRow;
            for (int i = 0, count = indTable.Rows.Count; i < count; i++)
            {
                indRow = indTable.Rows[i];
                string tradeDay = FormatDateTime(DateTime.Parse(indRow[1].ToString()));
                if (!dayList.Contains(tradeDay))
                {
                    dayList.Add(tradeDay);
                }
                string key = string.Format("{0}|{1}|{2}", indName, indRow[0].ToString(), tradeDay);
                if (!dicValue.TryGetValue(key, out tmpTRow))
                {
                    tmpTRow = resultTable.NewRow();
                }
                tmpTRow[columnIndex] = indRow[2];
                dicValue[key] = tmpTRow;
            }
        }

        /// <summary>
        /// One scratch row per code and day, created by resultTable.NewRow but never added to it.
        /// Two indicator tables with a row for the same code and day fill different columns of the
        /// same scratch row.
        /// </summary>
        private void CreateDicByDt(DataTable resultTable, DataTable indTable, GalraNix.EMDictionary<string, DataRow> dicValue, int columnIndex, List<string> dayList)
        {
            foreach (DataRow indRow in indTable.Rows)
            {
                string tradeDay = FormatDateTime(DateTime.Parse(indRow[1].ToString()));
                if (!dayList.Contains(tradeDay))
                {
                    dayList.Add(tradeDay);
                }
                string key = string.Format("{0}|{1}", indRow[0], tradeDay);
                DataRow re;
                if (!dicValue.TryGetValue(key, out re))
                {
                    re = resultTable.NewRow();
                }
                re[columnIndex] = indRow[2];
                dicValue[key] = re;
            }
        }

        /// <summary>
        /// Compares UseRange with the raw type key, unlike GetIndicatorBySecuType, which converts
        /// the key to its English code first.
        /// </summary>
        private List<string> GetIndBySecuType(string key)
        {
            List<string> indList = new List<string>();
            foreach (QuoteInd item in indSelected)
            {
                if (item.UseRange == "General" || item.UseRange == key)
                {
                    IndicatorFunc tmpInd = GetTargetInd(key, item);
                    if (tmpInd != null)
                    {
                        indList.Add(tmpInd.FuncIndicatorCode.ToString());
                    }
                }
            }
            return indList;
        }

        /// <summary>
        /// tmpInds receives the QuoteInd for each code added, in the same order, for GetDataSet's
        /// id checks.
        /// </summary>
        private List<string> GetIndicatorBySecuType(string key, List<QuoteInd> tmpInds)
        {
            List<string> indList = new List<string>();
            foreach (QuoteInd item in indSelected)
            {
                if (item.UseRange == "General" || item.UseRange == GetSecuTypeCodeEn(key))//当指标使用范围为通用或对应证券类型时，添加到指标数组里
                {
                    IndicatorFunc tmpInd = GetTargetInd(key, item);
                    if (tmpInd != null)
                    {
                        indList.Add(tmpInd.FuncIndicatorCode);
                        tmpInds.Add(item);
                    }
                }
            }
            return indList;
        }

        /// <summary>
        /// Returns the daily FuncName from the type's section. Index types fall to General here,
        /// and an empty string means there was no match.
        /// </summary>
        private string GetTargetFuncName(string key, QuoteInd ind)
        {
            string result = string.Empty;
            string secuType;
            switch (key)
            {
                case "沪深股票":
                    secuType = "Stock";
                    break;
                case "基金":
                    secuType = "Fund";
                    break;
                case "债券":
                    secuType = "Band";
                    break;
                default:
                    secuType = "General";
                    break;
            }
            List<QuoteInd> tmpList;
            if (dicInd.TryGetValue(secuType, out tmpList))
            {
                for (int i = 0, count = tmpList.Count; i < count; i++)
                {
                    if (tmpList[i].Id == ind.Id)
                    {
                        result = tmpList[i].FuncName;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Maps the security type to its catalogue section, finds the entry with the same Id and
        /// resolves it for the chosen period. Fund with Id 7 reads Fund's entry 7. The result is
        /// null when the section or the Id is absent.
        /// </summary>
        private IndicatorFunc GetTargetInd(string key, QuoteInd ind)
        {
            IndicatorFunc result = null;
            string secuType;
            switch (key)
            {
                case "沪深股票":
                    secuType = "Stock";
                    break;
                case "基金":
                    secuType = "Fund";
                    break;
                case "债券":
                    secuType = "Band";
                    break;
                case "指数":
                    secuType = "Index";
                    break;
                default:
                    secuType = "General";
                    break;
            }
            List<QuoteInd> tmpList;
            if (dicInd.TryGetValue(secuType, out tmpList))
            {
                for (int i = 0, count = tmpList.Count; i < count; i++)
                {
                    if (tmpList[i].Id == ind.Id)
                    {
                        result = GetIndByDateStep(tmpList[i]);
                        break;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// The period radio buttons share panel3 and only one is checked, so at most one assignment
        /// wins. The name is looked up in the cache, and an empty name stays empty if no button is
        /// checked.
        /// </summary>
        private IndicatorFunc GetIndByDateStep(QuoteInd quoteInd)
        {
            string result = string.Empty;
            if (rbtn_day.Checked)
            {
                result = quoteInd.FuncName;
            }
            if (rbtn_week.Checked)
            {
                result = quoteInd.FuncName_Week;
            }
            if (rbtn_Month.Checked)
            {
                result = quoteInd.FuncName_Month;
            }
            if (rbtn_Year.Checked)
            {
                result = quoteInd.FuncName_Year;
            }
            return CacheManager.Instance.GetIndicatorByFuncName(result);
        }

        /// <summary>
        /// Comma-joins the indicator codes. An empty list makes Substring's length -1, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private string AppendListToString(List<IndicatorFunc> list)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in list)
            {
                sb.Append(item.FuncIndicatorCode + ",");
            }
            return sb.ToString().Substring(0, sb.Length - 1);
        }

        /// <summary>
        /// Joins with commas by dropping the trailing one: ["A","B"] gives "A,B," and then "A,B".
        /// An empty list throws in the same way as the overload above.
        /// </summary>
        private string AppendListToString(List<string> list)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in list)
            {
                sb.Append(item + ",");
            }
            return sb.ToString().Substring(0, sb.Length - 1);
        }

        #region 用于获取用来查询的指标
        /// <summary>
        /// 勾选证券类型
        /// </summary>
        /// <param name="dtSelectCodes"></param>
        private void CheckedSecuTypeBox(DataTable dtSelectCodes)
        {
            // Resets three boxes, leaving General and Index as they are, then ticks a box for each
            // type found among the securities. Each change rebinds the candidate grid, and the
            // Checked guards avoid setting an already ticked box again.
            ck_Stock.Checked = ck_Fund.Checked = ck_Band.Checked = false;
            Dictionary<string, List<int>> dicType = LoadSecuTypesAll(GalraNix.Helper.PathHelper.Instance.DataPath + @"KeySprite\type");
            foreach (DataRow dr in dtSelectCodes.Rows)
            {
                int code = 0;
                // Codes that do not parse are skipped rather than failing the step.
                if (int.TryParse(dr[3].ToString(), out code))
                {
                    foreach (string key in dicType.Keys)
                    {
                        if (dicType[key].Contains((int)code))
                        {
                            if (key == "沪深股票" && !ck_Stock.Checked)
                            {
                                ck_Stock.Checked = true;
                            }
                            else if (key == "基金" && !ck_Fund.Checked)
                            {
                                ck_Fund.Checked = true;
                            }
                            else if (key == "债券" && !ck_Band.Checked)
                            {
                                ck_Band.Checked = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取查询字典(按证券类型)
        /// </summary>
        /// <returns>key为证券类型，value为证券代码列表</returns>
        private Dictionary<string, List<string>> GetRequest(Dictionary<string, List<int>> dicTypes, DataTable dtSelectCodes)
        {
            // Groups column-0 codes by type key. A code listed under two keys is added to both,
            // and each key then produces its own request.
            Dictionary<string, List<string>> dicRequests = new Dictionary<string, List<string>>(10);
            foreach (DataRow dr in dtSelectCodes.Rows)
            {
                int code = 0;
                List<string> tmpList = null;
                if (int.TryParse(dr[3].ToString(), out code))
                {
                    foreach (string key in dicTypes.Keys)
                    {
                        if (dicTypes[key].Contains(code))
                        {
                            if (!dicRequests.TryGetValue(key, out tmpList))
                            {
                                tmpList = new List<string>();
                            }
                            tmpList.Add(dr[0].ToString());
                            dicRequests[key] = tmpList;
                        }
                    }
                }
            }
            return dicRequests;
        }

        /// <summary>
        /// 获取证券对应的证券类型
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private string GetSecuTypeByCode(int code)
        {
            // Reads the type file on every call and returns the first key in enumeration order
            // whose list has the code, or null when none does.
            Dictionary<string, List<int>> dicTypes = LoadSecuTypesAll(GalraNix.Helper.PathHelper.Instance.DataPath + @"KeySprite\type");
            foreach (string key in dicTypes.Keys)
            {
                if (dicTypes[key].Contains(code))
                {
                    return key;
                }
            }
            return null;
        }

        /// <summary>
        /// 加载type文件下所有证券类型证券
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private Dictionary<string, List<int>> LoadSecuTypesAll(string filePath)
        {
            // The file holds records split by '}', each "key$entries", with entries split by ','
            // and the integer before '|' kept. "K$12|a,34|b" gives K: [12, 34], and "K$12|a" is
            // handled by the single-entry branch. Keys are used verbatim, and a repeated key
            // appends to its existing list. A bad record is logged and skipped, and a missing file
            // returns null.
            Dictionary<string, List<int>> dicResult = null;
            try
            {
                if (File.Exists(filePath))
                {
                    dicResult = new Dictionary<string, List<int>>(10);
                    string[] typeItem = File.ReadAllText(filePath).Split(new char[] { '}' }, StringSplitOptions.RemoveEmptyEntries);
                    string key;
                    string value;
                    foreach (string item in typeItem)
                    {
                        try
                        {
                            if (item.IndexOf('$') > -1)
                            {
                                key = item.Substring(0, item.IndexOf('$'));
                                value = item.Substring(item.IndexOf('$') + 1);
                                List<int> codeList = null;
                                if (!dicResult.TryGetValue(key, out codeList))
                                {
                                    codeList = new List<int>();
                                }
                                if (value.IndexOf(',') > -1)
                                {
                                    foreach (var itemstr in value.Split(','))
                                    {
                                        if (itemstr.IndexOf('|') > 0)
                                        {
                                            codeList.Add(int.Parse(itemstr.Substring(0, itemstr.IndexOf('|'))));
                                        }
                                    }
                                }
                                else if (value.IndexOf('|') > -1)
                                {
                                    codeList.Add(int.Parse(value.Substring(0, value.IndexOf('|'))));//证券代码
                                }
                                dicResult[key] = codeList;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Error(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return dicResult;
        }

        /// <summary>
        /// 获取指标代码字符串
        /// </summary>
        /// <param name="indSelected"></param>
        /// <returns></returns>
        private string FindIndID(List<QuoteInd> indSelected)
        {
            // Comma-joins the cached ID of each chosen indicator's daily function. The same
            // empty-list rule as AppendListToString applies.
            StringBuilder result = new StringBuilder();
            StringBuilder tmpValue = new StringBuilder();
            foreach (QuoteInd item in indSelected)
            {
                IndicatorFunc ind = CacheManager.Instance.GetIndicatorIDByFunc(item.FuncName);
                if (ind != null)
                {
                    List<ObjectParamter> param = JSONHelper.DeserializeObject<List<ObjectParamter>>(ind.FuncParameter);
                }
                result.Append(CacheManager.Instance.GetIndicatorIDByFunc(item.FuncName).ID + ",");
            }
            return result.ToString().Substring(0, result.Length - 1);
        }
        #endregion

        private void HistroyQuoteForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Each pair of format radios raises two events per switch; only the one now checked
        /// refreshes the preview, so it is rebuilt once.
        /// </summary>
        private void rbtn_Format_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rbtn = (RadioButton)sender;
            if (rbtn.Checked)
            {
                RefreshDataFormat();
            }
        }

        /// <summary>
        /// Minimises the form while the user picks a range in Excel, then restores its state. The
        /// address is written relative and without '$'. The finally shows the form again even when
        /// picking throws.
        /// </summary>
        private void btnRangeSelect_Click(object sender, EventArgs e)
        {
            try
            {
                FormWindowState state = this.WindowState;
                this.WindowState = FormWindowState.Minimized;
                var rng = ExcelHelper.GetSelectRange();
                this.WindowState = state;
                if (rng != null)
                {
                    txtSheetAddress.Text = rng.get_Address(false, false, XlReferenceStyle.xlA1, false, Missing.Value).Replace("$", "");
                }
            }
            finally
            {
                this.Visible = true;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // 处理键盘消息的核心方法
            int WM_KEYDOWN = 0x100;
            int WM_SYSKEYDOWN = 0x104;
            // Escape on key-down closes the form. The method returns false in every case, so the
            // key is reported as unhandled and normal processing continues.
            if ((msg.Msg == WM_KEYDOWN) || (msg.Msg == WM_SYSKEYDOWN))
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        Close();
                        break;

                }
            }
            return false;
        }
    }
}
