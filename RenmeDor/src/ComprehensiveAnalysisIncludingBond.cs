/*
 * Shows basic terms, cash flows and five analysis records for bonds of the FixedExercise and
 * FloatExercise coupon kinds, and recalculates them on request. A code picked through the
 * assistant callback, the import dialog or ModifyCurrentBondInfo goes to BondCodeSelectedChanged,
 * which sends async requests whose replies are marshalled by Invoke to the matching Update
 * methods. Each vertical-grid edit sends a new calculation for the record it belongs to. In
 * assumed mode, edited terms and edited flows collect in shared fields that the simulation request
 * reads. The Load handler must run first: it builds the grids and runs FirstLoadIncludingBond,
 * which creates the editors and the term dictionary.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using CyriTo;
using TorroVan;
using TorroVan.BlockDetails;
using LanraVel;
using PriroVel;
using PriroVel.Data;
using ZenraBex;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using RenmeDor.Properties;

namespace RenmeDor {
    public partial class ComprehensiveAnalysisIncludingBond : XtraUserControl, ISecurityCallBack {
        /// <summary>
        /// Detail panel created in the Load handler and placed in splitContainerControl2.Panel2. It
        /// is given the current code and refreshed whenever the bond changes, and it receives
        /// m_CalculateResultDataSource after each save. Its result view also hosts the export,
        /// delete and clear menu.
        /// </summary>
        private ComprenhensDetail _comprenhensDetail;

        /// <summary>
        /// Host application service, looked up when the control is constructed. It supplies the
        /// config directory read by GetDefaultData and the confirmation box shown before saved
        /// results are cleared.
        /// </summary>
        private IApp app = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// Bond cache keyed by code, taken from CacheBondInfo in FirstLoadIncludingBond. Most
        /// handlers look up the trimmed text of buttonBondCode here to choose between the fixed and
        /// floating paths. They return without doing anything when the cache is null or lacks the
        /// code.
        /// </summary>
        private Dictionary<string, BondPrimaryInfo> m_BondPrimaryInfoSource;

        /// <summary>
        /// Bond whose data is on screen. BondCodeSelectedChanged compares the new bond's coupon
        /// kind with this one before replacing it, and that comparison decides whether the
        /// cash-flow grid needs new columns. Until a bond is chosen, FirstLoadIncludingBond fills
        /// it with a fixed default.
        /// </summary>
        private BondPrimaryInfo m_CurrentBondPrimaryInfo;
        //含权债基础信息
        private DataTable m_CurrentBondInfoSource;
        //含权债现金流

        private DataTable m_CurrentBondCashFlowSource;

        /// <summary>
        /// Editable copy of the cash flows. BindataForGridTableCashFlow creates it as a copy of the
        /// server table, and RefreshDataSource replaces it with the assumed-flow reply. Cash-flow
        /// edits write only here, and CalculateSimulationAnalysis lists these rows once the flows
        /// have been edited.
        /// </summary>
        private DataTable m_CurrentBondCashFlowSourceNew;

        /// <summary>
        /// Backs the transposed vertical grid. Each of its five rows is one grid record (two
        /// official valuations, then historical, real-time and simulation analysis), and each of
        /// its 14 columns is one grid row. Columns 0–3 hold name, trade date, mode or speed, and
        /// settlement date. Columns 4–13 hold the computed values.
        /// </summary>
        private DataTable m_IncludingBondDataSource;

        /// <summary>
        /// Saved calculation results shown in the detail panel. buttonSaveResult_Click creates the
        /// table on first use with 19 columns. SaveCalculateResult appends to it, and the popup
        /// menu handlers delete or clear its rows.
        /// </summary>
        private DataTable m_CalculateResultDataSource;

        //是否需要重新查询现金流
        private bool m_UpdateFlowCash;

        /// <summary>
        /// Set when a cash-flow cell is edited. Together with m_UpdateFlowCash it decides whether
        /// the simulation request carries the assumed terms or the edited flow list. A bond switch,
        /// a radio switch and a fresh assumed-flow reply all clear it.
        /// </summary>
        private bool m_AssumedFlowCashChanged;

        /// <summary>
        /// Assumed bond terms as key=value pairs (startDate, dueDate, rate, freq, spread, rateType,
        /// term, offerDays), which the simulation request appends. The dictionary is created only
        /// at the end of FirstLoadIncludingBond. It is emptied when the bond is switched and when
        /// the radio selection changes.
        /// </summary>
        private Dictionary<string, string> m_CalculateAssumedCondition;

        /// <summary>
        /// Maps each RateType to its display text. It fills the base-rate combo, and GetRateType
        /// searches it in reverse to turn a chosen text back into the enum value.
        /// </summary>
        private Dictionary<RateType, string> m_RateTypeList;

        /// <summary>
        /// Lets the body of FirstLoadIncludingBond run once. It is cleared at the end of that body.
        /// </summary>
        private bool m_FirstLoadInterface = true;

        /// <summary>
        /// Captions for the key-value grid: 18 items for fixed bonds. UpdateBondInfo and the radio
        /// handler replace it with a 21-item list, which adds the spread and base-rate items, for
        /// floating bonds. The two lists have the same lengths as the two column lists that
        /// DataBindGridBondBaseInfo requests.
        /// </summary>
        private string[] m_BondInfoHeadList = ZenraBex.StringHelper.SplitString("代码,发行年限,发行日期,简称,发行量(亿),上市日期,债券类型,发行价格,起息日期,上市市场,票面利率(%),到期日期,付息频率,担保人,剩余年限,债券评级,担保方式,剩余天数", ',');

        /// <summary>
        /// Cash-flow grid. DataBindGridBondCashFlow clears the tab page and builds a new grid
        /// whenever it is called with isInit, so the cell-change handler is attached once per grid
        /// instance.
        /// </summary>
        private UCGridTableEdit m_GridTableCashFlow;

        /// <summary>
        /// Numeric editor with a four-decimal mask. It serves key-value cells in assumed mode, the
        /// cash column of fixed-bond flows, and the simulation value cells while they are being
        /// edited.
        /// </summary>
        private RepositoryItemTextEdit m_RepositoryText;

        /// <summary>
        /// Uses the same mask as m_RepositoryText, but is a separate instance that serves the
        /// base-rate column of floating-bond cash flows.
        /// </summary>
        private RepositoryItemTextEdit m_RepositoryFloatingText;

        /// <summary>
        /// One check editor for each selectable value row of the simulation record: row 4
        /// (netPrice), 5 (fullPrice), 8 (yield) and 10 (saleYield). A non-null ValueChecked marks
        /// the selected row, and CalculateSimulationAnalysis turns that into calcType 0, 1, 2 or 3.
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheck4;

        private RepositoryItemCheckEdit m_RepositoryCheck5;

        private RepositoryItemCheckEdit m_RepositoryCheck8;

        private RepositoryItemCheckEdit m_RepositoryCheck10;

        /// <summary>
        /// Settlement-speed choices for row 2 of analysis records 2–4. Picking "T+0" makes the
        /// requests for those records send tradeManner=0.
        /// </summary>
        private RepositoryItemComboBox m_RepositoryComboBox;

        /// <summary>
        /// Valuation-mode choices for row 2 of the two official valuation records. Picking the
        /// second item makes the requests for records 0 and 1 send tradeManner=0.
        /// </summary>
        private RepositoryItemComboBox m_RepositoryComboChinaBond;

        /// <summary>
        /// Date editor with a yyyy-MM-dd mask. It is used for the date row of the vertical grid
        /// and, in assumed mode, for the start and due date cells of the key-value grid.
        /// </summary>
        private RepositoryItemDateEdit m_RepositoryDate;

        /// <summary>
        /// Lists the labels of DataConst.FrequencyDict. GetFrequency maps a chosen label back to
        /// its numeric key.
        /// </summary>
        private RepositoryItemComboBox m_RepositoryFrequency;

        /// <summary>
        /// Base-rate type choices, taken from the values of m_RateTypeList.
        /// </summary>
        private RepositoryItemComboBox m_RepositoryBaseRate;

        /// <summary>
        /// Publication-day choices 0, 5, 10 and 20, used for row 6, column 5 of the floating
        /// key-value grid in assumed mode.
        /// </summary>
        private RepositoryItemComboBox m_RepositoryShibor;

        /// <summary>
        /// Term choices for the base rate. The editor starts empty, and the key-value
        /// showing-editor handler refills it for the chosen base-rate type each time the term cell
        /// opens.
        /// </summary>
        private RepositoryItemComboBox m_RepositorySubBaseRate;

        /// <summary>
        /// Read-only memo editor. It shows long text cells of the key-value grid in a popup without
        /// allowing changes.
        /// </summary>
        private RepositoryItemMemoExEdit m_RepositoryMemoEx;

        /// <summary>
        /// Last hovered row and record of the vertical grid. GridControl_MouseMove compares against
        /// these two fields to tell a move into a new cell from a move within the same cell.
        /// </summary>
        private int moveRowIndex;

        private int movecolumnIndex;

        /// <summary>
        /// Record and row of the last vertical-grid edit. The edit handler stores them before it
        /// sends its request, and UpdateData reads them when the reply arrives.
        /// </summary>
        private int recordIndex;

        private int rowIndex;

        /// <summary>
        /// Tooltip arguments. The Load handler fills them once, and every ShowHint call reuses
        /// them.
        /// </summary>
        private DevExpress.Utils.ToolTipControllerShowEventArgs tArgs = new DevExpress.Utils.ToolTipControllerShowEventArgs();
        /// <summary>
        /// Code that was in the box before a click cleared it. The Leave handler puts it back when
        /// nothing was typed.
        /// </summary>
        private string oldValue = string.Empty;

        /// <summary>
        /// Only the designer layout is built here. Grids, editors and data are set up later, in the
        /// Load handler.
        /// </summary>
        public ComprehensiveAnalysisIncludingBond() {
            InitializeComponent();
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // Allows the key-value grid to open editors at all.
            // ucGridKeyValueBond_GridViewShowingEditor then cancels them cell by cell.
            this.ucGridKeyValueBond.GridViewIsEdit = true;
        }

        /// <summary>
        /// Raised by BondCodeSelectedChanged when the chosen bond is neither FixedExercise nor
        /// FloatExercise. By the time subscribers run, the code box has already been set back to
        /// the current bond.
        /// </summary>
        public event BondTypeChangedHandler BondTypeChanged;

        /// <summary>
        /// Empty values are ignored, so clearing a cell does not remove an assumed term that is
        /// already stored.
        /// </summary>
        private void AddCalculateAssumedCondition(string key, string value) {
            if (string.IsNullOrEmpty(value)) {
                return;
            }
            // A repeated key overwrites the earlier value, so each term appears once in the
            // simulation request however many times it is edited.
            if (m_CalculateAssumedCondition.ContainsKey(key)) {
                m_CalculateAssumedCondition[key] = value;
            } else {
                m_CalculateAssumedCondition.Add(key, value);
            }
        }

        /// <summary>
        /// Resets the analysis table to one row per entry in rowList, then asynchronously asks for
        /// initial values. fieldList is read only on the first call, when the columns are created;
        /// later calls may pass null.
        /// </summary>
        private void SetIncludingBondAnalysisGridSource(IList<string> fieldList, IList<string> rowList) {
            // Columns are created only on the first call. Later calls must find the same column
            // set, because the rows below are filled by column position.
            if (m_IncludingBondDataSource == null) {
                m_IncludingBondDataSource = new DataTable();
                for (int i = 0; i < fieldList.Count; i++) {
                    DataColumn dc = new DataColumn(fieldList[i]);
                    dc.ColumnName = fieldList[i];
                    m_IncludingBondDataSource.Columns.Add(dc);
                }
            }
            // Clearing the rows keeps the columns, so any entries the user made in the five
            // records are replaced by the defaults.
            m_IncludingBondDataSource.Rows.Clear();
            for (int i = 0; i < rowList.Count; i++) {
                DataRow dr = m_IncludingBondDataSource.NewRow();
                // Example for the real-time record (i = 3): column 0 gets its label, column 1
                // today's date, column 2 "T+1", and columns 3–13 get "--" until the reply fills
                // them.
                for (int j = 0; j < m_IncludingBondDataSource.Columns.Count; j++) {
                    switch (j) {
                        case 0:
                            dr[j] = rowList[i];
                            break;
                        case 1:
                            // Rows 0–2 (the two official valuations and the historical analysis)
                            // default to yesterday's date. Rows 3–4 default to today.
                            if (i == 0 || i == 1 || i == 2) {
                                dr[j] = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
                            } else {
                                dr[j] = DateTime.Today.ToString("yyyy-MM-dd");
                            }
                            break;
                        case 2:
                            // Only the two official valuation rows use the valuation-mode labels.
                            // The other rows use settlement speed.
                            if (i == 0 || i == 1) {
                                dr[j] = "日间估值";
                            } else {
                                dr[j] = "T+1";
                            }
                            break;
                        // "--" does not parse as a number, so until a reply arrives the
                        // check-editor captions show it as plain text.
                        default:
                            dr[j] = "--";
                            break;
                    }
                }
                m_IncludingBondDataSource.Rows.Add(dr);
            }

            // With no current bond, the request falls back to a fixed code.
            if (this.m_CurrentBondPrimaryInfo != null) {
                // The request reads "rpt name=InitAnalysis emCode=<code> type=2". Its reply goes
                // through BindataForGrid to UpdateDataGrid, which refills all five records in one
                // pass.
                String rnpName = "rpt name=InitAnalysis";
                String condation = "emCode=" + this.m_CurrentBondPrimaryInfo.BondCode + " type=2";
                string command = string.Empty;
                if (!string.IsNullOrEmpty(condation)) {
                    command = rnpName + " " + condation;
                } else {
                    command = rnpName;
                }

                Requestor.AsyncBindDataSource<DataTable>(command, BindataForGrid, "Bond", null, "--", "f4");
            } else {
                String rnpName = "rpt name=InitAnalysis emCode=080218.IB type=2";
                Requestor.AsyncBindDataSource<DataTable>(rnpName, BindataForGrid, "Bond", null, "--", "f4");
            }
        }

        /// <summary>
        /// The request completes off the UI thread. Invoke marshals the update back to the
        /// control's thread before any grid is touched.
        /// </summary>
        private void BindataForGrid(DataTable dtResult) {
            UpdateDataSource myDelegate = new UpdateDataSource(UpdateDataGrid);
            base.Invoke(myDelegate, new object[] { dtResult });

        }

        /// <summary>
        /// A null result falls back to the locally stored default table. A rowIndex of -1 refreshes
        /// every record from the result.
        /// </summary>
        private void UpdateDataGrid(DataTable dtResult) {
            // A null reply replaces the table with the defaults from the config file.
            // UpdateGridDataSource then does nothing, because its guard needs a non-null source,
            // so the defaults stay on screen.
            if (dtResult == null) {
                GetDefaultData();
                ucGridVerticalBond.GridRefreshDataSource(m_IncludingBondDataSource);
            }
            UpdateGridDataSource(-1, -1, dtResult);
            // A null sender makes the hidden-editor handler refresh the check editor for row 4 of
            // the simulation record.
            this.ucGridVerticalBond_GridHiddenEditor(null, null);
        }



        /// <summary>
        /// Fills the base-rate cells in row 6 from column 19 of the bond info. That column holds
        /// "type,term,offerDays" separated by commas. It does nothing unless the table has at least
        /// 20 columns.
        /// </summary>
        private void SetBaseRate() {
            // The BasicInfo request for fixed bonds asks for 18 columns, so for such a reply the
            // method returns here. Only the 21-column floating reply gets past this guard.
            if (m_CurrentBondInfoSource == null
               || m_CurrentBondInfoSource.Rows.Count == 0
               || m_CurrentBondInfoSource.Columns.Count < 20) {
                return;
            }
            // In assumed mode, the term and days cells are cleared first, so that a shorter
            // description leaves no stale values behind. Original mode shows only the type.
            if (this.radioGroupBondInfo.SelectedIndex == 1) {
                this.ucGridKeyValueBond.GridSetRowCellValue(6, 4, string.Empty);
                this.ucGridKeyValueBond.GridSetRowCellValue(6, 5, string.Empty);
                if (this.m_CurrentBondInfoSource != null && this.m_CurrentBondInfoSource.Rows[0][19] != null)//19 基准利率说明
                {
                    // Example: "A,B,C" puts A in column 3, B in column 4 and C in column 5 of row
                    // 6. "A" alone fills only column 3, and the two cleared cells stay empty.
                    string temp = this.m_CurrentBondInfoSource.Rows[0][19].ToString();
                    string[] strValues = temp.Split(',');
                    if (strValues != null) {
                        if (strValues != null && strValues.Length > 0) {
                            this.ucGridKeyValueBond.GridSetRowCellValue(6, 3, strValues[0]);
                        }
                        if (strValues.Length > 1) {
                            this.ucGridKeyValueBond.GridSetRowCellValue(6, 4, strValues[1]);
                        }
                        if (strValues.Length > 2) {
                            this.ucGridKeyValueBond.GridSetRowCellValue(6, 5, strValues[2]);
                        }
                    }
                }
            } else {
                // In original mode only the type cell is written. Columns 4 and 5 keep whatever
                // they held before.
                if (this.m_CurrentBondInfoSource != null && this.m_CurrentBondInfoSource.Rows[0][19] != null) {
                    string temp = this.m_CurrentBondInfoSource.Rows[0][19].ToString();
                    string[] strValues = temp.Split(',');
                    if (strValues != null && strValues.Length > 0) {
                        this.ucGridKeyValueBond.GridSetRowCellValue(6, 3, strValues[0]);
                    }
                }
            }

        }

        /// <summary>
        /// Reuses itemCheck when one is given. The caption is the value with 4 decimals, or the raw
        /// text when it is not numeric. A null value leaves the box unchecked.
        /// </summary>
        private RepositoryItemCheckEdit GetRepositoryItemCheck(object value, string description, RepositoryItemCheckEdit itemCheck) {
            // Reusing the passed editor keeps the instance the grid already uses, so callers can
            // update its caption and checked value in place.
            if (itemCheck == null) {
                itemCheck = new RepositoryItemCheckEdit();
                itemCheck.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
                itemCheck.GlyphAlignment = DevExpress.Utils.HorzAlignment.Near;
            }
            // Example: "101.25" gives the caption "101.2500". N4 also inserts group separators for
            // large values, and "--" fails to parse and is shown as it is.
            description = CommonHelper.DoubleTryParser(description, "f4");
            float v = 0;
            if (float.TryParse(description, out v)) {
                itemCheck.Caption = v.ToString("N4", System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
            } else {
                itemCheck.Caption = description;
            }
            // ValueChecked holds the value itself, so the box appears checked only when the cell
            // value equals it. CalculateSimulationAnalysis and SetGridVerticalBondShowEditor treat
            // any non-null ValueChecked as the selected row.
            itemCheck.ValueChecked = value;
            return itemCheck;
        }

        /// <summary>
        /// Builds every repository editor used by the vertical, key-value and cash-flow grids.
        /// FirstLoadIncludingBond calls it first, before any grid event can ask for these editors.
        /// </summary>
        private void InitializeRepositoryItem() {
            this.m_RateTypeList = new Dictionary<RateType, string>();
            RateType rt;
            // The keys of the cached enum dictionary are the enum's integer values, and each
            // entry's Value is the display text stored for it.
            foreach (int index in EnumHelper.GetCachedDictionary(typeof(ZenraBex.RateType)).Keys) {
                rt = (RateType)index;
                m_RateTypeList.Add(rt, EnumHelper.GetCachedDictionary(typeof(ZenraBex.RateType))[(int)rt].Value);
            }

            this.m_RepositoryText = new RepositoryItemTextEdit();
            this.m_RepositoryText.Mask.MaskType = MaskType.Numeric;
            this.m_RepositoryText.Mask.EditMask = "f4";
            this.m_RepositoryText.Mask.UseMaskAsDisplayFormat = true;
            // Both numeric editors share one validating handler, which restores the old value when
            // the text is emptied.
            this.m_RepositoryText.Validating += new CancelEventHandler(m_RepositoryText_Validating);

            this.m_RepositoryFloatingText = new RepositoryItemTextEdit();
            this.m_RepositoryFloatingText.Mask.MaskType = MaskType.Numeric;
            this.m_RepositoryFloatingText.Mask.EditMask = "f4";
            this.m_RepositoryFloatingText.Mask.UseMaskAsDisplayFormat = true;
            this.m_RepositoryFloatingText.Validating += new CancelEventHandler(m_RepositoryText_Validating);

            this.m_RepositoryDate = new RepositoryItemDateEdit();
            this.m_RepositoryDate.Mask.UseMaskAsDisplayFormat = true;
            this.m_RepositoryDate.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.m_RepositoryDate.Mask.EditMask = "yyyy-MM-dd";
            this.m_RepositoryDate.Validating += new CancelEventHandler(m_RepositoryDate_Validating);

            this.m_RepositoryComboBox = new RepositoryItemComboBox();
            // DisableTextEditor limits the user to picking from the list. Every combo in this
            // method uses the same style.
            this.m_RepositoryComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_RepositoryComboBox.Items.AddRange(new object[] { "T+1", "T+0" });

            this.m_RepositoryComboChinaBond = new RepositoryItemComboBox();
            this.m_RepositoryComboChinaBond.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_RepositoryComboChinaBond.Items.AddRange(new object[] { "日终估值", "日间估值" });

            // All four check editors start unchecked with the caption "--". With none of them
            // checked, CalculateSimulationAnalysis falls back to calcType 0 and the row 4 value.
            this.m_RepositoryCheck4 = GetRepositoryItemCheck(null, "--", null);
            this.m_RepositoryCheck5 = GetRepositoryItemCheck(null, "--", null);
            this.m_RepositoryCheck8 = GetRepositoryItemCheck(null, "--", null);
            this.m_RepositoryCheck10 = GetRepositoryItemCheck(null, "--", null);

            this.m_RepositoryFrequency = new RepositoryItemComboBox();
            this.m_RepositoryFrequency.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // Items are added in the order of DataConst.FrequencyDict.Values.
            foreach (string freql in DataConst.FrequencyDict.Values) {
                this.m_RepositoryFrequency.Items.Add(freql);
            }

            this.m_RepositoryBaseRate = new RepositoryItemComboBox();
            this.m_RepositoryBaseRate.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_RepositoryBaseRate.Items.AddRange(this.m_RateTypeList.Values);

            // Left empty here, because its items depend on the base-rate type chosen later.
            this.m_RepositorySubBaseRate = new RepositoryItemComboBox();
            this.m_RepositorySubBaseRate.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;


            this.m_RepositoryShibor = new RepositoryItemComboBox();
            this.m_RepositoryShibor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_RepositoryShibor.Items.AddRange(new object[] { "0", "5", "10", "20" });

            // Read-only, so the popup shows the full text but accepts no change.
            this.m_RepositoryMemoEx = new RepositoryItemMemoExEdit();
            this.m_RepositoryMemoEx.ReadOnly = true;
            this.m_RepositoryMemoEx.ReadOnly = true;

            // The three text editors are given empty menus in place of their default context
            // menus.
            this.m_RepositoryText.ContextMenu = new ContextMenu();
            this.m_RepositoryDate.ContextMenu = new ContextMenu();
            this.m_RepositoryFloatingText.ContextMenu = new ContextMenu();
        }



        /// <summary>
        /// An emptied date is restored to its previous value rather than left blank.
        /// </summary>
        private void m_RepositoryDate_Validating(object sender, CancelEventArgs e) {
            if (string.IsNullOrEmpty(((TextEdit)sender).Text)) {
                ((TextEdit)sender).Text = (((BaseEdit)sender).OldEditValue).ToString();
            }
        }

        /// <summary>
        /// Same rule as the date editor: emptied numeric text is replaced by the editor's
        /// OldEditValue, so a value cell cannot be committed blank.
        /// </summary>
        private void m_RepositoryText_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            if (string.IsNullOrEmpty(((TextEdit)sender).Text)) {
                ((TextEdit)sender).Text = (((BaseEdit)sender).OldEditValue).ToString();
            }
        }

        /// <summary>
        /// 初始化GRID
        /// </summary>
        private void DataBindGridBondView() {
            // These six quote and trade grids get only their column layouts here. No data source
            // is passed to any of them.
            this.ucGridDayPriceDetial.CreateGridControl(GridShowStyle.BandGridView, "Column1|序号,Column2|报价方式,Column3|报价时间,Column4|报价方,今日报价^Column5|速度,Column6|面额(万元),Column7|净价,Column8|收益率(%),买入^Column9|净价差额,Column10|收益率差(BP),价差^Column11|收益率(%),Column12|净价,Column13|面额(万元),Column14|速度,卖出", null);
            this.ucGridDayQuotation.CreateGridControl(GridShowStyle.BandGridView, "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|交易方式,Column5|最新净价,Column6|最新收益率,Column7|成交量(万元),Column8|涨跌幅(%),Column91|加权平均净价,Column9|加权平均收益率,Column10|开盘净价,Column11|最高净价,Column12|最低净价,Column13|开盘收益率,Column14|最高收益率,Column15|最低收益率,2012-04-05", null);

            this.ucGridDayTurnoverDetial.CreateGridControl(GridShowStyle.GridView, "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|时间,Column5|交易方式,Column6|最新净价,Column7|最新收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率", null);

            this.ucGridMonthHistoryPrice.CreateGridControl(GridShowStyle.BandGridView, "Column1|序号,Column2|报价方式,Column3|报价日期,Column4|报价时间,Column5|报价方,报价^Column6|速度,Column7|面额(万元),Column8|净价,Column9|收益率(%),买入^Column10|净价差额,Column11|收益率差(BP),价差^Column12|收益率(%),Column13|净价,Column14|面额(万元),Column15|速度,卖出", null);
            this.ucGridMonthDayQuotation.CreateGridControl(GridShowStyle.GridView, "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|成交日期,Column5|交易方式,Column6|收盘净价,Column7|收盘收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率,Column12|开盘净价,Column13|最高净价,Column14|最低净价,Column15|开盘收益率,Column16|最高收益率,Column17|最低收益率", null);
            this.ucGridMonthTurnoverDetial.CreateGridControl(GridShowStyle.GridView, "Column1|序号,Column2|债券代码,Column3|债券简称,Column41|成交日期,Column4|时间,Column5|交易方式,Column6|成交净价,Column7|成交收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率", null);

            this.ucGridDayPriceDetial.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ucGridDayQuotation.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ucGridDayTurnoverDetial.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

            this.ucGridMonthHistoryPrice.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ucGridMonthDayQuotation.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ucGridMonthTurnoverDetial.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

            // The result grid's settings are applied before CreateGridControl: multi-select, the
            // row indicator, and a fixed width of 100 instead of auto width.
            this.ucGridCalculateResult.GridMultiSelect = true;
            this.ucGridCalculateResult.GridShowIndicator = true;
            this.ucGridCalculateResult.GridColumnAutoWidth = false;
            this.ucGridCalculateResult.GridColumnWidth = 100;
            // These field keys and captions are the same list that buttonSaveResult_Click uses to
            // build m_CalculateResultDataSource.
            this.ucGridCalculateResult.CreateGridControl(GridShowStyle.GridView, "Column2|结算日期,Column3|代码,Column4|简称,Column6|交易日期,Column7|清算速度,Column9|净价,Column10|全价,Column11|应计利息,Column5|到期年限,Column12|收益率,Column13|行权到期年限,Column14|赎回/回售收益率,Column15|有效久期,Column16|有效凸性,Column18|基点价值,Column20|付息频率,Column21|票面利率,Column22|起息日期,Column23|到期日期", null);
            this.ucGridCalculateResult.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }

        /// <summary>
        /// Builds the condition string for the simulation record (record 4) of the vertical grid.
        /// Returns null when no bond is selected. The grid is transposed: each grid record is one
        /// DataTable row of m_IncludingBondDataSource, and each grid row is one of its columns.
        /// </summary>
        private String CalculateSimulationAnalysis(int rowIndexModify, string valueModify) {
            if (m_CurrentBondPrimaryInfo == null) {
                return null;
            }
            Boolean updateState = false;
            // Now is only a placeholder, because both branches below overwrite it. DateTime.Parse
            // throws when the chosen cell holds no date, such as "--".
            System.DateTime settleDate = System.DateTime.Now;
            // If grid row 1 or 2 was edited, the date comes from row 1 of the simulation record
            // and is sent as "date". Otherwise it comes from row 3 and is sent as "balanceDate".
            if (rowIndexModify == 1 || rowIndexModify == 2) {
                settleDate = System.DateTime.Parse(this.ucGridVerticalBond.GridGetRowCell(1, 4).ToString());
                updateState = true;
            } else {
                settleDate = System.DateTime.Parse(this.ucGridVerticalBond.GridGetRowCell(3, 4).ToString());
            }
            //平盘方式 0:T+0; 1:T+1
            int tradeManner = 1;
            // Only the exact text "T+0" in row 2 of the simulation record selects tradeManner 0.
            // Any other text keeps 1.
            if (this.ucGridVerticalBond.GridGetRowCell(2, 4).ToString() == "T+0") {
                tradeManner = 0;
            }
            // calcType is chosen by which check editor holds a ValueChecked. Row 4 gives 0, row 5
            // gives 1, row 8 gives 2 and row 10 gives 3. The checks run in that order, so if more
            // than one is set the last one wins.
            int type = 0;
            // valueItem starts as the netPrice cell. With no check editor set, the request
            // therefore still sends calcType 0 together with that value.
            string valueItem = (this.ucGridVerticalBond.GridGetRowCell(4, 4).ToString());

            if (this.m_RepositoryCheck5.ValueChecked != null) {
                type = 1;
                valueItem = this.ucGridVerticalBond.GridGetRowCell(5, 4).ToString();
            }
            if (this.m_RepositoryCheck8.ValueChecked != null) {
                type = 2;
                valueItem = this.ucGridVerticalBond.GridGetRowCell(8, 4).ToString();
            }
            if (this.m_RepositoryCheck10.ValueChecked != null) {
                type = 3;
                valueItem = this.ucGridVerticalBond.GridGetRowCell(10, 4).ToString();
            }
            String dateKey = "date";
            if (!updateState)//非估值日行权日发生变化
            {
                dateKey = "balanceDate";
            }
            // Example: emCode=X date=20240105 tradeManner=1 calcType=0 value=101.25.
            String cashBondState = "emCode=" + this.m_CurrentBondPrimaryInfo.BondCode + " " + dateKey + "=" + settleDate.ToString("yyyyMMdd") + " tradeManner=" + tradeManner + " calcType=" + type + " value=" + valueItem;


            StringBuilder sb = new StringBuilder();
            sb.Append(cashBondState);
            // " assumed=" is appended only in assumed-data mode. The assumed terms follow it as
            // separate key=value pairs.
            if (radioGroupBondInfo.SelectedIndex == 1) {
                // Nothing follows the "=" directly. Each term below begins with its own space,
                // giving for example " assumed= rate=4.5 freq=2".
                sb.Append(" assumed=");
            }
            // Edited bond terms take precedence over edited cash flows. The cash-flow list is sent
            // only when the flows were edited and no term has changed since the flows were last
            // fetched.
            if (this.m_UpdateFlowCash || (!this.m_AssumedFlowCashChanged)) {
                // With no stored terms, the plain base string is returned, so the " assumed="
                // marker is dropped as well.
                if (this.m_CalculateAssumedCondition.Count > 0) {
                    foreach (String key in this.m_CalculateAssumedCondition.Keys) {
                        sb.AppendFormat(" {0}={1}", key, this.m_CalculateAssumedCondition[key]);
                    }
                } else {
                    return cashBondState;
                }

            } else if (this.m_AssumedFlowCashChanged) {
                // The cut-off date is row 3 (settlement date) of record 3, the real-time record.
                // If that cell holds no valid value, no flow list is appended.
                if (CommonHelper.JudgeStringValidity(this.ucGridVerticalBond.GridGetRowCell(3, 3))) {
                    DateTime dueDate = System.DateTime.Parse(this.ucGridVerticalBond.GridGetRowCell(3, 3).ToString());
                    if (m_CurrentBondCashFlowSourceNew != null && this.m_CurrentBondCashFlowSourceNew.Rows.Count > 0) {
                        // startDate becomes the latest flow date that is after the start date in
                        // key-value row 2 and before the due date. Only flows after the due date
                        // are listed.
                        bool start = true;
                        // startDate begins as the key-value start-date cell (row 2, column 5).
                        // DateTime.Parse throws if that cell holds "--".
                        DateTime startDate = System.DateTime.Parse(this.ucGridKeyValueBond.GridGetRowCellValue(2, 5).ToString());
                        foreach (DataRow rw in m_CurrentBondCashFlowSourceNew.Rows) {
                            DateTime dt = System.DateTime.Parse(rw[0].ToString());
                            // Example: start 2019-06-01, due 2021-01-01, flows on 2020-06-01,
                            // 2021-06-01 and 2022-06-01. The result is startDate=20200601 and
                            // cashes=20210601,..;20220601,..
                            if (dt < dueDate && dt > startDate) {
                                startDate = dt;
                            }
                            // " startDate=" and " cashes=" are written once, just before the first
                            // flow that falls after the due date.
                            if (dt > dueDate) {
                                if (start) {
                                    sb.AppendFormat(" startDate={0}", startDate.ToString("yyyyMMdd"));
                                    sb.Append(" cashes=");
                                    start = false;
                                }

                                // Trim('0') drops leading and trailing zeros, so "4.5000" is sent
                                // as "4.5". Each flow is terminated by ';'. The final ';' is
                                // removed by the Trim(';') at the end of the method.
                                sb.AppendFormat("{0},{1},{2};", dt.ToString("yyyyMMdd"), rw[1].ToString().Trim('0'), rw[2].ToString().Trim('0'));
                            }
                        }
                    }
                }
            } else {
                return sb.ToString();
            }
            // Trim(';') removes the separator after the last flow. The terms path produces no ';'
            // for it to remove.
            return sb.ToString().Trim(';');
        }

        /// <summary>
        /// 初始化债券基本信息GRID
        /// </summary>
        private void DataBindGridBondBaseInfo(BondPrimaryInfo bondInfo, bool isInitialize) {
            // Builds "rpt name=BasicInfo emCode=<code> columns=...". The columns list fixes the
            // order of the reply's columns, which the formatting methods read by index. Fixed
            // kinds get 18 columns, floating kinds 21 (spread, term days and description added),
            // and other kinds get no columns= part.
            string command = string.Empty;
            if (bondInfo != null) {
                String rpName = "rpt name=BasicInfo";
                String condation = "emCode=" + bondInfo.BondCode;
                if (!string.IsNullOrEmpty(condation)) {
                    command = rpName + " " + condation;
                } else {
                    command = rpName;
                }
                if (bondInfo.BondType == CouponKind.Fixed || bondInfo.BondType == CouponKind.FixedExercise) {
                    command = command + " columns=" + "emCode,issurePeriod,issureDate,bondName,issureVolume,marketDate,bondType,issurePrice,startDate,tradeMarket,couponRate,dueDate,frequency,guarantor,remainYears,bondRating,guarantyWay,remainDays";
                } else if (bondInfo.BondType == CouponKind.Float || bondInfo.BondType == CouponKind.FloatExercise) {
                    command = command + " columns=" + "emCode,issurePeriod,issureDate,bondName,issureVolume,marketDate,bondType,issurePrice,startDate,tradeMarket,couponRate,dueDate,frequency,guarantor,remainYears,bondRating,guarantyWay,remainDays,benchSpread,rateTermDay,benchRateDes";
                }
                // The reply goes through BindataForGridBondBaseInfo, which marshals it to
                // UpdateBondInfo on the UI thread.
                Requestor.AsyncBindDataSource<DataTable>(command, BindataForGridBondBaseInfo, "Bond", null, "--", "f4");
            } else {
                // With no bond, the fixed default code is requested with the fixed-bond column
                // list.
                String rpName = "rpt name=BasicInfo";
                String condation = "emCode=080218.IB";
                command = rpName + " " + condation + " " + "columns=emCode,issurePeriod,issureDate,bondName,issureVolume,marketDate,bondType,issurePrice,startDate,tradeMarket,couponRate,dueDate,frequency,guarantor,remainYears,bondRating,guarantyWay,remainDays";
                Requestor.AsyncBindDataSource<DataTable>(command, BindataForGridBondBaseInfo, "Bond", null, "--", "f4");
            }
            // The full command is logged whichever branch built it.
            LogWriter.Write("综合分析含期权债券", "取债券基本资料：" + command, LogScope.block_20080601);
        }


        /// <summary>
        /// Formats the fixed-rate bond info in place: dates as yyyy-MM-dd, negative remaining years
        /// or days clamped to 0, and missing values shown as "--".
        /// </summary>
        private void BindataForGridBondBaseInfo_Fixed(DataTable dtResult) {
            // Column positions follow the requested list. 2, 5, 8 and 11 are the issue, listing,
            // start and due dates. 14 and 17 are the remaining years and days. 1, 4, 7 and 10 are
            // the issue term, volume, price and coupon.
            if (this.m_CurrentBondInfoSource != null) {
                double numValue = 1;
                this.m_CurrentBondInfoSource.Rows[0][2] = CommonHelper.DateTimeTryParser(this.m_CurrentBondInfoSource.Rows[0][2], "yyyy-MM-dd");
                this.m_CurrentBondInfoSource.Rows[0][5] = CommonHelper.DateTimeTryParser(this.m_CurrentBondInfoSource.Rows[0][5], "yyyy-MM-dd");
                this.m_CurrentBondInfoSource.Rows[0][8] = CommonHelper.DateTimeTryParser(this.m_CurrentBondInfoSource.Rows[0][8], "yyyy-MM-dd");
                this.m_CurrentBondInfoSource.Rows[0][11] = CommonHelper.DateTimeTryParser(this.m_CurrentBondInfoSource.Rows[0][11], "yyyy-MM-dd");
                // Example: remaining years of -0.3 become "0.0000" and 2.5 become "2.5000".
                // Remaining days of 12.6 become "13", because f0 rounds.
                if (CommonHelper.JudgeStringValidity(this.m_CurrentBondInfoSource.Rows[0][14])) {
                    numValue = double.Parse(this.m_CurrentBondInfoSource.Rows[0][14].ToString());
                    if (numValue < 0) {
                        this.m_CurrentBondInfoSource.Rows[0][14] = "0.0000";
                    } else {
                        this.m_CurrentBondInfoSource.Rows[0][14] = numValue.ToString("f4");
                    }
                } else {
                    this.m_CurrentBondInfoSource.Rows[0][14] = "--";
                }
                if (CommonHelper.JudgeStringValidity(this.m_CurrentBondInfoSource.Rows[0][17])) {
                    numValue = double.Parse(this.m_CurrentBondInfoSource.Rows[0][17].ToString());
                    if (numValue < 0) {
                        this.m_CurrentBondInfoSource.Rows[0][17] = "0";
                    } else {
                        this.m_CurrentBondInfoSource.Rows[0][17] = numValue.ToString("f0");
                    }
                } else {
                    this.m_CurrentBondInfoSource.Rows[0][17] = "--";
                }
                this.m_CurrentBondInfoSource.Rows[0][1] = CommonHelper.DoubleTryParser(this.m_CurrentBondInfoSource.Rows[0][1], "f4");
                this.m_CurrentBondInfoSource.Rows[0][4] = CommonHelper.DoubleTryParser(this.m_CurrentBondInfoSource.Rows[0][4], "f4");
                this.m_CurrentBondInfoSource.Rows[0][7] = CommonHelper.DoubleTryParser(this.m_CurrentBondInfoSource.Rows[0][7], "f4");
                this.m_CurrentBondInfoSource.Rows[0][10] = CommonHelper.DoubleTryParser(this.m_CurrentBondInfoSource.Rows[0][10], "f4");
            }
            // int.Parse throws if the stored frequency is not an integer. The catch in
            // UpdateBondInfo then logs it, and the steps after this one are skipped.
            if (m_CurrentBondInfoSource != null && CommonHelper.JudgeStringValidity(this.m_CurrentBondInfoSource.Rows[0][12])) {
                string freq = "--";
                // The frequency code is replaced by its label. An unknown code becomes null,
                // because TryGetValue clears its out value.
                this.m_CurrentBondInfoSource.Rows[0][12] = DataConst.FrequencyDict.TryGetValue(int.Parse(this.m_CurrentBondInfoSource.Rows[0][12].ToString()), out freq);
                this.m_CurrentBondInfoSource.Rows[0][12] = freq;
            }
            int count = this.m_CurrentBondInfoSource.Columns.Count;
            // The key-value grid is refreshed with the current captions and the formatted table,
            // using the same 6 as every other call that builds or refreshes this grid.
            this.ucGridKeyValueBond.RefreshDataSource(m_BondInfoHeadList, this.m_CurrentBondInfoSource, 6);
            if (this.m_CurrentBondInfoSource != null) {
                // The first row caption of the vertical grid, set to "--" when the grid is built,
                // becomes the bond's short name from column 3.
                DevExpress.XtraVerticalGrid.Rows.EditorRow row = ucGridVerticalBond.GridControl.Rows[0] as DevExpress.XtraVerticalGrid.Rows.EditorRow;
                row.Properties.Caption = this.m_CurrentBondInfoSource.Rows[0][3].ToString();
            }
            // Assumed mode is offered only when both cells hold values and the coupon is non-zero.
            if (CommonHelper.JudgeStringValidity(this.ucGridKeyValueBond.GridGetRowCellValue(4, 1), this.ucGridKeyValueBond.GridGetRowCellValue(3, 3))) {
                if (double.Parse(this.ucGridKeyValueBond.GridGetRowCellValue(3, 3).ToString()) != 0) {
                    this.radioGroupBondInfo.Enabled = true;
                } else {
                    this.radioGroupBondInfo.Enabled = false;
                }
            } else {
                this.radioGroupBondInfo.Enabled = false;

            }
            // The cache entry for the code in the box is looked up again, and
            // SetucGridKeyValueBond is run through Invoke. This method already runs on the UI
            // thread, so Invoke runs the delegate directly.
            if (this.ucGridKeyValueBond.GridView != null) {
                BondPrimaryInfo bondInfo;
                if (this.m_BondPrimaryInfoSource != null
                   && this.m_BondPrimaryInfoSource.TryGetValue(this.buttonBondCode.Text.Trim(), out bondInfo)) {
                    //设置TAB
                    if (bondInfo != null) {
                        BondTypeChangedHandler myDelegate = new BondTypeChangedHandler(SetucGridKeyValueBond);
                        base.Invoke(myDelegate, new object[] { bondInfo });
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same formatting as the fixed variant to the first 18 columns. It then also
        /// fills the base-rate cells through SetBaseRate, and it does not run SetucGridKeyValueBond
        /// afterwards.
        /// </summary>
        private void BindataForGridBondBaseInfo_Floating(DataTable dtResult) {

            if (this.m_CurrentBondInfoSource != null) {
                double numValue = 1;
                this.m_CurrentBondInfoSource.Rows[0][2] = CommonHelper.DateTimeTryParser(this.m_CurrentBondInfoSource.Rows[0][2], "yyyy-MM-dd");
                this.m_CurrentBondInfoSource.Rows[0][5] = CommonHelper.DateTimeTryParser(this.m_CurrentBondInfoSource.Rows[0][5], "yyyy-MM-dd");
                this.m_CurrentBondInfoSource.Rows[0][8] = CommonHelper.DateTimeTryParser(this.m_CurrentBondInfoSource.Rows[0][8], "yyyy-MM-dd");
                this.m_CurrentBondInfoSource.Rows[0][11] = CommonHelper.DateTimeTryParser(this.m_CurrentBondInfoSource.Rows[0][11], "yyyy-MM-dd");
                if (CommonHelper.JudgeStringValidity(this.m_CurrentBondInfoSource.Rows[0][14])) {
                    numValue = double.Parse(this.m_CurrentBondInfoSource.Rows[0][14].ToString());
                    if (numValue < 0) {
                        this.m_CurrentBondInfoSource.Rows[0][14] = "0.0000";
                    } else {
                        this.m_CurrentBondInfoSource.Rows[0][14] = numValue.ToString("f4");
                    }
                } else {
                    this.m_CurrentBondInfoSource.Rows[0][14] = "--";
                }
                if (CommonHelper.JudgeStringValidity(this.m_CurrentBondInfoSource.Rows[0][17])) {
                    numValue = double.Parse(this.m_CurrentBondInfoSource.Rows[0][17].ToString());
                    if (numValue < 0) {
                        this.m_CurrentBondInfoSource.Rows[0][17] = "0";
                    } else {
                        this.m_CurrentBondInfoSource.Rows[0][17] = numValue.ToString("f0");
                    }
                } else {
                    this.m_CurrentBondInfoSource.Rows[0][17] = "--";
                }
                this.m_CurrentBondInfoSource.Rows[0][1] = CommonHelper.DoubleTryParser(this.m_CurrentBondInfoSource.Rows[0][1], "f4");
                this.m_CurrentBondInfoSource.Rows[0][4] = CommonHelper.DoubleTryParser(this.m_CurrentBondInfoSource.Rows[0][4], "f4");
                this.m_CurrentBondInfoSource.Rows[0][7] = CommonHelper.DoubleTryParser(this.m_CurrentBondInfoSource.Rows[0][7], "f4");
                this.m_CurrentBondInfoSource.Rows[0][10] = CommonHelper.DoubleTryParser(this.m_CurrentBondInfoSource.Rows[0][10], "f4");
            }
            if (m_CurrentBondInfoSource != null && CommonHelper.JudgeStringValidity(this.m_CurrentBondInfoSource.Rows[0][12])) {
                string freq = "--";
                this.m_CurrentBondInfoSource.Rows[0][12] = DataConst.FrequencyDict.TryGetValue(int.Parse(this.m_CurrentBondInfoSource.Rows[0][12].ToString()), out freq);
                this.m_CurrentBondInfoSource.Rows[0][12] = freq;
            }
            //设置TAB
            int count = this.m_CurrentBondInfoSource.Columns.Count;
            this.ucGridKeyValueBond.RefreshDataSource(m_BondInfoHeadList, this.m_CurrentBondInfoSource, 6);
            // Runs after the refresh, so the base-rate values it writes replace what the refresh
            // put into those cells.
            SetBaseRate();
            if (this.m_CurrentBondInfoSource != null) {
                DevExpress.XtraVerticalGrid.Rows.EditorRow row = ucGridVerticalBond.GridControl.Rows[0] as DevExpress.XtraVerticalGrid.Rows.EditorRow;
                row.Properties.Caption = this.m_CurrentBondInfoSource.Rows[0][3].ToString();
            }
            if (CommonHelper.JudgeStringValidity(this.ucGridKeyValueBond.GridGetRowCellValue(4, 1), this.ucGridKeyValueBond.GridGetRowCellValue(3, 3))) {
                if (double.Parse(this.ucGridKeyValueBond.GridGetRowCellValue(3, 3).ToString()) != 0) {
                    this.radioGroupBondInfo.Enabled = true;
                } else {
                    this.radioGroupBondInfo.Enabled = false;
                }
            } else {
                this.radioGroupBondInfo.Enabled = false;

            }
        }

        /// <summary>
        /// Replies arrive off the UI thread. Invoke hands them to UpdateBondInfo on the control's
        /// thread.
        /// </summary>
        private void BindataForGridBondBaseInfo(DataTable dtResult) {
            UpdateDataSource myDelegate = new UpdateDataSource(UpdateBondInfo);
            base.Invoke(myDelegate, new object[] { dtResult });

        }

        /// <summary>
        /// An empty reply keeps the previous bond info. Formatting then branches on the coupon type
        /// of the code in the box.
        /// </summary>
        private void UpdateBondInfo(DataTable dtResult) {
            // Any exception during formatting or grid updates is logged and swallowed, and the
            // grid keeps its previous contents.
            try {
                if (dtResult == null || dtResult.Rows.Count == 0) {
                    LogWriter.Write("综合分析含期权债券", "债券基本资料为空", LogScope.block_20080601);
                    // An empty reply reuses the stored table. If no table was ever stored, the
                    // Columns access below throws, and the catch logs it.
                    dtResult = this.m_CurrentBondInfoSource;
                } else {
                    m_CurrentBondInfoSource = dtResult;
                    LogWriter.Write("综合分析含期权债券", "更新债券基本资料", LogScope.block_20080601);
                }
                int count = this.m_CurrentBondInfoSource.Columns.Count;
                BondPrimaryInfo bondInfo = null;
                // The coupon kind comes from the cache entry for the code in the box, not from
                // m_CurrentBondPrimaryInfo.
                if (this.m_BondPrimaryInfoSource == null
                  || !this.m_BondPrimaryInfoSource.TryGetValue(this.buttonBondCode.Text.Trim(), out bondInfo)) {
                    LogWriter.Write("综合分析含期权债券", "债券基本资料为空", LogScope.block_20080601);
                    return;
                }
                //含权固定利率
                if (bondInfo.BondType == CouponKind.FixedExercise) {
                    m_BondInfoHeadList = ZenraBex.StringHelper.SplitString("代码,发行年限,发行日期,简称,发行量(亿),上市日期,债券类型,发行价格,起息日期,上市市场,票面利率(%),到期日期,付息频率,担保人,剩余年限,债券评级,担保方式,剩余天数", ',');
                    this.BindataForGridBondBaseInfo_Fixed(dtResult);
                }
                //含权浮动利率
                if (bondInfo.BondType == CouponKind.FloatExercise) {
                    m_BondInfoHeadList = ZenraBex.StringHelper.SplitString("代码,发行年限,发行日期,简称,发行量(亿),上市日期,债券类型,发行价格,起息日期,上市市场,票面利率(%),到期日期,付息频率,担保人,剩余年限,债券评级,担保方式,剩余天数,固定利差(%),基础利率(%),基础利率说明", ',');
                    this.BindataForGridBondBaseInfo_Floating(dtResult);
                }

            } catch (Exception ex) {
                LogWriter.Write("债券行情", "含期权债绑定债券基本资料发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.block_20080601);
            }
        }

        private void ucGridKeyValueBondCreateControl() {
            // Creates the key-value grid with the current captions and no data, passing the same 6
            // that every later RefreshDataSource passes.
            this.ucGridKeyValueBond.CreateGridControl(m_BondInfoHeadList, null, 6);
            this.ucGridKeyValueBond.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }

        /// <summary>
        /// Loads default analysis rows and bond info from the config file. The first three rows are
        /// dated yesterday, the last two today. A missing file or a read failure leaves the tables
        /// unchanged.
        /// </summary>
        private void GetDefaultData() {
            try {

                // The file's first table supplies the five analysis rows, and its second table
                // supplies the bond info. If the first table has fewer than five rows, a date
                // write throws; the copied table is then kept without those dates, and the bond
                // info is not replaced.
                string filePath = app.ConfigDir + "\\CashBond\\DispalyMainControl\\IncludeBond.xml";
                if (System.IO.File.Exists(filePath)) {
                    DataSet ds = new DataSet();
                    ds.ReadXml(filePath);

                    // Copy detaches both tables from the DataSet read here.
                    this.m_IncludingBondDataSource = ds.Tables[0].Copy();
                    // The date column is rewritten on every load, so the first five rows show
                    // yesterday or today rather than the dates saved in the file.
                    this.m_IncludingBondDataSource.Rows[0][1] = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                    m_IncludingBondDataSource.Rows[1][1] = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                    m_IncludingBondDataSource.Rows[2][1] = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                    m_IncludingBondDataSource.Rows[3][1] = DateTime.Now.ToString("yyyy-MM-dd");
                    m_IncludingBondDataSource.Rows[4][1] = DateTime.Now.ToString("yyyy-MM-dd");
                    this.m_CurrentBondInfoSource = ds.Tables[1].Copy();
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// isInit rebuilds the cash-flow grid. Floating bonds get two extra columns (base rate and
        /// spread). Data is requested only while the cash-flow tab is showing.
        /// </summary>
        private void DataBindGridBondCashFlow(BondPrimaryInfo bondInfo, bool isInit) {
            // With isInit, the tab page is emptied and a new cash-flow grid is built, its
            // cell-change handler attached and its columns chosen by coupon kind. Without isInit,
            // only the data request below runs.
            if (isInit) {

                this.xtraTabPageCashFlow.Controls.Clear();
                m_GridTableCashFlow = new UCGridTableEdit();
                m_GridTableCashFlow.GridColumnIsEdit = false;
                m_GridTableCashFlow.GridShowIndicator = true;
                this.m_GridTableCashFlow.ImeMode = System.Windows.Forms.ImeMode.Close;
                this.xtraTabPageCashFlow.Controls.Add(m_GridTableCashFlow);
                m_GridTableCashFlow.Dock = System.Windows.Forms.DockStyle.Fill;
                m_GridTableCashFlow.GridViewCellValueChanged += new UCGridTableEdit.GridViewCellValueChangedHandler(m_GridTableCashFlow_GridViewCellValueChanged);

                // The field names Column0–Column2 (Column0–Column4 for floating bonds) are the
                // same names the CashFlow request lists, so the reply's columns bind to them.
                IList<string> columnList = ZenraBex.StringHelper.SplitString("现金流发生日,现金流,票面利率", ',');
                IList<string> fieldList = ZenraBex.StringHelper.SplitString("Column0,Column1,Column2", ',');
                //含权浮动利率
                if (bondInfo != null && bondInfo.BondType == CouponKind.FloatExercise) {
                    columnList = ZenraBex.StringHelper.SplitString("现金流发生日,现金流,票面利率,基础利率,固定利差", ',');
                    fieldList = ZenraBex.StringHelper.SplitString("Column0,Column1,Column2,Column3,Column4", ',');
                }

                this.m_GridTableCashFlow.CreateGridControl(columnList, fieldList, null);

                // The header row is made one unit taller than the data rows.
                m_GridTableCashFlow.GridView.ColumnPanelRowHeight = m_GridTableCashFlow.GridView.RowHeight + 1;

                if (bondInfo != null && bondInfo.BondType == CouponKind.FloatExercise) {
                    // Every numeric column shows four decimals. Column 0 holds the flow date.
                    this.m_GridTableCashFlow.GridSetColumnDisplayFormat(1, DevExpress.Utils.FormatType.Numeric, "f4");
                    this.m_GridTableCashFlow.GridSetColumnDisplayFormat(2, DevExpress.Utils.FormatType.Numeric, "f4");
                    this.m_GridTableCashFlow.GridSetColumnDisplayFormat(3, DevExpress.Utils.FormatType.Numeric, "f4");
                    this.m_GridTableCashFlow.GridSetColumnDisplayFormat(4, DevExpress.Utils.FormatType.Numeric, "f4");
                } else {
                    this.m_GridTableCashFlow.GridSetColumnDisplayFormat(1, DevExpress.Utils.FormatType.Numeric, "f4");
                    this.m_GridTableCashFlow.GridSetColumnDisplayFormat(2, DevExpress.Utils.FormatType.Numeric, "f4");
                }
            }
            // The request runs only while the cash-flow tab is selected, and the tab-change
            // handler asks again when that tab opens. bondInfo must not be null on this path.
            if (this.xtraTabBondInfo.SelectedTabPageIndex == 1) {
                string command = string.Empty;
                //含权固定利率
                if (bondInfo.BondType == CouponKind.FixedExercise) {
                    // Example: "rpt name=CashFlow emCode=<code> Column0,Column1,Column2". Floating
                    // bonds add " isFloat=1 " and the two extra column names.
                    command = "rpt name=CashFlow" + " " + "emCode=" + bondInfo.BondCode + " " + "Column0,Column1,Column2";
                }
                if (bondInfo.BondType == CouponKind.FloatExercise) {
                    command = "rpt name=CashFlow" + " " + "emCode=" + bondInfo.BondCode + " isFloat=1 " + "Column0,Column1,Column2,Column3,Column4";
                }
                // The reply reaches BindataForGridTableCashFlow, which stores both the server
                // table and an editable copy of it.
                Requestor.AsyncBindDataSource<DataTable>(command, BindataForGridTableCashFlow, "Bond", null, "--", "f4");
            }
        }


        /// <summary>
        /// Keeps the server flows and an editable copy. Edits go only to the copy.
        /// </summary>
        private void BindataForGridTableCashFlow(DataTable dtSource) {
            // When called from a worker thread, the method re-invokes itself on the UI thread and
            // returns. The second call, on the UI thread, does the work.
            if (this.InvokeRequired) {
                base.Invoke(new UpdateDataSource(BindataForGridTableCashFlow), new object[] { dtSource });
                return;
            }
            m_CurrentBondCashFlowSource = dtSource;
            if (m_CurrentBondCashFlowSource != null) {
                // Copy gives the edits their own table, so the server flows stay unchanged for the
                // original-data view.
                m_CurrentBondCashFlowSourceNew = m_CurrentBondCashFlowSource.Copy();
            } else {
                this.m_CurrentBondCashFlowSourceNew = null;
            }
            // The grid shows the server table, not the copy, even in assumed mode. The radio
            // handler is what switches it to the copy.
            this.m_GridTableCashFlow.GridRefreshDataSource(m_CurrentBondCashFlowSource);
        }

        /// <summary>
        /// 刷新GRID
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        /// <param name="dtSource"></param>
        private void UpdateGridDataSource(int rowIndex, int columnIndex, DataTable dtSource) {
            // With rowIndex -1 the guard only requires a non-empty table. dtSource must have at
            // least 12 columns. For a full refresh it must have no more rows than the table has
            // records, since i rises together with j.
            if (this.m_IncludingBondDataSource != null && this.m_IncludingBondDataSource.Rows.Count > (rowIndex)
               && dtSource != null && dtSource.Rows.Count > 0) {
                int rowCount = 1;
                int i = rowIndex;
                int j = 0;
                // Example: rowIndex -1 with 5 result rows fills records 0–4. rowIndex 4 fills only
                // record 4.
                if (rowIndex < 0) {
                    i = 0;
                    rowCount = dtSource.Rows.Count;
                }
                for (; j < rowCount; i++, j++) {
                    if (rowIndex < 0) {
                        // A full refresh takes both dates from result columns 0 and 1 for every
                        // record it writes.
                        m_IncludingBondDataSource.Rows[i][1] = CommonHelper.DateTimeTryParser(dtSource.Rows[j][0], "yyyy-MM-dd");
                        m_IncludingBondDataSource.Rows[i][3] = CommonHelper.DateTimeTryParser(dtSource.Rows[j][1], "yyyy-MM-dd");
                    } else {
                        // For a single-record update, the date fields are overwritten only when
                        // the edited grid row is a date or mode row (1–3). This keeps the user's
                        // own entry in other cases.
                        if (columnIndex == 1) { m_IncludingBondDataSource.Rows[i][1] = CommonHelper.DateTimeTryParser(dtSource.Rows[j][0], "yyyy-MM-dd"); }
                        if (columnIndex == 1 || columnIndex == 2 || columnIndex == 3) { m_IncludingBondDataSource.Rows[i][3] = CommonHelper.DateTimeTryParser(dtSource.Rows[j][1], "yyyy-MM-dd"); }
                    }
                    // Result columns 2..11 map onto table columns 7,4,5,6,8..13. The order is not
                    // sequential, so keep both sides aligned when the service output changes.
                    m_IncludingBondDataSource.Rows[i][7] = CommonHelper.DoubleTryParser(dtSource.Rows[j][2], "f4");
                    m_IncludingBondDataSource.Rows[i][4] = CommonHelper.DoubleTryParser(dtSource.Rows[j][3], "f4");
                    m_IncludingBondDataSource.Rows[i][5] = CommonHelper.DoubleTryParser(dtSource.Rows[j][4], "f4");
                    m_IncludingBondDataSource.Rows[i][6] = CommonHelper.DoubleTryParser(dtSource.Rows[j][5], "f4");
                    m_IncludingBondDataSource.Rows[i][8] = CommonHelper.DoubleTryParser(dtSource.Rows[j][6], "f4");
                    m_IncludingBondDataSource.Rows[i][9] = CommonHelper.DoubleTryParser(dtSource.Rows[j][7], "f4");
                    m_IncludingBondDataSource.Rows[i][10] = CommonHelper.DoubleTryParser(dtSource.Rows[j][8], "f4");
                    m_IncludingBondDataSource.Rows[i][11] = CommonHelper.DoubleTryParser(dtSource.Rows[j][9], "f4");
                    m_IncludingBondDataSource.Rows[i][12] = CommonHelper.DoubleTryParser(dtSource.Rows[j][10], "f4");
                    m_IncludingBondDataSource.Rows[i][13] = CommonHelper.DoubleTryParser(dtSource.Rows[j][11], "f4");
                }
                // The grid is rebound once, after all records have been written.
                this.ucGridVerticalBond.GridRefreshDataSource(m_IncludingBondDataSource);
            }
        }

        /// <summary>
        /// Maps a frequency label back to its dictionary key. A value that matches no label must be
        /// numeric, otherwise double.Parse throws.
        /// </summary>
        private double GetFrequency(string value) {
            // Example: if the dictionary maps 2 to some label, passing that label returns 2. A
            // text that matches no label but is numeric, such as "2", falls through to
            // double.Parse and also returns 2.
            foreach (int key in DataConst.FrequencyDict.Keys) {
                if (DataConst.FrequencyDict[key] == value) {
                    return key;
                }
            }
            return double.Parse(value);
        }

        /// <summary>
        /// Returns SevenDayRepoRate when no display name matches.
        /// </summary>
        private RateType GetRateType(string rateValue) {
            RateType rt = RateType.SevenDayRepoRate;
            // The first key whose display text equals rateValue is returned.
            foreach (RateType item in m_RateTypeList.Keys) {
                if (m_RateTypeList[item] == rateValue) {
                    rt = item;
                    break;
                }
            }
            return rt;
        }

        //刷新含权基本信息TAB
        private void SetucGridKeyValueBond(BondPrimaryInfo bondInfo) {
            if (bondInfo == null) {
                return;
            }
            // columnList stays null for kinds other than the two option kinds, and the method then
            // returns without touching the grid.
            IList<string> columnList = null;
            //含权固定利率
            if (bondInfo.BondType == CouponKind.FixedExercise) {
                columnList = ZenraBex.StringHelper.SplitString("代码,发行年限,发行日期,简称,发行量(亿),上市日期,债券类型,发行价格,起息日期,上市市场,票面利率(%),到期日期,付息频率,担保人,剩余年限,债券评级,担保方式,剩余天数", ',');
            }
            //含权浮动利率
            if (bondInfo.BondType == CouponKind.FloatExercise) {
                columnList = ZenraBex.StringHelper.SplitString("代码,发行年限,发行日期,简称,发行量(亿),上市日期,债券类型,发行价格,起息日期,上市市场,票面利率(%),到期日期,付息频率,担保人,剩余年限,债券评级,担保方式,剩余天数,固定利差(%),基础利率(%),基础利率说明", ',');
            }
            if (columnList == null) {
                return;
            }
            // Only the captions change here. The data is the stored m_CurrentBondInfoSource.
            this.ucGridKeyValueBond.RefreshDataSource(columnList, this.m_CurrentBondInfoSource, 6);

            // SetBaseRate does nothing unless the stored table has at least 20 columns.
            if (bondInfo.BondType == CouponKind.FloatExercise) {
                this.SetBaseRate();
            }

            // Fixed bonds get the full enable or disable rule. The floating check below can only
            // disable, so when it passes, the state set earlier is kept.
            if (bondInfo.BondType == CouponKind.FixedExercise) {
                if (CommonHelper.JudgeStringValidity(this.ucGridKeyValueBond.GridGetRowCellValue(4, 1), this.ucGridKeyValueBond.GridGetRowCellValue(3, 3))) {
                    if (double.Parse(this.ucGridKeyValueBond.GridGetRowCellValue(3, 3).ToString()) != 0) {
                        this.radioGroupBondInfo.Enabled = true;
                    } else {
                        this.radioGroupBondInfo.Enabled = false;
                    }
                } else {
                    this.radioGroupBondInfo.Enabled = false;

                }
            }

            if (bondInfo.BondType == CouponKind.FloatExercise) {
                if (!CommonHelper.JudgeStringValidity(this.ucGridKeyValueBond.GridGetRowCellValue(4, 1), this.ucGridKeyValueBond.GridGetRowCellValue(3, 3))
                  || double.Parse(this.ucGridKeyValueBond.GridGetRowCellValue(3, 3).ToString()) == 0) {
                    this.radioGroupBondInfo.Enabled = false;
                }
            }


        }
        //切换债券
        private void BondCodeSelectedChanged() {
            // An empty code is only logged. A code missing from the cache logs either the missing
            // cache or the code with the cache size, and the screen keeps the previous bond.
            if (!string.IsNullOrEmpty(this.buttonBondCode.Text.Trim())) {
                BondPrimaryInfo bondInfo;
                if (this.m_BondPrimaryInfoSource == null
                  || !this.m_BondPrimaryInfoSource.TryGetValue(this.buttonBondCode.Text.Trim(), out bondInfo)) {
                    if (this.m_BondPrimaryInfoSource == null) {
                        LogWriter.Write("综合分析含期权债券", "债券信息为空", LogScope.block_20080601);
                    } else {
                        LogWriter.Write("综合分析含期权债券", "债券信息不包含此债券：" + this.buttonBondCode.Text.Trim() + ",债券总数：" + this.m_BondPrimaryInfoSource.Count, LogScope.block_20080601);
                    }
                    return;
                }
                if (bondInfo != null) {
                    // Only the two option kinds are shown by this control. Any other kind takes
                    // the else branch, which reverts the box and passes the bond to
                    // BondTypeChanged subscribers.
                    if (bondInfo.BondType == CouponKind.FixedExercise || bondInfo.BondType == CouponKind.FloatExercise) {
                        // The tab and the radio group both go back to their first entries, so a
                        // newly chosen option bond opens on original basic info. If the radio
                        // index was 1, its change handler runs here.
                        this.xtraTabBondInfo.SelectedTabPageIndex = 0;
                        this.radioGroupBondInfo.SelectedIndex = 0;
                        //清空现金流
                        if (bondInfo.BondType != m_CurrentBondPrimaryInfo.BondType) {
                            this.m_CurrentBondCashFlowSource = null;
                            this.m_CurrentBondCashFlowSourceNew = null;
                        }
                        //编辑BAND债券基本信息
                        this.DataBindGridBondBaseInfo(bondInfo, false);

                        //获取债券现金流
                        if (bondInfo.BondType == m_CurrentBondPrimaryInfo.BondType) {
                            // The same kind keeps the existing grid and only requests data. A new
                            // kind rebuilds the grid with the other column set.
                            this.DataBindGridBondCashFlow(bondInfo, false);
                        } else {
                            this.DataBindGridBondCashFlow(bondInfo, true);
                        }

                        // Must be set after the type comparisons above, because those compare
                        // against the previous bond.
                        m_CurrentBondPrimaryInfo = bondInfo;
                        // The five analysis records are reset to their defaults, and a fresh
                        // InitAnalysis request goes out for the new bond.
                        IList<string> rowList = ZenraBex.StringHelper.SplitString("中债估值(到期),中债估值(行权),历史分析,即时分析,模拟分析", ',');
                        this.SetIncludingBondAnalysisGridSource(null, rowList);
                        // Row -1 reaches the default branch, which rebuilds the four check editors
                        // from the new cell values and keeps the current selection.
                        this.SetGridVerticalBondShowEditor(-1, 4, null);
                        this.ucGridVerticalBond.GridRefreshDataSource(m_IncludingBondDataSource);
                    } else {
                        // 不是 含权固定|| 含权浮动
                        this.buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
                        // The handler is detached while the box is reset, so the assistant is not
                        // opened again.
                        this.buttonBondCode.Text = m_CurrentBondPrimaryInfo.BondCode;
                        this.buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;

                        if (this.BondTypeChanged != null) {
                            this.BondTypeChanged(bondInfo);
                        }
                    }
                    // Any bond switch discards assumed terms and asks for a fresh cash-flow query.
                    this.m_UpdateFlowCash = true;
                    this.m_AssumedFlowCashChanged = false;
                    this.m_CalculateAssumedCondition.Clear();
                }

            } else {
                LogWriter.Write("综合分析含期权债券", "键盘精灵回调债券代码为空", LogScope.block_20080601);
            }
        }

        /// <summary>
        /// Adds the current result record to the comparison table. A row identical in all 19
        /// columns is skipped.
        /// </summary>
        private void SaveCalculateResult() {
            // Nothing is saved until buttonSaveResult_Click has created the table.
            if (m_CalculateResultDataSource != null) {
                DataRow dr = this.m_CalculateResultDataSource.NewRow();
                if (m_CurrentBondPrimaryInfo != null) {
                    dr[1] = this.m_CurrentBondPrimaryInfo.BondCode;
                    // The value in key-value row 1, column 1 goes into the short-name column of
                    // the result.
                    dr[2] = this.ucGridKeyValueBond.GridGetRowCellValue(1, 1);
                } else {
                    dr[1] = string.Empty;
                    dr[2] = string.Empty;
                }
                // The stored values come from the real-time analysis record (3) of the vertical
                // grid.
                dr[0] = this.ucGridVerticalBond.GridGetRowCell(3, 3);
                dr[3] = this.ucGridVerticalBond.GridGetRowCell(1, 3);
                dr[4] = this.ucGridVerticalBond.GridGetRowCell(2, 3);
                dr[5] = this.ucGridVerticalBond.GridGetRowCell(4, 3);
                dr[6] = this.ucGridVerticalBond.GridGetRowCell(5, 3);
                dr[7] = this.ucGridVerticalBond.GridGetRowCell(6, 3);
                dr[8] = this.ucGridVerticalBond.GridGetRowCell(7, 3);
                dr[9] = this.ucGridVerticalBond.GridGetRowCell(8, 3);
                dr[10] = this.ucGridVerticalBond.GridGetRowCell(9, 3);
                dr[11] = this.ucGridVerticalBond.GridGetRowCell(10, 3);
                dr[12] = this.ucGridVerticalBond.GridGetRowCell(11, 3);
                dr[13] = this.ucGridVerticalBond.GridGetRowCell(12, 3);
                dr[14] = this.ucGridVerticalBond.GridGetRowCell(13, 3);
                // Frequency, coupon, start date and due date are copied from stored bond-info
                // columns 12, 10, 8 and 11, and only in original mode. In assumed mode, or when
                // the info table is missing, these four stay empty.
                try {
                    //如果是含权绑定其它基础信息
                    if (this.radioGroupBondInfo.SelectedIndex == 0) {
                        dr[15] = this.m_CurrentBondInfoSource.Rows[0][12];
                        dr[16] = this.m_CurrentBondInfoSource.Rows[0][10];
                        dr[17] = CommonHelper.DateTimeTryParser(this.m_CurrentBondInfoSource.Rows[0][8], "yyyy-MM-dd");
                        dr[18] = CommonHelper.DateTimeTryParser(this.m_CurrentBondInfoSource.Rows[0][11], "yyyy-MM-dd");
                    }

                } catch (Exception) {
                }
                // Values are compared as text, so a DBNull and an empty string count as equal.
                for (int i = 0; i < this.m_CalculateResultDataSource.Rows.Count; i++) {
                    if (this.m_CalculateResultDataSource.Rows[i][0].ToString() == dr[0].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][1].ToString() == dr[1].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][2].ToString() == dr[2].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][3].ToString() == dr[3].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][4].ToString() == dr[4].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][5].ToString() == dr[5].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][6].ToString() == dr[6].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][7].ToString() == dr[7].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][8].ToString() == dr[8].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][9].ToString() == dr[9].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][10].ToString() == dr[10].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][11].ToString() == dr[11].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][12].ToString() == dr[12].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][13].ToString() == dr[13].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][14].ToString() == dr[14].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][15].ToString() == dr[15].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][16].ToString() == dr[16].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][17].ToString() == dr[17].ToString()
                       && this.m_CalculateResultDataSource.Rows[i][18].ToString() == dr[18].ToString()
                       ) {
                        return;
                    }
                }
                // Rows are added only while the count is at most 2000, so the table holds at most
                // 2001 rows.
                if (this.m_CalculateResultDataSource.Rows.Count <= 2000) {
                    this.m_CalculateResultDataSource.Rows.Add(dr);
                }
                // The detail panel is handed the table after every non-duplicate save, including a
                // save where the size limit kept the row out.
                this._comprenhensDetail.CalculateResult(this.m_CalculateResultDataSource);

            }
        }

        /// <summary>
        /// 被键盘精灵调用
        /// </summary>
        /// <param name="bondInfo"></param>
        public void ModifyCurrentBondInfo(BondPrimaryInfo bondInfo) {
            // The EditValueChanged handler is detached while the code is set, so the assistant
            // does not open. BondCodeSelectedChanged then loads the bond.
            if (bondInfo != null) {
                this.buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
                this.buttonBondCode.Text = bondInfo.BondCode;
                this.BondCodeSelectedChanged();
                // For the two option kinds the current bond is set again from the argument. For
                // other kinds it stays unchanged, so the detail panel below is given the previous
                // bond's code.
                if (bondInfo.BondType == CouponKind.FixedExercise || bondInfo.BondType == CouponKind.FloatExercise) {
                    this.m_CurrentBondPrimaryInfo = bondInfo;
                }
                this.buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;

                this._comprenhensDetail.CurrentEmCode = m_CurrentBondPrimaryInfo.BondCode;
                this._comprenhensDetail.RefreshData();
            }
        }

        /// <summary>
        /// 第一次加载
        /// </summary>
        public void FirstLoadIncludingBond() {
            // Runs once. The repository items must exist before any grid editor event uses them.
            // The assumed-term dictionary is created only at the end, so nothing may call
            // AddCalculateAssumedCondition before this finishes.
            if (m_FirstLoadInterface) {
                this.InitializeRepositoryItem();
                this.GetDefaultData();
                // Must be set before any handler looks up the code in the box.
                this.m_BondPrimaryInfoSource = CacheBondInfo.CacheBondPrimaryList;
                // With no bond chosen, a fixed default is used. It is replaced by the cached entry
                // when the cache holds that code.
                if (m_CurrentBondPrimaryInfo == null) {
                    this.m_CurrentBondPrimaryInfo = new BondPrimaryInfo();
                    this.m_CurrentBondPrimaryInfo.BondCode = "080218.IB";
                    this.m_CurrentBondPrimaryInfo.BondType = CouponKind.FixedExercise;
                    this.m_CurrentBondPrimaryInfo.TaxBondType = "金融债";
                    this.m_CurrentBondPrimaryInfo.TradeMarket = TradeMarketType.BankMarket;
                    if (this.m_CurrentBondPrimaryInfo != null
                       && m_BondPrimaryInfoSource != null && m_BondPrimaryInfoSource.ContainsKey("080218.IB")) {
                        this.m_CurrentBondPrimaryInfo = m_BondPrimaryInfoSource["080218.IB"];
                    }
                }
                if (m_CurrentBondPrimaryInfo != null) {
                    // Removing the handler before adding it keeps EditValueChanged from being
                    // attached twice. KeyDown is attached only here, and this block runs once.
                    this.buttonBondCode.EditValueChanged -= new System.EventHandler(this.buttonBondCode_EditValueChanged);
                    this.buttonBondCode.Text = m_CurrentBondPrimaryInfo.BondCode;
                    this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondCode_EditValueChanged);
                    this.buttonBondCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonBondCode_KeyDown);

                    this._comprenhensDetail.CurrentEmCode = this.buttonBondCode.Text.Trim();
                    this._comprenhensDetail.RefreshData();
                }
                // These 14 field names define the columns of m_IncludingBondDataSource. Their
                // order fixes every column and grid-row index used elsewhere in the control.
                IList<string> fieldList = ZenraBex.StringHelper.SplitString("bondName,tradeDate,liquidationSpeed,balanceDate,netPrice,fullPrice,interest,dueYears,yield,execDueYears,saleYield,duration,convexity,pointValue", ',');
                IList<string> rowList = ZenraBex.StringHelper.SplitString("中债估值(到期),中债估值(行权),历史分析,即时分析,模拟分析", ',');
                SetIncludingBondAnalysisGridSource(fieldList, rowList);
                //绑定债券基本数据
                DataBindGridBondBaseInfo(m_CurrentBondPrimaryInfo, true);
                //绑定现金流
                DataBindGridBondCashFlow(m_CurrentBondPrimaryInfo, true);
                // The analysis table exists by now, so the hidden-editor call can read the row 4
                // value of record 4.
                this.ucGridVerticalBond_GridHiddenEditor(null, null);
                m_FirstLoadInterface = false;
                // m_UpdateFlowCash starts true, so the first visit to the cash-flow tab in assumed
                // mode requests assumed flows instead of reusing a copy.
                this.m_UpdateFlowCash = true;
                this.m_CalculateAssumedCondition = new Dictionary<string, string>();
                this.m_AssumedFlowCashChanged = false;
                // Enables assumed mode only when both cells hold values and the row 4, column 1
                // value is not zero. double.Parse throws if that text is not numeric.
                if (CommonHelper.JudgeStringValidity(this.ucGridKeyValueBond.GridGetRowCellValue(6, 1), this.ucGridKeyValueBond.GridGetRowCellValue(4, 1))) {
                    if (double.Parse(this.ucGridKeyValueBond.GridGetRowCellValue(4, 1).ToString()) != 0) {
                        this.radioGroupBondInfo.Enabled = true;
                    } else {
                        this.radioGroupBondInfo.Enabled = false;
                    }
                } else {
                    this.radioGroupBondInfo.Enabled = false;

                }
            }
        }

        /// <summary>
        /// Keeps the four value choices of the simulation record (rows 4, 5, 8, 10) mutually
        /// exclusive. Only the edited row keeps a ValueChecked.
        /// </summary>
        private void SetGridVerticalBondShowEditor(int rowIndex, int columnIndex, string value) {
            // Until the vertical grid has a data source, nothing is changed.
            if (this.ucGridVerticalBond.DataSource == null) {
                return;
            }
            // Only record 4, the simulation record, has check editors.
            if (columnIndex == 4) {

                switch (rowIndex) {
                    case 4:
                        // The edited row's editor gets the new value as both caption and
                        // ValueChecked, which marks that row as selected. The other three are
                        // cleared.
                        m_RepositoryCheck4 = GetRepositoryItemCheck(value, value, m_RepositoryCheck4);
                        m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck8.ValueChecked = null;
                        m_RepositoryCheck10.ValueChecked = null;
                        break;
                    case 5:
                        m_RepositoryCheck4.ValueChecked = null;
                        m_RepositoryCheck5 = GetRepositoryItemCheck(value, value, m_RepositoryCheck5);
                        m_RepositoryCheck8.ValueChecked = null;
                        m_RepositoryCheck10.ValueChecked = null;
                        break;
                    case 8:
                        m_RepositoryCheck4.ValueChecked = null;
                        m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck8 = GetRepositoryItemCheck(value, value, m_RepositoryCheck8);
                        m_RepositoryCheck10.ValueChecked = null;
                        break;
                    case 10:
                        m_RepositoryCheck4.ValueChecked = null;
                        m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck8.ValueChecked = null;
                        m_RepositoryCheck10 = GetRepositoryItemCheck(value, value, m_RepositoryCheck10);
                        break;
                    // Any other row rebuilds all four check editors from the current cells and
                    // keeps whichever one was already checked.
                    default:
                        value = this.ucGridVerticalBond.GridGetRowCell(4, 4).ToString();
                        m_RepositoryCheck4 = GetRepositoryItemCheck((m_RepositoryCheck4.ValueChecked != null) ? value : null, value, null);
                        value = this.ucGridVerticalBond.GridGetRowCell(5, 4).ToString();
                        m_RepositoryCheck5 = GetRepositoryItemCheck((m_RepositoryCheck5.ValueChecked != null) ? value : null, value, null);
                        value = this.ucGridVerticalBond.GridGetRowCell(8, 4).ToString();
                        m_RepositoryCheck8 = GetRepositoryItemCheck((m_RepositoryCheck8.ValueChecked != null) ? value : null, value, null);
                        value = this.ucGridVerticalBond.GridGetRowCell(10, 4).ToString();
                        m_RepositoryCheck10 = GetRepositoryItemCheck((m_RepositoryCheck10.ValueChecked != null) ? value : null, value, null);
                        break;
                }
            }
        }

        /// <summary>
        /// The tooltip arguments are built once and reused by every mouse-move hint.
        /// </summary>
        private void ComprehensiveAnalysisIncludingBond_Load(object sender, EventArgs e) {

            string message = "请与中国债券信息网联系购买，取得浏览该数据的授权！";
            // The hint allows HTML text and shows a small hand icon in a rounded box with a beak,
            // placed at LeftBottom.
            tArgs.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            tArgs.Title = "提示";
            tArgs.ToolTip = message;
            tArgs.ShowBeak = true;
            tArgs.Rounded = true;
            tArgs.RoundRadius = 7;
            tArgs.ToolTipLocation = DevExpress.Utils.ToolTipLocation.LeftBottom;
            tArgs.ToolTipType = DevExpress.Utils.ToolTipType.Standard;
            tArgs.IconType = DevExpress.Utils.ToolTipIconType.Hand;
            tArgs.IconSize = DevExpress.Utils.ToolTipIconSize.Small;
            // Both tab pages take the size of the tab control.
            xtraTabPage1.Width = this.xtraTabBondInfo.Width;
            xtraTabPage1.Height = this.xtraTabBondInfo.Height;
            xtraTabPageCashFlow.Width = this.xtraTabBondInfo.Width;
            xtraTabPageCashFlow.Height = this.xtraTabBondInfo.Height;
            // The first caption becomes the literal "--", because the Replace turns "bondName"
            // into it. The bond-info reply later renames that row to the bond's short name.
            String columnString = string.Format("{0},交易日期,清算速度,结算日期,债券净价,债券全价,应计利息,到期年限,收益率,行权到期年限,赎回/回售收益率,有效久期,有效凸性,基点价值", "bondName".Replace("bondName", "--"));
            IList<string> columnList = ZenraBex.StringHelper.SplitString(columnString, ',');
            IList<string> fieldList = ZenraBex.StringHelper.SplitString("bondName,tradeDate,liquidationSpeed,balanceDate,netPrice,fullPrice,interest,dueYears,yield,execDueYears,saleYield,duration,convexity,pointValue", ',');
            IList<string> rowList = ZenraBex.StringHelper.SplitString("中债估值(到期),中债估值(行权),历史分析,即时分析,模拟分析", ',');

            this.ucGridVerticalBond.GridRowColumnWidth = 129;
            // The vertical grid is built over the analysis table as it stands.
            // FirstLoadIncludingBond, run at the end of this handler, creates and fills that
            // table.
            this.ucGridVerticalBond.CreateGridControl(columnList, fieldList, m_IncludingBondDataSource);
            this.ucGridVerticalBond.GridCustomRecordCellEdit += ucGridVerticalBond_GridCustomRecordCellEdit;
            this.ucGridVerticalBond.GridControl.MouseMove += new MouseEventHandler(GridControl_MouseMove);
            this.ucGridVerticalBond.GridControl.MouseLeave += new EventHandler(GridControl_MouseLeave);
            this.ucGridKeyValueBondCreateControl();
            // The panel calls AddEvent back so that this control can attach the popup menu of the
            // result grid once the panel's view exists.
            _comprenhensDetail = new ComprenhensDetail(CashBondType.ZhonghefenxiHanQiQuanzhai);
            _comprenhensDetail.AddEvent += new ComprenhensDetail.AddEventdelegate(AddEvent);
            this.splitContainerControl2.Panel2.Controls.Add(_comprenhensDetail);
            //绑定 基础信息
            Invoke(new ComprehensiveAnalysisIncludingBondDelegate(FirstLoadIncludingBond));
        }

        void GridControl_MouseLeave(object sender, EventArgs e) {
            // Leaving the grid hides any hint.
            this.toolTipController1.HideHint();
        }



        /// <summary>
        /// Shown only to non-members, on value rows (above 3) of the two official valuation
        /// records. The hint is re-shown on repeat moves only for rows 4 and 13.
        /// </summary>
        void GridControl_MouseMove(object sender, MouseEventArgs e) {
            //非vip会员才提示hint！
            if (Authentication.IsDebtMember) {
                // Members get no hint at all.
                return;
            }
            DevExpress.XtraVerticalGrid.VGridHitInfo info;
            // Row is the grid row (one field) and RecordIndex is the record. Both refer to the
            // transposed analysis table.
            info = ucGridVerticalBond.GridControl.CalcHitInfo(new Point(e.X, e.Y));
            if (info != null && info.Row != null) {
                int rowIndex = info.Row.Index;//行
                int columnIndex = info.RecordIndex;//列
                if (rowIndex > 3 && (columnIndex == 0 || columnIndex == 1)) {
                    // Entering a new cell stores it and shows the hint. Further moves within the
                    // same cell show it again only for rows 4 and 13.
                    if (moveRowIndex != rowIndex || columnIndex != movecolumnIndex) {
                        moveRowIndex = rowIndex; movecolumnIndex = columnIndex;
                        toolTipController1.ShowHint(tArgs);
                    } else {
                        if (rowIndex == 4) {
                            if (columnIndex == 0 || columnIndex == 1) {
                                toolTipController1.ShowHint(tArgs);
                            }
                        }
                        if (rowIndex == 13) {
                            if (columnIndex == 0 || columnIndex == 1) {
                                toolTipController1.ShowHint(tArgs);
                            }
                        }
                    }

                }
                else { toolTipController1.HideHint(); }
            } else { toolTipController1.HideHint(); }
        }

        /// <summary>
        /// 主要加载列，第一次加载时执行
        /// </summary>
        /// <param name="columnList"></param>
        /// <param name="fieldList"></param>
        private void CreateControl(IList<string> columnList, IList<string> fieldList) {
            // Builds the vertical grid from captions and field names over the current analysis
            // table, as the Load handler does.
            this.ucGridVerticalBond.CreateGridControl(columnList, fieldList, m_IncludingBondDataSource);
        }

        private void buttonBondCode_EditValueChanged(object sender, EventArgs e) {
            // Every text change opens the bond-code assistant with this control as its callback
            // target, so a pick comes back through SecurityCallBack.
            SecuAsstAPI.Show(this.buttonBondCode, this, this, SecuAsstBlockType.BOND_SECTOR);
            // The caret is moved to the end, so typing continues after the existing text.
            this.buttonBondCode.SelectionLength = 0;
            this.buttonBondCode.SelectionStart = this.buttonBondCode.Text.Length;
        }

        /// <summary>
        /// Any edit in the vertical grid re-runs the matching server calculation. The kind of
        /// request depends on the record (column) that was edited.
        /// </summary>
        private void ucGridVerticalBond_GridCellValueChanged(object sender, CellValueChangedEventArgs e) {
            // The check editors are synced first, so the calcType read by a simulation request
            // matches the edited row.
            SetGridVerticalBondShowEditor(e.Row.Index, e.RecordIndex, e.Value.ToString());
            if (e.Row.Index == 1 || e.Row.Index == 3) {
                if (e.Value == null) {
                    return;
                }
                DateTime selectedDate = System.DateTime.Now;
                System.DateTime.TryParse(e.Value.ToString(), out selectedDate);
                // Dates are normalised to yyyy-MM-dd. An unparsable value becomes
                // DateTime.MinValue, because TryParse overwrites its out value on failure.
                this.m_IncludingBondDataSource.Rows[e.RecordIndex][e.Row.Index] = selectedDate.ToString("yyyy-MM-dd");
            }
            // Without a current bond, only the date normalisation above takes effect.
            if (this.m_CurrentBondPrimaryInfo == null) {
                return;
            }
            String command = "rpt name=ExerciseSlimAnalysis";
            String condation = string.Empty;
            DateTime settlementDate = System.DateTime.Today;
            double bondPrice = 0;
            int tradeManner = 1;

            // Record to mode: 0 sends mode=0, 1 sends mode=3, 2 sends mode=1 and 3 sends mode=2,
            // while record 4 switches to the ExerciseMock command. Example for record 0 set to the
            // second valuation label: "rpt name=ExerciseSlimAnalysis emCode=<code> date=<yyyyMMdd>
            // tradeManner=0 mode=0".
            switch (e.RecordIndex) {
                case 0:
                    // The official-valuation records use "日间估值" to mean tradeManner 0. The
                    // analysis records use "T+0" for the same flag.
                    if (this.ucGridVerticalBond.GridGetRowCell(2, 0).ToString() == "日间估值") {
                        tradeManner = 0;
                    }
                    // A blank date cell leaves settlementDate at today.
                    if (CommonHelper.JudgeStringValidity(this.ucGridVerticalBond.GridGetRowCell(1, 0))) {
                        settlementDate = System.DateTime.Parse(this.ucGridVerticalBond.GridGetRowCell(1, 0).ToString());
                    }
                    if (CommonHelper.JudgeStringValidity(this.ucGridVerticalBond.GridGetRowCell(4, 0))) {
                        bondPrice = double.Parse(this.ucGridVerticalBond.GridGetRowCell(4, 0).ToString());
                    }
                    condation = "emCode=" + this.m_CurrentBondPrimaryInfo.BondCode + " date=" + settlementDate.ToString("yyyyMMdd") + " tradeManner=" + tradeManner + " mode=0";
                    break;
                case 1:
                    if (this.ucGridVerticalBond.GridGetRowCell(2, 1).ToString() == "日间估值") {
                        tradeManner = 0;
                    }
                    if (CommonHelper.JudgeStringValidity(this.ucGridVerticalBond.GridGetRowCell(1, 1))) {
                        settlementDate = System.DateTime.Parse(this.ucGridVerticalBond.GridGetRowCell(1, 1).ToString());
                    }
                    if (CommonHelper.JudgeStringValidity(this.ucGridVerticalBond.GridGetRowCell(4, 1))) {
                        bondPrice = double.Parse(this.ucGridVerticalBond.GridGetRowCell(4, 1).ToString());
                    }
                    condation = "emCode=" + this.m_CurrentBondPrimaryInfo.BondCode + " date=" + settlementDate.ToString("yyyyMMdd") + " tradeManner=" + tradeManner + " mode=3";
                    break;
                case 2:
                    if (this.ucGridVerticalBond.GridGetRowCell(2, 2).ToString() == "T+0") {
                        tradeManner = 0;
                    }
                    // DoubleTryParser with 0 yields 0 when the price cell is not numeric, for
                    // example "--".
                    bondPrice = CommonHelper.DoubleTryParser(this.ucGridVerticalBond.GridGetRowCell(4, 2), 0);
                    // Editing the date/mode row 3 sends only a price. Otherwise the row 1 date is
                    // also sent. Editing row 1 itself sends price 0.
                    if (e.Row.Index == 3) {
                        condation = "emCode=" + this.m_CurrentBondPrimaryInfo.BondCode + " mode=1" + " tradeManner=" + tradeManner + " price=" + bondPrice;
                    } else {
                        condation = "emCode=" + this.m_CurrentBondPrimaryInfo.BondCode + " mode=1" + " tradeManner=" + tradeManner + " date="
                          + System.DateTime.Parse(this.ucGridVerticalBond.GridGetRowCell(1, 2).ToString()).ToString("yyyyMMdd");
                        if (e.Row.Index != 1) {
                            condation = condation + " price=" + bondPrice;
                        } else {
                            condation = condation + " price=" + 0;
                        }
                    }
                    break;
                case 3:
                    if (this.ucGridVerticalBond.GridGetRowCell(2, 3).ToString() == "T+0") {
                        tradeManner = 0;
                    }
                    // The real-time record takes its price from row 5, not row 4 as the other
                    // records do.
                    bondPrice = CommonHelper.DoubleTryParser(this.ucGridVerticalBond.GridGetRowCell(5, 3), 0);
                    if (e.Row.Index == 3) {
                        condation = "emCode=" + this.m_CurrentBondPrimaryInfo.BondCode + " mode=2" + " tradeManner=" + tradeManner + " price=" + bondPrice;
                    } else {
                        condation = "emCode=" + this.m_CurrentBondPrimaryInfo.BondCode + " mode=2" + " tradeManner=" + tradeManner + " date="
                          + System.DateTime.Parse(this.ucGridVerticalBond.GridGetRowCell(1, 3).ToString()).ToString("yyyyMMdd") + " price=" + bondPrice;
                    }
                    break;
                case 4:
                    command = "rpt name=ExerciseMock";
                    // Depending on the flags, the simulation string carries either assumed terms
                    // or edited flows.
                    condation = CalculateSimulationAnalysis(e.Row.Index, e.Value.ToString());
                    break;
                default:
                    break;
            }
            // The record and row are stored so that the async callback knows which record to
            // refresh. A later edit before the reply arrives overwrites them.
            this.recordIndex = e.RecordIndex;
            this.rowIndex = e.Row.Index;
            string prmInfo = string.Empty;
            // condation stays empty for records outside 0–4, and only the command name is sent
            // then.
            if (!string.IsNullOrEmpty(condation)) {
                prmInfo = command + " " + condation;
            } else {
                prmInfo = command;
            }
            // The reply goes through RefreshDataForGrid to UpdateData, which reads the stored
            // record and row.
            Requestor.AsyncBindDataSource<DataTable>(prmInfo, RefreshDataForGrid, "Bond", null, "--", "f4");
        }

        private void RefreshDataForGrid(DataTable dtSource) {
            // Marshals the reply to UpdateData on the UI thread.
            UpdateDataSource myDelegate = new UpdateDataSource(UpdateData);
            base.Invoke(myDelegate, new object[] { dtSource });
        }

        /// <summary>
        /// Arguments are passed as (record, row) because UpdateGridDataSource indexes table rows by
        /// record.
        /// </summary>
        private void UpdateData(DataTable dtSource) {
            // Writes the reply into the stored record, rebinds the grid, then re-syncs the check
            // editor of the stored cell with its new value.
            UpdateGridDataSource(this.recordIndex, this.rowIndex, dtSource);
            this.ucGridVerticalBond.GridRefreshDataSource(m_IncludingBondDataSource);
            string value = this.ucGridVerticalBond.GridGetRowCell(this.rowIndex, this.recordIndex).ToString();
            SetGridVerticalBondShowEditor(this.rowIndex, this.recordIndex, value);
            this.ucGridVerticalBond.GridRefreshDataSource();
        }

        private void ucGridVerticalBond_GridCustomRecordCellEdit(object sender, GetCustomRowCellEditEventArgs e) {
            string value = string.Empty;

            // A null cell is treated as "--", which then becomes the caption as plain text.
            if (this.ucGridVerticalBond.GridGetRowCell(e.Row.Index, e.RecordIndex) == null) {
                value = "--";
            } else {
                value = this.ucGridVerticalBond.GridGetRowCell(e.Row.Index, e.RecordIndex).ToString();
            }
            // Editors by grid row: the date editor in row 1, the mode combos in row 2 (valuation
            // labels for records 0–1, speed for the others), and check editors on the value rows
            // of record 4 only.
            switch (e.Row.Index) {
                case 1:
                    e.RepositoryItem = m_RepositoryDate;
                    break;
                case 2:
                    if (e.RecordIndex == 0 || e.RecordIndex == 1) {
                        e.RepositoryItem = m_RepositoryComboChinaBond;
                    }
                    if (e.RecordIndex != 0 && e.RecordIndex != 1) {
                        e.RepositoryItem = m_RepositoryComboBox;
                    }
                    break;
                case 4:
                    if (e.RecordIndex == 4) {
                        float v = 0;
                        // Example: "99.5" gives the caption "99.5000", and "--" is shown as it is.
                        // Rows 5, 8 and 10 repeat the same rule.
                        if (float.TryParse(value, out v)) {
                            m_RepositoryCheck4.Caption = v.ToString("N4", System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
                        } else {
                            m_RepositoryCheck4.Caption = value;
                        }
                        e.RepositoryItem = m_RepositoryCheck4;
                    }
                    break;
                case 5:
                    if (e.RecordIndex == 4) {
                        float v = 0;
                        if (float.TryParse(value, out v)) {
                            m_RepositoryCheck5.Caption = v.ToString("N4", System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
                        } else {
                            m_RepositoryCheck5.Caption = value;
                        }
                        e.RepositoryItem = m_RepositoryCheck5;
                    }
                    break;
                case 8:
                    if (e.RecordIndex == 4) {
                        float v = 0;
                        if (float.TryParse(value, out v)) {
                            m_RepositoryCheck8.Caption = v.ToString("N4", System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
                        } else {
                            m_RepositoryCheck8.Caption = value;
                        }
                        e.RepositoryItem = m_RepositoryCheck8;
                    }
                    break;
                case 10:
                    if (e.RecordIndex == 4) {
                        float v = 0;
                        if (float.TryParse(value, out v)) {
                            m_RepositoryCheck10.Caption = v.ToString("N4", System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
                        } else {
                            m_RepositoryCheck10.Caption = value;
                        }
                        e.RepositoryItem = m_RepositoryCheck10;
                    }
                    break;
            }
            // This marks the focused value row as the checked one, which determines the calcType
            // used by the simulation.
            int rowIndex = this.ucGridVerticalBond.GridFocusedRowIndex;
            int columnIndex = this.ucGridVerticalBond.GridFocusedColumnIndex;
            // When record 4 is focused on a value row, that row's ValueChecked is set to its
            // caption and the other three are cleared.
            if (columnIndex == 4) {
                switch (rowIndex) {
                    case 4:
                        m_RepositoryCheck4.ValueChecked = m_RepositoryCheck4.Caption;
                        m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck8.ValueChecked = null;
                        m_RepositoryCheck10.ValueChecked = null;
                        break;
                    case 5:
                        m_RepositoryCheck4.ValueChecked = null;
                        m_RepositoryCheck5.ValueChecked = m_RepositoryCheck5.Caption;
                        m_RepositoryCheck8.ValueChecked = null;
                        m_RepositoryCheck10.ValueChecked = null;
                        break;
                    case 8:
                        m_RepositoryCheck4.ValueChecked = null;
                        m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck8.ValueChecked = m_RepositoryCheck8.Caption;
                        m_RepositoryCheck10.ValueChecked = null;
                        break;
                    case 10:
                        m_RepositoryCheck4.ValueChecked = null;
                        m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck8.ValueChecked = null;
                        m_RepositoryCheck10.ValueChecked = m_RepositoryCheck10.Caption;
                        break;
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// While a value cell of the simulation record is being edited, it uses the numeric text
        /// editor instead of the check editor.
        /// </summary>
        private void ucGridVerticalBond_GridCustomRecordCellEditForEditing(object sender, GetCustomRowCellEditEventArgs e) {
            if (e.RecordIndex == 4) {
                switch (e.Row.Index) {
                    case 4:
                    case 5:
                    case 8:
                    case 10:
                        e.RepositoryItem = m_RepositoryText;
                        break;
                }
            }
        }

        /// <summary>
        /// In the vertical grid only rows 1 and 2 are editable in every record. Rows 4, 5, 8 and 10
        /// are editable only in the simulation record (4).
        /// </summary>
        private void ucGridVerticalBond_GridShowingEditor(object sender, CancelEventArgs e) {
            // In the transposed grid the focused column is the record index.
            int recordIndex = this.ucGridVerticalBond.GridFocusedColumnIndex;
            switch (this.ucGridVerticalBond.GridFocusedRowIndex) {
                case 0:
                    e.Cancel = true;
                    break;
                case 3:
                    e.Cancel = true;
                    break;
                case 4://值填报的情况下 显示编辑器
                case 5:
                case 8:
                case 10:
                    if (recordIndex != 4) {
                        e.Cancel = true;
                    }
                    break;
                case 1:
                    break;
                case 2:
                    break;
                default:
                    e.Cancel = true;
                    break;
            }
            // The grid is rebound each time an editor is about to open, whether or not it was
            // cancelled.
            this.ucGridVerticalBond.GridRefreshDataSource();
        }

        /// <summary>
        /// A null sender stands for the initial call and refreshes the row 4 value of the
        /// simulation record.
        /// </summary>
        private void ucGridVerticalBond_GridHiddenEditor(object sender, EventArgs e) {
            int r = 0;
            int c = 0;
            // Example: the initial call reads Rows[4][4], which is the netPrice value of the
            // simulation record.
            if (sender == null) {
                r = 4; c = 4;
            } else {
                r = this.ucGridVerticalBond.GridFocusedRowIndex;
                c = this.ucGridVerticalBond.GridFocusedColumnIndex;
            }
            // Indexed [record][row] because the vertical grid is transposed over the table.
            string value = this.m_IncludingBondDataSource.Rows[c][r].ToString();
            // Passing the focused cell re-syncs its check editor after editing ends, so the
            // caption and checked state follow the committed value.
            SetGridVerticalBondShowEditor(r, c, value);
            this.ucGridVerticalBond.GridRefreshDataSource();
        }

        /// <summary>
        /// Column 0 of the cash-flow grid holds dates. A parsable value is shown as yyyy-MM-dd, and
        /// anything else keeps its default text.
        /// </summary>
        private void ucGridTableEditBond_GridViewCustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e) {
            //日期列
            if (e.Column.ColumnHandle == 0) {
                DateTime dt = System.DateTime.Now;
                if (System.DateTime.TryParse(e.Value.ToString(), out dt)) {
                    e.DisplayText = dt.ToString("yyyy-MM-dd");
                }
            }
        }

        /// <summary>
        /// Switching between original and assumed data toggles cash-flow editing on the rate
        /// column: column 1 for fixed bonds, column 3 for floating. The switch also discards every
        /// pending assumption.
        /// </summary>
        private void radioGroupBondInfo_SelectedIndexChanged(object sender, EventArgs e) {
            // Fixed bonds edit cash column 1 with m_RepositoryText. Floating bonds edit base-rate
            // column 3 with m_RepositoryFloatingText.
            int columnHandle = 1;
            RepositoryItemTextEdit editor = m_RepositoryText;
            if (m_CurrentBondPrimaryInfo != null) {
                if (this.m_CurrentBondPrimaryInfo.BondType == CouponKind.FloatExercise) {
                    columnHandle = 3;
                    editor = m_RepositoryFloatingText;
                }
            }
            BondPrimaryInfo bondInfo;
            if (this.m_BondPrimaryInfoSource == null
              || !this.m_BondPrimaryInfoSource.TryGetValue(this.buttonBondCode.Text.Trim(), out bondInfo)) {
                // Without a cache entry, the flags and the assumed terms are left as they were.
                return;
            }
            if (radioGroupBondInfo.SelectedIndex == 0) {
                // Original mode removes the editable-cell colouring from the cash-flow grid.
                this.m_GridTableCashFlow.GridViewCustomDrawCell -= new UCGridTableEdit.GridViewCustomDrawCellHandler(ucGridTableEditBond_GridViewCustomDrawCell);
                if (this.xtraTabBondInfo.SelectedTabPageIndex == 1) {
                    // On the cash-flow tab the edit column is locked and the server flows are
                    // requested again.
                    this.m_GridTableCashFlow.GridColumnEditControl(false, columnHandle, editor);
                    DataBindGridBondCashFlow(m_CurrentBondPrimaryInfo, false);
                }
                // Captions are refreshed over the stored, unedited info table.
                this.ucGridKeyValueBond.RefreshDataSource(m_BondInfoHeadList, this.m_CurrentBondInfoSource, 6);
            } else {
                if (bondInfo != null) {
                    if (bondInfo.BondType == CouponKind.FixedExercise || bondInfo.BondType == CouponKind.FloatExercise) {
                        // The caption list is chosen by kind before the key-value grid is
                        // refreshed in assumed mode.
                        if (bondInfo.BondType == CouponKind.FloatExercise) {
                            m_BondInfoHeadList = ZenraBex.StringHelper.SplitString("代码,发行年限,发行日期,简称,发行量(亿),上市日期,债券类型,发行价格,起息日期,上市市场,票面利率(%),到期日期,付息频率,担保人,剩余年限,债券评级,担保方式,剩余天数,固定利差(%),基础利率(%),基础利率说明", ',');
                        }
                        if (bondInfo.BondType == CouponKind.FixedExercise) {
                            m_BondInfoHeadList = ZenraBex.StringHelper.SplitString("代码,发行年限,发行日期,简称,发行量(亿),上市日期,债券类型,发行价格,起息日期,上市市场,票面利率(%),到期日期,付息频率,担保人,剩余年限,债券评级,担保方式,剩余天数", ',');
                        }
                    }
                }
                // In assumed mode the cash-flow grid colours its editable column.
                this.m_GridTableCashFlow.GridViewCustomDrawCell += new UCGridTableEdit.GridViewCustomDrawCellHandler(ucGridTableEditBond_GridViewCustomDrawCell);
                if (this.xtraTabBondInfo.SelectedTabPageIndex == 1) {
                    // The column is unlocked only on the cash-flow tab. When the basic-info tab is
                    // showing, the tab-change handler unlocks it later.
                    this.m_GridTableCashFlow.GridColumnEditControl(true, columnHandle, editor);
                    // Before showing assumed flows, it fetches them if no edited copy exists yet.
                    if (m_CurrentBondCashFlowSourceNew == null) {
                        DataBindGridBondCashFlow(m_CurrentBondPrimaryInfo, false);
                    }
                    // The grid is bound to the edited copy, which stays null until a cash-flow
                    // reply has arrived.
                    this.m_GridTableCashFlow.GridRefreshDataSource(m_CurrentBondCashFlowSourceNew);
                }
                this.ucGridKeyValueBond.RefreshDataSource(m_BondInfoHeadList, this.m_CurrentBondInfoSource, 6);
            }
            // For floating bonds the base-rate cells are refilled after the captions are
            // refreshed.
            if (bondInfo.BondType == CouponKind.FloatExercise) {
                this.SetBaseRate();
            }
            this.m_AssumedFlowCashChanged = false;
            this.m_UpdateFlowCash = false;
            this.m_CalculateAssumedCondition.Clear();
        }

        /// <summary>
        /// Attached to each new cash-flow grid. It recomputes the linked cells of the edited row in
        /// the copy and marks the flows as edited. Only the base-rate column of floating bonds and
        /// the cash column of fixed bonds react.
        /// </summary>
        private void m_GridTableCashFlow_GridViewCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e) {
            if (this.m_CurrentBondPrimaryInfo != null) {
                if (this.m_CurrentBondPrimaryInfo.BondType == CouponKind.FloatExercise
                   && e.Column.ColumnHandle == 3) {//浮动利率假设
                    // The frequency is read from key-value row 4 column 1, as in the fixed
                    // branch. GetFrequency also accepts plain numbers.
                    double frequency = this.GetFrequency(this.ucGridKeyValueBond.GridGetRowCellValue(4, 1).ToString());
                    // double.Parse throws on a non-numeric value. The numeric mask of the column
                    // editor limits what can be typed.
                    double floatRate = double.Parse(e.Value.ToString());
                    // Floating flows: the coupon rate is base rate plus spread. The per-period
                    // cash is that rate divided by the frequency, and the last row also adds 100
                    // principal.
                    double fixedRate = double.Parse(this.m_GridTableCashFlow.GridGetRowCellValue(e.RowHandle, 4).ToString());
                    // Example: base 3.0, spread 1.0, frequency 2 gives a rate of 4.0000 and a cash
                    // of 2.0000. On the last row the cash is 102.0000.
                    double rate = floatRate + fixedRate;
                    double couponRate = rate / frequency;
                    // The last row of the copy is treated as the maturity flow.
                    if (e.RowHandle == this.m_CurrentBondCashFlowSourceNew.Rows.Count - 1) {
                        couponRate = rate / frequency + 100;

                    }
                    // The edited copy (…New) is what the simulation sends. The original table
                    // keeps the server's flows for the unedited view.
                    this.m_CurrentBondCashFlowSourceNew.Rows[e.RowHandle][e.Column.ColumnHandle] = e.Value;
                    // Column 1 gets the cash and column 2 the rate, both as f4 text, in the copy
                    // and in the grid.
                    this.m_CurrentBondCashFlowSourceNew.Rows[e.RowHandle][1] = couponRate.ToString("f4");
                    this.m_CurrentBondCashFlowSourceNew.Rows[e.RowHandle][2] = rate.ToString("f4");
                    this.m_GridTableCashFlow.GridSetRowCellValue(e.RowHandle, 1, couponRate.ToString("f4"));
                    this.m_GridTableCashFlow.GridSetRowCellValue(e.RowHandle, 2, rate.ToString("f4"));
                    // Marks the flows as edited so that CalculateSimulationAnalysis sends them
                    // instead of the assumed terms.
                    this.m_AssumedFlowCashChanged = true;
                }
                if (this.m_CurrentBondPrimaryInfo.BondType == CouponKind.FixedExercise
                   && e.Column.ColumnHandle == 1) {
                    double frequency = 1;
                    // The frequency comes from key-value row 4, column 1, and a label is mapped
                    // back to its key.
                    frequency = this.GetFrequency(this.ucGridKeyValueBond.GridGetRowCellValue(4, 1).ToString());
                    // Fixed flows: the coupon rate is the period cash times the frequency. On the
                    // last row, the 100 principal is removed first.
                    double rate = double.Parse(e.Value.ToString()) * frequency;
                    if (e.RowHandle == this.m_CurrentBondCashFlowSourceNew.Rows.Count - 1) {
                        // Example: cash 2.5 with frequency 2 gives 5.0000. A last-row cash of
                        // 102.5 also gives 5.0000.
                        rate = (double.Parse(e.Value.ToString()) - 100) * frequency;
                    }
                    this.m_CurrentBondCashFlowSourceNew.Rows[e.RowHandle][e.Column.ColumnHandle] = e.Value;
                    // The rate goes into the next column, column 2, beside the edited cash.
                    this.m_CurrentBondCashFlowSourceNew.Rows[e.RowHandle][e.Column.ColumnHandle + 1] = rate.ToString("f4");
                    this.m_GridTableCashFlow.GridSetRowCellValue(e.RowHandle, e.Column.ColumnHandle + 1, rate.ToString("f4"));
                    this.m_AssumedFlowCashChanged = true;
                }
            }
        }




        /// <summary>
        /// Handles edits to the fixed-rate key-value grid in assumed mode. Each accepted edit is
        /// stored as an assumed term for the next simulation. The change handler is detached while
        /// derived cells are written, so those writes do not re-enter it. The finally block always
        /// reattaches it.
        /// </summary>
        private void ucGridKeyValueBond_GridViewCellValueChangedForFix(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e) {
            try {
                // Detaches the dispatcher, which is the handler actually attached to the grid, so
                // the writes below do not re-enter.
                this.ucGridKeyValueBond.GridViewCellValueChanged -= new UCGridKeyValue.GridViewCellValueChangedHandler(ucGridKeyValueBond_GridViewCellValueChanged);
                // Row 2, column 5 is the start date. Row 3, column 5 is the due date, row 3,
                // column 3 the coupon, and row 4, column 1 the frequency.
                switch (e.RowHandle) {
                    case 2:
                        if (e.Column.ColumnHandle == 5) {
                            // The cell is rewritten as yyyy-MM-dd. DateTime.Parse throws on text
                            // that is not a date, and the finally block still reattaches the
                            // handler.
                            this.ucGridKeyValueBond.GridSetRowCellValue(e.RowHandle, e.Column.ColumnHandle, System.DateTime.Parse(e.Value.ToString()).ToString("yyyy-MM-dd"));
                            if (CommonHelper.JudgeStringValidity(this.ucGridKeyValueBond.GridGetRowCellValue(3, 5))) {
                                DateTime dueDate = System.DateTime.Parse(this.ucGridKeyValueBond.GridGetRowCellValue(3, 5).ToString());
                                // The term in years is the whole-day gap divided by 365. Example:
                                // 2020-01-01 to 2025-01-01 is 1827 days, giving 5.0055. A negative
                                // gap shows 0.
                                double result = (dueDate.ToOADate() - System.DateTime.Parse(e.Value.ToString()).ToOADate()) / 365.0;
                                if (result < 0) {
                                    // Row 0, column 3 receives the term in years.
                                    this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, 0);
                                } else {
                                    this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, result.ToString("f4"));
                                }
                            } else {
                                this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, "--");
                            }
                            // Terms are sent to the service as yyyyMMdd.
                            AddCalculateAssumedCondition("startDate", System.DateTime.Parse(e.Value.ToString()).ToString("yyyyMMdd"));
                        }
                        break;
                    case 3:
                        if (e.Column.ColumnHandle == 5) {
                            DateTime dueDate = System.DateTime.Parse(e.Value.ToString());
                            // The remaining days are counted from today. Remaining years = days /
                            // 365; for example, 730 days gives 2.0000.
                            double result = dueDate.Date.ToOADate() - System.DateTime.Today.ToOADate();
                            double result365 = result / 365;
                            this.ucGridKeyValueBond.GridSetRowCellValue(e.RowHandle, e.Column.ColumnHandle, System.DateTime.Parse(e.Value.ToString()).ToString("yyyy-MM-dd"));
                            // Row 4, column 5 receives the years as f4 text, and row 5, column 5
                            // the day count as a number. The custom-draw handler shows the days
                            // cell without decimals.
                            this.ucGridKeyValueBond.GridSetRowCellValue(4, 5, result365.ToString("f4"));
                            this.ucGridKeyValueBond.GridSetRowCellValue(5, 5, result);
                            if (CommonHelper.JudgeStringValidity(this.ucGridKeyValueBond.GridGetRowCellValue(2, 5))) {
                                // The term in row 0 is recomputed from the stored start date, as
                                // in the start-date branch.
                                double result1 = (dueDate.ToOADate() - System.DateTime.Parse(this.ucGridKeyValueBond.GridGetRowCellValue(2, 5).ToString()).ToOADate()) / 365.0;
                                if (result1 < 0) {
                                    this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, "0");
                                } else {
                                    this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, result1.ToString("f4"));
                                }
                            } else {
                                this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, "--");
                            }
                            AddCalculateAssumedCondition("dueDate", System.DateTime.Parse(e.Value.ToString()).ToString("yyyyMMdd"));
                        }
                        if (e.Column.ColumnHandle == 3) {
                            // The coupon is stored exactly as typed, with no reformatting.
                            AddCalculateAssumedCondition("rate", e.Value.ToString());
                        }
                        break;
                    case 4:
                        if (e.Column.ColumnHandle == 1) {
                            // Example: choosing the label whose key is 2 stores freq=2.
                            AddCalculateAssumedCondition("freq", GetFrequency(e.Value.ToString()).ToString());
                        }
                        break;
                    default:
                        break;
                }
                // A change in row 2 column 3 does not mark the terms as needing a fresh cash-flow
                // query.
                if (e.RowHandle == 2 && e.Column.ColumnHandle == 3) {
                    return;
                }
                // Marking the terms as changed makes the cash-flow tab request assumed flows again
                // instead of reusing the edited copy. It also makes the simulation send terms
                // rather than flows.
                this.m_UpdateFlowCash = true;
            } finally {
                this.ucGridKeyValueBond.GridViewCellValueChanged += new UCGridKeyValue.GridViewCellValueChangedHandler(ucGridKeyValueBond_GridViewCellValueChanged);
            }
        }


        /// <summary>
        /// Handles edits to the floating-rate key-value grid. It is ignored in original-data mode.
        /// </summary>
        private void ucGridKeyValueBond_GridViewCellValueChangedForFloat(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e) {
            // In original mode the handler returns before detaching anything, so nothing needs
            // reattaching.
            if (this.radioGroupBondInfo.SelectedIndex == 0) {
                return;
            }
            this.ucGridKeyValueBond.GridViewCellValueChanged -= new UCGridKeyValue.GridViewCellValueChangedHandler(ucGridKeyValueBond_GridViewCellValueChanged);
            // Picking a base-rate type clears the term and publication-day cells, then fills each
            // with a default for that type.
            if (e.RowHandle == 6 && e.Column.ColumnHandle == 3 && !string.IsNullOrEmpty(e.Value.ToString())) {
                // The type cell is rewritten with the handler detached. The term and day cells are
                // then refilled with the first choice from the list that the showing-editor
                // handler offers for that type.
                this.ucGridKeyValueBond.GridSetRowCellValue(6, 3, e.Value);
                this.ucGridKeyValueBond.GridSetRowCellValue(6, 4, string.Empty);
                this.ucGridKeyValueBond.GridSetRowCellValue(6, 5, string.Empty);
                RateType rt = GetRateType(e.Value.ToString());
                // Types outside these four cases leave both cells empty.
                switch (rt) {
                    case RateType.SevenDayRepoFixedRate:
                        this.ucGridKeyValueBond.GridSetRowCellValue(6, 4, "FR001");
                        this.ucGridKeyValueBond.GridSetRowCellValue(6, 5, string.Empty);
                        break;
                    case RateType.SevenDayRepoRate:
                        this.ucGridKeyValueBond.GridSetRowCellValue(6, 4, "B0");
                        this.ucGridKeyValueBond.GridSetRowCellValue(6, 5, string.Empty);
                        break;
                    case RateType.Shibor:
                        this.ucGridKeyValueBond.GridSetRowCellValue(6, 4, "O/N");
                        this.ucGridKeyValueBond.GridSetRowCellValue(6, 5, "0");
                        break;
                    case RateType.LiborUsd:
                        this.ucGridKeyValueBond.GridSetRowCellValue(6, 4, "1W");
                        this.ucGridKeyValueBond.GridSetRowCellValue(6, 5, string.Empty);
                        break;
                }
            }
            switch (e.RowHandle) {
                case 2:
                    if (e.Column.ColumnHandle == 5) {
                        this.ucGridKeyValueBond.GridSetRowCellValue(e.RowHandle, e.Column.ColumnHandle, System.DateTime.Parse(e.Value.ToString()).ToString("yyyy-MM-dd"));
                        if (CommonHelper.JudgeStringValidity(this.ucGridKeyValueBond.GridGetRowCellValue(3, 5))) {
                            DateTime dueDate = System.DateTime.Parse(this.ucGridKeyValueBond.GridGetRowCellValue(3, 5).ToString());
                            double result = (dueDate.ToOADate() - System.DateTime.Parse(e.Value.ToString()).ToOADate()) / 365.0;
                            if (result < 0) {
                                this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, 0);
                            } else {
                                this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, result.ToString("f4"));
                            }
                        } else {
                            this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, "--");
                        }
                        AddCalculateAssumedCondition("startDate", System.DateTime.Parse(e.Value.ToString()).ToString("yyyyMMdd"));
                    }
                    break;
                case 3:
                    if (e.Column.ColumnHandle == 5) {
                        DateTime dueDate = System.DateTime.Parse(e.Value.ToString());
                        double result = dueDate.Date.ToOADate() - System.DateTime.Today.ToOADate();
                        double result365 = result / 365;
                        this.ucGridKeyValueBond.GridSetRowCellValue(e.RowHandle, e.Column.ColumnHandle, System.DateTime.Parse(e.Value.ToString()).ToString("yyyy-MM-dd"));
                        this.ucGridKeyValueBond.GridSetRowCellValue(4, 5, result365.ToString("f4"));
                        this.ucGridKeyValueBond.GridSetRowCellValue(5, 5, result);
                        if (CommonHelper.JudgeStringValidity(this.ucGridKeyValueBond.GridGetRowCellValue(2, 5))) {
                            double result1 = (dueDate.ToOADate() - System.DateTime.Parse(this.ucGridKeyValueBond.GridGetRowCellValue(2, 5).ToString()).ToOADate()) / 365.0;
                            if (result1 < 0) {
                                this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, "0");
                            } else {
                                this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, result1.ToString("f4"));
                            }
                        } else {
                            this.ucGridKeyValueBond.GridSetRowCellValue(0, 3, "--");
                        }
                        AddCalculateAssumedCondition("dueDate", System.DateTime.Parse(e.Value.ToString()).ToString("yyyyMMdd"));
                    }
                    break;
                case 4:
                    if (e.Column.ColumnHandle == 1) {
                        AddCalculateAssumedCondition("freq", GetFrequency(e.Value.ToString()).ToString());
                    }
                    break;
                // Any edit in row 6 resends all of the base-rate terms together: rate, spread,
                // type, term and offerDays.
                case 6:
                    // The coupon (row 3, column 3) and the spread (row 6, column 1) are read
                    // again, so any row 6 edit also resends them. Empty cells are skipped by
                    // AddCalculateAssumedCondition.
                    AddCalculateAssumedCondition("rate", this.ucGridKeyValueBond.GridGetRowCellValue(3, 3).ToString());
                    AddCalculateAssumedCondition("spread", this.ucGridKeyValueBond.GridGetRowCellValue(6, 1).ToString());
                    if (!string.IsNullOrEmpty(this.ucGridKeyValueBond.GridGetRowCellValue(6, 3).ToString())) {
                        // rateType is sent as the enum's integer value.
                        AddCalculateAssumedCondition("rateType", ((int)GetRateType(this.ucGridKeyValueBond.GridGetRowCellValue(6, 3).ToString())).ToString());
                    }
                    AddCalculateAssumedCondition("term", this.ucGridKeyValueBond.GridGetRowCellValue(6, 4).ToString());
                    AddCalculateAssumedCondition("offerDays", this.ucGridKeyValueBond.GridGetRowCellValue(6, 5).ToString());
                    break;
                default:
                    break;
            }
            // After a base-rate change, the base rate is fetched synchronously. Coupon (row 3
            // column 3) is set to spread plus that base rate.
            if (e.RowHandle == 6) {
                // The enum value of the displayed type decides which extra arguments the BaseRate
                // call takes.
                string displayBaseRate = this.ucGridKeyValueBond.GridGetRowCellValue(6, 3).ToString();
                RateType rt = this.GetRateType(displayBaseRate);
                string term = string.Empty;
                string offerdays = string.Empty;
                if (this.m_CurrentBondInfoSource != null && this.m_CurrentBondInfoSource.Rows[0][19] != null)//19 基准利率说明
                {
                    string temp = this.m_CurrentBondInfoSource.Rows[0][19].ToString();
                    string[] strValues = temp.Split(',');
                    if (strValues != null) {
                        if (strValues.Length > 1) {
                            term = strValues[1];
                        }
                        if (strValues.Length > 2) {
                            offerdays = strValues[2];
                        }
                    }
                }
                // The code is taken from the box as typed, without Trim. Example: "fun
                // name=BaseRate emCode=<code> type=<n> terms=<term>".
                string command = "fun name=BaseRate emCode=" + this.buttonBondCode.Text;
                command = command + " type=" + ((int)rt).ToString();
                // The terms value is added only when the type's numeric code is found in this
                // list. The user's cell value comes first, with the stored description as a
                // fallback.
                if ("5,7,8,9".Contains(((int)rt).ToString())) {
                    if (!string.IsNullOrEmpty(this.ucGridKeyValueBond.GridGetRowCellValue(6, 4).ToString())) {
                        // The term from the cell is preferred. The second item of the stored
                        // description is the fallback.
                        command = command + " terms=" + this.ucGridKeyValueBond.GridGetRowCellValue(6, 4).ToString();
                    } else {
                        if (!string.IsNullOrEmpty(term)) {
                            command = command + " terms=" + term;
                        }
                    }
                }
                // Publication days apply only to the Shibor type. A non-integer cell falls back
                // to the stored description.
                if (rt == RateType.Shibor) {
                    int offerDay = 0;
                    if (!string.IsNullOrEmpty(this.ucGridKeyValueBond.GridGetRowCellValue(6, 5).ToString())
                       && int.TryParse(this.ucGridKeyValueBond.GridGetRowCellValue(6, 5).ToString(), out offerDay)) {
                        // The cell value is sent only when it parses as an integer. Otherwise the
                        // third item of the stored description is used, if there is one.
                        command = command + " offerDays=" + this.ucGridKeyValueBond.GridGetRowCellValue(6, 5).ToString();
                    } else {
                        if (!string.IsNullOrEmpty(offerdays)) {
                            command = command + " offerDays=" + offerdays;
                        }
                    }
                }
                // GetArray returns its values directly, so this call holds the UI thread until the
                // service answers.
                double[] baseRateValue = Requestor.GetArray<double>(command, "Bond");
                // An empty reply leaves the coupon unchanged.
                if (baseRateValue.Length > 0) {
                    double tempBaseRateValue = baseRateValue[0];
                    double c = 0;
                    double.TryParse(this.ucGridKeyValueBond.GridGetRowCellValue(6, 1).ToString(), out c);
                    // Example: a spread of 1.2 with a base rate of 2.5 writes 3.7 into the coupon
                    // cell. The handler is still detached, so this write does not re-enter the
                    // method.
                    this.ucGridKeyValueBond.GridSetRowCellValue(3, 3, c + tempBaseRateValue);
                }
            }
            // The handler is reattached before the early return, so that path keeps the
            // subscription too.
            this.ucGridKeyValueBond.GridViewCellValueChanged += new UCGridKeyValue.GridViewCellValueChangedHandler(ucGridKeyValueBond_GridViewCellValueChanged);
            // The same row 2, column 3 exception as in the fixed handler leaves m_UpdateFlowCash
            // unchanged.
            if (e.RowHandle == 2 && e.Column.ColumnHandle == 3) {
                return;
            }
            this.m_UpdateFlowCash = true;
        }

        /// <summary>
        /// Dispatches key-value edits by the coupon kind of the code in the box, and ignores edits
        /// for other kinds or unknown codes. The two handlers detach and reattach this method, not
        /// themselves.
        /// </summary>
        private void ucGridKeyValueBond_GridViewCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e) {

            BondPrimaryInfo bondInfo;
            if (this.m_BondPrimaryInfoSource == null
              || !this.m_BondPrimaryInfoSource.TryGetValue(this.buttonBondCode.Text.Trim(), out bondInfo)) {
                return;
            }
            if (bondInfo.BondType == CouponKind.FixedExercise) {
                ucGridKeyValueBond_GridViewCellValueChangedForFix(sender, e);
            }
            if (bondInfo.BondType == CouponKind.FloatExercise) {
                ucGridKeyValueBond_GridViewCellValueChangedForFloat(sender, e);
            }

        }

        /// <summary>
        /// Chooses editors for the key-value grid. Most cells get editors only in assumed mode. The
        /// remaining-years and days cells and the base-rate type always get one.
        /// </summary>
        private void ucGridKeyValueBond_GridViewCustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e) {
            BondPrimaryInfo bondInfo;
            if (this.m_BondPrimaryInfoSource == null
              || !this.m_BondPrimaryInfoSource.TryGetValue(this.buttonBondCode.Text.Trim(), out bondInfo)) {
                return;
            }
            // Fixed bonds in assumed mode get the frequency combo at row 4, column 1, numeric text
            // at rows 2–3, column 3, and date editors at rows 2–3, column 5.
            if (bondInfo.BondType == CouponKind.FixedExercise) {
                if (radioGroupBondInfo.SelectedIndex == 1) {
                    switch (e.Column.ColumnHandle) {
                        case 1:
                            if (e.RowHandle == 4) {
                                e.RepositoryItem = m_RepositoryFrequency;
                            }
                            break;
                        case 3:
                            if (e.RowHandle == 2 || e.RowHandle == 3) {
                                e.RepositoryItem = m_RepositoryText;
                            }
                            break;
                        case 5:
                            if (e.RowHandle == 2 || e.RowHandle == 3) {
                                e.RepositoryItem = m_RepositoryDate;
                            }
                            break;
                        default:
                            break;
                    }
                }
                // This memo assignment sits outside the mode check, so column 3 of rows 4 and 5
                // gets the read-only memo in both modes.
                if (e.Column.ColumnHandle == 3) {
                    if (e.RowHandle == 4 || e.RowHandle == 5) {
                        e.RepositoryItem = m_RepositoryMemoEx;
                    }
                }
            }
            if (bondInfo.BondType == CouponKind.FloatExercise) {
                // In assumed mode floating bonds also get numeric text at row 6, column 1, the
                // base-rate type combo at column 3, the term combo at column 4 and the
                // publication-day combo at column 5.
                if (radioGroupBondInfo.SelectedIndex == 1) {
                    switch (e.Column.ColumnHandle) {
                        case 1:
                            if (e.RowHandle == 4) {
                                e.RepositoryItem = m_RepositoryFrequency;
                            }
                            if (e.RowHandle == 6) {
                                e.RepositoryItem = m_RepositoryText;
                            }
                            break;
                        case 3:
                            if (e.RowHandle == 2) {
                                e.RepositoryItem = m_RepositoryText;
                            }
                            if (e.RowHandle == 6) {
                                e.RepositoryItem = m_RepositoryBaseRate;
                            }
                            break;
                        case 4:
                            if (e.RowHandle == 6) {
                                e.RepositoryItem = m_RepositorySubBaseRate;
                            }
                            break;
                        case 5:
                            if (e.RowHandle == 2 || e.RowHandle == 3) {
                                e.RepositoryItem = m_RepositoryDate;
                            }
                            if (e.RowHandle == 6) {
                                e.RepositoryItem = m_RepositoryShibor;
                            }
                            break;
                        default:
                            break;
                    }
                } else {
                    // In original mode the cell at row 6, column 5 shows its text in the read-only
                    // memo.
                    if (e.Column.ColumnHandle == 5 && e.RowHandle == 6) {
                        e.RepositoryItem = m_RepositoryMemoEx;
                    }

                }
                // The base-rate combo is set for row 6, column 3 in both modes. In original mode
                // the showing-editor handler still keeps that cell closed.
                if (e.RowHandle == 6 && e.Column.ColumnHandle == 3) {
                    e.RepositoryItem = m_RepositoryBaseRate;
                }
            }
        }

        /// <summary>
        /// Editing is allowed only in assumed mode, except for the remaining cells in column 3
        /// (rows 4–5) for fixed bonds and the days cell in row 6 for floating bonds.
        /// </summary>
        private void ucGridKeyValueBond_GridViewShowingEditor(object sender, CancelEventArgs e) {
            BondPrimaryInfo bondInfo;
            if (this.m_BondPrimaryInfoSource == null
              || !this.m_BondPrimaryInfoSource.TryGetValue(this.buttonBondCode.Text.Trim(), out bondInfo)) {
                return;
            }
            if (bondInfo.BondType == CouponKind.FixedExercise) {
                int columnHandle = this.ucGridKeyValueBond.GridFocusedColumnIndex;
                int rowHandle = this.ucGridKeyValueBond.GridFocusedRowIndex;
                // Original mode blocks every fixed-bond cell except the override below.
                if (radioGroupBondInfo.SelectedIndex == 0) {
                    e.Cancel = true;
                } else {
                    // Assumed mode allows columns 3 and 5 of rows 2–3, and column 1 of row 4.
                    switch (rowHandle) {
                        case 2:
                        case 3:
                            if (columnHandle != 3 && columnHandle != 5) {
                                e.Cancel = true;
                            }
                            break;
                        case 4:
                            if (columnHandle != 1) {
                                e.Cancel = true;
                            }
                            break;
                        default:
                            e.Cancel = true;
                            break;
                    }
                }
                //含权基本信息剩余天数、剩余年限特殊处理
                if (columnHandle == 3) {
                    // Setting e.Cancel to false here overrides either mode, so these two cells
                    // open their read-only memo even in original mode.
                    if (rowHandle == 4 || rowHandle == 5) {
                        e.Cancel = false;
                    }
                }
            }
            if (bondInfo.BondType == CouponKind.FloatExercise) {
                int columnHandle = this.ucGridKeyValueBond.GridFocusedColumnIndex;
                int rowHandle = this.ucGridKeyValueBond.GridFocusedRowIndex;
                if (radioGroupBondInfo.SelectedIndex == 0) {
                    e.Cancel = true;
                    // In original mode only the cell at row 6, column 5 opens, showing its memo.
                    if (columnHandle == 5 && rowHandle == 6) {
                        e.Cancel = false;
                    }
                } else {
                    switch (rowHandle) {
                        case 2://起息日期、利率允许编辑
                            // Returning leaves e.Cancel false, which allows the editor to open.
                            if (columnHandle == 3) {
                                return;
                            } else {
                                if (columnHandle == 5) {
                                    return;
                                } else {
                                    e.Cancel = true;
                                    break;
                                }
                            }
                        case 3:
                            if (columnHandle == 5) {
                                return;
                            } else {
                                e.Cancel = true;
                                break;
                            }
                        case 4:
                            if (columnHandle == 1) {
                                return;
                            } else {
                                e.Cancel = true;
                                break;
                            }
                        case 6:
                            // The type text decides which term and day choices apply. Columns 0
                            // and 2 of row 6 stay closed.
                            string baseRateType = ucGridKeyValueBond.GridGetRowCellValue(6, 3).ToString();
                            if (columnHandle == 0 || columnHandle == 2) {
                                e.Cancel = true;
                            }
                            // The term choices depend on the chosen base-rate type. An unknown
                            // type blocks editing.
                            if (columnHandle == 4 && !string.IsNullOrEmpty(baseRateType)) {
                                // The term list is rebuilt on every open, so it always matches the
                                // current type.
                                this.m_RepositorySubBaseRate.Items.Clear();
                                RateType rt = this.GetRateType(baseRateType);
                                switch (rt) {
                                    case RateType.SevenDayRepoFixedRate:
                                        this.m_RepositorySubBaseRate.Items.AddRange(new object[] { "FR001", "FR007", "FR014" });
                                        break;
                                    case RateType.SevenDayRepoRate:
                                        this.m_RepositorySubBaseRate.Items.AddRange(new object[] { "B0", "B_1W", "B_2W", "B_3W", "B_1M", "B_2M", "B_3M", "B_4M", "B_5M", "B_6M", "B_7M", "B_8M", "B_9M", "B_10M", "B_11M", "B_12M", "B1W", "B2W", "B3W", "B1M", "B2M", "B3M", "B4M", "B5M", "B6M", "B7M", "B8M", "B9M", "B10M", "B11M", "B12M" });
                                        break;
                                    case RateType.Shibor:
                                        this.m_RepositorySubBaseRate.Items.AddRange(new object[] { "O/N", "1W", "2W", "1M", "3M", "6M", "9M", "1Y" });
                                        break;
                                    case RateType.LiborUsd:
                                        this.m_RepositorySubBaseRate.Items.AddRange(new object[] { "1W", "2W", "1M", "2M", "3M", "4M", "5M", "6M", "7M", "8M", "9M", "10M", "11M", "1Y" });
                                        break;
                                    default:
                                        e.Cancel = true;
                                        break;
                                }
                            }
                            // Publication days can be edited only for the Shibor type.
                            if (columnHandle == 5 && !string.IsNullOrEmpty(baseRateType)) {
                                // Any type other than Shibor cancels and returns. With an empty
                                // type, nothing here cancels the editor.
                                e.Cancel = false;
                                RateType rt = this.GetRateType(baseRateType);
                                if (rt != RateType.Shibor) {
                                    e.Cancel = true;
                                    return;
                                }
                            }
                            break;
                        default:
                            e.Cancel = true;
                            break;
                    }
                }
            }
        }



        /// <summary>
        /// Recomputes linked cash-flow cells. A column 1 (cash) edit sets the column 2 rate using
        /// the frequency read from key-value row 6, column 1. A column 3 (base rate) edit adds
        /// column 4 and divides by the frequency in row 4, column 1. Values are stored as doubles
        /// here, not as f4 text.
        /// </summary>
        private void ucGridTableEditBond_GridViewCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e) {
            if (e.Column.ColumnHandle == 1) {//修改Coupon
                double frequency = this.GetFrequency(this.ucGridKeyValueBond.GridGetRowCellValue(6, 1).ToString());
                double value = double.Parse(e.Value.ToString()) * frequency;
                // Same cash-to-rate rule as the fixed branch above: the rate is the cash times the
                // frequency, and the last row drops 100 principal first.
                if (e.RowHandle == this.m_CurrentBondCashFlowSourceNew.Rows.Count - 1) {
                    value = (double.Parse(e.Value.ToString()) - 100) * frequency;
                }
                if (this.m_CurrentBondCashFlowSourceNew != null) {
                    this.m_CurrentBondCashFlowSourceNew.Rows[e.RowHandle][e.Column.ColumnHandle] = e.Value;
                    this.m_CurrentBondCashFlowSourceNew.Rows[e.RowHandle][e.Column.ColumnHandle + 1] = value;
                }
                this.m_GridTableCashFlow.GridSetRowCellValue(e.RowHandle, e.Column.ColumnHandle + 1, value);
                // Either edit marks the flows as edited.
                this.m_AssumedFlowCashChanged = true;
            }
            if (e.Column.ColumnHandle == 3) {
                double frequency = this.GetFrequency(this.ucGridKeyValueBond.GridGetRowCellValue(4, 1).ToString());
                double coupon = double.Parse(e.Value.ToString());
                double fixedRate = double.Parse(this.m_GridTableCashFlow.GridGetRowCellValue(e.RowHandle, 4).ToString());
                double value = coupon + fixedRate;
                double couponRate = value / frequency;
                // Same rate-to-cash rule as the floating branch above: the cash is the rate
                // divided by the frequency, and the last row adds 100 principal.
                if (e.RowHandle == this.m_CurrentBondCashFlowSourceNew.Rows.Count - 1) {
                    couponRate = value / frequency + 100;
                }
                this.m_CurrentBondCashFlowSourceNew.Rows[e.RowHandle][e.Column.ColumnHandle] = e.Value;
                this.m_CurrentBondCashFlowSourceNew.Rows[e.RowHandle][1] = couponRate;
                this.m_CurrentBondCashFlowSourceNew.Rows[e.RowHandle][2] = value;
                this.m_GridTableCashFlow.GridSetRowCellValue(e.RowHandle, 1, couponRate);
                this.m_GridTableCashFlow.GridSetRowCellValue(e.RowHandle, 2, value);
                this.m_AssumedFlowCashChanged = true;
            }
        }



        private void ucGridVerticalBond_GridCustomDrawRowValueCell(object sender, CustomDrawRowValueCellEventArgs e) {
            // Row 0, the bond name, uses the header colour. Rows 1–2 are coloured as editable in
            // every record, and rows 4, 5, 8 and 10 only in the simulation record.
            switch (e.Row.Index) {
                case 0:
                    e.Appearance.BackColor = GridColor.GridHeaderBackColor;
                    break;
                case 1:
                case 2:
                    e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                    e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    break;
                case 4:
                case 5:
                case 8:
                case 10:
                    if (e.RecordIndex == 4) {
                        e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                        e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    }
                    break;


            }
            // Numeric cell text is reformatted with N4 in the current culture, so 101.25 shows
            // "101.2500". Dates and labels do not parse and keep their own text.
            float numValue = 0;
            if (e.CellValue != null && float.TryParse(e.CellValue.ToString(), out numValue)) {
                e.CellText = numValue.ToString("N4", System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
            }
            // Non-members see a lock image over the value rows. The offset of one cell width to
            // the left places it over the preceding record's cell.
            if (!Authentication.IsDebtMember) {
                Image image = Resources.lockImage;
                if (e.Row.Index > 3 && (e.RecordIndex == 1 || e.RecordIndex == 2)) {
                    // Example: a cell at X 200 with width 129 and a 16-pixel image gives x = 200 −
                    // 64 − 8 = 128, which centres the image on the previous cell. The white fill
                    // covers that previous cell, so records 0 and 1 are hidden, matching the
                    // records that get the hover hint.
                    int x = e.Bounds.X - e.Bounds.Width / 2 - image.Size.Width / 2;
                    int y = e.Bounds.Y + (e.Bounds.Height - image.Size.Height) / 2;
                    e.Graphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White),
                      e.Bounds.X - e.Bounds.Width, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                    // The image is drawn at 16×16 whatever its own size is.
                    e.Graphics.DrawImage(image, x, y, 16, 16);
                }
            }
        }

        /// <summary>
        /// Colours the key-value grid: editable cells in assumed mode, and the caption columns in
        /// header colour.
        /// </summary>
        private void ucGridKeyValueBond_GridViewCustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e) {
            BondPrimaryInfo bondInfo;
            if (this.m_BondPrimaryInfoSource == null
              || !this.m_BondPrimaryInfoSource.TryGetValue(this.buttonBondCode.Text.Trim(), out bondInfo)) {
                return;
            }
            if (bondInfo.BondType == CouponKind.FixedExercise) {
                if (radioGroupBondInfo.SelectedIndex == 1) {
                    switch (e.RowHandle) {
                        case 2:
                        case 3:
                            if (e.Column.ColumnHandle == 3 || e.Column.ColumnHandle == 5) {
                                e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                                e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                            }
                            break;
                        case 4:
                            if (e.Column.ColumnHandle == 1) {
                                e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                                e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                            }
                            break;
                    }
                }

                // Columns 0, 2 and 4 get the header colour in both modes.
                if (e.Column.ColumnHandle == 0 || e.Column.ColumnHandle == 2 || e.Column.ColumnHandle == 4) {
                    e.Appearance.BackColor = GridColor.GridHeaderBackColor;
                }
            }
            if (bondInfo.BondType == CouponKind.FloatExercise) {
                if (e.Column.ColumnHandle == 0 || e.Column.ColumnHandle == 2 || e.Column.ColumnHandle == 4) {
                    e.Appearance.BackColor = GridColor.GridHeaderBackColor;
                }
                if (radioGroupBondInfo.SelectedIndex == 1) {
                    switch (e.RowHandle) {
                        case 2:
                            if (e.Column.ColumnHandle == 3 || e.Column.ColumnHandle == 5) {
                                e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                                e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                            }
                            break;
                        case 3:
                            if (e.Column.ColumnHandle == 5) {
                                e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                                e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                            }
                            break;
                        case 4:
                            if (e.Column.ColumnHandle == 1) {
                                e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                                e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                            }
                            break;
                        case 6:
                            if (e.Column.ColumnHandle == 1 || e.Column.ColumnHandle == 3 || e.Column.ColumnHandle == 4 || e.Column.ColumnHandle == 5) {
                                e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                                e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                            }
                            break;
                    }
                }

                // The value at row 6, column 5 is shown without decimals when it is numeric.
                if (e.Column.ColumnHandle == 5 && e.RowHandle == 6) {
                    float v = 0;
                    if (e.CellValue != null && float.TryParse(e.CellValue.ToString(), out v)) {
                        e.DisplayText = v.ToString("F0");
                    }

                }
            }
            // For every bond kind, the value at row 5, column 5 is shown without decimals, so 12.6
            // shows "13".
            if (e.Column.ColumnHandle == 5 && e.RowHandle == 5) {
                float v = 0;
                if (e.CellValue != null && float.TryParse(e.CellValue.ToString(), out v)) {
                    e.DisplayText = v.ToString("F0");
                }
            }
            // Row 0, column 1 shows its raw text, bypassing any display format.
            if (e.Column.ColumnHandle == 1 && e.RowHandle == 0) {
                e.DisplayText = e.CellValue.ToString();
            }
        }

        /// <summary>
        /// Attached only while assumed mode is on. It colours the column the user may edit: column
        /// 1 for fixed bonds and column 3 for every other kind.
        /// </summary>
        private void ucGridTableEditBond_GridViewCustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e) {
            if (m_CurrentBondPrimaryInfo != null) {
                if (m_CurrentBondPrimaryInfo.BondType == CouponKind.FixedExercise) {
                    if (e.Column.ColumnHandle == 1) {
                        e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                        e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    }
                } else {
                    if (e.Column.ColumnHandle == 3) {
                        e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                        e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    }
                }
            }
        }

        private void buttonBondCode_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) {
            // The manual import dialog is modal. After OK, the first column of the first row of
            // the chosen view is taken as the code.
            ImportByManual form = new TorroVan.BlockDetails.ImportByManual();
            form.OImportByManualControl.OEBlockCategoryCode = EBlockCategory.Bond;
            form.ShowDialog();
            if (form.DialogResult == System.Windows.Forms.DialogResult.OK && form.OImportByManualControl.CurrentSectorView != null) {
                DataTable dt = form.OImportByManualControl.CurrentSectorView.ToTable();
                if (dt != null && dt.Rows.Count > 0) {
                    // The box is set with the assistant handler detached, and then the bond is
                    // switched.
                    this.buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
                    this.buttonBondCode.Text = dt.Rows[0][0].ToString();
                    this.buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;

                    this.BondCodeSelectedChanged();

                    // The detail panel keeps the previous code as its history before moving to the
                    // new one.
                    this._comprenhensDetail.HistroyEmCode = _comprenhensDetail.CurrentEmCode;
                    this._comprenhensDetail.CurrentEmCode = buttonBondCode.Text.Trim();
                    this._comprenhensDetail.RefreshData();
                }
            }
            // The dialog is disposed after every use, whatever the result.
            form.Dispose();
        }

        private void buttonSaveResult_Click(object sender, EventArgs e) {
            // The result table is created on the first save, with one column per key of the spec.
            // The captions are not used here.
            if (this.m_CalculateResultDataSource == null) {
                this.m_CalculateResultDataSource = new DataTable();
                Dictionary<string, string> columnKeyValue = CommonHelper.SplitString("Column2|结算日期,Column3|代码,Column4|简称,Column6|交易日期,Column7|清算速度,Column9|净价,Column10|全价,Column11|应计利息,Column5|到期年限,Column12|收益率,Column13|行权到期年限,Column14|赎回/回售收益率,Column15|有效久期,Column16|有效凸性,Column18|基点价值,Column20|付息频率,Column21|票面利率,Column22|起息日期,Column23|到期日期", ',', '|');
                foreach (string key in columnKeyValue.Keys) {
                    this.m_CalculateResultDataSource.Columns.Add(key);
                }
            }
            SaveCalculateResult();
        }

        private void AddEvent() {
            if (_comprenhensDetail.CalculateResultView == null) {
                return;
            }
            // Attached once, when the detail panel raises AddEvent. The menu handler itself keeps
            // items from being added twice.
            _comprenhensDetail.CalculateResultView.GridPopupMenuShowing += new UCGridTableView.GridPopupMenuShowingHandler(ucGridCalculateResult_GridPopupMenuShowing);
        }

        /// <summary>
        /// The menu items are added only when the menu is empty, so they are not added again each
        /// time it opens.
        /// </summary>
        private void ucGridCalculateResult_GridPopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e) {
            // Items are added only to an empty menu.
            if (e.Menu != null && e.Menu.Items.Count < 1) {
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("导出", new EventHandler(ucGridCalculateResult_Export)));
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("删除", new EventHandler(ucGridCalculateResult_DeleteRow)));
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("清空", new EventHandler(ucGridCalculateResult_ClearRows)));
            }
        }

        private void ucGridCalculateResult_Export(object sender, EventArgs e) {
            if (this._comprenhensDetail.CalculateResultView == null) {
                return;
            }
            // The export name is passed through ReName before it is used as both the view name and
            // the file name.
            string tableName = "试算结果.xls";
            tableName = CommonHelper.ReName(tableName);
            this._comprenhensDetail.CalculateResultView.GridView.Name = tableName;
            // The exported view is the detail panel's result view, under the renamed file name.
            DraviNix.ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(this._comprenhensDetail.CalculateResultView.GridView, tableName);
        }

        private void ucGridCalculateResult_DeleteRow(object sender, EventArgs e) {
            if (this._comprenhensDetail.CalculateResultView == null) {
                return;
            }
            int[] selectRows = _comprenhensDetail.CalculateResultView.GridGetSelectedRows();
            if (selectRows != null && selectRows.Length > 0) {
                // Rows are removed from the highest selected index down. Removing lower indices
                // first would shift the rows that are still to be removed.
                for (int i = selectRows.Length - 1; i > -1; i--) {
                    this.m_CalculateResultDataSource.Rows.RemoveAt(selectRows[i]);
                }
            }
        }

        private void ucGridCalculateResult_ClearRows(object sender, EventArgs e) {
            // All saved rows are removed only after the user confirms with OK.
            DialogResult dinfo = app.ShowMessageBox("债券计算器", "确定要删除所有已存结果吗?", MessageBoxButtonType.OKCancel, MessageBoxFormType.QueryHandle);
            if (dinfo == System.Windows.Forms.DialogResult.OK) {
                this.m_CalculateResultDataSource.Rows.Clear();
            }
        }

        #region ISecurityCallBack
        /// <summary>
        /// Updates the code box without reopening the assistant, moves the detail panel to the new
        /// code, then switches the bond.
        /// </summary>
        public void SecurityCallBack(LanraVel.Security security) {
            // The assistant calls back here with the chosen security. The box is updated with its
            // handler detached, so the assistant does not open again.
            LogWriter.Write("综合分析含期权债券", "键盘精灵回调", LogScope.block_20080601);
            this.buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
            this.buttonBondCode.Text = security.EmCode;
            this.buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;

            this._comprenhensDetail.HistroyEmCode = _comprenhensDetail.CurrentEmCode;
            this._comprenhensDetail.CurrentEmCode = buttonBondCode.Text.Trim();
            this._comprenhensDetail.RefreshData();

            // The bond switch runs after the detail panel has moved, so the panel refreshes even
            // when the code is not in the cache.
            this.BondCodeSelectedChanged();
        }
        #endregion

        /// <summary>
        /// Forwards key presses to the assistant. Any exception is logged, and the key is otherwise
        /// ignored.
        /// </summary>
        private void buttonBondCode_KeyDown(object sender, KeyEventArgs e) {
            try {
                IApp app = ServiceHelper.GetService<IApp>();
                SecuAsstAPI.KeyDownEvent(this.buttonBondCode, e);
            } catch (Exception err) {
                LogWriter.Write("债券行情", "获取债券代码发生错误：" + err.Message + "\r\n" + err.StackTrace, LogScope.block_20080601);
            }

        }

        /// <summary>
        /// On the cash-flow tab in assumed mode, the edited copy is reused unless bond terms
        /// changed. Otherwise the flows are requested again from the assumed terms.
        /// </summary>
        private void xtraTabBondInfo_TabPageSelectionChanged(EMTabPageChangedEventArgs e) {
            if (this.xtraTabBondInfo.SelectedTabPageIndex == 1) {
                if (this.m_CurrentBondPrimaryInfo == null) {
                    return;
                }
                // Fixed bonds edit cash column 1, and floating bonds edit base-rate column 3.
                int columnHandle = 1; RepositoryItemTextEdit editor = m_RepositoryText;
                if (m_CurrentBondPrimaryInfo != null
                   && this.m_CurrentBondPrimaryInfo.BondType == CouponKind.FloatExercise) {
                    columnHandle = 3;
                    editor = m_RepositoryFloatingText;
                }
                if (radioGroupBondInfo.SelectedIndex == 1) {
                    // The edited copy is reused only when it exists and no term has changed since
                    // it was made.
                    if (m_CurrentBondCashFlowSourceNew != null && !this.m_UpdateFlowCash) {
                        this.m_GridTableCashFlow.GridColumnEditControl(true, columnHandle, editor);
                    } else {
                        BondPrimaryInfo bondInfo;
                        if (this.m_BondPrimaryInfoSource == null
                           || !this.m_BondPrimaryInfoSource.TryGetValue(this.buttonBondCode.Text.Trim(), out bondInfo)) {
                            return;
                        }
                        string command = string.Empty;
                        //含权固定利率
                        if (bondInfo.BondType == CouponKind.FixedExercise) {
                            // Example: coupon 4.50 with frequency 2 gives "rpt
                            // name=AssumedCashFlow emCode=<code> rate=4.5 startDate=<yyyyMMdd>
                            // dueDate=<yyyyMMdd> freq=2". Blank or invalid cells are left out, but
                            // freq is sent in every case.
                            string rate = this.ucGridKeyValueBond.GridGetRowCellValue(3, 3).ToString();//发行利率
                            string s = this.ucGridKeyValueBond.GridGetRowCellValue(2, 5).ToString();//起息日期
                            string d = this.ucGridKeyValueBond.GridGetRowCellValue(3, 5).ToString();//到期日期
                            double frequency = this.GetFrequency(this.ucGridKeyValueBond.GridGetRowCellValue(4, 1).ToString());//付息频率
                            command = "rpt name=AssumedCashFlow";
                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat("emCode={0}", this.m_CurrentBondPrimaryInfo.BondCode);
                            if (CommonHelper.JudgeStringValidity(rate)) {
                                sb.AppendFormat(" rate={0}", double.Parse(rate));
                            }
                            if (CommonHelper.JudgeStringValidity(s)) {
                                sb.AppendFormat(" startDate={0}", System.DateTime.Parse(s).ToString("yyyyMMdd"));
                            }
                            if (CommonHelper.JudgeStringValidity(d)) {
                                sb.AppendFormat(" dueDate={0}", System.DateTime.Parse(d).ToString("yyyyMMdd"));
                            }
                            sb.AppendFormat(" freq={0}", frequency);
                            command = command + " " + sb.ToString();
                            // In RefreshDataSource the reply replaces the edited copy and clears
                            // both change flags.
                            Requestor.AsyncBindDataSource<DataTable>(command, RefreshDataSource, "Bond", null, "--", "f4");
                        }
                        //含权浮动利率
                        if (bondInfo.BondType == CouponKind.FloatExercise) {
                            string rate = this.ucGridKeyValueBond.GridGetRowCellValue(3, 3).ToString();//票面利率
                            string s = this.ucGridKeyValueBond.GridGetRowCellValue(2, 5).ToString();//起息日期
                            string d = this.ucGridKeyValueBond.GridGetRowCellValue(3, 5).ToString();//到期日期
                            double frequency = this.GetFrequency(this.ucGridKeyValueBond.GridGetRowCellValue(4, 1).ToString());//付息频率
                            string term = this.ucGridKeyValueBond.GridGetRowCellValue(6, 4).ToString();//期限
                            string offerDay = this.ucGridKeyValueBond.GridGetRowCellValue(6, 5).ToString();//发布日
                            string spread = this.ucGridKeyValueBond.GridGetRowCellValue(6, 1).ToString();
                            // Floating bonds send the same terms plus spread, rateType (the enum's
                            // integer value), term and offerDays when those cells hold values.
                            command = "rpt name=AssumedCashFlow";
                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat("emCode={0}", this.m_CurrentBondPrimaryInfo.BondCode);
                            if (CommonHelper.JudgeStringValidity(rate)) {
                                sb.AppendFormat(" rate={0}", double.Parse(rate));
                            }
                            if (CommonHelper.JudgeStringValidity(s)) {
                                sb.AppendFormat(" startDate={0}", System.DateTime.Parse(s).ToString("yyyyMMdd"));
                            }
                            if (CommonHelper.JudgeStringValidity(d)) {
                                sb.AppendFormat(" dueDate={0}", System.DateTime.Parse(d).ToString("yyyyMMdd"));
                            }
                            sb.AppendFormat(" freq={0}", frequency);
                            if (CommonHelper.JudgeStringValidity(spread)) {
                                sb.AppendFormat(" spread={0}", spread);
                            }
                            if (!string.IsNullOrEmpty(this.ucGridKeyValueBond.GridGetRowCellValue(6, 3).ToString())) {
                                RateType rt = this.GetRateType(this.ucGridKeyValueBond.GridGetRowCellValue(6, 3).ToString());
                                sb.AppendFormat(" rateType={0}", (int)rt);
                            }
                            if (!string.IsNullOrEmpty(term)) {
                                sb.AppendFormat(" term={0}", term);
                            }
                            if (!string.IsNullOrEmpty(offerDay)) {
                                sb.AppendFormat(" offerDays={0}", offerDay);
                            }
                            command = command + " " + sb.ToString();
                            Requestor.AsyncBindDataSource<DataTable>(command, RefreshDataSource, "Bond", null, "--", "f4");
                            return;
                        }
                    }
                } else {
                    // Original mode locks the column and requests the server flows again.
                    this.m_GridTableCashFlow.GridColumnEditControl(false, columnHandle, editor);
                    this.DataBindGridBondCashFlow(m_CurrentBondPrimaryInfo, false);
                }
            }
        }

        /// <summary>
        /// A fresh assumed flow table replaces the edited copy and clears both change flags. A null
        /// reply keeps the old state.
        /// </summary>
        private void RefreshDataSource(DataTable dtSource) {
            if (this.InvokeRequired) {
                base.Invoke(new UpdateDataSource(RefreshDataSource), new object[] { dtSource });
                return;
            }
            if (dtSource != null) {
                // The grid is bound to the reply itself, which then serves as the edited copy.
                this.m_GridTableCashFlow.GridRefreshDataSource(dtSource);
                this.m_CurrentBondCashFlowSourceNew = dtSource;
                this.m_UpdateFlowCash = false;
                this.m_AssumedFlowCashChanged = false;
            }
        }

        /// <summary>
        /// The calculate button always uses the non-row path: date from row 3 and key
        /// "balanceDate". The reply updates record 4.
        /// </summary>
        private void buttonCalculate_Click(object sender, EventArgs e) {
            // CalculateSimulationAnalysis returns null when no bond is selected, and the command
            // is then sent on its own.
            String condation = this.CalculateSimulationAnalysis(-1, null);
            String command = "rpt name=ExerciseMock";

            string condationModel = String.Empty;
            if (!string.IsNullOrEmpty(condation)) {
                condationModel = command + " " + condation;
            } else {
                condationModel = command;
            }
            Requestor.AsyncBindDataSource<DataTable>(condationModel, BindCalculateDataForGrid, "Bond", null, "--", "f4");
        }

        #region 债券通
        /// <summary>
        /// The box is cleared for typing. Leaving it empty restores the old code.
        /// </summary>
        private void buttonBondCode_Properties_Click(object sender, EventArgs e) {
            // Remembers the code before clearing the box for typing.
            oldValue = buttonBondCode.Text;
            buttonBondCode.Text = string.Empty;
        }

        private void buttonBondCode_Properties_Leave(object sender, EventArgs e) {
            if (string.IsNullOrEmpty(buttonBondCode.Text)) {
                // The old code is restored with the assistant handler detached, so no popup opens.
                this.buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
                this.buttonBondCode.Text = oldValue;
                this.buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;
            }
        }
        #endregion

        private void BindCalculateDataForGrid(DataTable dtSource) {

            // Marshals the simulation reply to Update on the UI thread.
            UpdateDataSource myDelegate = new UpdateDataSource(Update);
            base.Invoke(myDelegate, new object[] { dtSource });

        }

        private void Update(DataTable dtSource) {

            // Only record 4 is written, and columnIndex 0 keeps both date columns as the user set
            // them, while columns 4–13 are overwritten.
            UpdateGridDataSource(4, 0, dtSource);

            this.ucGridVerticalBond.GridRefreshDataSource(m_IncludingBondDataSource);
        }

        #region 释放资源
        /// <summary>
        /// Each member is disposed and nulled. Any exception is logged rather than rethrown.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The data tables and editors this control owns are released first, then the designer
            // controls, then the components container and the base class.
            try {
                if (this._comprenhensDetail != null) {
                    _comprenhensDetail.Dispose();
                    _comprenhensDetail = null;
                }

                if (this._comprenhensDetail != null) {
                    this.m_BondPrimaryInfoSource = null;
                }
                if (this.m_CurrentBondInfoSource != null) {
                    this.m_CurrentBondInfoSource.Dispose();
                    this.m_CurrentBondInfoSource = null;
                }
                if (this.m_CurrentBondCashFlowSource != null) {
                    this.m_CurrentBondCashFlowSource.Dispose();
                    this.m_CurrentBondCashFlowSource = null;
                }
                if (this.m_CurrentBondCashFlowSourceNew != null) {
                    this.m_CurrentBondCashFlowSourceNew.Dispose();
                    this.m_CurrentBondCashFlowSourceNew = null;
                }
                if (this.m_IncludingBondDataSource != null) {
                    this.m_IncludingBondDataSource.Dispose();
                    this.m_IncludingBondDataSource = null;
                }
                if (this.m_CalculateResultDataSource != null) {
                    this.m_CalculateResultDataSource.Dispose();
                    this.m_CalculateResultDataSource = null;
                }
                if (this.m_CalculateAssumedCondition != null) {
                    this.m_CalculateAssumedCondition = null;
                }
                if (this.m_RateTypeList != null) {
                    this.m_RateTypeList = null;
                }
                if (this.m_GridTableCashFlow != null) {
                    this.m_GridTableCashFlow.Dispose();
                    this.m_GridTableCashFlow = null;
                }
                if (this.m_RepositoryText != null) {
                    this.m_RepositoryText.Dispose();
                    this.m_RepositoryText = null;
                }
                if (this.m_RepositoryFloatingText != null) {
                    this.m_RepositoryFloatingText.Dispose();
                    this.m_RepositoryFloatingText = null;
                }
                if (this.m_RepositoryCheck4 != null) {
                    this.m_RepositoryCheck4.Dispose();
                    this.m_RepositoryCheck4 = null;
                }
                if (this.m_RepositoryCheck5 != null) {
                    this.m_RepositoryCheck5.Dispose();
                    this.m_RepositoryCheck5 = null;
                }
                if (this.m_RepositoryCheck8 != null) {
                    this.m_RepositoryCheck8.Dispose();
                    this.m_RepositoryCheck8 = null;
                }
                if (this.m_RepositoryCheck10 != null) {
                    this.m_RepositoryCheck10.Dispose();
                    this.m_RepositoryCheck10 = null;
                }
                if (this.m_RepositoryComboBox != null) {
                    this.m_RepositoryComboBox.Dispose();
                    this.m_RepositoryComboBox = null;
                }
                if (this.m_RepositoryComboChinaBond != null) {
                    this.m_RepositoryComboChinaBond.Dispose();
                    this.m_RepositoryComboChinaBond = null;
                }
                if (this.m_RepositoryDate != null) {
                    this.m_RepositoryDate.Dispose();
                    this.m_RepositoryDate = null;
                }
                if (this.m_RepositoryFrequency != null) {
                    this.m_RepositoryFrequency.Dispose();
                    this.m_RepositoryFrequency = null;
                }
                if (this.m_RepositoryBaseRate != null) {
                    this.m_RepositoryBaseRate.Dispose();
                    this.m_RepositoryBaseRate = null;
                }
                if (this.m_RepositoryShibor != null) {
                    this.m_RepositoryShibor.Dispose();
                    this.m_RepositoryShibor = null;
                }
                if (this.m_RepositorySubBaseRate != null) {
                    this.m_RepositorySubBaseRate.Dispose();
                    this.m_RepositorySubBaseRate = null;
                }
                if (this.m_RepositoryMemoEx != null) {
                    this.m_RepositoryMemoEx.Dispose();
                    this.m_RepositoryMemoEx = null;
                }
                if (this.m_BondInfoHeadList != null) {
                    this.m_BondInfoHeadList = null;
                }
                if (this.splitContainerControl2 != null)
                    this.splitContainerControl2.Dispose();
                if (this.splitContainerControl1 != null)
                    this.splitContainerControl1.Dispose();
                if (this.buttonCalculate != null)
                    this.buttonCalculate.Dispose();
                if (this.buttonSaveResult != null)
                    this.buttonSaveResult.Dispose();
                if (this.buttonBondCode != null)
                    this.buttonBondCode.Dispose();
                if (this.labelControl1 != null)
                    this.labelControl1.Dispose();
                if (this.xtraTabBondInfo != null)
                    this.xtraTabBondInfo.Dispose();
                if (this.xtraTabPage1 != null)
                    this.xtraTabPage1.Dispose();
                if (this.xtraTabPageCashFlow != null)
                    this.xtraTabPageCashFlow.Dispose();
                if (this.radioGroupBondInfo != null)
                    this.radioGroupBondInfo.Dispose();
                if (this.xtraTabControl2 != null)
                    this.xtraTabControl2.Dispose();
                if (this.xtraTabPage3 != null)
                    this.xtraTabPage3.Dispose();
                if (this.ucGridDayPriceDetial != null)
                    this.ucGridDayPriceDetial.Dispose();
                if (this.xtraTabPage4 != null)
                    this.xtraTabPage4.Dispose();
                if (this.ucGridDayQuotation != null)
                    this.ucGridDayQuotation.Dispose();
                if (this.xtraTabPage5 != null)
                    this.xtraTabPage5.Dispose();
                if (this.ucGridDayTurnoverDetial != null)
                    this.ucGridDayTurnoverDetial.Dispose();
                if (this.xtraTabPage6 != null)
                    this.xtraTabPage6.Dispose();
                if (this.ucGridMonthHistoryPrice != null)
                    this.ucGridMonthHistoryPrice.Dispose();
                if (this.xtraTabPage7 != null)
                    this.xtraTabPage7.Dispose();
                if (this.ucGridMonthDayQuotation != null)
                    this.ucGridMonthDayQuotation.Dispose();
                if (this.xtraTabPage8 != null)
                    this.xtraTabPage8.Dispose();
                if (this.ucGridMonthTurnoverDetial != null)
                    this.ucGridMonthTurnoverDetial.Dispose();
                if (this.xtraTabPage9 != null)
                    this.xtraTabPage9.Dispose();
                if (this.ucGridCalculateResult != null)
                    this.ucGridCalculateResult.Dispose();
                if (this.panel3 != null)
                    this.panel3.Dispose();
                if (this.panel2 != null)
                    this.panel2.Dispose();
                if (this.panel1 != null)
                    this.panel1.Dispose();
                if (this.ucGridKeyValueBond != null)
                    this.ucGridKeyValueBond.Dispose();
                if (this.ucGridVerticalBond != null)
                    this.ucGridVerticalBond.Dispose();
                if (this.toolTipController1 != null)
                    this.toolTipController1.Dispose();
                // components is disposed only when disposing is true.
                if (disposing && (components != null)) {
                    components.Dispose();
                }
                base.Dispose(disposing);
            } catch (Exception ex) {
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.block_20080601);
            }

        }
        #endregion

        /// <summary>
        /// Signature of BondTypeChanged. The bond-info handler also uses it to Invoke
        /// SetucGridKeyValueBond.
        /// </summary>
        public delegate void BondTypeChangedHandler(BondPrimaryInfo bondInfo);

        /// <summary>
        /// Used by the Load handler to Invoke FirstLoadIncludingBond.
        /// </summary>
        private delegate void ComprehensiveAnalysisIncludingBondDelegate();

        /// <summary>
        /// Matches the parameters of CreateControl.
        /// </summary>
        private delegate void CreateControlDelegate(IList<string> columnList, IList<string> fieldList);
    }
}
