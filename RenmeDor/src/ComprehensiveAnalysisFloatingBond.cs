/*
 * Drives a floating-rate bond analysis panel built from four grids: a vertical grid of four
 * analysis records (valuation, historical, instant, simulation) across sixteen pricing fields, a
 * key-value grid of basic bond data, a cash-flow grid, and a detail panel of saved results. Load
 * builds the grids and the detail panel, then runs FirstLoadFloatingBond, which picks a bond,
 * builds the record table and sends the first InitAnalysis and BasicInfo requests. Edits in the
 * vertical grid send FloatSlimAnalysis or FloatMock requests, and their replies are merged back
 * through UpdateGridDataSource on the UI thread. In assumed mode, key-value and cash-flow edits go
 * into m_CalculateAssumedCondition and two flags, which decide what CalculateSimulationAnalysis
 * sends.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using System.IO;
using System.Data.SqlClient;
using System.Data.OleDb;
using DevExpress.XtraVerticalGrid.Rows;
using SolveZa;
using EmGraph.Inside;
using DraviNix;
using System.Windows;
using CyriTo;
using System.Diagnostics;
using LanraVel;

using ZenraBex;
using DevExpress.XtraGrid.Columns;
using TorroVan.BlockDetails;

namespace RenmeDor
{   
    public partial class ComprehensiveAnalysisFloatingBond : XtraUserControl,PriroVel.ISecurityCallBack
    {
        /// <summary>
        /// Host service, used for the config directory in GetDefaultData and for the confirmation
        /// box in ucGridCalculateResult_ClearRows.
        /// </summary>
        IApp app = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// Raised by BondCodeSelectedChanged when the chosen code is not a floating-coupon bond,
        /// passing that bond's info; the code box is put back to the current bond before the event
        /// fires.
        /// </summary>
        public event BondTypeChangedHandler BondTypeChanged;
        /// <summary>
        /// Set to false at the end of FirstLoadFloatingBond, so that setup runs only once per
        /// control instance.
        /// </summary>
        private bool m_FirstLoadInterface = true;
        /// <summary>
        /// Twenty-one captions in the same order as the columns DataBindGridBondBaseInfo requests
        /// (emCode through benchRateDes), so the key-value grid can pair caption i with column i of
        /// m_CurrentBondInfoSource.
        /// </summary>
        private string[] m_BondInfoHeadList = StringHelper.SplitString("代码,发行年限,发行日期,简称,发行量(亿),上市日期,债券类型,发行价格,起息日期,上市市场,票面利率(%),到期日期,付息频率,担保人,剩余年限,债券评级,担保方式,剩余天数,固定利差(%),基础利率(%),基础利率说明", ',');
        /// <summary>
        /// Hint settings filled once in Load and shown by GridControl_MouseMove over the cells
        /// drawn with a lock for non-members.
        /// </summary>
        DevExpress.Utils.ToolTipControllerShowEventArgs tArgs = new DevExpress.Utils.ToolTipControllerShowEventArgs();
        /// <summary>
        /// Code text saved when the code box is clicked and emptied;
        /// buttonBondCode_Properties_Leave restores it if the box is left empty.
        /// </summary>
        string oldValue = string.Empty;

        /// <summary>
        /// Saved-results panel placed in the lower split area. It is created in Load, so
        /// FirstLoadFloatingBond and every code-change path that sets its codes must run after
        /// Load.
        /// </summary>
        private ComprenhensDetail _comprenhensDetail;
        /// <summary>
        /// Bond infos keyed by code text, taken from CacheBondInfo in FirstLoadFloatingBond and
        /// used to look up a typed or picked code.
        /// </summary>
        private Dictionary<string, BondPrimaryInfo> m_BondPrimaryInfoSource;
        /// <summary>
        /// Bond whose code goes into every request. When it is null, the request builders either
        /// fall back to a fixed default code or return an empty parameter string.
        /// </summary>
        private BondPrimaryInfo m_CurrentBondPrimaryInfo;
        /// <summary>
        /// One-row basic-info table from the BasicInfo reply, reformatted in place by
        /// UpdateBindData. Its columns follow the requested list, e.g. 8 start date, 10 coupon, 11
        /// due date, 12 frequency, 19 comma-separated base-rate text.
        /// </summary>
        private DataTable m_CurrentBondInfoSource;
        /// <summary>
        /// Cash flow as last returned by the server; it is never edited.
        /// </summary>
        private DataTable m_CurrentBondCashFlowSource;
        /// <summary>
        /// Working copy bound to the cash-flow grid. Base-rate edits in assumed mode land here, so
        /// m_CurrentBondCashFlowSource keeps the received values.
        /// </summary>
        private DataTable m_CurrentBondCashFlowSourceNew;
        /// <summary>
        /// Four rows, one per analysis record (valuation, historical, instant, simulation), and one
        /// column per vertical-grid field. Grid field r of record c is stored at Rows[c][r].
        /// </summary>
        private DataTable m_FloatingBondDataSource;
        /// <summary>
        /// Saved results. Created on the first save with 21 text columns, and capped in
        /// SaveCalculateResult.
        /// </summary>
        private DataTable m_CalculateResultDataSource;
        /// <summary>
        /// Maps each rate type to its display name, built from the enum cache. GetRateType searches
        /// it by name, and m_RepositoryBaseRate lists its values as choices.
        /// </summary>
        private Dictionary<RateType, string> m_RateTypeList;
        /// <summary>
        /// True when assumed inputs changed since the assumed cash flow was last requested. The
        /// cash-flow tab then re-requests the flow, and CalculateSimulationAnalysis sends the
        /// condition list rather than edited cash flows.
        /// </summary>
        private bool m_UpdateFlowCash;
        /// <summary>
        /// True once a base rate was edited in the cash-flow grid. Together with m_UpdateFlowCash
        /// being false, it makes CalculateSimulationAnalysis send the edited cash flows.
        /// </summary>
        private bool m_AssumedFlowCashChanged;
        /// <summary>
        /// Assumed-mode overrides keyed by request parameter name (startDate, dueDate, freq, rate,
        /// spread, rateType, term, offerDays), each appended as ' key=value'. Created in
        /// FirstLoadFloatingBond and cleared whenever the bond or the mode changes.
        /// </summary>
        private Dictionary<string, string> m_CalculateAssumedCondition;
        private string m_BaseRateItem;
        private string m_BaseRateSubItem;
        /// <summary>
        /// Numeric f4 editor, used for the price and yield inputs of the simulation record and for
        /// several assumed-mode key-value cells.
        /// </summary>
        private RepositoryItemTextEdit m_RepositoryText;
        /// <summary>
        /// Same settings as m_RepositoryText, but used for the base-rate column of the cash-flow
        /// grid.
        /// </summary>
        private RepositoryItemTextEdit m_RepositoryFloatingText;
        /// <summary>
        /// Check editors for fields 5 (net price), 6 (full price) and 8 (yield) of the simulation
        /// record. A non-null ValueChecked marks which of the three is the calculation input, and
        /// the handlers keep at most one of them set.
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheck5;
        private RepositoryItemCheckEdit m_RepositoryCheck6;
        private RepositoryItemCheckEdit m_RepositoryCheck8;
        private RepositoryItemComboBox m_RepositoryComboBox;
        private RepositoryItemComboBox m_RepositoryComboChinaBond;
        private RepositoryItemDateEdit m_RepositoryDate;
        private RepositoryItemComboBox m_RepositoryFrequency;
        private RepositoryItemComboBox m_RepositoryBaseRate;
        private RepositoryItemComboBox m_RepositoryShibor;
        private RepositoryItemComboBox m_RepositorySubBaseRate;
        private RepositoryItemMemoExEdit m_RepositoryMemoEx;

        public ComprehensiveAnalysisFloatingBond()
        {
            InitializeComponent();
            this.BorderStyle = BorderStyle.None;
            // Set once here, before Load builds the key-value grid; the designer layout must
            // already exist.
            ucGridKeyValueBond.GridViewIsEdit = true;
        }
        /// <summary>
        /// 设置分析浮动债数据源
        /// </summary>
        private void SetFloatingBondAnalysisGridSource(IList<string> fieldList, IList<string> rowList)
        {
            // Columns are created only on the first call. Later calls reuse them
            // (BondCodeSelectedChanged passes a null fieldList), so the first call must supply
            // fieldList.
            if (m_FloatingBondDataSource == null)
            {
                m_FloatingBondDataSource = new DataTable();
                for (int i = 0; i < fieldList.Count; i++)
                {
                    DataColumn dc = new DataColumn(fieldList[i]);
                    dc.ColumnName = fieldList[i];
                    m_FloatingBondDataSource.Columns.Add(dc);
                }
            }
            // Existing records are dropped and rebuilt, so each call resets every analysis value
            // to '--' until the InitAnalysis reply arrives.
            m_FloatingBondDataSource.Rows.Clear();

            for (int i = 0; i < rowList.Count; i++)
            {
                DataRow row = m_FloatingBondDataSource.NewRow();
                for (int j = 0; j < m_FloatingBondDataSource.Columns.Count; j++)
                {
                    // Column 0 takes the record label, column 1 the trade date and column 2 the
                    // clearing choice. Every later field starts as the '--' placeholder.
                    switch (j)
                    {
                        case 0:
                            row[j] = rowList[i];
                            break;
                        case 1:
                            // Records 0 and 1 (valuation and historical) start on yesterday's
                            // date; the instant and simulation records start on today.
                            if (i == 0 || i == 1)
                            {
                                row[j] = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                row[j] = DateTime.Today.ToString("yyyy-MM-dd");
                            }
                            break;
                        case 2:
                            // Record 0 starts as 日间估值, one of the two valuation choices of
                            // m_RepositoryComboChinaBond. The others start as T+1, one of the two
                            // choices of m_RepositoryComboBox.
                            if (i == 0)
                            {
                                row[j] = "日间估值";
                            }
                            else
                            {
                                row[j] = "T+1";
                            }
                            break;
                        default:
                            row[j] = "--";
                            break;
                    }
                }
                m_FloatingBondDataSource.Rows.Add(row);
            }

            // The InitAnalysis reply is merged from record 0 onward by UpdateGrid. Without a
            // current bond, the request uses the fixed default code.
            if (m_CurrentBondPrimaryInfo != null)
            {
                string name = "rpt name=InitAnalysis";
                string columns = "emCode=" + m_CurrentBondPrimaryInfo.BondCode + " type=1";
                string sendStr = string.Empty;
                // columns always holds at least the code and type, so the first branch is the one
                // taken.
                if (!string.IsNullOrEmpty(columns))
                {
                    sendStr = name + " " + columns;
                }
                else
                {
                    sendStr = name;
                }
                Requestor.AsyncBindDataSource<DataTable>(sendStr, BindataForGrid, "Bond", null, "--", "f4");
            }
            else
            {
                string sendStr = "rpt name=InitAnalysis emCode=110313.IB type=1";
                Requestor.AsyncBindDataSource<DataTable>(sendStr, BindataForGrid, "Bond", null, "--", "f4");
            }
        }        
        /// <summary>
        /// 获取债券基本资料和行情分析结果
        /// </summary>
        /// <param name="dtResult"></param>
        private void BindataForGrid(DataTable dtResult)
        {
            // Replies can arrive on another thread. Invoke runs UpdateGrid on the control's thread
            // and blocks until it finishes.
            UpdateDataSource update = new UpdateDataSource(UpdateGrid);
            this.Invoke(update, new object[] { dtResult });
        }
        private void UpdateGrid(DataTable dtResult)
        {
            // A null reply falls back to the XML defaults. The merge call after it then does
            // nothing, because UpdateGridDataSource requires a non-null, non-empty table.
            if (dtResult == null)
            {
                GetDefaultData();
                ucGridVerticalBond.GridRefreshDataSource(m_FloatingBondDataSource);
            }
            // -1 writes reply row i into record i starting from record 0, including both date
            // fields of each record.
            UpdateGridDataSource(-1, -1, dtResult);
            // A null sender makes the hidden-editor handler act as if field 5 of the simulation
            // record were focused, which selects net price as the calculation input.
            ucGridVerticalBond_GridHiddenEditor(null, null);
        }
        /// <summary>
        /// 行情分析复选框
        /// </summary>
        /// <param name="value"></param>
        /// <param name="description"></param>
        /// <param name="itemCheck"></param>
        /// <returns></returns>
        private RepositoryItemCheckEdit GetRepositoryItemCheck(object value, string description, RepositoryItemCheckEdit itemCheck)
        {
            // An existing item is reused, so its caption and checked value change in place; only a
            // null argument creates a new item.
            if (itemCheck == null)
            {
                itemCheck = new RepositoryItemCheckEdit();
                itemCheck.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
                itemCheck.GlyphAlignment = DevExpress.Utils.HorzAlignment.Near;
            }
            // If the text parses as a number, the caption shows it with four decimals and group
            // separators, e.g. '1234.5' shows as '1,234.5000' in a culture using comma grouping.
            // Otherwise the text itself, such as '--', is used.
            description = CommonHelper.DoubleTryParser(description, "f4");
            float shortRate = 0;
            if (float.TryParse(description, out shortRate))
            {
                itemCheck.Caption = shortRate.ToString("N4");
            }
            else
            {
                itemCheck.Caption = description;
            }
            // ValueChecked is the cell value passed in, so passing null leaves this box unmarked
            // in the exclusive-choice logic.
            itemCheck.ValueChecked = value;
            return itemCheck;
        }
        /// <summary>
        /// 初始化基准利率列表
        /// </summary>
        private void InitializeRepositoryItem()
        {
            // Filled before the combo editors because m_RepositoryBaseRate copies its values as
            // choices.
            m_RateTypeList = new Dictionary<RateType, string>();
            foreach (int item in EnumHelper.GetCachedDictionary(typeof(RateType)).Keys)
            {
                RateType type = (RateType)item;
                m_RateTypeList.Add(type, EnumHelper.GetCachedDictionary(typeof(RateType))[(int)type].Value);
            }

            #region
            m_RepositoryText = new RepositoryItemTextEdit();
            m_RepositoryText.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            m_RepositoryText.Mask.EditMask = "f4";
            m_RepositoryText.Mask.UseMaskAsDisplayFormat = true;
            // Validating restores the previous value when the text is emptied, so these cells
            // cannot be left blank.
            m_RepositoryText.Validating += m_RepositoryText_Validating;
            
            //现金流基础利率
            m_RepositoryFloatingText = new RepositoryItemTextEdit();
            m_RepositoryFloatingText.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            m_RepositoryFloatingText.Mask.EditMask = "f4";
            m_RepositoryFloatingText.Mask.UseMaskAsDisplayFormat = true;
            m_RepositoryFloatingText.Validating += m_RepositoryText_Validating;

            m_RepositoryDate = new RepositoryItemDateEdit();
            m_RepositoryDate.Mask.UseMaskAsDisplayFormat = true;
            m_RepositoryDate.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            m_RepositoryDate.Mask.EditMask = "yyyy-MM-dd";
            m_RepositoryDate.PopupResizeMode = DevExpress.XtraEditors.Controls.ResizeMode.FrameResize;
            m_RepositoryDate.Validating += new CancelEventHandler(m_RepositoryDate_Validating);            
            m_RepositoryComboBox = new RepositoryItemComboBox();
            m_RepositoryComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // Clearing choices for records 1 to 3. Record 0 gets m_RepositoryComboChinaBond
            // instead, as chosen in ucGridVerticalBond_GridCustomRecordCellEdit.
            m_RepositoryComboBox.Items.AddRange(new string[] { "T+1", "T+0" });

            // The three boxes start unmarked with caption '--'. Real captions come from
            // SetGridVerticalBondShowEditor once the grid holds values.
            m_RepositoryCheck5 = GetRepositoryItemCheck(null, "--", null);            
            
            m_RepositoryCheck6 = GetRepositoryItemCheck(null, "--", null);

            m_RepositoryCheck8 = GetRepositoryItemCheck(null, "--", null);

            m_RepositoryComboChinaBond = new RepositoryItemComboBox();
            m_RepositoryComboChinaBond.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            m_RepositoryComboChinaBond.Items.AddRange(new string[] { "日终估值", "日间估值" });
            //付息频率
            m_RepositoryFrequency = new RepositoryItemComboBox();
            m_RepositoryFrequency.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // Frequency choices are the display texts of DataConst.FrequencyDict; GetFrequency
            // maps a chosen text back to its key.
            foreach (string item in DataConst.FrequencyDict.Values)
            {
                m_RepositoryFrequency.Items.Add(item);
            }
            //基准利率
            m_RepositoryBaseRate = new RepositoryItemComboBox();
            m_RepositoryBaseRate.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            m_RepositoryBaseRate.Items.AddRange(m_RateTypeList.Values);
            
            //基准利率期限
            m_RepositorySubBaseRate = new RepositoryItemComboBox();
            // Left empty here. ucGridKeyValueBond_GridViewShowingEditor refills the list for the
            // current rate type each time the term cell opens.
            m_RepositorySubBaseRate.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            //Shibor报价天数
            m_RepositoryShibor = new RepositoryItemComboBox();
            m_RepositoryShibor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // Offer-day choices, used only for Shibor; the showing-editor handler keeps this cell
            // closed for every other rate type.
            m_RepositoryShibor.Items.AddRange(new string[] {"0", "5", "10", "20"});

            #region
            //基准利率说明
            m_RepositoryMemoEx = new RepositoryItemMemoExEdit();
            // Read-only memo, opened in original mode only for cell (6,5), so long base-rate text
            // can be read but not changed.
            m_RepositoryMemoEx.ReadOnly = true;
            m_RepositoryMemoEx.ReadOnly = true;
            #endregion
            // An empty ContextMenu replaces the default menu of each text and date editor.
            m_RepositoryText.ContextMenu = new ContextMenu();
            m_RepositoryDate.ContextMenu = new ContextMenu();
            m_RepositoryFloatingText.ContextMenu = new ContextMenu();
            #endregion
        }
        private void m_RepositoryDate_Validating(object sender, CancelEventArgs e)
        {
            // Emptied text is replaced by OldEditValue; any other text is left to the date mask.
            if (string.IsNullOrEmpty(((DevExpress.XtraEditors.TextEdit)sender).Text))
            {
                ((DevExpress.XtraEditors.TextEdit)sender).Text = ((DevExpress.XtraEditors.BaseEdit)sender).OldEditValue.ToString();
            }
        }
        private void m_RepositoryText_Validating(object sender, CancelEventArgs e)
        {
            // Numeric cells follow the same rule: a blank entry reverts to the value held before
            // editing began.
            if (string.IsNullOrEmpty(((DevExpress.XtraEditors.TextEdit)sender).Text))
            {
                ((DevExpress.XtraEditors.TextEdit)sender).Text = ((DevExpress.XtraEditors.BaseEdit)sender).OldEditValue.ToString();
            }
        }
        /// <summary>
        /// 绑定Grid表格
        /// </summary>
        private void DataBindGridBondView()
        {
            //初始化表头.
            ucGridDayPriceDetial.CreateGridControl(GridShowStyle.BandGridView, "Column1|序号,Column2|报价方式,Column3|报价时间,Column4|报价方,今日报价^Column5|速度,Column6|面额(万元),Column7|净价,Column8|收益率(%),买入^Column9|净价差额,Column10|收益率差(BP),价差^Column11|收益率(%),Column12|净价,Column13|面额(万元),Column14|速度,卖出");
            //当日成交明细
            ucGridDayQuotation.CreateGridControl(GridShowStyle.BandGridView, "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|交易方式,Column5|最新净价,Column6|最新收益率,Column7|成交量(万元),Column8|涨跌幅(%),Column91|加权平均净价,Column9|加权平均收益率,Column10|开盘净价,Column11|最高净价,Column12|最低净价,Column13|开盘收益率,Column14|最高收益率,Column15|最低收益率,2012-04-05");
            //当日行情
            ucGridDayTurnoverDetial.CreateGridControl(GridShowStyle.GridView, "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|时间,Column5|交易方式,Column6|最新净价,Column7|最新收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率");
            //近一月历史价格
            ucGridMonthHistoryPrice.CreateGridControl(GridShowStyle.BandGridView, "Column1|序号,Column2|报价方式,Column3|报价日期,Column4|报价时间,Column5|报价方,报价^Column6|速度,Column7|面额(万元),Column8|净价,Column9|收益率(%),买入^Column10|净价差额,Column11|收益率差(BP),价差^Column12|收益率(%),Column13|净价,Column14|面额(万元),Column15|速度,卖出");
            //近一月行情 
            ucGridMonthDayQuotation.CreateGridControl(GridShowStyle.GridView, "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|成交日期,Column5|交易方式,Column6|收盘净价,Column7|收盘收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率,Column12|开盘净价,Column13|最高净价,Column14|最低净价,Column15|开盘收益率,Column16|最高收益率,Column17|最低收益率");
            //近一月成交明细
            ucGridMonthTurnoverDetial.CreateGridControl(GridShowStyle.GridView, "Column1|序号,Column2|债券代码,Column3|债券简称,Column41|成交日期,Column4|时间,Column5|交易方式,Column6|成交净价,Column7|成交收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率");

            // GridView is null from the designer until CreateGridControl runs, so these border
            // settings must follow the calls above.
            ucGridDayPriceDetial.GridView.BorderStyle = BorderStyles.NoBorder;
            ucGridDayQuotation.GridView.BorderStyle = BorderStyles.NoBorder;
            ucGridDayTurnoverDetial.GridView.BorderStyle = BorderStyles.NoBorder;
            ucGridMonthHistoryPrice.GridView.BorderStyle = BorderStyles.NoBorder;
            ucGridMonthDayQuotation.GridView.BorderStyle = BorderStyles.NoBorder;
            ucGridMonthTurnoverDetial.GridView.BorderStyle = BorderStyles.NoBorder;
            //计算结果比较
            ucGridCalculateResult.GridMultiSelect = true;
            // Multi-select, which ucGridCalculateResult_DeleteRow relies on for row selection,
            // plus a row indicator and fixed 100-pixel columns instead of auto width.
            ucGridCalculateResult.GridShowIndicator = true;
            ucGridCalculateResult.GridColumnAutoWidth = false;
            ucGridCalculateResult.GridColumnWidth = 100;
            // Column keys Column2 to Column23 (there is no Column8), in the same order in which
            // SaveCalculateResult fills rowTemp[0] to rowTemp[20].
            ucGridCalculateResult.CreateGridControl(GridShowStyle.GridView, "Column2|结算日期,Column3|代码,Column4|简称,Column5|剩余年限,Column6|交易日期,Column7|清算速度,Column9|净价,Column10|全价,Column11|应计利息,Column12|收益率(%),Column13|市场利差(%),Column14|有效利差(%),Column15|基础久期,Column16|利差久期,Column17|一年内久期,Column18|利差凸性,Column19|基点价值,Column20|付息频率,Column21|票面利率,Column22|起息日期,Column23|到期日期");
            ucGridCalculateResult.GridView.BorderStyle = BorderStyles.NoBorder;
        }
        /// <summary>
        /// 绑定债券基本资料
        /// </summary>
        /// <param name="bondInfo"></param>
        private void DataBindGridBondBaseInfo(BondPrimaryInfo bondInfo, bool isInitialize)
        {
            string strGenesis = string.Empty;
            // Every basic-info column is named in the request, so column positions in the reply
            // are fixed; m_BondInfoHeadList and UpdateBindData depend on these positions. Without
            // a bond, the fixed default code is requested.
            if (bondInfo != null)
            {
                strGenesis = "rpt name=BasicInfo" + " " + "emCode=" + bondInfo.BondCode + " " +"columns=emCode,issurePeriod,issureDate,bondName,issureVolume,marketDate,bondType,issurePrice,startDate,tradeMarket,couponRate,dueDate,frequency,guarantor,remainYears,bondRating,guarantyWay,remainDays,benchSpread,rateTermDay,benchRateDes";
                Requestor.AsyncBindDataSource<DataTable>(strGenesis, BindataForGridBondBaseInfo, "Bond", null, "--", "f4");
            }
            else
            {
                strGenesis = "rpt name=BasicInfo emCode=110313.IB columns=emCode,issurePeriod,issureDate,bondName,issureVolume,marketDate,bondType,issurePrice,startDate,tradeMarket,couponRate,dueDate,frequency,guarantor,remainYears,bondRating,guarantyWay,remainDays,benchSpread,rateTermDay,benchRateDes";
                Requestor.AsyncBindDataSource<DataTable>(strGenesis, BindataForGridBondBaseInfo, "Bond", null, "--", "f4");
            }
            LogWriter.Write("综合分析浮息债", "取债券基本资料：" + strGenesis, LogScope.System);
        }
        private void BindataForGridBondBaseInfo(DataTable dtResult)
        {
            // Same marshalling as BindataForGrid: UpdateBindData runs on the control's thread and
            // the caller waits for it.
            UpdateDataSource update = new UpdateDataSource(UpdateBindData);
            this.Invoke(update, new object[] { dtResult });
        }
        private void UpdateBindData(DataTable dtResult)
        {
            try
            {
                // An empty reply keeps the previous table, which may be null, and runs the
                // formatting on it again; a non-empty reply replaces it.
                if (dtResult == null || dtResult.Rows.Count == 0)
                {
                    LogWriter.Write("综合分析浮息债", "债券基本资料为空", LogScope.System);
                    dtResult = m_CurrentBondInfoSource;
                }
                else
                {
                    m_CurrentBondInfoSource = dtResult;
                    LogWriter.Write("综合分析浮息债", "更新债券基本资料", LogScope.System);
                }
                #region
                double currentData = 1;
                if (m_CurrentBondInfoSource != null)
                {
                    // Columns 2, 5, 8 and 11 (issue, listing, start and due dates) are normalized
                    // to yyyy-MM-dd.
                    m_CurrentBondInfoSource.Rows[0][2] = CommonHelper.DateTimeTryParser(m_CurrentBondInfoSource.Rows[0][2], "yyyy-MM-dd");
                    m_CurrentBondInfoSource.Rows[0][5] = CommonHelper.DateTimeTryParser(m_CurrentBondInfoSource.Rows[0][5], "yyyy-MM-dd");
                    m_CurrentBondInfoSource.Rows[0][8] = CommonHelper.DateTimeTryParser(m_CurrentBondInfoSource.Rows[0][8], "yyyy-MM-dd");
                    m_CurrentBondInfoSource.Rows[0][11] = CommonHelper.DateTimeTryParser(m_CurrentBondInfoSource.Rows[0][11], "yyyy-MM-dd");

                    // Remaining years (column 14) is clamped at zero and shown with four decimals,
                    // e.g. -0.3 becomes '0.0000' and 2.71828 becomes '2.7183'. Text that is not
                    // valid shows '--'.
                    if (CommonHelper.JudgeStringValidity(m_CurrentBondInfoSource.Rows[0][14]))
                    {
                        currentData = double.Parse(m_CurrentBondInfoSource.Rows[0][14].ToString());
                        if (currentData < 0)
                        {
                            m_CurrentBondInfoSource.Rows[0][14] = "0.0000";
                        }
                        else
                        {
                            m_CurrentBondInfoSource.Rows[0][14] = currentData.ToString("f4");
                        }
                    }
                    else
                    {
                        m_CurrentBondInfoSource.Rows[0][14] = "--";
                    }

                    // Remaining days (column 17) is clamped the same way and rounded to whole
                    // days, e.g. 365.6 becomes '366' and -2 becomes '0'.
                    if (CommonHelper.JudgeStringValidity(m_CurrentBondInfoSource.Rows[0][17]))
                    {
                        currentData = double.Parse(m_CurrentBondInfoSource.Rows[0][17].ToString());
                        if (currentData < 0)
                        {
                            m_CurrentBondInfoSource.Rows[0][17] = "0";
                        }
                        else
                        {
                            m_CurrentBondInfoSource.Rows[0][17] = currentData.ToString("f0");
                        }
                    }
                    else
                    {
                        m_CurrentBondInfoSource.Rows[0][17] = "--";
                    }

                    // Issue term, issue volume, issue price, coupon and fixed spread are
                    // reformatted to four decimals.
                    m_CurrentBondInfoSource.Rows[0][1] = CommonHelper.DoubleTryParser(m_CurrentBondInfoSource.Rows[0][1], "f4");
                    m_CurrentBondInfoSource.Rows[0][4] = CommonHelper.DoubleTryParser(m_CurrentBondInfoSource.Rows[0][4], "f4");
                    m_CurrentBondInfoSource.Rows[0][7] = CommonHelper.DoubleTryParser(m_CurrentBondInfoSource.Rows[0][7], "f4");
                    m_CurrentBondInfoSource.Rows[0][10] = CommonHelper.DoubleTryParser(m_CurrentBondInfoSource.Rows[0][10], "f4");
                    m_CurrentBondInfoSource.Rows[0][18] = CommonHelper.DoubleTryParser(m_CurrentBondInfoSource.Rows[0][18], "f4");
                }
                string frequency = string.Empty;
                // The numeric frequency code in column 12 is replaced by its display text from
                // DataConst.FrequencyDict, the form that GetFrequency later maps back to a key.
                if (m_CurrentBondInfoSource != null && CommonHelper.JudgeStringValidity(m_CurrentBondInfoSource.Rows[0][12]))
                {
                    frequency = "--";
                    ZenraBex.DataConst.FrequencyDict.TryGetValue(Int32.Parse(m_CurrentBondInfoSource.Rows[0][12].ToString()), out frequency);
                    m_CurrentBondInfoSource.Rows[0][12] = frequency;
                }
                // The key-value grid is refilled from the reformatted table before SetBaseRate
                // writes into its row 6.
                ucGridKeyValueBond.RefreshDataSource(m_BondInfoHeadList, m_CurrentBondInfoSource, 6);
                SetBaseRate();
                if (m_CurrentBondInfoSource != null)
                {
                    // Row 0 of the vertical grid is its title row; its caption becomes the short
                    // name from column 3.
                    EditorRow bondName = ucGridVerticalBond.GridControl.Rows[0] as EditorRow;
                    bondName.Properties.Caption = m_CurrentBondInfoSource.Rows[0][3].ToString();
                }
                // The assumed-data option is enabled only when both the frequency cell (4,1) and
                // the coupon cell (3,3) hold valid values and the coupon is not zero; a coupon of
                // '0.0000' disables it.
                if (CommonHelper.JudgeStringValidity(new object[] { ucGridKeyValueBond.GridGetRowCellValue(4, 1), ucGridKeyValueBond.GridGetRowCellValue(3, 3) }))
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
                #endregion
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed. Steps already done stay applied, and the
                // remaining steps are skipped.
                LogWriter.Write("债券行情", "浮息债绑定债券基本资料发生错误：" + ex.Message + "\r\n" + ex.StackTrace,
                    LogScope.System);
            }
        }
        private void ucGridKeyValueBondCreateGridControl()
        {
            // Built from m_CurrentBondInfoSource as it is at Load time; later data reaches this
            // grid through RefreshDataSource calls in UpdateBindData and the mode handler.
            ucGridKeyValueBond.CreateGridControl(m_BondInfoHeadList, m_CurrentBondInfoSource, 6);
            ucGridKeyValueBond.GridView.BorderStyle = BorderStyles.NoBorder;            
        }
        /// <summary>
        /// 绑定债券现金流 
        /// </summary>
        /// <param name="bondInfo"></param>
        private void DataBindGridBondCashFlow(BondPrimaryInfo bondInfo)
        {            
            string[] tableHead = StringHelper.SplitString("现金流发生日,现金流,票面利率,基础利率,固定利差", ',');
            string[] fieldList = StringHelper.SplitString("Column0,Column1,Column2,Column3,Column4", ',');

            // isFloat=1 asks for the floating schedule. The reply goes to RefreshDataSource, which
            // keeps the received table and a working copy. Without a bond, an empty request text
            // is sent.
            if (bondInfo != null)
            {
                string strGenesis = string.Empty;
                #region
                string sendStr = "";
                sendStr = "rpt name=CashFlow";
                string columns = "emCode=" + bondInfo.BondCode + " isFloat=1";
                if (!string.IsNullOrEmpty(columns))
                {
                    sendStr = sendStr + " " + columns;
                }
                Requestor.AsyncBindDataSource<DataTable>(sendStr, RefreshDataSource, "Bond", null, "--", "f4");
                #endregion
            }
            else
            {
                string sendStr = "";
                Requestor.AsyncBindDataSource<DataTable>(sendStr, RefreshDataSource, "Bond", null, "--", "f4");
            }
        }
        /// <summary>
        /// 获取初始化数据
        /// </summary>
        private void GetDefaultData()
        {
            // Any read, parse or index error is swallowed. An error after table 0 is copied, e.g.
            // a file with fewer than four records, leaves m_FloatingBondDataSource replaced but
            // m_CurrentBondInfoSource unchanged.
            try
            {
                // Reads a DataSet from the config directory: table 0 holds the default analysis
                // records and table 1 the default basic info.
                string filePath = app.ConfigDir + "\\CashBond\\DispalyMainControl\\FloatBond.xml";
                if (File.Exists(filePath))
                {
                    DataSet ds = new DataSet();
                    ds.ReadXml(filePath);
                    m_FloatingBondDataSource = ds.Tables[0].Copy();

                    // Dates are refreshed as in SetFloatingBondAnalysisGridSource: records 0 and 1
                    // get yesterday and records 2 and 3 get today.
                    m_FloatingBondDataSource.Rows[0][1] = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                    m_FloatingBondDataSource.Rows[1][1] = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                    m_FloatingBondDataSource.Rows[2][1] = DateTime.Now.ToString("yyyy-MM-dd");
                    m_FloatingBondDataSource.Rows[3][1] = DateTime.Now.ToString("yyyy-MM-dd");

                    m_CurrentBondInfoSource = ds.Tables[1].Copy();
                }
            }
            catch (Exception)
            {
                //file read error...
            }
        }
        //绑定现金流数据
        private void RefreshDataSource(DataTable dtSource)
        {
            // Called from async replies; it re-enters itself on the UI thread and returns, so the
            // body always runs on that thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new UpdateDataSource(RefreshDataSource), new object[] { dtSource });
                return;
            }
            m_CurrentBondCashFlowSource = dtSource;
            if (m_CurrentBondCashFlowSource != null)
            {
                // The grid binds the copy, so base-rate edits never touch the received table. A
                // null reply clears both the table and the copy.
                m_CurrentBondCashFlowSourceNew = m_CurrentBondCashFlowSource.Copy();
            }
            else
            {
                m_CurrentBondCashFlowSourceNew = null;
            }
            ucGridTableEditBond.GridRefreshDataSource(m_CurrentBondCashFlowSourceNew);
        }
        /// <summary>
        /// 基础利率，基础利率取值说明初始化
        /// </summary>
        private void SetBaseRate()
        {
            #region
            // Assumed mode clears term (6,4) and offer days (6,5), then fills them from basic-info
            // column 19 split on commas: 'A,B,C' puts A in (6,3), B in (6,4) and C in (6,5).
            // Missing parts leave their cells empty.
            if (this.radioGroupBondInfo.SelectedIndex == 1)
            {
                ucGridKeyValueBond.GridSetRowCellValue(6, 4,string.Empty);
                ucGridKeyValueBond.GridSetRowCellValue(6, 5, string.Empty);

                //获取基础利率，基础利率取值说明
                if (m_CurrentBondInfoSource != null && m_CurrentBondInfoSource.Rows[0][19] != null)
                {
                    string[] benchInfo = m_CurrentBondInfoSource.Rows[0][19].ToString().Split(',');
                    if (benchInfo != null)
                    {
                        if (benchInfo != null && benchInfo.Length > 0)
                        {
                            ucGridKeyValueBond.GridSetRowCellValue(6, 3, benchInfo[0]);
                        }
                        if (benchInfo.Length > 1)
                        {
                            ucGridKeyValueBond.GridSetRowCellValue(6, 4, benchInfo[1]);
                        }
                        if (benchInfo.Length > 2)
                        {
                            ucGridKeyValueBond.GridSetRowCellValue(6, 5, benchInfo[2]);
                        }
                    }
                }
            }
            else
            {
                // Original mode writes only the first comma part, the base-rate name, to (6,3);
                // the other cells keep what the key-value refresh put there.
                if (m_CurrentBondInfoSource != null && m_CurrentBondInfoSource.Rows[0][19] != null)
                {
                    string[] benchInfo = m_CurrentBondInfoSource.Rows[0][19].ToString().Split(',');
                    if (benchInfo != null && benchInfo.Length > 0)
                    {
                        ucGridKeyValueBond.GridSetRowCellValue(6, 3, benchInfo[0]);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// 计算条件下发字符串
        /// </summary>
        /// <returns></returns>
        private string CalculateSimulationAnalysis(int rowIndexModify, string valueModify)
        {
            // Builds the FloatMock parameters for the simulation record (record 3). With no bond
            // it returns an empty string, and the callers then send the bare request name.
            if (m_CurrentBondPrimaryInfo == null)
            {
                return string.Empty;
            }

            bool isYiXiao = false;

            DateTime simula = DateTime.Now;
            // If the edited field is 1 or 2 (trade date or clearing speed), the trade date is sent
            // as 'date'; otherwise the settlement date in field 3 is sent as 'balanceDate'. The
            // chosen cell must parse as a date.
            if (rowIndexModify == 1 || rowIndexModify == 2)
            {
                simula = DateTime.Parse(ucGridVerticalBond.GridGetRowCell(1, 3).ToString());
                isYiXiao = true;
            }
            else
            {
                simula = DateTime.Parse(ucGridVerticalBond.GridGetRowCell(3, 3).ToString());
            }
            // Clearing speed in field 2: the text 'T+0' sends 0, and any other text sends 1.
            int tradeManner = 1;//1:T+1；0:T+0；
            if (ucGridVerticalBond.GridGetRowCell(2, 3).ToString() == "T+0")
            {
                tradeManner = 0;
            }          
            // The input defaults to net price (field 5, calcType 0). A marked full-price box
            // switches to field 6 (calcType 1), and a marked yield box to field 8 (calcType 2).
            // The yield check runs last, so it wins if both boxes were marked.
            string calcType = "0";
            string value = ucGridVerticalBond.GridGetRowCell(5, 3).ToString();           
            if (m_RepositoryCheck6.ValueChecked != null)
            {
                calcType = "1";
                value = ucGridVerticalBond.GridGetRowCell(6, 3).ToString();
            }
            if (m_RepositoryCheck8.ValueChecked != null)
            {
                calcType = "2";
                value = ucGridVerticalBond.GridGetRowCell(8, 3).ToString();
            }
            // A lone '-' cell is sent as 0.0.
            if (value == "-")
            {
                value = "0.0";
            }
            string preStr = "date"; if (!isYiXiao) preStr = "balanceDate";
            // Example: with the settlement-date path, T+1 and yield 3.5 marked, this gives
            // 'emCode=CODE balanceDate=yyyyMMdd tradeManner=1 calcType=2 value=3.5'.
            string data = "emCode=" + m_CurrentBondPrimaryInfo.BondCode + " " + preStr + "=" + simula.ToString("yyyyMMdd") + " tradeManner=" + tradeManner.ToString()
                                               + " calcType=" + calcType + " value=" + value;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(data);
            // In assumed mode ' assumed=' is appended with nothing after it; the ' key=value'
            // pairs or the startDate and cash list follow.
            if (this.radioGroupBondInfo.SelectedIndex == 1)
            {
                stringBuilder.Append(" assumed=");
            }
            // Condition-list branch, taken when inputs changed since the last cash-flow request or
            // when no cash flow was edited. With no conditions, only the base parameters are
            // returned, which drops the assumed marker as well.
            if (this.m_UpdateFlowCash || !this.m_AssumedFlowCashChanged)
            {
                if (m_CalculateAssumedCondition.Count > 0)
                {
                    foreach (string condition in m_CalculateAssumedCondition.Keys)
                    {
                        stringBuilder.AppendFormat(" {0}={1}", condition, m_CalculateAssumedCondition[condition]);
                    }
                }
                else
                {
                    return data;//不下发现金流
                }
            }//下发新的现金流
            else if (m_AssumedFlowCashChanged)
            {
                // Edited-cash-flow branch: rows dated after the settlement date are sent as
                // 'yyyyMMdd,cash,rate;' entries. The first such row is preceded once by startDate,
                // the latest row date strictly between the key-value start date (2,5) and the
                // settlement date seen up to that row.
                if (CommonHelper.JudgeStringValidity(ucGridVerticalBond.GridGetRowCell(3, 3)))
                {
                    DateTime dueDate = DateTime.Parse(ucGridVerticalBond.GridGetRowCell(3, 3).ToString());
                    if (m_CurrentBondCashFlowSourceNew != null && m_CurrentBondCashFlowSourceNew.Rows.Count > 0)
                    {
                        bool isTrue = true;
                        DateTime minDate = DateTime.Parse(ucGridKeyValueBond.GridGetRowCellValue(2, 5).ToString());
                        foreach (DataRow row in m_CurrentBondCashFlowSourceNew.Rows)
                        {
                            DateTime temp = DateTime.Parse(row[0].ToString());
                            if (temp < dueDate && temp > minDate)
                            {
                                minDate = temp;
                            }
                            if (temp > dueDate)
                            {
                                if (isTrue)
                                {
                                    stringBuilder.AppendFormat(" startDate={0}", minDate.ToString("yyyyMMdd"));
                                    stringBuilder.Append(" cashes=");
                                    isTrue = false;
                                }
                                // Trim('0') strips zeros from both ends of the text, e.g. '3.2500'
                                // is sent as '3.25'.
                                stringBuilder.AppendFormat("{0},{1},{2};", temp.ToString("yyyyMMdd"), row[1].ToString().Trim('0'), row[2].ToString().Trim('0'));
                            }
                        }
                    }
                }
            }
            else
            {
                return stringBuilder.ToString();
            }
            // Removes the ';' after the last cash entry.
            return stringBuilder.ToString().Trim(';');
        }
        /// <summary>
        /// 更新bom数据源
        /// </summary>
        /// <param name="dtSource"></param>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        private void UpdateGridDataSource(int rowIndex, int columnIndex, DataTable dtSource)
        {
            // rowIndex is the record to write, or -1 for every record from record 0; columnIndex
            // is the edited field. dtSource columns are 0 trade date, 1 settlement date, and 2 to
            // 13 for numeric fields 4 to 15.
            if (m_FloatingBondDataSource != null && m_FloatingBondDataSource.Rows.Count > rowIndex &&
                    dtSource != null && dtSource.Rows.Count > 0)
            {
                int rowCount = dtSource.Rows.Count;
                int changeRowIndex = rowIndex;
                if (rowIndex < 0)
                {
                    changeRowIndex = 0;
                }
                // Each reply row writes one record, so a reply of n rows fills n consecutive
                // records starting at changeRowIndex.
                for (int i = 0; i < rowCount; i++, changeRowIndex++)
                {
                    if (rowIndex < 0)
                    {
                        m_FloatingBondDataSource.Rows[changeRowIndex][1] = CommonHelper.DateTimeTryParser(dtSource.Rows[i][0], "yyyy-MM-dd");
                        m_FloatingBondDataSource.Rows[changeRowIndex][3] = CommonHelper.DateTimeTryParser(dtSource.Rows[i][1], "yyyy-MM-dd");
                    }
                    else
                    {
                        // After an edit, a trade-date change (field 1) refreshes both dates, a
                        // clearing or settlement change (field 2 or 3) refreshes only the
                        // settlement date, and other fields keep both.
                        // UpdateBindCalculateDataForGrid passes field 0, so only numbers change.
                        if (columnIndex == 1)
                        {
                            m_FloatingBondDataSource.Rows[changeRowIndex][1] = CommonHelper.DateTimeTryParser(dtSource.Rows[i][0], "yyyy-MM-dd");
                        }
                        if (columnIndex == 1 || columnIndex == 2 || columnIndex == 3)
                        {
                            m_FloatingBondDataSource.Rows[changeRowIndex][3] = CommonHelper.DateTimeTryParser(dtSource.Rows[i][1], "yyyy-MM-dd");
                        }
                    }

                    // Twelve numeric fields, from remaining years to basis-point value, are copied
                    // with four decimals.
                    m_FloatingBondDataSource.Rows[changeRowIndex][4] = CommonHelper.DoubleTryParser(dtSource.Rows[i][2], "f4");
                    m_FloatingBondDataSource.Rows[changeRowIndex][5] = CommonHelper.DoubleTryParser(dtSource.Rows[i][3], "f4");
                    m_FloatingBondDataSource.Rows[changeRowIndex][6] = CommonHelper.DoubleTryParser(dtSource.Rows[i][4], "f4");
                    m_FloatingBondDataSource.Rows[changeRowIndex][7] = CommonHelper.DoubleTryParser(dtSource.Rows[i][5], "f4");
                    m_FloatingBondDataSource.Rows[changeRowIndex][8] = CommonHelper.DoubleTryParser(dtSource.Rows[i][6], "f4");
                    m_FloatingBondDataSource.Rows[changeRowIndex][9] = CommonHelper.DoubleTryParser(dtSource.Rows[i][7], "f4");
                    m_FloatingBondDataSource.Rows[changeRowIndex][10] = CommonHelper.DoubleTryParser(dtSource.Rows[i][8], "f4");
                    m_FloatingBondDataSource.Rows[changeRowIndex][11] = CommonHelper.DoubleTryParser(dtSource.Rows[i][9], "f4");
                    m_FloatingBondDataSource.Rows[changeRowIndex][12] = CommonHelper.DoubleTryParser(dtSource.Rows[i][10], "f4");
                    m_FloatingBondDataSource.Rows[changeRowIndex][13] = CommonHelper.DoubleTryParser(dtSource.Rows[i][11], "f4");
                    m_FloatingBondDataSource.Rows[changeRowIndex][14] = CommonHelper.DoubleTryParser(dtSource.Rows[i][12], "f4");
                    m_FloatingBondDataSource.Rows[changeRowIndex][15] = CommonHelper.DoubleTryParser(dtSource.Rows[i][13], "f4");
                }

                ucGridVerticalBond.GridRefreshDataSource(m_FloatingBondDataSource);
            }
        }
        /// <summary>
        /// 获取付息频率枚举key值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private double GetFrequency(string value)
        {            
            // Reverse lookup of a display text. Text that is not found is parsed as a number, so
            // '2' gives 2, while unknown non-numeric text throws FormatException.
            foreach (int key in ZenraBex.DataConst.FrequencyDict.Keys)
            {
                if (ZenraBex.DataConst.FrequencyDict[key] == value)
                {
                    return key;
                }
            }            
            return double.Parse(value);
        }
        /// <summary>
        /// 债券代码改变
        /// </summary>
        private void BondCodeSelectedChanged()
        {
            // Empty code text is only logged.
            if (!String.IsNullOrEmpty(buttonBondCode.Text.Trim()))
            {
                BondPrimaryInfo bondInfo = null;
                // A code missing from the cache, or a null cache, is logged and leaves bondInfo
                // null, so nothing below runs.
                if (m_BondPrimaryInfoSource == null || !m_BondPrimaryInfoSource.TryGetValue(buttonBondCode.Text.Trim(), out bondInfo))
                {
                    if (m_BondPrimaryInfoSource == null)
                    {
                        LogWriter.Write("综合分析浮息债", "债券信息为空", LogScope.System);
                    }
                    else
                    {
                        LogWriter.Write("综合分析浮息债", "债券信息不包含此债券：" + buttonBondCode.Text.Trim() + ",债券总数：" + m_BondPrimaryInfoSource.Count, LogScope.System);
                    }
                }
                if (bondInfo != null)
                {
                    // Floating bonds are loaded here; other coupon kinds are handed on through
                    // BondTypeChanged.
                    if (bondInfo.BondType == CouponKind.Float)
                    {
                        // Resets to the info tab and original mode. Changing SelectedIndex can
                        // raise radioGroupBondInfo_SelectedIndexChanged, which clears the assumed
                        // conditions.
                        xtraTabBondInfo.SelectedTabPageIndex = 0;
                        this.radioGroupBondInfo.SelectedIndex = 0;                    
                        m_CurrentBondPrimaryInfo = bondInfo;
                        DataBindGridBondBaseInfo(bondInfo, false);
                        if (this.radioGroupBondInfo.SelectedIndex == 1)
                        {
                            DataBindGridBondCashFlow(bondInfo);
                        }

                        IList<string> rowList = StringHelper.SplitString("中债估值,历史分析,即时分析,模拟分析", ',');

                        // A null field list is passed because the record table already exists from
                        // FirstLoadFloatingBond. All records return to placeholders and a new
                        // InitAnalysis request is sent.
                        SetFloatingBondAnalysisGridSource(null, rowList);

                        // -1 with column 3 takes the default branch, which rebuilds the three
                        // check editors with captions from the reset cells.
                        SetGridVerticalBondShowEditor(-1, 3, null);
                        ucGridVerticalBond.GridRefreshDataSource(m_FloatingBondDataSource);
                        // DataBindGridBondBaseInfo is asynchronous, so the key-value grid may
                        // still show the previous bond here; UpdateBindData applies the same
                        // enable rule when the new data arrives.
                        if (CommonHelper.JudgeStringValidity(new object[] { ucGridKeyValueBond.GridGetRowCellValue(4, 1), ucGridKeyValueBond.GridGetRowCellValue(3, 3) }))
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
                    else
                    {
                        // The handler is detached while the text is reset to the current bond, so
                        // the reset does not reopen the security assistant.
                        buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
                        buttonBondCode.Text = m_CurrentBondPrimaryInfo.BondCode;
                        buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;
                        if (BondTypeChanged != null)
                        {
                            BondTypeChanged(bondInfo);
                        }
                    }
                    // Any found bond resets the assumed state: the cash flow is marked for
                    // re-request, no flows count as edited, and the conditions are emptied.
                    m_UpdateFlowCash = true;
                    m_AssumedFlowCashChanged = false;
                    m_CalculateAssumedCondition.Clear();
                }
            }
            else
            {
                LogWriter.Write("综合分析浮息债", "键盘精灵回调债券代码为空", LogScope.System);
            }
        }
        /// <summary>
        /// 保存当前计算结果
        /// </summary>
        private void SaveCalculateResult()
        {
            // Does nothing until buttonSaveResult_Click has created the table.
            if (m_CalculateResultDataSource != null)
            {
                DataRow rowTemp = m_CalculateResultDataSource.NewRow();
                if (m_CurrentBondPrimaryInfo != null)
                {
                    rowTemp[1] = m_CurrentBondPrimaryInfo.BondCode;
                    rowTemp[2] = ucGridKeyValueBond.GridGetRowCellValue(1, 1);
                }
                else
                {
                    rowTemp[1] = string.Empty;
                    rowTemp[2] = string.Empty;
                }

                // rowTemp takes the settlement date, code and short name, then fields 4, 1, 2 and
                // 5 to 15 of the simulation record, matching the result-grid column order.
                rowTemp[0] = ucGridVerticalBond.GridGetRowCell(3, 3);
                rowTemp[3] = ucGridVerticalBond.GridGetRowCell(4, 3);
                rowTemp[4] = ucGridVerticalBond.GridGetRowCell(1, 3);
                rowTemp[5] = ucGridVerticalBond.GridGetRowCell(2, 3);
                rowTemp[6] = ucGridVerticalBond.GridGetRowCell(5, 3);
                rowTemp[7] = ucGridVerticalBond.GridGetRowCell(6, 3);
                rowTemp[8] = ucGridVerticalBond.GridGetRowCell(7, 3);
                rowTemp[9] = ucGridVerticalBond.GridGetRowCell(8, 3);
                rowTemp[10] = ucGridVerticalBond.GridGetRowCell(9, 3);
                rowTemp[11] = ucGridVerticalBond.GridGetRowCell(10, 3);
                rowTemp[12] = ucGridVerticalBond.GridGetRowCell(11, 3);
                rowTemp[13] = ucGridVerticalBond.GridGetRowCell(12, 3);
                rowTemp[14] = ucGridVerticalBond.GridGetRowCell(13, 3);
                rowTemp[15] = ucGridVerticalBond.GridGetRowCell(14, 3);
                rowTemp[16] = ucGridVerticalBond.GridGetRowCell(15, 3);
                // Original mode takes frequency, coupon and dates from the basic-info table;
                // assumed mode takes them from the edited key-value cells (4,1), (3,3), (2,5) and
                // (3,5).
                if (this.radioGroupBondInfo.SelectedIndex == 0)
                {
                    rowTemp[17] = m_CurrentBondInfoSource.Rows[0][12];//付息频率
                    rowTemp[18] = m_CurrentBondInfoSource.Rows[0][10];//票面利率
                    rowTemp[19] = CommonHelper.DateTimeTryParser(m_CurrentBondInfoSource.Rows[0][8], "yyyy-MM-dd");//起息日期
                    rowTemp[20] = CommonHelper.DateTimeTryParser(m_CurrentBondInfoSource.Rows[0][11], "yyyy-MM-dd");//到期日
                }
                else
                {
                    rowTemp[17] = ucGridKeyValueBond.GridGetRowCellValue(4, 1);
                    rowTemp[18] = ucGridKeyValueBond.GridGetRowCellValue(3, 3);
                    rowTemp[19] = CommonHelper.DateTimeTryParser(ucGridKeyValueBond.GridGetRowCellValue(2, 5), "yyyy-MM-dd");
                    rowTemp[20] = CommonHelper.DateTimeTryParser(ucGridKeyValueBond.GridGetRowCellValue(3, 5), "yyyy-MM-dd");
                }             
                // A row whose 21 columns all match an existing row as text is not saved again, and
                // the panel is not refreshed.
                for (int i = 0; i < m_CalculateResultDataSource.Rows.Count; i++)
                {
                    if (m_CalculateResultDataSource.Rows[i][0].ToString() == rowTemp[0].ToString()
                        && m_CalculateResultDataSource.Rows[i][1].ToString() == rowTemp[1].ToString()
                        && m_CalculateResultDataSource.Rows[i][2].ToString() == rowTemp[2].ToString()
                        && m_CalculateResultDataSource.Rows[i][3].ToString() == rowTemp[3].ToString()
                        && m_CalculateResultDataSource.Rows[i][4].ToString() == rowTemp[4].ToString()
                        && m_CalculateResultDataSource.Rows[i][5].ToString() == rowTemp[5].ToString()
                        && m_CalculateResultDataSource.Rows[i][6].ToString() == rowTemp[6].ToString()
                        && m_CalculateResultDataSource.Rows[i][7].ToString() == rowTemp[7].ToString()
                        && m_CalculateResultDataSource.Rows[i][8].ToString() == rowTemp[8].ToString()
                        && m_CalculateResultDataSource.Rows[i][9].ToString() == rowTemp[9].ToString()
                        && m_CalculateResultDataSource.Rows[i][10].ToString() == rowTemp[10].ToString()
                        && m_CalculateResultDataSource.Rows[i][11].ToString() == rowTemp[11].ToString()
                        && m_CalculateResultDataSource.Rows[i][12].ToString() == rowTemp[12].ToString()
                        && m_CalculateResultDataSource.Rows[i][13].ToString() == rowTemp[13].ToString()
                        && m_CalculateResultDataSource.Rows[i][14].ToString() == rowTemp[14].ToString()
                        && m_CalculateResultDataSource.Rows[i][15].ToString() == rowTemp[15].ToString()
                        && m_CalculateResultDataSource.Rows[i][16].ToString() == rowTemp[16].ToString()
                        && m_CalculateResultDataSource.Rows[i][17].ToString() == rowTemp[17].ToString()
                        && m_CalculateResultDataSource.Rows[i][18].ToString() == rowTemp[18].ToString()
                        && m_CalculateResultDataSource.Rows[i][19].ToString() == rowTemp[19].ToString()
                        && m_CalculateResultDataSource.Rows[i][20].ToString() == rowTemp[20].ToString())
                    {
                        return;
                    }
                }
                //历史数据最大2000
                if (m_CalculateResultDataSource.Rows.Count <= 2000)
                {
                    // Rows are added while the count is at most 2000, so the table can reach 2001
                    // rows. After that a save is dropped, but the panel is still refreshed.
                    m_CalculateResultDataSource.Rows.Add(rowTemp);
                }
                // The whole table is handed to the detail panel after each save that passes the
                // duplicate check.
                _comprenhensDetail.CalculateResult(m_CalculateResultDataSource);
            }
        }
        /// <summary>
        /// 根据起始日期, 结束日期、付息周期计算浮动债现金流
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="dueDate"></param>
        /// <param name="frequency"></param>
        /// <returns></returns>
        private DataTable CalculateCashFlowDataSource(DateTime startDate, DateTime dueDate, int frequency, double interestRate
                                        , double basicRate, double fixedSpeed)
        {
            // The result takes its columns from the server cash flow when one exists, so that
            // table must have columns named date, cash, rate, basicRate and fixedSpeed; otherwise
            // a typed table with those names is built.
            DataTable dt = null;
            if (m_CurrentBondCashFlowSource != null)
            {
                dt = m_CurrentBondCashFlowSource.Clone();
            }
            else
            {
                dt = new DataTable();
                dt.Columns.Add("date", typeof(DateTime));
                dt.Columns.Add("cash", typeof(double));
                dt.Columns.Add("rate", typeof(double));
                dt.Columns.Add("basicRate", typeof(double));
                dt.Columns.Add("fixedSpeed", typeof(double));
            }

            int i = 0;
            // One row per coupon date, stepping 12/frequency months, each paying
            // interestRate/frequency. The first date on or after dueDate ends the loop with a row
            // dated dueDate paying the coupon plus 100. Example: rate 3.6 and frequency 4 pay
            // 0.9000 every 3 months and 100.9000 at maturity. frequency must be between 1 and 12;
            // integer division makes 5 step 2 months.
            while (true)
            {
                if (startDate >= dueDate)
                {
                    DataRow rowLast = dt.NewRow();
                    rowLast["date"] = dueDate;
                    rowLast["cash"] = ((interestRate / frequency) + 100).ToString("f4");
                    rowLast["rate"] = interestRate;
                    rowLast["basicRate"] = basicRate;
                    rowLast["fixedSpeed"] = fixedSpeed;
                    dt.Rows.Add(rowLast);
                    break;
                }
                else
                {
                    DataRow row = dt.NewRow();
                    row["date"] = startDate;
                    row["cash"] = ((interestRate / frequency)).ToString("f4");
                    row["rate"] = interestRate;
                    row["basicRate"] = basicRate;
                    row["fixedSpeed"] = fixedSpeed;
                    dt.Rows.Add(row);
                    startDate = startDate.AddMonths(12 / frequency);
                    i++;
                }
            }
            return dt;
        }
        /// <summary>
        /// 根据字符串获取利率类型枚举
        /// </summary>
        /// <param name="rateValue"></param>
        /// <returns></returns>
        private RateType GetRateType(string rateValue)
        {
            // SevenDayRepoRate is returned when no name matches, including for empty text.
            RateType rateType = RateType.SevenDayRepoRate;
            // Linear search by display name; a name not in the list keeps the default set above.
            foreach (RateType type in m_RateTypeList.Keys)
            {
                if (m_RateTypeList[type] == rateValue)
                {
                    rateType = type;
                    break;
                }
            }
            return rateType;
        }
        /// <summary>
        /// 设置编辑器属性
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        /// <param name="value"></param>
        private void SetGridVerticalBondShowEditor(int rowIndex, int columnIndex, string value)
        {
            // Does nothing until the vertical grid has a data source.
            if (ucGridVerticalBond.DataSource == null)
            {
                return;
            }

            switch (rowIndex)
            {
                // Fields 5, 6 and 8 of record 3 act like radio buttons: marking one sets its
                // ValueChecked to the value and clears the other two.
                case 5: if (columnIndex == 3)
                    {
                        m_RepositoryCheck5 = GetRepositoryItemCheck(value, value, m_RepositoryCheck5);
                        m_RepositoryCheck6.ValueChecked = null;
                        m_RepositoryCheck8.ValueChecked = null;
                    }
                    break;
                case 6: if (columnIndex == 3)
                    {
                        m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck6 = GetRepositoryItemCheck(value, value, m_RepositoryCheck6);
                        m_RepositoryCheck8.ValueChecked = null;
                    }
                    break;
                case 8: if (columnIndex == 3)
                    {
                        m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck6.ValueChecked = null;
                        m_RepositoryCheck8 = GetRepositoryItemCheck(value, value, m_RepositoryCheck8);
                    }
                    break;
                default:                    
                    // Any other field of record 3, or -1, rebuilds all three check editors as new
                    // items with captions from the current cells. A box that was marked stays
                    // marked, now carrying its new cell value.
                    if (columnIndex == 3)
                    {
                        string tempData = string.Empty;
                        if (ucGridVerticalBond.GridGetRowCell(5, 3) == null)
                        {
                            tempData = "--";
                        }
                        else
                        {
                            tempData = ucGridVerticalBond.GridGetRowCell(5, 3).ToString();
                        }
                        m_RepositoryCheck5 = GetRepositoryItemCheck(m_RepositoryCheck5.ValueChecked == null ? null : tempData, tempData, null);
                        if (ucGridVerticalBond.GridGetRowCell(6, 3) == null)
                        {
                            tempData = "--";
                        }
                        else
                        {
                            tempData = ucGridVerticalBond.GridGetRowCell(6, 3).ToString();
                        }
                        m_RepositoryCheck6 = GetRepositoryItemCheck(m_RepositoryCheck6.ValueChecked == null ? null : tempData, tempData, null);
                        if (ucGridVerticalBond.GridGetRowCell(8, 3) == null)
                        {
                            tempData = "--";
                        }
                        else
                        {
                            tempData = ucGridVerticalBond.GridGetRowCell(8, 3).ToString();
                        }
                        m_RepositoryCheck8 = GetRepositoryItemCheck(m_RepositoryCheck8.ValueChecked == null ? null : tempData, tempData, null);
                    }
                    break;
            }
        }
        /// <summary>
        /// 修改条件
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        private void AddCalculateAssumedCondition(string key, string value)
        {
            // Empty values are ignored, so clearing a cell neither removes nor overwrites a stored
            // condition.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            if (m_CalculateAssumedCondition == null)
            {
                m_CalculateAssumedCondition = new Dictionary<string, string>();
            }
            // A repeated key overwrites the old value, so each parameter is sent once with its
            // latest value.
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
        /// Public entry for switching bonds from outside. The handler is detached so that setting
        /// the text does not open the security assistant.
        /// </summary>
        public void ModifyCurrentBondInfo(BondPrimaryInfo bondInfo)
        {
            if (bondInfo != null)
            {
                buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
                buttonBondCode.Text = bondInfo.BondCode;
                BondCodeSelectedChanged();
                // Assigned after BondCodeSelectedChanged, so the passed object replaces whatever
                // that call stored, even when the cache holds the same code.
                m_CurrentBondPrimaryInfo = bondInfo;
                buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;

                // The detail panel records the previous code as history, takes the new one, and
                // reloads.
                _comprenhensDetail.HistroyEmCode = _comprenhensDetail.CurrentEmCode;
                _comprenhensDetail.CurrentEmCode = buttonBondCode.Text.Trim();
                _comprenhensDetail.RefreshData();

            }
        }
        public void FirstLoadFloatingBond()
        {
            if (m_FirstLoadInterface)
            {
                // Editors are created first because GetRepositoryItemCheck and the grid handlers
                // reached below use them.
                InitializeRepositoryItem();

                m_BondPrimaryInfoSource = CacheBondInfo.CacheBondPrimaryList;
                // Without a current bond, a floating default is built by hand; it is then replaced
                // by the cached entry for the same code when the cache has one.
                if (m_CurrentBondPrimaryInfo == null)
                {
                    m_CurrentBondPrimaryInfo = new BondPrimaryInfo();
                    m_CurrentBondPrimaryInfo.BondCode = "110313.IB";
                    m_CurrentBondPrimaryInfo.BondType = CouponKind.Float;
                    m_CurrentBondPrimaryInfo.TaxBondType = "金融债";
                    m_CurrentBondPrimaryInfo.TradeMarket = TradeMarketType.BankMarket;
                    if (m_CurrentBondPrimaryInfo != null && m_BondPrimaryInfoSource != null && m_BondPrimaryInfoSource.ContainsKey("110313.IB"))
                    {
                        m_CurrentBondPrimaryInfo = m_BondPrimaryInfoSource["110313.IB"];
                    }                        
                }
                if (m_CurrentBondPrimaryInfo != null)
                {
                    buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
                    buttonBondCode.Text = m_CurrentBondPrimaryInfo.BondCode;
                    buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;

                    // KeyDown is attached only inside this one-time block, so it is added once.
                    buttonBondCode.KeyDown += new System.Windows.Forms.KeyEventHandler(buttonBondCode_KeyDown);                                                 
                    
                    _comprenhensDetail.CurrentEmCode = buttonBondCode.Text.Trim();
                    _comprenhensDetail.RefreshData();
                }              
                // The sixteen field names become the columns of the record table; Load uses the
                // same list to define the vertical grid rows.
                string[] columnList = StringHelper.SplitString("bondName,tradeDate,liquidationSpeed,balanceDate,remainYears,netPrice,fullPrice,interest,yield,marketSpreads,effectiveSpreads,baseDuration,spreadsDuration,yearDuration,convexity,pointValue", ',');
                IList<string> rowList = StringHelper.SplitString("中债估值,历史分析,即时分析,模拟分析", ',');

              
                // Creates the table and sends InitAnalysis; the basic-info request is sent right
                // after.
                SetFloatingBondAnalysisGridSource(columnList, rowList);

                DataBindGridBondBaseInfo(m_CurrentBondPrimaryInfo, true);

                // Selects net price as the default calculation input, as UpdateGrid does.
                ucGridVerticalBond_GridHiddenEditor(null, null);

                m_FirstLoadInterface = false;
                m_UpdateFlowCash = true;
                // The condition dictionary exists only from here on. CalculateSimulationAnalysis,
                // BondCodeSelectedChanged and the mode handler use it without a null check, so
                // they need this call to have run.
                m_CalculateAssumedCondition = new Dictionary<string, string>();
                m_AssumedFlowCashChanged = false;
            }
        }
        private void ucGridTableEditBondCreateControl(IList<string> cashFlowHeaderList, IList<string> cashFlowFieldList)
        {
            // The header row is one pixel taller than a data row; columns 1 to 4 (cash, coupon,
            // base rate, fixed spread) show four decimals.
            ucGridTableEditBond.CreateGridControl(cashFlowHeaderList, cashFlowFieldList, null);
            ucGridTableEditBond.GridView.ColumnPanelRowHeight = ucGridTableEditBond.GridView.RowHeight + 1;
            ucGridTableEditBond.GridSetColumnDisplayFormat(1, DevExpress.Utils.FormatType.Numeric, "f4");
            ucGridTableEditBond.GridSetColumnDisplayFormat(2, DevExpress.Utils.FormatType.Numeric, "f4");
            ucGridTableEditBond.GridSetColumnDisplayFormat(3, DevExpress.Utils.FormatType.Numeric, "f4");
            ucGridTableEditBond.GridSetColumnDisplayFormat(4, DevExpress.Utils.FormatType.Numeric, "f4");
        }
        /// <summary>
        /// 加载时初始化控件
        /// </summary>
        private void ComprehensiveAnalysisFloatingBond_Load(object sender, EventArgs e)
        {
            // Hint text shown by GridControl_MouseMove over the locked cells.
            string text = "请与中国债券信息网联系购买，取得浏览该数据的授权！";
            tArgs.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            tArgs.Title = "提示";
            tArgs.ToolTip = text;
            tArgs.ShowBeak = true;
            tArgs.Rounded = true;
            tArgs.RoundRadius = 7;
            tArgs.ToolTipLocation = DevExpress.Utils.ToolTipLocation.LeftBottom;
            tArgs.ToolTipType = DevExpress.Utils.ToolTipType.Standard;
            tArgs.IconType = DevExpress.Utils.ToolTipIconType.Hand;
            tArgs.IconSize = DevExpress.Utils.ToolTipIconSize.Large;

            // Both info pages take the tab control's size.
            xtraTabPage1.Width = xtraTabBondInfo.Width;
            xtraTabPage2.Width = xtraTabBondInfo.Width;
            xtraTabPage2.Height = xtraTabBondInfo.Height;
            xtraTabPage1.Height = xtraTabBondInfo.Height;

            // The first caption is a placeholder; UpdateBindData later sets the bond's short name
            // there.
            string columnVertical = string.Format("{0},交易日期,清算速度,结算日期,剩余年限,债券净价,债券全价,应计利息,收益率,市场利差(%),有效利差(%),基础久期,利差久期,一年内久期,利差凸性,基点价值", "--");
            IList<string> columnListVertical = StringHelper.SplitString(columnVertical, ',');

            IList<string> fieldListVertical = StringHelper.SplitString("bondName,tradeDate,liquidationSpeed,balanceDate,remainYears,netPrice,fullPrice,interest,yield,marketSpreads,effectiveSpreads,baseDuration,spreadsDuration,yearDuration,convexity,pointValue", ',');
            IList<string> rowList = StringHelper.SplitString("中债估值,历史分析,即时分析,模拟分析", ',');

            ucGridVerticalBond.GridRowColumnWidth = 162;
            // Built before the record table exists; the table is bound once the InitAnalysis reply
            // is merged by UpdateGridDataSource.
            ucGridVerticalBond.CreateGridControl(columnListVertical, fieldListVertical, m_FloatingBondDataSource);
            ucGridVerticalBond.GridCustomRecordCellEdit += new UCGridVertical.GridCustomRecordCellEditHandler(ucGridVerticalBond_GridCustomRecordCellEdit);
            ucGridVerticalBond.GridControl.MouseMove += GridControl_MouseMove;
            ucGridVerticalBond.GridControl.MouseLeave += GridControl_MouseLeave;

            ucGridKeyValueBondCreateGridControl();

            //表头和字段表示
            IList<string> cashFlowHeaderList = StringHelper.SplitString("现金流发生日,现金流,票面利率,基础利率,固定利差", ',');
            IList<string> cashFlowFieldList = StringHelper.SplitString("Column0,Column1,Column2,Column3,Column4", ',');
            ucGridTableEditBondCreateControl(cashFlowHeaderList, cashFlowFieldList);
            // The detail panel goes into the lower split area beside the hidden tab control. It
            // must exist before FirstLoadFloatingBond, which sets its current code.
            _comprenhensDetail = new ComprenhensDetail(CashBondType.ZhonghefenxiFuxizhai);
            _comprenhensDetail.AddEvent += new ComprenhensDetail.AddEventdelegate(AddEvent);
            splitContainerControl2.Panel2.Controls.Add(_comprenhensDetail);

            // Invoke from the control's own thread runs FirstLoadFloatingBond at once, so the
            // first load completes before Load returns.
            this.Invoke(new ComprehensiveAnalysisFloatingBondDelegate(FirstLoadFloatingBond));
        }

        void GridControl_MouseLeave(object sender, EventArgs e)
        {
            toolTipController1.HideHint();
        }

        void GridControl_MouseMove(object sender, MouseEventArgs e)
        {

            // Members get no hint. For everyone else, the hint follows the pointer over the locked
            // cells.
            if (CyriTo.Authentication.IsDebtMember)
                return;

            VGridHitInfo view = ucGridVerticalBond.GridControl.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            if (view == null || view.Row == null)
            {
                toolTipController1.HideHint();
                return;
            }

            int rowIndex = view.Row.Index;
            int columnIndex = view.RecordIndex;
            // Only fields after field 3 of record 0 are covered by the lock drawn in
            // ucGridVerticalBond_GridCustomDrawRowValueCell; the hint shows there and is hidden
            // elsewhere.
            if (rowIndex > 3 && columnIndex == 0)
            {
                if (moveRowIndex != rowIndex || columnIndex != movecolumnIndex)
                {
                    moveRowIndex = rowIndex;
                    columnIndex = movecolumnIndex;
                    toolTipController1.ShowHint(tArgs);
                    return;
                }

                if (rowIndex == 4 && columnIndex == 0)
                {
                    toolTipController1.ShowHint(tArgs);
                }

                if (rowIndex == 15 && columnIndex == 0)
                {
                    toolTipController1.ShowHint(tArgs);
                    return;
                }
            }
            else
            {
                toolTipController1.HideHint();
            }
        }

        int moveRowIndex;
        int movecolumnIndex;

        public delegate void BondTypeChangedHandler(BondPrimaryInfo bondInfo);
        private delegate void ComprehensiveAnalysisFloatingBondDelegate();      
        /// <summary>
        /// 绑定Grid中债估值数据
        /// </summary>
        /// <param name="columnList"></param>
        /// <param name="fieldList"></param>
        private delegate void CreateControlDelegate(IList<string> columnList, IList<string> fieldList);
        private delegate void CreateControlwithTableDelegate( string[] columnList, DataTable dt);
        private void ucGridVerticalBondCreateControl(IList<string> columnList, IList<string> fieldList)
        {
            ucGridVerticalBond.CreateGridControl(columnList, fieldList, m_FloatingBondDataSource);
        }        
        private void buttonBondCode_EditValueChanged(object sender, EventArgs e)
        {
            // Every user edit of the code text opens the security assistant, which is why
            // programmatic text changes detach this handler first. The caret is then moved to the
            // end.
            PriroVel.SecuAsstAPI.Show(buttonBondCode, this, this, PriroVel.Data.SecuAsstBlockType.Bond);
            buttonBondCode.SelectionLength = 0;
            buttonBondCode.SelectionStart = buttonBondCode.Text.Length;
        }
        private void ucGridVerticalBond_GridCellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            // Check-editor state is updated from the new value before any request is built.
            SetGridVerticalBondShowEditor(e.Row.Index, e.RecordIndex, e.Value.ToString());
            // Date fields 1 and 3 are written back as yyyy-MM-dd, so later DateTime.Parse calls
            // and requests all see one format.
            if (e.Row.Index == 1 || e.Row.Index == 3)
            {
                if (e.Value == null)
                {
                    return;
                }
                DateTime tempDate = DateTime.Now;
                DateTime.TryParse(e.Value.ToString(), out tempDate);
                m_FloatingBondDataSource.Rows[e.RecordIndex][e.Row.Index] = tempDate.ToString("yyyy-MM-dd");
            }

            if (m_CurrentBondPrimaryInfo == null)
            {
                return;
            }
            string name = "rpt name=FloatSlimAnalysis";
            string columns = string.Empty;
            DateTime dur = DateTime.Today;
            double price = 0;
            int tradeManner = 1;
            // Each record sends its own request. Record 0 is valuation (mode 0, with tradeManner 0
            // when field 2 reads 日间估值); record 1 is historical (mode 1, net price); record 2 is
            // instant (mode 2, full price); record 3 is the FloatMock simulation.
            switch (e.RecordIndex)
            {
                case 0:
                    if (ucGridVerticalBond.GridGetRowCell(2, 0).ToString() == "日间估值")
                    {
                        tradeManner = 0;
                    }
                    if (CommonHelper.JudgeStringValidity(ucGridVerticalBond.GridGetRowCell(1, 0)))
                    {
                        dur = DateTime.Parse(ucGridVerticalBond.GridGetRowCell(1, 0).ToString());
                    }
                    if (CommonHelper.JudgeStringValidity(ucGridVerticalBond.GridGetRowCell(5, 0)))
                    {
                        price = double.Parse(ucGridVerticalBond.GridGetRowCell(5, 0).ToString());
                    }
                    columns = "emCode=" + m_CurrentBondPrimaryInfo.BondCode + 
                        " date=" + dur.ToString("yyyyMMdd") + " tradeManner=" + tradeManner + " mode=0";
                    break;
                case 1:
                    if (ucGridVerticalBond.GridGetRowCell(2, 1).ToString() == "T+0")
                    {
                        tradeManner = 0;
                    }
                    price = CommonHelper.DoubleTryParser(ucGridVerticalBond.GridGetRowCell(5, 1), 0);
                    // For record 1, a trade-date edit sends price 0; other edits send the net
                    // price along with the trade date.
                    if (e.Row.Index == 3)
                    {
                        columns = "emCode=" + m_CurrentBondPrimaryInfo.BondCode + " mode=1"
                            + " tradeManner=" + tradeManner + " price=" + price;
                    }
                    else
                    {
                        columns = "emCode=" + m_CurrentBondPrimaryInfo.BondCode + " mode=1 tradeManner=" + tradeManner
                            + " date=" + DateTime.Parse(ucGridVerticalBond.GridGetRowCell(1, 1).ToString()).ToString("yyyyMMdd");
                        if (e.Row.Index != 1)
                        {
                            columns += " price=" + price;
                        }
                        else
                        {
                            columns += " price=" + 0;
                        }
                    }
                    break;
                case 2:
                    if (ucGridVerticalBond.GridGetRowCell(2, 2).ToString() == "T+0")
                    {
                        tradeManner = 0;
                    }
                    price = CommonHelper.DoubleTryParser(ucGridVerticalBond.GridGetRowCell(6, 2), 0);
                    if (e.Row.Index == 3)
                    {
                        columns = "emCode=" + m_CurrentBondPrimaryInfo.BondCode + " mode=2 tradeManner=" + tradeManner
                            + " price=" + price;
                    }
                    else
                    {
                        columns = "emCode=" + m_CurrentBondPrimaryInfo.BondCode 
                            +" mode=2 tradeManner=" + tradeManner
                            + " date=" + DateTime.Parse(ucGridVerticalBond.GridGetRowCell(1, 2).ToString()).ToString("yyyyMMdd") 
                            + " price=" + price; 
                    }
                    break;            
                case 3:
                    name = "rpt name=FloatMock";
                    columns = CalculateSimulationAnalysis(e.Row.Index, e.Value.ToString());
                    break;
            }

            // The edited position is stored for UpdateGridInfo. A later edit made before the reply
            // arrives replaces it, so the reply is merged at the most recent position.
            recordIndex = e.RecordIndex;
            rowIndex = e.Row.Index;

            string sendStr = string.Empty;
            if (!string.IsNullOrEmpty(columns))
            {
                sendStr = name + " " + columns;
            }
            else
            {
                sendStr = name;
            }
            Requestor.AsyncBindDataSource<DataTable>(sendStr, RefreshDataForGrid, "Bond", null, "--", "f4");
        }
        private int recordIndex;
        private int rowIndex;
        private void RefreshDataForGrid(DataTable dtSource)
        {
            // Same marshalling pattern as the other reply callbacks.
            UpdateDataSource update = new UpdateDataSource(UpdateGridInfo);
            this.Invoke(update, new object[] { dtSource });
        }

        private void UpdateGridInfo(DataTable dtSource)
        {
            // recordIndex goes in as the record and rowIndex as the edited field, so
            // UpdateGridDataSource writes only the dates that field can change.
            UpdateGridDataSource(recordIndex, rowIndex, dtSource);
            ucGridVerticalBond.GridRefreshDataSource(m_FloatingBondDataSource);
            // The refreshed cell value is fed back, so the check captions show the new numbers.
            string value = ucGridVerticalBond.GridGetRowCell(rowIndex, recordIndex).ToString();
            
            SetGridVerticalBondShowEditor(rowIndex, recordIndex, value);
            ucGridVerticalBond.GridRefreshDataSource();
        }
        private void ucGridVerticalBond_GridCustomRecordCellEdit(object sender, DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventArgs e)
        {
            #region
            string strValue = string.Empty;
            // Cell text, with '--' for null, used for the check captions below.
            if (ucGridVerticalBond.GridGetRowCell(e.Row.Index, e.RecordIndex) == null)
            {
                strValue = "--";
            }
            else
            {
                strValue = ucGridVerticalBond.GridGetRowCell(e.Row.Index, e.RecordIndex).ToString();
            }
            switch (e.Row.Index)
            {
                // Field 1 uses the date editor and field 2 a combo in every record; only record 3
                // gets check editors on fields 5, 6 and 8.
                case 1:
                    e.RepositoryItem = m_RepositoryDate;
                    break;
                case 2: if (e.RecordIndex == 0)
                    {
                        e.RepositoryItem = m_RepositoryComboChinaBond;
                    }
                    if (e.RecordIndex != 0)
                    {
                        e.RepositoryItem = m_RepositoryComboBox;
                    }
                    break;
                case 5: if (e.RecordIndex == 3)
                    {
                        float shortRate = 0;
                        if (float.TryParse(strValue, out shortRate))
                        {
                            m_RepositoryCheck5.Caption = shortRate.ToString("N4");
                        }
                        else
                        {
                            m_RepositoryCheck5.Caption = strValue;
                        }
                        e.RepositoryItem = m_RepositoryCheck5;
                    }
                    break;
                case 6: if (e.RecordIndex == 3)
                    {
                        float shortRate = 0;
                        if (float.TryParse(strValue, out shortRate))
                        {
                            m_RepositoryCheck6.Caption = shortRate.ToString("N4");
                        }
                        else
                        {
                            m_RepositoryCheck6.Caption = strValue;
                        }
                        e.RepositoryItem = m_RepositoryCheck6;
                    }
                    break;

                case 8: if (e.RecordIndex == 3)
                    {
                        float shortRate = 0;
                        if (float.TryParse(strValue, out shortRate))
                        {
                            m_RepositoryCheck8.Caption = shortRate.ToString("N4");
                        }
                        else
                        {
                            m_RepositoryCheck8.Caption = strValue;
                        }
                        e.RepositoryItem = m_RepositoryCheck8;
                    }
                    break;
                default: break;
            }
            // Focusing one of the three check cells of record 3 marks it as the calculation input,
            // using its caption as the checked value, and clears the other two.
            int rowFocus = ucGridVerticalBond.GridFocusedRowIndex;
            int columnFocus = ucGridVerticalBond.GridFocusedColumnIndex;
            if (columnFocus == 3)
            {
                switch (rowFocus)
                {
                    case 5: m_RepositoryCheck5.ValueChecked = m_RepositoryCheck5.Caption;
                        m_RepositoryCheck6.ValueChecked = null;
                        m_RepositoryCheck8.ValueChecked = null;
                        break;
                    case 6: m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck6.ValueChecked = m_RepositoryCheck6.Caption;
                        m_RepositoryCheck8.ValueChecked = null;
                        break;
                    case 8: m_RepositoryCheck5.ValueChecked = null;
                        m_RepositoryCheck6.ValueChecked = null;
                        m_RepositoryCheck8.ValueChecked = m_RepositoryCheck8.Caption;
                        break;
                    default: break;
                }
            }
            #endregion
        }
        private void ucGridVerticalBond_GridCustomRecordCellEditForEditing(object sender, DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventArgs e)
        {
            // While editing, the simulation inputs switch from the check display to the numeric f4
            // editor, so a number can be typed into a cell that otherwise shows as a check.
            if (e.RecordIndex == 3)
            {
                switch (e.Row.Index)
                {
                    case 5:
                    case 6:
                    case 8:
                        e.RepositoryItem = m_RepositoryText; break;
                    default: break;
                }
            }
        }
        private void ucGridVerticalBond_GridShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int columnFocus = ucGridVerticalBond.GridFocusedColumnIndex;
            // Editable cells are fields 1 and 2 in every record, plus fields 5, 6 and 8 only in
            // record 3; everything else is cancelled. The grid is refreshed whether or not the
            // editor opens.
            switch (ucGridVerticalBond.GridFocusedRowIndex)
            {
                case 0: e.Cancel = true;
                    break;
                case 3: e.Cancel = true;
                    break;
                case 5:
                case 6:
                case 8:
                    if (columnFocus != 3)
                    {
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
            ucGridVerticalBond.GridRefreshDataSource();
        }
        private void ucGridTableEditBond_GridViewCustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
        }
        /// <summary>
        /// 基础利率，基础利率取值说明选择
        /// </summary>
        private void radioGroupBondInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Original mode removes the cash-flow highlighting. If the cash tab is open, it also
            // makes the base-rate column read-only and re-requests the original flow; the copy
            // made here is replaced again when the reply reaches RefreshDataSource.
            if (this.radioGroupBondInfo.SelectedIndex == 0)
            {
                ucGridTableEditBond.GridViewCustomDrawCell -= ucGridTableEditBond_GridViewCustomDrawCell;
                if (xtraTabBondInfo.SelectedTabPageIndex == 1)
                {
                    ucGridTableEditBond.GridColumnEditControl(false, 3, m_RepositoryFloatingText);
                    DataBindGridBondCashFlow(m_CurrentBondPrimaryInfo);
                    if (m_CurrentBondCashFlowSource != null)
                    {
                        m_CurrentBondCashFlowSourceNew = m_CurrentBondCashFlowSource.Copy();
                    }
                    else
                    {
                        m_CurrentBondCashFlowSourceNew = null;
                    }
                }
                ucGridKeyValueBond.RefreshDataSource(m_BondInfoHeadList, m_CurrentBondInfoSource, 6);
                SetBaseRate();
            }
            else
            {
                // Assumed mode adds highlighting and makes the base-rate column editable, reusing
                // the working copy if one exists.
                ucGridTableEditBond.GridViewCustomDrawCell += new UCGridTableEdit.GridViewCustomDrawCellHandler(ucGridTableEditBond_GridViewCustomDrawCell);
                if (xtraTabBondInfo.SelectedTabPageIndex == 1)
                {
                    ucGridTableEditBond.GridColumnEditControl(true, 3, m_RepositoryFloatingText);
                    if (m_CurrentBondCashFlowSourceNew == null)
                    {
                        DataBindGridBondCashFlow(m_CurrentBondPrimaryInfo);
                    }
                    else
                    {
                        ucGridTableEditBond.GridRefreshDataSource(m_CurrentBondCashFlowSourceNew);
                    }                    
                }
                ucGridKeyValueBond.RefreshDataSource(m_BondInfoHeadList, m_CurrentBondInfoSource, 6);
                SetBaseRate();
            }
            // Switching mode in either direction discards the assumed conditions and both edit
            // flags.
            m_AssumedFlowCashChanged = false;
            m_UpdateFlowCash = false;
            m_CalculateAssumedCondition.Clear();
        }
        private void ucGridKeyValueBond_GridViewCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            #region
            // Key-value edits only matter in assumed mode.
            if (this.radioGroupBondInfo.SelectedIndex == 0)
            {
                return;
            }
            // Detached while this handler writes cells itself, so its own writes do not re-enter
            // it; it is attached again before the final flag logic.
            ucGridKeyValueBond.GridViewCellValueChanged -= ucGridKeyValueBond_GridViewCellValueChanged;

            // A new base-rate type resets term and offer days to that type's first choice, e.g.
            // Shibor gets O/N and 0. Types outside the four listed are left with empty cells.
            if (e.RowHandle == 6 && e.Column.ColumnHandle == 3 && !string.IsNullOrEmpty(e.Value.ToString()))
            {
                ucGridKeyValueBond.GridSetRowCellValue(6, 4, string.Empty);
                ucGridKeyValueBond.GridSetRowCellValue(6, 5, string.Empty);
                RateType rateType = GetRateType(e.Value.ToString());
                switch (rateType)
                {
                    case RateType.SevenDayRepoFixedRate:
                        ucGridKeyValueBond.GridSetRowCellValue(6, 4, "FR001");
                        ucGridKeyValueBond.GridSetRowCellValue(6, 5, string.Empty);
                        break;
                    case RateType.SevenDayRepoRate:
                        ucGridKeyValueBond.GridSetRowCellValue(6, 4, "B0");
                        ucGridKeyValueBond.GridSetRowCellValue(6, 5, string.Empty);
                        break;
                    case RateType.Shibor:
                        ucGridKeyValueBond.GridSetRowCellValue(6, 4, "O/N");
                        ucGridKeyValueBond.GridSetRowCellValue(6, 5, "0");
                        break;
                    case RateType.LiborUsd:
                        ucGridKeyValueBond.GridSetRowCellValue(6, 4, "1W");
                        ucGridKeyValueBond.GridSetRowCellValue(6, 5, string.Empty);
                        break;
                    default:
                        break;
                }
            }
            switch (e.RowHandle)
            {
                // Start date (2,5) is normalized, and the issue term (0,3) becomes (due -
                // start)/365 with four decimals: 1826 days gives 5.0027, a negative span gives 0,
                // and a missing due date gives '--'.
                case 2:
                    if (e.Column.ColumnHandle == 5)
                    {
                        ucGridKeyValueBond.GridSetRowCellValue(e.RowHandle, e.Column.ColumnHandle, DateTime.Parse(e.Value.ToString()).ToString("yyyy-MM-dd"));
                        if (CommonHelper.JudgeStringValidity(ucGridKeyValueBond.GridGetRowCellValue(3, 5)))
                        {
                            DateTime dueDate = DateTime.Parse(ucGridKeyValueBond.GridGetRowCellValue(3, 5).ToString());
                            double year = (dueDate.ToOADate() - DateTime.Parse(e.Value.ToString()).ToOADate()) / 365;
                            if (year < 0)
                            {
                                ucGridKeyValueBond.GridSetRowCellValue(0, 3, 0);
                            }
                            else
                            {
                                ucGridKeyValueBond.GridSetRowCellValue(0, 3, year.ToString("f4"));
                            }
                        }
                        else
                        {
                            ucGridKeyValueBond.GridSetRowCellValue(0, 3, "--");
                        }
                        AddCalculateAssumedCondition("startDate", DateTime.Parse(e.Value.ToString()).ToString("yyyyMMdd"));
                    }
                    break;
                // For the due date (3,5), remaining years (4,5) and days (5,5) are counted from
                // today, e.g. 730 days ahead gives 2.0000 and 730. The issue term is then
                // recomputed from the start date.
                case 3:
                    if (e.Column.ColumnHandle == 5)
                    {
                        DateTime dueDate = DateTime.Parse(e.Value.ToString());
                        double daysIssue = dueDate.Date.ToOADate() - DateTime.Today.ToOADate();
                        double year = daysIssue / 365;

                        ucGridKeyValueBond.GridSetRowCellValue(e.RowHandle, e.Column.ColumnHandle, DateTime.Parse(e.Value.ToString()).ToString("yyyy-MM-dd"));
                        ucGridKeyValueBond.GridSetRowCellValue(4, 5, year.ToString("f4"));
                        ucGridKeyValueBond.GridSetRowCellValue(5, 5, daysIssue);

                        if (CommonHelper.JudgeStringValidity(ucGridKeyValueBond.GridGetRowCellValue(2, 5)))
                        {
                            double years = (dueDate.ToOADate() - DateTime.Parse(ucGridKeyValueBond.GridGetRowCellValue(2, 5).ToString()).ToOADate()) / 365;
                            if (years < 0)
                            {
                                ucGridKeyValueBond.GridSetRowCellValue(0, 3, "0");
                            }
                            else
                            {
                                ucGridKeyValueBond.GridSetRowCellValue(0, 3, years.ToString("f4"));
                            }
                        }
                        else
                        {
                            ucGridKeyValueBond.GridSetRowCellValue(0, 3, "--");
                        }
                        AddCalculateAssumedCondition("dueDate", DateTime.Parse(e.Value.ToString()).ToString("yyyyMMdd"));
                    }
                    break;
                // The chosen frequency text is converted back to its key before it is stored.
                case 4:
                    if (e.Column.ColumnHandle == 1)
                    {
                        AddCalculateAssumedCondition("freq", GetFrequency(e.Value.ToString()).ToString());
                    }
                    break;
                // Any row-6 edit refreshes all five rate conditions from the cells; empty values
                // among them are skipped by AddCalculateAssumedCondition.
                case 6:
                    AddCalculateAssumedCondition("rate", ucGridKeyValueBond.GridGetRowCellValue(3, 3).ToString());
                    AddCalculateAssumedCondition("spread", ucGridKeyValueBond.GridGetRowCellValue(6, 1).ToString());
                    if (!string.IsNullOrEmpty(ucGridKeyValueBond.GridGetRowCellValue(6, 3).ToString()))
                    {
                        AddCalculateAssumedCondition("rateType", ((int)GetRateType(ucGridKeyValueBond.GridGetRowCellValue(6, 3).ToString())).ToString());
                    }
                    AddCalculateAssumedCondition("term", ucGridKeyValueBond.GridGetRowCellValue(6, 4).ToString());
                    AddCalculateAssumedCondition("offerDays", ucGridKeyValueBond.GridGetRowCellValue(6, 5).ToString());
                    break;
                default:
                    break;
            }
            // Row-6 edits also fetch the base rate synchronously through GetArray and set the
            // coupon (3,3) to fixed spread plus base rate, e.g. 0.85 + 2.5 = 3.35. When the term
            // or offer-day cell is empty, the matching part of basic-info column 19 is used
            // instead.
            if (e.RowHandle == 6)
            {
                string rateValue = ucGridKeyValueBond.GridGetRowCellValue(6, 3).ToString();
                RateType rate = GetRateType(rateValue);
                string terms = string.Empty;
                string offerDays = string.Empty;
                if (m_CurrentBondInfoSource != null && m_CurrentBondInfoSource.Rows[0][19] != null)
                {
                    string[] benchInfo = m_CurrentBondInfoSource.Rows[0][19].ToString().Split(',');
                    if (benchInfo != null)
                    {
                        if (benchInfo.Length > 1)
                        {
                            terms = benchInfo[1];
                        }
                        if (benchInfo.Length > 2)
                        {
                            offerDays = benchInfo[2];
                        }
                    }
                }
                string sendStr = "fun name=BaseRate emCode=" + this.buttonBondCode.Text;
                sendStr = sendStr + " type=" + ((int)(rate)).ToString();
                // Searches for the enum value's text inside '5,7,8,9'; since the value's text
                // holds no comma, this sends a term for types 5, 7, 8 and 9.
                if ("5,7,8,9".Contains(((int)(rate)).ToString()))
                {
                    if (!string.IsNullOrEmpty(ucGridKeyValueBond.GridGetRowCellValue(6, 4).ToString()))
                    {
                        sendStr = sendStr + " terms=" + ucGridKeyValueBond.GridGetRowCellValue(6, 4).ToString();
                    }
                    else if (!string.IsNullOrEmpty(terms))
                    {
                        sendStr = sendStr + " terms=" + terms;
                    }
                }
                // Offer days are sent only for Shibor, taken from the cell when it holds an
                // integer and from the stored column-19 part otherwise.
                if (rate == RateType.Shibor)
                {
                    int offerDaysInt = 0;
                    if (!string.IsNullOrEmpty(ucGridKeyValueBond.GridGetRowCellValue(6, 5).ToString())
                        && int.TryParse(ucGridKeyValueBond.GridGetRowCellValue(6, 5).ToString(), out offerDaysInt))
                    {
                        sendStr = sendStr + " offerDays=" + ucGridKeyValueBond.GridGetRowCellValue(6, 5).ToString();
                    }
                    else if (!string.IsNullOrEmpty(offerDays))
                    {
                        sendStr = sendStr + " offerDays=" + offerDays;
                    }
                }
                double[] temArray = Requestor.GetArray<double>(sendStr, "Bond");
                // An empty reply leaves the coupon unchanged.
                if (temArray.Length > 0)
                {
                    double dataDouble = temArray[0];
                    double fixedSpeed = 0;
                    double.TryParse(ucGridKeyValueBond.GridGetRowCellValue(6, 1).ToString(), out fixedSpeed);

                    ucGridKeyValueBond.GridSetRowCellValue(3, 3, fixedSpeed + dataDouble);
                }
            }
            ucGridKeyValueBond.GridViewCellValueChanged += ucGridKeyValueBond_GridViewCellValueChanged;
            // Only an edit of (2,3) leaves m_UpdateFlowCash as it was; every other assumed edit
            // marks the cash flow for re-request.
            if (e.RowHandle == 2 && e.Column.ColumnHandle == 3)
            {
                return;
            }
            m_UpdateFlowCash = true;
            #endregion
        }
        private void ucGridVerticalBond_GridHiddenEditor(object sender, EventArgs e)
        {
            int rowFocus = 0;
            int columnFocus = 0;

            // A null sender marks a call from code, and the handler then targets field 5 of record
            // 3.
            if (sender == null)
            {
                rowFocus = 5;
                columnFocus = 3;
            }
            else
            {
                rowFocus = ucGridVerticalBond.GridFocusedRowIndex;
                columnFocus = ucGridVerticalBond.GridFocusedColumnIndex;
            }
            string fullPrice = string.Empty;
            if (ucGridVerticalBond.GridGetRowCell(rowFocus, columnFocus) == null)
            {
                fullPrice = "--";
            }
            else
            {
                fullPrice = ucGridVerticalBond.GridGetRowCell(rowFocus, columnFocus).ToString();
            }
            SetGridVerticalBondShowEditor(rowFocus, columnFocus, fullPrice);
            ucGridVerticalBond.GridRefreshDataSource();
        }
        private void ucGridKeyValueBond_GridViewCustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // Assumed mode assigns the editors: frequency combo at (4,1), numeric at (6,1) and
            // (2,3), rate-type combo at (6,3), term combo at (6,4), dates at (2,5) and (3,5), and
            // offer-day combo at (6,5).
            if (this.radioGroupBondInfo.SelectedIndex == 1)
            {
                switch (e.Column.ColumnHandle)
                {
                    case 1:
                        if (e.RowHandle == 4)
                        {
                            e.RepositoryItem = m_RepositoryFrequency;
                        }
                        if (e.RowHandle == 6)
                        {
                            e.RepositoryItem = this.m_RepositoryText;
                        }
                        break;
                    case 2:
                        break;
                    case 3:
                        if (e.RowHandle == 2)
                        {
                            e.RepositoryItem = m_RepositoryText;
                        }
                        if (e.RowHandle == 6)
                        {
                            e.RepositoryItem = m_RepositoryBaseRate;
                        }
                        break;
                    case 4:
                        if (e.RowHandle == 6)
                        {
                            e.RepositoryItem = m_RepositorySubBaseRate;
                        }
                        break;
                    case 5:
                        if (e.RowHandle == 2 || e.RowHandle == 3)
                        {
                            e.RepositoryItem = this.m_RepositoryDate;
                        }
                        if (e.RowHandle == 6)
                        {
                            e.RepositoryItem = m_RepositoryShibor;
                        }
                        break;
                }
            }
            else
            {
                // Original mode only swaps in the read-only memo for the base-rate text cell.
                if (e.Column.ColumnHandle == 5)
                {
                    if (e.RowHandle == 6)
                    {
                        e.RepositoryItem = m_RepositoryMemoEx;
                    }
                }
            }
        }

        private void ucGridKeyValueBond_GridViewShowingEditor(object sender, CancelEventArgs e)
        {
            int column = ucGridKeyValueBond.GridFocusedColumnIndex;
            int row = ucGridKeyValueBond.GridFocusedRowIndex;
            // Original mode blocks every cell except (6,5), whose memo editor is read-only.
            if (this.radioGroupBondInfo.SelectedIndex == 0)
            {
                e.Cancel = true;
                if (column == 5 && row == 6)
                {
                    e.Cancel = false;
                }
                return;
            }
            // Assumed mode opens only (2,3), (2,5), (3,5), (4,1) and row 6 columns 1, 3, 4 and 5,
            // with the limits below.
            switch (row)
            {
                case 2:
                    if (column != 3)
                    {
                        if (column == 5)
                        {
                            return;
                        }
                        e.Cancel = true;
                    }
                    break;
                case 3:
                    if (column == 5)
                    {
                        return;
                    }
                    e.Cancel = true;
                    break;
                case 4:
                    if (column == 1)
                    {
                        return;
                    }
                    e.Cancel = true;
                    break;
                case 6:
                    string rateValue = ucGridKeyValueBond.GridGetRowCellValue(6, 3).ToString();
                    if (column == 0 || column == 2)
                    {
                        e.Cancel = true;
                    }
                    if (column == 4)
                    {
                        // The term list is rebuilt from the current rate type each time the cell
                        // opens; a type outside the four handled ones keeps the cell closed.
                        if (!string.IsNullOrEmpty(rateValue))
                        {
                            m_RepositorySubBaseRate.Items.Clear();
                            RateType rate = GetRateType(rateValue);
                            switch (rate)
                            {
                                case RateType.SevenDayRepoFixedRate:
                                    m_RepositorySubBaseRate.Items.AddRange(new string[] { "FR001", "FR007", "FR014" });
                                    break;
                                case RateType.SevenDayRepoRate:
                                    m_RepositorySubBaseRate.Items.AddRange(new string[] { "B0", "B_1W", "B_2W", "B_3W", "B_1M", "B_2M", "B_3M", "B_4M", "B_5M", "B_6M", "B_7M", "B_8M", "B_9M", "B_10M", "B_11M", "B_12M"
                                                                                      ,"B1W","B2W","B3W","B1M","B2M","B3M","B4M","B5M","B6M","B7M","B8M","B9M","B10M","B11M","B12M"});
                                    break;
                                case RateType.Shibor:
                                    m_RepositorySubBaseRate.Items.AddRange(new string[] { "O/N", "1W", "2W", "1M", "3M", "6M", "9M", "1Y" });
                                    break;
                                case RateType.LiborUsd:
                                    m_RepositorySubBaseRate.Items.AddRange(new string[] { "1W", "2W", "1M", "2M", "3M", "4M", "5M", "6M", "7M", "8M", "9M", "10M", "11M", "1Y" });
                                    break;
                                default:
                                    e.Cancel = true;
                                    break;
                            }
                        }
                    }
                    // The offer-day cell opens only for Shibor.
                    if (column == 5)
                    {
                        if (!string.IsNullOrEmpty(rateValue))
                        {
                            e.Cancel = false;
                            RateType rate = GetRateType(rateValue);
                            if (rate != RateType.Shibor)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                    }
                    break;
                default: e.Cancel = true; break;
            }
        }
        /// <summary>
        /// 对于现金流的编辑
        /// </summary>
        private void ucGridTableEditBond_GridViewCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Only base-rate edits (column 3) recompute the row: coupon = base + fixed spread
            // (column 4), cash = coupon / frequency key, plus 100 on the last row. Example: 2.5 +
            // 0.8 with key 4 gives coupon 3.3000 and cash 0.8250, or 100.8250 on the last row.
            if (e.Column.ColumnHandle == 3)
            {
                double frequency = GetFrequency(ucGridKeyValueBond.GridGetRowCellValue(4, 1).ToString());
                double rateValue = double.Parse(e.Value.ToString());
                double fixedSpeedValue = double.Parse(ucGridTableEditBond.GridGetRowCellValue(e.RowHandle, 4).ToString());
                double spreadValue = rateValue + fixedSpeedValue;
                double cashValue = spreadValue / frequency;
                if (e.RowHandle == m_CurrentBondCashFlowSourceNew.Rows.Count - 1)
                {
                    cashValue = spreadValue / frequency + 100;
                }
                ucGridTableEditBond.GridSetRowCellValue(e.RowHandle, 1, cashValue.ToString("f4"));
                ucGridTableEditBond.GridSetRowCellValue(e.RowHandle, 2, spreadValue.ToString("f4"));
                // Marks the cash flow as edited, so CalculateSimulationAnalysis can send it.
                m_AssumedFlowCashChanged = true;
            }
        }
        private void ucGridVerticalBond_GridCustomDrawRowValueCell(object sender, DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventArgs e)
        {
            // The title row takes the header color; editable cells, as allowed by
            // ucGridVerticalBond_GridShowingEditor, take the editable colors.
            switch (e.Row.Index)
            {
                case 0:
                    e.Appearance.BackColor = GridColor.GridHeaderBackColor;
                    break;
                case 1:
                case 2:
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
                default:
                    break;
            }
            // Numeric text is shown with four decimals, e.g. '101.2' displays as '101.2000'.
            float temData = 0;
            if (e.CellValue != null && float.TryParse(e.CellValue.ToString(), out temData))
            {
                e.CellText = temData.ToString("N4");
            }

            // For non-members, drawing a record-1 cell from field 4 on first paints white over the
            // cell one width to its left, then centers a 16x16 lock there; this covers those
            // record-0 values.
            if (!CyriTo.Authentication.IsDebtMember)
            {
                Image bondlock = RenmeDor.Properties.Resources.lockImage;
                if (e.Row.Index > 3 && e.RecordIndex == 1)
                {
                    int x = e.Bounds.X - e.Bounds.Width / 2 - bondlock.Size.Width / 2;
                    int y = e.Bounds.Y + (e.Bounds.Height - bondlock.Size.Height) / 2;
                    e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds.X - e.Bounds.Width, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                    e.Graphics.DrawImage(bondlock, x, y, 16, 16);
                }
            }
        }
        private void ucGridKeyValueBond_GridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Columns 0, 2 and 4 hold captions and take the header color.
            if (e.Column.ColumnHandle == 0 || e.Column.ColumnHandle == 2 || e.Column.ColumnHandle == 4)
            {
                e.Appearance.BackColor = GridColor.GridHeaderBackColor;
            }

            if (this.radioGroupBondInfo.SelectedIndex == 1)
            {
                switch (e.RowHandle)
                {
                    case 2:
                        if (e.Column.ColumnHandle == 3 || e.Column.ColumnHandle == 5)
                        {
                            e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                            e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                        }
                        break;
                    case 3:
                        if (e.Column.ColumnHandle == 5)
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
                    case 6:
                        if (e.Column.ColumnHandle == 1 || e.Column.ColumnHandle == 3 || e.Column.ColumnHandle == 4 || e.Column.ColumnHandle == 5)
                        {
                            e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                            e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                        }
                        break;
                    default: break;
                }
            }

            // (5,5) and (6,5) show no decimals, e.g. 365.0000 displays as 365.
            if (e.Column.ColumnHandle == 5)
            {
                if (e.RowHandle == 5 || e.RowHandle == 6)
                {
                    float temData = 0;
                    if (e.CellValue != null && float.TryParse(e.CellValue.ToString(), out temData))
                    {
                        e.DisplayText = temData.ToString("F0");
                    }
                }
            }
            // (0,1) shows its raw value as text.
            if (e.Column.ColumnHandle == 1 && e.RowHandle == 0)
            {
                e.DisplayText = e.CellValue.ToString();
            }
        }
        private void ucGridTableEditBond_GridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // This handler is attached only in assumed mode, so the base-rate column is
            // highlighted only there.
            int columnIndex = e.Column.ColumnHandle;
            switch (columnIndex)
            {
                case 3:
                    e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                    e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    break;
            }
        }
        private void buttonBondCode_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Modal bond picker; the first column of the first row of the picked view becomes the
            // code.
            ImportByManual mybundlestk = new ImportByManual();
            mybundlestk.Text = "选择债券";
            mybundlestk.OImportByManualControl.OEBlockCategoryCode = LanraVel.EBlockCategory.Bond;
            mybundlestk.ShowDialog();
            if (mybundlestk.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                if (mybundlestk.OImportByManualControl.CurrentSectorView == null)
                {
                    return;
                }
                DataTable dtBondList = mybundlestk.OImportByManualControl.CurrentSectorView.ToTable();
                if (dtBondList != null && dtBondList.Rows.Count > 0)
                {
                    buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
                    buttonBondCode.Text = dtBondList.Rows[0][0].ToString();
                    buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;
                    // Loads the bond, then moves the detail panel to the new code, keeping the
                    // previous code as history.
                    BondCodeSelectedChanged();
                    _comprenhensDetail.HistroyEmCode = _comprenhensDetail.CurrentEmCode;
                    _comprenhensDetail.CurrentEmCode = buttonBondCode.Text.Trim();
                    _comprenhensDetail.RefreshData();
                }
            }
            mybundlestk.Dispose();
        }
        /// <summary>
        /// 保存计算结果
        /// </summary>
        private void buttonSaveResult_Click(object sender, EventArgs e)
        {
            if (m_CalculateResultDataSource == null)
            {
                // Created on the first save, with one text column per key of the result spec,
                // named as in the result grid.
                m_CalculateResultDataSource = new DataTable();
                Dictionary<string, string> dictiondSecond = CommonHelper.SplitString("Column2|结算日期,Column3|代码,Column4|简称,Column5|剩余年限,Column6|交易日期,Column7|清算速度,Column9|净价,Column10|全价,Column11|应计利息,Column12|收益率(%),Column13|市场利差(%),Column14|有效利差(%),Column15|基础久期,Column16|利差久期,Column17|一年内久期,Column18|利差凸性,Column19|基点价值,Column20|付息频率,Column21|票面利率,Column22|起息日期,Column23|到期日期", ',', '|');
                foreach (string item in dictiondSecond.Keys)
                {
                    m_CalculateResultDataSource.Columns.Add(item);
                }
            }
            SaveCalculateResult();
        }

        void AddEvent()
        {
            // Hooks the export, delete and clear menu onto the detail panel's result view once
            // that view exists.
            if (null == _comprenhensDetail.CalculateResultView)
            {
                return;
            }
            _comprenhensDetail.CalculateResultView.GridPopupMenuShowing += new UCGridTableView.GridPopupMenuShowingHandler(ucGridCalculateResult_GridPopupMenuShowing);
        }

        private void ucGridCalculateResult_GridPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Items are added only while the menu is empty, so opening it again does not duplicate
            // them.
            if (e.Menu != null && e.Menu.Items.Count < 1)
            {
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("导出", ucGridCalculateResult_Export));
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("删除", ucGridCalculateResult_DeleteRow));
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("清空", ucGridCalculateResult_ClearRows));
            }
        }

        /// <summary>
        /// 计算结果导出操作
        /// </summary>
        private void ucGridCalculateResult_Export(object sender, EventArgs e)
        {
            if (null == _comprenhensDetail.CalculateResultView)
            {
                return;
            }
            string titleName = "试算结果.xls";
            // ReName is applied to the default file name, and the view is named after the result
            // before export.
            titleName = CommonHelper.ReName(titleName);
            _comprenhensDetail.CalculateResultView.GridView.Name = titleName;
            ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(_comprenhensDetail.CalculateResultView.GridView, titleName);
        }
        /// <summary>
        /// 计算结果删除操作
        /// </summary>
        private void ucGridCalculateResult_DeleteRow(object sender, EventArgs e)
        {
            if (null == _comprenhensDetail.CalculateResultView)
            {
                return;
            }
            int[] rowIndex = _comprenhensDetail.CalculateResultView.GridGetSelectedRows();
            if (rowIndex != null && rowIndex.Length > 0)
            {
                // Rows are removed from the last selected entry to the first, so earlier positions
                // are not shifted by each removal. Grid row handles are used directly as table
                // positions.
                for (int i = rowIndex.Length - 1; i > -1; i--)
                {
                    m_CalculateResultDataSource.Rows.RemoveAt(rowIndex[i]);
                }
            }
        }
        /// <summary>
        /// 计算结果清空操作
        /// </summary>
        private void ucGridCalculateResult_ClearRows(object sender, EventArgs e)
        {
            // After the user confirms, all saved rows are removed from the table.
            DialogResult result = app.ShowMessageBox("债券计算器", "确定要删除所有已存结果吗?", MessageBoxButtonType.OKCancel,
                                                     MessageBoxFormType.WarningInformation);
            if (result == DialogResult.OK && m_CalculateResultDataSource != null)
            {
                m_CalculateResultDataSource.Rows.Clear();
            }
        }
        /// <summary>
        /// 切换时浮动债现金流获取
        /// </summary>
        private void xtraTabBondInfo_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            // Only selecting the cash-flow tab loads anything.
            if (xtraTabBondInfo.SelectedTabPageIndex == 1)
            {
                if (m_CurrentBondPrimaryInfo == null)
                {
                    return;
                }
                if (this.radioGroupBondInfo.SelectedIndex == 1)
                {
                    // An existing working copy is kept as long as no assumed input changed since
                    // it was loaded.
                    if (m_CurrentBondCashFlowSourceNew != null && !m_UpdateFlowCash)//额外情况下，不需要刷新
                    {
                        return;
                    }
                    
                    // Builds AssumedCashFlow from the key-value cells, e.g. 'emCode=CODE rate=3.35
                    // startDate=yyyyMMdd dueDate=yyyyMMdd freq=4 spread=0.85 rateType=N term=T'.
                    // Invalid or empty cells are left out, but freq is always sent.
                    string rate = ucGridKeyValueBond.GridGetRowCellValue(3, 3).ToString();
                    string startDate = ucGridKeyValueBond.GridGetRowCellValue(2, 5).ToString();
                    string dueDate = ucGridKeyValueBond.GridGetRowCellValue(3, 5).ToString();
                    double frequency = GetFrequency(ucGridKeyValueBond.GridGetRowCellValue(4, 1).ToString());
                    string term = ucGridKeyValueBond.GridGetRowCellValue(6, 4).ToString();
                    string offerDays = ucGridKeyValueBond.GridGetRowCellValue(6, 5).ToString();
                    string spread = ucGridKeyValueBond.GridGetRowCellValue(6, 1).ToString();
                    string sendStr = "rpt name=AssumedCashFlow";
                    StringBuilder sendStrTemp = new StringBuilder();
                    sendStrTemp.AppendFormat("emCode={0}", m_CurrentBondPrimaryInfo.BondCode);
                    if (CommonHelper.JudgeStringValidity(rate))
                    {
                        sendStrTemp.AppendFormat(" rate={0}", double.Parse(rate));
                    }                       
                    if (CommonHelper.JudgeStringValidity(startDate))
                    {
                        sendStrTemp.AppendFormat(" startDate={0}", DateTime.Parse(startDate).ToString("yyyyMMdd"));
                    }
                    if (CommonHelper.JudgeStringValidity(dueDate))
                    {
                        sendStrTemp.AppendFormat(" dueDate={0}", DateTime.Parse(dueDate).ToString("yyyyMMdd"));
                    }
                    sendStrTemp.AppendFormat(" freq={0}", frequency);
                    if (CommonHelper.JudgeStringValidity(spread))
                    {
                        sendStrTemp.AppendFormat(" spread={0}", spread);
                    }
                    if (!string.IsNullOrEmpty(ucGridKeyValueBond.GridGetRowCellValue(6, 3).ToString()))
                    {
                        RateType rateType = GetRateType(ucGridKeyValueBond.GridGetRowCellValue(6, 3).ToString());
                        sendStrTemp.AppendFormat(" rateType={0}", (int)rateType);
                    }
                    if (!string.IsNullOrEmpty(term))
                    {
                        sendStrTemp.AppendFormat(" term={0}", term);
                    }
                    if (!string.IsNullOrEmpty(offerDays))
                    {
                        sendStrTemp.AppendFormat(" offerDays={0}", offerDays);
                    }
                    sendStr = sendStr + " " + sendStrTemp.ToString();
                    // The base-rate column becomes editable. The reply replaces both stored cash
                    // flows through RefreshDataSource.
                    ucGridTableEditBond.GridColumnEditControl(true, 3, m_RepositoryFloatingText);
                    Requestor.AsyncBindDataSource<DataTable>(sendStr, RefreshDataSource, "Bond", null, "--", "f4");
                    // Flags are reset right away, before the reply arrives.
                    m_UpdateFlowCash = false;
                    m_AssumedFlowCashChanged = false;
                }
                else
                {
                    // Original mode makes the column read-only and shows the server's CashFlow
                    // schedule.
                    ucGridTableEditBond.GridColumnEditControl(false, 3, m_RepositoryFloatingText);
                    DataBindGridBondCashFlow(m_CurrentBondPrimaryInfo);
                }
            }
        }
        private void BindataForGridBondCashFlow(DataTable dtSource)
        {
            // Shows the given table as the working copy and marks the assumed state as up to date;
            // a null table is ignored.
            if (dtSource != null)
            {
                ucGridTableEditBond.GridRefreshDataSource(dtSource);
                m_CurrentBondCashFlowSourceNew = dtSource;
                m_UpdateFlowCash = false;
                m_AssumedFlowCashChanged = false;
            }
        }
        #region ISecurityCallBack 成员
        /// <summary>
        /// 证券键盘精灵回调函数
        /// </summary>
        /// <param name="security"></param>
        public void SecurityCallBack(LanraVel.Security security)
        {
            // Security assistant callback: sets the text without reopening the assistant, moves
            // the detail panel to the new code, then loads the bond.
            LanraVel.LogWriter.Write("综合分析浮息债", "键盘精灵回调", LanraVel.LogScope.System);
            buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
            buttonBondCode.Text = security.EmCode;
            buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;

            _comprenhensDetail.HistroyEmCode = _comprenhensDetail.CurrentEmCode;
            _comprenhensDetail.CurrentEmCode = buttonBondCode.Text.Trim();
            _comprenhensDetail.RefreshData();

            BondCodeSelectedChanged();
        }
        #endregion
        //键盘精灵选择按钮ALT选择事件
        private void buttonBondCode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                ServiceHelper.GetService<IApp>();
                // Key presses are passed to the security assistant; any error is logged and
                // swallowed.
                PriroVel.SecuAsstAPI.KeyDownEvent(buttonBondCode, e);
            }
            catch (System.Exception ex)
            {
                LogWriter.Write("债券行情", "获取债券代码发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.System);
            }
        }

        private void buttonBondCode_Properties_Click(object sender, EventArgs e)
        {
            // Clicking empties the box for a new entry, remembering the old code.
            oldValue = buttonBondCode.Text;
            buttonBondCode.Text = string.Empty;

        }

        private void buttonBondCode_Properties_Leave(object sender, EventArgs e)
        {
            // Leaving the box empty restores the remembered code, with the handler detached so the
            // assistant stays closed.
            if (string.IsNullOrEmpty(buttonBondCode.Text))
            {
                buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
                buttonBondCode.Text = oldValue;
                buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;
            }
        }

        private void buttonCalculate_Click(object sender, EventArgs e)
        {
            // -1 means no edited field, so the settlement date is sent as balanceDate.
            string columns = CalculateSimulationAnalysis(-1, null);
            string name = "rpt name=FloatMock";
            string sendStr = string.Empty;
            if (!string.IsNullOrEmpty(columns))
            {
                sendStr = name + " " + columns;
            }
            else
            {
                sendStr = name;
            }

            Requestor.AsyncBindDataSource<DataTable>(sendStr, BindCalculateDataForGrid, "Bond", null, "--", "f4");
        }

        private void BindCalculateDataForGrid(DataTable dtResult)
        {
            UpdateDataSource update = new UpdateDataSource(UpdateBindCalculateDataForGrid);
            this.Invoke(update, new object[] { dtResult });
        }
        private void UpdateBindCalculateDataForGrid(DataTable dtResult)
        {
            // Record 3 with field 0: only the numeric fields of the simulation record are
            // replaced, and its dates stay as entered.
            UpdateGridDataSource(3, 0, dtResult);
            ucGridVerticalBond.GridRefreshDataSource(m_FloatingBondDataSource);
        }
    }
}
