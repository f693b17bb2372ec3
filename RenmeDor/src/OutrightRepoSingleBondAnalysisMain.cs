/*
 * Implements a single-bond outright repo calculator as a user control. The user picks a repo code
 * from a tree loaded from XML and a bond code, and the trade-information grid holds a first-trade
 * record and a maturity record. Edits to that grid send report requests, and the replies are
 * written into shared DataTables. From these the repo rate is derived, or one of the two full
 * prices, depending on the mode combo. The repurchase grid turns prices and a cash-flow table into
 * amounts, fees and profit for both sides, optionally adding the sell grid's result; saved results
 * go to a table shown by the detail control.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

using DevExpress.XtraGrid.Views.Grid;

using DevExpress.XtraTreeList;

using DevExpress.XtraGrid.Views.Base;

using DevExpress.Utils.Menu;

using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using CyriTo;

using LanraVel;
using ZenraBex;
using DevExpress.XtraGrid.Columns;
using TorroVan.BlockDetails;
using PriroVel;
using PriroVel.Data;
using DevExpress.Utils;
using DevExpress.XtraVerticalGrid;


namespace RenmeDor
{
    public partial class OutrightRepoSingleBondAnalysisMain : ControlBase, PriroVel.ISecurityCallBack
    {
        /// <summary>
        /// Detail panel placed in the lower split pane. It is created in the Load handler, so any
        /// code that touches it must run after Load.
        /// </summary>
        ComprenhensDetail _comprenhensDetail;
        /// <summary>
        /// Application service, used for the config directory and for the confirmation box shown
        /// when clearing saved results.
        /// </summary>
        private IApp app = ServiceHelper.GetService<IApp>();

        #region 属性
        /// <summary>
        /// Cached bond lookup keyed by code. A bond is only switched to when its code is a key
        /// here.
        /// </summary>
        private Dictionary<string, BondPrimaryInfo> m_BondPrimaryInfoSource;
        /// <summary>
        /// Bond being analysed. Most handlers return early while it is null, and request strings
        /// read its code, tax type and market from it.
        /// </summary>
        private BondPrimaryInfo m_CurrentBondInfo;
        /// <summary>
        /// Trade table with two rows (first trade, maturity trade) and eleven columns. The vertical
        /// grid shows each column as a grid row, so the code reads GridGetRowCell(n, r) as column n
        /// of row r: 1 trade date, 2 speed, 3 settlement date, 4 net price, 5 full price, 6 accrued
        /// interest, 7 yield, 8 days, 9 repo rate, 10 face amount.
        /// </summary>
        private DataTable m_TradeInfoDataSource;
        /// <summary>
        /// Repurchase table: row 0 is the repo side and row 1 the reverse side. Columns 1 to 9 hold
        /// first amount, maturity amount, repo interest, fee, interest income, interest tax, net
        /// result, buy/sell result and total.
        /// </summary>
        private DataTable m_RepurchaseDataSource;
        /// <summary>
        /// Bond info table, set only from the optional config XML and used as the grid's initial
        /// source.
        /// </summary>
        private DataTable m_BondInfoDataSource;
        /// <summary>
        /// Repo code tree data. Table 0 gets 'code' as its primary key so Rows.Find by code works,
        /// and its 'days' and 'parentCode' columns feed the period box and the market check.
        /// </summary>
        private DataSet m_OutrightRepoCodeDataSource;
        /// <summary>
        /// Coupon cash flows between the two settlement dates; column 1 is summed as interest
        /// income.
        /// </summary>
        private DataTable m_CashFlowDataSource;
        /// <summary>
        /// Single-row sell and buy-back table. Its last column holds the buy/sell result that is
        /// copied into the reverse side's column 8.
        /// </summary>
        private DataTable m_GridSellDataSource;
        /// <summary>
        /// Saved results. Created on the first save and shared with the detail control.
        /// </summary>
        private DataTable m_CalculateResultDataSource;

        /// <summary>
        /// Numeric four-decimal editor used for price, yield, rate and amount cells.
        /// </summary>
        private RepositoryItemTextEdit m_RepositoryText;
        private RepositoryItemDateEdit m_RepositoryDate;
        private RepositoryItemMemoExEdit m_RepositoryMemoEx;
        private RepositoryItemComboBox m_RepositoryComboSpeed;
        /// <summary>
        /// Check editors for rows 4, 5 and 7 of the first trade record. Whichever has a non-null
        /// ValueChecked marks the input that drives the TradeSet request.
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheck04, m_RepositoryCheck05, m_RepositoryCheck07;
        /// <summary>
        /// The same three check editors for the maturity record.
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheck14, m_RepositoryCheck15, m_RepositoryCheck17;

        /// <summary>
        /// Record index whose price the asynchronous TradeSet request computes. It is set before
        /// the request and read when the reply arrives in UpdateInfo.
        /// </summary>
        private int _updateColumnIndex;
        /// <summary>
        /// Set when the tax check changes and cleared by the next sell-grid edit, which then
        /// recomputes both fee legs.
        /// </summary>
        private bool m_CheckTaxValueChanged = false;
        /// <summary>
        /// Bond code text saved when the box is clicked, so that leaving the box empty can restore
        /// it.
        /// </summary>
        string oldValue=string.Empty;
        #endregion
        #region 构造函数
        public OutrightRepoSingleBondAnalysisMain()
        {
            InitializeComponent();            
        }
        #endregion

        /// <summary>
        /// Creates a left-aligned standard check editor when none is passed, otherwise reuses the
        /// given one, then sets its caption and ValueChecked. A numeric description is shown with
        /// four decimals, e.g. "101.5" becomes "101.5000"; other text such as "--" is shown as is.
        /// A check cell draws as checked when its value equals ValueChecked, so passing the cell's
        /// own value checks it and null leaves it unchecked.
        /// </summary>
        RepositoryItemCheckEdit GetRepositoryItemCheck(object value, string description, RepositoryItemCheckEdit itemCheck)
        {
            if (itemCheck == null)
            {
                itemCheck = new RepositoryItemCheckEdit();
                itemCheck.CheckStyle = CheckStyles.Standard;
                itemCheck.GlyphAlignment = DevExpress.Utils.HorzAlignment.Near;
            }
            description = CommonHelper.DoubleTryParser(description, "f4");
            float val = 0;
            if (float.TryParse(description, out val))
                itemCheck.Caption = val.ToString("N4");
            else
                itemCheck.Caption = description;
            itemCheck.ValueChecked = value;
            return itemCheck;
        }

        /// <summary>
        /// Builds the shared editors once. The custom-edit handlers test these fields for null,
        /// because grid events can arrive before this runs.
        /// </summary>
        private void InitializeRepositoryControls()
        {
            m_RepositoryText = new RepositoryItemTextEdit();
            m_RepositoryText.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            m_RepositoryText.Mask.EditMask = "f4";
            m_RepositoryText.Mask.UseMaskAsDisplayFormat = true;
            // Validating puts the previous value back when the text is left empty.
            m_RepositoryText.Validating += new System.ComponentModel.CancelEventHandler(m_RepositoryText_Validating);

            m_RepositoryMemoEx = new RepositoryItemMemoExEdit();
            m_RepositoryMemoEx.ReadOnly = true;
            m_RepositoryMemoEx.ScrollBars = ScrollBars.Vertical;
            
            m_RepositoryDate = new RepositoryItemDateEdit();
            m_RepositoryDate.Mask.UseMaskAsDisplayFormat = true;
            m_RepositoryDate.Mask.EditMask = "yyyy-MM-dd";
            m_RepositoryDate.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;

            m_RepositoryComboSpeed = new RepositoryItemComboBox();
            m_RepositoryComboSpeed.TextEditStyle = TextEditStyles.DisableTextEditor;
            // Row 2 speed values. The request code maps "T+1" to tradeManner 1 and anything else
            // to 0.
            m_RepositoryComboSpeed.Items.Add("T+1");
            m_RepositoryComboSpeed.Items.Add("T+0");

            
            // Row 4 (net price) starts as the active input for the first record; rows 5 and 7
            // start unchecked.
            m_RepositoryCheck04 = GetRepositoryItemCheck("10", "--", null);
            m_RepositoryCheck05 = GetRepositoryItemCheck(null, "--", null);
            m_RepositoryCheck07 = GetRepositoryItemCheck(null, "--", null);

            // The same defaults for the maturity record.
            m_RepositoryCheck14 = GetRepositoryItemCheck("10", "--", null);
            m_RepositoryCheck15 = GetRepositoryItemCheck(null, "--", null);
            m_RepositoryCheck17 = GetRepositoryItemCheck(null, "--", null);

            // Empty menus replace the default right-click menus of these two editors.
            m_RepositoryText.ContextMenu = new System.Windows.Forms.ContextMenu();
            m_RepositoryDate.ContextMenu = new System.Windows.Forms.ContextMenu();
        }
        /// <summary>
        /// Cancels an empty entry by restoring the editor's previous value as text; clearing a
        /// price field brings back the price it had.
        /// </summary>
        void m_RepositoryText_Validating(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(((TextEdit)sender).Text))
                ((TextEdit)sender).Text = ((BaseEdit)sender).OldEditValue.ToString();

        }
        #region Method

        /// <summary>
        /// Keeps one active input per record among net price (row 4), full price (row 5) and yield
        /// (row 7). Editing one of these rows makes its check editor hold the cell value and clears
        /// the other two. Any other row rebuilds all three editors of that record from the current
        /// cell values, keeping each editor's checked or unchecked state.
        /// </summary>
        private void SetGridTradeSettingShowEditor(int rowIndex, int columnIndex)
        {
            // Nothing to do before the grid has a source.
            if (ucGridTradeInfo.DataSource == null)
                return;

            string val = ucGridTradeInfo.GridGetRowCell(rowIndex, columnIndex).ToString();

            string values;
            switch (rowIndex)
            {
                // Net price edited: activate it for the edited record and clear full price and
                // yield.
                case 4:
                    if (columnIndex == 0)
                    {
                        m_RepositoryCheck04 = GetRepositoryItemCheck(val, val, m_RepositoryCheck04);
                        m_RepositoryCheck05.ValueChecked = null;
                        m_RepositoryCheck07.ValueChecked = null;
                    }
                    if (columnIndex == 1)
                    {
                        m_RepositoryCheck14 = GetRepositoryItemCheck(val, val, m_RepositoryCheck14);
                        m_RepositoryCheck15.ValueChecked = null;
                        m_RepositoryCheck17.ValueChecked = null;
                    }
                    break;
                case 5:
                    if (columnIndex == 0)
                    {
                        m_RepositoryCheck04.ValueChecked = null;
                        m_RepositoryCheck05 = GetRepositoryItemCheck(val, val, m_RepositoryCheck05);
                        m_RepositoryCheck07.ValueChecked = null;
                    }
                    if (columnIndex == 1)
                    {
                        m_RepositoryCheck14.ValueChecked = null;
                        m_RepositoryCheck15 = GetRepositoryItemCheck(val, val, m_RepositoryCheck15);
                        m_RepositoryCheck17.ValueChecked = null;
                    }
                    break;
                case 7:
                    if (columnIndex == 0)
                    {
                        m_RepositoryCheck04.ValueChecked = null;
                        m_RepositoryCheck05.ValueChecked = null;
                        m_RepositoryCheck07 = GetRepositoryItemCheck(val, val, m_RepositoryCheck07);

                    }
                    if (columnIndex == 1)
                    {
                        m_RepositoryCheck14.ValueChecked = null;
                        m_RepositoryCheck15.ValueChecked = null;
                        m_RepositoryCheck17 = GetRepositoryItemCheck(val, val, m_RepositoryCheck17);
                    }
                    break;
                default:
                    if (columnIndex == 0)
                    {
                        values = ucGridTradeInfo.GridGetRowCell(4, 0).ToString();
                        // Passing null creates a fresh editor. Its ValueChecked is the new cell
                        // value only if the old editor was active, so the active row survives
                        // while its stored value follows the cell.
                        m_RepositoryCheck04 = GetRepositoryItemCheck(m_RepositoryCheck04.ValueChecked == null ? null : values, values, null);
                        values = ucGridTradeInfo.GridGetRowCell(5, 0).ToString();
                        m_RepositoryCheck05 = GetRepositoryItemCheck(m_RepositoryCheck05.ValueChecked == null ? null : values, values, null);
                        values = ucGridTradeInfo.GridGetRowCell(7, 0).ToString();
                        m_RepositoryCheck07 = GetRepositoryItemCheck(m_RepositoryCheck07.ValueChecked == null ? null : values, values, null);

                    }
                    if (columnIndex == 1)
                    {
                        values = ucGridTradeInfo.GridGetRowCell(4, 1).ToString();
                        m_RepositoryCheck14 = GetRepositoryItemCheck(m_RepositoryCheck14.ValueChecked == null ? null : values, values, null);
                        values = ucGridTradeInfo.GridGetRowCell(5, 1).ToString();
                        m_RepositoryCheck15 = GetRepositoryItemCheck(m_RepositoryCheck15.ValueChecked == null ? null : values, values, null);
                        values = ucGridTradeInfo.GridGetRowCell(7, 1).ToString();
                        m_RepositoryCheck17 = GetRepositoryItemCheck(m_RepositoryCheck17.ValueChecked == null ? null : values, values, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the repo code list from the application's data folder and binds it as a tree.
        /// 'code' becomes the primary key so later Rows.Find calls by code, such as "OR007.IB",
        /// return the row. 'parentCode' links each leaf code to its group node.
        /// </summary>
        private void LoadPledgedRepoCode()
        {
            string dataPath = base.App.AppDir + @"\data\mdata\BondData\OutrightRepoCode.xml";
            m_OutrightRepoCodeDataSource = new DataSet();
            m_OutrightRepoCodeDataSource.ReadXml(dataPath);

            DataTable tableRepo = m_OutrightRepoCodeDataSource.Tables[0];
            DataColumn[] keyColumns = new DataColumn[1];
            keyColumns[0] = m_OutrightRepoCodeDataSource.Tables[0].Columns["code"];
            tableRepo.PrimaryKey = keyColumns;

            treeListRepoCode.PreviewFieldName = "name";
            treeListRepoCode.DataMember = "Item";
            treeListRepoCode.ParentFieldName = "parentCode";
            treeListRepoCode.KeyFieldName = "code";
            treeListRepoCode.DataSource = m_OutrightRepoCodeDataSource; 

        }

        /// <summary>
        /// Sums column 1 of the cash-flow table, and a null or empty table gives 0. Each cell must
        /// parse as a double. Two coupon rows of 1500 each give 3000.
        /// </summary>
        private double GetInterestIncome(DataTable dtSource)
        {
            double interestIncome = 0;
            if (dtSource != null && dtSource.Rows.Count > 0)
            {
                for (int i = 0; i < dtSource.Rows.Count; i++)
                {
                    interestIncome += double.Parse(dtSource.Rows[i][1].ToString());
                }
            }
            return interestIncome;
        }

        /// <summary>
        /// Writes a reply into the trade table and recomputes the repo rate. updateColumnIndex -1
        /// means the initial MdsAnalysis reply, whose single row carries both records: column 1 for
        /// the day count, columns 2–7 for the first trade and 8–13 for maturity. A value of 0 or 1
        /// means a TradeSet reply for that record only, in columns 0–6.
        /// </summary>
        private void UpdateTradeInfoDataSource(DataTable dtSource, DataTable dtCashFlow, int updateColumnIndex,int updateRowIndex)
        {
            if (dtSource != null && dtSource.Rows.Count > 0)
            {
                switch (updateColumnIndex)
                {
                    case -1:

                        m_TradeInfoDataSource.Rows[0][1] = dtSource.Rows[0][2];
                        m_TradeInfoDataSource.Rows[0][3] = dtSource.Rows[0][3];
                        m_TradeInfoDataSource.Rows[0][4] = CommonHelper.DoubleTryParser(dtSource.Rows[0][4], "f4");
                        m_TradeInfoDataSource.Rows[0][5] = CommonHelper.DoubleTryParser(dtSource.Rows[0][5], "f4");
                        m_TradeInfoDataSource.Rows[0][6] = CommonHelper.DoubleTryParser(dtSource.Rows[0][6], "f4");
                        m_TradeInfoDataSource.Rows[0][7] = CommonHelper.DoubleTryParser(dtSource.Rows[0][7], "f4");
                        m_TradeInfoDataSource.Rows[0][8] = dtSource.Rows[0][1];

                        m_TradeInfoDataSource.Rows[1][1] = dtSource.Rows[0][8];
                        m_TradeInfoDataSource.Rows[1][3] = dtSource.Rows[0][9];
                        m_TradeInfoDataSource.Rows[1][4] =CommonHelper.DoubleTryParser(dtSource.Rows[0][10], "f4");
                        m_TradeInfoDataSource.Rows[1][5] = CommonHelper.DoubleTryParser(dtSource.Rows[0][11], "f4");
                        m_TradeInfoDataSource.Rows[1][6] = CommonHelper.DoubleTryParser(dtSource.Rows[0][12], "f4");
                        m_TradeInfoDataSource.Rows[1][7] = CommonHelper.DoubleTryParser(dtSource.Rows[0][13], "f4");
                        break;
                    case 0:
                    case 1:
                        // The trade date is only taken from the reply when the edited grid row was
                        // the trade date (row 1) or the settlement date (row 3).
                        if (updateRowIndex == 1 || updateRowIndex == 3)
                            m_TradeInfoDataSource.Rows[updateColumnIndex][1] = dtSource.Rows[0][0];
                        // The settlement date and the four price and yield fields are always taken
                        // from the reply for this record.
                        m_TradeInfoDataSource.Rows[updateColumnIndex][3] = dtSource.Rows[0][1];
                        m_TradeInfoDataSource.Rows[updateColumnIndex][4] = CommonHelper.DoubleTryParser(dtSource.Rows[0][3], "0.0000");
                        m_TradeInfoDataSource.Rows[updateColumnIndex][5] = CommonHelper.DoubleTryParser(dtSource.Rows[0][4], "0.0000");
                        m_TradeInfoDataSource.Rows[updateColumnIndex][6] = CommonHelper.DoubleTryParser(dtSource.Rows[0][5], "0.0000");
                        m_TradeInfoDataSource.Rows[updateColumnIndex][7] = CommonHelper.DoubleTryParser(dtSource.Rows[0][6], "0.0000");

                        // The day count is the difference of the two settlement dates in whole
                        // days, so settlements seven days apart give "7". It becomes "--" when
                        // either date is not valid.
                        if (CommonHelper.JudgeStringValidity(m_TradeInfoDataSource.Rows[1][3], m_TradeInfoDataSource.Rows[0][3]))
                        {
                            m_TradeInfoDataSource.Rows[0][8] = (DateTime.Parse(m_TradeInfoDataSource.Rows[1][3].ToString()).ToOADate() - DateTime.Parse(m_TradeInfoDataSource.Rows[0][3].ToString()).ToOADate()).ToString("f0");
                        }
                        else
                        {
                            m_TradeInfoDataSource.Rows[0][8] = "--";
                        }
                        break;
                }
            }

            // The repo rate is derived only in rate mode or after the initial load; the other
            // modes keep the entered rate and derive a price instead.
            if (comboBoxModel.SelectedIndex == 0 || updateColumnIndex == -1)
            {
                // Needs the maturity full price, the first full price, the face amount and the day
                // count to be valid values.
                if (CommonHelper.JudgeStringValidity(m_TradeInfoDataSource.Rows[1][5], m_TradeInfoDataSource.Rows[0][5], m_TradeInfoDataSource.Rows[0][10], m_TradeInfoDataSource.Rows[0][8]))
                {
                    double secondaryTradeClean = double.Parse(m_TradeInfoDataSource.Rows[1][5].ToString());
                    double firstTradeClean = double.Parse(m_TradeInfoDataSource.Rows[0][5].ToString());
                    double changeCount = double.Parse(m_TradeInfoDataSource.Rows[0][10].ToString());
                    double spaceCount = double.Parse(m_TradeInfoDataSource.Rows[0][8].ToString());
                    double intersetIncome = GetInterestIncome(dtCashFlow);
                    // rate = (P2 − P1 + income / face / 100) × 365 / P1 / days × 100. With P1 100,
                    // P2 100.5, no income and 7 days: 0.5 × 365 / 100 / 7 × 100 = 26.07142857. A
                    // zero face, first price or day count gives "0.0000" instead of dividing by
                    // zero.
                    if (changeCount != 0 && firstTradeClean != 0 && spaceCount != 0)
                        m_TradeInfoDataSource.Rows[0][9] = ((secondaryTradeClean - firstTradeClean + intersetIncome / changeCount / 100d) * 365 / firstTradeClean / spaceCount * 100).ToString("f8");
                    else
                        m_TradeInfoDataSource.Rows[0][9] = "0.0000";
                }
                else
                {
                    m_TradeInfoDataSource.Rows[0][9] = "0.0000";
                }
            }
        }

        /// <summary>
        /// Creates the eleven-column trade table when there is none, optionally refills it with
        /// default rows, then applies a reply DataSet whose second table is the cash flow. A table
        /// loaded from the config XML is reused as is, so it needs the same eleven columns.
        /// </summary>
        private void SetTradeInfoDataSource(DataSet dsSource, bool isDefaultValue, int updateColumnIndex,int updateRowIndex)
        {
            if (m_TradeInfoDataSource == null)
            {
                m_TradeInfoDataSource = new DataTable();
                IList<string> colName = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8,col9,col10,col11", ',');
                foreach (string val in colName)
                {
                    m_TradeInfoDataSource.Columns.Add(val);
                }
            }

            // Defaults: trade date today, maturity trade date today plus the repo period, and
            // settlement one day after each trade date. Speed is "T+1"; the first record also gets
            // 7 days, rate "0.0000" and face "100.0000". All other cells are "--". The repo period
            // box must hold a number.
            if (isDefaultValue)
            {
                IList<string> rowName = StringHelper.SplitString("首次交易,到期交易", ',');
                m_TradeInfoDataSource.Rows.Clear();

                DataRow rowNew = null;
                for (int i = 0; i < rowName.Count; i++)
                {
                    rowNew = m_TradeInfoDataSource.NewRow();
                    for (int c = 0; c < m_TradeInfoDataSource.Columns.Count; c++)
                    {
                        switch (c)
                        {
                            case 0:
                                rowNew[0] = rowName[i];
                                break;
                            case 1:
                                if (i == 0)
                                    rowNew[1] = DateTime.Now;
                                else
                                    rowNew[1] = DateTime.Now.AddDays(double.Parse(textRepperiod.Text));
                                break;
                            case 2:
                                rowNew[2] = "T+1";
                                break;
                            case 3:
                                rowNew[3] = DateTime.Parse(rowNew[1].ToString()).AddDays(1);
                                break;

                            case 8:
                                if (i == 0)
                                    rowNew[8] = "7";
                                break;
                            case 9:
                                if (i == 0)
                                    rowNew[9] = "0.0000";
                                break;
                            case 10:
                                if (i == 0)
                                    rowNew[10] = "100.0000";
                                break;
                            default:
                                rowNew[c] = "--";
                                break;
                        }
                    }
                    m_TradeInfoDataSource.Rows.Add(rowNew);
                }
            }
            // A reply with fewer than two tables leaves the rows as they are. The cash flow is
            // stored only after the update, which is passed the new table directly.
            if (dsSource != null && dsSource.Tables.Count > 1)
            {
                UpdateTradeInfoDataSource(dsSource.Tables[0], dsSource.Tables[1], updateColumnIndex, updateRowIndex);
                m_CashFlowDataSource = dsSource.Tables[1];
            }
        }

        /// <summary>
        /// Requests trade data and cash flow in one call, with the two reports joined by '#'. The
        /// first load uses fixed default repo and bond codes and a 7-day window. Later loads use
        /// the selected repo code, the current bond and the period box. The reply is handled later
        /// by BindTradeInfo(DataSet).
        /// </summary>
        private void LoadTradeInfoGridControl(bool isUpdate)
        {
            string sqlPara = string.Empty;

            if (!isUpdate)
            {
                sqlPara = "rpt name=MdsAnalysis code=OR007 emCode=080225.IB tradeManner=1";
                sqlPara += "#rpt name=InvestCashFlow emCode=080225.IB startDate=" + DateTime.Today.ToString("yyyyMMdd") + " endDate=" + DateTime.Today.AddDays(7).ToString("yyyyMMdd") + " volume=100";
            }
            else
            {
                if (m_CurrentBondInfo != null)
                {
                    // The repo code from Tag is sent without its ".IB" suffix.
                    sqlPara = "rpt name=MdsAnalysis code=" + popupRepoCode.Tag.ToString().Replace(".IB", string.Empty) + " emCode=" + m_CurrentBondInfo.BondCode + " tradeManner=1";
                    sqlPara += "#rpt name=InvestCashFlow emCode=" + m_CurrentBondInfo.BondCode + " startDate=" + DateTime.Today.ToString("yyyyMMdd") + " endDate=" + DateTime.Today.AddDays(int.Parse(textRepperiod.Text)).ToString("yyyyMMdd") + " volume=100";
                }
            }

            Requestor.AsyncBindDataSource<DataSet>(sqlPara, BindTradeInfo, "Bond", null, "--", "f4");
            LogWriter.Write("买断式单券", "债券交易信息查询：" + sqlPara, LanraVel.LogScope.FILE);
        }

        /// <summary>
        /// Marshals the reply with Invoke so that the tables and grids are changed on the control's
        /// thread.
        /// </summary>
        void BindTradeInfo(DataSet dsSouce)
        {
            UpdateDataSetSource update = UpdateDatSet;
            base.Invoke(update, new object[] { dsSouce });
        }

        /// <summary>
        /// Rebuilds the trade table from defaults plus the reply, resets the active inputs to net
        /// price, and recomputes the repurchase and sell grids from the new cells. A null reply
        /// still resets the table to its defaults.
        /// </summary>
        void UpdateDatSet(DataSet dsSouce)
        {
            if (dsSouce == null)
            {
                LogWriter.Write("买断式单券", "债券交易信息查询没有数据", LanraVel.LogScope.FILE);
            }
            else
            {
                LogWriter.Write("买断式单券", "债券交易信息查询获得数据", LanraVel.LogScope.FILE);
            }

            SetTradeInfoDataSource(dsSouce, true, -1, -1);
            ucGridTradeInfo.GridRefreshDataSource(m_TradeInfoDataSource);
            // A null sender makes the handler activate row 4 for both records and refresh the
            // grid.
            ucGridTradeInfo_GridHiddenEditor(null, null);
            LoadRepurchaseGridControl(false);
            LoadSellGridControl(false);
        }

        /// <summary>
        /// Fills the fee column (4) of both sides and the interest tax (6) of the reverse side. The
        /// market is Shanghai when the name of the selected code's parent node contains the
        /// Shanghai exchange text, otherwise bank market. The fee row is found by the repo period
        /// text. Exchange markets take brokerage and handling, each the larger of rate × feeValue
        /// and the next column, and scale the sum by 100. Bank and OTC use a linear rate plus a
        /// fixed part. With no fee row, both fees are "0.0000".
        /// </summary>
        private void CalculateTradingFee(double feeValue, double interestIncome)
        {
            TradeMarketType tMarket = TradeMarketType.BankMarket;
            string parentCode = m_OutrightRepoCodeDataSource.Tables[0].Rows.Find(popupRepoCode.Tag.ToString())["parentCode"].ToString();
            if (m_OutrightRepoCodeDataSource.Tables[0].Rows.Find(parentCode)["name"].ToString().Contains("上交所"))
                tMarket = TradeMarketType.ShangHaiMarket;
            DataRow taxRow = null;
            object keyVal = textRepperiod.Text;
            switch (tMarket)
            {
                case TradeMarketType.ShangHaiMarket:
                    taxRow = CacheTaxSettingSource.TradeVarietiesSHSource.Rows.Find(keyVal);
                    break;
                case TradeMarketType.ShenZhenMarket:
                    taxRow = CacheTaxSettingSource.TradeVarietiesSZSource.Rows.Find(keyVal);
                    break;
                case TradeMarketType.BankMarket:
                    taxRow = CacheTaxSettingSource.TradeVarietiesBankSource.Rows.Find(keyVal);
                    break;
                case TradeMarketType.OverCounter:
                    taxRow = CacheTaxSettingSource.TradeVarietiesOTCSource.Rows.Find(keyVal);
                    break;
            }

            if (taxRow != null)
            {
                if (tMarket == TradeMarketType.ShangHaiMarket || tMarket == TradeMarketType.ShenZhenMarket)
                {
                    double brokerageFee = double.Parse(taxRow[0].ToString()) * feeValue > double.Parse(taxRow[1].ToString()) ? double.Parse(taxRow[0].ToString()) * feeValue : double.Parse(taxRow[1].ToString());
                    double handlingFee = double.Parse(taxRow[2].ToString()) * feeValue > double.Parse(taxRow[3].ToString()) ? double.Parse(taxRow[2].ToString()) * feeValue : double.Parse(taxRow[3].ToString());
                    m_RepurchaseDataSource.Rows[0][4] = ((brokerageFee + handlingFee) * 100d).ToString("f8");
                    m_RepurchaseDataSource.Rows[1][4] = m_RepurchaseDataSource.Rows[0][4];
                }
                if (tMarket == TradeMarketType.BankMarket || tMarket == TradeMarketType.OverCounter)
                {
                    m_RepurchaseDataSource.Rows[0][4] = (feeValue / 10000000d * double.Parse(taxRow[0].ToString()) + double.Parse(taxRow[1].ToString())).ToString("f8");
                    m_RepurchaseDataSource.Rows[1][4] = m_RepurchaseDataSource.Rows[0][4];
                }
            }
            else
            {
                m_RepurchaseDataSource.Rows[0][4] = "0.0000";
                m_RepurchaseDataSource.Rows[1][4] = "0.0000";
            }

            // Interest tax is income × tax rate / 100 on the reverse side only, so income 3000 at
            // rate 20 gives 600. The repo side always gets "0.0000".
            taxRow = CacheTaxSettingSource.CompanyTaxesSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
            if (taxRow != null)
                m_RepurchaseDataSource.Rows[1][6] = (interestIncome * double.Parse(taxRow[0].ToString()) / 100d).ToString("f8");
            else
                m_RepurchaseDataSource.Rows[1][6] = "0.0000";
            m_RepurchaseDataSource.Rows[0][6] = "0.0000";
        }

        /// <summary>
        /// Recomputes the repurchase table from the trade grid's cells. Amounts are full price ×
        /// face × 100: 100 × 100 × 100 = 1,000,000 first, and a maturity price of 100.5 gives
        /// 1,005,000. Repo interest is first minus maturity for the repo side (−5000) and the
        /// opposite (+5000) for the reverse side. Net = interest − fee + income − tax, and total =
        /// net + buy/sell result.
        /// </summary>
        private void SetRepurchaseDataSource(bool isDefaultValue)
        {
            IList<string> colName = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8,col9,col10,col11", ',');
            if (m_RepurchaseDataSource == null)
            {
                m_RepurchaseDataSource = new DataTable();
                foreach (string val in colName)
                {
                    m_RepurchaseDataSource.Columns.Add(val);
                }
            }

            // Default rows hold "--" everywhere except the side name in column 0 and an empty
            // column 10.
            if (isDefaultValue)
            {
                m_RepurchaseDataSource.Rows.Clear();
                IList<string> rowName = StringHelper.SplitString("正回购方,逆回购方", ',');
                for (int i = 0; i < rowName.Count; i++)
                {
                    DataRow rowNew = m_RepurchaseDataSource.NewRow();
                    for (int c = 0; c < colName.Count; c++)
                    {
                        if (c == 0)
                            rowNew[c] = rowName[i];
                        else if (c == 10)
                            rowNew[c] = string.Empty;
                        else
                            rowNew[c] = "--";
                    }
                    m_RepurchaseDataSource.Rows.Add(rowNew);
                }
            }

            // If any of these cells is invalid, the table keeps its default "--" values and the
            // grid is not refreshed here.
            if (!CommonHelper.JudgeStringValidity(ucGridTradeInfo.GridGetRowCell(5, 0), ucGridTradeInfo.GridGetRowCell(10, 0), ucGridTradeInfo.GridGetRowCell(5, 1)))
                return;

            double firstTradeDirty = double.Parse(ucGridTradeInfo.GridGetRowCell(5, 0).ToString());
            double repoVolume = double.Parse(ucGridTradeInfo.GridGetRowCell(10, 0).ToString());
            double secondaryTradeDirty = double.Parse(ucGridTradeInfo.GridGetRowCell(5, 1).ToString());

            double firstAmount = firstTradeDirty * repoVolume * 100d;
            m_RepurchaseDataSource.Rows[0][1] = firstAmount.ToString("f4");
            m_RepurchaseDataSource.Rows[1][1] = m_RepurchaseDataSource.Rows[0][1];
            double secondaryAmount = secondaryTradeDirty * repoVolume * 100d;
            m_RepurchaseDataSource.Rows[0][2] = secondaryAmount.ToString("f4");
            m_RepurchaseDataSource.Rows[1][2] = m_RepurchaseDataSource.Rows[0][2];
            m_RepurchaseDataSource.Rows[0][3] = (firstAmount - secondaryAmount).ToString("f8");
            m_RepurchaseDataSource.Rows[1][3] = (secondaryAmount - firstAmount).ToString("f8");

            m_RepurchaseDataSource.Rows[0][5] = "0.0000";
            double interestIncome = GetInterestIncome(m_CashFlowDataSource);
            m_RepurchaseDataSource.Rows[1][5] = interestIncome.ToString("f8");

            // CalculateTradingFee gets the first amount divided by 100 as its fee base. With the
            // tax box cleared, both fee and tax are zero.
            if (checkTax.Checked)
            {
                CalculateTradingFee(firstAmount / 100d, interestIncome);
            }
            else
            {
                m_RepurchaseDataSource.Rows[0][4] = "0.0000";
                m_RepurchaseDataSource.Rows[1][4] = "0.0000";
                m_RepurchaseDataSource.Rows[0][6] = "0.0000";
                m_RepurchaseDataSource.Rows[1][6] = "0.0000";
            }

            for (int r = 0; r < 2; r++)
            {
                DataRow row = m_RepurchaseDataSource.Rows[r];
                row[7] = (double.Parse(row[3].ToString()) - double.Parse(row[4].ToString()) + double.Parse(row[5].ToString()) - double.Parse(row[6].ToString())).ToString("f8");
            }

            m_RepurchaseDataSource.Rows[0][8] = "0.0000";
            m_RepurchaseDataSource.Rows[1][8] = "0.0000";

            // With selling of the pledged bond on, the reverse side takes the sell grid's row 9
            // when both sell and buy dates fall between the two settlement dates. When the sell
            // table has rows, its last column then replaces that value.
            if (checkSell.Checked)
            {
                if (CommonHelper.JudgeStringValidity(ucGridTradeInfo.GridGetRowCell(3, 0), ucGridTradeInfo.GridGetRowCell(3, 1), ucGridSell.GridGetRowCell(0, 0), ucGridSell.GridGetRowCell(3, 0)))
                {
                    DateTime firstSettleDate = DateTime.Parse(ucGridTradeInfo.GridGetRowCell(3, 0).ToString());
                    DateTime secondarySettleDate = DateTime.Parse(ucGridTradeInfo.GridGetRowCell(3, 1).ToString());
                    DateTime sellDate = DateTime.Parse(ucGridSell.GridGetRowCell(0, 0).ToString());
                    DateTime buyDate = DateTime.Parse(ucGridSell.GridGetRowCell(3, 0).ToString());
                    if (sellDate >= firstSettleDate && sellDate <= secondarySettleDate && buyDate >= firstSettleDate && buyDate <= secondarySettleDate)
                        m_RepurchaseDataSource.Rows[1][8] = ucGridSell.GridGetRowCell(9, 0);
                }
                if (m_GridSellDataSource != null && m_GridSellDataSource.Rows.Count > 0)
                    m_RepurchaseDataSource.Rows[1][8] = m_GridSellDataSource.Rows[0][m_GridSellDataSource.Columns.Count - 1];
            }

            for (int r = 0; r < 2; r++)
            {
                DataRow row = m_RepurchaseDataSource.Rows[r];
                row[9] = (double.Parse(row[7].ToString()) + double.Parse(row[8].ToString())).ToString("f4");
            }
            // The first refresh shows full-precision values before the rounding below.
            ucGridRepurchase.GridRefreshDataSource(m_RepurchaseDataSource);

            // Columns 3–8 are rounded to four decimals. RemainPrecision then cuts columns 1 onward
            // to two decimals, e.g. "1005000.0000" becomes "1005000.00", before the second
            // refresh.
            for (int r = 0; r < 2; r++)
            {
                DataRow row = m_RepurchaseDataSource.Rows[r];
                for (int c = 3; c <= 8; c++)
                {
                    row[c] = double.Parse(row[c].ToString()).ToString("f4");
                }
            }
            RemainPrecision(m_RepurchaseDataSource, 1, 2);
            ucGridRepurchase.GridRefreshDataSource(m_RepurchaseDataSource);
        }

        /// <summary>
        /// The flag is not read; every call resets to default rows before computing.
        /// </summary>
        private void LoadRepurchaseGridControl(bool isUpdate)
        {
            SetRepurchaseDataSource(true);
        }

        /// <summary>
        /// Fee for one leg of selling or buying back the bond. It is zero when the tax box is
        /// cleared or the bond's tax type has no row for the market. Exchange markets add
        /// brokerage, handling and transfer fees, each the larger of feeValue × rate and the next
        /// column's value, e.g. rate 0.0002 on 1,000,000 against 5 gives 200. Bank and OTC use a
        /// linear rate plus a fixed part.
        /// </summary>
        private double CalculateSellFee(TradeMarketType marketType, double feeValue)
        {
            double sellFee = 0d;
            if (!checkTax.Checked)
                return sellFee;

            DataRow taxRow = null;
            switch (marketType)
            {
                case TradeMarketType.ShangHaiMarket:
                    taxRow = CacheTaxSettingSource.TradeBondSHSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                    break;
                case TradeMarketType.ShenZhenMarket:
                    taxRow = CacheTaxSettingSource.TradeBondSZSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                    break;
                case TradeMarketType.BankMarket:
                    taxRow = CacheTaxSettingSource.TradeBondBankSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                    break;
                case TradeMarketType.OverCounter:
                    taxRow = CacheTaxSettingSource.TradeBondOTCSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                    break;
            }

            if (taxRow != null)
            {
                if (marketType == TradeMarketType.ShangHaiMarket || marketType == TradeMarketType.ShenZhenMarket)
                {
                    double brokerageFee = feeValue * double.Parse(taxRow[0].ToString()) > double.Parse(taxRow[1].ToString()) ? feeValue * double.Parse(taxRow[0].ToString()) : double.Parse(taxRow[1].ToString());
                    double handlingFee = feeValue * double.Parse(taxRow[2].ToString()) > double.Parse(taxRow[3].ToString()) ? feeValue * double.Parse(taxRow[2].ToString()) : double.Parse(taxRow[3].ToString());
                    double transferFee = feeValue * double.Parse(taxRow[4].ToString()) > double.Parse(taxRow[5].ToString()) ? feeValue * double.Parse(taxRow[4].ToString()) : double.Parse(taxRow[5].ToString());
                    sellFee = brokerageFee + handlingFee + transferFee;
                }
                if (marketType == TradeMarketType.BankMarket || marketType == TradeMarketType.OverCounter)
                {
                    sellFee = feeValue / 100000d * double.Parse(taxRow[0].ToString()) + double.Parse(taxRow[1].ToString());
                }
            }
            return sellFee;
        }

        /// <summary>
        /// Rebuilds the single sell row: sell on the first settlement date at the first net price,
        /// buy back on the maturity settlement date at the maturity net price, for the repo face
        /// amount. Full price is net price plus accrued interest. The result is (sell full − buy
        /// full) × face × 100 minus both fees, e.g. (101 − 100.5) × 100 × 100 = 5000 before fees.
        /// Both settlement dates must parse.
        /// </summary>
        private void SetGridSellDataSource()
        {
            IList<string> colName = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8,col9,col10", ',');
            if (m_GridSellDataSource == null)
            {
                m_GridSellDataSource = new DataTable();
                foreach (string val in colName)
                {
                    m_GridSellDataSource.Columns.Add(val);
                }
            }
            m_GridSellDataSource.Rows.Clear();

            DataRow rowNew = m_GridSellDataSource.NewRow();
            rowNew[0] = DateTime.Parse(ucGridTradeInfo.GridGetRowCell(3, 0).ToString()).ToString("yyyy-MM-dd");
            // A net price that is not valid is replaced by "0.0000".
            if (CommonHelper.JudgeStringValidity(ucGridTradeInfo.GridGetRowCell(4, 0)))
                rowNew[1] = ucGridTradeInfo.GridGetRowCell(4, 0);
            else
                rowNew[1] = "0.0000";

            rowNew[3] = DateTime.Parse(ucGridTradeInfo.GridGetRowCell(3, 1).ToString()).ToString("yyyy-MM-dd");
            if (CommonHelper.JudgeStringValidity(ucGridTradeInfo.GridGetRowCell(4, 1)))
                rowNew[4] = ucGridTradeInfo.GridGetRowCell(4, 1);
            else
                rowNew[4] = "0.0000";

            rowNew[6] = ucGridTradeInfo.GridGetRowCell(10, 0);

            if (CommonHelper.JudgeStringValidity(ucGridTradeInfo.GridGetRowCell(4, 0), ucGridTradeInfo.GridGetRowCell(6, 0), ucGridTradeInfo.GridGetRowCell(4, 1), ucGridTradeInfo.GridGetRowCell(6, 1), ucGridTradeInfo.GridGetRowCell(10, 0)))
            {
                double sellDirty = double.Parse(ucGridTradeInfo.GridGetRowCell(4, 0).ToString()) + double.Parse(ucGridTradeInfo.GridGetRowCell(6, 0).ToString());
                rowNew[2] = sellDirty.ToString("f4");
                double buyDirty = double.Parse(ucGridTradeInfo.GridGetRowCell(4, 1).ToString()) + double.Parse(ucGridTradeInfo.GridGetRowCell(6, 1).ToString());
                rowNew[5] = buyDirty.ToString("f4");

                double volume = double.Parse(ucGridTradeInfo.GridGetRowCell(10, 0).ToString()) * 100d;
                // The fee base is face × 100 × full price / 100, i.e. the traded amount.
                double sellFee = CalculateSellFee(m_CurrentBondInfo.TradeMarket, volume * sellDirty / 100d);
                rowNew[7] = sellFee.ToString("f4");
                double buyFee = CalculateSellFee(m_CurrentBondInfo.TradeMarket, volume * buyDirty / 100d);
                rowNew[8] = buyFee.ToString("f4");
                rowNew[9] = ((sellDirty - buyDirty) * double.Parse(rowNew[6].ToString()) * 100d - sellFee - buyFee).ToString("f4");
            }
            else
            {
                // Without valid prices, the full prices and the result show "--" and both fees are
                // zero.
                rowNew[2] = "--";
                rowNew[5] = "--";
                rowNew[9] = "--";
                rowNew[7] = "0.0000";
                rowNew[8] = "0.0000";
            }
            m_GridSellDataSource.Rows.Add(rowNew);
            ucGridSell.GridRefreshDataSource(m_GridSellDataSource);
        }

        private void LoadSellGridControl(bool isUpdate)
        {
            SetGridSellDataSource();
        }

        /// <summary>
        /// Requests the bond information report for the current bond; the reply arrives in
        /// BindBondInfo. Nothing is requested while no bond is set.
        /// </summary>
        private void LoadGridBondInfo(bool isUpdate)
        {
            if (m_CurrentBondInfo == null)
                return;

            string reportName = "rpt name=BondInfoEx";
            string reportPara = "emCode=" + m_CurrentBondInfo.BondCode;
            string sqlPara = string.Empty;
            if (!string.IsNullOrEmpty(reportPara))
                sqlPara = reportName + " " + reportPara;
            else
                sqlPara = reportName;

            Requestor.AsyncBindDataSource<DataTable>(sqlPara, BindBondInfo, "Bond", null, "--", "f4");
        }

        /// <summary>
        /// Marshals the reply to the control's thread before the grid is updated.
        /// </summary>
        void BindBondInfo(DataTable dtSource)
        {
            UpdateDataSource update = Update;
            base.Invoke(update, new object[] { dtSource });
        }

        /// <summary>
        /// Formats five numeric fields of the first reply row to four decimals, then lays out
        /// caption/value pairs in the four-column key-value grid. The cell at row 9, column 3 is
        /// the value paired with the trailing blank caption, so it is cleared.
        /// </summary>
        void Update(DataTable dtSource)
        {
            if (dtSource == null)
            {
                LogWriter.Write("买断式单券", "债券信息查询没有数据", LanraVel.LogScope.FILE);
            }
            else
            {
                LogWriter.Write("买断式单券", "债券信息查询获得数据", LanraVel.LogScope.FILE);
            }

            // Captions and field names pair by position, and both lists follow the same order as
            // in GetDefaultDataAndCreateViews.
            IList<string> colCaption = StringHelper.SplitString("债券简称,发行日期,债券类型,上市日期,当期票面利率,起息日期,最新评级,到期日期,上市地点,最新份额(亿元),发行期限,付息频率,剩余年限,内含特殊条款,剩余天数,条款行权日,下一付息日,前收盘全价,距付息日天数, ", ',');
            IList<string> fieldName = StringHelper.SplitString("Column0,Column9,Column1,Column10,Column2,Column11,Column3,Column12,Column5,Column13,Column6,Column16,Column7,Column17,Column8,Column21,Column14,Column19,Column15,", ',');
            // A null reply skips the formatting but still refreshes the grid.
            if (dtSource != null)
            {
                dtSource.Rows[0]["Column2"] = CommonHelper.DoubleTryParser(dtSource.Rows[0]["Column2"], "f4");
                dtSource.Rows[0]["Column13"] = CommonHelper.DoubleTryParser(dtSource.Rows[0]["Column13"], "f4");
                dtSource.Rows[0]["Column6"] = CommonHelper.DoubleTryParser(dtSource.Rows[0]["Column6"], "f4");
                dtSource.Rows[0]["Column7"] = CommonHelper.DoubleTryParser(dtSource.Rows[0]["Column7"], "f4");
                dtSource.Rows[0]["Column19"] = CommonHelper.DoubleTryParser(dtSource.Rows[0]["Column19"], "f4");
            }
            ucGridBondInfo.RefreshDataSource(colCaption, dtSource, 4, fieldName);
            ucGridBondInfo.GridSetRowCellValue(9, 3, string.Empty);
        }

        /// <summary>
        /// Reloads trade data, which in turn rebuilds the repurchase and sell grids, and bond info
        /// for the current repo code and bond.
        /// </summary>
        private void BondCodeSelectedChanged()
        {
            LoadTradeInfoGridControl(true);
            LoadGridBondInfo(true);
            ucGridTradeInfo_GridHiddenEditor(null, null);
        }

        /// <summary>
        /// Fetches the cash flow synchronously between the two settlement dates for the entered
        /// face amount. It then lets the selected mode derive its price and recomputes the
        /// repurchase grid. Returns without action when no bond is set or a date or the face amount
        /// is not valid.
        /// </summary>
        private void CalculateResult()
        {
            if (m_CurrentBondInfo == null)
                return;

            if (CommonHelper.JudgeStringValidity(ucGridTradeInfo.GridGetRowCell(3, 1), ucGridTradeInfo.GridGetRowCell(3, 0), ucGridTradeInfo.GridGetRowCell(10, 0)))
            {
                string sqlPara = "rpt name=InvestCashFlow emCode=" + m_CurrentBondInfo.BondCode
                    + " startDate=" + DateTime.Parse(ucGridTradeInfo.GridGetRowCell(3, 0).ToString()).ToString("yyyyMMdd")
                    + " endDate=" + DateTime.Parse(ucGridTradeInfo.GridGetRowCell(3, 1).ToString()).ToString("yyyyMMdd")
                    + " volume=" + ucGridTradeInfo.GridGetRowCell(10, 0).ToString();
                // Synchronous query, so the new cash flow is in place before the price derivation
                // and the repurchase recomputation use it.
                m_CashFlowDataSource = DataHelper.QueryDataSource(sqlPara, string.Empty, string.Empty, "--");
                RefreshTradeInfoDataSource();
                // Recomputes at once with the current cells. In the price modes UpdateInfo
                // recomputes again when the derived price arrives.
                LoadRepurchaseGridControl(true);
            }
        }

        /// <summary>
        /// Maturity-price mode (1) computes P2 = P1 × (1 + rate/100 × days/365) − income / face /
        /// 100, e.g. 100 × (1 + 3.65/100 × 7/365) = 100.07. First-price mode (2) inverts this, so
        /// 100.07 gives 100. The result is sent as a full price (calcType 1) for that record's
        /// trade date and speed, and the reply comes back through BindTradeInfo(DataTable). Rate
        /// mode returns at once.
        /// </summary>
        private void RefreshTradeInfoDataSource()
        {
            if (comboBoxModel.SelectedIndex == 0)
                return;

            if (!CommonHelper.JudgeStringValidity(ucGridTradeInfo.GridGetRowCell(3, 1), ucGridTradeInfo.GridGetRowCell(3, 0), ucGridTradeInfo.GridGetRowCell(10, 0), ucGridTradeInfo.GridGetRowCell(5, 0), ucGridTradeInfo.GridGetRowCell(5, 1), ucGridTradeInfo.GridGetRowCell(9, 0), ucGridTradeInfo.GridGetRowCell(8, 0)))
                return;

            double calcValue = 0;
            int columnIndex = 0;
            if (comboBoxModel.SelectedIndex == 1)
            {
                columnIndex = 1;
                calcValue = double.Parse(ucGridTradeInfo.GridGetRowCell(5, 0).ToString()) * (1d + double.Parse(ucGridTradeInfo.GridGetRowCell(9, 0).ToString()) / 100d * double.Parse(ucGridTradeInfo.GridGetRowCell(8, 0).ToString()) / 365d) - GetInterestIncome(m_CashFlowDataSource) / double.Parse(ucGridTradeInfo.GridGetRowCell(10, 0).ToString()) / 100d;
            }
            if (comboBoxModel.SelectedIndex == 2)
            {
                columnIndex = 0;
                calcValue = (double.Parse(ucGridTradeInfo.GridGetRowCell(5, 1).ToString()) + GetInterestIncome(m_CashFlowDataSource) / double.Parse(ucGridTradeInfo.GridGetRowCell(10, 0).ToString()) / 100d) / (1d + double.Parse(ucGridTradeInfo.GridGetRowCell(9, 0).ToString()) / 100d * double.Parse(ucGridTradeInfo.GridGetRowCell(8, 0).ToString()) / 365d);
            }

            string tradeSpeed = ucGridTradeInfo.GridGetRowCell(2, columnIndex).ToString();
            string sqlPara = "rpt name=TradeSet emCode=" + m_CurrentBondInfo.BondCode;
            sqlPara += " value=" + calcValue;
            sqlPara += " calcType=" + 1;
            sqlPara += " tradeManner=" + (tradeSpeed == "T+1" ? "1" : "0");
            sqlPara += " date=" + DateTime.Parse(ucGridTradeInfo.GridGetRowCell(1, columnIndex).ToString()).ToString("yyyyMMdd");
            // Stored before the asynchronous call because the reply handler receives only the
            // table.
            _updateColumnIndex = columnIndex;
            Requestor.AsyncBindDataSource<DataTable>(sqlPara, BindTradeInfo, "Bond", null, "--", "f4");
        }

        /// <summary>
        /// Overload used for DataTable replies; the DataSet overload serves the initial combined
        /// request.
        /// </summary>
        void BindTradeInfo(DataTable dtTradeInfo)
        {
            UpdateDataSource update = UpdateInfo;
            base.Invoke(update, new object[] { dtTradeInfo });
        }

        /// <summary>
        /// Writes the TradeSet reply into the computed record without touching its trade date (row
        /// index -1). It then marks that record's full price as the active input and recomputes the
        /// repurchase grid.
        /// </summary>
        void UpdateInfo(DataTable dtTradeInfo)
        {
            if (dtTradeInfo == null)
            {
                LogWriter.Write("买断式单券", "刷新债券信息查询没有数据", LanraVel.LogScope.FILE);
            }
            else
            {
                LogWriter.Write("买断式单券", "刷新债券信息查询获得数据", LanraVel.LogScope.FILE);
            }
            UpdateTradeInfoDataSource(dtTradeInfo, m_CashFlowDataSource, _updateColumnIndex, -1);
            SetGridTradeSettingShowEditor(5, _updateColumnIndex);
            ucGridTradeInfo.GridRefreshDataSource(m_TradeInfoDataSource);
            LoadRepurchaseGridControl(true);
        }

        /// <summary>
        /// Stores a cash-flow table and reruns the mode's price derivation.
        /// </summary>
        private void BindCashFlowDataSource(DataTable dtSource)
        {
            m_CashFlowDataSource = dtSource;
            RefreshTradeInfoDataSource();
        }

        /// <summary>
        /// Builds a snapshot of 23 values: repo code, period, face and rate, the bond, each trade's
        /// date, speed, net, full price and yield, and each side's amounts, interest and total. A
        /// row matching an existing one in all 23 string values is not added. A new row is added
        /// only while the table has at most 2000 rows, and after the duplicate check the table goes
        /// to the detail control whether or not a row was added.
        /// </summary>
        private void SaveCalculateResult()
        {
            if (m_CalculateResultDataSource == null)
                return;

            DataRow rowNew = m_CalculateResultDataSource.NewRow();
            rowNew[0] = popupRepoCode.Text;
            rowNew[1] = textRepperiod.Text;
            rowNew[2] = ucGridTradeInfo.GridGetRowCell(10, 0);
            rowNew[3] = ucGridTradeInfo.GridGetRowCell(9, 0);
            rowNew[4] = buttonBondCode.Text;
            // Trade dates are stored as yyyy-MM-dd text.
            rowNew[5] = CommonHelper.DateTimeTryParser(ucGridTradeInfo.GridGetRowCell(1, 0), "yyyy-MM-dd");
            rowNew[6] = ucGridTradeInfo.GridGetRowCell(2, 0);
            rowNew[7] = ucGridTradeInfo.GridGetRowCell(4, 0);
            rowNew[8] = ucGridTradeInfo.GridGetRowCell(5, 0);
            rowNew[9] = ucGridTradeInfo.GridGetRowCell(7, 0);
            rowNew[10] = CommonHelper.DateTimeTryParser(ucGridTradeInfo.GridGetRowCell(1, 1), "yyyy-MM-dd");
            rowNew[11] = ucGridTradeInfo.GridGetRowCell(2, 1);
            rowNew[12] = ucGridTradeInfo.GridGetRowCell(4, 1);
            rowNew[13] = ucGridTradeInfo.GridGetRowCell(5, 1);
            rowNew[14] = ucGridTradeInfo.GridGetRowCell(7, 1);
            rowNew[15] = ucGridRepurchase.GridGetRowCell(1, 0);
            rowNew[16] = ucGridRepurchase.GridGetRowCell(2, 0);
            rowNew[17] = ucGridRepurchase.GridGetRowCell(3, 0);
            rowNew[18] = ucGridRepurchase.GridGetRowCell(9, 0);
            rowNew[19] = ucGridRepurchase.GridGetRowCell(1, 1);
            rowNew[20] = ucGridRepurchase.GridGetRowCell(2, 1);
            rowNew[21] = ucGridRepurchase.GridGetRowCell(3, 1);
            rowNew[22] = ucGridRepurchase.GridGetRowCell(9, 1);

            // Compares each saved row with the new row value by value as strings; the first full
            // match ends the save.
            for (int i = 0; i < m_CalculateResultDataSource.Rows.Count; i++)
            {
                bool isSame = true;
                for (int c = 0; c <= 22; c++)
                {
                    if (m_CalculateResultDataSource.Rows[i][c].ToString() != rowNew[c].ToString())
                    {
                        isSame = false;
                        break;
                    }
                }
                if (isSame)
                    return;
            }

            if (m_CalculateResultDataSource.Rows.Count <= 2000)
                m_CalculateResultDataSource.Rows.Add(rowNew);
            _comprenhensDetail.CalculateResult(m_CalculateResultDataSource);
        }

        /// <summary>
        /// Recomputes one leg of the sell row after an edit. Changing the sell date or net price
        /// (rows 0, 1) asks Calc.NetDirtyPrice for the full price at that date and takes element 1
        /// of the returned array. Rows 3 and 4 do the same for the buy leg, and row 6 (face) only
        /// recomputes both fees. A null reply leaves the row unchanged.
        /// </summary>
        private void GridSellCellValueChanged(int rowIndex)
        {
            // Volume is face × 100, so a face of 100 gives 10,000. Fees are based on volume × full
            // price / 100.
            double volume = double.Parse(ucGridSell.GridGetRowCell(6, 0).ToString()) * 100d;
            double dirtyPrice = 0d;
            string sqlPara;
            double[] priceResult;
            switch (rowIndex)
            {
                case 0:
                case 1:
                    sqlPara = "fun name=Calc.NetDirtyPrice emCode=" + m_CurrentBondInfo.BondCode
                        + " tradeDate=" + DateTime.Parse(m_GridSellDataSource.Rows[0][0].ToString()).ToString("yyyyMMdd")
                        + " price=" + double.Parse(m_GridSellDataSource.Rows[0][1].ToString())
                        + " isNetPrice=1";
                    priceResult = Requestor.GetArray<double>(sqlPara, "Bond");
                    if (priceResult == null)
                        return;
                    dirtyPrice = priceResult[1];
                    m_GridSellDataSource.Rows[0][2] = dirtyPrice.ToString("f8");
                    m_GridSellDataSource.Rows[0][7] = CalculateSellFee(m_CurrentBondInfo.TradeMarket, volume * dirtyPrice / 100d);
                    break;
                case 3:
                case 4:
                    sqlPara = "fun name=Calc.NetDirtyPrice emCode=" + m_CurrentBondInfo.BondCode
                        + " tradeDate=" + DateTime.Parse(m_GridSellDataSource.Rows[0][3].ToString()).ToString("yyyyMMdd")
                        + " price=" + double.Parse(m_GridSellDataSource.Rows[0][4].ToString())
                        + " isNetPrice=1";
                    priceResult = Requestor.GetArray<double>(sqlPara, "Bond");
                    if (priceResult == null)
                        return;
                    dirtyPrice = priceResult[1];
                    m_GridSellDataSource.Rows[0][5] = dirtyPrice.ToString("f8");
                    m_GridSellDataSource.Rows[0][8] = CalculateSellFee(m_CurrentBondInfo.TradeMarket, volume * dirtyPrice / 100d);
                    break;
                case 6:
                    dirtyPrice = double.Parse(ucGridSell.GridGetRowCell(2, 0).ToString());
                    m_GridSellDataSource.Rows[0][7] = CalculateSellFee(m_CurrentBondInfo.TradeMarket, volume * dirtyPrice / 100d);
                    dirtyPrice = double.Parse(ucGridSell.GridGetRowCell(5, 0).ToString());
                    m_GridSellDataSource.Rows[0][8] = CalculateSellFee(m_CurrentBondInfo.TradeMarket, volume * dirtyPrice / 100d);
                    break;
            }

            // Result = (sell full − buy full) × volume − fees, computed before the prices are
            // rounded to four decimals; (101 − 100.5) × 10,000 = 5000.
            DataRow row = m_GridSellDataSource.Rows[0];
            row[9] = ((double.Parse(row[2].ToString()) - double.Parse(row[5].ToString())) * volume - double.Parse(row[7].ToString()) - double.Parse(row[8].ToString())).ToString("f4");
            row[2] = double.Parse(row[2].ToString()).ToString("f4");
            row[7] = double.Parse(row[7].ToString()).ToString("f4");
            row[5] = double.Parse(row[5].ToString()).ToString("f4");
            row[8] = double.Parse(row[8].ToString()).ToString("f4");
        }

        /// <summary>
        /// Adds a help link at the top right of the header panel, anchored so it stays
        /// right-aligned when the control is resized.
        /// </summary>
        private void AddHelpFileLink()
        {
            LinkLabel linkLabel = new LinkLabel();
            linkLabel.Text = "使用帮助";
            linkLabel.AutoSize = false;
            linkLabel.Size = new Size(60, 17);
            linkLabel.Location = new Point(this.Width - 60, 6);
            linkLabel.BackColor = Color.FromArgb(235, 236, 239);
            linkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            linkLabel.Click += new EventHandler(linkLabel_Click);
            panelControl1.Controls.Add(linkLabel);
            linkLabel.BringToFront();
        }

        /// <summary>
        /// Optionally loads the initial tables from a config XML: table 0 trade, 1 repurchase, 2
        /// sell, 3 bond info. A missing file or a read failure leaves them null. Then creates the
        /// four grids, each caption list paired by position with its name list.
        /// </summary>
        private void GetDefaultDataAndCreateViews()
        {
            try
            {
                string configPath = app.ConfigDir + @"\CashBond\DispalyMainControl\OutrightRepoSingleBondAnalysisMain.xml";
                if (System.IO.File.Exists(configPath))
                {
                    DataSet dsDefault = new DataSet();
                    dsDefault.ReadXml(configPath);
                    m_TradeInfoDataSource = dsDefault.Tables[0];
                    m_RepurchaseDataSource = dsDefault.Tables[1];
                    m_GridSellDataSource = dsDefault.Tables[2];
                    m_BondInfoDataSource = dsDefault.Tables[3];
                }
            }
            catch (Exception)
            {
            }

            IList<string> sellCaption = StringHelper.SplitString("卖出日期,卖出净价,卖出全价,买入日期,买入净价,买入全价,买卖券面额(万元),卖出手续费(元),买入手续费(元),买卖损益(元)", ',');
            IList<string> sellName = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8,col9,col10", ',');
            ucGridSell.GridLayoutViewStyle = LayoutViewStyle.SingleRecordView;
            ucGridSell.GridFirstRowCenterAlignment = HorzAlignment.Near;
            ucGridSell.CreateGridControl(sellCaption, sellName, m_GridSellDataSource);

            IList<string> colCaption = StringHelper.SplitString("单位(元),交易日期,清算速度,结算日期,债券净价,债券全价,应计利息,收益率(%),资金占用天数,回购利率(%),回购券面额(万元)", ',');
            IList<string> colName = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8,col9,col10,col11", ',');
            ucGridTradeInfo.GridRowHeaderWidth = 145;
            ucGridTradeInfo.GridRowColumnWidth = 140;
            ucGridTradeInfo.CreateGridControl(colCaption, colName, m_TradeInfoDataSource);

            colCaption = StringHelper.SplitString("投资损益(元),首次成交金额,到期还款金额,回购利息,减:回购手续费,加:期间利息收入,减:债券利息税,回购净损益,加:债券买卖损益,总损益,", ',');
            colName = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8,col9,col10,col11", ',');
            // Repurchase results are computed, never edited by the user.
            ucGridRepurchase.GridEditable = false;
            ucGridRepurchase.GridRowColumnWidth = 104;
            ucGridRepurchase.CreateGridControl(colCaption, colName, m_RepurchaseDataSource);

            colCaption = StringHelper.SplitString("债券简称,发行日期,债券类型,上市日期,当期票面利率,起息日期,最新评级,到期日期,上市地点,最新份额(亿元),发行期限,付息频率,剩余年限,内含特殊条款,剩余天数,条款行权日,下一付息日,前收盘全价,距付息日天数, ", ',');
            colName = StringHelper.SplitString("Column0,Column9,Column1,Column10,Column2,Column11,Column3,Column12,Column5,Column13,Column6,Column16,Column7,Column17,Column8,Column21,Column14,Column19,Column15,", ',');
            // Editing is enabled only so the special-clauses memo at row 6, column 3 can open;
            // ShowingEditor cancels every other cell.
            ucGridBondInfo.GridViewIsEdit = true;
            ucGridBondInfo.CreateGridControl(colCaption, m_BondInfoDataSource, 4, colName);
            ucGridBondInfo.GridView.BorderStyle = BorderStyles.NoBorder;
        }

        /// <summary>
        /// Takes the cached bond list and selects the default bond when it is present.
        /// </summary>
        private void SourceLoader()
        {
            m_BondPrimaryInfoSource = CacheBondInfo.CacheBondPrimaryList;
            if (m_BondPrimaryInfoSource != null && m_BondPrimaryInfoSource.ContainsKey("080225.IB"))
                m_CurrentBondInfo = m_BondPrimaryInfoSource["080225.IB"];
        }

        /// <summary>
        /// Sets the default repo code and bond, loads the repo tree and starts the initial
        /// requests. Tag is set before EditValue because the change handler reads Tag. The handler
        /// does nothing yet, since the tree data is loaded afterwards, so the initial requests run
        /// only once, below. The bond text is written with its change handler detached so the
        /// security assistant does not open.
        /// </summary>
        private void Loader()
        {
            SourceLoader();
            popupRepoCode.Tag = "OR007.IB";
            popupRepoCode.EditValue = "OR007";
            buttonBondCode.EditValueChanged -= new EventHandler(buttonBondCode_EditValueChanged);
            buttonBondCode.Text = "080225.IB";
            buttonBondCode.EditValueChanged += new EventHandler(buttonBondCode_EditValueChanged);
            panel10.BackColor = GridColor.GridHeaderBackColor;
            LoadPledgedRepoCode();
            // The period box takes the 'days' value from the default repo code's row.
            if (m_OutrightRepoCodeDataSource != null && m_OutrightRepoCodeDataSource.Tables.Count > 0)
                textRepperiod.EditValue = m_OutrightRepoCodeDataSource.Tables[0].Rows.Find(popupRepoCode.Tag.ToString())["days"];
            LoadTradeInfoGridControl(false);
            LoadRepurchaseGridControl(false);
            LoadGridBondInfo(false);
            // The detail control gets the repo code without ".IB".
            _comprenhensDetail.CurrentEmCode = popupRepoCode.Tag.ToString().Replace(".IB", string.Empty);
            _comprenhensDetail.RefreshData();
        }

        /// <summary>
        /// Cuts, without rounding, every string cell containing a dot, in columns from columnFrom
        /// on, to precision decimals: "12.3456" with precision 2 becomes "12.34". Non-string values
        /// and cells without a dot are left unchanged.
        /// </summary>
        private void RemainPrecision(DataTable source, int columnFrom, int precision)
        {
            if (source == null)
                return;

            for (int c = columnFrom; c < source.Columns.Count; c++)
            {
                foreach (DataRow row in source.Rows)
                {
                    string value = row[c].ToString();
                    if (row[c] is string && value.Contains("."))
                        row[c] = value.Substring(0, value.IndexOf(".") + precision + 1);
                }
            }
        }

        /// <summary>
        /// Disposes a non-null item and nulls the field passed by ref, so a second call does
        /// nothing.
        /// </summary>
        private static void DisposeAndClear<T>(ref T item) where T : class, IDisposable
        {
            if (item != null)
            {
                item.Dispose();
                item = null;
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Order matters here. The grids are created first, then the detail control that Loader
        /// uses, then the editors the custom-edit handlers need. Only then does Loader run, through
        /// Invoke on the control's thread.
        /// </summary>
        private void OutrightRepoSingleBondAnalysisMain_Load(object sender, EventArgs e)
        {
            AddHelpFileLink();
            GetDefaultDataAndCreateViews();
            _comprenhensDetail = new ComprenhensDetail(CashBondType.Maiduanshihuigoudanquan);
            // AddEvent hooks the popup menu of the detail's result grid once that grid exists.
            _comprenhensDetail.AddEvent += new ComprenhensDetail.AddEventdelegate(AddEvent);
            // The detail control fills the lower pane of the split container.
            splitContainerControl1.Panel2.Controls.Add(_comprenhensDetail);
            InitializeRepositoryControls();
            base.Invoke(new LayoutProcess(Loader));
        }

        /// <summary>
        /// Opens the help document through CommonHelper.
        /// </summary>
        private void linkLabel_Click(object sender, EventArgs e)
        {
            string helpUrl = "http://app.example/Help/买断式回购单券使用帮助.pdf";
            CommonHelper.ShowHelpFile(helpUrl);
        }

        /// <summary>
        /// Only leaf nodes are codes; group nodes are ignored. Tag is written before Text because
        /// setting Text raises popupRepoCode_EditValueChanged, which looks up the period by Tag and
        /// reloads everything.
        /// </summary>
        private void treeListRepoCode_DoubleClick(object sender, EventArgs e)
        {
            if (!treeListRepoCode.FocusedNode.HasChildren)
            {
                PopupContainerEdit ownerEdit = popupContainerControl1.OwnerEdit;
                ownerEdit.Tag = treeListRepoCode.FocusedNode.GetValue("code");
                ownerEdit.Text = treeListRepoCode.FocusedNode.GetValue("name").ToString();
                ownerEdit.ClosePopup();
            }
        }

        /// <summary>
        /// Updates the hint text. In the price modes it also marks the full price of the record
        /// being computed as that record's active input; rate mode leaves the inputs as they are.
        /// </summary>
        private void comboBoxModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboBoxModel.SelectedIndex)
            {
                case 0:
                    labelModel.Text = "输入首次交易价格、到期交易价格，计算回购利率";
                    break;
                case 1:
                    labelModel.Text = "输入首次交易价格、回购利率，计算到期交易价格";
                    SetGridTradeSettingShowEditor(5, 1);
                    break;
                case 2:
                    labelModel.Text = "输入到期交易价格、回购利率，计算首次交易价格";
                    SetGridTradeSettingShowEditor(5, 0);
                    break;
            }
            ucGridTradeInfo.GridRefreshDataSource(m_TradeInfoDataSource);
        }

        /// <summary>
        /// Sends one synchronous TradeSet request for the edited record. The active check row
        /// supplies calcType (0 net, 1 full, 2 yield) and its value, and a later check wins if
        /// several are set. When a price or yield row itself was edited, its new value is sent. A
        /// settlement-date edit sends balanceDate, any other edit sends the trade date. The same
        /// call also requests the cash flow between both settlement dates.
        /// </summary>
        private void ucGridTradeInfo_GridCellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            if (m_CurrentBondInfo == null)
                return;

            int rowIndex = e.Row.Index;
            int recordIndex = e.RecordIndex;
            // Marks the edited row active first, so the calcType chosen below matches the edit.
            SetGridTradeSettingShowEditor(rowIndex, recordIndex);

            string calcValue = string.Empty;
            string calcType = "0";
            if (recordIndex == 0)
            {
                if (m_RepositoryCheck04.ValueChecked != null)
                {
                    calcValue = m_RepositoryCheck04.ValueChecked.ToString();
                    calcType = "0";
                }
                if (m_RepositoryCheck05.ValueChecked != null)
                {
                    calcValue = m_RepositoryCheck05.ValueChecked.ToString();
                    calcType = "1";
                }
                if (m_RepositoryCheck07.ValueChecked != null)
                {
                    calcValue = m_RepositoryCheck07.ValueChecked.ToString();
                    calcType = "2";
                }
            }
            else
            {
                if (m_RepositoryCheck14.ValueChecked != null)
                {
                    calcValue = m_RepositoryCheck14.ValueChecked.ToString();
                    calcType = "0";
                }
                if (m_RepositoryCheck15.ValueChecked != null)
                {
                    calcValue = m_RepositoryCheck15.ValueChecked.ToString();
                    calcType = "1";
                }
                if (m_RepositoryCheck17.ValueChecked != null)
                {
                    calcValue = m_RepositoryCheck17.ValueChecked.ToString();
                    calcType = "2";
                }
            }
            if (rowIndex == 4 || rowIndex == 5 || rowIndex == 7)
                calcValue = e.Value.ToString();

            string tradeSpeed = ucGridTradeInfo.GridGetRowCell(2, recordIndex).ToString();
            string sqlPara = "rpt name=TradeSet emCode=" + m_CurrentBondInfo.BondCode;
            sqlPara += " value=" + calcValue;
            sqlPara += " calcType=" + calcType;
            sqlPara += " tradeManner=" + (tradeSpeed == "T+1" ? "1" : "0");
            if (rowIndex == 3)
                sqlPara += " balanceDate=" + DateTime.Parse(ucGridTradeInfo.GridGetRowCell(3, recordIndex).ToString()).ToString("yyyyMMdd");
            else
                sqlPara += " date=" + DateTime.Parse(ucGridTradeInfo.GridGetRowCell(1, recordIndex).ToString()).ToString("yyyyMMdd");

            sqlPara += "#rpt name=InvestCashFlow emCode=" + m_CurrentBondInfo.BondCode
                + " startDate=" + DateTime.Parse(ucGridTradeInfo.GridGetRowCell(3, 0).ToString()).ToString("yyyyMMdd")
                + " endDate=" + DateTime.Parse(ucGridTradeInfo.GridGetRowCell(3, 1).ToString()).ToString("yyyyMMdd")
                + " volume=" + ucGridTradeInfo.GridGetRowCell(10, 0).ToString();

            // Synchronous query; the UI waits for the reply.
            DataSet dsSource = DataHelper.QueryDataSet(sqlPara);
            // The row index is passed so that the trade date is only overwritten when it or the
            // settlement date was the field edited.
            SetTradeInfoDataSource(dsSource, false, recordIndex, rowIndex);
            ucGridTradeInfo.GridRefreshDataSource(m_TradeInfoDataSource);
        }

        /// <summary>
        /// Picks the first-record or maturity-record editor by record index and captions it with
        /// the cell value, using four decimals when the value is numeric.
        /// </summary>
        private void SetCheckRepositoryItem(GetCustomRowCellEditEventArgs e, string value, RepositoryItemCheckEdit firstCheck, RepositoryItemCheckEdit secondCheck)
        {
            RepositoryItemCheckEdit itemCheck = null;
            if (e.RecordIndex == 0)
                itemCheck = firstCheck;
            else if (e.RecordIndex == 1)
                itemCheck = secondCheck;
            if (itemCheck == null)
                return;

            float val = 0;
            if (float.TryParse(value, out val))
                itemCheck.Caption = val.ToString("N4");
            else
                itemCheck.Caption = value;
            e.RepositoryItem = itemCheck;
        }

        /// <summary>
        /// Chooses display editors by row: dates for rows 1 and 3, the speed list for row 2, and
        /// check editors for rows 4, 5 and 7. Rate and face use the numeric editor on the first
        /// record only.
        /// </summary>
        private void ucGridTradeInfo_GridCustomRecordCellEdit(object sender, GetCustomRowCellEditEventArgs e)
        {
            if (ucGridTradeInfo.DataSource == null)
                return;

            object cellValue = ucGridTradeInfo.GridGetRowCell(e.Row.Index, e.RecordIndex);
            if (cellValue == null)
                return;

            string value = cellValue.ToString();
            switch (e.Row.Index)
            {
                case 1:
                case 3:
                    if (m_RepositoryDate != null)
                        e.RepositoryItem = m_RepositoryDate;
                    break;
                case 2:
                    if (m_RepositoryComboSpeed != null)
                        e.RepositoryItem = m_RepositoryComboSpeed;
                    break;
                case 4:
                    if (m_RepositoryCheck04 != null)
                        SetCheckRepositoryItem(e, value, m_RepositoryCheck04, m_RepositoryCheck14);
                    break;
                case 5:
                    if (m_RepositoryCheck15 != null)
                        SetCheckRepositoryItem(e, value, m_RepositoryCheck05, m_RepositoryCheck15);
                    break;
                case 7:
                    if (m_RepositoryCheck07 != null)
                        SetCheckRepositoryItem(e, value, m_RepositoryCheck07, m_RepositoryCheck17);
                    break;
                case 9:
                case 10:
                    if (e.RecordIndex == 0 && m_RepositoryText != null)
                        e.RepositoryItem = m_RepositoryText;
                    break;
            }
        }

        /// <summary>
        /// While a price or yield cell is being edited it uses the numeric editor instead of the
        /// check, so a number can be typed.
        /// </summary>
        private void ucGridTradeInfo_GridCustomRecordCellEditForEditing(object sender, GetCustomRowCellEditEventArgs e)
        {
            if (e.Row.Index == 4 || e.Row.Index == 5 || e.Row.Index == 7)
            {
                if (e.RecordIndex == 0 || e.RecordIndex == 1)
                    e.RepositoryItem = m_RepositoryText;
            }
        }

        /// <summary>
        /// A null sender means a call from code, and row 4 becomes the active input of both
        /// records. Otherwise the focused row is marked, or the editors are rebuilt. The grid is
        /// refreshed in both cases so the check captions update.
        /// </summary>
        private void ucGridTradeInfo_GridHiddenEditor(object sender, EventArgs e)
        {
            if (sender == null)
            {
                SetGridTradeSettingShowEditor(4, 0);
                SetGridTradeSettingShowEditor(4, 1);
            }
            else
            {
                SetGridTradeSettingShowEditor(ucGridTradeInfo.GridFocusedRowIndex, ucGridTradeInfo.GridFocusedColumnIndex);
            }
            ucGridTradeInfo.GridRefreshDataSource(m_TradeInfoDataSource);
        }

        /// <summary>
        /// Rows 0, 6 and 8 are never editable. Rate mode locks the rate and the maturity face.
        /// Maturity-price mode opens the first record but only the maturity dates and speed.
        /// First-price mode opens the first record except prices and yield, and the maturity record
        /// except rate and face.
        /// </summary>
        private void ucGridTradeInfo_GridShowingEditor(object sender, CancelEventArgs e)
        {
            int rowIndex = ucGridTradeInfo.GridFocusedRowIndex;
            int columnIndex = ucGridTradeInfo.GridFocusedColumnIndex;

            if (rowIndex == 0 || rowIndex == 6 || rowIndex == 8)
            {
                e.Cancel = true;
            }
            else
            {
                switch (comboBoxModel.SelectedIndex)
                {
                    case 0:
                        if (rowIndex == 9 || (rowIndex == 10 && columnIndex == 1))
                            e.Cancel = true;
                        else
                            e.Cancel = false;
                        break;
                    case 1:
                        if (columnIndex == 0 || (columnIndex == 1 && (rowIndex == 1 || rowIndex == 2 || rowIndex == 3)))
                            e.Cancel = false;
                        else
                            e.Cancel = true;
                        break;
                    case 2:
                        if ((columnIndex == 0 && rowIndex != 4 && rowIndex != 5 && rowIndex != 7) || (columnIndex == 1 && rowIndex != 9 && rowIndex != 10))
                            e.Cancel = false;
                        else
                            e.Cancel = true;
                        break;
                }
            }
            // Rebuilds the check editors for the focused cell before its editor opens.
            ucGridTradeInfo_GridHiddenEditor(sender, null);
        }

        /// <summary>
        /// Formats prices and yield to four decimals and days as a whole number, and gives row 0
        /// the header colour. It also colours the cells that ShowingEditor lets the user edit in
        /// the current mode.
        /// </summary>
        private void ucGridTradeInfo_GridCustomDrawRowValueCell(object sender, CustomDrawRowValueCellEventArgs e)
        {
            int rowIndex = e.Row.Index;
            if (rowIndex == 0)
            {
                e.Appearance.BackColor = GridColor.GridHeaderBackColor;
                return;
            }
            if (rowIndex == 4 || rowIndex == 5 || rowIndex == 6 || rowIndex == 7)
                e.CellText = CommonHelper.DoubleTryParser(e.CellValue, "f4");
            if (rowIndex == 6)
                return;
            if (rowIndex == 8)
            {
                float val = 0;
                if (e.CellValue != null && float.TryParse(e.CellValue.ToString(), out val))
                    e.CellText = val.ToString("F0");
                return;
            }

            bool isEditable = false;
            switch (comboBoxModel.SelectedIndex)
            {
                case 0:
                    isEditable = rowIndex != 9 && !(rowIndex == 10 && e.RecordIndex == 1);
                    break;
                case 1:
                    isEditable = (e.RecordIndex == 0 && rowIndex != 6) || (e.RecordIndex == 1 && (rowIndex == 1 || rowIndex == 2 || rowIndex == 3));
                    break;
                case 2:
                    isEditable = (e.RecordIndex == 0 && rowIndex != 4 && rowIndex != 5 && rowIndex != 6 && rowIndex != 7 && rowIndex != 8)
                        || (e.RecordIndex == 1 && rowIndex != 6 && rowIndex != 9 && rowIndex != 10);
                    break;
            }
            if (isEditable)
            {
                e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
            }
        }

        /// <summary>
        /// Row 0 is the header; other rows get the editable text colour even though the grid is
        /// read-only.
        /// </summary>
        private void ucGridRepurchase_GridCustomDrawRowValueCell(object sender, CustomDrawRowValueCellEventArgs e)
        {
            if (e.Row.Index == 0)
            {
                e.Appearance.BackColor = GridColor.GridHeaderBackColor;
                return;
            }
            e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
        }

        /// <summary>
        /// Dates, net prices and face amount in the sell grid get the date and numeric editors.
        /// </summary>
        private void ucGridSell_GridCustomRecordCellEdit(object sender, GetCustomRowCellEditEventArgs e)
        {
            switch (e.Row.Index)
            {
                case 0:
                case 3:
                    e.RepositoryItem = m_RepositoryDate;
                    break;
                case 1:
                case 4:
                case 6:
                    e.RepositoryItem = m_RepositoryText;
                    break;
            }
        }

        /// <summary>
        /// Editable sell rows are highlighted only while the sell check is on;
        /// checkSell_CheckedChanged refreshes the grid so it redraws.
        /// </summary>
        private void ucGridSell_GridCustomDrawRowValueCell(object sender, CustomDrawRowValueCellEventArgs e)
        {
            if (checkSell.Checked)
            {
                int rowIndex = e.Row.Index;
                if (rowIndex == 0 || rowIndex == 1 || rowIndex == 3 || rowIndex == 4 || rowIndex == 6)
                    e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
            }
            e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
        }

        /// <summary>
        /// The sell grid is read-only unless the sell check is on, and even then only dates, net
        /// prices and face are editable.
        /// </summary>
        private void ucGridSell_GridShowingEditor(object sender, CancelEventArgs e)
        {
            int rowIndex = ucGridSell.GridFocusedRowIndex;
            if (checkSell.Checked)
            {
                if (rowIndex == 0 || rowIndex == 1 || rowIndex == 3 || rowIndex == 4 || rowIndex == 6)
                    e.Cancel = false;
                else
                    e.Cancel = true;
                return;
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Requires every sell cell except row 7 (sell fee) and row 9 (result) to be valid. It
        /// stores the new value and recomputes the row. When selling is on, it copies the result
        /// into the reverse side and updates that side's total.
        /// </summary>
        private void ucGridSell_GridCellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            if (m_CurrentBondInfo == null)
                return;

            if (!CommonHelper.JudgeStringValidity(ucGridSell.GridGetRowCell(0, 0), ucGridSell.GridGetRowCell(1, 0), ucGridSell.GridGetRowCell(2, 0), ucGridSell.GridGetRowCell(3, 0), ucGridSell.GridGetRowCell(4, 0), ucGridSell.GridGetRowCell(5, 0), ucGridSell.GridGetRowCell(6, 0), ucGridSell.GridGetRowCell(8, 0)))
                return;

            int rowIndex = e.Row.Index;
            m_GridSellDataSource.Rows[0][rowIndex] = e.Value;
            // After a tax toggle, the other leg is recomputed first because its fee was computed
            // under the old setting; the edited leg follows below.
            if (m_CheckTaxValueChanged)
            {
                if (rowIndex == 0 || rowIndex == 1)
                    GridSellCellValueChanged(3);
                if (rowIndex == 3 || rowIndex == 4)
                    GridSellCellValueChanged(0);
                m_CheckTaxValueChanged = false;
            }
            GridSellCellValueChanged(rowIndex);
            ucGridSell.GridRefreshDataSource(m_GridSellDataSource);

            if (checkSell.Checked)
            {
                if (m_GridSellDataSource != null && m_GridSellDataSource.Rows.Count > 0)
                {
                    m_RepurchaseDataSource.Rows[1][8] = m_GridSellDataSource.Rows[0][m_GridSellDataSource.Columns.Count - 1];
                    m_RepurchaseDataSource.Rows[1][9] = (double.Parse(m_RepurchaseDataSource.Rows[1][7].ToString()) + double.Parse(m_RepurchaseDataSource.Rows[1][8].ToString())).ToString("f4");
                    ucGridRepurchase.GridRefreshDataSource(m_RepurchaseDataSource);
                }
            }
        }

        /// <summary>
        /// Columns 0 and 2 hold captions. The remaining-days and days-to-payment values in column
        /// 1, rows 7 and 9, are shown as whole numbers.
        /// </summary>
        private void ucGridBondInfo_GridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.ColumnHandle == 0 || e.Column.ColumnHandle == 2)
                e.Appearance.BackColor = GridColor.GridHeaderBackColor;

            if (e.Column.ColumnHandle == 1 && (e.RowHandle == 7 || e.RowHandle == 9))
            {
                float val = 0;
                if (e.CellValue != null && float.TryParse(e.CellValue.ToString(), out val))
                    e.DisplayText = val.ToString("F0");
            }
        }

        /// <summary>
        /// Only records the change; fees are updated on the next sell edit or recalculation.
        /// </summary>
        private void checkTax_CheckedChanged(object sender, EventArgs e)
        {
            m_CheckTaxValueChanged = true;
        }

        /// <summary>
        /// Refreshes the sell grid so its colours update. Sets the reverse side's buy/sell result
        /// to the sell row's last column, or 0 when selling is off, then its total to net plus that
        /// result.
        /// </summary>
        private void checkSell_CheckedChanged(object sender, EventArgs e)
        {
            ucGridSell.GridRefreshDataSource(m_GridSellDataSource);
            if (checkSell.Checked && m_GridSellDataSource != null && m_GridSellDataSource.Rows.Count > 0)
                m_RepurchaseDataSource.Rows[1][8] = m_GridSellDataSource.Rows[0][m_GridSellDataSource.Columns.Count - 1];
            else
                m_RepurchaseDataSource.Rows[1][8] = 0;

            m_RepurchaseDataSource.Rows[1][9] = (double.Parse(m_RepurchaseDataSource.Rows[1][7].ToString()) + double.Parse(m_RepurchaseDataSource.Rows[1][8].ToString())).ToString("f4");
            ucGridRepurchase.GridRefreshDataSource(m_RepurchaseDataSource);
        }

        /// <summary>
        /// Expands the first group so its codes are visible when the popup opens.
        /// </summary>
        private void popupRepoCode_Click(object sender, EventArgs e)
        {
            if (treeListRepoCode.Nodes.Count > 0)
                treeListRepoCode.Nodes.FirstNode.ExpandAll();
        }

        /// <summary>
        /// After a repo code is picked, sets the period from its 'days' row, then reloads trade and
        /// bond data, which read the period box. It then moves the detail control to the new code
        /// and keeps the previous code as history.
        /// </summary>
        private void popupRepoCode_EditValueChanged(object sender, EventArgs e)
        {
            if (m_OutrightRepoCodeDataSource != null && m_OutrightRepoCodeDataSource.Tables.Count > 0)
            {
                textRepperiod.Text = m_OutrightRepoCodeDataSource.Tables[0].Rows.Find(popupRepoCode.Tag.ToString())["days"].ToString();
                BondCodeSelectedChanged();
                if (!string.IsNullOrEmpty(_comprenhensDetail.CurrentEmCode))
                    _comprenhensDetail.HistroyEmCode = _comprenhensDetail.CurrentEmCode;
                _comprenhensDetail.CurrentEmCode = popupRepoCode.EditValue.ToString();
                _comprenhensDetail.RefreshData();
            }
        }

        private void buttonCalculate_Click(object sender, EventArgs e)
        {
            CalculateResult();
        }

        /// <summary>
        /// Computes first, then creates the result table on first use. The dictionary's keys become
        /// its columns, and SaveCalculateResult fills them by position.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            CalculateResult();
            if (m_CalculateResultDataSource == null)
            {
                m_CalculateResultDataSource = new DataTable();
                Dictionary<string, string> columns = CommonHelper.SplitString("Column2|回购简称,Column3|回购期限(天),Column4|回购券面额(万元),Column5|回购利率(%),Column6|抵押券, ^Column7|首次交易日期,Column111|清算速度,Column8|净价,Column9|全价,Column10|收益率,首次交易^Column12|到期交易日期,Column112|清算速度,Column13|净价,Column14|全价,Column15|收益率,到期交易^Column17|首次成交金额,Column18|到期还款金额,Columna19|回购利息,Column20|总损益,正回购^Column21|首次成交金额,col2|到期还款金额,col3|回购利息,col4|总损益,逆回购", ',', '|', '^');
                foreach (string columnName in columns.Keys)
                {
                    m_CalculateResultDataSource.Columns.Add(columnName);
                }
            }
            SaveCalculateResult();
        }

        /// <summary>
        /// Hooks the result grid's popup menu; returns when the detail control has no result view.
        /// </summary>
        private void AddEvent()
        {
            if (_comprenhensDetail.CalculateResultView == null)
                return;
            _comprenhensDetail.CalculateResultView.GridPopupMenuShowing += new UCGridTableView.GridPopupMenuShowingHandler(ucGridCalculateResult_GridPopupMenuShowing);
        }

        /// <summary>
        /// Adds the delete and clear items only to an empty menu, so showing the menu again does
        /// not duplicate them.
        /// </summary>
        private void ucGridCalculateResult_GridPopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            if (e.Menu != null && e.Menu.Items.Count < 1)
            {
                e.Menu.Items.Add(new DXMenuItem("删除", new EventHandler(ucGridCalculateResult_DeleteRow)));
                e.Menu.Items.Add(new DXMenuItem("清空", new EventHandler(ucGridCalculateResult_ClearRows)));
            }
        }

        /// <summary>
        /// Removes the selected rows from the highest index down. With indexes in ascending order,
        /// each removal leaves the ones still to remove valid.
        /// </summary>
        private void ucGridCalculateResult_DeleteRow(object sender, EventArgs e)
        {
            if (_comprenhensDetail.CalculateResultView == null)
                return;

            int[] selectedRows = _comprenhensDetail.CalculateResultView.GridGetSelectedRows();
            if (selectedRows != null && selectedRows.Length > 0)
            {
                for (int i = selectedRows.Length - 1; i > -1; i--)
                {
                    m_CalculateResultDataSource.Rows.RemoveAt(selectedRows[i]);
                }
            }
        }

        /// <summary>
        /// Clears all saved results after the user confirms.
        /// </summary>
        private void ucGridCalculateResult_ClearRows(object sender, EventArgs e)
        {
            DialogResult result = app.ShowMessageBox("债券计算器", "确定要删除所有已存结果吗?", MessageBoxButtonType.OKCancel, MessageBoxFormType.Question);
            if (result == DialogResult.OK)
                m_CalculateResultDataSource.Rows.Clear();
        }

        /// <summary>
        /// Only the special-clauses cell at row 6, column 3 opens an editor, and that editor is
        /// read-only.
        /// </summary>
        private void ucGridBondInfo_GridViewShowingEditor(object sender, CancelEventArgs e)
        {
            if (ucGridBondInfo.GridFocusedColumnIndex == 3 && ucGridBondInfo.GridFocusedRowIndex == 6)
            {
                e.Cancel = false;
                return;
            }
            e.Cancel = true;
        }

        private void ucGridBondInfo_GridViewCustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column.ColumnHandle == 3 && e.RowHandle == 6)
                e.RepositoryItem = m_RepositoryMemoEx;
        }

        /// <summary>
        /// Opens the manual bond selection form and takes the first column of the first selected
        /// row as the code. The bond switches only if that code is in the cached list, and the text
        /// is changed with the change handler detached so the security assistant does not open. The
        /// form is disposed after use.
        /// </summary>
        private void buttonBondCode_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ImportByManual importForm = new ImportByManual();
            importForm.OImportByManualControl.OEBlockCategoryCode = EBlockCategory.Bond;
            importForm.ShowDialog();
            if (importForm.DialogResult == DialogResult.OK && importForm.OImportByManualControl.CurrentSectorView != null)
            {
                DataTable dtSelected = importForm.OImportByManualControl.CurrentSectorView.ToTable();
                if (dtSelected != null && dtSelected.Rows.Count > 0)
                {
                    buttonBondCode.EditValueChanged -= new EventHandler(buttonBondCode_EditValueChanged);
                    string bondCode = dtSelected.Rows[0][0].ToString();
                    BondPrimaryInfo bondInfo = null;
                    if (m_BondPrimaryInfoSource != null)
                        m_BondPrimaryInfoSource.TryGetValue(bondCode, out bondInfo);
                    if (bondInfo != null)
                    {
                        buttonBondCode.Text = bondCode;
                        m_CurrentBondInfo = bondInfo;
                        BondCodeSelectedChanged();
                    }
                    buttonBondCode.EditValueChanged += new EventHandler(buttonBondCode_EditValueChanged);
                }
            }
            importForm.Dispose();
        }

        /// <summary>
        /// Each text change opens the security assistant, which reports the chosen security back
        /// through SecurityCallBack. The caret is kept at the end of the text.
        /// </summary>
        private void buttonBondCode_EditValueChanged(object sender, EventArgs e)
        {
            SecuAsstAPI.Show(buttonBondCode, this, this, SecuAsstBlockType.Bond);
            buttonBondCode.SelectionLength = 0;
            buttonBondCode.SelectionStart = buttonBondCode.Text.Length;
        }

        /// <summary>
        /// Called by the security assistant with the chosen security. The code is written with the
        /// change handler detached so the assistant does not reopen. The bond switches only when
        /// the code is in the cached list; otherwise the box shows the code while the previous bond
        /// stays current.
        /// </summary>
        public void SecurityCallBack(LanraVel.Security security)
        {
            buttonBondCode.EditValueChanged -= new EventHandler(buttonBondCode_EditValueChanged);
            buttonBondCode.Text = security.EmCode;
            BondPrimaryInfo bondInfo = null;
            if (m_BondPrimaryInfoSource != null && m_BondPrimaryInfoSource.ContainsKey(buttonBondCode.Text))
                bondInfo = m_BondPrimaryInfoSource[buttonBondCode.Text];
            if (bondInfo != null)
            {
                m_CurrentBondInfo = bondInfo;
                BondCodeSelectedChanged();
            }
            buttonBondCode.EditValueChanged += new EventHandler(buttonBondCode_EditValueChanged);
        }

        /// <summary>
        /// Forwards keys to the security assistant; errors are logged, not raised.
        /// </summary>
        private void buttonBondCode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                SecuAsstAPI.KeyDownEvent(buttonBondCode, e);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券行情", "获取债券代码发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.FILE);
            }
        }

        /// <summary>
        /// Clears the box for typing and remembers the previous code.
        /// </summary>
        private void buttonBondCode_Properties_Click(object sender, EventArgs e)
        {
            oldValue = buttonBondCode.Text;
            buttonBondCode.Text = string.Empty;
        }

        /// <summary>
        /// Leaving the box empty restores the remembered code without triggering the assistant.
        /// </summary>
        private void buttonBondCode_Properties_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(buttonBondCode.Text))
            {
                buttonBondCode.EditValueChanged -= new EventHandler(buttonBondCode_EditValueChanged);
                buttonBondCode.Text = oldValue;
                buttonBondCode.EditValueChanged += new EventHandler(buttonBondCode_EditValueChanged);
            }
        }

        #endregion

        /// <summary>
        /// Disposes the detail control, all tables and editors, each control created in
        /// InitializeComponent and the components container, then the base. Any exception is logged
        /// rather than raised.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (_comprenhensDetail != null)
                {
                    _comprenhensDetail.Dispose();
                    _comprenhensDetail = null;
                }
                m_BondPrimaryInfoSource = null;

                DisposeAndClear(ref m_TradeInfoDataSource);
                DisposeAndClear(ref m_RepurchaseDataSource);
                DisposeAndClear(ref m_BondInfoDataSource);
                DisposeAndClear(ref m_OutrightRepoCodeDataSource);
                DisposeAndClear(ref m_CashFlowDataSource);
                DisposeAndClear(ref m_GridSellDataSource);
                DisposeAndClear(ref m_CalculateResultDataSource);

                DisposeAndClear(ref m_RepositoryText);
                DisposeAndClear(ref m_RepositoryDate);
                DisposeAndClear(ref m_RepositoryMemoEx);
                DisposeAndClear(ref m_RepositoryComboSpeed);
                DisposeAndClear(ref m_RepositoryCheck04);
                DisposeAndClear(ref m_RepositoryCheck05);
                DisposeAndClear(ref m_RepositoryCheck07);
                DisposeAndClear(ref m_RepositoryCheck14);
                DisposeAndClear(ref m_RepositoryCheck15);
                DisposeAndClear(ref m_RepositoryCheck17);

                // Controls created in InitializeComponent are disposed explicitly from this array,
                // so a newly added control needs an entry here to be disposed the same way.
                IDisposable[] controls = new IDisposable[]
                {
                    layoutControl1, splitContainerControl1, ucGridRepurchase, ucGridTradeInfo, panelControl2,
                    buttonSave, buttonCalculate, panelControl1, checkTax, labelControl5, labelModel, comboBoxModel,
                    labelControl3, buttonBondCode, labelControl2, labelControl1, xtraTabPage5, layoutControlGroup1,
                    layoutControlItem1, ucGridBondInfo, popupContainerControl1, popupRepoCode, treeListRepoCode,
                    treeListColumnName, treeListColumnCode, textRepperiod, panel10, labelControl4, checkSell,
                    panelSell, ucGridSell
                };
                foreach (IDisposable control in controls)
                {
                    if (control != null)
                        control.Dispose();
                }

                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.FILE);
            }
        }
    }
}
