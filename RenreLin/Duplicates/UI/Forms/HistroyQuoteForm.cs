/*
 * Runs a four-step wizard that exports historical quote indicators for chosen securities into an
 * Excel sheet. Page 1 hosts a sector picker (importBK), page 2 lets the user pick from indicator
 * lists loaded per security category from QuoteInd.xml, page 3 sets the date range, period, price
 * adjustment and bond price type, and page 4 picks the layout with a small preview and the target
 * cell; Step and SetPanelVisible move between pages and check each one. On finish, a thread-pool
 * worker maps every security to a type through the KeySprite type file, sends one query script per
 * type, keys the returned rows by indicator, day and code, lays them out in a DataTable, and then
 * writes, colours and merges it in Excel. The dicInd field, filled once at load, is the lookup
 * that later steps use to turn an indicator Id into a function for a given category and period.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GalraNix;
using GalraNix.Globals;
using GalraNix.Entity;
using GalraNix.Manager;
using LanraVel;
using GalraNix.Helper;
using TorroVan.BlockDetails;
using RenreLin.SyncModule.Commands;
using System.Threading;
using PriroVel;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Data;
using System.Xml;
using GaldaLix.ComponentUI.Assist;
using Range = Microsoft.Office.Interop.Excel.Range;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using XlVAlign = Microsoft.Office.Interop.Excel.XlVAlign;
using XlReferenceStyle = Microsoft.Office.Interop.Excel.XlReferenceStyle;
using TorroVan.Comm;

namespace RenreLin.UI.Forms
{
    using GaldaLix.Utils;
    using Utils;

    /// <summary>
    /// 历史行情的 .... 模块.
    /// </summary>
    public partial class HistroyQuoteForm : Form
    {
        /// <summary>
        /// Current wizard page, 1 to 4. Next and Pre change it before SetPanelVisible(int) runs,
        /// and that method steps it back by one when the new page fails its check, so it keeps
        /// pointing at the page that is actually shown.
        /// </summary>
        public int Step = 1;

        /// <summary>
        /// Mirrors the rows of gv_2_Ind: BindGvInd adds a QuoteInd here for each row it adds, and
        /// checks this list so that an Id listed by several checked categories gets only one row.
        /// </summary>
        private List<QuoteInd> indReadySelect = new List<QuoteInd>(100);//准备移出的指标列表
        /// <summary>
        /// Mirrors the rows of gv_2_Ind_Selected in the order they were added. The order matters:
        /// the preview takes the first two entries, and the query and layout code walk the list in
        /// this order to build columns.
        /// </summary>
        private List<QuoteInd> indSelected = new List<QuoteInd>(100);//准备移到右边列表中的指标列表

        /// <summary>
        /// Sector picker shown on page 1; its CurrentSectorView holds the chosen securities. Later
        /// code reads column 0 as the code, column 1 as the market and column 3 as a numeric type
        /// code, which is matched against the KeySprite type file.
        /// </summary>
        private ImportByManualControl importBK;
        /// <summary>
        /// Helper that the worker uses to turn the result DataTable into a 2-D array for Excel and
        /// to turn column numbers into the column part of cell addresses.
        /// </summary>
        private CommonCalculation calcuation = new CommonCalculation("HistoryQuoteForm");
        /// <summary>
        /// Copies of the target-sheet choice and the address text. btnFin_Click takes them before
        /// it hides the form, so the worker thread reads these fields and not the controls.
        /// </summary>
        private bool CurrentSheetChecked = false;
        private string ExcelAddress = null;
        /// <summary>
        /// Maps a category name from QuoteInd.xml (Stock, Fund, Band, General, Index, HKStock) to
        /// that category's full QuoteInd list, including the week, month and year function names.
        /// Grid rows keep only five fields, so GetTargetInd returns here by Id to get the complete
        /// entry. Inside QueryHistoryQuote a local variable with the same name hides this field.
        /// </summary>
        private EMDictionary<string, List<QuoteInd>> dicInd = new EMDictionary<string, List<QuoteInd>>(5);
        /// <summary>
        /// Path of the KeySprite type file, which LoadSecuTypesAll parses into a map from type name
        /// to numeric type codes.
        /// </summary>
        private string SecuTypeFilePath = PathHelper.Instance.DataPath + @"KeySprite\type";

        /// <summary>
        /// Only builds the designer controls; the rest of the setup runs in HistroyQuoteForm_Load.
        /// </summary>
        public HistroyQuoteForm()
        {
            InitializeComponent();
        }

        #region inner Method

        /// <summary>
        /// Sets up page 1. It fixes the height to one page plus the button row, shows the import
        /// page, attaches the sector picker and loads the indicator lists. The last line selects
        /// 新工作表, and that button's CheckedChanged handler disables the address box and the range
        /// button until 当前工作表 is chosen again.
        /// </summary>
        private void HistroyQuoteForm_Load(object sender, EventArgs e)
        {
            Height = 366;
            panel_1_import.Visible = false;
            // SetPanelVisible(1) shows panel_1_import again, so the Visible = false above lasts
            // only until this call.
            SetPanelVisible(1);
            CreateBKPanel();
            CreateSecuTypeInd();
            rbtn_NewSheet.Checked = true;
        }

        /// <summary>
        /// Reads config\Office\Schema\QuoteInd.xml under the root path. Each child of the QuoteInd
        /// element names a category, and CreateIndList turns its children into QuoteInd entries and
        /// stores them in dicInd. Each category box gets its list in its Tag, where BindgvInd reads
        /// it; HKStock goes into dicInd only, because no box shows it. If the file is missing,
        /// every Tag stays null and dicInd stays empty.
        /// </summary>
        private void CreateSecuTypeInd()
        {
            string filePath = Path.Combine(PathHelper.Instance.RootPath, @"config\Office\Schema\QuoteInd.xml");
            if (File.Exists(filePath))
            {
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(filePath);
                    XmlNode parentNode = xmlDoc.SelectSingleNode("QuoteInd");
                    foreach (XmlNode node in parentNode.ChildNodes)
                    {
                        switch (node.Name)
                        {
                            case "Stock":
                                ck_Stock.Tag = CreateIndList(node, node.Name);
                                break;
                            case "Fund":
                                ck_Fund.Tag = CreateIndList(node, node.Name);
                                break;
                            case "Band":
                                ck_Band.Tag = CreateIndList(node, node.Name);
                                break;
                            case "General":
                                ck_General.Tag = CreateIndList(node, node.Name);
                                break;
                            case "Index":
                                ck_Index.Tag = CreateIndList(node, node.Name);
                                break;
                            case "HKStock":
                                CreateIndList(node, node.Name);
                                break;
                            default:
                                break;
                        }
                        // Checking 通用 raises CheckedChanged only the first time the value changes,
                        // and that fills gv_2_Ind from the Tags set so far. Later passes assign
                        // the same value and raise nothing.
                        ck_General.Checked = true;
                    }
                    xmlDoc = null;
                }
                catch (Exception e)
                {
                    // Any failure, including one rethrown by CreateIndList, is logged here and
                    // stops the reading of the remaining categories; lists already loaded stay in
                    // place.
                    LogHelper.Error(e);
                }
            }
        }

        /// <summary>
        /// Turns each child element of a category into a QuoteInd from its id, engName, chiName,
        /// funcName, weekName, monthName and yearName attributes, with the category name as
        /// UseRange. The list is stored in dicInd under that name and returned so the caller can
        /// put it in a Tag.
        /// </summary>
        private List<QuoteInd> CreateIndList(XmlNode secuNode, string userRange)
        {
            List<QuoteInd> quoteIndList = new List<QuoteInd>(secuNode.ChildNodes.Count);
            QuoteInd quoteInd;
            foreach (XmlNode node in secuNode.ChildNodes)
            {
                quoteInd = new QuoteInd();
                try
                {
                    // A missing attribute makes .Value throw on null, and a non-numeric id makes
                    // int.Parse throw. Either error is logged and rethrown, so one bad element
                    // stops the whole category.
                    quoteInd.Id = int.Parse(node.Attributes["id"].Value);
                    quoteInd.EngName = node.Attributes["engName"].Value;
                    quoteInd.ChiName = node.Attributes["chiName"].Value;
                    quoteInd.FuncName = node.Attributes["funcName"].Value;
                    quoteInd.FuncName_Week = node.Attributes["weekName"].Value;
                    quoteInd.FuncName_Month = node.Attributes["monthName"].Value;
                    quoteInd.FuncName_Year = node.Attributes["yearName"].Value;
                    quoteInd.UseRange = userRange;
                    quoteIndList.Add(quoteInd);
                }
                catch (Exception e)
                {
                    LogHelper.Error(e);
                    throw;
                }
            }
            // The key is the same one GetTargetInd derives from a security type, for example Stock
            // for 沪深股票.
            dicInd.Add_Custom(userRange, quoteIndList, true);
            return quoteIndList;
        }

        /// <summary>
        /// All five category boxes share this handler. The grid is rebuilt from the current state
        /// of every box, so the sender only triggers the rebuild.
        /// </summary>
        private void tmpChk_CheckedChanged(object sender, EventArgs e)
        {
            var tmpChk = (CheckBox)sender;
            BindgvInd(tmpChk.Text, tmpChk.Checked);
        }

        /// <summary>
        /// Clears gv_2_Ind and indReadySelect, then adds the 通用 list first and each other checked
        /// category after it. Duplicates are dropped by Id, so an indicator found in several lists
        /// appears once, with the UseRange of the first list that had it; General therefore wins
        /// over a specific category. The two parameters are not read.
        /// </summary>
        private void BindgvInd(string secuType, bool isChecked)
        {
            gv_2_Ind.Rows.Clear();
            this.indReadySelect.Clear();
            // The General list is added even when its box is unchecked.
            BindGvInd(ck_General.Tag as List<QuoteInd>);
            foreach (var item in panel_ind.Controls)
            {
                var cbk = item as CheckBox;
                // The designer puts only CheckBoxes in panel_ind. General is skipped here because
                // it was added above.
                if (cbk.Checked && cbk.Name != "ck_General")
                {
                    BindGvInd(cbk.Tag as List<QuoteInd>);
                }
            }
        }

        /// <summary>
        /// Appends each entry of indList whose Id is not yet in indReadySelect as a grid row, with
        /// cells in the order Id, FuncName, ChiName, EngName, UseRange. CreateQuoteIndByDataRow
        /// reads the cells back by these positions.
        /// </summary>
        private void BindGvInd(List<QuoteInd> indList)
        {
            QuoteInd quote;
            for (int q = 0, qEnd = indList.Count; q < qEnd; q++)
            {
                quote = indList[q];
                if (HasThisInd(indReadySelect, quote) == -1)
                {
                    gv_2_Ind.Rows.Add(quote.Id, quote.FuncName, quote.ChiName, quote.EngName, quote.UseRange);
                    indReadySelect.Add(quote);
                }
            }
        }

        /// <summary>
        /// Works like BindGvInd, but for the selected grid and checked against indSelected, so
        /// adding an indicator that is already chosen does nothing.
        /// </summary>
        private void BindgvSelectedInd(List<QuoteInd> indList)
        {
            QuoteInd quote;
            for (int q = 0, qEnd = indList.Count; q < qEnd; q++)
            {
                quote = indList[q];
                if (HasThisInd(indSelected, quote) == -1)
                {
                    gv_2_Ind_Selected.Rows.Add(quote.Id, quote.FuncName, quote.ChiName, quote.EngName, quote.UseRange);
                    indSelected.Add(quote);
                }
            }
        }

        /// <summary>
        /// 指标列表中查找是否存在相关指标
        /// </summary>
        /// <param name="indList"></param>
        /// <param name="ind"></param>
        /// <returns></returns>
        private int HasThisInd(List<QuoteInd> indList, QuoteInd ind)
        {
            QuoteInd tmpInd;
            // Compares by Id only; names and range are ignored. Returns the first matching
            // position or -1. With an empty list the loop does not run and -1 is returned.
            for (int i = 0, iEnd = indList.Count; i < iEnd; i++)
            {
                tmpInd = indList[i];
                if (tmpInd.Id == ind.Id)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 创建板块选择面板
        /// </summary>
        private void CreateBKPanel()
        {
            // Creates the picker once and adds it to panel_1_import. Its own OK and Close buttons
            // are hidden, so the wizard buttons move between pages. The size 641×330 fills the
            // page area.
            if (importBK == null)
                importBK = new ImportByManualControl();

            List<BlockTreeListCategory> lsttype = new List<BlockTreeListCategory>();
            lsttype.Add(BlockTreeListCategory.ShenABondUnderlying);  //标准板块
            lsttype.Add(BlockTreeListCategory.MineSelfDefine);       //自定义板块
            lsttype.Add(BlockTreeListCategory.MineMiddle);           //自选板块(中间分类)
            lsttype.Add(BlockTreeListCategory.Algorithmic);          //算法板块

            importBK.LstBlockTreeListCategoryCodes = lsttype;
            importBK.VisibleOKAndClose = false;
            importBK.EmShowCalculateBlock = false;
            importBK.Size = new Size(641, 330);
            panel_1_import.Controls.Add(importBK);
        }

        /// <summary>
        /// Checks the page being entered and shows it. Page 2 needs 1 to 300 chosen securities and
        /// ticks the matching category boxes; page 3 needs at least one selected indicator; page 4
        /// rebuilds the preview. When a check fails, Step goes back and no panel changes. Going
        /// back runs the lower page's check too, so returning to page 2 resets the category boxes
        /// and rebuilds gv_2_Ind, while the selected list is kept.
        /// </summary>
        private void SetPanelVisible(int step)
        {
            switch (step)
            {
                case 1:
                    SetPanelVisible(panel_2_Ind, panel_3_Spe, panel_4_Time, panel_insert, panel_1_import);
                    break;
                case 2:
                    // A null view and an empty table both count as nothing chosen.
                    if (importBK.CurrentSectorView == null || importBK.CurrentSectorView.Table.Rows.Count <= 0)
                    {
                        Step--;
                        MessageBox.Show("请选择一只证券");
                        break;
                    }
                    // Example: with 301 securities, Step goes from 2 back to 1 and the limit
                    // message is shown.
                    if (importBK.CurrentSectorView.Table.Rows.Count > 300)
                    {
                        Step--;
                        MessageBox.Show("一次最多可导出300只证券");
                        break;
                    }
                    // Ticks the category boxes for the chosen securities before page 2 is shown;
                    // each change rebuilds the grid of available indicators.
                    CheckedSecuTypeBox(importBK.CurrentSectorView.Table);
                    SetPanelVisible(panel_1_import, panel_3_Spe, panel_4_Time, panel_insert, panel_2_Ind);
                    break;
                case 3:
                    // Needs both a non-empty indicator list and a highlighted row in the
                    // right-hand grid. After 清空 both are empty, and a grid that has rows but no
                    // highlighted row also fails this check.
                    if (gv_2_Ind_Selected.SelectedRows.Count == 0 || indSelected.Count == 0)
                    {
                        Step--;
                        MessageBox.Show("请选择指标");
                        break;
                    }
                    SetPanelVisible(panel_2_Ind, panel_1_import, panel_4_Time, panel_insert, panel_3_Spe);
                    break;
                case 4:
                    // The preview is rebuilt each time page 4 is entered, from the current
                    // securities, indicators, dates and format choices.
                    RefreshDataFormat();
                    SetPanelVisible(panel_2_Ind, panel_3_Spe, panel_1_import, panel_insert, panel_4_Time);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides the first four panels, shows the fifth and moves it to the page origin (12,12),
        /// because the designer places the panels side by side. Then it sets the buttons for the
        /// page: the import page has only 下一步, the format page has 上一步 and 完成 and shows the
        /// target-sheet panel, and the middle pages have 上一步 and 下一步. Every caller passes
        /// panel_insert among the first four, so it is hidden before the page rule decides.
        /// </summary>
        private void SetPanelVisible(Panel _panel1, Panel _panel2, Panel _panel3, Panel _panel4, Panel _panel5)
        {
            Panel panel1 = _panel1;
            Panel panel2 = _panel2;
            Panel panel3 = _panel3;
            Panel panel4 = _panel4;
            Panel panel5 = _panel5;
            panel1.Visible =
            panel2.Visible =
            panel3.Visible =
            panel4.Visible = false;
            panel5.Visible = true;
            panel5.Location = new Point(12, 12);
            Button leftBut = btnPre;
            Button rightBut = btnNext;
            Button finBut = btnFin;
            // Chained assignment: panel_insert.Visible is set to true and that value enables all
            // three buttons. The checks below then switch off what the page does not use.
            finBut.Enabled =
            rightBut.Enabled =
            leftBut.Enabled = panel_insert.Visible = true;
            if (panel5.Name == "panel_1_import")
            {
                btnPre.Enabled = btnFin.Enabled = false;
            }
            if (panel5.Name == "panel_4_Time")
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

        #endregion

        #region event

        /// <summary>
        /// 下一步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Moves forward; SetPanelVisible undoes the increment when the new page fails its
            // check.
            Step++;
            SetPanelVisible(Step);
        }

        private void btnPre_Click(object sender, EventArgs e)
        {
            // Moves back; the lower page's check runs too, and page 2's check also ticks the
            // category boxes again.
            Step--;
            SetPanelVisible(Step);
        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btn_2_IndSeleted_Click(object sender, EventArgs e)
        {
            // Moves the highlighted rows of gv_2_Ind into the selected list.
            AddInSelectedGV();
        }

        /// <summary>
        /// Builds a QuoteInd from each highlighted row of gv_2_Ind and passes the list to
        /// BindgvSelectedInd, which skips Ids already chosen. These copies carry only the five grid
        /// fields and not the week, month or year names; later code gets those through GetTargetInd
        /// by Id.
        /// </summary>
        private void AddInSelectedGV()
        {
            DataGridViewSelectedRowCollection selectedRows = gv_2_Ind.SelectedRows;
            List<QuoteInd> selectedinds = new List<QuoteInd>(selectedRows.Count);
            // Walks SelectedRows from the end, so the new rows are added in the reverse of the
            // collection's order.
            for (int q = selectedRows.Count - 1; q >= 0; q--)
            {
                DataGridViewRow row = selectedRows[q];
                selectedinds.Add(CreateQuoteIndByDataRow(row));
            }
            BindgvSelectedInd(selectedinds);
        }

        /// <summary>
        /// Reads the five cells by position: 0 Id, 1 FuncName, 2 ChiName, 3 EngName, 4 UseRange.
        /// Both grids add their rows in this order.
        /// </summary>
        private QuoteInd CreateQuoteIndByDataRow(DataGridViewRow dr)
        {
            QuoteInd quoteInd = new QuoteInd
            {
                Id = int.Parse(dr.Cells[0].Value.ToString()),
                FuncName = dr.Cells[1].Value.ToString(),
                ChiName = dr.Cells[2].Value.ToString(),
                EngName = dr.Cells[3].Value.ToString(),
                UseRange = dr.Cells[4].Value.ToString()
            };
            return quoteInd;
        }

        /// <summary>
        /// A double click adds the whole current selection, not only the clicked row, through the
        /// same path as the 添加 button.
        /// </summary>
        private void gv_2_Ind_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            AddInSelectedGV();
        }

        private void btn_2_IndDel_Click(object sender, EventArgs e)
        {
            // Removes each highlighted row from both the grid and indSelected, finding the
            // indSelected entry by Id. A row whose Id is not found is still removed from the grid.
            // The designer turns MultiSelect off for this grid, so at most one row is highlighted.
            DataGridViewSelectedRowCollection selectedRows = gv_2_Ind_Selected.SelectedRows;
            QuoteInd removeInd;
            int ind;
            foreach (DataGridViewRow dr in selectedRows)
            {
                removeInd = CreateQuoteIndByDataRow(dr);
                ind = GetIndex(indSelected, removeInd);
                if (ind != -1)
                    indSelected.RemoveAt(ind);
                gv_2_Ind_Selected.Rows.Remove(dr);
            }
        }

        /// <summary>
        /// Same Id scan as HasThisInd: returns the first position or -1.
        /// </summary>
        private int GetIndex(List<QuoteInd> indSelected, QuoteInd ind)
        {
            for (int q = 0, qEnd = indSelected.Count; q < qEnd; q++)
            {
                if (indSelected[q].Id == ind.Id)
                {
                    return q;
                }
            }
            return -1;
        }

        private void btn_2_IndClear_Click(object sender, EventArgs e)
        {
            // Clears the list and the grid together so that they match.
            indSelected.Clear();
            gv_2_Ind_Selected.Rows.Clear();
        }

        /// <summary>
        /// Only 新工作表 is wired, but it also raises CheckedChanged when it is cleared by choosing
        /// 当前工作表 in the same panel. This handler therefore covers both directions: a new sheet
        /// needs no address, and the current sheet takes one.
        /// </summary>
        private void rbtn_NewSheet_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtn_NewSheet.Checked)
            {
                btnRangeSelect.Enabled = txtSheetAddress.Enabled = false;
            }
            else
            {
                btnRangeSelect.Enabled = txtSheetAddress.Enabled = true;
            }
        }

        /// <summary>
        /// Fills the page-4 preview grid with a sample layout, not real data: at most two
        /// securities and two indicators, and dates shown as three sample labels with an ellipsis.
        /// The four branches follow the four layouts that AppendDataSet builds for the real export,
        /// with names in rows or in columns and grouping by security or by indicator. After
        /// binding, blank rows pad the grid to 15.
        /// </summary>
        private void RefreshDataFormat()
        {
            // Each title entry is 'code,market,type'; the preview splits it on commas and uses the
            // first two parts. The limit of 2 keeps the lists small enough for the fixed 7
            // columns.
            string[] title = GetSelectedCode(importBK.CurrentSectorView.ToTable(), 2);
            string[] SelectedIndCodeArr = GetSelectedInd(indSelected, 2);
            string[] selectedDate = GetSelectedDateRange();

            #region  初始化数据集对象

            DataColumn[] theColumns;
            DataTable dtPreView = null;

            if (rbtn_Fmat_row.Checked)
            {
                // Seven columns cover the widest case: one label column plus 2 securities × 2
                // indicators, or three label columns plus four date cells.
                theColumns = new DataColumn[(7)];
                dtPreView = CreateDataTableByColumns(theColumns);

                // Grouped by security, names in rows. Example with securities A and B (markets a
                // and b) and indicators P and Q: row 0 is 代码,A,A,B,B; row 1 is blank,a,a,b,b; row
                // 2 is 时间,P,Q,P,Q. Cell j*2+k+1 belongs to security j and indicator k.
                if (rbtn_Fmat_CodeGroup.Checked)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        DataRow tmpRow = dtPreView.NewRow();
                        if (i == 0) tmpRow[0] = "代码";
                        if (i == 2) tmpRow[0] = "时间";

                        for (int j = 0, jEnd = title.Length; j < jEnd; j++)//代码、指标
                        {
                            if (i < 2) //代码
                            {
                                string[] codes = title[j].Split(new char[] { ',' });
                                for (int k = 0, kEnd = SelectedIndCodeArr.Length; k < kEnd; k++)
                                {
                                    tmpRow[(j * SelectedIndCodeArr.Length) + k + 1] = codes[i];
                                }
                            }
                            else//指标
                            {
                                for (int k = 0, kEnd = SelectedIndCodeArr.Length; k < kEnd; k++)
                                {
                                    tmpRow[(j * SelectedIndCodeArr.Length) + k + 1] = SelectedIndCodeArr[k];
                                }
                            }
                        }
                        dtPreView.Rows.Add(tmpRow);
                    }
                    // Four rows that use column 0 only: the first two date labels from
                    // GetSelectedDateRange, an ellipsis, then the third label.
                    for (int i = 0; i < 4; i++)//If j==0 绘制起始日期 j==1 终止日期
                    {
                        DataRow tmpRow = dtPreView.NewRow();
                        if (i < 2)
                            tmpRow[0] = selectedDate[i];
                        else if (i == 2)
                            tmpRow[0] = " ... ...";
                        else
                            tmpRow[0] = selectedDate[2];
                        dtPreView.Rows.Add(tmpRow);
                    }
                }
                else
                {
                    // Grouped by indicator. With the same example, cell j*kEnd+k belongs to
                    // indicator j and security k-1: row 0 is blank,P,P,Q,Q; row 1 is 代码,A,B,A,B;
                    // row 2 is 时间,a,b,a,b.
                    for (int i = 0; i < 3; i++)
                    {
                        DataRow tmpRow = dtPreView.NewRow();
                        if (i == 1) tmpRow[0] = "代码";
                        if (i == 2) tmpRow[0] = "时间";
                        if (i == 0)//指标列表
                        {
                            for (int j = 0, jEnd = SelectedIndCodeArr.Length; j < jEnd; j++)
                            {
                                for (int k = 1, kEnd = title.Length; k <= kEnd; k++)
                                {
                                    tmpRow[(j * kEnd + k)] = SelectedIndCodeArr[j];
                                }
                            }
                        }
                        else  //去除第一行的其他代码行
                        {
                            for (int j = 0, jEnd = SelectedIndCodeArr.Length; j < jEnd; j++)
                            {
                                string ind = SelectedIndCodeArr[j];
                                for (int k = 1, kEnd = title.Length; k <= kEnd; k++)
                                {
                                    string[] codes = title[k - 1].Split(new char[] { ',' });
                                    tmpRow[(j * kEnd + k)] = codes[i - 1];
                                }
                            }
                        }
                        dtPreView.Rows.Add(tmpRow);
                    }
                    for (int i = 0; i < 4; i++)//If j==0 绘制起始日期 j==1 终止日期
                    {
                        DataRow tmpRow = dtPreView.NewRow();
                        if (i < 2)
                            tmpRow[0] = selectedDate[i];
                        else if (i == 2)
                            tmpRow[0] = " ... ...";
                        else
                            tmpRow[0] = selectedDate[2];
                        dtPreView.Rows.Add(tmpRow);
                    }
                }
            }
            else
            {
                // Names in columns: one header row, then one row per pair. The header has 代码 in
                // column 0, 时间 in column 2 and the four date cells in columns 3 to 6.
                theColumns = new DataColumn[(7)];
                dtPreView = CreateDataTableByColumns(theColumns);
                if (rbtn_Fmat_CodeGroup.Checked)
                {
                    DataRow tmpRow = dtPreView.NewRow();
                    tmpRow[0] = "代码";
                    tmpRow[2] = "时间";
                    for (int i = 0; i < 4; i++)//If j==0 绘制起始日期 j==1 终止日期
                    {
                        if (i < 2)
                            tmpRow[i + 3] = selectedDate[i];
                        else if (i == 2)
                            tmpRow[i + 3] = " ... ...";
                        else
                            tmpRow[i + 3] = selectedDate[2];
                    }
                    dtPreView.Rows.Add(tmpRow);
                    // Grouped by security: each security gets one row per indicator holding code,
                    // market and indicator name, for example A,a,P then A,a,Q then B,b,P.
                    for (int i = 0, iEnd = title.Length; i < iEnd; i++)
                    {
                        string[] codes = title[i].Split(new char[] { ',' });
                        for (int j = 0, jEnd = SelectedIndCodeArr.Length; j < jEnd; j++)
                        {
                            tmpRow = dtPreView.NewRow();
                            for (int k = 0; k < 3; k++)
                            {
                                if (k < 2)
                                    tmpRow[k] = codes[k];
                                else
                                    tmpRow[k] = SelectedIndCodeArr[j];
                            }
                            dtPreView.Rows.Add(tmpRow);
                        }
                    }
                }
                else
                {
                    // Grouped by indicator: 代码 moves to column 1, and each row holds indicator,
                    // code and market, for example P,A,a then P,B,b then Q,A,a.
                    DataRow tmpRow = dtPreView.NewRow();
                    tmpRow[1] = "代码";
                    tmpRow[2] = "时间";
                    for (int i = 0; i < 4; i++)//If j==0 绘制起始日期 j==1 终止日期
                    {
                        if (i < 2)
                            tmpRow[i + 3] = selectedDate[i];
                        else if (i == 2)
                            tmpRow[i + 3] = " ... ...";
                        else
                            tmpRow[i + 3] = selectedDate[2];
                    }
                    dtPreView.Rows.Add(tmpRow);
                    for (int i = 0, iEnd = SelectedIndCodeArr.Length; i < iEnd; i++)
                    {
                        for (int j = 0, jEnd = title.Length; j < jEnd; j++)
                        {
                            string[] codes = title[j].Split(new char[] { ',' });
                            tmpRow = dtPreView.NewRow();
                            for (int k = 0; k < 3; k++)
                            {
                                if (k == 0)
                                    tmpRow[k] = SelectedIndCodeArr[i];
                                else
                                    tmpRow[k] = codes[k - 1];
                            }
                            dtPreView.Rows.Add(tmpRow);
                        }
                    }
                }
            }
            #endregion
            // Binding replaces the grid's columns, so the width loop has to run after it.
            gv_PreView.DataSource = dtPreView;
            for (int c = 0, cEnd = gv_PreView.Columns.Count; c < cEnd; c++)
            {
                gv_PreView.Columns[c].Width = 70;
            }

            // Rows added to the bound DataTable appear in the grid, so this pads it to 15 visible
            // rows. Example: 7 layout rows get 8 blank rows; 15 or more rows get none.
            for (int r = 0, rEnd = 15 - gv_PreView.Rows.Count; r < rEnd; r++)
            {
                DataRow newRow = dtPreView.NewRow();
                dtPreView.Rows.Add(newRow);
            }
        }

        /// <summary>
        /// Fills the passed array with new unnamed columns and adds them in order. Callers size the
        /// table by the array length and address columns by index, and the caller's array ends up
        /// holding the created columns.
        /// </summary>
        private DataTable CreateDataTableByColumns(DataColumn[] columns)
        {
            DataTable dtPreView = new DataTable();
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i] = new DataColumn();
                dtPreView.Columns.Add(columns[i]);
            }
            return dtPreView;
        }

        /// <summary>
        /// Returns three date labels for the preview in the output format. When ascending is
        /// chosen: begin, the day after begin, end. Otherwise: end, the day after begin, begin.
        /// </summary>
        private string[] GetSelectedDateRange()
        {
            string[] selectedDate = new string[3];
            DateTime beginDate = control_DateRange1.BeginDate;
            DateTime endDate = control_DateRange1.EndDate;
            if (rbtn_Fmat_timeAsc.Checked)
            {
                selectedDate[0] = FormatDateTime(beginDate);
                selectedDate[1] = FormatDateTime(beginDate.AddDays(1));
                selectedDate[2] = FormatDateTime(endDate);
            }
            else
            {
                selectedDate[0] = FormatDateTime(endDate);
                selectedDate[1] = FormatDateTime(beginDate.AddDays(1));
                selectedDate[2] = FormatDateTime(beginDate);
            }
            return selectedDate;
        }

        /// <summary>
        /// Parses a date string and returns it as an int in yyyyMMdd form. If parsing fails,
        /// dateTime keeps MinValue and the result is 10101.
        /// </summary>
        private int FormatDate(string dtime)
        {
            DateTime dateTime = DateTime.MinValue;
            DateTime.TryParse(dtime, out dateTime);
            return int.Parse(dateTime.ToString("yyyyMMdd"));
        }

        /// <summary>
        /// Formats the date with dashes when YYYY-MM-DD is chosen, and as eight digits otherwise.
        /// Both forms sort correctly as strings, which the worker's dayList.Sort() relies on. The
        /// date string is part of the dictionary keys, so keys and later lookups must be built with
        /// the same setting.
        /// </summary>
        private string FormatDateTime(DateTime dtime)
        {
            if (rbtn_Fmat_yyyy_MM_dd.Checked)
            {
                return dtime.ToString("yyyy-MM-dd");
            }
            else
            {
                return dtime.ToString("yyyyMMdd");
            }
        }

        /// <summary>
        /// Maps each security type enum name to the QuoteInd entries of that category whose Ids are
        /// selected. For each chosen security the type comes from its numeric code in column 3; for
        /// each selected indicator, the first entry with the same Id in dicInd under that name is
        /// taken. Indicators that the category does not list are left out, and a type with no
        /// dicInd key gets an empty list.
        /// </summary>
        private EMDictionary<string, List<QuoteInd>> GetSelectedInd()
        {
            EMDictionary<string, List<QuoteInd>> dicCodeInd = new EMDictionary<string, List<QuoteInd>>(5);
            DataTable selectedCodes = importBK.CurrentSectorView.ToTable();
            if (selectedCodes.Rows.Count == 0)
                throw new Exception("未发现选择的证券");
            for (int i = 0; i < selectedCodes.Rows.Count; i++)
            {
                DataRow sRow = selectedCodes.Rows[i];
                // A null type name from GetSecuTypeByCode goes to the default case and becomes
                // General.
                em_SecuType type = GetSecuTypeEnum(GetSecuTypeByCode(int.Parse(sRow[3].ToString())));
                List<QuoteInd> allSecIndList;
                List<QuoteInd> curSecIndList = new List<QuoteInd>();
                for (int j = 0, jEnd = this.indSelected.Count; j < jEnd; j++)
                {
                    if (dicInd.TryGetValue(type.ToString(), out allSecIndList))
                    {
                        foreach (var item in allSecIndList)
                        {
                            if (item.Id == indSelected[j].Id)
                            {
                                curSecIndList.Add(item);
                                break;
                            }
                        }
                    }
                }
                dicCodeInd.Add_Custom(type.ToString(), curSecIndList, true);
            }
            return dicCodeInd;
        }

        /// <summary>
        /// Maps a type-file name to the enum. Any other name, including 指数 and null, gives General;
        /// GetTargetInd, by contrast, has a separate Index case.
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
                default:
                    return em_SecuType.General;
            }
        }

        /// <summary>
        /// Returns the indicator codes of the first min(count, n) selected indicators, looked up in
        /// the cache by their day function name. A failed lookup leaves that slot null. Throws when
        /// nothing is selected.
        /// </summary>
        private string[] GetSelectedIndCode(List<QuoteInd> indSelected, int count)
        {
            if (indSelected.Count == 0)
                throw new Exception("未发现选择的指标");
            int length = indSelected.Count > count ? count : indSelected.Count;
            string[] selectedIndCodes = new string[length];
            IndicatorFunc func;
            for (int i = 0; i < length; i++)
            {
                func = CacheManager.Instance.GetIndicatorIDByFunc(indSelected[i].FuncName);
                if (func != null)
                    selectedIndCodes[i] = func.FuncIndicatorCode;
            }
            return selectedIndCodes;
        }

        /// <summary>
        /// Uses the same limit as GetSelectedIndCode but returns Chinese names. Example: with three
        /// indicators selected and count 2, only the first two names are returned. Throws when the
        /// list is empty.
        /// </summary>
        private string[] GetSelectedInd(List<QuoteInd> indSelected, int count)
        {
            if (indSelected.Count == 0)
                throw new Exception("未发现选择的指标");
            int length = indSelected.Count > count ? count : indSelected.Count;
            string[] selectedIndCodes = new string[length];
            for (int i = 0; i < length; i++)
            {
                selectedIndCodes[i] = string.Format("{0}", indSelected[i].ChiName);
            }
            return selectedIndCodes;
        }

        /// <summary>
        /// Reads the picker's current view, takes its first min(count, rows) rows and formats each
        /// as 'code,market,type', where type is the enum name from GetSecuTypeEnum. Throws when no
        /// security is chosen.
        /// </summary>
        private string[] GetSelectedCode(DataTable dataTable, int count)
        {
            DataTable selectedCodes = importBK.CurrentSectorView.ToTable();
            if (selectedCodes.Rows.Count == 0)
                throw new Exception("未发现选择的证券");
            int length = selectedCodes.Rows.Count > count ? count : selectedCodes.Rows.Count;
            string[] selectedCodeArr = new string[length];
            for (int i = 0; i < length; i++)
            {
                DataRow sRow = selectedCodes.Rows[i];
                selectedCodeArr[i] = string.Format("{0},{1},{2}", sRow[0], sRow[1], GetSecuTypeEnum(GetSecuTypeByCode(int.Parse(sRow[3].ToString()))).ToString());
            }
            return selectedCodeArr;
        }

        /// <summary>
        /// Starts the export. It copies the sheet choice, hides the wizard, queues
        /// QueryHistoryQuote on the thread pool and shows the progress dialog modally. ShowDialog
        /// blocks this handler until that dialog closes, and then the wizard closes.
        /// </summary>
        private void btnFin_Click(object sender, EventArgs e)
        {
            CurrentSheetChecked = rbtn_CurrentSheet.Checked;
            ExcelAddress = txtSheetAddress.Text;
            Visible = false;
            ThreadDialogWithProcess threadDialogWithProcess;
            // InstaceThreadInfoClass creates the dialog before the work is queued, so the worker
            // receives the same instance through ThreadInfoClass.ShowForm.
            ThreadPool.QueueUserWorkItem(QueryHistoryQuote, InstaceThreadInfoClass(out threadDialogWithProcess));
            threadDialogWithProcess.ShowDialog();
            Close();
        }

        /// <summary>
        /// Worker that runs on a thread-pool thread. Phase 1 builds two maps from the chosen
        /// securities and the selected indicators: dicRequest by type and code, and the local
        /// dicInd by indicator. Phase 2 queries data for each type. Phase 3 turns the result into a
        /// day list and a value map and lays out the final table. Phase 4 writes the table to
        /// Excel, colours the 涨跌 columns or rows, merges repeated header cells and adds the foot.
        /// Any exception is logged and reported as 查询失败, and the progress dialog is ended either
        /// way.
        /// </summary>
        private void QueryHistoryQuote(object parms)
        {
            ThreadDialogWithProcess form = InitializeThreadForm(parms);
            try
            {
                form.SetDisplayText("正在初始化……");
                form.StepTo(1);
                // Maps type name from the type file → code key 'code|market' → list of
                // 'indicatorCode|chineseName' keys. The security-grouped layouts read it.
                EMDictionary<string, Dictionary<string, List<string>>> dicRequest = new EMDictionary<string, Dictionary<string, List<string>>>(5);
                // Maps indicator key → list of 'code|market'. The indicator-grouped layouts read
                // it. This local hides the dicInd field; GetTargetInd, called below, still reads
                // the field.
                EMDictionary<string, List<string>> dicInd = new EMDictionary<string, List<string>>(indSelected.Count);//指标数组放入
                string secuType;
                //按类型将证券选择结果分类
                Dictionary<string, List<int>> dicSecuType = LoadSecuTypesAll(SecuTypeFilePath);
                DataTable selectedCode = importBK.CurrentSectorView.ToTable();
                foreach (DataRow row in selectedCode.Rows)
                {
                    // A non-numeric value in column 3 makes int.Parse throw, which ends the whole
                    // export through the outer catch.
                    secuType = GetSecuTypeByCode(int.Parse(row[3].ToString()));
                    Dictionary<string, List<string>> curDicCodeInd;
                    if (!dicRequest.TryGetValue(secuType, out curDicCodeInd))
                    {
                        curDicCodeInd = new Dictionary<string, List<string>>(10);
                    }
                    List<string> indList;
                    string code = string.Format("{0}|{1}", row[0].ToString(), row[1].ToString());
                    if (!curDicCodeInd.TryGetValue(code, out indList))
                    {
                        indList = new List<string>(10);
                    }
                    IndicatorFunc tmpInd;
                    foreach (var ind in indSelected)
                    {
                        // Each selected indicator is resolved through the security's own category
                        // list and the chosen period; if that category does not list it, null
                        // comes back and it is skipped. Range is not checked for this map, so
                        // every indicator that resolves becomes a column for the code.
                        tmpInd = GetTargetInd(secuType, ind);
                        if (tmpInd != null)
                        {
                            string indKey = string.Format("{0}|{1}", tmpInd.FuncIndicatorCode, tmpInd.FuncChiName);
                            if (!indList.Contains(indKey))
                                indList.Add(indKey);
                        }
                    }

                    // Written back on every row because new dictionaries and lists are created the
                    // first time a key is seen. A code chosen twice reuses its list, and Contains
                    // keeps the keys in it unique.
                    curDicCodeInd[code] = indList;
                    dicRequest[secuType] = curDicCodeInd;
                }
                //指标按范围将证券类型放入
                foreach (var itemInd in indSelected)
                {
                    // Second pass: the same resolution per security, but a code is listed under an
                    // indicator only when the range rule below allows it. The pairs here are
                    // therefore a subset of those in dicRequest.
                    string range = itemInd.UseRange;
                    foreach (DataRow row in selectedCode.Rows)
                    {
                        string secuCodeType = string.Format("{0}|{1}", row[0].ToString(), row[1].ToString());//代码，市场代码
                        secuType = GetSecuTypeByCode(int.Parse(row[3].ToString()));//类型                    
                        IndicatorFunc tmpInd = GetTargetInd(secuType, itemInd);//不同类型的证券，对应同一指标的值是不同的，所以不能在循环外取指标。
                        if (tmpInd != null)
                        {
                            List<string> curCodeTypes;
                            string indKey = string.Format("{0}|{1}", tmpInd.FuncIndicatorCode, tmpInd.FuncChiName);
                            if (!dicInd.TryGetValue(indKey, out curCodeTypes))
                            {
                                curCodeTypes = new List<string>(0);
                            }

                            // An indicator lists a security only when its range is General or
                            // equals that security's type key. The type name from the type file is
                            // converted to that English key before comparing.
                            if (range == "General" || GetSecuTypeCodeEn(secuType) == range)
                                if (!curCodeTypes.Contains(secuCodeType))
                                    curCodeTypes.Add(secuCodeType);
                            // Stored even when the range rule adds nothing, so an indicator key
                            // can map to an empty list.
                            dicInd[indKey] = curCodeTypes;
                        }
                    }
                }
                form.SetDisplayText("正在查询数据……");
                form.StepTo(2);
                // Sends one query per security type and collects the returned tables, each named
                // by an indicator code.
                DataSet resultSource = GetDataSet();
                form.SetDisplayText("正在生成格式……");
                form.StepTo(3);
                Dictionary<string, string> dicResult = new Dictionary<string, string>();
                List<string> dayList = new List<string>();
                // Fills dicResult with 'indicatorCode|day|code' keys and dayList with each day
                // once, in the current output date format.
                CreateDicResult(resultSource, dicResult, dayList);
                // A string sort puts both yyyy-MM-dd and yyyyMMdd in date order; reversing the
                // list gives the descending choice.
                dayList.Sort();
                if (rbtn_Fmat_timeDesc.Checked) dayList.Reverse();
                // Builds the final table in the layout chosen on page 4. The radio buttons are
                // read at this point, while the worker runs, and not when 完成 was clicked.
                DataTable dtPreView = AppendDataSet(dicRequest, dicInd, dayList, dicResult);
                var arr = calcuation.ConvertDataTableToArray(dtPreView);
                form.SetDisplayText("正在填充……");
                form.StepTo(4);
                Range topLetftCell = null;
                // For the current sheet, an address typed or picked on page 4 is tried first. An
                // empty address, or one that gives null, falls back to the cell from
                // CreateActivateSingleCell.
                if (CurrentSheetChecked)
                {
                    if (!string.IsNullOrEmpty(ExcelAddress))
                    {
                        topLetftCell = ExcelHelper.GetRangeFromAddress(new List<string>() { ExcelAddress });
                    }
                    if (topLetftCell == null)
                    {
                        topLetftCell = ExcelHelper.CreateActivateSingleCell();
                    }
                }
                else
                {
                    // Otherwise a new sheet named 历史行情 is created and the output starts at its A1.
                    Worksheet newSheet = ExcelHelper.CreateNewWorkSheet("历史行情");
                    topLetftCell = newSheet.get_Range("A1", Type.Missing);
                }
                // curentRange keeps the single top-left cell for the merge pass; topLetftCell is
                // widened below to the whole block.
                var curentRange = topLetftCell;
                // Extends the start cell to exactly the array's size: down rows-1 and right
                // cols-1. Example: starting at B3 with a 10×5 array gives B3:F12.
                topLetftCell = topLetftCell.Application.get_Range(topLetftCell, ExcelHelper.NextCell(ExcelHelper.NextCell(topLetftCell, Direct.Down, arr.GetLength(0) - 1), Direct.Right, arr.GetLength(1) - 1));
                ExcelStockHelper.FormatRange(topLetftCell, false, false, ExcelStockHelper.DataType.None);
                ExcelHelper.FillRange(topLetftCell, arr);
                // Offsets that turn table positions into sheet positions. Example: a block that
                // starts at B3 gives tmpColTitle 1 and tmpRowTitle 2, so table row r sits on sheet
                // row r + 1 + 2.
                int tmpColTitle = topLetftCell.Column - 1;
                int tmpRowTitle = topLetftCell.Row - 1;
                List<int> rowList = new List<int>(); //变化指标的行索引
                List<int> colList = new List<int>(); //变化指标的列索引
                // Finds 涨跌 headers: columns in the names-in-rows layout, rows in the
                // names-in-columns layout.
                CheckChangeIndex(dtPreView, rowList, colList);
                if (rowList.Count > 0)
                {
                    for (int i = 0; i < rowList.Count; i++)
                    {
                        // In the names-in-columns layout, the values of a found row start at table
                        // column 3, the first day column, which is sheet column number 4 +
                        // tmpColTitle. Example with the block at B3 and table row 5: column number
                        // 5 and sheet row 5 + 1 + 2 = 8.
                        string cell1 = string.Format("{0}{1}", calcuation.GetColumnName(4 + tmpColTitle), (rowList[i] + 1 + tmpRowTitle));
                        string cell2 = string.Format("{0}{1}", calcuation.GetColumnName(dtPreView.Columns.Count + 1 + (4 + tmpColTitle)), (rowList[i] + 1 + tmpRowTitle));
                        var rng = ExcelGlobal.CurrentWorksheet.get_Range(cell1, cell2);
                        ExcelStockHelper.FormatConditionCellStyleRedAndBlue(rng);
                    }
                }

                if (colList.Count > 0)
                {
                    for (int i = 0; i < colList.Count; i++)
                    {
                        // In the names-in-rows layout, a found column is coloured from table row
                        // 3, the first day row, to the last row, which is sheet rows 4 +
                        // tmpRowTitle to Rows.Count + tmpRowTitle. Example with the block at A1
                        // and 20 table rows: rows 4 to 20.
                        string col = calcuation.GetColumnName(colList[i] + tmpColTitle + 1);
                        string cell2 = string.Format("{0}{1}", col, (dtPreView.Rows.Count + tmpRowTitle));
                        string cell1 = string.Format("{0}{1}", col, (4 + tmpRowTitle));
                        var rng = ExcelGlobal.CurrentWorksheet.get_Range(cell1, cell2);
                        ExcelStockHelper.FormatConditionCellStyleRedAndBlue(rng);
                    }
                }

                #region 合并相同名称单元格

                // Excel asks for confirmation before it merges cells that hold more than one
                // value. Alerts are switched off for the merges, and the previous setting is
                // restored in finally.
                bool bOldDisplayAlerts = ExcelGlobal.Application.DisplayAlerts;
                try
                {
                    // Names-in-rows layout: in each of the first three rows, a run of equal
                    // neighbouring values, or of neighbouring empty cells, is merged across and
                    // centred. curentRange moves down one row per pass.
                    if (rbtn_Fmat_row.Checked)//按行
                    {

                        int col = arr.GetLength(1);
                        ExcelGlobal.Application.DisplayAlerts = false;
                        List<KeyValuePair<int, int>> mergeList = new List<KeyValuePair<int, int>>();
                        //循环前三行，如果相同则合并
                        Range tmpCells;
                        for (int i = 0; i <= 2; i++)
                        {
                            //横向遍历每一行
                            for (int j = 0; j < col; j++)
                            {
                                int increase = 0;
                                for (int k = j + 1; k < col; k++)
                                {
                                    if ((arr[i, j] == null && arr[i, k] == null) || (arr[i, j] != null && arr[i, k] != null && string.Equals(arr[i, j].ToString(), arr[i, k].ToString())))
                                    {
                                        increase++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                // Example: in a row A,A,A,B with j at the first A, increase is 2,
                                // so three cells starting at offset j are merged and j jumps past
                                // the run. A lone value gives increase 0 and stays as it is.
                                if (increase >= 1)
                                {
                                    mergeList.Add(new KeyValuePair<int, int>(j, increase + 1));
                                    tmpCells = curentRange.get_Offset(0, j);//合并列只会影响往右的列，而不影响行。
                                    tmpCells = tmpCells.get_Resize(1, increase + 1);//往右增加的数量
                                    tmpCells.Merge(Type.Missing);
                                    tmpCells.HorizontalAlignment = XlVAlign.xlVAlignCenter;
                                    j = j + increase;//相同项自增，将不再判断
                                }
                            }
                            curentRange = ExcelHelper.NextCell(curentRange, Direct.Down, 1);//移到下一行
                        }
                    }
                    else
                    {
                        // Names-in-columns layout: the same run merging, downward, in the first
                        // three columns; curentRange moves right one column per pass.
                        int row = arr.GetLength(0);
                        ExcelGlobal.Application.DisplayAlerts = false;
                        List<KeyValuePair<int, int>> mergeList = new List<KeyValuePair<int, int>>();
                        Range tmpCells;
                        for (int j = 0; j <= 2; j++)
                        {
                            for (int i = 0; i < row; i++)
                            {
                                int increase = 0;
                                for (int k = i + 1; k < row; k++)
                                {
                                    if ((arr[i, j] == null && arr[k, j] == null) || (arr[i, j] != null && arr[k, j] != null && string.Equals(arr[i, j].ToString(), arr[k, j].ToString())))
                                    {
                                        increase++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                if (increase >= 1)
                                {
                                    mergeList.Add(new KeyValuePair<int, int>(i, increase + 1));
                                    tmpCells = curentRange.get_Offset(i, 0);
                                    tmpCells = tmpCells.get_Resize(increase + 1, 1);
                                    tmpCells.Merge(Type.Missing);
                                    tmpCells.HorizontalAlignment = XlVAlign.xlVAlignCenter;
                                    i = i + increase;
                                }
                            }
                            curentRange = ExcelHelper.NextCell(curentRange, Direct.Right, 1);
                        }
                    }
                }
                catch (IndexOutOfRangeException e)
                {
                    LogHelper.Error(e);
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    LogHelper.Error(e);
                }
                catch (Exception e)
                {
                    LogHelper.Error(e);
                }
                finally
                {
                    ExcelGlobal.Application.DisplayAlerts = bOldDisplayAlerts;
                }
                #endregion

                // The foot goes one blank row below the data: with 10 array rows, footRow is 12.
                // The address is relative to topLetftCell, because Range.Range resolves against
                // the range it is called on.
                int footRow = arr.GetLength(0) + 2;
                var footRange = topLetftCell.get_Range("A" + footRow, "A" + footRow);
                ExcelHelper.SetRangeFoot(footRange);
            }
            catch (Exception e)
            {
                // Any failure in phases 1 to 4 ends up here. Cells that were already written stay
                // in the sheet.
                LogHelper.Error(e);
                MessageBox.Show("查询失败");
            }
            finally
            {
                // Runs after success and failure alike, so the progress dialog is ended in both
                // cases.
                if (form != null)
                {
                    form.End();
                }
            }
        }

        public string RangeAddress(Range rng)
        {
            // Returns the range's A1 address in the local language, without $ signs.
            return rng.get_AddressLocal(false, false, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
        }

        /// <summary>
        /// 检查涨跌指标的行列索引
        /// </summary>
        /// <param name="resultTable"></param>
        /// <param name="rowList"></param>
        /// <param name="colList"></param>
        private void CheckChangeIndex(DataTable resultTable, List<int> rowList, List<int> colList)
        {
            // Scans the final table for cells that contain 涨跌. Names in rows: looks in rows 0 to
            // 2, the header rows, and records column indexes; setting i to 2 ends the outer loop
            // once a row has a match, but the rest of that row is still scanned. Names in columns:
            // looks in columns 0 to 2 of every row and records row indexes; setting j to 2 stops
            // scanning that row after its first match.
            int rowCount = resultTable.Rows.Count;
            int colCount = resultTable.Columns.Count;
            if (rbtn_Fmat_row.Checked)//按行
            {
                for (int i = 0; i < 3; i++)//遍历所有行，只有第0，1，2行包含'涨跌'才记索引
                {
                    DataRow dr = resultTable.Rows[i];
                    for (int j = 0; j < colCount; j++)
                    {
                        if (!colList.Contains(j) && dr[j].ToString().Contains("涨跌"))
                        {
                            colList.Add(j);
                            i = 2;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < rowCount; i++)//遍历所有行，只有第0，1，2列包含'涨跌'才记索引
                {
                    DataRow dr = resultTable.Rows[i];
                    for (int j = 0; j < 3; j++)
                    {
                        if (!rowList.Contains(i) && dr[j].ToString().Contains("涨跌"))
                        {
                            rowList.Add(i);
                            j = 2;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the progress dialog from the ThreadInfoClass passed to the worker and sets it up
        /// for four steps, matching StepTo(1) to StepTo(4) in QueryHistoryQuote.
        /// </summary>
        private static ThreadDialogWithProcess InitializeThreadForm(object parms)
        {
            ThreadInfoClass ric = parms as ThreadInfoClass;
            ThreadDialogWithProcess form = (ThreadDialogWithProcess)ric.ShowForm;
            const int steps = 4;
            form.SetupThread(0, steps);
            return form;
        }

        /// <summary>
        /// Creates the progress dialog and wraps it in the ThreadInfoClass that becomes the
        /// worker's state object. The dialog is also returned through the out parameter so
        /// btnFin_Click can call ShowDialog on it.
        /// </summary>
        private static ThreadInfoClass InstaceThreadInfoClass(out ThreadDialogWithProcess threadDialogWithProcess)
        {
            threadDialogWithProcess = new ThreadDialogWithProcess();
            threadDialogWithProcess.Text = "正在生成历史行情……";
            ThreadInfoClass ric = new ThreadInfoClass
            {
                ShowForm = threadDialogWithProcess,
                Params = "123"
            };
            return ric;
        }

        /// <summary>
        /// 创建dic对象
        /// </summary>
        /// <param name="dsSource"></param>
        /// <param name="dicResult">
        /// key：indID"|"time"|"code
        /// </param>
        /// <param name="dayList">不重复的日期</param>
        private void CreateDicResult(DataSet dsSource, Dictionary<string, string> dicResult, List<string> dayList)
        {
            // Each result table is named by an indicator code, and its rows hold the code in
            // column 0, the date in column 1 and the value in column 2. Dates are reformatted with
            // FormatDateTime so that both dayList and the keys match what GetValueFromDic builds.
            // When a key appears twice, the first value is kept.
            string key = string.Empty;
            string value;
            string time;
            int index = 0;
            foreach (DataTable table in dsSource.Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    time = FormatDateTime(DateTime.Parse(row[1].ToString()));
                    // Dates are collected from every result table, each date once.
                    if (!dayList.Contains(time))//为了保证顺序稳定，避免过多的判断，在第一次的时候添加时间列
                    {
                        dayList.Add(time);
                    }
                    // Example: indicator code X, day d and code C give the key 'X|d|C'.
                    key = string.Format("{0}|{1}|{2}", table.TableName, time, row[0]);//indID time code
                    if (!dicResult.TryGetValue(key, out value))
                    {
                        dicResult.Add(key, row[2].ToString());
                    }
                }
                index++;
            }
        }

        /// <summary>
        /// Collects the distinct values of column 0 and sorts them as strings.
        /// </summary>
        private List<string> CreateTradeDay(DataTable dataTable)
        {
            List<string> tradeDay = new List<string>(100);
            foreach (DataRow dr in dataTable.Rows)
            {
                if (!tradeDay.Contains(dr[0].ToString()))
                {
                    tradeDay.Add(dr[0].ToString());
                }
            }
            tradeDay.Sort();
            return tradeDay;
        }

        /// <summary>
        /// Builds one query script per security type and merges all results into one DataSet.
        /// GetRequest groups the codes from column 0 of the chosen securities by type name.
        /// GetIndicatorBySecuType returns that type's indicator codes and the matching QuoteInd
        /// entries as parallel lists, so inds[j] describes indicators[j]. A script starts with a
        /// header line, a $name line listing all indicator codes and a $secucode line listing all
        /// codes, then has one $TableName line per indicator, with parameters that depend on type
        /// and Id.
        /// </summary>
        private DataSet GetDataSet()
        {
            Dictionary<string, List<string>> dicCodeTypes = GetRequest(LoadSecuTypesAll(SecuTypeFilePath), importBK.CurrentSectorView.ToTable());//证券类型,代码
            Dictionary<string, string> dicRequestIndicates = new Dictionary<string, string>(dicCodeTypes.Keys.Count);
            StringBuilder sb;
            List<QuoteInd> inds;
            List<string> indicators;
            for (int i = 0, iEnd = dicCodeTypes.Keys.Count; i < iEnd; i++)
            {
                sb = new StringBuilder();
                string secuType = dicCodeTypes.Keys.ElementAt(i);
                //指标
                inds = new List<QuoteInd>(20);
                indicators = GetIndicatorBySecuType(secuType, inds);//指标
                // The branch is chosen per indicator by type and Id. Ids up to 120 for types other
                // than 债券 and 指数 carry the adjustment flag; Ids 211 to 215 carry only the date
                // span; 债券 uses the -fun header with start, end and extra parameters; 指数 uses the
                // date span. Each branch writes the header when the builder is still empty, so the
                // first branch that appends decides which header the script gets.
                for (int j = 0, jEnd = indicators.Count; j < jEnd; j++)
                {
                    //技术指标
                    if (inds[j].Id <= 120 && secuType != "债券" && secuType != "指数")
                    {
                        if (sb.Length == 0)
                        {
                            sb.Append("$-quote" + Environment.NewLine
                                + string.Format("$name={0}" + Environment.NewLine, AppendListToString(indicators))
                                + string.Format("$secucode={0}" + Environment.NewLine, AppendListToString(dicCodeTypes[secuType])));
                        }
                        // Example line for 不复权:
                        // '$TableName=<code>,TradeDate=<begin>~<end>,AdjustFlag=1'. The dates here
                        // are always yyyy-MM-dd, whatever output format is chosen.
                        sb.Append(
                        string.Format(
                        "$TableName={1},TradeDate={2}~{3},AdjustFlag={4}" + Environment.NewLine
                        , Environment.NewLine, indicators[j]
                        , control_DateRange1.BeginDate.ToString("yyyy-MM-dd")
                        , control_DateRange1.EndDate.ToString("yyyy-MM-dd")
                        , GetFQ()));
                    }
                    //股票
                    if (inds[j].Id >= 211 && inds[j].Id <= 215)
                    {
                        if (sb.Length == 0)
                        {
                            sb.Append("$-quote" + Environment.NewLine
                                + string.Format("$name={0}" + Environment.NewLine, AppendListToString(indicators))
                                + string.Format("$secucode={0}" + Environment.NewLine, AppendListToString(dicCodeTypes[secuType])));
                        }
                        sb.Append(
                        string.Format("$TableName={1},TradeDate={2}~{3}" + Environment.NewLine
                        , Environment.NewLine, indicators[j]
                        , control_DateRange1.BeginDate.ToString("yyyy-MM-dd")
                        , control_DateRange1.EndDate.ToString("yyyy-MM-dd")));
                    }
                    //债券
                    if (secuType == "债券")
                    {
                        // Bond scripts start with $-fun instead of $-quote and name their dates
                        // StartDate and EndDate.
                        if (sb.Length == 0)
                        {
                            sb.Append("$-fun" + Environment.NewLine
                                + string.Format("$name={0}" + Environment.NewLine, AppendListToString(indicators))
                                + string.Format("$secucode={0}" + Environment.NewLine, AppendListToString(dicCodeTypes[secuType])));
                        }
                        // Ids below 9 get a sixth parameter; the other Ids stop after the fifth.
                        if (inds[j].Id < 9)
                        {
                            sb.Append(
                            string.Format(
                            "$TableName={1},StartDate={2},EndDate={3},ComputingCycle={4},type={5}" + Environment.NewLine
                            , Environment.NewLine, indicators[j]
                            , control_DateRange1.BeginDate.ToString("yyyy-MM-dd")
                            , control_DateRange1.EndDate.ToString("yyyy-MM-dd")
                            , GetBandPriceType()
                            , GetDateStep()));
                        }
                        else
                        {
                            sb.Append(
                            string.Format(
                            "$TableName={1},StartDate={2},EndDate={3},ComputingCycle={4}" + Environment.NewLine
                            , Environment.NewLine, indicators[j]
                            , control_DateRange1.BeginDate.ToString("yyyy-MM-dd")
                            , control_DateRange1.EndDate.ToString("yyyy-MM-dd")
                            , GetBandPriceType()));
                        }

                    }
                    //指数
                    if (secuType == "指数")
                    {
                        if (sb.Length == 0)
                        {
                            sb.Append("$-quote" + Environment.NewLine
                                + string.Format("$name={0}" + Environment.NewLine, AppendListToString(indicators))
                                + string.Format("$secucode={0}" + Environment.NewLine, AppendListToString(dicCodeTypes[secuType])));
                        }
                        sb.Append(string.Format(
                        "$TableName={1},TradeDate={2}~{3}"
                        + Environment.NewLine, Environment.NewLine,
                        indicators[j],
                        control_DateRange1.BeginDate.ToString("yyyy-MM-dd"),
                        control_DateRange1.EndDate.ToString("yyyy-MM-dd")));
                    }
                }
                // One script per type. Add would throw on a duplicate key, but the keys come from
                // GetRequest's dictionary and are distinct.
                dicRequestIndicates.Add(secuType, sb.ToString());
            }
            DataSet dsResult = new DataSet();
            foreach (var key in dicRequestIndicates.Keys)
            {
                // The query result is cast with as, so a result that is not a DataSet arrives as
                // null.
                DataSet tmpSource = AppGlobal.App.DataQuery.QueryIndicate(dicRequestIndicates[key]) as DataSet;
                AppendDataSet(tmpSource, dsResult);
            }
            return dsResult;
        }

        /// <summary>
        /// Period code sent to the service: 日 1, 周 2, 月 3, otherwise (年) 4.
        /// </summary>
        private object GetDateStep()
        {
            if (rbtn_day.Checked)
                return 1;
            else if (rbtn_week.Checked)
                return 2;
            else if (rbtn_Month.Checked)
                return 3;
            else
                return 4;
        }

        /// <summary>
        /// 1：净价，2：全价
        /// 
        /// </summary>
        /// <returns></returns>
        private object GetBandPriceType()
        {
            if (rbtn_JJ.Checked)
                return 1;
            else
                return 2;
        }

        /// <summary>
        /// Gives the English category key for a type name, used to compare with QuoteInd.UseRange.
        /// 指数 and unknown names give General.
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
                default:
                    return "General";
            }
        }

        /// <summary>
        /// Adjustment code: 不复权 1, 前复权 3, otherwise (后复权) 2.
        /// </summary>
        private object GetFQ()
        {
            if (rbtn_BFQ.Checked)
                return 1;
            else if (rbtn_QFQ.Checked)
                return 3;
            else
                return 2;
        }

        /// <summary>
        /// 将查询结果添加入结果数据集
        /// </summary>
        /// <param name="tmpSource"></param>
        /// <param name="resultSource"></param>
        private void AppendDataSet(DataSet tmpSource, DataSet resultSource)
        {
            DataTable[] tmpTable = new DataTable[tmpSource.Tables.Count];
            for (int i = 0, iEnd = tmpTable.Length; i < iEnd; i++)
            {
                // Works on copies so the tables can be added to another DataSet; a table can
                // belong to only one DataSet at a time.
                tmpTable[i] = tmpSource.Tables[i].Copy();
                if (resultSource.Tables.Contains(tmpTable[i].TableName))
                {
                    // The quote service can return tables with the same name for different
                    // security types. A clash is merged into the table already held, and AddRange
                    // skips the null entry, so its rows stay reachable by indicator code.
                    resultSource.Tables[tmpTable[i].TableName].Merge(tmpTable[i]);
                    tmpTable[i] = null;
                }
            }
            resultSource.Tables.AddRange(tmpTable);
        }

        /// <summary>
        /// Snapshot of the keys in enumeration order. The header rows and the value rows of
        /// AppendDataSet both call this on the same unchanged dictionary, so the column positions
        /// line up.
        /// </summary>
        private string[] GetKeyArray(Dictionary<string, List<string>> dic)
        {
            string[] keys = new string[dic.Keys.Count];
            int i = 0;
            foreach (string key in dic.Keys)
            {
                keys[i] = key;
                i++;
            }
            return keys;
        }

        /// <summary>
        /// Lays out the final table in one of four shapes. Names in rows: column 0 holds days,
        /// three header rows give code, market and indicator name (by security) or indicator, code
        /// and market (by indicator), and then there is one row per day. Names in columns: one
        /// header row with days from column 3, then one row per pair holding code, market and
        /// indicator, or indicator, code and market, with the values across. Values come from
        /// GetValueFromDic.
        /// </summary>
        private DataTable AppendDataSet(EMDictionary<string, Dictionary<string, List<string>>> dicRequest, Dictionary<string, List<string>> dicInd, List<string> dayList, Dictionary<string, string> dicSource)
        {
            if (rbtn_Fmat_row.Checked)//1：根据webform建立data列头：
            {
                // The width comes from GetColumnsCount: one day column plus every code × indicator
                // pair in dicRequest. Example: two stocks with three indicators each give 7
                // columns.
                DataColumn[] columns = new DataColumn[GetColumnsCount(dicRequest)];
                DataTable dtPreView = CreateDataTableByColumns(columns);
                int row = 0;
                // colIndex starts at 1 because column 0 holds the day, and it is reset to 1 after
                // every row.
                int colIndex = 1;
                if (rbtn_Fmat_CodeGroup.Checked)//按证券分组
                {
                    for (int i = 0; i < 3; i++)//创建前三行'代码 指标 时间
                    {
                        //Dic<证券类型：Dic<代码:指标>>
                        DataRow tmpRow = dtPreView.NewRow();
                        foreach (string key in dicRequest.Keys)
                        {
                            string secuType = key;
                            Dictionary<string, List<string>> dicCodeInd = dicRequest[secuType];//证券：指标代码
                            string[] tmpKeyCodes = GetKeyArray(dicCodeInd);
                            List<string> indCodes = null;
                            for (int j = 0, jEnd = tmpKeyCodes.Length; j < jEnd; j++)
                            {
                                string[] codes = tmpKeyCodes[j].Split(new char[] { '|' });
                                indCodes = dicCodeInd[tmpKeyCodes[j]];
                                for (int k = 0, kEnd = indCodes.Count; k < kEnd; k++)
                                {
                                    if (i < 2)
                                    {
                                        // Rows 0 and 1 repeat the code and the market once per
                                        // indicator of that code, which gives the equal neighbours
                                        // that the worker later merges.
                                        tmpRow[colIndex] = codes[i];
                                    }
                                    else
                                    {
                                        string[] inds = indCodes[k].Split(new char[] { '|' });
                                        // Row 2 holds the Chinese name, the part after '|' in the
                                        // indicator key.
                                        tmpRow[colIndex] = inds[1];
                                    }
                                    colIndex++;
                                }
                            }
                        }
                        colIndex = 1;
                        dtPreView.Rows.Add(tmpRow);
                    }
                    //逐行添加日期及相应的指标值
                    foreach (string item in dayList)
                    {
                        string day = item;
                        DataRow tmpRow = dtPreView.NewRow();
                        tmpRow[0] = day;
                        foreach (string key in dicRequest.Keys)
                        {
                            string secuType = key;
                            Dictionary<string, List<string>> dicCodeInd = dicRequest[secuType];//证券：指标代码
                            string[] tmpKeyCodes = GetKeyArray(dicCodeInd);
                            List<string> indCodes = null;
                            for (int j = 0, jEnd = tmpKeyCodes.Length; j < jEnd; j++)
                            {
                                string[] codes = tmpKeyCodes[j].Split(new char[] { '|' });
                                indCodes = dicCodeInd[tmpKeyCodes[j]];
                                for (int k = 0, kEnd = indCodes.Count; k < kEnd; k++)
                                {
                                    string[] inds = indCodes[k].Split(new char[] { '|' });
                                    // The lookup uses only the code part; the market is not part
                                    // of the result key.
                                    tmpRow[colIndex] = GetValueFromDic(day, codes[0], inds[0], dicSource);
                                    colIndex++;
                                }
                            }
                        }
                        dtPreView.Rows.Add(tmpRow);
                        colIndex = 1;
                    }
                }
                else
                {
                    // Indicator grouping reads the local dicInd from QueryHistoryQuote. Its pairs
                    // are a subset of those in dicRequest, so the column count above is enough,
                    // and columns on the right that are not used stay empty.
                    for (int i = 0; i < 3; i++)
                    {
                        DataRow tmpRow = dtPreView.NewRow();
                        foreach (string t in dicInd.Keys)// 指标遍历
                        {
                            string indCode = t;
                            List<string> secuCodes = dicInd[indCode];//Dic<指标，证券列表>  证券列表{'000001.SZ','000002.SZ']
                            foreach (string t1 in secuCodes)
                            {
                                string codes = t1;
                                if (i == 0)
                                {
                                    string[] inds = indCode.Split(new char[] { '|' });
                                    tmpRow[colIndex] = inds[1];
                                }
                                else
                                {
                                    string[] curCodes = codes.Split(new char[] { '|' });
                                    // Row 1 takes the code and row 2 the market from
                                    // 'code|market'.
                                    tmpRow[colIndex] = curCodes[i - 1];
                                }
                                colIndex++;
                            }
                        }
                        colIndex = 1;
                        dtPreView.Rows.Add(tmpRow);
                    }
                    //逐行添加日期及相应的指标值
                    foreach (string item in dayList)
                    {
                        string day = item;
                        DataRow tmpRow = dtPreView.NewRow();
                        tmpRow[0] = day;
                        foreach (string t in dicInd.Keys)// 指标遍历
                        {
                            string indCode = t;
                            string[] inds = indCode.Split(new char[] { '|' });
                            List<string> secuCodes = dicInd[indCode];//Dic<指标，证券列表>  证券列表{'000001.SZ','000002.SZ']
                            foreach (string t1 in secuCodes)
                            {
                                string codes = t1;
                                string[] curCodes = codes.Split(new char[] { '|' });
                                tmpRow[colIndex] = GetValueFromDic(day, curCodes[0], inds[0], dicSource);
                                colIndex++;
                            }
                        }
                        dtPreView.Rows.Add(tmpRow);
                        colIndex = 1;
                    }
                }
                return dtPreView;
            }
            // Names-in-columns layouts: columns 0 to 2 hold labels and the days start at column 3,
            // so the table needs dayList.Count + 3 columns.
            int i1 = 3;//默认从第四个列开始添加数据。
            DataColumn[] theColumns = new DataColumn[dayList.Count + 3];
            DataTable theTable = CreateDataTableByColumns(theColumns);
            // The first row holds only the days, from column 3; columns 0 to 2 stay empty.
            DataRow theRow = CreateFirstRow(theTable, dayList);
            theTable.Rows.Add(theRow);
            if (rbtn_Fmat_CodeGroup.Checked)
            {
                //按cell放置数据，仅处理时间列。
                foreach (var key in dicRequest.Keys)//逐证券类型遍历
                {
                    string secuType = key;
                    Dictionary<string, List<string>> dicCodeInd = dicRequest[secuType];//证券：指标代码
                    string[] tmpKeyCodes = GetKeyArray(dicCodeInd);
                    List<string> indCodes = null;
                    for (int j = 0, jEnd = tmpKeyCodes.Length; j < jEnd; j++)
                    {
                        string[] codes = tmpKeyCodes[j].Split(new char[] { '|' });
                        indCodes = dicCodeInd[tmpKeyCodes[j]];
                        for (int k = 0, kEnd = indCodes.Count; k < kEnd; k++)
                        {
                            string[] inds = indCodes[k].Split(new char[] { '|' });
                            DataRow row = theTable.NewRow();
                            row[0] = codes[0];
                            row[1] = codes[1];
                            row[2] = inds[1];
                            foreach (string item in dayList)
                            {
                                string day = item;
                                // i1 walks the day columns and is reset to 3 for the next row.
                                row[i1] = GetValueFromDic(day, codes[0], inds[0], dicSource);
                                i1++;
                            }
                            i1 = 3;
                            theTable.Rows.Add(row);
                        }
                    }
                }

            }
            else
            {
                // Grouped by indicator: indicators in dicInd order, each followed by its listed
                // securities. An indicator with an empty list adds no rows.
                foreach (string key in dicInd.Keys)
                {
                    string indCode = key;
                    string[] inds = indCode.Split(new char[] { '|' });
                    List<string> secuCodes = dicInd[indCode];
                    foreach (string t in secuCodes)
                    {
                        string codes = t;
                        DataRow row = theTable.NewRow();
                        row[0] = inds[1];
                        string[] curCodes = codes.Split(new char[] { '|' });
                        row[1] = curCodes[0];
                        row[2] = curCodes[1];
                        foreach (string item in dayList)
                        {
                            string day = item;
                            row[i1] = GetValueFromDic(day, curCodes[0], inds[0], dicSource);
                            i1++;
                        }
                        theTable.Rows.Add(row);
                        i1 = 3;
                    }
                }
            }
            return theTable;
        }

        /// <summary>
        /// 创建第一行
        /// </summary>
        /// <param name="dtPreView"></param>
        /// <param name="dayList"></param>
        private DataRow CreateFirstRow(DataTable dtPreView, List<string> dayList)
        {
            // Writes each day at column j+3, so the table must have dayList.Count + 3 columns.
            DataRow row = dtPreView.NewRow();
            for (int j = 0, jEnd = dayList.Count; j < jEnd; j++)
            {
                row[j + 3] = dayList[j];
            }
            return row;
        }

        private string GetValueFromDic(string day, string secuCode, string indCode, Dictionary<string, string> dicResult)
        {
            // The key is 'indicatorCode|day|code', the same shape CreateDicResult writes. When the
            // key is missing, TryGetValue leaves value null, and null is returned.
            string value = string.Empty;
            // The day already has the FormatDateTime form used by the keys written in
            // CreateDicResult, so it is used as is.
            string key = string.Format("{0}|{1}|{2}", indCode, day, secuCode);//需要注意日期格式的变化.
            dicResult.TryGetValue(key, out value);
            return value;
        }

        private int GetColumnsCount(EMDictionary<string, Dictionary<string, List<string>>> dicCodeInd)
        {
            // For each type, adds the number of codes times the indicator count of its first code.
            // All codes of one type have the same count, because QueryHistoryQuote resolves the
            // same selected list through the same category for each of them. A type with no codes
            // adds 0, and the final +1 is the day column.
            int count = 0;
            Dictionary<string, List<string>> tmpIndDic;
            foreach (var codeKey in dicCodeInd.Keys)
            {
                tmpIndDic = dicCodeInd[codeKey];
                int tmpLentgh = 0;
                foreach (var tmpKey in tmpIndDic.Keys)
                {
                    tmpLentgh = tmpIndDic[tmpKey].Count;
                    break;
                }
                count += (tmpIndDic.Keys.Count * tmpLentgh);
            }
            return count = count + 1;
        }

        /// <summary>
        /// Another builder, which works from a DataSet of tables named by indicator code. It
        /// collects values into dicValue rows keyed by code and day and then writes them out with
        /// the AppendToDataTable helpers, choosing the layout from the same radio buttons.
        /// </summary>
        private DataTable AppendDataSet(DataSet dsSource)
        {
            EMDictionary<string, List<QuoteInd>> dicCodeInd = GetSelectedInd();// 获取每一类型股票 的指标,键为类型，值为指标对象列表
            string[] selectedCodeArr = GetSelectedCode(importBK.CurrentSectorView.ToTable(), importBK.CurrentSectorView.Count);//获取选择的股票代码列表:格式 '600001.SH,SH,em_shagu'
            string[] selectedIndNameArr = GetSelectedInd(indSelected, indSelected.Count);//获取所有选中指标的中文名称:

            //dictionary<证券类型,指标列表<指标函数名>>
            Dictionary<string, List<QuoteInd>> dicCodeIndName = new Dictionary<string, List<QuoteInd>>(5);
            string[] selectedIndCodeArr = GetSelectedIndCode(indSelected, indSelected.Count);
            string[] selectedDate = GetSelectedDateRange();
            DataTable dtPreView = null;
            EMDictionary<string, DataRow> dicValue = new EMDictionary<string, DataRow>(100);
            List<string> dayList = new List<string>();
            if (rbtn_Fmat_row.Checked)//1：根据webform建立data列头：
            {
                #region  按行排列indicator 名称，  初始化数据集对象
                DataColumn[] theColumns = new DataColumn[(selectedCodeArr.Length * selectedIndNameArr.Length + 1)];
                dtPreView = CreateDataTableByColumns(theColumns);

                List<QuoteInd> quoteIndList;
                int rowCount;
                if (rbtn_Fmat_CodeGroup.Checked)//按证券分组
                {

                    for (int i = 0; i < 3; i++)//创建前三行'代码 指标 时间
                    {
                        DataRow tmpRow = dtPreView.NewRow();
                        if (i == 0) tmpRow[0] = "代码";
                        if (i == 2) tmpRow[0] = "时间";
                        for (int j = 0, jEnd = selectedCodeArr.Length; j < jEnd; j++)//j遍历所有证券
                        {
                            if (i < 2)
                            {
                                string[] codes = selectedCodeArr[j].Split(new char[] { ',' });
                                quoteIndList = dicCodeInd[codes[2]];//获取所有指标
                                rowCount = quoteIndList.Count;
                                for (int k = 0; k < rowCount; k++)
                                {
                                    // The column for security j and indicator k is j*count + k +
                                    // 1, where count is that type's indicator count.
                                    int tempCount = (j * rowCount + k) + 1;
                                    tmpRow[tempCount] = codes[i];
                                }
                            }
                            else
                            {
                                for (int k = 0, kEnd = selectedIndNameArr.Length; k < kEnd; k++)
                                {
                                    tmpRow[(j * selectedIndNameArr.Length + k) + 1] = selectedIndNameArr[k];
                                }
                            }
                        }
                        dtPreView.Rows.Add(tmpRow);
                    }
                    //逐个证券读取指标值
                    for (int j = 0, jEnd = selectedCodeArr.Length; j < jEnd; j++)//j遍历所有证券
                    {
                        string[] codes = selectedCodeArr[j].Split(new char[] { ',' });
                        quoteIndList = dicCodeInd[codes[2]];//获取所有指标
                        for (int k = 0, kEnd = quoteIndList.Count; k < kEnd; k++)
                        {
                            // The indicator code from the cache names the result table to read; an
                            // indicator without a table in the DataSet is skipped.
                            DataTable dtInd = GetTableFromDS(CacheManager.Instance.GetIndicatorIDByFunc(quoteIndList[k].FuncName).FuncIndicatorCode, dsSource);
                            if (dtInd != null)
                            {
                                CreateDicByDt(dtPreView, dtInd, dicValue, (j * selectedIndNameArr.Length + k + 1), dayList);
                            }
                        }
                    }
                    return AppendToDataTable(dtPreView, dayList, dicValue);
                }
                else//按照指标分组
                {
                    for (int i = 0; i < 3; i++)//创建前三行'指标 代码 时间
                    {
                        DataRow tmpRow = dtPreView.NewRow();
                        if (i == 1) tmpRow[0] = "代码";
                        if (i == 2) tmpRow[0] = "时间";
                        if (i == 0)//指标列表
                        {
                            for (int j = 0, jEnd = selectedIndNameArr.Length; j < jEnd; j++)
                            {
                                for (int k = 1, kEnd = selectedCodeArr.Length; k <= kEnd; k++)
                                {
                                    tmpRow[(j * kEnd + k)] = selectedIndNameArr[j];
                                }
                            }
                        }
                        else  //去除第一行的其他代码行
                        {
                            for (int j = 0, jEnd = selectedIndNameArr.Length; j < jEnd; j++)
                            {
                                string indName = selectedIndNameArr[j];
                                for (int k = 1, kEnd = selectedCodeArr.Length; k <= kEnd; k++)
                                {
                                    string[] codes = selectedCodeArr[k - 1].Split(new char[] { ',' });
                                    tmpRow[(j * kEnd + k)] = codes[i - 1];
                                }
                            }
                        }
                        dtPreView.Rows.Add(tmpRow);
                    }
                    //逐个证券读取指标值
                    for (int j = 0, jEnd = selectedCodeArr.Length; j < jEnd; j++)
                    {
                        string[] codes = selectedCodeArr[j].Split(new char[] { ',' });
                        quoteIndList = dicCodeInd[codes[2]];
                        for (int k = 0, kEnd = quoteIndList.Count; k < kEnd; k++)
                        {
                            DataTable dtInd = GetTableFromDS(CacheManager.Instance.GetIndicatorIDByFunc(quoteIndList[k].FuncName).FuncIndicatorCode, dsSource);
                            if (dtInd != null)
                            {
                                CreateDicByDt(dtPreView, dtInd, dicValue, (j * selectedIndNameArr.Length + k + 1), dayList);
                            }
                        }
                    }
                    return AppendToDataTable(dtPreView, selectedCodeArr.Length, selectedIndNameArr.Length, dayList, dicValue);
                }

                #endregion


            }

            //2：按列排列indicator 代码，名称，
            if (rbtn_Fmat_CodeGroup.Checked)
            {
                DataColumn[] theColumns = new DataColumn[(selectedCodeArr.Length * selectedIndCodeArr.Length)];
                DataTable dtValue = CreateDataTableByColumns(theColumns);

                //数据集处理部分：创建行数据
                for (int j = 0, jEnd = selectedCodeArr.Length; j < jEnd; j++)
                {
                    for (int k = 0, kEnd = selectedIndCodeArr.Length; k < kEnd; k++)
                    {
                        DataTable dtInd = GetTableFromDS(selectedIndCodeArr[k], dsSource);
                        if (dtInd != null)
                        {
                            if (dtPreView == null)
                            {
                                DataColumn[] columns = new DataColumn[3 + (dtInd.Rows.Count / selectedCodeArr.Length)];
                                dtPreView = CreateDataTableByColumns(columns);
                            }
                            CreateDicByDt(dtValue, dtInd, dicValue, (j * selectedIndNameArr.Length + k), dayList);
                        }
                    }
                }
                return AppendToDataTable(dtPreView, selectedCodeArr, selectedIndNameArr, dayList, dicValue);
            }
            DataColumn[] theColumns1 = new DataColumn[selectedCodeArr.Length * selectedIndCodeArr.Length];
            DataTable dtIndValue = CreateDataTableByColumns(theColumns1);
            for (int j = 0, jEnd = selectedCodeArr.Length; j < jEnd; j++)
            {
                for (int k = 0, kEnd = selectedIndCodeArr.Length; k < kEnd; k++)
                {
                    DataTable dtInd = GetTableFromDS(selectedIndCodeArr[k], dsSource);
                    if (dtInd != null)
                    {
                        //该行数据集最终需要的样式显示数据集.
                        if (dtPreView == null)
                        {
                            DataColumn[] columns = new DataColumn[(3 + dtInd.Rows.Count / (selectedCodeArr.Length))];
                            dtPreView = CreateDataTableByColumns(columns);
                        }

                        CreateDicByDt(dtIndValue, dtInd, dicValue, (j * selectedIndNameArr.Length + k), dayList);
                    }
                }
            }
            return AppendToDataTable1(dtPreView, selectedCodeArr, selectedIndNameArr, dayList, dicValue);
        }

        /// <summary>
        /// Names-in-columns writer grouped by indicator: after the day header row, one row per
        /// indicator and security, filled with the values found under 'code|day' at that pair's
        /// index.
        /// </summary>
        private DataTable AppendToDataTable1(DataTable dtPreView, string[] selectedCode, string[] selectedInd, List<string> dayList, EMDictionary<string, DataRow> dicValue)
        {
            dayList.Sort();
            AddTableTitle(dtPreView, dayList);
            int indIndex;
            DataRow newRow, value;
            DataRow title = dtPreView.Rows[0];
            for (int i = 0, iEnd = selectedInd.Length; i < iEnd; i++)//按证券类型遍历
            {
                for (int j = 0, jEnd = selectedCode.Length; j < jEnd; j++)
                {
                    string[] secuCodeType = selectedCode[j].Split(new char[] { ',' });
                    indIndex = i * (selectedCode.Length) + j;
                    newRow = dtPreView.NewRow();
                    newRow[0] = selectedInd[i];
                    newRow[1] = secuCodeType[0];
                    newRow[2] = secuCodeType[1];
                    for (int k = 0, kEnd = dayList.Count; k < kEnd; k++)
                    {
                        // The day is read back from the title row and formatted again, so the key
                        // matches what CreateDicByDt wrote with FormatDateTime.
                        string key = string.Format("{0}|{1}", secuCodeType[0], FormatDateTime(DateTime.Parse(title[k + 3].ToString())));
                        if (dicValue.TryGetValue(key, out value))
                            newRow[k + 3] = value[indIndex];
                    }
                    dtPreView.Rows.Add(newRow);
                }
            }
            return dtPreView;
        }

        /// <summary>
        /// Same as AppendToDataTable1, but the rows go security first and then indicator, matching
        /// the index i*indicatorCount + j.
        /// </summary>
        private DataTable AppendToDataTable(DataTable dtPreView, string[] selectedCode, string[] selectedInd, List<string> dayList, EMDictionary<string, DataRow> dicValue)
        {
            dayList.Sort();
            AddTableTitle(dtPreView, dayList);
            int indIndex;
            DataRow newRow, value;
            DataRow title = dtPreView.Rows[0];
            for (int i = 0, iEnd = selectedCode.Length; i < iEnd; i++)//按证券类型遍历
            {
                string[] secuCodeType = selectedCode[i].Split(new char[] { ',' });
                for (int j = 0, jEnd = selectedInd.Length; j < jEnd; j++)
                {
                    newRow = dtPreView.NewRow();
                    indIndex = i * (selectedInd.Length) + j;
                    newRow[0] = secuCodeType[0];
                    newRow[1] = secuCodeType[1];
                    newRow[2] = selectedInd[j];
                    for (int k = 0, kEnd = dayList.Count; k < kEnd; k++)
                    {
                        string key = string.Format("{0}|{1}", secuCodeType[0], FormatDateTime(DateTime.Parse(title[k + 3].ToString())));
                        if (dicValue.TryGetValue(key, out value))
                            newRow[k + 3] = value[indIndex];
                    }
                    dtPreView.Rows.Add(newRow);
                }
            }
            return dtPreView;
        }

        /// <summary>
        /// Adds the day header row: 时间 in column 0, and from column 3 each day parsed and formatted
        /// again. A day that fails to parse becomes DateTime.MinValue in the current format.
        /// </summary>
        private void AddTableTitle(DataTable dtPreView, List<string> dayList)
        {
            DateTime tmpDateTime;
            DataRow theFirstRow = dtPreView.NewRow();
            theFirstRow[0] = "时间";
            for (int j = 0, jEnd = dayList.Count; j < jEnd; j++)
            {
                DateTime.TryParse(dayList[j].ToString(), out tmpDateTime);
                theFirstRow[j + 3] = FormatDateTime(tmpDateTime);
            }
            dtPreView.Rows.Add(theFirstRow);
        }

        /// <summary>
        /// Names-in-rows writer for indicator grouping: one row per sorted day, each cell taken
        /// from the dicValue row keyed by the code in header row 1 and the day.
        /// </summary>
        private DataTable AppendToDataTable(DataTable dtPreView, int codeCount, int indCount, List<string> dayList, EMDictionary<string, DataRow> dicValue)
        {
            DataRow theRow;
            DataRow theFirstRow = dtPreView.Rows[1];
            dayList.Sort();
            for (int j = 0, jEnd = dayList.Count; j < jEnd; j++)
            {
                theRow = dtPreView.NewRow();
                theRow[0] = dayList[j];
                for (int k = 0, kEnd = codeCount; k < kEnd; k++)
                {
                    for (int z = 1, zEnd = indCount; z <= zEnd; z++)
                    {
                        DataRow row;
                        string key = string.Format("{0}|{1}", theFirstRow[(k * zEnd + z)], dayList[j]);
                        if (dicValue.TryGetValue(key, out row))
                            theRow[(k * zEnd + z)] = row[(k * zEnd + z)];
                    }
                }
                dtPreView.Rows.Add(theRow);
            }
            return dtPreView;
        }

        /// <summary>
        /// Names-in-rows writer for security grouping: the key uses header row 0, which holds the
        /// codes.
        /// </summary>
        private DataTable AppendToDataTable(DataTable dtPreView, List<string> dayList, EMDictionary<string, DataRow> dicValue)
        {
            DataRow theRow;
            DataRow theFirstRow = dtPreView.Rows[0];
            dayList.Sort();
            for (int j = 0, jEnd = dayList.Count; j < jEnd; j++)
            {
                theRow = dtPreView.NewRow();
                theRow[0] = dayList[j];
                for (int k = 1, kEnd = dtPreView.Columns.Count; k < kEnd; k++)
                {
                    DataRow row;
                    string key = string.Format("{0}|{1}", theFirstRow[k], dayList[j]);
                    if (dicValue.TryGetValue(key, out row))
                        theRow[k] = row[k];
                }
                dtPreView.Rows.Add(theRow);
            }
            return dtPreView;
        }

        /// <summary>
        /// Returns the table named by the indicator id, or null when the DataSet has no table with
        /// that name.
        /// </summary>
        private DataTable GetTableFromDS(string indID, DataSet dsSource)
        {
            DataTable dtInd = null;
            if (dsSource.Tables.Contains(indID))
                dtInd = dsSource.Tables[indID];
            return dtInd;
        }

        /// <summary>
        /// 1.按行：indname
        /// </summary>
        /// <param name="indName"></param>
        /// <param name="resultTable"></param>
        /// <param name="indTable"></param>
        /// <param name="dicValue"></param>
        /// <param name="columnIndex"></param>
        private void CreateDicByDt(string indName, DataTable resultTable, DataTable indTable, EMDictionary<string, DataRow> dicValue, int columnIndex, List<string> dayList)
        {
            // Keys by indicator name, code and day, so each indicator gets its own row object. The
            // value lands at columnIndex, and the row is stored back under its key. New days are
            // added to dayList in the order they are first seen.
            DataRow tmpRow;
            int length = indTable.Rows.Count;
            DataRow dr;
            for (int i = 0; i < length; i++)
            {
                dr = indTable.Rows[i];
                string day = FormatDateTime(DateTime.Parse(dr[1].ToString()));
                if (!dayList.Contains(day))
                {
                    dayList.Add(day);
                }
                string key = string.Format("{0}|{1}|{2}", indName, dr[0].ToString(), day);//indName code 时间
                if (!dicValue.TryGetValue(key, out tmpRow))
                    tmpRow = resultTable.NewRow();
                tmpRow[columnIndex] = dr[2];
                dicValue[key] = tmpRow;
            }
        }

        /// <summary>
        /// 按列：按证券建立key
        /// </summary>
        /// <param name="resultTable"></param>
        /// <param name="indTable"></param>
        /// <param name="dicValue"></param>
        /// <param name="columnIndex"></param>
        private void CreateDicByDt(DataTable resultTable, DataTable indTable, EMDictionary<string, DataRow> dicValue, int columnIndex, List<string> dayList)
        {
            // Keys by code and day only, so the values of different indicators for the same code
            // and day share one row object, each at its own columnIndex.
            DataRow tmpRow;
            int length = indTable.Rows.Count;
            DataRow dr;
            for (int i = 0; i < length; i++)
            {
                dr = indTable.Rows[i];
                string day = FormatDateTime(DateTime.Parse(dr[1].ToString()));
                if (!dayList.Contains(day))
                {
                    dayList.Add(day);
                }

                string key = string.Format("{0}|{1}", dr[0], day);//code  时间
                if (!dicValue.TryGetValue(key, out tmpRow))
                    tmpRow = resultTable.NewRow();
                tmpRow[columnIndex] = dr[2];
                dicValue[key] = tmpRow;
            }
        }

        /// <summary>
        /// Returns the codes of the selected indicators that fit a category key: range General or
        /// equal to the key, resolved for that key and the chosen period. Indicators that do not
        /// resolve are dropped.
        /// </summary>
        private List<string> GetIndBySecuType(string key)
        {
            List<string> listCodes = new List<string>();
            IndicatorFunc tmpFunc;
            foreach (QuoteInd ind in indSelected)
            {
                if (ind.UseRange == "General" || ind.UseRange == key)
                {
                    tmpFunc = GetTargetInd(key, ind);
                    if (tmpFunc != null)
                        listCodes.Add(tmpFunc.FuncIndicatorCode.ToString());
                }
            }
            return listCodes;
        }

        /// <summary>
        /// Like GetIndBySecuType, but takes a type-file name and converts it to the English key for
        /// the range check. It fills tmpInds at the same time as the returned codes, so the two
        /// lists share indexes.
        /// </summary>
        private List<string> GetIndicatorBySecuType(string key, List<QuoteInd> tmpInds)
        {
            List<string> listCodes = new List<string>();
            IndicatorFunc tmpFunc;
            foreach (QuoteInd ind in indSelected)
            {
                if (ind.UseRange == "General" || ind.UseRange == GetSecuTypeCodeEn(key))
                {
                    tmpFunc = GetTargetInd(key, ind);
                    if (tmpFunc != null)
                    {
                        listCodes.Add(tmpFunc.FuncIndicatorCode);
                        tmpInds.Add(ind);
                    }
                }
            }
            return listCodes;
        }

        /// <summary>
        /// Finds the day function name of the entry with the same Id in the category for a type
        /// name. Returns an empty string when the category or the Id is missing.
        /// </summary>
        private string GetTargetFuncName(string key, QuoteInd ind)
        {
            string FuncName = string.Empty;
            string tmpKey = string.Empty;
            List<QuoteInd> quoteIndList;
            switch (key)
            {
                case "沪深股票":
                    tmpKey = "Stock";
                    break;
                case "基金":
                    tmpKey = "Fund";
                    break;
                case "债券":
                    tmpKey = "Band";
                    break;
                default:
                    tmpKey = "General";
                    break;
            }
            if (dicInd.TryGetValue(tmpKey, out quoteIndList))
            {
                for (int i = 0, iEnd = quoteIndList.Count; i < iEnd; i++)
                {
                    if (quoteIndList[i].Id == ind.Id)
                    {
                        FuncName = quoteIndList[i].FuncName;
                        break;
                    }
                }
            }
            return FuncName;
        }

        /// <summary>
        /// Resolves a selected indicator for one security type. The type name picks the category
        /// list in dicInd (沪深股票 Stock, 基金 Fund, 债券 Band, 指数 Index, anything else General), and the
        /// entry with the same Id supplies the function name for the chosen period. Returns null
        /// when the category is not loaded, the Id is not in it, or the cache has no such function.
        /// So one selected indicator can map to different functions for different securities.
        /// </summary>
        private IndicatorFunc GetTargetInd(string key, QuoteInd ind)
        {
            IndicatorFunc result = null;
            string tmpKey = string.Empty;
            List<QuoteInd> quoteIndList;
            switch (key)
            {
                case "沪深股票":
                    tmpKey = "Stock";
                    break;
                case "基金":
                    tmpKey = "Fund";
                    break;
                case "债券":
                    tmpKey = "Band";
                    break;
                case "指数":
                    tmpKey = "Index";
                    break;
                default:
                    tmpKey = "General";
                    break;
            }
            if (dicInd.TryGetValue(tmpKey, out quoteIndList))
            {
                for (int i = 0, iEnd = quoteIndList.Count; i < iEnd; i++)
                {
                    if (quoteIndList[i].Id == ind.Id)
                    {
                        result = GetIndByDateStep(quoteIndList[i]);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Picks the function name for the period radio button: 日 FuncName, 周 weekName, 月
        /// monthName, 年 yearName, all from QuoteInd.xml. The four radio buttons share one panel, so
        /// at most one is checked; if none is checked the name stays empty.
        /// </summary>
        private IndicatorFunc GetIndByDateStep(QuoteInd quoteInd)
        {
            string funcName = string.Empty;
            if (rbtn_day.Checked)
                funcName = quoteInd.FuncName;
            if (rbtn_week.Checked)
                funcName = quoteInd.FuncName_Week;
            if (rbtn_Month.Checked)
                funcName = quoteInd.FuncName_Month;
            if (rbtn_Year.Checked)
                funcName = quoteInd.FuncName_Year;
            return CacheManager.Instance.GetIndicatorByFuncName(funcName);
        }

        /// <summary>
        /// Joins FuncIndicatorCode values with commas by adding a comma after each and cutting off
        /// the last one. The list must not be empty, because Substring(0, -1) throws.
        /// </summary>
        private string AppendListToString(List<IndicatorFunc> list)
        {
            StringBuilder sb = new StringBuilder();
            foreach (IndicatorFunc tmpfunc in list)
            {
                sb.Append(tmpfunc.FuncIndicatorCode + ",");
            }
            return sb.ToString().Substring(0, sb.Length - 1);
        }

        /// <summary>
        /// Joins strings with commas; for example [a, b] gives 'a,b'. The list must not be empty,
        /// as with the overload above.
        /// </summary>
        private string AppendListToString(List<string> list)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string temp in list)
            {
                sb.Append(temp + ",");
            }
            return sb.ToString().Substring(0, sb.Length - 1);
        }

        /// <summary>
        /// Clears the 股票, 基金 and 债券 boxes, then ticks each box whose type name holds the numeric
        /// type code of a chosen security. 通用 and 指数 are left as they are. Each change raises
        /// tmpChk_CheckedChanged, which rebuilds gv_2_Ind; the selected list is not touched.
        /// </summary>
        private void CheckedSecuTypeBox(DataTable dtSelectCodes)
        {
            ck_Stock.Checked = ck_Fund.Checked = ck_Band.Checked = false;
            Dictionary<string, List<int>> dicTypes = LoadSecuTypesAll(string.Concat(PathHelper.Instance.DataPath, @"KeySprite\type"));
            foreach (DataRow row in dtSelectCodes.Rows)//遍历所有的行，检测股票,债券，基金
            {
                int code = 0;
                if (int.TryParse(row[3].ToString(), out code))
                {
                    foreach (string key in dicTypes.Keys)
                    {
                        // A code can appear in several type lists, and every matching box is
                        // ticked.
                        if (dicTypes[key].Contains(code))
                        {
                            if (key == "沪深股票" && !ck_Stock.Checked)
                                ck_Stock.Checked = true;
                            else if (key == "基金" && !ck_Fund.Checked)
                                ck_Fund.Checked = true;
                            else if (key == "债券" && !ck_Band.Checked)
                                ck_Band.Checked = true;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Groups the chosen codes by type name: a row whose column 3 holds a code found in a
        /// type's list adds its column 0 value to that type. A code found in several types is added
        /// to each of them, and a row with a non-numeric type code is skipped.
        /// </summary>
        private Dictionary<string, List<string>> GetRequest(Dictionary<string, List<int>> dicTypes, DataTable dtSelectCodes)
        {
            Dictionary<string, List<string>> dicInd = new Dictionary<string, List<string>>(10);

            foreach (DataRow row in dtSelectCodes.Rows)//遍历所有的行，检测股票,债券，基金
            {
                int code = 0;
                List<string> secuList = null;
                if (int.TryParse(row[3].ToString(), out code))
                {
                    foreach (string key in dicTypes.Keys)
                    {
                        if (dicTypes[key].Contains(code))
                        {
                            if (!dicInd.TryGetValue(key, out secuList))
                                secuList = new List<string>();
                            secuList.Add(row[0].ToString());
                            dicInd[key] = secuList;
                        }
                    }
                }

            }
            return dicInd;
        }

        private string GetSecuTypeByCode(int code)
        {
            // Reads the type file again on every call and returns the first type name, in
            // dictionary order, whose list holds the code, or null when none does.
            Dictionary<string, List<int>> dicTypes = LoadSecuTypesAll(PathHelper.Instance.DataPath + @"KeySprite\type");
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
        /// 读取Key精灵类型信息
        /// </summary>
        private Dictionary<string, List<int>> LoadSecuTypesAll(string filePath)
        {
            // Parses the type file. The text is split at '}'; each piece is 'name$entries', and
            // each comma-separated entry adds the integer before its first '|'. Example:
            // 'K$12|x,34|y' gives K → [12, 34]. A repeated name extends the same list, a piece
            // without '$' is skipped, and a piece that fails to parse is logged and skipped.
            // Returns null when the file does not exist.
            Dictionary<string, List<int>> dicTypes = null;
            try
            {
                if (File.Exists(filePath))
                {
                    dicTypes = new Dictionary<string, List<int>>(10);
                    string[] strArray = File.ReadAllText(filePath).Split("}".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (string str in strArray)
                    {
                        try
                        {
                            if (str.IndexOf('$') <= -1)
                                continue;
                            string key = str.Substring(0, str.IndexOf('$'));
                            string str2 = str.Substring(str.IndexOf('$') + 1);
                            List<int> list = null;
                            if (!dicTypes.TryGetValue(key, out list))
                                list = new List<int>();
                            // With commas, an entry needs its '|' after at least one character
                            // (index > 0); a single entry accepts '|' at any position.
                            if (str2.IndexOf(',') > -1)
                            {
                                string[] strArray2 = str2.Split(new char[] { ',' });
                                foreach (string t in strArray2)
                                {
                                    string t1 = t;
                                    if (t1.IndexOf('|') > 0)
                                        list.Add(int.Parse(t1.Substring(0, t1.IndexOf('|'))));
                                }
                            }
                            else
                            {
                                if (str2.IndexOf('|') > -1)
                                {
                                    list.Add(int.Parse(str2.Substring(0, str2.IndexOf('|'))));
                                }
                            }
                            dicTypes[key] = list;
                        }
                        catch (Exception e)
                        {
                            LogHelper.Error(e);
                        }

                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
            }
            return dicTypes;
        }

        private string FindIndID(List<QuoteInd> indSelected)
        {
            // Joins the cache IDs of the selected indicators' day functions with commas; the list
            // must not be empty.
            StringBuilder builder1 = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            foreach (QuoteInd ind in indSelected)
            {
                var tmpFunc = CacheManager.Instance.GetIndicatorIDByFunc(ind.FuncName);
                List<ObjectParamter> list;
                if (tmpFunc != null)
                {
                    list = JSONHelper.DeserializeObject<List<ObjectParamter>>(tmpFunc.FuncParameter);

                }
                builder1.Append(CacheManager.Instance.GetIndicatorIDByFunc(ind.FuncName).ID + ",");
            }
            return builder1.ToString().Substring(0, builder1.Length - 1);
        }

        private void HistroyQuoteForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        #endregion


        /// <summary>
        /// Choosing a new radio button raises CheckedChanged on both buttons of the group. Acting
        /// only on the one that became checked rebuilds the preview once per change.
        /// </summary>
        private void rbtn_Format_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
                RefreshDataFormat();
        }

        private void btnRangeSelect_Click(object sender, EventArgs e)
        {
            // Minimises the wizard so the user can pick a cell range in Excel, restores the
            // previous window state, and writes the range's relative A1 address into the address
            // box. The finally block makes the form visible again even when the picker throws.
            try
            {
                var tmpAppStatus = WindowState;
                WindowState = FormWindowState.Minimized;
                Range selectRange = ExcelHelper.GetSelectRange();
                WindowState = tmpAppStatus;
                if (selectRange != null)
                {
                    // Example: a pick of $B$3:$D$5 is stored as B3:D5.
                    txtSheetAddress.Text = selectRange.get_Address(false, false, XlReferenceStyle.xlA1, false, false).Replace("$", "");
                }
            }
            finally
            {
                Visible = true;
            }
        }

        /// <summary>
        /// Closes the form when Escape is pressed, for both the key-down and the system key-down
        /// message. Returning false in every case lets the key continue through normal processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            const int WM_KEYDOWN = 0x100;
            const int WM_SYSKEYDOWN = 0x104;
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
