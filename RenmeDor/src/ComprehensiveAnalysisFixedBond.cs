/*
 * Hosts a fixed-coupon bond analysis panel that works out prices, yields and risk figures for one
 * bond at a time. Load builds the grids, resets the assumed-terms state and then calls Loader.
 * Loader picks a starting bond, builds the four-record analysis table and asks the service for the
 * bond's basic data. Every service reply comes back through a Bindata or UpdateFor callback, which
 * uses Invoke to apply the result on the UI thread. Edits in the analysis grid, the terms grid and
 * the cash-flow grid set shared fields (_recordIndex, _rowIndex, m_CalculateAssumedCondition and
 * the two cash-flow flags), and later requests read them. Saved simulation rows are collected in
 * m_CalculateResultDataSource and passed to the detail panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid.Events;
using CyriTo;
using TorroVan.BlockDetails;
using RenmeDor.Properties;
using LanraVel;
using PriroVel;
using PriroVel.Data;
using DevExpress.XtraVerticalGrid;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid;
using DevExpress.Utils.Menu;
using ZenraBex;
using IO = System.IO;
using System.Timers;



namespace RenmeDor
{
    /// <summary>
    /// Implementing ISecurityCallBack lets the security assistant, opened from the code box, hand
    /// the chosen security back through SecurityCallBack.
    /// </summary>
    public class ComprehensiveAnalysisFixedBond : XtraUserControl,ISecurityCallBack
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.SimpleButton buttonCalculate;
        private DevExpress.XtraEditors.SimpleButton buttonSaveResult;
        private DevExpress.XtraEditors.ButtonEdit buttonBondCode;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private CyriTo.EMTabControl xtraTabBondInfo;
        private DevExpress.XtraEditors.RadioGroup radioGroupBondInfo;
        private CyriTo.EMTabControl xtraTabControl2;
        private CyriTo.EMTabPage xtraTabPage3;
        private UCGridTableView ucGridDayPriceDetial;
        private CyriTo.EMTabPage xtraTabPage4;
        private UCGridTableView ucGridDayQuotation;
        private CyriTo.EMTabPage xtraTabPage5;
        private UCGridTableView ucGridDayTurnoverDetial;
        private CyriTo.EMTabPage xtraTabPage6;
        private UCGridTableView ucGridMonthHistoryPrice;
        private CyriTo.EMTabPage xtraTabPage7;
        private UCGridTableView ucGridMonthDayQuotation;
        private CyriTo.EMTabPage xtraTabPage8;
        private UCGridTableView ucGridMonthTurnoverDetial;
        private CyriTo.EMTabPage xtraTabPage9;
        private UCGridTableView ucGridCalculateResult;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private UCGridVertical ucGridVerticalBond;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private CyriTo.EMTabPage xtraTabPage1;
        private UCGridKeyValue ucGridKeyValueBond;
        private CyriTo.EMTabPage xtraTabPage2;
        private UCGridTableEdit ucGridTableEditBond;

        /// <summary>
        /// Created in the Load handler and docked into the lower split panel. Loader,
        /// SecurityCallBack and the other code-change paths move its current code into its history
        /// code, then set the new current code and refresh it.
        /// </summary>
        private ComprenhensDetail _comprenhensDetail;
        /// <summary>
        /// This is the cached bond list, keyed by code. BondCodeSelectedChanged looks codes up here
        /// using the trimmed text of the code box, so a code missing from the cache is only logged.
        /// </summary>
        private Dictionary<string, BondPrimaryInfo> m_BondPrimaryInfoSource;
        /// <summary>
        /// This is the bond that every request is built for. When it is null,
        /// SetFixedBondAnalysisGridSource falls back to the fixed code, and the cell-edit request
        /// path stops before sending anything.
        /// </summary>
        private BondPrimaryInfo m_CurrentBondPrimaryInfo;
        /// <summary>
        /// This is the single-row basic-data table. Its 18 columns follow the order of the
        /// BasicInfo column list and of m_BondInfoHeadList, and the code reads cells from it by
        /// index.
        /// </summary>
        private DataTable m_CurrentBondInfoSource;
        /// <summary>
        /// This holds the schedule exactly as returned by the CashFlow request. It is shown when
        /// the original terms are selected.
        /// </summary>
        private DataTable m_CurrentBondCashFlowSource;
        /// <summary>
        /// This is the working schedule. It starts as a copy of the original schedule, and an
        /// AssumedCashFlow reply replaces it. CalculateSimulationAnalysis sends its rows once cash
        /// amounts have been edited.
        /// </summary>
        private DataTable m_CurrentBondCashFlowSourceNew;
        /// <summary>
        /// This is the analysis table behind the vertical grid. Table row n is grid record n (0
        /// valuation, 1 historical, 2 instant, 3 simulation), and table column k is grid row k. For
        /// example, Rows[3][5] is the simulation net price.
        /// </summary>
        private DataTable m_FixedBondDataSource;
        /// <summary>
        /// This holds the saved simulation rows. It is null until the first click of the save
        /// button, which creates its 18 columns.
        /// </summary>
        private DataTable m_CalculateResultDataSource;
        /// <summary>
        /// This is set when a term in the terms grid changes, or when the bond changes. It is
        /// cleared by a radio switch or by an AssumedCashFlow reply. While it is set, simulations
        /// send the stored terms, and the cash-flow tab requests a new assumed schedule.
        /// </summary>
        private bool m_UpdateFlowCash;
        /// <summary>
        /// This is set when a cash amount is edited, and cleared by a radio switch or an
        /// AssumedCashFlow reply. Together with m_UpdateFlowCash, it decides whether a simulation
        /// sends terms or cash rows.
        /// </summary>
        private bool m_AssumedFlowCashChanged;
        /// <summary>
        /// This holds the edited assumed terms keyed startDate, dueDate, rate and freq. It is
        /// created in Load and cleared on a bond change or a radio switch.
        /// </summary>
        private Dictionary<string, string> m_CalculateAssumedCondition;
        /// <summary>
        /// This numeric editor is shared by the simulation price cells while editing, the
        /// coupon-rate cells, and the cash amount column.
        /// </summary>
        private RepositoryItemTextEdit m_RepositoryText;
        /// <summary>
        /// These are the checkbox editors for the net price (grid row 5), full price (row 6) and
        /// yield (row 8) cells of record 3. The box whose ValueChecked is not null is the input
        /// that drives the simulation.
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheck5;
        private RepositoryItemCheckEdit m_RepositoryCheck6;
        private RepositoryItemCheckEdit m_RepositoryCheck8;
        private RepositoryItemComboBox m_RepositoryComboBox;
        private RepositoryItemComboBox m_RepositoryComboChinaBond;
        /// <summary>
        /// This date editor is shared by the trade-date row of the analysis grid and the two date
        /// cells of the terms grid.
        /// </summary>
        private RepositoryItemDateEdit m_RepositoryDate;
        /// <summary>
        /// This holds the frequency descriptions from DataConst.FrequencyDict. GetFrequency turns a
        /// chosen description back into its code.
        /// </summary>
        private RepositoryItemComboBox m_RepositoryFrequency;
        private RepositoryItemMemoExEdit m_RepositoryMemoEx;
        /// <summary>
        /// GridControl_MouseMove uses these to remember the cell where the hint was last shown, so
        /// moving inside the same row does not show it again.
        /// </summary>
        private int moveRowIndex;
        private int movecolumnIndex;
        /// <summary>
        /// These hold the record and grid row of the latest analysis request. UpdateGird reads them
        /// when the reply arrives, and the Calculate button sets them to 3 and 0.
        /// </summary>
        private int _recordIndex;
        private int _rowIndex;

        /// <summary>
        /// This event is raised with the chosen bond when a code is picked whose type is not Fixed.
        /// Whoever handles it can show that bond in another panel.
        /// </summary>
        public delegate void BondTypeChangedHandler(BondPrimaryInfo bondInfo);
        
        public event BondTypeChangedHandler BondTypeChanged = null;
                
        private delegate void ComprehensiveAnalysisFixedBondLoadDelegate();
        
        /// <summary>
        /// This application service supplies the configuration folder read by GetDefaultData and
        /// the confirmation box used by the clear menu item.
        /// </summary>
        private IApp app = ServiceHelper.GetService<IApp>();
        /// <summary>
        /// These are the 18 labels of the terms grid, in the same order as the BasicInfo columns.
        /// The cell coordinates used in this file match them laid out three label/value pairs per
        /// grid row. Entry 3 (short name) is row 1 column 1, entry 8 (value date) is row 2 column
        /// 5, entry 10 (coupon rate) is row 3 column 3, entry 11 (due date) is row 3 column 5, and
        /// entry 12 (frequency) is row 4 column 1.
        /// </summary>
        private IList<string> m_BondInfoHeadList =StringHelper.SplitString("代码,发行年限,发行日期,简称,发行量(亿),上市日期,债券类型,发行价格,起息日期,上市市场,票面利率(%),到期日期,付息频率,担保人,剩余年限,债券评级,担保方式,剩余天数", ',');
        /// <summary>
        /// These hint settings are filled once in the Load handler and shown by
        /// GridControl_MouseMove for users without the member flag.
        /// </summary>
        private DevExpress.Utils.ToolTipControllerShowEventArgs tArgs = new ToolTipControllerShowEventArgs();

        public ComprehensiveAnalysisFixedBond()
        {
            // InitializeComponent must run first, because both following lines touch controls that
            // it creates.
            InitializeComponent();
            this.panel2.BackColor = this.panel1.BackColor;
            this.ucGridKeyValueBond.GridViewIsEdit = true;
        }

        /// <summary>
        /// 设置风险指标表格默认显示
        /// </summary>
        /// <param name="fieldList"></param>
        /// <param name="rowList"></param>
        private void SetFixedBondAnalysisGridSource(IList<string> fieldList, IList<string> rowList, DataTable dtSource)
        {
            // fieldList is read only when the table does not exist yet. Later calls, such as the
            // one in BondCodeSelectedChanged, pass null and reuse the existing columns.
            if (m_FixedBondDataSource == null)
            {
                m_FixedBondDataSource = new DataTable();

                for (int i = 0; i < fieldList.Count; i++)
                {
                    DataColumn dc = new DataColumn(fieldList[i]);
                    dc.ColumnName = fieldList[i];
                    m_FixedBondDataSource.Columns.Add(dc);
                }
            }

            // Every call clears all rows and rebuilds one row per label. Column 0 holds the label,
            // column 1 the trade date and column 2 the clearing mode, and every other cell is
            // "--". With today as day D, records 0 and 1 get D-1, records 2 and 3 get D, record 0
            // gets the valuation mode, and the others get T+1.
            m_FixedBondDataSource.Rows.Clear();
            for (int rowIndex = 0; rowIndex < rowList.Count; rowIndex++)
            {
                DataRow dataRow = m_FixedBondDataSource.NewRow();

                for (int columnIndex = 0; columnIndex < m_FixedBondDataSource.Columns.Count; columnIndex++)
                {
                    switch (columnIndex)
                    {
                        case 0: dataRow[columnIndex] = rowList[rowIndex];
                            break;
                        case 1:
                            if (rowIndex == 0 || rowIndex == 1)
                            {
                                dataRow[columnIndex] = System.DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                dataRow[columnIndex] = System.DateTime.Today.ToString("yyyy-MM-dd");
                            }
                            break;
                        case 2:
                            if (rowIndex == 0)
                            {
                                dataRow[columnIndex] = "日间估值";
                            }
                            else
                            {
                                dataRow[columnIndex] = "T+1";
                            }
                            break;
                        default: dataRow[columnIndex] = "--";
                            break;
                    }
                }
                m_FixedBondDataSource.Rows.Add(dataRow);
            }
            // The InitAnalysis reply overwrites these defaults. With no bond selected, the request
            // uses the fixed code that Loader also starts with.
            if (m_CurrentBondPrimaryInfo != null)
            {
                string rpt = "rpt name=InitAnalysis";
                string param = "emCode=" + m_CurrentBondPrimaryInfo.BondCode + " type=0";
                string strcommand = string.Empty;
                if (!string.IsNullOrEmpty(param))
                {
                    strcommand = rpt + " " + param;
                }
                else
                {
                    strcommand = rpt;
                }
                // The reply arrives through BindataForGrid, which moves it onto the UI thread
                // before UpdateGrid overwrites the defaults set above.
                Requestor.AsyncBindDataSource<DataTable>(strcommand, BindataForGrid, "Bond", null, "--", "f4");
            }
            else
            {
                string rpt = "rpt name=InitAnalysis emCode=120014.IB type=0";

                Requestor.AsyncBindDataSource<DataTable>(rpt, BindataForGrid, "Bond", null, "--", "f4");
            }
        }

        private void BindataForGrid(DataTable dtResult)
        {
            // The reply may come in off the UI thread. Invoke runs UpdateGrid on the control's
            // thread and waits for it, so the grids are only touched there.
            UpdateDataSource updateFuc = new UpdateDataSource(UpdateGrid);
            base.Invoke(updateFuc, new object[] { dtResult });
        }

        /// <summary>
        /// When the reply is null, the grid falls back to the defaults stored in FixBond.xml.
        /// Passing a null sender to the hidden-editor handler makes it refresh the checkbox
        /// captions from row 5 of record 3.
        /// </summary>
        private void UpdateGrid(DataTable dtResult)
        {
            if (dtResult == null)
            {
                // This reload replaces m_FixedBondDataSource, and it can also replace
                // m_CurrentBondInfoSource from the saved file.
                GetDefaultData();
                ucGridVerticalBond.GridRefreshDataSource(m_FixedBondDataSource);
            }
            // rowIndex -1 makes UpdateGridDataSource fill records from 0 upward, one per reply
            // row, with both dates. A null reply fails its guard, so the defaults just loaded stay
            // on screen.
            UpdateGridDataSource(-1, -1, dtResult);
            ucGridVerticalBond_GridHiddenEditor(null, null);
        }

        private void BindataForGridBondBaseInfo(DataTable dtResult)
        {
            UpdateDataSource updateFuc = new UpdateDataSource(UpdateBaseInfo);
            base.Invoke(updateFuc, new object[] { dtResult });
        }

        /// <summary>
        /// This normalises the basic-info row. Dates in columns 2, 5, 8 and 11 become "yyyy-MM-dd".
        /// Remaining years (14) are shown to four decimals and remaining days (17) as a whole
        /// number. Negative values in either show as zero, and invalid ones as "--". A null or
        /// empty reply reuses the previous table, which may still be null.
        /// </summary>
        private void UpdateBaseInfo(DataTable dtResult)
        {
            try
            {
                if (dtResult == null || dtResult.Rows.Count == 0)
                {
                    LogWriter.Write("综合分析固息债", "债券基本资料为空", LogScope.Normal);
                    dtResult = m_CurrentBondInfoSource;
                }
                else
                {
                    m_CurrentBondInfoSource = dtResult;
                    LogWriter.Write("综合分析固息债", "更新债券基本资料", LogScope.Normal);
                }

                if (m_CurrentBondInfoSource != null)
                {
                    // value is a scratch variable that is reused for both the remaining-years and
                    // remaining-days columns.
                    double value = 1;

                    m_CurrentBondInfoSource.Rows[0][2] = CommonHelper.DateTimeTryParser(m_CurrentBondInfoSource.Rows[0][2], "yyyy-MM-dd");
                    m_CurrentBondInfoSource.Rows[0][5] = CommonHelper.DateTimeTryParser(m_CurrentBondInfoSource.Rows[0][5], "yyyy-MM-dd");
                    m_CurrentBondInfoSource.Rows[0][8] = CommonHelper.DateTimeTryParser(m_CurrentBondInfoSource.Rows[0][8], "yyyy-MM-dd");
                    m_CurrentBondInfoSource.Rows[0][11] = CommonHelper.DateTimeTryParser(m_CurrentBondInfoSource.Rows[0][11], "yyyy-MM-dd");

                    if (CommonHelper.JudgeStringValidity(m_CurrentBondInfoSource.Rows[0][14]))
                    {
                        // A cell that passes the validity check but is not numeric throws here.
                        // The outer catch then logs the error, and every step below is skipped for
                        // this reply.
                        value = double.Parse(m_CurrentBondInfoSource.Rows[0][14].ToString());
                        if (value < 0)
                        {
                            m_CurrentBondInfoSource.Rows[0][14] = "0.0000";
                        }
                        else
                        {
                            // For example, 3.456789 becomes "3.4568", and -0.2 becomes "0.0000".
                            m_CurrentBondInfoSource.Rows[0][14] = value.ToString("f4");
                        }
                    }
                    else
                    {
                        m_CurrentBondInfoSource.Rows[0][14] = "--";
                    }

                    if (CommonHelper.JudgeStringValidity(m_CurrentBondInfoSource.Rows[0][17]))
                    {
                        value = double.Parse(m_CurrentBondInfoSource.Rows[0][17].ToString());
                        if (value < 0)
                        {
                            m_CurrentBondInfoSource.Rows[0][17] = "0";
                        }
                        else
                        {
                            // For example, 123.6 becomes "124" under "f0", and -5 becomes "0".
                            m_CurrentBondInfoSource.Rows[0][17] = value.ToString("f0");
                        }
                    }
                    else
                    {
                        m_CurrentBondInfoSource.Rows[0][17] = "--";
                    }

                    // Columns 1, 4, 7 and 10 (issue term, issue volume, issue price and coupon
                    // rate in the label list) are reformatted to four decimals.
                    m_CurrentBondInfoSource.Rows[0][1] = CommonHelper.DoubleTryParser(m_CurrentBondInfoSource.Rows[0][1], "f4");
                    m_CurrentBondInfoSource.Rows[0][4] = CommonHelper.DoubleTryParser(m_CurrentBondInfoSource.Rows[0][4], "f4");
                    m_CurrentBondInfoSource.Rows[0][7] = CommonHelper.DoubleTryParser(m_CurrentBondInfoSource.Rows[0][7], "f4");
                    m_CurrentBondInfoSource.Rows[0][10] = CommonHelper.DoubleTryParser(m_CurrentBondInfoSource.Rows[0][10], "f4");
                }


                if (m_CurrentBondInfoSource != null)
                {
                    if (CommonHelper.JudgeStringValidity(m_CurrentBondInfoSource.Rows[0][12]))
                    {
                        string description = "--";

                        // TryGetValue returns a bool that is written to the cell but replaced on
                        // the next line by the description. For a frequency code not in the
                        // dictionary, description is set to null.
                        m_CurrentBondInfoSource.Rows[0][12] = DataConst.FrequencyDict.TryGetValue(int.Parse(m_CurrentBondInfoSource.Rows[0][12].ToString()), out description);
                        m_CurrentBondInfoSource.Rows[0][12] = description;
                    }
                }

                // The terms grid is refreshed before the checks below, because those checks read
                // the grid cells and not the table.
                this.ucGridKeyValueBond.RefreshDataSource(m_BondInfoHeadList, m_CurrentBondInfoSource, 6);
                if (m_CurrentBondInfoSource != null)
                {
                    // The caption of the first analysis-grid row shows the bond's short name,
                    // taken from column 3 of the info row.
                    DevExpress.XtraVerticalGrid.Rows.EditorRow itemRow = this.ucGridVerticalBond.GridControl.Rows[0] as DevExpress.XtraVerticalGrid.Rows.EditorRow;
                    // Grid row 0 of the analysis grid is the bondName column, so its caption shows
                    // the short name in place of the "--" header set in the Load handler.
                    itemRow.Properties.Caption = m_CurrentBondInfoSource.Rows[0][3].ToString();
                }
                // The assumed-terms option is enabled only when the frequency (row 4, column 1)
                // and the coupon rate (row 3, column 3) are both valid and the rate is not zero.
                // This check also appears in UpdateEditBond and
                // radioGroupBondInfo_SelectedIndexChanged.
                if (CommonHelper.JudgeStringValidity(ucGridKeyValueBond.GridGetRowCellValue(4, 1), ucGridKeyValueBond.GridGetRowCellValue(3, 3)))
                {
                    // For example, a coupon rate of "0" leaves the radio group disabled, while
                    // "3.5" enables it.
                    if (double.Parse(ucGridKeyValueBond.GridGetRowCellValue(3, 3).ToString()) != 0)
                    {
                        this.radioGroupBondInfo.Enabled = true;
                    }
                    else
                    {
                        this.radioGroupBondInfo.Enabled = false;
                    }
                }
                else
                {
                    this.radioGroupBondInfo.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券行情", "固息债绑定债券基本资料发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// This reuses itemCheck if one is given and otherwise creates one. The caption shows the
        /// value to four decimals with group separators, or the raw text when it is not numeric.
        /// ValueChecked set to null means the box is not the selected input.
        /// </summary>
        private RepositoryItemCheckEdit GetRepositoryItemCheck(object value, string description, RepositoryItemCheckEdit itemCheck)
        {
            if (itemCheck == null)
            {
                itemCheck = new RepositoryItemCheckEdit();
                itemCheck.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1);
                itemCheck.GlyphAlignment = DevExpress.Utils.HorzAlignment.Near;
            }
            description = CommonHelper.DoubleTryParser(description, "f4");

            float value1 = 0;
            if (float.TryParse(description, out value1))
            {
                // With "N4", 1234.5 shows as "1,234.5000" under a culture that groups thousands
                // with commas.
                itemCheck.Caption = value1.ToString("N4");
            }
            else
            {
                itemCheck.Caption = description;
            }

            // ValueChecked holds the cell value, not a flag. CalculateSimulationAnalysis and
            // SetGridVerticalBondShowEditor only test it against null.
            itemCheck.ValueChecked = value;
            return itemCheck;
        }

        private void InitializeRepositoryItem()
        {
            // Loader runs this first, so every editor field exists before the grid editor handlers
            // and SetGridVerticalBondShowEditor read them.
            m_RepositoryText = new RepositoryItemTextEdit();
            m_RepositoryText.Mask.MaskType = MaskType.Numeric;
            m_RepositoryText.Mask.EditMask = "f4";
            m_RepositoryText.Mask.UseMaskAsDisplayFormat = true;
            // The Validating handler puts the previous value back when the text is left empty, so
            // a numeric cell never ends up blank.
            m_RepositoryText.Validating += new CancelEventHandler(m_RepositoryText_Validating);
            
            m_RepositoryDate = new RepositoryItemDateEdit();
            m_RepositoryDate.PopupResizeMode = DevExpress.XtraEditors.Controls.ResizeMode.LiveResize;
            m_RepositoryDate.Mask.UseMaskAsDisplayFormat = true;
            m_RepositoryDate.Mask.MaskType = MaskType.DateTime;
            m_RepositoryDate.Mask.EditMask = "yyyy-MM-dd";
            // The date editor uses the same rule: an emptied date reverts to the value it had
            // before editing.
            m_RepositoryDate.Validating += new CancelEventHandler(m_RepositoryDate_Validating);

            m_RepositoryComboBox = new RepositoryItemComboBox();
            // HideTextEditor lets the user pick from the list but not type free text, so the
            // clearing-mode cells only ever hold "T+1" or "T+0". CalculateSimulationAnalysis and
            // the record 1 and 2 requests compare against these exact strings.
            m_RepositoryComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            m_RepositoryComboBox.Items.AddRange(new object[] { "T+1", "T+0" });

            m_RepositoryComboChinaBond = new RepositoryItemComboBox();
            m_RepositoryComboChinaBond.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // Record 0 uses this two-item list instead. The valuation request sends tradeManner 0
            // only for the second item.
            m_RepositoryComboChinaBond.Items.AddRange(new object[] { "日终估值", "日间估值" });

            // Only the net-price box starts with a non-null ValueChecked, so a fresh simulation
            // uses calcType 0 until another box is chosen.
            m_RepositoryCheck5 = GetRepositoryItemCheck(1, "--", null);
            m_RepositoryCheck6 = GetRepositoryItemCheck(null, "--", null);
            m_RepositoryCheck8 = GetRepositoryItemCheck(null, "--", null);

            m_RepositoryFrequency = new RepositoryItemComboBox();
            m_RepositoryFrequency.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // The items follow the dictionary's enumeration order. GetFrequency later matches the
            // chosen text back to its key.
            foreach (string description in DataConst.FrequencyDict.Values)
            {
                m_RepositoryFrequency.Items.Add(description);
            }

            m_RepositoryMemoEx = new RepositoryItemMemoExEdit();
            m_RepositoryMemoEx.ReadOnly = true;
            m_RepositoryMemoEx.ReadOnly = true;

            // An empty ContextMenu is assigned to these two editors, so right-clicking them shows
            // no menu items.
            m_RepositoryText.ContextMenu = new ContextMenu();
            m_RepositoryDate.ContextMenu = new ContextMenu();
        }

        void m_RepositoryDate_Validating(object sender, CancelEventArgs e)
        {
            // This relies on OldEditValue not being null when the text is cleared, because
            // ToString is called on it.
            if (string.IsNullOrEmpty(((TextEdit)sender).Text))
            {
                ((TextEdit)sender).Text = ((BaseEdit)sender).OldEditValue.ToString();
            }
        }

        void m_RepositoryText_Validating(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(((TextEdit)sender).Text))
            {
                ((TextEdit)sender).Text = ((BaseEdit)sender).OldEditValue.ToString();
            }
        }

        /// <summary>
        /// This appends the current simulation (record 3 of the analysis grid) and the bond terms
        /// to the saved-results table. Column order follows the header string in
        /// buttonSaveResult_Click. A row equal in all 18 columns to an existing row is dropped.
        /// </summary>
        private void SaveCalculateResult()
        {
            if (m_CalculateResultDataSource != null)
            {
                DataRow dataRow = m_CalculateResultDataSource.NewRow();

                // Without a current bond, the code and short-name columns are saved as empty
                // strings. The duplicate check then compares them as such.
                if (m_CurrentBondPrimaryInfo != null)
                {
                    dataRow[1] = m_CurrentBondPrimaryInfo.BondCode;
                    // Terms-grid cell (1,1) holds entry 3 of the label list, which is the short
                    // name.
                    dataRow[2] = ucGridKeyValueBond.GridGetRowCellValue(1, 1);
                }
                else
                {
                    dataRow[1] = string.Empty;
                    dataRow[2] = string.Empty;
                }
                // The record 3 cells are mapped to the header order. Column 0 gets the settlement
                // date (grid row 3) and column 3 the remaining years (row 4). Columns 4 and 5 get
                // the trade date and clearing speed (rows 1 and 2). Columns 6 to 13 get rows 5 to
                // 12, from net price through point value.
                dataRow[0] = ucGridVerticalBond.GridGetRowCell(3, 3);
                dataRow[3] = ucGridVerticalBond.GridGetRowCell(4, 3);
                dataRow[4] = ucGridVerticalBond.GridGetRowCell(1, 3);
                dataRow[5] = ucGridVerticalBond.GridGetRowCell(2, 3);
                dataRow[6] = ucGridVerticalBond.GridGetRowCell(5, 3);
                dataRow[7] = ucGridVerticalBond.GridGetRowCell(6, 3);
                dataRow[8] = ucGridVerticalBond.GridGetRowCell(7, 3);
                dataRow[9] = ucGridVerticalBond.GridGetRowCell(8, 3);
                dataRow[10] = ucGridVerticalBond.GridGetRowCell(9, 3);
                dataRow[11] = ucGridVerticalBond.GridGetRowCell(10, 3);
                dataRow[12] = ucGridVerticalBond.GridGetRowCell(11, 3);
                dataRow[13]= ucGridVerticalBond.GridGetRowCell(12, 3);
                // With the original terms selected, frequency, coupon rate and dates come from the
                // loaded info table. With the assumed terms selected, they are read from the
                // editable info grid cells.
                if (this.radioGroupBondInfo.SelectedIndex == 0)
                {
                    // This branch assumes m_CurrentBondInfoSource has been loaded. The terms
                    // grid's original values come from its row 0.
                    dataRow[14] = m_CurrentBondInfoSource.Rows[0][12];
                    dataRow[15] = m_CurrentBondInfoSource.Rows[0][10];
                    dataRow[16] = CommonHelper.DateTimeTryParser(m_CurrentBondInfoSource.Rows[0][8], "yyyy-MM-dd");
                    dataRow[17] = CommonHelper.DateTimeTryParser(m_CurrentBondInfoSource.Rows[0][11],"yyyy-MM-dd");
                }
                else
                {
                    dataRow[14] = ucGridKeyValueBond.GridGetRowCellValue(4, 1);
                    dataRow[15] = ucGridKeyValueBond.GridGetRowCellValue(3, 3);
                    dataRow[16] = CommonHelper.DateTimeTryParser(ucGridKeyValueBond.GridGetRowCellValue(2, 5),"yyyy-MM-dd");
                    dataRow[17] = CommonHelper.DateTimeTryParser(ucGridKeyValueBond.GridGetRowCellValue(3, 5), "yyyy-MM-dd");
                }

                // Rows are compared as text, one column at a time. For example, "101.5000" and
                // "101.5" count as different values.
                for (int i = 0; i < m_CalculateResultDataSource.Rows.Count; i++)
                {
                    if (((m_CalculateResultDataSource.Rows[i][0].ToString() == dataRow[0].ToString())&&
                        (m_CalculateResultDataSource.Rows[i][1].ToString() == dataRow[1].ToString())&&
                        (m_CalculateResultDataSource.Rows[i][2].ToString() == dataRow[2].ToString())&&
                        (m_CalculateResultDataSource.Rows[i][3].ToString() == dataRow[3].ToString())&&
                        (m_CalculateResultDataSource.Rows[i][4].ToString() == dataRow[4].ToString())&&
                        (m_CalculateResultDataSource.Rows[i][5].ToString() == dataRow[5].ToString())&&
                        (m_CalculateResultDataSource.Rows[i][6].ToString() == dataRow[6].ToString())&&
                        (m_CalculateResultDataSource.Rows[i][7].ToString() == dataRow[7].ToString())&&
                        (m_CalculateResultDataSource.Rows[i][8].ToString() == dataRow[8].ToString())&&
                        (m_CalculateResultDataSource.Rows[i][9].ToString() == dataRow[9].ToString())&&
                        (m_CalculateResultDataSource.Rows[i][10].ToString() == dataRow[10].ToString())&&
                        (m_CalculateResultDataSource.Rows[i][11].ToString() == dataRow[11].ToString())&&
                        (m_CalculateResultDataSource.Rows[i][12].ToString() == dataRow[12].ToString())&&
                        (m_CalculateResultDataSource.Rows[i][13].ToString() == dataRow[13].ToString()) &&
                        (m_CalculateResultDataSource.Rows[i][14].ToString() == dataRow[14].ToString()) &&
                        (m_CalculateResultDataSource.Rows[i][15].ToString() == dataRow[15].ToString()) &&
                        (m_CalculateResultDataSource.Rows[i][16].ToString() == dataRow[16].ToString()) &&
                        (m_CalculateResultDataSource.Rows[i][17].ToString() == dataRow[17].ToString())))
                    {
                        return;
                    }
                }
                // The check runs before the add, so rows are added while the count is 2000 or
                // less. The table can reach 2001 rows. The detail view is refreshed even when
                // nothing was added.
                if (m_CalculateResultDataSource.Rows.Count <= 2000)
                {
                    m_CalculateResultDataSource.Rows.Add(dataRow);
                }
                _comprenhensDetail.CalculateResult(m_CalculateResultDataSource);
            }
        }
        
        private void DataBindGridBondView()
        {
            // Each header string is a comma list of field|caption pairs, the same form
            // CommonHelper.SplitString parses in buttonSaveResult_Click. The band views also
            // include plain captions between the pairs.
            this.ucGridDayPriceDetial.CreateGridControl(GridShowStyle.BandGridView, "Column1|序号,Column2|报价方式,Column3|报价时间,Column4|报价方,今日报价^Column5|速度,Column6|面额(万元),Column7|净价,Column8|收益率(%),买入^Column9|净价差额,Column10|收益率差(BP),价差^Column11|收益率(%),Column12|净价,Column13|面额(万元),Column14|速度,卖出", null);
            this.ucGridDayQuotation.CreateGridControl(GridShowStyle.BandGridView, "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|交易方式,Column5|最新净价,Column6|最新收益率,Column7|成交量(万元),Column8|涨跌幅(%),Column91|加权平均净价,Column9|加权平均收益率,Column10|开盘净价,Column11|最高净价,Column12|最低净价,Column13|开盘收益率,Column14|最高收益率,Column15|最低收益率,2012-04-05", null);
            this.ucGridDayTurnoverDetial.CreateGridControl(GridShowStyle.GridView, "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|时间,Column5|交易方式,Column6|最新净价,Column7|最新收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率", null);
            this.ucGridMonthHistoryPrice.CreateGridControl(GridShowStyle.BandGridView, "Column1|序号,Column2|报价方式,Column3|报价日期,Column4|报价时间,Column5|报价方,报价^Column6|速度,Column7|面额(万元),Column8|净价,Column9|收益率(%),买入^Column10|净价差额,Column11|收益率差(BP),价差^Column12|收益率(%),Column13|净价,Column14|面额(万元),Column15|速度,卖出", null);
            this.ucGridMonthDayQuotation.CreateGridControl(GridShowStyle.GridView, "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|成交日期,Column5|交易方式,Column6|收盘净价,Column7|收盘收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率,Column12|开盘净价,Column13|最高净价,Column14|最低净价,Column15|开盘收益率,Column16|最高收益率,Column17|最低收益率", null);
            this.ucGridMonthTurnoverDetial.CreateGridControl(GridShowStyle.GridView, "Column1|序号,Column2|债券代码,Column3|债券简称,Column41|成交日期,Column4|时间,Column5|交易方式,Column6|成交净价,Column7|成交收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率", null);
            this.ucGridDayPriceDetial.GridView.BorderStyle =DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ucGridDayQuotation.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ucGridDayTurnoverDetial.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ucGridMonthHistoryPrice.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ucGridMonthDayQuotation.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ucGridMonthTurnoverDetial.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ucGridCalculateResult.GridMultiSelect=true;
            this.ucGridCalculateResult.GridShowIndicator = true;
            // This column list is the same header string used to build m_CalculateResultDataSource
            // in buttonSaveResult_Click.
            this.ucGridCalculateResult.CreateGridControl(GridShowStyle.GridView, "Column2|结算日期,Column3|代码,Column4|简称,Column5|剩余年限,Column6|交易日期,Column7|清算速度,Column9|净价,Column10|全价,Column11|应计利息,Column12|收益率,Column13|修正久期,Column14|麦考利久期,Column15|凸性,Column18|基点价值,Column21|付息频率,Column22|票面利率,Column16|起息日期,Column17|到期日期", null);
            this.ucGridCalculateResult.GridView.BorderStyle=DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }
        private void DataBindGridBondBaseInfo(BondPrimaryInfo bondInfo, bool isInitialize)
        {
            string strCommand = string.Empty;

            // The BasicInfo request asks for 18 columns, in the order of m_BondInfoHeadList. The
            // reply goes to BindataForGridBondBaseInfo and then to UpdateBaseInfo on the UI
            // thread.
            if (bondInfo != null)
            {
                string rpt = "rpt name=BasicInfo";
                string param = "emCode=" + bondInfo.BondCode;
                if (!string.IsNullOrEmpty(param))
                {
                    strCommand = rpt + " " + param;
                }
                else
                {
                    strCommand = rpt;
                }
                strCommand = strCommand + " columns=emCode,issurePeriod,issureDate,bondName,issureVolume,marketDate,bondType,issurePrice,startDate,tradeMarket,couponRate,dueDate,frequency,guarantor,remainYears,bondRating,guarantyWay,remainDays";
                Requestor.AsyncBindDataSource<DataTable>(strCommand, BindataForGridBondBaseInfo, "Bond", null, "--", "f4");
            }
            else
            {
                // With no bond given, the fixed starting code from Loader is requested instead.
                string rpt = "rpt name=BasicInfo emCode=120014.IB columns=emCode,issurePeriod,issureDate,bondName,issureVolume,marketDate,bondType,issurePrice,startDate,tradeMarket,couponRate,dueDate,frequency,guarantor,remainYears,bondRating,guarantyWay,remainDays";

                Requestor.AsyncBindDataSource<DataTable>(rpt, BindataForGridBondBaseInfo, "Bond", null, "--", "f4");
            }
            LogWriter.Write("综合分析固息债", "取债券基本资料：" + strCommand, LogScope.Normal);
        }

        private void DataBindGridBondCashFlow(BondPrimaryInfo bondInfo)
        {
            IList<string> headList = StringHelper.SplitString("现金流发生日,现金流,票面利率", ',');
            IList<string> fieldList = StringHelper.SplitString("Column0,Column1,Column2", ',');
            // The CashFlow request returns the original schedule as three columns (date, cash,
            // rate). UpdateEditBond stores the reply as both the original and the working
            // schedule.
            if (bondInfo != null)
            {
                string strCommand = string.Empty;
                string rpt = "rpt name=CashFlow";
                string param = "emCode=" + bondInfo.BondCode;
                if (!string.IsNullOrEmpty(param))
                {
                    strCommand = rpt + " " + param;
                }
                else
                {
                    strCommand = rpt;
                }
                strCommand += " columns=Column0,Column1,Column2";
                Requestor.AsyncBindDataSource<DataTable>(strCommand, BindataForGridTableEditBond, "Bond", null, "--", "f4");
            }
            else
            {
                string strCommand = "rpt name=CashFlow emCode=120014.IB columns=Column0,Column1,Column2";

                Requestor.AsyncBindDataSource<DataTable>(strCommand, BindataForGridTableEditBond, "Bond", null, "--", "f4");
            }
        }

        private void BindataForGridTableEditBond(DataTable dtResult)
        {
            UpdateDataSource updateFuc = new UpdateDataSource(UpdateEditBond);
            
            base.Invoke(updateFuc, new object[] { dtResult });
        }

        private void UpdateEditBond(DataTable dtResult)
        {
            // A null reply clears both schedules and empties the grid. The next assumed-terms
            // visit to the cash-flow tab then has to request a new schedule.
            m_CurrentBondCashFlowSource = dtResult;
            if (m_CurrentBondCashFlowSource != null)
            {
                // DataTable.Copy makes a separate table with the same rows, so the working
                // schedule and the original do not share rows.
                m_CurrentBondCashFlowSourceNew = m_CurrentBondCashFlowSource.Copy();
            }
            else
            {
                m_CurrentBondCashFlowSourceNew = null;
            }
            // The grid is bound to the original table, not to the copy.
            this.ucGridTableEditBond.GridRefreshDataSource(m_CurrentBondCashFlowSource);
            if (CommonHelper.JudgeStringValidity(ucGridKeyValueBond.GridGetRowCellValue(4, 1), ucGridKeyValueBond.GridGetRowCellValue(3, 3)))
            {
                if (double.Parse(ucGridKeyValueBond.GridGetRowCellValue(3, 3).ToString()) != 0)
                {
                    this.radioGroupBondInfo.Enabled = true;
                }
                else
                {
                    this.radioGroupBondInfo.Enabled = false;
                }
            }
            else
            {
                this.radioGroupBondInfo.Enabled = false;
            }
        }

        /// <summary>
        /// This builds the parameter string for the FixedMock simulation request from record 3 of
        /// the analysis grid. It returns an empty string when no bond is selected, and the caller
        /// then sends the report name alone. When rowIndexModify is 1 or 2, the trade date (row 1)
        /// is sent as "date=". Otherwise the settlement date (row 3) is sent as "balanceDate=".
        /// </summary>
        private string CalculateSimulationAnalysis(int rowIndexModify, string valueModify)
        {
            if (m_CurrentBondPrimaryInfo == null)
            {
                return string.Empty;
            }

            #region 参数

            bool udateAccruedDayState = false;
            // If the chosen date cell does not parse, TryParse leaves DateTime.MinValue in
            // analysDate, and the request then carries 00010101.
            DateTime analysDate = DateTime.Now;
            if (rowIndexModify == 1 || rowIndexModify == 2)
            {
                DateTime.TryParse(ucGridVerticalBond.GridGetRowCell(1, 3).ToString(), out analysDate);
                udateAccruedDayState = true;
            }
            else
            {
                DateTime.TryParse(ucGridVerticalBond.GridGetRowCell(3, 3).ToString(), out analysDate);
            }

            // tradeManner defaults to 1 (T+1). Only the exact text "T+0" in record 3's
            // clearing-mode cell sends 0.
            int tradeManner = 1;
            if (ucGridVerticalBond.GridGetRowCell(2, 3).ToString() == "T+0")
            {
                tradeManner = 0;
            }

            // calcType says which input drives the simulation: 0 for net price (row 5), 1 for full
            // price (row 6) and 2 for yield (row 8). The checks run in order, so a checked yield
            // wins over a checked full price. Only the checkbox whose ValueChecked is not null
            // counts as selected.
            int calcType = 0;
            string markValue = ucGridVerticalBond.GridGetRowCell(5, 3).ToString();
            if (m_RepositoryCheck6.ValueChecked != null)
            {
                calcType = 1;
                markValue = ucGridVerticalBond.GridGetRowCell(6, 3).ToString();
            }
            if (m_RepositoryCheck8.ValueChecked != null)
            {
                calcType = 2;
                markValue = ucGridVerticalBond.GridGetRowCell(8, 3).ToString();
            }
            string strAnalysDate = "date";
            if (!udateAccruedDayState)
            {
                strAnalysDate = "balanceDate";
            }
            // For example, with T+0 and the yield box selected at 3.5, the string ends with
            // "tradeManner=0 calcType=2 value=3.5". The date key is followed by the chosen date in
            // yyyyMMdd form.
            string strcommand = "emCode=" + m_CurrentBondPrimaryInfo.BondCode + " " + strAnalysDate + "=" + analysDate.ToString("yyyyMMdd") + " tradeManner=" + tradeManner.ToString() + " calcType=" + calcType.ToString() + " value=" + markValue;


            StringBuilder sb = new StringBuilder();
            sb.Append(strcommand);
            // " assumed=" is appended with no value. It only marks that the assumed-terms radio
            // option is selected. The key=value pairs that follow supply the terms.
            if (this.radioGroupBondInfo.SelectedIndex == 1)
            {
                sb.Append(" assumed=");
            }

            #endregion

            // Terms from the info grid are sent when they were changed after the last cash-flow
            // load (m_UpdateFlowCash), or when no cash-flow cell was edited. With no stored terms,
            // the request stops at the base parameters.
            if (m_UpdateFlowCash || !m_AssumedFlowCashChanged)
            {
                // m_CalculateAssumedCondition holds one entry per edited term. The keys are
                // startDate, dueDate, rate and freq, as written by AddCalculateAssumedCondition.
                if (m_CalculateAssumedCondition.Count > 0)
                {
                    foreach (string key in m_CalculateAssumedCondition.Keys)
                    {
                        // Each pair is appended with a leading space. A rate edit of 3.6 and a
                        // freq of 2 add " rate=3.6 freq=2", in dictionary order.
                        sb.AppendFormat(" {0}={1}", key, m_CalculateAssumedCondition[key]);
                    }
                }
                else
                {
                    return sb.ToString();
                }
            }
            else if (m_AssumedFlowCashChanged)
            {
                // In this branch, the cash-flow rows are sent as "date,cash,rate;" triples. Only
                // rows dated after the settlement date in row 3 are included. startDate becomes
                // the latest row date before that settlement date, or the value-date cell if no
                // row is earlier.
                if (CommonHelper.JudgeStringValidity(ucGridVerticalBond.GridGetRowCell(3, 3)))
                {
                    // If the settlement cell is not a valid date, this branch adds nothing, and
                    // the request goes out with only the base parameters.
                    DateTime dueDate = DateTime.Parse(ucGridVerticalBond.GridGetRowCell(3, 3).ToString());
                    if (m_CurrentBondCashFlowSourceNew != null && m_CurrentBondCashFlowSourceNew.Rows.Count > 0)
                    {
                        bool firstRow = true;
                        // The value-date cell in the terms grid (row 2, column 5) must hold a
                        // parseable date here, or DateTime.Parse throws.
                        DateTime startDate = DateTime.Parse(this.ucGridKeyValueBond.GridGetRowCellValue(2, 5).ToString());

                        foreach (DataRow row in m_CurrentBondCashFlowSourceNew.Rows)
                        {
                            DateTime datetimeEdit = DateTime.Parse(row[0].ToString());

                            if (datetimeEdit < dueDate && datetimeEdit > startDate)
                            {
                                startDate = datetimeEdit;
                            }

                            // A schedule row dated exactly on the settlement date neither becomes
                            // the new startDate nor is sent as a cash row.
                            if (datetimeEdit > dueDate)
                            {
                                // startDate and the "cashes=" key are written once, just before
                                // the first row that is sent. Rows dated before settlement can
                                // therefore still move startDate until that first row is reached.
                                if (firstRow)
                                {
                                    sb.AppendFormat(" startDate={0}", startDate.ToString("yyyyMMdd"));
                                    sb.Append(" cashes=");
                                    firstRow = false;
                                }
                                // Trim('0') strips zeros from both ends of the formatted number.
                                // "1.7500" becomes "1.75" and "0.5000" becomes ".5".
                                sb.AppendFormat("{0},{1},{2};", datetimeEdit.ToString("yyyyMMdd"), row[1].ToString().Trim('0'), row[2].ToString().Trim('0'));
                            }
                        }
                    }
                }
            }
            else
            {
                return sb.ToString();
            }

            // The trailing ';' left by the last cash triple is removed here.
            return sb.ToString().Trim(';');
        }


        /// <summary>
        /// This copies service results into m_FixedBondDataSource. A negative rowIndex fills rows 0
        /// upward, one row per result row, and takes both dates from each result. Otherwise only
        /// row rowIndex changes from the first result row. In that case columnIndex decides which
        /// dates are copied: 1 updates the trade and settlement dates, and 2 or 3 update the
        /// settlement date only. Nothing changes if the result is null or empty, or if rowIndex is
        /// past the table.
        /// </summary>
        private void UpdateGridDataSource(int rowIndex, int columnIndex, DataTable dtSource)
        {
            // The guard also covers a null analysis table and a reply with no rows. In those cases
            // the grid is left as it is, with no refresh.
            if (m_FixedBondDataSource != null && m_FixedBondDataSource.Rows.Count > rowIndex && dtSource != null && dtSource.Rows.Count > 0)
            {
                int rowCount = 1;
                int currentRowIndex = rowIndex;
                int valueRow = 0;
                if (rowIndex < 0)
                {
                    currentRowIndex = 0;
                    rowCount = dtSource.Rows.Count;
                }
                while (valueRow < rowCount)
                {
                    if (rowIndex < 0)
                    {
                        m_FixedBondDataSource.Rows[currentRowIndex][1] = CommonHelper.DateTimeTryParser(dtSource.Rows[valueRow][0],"yyyy-MM-dd");
                        m_FixedBondDataSource.Rows[currentRowIndex][3] = CommonHelper.DateTimeTryParser(dtSource.Rows[valueRow][1],"yyyy-MM-dd");
                    }
                    else
                    {
                        if (columnIndex == 1)
                        {
                            m_FixedBondDataSource.Rows[currentRowIndex][1] = CommonHelper.DateTimeTryParser(dtSource.Rows[valueRow][0], "yyyy-MM-dd");
                        }

                        if (columnIndex == 1 || columnIndex == 2 || columnIndex == 3)
                        {
                            m_FixedBondDataSource.Rows[currentRowIndex][3] = CommonHelper.DateTimeTryParser(dtSource.Rows[valueRow][1], "yyyy-MM-dd");
                        }
                    }
                    // Columns 4 to 12 (remaining years through point value) come from reply
                    // columns 2 to 10, in order, each formatted to four decimals.
                    m_FixedBondDataSource.Rows[currentRowIndex][4] = CommonHelper.DoubleTryParser(dtSource.Rows[valueRow][2], "f4");
                    m_FixedBondDataSource.Rows[currentRowIndex][5] = CommonHelper.DoubleTryParser(dtSource.Rows[valueRow][3], "f4");
                    m_FixedBondDataSource.Rows[currentRowIndex][6] = CommonHelper.DoubleTryParser(dtSource.Rows[valueRow][4], "f4");
                    m_FixedBondDataSource.Rows[currentRowIndex][7] = CommonHelper.DoubleTryParser(dtSource.Rows[valueRow][5], "f4");
                    m_FixedBondDataSource.Rows[currentRowIndex][8] = CommonHelper.DoubleTryParser(dtSource.Rows[valueRow][6], "f4");
                    m_FixedBondDataSource.Rows[currentRowIndex][9] = CommonHelper.DoubleTryParser(dtSource.Rows[valueRow][7], "f4");
                    m_FixedBondDataSource.Rows[currentRowIndex][10] = CommonHelper.DoubleTryParser(dtSource.Rows[valueRow][8], "f4");
                    m_FixedBondDataSource.Rows[currentRowIndex][11] = CommonHelper.DoubleTryParser(dtSource.Rows[valueRow][9], "f4");
                    m_FixedBondDataSource.Rows[currentRowIndex][12] = CommonHelper.DoubleTryParser(dtSource.Rows[valueRow][10], "f4");
                    // With a negative rowIndex, a reply with more rows than the table has records
                    // would run past the last row here, because only rowIndex itself is checked
                    // against the row count.
                    currentRowIndex++;
                    valueRow++;
                }
                // The grid is refreshed only when something was written. UpdateGird also refreshes
                // the grid after this call.
                this.ucGridVerticalBond.GridRefreshDataSource(m_FixedBondDataSource);
            }
        }


        /// <summary>
        /// 根据起始日期，到期日期，付息频率，票面利率生成现金流
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="dueDate"></param>
        /// <param name="frequency"></param>
        /// <param name="interestRate"></param>
        /// <returns></returns>
        private DataTable CalculateCashFlowDataSource(DateTime startDate, DateTime dueDate, int frequency, double interestRate)
        {
            DataTable dtSource = null;
            // Clone copies the column layout of the loaded schedule but none of its rows.
            if (m_CurrentBondCashFlowSource != null)
            {
                dtSource = m_CurrentBondCashFlowSource.Clone();
            }
            else
            {
                dtSource = new DataTable();
                dtSource.Columns.Add("date", typeof(DateTime));
                dtSource.Columns.Add("cash", typeof(double));
                dtSource.Columns.Add("rate", typeof(double));
            }
            // For example, with a start in month M, a due date 24 months later, frequency 2 and
            // rate 3.5, rows appear at M, M+6, M+12 and M+18 with 1.7500 each. A final due-date
            // row then carries 101.7500, for five rows in total.
            int row = 0;
            while (true)
            {
                // The loop ends only once the stepped date reaches dueDate. The final row is
                // therefore always present, even when startDate is already past dueDate.
                if (startDate >= dueDate)
                {
                    DataRow newRow = dtSource.NewRow();
                    newRow["date"] = dueDate;
                    // The cash amount is stored as text with four decimals, and the column's type
                    // decides how it is converted.
                    newRow["cash"] = ((interestRate / frequency) + 100.00).ToString("f4");
                    newRow["rate"] = interestRate;
                    dtSource.Rows.Add(newRow);
                    break;
                }
                else
                {
                    DataRow newRow = dtSource.NewRow();
                    newRow["date"] = startDate;
                    newRow["cash"] = (interestRate / frequency).ToString("f4");
                    newRow["rate"] = interestRate;
                    dtSource.Rows.Add(newRow);
                    // Integer division sets the step. Frequency 1 gives 12 months, 2 gives 6 and 4
                    // gives 3. A frequency of 0 throws DivideByZeroException here.
                    startDate = startDate.AddMonths(12 / frequency);
                    row++;
                }
            }

            return dtSource;
        }

        /// <summary>
        /// This returns the frequency code whose description matches the value. A value that
        /// matches no description is parsed as a number, and text that is not numeric throws.
        /// </summary>
        private double GetFrequency(string value)
        {
            foreach (int key in DataConst.FrequencyDict.Keys)
            {
                // Descriptions are compared with ==, so a match must be exact, including any
                // whitespace.
                if (DataConst.FrequencyDict[key] == value)
                {
                    return key;
                }
            }
            // A frequency cell still holding the "--" placeholder is not numeric and throws here.
            return double.Parse(value);
        }

        /// <summary>
        /// This applies the code typed in the code box. Only bonds found in the cached list are
        /// used. Bonds whose type is Fixed load in this panel. Any other type restores the
        /// previous code and raises BondTypeChanged, so the owner can switch to another panel. In
        /// both cases the stored assumed terms are cleared.
        /// </summary>
        private void BondCodeSelectedChanged()
        {
            // The code is trimmed before every use, so surrounding spaces in the box do not stop
            // the cache lookup.
            if (!string.IsNullOrEmpty(this.buttonBondCode.Text.Trim()))
            {
                LogWriter.Write("综合分析固息债", "键盘精灵回调债券代码：" + this.buttonBondCode.Text.Trim(), LogScope.Normal);
                BondPrimaryInfo bondInfo;
                if (m_BondPrimaryInfoSource != null && m_BondPrimaryInfoSource.TryGetValue(this.buttonBondCode.Text.Trim(), out bondInfo))
                {
                    if (bondInfo != null)
                    {
                        if (bondInfo.BondType == CouponKind.Fixed)
                        {
                            // The info tab is brought back to the terms page, so the cash-flow tab
                            // handler does not run a request for the new bond.
                            this.xtraTabBondInfo.SelectedTabPageIndex=0;
                            // The radio index is set to 0 just before the check below, so that
                            // check is false immediately after and the cash flow is not requested
                            // here.
                            this.radioGroupBondInfo.SelectedIndex=0;
                            m_CurrentBondPrimaryInfo = bondInfo;
                            // This request comes back asynchronously. UpdateBaseInfo later fills
                            // the terms grid and sets the analysis grid caption.
                            DataBindGridBondBaseInfo(m_CurrentBondPrimaryInfo, false);
                            if (this.radioGroupBondInfo.SelectedIndex == 1)
                            {
                                DataBindGridBondCashFlow(m_CurrentBondPrimaryInfo);
                            }

                            IList<string> rowList = StringHelper.SplitString("中债估值,历史分析,即时分析,模拟分析", ',');
                            // fieldList is null here, because Loader has already built the
                            // columns. The four records are reset to their default dates and
                            // modes, and a new InitAnalysis request is sent for this bond.
                            SetFixedBondAnalysisGridSource(null, rowList, null);
                            // rowIndex -1 reaches the default branch, which rebuilds all three
                            // checkboxes from record 3 and keeps whichever one was selected.
                            SetGridVerticalBondShowEditor(-1, 3, null);
                            this.ucGridVerticalBond.GridRefreshDataSource(m_FixedBondDataSource);
                        }
                        else
                        {
                            // The handler is detached while the text is set back, so the restored
                            // code does not reopen the security assistant.
                            this.buttonBondCode.EditValueChanged -= new EventHandler(this.buttonBondCode_EditValueChanged);
                            // For a bond that is not Fixed, the current bond stays the same and
                            // only the box text is set back.
                            this.buttonBondCode.Text = m_CurrentBondPrimaryInfo.BondCode;
                            this.buttonBondCode.EditValueChanged += new EventHandler(this.buttonBondCode_EditValueChanged);
                            if (BondTypeChanged != null)
                            {
                                BondTypeChanged(bondInfo);
                            }
                        }
                        // m_UpdateFlowCash is set after either branch. The next visit to the
                        // assumed-terms cash-flow tab therefore asks for a new schedule instead of
                        // reusing the old one.
                        m_UpdateFlowCash = true;
                        m_CalculateAssumedCondition.Clear();
                    }
                }
                else
                {
                    if (m_BondPrimaryInfoSource == null)
                    {
                        LogWriter.Write("综合分析固息债", "债券信息为空", LogScope.Normal);
                        return;
                    }
                    LogWriter.Write("综合分析固息债", "债券信息不包含此债券：" + this.buttonBondCode.Text.Trim() + ",债券总数：" + m_BondPrimaryInfoSource.Count, LogScope.Normal);
                }
            }
            else
            {
                LogWriter.Write("综合分析固息债", "键盘精灵回调债券代码为空", LogScope.Normal);
            }
        }
        /// <summary>
        /// This rebuilds the net price, full price and yield checkboxes for record 3. Rows 5, 6 and
        /// 8 select their own box and clear the other two. Any other row recreates all three from
        /// the grid values and keeps whichever box was selected. Nothing happens until the grid has
        /// a data source.
        /// </summary>
        private void SetGridVerticalBondShowEditor(int rowIndex, int columnIndex, string value)
        {
            if (this.ucGridVerticalBond.DataSource == null)
            {
                return;
            }
            string sValue = string.Empty;
            switch (rowIndex)
            {
                case 5:
                    if (columnIndex == 3)
                    {
                        // The given value becomes both the selection marker and the caption of the
                        // chosen box. The other two boxes keep their captions but are no longer
                        // selected.
                        m_RepositoryCheck5 = GetRepositoryItemCheck(value, value, m_RepositoryCheck5);
                        m_RepositoryCheck6.ValueChecked = null;
                        m_RepositoryCheck8.ValueChecked = null;
                    }
                    break;
                case 6:
                    if (columnIndex == 3)
                    {
                        m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck6 = GetRepositoryItemCheck(value, value, m_RepositoryCheck6);
                        m_RepositoryCheck8.ValueChecked = null;
                    }
                    break;
                case 8:
                    if (columnIndex == 3)
                    {
                        m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck6.ValueChecked = null;
                        m_RepositoryCheck8 = GetRepositoryItemCheck(value, value, m_RepositoryCheck8);
                    }
                    break;
                default:
                    if (columnIndex == 3)
                    {
                        sValue = ucGridVerticalBond.GridGetRowCell(5, 3).ToString();
                        // A new item is created here, because null is passed as the item. Only
                        // whether the old box had a non-null ValueChecked carries over, as the
                        // marker for the new one.
                        m_RepositoryCheck5 = GetRepositoryItemCheck(m_RepositoryCheck5.ValueChecked == null ? null : sValue, sValue, null);

                        sValue = ucGridVerticalBond.GridGetRowCell(6, 3).ToString();
                        m_RepositoryCheck6 = GetRepositoryItemCheck(m_RepositoryCheck6.ValueChecked == null ? null : sValue, sValue, null);

                        sValue = ucGridVerticalBond.GridGetRowCell(8, 3).ToString();
                        m_RepositoryCheck8 = GetRepositoryItemCheck(m_RepositoryCheck8.ValueChecked == null ? null : sValue, sValue, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// Setting the same key again replaces the earlier value, so each term is sent once.
        /// </summary>
        private void AddCalculateAssumedCondition(string key, string value)
        {
            // For example, after two due-date edits only the second yyyyMMdd value is kept under
            // "dueDate".
            if (m_CalculateAssumedCondition.ContainsKey(key))
            {
                m_CalculateAssumedCondition[key] = value;
            }
            else
            {
                m_CalculateAssumedCondition.Add(key, value);
            }
        }

        /// <summary>
        /// 外部触发修改债券不触发二级界面
        /// </summary>
        public void ModifyCurrentBondInfo(BondPrimaryInfo bondInfo)
        {
            if (bondInfo != null)
            {
                // The edit handler is detached while the text is set, so setting the code from
                // outside does not open the security assistant.
                this.buttonBondCode.EditValueChanged -= new EventHandler(this.buttonBondCode_EditValueChanged);
                this.buttonBondCode.Text = bondInfo.BondCode;
                BondCodeSelectedChanged();
                // After the lookup, the object passed in becomes the current bond, replacing
                // whatever the lookup chose.
                m_CurrentBondPrimaryInfo = bondInfo;
                this.buttonBondCode.EditValueChanged += new EventHandler(this.buttonBondCode_EditValueChanged);
                _comprenhensDetail.HistroyEmCode = _comprenhensDetail.CurrentEmCode;
                _comprenhensDetail.CurrentEmCode = this.buttonBondCode.Text.Trim();
                _comprenhensDetail.RefreshData();

            }
        }

        /// <summary>
        /// The default bond is used until the cached list supplies its full record. Any exception
        /// during loading is swallowed.
        /// </summary>
        private void Loader()
        {
            try
            {

                InitializeRepositoryItem();
                m_BondPrimaryInfoSource = CacheBondInfo.CacheBondPrimaryList;
                // A starting bond is built by hand first. If the cache has a full record for the
                // same code, that record replaces it.
                m_CurrentBondPrimaryInfo = new BondPrimaryInfo();
                m_CurrentBondPrimaryInfo.BondCode = "120014.IB";
                m_CurrentBondPrimaryInfo.BondType = CouponKind.Fixed;
                m_CurrentBondPrimaryInfo.TaxBondType = "国债";
                m_CurrentBondPrimaryInfo.TradeMarket = TradeMarketType.BankMarket;
                if (m_CurrentBondPrimaryInfo != null && m_BondPrimaryInfoSource != null && m_BondPrimaryInfoSource.ContainsKey("120014.IB"))
                {
                    m_CurrentBondPrimaryInfo = m_BondPrimaryInfoSource["120014.IB"];
                }
                if (m_CurrentBondPrimaryInfo != null)
                {
                    this.buttonBondCode.EditValueChanged -= new EventHandler(this.buttonBondCode_EditValueChanged);
                    this.buttonBondCode.Text = m_CurrentBondPrimaryInfo.BondCode;
                    // The history code is moved only when the detail panel already has a current
                    // code.
                    if (!string.IsNullOrEmpty(_comprenhensDetail.CurrentEmCode))
                    {
                        _comprenhensDetail.HistroyEmCode = _comprenhensDetail.CurrentEmCode;
                    }
                    _comprenhensDetail.CurrentEmCode = m_CurrentBondPrimaryInfo.BondCode;
                    _comprenhensDetail.RefreshData();
                    this.buttonBondCode.EditValueChanged += new EventHandler(this.buttonBondCode_EditValueChanged);
                    // KeyDown is attached here rather than in InitializeComponent, so keys go to
                    // the security assistant only after the first load.
                    this.buttonBondCode.KeyDown += new KeyEventHandler(buttonBondCode_KeyDown);
                }
                IList<string> fieldList = StringHelper.SplitString("bondName,tradeDate,liquidationSpeed,balanceDate,remainYears,netPrice,fullPrice,interest,yield,modifiedDuration,MecDuration,convexity,pointValue", ',');
                IList<string> rowList = StringHelper.SplitString("中债估值,历史分析,即时分析,模拟分析", ',');
                // This is the first call, so fieldList builds the analysis table's 13 columns
                // here.
                this.SetFixedBondAnalysisGridSource(fieldList, rowList, null);
                // The basic-data reply also decides whether the assumed-terms radio group is
                // enabled.
                this.DataBindGridBondBaseInfo(m_CurrentBondPrimaryInfo, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The saved defaults must hold at least four rows in table 0, and the trade dates are
        /// reset to yesterday and today. Table 1 replaces the basic-info table. Read errors are
        /// ignored, and any state already assigned is left in place.
        /// </summary>
        private void GetDefaultData()
        {
            try
            {
                // The defaults file lives under the application's configuration folder. If it is
                // missing, nothing changes.
                string fullName = app.ConfigDir + "\\CashBond\\DispalyMainControl\\FixBond.xml";
                if (IO.File.Exists(fullName))
                {
                    DataSet ds = new DataSet();
                    ds.ReadXml(fullName);
                    // Copy detaches the table from the DataSet, so the grid binds to a separate
                    // table.
                    m_FixedBondDataSource = ds.Tables[0].Copy();
                    m_FixedBondDataSource.Rows[0][1] = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                    m_FixedBondDataSource.Rows[1][1] = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                    m_FixedBondDataSource.Rows[2][1] = DateTime.Now.ToString("yyyy-MM-dd");
                    m_FixedBondDataSource.Rows[3][1] = DateTime.Now.ToString("yyyy-MM-dd");
                    m_CurrentBondInfoSource = ds.Tables[1].Copy();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// The grids and the assumed-terms state are set up before Loader runs, because Loader's
        /// requests bind into them.
        /// </summary>
        private void ComprehensiveAnalysisFixedBond_Load(object sender, EventArgs e)
        {
            // This is the hint text that GridControl_MouseMove shows. It is built once here and
            // reused for every hint.
            string toolTipText = "请与中国债券信息网联系购买，取得浏览该数据的授权！";
            tArgs.AllowHtmlText = DefaultBoolean.True;
            tArgs.Title = "提示";
            tArgs.ToolTip = toolTipText;
            tArgs.ShowBeak = true;
            tArgs.Rounded = true;
            tArgs.RoundRadius = 7;
            tArgs.ToolTipLocation = (ToolTipLocation)9;
            tArgs.ToolTipType = ToolTipType.Standard;
            tArgs.IconType = (ToolTipIconType)5;
            tArgs.IconSize = (ToolTipIconSize)1;
            //两个TabPage宽度、高度与TabControl相等
            this.xtraTabPage1.Width = this.xtraTabBondInfo.Width;
            this.xtraTabPage2.Width = this.xtraTabBondInfo.Width;
            this.xtraTabPage2.Height = this.xtraTabBondInfo.Height;
            this.xtraTabPage1.Height = this.xtraTabBondInfo.Height;

            // The first label is "--". UpdateBaseInfo later replaces the caption of grid row 0
            // with the bond's short name.
            string strRiskIndicator = string.Format("{0},交易日期,清算速度,结算日期,剩余年限,债券净价,债券全价,应计利息,收益率,修正久期,麦考利久期,凸性,基点价值", "--");
            IList<string> headList = StringHelper.SplitString(strRiskIndicator, ',');
            IList<string> fieldList = StringHelper.SplitString("bondName,tradeDate,liquidationSpeed,balanceDate,remainYears,netPrice,fullPrice,interest,yield,modifiedDuration,MecDuration,convexity,pointValue", ',');
            IList<string> rowList = StringHelper.SplitString("中债估值,历史分析,即时分析,模拟分析", ',');
            this.ucGridVerticalBond.GridRowColumnWidth = 166;
            // m_FixedBondDataSource is still null at this point, because it is first built in
            // Loader. The grid is created empty and bound by later refreshes.
            this.ucGridVerticalBond.CreateGridControl(headList, fieldList, m_FixedBondDataSource);
            this.ucGridVerticalBond.GridCustomRecordCellEdit += new UCGridVertical.GridCustomRecordCellEditHandler(ucGridVerticalBond_GridCustomRecordCellEdit);
            this.ucGridVerticalBond.GridControl.MouseMove += new System.Windows.Forms.MouseEventHandler(GridControl_MouseMove);
            this.ucGridVerticalBond.GridControl.MouseLeave += new System.EventHandler(GridControl_MouseLeave);

            // The terms grid is also created before any data exists. UpdateBaseInfo fills it
            // through RefreshDataSource.
            this.ucGridKeyValueBond.CreateGridControl(m_BondInfoHeadList, m_CurrentBondInfoSource, 6);
            this.ucGridKeyValueBond.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

            IList<string> cashHeadList = StringHelper.SplitString("现金流发生日,现金流,票面利率", ',');
            IList<string> cashFieldList = StringHelper.SplitString("Column0,Column1,Column2", ',');
            this.ucGridTableEditBond.CreateGridControl(cashHeadList, cashFieldList, null);
            this.ucGridTableEditBond.GridView.ColumnPanelRowHeight = this.ucGridTableEditBond.GridView.RowHeight + 1;
            this.ucGridTableEditBond.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ucGridTableEditBond.GridSetColumnDisplayFormat(1, DevExpress.Utils.FormatType.Numeric, "f4");
            this.ucGridTableEditBond.GridSetColumnDisplayFormat(2, DevExpress.Utils.FormatType.Numeric, "f4");

            // The detail panel must exist before Loader runs, because Loader sets its current code
            // and refreshes it.
            _comprenhensDetail = new ComprenhensDetail(CashBondType.ZhonghefenxiGuxizhai);
            _comprenhensDetail.AddEvent += AddEvent;
            this.splitContainerControl2.Panel2.Controls.Add(_comprenhensDetail);

            // The dictionary is created here and not at the field, so CalculateSimulationAnalysis
            // and AddCalculateAssumedCondition depend on Load having run.
            m_CalculateAssumedCondition = new Dictionary<string, string>();
            m_UpdateFlowCash = true;
            m_AssumedFlowCashChanged = false;
            // The Load handler already runs on the UI thread, so Invoke calls Loader straight away
            // and waits for it to finish.
            this.Invoke(new ComprehensiveAnalysisFixedBondLoadDelegate(Loader));
        }

        /// <summary>
        /// For users without the member flag, a hint is shown over rows after 3 in record 0, and
        /// hidden elsewhere.
        /// </summary>
        void GridControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            if (Authentication.IsDebtMember)
            {
                return;
            }
            // A point outside any row hides the hint and resets nothing, so the next row entered
            // compares against the last hinted row.
            VGridHitInfo hitInfo = this.ucGridVerticalBond.GridControl.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            if (hitInfo == null || hitInfo.Row == null)
            {
                toolTipController1.HideHint();
                return;
            }
            int currentflag = hitInfo.Row.Index;
            int currentlagColiln = hitInfo.RecordIndex;
            // Rows after 3 are grid rows 4 to 12 (remaining years through point value). Record 0
            // is the valuation column.
            if (currentflag > 3 && currentlagColiln == 0)
            {
                if (moveRowIndex != currentflag || currentlagColiln != movecolumnIndex)
                {

                    moveRowIndex = currentflag;
                    currentlagColiln = movecolumnIndex;
                    toolTipController1.ShowHint(tArgs);
                }
                else
                {
                    // On an unchanged cell, the hint is shown again only for rows 4 and 12.
                    if (currentflag == 4 && currentlagColiln == 0)
                    {
                        toolTipController1.ShowHint(tArgs);
                    }
                    if (currentflag == 12 && currentlagColiln == 0)
                    {
                        toolTipController1.ShowHint(tArgs);
                    }
                }
            }
            else
            {
                toolTipController1.HideHint();
            }
        }

        void GridControl_MouseLeave(object sender, System.EventArgs e)
        {
            toolTipController1.HideHint();
        }

        private void AsynchLoad()
        {
        }

        private void buttonBondCode_EditValueChanged(object sender, EventArgs e)
        {
            // Any change to the code text opens the security assistant, with this control as the
            // callback target. Code that sets the text itself detaches this handler first.
            SecuAsstAPI.Show(buttonBondCode, this, this, SecuAsstBlockType.ConvertibleBondDetailForm);
            this.buttonBondCode.SelectionLength = 0;
            // The caret is moved to the end of the text, so typing continues after what is already
            // there.
            this.buttonBondCode.SelectionStart = this.buttonBondCode.Text.Length;
        }

        /// <summary>
        /// This handles an edit in the analysis grid. Record 0 is the ChinaBond valuation, 1 the
        /// historical analysis, 2 the instant analysis and 3 the simulation. It first updates the
        /// checkbox captions for record 3. It then stores edited dates as "yyyy-MM-dd" strings and
        /// finally sends the request that matches the record.
        /// </summary>
        private void ucGridVerticalBond_GridCellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            #region 净价、全价、收益率，切换cell值

            // Only one of the net price, full price and yield checkboxes on record 3 may be
            // checked. Checking one clears the other two.
            if (e.RecordIndex == 3)
            {
                switch (e.Row.Index)
                {
                    case 5:
                        // The edited value becomes both the caption and the selection marker. The
                        // other two boxes lose their markers, so calcType follows this row.
                        m_RepositoryCheck5 = GetRepositoryItemCheck(e.Value, e.Value.ToString(), m_RepositoryCheck5);
                        m_RepositoryCheck6.ValueChecked = null;
                        m_RepositoryCheck8.ValueChecked = null;
                        break;
                    case 6:
                        m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck6 = GetRepositoryItemCheck(e.Value, e.Value.ToString(), m_RepositoryCheck6);
                        m_RepositoryCheck8.ValueChecked = null;
                        break;
                    case 8:
                        m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck6.ValueChecked = null;
                        m_RepositoryCheck8 = GetRepositoryItemCheck(e.Value, e.Value.ToString(), m_RepositoryCheck8);
                        break;
                }
            }
            #endregion

            #region 将交易日期、结算日期改为字符串

            if (e.Row.Index == 1 || e.Row.Index == 3)
            {
                if (e.Value == null)
                {
                    // A cleared date cell returns here, so no request is sent and the date is not
                    // rewritten.
                    return;
                }
                DateTime dt = DateTime.Now;
                DateTime.TryParse(e.Value.ToString(), out dt);
                // Dates are stored as text so every cell in the date rows keeps the same
                // "yyyy-MM-dd" form. If parsing fails, dt falls back to DateTime.MinValue, because
                // TryParse sets its out value to default on failure.
                m_FixedBondDataSource.Rows[e.RecordIndex][e.Row.Index] = dt.ToString("yyyy-MM-dd");
            }

            #endregion

            // Without a current bond, the edit is stored but no request is sent.
            if (m_CurrentBondPrimaryInfo == null)
            {
                return;
            }

            #region 构造请求
            string rpt = "rpt name=FixedSlimAnalysis";
            string param = string.Empty;
            DateTime dtcashFlow = DateTime.Today;
            double price = 0.00;
            int tradeManner = 1;
            switch (e.RecordIndex)
            {
                // For the valuation record, "日间估值" selects tradeManner 0 and anything else selects
                // 1. The price is read but not put into the request.
                case 0:
                    if (this.ucGridVerticalBond.GridGetRowCell(2, 0).ToString() == "日间估值")
                    {
                        tradeManner = 0;
                    }
                    if (CommonHelper.JudgeStringValidity(this.ucGridVerticalBond.GridGetRowCell(1, 0)))
                    {
                        dtcashFlow = DateTime.Parse(this.ucGridVerticalBond.GridGetRowCell(1, 0).ToString());
                    }
                    if (CommonHelper.JudgeStringValidity(this.ucGridVerticalBond.GridGetRowCell(5, 0)))
                    {
                        price = double.Parse(this.ucGridVerticalBond.GridGetRowCell(5, 0).ToString());
                    }
                    // For example, record 0 in the second valuation mode with a trade date sends
                    // "mode=0 tradeManner=0" and that date in yyyyMMdd form.
                    param = "emCode=" + m_CurrentBondPrimaryInfo.BondCode + " date=" + dtcashFlow.ToString("yyyyMMdd") + " tradeManner=" + tradeManner + " mode=0";
                    break;
                case 1:
                    if (this.ucGridVerticalBond.GridGetRowCell(2, 1).ToString() == "T+0")
                    {
                        tradeManner = 0;
                    }
                    // The price falls back to 0.00 when the net price cell does not parse.
                    price = CommonHelper.DoubleTryParser(this.ucGridVerticalBond.GridGetRowCell(5, 1), 0.00);
                    // A settlement-date edit (row 3) sends only the price. Other edits also send
                    // the trade date. A trade-date edit (row 1) sends a price of 0 instead of the
                    // stored one.
                    if (e.Row.Index == 3)
                    {
                        param = "emCode=" + m_CurrentBondPrimaryInfo.BondCode + " mode=1" + " tradeManner=" + tradeManner + " price=" + price;
                    }
                    else
                    {
                        // The trade-date cell of record 1 must parse here, or DateTime.Parse
                        // throws and the request is not sent.
                        param = "emCode=" + m_CurrentBondPrimaryInfo.BondCode + " mode=1 tradeManner=" + tradeManner + " date=" + DateTime.Parse(this.ucGridVerticalBond.GridGetRowCell(1, 1).ToString()).ToString("yyyyMMdd");
                        if (e.Row.Index != 1)
                        {
                            param = param + " price=" + price;
                        }
                        else
                        {
                            param = param + " price=" + 0;
                        }
                    }
                    break;
                case 2:
                    if (this.ucGridVerticalBond.GridGetRowCell(2, 2).ToString() == "T+0")
                    {
                        tradeManner = 0;
                    }
                    // The instant analysis takes its price from the full price row (6), not the
                    // net price row used for the historical record.
                    price = CommonHelper.DoubleTryParser(this.ucGridVerticalBond.GridGetRowCell(6, 2),0);
                    if (e.Row.Index == 3)
                    {
                        param = "emCode=" + m_CurrentBondPrimaryInfo.BondCode + " mode=2 tradeManner=" + tradeManner + " price=" + price;
                    }
                    else
                    {
                        // Except for a settlement-date edit, the instant record always sends its
                        // trade date and full price together.
                        param = "emCode=" + m_CurrentBondPrimaryInfo.BondCode + " mode=2 tradeManner=" + tradeManner + " date=" + DateTime.Parse(this.ucGridVerticalBond.GridGetRowCell(1, 2).ToString()).ToString("yyyyMMdd") + " price=" + price;
                    }
                    break;
                case 3:
                    rpt = "rpt name=FixedMock";
                    // CalculateSimulationAnalysis reads record 3 from the grid. The edited grid
                    // row only decides which date key it sends.
                    param = CalculateSimulationAnalysis(e.Row.Index, e.Value.ToString());
                    break;
            }
            // Both indexes are stored before the request goes out. UpdateGird reads them when the
            // reply comes back.
            _recordIndex = e.RecordIndex;
            _rowIndex = e.Row.Index;
            string strcommand = string.Empty;
            if (!string.IsNullOrEmpty(param))
            {
                strcommand = rpt + " " + param;
            }
            else
            {
                strcommand = rpt;
            }
            // The reply goes through UpdateForGrid, which uses Invoke to move it to the UI thread.
            Requestor.AsyncBindDataSource<DataTable>(strcommand, UpdateForGrid, "Bond", null, "--", "f4");

            #endregion
        }

        /// <summary>
        /// 异步线程外访问UI
        /// </summary>
        /// <param name="dtSource"></param>
        private void UpdateForGrid(DataTable dtSource)
        {
            // This has the same shape as BindataForGrid: Invoke runs UpdateGird on the control's
            // thread and waits for it.
            UpdateDataSource updateFuc = new UpdateDataSource(UpdateGird);
            base.Invoke(updateFuc, new object[] { dtSource });
        }


        /// <summary>
        /// This runs on the UI thread after a FixedSlimAnalysis or FixedMock reply. _recordIndex
        /// and _rowIndex were stored when the request was sent. A later request overwrites them, so
        /// a reply is applied to the cell of the latest request.
        /// </summary>
        private void UpdateGird(DataTable dtSource)
        {
            // The arguments are the record index, then the grid row index. In
            // UpdateGridDataSource, the record selects the table row and the grid row index is
            // treated as the edited column.
            this.UpdateGridDataSource(_recordIndex, _rowIndex, dtSource);
            this.ucGridVerticalBond.GridRefreshDataSource(m_FixedBondDataSource);
            // GridGetRowCell takes the grid row first and the record second, the reverse of the
            // table's [record][column] order.
            string sValue = this.ucGridVerticalBond.GridGetRowCell(_rowIndex, _recordIndex).ToString();

            // The grid row is passed as rowIndex and the record as columnIndex. So record 3 with
            // row 5, 6 or 8 reselects that box, and record 3 with any other row, such as the
            // Calculate button's row 0, rebuilds all three.
            SetGridVerticalBondShowEditor(_rowIndex, _recordIndex, sValue);
            this.ucGridVerticalBond.GridRefreshDataSource();
        }

        /// <summary>
        /// This chooses the display editor per row. Row 1 uses a date editor. Row 2 uses the
        /// valuation-mode combo on record 0 and the T+0/T+1 combo elsewhere. Rows 5, 6 and 8 of
        /// record 3 use checkboxes captioned with the cell value.
        /// </summary>
        private void ucGridVerticalBond_GridCustomRecordCellEdit(object sender, GetCustomRowCellEditEventArgs e)
        {
            string value = string.Empty;
            // An empty cell gets the "--" caption, so a checkbox never shows a null caption.
            if (ucGridVerticalBond.GridGetRowCell(e.Row.Index, e.RecordIndex) == null)
            {
                value = "--";
            }
            else
            {
                value = ucGridVerticalBond.GridGetRowCell(e.Row.Index, e.RecordIndex).ToString();
            }

            switch (e.Row.Index)
            {
                case 1:
                    // Every record's trade-date row uses the date editor, including record 3.
                    e.RepositoryItem = m_RepositoryDate;
                    break;
                case 2:
                    if (e.RecordIndex == 0)
                    {
                        e.RepositoryItem = m_RepositoryComboChinaBond;
                    }
                    if (e.RecordIndex != 0)
                    {
                        e.RepositoryItem = m_RepositoryComboBox;
                    }
                    break;
                case 5:
                    if (e.RecordIndex == 3)
                    {
                        float value1 = 0;
                        // The caption is the value with four decimals and thousands separators, or
                        // the raw text when the value is not numeric, the same as in
                        // GetRepositoryItemCheck.
                        if (float.TryParse(value, out value1))
                        {
                            this.m_RepositoryCheck5.Caption = value1.ToString("N4");
                        }
                        else
                        {
                            this.m_RepositoryCheck5.Caption = value;
                        }
                        e.RepositoryItem = m_RepositoryCheck5;
                    }
                    break;
                case 6:
                    if (e.RecordIndex == 3)
                    {
                        float value1 = 0;
                        if (float.TryParse(value, out value1))
                        {
                            m_RepositoryCheck6.Caption = value1.ToString("N4");
                        }
                        else
                        {
                            this.m_RepositoryCheck6.Caption = value;
                        }
                        e.RepositoryItem = m_RepositoryCheck6;
                    }
                    break;
                case 8:
                    if (e.RecordIndex == 3)
                    {
                        float value1 = 0;
                        if (float.TryParse(value, out value1))
                        {
                            m_RepositoryCheck8.Caption = value1.ToString("N4");
                        }
                        else
                        {
                            this.m_RepositoryCheck8.Caption = value;
                        }
                        e.RepositoryItem = m_RepositoryCheck8;
                    }
                    break;
                default:
                    break;
            }
            int currentRow = this.ucGridVerticalBond.GridFocusedRowIndex;
            int columnIndex = this.ucGridVerticalBond.GridFocusedColumnIndex;
            // When the focus is on record 3, the focused row decides which checkbox is marked as
            // selected.
            if (columnIndex == 3)
            {
                switch (currentRow)
                {
                    case 5:
                        m_RepositoryCheck5.ValueChecked = m_RepositoryCheck5.Caption;
                        m_RepositoryCheck6.ValueChecked = null;
                        m_RepositoryCheck8.ValueChecked = null;
                        break;
                    case 6:
                        m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck6.ValueChecked = m_RepositoryCheck6.Caption;
                        m_RepositoryCheck8.ValueChecked = null;
                        break;
                    case 8:
                        m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck6.ValueChecked = null;
                        m_RepositoryCheck8.ValueChecked = m_RepositoryCheck8.Caption;
                        break;
                }
            }
        }


        /// <summary>
        /// While editing, the record 3 price and yield cells (rows 5 to 8) use the numeric text
        /// editor in place of the checkboxes.
        /// </summary>
        private void ucGridVerticalBond_GridCustomRecordCellEditForEditing(object sender, GetCustomRowCellEditEventArgs e)
        {
            if (e.RecordIndex == 3)
            {
                switch (e.Row.Index)
                {
                    case 5:
                    case 6:
                    case 8:
                    case 7:
                        // Row 7 also gets the numeric editor here. Whether it can open is decided
                        // by ucGridVerticalBond_GridShowingEditor.
                        e.RepositoryItem = m_RepositoryText;
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// With a null sender, row 5 of record 3 is used. Otherwise the focused cell is used.
        /// </summary>
        private void ucGridVerticalBond_GridHiddenEditor(object sender, EventArgs e)
        {
            if (this.ucGridVerticalBond.DataSource == null)
            {
                return;
            }
            int rowIndex = 0;
            int columnIndex = 0;
            if (sender == null)
            {
                // This is the path UpdateGrid takes. Row 5 is not one of the special rows in
                // SetGridVerticalBondShowEditor's default case, so record 3's net-price row
                // selects that box with the current value.
                rowIndex = 5;
                columnIndex = 3;
            }
            else
            {
                rowIndex = this.ucGridVerticalBond.GridFocusedRowIndex;
                columnIndex = this.ucGridVerticalBond.GridFocusedColumnIndex;
            }
            // After an edit ends, the focused cell's value is passed on. Selecting a row 5, 6 or 8
            // cell in record 3 therefore also moves the simulation input to that row.
            string sValue = this.ucGridVerticalBond.GridGetRowCell(rowIndex, columnIndex).ToString();
            SetGridVerticalBondShowEditor(rowIndex, columnIndex, sValue);
            this.ucGridVerticalBond.GridRefreshDataSource();
        }

        /// <summary>
        /// Only trade dates (row 1), clearing modes (row 2) and the record 3 cells in rows 5, 6 and
        /// 8 can be edited. Every other cell cancels the editor.
        /// </summary>
        private void ucGridVerticalBond_GridShowingEditor(object sender, CancelEventArgs e)
        {
            int columnIndex = this.ucGridVerticalBond.GridFocusedColumnIndex;
            switch (this.ucGridVerticalBond.GridFocusedRowIndex)
            {
                case 0: e.Cancel = true;
                    break;
                case 3: e.Cancel = true;
                    break;
                case 5:
                case 6:
                case 8:
                    if (columnIndex != 3)
                    {
                        e.Cancel = true;
                    }
                    break;
                case 1: break;
                case 2: break;
                default: e.Cancel = true;
                    break;
            }
            // The grid is refreshed after every editor decision, so the custom editors are fetched
            // again with the latest checkbox captions.
            this.ucGridVerticalBond.GridRefreshDataSource();
        }

        private void ucGridTableEditBond_GridViewCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.ColumnHandle == 0)
            {
                DateTime dt;
                // Text that does not parse as a date is shown as it is.
                if (DateTime.TryParse(e.Value.ToString(), out dt))
                {
                    e.DisplayText = dt.ToString("yyyy-MM-dd");
                }
            }
        }

        /// <summary>
        /// Switching between original and assumed terms reloads the cash flow on the cash-flow tab.
        /// The amount column is editable only for assumed terms. The switch also drops all stored
        /// assumed terms and both change flags.
        /// </summary>
        private void radioGroupBondInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.radioGroupBondInfo.SelectedIndex == 0)
            {
                // While the original terms are selected, the cash amount column loses its editable
                // colouring.
                this.ucGridTableEditBond.GridViewCustomDrawCell -= new UCGridTableEdit.GridViewCustomDrawCellHandler(ucGridTableEditBond_GridViewCustomDrawCell);
                if (this.xtraTabBondInfo.SelectedTabPageIndex == 1)
                {
                    DataBindGridBondCashFlow(m_CurrentBondPrimaryInfo);

                    // Column 1 (the cash amount) is made read-only for the original terms.
                    this.ucGridTableEditBond.GridColumnEditControl(false, 1, this.m_RepositoryText);
                    if (m_CurrentBondCashFlowSource != null)
                    {
                        // The working schedule is reset to a copy of the original. Any cash edits
                        // made under the assumed terms are thrown away.
                        m_CurrentBondCashFlowSourceNew = m_CurrentBondCashFlowSource.Copy();
                    }
                    else
                    {
                        m_CurrentBondCashFlowSourceNew = null;
                    }
                }
                this.ucGridKeyValueBond.RefreshDataSource(m_BondInfoHeadList, m_CurrentBondInfoSource, 6);
            }
            else
            {
                // While the assumed terms are selected, the cash amount column is drawn in the
                // editable colours.
                this.ucGridTableEditBond.GridViewCustomDrawCell += new UCGridTableEdit.GridViewCustomDrawCellHandler(ucGridTableEditBond_GridViewCustomDrawCell);
                if (this.xtraTabBondInfo.SelectedTabPageIndex == 1)
                {
                    if (m_CurrentBondCashFlowSourceNew == null)
                    {
                        DataBindGridBondCashFlow(m_CurrentBondPrimaryInfo);
                    }
                    else
                    {
                        // An existing working schedule is shown as it is, so edits made earlier
                        // are kept when the user switches back to assumed terms.
                        this.ucGridTableEditBond.GridRefreshDataSource(m_CurrentBondCashFlowSourceNew);
                    }
                    this.ucGridTableEditBond.GridColumnEditControl(true, 1, this.m_RepositoryText);
                }
                this.ucGridKeyValueBond.RefreshDataSource(m_BondInfoHeadList, m_CurrentBondInfoSource, 6);
            }
            m_AssumedFlowCashChanged = false;
            m_UpdateFlowCash = false;
            m_CalculateAssumedCondition.Clear();
            if (CommonHelper.JudgeStringValidity(ucGridKeyValueBond.GridGetRowCellValue(4, 1), ucGridKeyValueBond.GridGetRowCellValue(3, 3)))
            {
                if (double.Parse(ucGridKeyValueBond.GridGetRowCellValue(3, 3).ToString()) != 0)
                {
                    this.radioGroupBondInfo.Enabled = true;
                }
                else
                {
                    this.radioGroupBondInfo.Enabled = false;
                }
            }
            else
            {
                this.radioGroupBondInfo.Enabled = false;
            }
        }

        /// <summary>
        /// Cash-flow edits write back the coupon rate they imply. The rate is the cash amount times
        /// the payment frequency. On the last row the 100 of principal is taken off first. With a
        /// frequency of 2, a cash of 1.7500 gives a rate of 3.5000, and a last-row cash of 101.7500
        /// also gives 3.5000.
        /// </summary>
        private void ucGridTableEditBond_GridViewCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (e.Column.ColumnHandle == 1)
            {
                double freq = 1;
                // The frequency cell's description is turned back into its numeric code, because
                // that code is the multiplier.
                freq = GetFrequency(this.ucGridKeyValueBond.GridGetRowCellValue(4, 1).ToString());
                double value = double.Parse(e.Value.ToString()) * freq;
                // The last row of the assumed table is taken as the redemption row. That row
                // carries principal plus the final coupon.
                if (e.RowHandle == m_CurrentBondCashFlowSourceNew.Rows.Count - 1)
                {
                    value = (double.Parse(e.Value.ToString()) - 100) * freq;
                }
                // The derived rate is written into the next column (column 2) of the same row.
                this.ucGridTableEditBond.GridSetRowCellValue(e.RowHandle, e.Column.ColumnHandle + 1, value.ToString("f4"));
                // This flag makes the next simulation send the edited cash-flow rows instead of
                // the assumed terms, unless m_UpdateFlowCash is also set.
                m_AssumedFlowCashChanged = true;
            }
        }

        /// <summary>
        /// With assumed terms selected, the frequency, coupon rate, value date and due date cells
        /// get editors. Rows 4 and 5 of column 3 always use a read-only memo editor, so long text
        /// can be viewed.
        /// </summary>
        private void ucGridKeyValueBond_GridViewCustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (this.radioGroupBondInfo.SelectedIndex == 1)
            {
                switch (e.Column.ColumnHandle)
                {
                    case 1:
                        // Only the frequency cell (row 4, column 1) gets the drop-down list of
                        // frequency descriptions.
                        if (e.RowHandle == 4)
                        {
                            e.RepositoryItem = m_RepositoryFrequency;
                        }
                        break;
                    case 3:
                        if (e.RowHandle == 2 || e.RowHandle == 3)
                        {
                            // The numeric editor covers rows 2 and 3 of column 3. Row 3 is the
                            // coupon rate.
                            e.RepositoryItem = m_RepositoryText;
                        }
                        break;
                    case 5:
                        if (e.RowHandle == 2 || e.RowHandle == 3)
                        {
                            e.RepositoryItem = m_RepositoryDate;
                        }
                        break;
                }
            }
            if (e.Column.ColumnHandle == 3)
            {
                if (e.RowHandle == 4 || e.RowHandle == 5)
                {
                    // This runs after the assumed-terms choices, so the memo editor always wins
                    // for these two cells.
                    e.RepositoryItem = m_RepositoryMemoEx;
                }
            }
        }

        /// <summary>
        /// The memo cells in rows 4 and 5 of column 3 stay openable even when the rules above
        /// cancel the editor.
        /// </summary>
        private void ucGridKeyValueBond_GridViewShowingEditor(object sender, CancelEventArgs e)
        {
            int columnIndex = this.ucGridKeyValueBond.GridFocusedColumnIndex;
            int rowIndex = this.ucGridKeyValueBond.GridFocusedRowIndex;
            // With the original terms selected, every cell is read-only, apart from the memo cells
            // handled below.
            if (this.radioGroupBondInfo.SelectedIndex == 0)
            {
                e.Cancel = true;
            }
            else
            {
                switch (rowIndex)
                {
                    case 2:
                    case 3:
                        if (columnIndex != 3 && columnIndex != 5)
                        {
                            e.Cancel = true;
                        }
                        break;
                    case 4:
                        if (columnIndex != 1)
                        {
                            e.Cancel = true;
                        }
                        break;
                    default: e.Cancel = true;
                        break;
                }
            }
            if (columnIndex == 3)
            {
                if (rowIndex == 4 || rowIndex == 5)
                {
                    e.Cancel = false;
                }
            }
        }

        /// <summary>
        /// This handler is detached while it writes derived cells, so its own writes do not call it
        /// again. Each edit stores the matching assumed term for the next simulation.
        /// </summary>
        private void ucGridKeyValueBond_GridViewCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            this.ucGridKeyValueBond.GridViewCellValueChanged -= new UCGridKeyValue.GridViewCellValueChangedHandler(ucGridKeyValueBond_GridViewCellValueChanged);
            switch (e.RowHandle)
            {
                case 2:
                    {
                        if (e.Column.ColumnHandle == 5)
                        {
                            // The handler is detached at this point, so writing the normalised
                            // date back does not fire this method again.
                            this.ucGridKeyValueBond.GridSetRowCellValue(e.RowHandle, e.Column.ColumnHandle, DateTime.Parse(e.Value.ToString()).ToString("yyyy-MM-dd"));

                            if (CommonHelper.JudgeStringValidity(ucGridKeyValueBond.GridGetRowCellValue(3, 5)))
                            {
                                DateTime dueDate = DateTime.Parse(ucGridKeyValueBond.GridGetRowCellValue(3, 5).ToString());
                                // Years are day differences over 365. A due date 730 days after
                                // the value date shows 2.0000. A negative result shows 0.
                                double dayCounter = dueDate.ToOADate() - DateTime.Parse(e.Value.ToString()).ToOADate();
                                double remainDay = dayCounter / 365;
                                if (remainDay < 0)
                                {
                                    this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, 0);
                                }
                                else
                                {
                                    this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, remainDay.ToString("f4"));
                                }
                            }
                            else
                            {
                                this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, "--");
                            }
                            // Terms are stored in yyyyMMdd form, the same date form the simulation
                            // request uses.
                            AddCalculateAssumedCondition("startDate", DateTime.Parse(e.Value.ToString()).ToString("yyyyMMdd"));
                        }
                        break;
                    }
                case 3:
                    {
                        if (e.Column.ColumnHandle == 5)
                        {
                            DateTime dueDate = DateTime.Parse(e.Value.ToString());
                            // For a due-date edit, the remaining years and days in column 5 are
                            // counted from today, while row 0 column 3 is counted from the value
                            // date.
                            double dayCounter = dueDate.Date.ToOADate() - DateTime.Today.ToOADate();
                            double remainDay = dayCounter / 365;
                            this.ucGridKeyValueBond.GridSetRowCellValue(e.RowHandle, e.Column.ColumnHandle, DateTime.Parse(e.Value.ToString()).ToString("yyyy-MM-dd"));
                            // For example, a due date 100 days from today writes "0.2740" into row
                            // 4, column 5, and 100 into row 5, column 5.
                            this.ucGridKeyValueBond.GridSetRowCellValue(4, 5, remainDay.ToString("f4"));
                            // The day count is written as a raw number.
                            // ucGridKeyValueBond_GridViewCustomDrawCell shows that cell with no
                            // decimals.
                            this.ucGridKeyValueBond.GridSetRowCellValue(5, 5, dayCounter);
                            if (CommonHelper.JudgeStringValidity(ucGridKeyValueBond.GridGetRowCellValue(2, 5)))
                            {
                                remainDay = (dueDate.ToOADate() - DateTime.Parse(ucGridKeyValueBond.GridGetRowCellValue(2, 5).ToString()).ToOADate()) / 365;
                                if (remainDay < 0)
                                {
                                    this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, "0");
                                }
                                else
                                {
                                    this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, remainDay.ToString("f4"));
                                }
                            }
                            else
                            {
                                this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, "--");
                            }
                            AddCalculateAssumedCondition("dueDate", DateTime.Parse(e.Value.ToString()).ToString("yyyyMMdd"));
                        }
                        if (e.Column.ColumnHandle == 3)
                        {
                            // The rate is stored as typed, without reformatting.
                            AddCalculateAssumedCondition("rate", e.Value.ToString());
                        }
                        break;
                    }
                case 4:
                    {
                        if (e.Column.ColumnHandle == 1)
                        {
                            // For example, picking the description whose dictionary key is 2
                            // stores freq "2".
                            AddCalculateAssumedCondition("freq", GetFrequency(e.Value.ToString()).ToString());
                        }
                        break;
                    }
            }
            // The handler is attached again before the early return below, so it stays attached on
            // every path.
            this.ucGridKeyValueBond.GridViewCellValueChanged += new UCGridKeyValue.GridViewCellValueChangedHandler(ucGridKeyValueBond_GridViewCellValueChanged);
            // A coupon-rate edit does not set m_UpdateFlowCash, so the cash-flow tab keeps its
            // current assumed rows.
            if (e.RowHandle == 2 && e.Column.ColumnHandle == 3)
            {
                return;
            }
            m_UpdateFlowCash = true;
        }

        private void ucGridVerticalBond_GridCustomDrawRowValueCell(object sender, DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventArgs e)
        {
            switch (e.Row.Index)
            {
                case 0:
                    // Grid row 0 carries the bond name caption and is drawn in the header colour.
                    e.Appearance.BackColor = GridColor.GridHeaderBackColor;
                    break;
                case 1:
                case 2:
                    // Trade-date and clearing-mode rows are editable in every record, matching
                    // ucGridVerticalBond_GridShowingEditor.
                    e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                    e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    break;
                case 5:
                case 6:
                case 8:
                    if (e.RecordIndex == 3)
                    {
                        e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                        e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    }
                    break;
            }
            // For the same users, record 1 rows after 3 are covered by a white block with a lock
            // image. The block sits one cell width to the left of the cell being drawn.
            if (!Authentication.IsDebtMember)
            {
                Image image = RenmeDor.Properties.Resources.lockImage;
                if (e.Row.Index > 3 && e.RecordIndex == 1)
                {
                    // The image is centred in the block to the left of the current cell. For
                    // example, with a 100-pixel cell and a 16-pixel image, it sits 58 pixels left
                    // of the cell's edge.
                    int lockPointX = e.Bounds.X - e.Bounds.Width / 2 - image.Size.Width / 2;
                    int lockPointY = e.Bounds.Y + (e.Bounds.Height - image.Size.Height) / 2;
                    e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds.X - e.Bounds.Width, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                    e.Graphics.DrawImage(image, lockPointX, lockPointY, 16, 16);
                }
            }
        }

        private void ucGridKeyValueBond_GridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // The editable colours mark the same cells that
            // ucGridKeyValueBond_GridViewShowingEditor opens for assumed terms.
            if (this.radioGroupBondInfo.SelectedIndex == 1)
            {
                switch (e.RowHandle)
                {
                    case 2:
                    case 3:
                        if (e.Column.ColumnHandle == 3 || e.Column.ColumnHandle == 5)
                        {
                            e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                            e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                        }
                        break;
                    case 4:
                        if (e.Column.ColumnHandle == 1)
                        {
                            e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                            e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                        }
                        break;
                }
            }
            if (e.Column.ColumnHandle == 0 ||
                e.Column.ColumnHandle == 2 ||
                e.Column.ColumnHandle == 4)
            {
                // The even columns 0, 2 and 4 are drawn in the header colour.
                e.Appearance.BackColor = GridColor.GridHeaderBackColor;
            }

            if (e.Column.ColumnHandle == 5 && e.RowHandle == 5)
            {
                float value = 0;
                if (e.CellValue != null && float.TryParse(e.CellValue.ToString(), out value))
                {
                    // For example, a stored day count of 364.6 is shown as "365".
                    e.DisplayText = value.ToString("F0");
                }
            }
            if (e.Column.ColumnHandle == 1 && e.RowHandle == 0)
            {
                e.DisplayText = e.CellValue.ToString();
            }
        }

        private void ucGridTableEditBond_GridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // This handler is attached only while assumed terms are selected, so the cash amount
            // column looks editable only then.
            switch (e.Column.ColumnHandle)
            {
                case 1:
                    e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                    e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    break;
            }
        }

        private void buttonBondCode_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The manual import dialog is limited to one block category, and only the first column
            // of its first selected row is used as the code.
            ImportByManual importManual = new ImportByManual();
            importManual.OImportByManualControl.OEBlockCategoryCode = EBlockCategory.CBOND;
            importManual.ShowDialog();
            if (importManual.DialogResult == DialogResult.OK)
            {
                if (importManual.OImportByManualControl.CurrentSectorView != null)
                {
                    DataTable dtData = importManual.OImportByManualControl.CurrentSectorView.ToTable();
                    if (dtData != null && dtData.Rows.Count > 0)
                    {
                        this.buttonBondCode.EditValueChanged -= new EventHandler(this.buttonBondCode_EditValueChanged);
                        this.buttonBondCode.Text = dtData.Rows[0][0].ToString();
                        this.buttonBondCode.EditValueChanged += new EventHandler(this.buttonBondCode_EditValueChanged);
                        // The lookup runs before the detail panel is moved to the code now in the
                        // box.
                        BondCodeSelectedChanged();
                        _comprenhensDetail.HistroyEmCode = _comprenhensDetail.CurrentEmCode;
                        _comprenhensDetail.CurrentEmCode = this.buttonBondCode.Text.Trim();
                        _comprenhensDetail.RefreshData();
                    }
                }
            }
            // The dialog is disposed on every path, including cancel.
            importManual.Dispose();
        }

        private void buttonSaveResult_Click(object sender, EventArgs e)
        {
            // The results table is created on the first save, with one column per header key.
            // SaveCalculateResult fills it by position, so the order of this string must match.
            if (m_CalculateResultDataSource == null)
            {
                m_CalculateResultDataSource = new DataTable();
                Dictionary<string, string> head = CommonHelper.SplitString("Column2|结算日期,Column3|代码,Column4|简称,Column5|剩余年限,Column6|交易日期,Column7|清算速度,Column9|净价,Column10|全价,Column11|应计利息,Column12|收益率,Column13|修正久期,Column14|麦考利久期,Column15|凸性,Column18|基点价值,Column21|付息频率,Column22|票面利率,Column16|起息日期,Column17|到期日期", ',', '|');
                foreach (string key in head.Keys)
                {
                    m_CalculateResultDataSource.Columns.Add(key);
                }
            }
            SaveCalculateResult();
        }
        /// <summary>
        /// 事件添加方法
        /// </summary>
        private void AddEvent()
        {
            // This is attached to the detail panel's AddEvent in the Load handler. The popup
            // handler is hooked only once the panel's results view exists.
            if (this._comprenhensDetail.CalculateResultView == null)
            {
                return;
            }
            this._comprenhensDetail.CalculateResultView.GridPopupMenuShowing += new UCGridTableView.GridPopupMenuShowingHandler(ucGridCalculateResult_GridPopupMenuShowing);
        }

        private void ucGridCalculateResult_GridPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // The menu items are added only when the menu is empty, so repeated openings do not
            // duplicate them.
            if (e.Menu != null && e.Menu.Items.Count < 1)
            {
                // The menu offers export, delete of the selected rows, and clear of all saved
                // rows.
                e.Menu.Items.Add(new DXMenuItem("导出", ucGridCalculateResult_Export));
                e.Menu.Items.Add(new DXMenuItem("删除", ucGridCalculateResult_DeleteRow));
                e.Menu.Items.Add(new DXMenuItem("清空", ucGridCalculateResult_ClearRows));
            }
        }

        private void ucGridCalculateResult_Export(object sender, EventArgs e)
        {
            if (this._comprenhensDetail.CalculateResultView == null)
            {
                return;
            }
            string fileName = "试算结果.xls";
            // The base file name goes through CommonHelper.ReName, and the grid view takes that
            // name before export.
            fileName = CommonHelper.ReName(fileName);
            this._comprenhensDetail.CalculateResultView.GridView.Name = fileName;
            DraviNix.ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(this._comprenhensDetail.CalculateResultView.GridView, fileName);
        }

        private void ucGridCalculateResult_DeleteRow(object sender, EventArgs e)
        {
            if (this._comprenhensDetail.CalculateResultView == null)
            {
                return;
            }
            int[] rows = this._comprenhensDetail.CalculateResultView.GridGetSelectedRows();
            if (rows != null && rows.Length > 0)
            {
                // Selected rows are removed from the highest index down. Removing a lower index
                // first would shift the rows above it.
                for (int i = rows.Length - 1; i > -1; i--)
                {
                    // The indexes are used directly as row positions in
                    // m_CalculateResultDataSource.
                    m_CalculateResultDataSource.Rows.RemoveAt(rows[i]);
                }
            }
        }

        private void ucGridCalculateResult_ClearRows(object sender, EventArgs e)
        {
            // Clearing needs OK in a confirmation box. Cancel leaves every saved row in place.
            DialogResult result = app.ShowMessageBox("债券计算器", "确定要删除所有已存结果吗?", MessageBoxButtonType.OKCancel, MessageBoxFormType.InformationInfo);
            if (result == DialogResult.OK && m_CalculateResultDataSource != null)
            {
                m_CalculateResultDataSource.Rows.Clear();
               
            }
        }

        private void buttonCalculate_Click(object sender, EventArgs e)
        {
            // The Calculate button acts as a simulation with no edited row. rowIndexModify of -1
            // makes the settlement date drive the request. The reply goes to record 3, with column
            // 0 meaning all dates are left as they are.
            _recordIndex = 3;
            _rowIndex = 0;
            // With no edited row, CalculateSimulationAnalysis sends the settlement date from
            // record 3 as balanceDate.
            string param = CalculateSimulationAnalysis(-1, null);
            string rpt = "rpt name=FixedMock";
            string strcommand = string.Empty;
            if (!string.IsNullOrEmpty(param))
            {
                strcommand = rpt + " " + param;
            }
            else
            {
                strcommand = rpt;
            }
            Requestor.AsyncBindDataSource<DataTable>(strcommand, UpdateForGrid, "Bond", null, "--", "f4");
        }

        /// <summary>
        /// On the cash-flow tab with assumed terms, the assumed schedule is requested again only
        /// when there are no loaded rows or when the terms changed since the last load. Blank or
        /// invalid terms are left out of the request.
        /// </summary>
        private void xtraTabBondInfo_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            if (this.xtraTabBondInfo.SelectedTabPageIndex == 1)
            {
                if (m_CurrentBondPrimaryInfo == null)
                {
                    return;
                }
                if (this.radioGroupBondInfo.SelectedIndex == 1)
                {
                    if (m_CurrentBondCashFlowSourceNew != null && m_UpdateFlowCash==false)
                    {
                        return;
                    }

                    // These cells are read with ToString, so the terms grid must already hold data
                    // before this tab is shown.
                    string rate = ucGridKeyValueBond.GridGetRowCellValue(3, 3).ToString();
                    string startDate = ucGridKeyValueBond.GridGetRowCellValue(2, 5).ToString();
                    string dueDate = ucGridKeyValueBond.GridGetRowCellValue(3, 5).ToString();
                    // A frequency cell that matches no description and is not numeric throws here,
                    // before any request is sent.
                    double freq = GetFrequency(ucGridKeyValueBond.GridGetRowCellValue(4, 1).ToString());

                    string rpt="rpt name=AssumedCashFlow";
                    StringBuilder param = new StringBuilder();

                    param.AppendFormat("emCode={0}", m_CurrentBondPrimaryInfo.BondCode);
                    // Invalid rate and date cells are left out, but freq is always sent.
                    if(CommonHelper.JudgeStringValidity(rate))
                    param.AppendFormat(" rate={0}",double.Parse(rate));
                    if (CommonHelper.JudgeStringValidity(startDate))
                        param.AppendFormat(" startDate={0}", DateTime.Parse(startDate).ToString("yyyyMMdd"));
                    if (CommonHelper.JudgeStringValidity(dueDate))
                        param.AppendFormat(" dueDate={0}", DateTime.Parse(dueDate).ToString("yyyyMMdd"));
                    param.AppendFormat(" freq={0}", freq);
                    // The amount column is made editable before the reply arrives.
                    ucGridTableEditBond.GridColumnEditControl(true, 1, this.m_RepositoryText);
                    
                    string strcommand =rpt+" "+ param.ToString();
                    // The reply goes straight to UpdateGridTableEditBond, without the Invoke step
                    // the other replies use.
                    Requestor.AsyncBindDataSource<DataTable>(strcommand, UpdateGridTableEditBond, "Bond", null, "--", "f4");
                }
                else
                {
                    ucGridTableEditBond.GridColumnEditControl(false, 1, this.m_RepositoryText);
                    // For original terms, every visit to the tab asks for the schedule again and
                    // makes the amount column read-only.
                    DataBindGridBondCashFlow(this.m_CurrentBondPrimaryInfo);
                }
            }
        }

        /// <summary>
        /// A null reply keeps the previous rows and flags unchanged.
        /// </summary>
        private void UpdateGridTableEditBond(DataTable dtSource)
        {
            if (dtSource != null)
            {
                this.ucGridTableEditBond.GridRefreshDataSource(dtSource);
                // With both flags cleared, the next simulation takes the terms branch of
                // CalculateSimulationAnalysis, until a cash amount is edited again.
                m_CurrentBondCashFlowSourceNew = dtSource;
                m_UpdateFlowCash = false;
                m_AssumedFlowCashChanged = false;
            }
        }
        #region 键盘精灵
        /// <summary>
        /// 键盘精灵回调方法
        /// </summary>
        /// <param name="security"></param>
        public void SecurityCallBack(Security security)
        {
            // Each callback is logged before anything changes.
            LogWriter.Write("综合分析固息债", "键盘精灵回调", LogScope.Normal);

            // The handler is detached while the chosen code is written, so the assistant callback
            // does not reopen itself.
            this.buttonBondCode.EditValueChanged -= new EventHandler(this.buttonBondCode_EditValueChanged);
            this.buttonBondCode.Text = security.EmCode;
            this.buttonBondCode.EditValueChanged += new EventHandler(this.buttonBondCode_EditValueChanged);
            // The detail panel is moved to the chosen code before BondCodeSelectedChanged checks
            // its type.
            _comprenhensDetail.HistroyEmCode = _comprenhensDetail.CurrentEmCode;
            _comprenhensDetail.CurrentEmCode = this.buttonBondCode.Text.Trim();
            _comprenhensDetail.RefreshData();
            BondCodeSelectedChanged();
        }
        #endregion

        private void buttonBondCode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                IApp app = CyriTo.ServiceHelper.GetService<IApp>();
                // Keys typed in the code box are forwarded to the security assistant. Any
                // exception is logged instead of reaching the caller.
                SecuAsstAPI.KeyDownEvent(buttonBondCode, e);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券行情", "获取债券代码发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }
        /// <summary>
        /// This holds the code the box showed before a click cleared it.
        /// buttonBondCode_Properties_Leave puts it back if nothing was typed.
        /// </summary>
        string oldValue = string.Empty;
        private void buttonBondCode_Properties_Click(object sender, EventArgs e)
        {
            // Clicking clears the box for typing. On leaving, an empty box gets the previous code
            // back.
            oldValue = buttonBondCode.Text;
            buttonBondCode.Text = string.Empty;
        }

        private void buttonBondCode_Properties_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(buttonBondCode.Text))
            {
                this.buttonBondCode.EditValueChanged -= new EventHandler(this.buttonBondCode_EditValueChanged);
                // The edit handler is detached while the code is restored, so putting the old code
                // back does not open the assistant.
                this.buttonBondCode.Text = oldValue;
                this.buttonBondCode.EditValueChanged += new EventHandler(this.buttonBondCode_EditValueChanged);
            }
        }

        /// <summary>
        /// Every exception during disposal is logged and swallowed. That includes exceptions from
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The detail panel and the owned tables and editors are disposed and their fields
                // cleared first. The controls, the components container and the base class follow.
                if (_comprenhensDetail != null)
                {
                    _comprenhensDetail.Dispose();
                    _comprenhensDetail = null;
                }
                // The cached bond list is only dereferenced here and not disposed, because it
                // comes from CacheBondInfo.
                if (m_BondPrimaryInfoSource != null)
                {
                    m_BondPrimaryInfoSource = null;
                }
                if (m_CurrentBondInfoSource != null)
                {
                    m_CurrentBondInfoSource.Dispose();
                    m_CurrentBondInfoSource = null;
                }
                if (m_CurrentBondCashFlowSource != null)
                {
                    m_CurrentBondCashFlowSource.Dispose();
                    m_CurrentBondCashFlowSource = null;
                }
                if (m_CurrentBondCashFlowSourceNew != null)
                {
                    m_CurrentBondCashFlowSourceNew.Dispose();
                    m_CurrentBondCashFlowSourceNew = null;
                }
                if (m_FixedBondDataSource != null)
                {
                    m_FixedBondDataSource.Dispose();
                    m_FixedBondDataSource = null;
                }
                if (m_CalculateResultDataSource != null)
                {
                    m_CalculateResultDataSource.Dispose();
                    m_CalculateResultDataSource = null;
                }
                if (m_CalculateAssumedCondition != null)
                {
                    m_CalculateAssumedCondition.Clear();
                    m_CalculateAssumedCondition = null;
                }
                if (m_RepositoryText != null)
                {
                    m_RepositoryText.Dispose();
                    m_RepositoryText = null;
                }
                if (m_RepositoryCheck5 != null)
                {
                    m_RepositoryCheck5.Dispose();
                    m_RepositoryCheck5 = null;
                }
                if (m_RepositoryCheck6 != null)
                {
                    m_RepositoryCheck6.Dispose();
                    m_RepositoryCheck6 = null;
                }
                if (m_RepositoryCheck8 != null)
                {
                    m_RepositoryCheck8.Dispose();
                    m_RepositoryCheck8 = null;
                }
                if (m_RepositoryComboBox != null)
                {
                    m_RepositoryComboBox.Dispose();
                    m_RepositoryComboBox = null;
                }
                if (m_RepositoryComboChinaBond != null)
                {
                    m_RepositoryComboChinaBond.Dispose();
                    m_RepositoryComboChinaBond = null;
                }
                if (m_RepositoryDate != null)
                {
                    m_RepositoryDate.Dispose();
                    m_RepositoryDate = null;
                }
                if (m_RepositoryFrequency != null)
                {
                    m_RepositoryFrequency.Dispose();
                    m_RepositoryFrequency = null;
                }
                if (m_RepositoryMemoEx != null)
                {
                    m_RepositoryMemoEx.Dispose();
                    m_RepositoryMemoEx = null;
                }
                if (m_BondInfoHeadList != null)
                {
                    m_BondInfoHeadList = null;
                }
                if (splitContainerControl2 != null)
                {
                    splitContainerControl2.Dispose();
                }
                if (splitContainerControl1 != null)
                {
                    splitContainerControl1.Dispose();
                }
                if (buttonCalculate != null)
                {
                    buttonCalculate.Dispose();
                }
                if (buttonSaveResult != null)
                {
                    buttonSaveResult.Dispose();
                }
                if (buttonBondCode != null)
                {
                    buttonBondCode.Dispose();
                }
                if (labelControl1 != null)
                {
                    labelControl1.Dispose();
                }
                if (xtraTabBondInfo != null)
                {
                    xtraTabBondInfo.Dispose();
                }
                if (xtraTabPage1 != null)
                {
                    xtraTabPage1.Dispose();
                }
                if (xtraTabPage2 != null)
                {
                    xtraTabPage2.Dispose();
                }
                if (ucGridTableEditBond != null)
                {
                    ucGridTableEditBond.Dispose();
                }
                if (radioGroupBondInfo != null)
                {
                    radioGroupBondInfo.Dispose();
                }
                if (xtraTabControl2 != null)
                {
                    xtraTabControl2.Dispose();
                }
                if (xtraTabPage3 != null)
                {
                    xtraTabPage3.Dispose();
                }
                if (ucGridDayPriceDetial != null)
                {
                    ucGridDayPriceDetial.Dispose();
                }
                if (xtraTabPage4 != null)
                {
                    xtraTabPage4.Dispose();
                }
                if (ucGridDayQuotation != null)
                {
                    ucGridDayQuotation.Dispose();
                }
                if (xtraTabPage5 != null)
                {
                    xtraTabPage5.Dispose();
                }
                if (ucGridDayTurnoverDetial != null)
                {
                    ucGridDayTurnoverDetial.Dispose();
                }
                if (xtraTabPage6 != null)
                {
                    xtraTabPage6.Dispose();
                }
                if (ucGridMonthHistoryPrice != null)
                {
                    ucGridMonthHistoryPrice.Dispose();
                }
                if (xtraTabPage7 != null)
                {
                    xtraTabPage7.Dispose();
                }
                if (ucGridMonthDayQuotation != null)
                {
                    ucGridMonthDayQuotation.Dispose();
                }
                if (xtraTabPage8 != null)
                {
                    xtraTabPage8.Dispose();
                }
                if (ucGridMonthTurnoverDetial != null)
                {
                    ucGridMonthTurnoverDetial.Dispose();
                }
                if (xtraTabPage9 != null)
                {
                    xtraTabPage9.Dispose();
                }
                if (ucGridCalculateResult != null)
                {
                    ucGridCalculateResult.Dispose();
                }
                if (panel1 != null)
                {
                    panel1.Dispose();
                }
                if (panel2 != null)
                {
                    panel2.Dispose();
                }
                if (panel3 != null)
                {
                    panel3.Dispose();
                }
                if (ucGridKeyValueBond != null)
                {
                    ucGridKeyValueBond.Dispose();
                }
                if (ucGridVerticalBond != null)
                {
                    ucGridVerticalBond.Dispose();
                }
                if (toolTipController1 != null)
                {
                    toolTipController1.Dispose();
                }
                // The components container owns toolTipController1, because the tooltip controller
                // was created with it in InitializeComponent.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// Builds the layout: an upper split with the analysis grid between the code strip and the
        /// button strip, and the info tabs above the terms radio group. The lower split panel holds
        /// the market-data tab set, created hidden, and the Load handler adds the detail panel to
        /// that same panel. This method also wires the grid, button, tab and radio event handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.ucGridVerticalBond = new UCGridVertical();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonCalculate = new DevExpress.XtraEditors.SimpleButton();
            this.buttonSaveResult = new DevExpress.XtraEditors.SimpleButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonBondCode = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabBondInfo = new CyriTo.EMTabControl();
            this.xtraTabPage1 = new CyriTo.EMTabPage();
            this.ucGridKeyValueBond = new UCGridKeyValue();
            this.xtraTabPage2 = new CyriTo.EMTabPage();
            this.ucGridTableEditBond = new UCGridTableEdit();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioGroupBondInfo = new DevExpress.XtraEditors.RadioGroup();
            this.xtraTabControl2 = new CyriTo.EMTabControl();
            this.xtraTabPage3 = new CyriTo.EMTabPage();
            this.ucGridDayPriceDetial = new UCGridTableView();
            this.xtraTabPage4 = new CyriTo.EMTabPage();
            this.ucGridDayQuotation = new UCGridTableView();
            this.xtraTabPage5 = new CyriTo.EMTabPage();
            this.ucGridDayTurnoverDetial = new UCGridTableView();
            this.xtraTabPage6 = new CyriTo.EMTabPage();
            this.ucGridMonthHistoryPrice = new UCGridTableView();
            this.xtraTabPage7 = new CyriTo.EMTabPage();
            this.ucGridMonthDayQuotation = new UCGridTableView();
            this.xtraTabPage8 = new CyriTo.EMTabPage();
            this.ucGridMonthTurnoverDetial = new UCGridTableView();
            this.xtraTabPage9 = new CyriTo.EMTabPage();
            this.ucGridCalculateResult = new UCGridTableView();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabBondInfo)).BeginInit();
            this.xtraTabBondInfo.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupBondInfo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).BeginInit();
            this.xtraTabControl2.SuspendLayout();
            this.xtraTabPage3.SuspendLayout();
            this.xtraTabPage4.SuspendLayout();
            this.xtraTabPage5.SuspendLayout();
            this.xtraTabPage6.SuspendLayout();
            this.xtraTabPage7.SuspendLayout();
            this.xtraTabPage8.SuspendLayout();
            this.xtraTabPage9.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.Controls.Add(this.splitContainerControl1);
            this.splitContainerControl2.Panel2.Controls.Add(this.xtraTabControl2);
            this.splitContainerControl2.Size = new System.Drawing.Size(1046, 552);
            this.splitContainerControl2.SplitterPosition = 407;
            this.splitContainerControl2.TabIndex = 0;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.ucGridVerticalBond);
            this.splitContainerControl1.Panel1.Controls.Add(this.panel2);
            this.splitContainerControl1.Panel1.Controls.Add(this.panel1);
            this.splitContainerControl1.Panel2.Controls.Add(this.xtraTabBondInfo);
            this.splitContainerControl1.Panel2.Controls.Add(this.panel3);
            this.splitContainerControl1.Size = new System.Drawing.Size(1046, 407);
            this.splitContainerControl1.SplitterPosition = 791;
            this.splitContainerControl1.TabIndex = 0;
            // 
            // ucGridVerticalBond
            // 
            this.ucGridVerticalBond.AutoSize = true;
            this.ucGridVerticalBond.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucGridVerticalBond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridVerticalBond.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.ucGridVerticalBond.Location = new System.Drawing.Point(0, 18);
            this.ucGridVerticalBond.Margin = new System.Windows.Forms.Padding(0);
            this.ucGridVerticalBond.Name = "ucGridVerticalBond";
            this.ucGridVerticalBond.Size = new System.Drawing.Size(791, 358);
            this.ucGridVerticalBond.TabIndex = 0;
            this.ucGridVerticalBond.GridShowingEditor += new UCGridVertical.GridShowingEditorHandler(this.ucGridVerticalBond_GridShowingEditor);
            this.ucGridVerticalBond.GridCellValueChanged += new UCGridVertical.GridCellValueChangedHandler(this.ucGridVerticalBond_GridCellValueChanged);
            this.ucGridVerticalBond.GridCustomRecordCellEditForEditing += new UCGridVertical.GridCustomRecordCellEditForEditingHandler(this.ucGridVerticalBond_GridCustomRecordCellEditForEditing);
            this.ucGridVerticalBond.GridCustomDrawRowValueCell += new UCGridVertical.GridCustomDrawRowValueCellHandler(this.ucGridVerticalBond_GridCustomDrawRowValueCell);
            this.ucGridVerticalBond.GridHiddenEditor += new UCGridVertical.GridHiddenEditorHandler(this.ucGridVerticalBond_GridHiddenEditor);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(227, 229, 232);
            this.panel2.Controls.Add(this.buttonCalculate);
            this.panel2.Controls.Add(this.buttonSaveResult);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 376);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(791, 31);
            this.panel2.TabIndex = 1;
            // 
            // buttonCalculate
            // 
            this.buttonCalculate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCalculate.Location = new System.Drawing.Point(626, 5);
            this.buttonCalculate.Name = "buttonCalculate";
            this.buttonCalculate.Size = new System.Drawing.Size(73, 21);
            this.buttonCalculate.TabIndex = 0;
            this.buttonCalculate.Text = "计算";
            this.buttonCalculate.Click += new System.EventHandler(this.buttonCalculate_Click);
            // 
            // buttonSaveResult
            // 
            this.buttonSaveResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSaveResult.Location = new System.Drawing.Point(704, 5);
            this.buttonSaveResult.Name = "buttonSaveResult";
            this.buttonSaveResult.Size = new System.Drawing.Size(81, 21);
            this.buttonSaveResult.TabIndex = 1;
            this.buttonSaveResult.Text = "保存试算结果";
            this.buttonSaveResult.Click += new System.EventHandler(this.buttonSaveResult_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(227, 229, 232);
            this.panel1.CausesValidation = false;
            this.panel1.Controls.Add(this.buttonBondCode);
            this.panel1.Controls.Add(this.labelControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(791, 18);
            this.panel1.TabIndex = 2;
            // 
            // buttonBondCode
            // 
            this.buttonBondCode.Location = new System.Drawing.Point(72, -1);
            this.buttonBondCode.Name = "buttonBondCode";
            this.buttonBondCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonBondCode.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonBondCode_Properties_ButtonClick);
            this.buttonBondCode.Properties.Click += new System.EventHandler(this.buttonBondCode_Properties_Click);
            this.buttonBondCode.Properties.Leave += new System.EventHandler(this.buttonBondCode_Properties_Leave);
            this.buttonBondCode.Size = new System.Drawing.Size(145, 20);
            this.buttonBondCode.TabIndex = 0;
            this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondCode_EditValueChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(17, 2);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "债券代码";
            // 
            // xtraTabBondInfo
            // 
            this.xtraTabBondInfo.AlwaysShowClose = false;
            this.xtraTabBondInfo.AlwaysShowMenuGlyph = false;
            this.xtraTabBondInfo.CanZoom = false;
            this.xtraTabBondInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabBondInfo.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabBondInfo.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.xtraTabBondInfo.Location = new System.Drawing.Point(0, 0);
            this.xtraTabBondInfo.LockTabControl = false;
            this.xtraTabBondInfo.Name = "xtraTabBondInfo";
            this.xtraTabBondInfo.NewBackColor = System.Drawing.Color.Empty;
            this.xtraTabBondInfo.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabBondInfo.SelectedTabPageIndex = 0;
            this.xtraTabBondInfo.ShowBorder = false;
            this.xtraTabBondInfo.ShowToolTip = false;
            this.xtraTabBondInfo.Size = new System.Drawing.Size(250, 376);
            this.xtraTabBondInfo.TabHeaderStyle = CyriTo.TabHeaderStyle.Flat;
            this.xtraTabBondInfo.TabIndex = 0;
            this.xtraTabBondInfo.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            this.xtraTabBondInfo.TabPageSelectionChanged += new CyriTo.EMTabPageChangedHandler(this.xtraTabBondInfo_TabPageSelectionChanged);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage1.Controls.Add(this.ucGridKeyValueBond);
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Selected = true;
            this.xtraTabPage1.Size = new System.Drawing.Size(250, 356);
            this.xtraTabPage1.TabIndex = 0;
            this.xtraTabPage1.Text = "债券信息";
            this.xtraTabPage1.Title = "债券信息";
            this.toolTipController1.SetTitle(this.xtraTabPage1, "债券信息");
            // 
            // ucGridKeyValueBond
            // 
            this.ucGridKeyValueBond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridKeyValueBond.GridView = null;
            this.ucGridKeyValueBond.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.ucGridKeyValueBond.Location = new System.Drawing.Point(0, 0);
            this.ucGridKeyValueBond.Name = "ucGridKeyValueBond";
            this.ucGridKeyValueBond.Size = new System.Drawing.Size(250, 356);
            this.ucGridKeyValueBond.TabIndex = 0;
            this.ucGridKeyValueBond.GridViewShowingEditor += new UCGridKeyValue.GridViewShowingEditorHandler(this.ucGridKeyValueBond_GridViewShowingEditor);
            this.ucGridKeyValueBond.GridViewCustomRowCellEdit += new UCGridKeyValue.GridViewCustomRowCellEditHandler(this.ucGridKeyValueBond_GridViewCustomRowCellEdit);
            this.ucGridKeyValueBond.GridViewCellValueChanged += new UCGridKeyValue.GridViewCellValueChangedHandler(this.ucGridKeyValueBond_GridViewCellValueChanged);
            this.ucGridKeyValueBond.GridViewCustomDrawCell += new UCGridKeyValue.GridViewCustomDrawCellHandler(this.ucGridKeyValueBond_GridViewCustomDrawCell);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage2.Controls.Add(this.ucGridTableEditBond);
            this.xtraTabPage2.IsDrawn = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(250, 356);
            this.xtraTabPage2.TabIndex = 1;
            this.xtraTabPage2.Text = "现金流";
            this.xtraTabPage2.Title = "现金流";
            this.toolTipController1.SetTitle(this.xtraTabPage2, "现金流");
            // 
            // ucGridTableEditBond
            // 
            this.ucGridTableEditBond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableEditBond.GridView = null;
            this.ucGridTableEditBond.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.ucGridTableEditBond.Location = new System.Drawing.Point(0, 0);
            this.ucGridTableEditBond.Name = "ucGridTableEditBond";
            this.ucGridTableEditBond.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.ucGridTableEditBond.Size = new System.Drawing.Size(250, 356);
            this.ucGridTableEditBond.TabIndex = 0;
            this.ucGridTableEditBond.GridViewCustomColumnDisplayText += new UCGridTableEdit.GridViewCustomColumnDisplayTextHandler(this.ucGridTableEditBond_GridViewCustomColumnDisplayText);
            this.ucGridTableEditBond.GridViewCellValueChanged += new UCGridTableEdit.GridViewCellValueChangedHandler(this.ucGridTableEditBond_GridViewCellValueChanged);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(227, 229, 232);
            this.panel3.Controls.Add(this.radioGroupBondInfo);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 376);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(250, 31);
            this.panel3.TabIndex = 1;
            // 
            // radioGroupBondInfo
            // 
            this.radioGroupBondInfo.Location = new System.Drawing.Point(13, 5);
            this.radioGroupBondInfo.Name = "radioGroupBondInfo";
            this.radioGroupBondInfo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupBondInfo.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupBondInfo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupBondInfo.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "原始基本资料"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "假设基本资料")});
            this.radioGroupBondInfo.Size = new System.Drawing.Size(206, 22);
            this.radioGroupBondInfo.TabIndex = 0;
            this.radioGroupBondInfo.SelectedIndexChanged += new System.EventHandler(this.radioGroupBondInfo_SelectedIndexChanged);
            // 
            // xtraTabControl2
            // 
            this.xtraTabControl2.AlwaysShowClose = false;
            this.xtraTabControl2.AlwaysShowMenuGlyph = false;
            this.xtraTabControl2.CanZoom = false;
            this.xtraTabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabControl2.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.xtraTabControl2.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl2.LockTabControl = false;
            this.xtraTabControl2.Name = "xtraTabControl2";
            this.xtraTabControl2.NewBackColor = System.Drawing.Color.Empty;
            this.xtraTabControl2.SelectedTabPage = this.xtraTabPage3;
            this.xtraTabControl2.SelectedTabPageIndex = 0;
            this.xtraTabControl2.ShowBorder = false;
            this.xtraTabControl2.ShowToolTip = false;
            this.xtraTabControl2.Size = new System.Drawing.Size(1046, 140);
            this.xtraTabControl2.TabHeaderStyle = CyriTo.TabHeaderStyle.Flat;
            this.xtraTabControl2.TabIndex = 0;
            this.xtraTabControl2.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPage3,
            this.xtraTabPage4,
            this.xtraTabPage5,
            this.xtraTabPage6,
            this.xtraTabPage7,
            this.xtraTabPage8,
            this.xtraTabPage9});
            this.xtraTabControl2.Visible = false;
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage3.Controls.Add(this.ucGridDayPriceDetial);
            this.xtraTabPage3.IsDrawn = true;
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Selected = true;
            this.xtraTabPage3.Size = new System.Drawing.Size(1046, 120);
            this.xtraTabPage3.TabIndex = 0;
            this.xtraTabPage3.Text = "今日报价明细";
            this.xtraTabPage3.Title = "今日报价明细";
            this.toolTipController1.SetTitle(this.xtraTabPage3, "今日报价明细");
            // 
            // ucGridDayPriceDetial
            // 
            this.ucGridDayPriceDetial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridDayPriceDetial.GridControl = null;
            this.ucGridDayPriceDetial.GridView = null;
            this.ucGridDayPriceDetial.Location = new System.Drawing.Point(0, 0);
            this.ucGridDayPriceDetial.Name = "ucGridDayPriceDetial";
            this.ucGridDayPriceDetial.Size = new System.Drawing.Size(1046, 120);
            this.ucGridDayPriceDetial.TabIndex = 0;
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage4.Controls.Add(this.ucGridDayQuotation);
            this.xtraTabPage4.IsDrawn = true;
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Size = new System.Drawing.Size(1046, 120);
            this.xtraTabPage4.TabIndex = 1;
            this.xtraTabPage4.Text = "今日行情";
            this.xtraTabPage4.Title = "今日行情";
            this.toolTipController1.SetTitle(this.xtraTabPage4, "今日行情");
            // 
            // ucGridDayQuotation
            // 
            this.ucGridDayQuotation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridDayQuotation.GridControl = null;
            this.ucGridDayQuotation.GridView = null;
            this.ucGridDayQuotation.Location = new System.Drawing.Point(0, 0);
            this.ucGridDayQuotation.Name = "ucGridDayQuotation";
            this.ucGridDayQuotation.Size = new System.Drawing.Size(1046, 120);
            this.ucGridDayQuotation.TabIndex = 0;
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage5.Controls.Add(this.ucGridDayTurnoverDetial);
            this.xtraTabPage5.IsDrawn = true;
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Size = new System.Drawing.Size(1046, 120);
            this.xtraTabPage5.TabIndex = 2;
            this.xtraTabPage5.Text = "今日成交明细";
            this.xtraTabPage5.Title = "今日成交明细";
            this.toolTipController1.SetTitle(this.xtraTabPage5, "今日成交明细");
            // 
            // ucGridDayTurnoverDetial
            // 
            this.ucGridDayTurnoverDetial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridDayTurnoverDetial.GridControl = null;
            this.ucGridDayTurnoverDetial.GridView = null;
            this.ucGridDayTurnoverDetial.Location = new System.Drawing.Point(0, 0);
            this.ucGridDayTurnoverDetial.Name = "ucGridDayTurnoverDetial";
            this.ucGridDayTurnoverDetial.Size = new System.Drawing.Size(1046, 120);
            this.ucGridDayTurnoverDetial.TabIndex = 0;
            // 
            // xtraTabPage6
            // 
            this.xtraTabPage6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage6.Controls.Add(this.ucGridMonthHistoryPrice);
            this.xtraTabPage6.IsDrawn = true;
            this.xtraTabPage6.Name = "xtraTabPage6";
            this.xtraTabPage6.Size = new System.Drawing.Size(1046, 120);
            this.xtraTabPage6.TabIndex = 3;
            this.xtraTabPage6.Text = "近一月历史报价";
            this.xtraTabPage6.Title = "近一月历史报价";
            this.toolTipController1.SetTitle(this.xtraTabPage6, "近一月历史报价");
            // 
            // ucGridMonthHistoryPrice
            // 
            this.ucGridMonthHistoryPrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridMonthHistoryPrice.GridControl = null;
            this.ucGridMonthHistoryPrice.GridView = null;
            this.ucGridMonthHistoryPrice.Location = new System.Drawing.Point(0, 0);
            this.ucGridMonthHistoryPrice.Name = "ucGridMonthHistoryPrice";
            this.ucGridMonthHistoryPrice.Size = new System.Drawing.Size(1046, 120);
            this.ucGridMonthHistoryPrice.TabIndex = 0;
            // 
            // xtraTabPage7
            // 
            this.xtraTabPage7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage7.Controls.Add(this.ucGridMonthDayQuotation);
            this.xtraTabPage7.IsDrawn = true;
            this.xtraTabPage7.Name = "xtraTabPage7";
            this.xtraTabPage7.Size = new System.Drawing.Size(1046, 120);
            this.xtraTabPage7.TabIndex = 4;
            this.xtraTabPage7.Text = "近一月日行情";
            this.xtraTabPage7.Title = "近一月日行情";
            this.toolTipController1.SetTitle(this.xtraTabPage7, "近一月日行情");
            // 
            // ucGridMonthDayQuotation
            // 
            this.ucGridMonthDayQuotation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridMonthDayQuotation.GridControl = null;
            this.ucGridMonthDayQuotation.GridView = null;
            this.ucGridMonthDayQuotation.Location = new System.Drawing.Point(0, 0);
            this.ucGridMonthDayQuotation.Name = "ucGridMonthDayQuotation";
            this.ucGridMonthDayQuotation.Size = new System.Drawing.Size(1046, 120);
            this.ucGridMonthDayQuotation.TabIndex = 0;
            // 
            // xtraTabPage8
            // 
            this.xtraTabPage8.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage8.Controls.Add(this.ucGridMonthTurnoverDetial);
            this.xtraTabPage8.IsDrawn = true;
            this.xtraTabPage8.Name = "xtraTabPage8";
            this.xtraTabPage8.Size = new System.Drawing.Size(1046, 120);
            this.xtraTabPage8.TabIndex = 5;
            this.xtraTabPage8.Text = "近一月成交明细";
            this.xtraTabPage8.Title = "近一月成交明细";
            this.toolTipController1.SetTitle(this.xtraTabPage8, "近一月成交明细");
            // 
            // ucGridMonthTurnoverDetial
            // 
            this.ucGridMonthTurnoverDetial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridMonthTurnoverDetial.GridControl = null;
            this.ucGridMonthTurnoverDetial.GridView = null;
            this.ucGridMonthTurnoverDetial.Location = new System.Drawing.Point(0, 0);
            this.ucGridMonthTurnoverDetial.Name = "ucGridMonthTurnoverDetial";
            this.ucGridMonthTurnoverDetial.Size = new System.Drawing.Size(1046, 120);
            this.ucGridMonthTurnoverDetial.TabIndex = 0;
            // 
            // xtraTabPage9
            // 
            this.xtraTabPage9.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage9.Controls.Add(this.ucGridCalculateResult);
            this.xtraTabPage9.IsDrawn = true;
            this.xtraTabPage9.Name = "xtraTabPage9";
            this.xtraTabPage9.Size = new System.Drawing.Size(1046, 120);
            this.xtraTabPage9.TabIndex = 6;
            this.xtraTabPage9.Text = "试算结果比较";
            this.xtraTabPage9.Title = "试算结果比较";
            this.toolTipController1.SetTitle(this.xtraTabPage9, "试算结果比较");
            // 
            // ucGridCalculateResult
            // 
            this.ucGridCalculateResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridCalculateResult.GridControl = null;
            this.ucGridCalculateResult.GridView = null;
            this.ucGridCalculateResult.Location = new System.Drawing.Point(0, 0);
            this.ucGridCalculateResult.Name = "ucGridCalculateResult";
            this.ucGridCalculateResult.Size = new System.Drawing.Size(1046, 120);
            this.ucGridCalculateResult.TabIndex = 0;
            this.ucGridCalculateResult.GridPopupMenuShowing += new UCGridTableView.GridPopupMenuShowingHandler(this.ucGridCalculateResult_GridPopupMenuShowing);
            // 
            // ComprehensiveAnalysisFixedBond
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl2);
            this.Name = "ComprehensiveAnalysisFixedBond";
            this.Size = new System.Drawing.Size(1046, 552);
            this.Load += new System.EventHandler(this.ComprehensiveAnalysisFixedBond_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabBondInfo)).EndInit();
            this.xtraTabBondInfo.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupBondInfo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).EndInit();
            this.xtraTabControl2.ResumeLayout(false);
            this.xtraTabPage3.ResumeLayout(false);
            this.xtraTabPage4.ResumeLayout(false);
            this.xtraTabPage5.ResumeLayout(false);
            this.xtraTabPage6.ResumeLayout(false);
            this.xtraTabPage7.ResumeLayout(false);
            this.xtraTabPage8.ResumeLayout(false);
            this.xtraTabPage9.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
