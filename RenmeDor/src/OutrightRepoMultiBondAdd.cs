/*
 * Collects one collateral bond for a multi-bond outright repo and adds it as a row to the shared
 * OutrightRepoBondDataSource table. Choosing a bond runs BondCodeSelectedChanged, which queries
 * the server and fills a two-record trade table (first and maturity legs) for a vertical grid and
 * a one-row sell table for a key/value grid. Editing a leg's price or yield re-queries that leg,
 * with check editors marking whether net price, full price or yield was the input. Editing a sell
 * date or price re-queries prices and recomputes fees. In update mode, Load rebuilds both tables
 * from the single saved row instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Mask;

using ZenraBex;
using LanraVel;
using CyriTo;
using TorroVan.BlockDetails;
using PriroVel.Data;
using PriroVel;

namespace RenmeDor
{
    /// <summary>
    /// 增加抵押券窗口
    /// </summary>
    public partial class OutrightRepoMultiBondAdd : EMBaseForm, ISecurityCallBack
    {
        #region 构造函数
        /// <summary>
        /// 增加抵押券窗口默认构造函数
        /// </summary>
        /// <param name="parent">父窗口</param>
        public OutrightRepoMultiBondAdd(OutrightRepoMultiBondAnalysisMain parent)
        {
            // InitializeComponent creates the controls and wires the designer event handlers. The
            // repository editors and data tables are only made in the Load handler, so the grids
            // have no data or custom editors before the form loads.
            InitializeComponent();
            // The parent is kept so buttonSave_Click can push the updated bond table back to it
            // through Invoke without closing this window.
            this._parent = parent;
        }
        #endregion

        #region 释放资源
        /// <summary>
        /// 释放占用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Every release step sits inside one try block, so an exception from any Dispose call
            // is logged and skips the remaining releases, including base.Dispose.
            try
            {
                // 释放内存数据源
                #region
                if (this.m_TradeInfoDataSource != null)
                {
                    // Each field is set to null after disposal, so a repeated Dispose call skips
                    // it through the null check.
                    this.m_TradeInfoDataSource.Dispose();
                    this.m_TradeInfoDataSource = null;
                }
                if (this.m_SellInfoDataSource != null)
                {
                    this.m_SellInfoDataSource.Dispose();
                    this.m_SellInfoDataSource = null;
                }
                #endregion

                // 释放控件内存
                #region
                if (this.m_RepositoryText != null)
                {
                    this.m_RepositoryText.Dispose();
                    this.m_RepositoryText = null;
                }
                if (this.m_RepositoryDate != null)
                {
                    this.m_RepositoryDate.Dispose();
                    this.m_RepositoryDate = null;
                }
                if (this.m_RepositoryCheck02 != null)
                {
                    this.m_RepositoryCheck02.Dispose();
                    this.m_RepositoryCheck02 = null;
                }
                if (this.m_RepositoryCheck03 != null)
                {
                    this.m_RepositoryCheck03.Dispose();
                    this.m_RepositoryCheck03 = null;
                }
                if (this.m_RepositoryCheck05 != null)
                {
                    this.m_RepositoryCheck05.Dispose();
                    this.m_RepositoryCheck05 = null;
                }
                if (this.m_RepositoryCheck12 != null)
                {
                    this.m_RepositoryCheck12.Dispose();
                    this.m_RepositoryCheck12 = null;
                }
                if (this.m_RepositoryCheck13 != null)
                {
                    this.m_RepositoryCheck13.Dispose();
                    this.m_RepositoryCheck13 = null;
                }
                if (this.m_RepositoryCheck15 != null)
                {
                    this.m_RepositoryCheck15.Dispose();
                    this.m_RepositoryCheck15 = null;
                }

                if (this.panelControl1 != null)
                {
                    this.panelControl1.Dispose();
                }
                if (this.labelControl4 != null)
                {
                    this.labelControl4.Dispose();
                }
                if (this.textBondTotal != null)
                {
                    this.textBondTotal.Dispose();
                }
                if (this.labelControl3 != null)
                {
                    this.labelControl3.Dispose();
                }
                if (this.textBondName != null)
                {
                    this.textBondName.Dispose();
                }
                if (this.labelControl2 != null)
                {
                    this.labelControl2.Dispose();
                }
                if (this.buttonBondCode != null)
                {
                    this.buttonBondCode.Dispose();
                }
                if (this.labelControl1 != null)
                {
                    this.labelControl1.Dispose();
                }
                if (this.ucGridTradeInfo != null)
                {
                    this.ucGridTradeInfo.Dispose();
                }
                if (this.panelControl2 != null)
                {
                    this.panelControl2.Dispose();
                }
                if (this.checkSell != null)
                {
                    this.checkSell.Dispose();
                }
                if (this.panelControl3 != null)
                {
                    this.panelControl3.Dispose();
                }
                if (this.buttonCalculation != null)
                {
                    this.buttonCalculation.Dispose();
                }
                if (this.buttonSave != null)
                {
                    this.buttonSave.Dispose();
                }
                if (this.buttonExit != null)
                {
                    this.buttonExit.Dispose();
                }
                if (this.ucGridSellInfo != null)
                {
                    this.ucGridSellInfo.Dispose();
                }

                // The components container is released only when disposing is true, meaning
                // Dispose was called from code rather than from a finalizer.
                if (disposing && (this.components != null))
                {
                    components.Dispose();
                }
                #endregion

                base.Dispose(disposing);
            }
            catch (System.Exception ex)
            {
                // A failure during disposal is only written to the log under the 债券 category; the
                // exception is not rethrown.
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }
        #endregion

        #region 窗口变量定义
        /// <summary>
        /// 父窗口
        /// </summary>
        private OutrightRepoMultiBondAnalysisMain _parent;

        /// <summary>
        /// 当前选择的债券信息
        /// </summary>
        private BondPrimaryInfo m_CurrentBondInfo;

        /// <summary>
        /// 交易设定数据源
        /// </summary>
        private DataTable m_TradeInfoDataSource;

        /// <summary>
        /// 卖出设定数据源
        /// </summary>
        private DataTable m_SellInfoDataSource;

        /// <summary>
        /// 债券基本信息集合
        /// </summary>
        private Dictionary<string, BondPrimaryInfo> m_BondPrimaryInfoSource;

        /// <summary>
        /// 窗口编辑控件
        /// </summary>
        private RepositoryItemTextEdit m_RepositoryText;
        /// <summary>
        /// The yyyy-MM-dd date editor used for the sell and buy date cells of the sell grid (row 0,
        /// columns 1 and 3).
        /// </summary>
        private RepositoryItemDateEdit m_RepositoryDate;
        /// <summary>
        /// The six check editors are named by leg and grid row. m_RepositoryCheck02, 03 and 05
        /// serve rows 2, 3 and 5 (net price, full price, yield) of record 0, the first leg.
        /// m_RepositoryCheck12, 13 and 15 serve the same rows of record 1, the maturity leg. For
        /// each leg, the editor whose ValueChecked is not null marks the value the user entered,
        /// which ucGridTradeInfo_GridCellValueChanged sends as calcType.
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheck02;
        private RepositoryItemCheckEdit m_RepositoryCheck03;
        private RepositoryItemCheckEdit m_RepositoryCheck05;
        private RepositoryItemCheckEdit m_RepositoryCheck12;
        private RepositoryItemCheckEdit m_RepositoryCheck13;
        private RepositoryItemCheckEdit m_RepositoryCheck15;

        /// <summary>
        /// 抵押券数据源
        /// </summary>
        public DataTable OutrightRepoBondDataSource;

        /// <summary>
        /// 回购天数
        /// </summary>
        public int RepoDays;

        /// <summary>
        /// 是否计算税费
        /// </summary>
        public bool CheckTax;

        /// <summary>
        /// 返回结果标识
        /// </summary>
        public bool ResultFlag;

        /// <summary>
        /// 是否更新债券信息
        /// </summary>
        public bool UpdateBondInfo;

        /// <summary>
        /// 当前回购代码
        /// </summary>
        public string RepoCode = string.Empty;

        /// <summary>
        /// 组件是否仍被使用或重新选择
        /// </summary>
        private bool _rechoose = true;
        #endregion

        #region 创建窗口控件
        /// <summary>
        /// 创建窗口控件RepositoryCheck
        /// </summary>
        /// <param name="value"></param>
        /// <param name="description"></param>
        /// <param name="itemCheck"></param>
        private RepositoryItemCheckEdit GetRepositoryItemCheck(object value, string description, RepositoryItemCheckEdit itemCheck)
        {
            // A new editor is created only when none is passed in; otherwise the given instance is
            // updated in place, so grid cells already using it keep the same object.
            if (itemCheck == null)
            {
                itemCheck = new RepositoryItemCheckEdit();
                itemCheck.CheckStyle = (CheckStyles)(-1);
                itemCheck.GlyphAlignment = HorzAlignment.Near;
            }
            // The caption is passed through CommonHelper.DoubleTryParser with format f4, the same
            // call used elsewhere for four-decimal values, so the cell shows its number as the
            // caption text.
            description = CommonHelper.DoubleTryParser(description, "f4");
            itemCheck.Caption = description;
            // A DevExpress check editor shows a cell as checked when the cell value equals
            // ValueChecked. Passing the cell's own text therefore marks it selected, and passing
            // null leaves it unchecked.
            itemCheck.ValueChecked = value;

            return itemCheck;
        }

        /// <summary>
        /// 初始化窗口控件
        /// </summary>
        private void InitializeRepositoryControls()
        {
            #region 实例化RepositoryControls
            //
            // m_RepositoryText实例化
            //
            this.m_RepositoryText = new RepositoryItemTextEdit();
            // The numeric mask f4 allows numbers with four decimals, and UseMaskAsDisplayFormat
            // shows stored values the same way. This editor is used while editing trade rows 2, 3
            // and 5 and sell rows 1 and 4.
            this.m_RepositoryText.Mask.MaskType = MaskType.Numeric;
            this.m_RepositoryText.Mask.EditMask = "f4";
            this.m_RepositoryText.Mask.UseMaskAsDisplayFormat = true;
            // Validating restores the previous value when the text is emptied; see
            // m_RepositoryText_Validating.
            this.m_RepositoryText.Validating += new CancelEventHandler(m_RepositoryText_Validating);

            //
            // m_RepositoryDate实例化
            //
            this.m_RepositoryDate = new RepositoryItemDateEdit();
            // Dates are both shown and entered as yyyy-MM-dd, matching the strings stored in the
            // sell table.
            this.m_RepositoryDate.Mask.UseMaskAsDisplayFormat = true;
            this.m_RepositoryDate.Mask.EditMask = "yyyy-MM-dd";
            this.m_RepositoryDate.Mask.MaskType = MaskType.DateTime;

            // Net price starts as the selected input for both legs, because only the row-2 editors
            // get a non-null ValueChecked. ucGridTradeInfo_GridHiddenEditor(null, null), called
            // from Load, then sets the same state from the actual cell text.
            m_RepositoryCheck02 = GetRepositoryItemCheck("0", string.Empty, null);
            m_RepositoryCheck03 = GetRepositoryItemCheck(null, string.Empty, null);
            m_RepositoryCheck05 = GetRepositoryItemCheck(null, string.Empty, null);
            m_RepositoryCheck12 = GetRepositoryItemCheck("0", string.Empty, null);
            m_RepositoryCheck13 = GetRepositoryItemCheck(null, string.Empty, null);
            m_RepositoryCheck15 = GetRepositoryItemCheck(null, string.Empty, null);
            #endregion
        }

        /// <summary>
        /// 捕获当前控件验证失败事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_RepositoryText_Validating(object sender, CancelEventArgs e)
        {
            // An emptied numeric cell falls back to OldEditValue, so an empty string is not
            // committed in place of a number.
            if (string.IsNullOrEmpty(((TextEdit)sender).Text))
            {
                ((TextEdit)sender).Text = ((TextEdit)sender).OldEditValue.ToString();
            }
        }
        #endregion

        #region 业务处理
        /// <summary>
        /// 当前选择债券代码变化处理
        /// </summary>
        private void BondCodeSelectedChanged()
        {
            // Nothing happens until Load has assigned the bond cache; with a null cache both grids
            // keep their current content.
            if (this.m_BondPrimaryInfoSource != null)
            {
                // 查找当前选择的债券信息
                if (string.IsNullOrEmpty(this.buttonBondCode.Text))
                {
                    // An empty code clears the selection, which sends control to the else branch
                    // below to reset both grids.
                    this.m_CurrentBondInfo = null;
                }
                else
                {
                    // Leaves the current bond empty if the typed code is not in the cached bond
                    // list.
                    BondPrimaryInfo bondInfo;
                    this.m_BondPrimaryInfoSource.TryGetValue(this.buttonBondCode.Text, out bondInfo);
                    this.m_CurrentBondInfo = bondInfo;
                }

                // 处理数据
                #region
                this.checkSell.Checked = false;

                // checkSell was just unchecked, so the sell grid is read-only for each newly
                // chosen bond. If the box had been checked, checkSell_CheckedChanged has already
                // redrawn the grid with the old sell table.
                if (this.m_CurrentBondInfo != null)
                {
                    // The face amount is set to 100.0000 before the sell defaults are built,
                    // because SetSellDefaultDataSource multiplies prices by this text to compute
                    // fees. It also matches the volume=100 sent in the cash-flow request.
                    this.textBondTotal.Text = "100.0000";

                    // Two report requests are joined with '#' into one query. The first is
                    // MdsAnalysis for this repo (code with its .IB suffix removed) and this bond.
                    // The second is InvestCashFlow for the bond from today to today plus RepoDays.
                    // Example: RepoDays 7 on day D sends startDate D and endDate D+7, both as
                    // yyyyMMdd.
                    string strRequest = "rpt name=MdsAnalysis code=" + this.RepoCode.Replace(".IB", string.Empty) +
                    " emCode=" + this.m_CurrentBondInfo.BondCode + " tradeManner=1";
                    strRequest += "#" + "rpt name=InvestCashFlow emCode=" + this.m_CurrentBondInfo.BondCode +
                    " startDate=" + DateTime.Today.ToString("yyyyMMdd") +
                    " endDate=" +  DateTime.Today.AddDays(this.RepoDays).ToString("yyyyMMdd")+ " volume=100";

                    // The first returned table supplies dates and prices for both legs and the
                    // sell defaults; the second supplies the cash flows that are summed into the
                    // interest income.
                    DataSet dsMerge = DataHelper.QueryDataSet(strRequest);
                    // If the server returns nothing, both grids are reset to their default values.
                    if (dsMerge == null || dsMerge.Tables.Count == 0 || dsMerge.Tables[0].Rows.Count == 0)
                    {
                        dsMerge = null;
                    }

                    //
                    // 处理交易设定数据
                    #region
                    this.SetTradeInfoDataSource(dsMerge, true, -1);
                    #endregion

                    //
                    // 处理卖出设定数据
                    #region
                    IList<string> colFields = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8", ',');
                    IList<string> colNames = StringHelper.SplitString("卖出日期,买入日期,卖出净价(元),买入净价(元),卖出全价(元),买入全价(元),卖出手续费(元),买入手续费(元)", ',');

                    // The sell table is filled from the same first result table. Passing null when
                    // the query was empty leaves today and today plus RepoDays as the dates and
                    // blank prices.
                    SetSellDefaultDataSource(colFields, this.RepoDays, dsMerge == null ? null : dsMerge.Tables[0]);
                    // 4 is the column count of the key/value grid, and colFields tells it which
                    // sell table columns to show.
                    ucGridSellInfo.RefreshDataSource(colNames, this.m_SellInfoDataSource, 4, colFields);
                    #endregion
                }
                else
                {
                    // Name and face amount are cleared because no bond is selected. In the found
                    // branch the name is left as the caller set it.
                    this.textBondName.Text = string.Empty;
                    this.textBondTotal.Text = string.Empty;

                    //
                    // 处理交易设定数据
                    #region
                    this.SetTradeInfoDataSource(null, true, -1);
                    #endregion

                    //
                    // 处理卖出设定数据
                    #region
                    IList<string> colFields = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8", ',');
                    IList<string> colNames = StringHelper.SplitString("卖出日期,买入日期,卖出净价(元),买入净价(元),卖出全价(元),买入全价(元),卖出手续费(元),买入手续费(元)", ',');

                    // Same defaults as the empty-result case above, but without any server
                    // request.
                    SetSellDefaultDataSource(colFields, this.RepoDays, null);
                    ucGridSellInfo.RefreshDataSource(colNames, this.m_SellInfoDataSource, 4, colFields);
                    #endregion
                }

                // 必须后刷新交易设定数据，取消编辑状态
                ucGridTradeInfo_GridHiddenEditor(null, null);
                // The trade grid is rebound to the rebuilt table only after the reset call above
                // has moved the selected input of both legs back to net price.
                ucGridTradeInfo.GridRefreshDataSource(this.m_TradeInfoDataSource);
                #endregion
            }
        }

        /// <summary>
        /// 处理交易设定更新数据源
        /// </summary>
        /// <param name="dtSource"></param>
        private void SetTradeInfoUpdateDataSource(DataTable dtSource)
        {
            // 清除默认设定
            this.SetTradeInfoDefaultDataSource(true);

            // Only the first row of the saved table is read. SetTradeInfoDefaultDataSource(true)
            // above has already reset both legs and their settlement dates to today and today plus
            // RepoDays, and those dates are not restored from the saved row.
            if (dtSource != null && dtSource.Rows.Count > 0)
            {
                //
                // 处理更新数据
                #region
                this.m_TradeInfoDataSource.Rows[0][2] = dtSource.Rows[0][4];
                // The saved row, as written by AddOutrightRepoBondDataSource, holds interest
                // income at 3, first-leg net, accrued, full and yield at 4 to 7, and the maturity
                // leg's at 8 to 11. Trade table columns are 2 net, 3 full, 4 accrued, 5 yield and
                // 6 interest income, so saved index 6 goes to column 3 and saved index 5 to column
                // 4.
                this.m_TradeInfoDataSource.Rows[1][2] = dtSource.Rows[0][8];
                this.m_TradeInfoDataSource.Rows[0][3] = dtSource.Rows[0][6];
                this.m_TradeInfoDataSource.Rows[1][3] = dtSource.Rows[0][10];
                this.m_TradeInfoDataSource.Rows[0][4] = dtSource.Rows[0][5];
                this.m_TradeInfoDataSource.Rows[1][4] = dtSource.Rows[0][9];
                this.m_TradeInfoDataSource.Rows[0][5] = dtSource.Rows[0][7];
                this.m_TradeInfoDataSource.Rows[1][5] = dtSource.Rows[0][11];
                this.m_TradeInfoDataSource.Rows[0][6] = dtSource.Rows[0][3];
                #endregion
            }
        }

        /// <summary>
        /// 处理交易设定数据源
        /// </summary>
        /// <param name="dsSource"></param>
        /// <param name="isDefaultValue"></param>
        /// <param name="updateColumnIndex"></param>
        private void SetTradeInfoDataSource(DataSet dsSource, bool isDefaultValue, int updateColumnIndex)
        {
            //
            // 处理交易设定设定数据源
            #region
            this.SetTradeInfoDefaultDataSource(isDefaultValue);
            // The result set is used only when it has at least two tables, the second being the
            // cash flows; otherwise the table stays as SetTradeInfoDefaultDataSource left it.
            if (dsSource != null && dsSource.Tables.Count > 1)
            {
                // updateColumnIndex is a record index. -1 fills both legs after a bond change, and
                // 0 or 1 fills only the first or maturity leg after an edit in that record. Any
                // other value changes no price and only recomputes interest income.
                switch (updateColumnIndex)
                {
                    case -1:
                        // The bond-selection result has both legs in one row. Columns 3 to 7 hold
                        // date, net, full, accrued and yield for the first leg, and columns 9 to
                        // 13 the same for the maturity leg.
                        this.m_TradeInfoDataSource.Rows[0][1] = CommonHelper.DateTimeTryParser(dsSource.Tables[0].Rows[0][3], "yyyy-MM-dd");
                        this.m_TradeInfoDataSource.Rows[1][1] = CommonHelper.DateTimeTryParser(dsSource.Tables[0].Rows[0][9], "yyyy-MM-dd");
                        this.m_TradeInfoDataSource.Rows[0][2] = CommonHelper.DoubleTryParser(dsSource.Tables[0].Rows[0][4], "f4");
                        this.m_TradeInfoDataSource.Rows[1][2] = CommonHelper.DoubleTryParser(dsSource.Tables[0].Rows[0][10], "f4");
                        this.m_TradeInfoDataSource.Rows[0][3] = CommonHelper.DoubleTryParser(dsSource.Tables[0].Rows[0][5], "f4");
                        this.m_TradeInfoDataSource.Rows[1][3] = CommonHelper.DoubleTryParser(dsSource.Tables[0].Rows[0][11], "f4");
                        this.m_TradeInfoDataSource.Rows[0][4] = CommonHelper.DoubleTryParser(dsSource.Tables[0].Rows[0][6], "f4");
                        this.m_TradeInfoDataSource.Rows[1][4] = CommonHelper.DoubleTryParser(dsSource.Tables[0].Rows[0][12], "f4");
                        this.m_TradeInfoDataSource.Rows[0][5] = CommonHelper.DoubleTryParser(dsSource.Tables[0].Rows[0][7], "f4");
                        this.m_TradeInfoDataSource.Rows[1][5] = CommonHelper.DoubleTryParser(dsSource.Tables[0].Rows[0][13], "f4");
                        break;
                    default:
                        switch (updateColumnIndex)
                        {
                            case 0:
                            case 1:
                                // The TradeSet result for one leg puts net, full, accrued and
                                // yield in columns 3 to 6; the leg's settlement date is left
                                // unchanged.
                                this.m_TradeInfoDataSource.Rows[updateColumnIndex][2] = CommonHelper.DoubleTryParser(dsSource.Tables[0].Rows[0][3], "f4");
                                this.m_TradeInfoDataSource.Rows[updateColumnIndex][3] = CommonHelper.DoubleTryParser(dsSource.Tables[0].Rows[0][4], "f4");
                                this.m_TradeInfoDataSource.Rows[updateColumnIndex][4] = CommonHelper.DoubleTryParser(dsSource.Tables[0].Rows[0][5], "f4");
                                this.m_TradeInfoDataSource.Rows[updateColumnIndex][5] = CommonHelper.DoubleTryParser(dsSource.Tables[0].Rows[0][6], "f4");
                                break;
                        }
                        break;
                }
                // Interest income is stored only in the first record's column 6, which grid row 6
                // shows.
                this.m_TradeInfoDataSource.Rows[0][6] = GetInterestIncome(dsSource.Tables[1]).ToString("f4");
            }
            #endregion
        }

        /// <summary>
        /// 处理交易设定数据设定源
        /// </summary>
        private void SetTradeInfoDefaultDataSource(bool isDefaultValue)
        {
            //
            // 初始化源定义
            #region
            if (this.m_TradeInfoDataSource == null)
            {
                // The table is created once and reused; later calls only replace its rows, so the
                // grid bound to it in Load keeps the same DataTable.
                this.m_TradeInfoDataSource = new DataTable();
                IList<string> colFields = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7", ',');
                foreach (string coumn in colFields)
                {
                    this.m_TradeInfoDataSource.Columns.Add(coumn);
                }
            }
            #endregion

            //
            // 处理默认数据
            #region
            if (isDefaultValue)
            {
                // With isDefaultValue false the existing rows and values are kept, which lets
                // ucGridTradeInfo_GridCellValueChanged update one leg without losing the other.
                IList<string> rowNames = StringHelper.SplitString("首次交易,到期交易", ',');
                this.m_TradeInfoDataSource.Rows.Clear();

                DataRow dr = null;
                for (int index = 0; index < rowNames.Count; index++)
                {
                    dr = this.m_TradeInfoDataSource.NewRow();
                    for (int column = 0; column < this.m_TradeInfoDataSource.Columns.Count; column++)
                    {
                        switch (column)
                        {
                            case 0:
                                dr[0] = rowNames[index];
                                break;
                            case 1:
                                // Record 0 is the first leg, settling today; record 1 is the
                                // maturity leg, settling RepoDays later. For example, RepoDays 14
                                // gives today plus 14 days.
                                if (index == 0)
                                {
                                    dr[1] = DateTime.Today.ToString("yyyy-MM-dd");
                                }
                                else
                                {
                                    dr[1] = DateTime.Today.AddDays(this.RepoDays).ToString("yyyy-MM-dd");
                                }
                                break;
                            default:
                                dr[column] = string.Empty;
                                break;
                        }
                    }
                    this.m_TradeInfoDataSource.Rows.Add(dr);
                }
            }
            #endregion
        }

        /// <summary>
        /// 处理卖出设定更新数据源
        /// </summary>
        /// <param name="dtSource"></param>
        private void SetSellUpdateDataSource(DataTable dtSource)
        {
            //
            // 处理交易设定卖出数据
            #region
            IList<string> colFields = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8", ',');
            // A new table is always built, so the sell grid must be bound to m_SellInfoDataSource
            // afterwards; Load does this through CreateGridControl.
            this.m_SellInfoDataSource = new DataTable();
            foreach (string coumn in colFields)
            {
                this.m_SellInfoDataSource.Columns.Add(coumn);
            }

            DataRow dr = this.m_SellInfoDataSource.NewRow();
            // The sell table alternates sell and buy values (date, net, full, fee), while the
            // saved row groups the sell side in columns 14 to 17 and the buy side in columns 18 to
            // 21, so the indices interleave.
            dr[0] = dtSource.Rows[0][14];
            dr[1] = dtSource.Rows[0][18];
            dr[2] = dtSource.Rows[0][15];
            dr[3] = dtSource.Rows[0][19];
            dr[4] = dtSource.Rows[0][16];
            dr[5] = dtSource.Rows[0][20];
            dr[6] = dtSource.Rows[0][17];
            dr[7] = dtSource.Rows[0][21];

            this.m_SellInfoDataSource.Rows.Add(dr);
            #endregion
        }

        /// <summary>
        /// 处理交易设定卖出数据设定源
        /// </summary>
        /// <param name="sellField"></param>
        /// <param name="repoDays"></param>
        private void SetSellDefaultDataSource(IList<string> sellField, int repoDays, DataTable dtSource)
        {
            // As in SetSellUpdateDataSource, a new table replaces the old one on each call;
            // BondCodeSelectedChanged rebinds it with RefreshDataSource right after.
            this.m_SellInfoDataSource = new DataTable();
            foreach (string coumn in sellField)
            {
                this.m_SellInfoDataSource.Columns.Add(coumn);
            }
            // The default row has the sell date today, the buy date today plus repoDays, and every
            // price and fee as an empty string.
            DataRow dr = this.m_SellInfoDataSource.NewRow();
            for (int column = 0; column < sellField.Count; column++)
            {
                switch (column)
                {
                    case 0:
                        dr[0] = DateTime.Today.ToString("yyyy-MM-dd");
                        break;
                    case 1:
                        dr[1] = DateTime.Today.AddDays(repoDays).ToString("yyyy-MM-dd");
                        break;
                    default:
                        dr[column] = string.Empty;
                        break;
                }
            }
            this.m_SellInfoDataSource.Rows.Add(dr);
           

            // Server values are copied only when a bond is selected and the query returned rows.
            // The dates and net prices come from the same source columns as the two legs in
            // SetTradeInfoDataSource.
            if (m_CurrentBondInfo != null && dtSource != null)
            {
                this.m_SellInfoDataSource.Rows[0][0] = dtSource.Rows[0][3];
                this.m_SellInfoDataSource.Rows[0][1] = dtSource.Rows[0][9];
                this.m_SellInfoDataSource.Rows[0][2] = dtSource.Rows[0][4];
                this.m_SellInfoDataSource.Rows[0][3] = dtSource.Rows[0][10];
                this.m_SellInfoDataSource.Rows[0][4] = CommonHelper.DoubleTryParser(dtSource.Rows[0][5], "f4");
                this.m_SellInfoDataSource.Rows[0][5] = CommonHelper.DoubleTryParser(dtSource.Rows[0][11], "f4");

                // Fees need a face amount and both full prices. JudgeStringValidity guards the
                // Double.Parse calls below, and if it fails both fee cells show "--".
                if (CommonHelper.JudgeStringValidity(this.textBondTotal.Text, this.m_SellInfoDataSource.Rows[0][4], this.m_SellInfoDataSource.Rows[0][5]))
                {
                    // Each fee is computed on face amount times the full price of its side.
                    // Example: face amount 100 and sell full price 101.2500 give a base of 10125
                    // for the sell fee in column 6. The buy fee in column 7 uses the buy full
                    // price from column 5.
                    double volume = Double.Parse(this.textBondTotal.Text);
                    double sellNetFee = volume * Double.Parse(this.m_SellInfoDataSource.Rows[0][4].ToString());
                    double sellAllFee = volume * Double.Parse(this.m_SellInfoDataSource.Rows[0][5].ToString());
                    this.m_SellInfoDataSource.Rows[0][6] = this.CalculateSellFee(m_CurrentBondInfo.TradeMarket, sellNetFee).ToString("f4");
                    this.m_SellInfoDataSource.Rows[0][7] = this.CalculateSellFee(m_CurrentBondInfo.TradeMarket, sellAllFee).ToString("f4");

                    // Returning here skips the "--" assignments below.
                    return;
                }

                this.m_SellInfoDataSource.Rows[0][6] = "--";
                this.m_SellInfoDataSource.Rows[0][7] = "--";
            }
        }

        /// <summary>
        /// 设置交易设定ucGridHelper可用设计器状态
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        private void SetGridTradeSettingShowEditor(int rowIndex, int columnIndex)
        {
            // The grid is indexed as (grid row, record): grid rows are the trade table fields and
            // records are the two legs, so (2, 1) is the maturity leg's net price.
            string str = ucGridTradeInfo.GridGetRowCell(rowIndex, columnIndex).ToString();
            // Rows 2, 3 and 5 are the selectable inputs. Choosing one of them for a leg gives its
            // editor the cell text as ValueChecked and sets the other two editors of that leg to
            // null, so one input per leg is marked.
            switch (rowIndex)
            {
                case 2:
                    if (columnIndex == 0)
                    {
                        // Example: focusing the first leg's net price cell holding 99.5000 sets
                        // m_RepositoryCheck02's ValueChecked and Caption to that text and clears
                        // the 03 and 05 editors. The maturity leg's editors are untouched.
                        m_RepositoryCheck02 = GetRepositoryItemCheck(str, str, m_RepositoryCheck02);
                        m_RepositoryCheck03.ValueChecked = null;
                        m_RepositoryCheck05.ValueChecked = null;
                    }
                    if (columnIndex == 1)
                    {
                        m_RepositoryCheck12 = GetRepositoryItemCheck(str, str, m_RepositoryCheck12);
                        m_RepositoryCheck13.ValueChecked = null;
                        m_RepositoryCheck15.ValueChecked = null;
                    }
                    break;
                case 3:
                    if (columnIndex == 0)
                    {
                        m_RepositoryCheck02.ValueChecked = null;
                        m_RepositoryCheck03 = GetRepositoryItemCheck(str, str, m_RepositoryCheck03);
                        m_RepositoryCheck05.ValueChecked = null;
                    }
                    if (columnIndex == 1)
                    {
                        m_RepositoryCheck12.ValueChecked = null;
                        m_RepositoryCheck13 = GetRepositoryItemCheck(str, str, m_RepositoryCheck13);
                        m_RepositoryCheck15.ValueChecked = null;
                    }
                    break;
                case 5:
                    if (columnIndex == 0)
                    {
                        m_RepositoryCheck02.ValueChecked = null;
                        m_RepositoryCheck03.ValueChecked = null;
                        m_RepositoryCheck05 = GetRepositoryItemCheck(str, str, m_RepositoryCheck05);
                    }
                    if (columnIndex == 1)
                    {
                        m_RepositoryCheck12.ValueChecked = null;
                        m_RepositoryCheck13.ValueChecked = null;
                        m_RepositoryCheck15 = GetRepositoryItemCheck(str, str, m_RepositoryCheck15);
                    }
                    break;
                // For any other row, the leg's three editors are rebuilt as new instances. They
                // keep which one is selected but take their captions and checked values from the
                // current cell text, so a refreshed price still shows as checked.
                default:
                    if (columnIndex == 0)
                    {
                        string str1 = ucGridTradeInfo.GridGetRowCell(2, 0).ToString();
                        string str2 = ucGridTradeInfo.GridGetRowCell(3, 0).ToString();
                        string str3 = ucGridTradeInfo.GridGetRowCell(5, 0).ToString();
                        // A null ValueChecked stays null, so previously unselected rows remain
                        // unchecked.
                        m_RepositoryCheck02 = GetRepositoryItemCheck(m_RepositoryCheck02.ValueChecked == null ? null : str1, str1, null);
                        m_RepositoryCheck03 = GetRepositoryItemCheck(m_RepositoryCheck03.ValueChecked == null ? null : str2, str2, null);
                        m_RepositoryCheck05 = GetRepositoryItemCheck(m_RepositoryCheck05.ValueChecked == null ? null : str3, str3, null);
                    }
                    if (columnIndex == 1)
                    {
                        string str1 = ucGridTradeInfo.GridGetRowCell(2, 1).ToString();
                        string str2 = ucGridTradeInfo.GridGetRowCell(3, 1).ToString();
                        string str3 = ucGridTradeInfo.GridGetRowCell(5, 1).ToString();
                        m_RepositoryCheck12 = GetRepositoryItemCheck(m_RepositoryCheck12.ValueChecked == null ? null : str1, str1, null);
                        m_RepositoryCheck13 = GetRepositoryItemCheck(m_RepositoryCheck13.ValueChecked == null ? null : str2, str2, null);
                        m_RepositoryCheck15 = GetRepositoryItemCheck(m_RepositoryCheck15.ValueChecked == null ? null : str3, str3, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// 处理期间利息收入
        /// </summary>
        /// <param name="dtSource"></param>
        /// <returns></returns>
        private double GetInterestIncome(DataTable dtSource)
        {
            // Sums column 1 of the cash-flow table; an empty or null table yields 0. Example: cash
            // flows 1.25 and 2.5 give 3.75, which the caller stores as 3.7500. A non-numeric cell
            // makes Double.Parse throw.
            Double retValue = 0.0;
            if (dtSource != null && dtSource.Rows.Count > 0)
            {
                for (int index = 0; index < dtSource.Rows.Count; index++)
                {
                    retValue += Double.Parse(dtSource.Rows[index][1].ToString());
                }
            }

            return retValue;
        }
        #endregion

        #region 增加抵押券更新逻辑
        /// <summary>
        /// 计算卖出费用
        /// </summary>
        /// <param name="marketType"></param>
        /// <param name="feeValue"></param>
        /// <returns></returns>
        private double CalculateSellFee(TradeMarketType marketType, double feeValue)
        {
            // The result is 0 when tax is off, when the market is not one of the four handled
            // below, or when no fee row matches the bond's TaxBondType.
            double retValue = Double.Parse("0.0000");

            if (!this.CheckTax) 
            {
                return retValue;
            }

            DataRow drCurrent = null;
            double fee01, fee02, fee03;
            switch (marketType)
            {
                case TradeMarketType.ShangHaiMarket:
                    // Rows.Find looks up the cached fee table by its primary key, here the bond's
                    // tax type, so that table must have a primary key.
                    drCurrent = CacheTaxSettingSource.TradeBondSHSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                    break;
                case TradeMarketType.ShenZhenMarket:
                    drCurrent = CacheTaxSettingSource.TradeBondSZSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                    break;
                case TradeMarketType.BankMarket:
                    drCurrent = CacheTaxSettingSource.TradeBondBankSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                    break;
                case TradeMarketType.OverCounter:
                    drCurrent = CacheTaxSettingSource.TradeBondOTCSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                    break;
            }

            if (drCurrent != null)
            {
                // Exchange markets have three fee components, each with a rate and a minimum, in
                // column pairs (0,1), (2,3) and (4,5). Each component is the larger of amount
                // times rate and the minimum. Example: amount 10000, rate 0.0001 and minimum 5
                // give 1 against 5, so 5 is used.
                if (marketType == TradeMarketType.ShangHaiMarket || marketType == TradeMarketType.ShenZhenMarket)
                {
                    fee01 = (feeValue * Double.Parse(drCurrent[0].ToString()) > Double.Parse(drCurrent[1].ToString())) ?
                        feeValue * Double.Parse(drCurrent[0].ToString()) : Double.Parse(drCurrent[1].ToString());
                    fee02 = (feeValue * Double.Parse(drCurrent[2].ToString()) > Double.Parse(drCurrent[3].ToString())) ?
                        feeValue * Double.Parse(drCurrent[2].ToString()) : Double.Parse(drCurrent[3].ToString());
                    fee03 = (feeValue * Double.Parse(drCurrent[4].ToString()) > Double.Parse(drCurrent[5].ToString())) ?
                        feeValue * Double.Parse(drCurrent[4].ToString()) : Double.Parse(drCurrent[5].ToString());
                    retValue = fee01 + fee02 + fee03;
                }

                // Interbank and OTC fees are the amount divided by 10,000,000 times column 0, plus
                // the fixed amount in column 1. Example: amount 20,000,000 with column 0 of 3 and
                // column 1 of 2 gives 2 × 3 + 2 = 8.
                if (marketType == TradeMarketType.BankMarket || marketType == TradeMarketType.OverCounter)
                {
                    retValue = feeValue / 10000000 * Double.Parse(drCurrent[0].ToString()) + Double.Parse(drCurrent[1].ToString());
                }
            }

            return retValue;
        }

        /// <summary>
        /// 卖出单元格值变化
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        private void GridSellCellValueChanged(int rowIndex, int columnIndex)
        {
            // 获取服务器端请求
            #region
            string strRequest = "fun name=Calc.NetDirtyPrice" + " emCode=" + this.m_CurrentBondInfo.BondCode + " isNetPrice=1";
            // Only column 1 (sell side) and column 3 (buy side) build a price query. Each needs a
            // valid date in row 0 and a net price in row 1 of that column; otherwise the method
            // returns without a request.
            switch (columnIndex)
            {
                case 1:
                    if (CommonHelper.JudgeStringValidity(ucGridSellInfo.GridGetRowCellValue(0, 1), ucGridSellInfo.GridGetRowCellValue(1, 1)))
                    {
                        // isNetPrice=1 marks the price as the net price from row 1, sent together
                        // with the trade date formatted as yyyyMMdd.
                        strRequest += " tradeDate=" + DateTime.Parse(ucGridSellInfo.GridGetRowCellValue(0, 1).ToString()).ToString("yyyyMMdd") +
                        " price=" + Double.Parse(ucGridSellInfo.GridGetRowCellValue(1, 1).ToString());
                    }
                    else
                    {
                        return;
                    }
                    break;
                case 3:
                    if (CommonHelper.JudgeStringValidity(ucGridSellInfo.GridGetRowCellValue(0, 3), ucGridSellInfo.GridGetRowCellValue(1, 3)))
                    {
                        strRequest += " tradeDate=" + DateTime.Parse(ucGridSellInfo.GridGetRowCellValue(0, 3).ToString()).ToString("yyyyMMdd") +
                                 " price=" + Double.Parse(ucGridSellInfo.GridGetRowCellValue(1, 3).ToString());
                    }
                    else
                    {
                        return;
                    }
                    break;
            }

            // 发送服务器端请求并返回结果
            double[] valueResult = Requestor.GetArray<double>(strRequest, "Bond");
            // A null result from the server leaves the sell table unchanged.
            if (valueResult == null) 
            {
                return;
            }
            #endregion

            // 处理返回结果
            #region
            switch (columnIndex)
            {
                // For the sell side, result[0] goes to the sell net price and result[1] to the
                // sell full price. The fee is computed on face amount times result[1]; without a
                // valid face amount the fee shows "--".
                case 1:
                    this.m_SellInfoDataSource.Rows[0][0] = ucGridSellInfo.GridGetRowCellValue(0, 1);
                    this.m_SellInfoDataSource.Rows[0][2] = valueResult[0].ToString("f4");
                    this.m_SellInfoDataSource.Rows[0][4] = valueResult[1].ToString("f4");
                    if (CommonHelper.JudgeStringValidity(this.textBondTotal))
                    {
                        this.m_SellInfoDataSource.Rows[0][6] = this.CalculateSellFee(m_CurrentBondInfo.TradeMarket, Double.Parse(this.textBondTotal.Text) * valueResult[1]).ToString("f4");
                    }
                    else
                    {
                        this.m_SellInfoDataSource.Rows[0][6] = "--";
                    }
                    break;
                // The buy side mirrors the sell side, writing the buy date, buy net, buy full and
                // buy fee columns.
                case 3:
                    this.m_SellInfoDataSource.Rows[0][1] = ucGridSellInfo.GridGetRowCellValue(0, 3);
                    this.m_SellInfoDataSource.Rows[0][3] = valueResult[0].ToString("f4");
                    this.m_SellInfoDataSource.Rows[0][5] = valueResult[1].ToString("f4");
                    if (CommonHelper.JudgeStringValidity(this.textBondTotal))
                    {
                        this.m_SellInfoDataSource.Rows[0][7] = this.CalculateSellFee(m_CurrentBondInfo.TradeMarket, Double.Parse(this.textBondTotal.Text) * valueResult[1]).ToString("f4");
                    }
                    else
                    {
                        this.m_SellInfoDataSource.Rows[0][7] = "--";
                    }

                    break;
            }

            // The grid is rebound to show the new values, because the table was changed directly
            // rather than through the grid.
            IList<string> colFields = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8", ',');
            IList<string> colNames = StringHelper.SplitString("卖出日期,买入日期,卖出净价(元),买入净价(元),卖出全价(元),买入全价(元),卖出手续费(元),买入手续费(元)", ',');
            ucGridSellInfo.RefreshDataSource(colNames, this.m_SellInfoDataSource, 4, colFields);
            #endregion
        }
        #endregion

        #region 业务模型对象交互
        /// <summary>
        /// 增加数据源
        /// </summary>
        private bool AddOutrightRepoBondDataSource()
        {
            // 定义结果集
            #region

            Dictionary<string, string> filterColumns;
            // The shared output table is created on first use with 22 columns named col2 to col23;
            // only the keys of the parsed name|caption pairs become column names.
            if (this.OutrightRepoBondDataSource == null)
            {
                #region
                this.OutrightRepoBondDataSource = new DataTable();
                filterColumns = CommonHelper.SplitString("col2|债券代码,col3|债券简称,col4|券面总额(万元),col5|期间利息收入(元),col6|首次交易净价(元),col7|首次应计利息(元),col8|首次交易全价(元),col9|首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),col12|到期交易全价(元),col13|到期交易收益率(%),col14|税费设定,col15|期间卖出,col16|卖出日期,col17|卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元),col20|买入日期,col21|买入净价(元),col22|买入全价(元),col23|买入手续费(元)", ',', '|');
                foreach (string key in filterColumns.Keys)
                {
                    this.OutrightRepoBondDataSource.Columns.Add(key);
                }
                #endregion
            }
            // In update mode the single saved row is cleared first, so re-saving the same bond is
            // not rejected by the duplicate check below.
            if (this.UpdateBondInfo)
            {
                this.OutrightRepoBondDataSource.Rows.Clear();
            }
            // Without a selected bond nothing is added and false is returned; buttonSave_Click
            // then skips refreshing the parent.
            if (this.m_CurrentBondInfo == null)
            {
                return false;
            }

            //
            // 定义新的行数据，添加进源
            #region
            foreach (DataRow dr in this.OutrightRepoBondDataSource.Rows)
            {
                // Codes are compared trimmed and upper-cased, so " abc " and "ABC" count as the
                // same bond and the second one is refused.
                if (dr[0].ToString().ToUpper().Trim() == this.m_CurrentBondInfo.BondCode.ToUpper().Trim())
                {
                    return false;
                }
            }

            DataRow newRow = this.OutrightRepoBondDataSource.NewRow();
            newRow[0] = this.m_CurrentBondInfo.BondCode;
            newRow[1] = this.textBondName.Text;
            newRow[2] = this.textBondTotal.Text;
            // Trade values are read from the grid cells, not the table. For the first leg, grid
            // row 6 is the interest income; for each leg, rows 2, 4, 3 and 5 are net, accrued,
            // full and yield. SetTradeInfoUpdateDataSource reads them back in this layout.
            newRow[3] = ucGridTradeInfo.GridGetRowCell(6, 0);
            newRow[4] = ucGridTradeInfo.GridGetRowCell(2, 0);
            newRow[5] = ucGridTradeInfo.GridGetRowCell(4, 0);
            newRow[6] = ucGridTradeInfo.GridGetRowCell(3, 0);
            newRow[7] = ucGridTradeInfo.GridGetRowCell(5, 0);
            newRow[8] = ucGridTradeInfo.GridGetRowCell(2, 1);
            newRow[9] = ucGridTradeInfo.GridGetRowCell(4, 1);
            newRow[10] = ucGridTradeInfo.GridGetRowCell(3, 1);
            newRow[11] = ucGridTradeInfo.GridGetRowCell(5, 1);
            // Tax and sell flags are stored as "是" or "否"; Load restores the sell check by
            // comparing column 13 with "是".
            newRow[12] = this.CheckTax ? "是" : "否";
            newRow[13] = this.checkSell.Checked ? "是" : "否";
            // Sell-grid cells are addressed as (row, column), with column 1 the sell side, column
            // 3 the buy side, and rows 0 to 3 date, net, full and fee. They are stored even when
            // checkSell is off.
            newRow[14] = CommonHelper.DateTimeTryParser(ucGridSellInfo.GridGetRowCellValue(0, 1), "yyyy-MM-dd");
            newRow[15] = CommonHelper.DoubleTryParser(ucGridSellInfo.GridGetRowCellValue(1, 1), "f4");
            newRow[16] = CommonHelper.DoubleTryParser(ucGridSellInfo.GridGetRowCellValue(2, 1), "f4");
            newRow[17] = CommonHelper.DoubleTryParser(ucGridSellInfo.GridGetRowCellValue(3, 1), "f4");
            newRow[18] = CommonHelper.DateTimeTryParser(ucGridSellInfo.GridGetRowCellValue(0, 3), "yyyy-MM-dd");
            newRow[19] = CommonHelper.DoubleTryParser(ucGridSellInfo.GridGetRowCellValue(1, 3), "f4");
            newRow[20] = CommonHelper.DoubleTryParser(ucGridSellInfo.GridGetRowCellValue(2, 3), "f4");
            newRow[21] = CommonHelper.DoubleTryParser(ucGridSellInfo.GridGetRowCellValue(3, 3), "f4");
            #endregion

            this.OutrightRepoBondDataSource.Rows.Add(newRow);
            return true;
            #endregion
        }
        #endregion

        #region 窗口对象交互事件
        /// <summary>
        /// 窗口载入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutrightRepoMultiBondAdd_Load(object sender, EventArgs e)
        {
            // Any failure while loading is logged under 债券行情, and the form stays open with
            // whatever was set up before the exception.
            try
            {
                //
                // 实例化可选控件
                InitializeRepositoryControls();

                //
                // 初始化对象变量
                this.m_BondPrimaryInfoSource = CacheBondInfo.CacheBondPrimaryList;
                // colNames label the seven grid rows and gridFields bind them to col1 to col7 of
                // the trade table, so a grid row index equals a trade table column index.
                IList<string> colNames = StringHelper.SplitString("单位(元),结算日期,债券净价,债券全价,应计利息,收益率(%),期间利息收入", ',');         
                IList<string> gridFields = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7", ',');     
                IList<string> colFields = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8",',');
                if (UpdateBondInfo && this.OutrightRepoBondDataSource != null)
                {
                    #region
                    // In update mode the saved bond code must be in the bond cache; otherwise the
                    // indexer throws and the catch below logs it.
                    this.m_CurrentBondInfo = this.m_BondPrimaryInfoSource[this.OutrightRepoBondDataSource.Rows[0][0].ToString()];

                    SetTradeInfoDefaultDataSource(true);
                    this.SetTradeInfoUpdateDataSource(this.OutrightRepoBondDataSource);
                    // The sell table is rebuilt from saved columns 14 to 21, reversing the layout
                    // written by AddOutrightRepoBondDataSource.
                    this.SetSellUpdateDataSource(this.OutrightRepoBondDataSource);

                    // The handler is detached while the code text is set, so filling in the saved
                    // bond does not open the security assistant; it is attached again two lines
                    // below.
                    this.buttonBondCode.EditValueChanged -= new EventHandler(buttonBondCode_EditValueChanged);
                    this.buttonBondCode.Text = this.OutrightRepoBondDataSource.Rows[0][0].ToString();
                    this.textBondName.Text = this.OutrightRepoBondDataSource.Rows[0][1].ToString();
                    this.textBondTotal.Text = this.OutrightRepoBondDataSource.Rows[0][2].ToString();
                    this.checkSell.Checked = this.OutrightRepoBondDataSource.Rows[0][13].ToString() == "是" ? true : false;
                    this.buttonBondCode.EditValueChanged += new EventHandler(buttonBondCode_EditValueChanged);
                    // Editing is limited to the one saved bond: the code cannot be changed and
                    // save-and-continue is off, leaving save-and-calculate to write the row back.
                    this.buttonBondCode.Enabled = false;
                    this.buttonSave.Enabled = false;
                    #endregion
                }
                else
                {
                    // For a new bond the trade table gets empty defaults and the sell table an
                    // empty row; no server query runs until a code is chosen.
                    this.SetTradeInfoDataSource(null, true, -1);
                    this.SetSellDefaultDataSource(colFields, this.RepoDays, null);
                }

                //
                // 初始化GridControl
                #region
                // GridControl
                //
                ucGridTradeInfo.GridRowHeaderWidth = 152;
                ucGridTradeInfo.GridRowColumnWidth = 228;
                // The vertical grid must exist before ucGridTradeInfo_GridHiddenEditor(null,
                // null), which reads cells (2, 0) and (2, 1) to make net price the selected input
                // of both legs.
                ucGridTradeInfo.CreateGridControl(colNames, gridFields, m_TradeInfoDataSource);
                this.ucGridTradeInfo_GridHiddenEditor(null, null);

                IList<string> sellColNames = StringHelper.SplitString("卖出日期,买入日期,卖出净价(元),买入净价(元),卖出全价(元),买入全价(元),卖出手续费(元),买入手续费(元)", ',');
                // GridViewIsEdit is turned on before the grid is created; which sell cells may
                // actually be edited is decided per cell by ucGridSellInfo_GridViewShowingEditor.
                ucGridSellInfo.GridViewIsEdit = true;
                ucGridSellInfo.CreateGridControl(sellColNames, m_SellInfoDataSource, 4);
                ucGridSellInfo.GridViewShowingEditor += new UCGridKeyValue.GridViewShowingEditorHandler(ucGridSellInfo_GridViewShowingEditor);
                #endregion
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券行情", "增加抵用券：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }
        
        //
        // 交易设定事件
        #region
        /// <summary>
        /// 指定GridControl允许编辑单元格事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridTradeInfo_GridShowingEditor(object sender, CancelEventArgs e)
        {
            int rowIndex = this.ucGridTradeInfo.GridFocusedRowIndex;
            // Only net price, full price and yield (rows 2, 3 and 5) open an editor. The row
            // labels, dates, accrued interest and interest income are filled from server results.
            if ((rowIndex == 0) || (rowIndex == 1) || (rowIndex == 4) || (rowIndex == 6))
            {
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }
            // The selected input moves to the focused row when an editor is about to open, before
            // any value has changed.
            this.ucGridTradeInfo_GridHiddenEditor(sender, null);
        }

        /// <summary>
        /// 处理控件可用状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridTradeInfo_GridHiddenEditor(object sender, EventArgs e)
        {
            // A null sender means a reset: marking row 2 for both records makes net price the
            // selected input of each leg. With a real sender, the focused cell is used instead.
            if (sender == null)
            {
                this.SetGridTradeSettingShowEditor(2, 0);
                this.SetGridTradeSettingShowEditor(2, 1);
            }
            else
            {
                this.SetGridTradeSettingShowEditor(ucGridTradeInfo.GridFocusedRowIndex, ucGridTradeInfo.GridFocusedColumnIndex);
            }
            // The refresh repaints the cells so the new check captions and states appear.
            ucGridTradeInfo.GridRefreshDataSource();
        }

        /// <summary>
        /// 指定GridControl行编辑器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridTradeInfo_GridCustomRecordCellEditForEditing(object sender, GetCustomRowCellEditEventArgs e)
        {
            // While a cell is being edited, rows 2, 3 and 5 of either leg use the numeric f4 text
            // editor instead of the check display editor assigned in
            // ucGridTradeInfo_GridCustomRecordCellEdit.
            if (e.Row.Index == 2 || e.Row.Index == 3 || e.Row.Index == 5)
            {
                if (e.RecordIndex == 0 || e.RecordIndex == 1)
                {
                    e.RepositoryItem = this.m_RepositoryText;
                }
            }
        }

        /// <summary>
        /// 指定GridColumn列编辑器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridTradeInfo_GridCustomRecordCellEdit(object sender, GetCustomRowCellEditEventArgs e)
        {
            // For display, each selectable cell uses its check editor with the cell text as
            // caption, so it shows the value together with a mark telling whether it is the
            // selected input.
            string strCaption = ucGridTradeInfo.GridGetRowCell(e.Row.Index, e.RecordIndex).ToString();

            switch (e.Row.Index)
            {
                case 2:
                    if (e.RecordIndex == 0)
                    {
                        m_RepositoryCheck02.Caption = strCaption;       
                        e.RepositoryItem = m_RepositoryCheck02;
                    }
                    if (e.RecordIndex == 1)
                    {
                        m_RepositoryCheck12.Caption = strCaption;
                        e.RepositoryItem = m_RepositoryCheck12;
                    }
                    break;
                case 3:
                    if (e.RecordIndex == 0)
                    {
                        m_RepositoryCheck03.Caption = strCaption;
                        e.RepositoryItem = m_RepositoryCheck03;
                    }
                    if (e.RecordIndex == 1)
                    {
                        m_RepositoryCheck13.Caption = strCaption;
                        e.RepositoryItem = m_RepositoryCheck13;
                    }
                    break;
                case 5:
                    if (e.RecordIndex == 0)
                    {
                        m_RepositoryCheck05.Caption = strCaption;
                        e.RepositoryItem = m_RepositoryCheck05;
                    }
                    if (e.RecordIndex == 1)
                    {
                        m_RepositoryCheck15.Caption = strCaption;
                        e.RepositoryItem = m_RepositoryCheck15;
                    }
                    break;
            }
        }

        /// <summary>
        /// 自定义行单元格颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridTradeInfo_GridCustomDrawRowValueCell(object sender, CustomDrawRowValueCellEventArgs e)
        {
            // Row 0 holds the leg names and is drawn in the header colour; rows 2, 3 and 5 use the
            // editable colours, matching ucGridTradeInfo_GridShowingEditor.
            switch (e.Row.Index)
            {
                case 0:
                    e.Appearance.BackColor = GridColor.GridHeaderBackColor;
                    break;
                case 2:
                case 3:
                case 5:
                    e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                    e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    break;
            }
        }

        /// <summary>
        /// 捕获GridControl值发生改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridTradeInfo_GridCellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            // Without a selected bond no request can be built, so the edited value only stays in
            // the grid.
            if(this.m_CurrentBondInfo == null)
            {
                return;
            }

            // The edited row becomes the selected input of its leg before calcType is chosen.
            this.SetGridTradeSettingShowEditor(e.Row.Index, e.RecordIndex);

            // calcType 0, 1 and 2 follow rows 2, 3 and 5: net price, full price and yield. The
            // checks run in that order and the last non-null editor decides.
            string infoType = "0";
            if (e.RecordIndex == 0)
            {
                if (m_RepositoryCheck02.ValueChecked != null)
                {
                    infoType = "0";
                }
                if (m_RepositoryCheck03.ValueChecked != null)
                {
                    infoType = "1";
                }
                if (m_RepositoryCheck05.ValueChecked != null)
                {
                    infoType = "2";
                }
            }
            else
            {
                if (m_RepositoryCheck12.ValueChecked != null)
                {
                    infoType = "0";
                }
                if (m_RepositoryCheck13.ValueChecked != null)
                {
                    infoType = "1";
                }
                if (m_RepositoryCheck15.ValueChecked != null)
                {
                    infoType = "2";
                }
            }

            string strRequest = "rpt name=TradeSet emCode=" + this.m_CurrentBondInfo.BondCode;
            strRequest += " value=" + e.Value + " calcType=" + infoType;
            strRequest += " tradeManner=1";
            // balanceDate is the settlement date of the edited leg (grid row 1). The cash-flow
            // request spans the first leg's date to the maturity leg's date, with the face amount
            // text as volume.
            strRequest += " balanceDate=" + DateTime.Parse(ucGridTradeInfo.GridGetRowCell(1, e.RecordIndex).ToString()).ToString("yyyyMMdd");

            strRequest += "#" + "rpt name=InvestCashFlow emCode=" + this.m_CurrentBondInfo.BondCode +
               " startDate=" + DateTime.Parse(ucGridTradeInfo.GridGetRowCell(1, 0).ToString()).ToString("yyyyMMdd") +
               " endDate=" + DateTime.Parse(ucGridTradeInfo.GridGetRowCell(1, 1).ToString()).ToString("yyyyMMdd") +
               " volume=" + this.textBondTotal.Text;

            // The result updates only the edited leg (isDefaultValue false keeps the other) and
            // recomputes interest income from the second table. A result with fewer than two
            // tables changes nothing.
            DataSet ds = DataHelper.QueryDataSet(strRequest);
            this.SetTradeInfoDataSource(ds, false, e.RecordIndex);
            ucGridTradeInfo.GridRefreshDataSource(this.m_TradeInfoDataSource);
        }
        #endregion

        //
        // 卖出设定事件
        #region
        /// <summary>
        /// 获取抵押期间卖出数据编辑可用状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridSellInfo_GridViewShowingEditor(object sender, CancelEventArgs e)
        {
            int rowIndex = this.ucGridSellInfo.GridFocusedRowIndex;
            int columnIndex = this.ucGridSellInfo.GridFocusedColumnIndex;
            // Sell cells are read-only unless checkSell is on. Then column 1 rows 0, 1 and 4 and
            // column 3 rows 0 and 1 can be edited, matching the cells coloured in
            // ucGridSellInfo_GridViewCustomDrawCell.
            if (this.checkSell.Checked)
            {
                if (columnIndex == 1)
                {
                    if (rowIndex == 0 || rowIndex == 1 || rowIndex == 4)
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                else if (columnIndex == 3)
                {
                    if (rowIndex == 0 || rowIndex == 1)
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                else 
                {
                    e.Cancel = true;
                }
            }
            else 
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 参数行与列编辑器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridSellInfo_GridViewCustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // Row 0 columns 1 and 3 get the date editor, and row 1 (plus row 4 of column 1) the
            // numeric f4 editor, so the values read back in GridSellCellValueChanged are dates and
            // numbers.
            int rowIndex = e.RowHandle;
            int columnIndex = e.Column.ColumnHandle;

            if (rowIndex == 0)
            {
                if (columnIndex == 1 || columnIndex == 3)
                {
                    e.RepositoryItem = this.m_RepositoryDate;
                }
            }
            if (rowIndex == 1)
            {
                if (columnIndex == 1 || columnIndex==3)
                {
                    e.RepositoryItem = this.m_RepositoryText;
                }
            }
            if (rowIndex == 4)
            {
                if (columnIndex == 1)
                {
                    e.RepositoryItem = this.m_RepositoryText;
                }
            }
        }

        /// <summary>
        /// 自定义行列单元格颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridSellInfo_GridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            int columnHandle = e.Column.ColumnHandle;
            int rowHandle = e.RowHandle;

            // Columns 0 and 2 are the caption columns of the key/value layout and always use the
            // header colour.
            if (columnHandle == 0 || columnHandle == 2)
            {
                e.Appearance.BackColor = GridColor.GridHeaderBackColor;
            }
            // Editable colours appear only while checkSell is checked, which is why
            // checkSell_CheckedChanged rebinds the grid.
            if (this.checkSell.Checked)
            {
                if (columnHandle == 1)
                {
                    if (rowHandle == 0 || rowHandle == 1 || rowHandle == 4)
                    {
                        e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                        e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    }
                }
                if (columnHandle == 3)
                {
                    if (rowHandle == 0 || rowHandle == 1)
                    {
                        e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                        e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    }
                }
            }
        }

        /// <summary>
        /// 获取gridView改变的值并更新ucGridControl
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridSellInfo_GridViewCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // A sell edit triggers a price request only when a bond is selected; otherwise the
            // typed value just stays in the grid.
            if (this.m_CurrentBondInfo != null)
            {
                this.GridSellCellValueChanged(e.RowHandle, e.Column.ColumnHandle);
            }
        }
        #endregion

        //
        // 窗口事件
        #region
        /// <summary>
        /// 获取Check 改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>   
        private void checkSell_CheckedChanged(object sender, EventArgs e)
        {
            // Rebinding makes the sell grid redraw, so the editable colours and editor rules for
            // the new checkSell state take effect.
            IList<string> sellColNames = StringHelper.SplitString("卖出日期,买入日期,卖出净价(元),买入净价(元),卖出全价(元),买入全价(元),卖出手续费(元),买入手续费(元)", ',');
            ucGridSellInfo.RefreshDataSource(sellColNames, this.m_SellInfoDataSource, 4);
        }
        
        /// <summary>
        /// 获取退出按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonExit_Click(object sender, EventArgs e)
        {
            // ResultFlag false tells the caller that no bond was saved for calculation.
            this.ResultFlag = false;
            this.Close();
        }

        /// <summary>
        /// 获取保存按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Save-and-continue leaves ResultFlag false and updates the parent directly below
            // instead.
            this.ResultFlag = false;
            bool flag = this.AddOutrightRepoBondDataSource();
            // The code box is cleared before the reset below, so BondCodeSelectedChanged finds an
            // empty code and returns both grids to their defaults.
            this.buttonBondCode.Text = string.Empty;

            if (flag)
            {
                this.BondCodeSelectedChanged();
                // Invoke runs the parent's refresh on its UI thread and waits for it, passing the
                // shared table that now includes the new row.
                this._parent.Invoke(new DataProcess(this._parent.RefreshOutrightRepoMultiBond), new object[] { this.OutrightRepoBondDataSource });
            }
        }

        /// <summary>
        /// 获取保存并默认计算按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCalculation_Click(object sender, EventArgs e)
        {
            // The window closes even when no bond is selected or the bond is a duplicate, in which
            // cases AddOutrightRepoBondDataSource added nothing.
            this.ResultFlag = this._rechoose;
            this.AddOutrightRepoBondDataSource();
            this.Close();
        }

        /// <summary>
        /// 获取债券代码选择了否事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBondCode_EditValueChanged(object sender, EventArgs e)
        {
            // Any change to the code text opens the bond security assistant. This form implements
            // ISecurityCallBack, and its SecurityCallBack method receives the chosen security.
            SecuAsstAPI.Show(this.buttonBondCode, this, this, SecuAsstBlockType.Bond);
            this._rechoose = true;
        }

        /// <summary>
        /// 获取ISecurityCallBack回调数据
        /// </summary>
        /// <param name="security"></param>
        public void SecurityCallBack(Security security)
        {
            // The handler is detached while the code text is set, so this assignment does not
            // reopen the assistant.
            this.buttonBondCode.EditValueChanged -= new EventHandler(buttonBondCode_EditValueChanged);
            this.buttonBondCode.Text = security.EmCode;
            this.textBondName.Text = security.Chinese;

            // With a cache, the bond is looked up and both grids are reloaded. A code missing from
            // the cache leaves m_CurrentBondInfo null, which resets the grids.
            if (this.m_BondPrimaryInfoSource != null)
            {
                BondPrimaryInfo bondInfo;
                this.m_BondPrimaryInfoSource.TryGetValue(this.buttonBondCode.Text, out bondInfo);
                this.m_CurrentBondInfo = bondInfo;

                this.BondCodeSelectedChanged();
            }
            this.buttonBondCode.EditValueChanged += new EventHandler(buttonBondCode_EditValueChanged);
        }

        /// <summary>
        /// 债券代码按键事件
        /// </summary>
        private void buttonBondCode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                IApp app = ServiceHelper.GetService<IApp>();
                // Key presses are forwarded to the security assistant, and exceptions are logged
                // instead of shown.
                SecuAsstAPI.KeyDownEvent(this.buttonBondCode, e);
            }
            catch (System.Exception ex)
            {
                LogWriter.Write("债券行情", "获取债券代码发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }
        
        /// <summary>
        /// 扩展选择债券代码方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBondCode_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The manual-import dialog is opened on a bond list category. Only the first row of
            // the chosen view is used, with column 0 as the code and column 1 as the name.
            ImportByManual importByManual = new ImportByManual();
            importByManual.OImportByManualControl.OEBlockCategoryCode = EBlockCategory.LiQuanList;
            importByManual.ShowDialog();
            if (importByManual.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                if (importByManual.OImportByManualControl.CurrentSectorView != null)
                {
                    DataTable dataTable = importByManual.OImportByManualControl.CurrentSectorView.ToTable();
                    if ((dataTable != null) && (dataTable.Rows.Count > 0))
                    {
                        this.buttonBondCode.EditValueChanged -= new EventHandler(buttonBondCode_EditValueChanged);
                        BondPrimaryInfo bondInfo;
                        // A code not found in the cache is ignored, and the current selection
                        // stays as it was.
                        if ((this.m_BondPrimaryInfoSource != null) && (this.m_BondPrimaryInfoSource.TryGetValue(dataTable.Rows[0][0].ToString(), out bondInfo)))
                        {
                            this.buttonBondCode.Text = dataTable.Rows[0][0].ToString();
                            this.textBondName.Text = dataTable.Rows[0][1].ToString();
                            m_CurrentBondInfo = bondInfo;
                            BondCodeSelectedChanged();
                        }
                        this.buttonBondCode.EditValueChanged += new EventHandler(buttonBondCode_EditValueChanged);
                    }
                }
            }
            // The dialog is disposed explicitly because a form shown with ShowDialog is not
            // disposed when it closes.
            importByManual.Dispose();
        }
        #endregion
        #endregion
    }
}
