/*
 * Runs a bond holding-period calculator panel. For the selected bond it keeps buy and sell trade
 * rows, a coupon cash-flow table, a profit-and-loss breakdown and a three-row yield table in
 * DataTable fields. Loading reads any saved tables from the config folder, builds the grids,
 * resolves a default bond on a worker thread, and then requests trade and bond data on the UI
 * thread; the service callbacks are marshalled back with Invoke. Each trade response refreshes
 * cash flows, then profit and loss, then yields, because each stage reads figures that the
 * previous one stores in fields. The mode combo decides whether the yield comes from both prices
 * or a missing price is worked back from a typed yield.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.IO;


using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Grid;

using CyriTo;
using LanraVel;
using ZenraBex;
using TorroVan;
using TorroVan.BlockDetails;
using PriroVel;

namespace RenmeDor
{
    public partial class HoldingPeriodGainsAnalysisMain : CyriTo.ControlBase, PriroVel.ISecurityCallBack
    {
        /// <summary> 
        /// 应用接口
        /// </summary>
        IApp app = ServiceHelper.GetService<IApp>();
        /// <summary>
        /// Bond code text saved when the code box is clicked and cleared;
        /// buttonBondCode_Properties_Leave puts it back if the box is left empty.
        /// </summary>
        string oldValue = string.Empty;

        /// <summary>
        /// 输入投资分析变量
        /// </summary>
        ComprenhensDetail _comprenhensDetail;

        /// <summary>
        /// 所有债券
        /// </summary>
        Dictionary<string, BondPrimaryInfo> m_BondPrimaryInfoSource;

        #region 数据源
        /// <summary>
        /// 交易设定数据源
        /// </summary>
        private DataTable m_TradeSettingDataSource;
        /// <summary>
        /// 投资现金流数据源
        /// </summary>
        private DataTable m_CashFlowDataSource;
        /// <summary>
        /// 债券收益率数据源
        /// </summary>
        private DataTable m_YieldDataSource;
        /// <summary>
        /// 当前债券基本信息
        /// </summary>
        private DataTable m_CurrentBondInfoSource;
        /// <summary>
        /// 当前债券损益数据源
        /// </summary>
        private DataTable m_ProfitLossDataSource;
        #endregion

        /// <summary>
        /// 当前债券基本信息
        /// </summary>
        private BondPrimaryInfo m_CurrentBondInfo;
        /// <summary>
        /// 利息收入 持有期收益率=期间持续利息收入
        /// </summary>
        private string m_InterestIncome;
        /// <summary>
        /// 再投资收益=(买入价格+应计利息)*票面利率/365*（清算日-付息日）
        /// 增加再投资收益计算，择假定债券交易前为付息日或起息日，再投资起始时间为交易结算日，使用持有期收益计算器默认的再投资收益率
        /// </summary>
        private double m_ReinvestedEarningsRate;
        /// <summary>
        /// 计算结果数据源
        /// </summary>
        private DataTable m_CalculateResultDataSource;
        /// <summary>
        /// 买入应计利息
        /// </summary>
        private string m_BuyInterest;
        /// <summary>
        /// 卖出应计利息
        /// </summary>
        private string m_SellInterest;

        #region 仓库
        /// <summary>
        /// GridDateRepository
        /// </summary>
        private RepositoryItemDateEdit m_RepositoryDateEdit;
        /// <summary>
        /// GridComRepository
        /// </summary>
        private RepositoryItemComboBox m_RepositoryComboBox;
        /// <summary>
        /// GridTextRepository
        /// </summary>
        private RepositoryItemMemoExEdit m_RepositoryMemoEx;
        /// <summary>
        /// GridTextRepository
        /// </summary>
        private RepositoryItemTextEdit m_RepositoryText;
        /// <summary>
        /// GridCheckRepository
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheckEdit50;
        /// <summary>
        /// GridCheckRepository
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheckEdit51;
        /// <summary>
        /// GridCheckRepository
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheckEdit60;
        /// <summary>
        /// GridCheckRepository
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheckEdit61;
        /// <summary>
        /// GridCheckRepository
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheckEdit80;
        /// <summary>
        /// GridCheckRepository
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheckEdit81;

        /// <summary>
        /// GridCheckRepository
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheckEdit00;
        /// <summary>
        /// GridCheckRepository
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheckEdit01;
        /// <summary>
        /// GridCheckRepository
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheckEdit02;
        #endregion

        /// <summary>
        /// Record (0 = buy, 1 = sell) of the last edited trade cell. GridCellValueChanged sets it
        /// just before the asynchronous TradeSet request, and Update1 reads it when the reply
        /// arrives. If a second edit is made before the first reply, the stored value belongs to
        /// the second edit.
        /// </summary>
        int recordIndex;
        /// <summary>
        /// Grid row (field) of that same edited trade cell. Update1 passes it on, so a
        /// settlement-date edit (row 3) keeps the trade date and remaining years intact.
        /// </summary>
        int rowIndex;

        /// <summary>
        /// The designer wires the trade, profit-and-loss, bond-info and cash-flow grid events. The
        /// yield grid events are attached in code by InitViewControl, right after the controls
        /// exist.
        /// </summary>
        public HoldingPeriodGainsAnalysisMain()
        {
            InitializeComponent();
            InitViewControl();
        }

        #region 方法

        /// <summary>
        /// 获取默认数据
        /// </summary>
        private void GetDefaultData()
        {
            // Any exception here is discarded. Tables not yet assigned stay null, and the Load*
            // methods later create them from scratch.
            try
            {
                // The saved layout is a DataSet written as XML under the application's
                // configuration directory. If the file is absent, nothing is preloaded.
                string userInfoDir = app.ConfigDir + @"\CashBond\DispalyMainControl\HoldPeriodInfo.xml";

                if (File.Exists(userInfoDir))
                {
                    System.Data.DataSet ds = new DataSet();
                    ds.ReadXml(userInfoDir);
                    // The saved tables must appear in this order: trade settings, cash flow,
                    // profit and loss, yield, bond info. Copy detaches each one from the DataSet
                    // read here.
                    m_TradeSettingDataSource = ds.Tables[0].Copy();
                    m_CashFlowDataSource = ds.Tables[1].Copy();
                    m_ProfitLossDataSource = ds.Tables[2].Copy();
                    m_YieldDataSource = ds.Tables[3].Copy();
                    m_CurrentBondInfoSource = ds.Tables[4].Copy();

                    #region 设置交易信息中的日期显示
                    // Both trade rows (buy, sell) get today's date in column 1 (trade date) and
                    // column 3 (settlement date), replacing whatever dates were saved. This
                    // assumes the saved trade table has at least two rows and four columns.
                    m_TradeSettingDataSource.Rows[0][1] = System.DateTime.Now.ToString("yyyy-MM-dd");
                    m_TradeSettingDataSource.Rows[0][3] = System.DateTime.Now.ToString("yyyy-MM-dd");
                    m_TradeSettingDataSource.Rows[1][1] = System.DateTime.Now.ToString("yyyy-MM-dd");
                    m_TradeSettingDataSource.Rows[1][3] = System.DateTime.Now.ToString("yyyy-MM-dd");
                    #endregion
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitViewControl()
        {
            ucGridYield.GridEditable = true; //设置此选项才可以导航行到对应的行
            ucGridYield.GridCellValueChanged += new UCGridVertical.GridCellValueChangedHandler(ucGridYield_GridCellValueChanged);
            ucGridYield.GridCustomDrawRowValueCell += new UCGridVertical.GridCustomDrawRowValueCellHandler(ucGridYield_GridCustomDrawRowValueCell);
            ucGridYield.GridHiddenEditor += new UCGridVertical.GridHiddenEditorHandler(ucGridYield_GridHiddenEditor);
            ucGridYield.GridShowingEditor += new UCGridVertical.GridShowingEditorHandler(ucGridYield_GridShowingEditor);
            ucGridYield.GridCustomRecordCellEdit += new UCGridVertical.GridCustomRecordCellEditHandler(ucGridYield_GridCustomRecordCellEdit);
            ucGridYield.GridCustomRecordCellEditForEditing += new UCGridVertical.GridCustomRecordCellEditForEditingHandler(ucGridYield_GridCustomRecordCellEditForEditing);
            ucGridBondInfo.GridViewIsEdit = true;//设置此选项才可以导航行到对应的行
        }

        /// <summary>
        /// 获取仓库控件
        /// </summary>
        /// <param name="value"></param>
        /// <param name="description"></param>
        /// <param name="itemCheck"></param>
        /// <returns></returns>
        private RepositoryItemCheckEdit GetRepositoryItemCheck(object value, string description, RepositoryItemCheckEdit itemCheck)
        {
            // An existing item is reused and only its caption and checked value are reset. A null
            // argument creates a new item with the standard check style and the glyph on the left.
            if (itemCheck == null)
            {
                itemCheck = new RepositoryItemCheckEdit();
                itemCheck.CheckStyle = CheckStyles.Standard;
                itemCheck.GlyphAlignment = HorzAlignment.Near;
            }
            // The description is passed through DoubleTryParser with f4, then reformatted with
            // group separators when it parses as a float. For example, "5025000" becomes the
            // caption "5,025,000.0000". Text such as "--" stays as the caption unchanged.
            description = CommonHelper.DoubleTryParser(description, "f4");
            float weight = 0f;
            if (float.TryParse(description, out weight))
            {
                itemCheck.Caption = weight.ToString("N4");
            }
            else
            {
                itemCheck.Caption = description;
            }
            // ValueChecked marks whether this cell is the chosen input for its side. Callers treat
            // null as "not chosen" and any non-null value as "chosen".
            itemCheck.ValueChecked = value;
            return itemCheck;
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeRepositoryItem()
        {
            // Date editor for the trade and settlement date rows. The yyyy-MM-dd mask matches the
            // strings that the trade table and the TradeSet replies store.
            m_RepositoryDateEdit = new RepositoryItemDateEdit();
            m_RepositoryDateEdit.Mask.UseMaskAsDisplayFormat = true;
            m_RepositoryDateEdit.Mask.MaskType = MaskType.DateTime;
            m_RepositoryDateEdit.Mask.EditMask = "yyyy-MM-dd";

            // Numeric editor shared by the price, full-price and yield cells of the trade grid and
            // the yield row of the yield grid while they are being edited. Values are masked to
            // four decimals.
            m_RepositoryText = new RepositoryItemTextEdit();
            m_RepositoryText.Mask.MaskType = MaskType.Numeric;
            m_RepositoryText.Mask.EditMask = "f4";
            m_RepositoryText.Mask.UseMaskAsDisplayFormat = true;
            m_RepositoryText.Validating += new CancelEventHandler(m_RepositoryText_Validating);

            m_RepositoryMemoEx = new RepositoryItemMemoExEdit();
            m_RepositoryMemoEx.ReadOnly = true;
            m_RepositoryMemoEx.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;

            // Clearing-speed choices. GridCellValueChanged maps "T+1" to tradeManner=1 and any
            // other text to 0.
            m_RepositoryComboBox = new RepositoryItemComboBox();
            m_RepositoryComboBox.TextEditStyle = TextEditStyles.DisableTextEditor;
            m_RepositoryComboBox.Items.AddRange(new string[] { "T+1", "T+0" });

            // These replace the check items that CreateAllView built. All start unchecked with a
            // "--" caption until UpdateData marks the net-price cells as chosen.
            m_RepositoryCheckEdit50 = GetRepositoryItemCheck(null, "--", null);
            m_RepositoryCheckEdit51 = GetRepositoryItemCheck(null, "--", null);
            m_RepositoryCheckEdit60 = GetRepositoryItemCheck(null, "--", null);
            m_RepositoryCheckEdit61 = GetRepositoryItemCheck(null, "--", null);
            m_RepositoryCheckEdit80 = GetRepositoryItemCheck(null, "--", null);
            m_RepositoryCheckEdit81 = GetRepositoryItemCheck(null, "--", null);

            m_RepositoryCheckEdit00 = GetRepositoryItemCheck(null, "--", null);
            m_RepositoryCheckEdit01 = GetRepositoryItemCheck(null, "--", null);
            m_RepositoryCheckEdit02 = GetRepositoryItemCheck(null, "--", null);

            // An empty ContextMenu takes the place of the editors' own right-click menu.
            m_RepositoryText.ContextMenu = new ContextMenu();
            m_RepositoryDateEdit.ContextMenu = new ContextMenu();
        }

        // <summary>
        /// 验证
        // </summary>
        private void m_RepositoryText_Validating(object sender, CancelEventArgs e)
        {
            // If a numeric cell is cleared, its previous edit value is restored. This keeps
            // double.Parse in later calculations from receiving empty text.
            if (string.IsNullOrEmpty(((TextEdit)sender).Text))
            {
                ((TextEdit)sender).Text = ((BaseEdit)sender).OldEditValue.ToString();
            }
        }

        /// <summary>
        /// 交易信息初始化，更新对应交易信息中设定值，计算应计利息等值信息
        /// </summary>
        /// <param name="fieldList"></param>
        /// <param name="rowList"></param>
        private void SetTradeSettingGridSource(IList<string> fieldList, IList<string> rowList)
        {
            // The columns are built only when no table exists yet. A table loaded from the saved
            // XML keeps its own columns, and the column count drives the fill loop below.
            System.Data.DataColumn dc = null;

            if (m_TradeSettingDataSource == null)
            {
                m_TradeSettingDataSource = new DataTable();
                foreach (var item in fieldList)
                {
                    dc = new DataColumn(item);
                    m_TradeSettingDataSource.Columns.Add(dc);
                }
            }

            // The rows are rebuilt from scratch, one per entry in rowList, in order (buy, then
            // sell). Row 0 is the buy side and row 1 the sell side everywhere else in the class.
            m_TradeSettingDataSource.Rows.Clear();
            DataRow dr;
            foreach (var item in rowList)
            {
                dr = m_TradeSettingDataSource.NewRow();
                for (int i = 0; i < m_TradeSettingDataSource.Columns.Count; i++)
                {
                    // Each new row is a placeholder. Column 0 holds the side label, columns 1 and
                    // 3 hold today's date, column 2 holds "T+1", and every other column holds "--"
                    // until the service reply fills them.
                    switch (i)
                    {
                        case 0:
                            dr[0] = item;
                            break;
                        case 1:
                        case 3:
                            dr[i] = System.DateTime.Today.ToString("yyyy-MM-dd");
                            break;
                        case 2:
                            dr[2] = "T+1";
                            break;
                        default:
                            dr[i] = "--";
                            break;
                    }
                }
                m_TradeSettingDataSource.Rows.Add(dr);
            }

            // Without a current bond the placeholders stay and no request is made. init=1 asks
            // TradeSet for the initial buy and sell rows of this bond.
            if (m_CurrentBondInfo != null)
            {
                string cmd = "rpt name=TradeSet";
                string param = "emCode=" + m_CurrentBondInfo.BondCode + " init=1";
                string str = string.Empty;
                if (!string.IsNullOrEmpty(param))
                {
                    str = cmd + " " + param;
                }
                else
                {
                    str = cmd;
                }
                // The reply arrives through BindTradeSettingGridSource. "--" and "f4" are passed
                // to the requestor as further settings for the returned table.
                Requestor.AsyncBindDataSource<DataTable>(str, BindTradeSettingGridSource, "Bond", null, "--", "f4");

                LanraVel.LogWriter.Write("债券行情", "持有分析-取交易信息：" + str, LogScope.Global);
            }
        }

        /// <summary>
        /// 绑定交易信息
        /// </summary>
        /// <param name="dtSource"></param>
        private void BindTradeSettingGridSource(DataTable dtSource)
        {
            // The requestor's callback may run on another thread, so UpdateData is run through
            // Invoke on this control's UI thread before any grid is touched.
            UpdateDataSource ud = new UpdateDataSource(UpdateData);
            Invoke(ud, new Object[] { dtSource });
        }

        /// <summary>
        /// 更新交易信息
        /// </summary>
        /// <param name="dtSource"></param>
        private void UpdateData(DataTable dtSource)
        {
            if (dtSource == null)
            {
                LanraVel.LogWriter.Write("债券行情", "持有分析-交易信息为空", LogScope.Global);
            }
            else
            {
                //刷新交易信息表格控件
                LanraVel.LogWriter.Write("债券行情", "持有分析-更新交易信息", LogScope.Global);
            }
            // Passing 2 with rowIndex -1 makes UpdateTradeSettingGridSource fill the buy and sell
            // rows from the first two reply rows.
            UpdateTradeSettingGridSource(2, dtSource, -1);
            // Calling with a null sender resets the check items so that the net price of each side
            // is the chosen input, then refreshes the grid.
            ucGridTradeSetting_GridHiddenEditor(null, null);
            ucGridTradeSetting.GridRefreshDataSource(m_TradeSettingDataSource);

            // The order matters. The cash flow sets m_InterestIncome and m_ReinvestedEarningsRate,
            // the profit-and-loss build reads them, and the yield load in mode 0 reads
            // profit-and-loss row 0.
            LoadCashFlowGridControl();
            LoadProfitLossGridControl();
            LoadYieldGridControl();

            // Bond details are requested last and arrive asynchronously through BindBondInfo. The
            // order relative to the calculations above does not matter.
            LoadBondInfoGridControl(true);
        }

        /// <summary>
        /// 交易信息初始化，更新对应交易信息中设定值，计算应计利息等值信息
        /// </summary>
        /// <param name="updateColumnIndex"></param>
        /// <param name="dtSource"></param>
        /// <param name="rowIndex"></param>
        private void UpdateTradeSettingGridSource(int updateColumnIndex, DataTable dtSource, int rowIndex)
        {
            // An empty or null reply leaves the trade table untouched. updateColumnIndex is the
            // trade-table row to write (0 = buy, 1 = sell), not a column.
            if ((dtSource != null) && (dtSource.Rows.Count > 0))
            {
                int count = 1;
                // The value 2 is a signal, used only by UpdateData. With two or more reply rows,
                // the loop writes reply row 0 into the buy row and reply row 1 into the sell row.
                if ((updateColumnIndex == 2) && (dtSource.Rows.Count > 1))
                {
                    count = 2;
                    updateColumnIndex = 0;
                }
                for (int i = 0; i < count; i++)
                {
                    // rowIndex 3 means the user edited the settlement date. The trade date (column
                    // 1) and remaining years (column 4) are then left as they were, and only the
                    // settlement-dependent fields are taken from the reply.
                    if (rowIndex != 3)
                    {
                        m_TradeSettingDataSource.Rows[updateColumnIndex][1] = CommonHelper.DateTimeTryParser(dtSource.Rows[i][0], "yyyy-MM-dd");
                    }
                    m_TradeSettingDataSource.Rows[updateColumnIndex][3] = CommonHelper.DateTimeTryParser(dtSource.Rows[i][1], "yyyy-MM-dd");
                    if (rowIndex != 3)
                    {
                        if (CommonHelper.JudgeStringValidity(dtSource.Rows[i][2]))
                        {
                            // A negative remaining-years value from the service is shown as
                            // 0.0000. A value that fails JudgeStringValidity is shown as "--".
                            if (double.Parse(dtSource.Rows[i][2].ToString()) < 0)
                            {
                                m_TradeSettingDataSource.Rows[updateColumnIndex][4] = "0.0000";
                            }
                            else
                            {
                                m_TradeSettingDataSource.Rows[updateColumnIndex][4] = CommonHelper.DoubleTryParser(dtSource.Rows[i][2], "f8");
                            }
                        }
                        else
                        {
                            m_TradeSettingDataSource.Rows[updateColumnIndex][4] = "--";
                        }
                    }
                    // Reply column 3 is the net price and goes into column 5. It is formatted
                    // through DoubleTryParser to eight decimals.
                    m_TradeSettingDataSource.Rows[updateColumnIndex][5] = CommonHelper.DoubleTryParser(dtSource.Rows[i][3], "f8");
                    if (CommonHelper.JudgeStringValidity(dtSource.Rows[i][4]))
                    {
                        // Reply column 4 is the full price. It fills column 6 and also gives the
                        // settlement amount in column 9 as face amount (in units of ten thousand)
                        // × price × 100. For example, 500 × 100.8 × 100 = 5040000.0000.
                        decimal price = decimal.Parse(dtSource.Rows[i][4].ToString());
                        m_TradeSettingDataSource.Rows[updateColumnIndex][6] = price.ToString("f8");
                        m_TradeSettingDataSource.Rows[updateColumnIndex][9] = (decimal.Parse(textTrade.Text) * price * 100).ToString("f4");
                    }
                    else
                    {
                        m_TradeSettingDataSource.Rows[updateColumnIndex][6] = "--";
                        m_TradeSettingDataSource.Rows[updateColumnIndex][9] = "--";
                    }
                    // The raw accrued-interest strings are kept per side. Profit-and-loss row 7
                    // and the price back-solving in CalculateHoldingPeriodGainsResult parse them
                    // later.
                    if (updateColumnIndex == 0)
                    {
                        m_BuyInterest = dtSource.Rows[i][5].ToString();
                    }
                    if (updateColumnIndex == 1)
                    {
                        m_SellInterest = dtSource.Rows[i][5].ToString();
                    }
                    m_TradeSettingDataSource.Rows[updateColumnIndex][7] = CommonHelper.DoubleTryParser(dtSource.Rows[i][5], "f8");
                    m_TradeSettingDataSource.Rows[updateColumnIndex][8] = CommonHelper.DoubleTryParser(dtSource.Rows[i][6], "f8");
                    // Moves to the next trade row. This only matters in the two-row pass.
                    updateColumnIndex++;
                }
            }
        }

        /// <summary>
        /// 加载交易信息表格
        /// </summary>
        private void LoadTradeSettingGridControl()
        {
            // 取一行数据
            IList<string> rowList = StringHelper.SplitString("买入,卖出", ',');

            // 列名集合，列名为一界面显示名
            IList<string> fieldList = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8,col9,col10", ',');

            // 界面显示名
            IList<string> headerList = StringHelper.SplitString(" ,交易日期,清算速度,结算日期,剩余年限,净价,全价,应计利息,收益率(%),结算金额(元)", ',');

            // Builds the same two placeholder rows that SetTradeSettingGridSource builds, and
            // creates the ten columns when the table is still null.
            System.Data.DataColumn dc = null;

            if (m_TradeSettingDataSource == null)
            {
                m_TradeSettingDataSource = new DataTable();
                foreach (var item in fieldList)
                {
                    dc = new DataColumn(item);
                    m_TradeSettingDataSource.Columns.Add(dc);
                }
            }

            m_TradeSettingDataSource.Rows.Clear();
            DataRow dr;
            foreach (var item in rowList)
            {
                dr = m_TradeSettingDataSource.NewRow();
                for (int i = 0; i < m_TradeSettingDataSource.Columns.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            dr[0] = item;
                            break;
                        case 1:
                        case 3:
                            dr[i] = System.DateTime.Today.ToString("yyyy-MM-dd");
                            break;
                        case 2:
                            dr[2] = "T+1";
                            break;
                        default:
                            dr[i] = "--";
                            break;
                    }
                }
                m_TradeSettingDataSource.Rows.Add(dr);
            }
            // SetTradeSettingGridSource clears and rebuilds the placeholders, then issues the
            // TradeSet init request for the current bond.
            SetTradeSettingGridSource(fieldList, rowList);
        }

        /// <summary>
        /// 设定收益率行标题
        /// </summary>
        /// <param name="fieldList"></param>
        /// <param name="rowList"></param>
        private void SetYieldGridSource(IList<string> fieldList, IList<string> rowList)
        {
            // Yield table layout: rows 0, 1 and 2 are holding-period, compound annual and simple
            // annual. Column 1 is "without cost of funds" and column 2 is "after cost of funds".
            // The grid shows the data columns as its rows and the data rows as its records.
            System.Data.DataColumn dc = null;

            if (m_YieldDataSource == null)
            {
                m_YieldDataSource = new DataTable();
                foreach (var item in fieldList)
                {
                    dc = new DataColumn(item);
                    m_YieldDataSource.Columns.Add(dc);
                }
            }

            m_YieldDataSource.Rows.Clear();
            DataRow dr;
            foreach (var item in rowList)
            {
                dr = m_YieldDataSource.NewRow();
                dr[0] = item;
                dr[1] = "--";
                dr[2] = "--";
                m_YieldDataSource.Rows.Add(dr);
            }
        }

        /// <summary>
        /// 更新收益率信息初始化
        /// </summary>
        private void SetHoldingPeriodRateDefaultValue()
        {
            // All six yield figures become "--". This is used when the settlement dates or the
            // profit-and-loss inputs are not usable.
            m_YieldDataSource.Rows[0][1] = "--";
            m_YieldDataSource.Rows[0][2] = "--";
            m_YieldDataSource.Rows[1][1] = "--";
            m_YieldDataSource.Rows[1][2] = "--";
            m_YieldDataSource.Rows[2][1] = "--";
            m_YieldDataSource.Rows[2][2] = "--";
        }

        /// <summary>
        /// 收益率计算
        /// </summary>
        /// <param name="columnIndex"></param>
        /// <param name="fun"></param>
        /// <param name="profitLoss">是否需要计算持有损益表，只有计算收益率时，需要计算持有期损益</param>
        private void CalculateHoldingPeriodRate(int columnIndex, double fun, bool profitLoss)
        {
            //日期之差
            if (!CommonHelper.JudgeStringValidity(ucGridTradeSetting.GridGetRowCell(3, 1), ucGridTradeSetting.GridGetRowCell(3, 0)))
            {
                // Without both settlement dates (trade grid row 3 of each side), no period length
                // exists, so every yield is blanked.
                SetHoldingPeriodRateDefaultValue();
                return;
            }
            DateTime settleEnd = DateTime.Now;
            DateTime settleBegin = DateTime.Now;
            DateTime.TryParse(ucGridTradeSetting.GridGetRowCell(3, 1).ToString(), out settleEnd);
            DateTime.TryParse(ucGridTradeSetting.GridGetRowCell(3, 0).ToString(), out settleBegin);
            // The holding period in years uses a 365-day year. For example, settlements 73 days
            // apart give 0.2, and 182.5 days give 0.5. The parses fall back to the current time
            // when a date fails to parse.
            double days = (settleEnd.ToOADate() - settleBegin.ToOADate()) / 365;

            //资金成本率
            double value = double.Parse(textCostRate.Text) / 100;

            // columnIndex is the yield record the user typed into (0 = holding period, 1 =
            // compound, 2 = simple). fun is that figure in percent, and the other two are derived
            // from it.
            switch (columnIndex)
            {
                // From holding-period yield f: compound = ((1 + f/100)^(1/days) − 1) × 100 and
                // simple = f / days. For example, f = 1 and days = 0.5 give 2.0100 and 2.0000. A
                // zero or negative period leaves both as "--".
                case 0:	//持有期收益率
                    m_YieldDataSource.Rows[0][1] = fun.ToString("f4");
                    if (days > 0d)
                    {
                        m_YieldDataSource.Rows[1][1] = ((System.Math.Pow(1 + fun / 100, 1 / days) - 1) * 100).ToString("f4");
                        m_YieldDataSource.Rows[2][1] = (fun / days).ToString("f4");
                    }
                    else
                    {
                        m_YieldDataSource.Rows[1][1] = "--";
                        m_YieldDataSource.Rows[2][1] = "--";
                    }

                    break;
                // From compound annual f: holding = ((1 + f/100)^days − 1) × 100, and simple =
                // holding / days. For example, f = 4 and days = 0.5 give holding 1.9804 and simple
                // 3.9608.
                case 1:	//复利年收益
                    m_YieldDataSource.Rows[1][1] = fun.ToString("f4");
                    m_YieldDataSource.Rows[0][1] = ((System.Math.Pow(1 + fun / 100, days) - 1) * 100).ToString("f4");
                    if (days > 0d)
                    {
                        m_YieldDataSource.Rows[2][1] = ((System.Math.Pow(1 + fun / 100, days) - 1) / days * 100).ToString("f4");
                    }
                    else
                    {
                        m_YieldDataSource.Rows[2][1] = "--";
                    }
                    break;
                // From simple annual f: holding = f × days and compound = ((1 + f/100 ×
                // days)^(1/days) − 1) × 100. For example, f = 4 and days = 0.5 give holding 2.0000
                // and compound 4.0400.
                case 2:	//单利年收益
                    m_YieldDataSource.Rows[2][1] = fun.ToString("f4");
                    m_YieldDataSource.Rows[0][1] = (fun * days).ToString("f4");
                    if (days > 0d)
                    {
                        m_YieldDataSource.Rows[1][1] = ((System.Math.Pow(1 + (fun / 100) * days, 1 / days) - 1) * 100).ToString("f4");
                    }
                    else
                    {
                        m_YieldDataSource.Rows[1][1] = "--";
                    }
                    break;
                default:
                    // With no typed yield, figures are derived from the profit and loss, but only
                    // in mode 0. Other modes leave the without-cost column as it is. With
                    // profitLoss set, the profit-and-loss table is rebuilt first so that its
                    // totals are current.
                    if (comboModel.SelectedIndex == 0)
                    {
                        if (profitLoss)
                        {
                            //在使用滚动条增加列名时，需要指定的列名
                            IList<string> fieldList = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8,col9,col10,col11,col12,col13,col14,col15,col16", ',');
                            SetProfitLossGrid(fieldList);
                            ucGridProfitLoss.GridRefreshDataSource(m_ProfitLossDataSource);
                        }
                        // Needs the buy settlement amount (trade grid row 9, buy side) and
                        // profit-and-loss cells 13 and 15 to pass JudgeStringValidity. Otherwise
                        // every yield is blanked.
                        if (!CommonHelper.JudgeStringValidity(ucGridTradeSetting.GridGetRowCell(9, 0), m_ProfitLossDataSource.Rows[0][13], m_ProfitLossDataSource.Rows[0][15]))
                        {
                            SetHoldingPeriodRateDefaultValue();
                        }
                        else
                        {
                            double dsd = double.Parse(ucGridTradeSetting.GridGetRowCell(9, 0).ToString());
                            m_ProfitLossDataSource.Rows[0][13].ToString();
                            // Holding-period yield = total gain (profit-and-loss column 13) ÷ buy
                            // settlement amount × 100. For example, 50,000 on 5,000,000 gives
                            // 1.0000. Compound and simple then follow as in case 0.
                            m_YieldDataSource.Rows[0][1] = (double.Parse(m_ProfitLossDataSource.Rows[0][13].ToString()) / dsd * 100).ToString("f4");
                            if (days > 0)
                            {
                                m_YieldDataSource.Rows[1][1] = ((System.Math.Pow(1 + double.Parse(m_YieldDataSource.Rows[0][1].ToString()) / 100, 1 / days) - 1) * 100).ToString("f4");
                                m_YieldDataSource.Rows[2][1] = (double.Parse(m_YieldDataSource.Rows[0][1].ToString()) / days).ToString("f4");
                            }
                            else
                            {
                                m_YieldDataSource.Rows[1][1] = "--";
                                m_YieldDataSource.Rows[2][1] = "--";
                            }
                        }
                    }
                    break;
            }
            // The after-cost column is recomputed on every path that reaches here, from whatever
            // holding-period figure column 1 now holds.
            CalculateDeductionFunds();
        }

        /// <summary>
        /// 更新扣除资金成本后收益率
        /// </summary>
        private void CalculateDeductionFunds()
        {
            //日期之差
            if (!CommonHelper.JudgeStringValidity(ucGridTradeSetting.GridGetRowCell(3, 1), ucGridTradeSetting.GridGetRowCell(3, 0)))
            {
                return;
            }
            DateTime settleEnd = DateTime.Now;
            DateTime settleBegin = DateTime.Now;
            DateTime.TryParse(ucGridTradeSetting.GridGetRowCell(3, 1).ToString(), out settleEnd);
            DateTime.TryParse(ucGridTradeSetting.GridGetRowCell(3, 0).ToString(), out settleBegin);
            double days = (settleEnd.ToOADate() - settleBegin.ToOADate()) / 365;

            //资金成本率
            double value = double.Parse(textCostRate.Text) / 100;
            // Works only from holding-period yield h (yield row 0, column 1). After-cost a =
            // (h/100 − ((1 + r)^days − 1)) × 100, where r is the cost-of-funds rate. For example,
            // h = 1, r = 2% and days = 0.5 give about 0.0050.
            if (CommonHelper.JudgeStringValidity(m_YieldDataSource.Rows[0][1]))
            {
                double a = (double.Parse(m_YieldDataSource.Rows[0][1].ToString()) / 100 - (System.Math.Pow(1 + value, days) - 1)) * 100;
                m_YieldDataSource.Rows[0][2] = a.ToString("f4");

                if (days > 0)
                {
                    // Compound and simple after-cost yields come from a in the same way as in
                    // CalculateHoldingPeriodRate case 0. A non-positive period leaves them as
                    // "--".
                    m_YieldDataSource.Rows[1][2] = ((System.Math.Pow(1 + a / 100, 1 / days) - 1) * 100).ToString("f4");
                    m_YieldDataSource.Rows[2][2] = (a / days).ToString("f4");
                }
                else
                {
                    m_YieldDataSource.Rows[1][2] = "--";
                    m_YieldDataSource.Rows[2][2] = "--";
                }
            }
        }

        /// <summary>
        /// 收益率初始化
        /// </summary>
        private void LoadYieldGridControl()
        {
            // Called from UpdateData after the profit-and-loss table is built. The -1 call then
            // derives mode-0 yields from that table without rebuilding it.
            string[] rowList = new string[] { "持有期收益率", "复利年收益率", "单利年收益率" };
            string[] fieldList = new string[] { "col1", "col2", "col3" };
            string[] headerList = new string[] { " ", "不计资金成本", "扣除资金成本" };

            SetYieldGridSource(fieldList, rowList);
            CalculateHoldingPeriodRate(-1, 0, false);
            ucGridYield.GridRowHeaderWidth = 150;
            ucGridYield.GridRowColumnWidth = 112;
            ucGridYield.GridRefreshDataSource(m_YieldDataSource);
            // A null sender focuses yield row 1, record 0 (holding period without cost) and marks
            // it as the checked figure.
            ucGridYield_GridHiddenEditor(null, null);
        }

        /// <summary>
        /// 计算交易费用
        /// </summary>
        /// <param name="marketType"></param>
        /// <param name="feeValue"></param>
        /// <returns></returns>
        private string CalculateTradingFee(TradeMarketType marketType, double feeValue)
        {
            // The result stays "0.00" when the bond's tax type has no row in the market's fee
            // table or the market is none of the four handled.
            string result = "0.00";
            DataRow dataRow = null;
            // Each market has its own fee table, keyed by the bond's tax type through Rows.Find.
            switch (marketType)
            {
                case TradeMarketType.ShangHaiMarket:	//交易所
                    dataRow = CacheTaxSettingSource.TradeBondSHSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                    break;
                case TradeMarketType.ShenZhenMarket:
                    dataRow = CacheTaxSettingSource.TradeBondSZSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                    break;
                case TradeMarketType.BankMarket:		//银行间
                    dataRow = CacheTaxSettingSource.TradeBondBankSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                    break;
                case TradeMarketType.OverCounter:		//柜台
                    dataRow = CacheTaxSettingSource.TradeBondOTCSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                    break;
            }
            if (dataRow != null)
            {
                // Exchange fee: three terms, each the larger of feeValue × rate column and the
                // fixed column that follows it (columns 0/1, 2/3, 4/5). For example, feeValue
                // 50,000 with rate 0.0001 and minimum 1 gives max(5, 1) = 5 for that term.
                if (marketType == TradeMarketType.ShangHaiMarket || marketType == TradeMarketType.ShenZhenMarket)
                {
                    //交易所
                    double a = feeValue * double.Parse(dataRow[0].ToString()) > double.Parse(dataRow[1].ToString()) ? feeValue * double.Parse(dataRow[0].ToString()) : double.Parse(dataRow[1].ToString());
                    double b = feeValue * double.Parse(dataRow[2].ToString()) > double.Parse(dataRow[3].ToString()) ? feeValue * double.Parse(dataRow[2].ToString()) : double.Parse(dataRow[3].ToString());
                    double c = feeValue * double.Parse(dataRow[4].ToString()) > double.Parse(dataRow[5].ToString()) ? feeValue * double.Parse(dataRow[4].ToString()) : double.Parse(dataRow[5].ToString());
                    // The three terms are summed and formatted to four decimals. For example,
                    // terms of 5, 10 and 2 give 17.0000.
                    double d = a + b + c;
                    result = d.ToString("f4");
                }
                // Interbank and counter fee = feeValue ÷ 10,000,000 × column 0 + column 1. For
                // example, feeValue 50,000 with columns 200 and 10 gives 1 + 10 = 11.0000.
                if (marketType == TradeMarketType.BankMarket || marketType == TradeMarketType.OverCounter)
                {
                    //银行间、柜台
                    result = (feeValue / 10000000 * double.Parse(dataRow[0].ToString()) + double.Parse(dataRow[1].ToString())).ToString("f4");
                }
            }
            return result;
        }

        /// <summary>
        /// 设定损益表的格式
        /// </summary>
        /// <param name="fieldList"></param>
        private void SetProfitLossGrid(IList<string> fieldList)
        {
            // Reapplies the same vertical single-record layout that CreateAllView set, because
            // this method also runs after a table was loaded or rebuilt.
            ucGridProfitLoss.GridRowHeaderWidth = 150;
            ucGridProfitLoss.GridEditable = false;
            ucGridProfitLoss.GridFirstRowCenterAlignment = HorzAlignment.Near;
            ucGridProfitLoss.GridLayoutViewStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            ucGridProfitLoss.Dock = DockStyle.Fill;

            // Columns are created only for a new table. A table from the saved XML keeps its
            // column count, which also bounds the loop below.
            if (m_ProfitLossDataSource == null)
            {
                m_ProfitLossDataSource = new System.Data.DataTable();
                DataColumn dc;
                foreach (var item in fieldList)
                {
                    dc = new DataColumn(item);
                    m_ProfitLossDataSource.Columns.Add(dc);
                }
            }
            // Keeps row 8 and row 9 parseable before any cash flow has been loaded.
            if (string.IsNullOrEmpty(m_InterestIncome))
            {
                m_InterestIncome = "0.00";
            }
            m_ProfitLossDataSource.Rows.Clear();
            DataRow dr = m_ProfitLossDataSource.NewRow();
            /*
            0:卖出交易收入（=卖出价格*交易数量）
            1:买入交易支出（=买入价格*交易数量）
            2:资本利得（=卖出交易收入-买入交易支出）
            3:营业税（设定中含税费时：如果“资本利得”大于0，“营业税”=“资本利得”*营业税税率，否则“营业税”=0）
            4:卖出手续费
            5:买入手续费
                沪深交易所：交易费用=Max（金额*费率1，费用1）+Max（金额*费率2，费用2）+Max（金额*费率3，费用3）
                银行间、柜台：交易费用=金额*费率+费用
            6:一.资本利得（税后）（=资本利得-营业税-卖出手续费-买入手续费）
            7:应计利息变化（=（卖出应计利息-买入应计利息）*交易面额)
            8:付息收入
            9:利息收入（=应计利息变化+付息收入）
            10:利息税（设定中含税费时：“利息收入”*企业所得税税率，否则为0）
            11:二.利息收入（税后）（=利息收入-利息税）
            12:三.再投资收益（税后）（设定中含税费时取再投资收益，否则为0）
            13:四.收益合计（=一.资本利得（税后）+二.利息收入（税后）+三.再投资收益（税后））
            14:资金成本（=买入结算金额*[(1+资金成本率)^持有年数-1]）
            15:五.扣除资金成本后收益（=四.收益合计-资金成本）
            */

            #region 计算持有期损益
            bool withTax = checkTaxes.Checked;//含税
            // The company-tax row for the bond's tax type supplies column 0 (the interest tax
            // percent, also used by the price back-solving) and column 1 (the capital-gain tax
            // percent).
            DataRow dataRow = null;
            if (m_CurrentBondInfo != null)
            {
                //根据现有债券债券类型，获得税务配置文件中的对应配置
                dataRow = CacheTaxSettingSource.CompanyTaxesSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
            }
            // Cells are filled in ascending order because later rows read earlier cells of the
            // same DataRow. For example, row 2 reads rows 0 and 1, row 6 reads rows 2–5, and row
            // 13 reads rows 6, 11 and 12.
            for (int i = 0; i < m_ProfitLossDataSource.Columns.Count; i++)
            {
                // Despite its name, price holds the trade face amount from textTrade. It is parsed
                // again on every pass of the loop.
                decimal price = decimal.Parse(textTrade.Text);
                switch (i)
                {
                    case 0:
                        // Sell income = sell net price (trade grid row 5) × face amount × 100. For
                        // example, 100.6 × 500 × 100 = 5030000.0000. Profit and loss uses net
                        // prices, while the settlement amounts in row 9 use full prices.
                        if (CommonHelper.JudgeStringValidity(ucGridTradeSetting.GridGetRowCell(5, 1)))
                        {
                            dr[0] = (decimal.Parse(ucGridTradeSetting.GridGetRowCell(5, 1).ToString()) * price * 100).ToString("f4");
                        }
                        else { dr[0] = "--"; }
                        break;
                    case 1:
                        if (CommonHelper.JudgeStringValidity(ucGridTradeSetting.GridGetRowCell(5, 0)))
                        {
                            dr[1] = (decimal.Parse(ucGridTradeSetting.GridGetRowCell(5, 0).ToString()) * price * 100).ToString("f4");
                        }
                        else { dr[1] = "--"; }
                        break;
                    case 2:
                        if (CommonHelper.JudgeStringValidity(dr[0], dr[1]))
                        {
                            dr[2] = (decimal.Parse(dr[0].ToString()) - decimal.Parse(dr[1].ToString())).ToString("f4");
                        }
                        else { dr[2] = "--"; }
                        break;
                    case 3:
                        // Tax applies only with taxes checked, a tax row found and a valid capital
                        // gain. A negative gain gives "0.00". For example, a gain of 30,000 at
                        // column-1 rate 5 gives 1500.0000.
                        if (withTax && dataRow != null && CommonHelper.JudgeStringValidity(dr[2]))
                        {
                            dr[3] = double.Parse(dr[2].ToString()) < 0 ? "0.00" : (double.Parse(dr[2].ToString()) * double.Parse(dataRow[1].ToString()) / 100).ToString("f4");
                        }
                        else { dr[3] = "0.00"; }
                        break;
                    case 4:
                        dr[4] = "0.00";
                        if (!withTax) { break; }
                        if (m_CurrentBondInfo == null) { break; }
                        if (!CommonHelper.JudgeStringValidity(ucGridTradeSetting.GridGetRowCell(9, 1))) { break; }
                        // The sell fee is taken on the sell settlement amount divided by 100. With
                        // taxes unchecked, no bond, or an invalid amount, it stays "0.00". Row 5
                        // does the same for the buy side.
                        dr[4] = CalculateTradingFee(m_CurrentBondInfo.TradeMarket, double.Parse(ucGridTradeSetting.GridGetRowCell(9, 1).ToString()) / 100);
                        break;
                    case 5:
                        dr[5] = "0.00";
                        if (!withTax) { break; }
                        if (m_CurrentBondInfo == null) { break; }
                        if (!CommonHelper.JudgeStringValidity(ucGridTradeSetting.GridGetRowCell(9, 0))) { break; }
                        dr[5] = CalculateTradingFee(m_CurrentBondInfo.TradeMarket, double.Parse(ucGridTradeSetting.GridGetRowCell(9, 0).ToString()) / 100);
                        break;
                    case 6:
                        dr[6] = "0.00";
                        if (!CommonHelper.JudgeStringValidity(dr[2], dr[3], dr[4], dr[5])) { break; }
                        dr[6] = (decimal.Parse(dr[2].ToString()) - decimal.Parse(dr[3].ToString()) - decimal.Parse(dr[4].ToString()) - decimal.Parse(dr[5].ToString())).ToString("f4");
                        break;
                    case 7:
                        dr[7] = "0.00";
                        // Change in accrued interest = (sell − buy accrued interest) × face amount
                        // × 100. For example, (1.5 − 1.0) × 500 × 100 = 25000.0000.
                        if (!CommonHelper.JudgeStringValidity(m_SellInterest, m_BuyInterest)) { break; }
                        dr[7] = ((decimal.Parse(m_SellInterest) - decimal.Parse(m_BuyInterest)) * price * 100).ToString("f4");
                        break;
                    case 8:
                        dr[8] = m_InterestIncome;
                        break;
                    case 9:
                        dr[9] = "0.00";
                        if (!CommonHelper.JudgeStringValidity(dr[7])) { break; }
                        dr[9] = (decimal.Parse(dr[7].ToString()) + decimal.Parse(m_InterestIncome)).ToString("f4");
                        break;
                    case 10:
                        dr[10] = "0.00";
                        if (!withTax) { break; }
                        if (dataRow == null) { break; }
                        if (!CommonHelper.JudgeStringValidity(dr[9])) { break; }
                        // Interest tax = interest income × column 0 ÷ 100. For example, 45,000 at
                        // 25 gives 11250.0000. It is zero unless taxes are checked and a tax row
                        // exists.
                        dr[10] = (double.Parse(dr[9].ToString()) * double.Parse(dataRow[0].ToString()) / 100).ToString("f4");
                        break;
                    case 11:
                        dr[11] = "0.00";
                        if (!CommonHelper.JudgeStringValidity(dr[9], dr[10])) { break; }
                        dr[11] = (decimal.Parse(dr[9].ToString()) - decimal.Parse(dr[10].ToString())).ToString("f4");
                        break;
                    case 12:
                        // The reinvestment amount from the last cash-flow load counts only when
                        // taxes are checked. Otherwise it is "0.00", whatever
                        // m_ReinvestedEarningsRate holds.
                        if (withTax)
                        {
                            dr[12] = m_ReinvestedEarningsRate.ToString("f4");
                        }
                        else
                        {
                            dr[12] = "0.00";
                        }
                        break;
                    case 13:
                        dr[13] = "0.00";
                        if (!CommonHelper.JudgeStringValidity(dr[6], dr[11], dr[12])) { break; }
                        dr[13] = (decimal.Parse(dr[6].ToString()) + decimal.Parse(dr[11].ToString()) + decimal.Parse(dr[12].ToString())).ToString("f4");
                        break;
                    case 14:
                        dr[14] = "0.00";
                        // Cost of funds = buy settlement amount × ((1 + cost rate/100)^years − 1),
                        // with years = settlement gap ÷ 365. For example, 5,000,000 at 2% over 0.5
                        // years gives about 49752.4692.
                        if (!CommonHelper.JudgeStringValidity(ucGridTradeSetting.GridGetRowCell(3, 1), ucGridTradeSetting.GridGetRowCell(3, 0), ucGridTradeSetting.GridGetRowCell(9, 0))) { break; }
                        DateTime settleEnd = DateTime.Now;
                        DateTime settleBegin = DateTime.Now;
                        DateTime.TryParse(ucGridTradeSetting.GridGetRowCell(3, 1).ToString(), out settleEnd);
                        DateTime.TryParse(ucGridTradeSetting.GridGetRowCell(3, 0).ToString(), out settleBegin);
                        double day = (settleEnd.ToOADate() - settleBegin.ToOADate()) / 365;
                        dr[14] = (double.Parse(ucGridTradeSetting.GridGetRowCell(9, 0).ToString()) * (System.Math.Pow(1 + double.Parse(textCostRate.Text) / 100, day) - 1)).ToString("f4");
                        break;
                    case 15:
                        dr[15] = "0.00";
                        if (!CommonHelper.JudgeStringValidity(dr[13], dr[14])) { break; }
                        dr[15] = (decimal.Parse(dr[13].ToString()) - decimal.Parse(dr[14].ToString())).ToString("f4");
                        break;
                    default:
                        dr[i] = "0.00";
                        break;
                }
            }
            // The table always holds exactly one row after this call, and callers read it as row
            // 0.
            m_ProfitLossDataSource.Rows.Add(dr);
            ucGridProfitLoss.GridRefreshDataSource(m_ProfitLossDataSource);
            #endregion
        }

        /// <summary>
        /// 加载损益表
        /// </summary>
        private void LoadProfitLossGridControl()
        {
            //在使用滚动条增加列名时，需要指定的列名
            IList<string> fieldList = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8,col9,col10,col11,col12,col13,col14,col15,col16", ',');
            // The column names match those CreateAllView gave the profit-and-loss grid. They are
            // used only when the table has to be created here.
            SetProfitLossGrid(fieldList);
        }

        /// <summary>
        /// 加载现金流
        /// </summary>
        private void SetCashFlowDataSource()
        {
            // Unlike the trade and bond-info requests, the InvestCashFlow query is synchronous.
            // Callers therefore see m_InterestIncome and m_ReinvestedEarningsRate updated as soon
            // as it returns.
            string cmdTotal = string.Empty;
            if (m_CurrentBondInfo != null)
            {
                string cmd = "rpt name=InvestCashFlow";
                string param = "emCode=" + m_CurrentBondInfo.BondCode;
                // Both settlement dates must parse here. DateTime.Parse throws on the "--"
                // placeholders.
                param += " startDate=" + DateTime.Parse(ucGridTradeSetting.GridGetRowCell(3, 0).ToString()).ToString("yyyyMMdd");
                param += " endDate=" + DateTime.Parse(ucGridTradeSetting.GridGetRowCell(3, 1).ToString()).ToString("yyyyMMdd");
                // The face amount is sent without trailing zeros. For example, "500.0000" becomes
                // "500." and then "500", and "0.0000" becomes "0".
                param += " volume=" + textTrade.Text.TrimEnd('0').TrimEnd('.');
                m_CashFlowDataSource = DataHelper.QueryDataSource(cmd, param);
            }

            // With no bond or no coupon rows, a one-row blank table is shown and interest income
            // becomes 0.00. The reinvestment figure from the previous load is kept on this path.
            if ((m_CashFlowDataSource == null) || (m_CashFlowDataSource.Rows.Count < 1))
            {
                m_CashFlowDataSource = new DataTable();
                m_CashFlowDataSource.Columns.Add("Column0");
                m_CashFlowDataSource.Columns.Add("Column1");
                m_CashFlowDataSource.Rows.Add(new object[] { string.Empty, string.Empty });
                m_InterestIncome = "0.00";
            }
            else
            {
                // Interest income is the sum of column 1 (coupon amounts) over all returned rows.
                // Every value must parse as a double.
                double sum = 0;
                for (int i = 0; i < m_CashFlowDataSource.Rows.Count; i++)
                {
                    sum += double.Parse(m_CashFlowDataSource.Rows[i][1].ToString());
                }
                m_ReinvestedEarningsRate = 0;
                DataRow dataRow = null;
                if (m_CurrentBondInfo != null)
                {
                    //根据现有债券债券类型，获得税务配置文件中的对应配置
                    dataRow = CacheTaxSettingSource.CompanyTaxesSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                }
                // Reinvestment is computed only with a company-tax row for the bond and a usable
                // sell settlement date. Otherwise it stays 0 after the reset above.
                if (dataRow != null && CommonHelper.JudgeStringValidity(ucGridTradeSetting.GridGetRowCell(3, 1)))
                {
                    //增加再投资收益计算，择假定债券交易前为付息日或起息日，再投资起始时间为交易结算日，使用持有期收益计算器默认的再投资收益率
                    DateTime endDate = DateTime.Parse(ucGridTradeSetting.GridGetRowCell(3, 1).ToString());
                    for (int i = 0; i < m_CashFlowDataSource.Rows.Count; i++)
                    {
                        // Each coupon row adds sum × (1 − tax%/100) × column-2 rate ÷ 365 × days
                        // from that row's date to the sell settlement date. For example, sum
                        // 20,000, tax 25, rate 0.02 and 73 days give 20,000 × 0.75 × 0.004 = 60.
                        m_ReinvestedEarningsRate += sum * (1 - (double.Parse(dataRow[0].ToString()) / 100)) * double.Parse(dataRow[2].ToString()) / 365 * (endDate.ToOADate() - DateTime.Parse(m_CashFlowDataSource.Rows[i][0].ToString()).ToOADate());
                    }
                }
                m_InterestIncome = sum.ToString("f4");
            }
            // Two rows are prepended: the buy settlement date with its amount, and the sell
            // settlement date with its amount. They match the first two indicator captions set in
            // CreateAllView.
            DataRow dr = m_CashFlowDataSource.NewRow();
            dr[0] = m_TradeSettingDataSource.Rows[0][3];
            dr[1] = m_TradeSettingDataSource.Rows[0][9];
            DataRow dr2 = m_CashFlowDataSource.NewRow();
            dr2[0] = m_TradeSettingDataSource.Rows[1][3];
            dr2[1] = m_TradeSettingDataSource.Rows[1][9];
            // The sell row is inserted at position 0 first and the buy row after it, which leaves
            // the buy row first and the sell row second, ahead of the coupon rows.
            m_CashFlowDataSource.Rows.InsertAt(dr2, 0);
            m_CashFlowDataSource.Rows.InsertAt(dr, 0);
            ucGridCashFlow.GridRefreshDataSource(m_CashFlowDataSource);
        }

        /// <summary>
        /// Same cash-flow handling as SetCashFlowDataSource, but on a table handed in by the
        /// caller. Empty amount or date cells are skipped, and any parse exception is discarded,
        /// leaving the totals computed so far.
        /// </summary>
        private void BindCashFlowDataForGrid(DataTable dtSource)
        {
            m_CashFlowDataSource = dtSource;
            if ((m_CashFlowDataSource == null) || (m_CashFlowDataSource.Rows.Count < 1))
            {
                m_CashFlowDataSource = new DataTable();
                m_CashFlowDataSource.Columns.Add("Column0");
                m_CashFlowDataSource.Columns.Add("Column1");
                m_CashFlowDataSource.Rows.Add(new object[] { string.Empty, string.Empty });
                m_InterestIncome = "0.00";
            }
            else
            {
                try
                {
                    double sum = 0;
                    for (int i = 0; i < m_CashFlowDataSource.Rows.Count; i++)
                    {
                        // Rows with an empty amount contribute nothing to the sum instead of
                        // failing double.Parse.
                        if (!string.IsNullOrEmpty(m_CashFlowDataSource.Rows[i][1].ToString()))
                        {
                            sum += double.Parse(m_CashFlowDataSource.Rows[i][1].ToString());
                        }
                    }
                    m_ReinvestedEarningsRate = 0;
                    DataRow dataRow = null;
                    if (m_CurrentBondInfo != null)
                    {
                        //根据现有债券债券类型，获得税务配置文件中的对应配置
                        dataRow = CacheTaxSettingSource.CompanyTaxesSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                    }
                    if (dataRow != null && CommonHelper.JudgeStringValidity(ucGridTradeSetting.GridGetRowCell(3, 1)))
                    {
                        //增加再投资收益计算，择假定债券交易前为付息日或起息日，再投资起始时间为交易结算日，使用持有期收益计算器默认的再投资收益率
                        DateTime endDate = DateTime.Parse(ucGridTradeSetting.GridGetRowCell(3, 1).ToString());
                        for (int i = 0; i < m_CashFlowDataSource.Rows.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(m_CashFlowDataSource.Rows[i][0].ToString()))
                            {
                                m_ReinvestedEarningsRate += sum * (1 - (double.Parse(dataRow[0].ToString()) / 100)) * double.Parse(dataRow[2].ToString()) / 365 * (endDate.ToOADate() - DateTime.Parse(m_CashFlowDataSource.Rows[i][0].ToString()).ToOADate());
                            }
                        }
                    }
                    m_InterestIncome = sum.ToString("f4");
                }
                catch (Exception) { }
            }
            DataRow dr = m_CashFlowDataSource.NewRow();
            dr[0] = m_TradeSettingDataSource.Rows[0][3];
            dr[1] = m_TradeSettingDataSource.Rows[0][9];
            DataRow dr2 = m_CashFlowDataSource.NewRow();
            dr2[0] = m_TradeSettingDataSource.Rows[1][3];
            dr2[1] = m_TradeSettingDataSource.Rows[1][9];
            m_CashFlowDataSource.Rows.InsertAt(dr2, 0);
            m_CashFlowDataSource.Rows.InsertAt(dr, 0);
            ucGridCashFlow.GridRefreshDataSource(m_CashFlowDataSource);
        }

        /// <summary>
        /// 加载投资现金流表
        /// </summary>
        private void LoadCashFlowGridControl()
        {
            // Cash flow loads synchronously through SetCashFlowDataSource, which also refreshes
            // the cash-flow grid.
            SetCashFlowDataSource();
        }

        /// <summary>
        /// 加载基本信息表
        /// </summary>
        private void LoadBondInfoGridControl(bool isUpdate)
        {
            // Nothing is requested without a current bond. mode=0 is part of the BondInfoEx
            // request text.
            if (m_CurrentBondInfo != null)
            {
                string cmd = "rpt name=BondInfoEx";
                string param = "emCode=" + m_CurrentBondInfo.BondCode + " mode=0";
                string str = string.Empty;
                if (!string.IsNullOrEmpty(param))
                {
                    str = cmd + " " + param;
                }
                else
                {
                    str = cmd;
                }
                // The reply arrives through BindBondInfo. The "--" and "f4" arguments are the same
                // settings as in the TradeSet request.
                Requestor.AsyncBindDataSource<DataTable>(str, BindBondInfo, "Bond", null, "--", "f4");
                LanraVel.LogWriter.Write("债券行情", "持有分析-取债券基本资料：" + str, LogScope.Global);
            }
        }

        /// <summary>
        /// 绑定基本信息
        /// </summary>
        /// <param name="dtSource"></param>
        private void BindBondInfo(DataTable dtSource)
        {
            // The requestor's callback is marshalled to the UI thread with Invoke before the bond
            // grid is refreshed.
            UpdateDataSource ud = new UpdateDataSource(Update);
            Invoke(ud, new Object[] { dtSource });
        }

        /// <summary>
        /// 更新基本信息
        /// </summary>
        /// <param name="dtSource"></param>
        private void Update(DataTable dtSource)
        {
            if (dtSource == null)
            {
                LanraVel.LogWriter.Write("债券行情", "持有分析-债券基本资料为空", LogScope.Global);
            }
            else
            {
                LanraVel.LogWriter.Write("债券行情", "持有分析-更新债券基本资料", LogScope.Global);
            }

            if ((dtSource != null) && (dtSource.Rows.Count > 0))
            {
                // Column7 and Column6 of the first reply row are reformatted to four decimals
                // before display. They are listed against remaining years and issue term in the
                // label map below.
                dtSource.Rows[0]["Column7"] = CommonHelper.DoubleTryParser(dtSource.Rows[0]["Column7"], "f4");
                dtSource.Rows[0]["Column6"] = CommonHelper.DoubleTryParser(dtSource.Rows[0]["Column6"], "f4");
            }

            IList<string> rowList = StringHelper.SplitString("债券简称,发行期限,债券类型,剩余年限,当期票面利率(%),剩余天数,最新债券评级,最新份额(亿元),最新主体评级,下一付息日,上市地点,距付息日天数,发行日期,付息频率,起息日期,内含特殊条款,到期日期,条款行权日", ',');
            IList<string> fieldList = StringHelper.SplitString("Column0,Column6,Column1,Column7,Column2,Column8,Column3,Column13,Column4,Column14,Column5,Column15,Column9,Column16,Column11,Column17,Column12,Column21", ',');
            // Each label in rowList is paired with the reply column at the same position in
            // fieldList. The 4 is passed unchanged to the grid control, as in CreateAllView.
            ucGridBondInfo.RefreshDataSource(rowList, dtSource, 4, fieldList);
        }

        #region 计算结果
        /// <summary>
        /// 保存计算结果
        /// </summary>
        private void SaveCalculateResult()
        {
            // Nothing is saved until buttonSaveResult_Click has created the 23-column result
            // table.
            if (m_CalculateResultDataSource != null)
            {
                // Layout: code and short name, face amount, cost rate, then buy and sell
                // settlement date, net price, full price and settlement amount (columns 4–11).
                // Next come the three yields without cost (12–14) and after cost (15–17), then
                // profit-and-loss rows 6, 11, 12, 13 and 15.
                DataRow dataRow = m_CalculateResultDataSource.NewRow();
                if (m_CurrentBondInfo != null)
                {
                    dataRow[0] = m_CurrentBondInfo.BondCode;
                    dataRow[1] = ucGridBondInfo.GridGetRowCellValue(0, 1);
                }
                else
                {
                    dataRow[0] = string.Empty;
                    dataRow[1] = string.Empty;
                }
                dataRow[2] = textTrade.EditValue;
                dataRow[3] = textCostRate.Text;
                dataRow[4] = ucGridTradeSetting.GridGetRowCell(3, 0);
                dataRow[5] = ucGridTradeSetting.GridGetRowCell(5, 0);
                dataRow[6] = ucGridTradeSetting.GridGetRowCell(6, 0);
                dataRow[7] = ucGridTradeSetting.GridGetRowCell(9, 0);
                dataRow[8] = ucGridTradeSetting.GridGetRowCell(3, 1);
                dataRow[9] = ucGridTradeSetting.GridGetRowCell(5, 1);
                dataRow[10] = ucGridTradeSetting.GridGetRowCell(6, 1);
                dataRow[11] = ucGridTradeSetting.GridGetRowCell(9, 1);
                dataRow[12] = ucGridYield.GridGetRowCell(1, 0);
                dataRow[13] = ucGridYield.GridGetRowCell(1, 1);
                dataRow[14] = ucGridYield.GridGetRowCell(1, 2);
                dataRow[15] = ucGridYield.GridGetRowCell(2, 0);
                dataRow[16] = ucGridYield.GridGetRowCell(2, 1);
                dataRow[17] = ucGridYield.GridGetRowCell(2, 2);
                dataRow[18] = ucGridProfitLoss.GridGetRowCell(6, 0);
                dataRow[19] = ucGridProfitLoss.GridGetRowCell(11, 0);
                dataRow[20] = ucGridProfitLoss.GridGetRowCell(12, 0);
                dataRow[21] = ucGridProfitLoss.GridGetRowCell(13, 0);
                dataRow[22] = ucGridProfitLoss.GridGetRowCell(15, 0);
                // A new row is dropped when an existing row matches it on all 23 values compared
                // as strings, so saving the same calculation twice keeps one copy.
                for (int i = 0; i < m_CalculateResultDataSource.Rows.Count; i++)
                {
                    if (m_CalculateResultDataSource.Rows[i][0].ToString() == dataRow[0].ToString()
                        && m_CalculateResultDataSource.Rows[i][1].ToString() == dataRow[1].ToString()
                        && m_CalculateResultDataSource.Rows[i][2].ToString() == dataRow[2].ToString()
                        && m_CalculateResultDataSource.Rows[i][3].ToString() == dataRow[3].ToString()
                        && m_CalculateResultDataSource.Rows[i][4].ToString() == dataRow[4].ToString()
                        && m_CalculateResultDataSource.Rows[i][5].ToString() == dataRow[5].ToString()
                        && m_CalculateResultDataSource.Rows[i][6].ToString() == dataRow[6].ToString()
                        && m_CalculateResultDataSource.Rows[i][7].ToString() == dataRow[7].ToString()
                        && m_CalculateResultDataSource.Rows[i][8].ToString() == dataRow[8].ToString()
                        && m_CalculateResultDataSource.Rows[i][9].ToString() == dataRow[9].ToString()
                        && m_CalculateResultDataSource.Rows[i][10].ToString() == dataRow[10].ToString()
                        && m_CalculateResultDataSource.Rows[i][11].ToString() == dataRow[11].ToString()
                        && m_CalculateResultDataSource.Rows[i][12].ToString() == dataRow[12].ToString()
                        && m_CalculateResultDataSource.Rows[i][13].ToString() == dataRow[13].ToString()
                        && m_CalculateResultDataSource.Rows[i][14].ToString() == dataRow[14].ToString()
                        && m_CalculateResultDataSource.Rows[i][15].ToString() == dataRow[15].ToString()
                        && m_CalculateResultDataSource.Rows[i][16].ToString() == dataRow[16].ToString()
                        && m_CalculateResultDataSource.Rows[i][17].ToString() == dataRow[17].ToString()
                        && m_CalculateResultDataSource.Rows[i][18].ToString() == dataRow[18].ToString()
                        && m_CalculateResultDataSource.Rows[i][19].ToString() == dataRow[19].ToString()
                        && m_CalculateResultDataSource.Rows[i][20].ToString() == dataRow[20].ToString()
                        && m_CalculateResultDataSource.Rows[i][21].ToString() == dataRow[21].ToString()
                        && m_CalculateResultDataSource.Rows[i][22].ToString() == dataRow[22].ToString()
                        )
                    {
                        return;
                    }
                }
                // Rows are added only while the table holds 2000 or fewer, so it stops growing at
                // 2001 rows. The detail panel is still refreshed either way.
                if (m_CalculateResultDataSource.Rows.Count <= 2000)
                {
                    m_CalculateResultDataSource.Rows.Add(dataRow);
                }
                // The whole result table is handed to the ComprenhensDetail panel for display.
                _comprenhensDetail.CalculateResult(m_CalculateResultDataSource);
            }
        }
        #endregion

        /// <summary>
        /// 改变交易信息设定值时，设置对应单元的显示格式
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        /// <param name="value"></param>
        private void SetGridTradeSettingShowEditor(int rowIndex, int columnIndex, string value)
        {
            // Rows 5 (net price), 6 (full price) and 8 (yield) act like a radio group per side.
            // The edited one gets the value as checked, and the other two on the same side are
            // cleared to null. GridCellValueChanged reads this to choose calcType.
            switch (rowIndex)
            {
                case 5:
                    if (columnIndex == 0)
                    {
                        m_RepositoryCheckEdit50 = GetRepositoryItemCheck(value, value, m_RepositoryCheckEdit50);
                        m_RepositoryCheckEdit60.ValueChecked = null;
                        m_RepositoryCheckEdit80.ValueChecked = null;
                    }

                    if (columnIndex == 1)
                    {
                        m_RepositoryCheckEdit51 = GetRepositoryItemCheck(value, value, m_RepositoryCheckEdit51);
                        m_RepositoryCheckEdit61.ValueChecked = null;
                        m_RepositoryCheckEdit81.ValueChecked = null;
                    }
                    break;
                case 6:
                    if (columnIndex == 0)
                    {
                        m_RepositoryCheckEdit50.ValueChecked = null;
                        m_RepositoryCheckEdit60 = GetRepositoryItemCheck(value, value, m_RepositoryCheckEdit60);
                        m_RepositoryCheckEdit80.ValueChecked = null;
                    }

                    if (columnIndex == 1)
                    {
                        m_RepositoryCheckEdit51.ValueChecked = null;
                        m_RepositoryCheckEdit61 = GetRepositoryItemCheck(value, value, m_RepositoryCheckEdit61);
                        m_RepositoryCheckEdit81.ValueChecked = null;
                    }
                    break;
                case 8:
                    if (columnIndex == 0)
                    {
                        m_RepositoryCheckEdit50.ValueChecked = null;
                        m_RepositoryCheckEdit60.ValueChecked = null;
                        m_RepositoryCheckEdit80 = GetRepositoryItemCheck(value, value, m_RepositoryCheckEdit80);
                    }

                    if (columnIndex == 1)
                    {
                        m_RepositoryCheckEdit51.ValueChecked = null;
                        m_RepositoryCheckEdit61.ValueChecked = null;
                        m_RepositoryCheckEdit81 = GetRepositoryItemCheck(value, value, m_RepositoryCheckEdit81);
                    }
                    break;
                // For any other row, all three check items of the given side are rebuilt from the
                // current cell values. An item that was unchecked stays unchecked, and a checked
                // one becomes checked with its cell's new value.
                default:
                    if (columnIndex == 0)
                    {
                        string a = ucGridTradeSetting.GridGetRowCell(5, 0).ToString();
                        // New items are created (null is passed as the existing item), so the grid
                        // must be refreshed afterwards to use them.
                        m_RepositoryCheckEdit50 = GetRepositoryItemCheck(m_RepositoryCheckEdit50.ValueChecked == null ? null : a, a, null);
                        string b = ucGridTradeSetting.GridGetRowCell(6, 0).ToString();
                        m_RepositoryCheckEdit60 = GetRepositoryItemCheck(m_RepositoryCheckEdit60.ValueChecked == null ? null : b, b, null);
                        string c = ucGridTradeSetting.GridGetRowCell(8, 0).ToString();
                        m_RepositoryCheckEdit80 = GetRepositoryItemCheck(m_RepositoryCheckEdit80.ValueChecked == null ? null : c, c, null);
                    }

                    if (columnIndex == 1)
                    {
                        string a = ucGridTradeSetting.GridGetRowCell(5, 1).ToString();
                        m_RepositoryCheckEdit51 = GetRepositoryItemCheck(m_RepositoryCheckEdit51.ValueChecked == null ? null : a, a, null);
                        string b = ucGridTradeSetting.GridGetRowCell(6, 1).ToString();
                        m_RepositoryCheckEdit61 = GetRepositoryItemCheck(m_RepositoryCheckEdit61.ValueChecked == null ? null : b, b, null);
                        string c = ucGridTradeSetting.GridGetRowCell(8, 1).ToString();
                        m_RepositoryCheckEdit81 = GetRepositoryItemCheck(m_RepositoryCheckEdit81.ValueChecked == null ? null : c, c, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// 改变收益晋信息计算值时，设置对应单元的显示格式
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        /// <param name="value"></param>
        private void SetGridYieldShowEditor(int rowIndex, int columnIndex, string value)
        {
            // Only yield row 1 (without cost of funds) carries check items. Records 0, 1 and 2
            // (holding, compound, simple) form a radio group, and other rows are ignored.
            if (rowIndex == 1)
            {
                switch (columnIndex)
                {
                    case 0:
                        m_RepositoryCheckEdit00 = GetRepositoryItemCheck(value, value, m_RepositoryCheckEdit00);
                        m_RepositoryCheckEdit01.ValueChecked = null;
                        m_RepositoryCheckEdit02.ValueChecked = null;
                        break;
                    case 1:
                        m_RepositoryCheckEdit00.ValueChecked = null;
                        m_RepositoryCheckEdit01 = GetRepositoryItemCheck(value, value, m_RepositoryCheckEdit01);
                        m_RepositoryCheckEdit02.ValueChecked = null;
                        break;
                    case 2:
                        m_RepositoryCheckEdit00.ValueChecked = null;
                        m_RepositoryCheckEdit01.ValueChecked = null;
                        m_RepositoryCheckEdit02 = GetRepositoryItemCheck(value, value, m_RepositoryCheckEdit02);
                        break;
                }
            }
        }

        /// <summary>
        /// 选择债券代码
        /// </summary>
        private void BondCodeSelectedChanged()
        {
            // Only a code present in the cached bond dictionary switches the bond. Unknown codes
            // leave the current bond and all inputs unchanged.
            if ((m_BondPrimaryInfoSource != null) && (m_BondPrimaryInfoSource.ContainsKey(buttonBondCode.EditValue.ToString())))
            {
                BondPrimaryInfo bondPrimaryInfoSource = m_BondPrimaryInfoSource[buttonBondCode.EditValue.ToString()];
                if (bondPrimaryInfoSource != null)
                {
                    m_CurrentBondInfo = bondPrimaryInfoSource;
                    // The handler is detached while the mode is forced back to 0, so its label and
                    // grid updates do not run against the old bond's tables.
                    comboModel.SelectedIndexChanged -= new EventHandler(comboModel_SelectedIndexChanged);
                    comboModel.SelectedIndex = 0;
                    comboModel.SelectedIndexChanged += new EventHandler(comboModel_SelectedIndexChanged);

                    // Inputs return to their defaults (no taxes, face amount 500, cost rate 0)
                    // before the trade rows are rebuilt and the new TradeSet request is sent.
                    checkTaxes.Checked = false;
                    textTrade.EditValue = "500.0000";
                    textCostRate.Text = "0.0000";
                    if (m_CurrentBondInfo != null)
                    {
                        IList<string> rowList = StringHelper.SplitString("买入,卖出", ',');
                        IList<string> fieldList = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8,col9,col10", ',');
                        SetTradeSettingGridSource(fieldList, rowList);
                    }
                }
            }
        }

        /// <summary>
        /// 计算最终结果
        /// </summary>
        private void CalculateHoldingPeriodGainsResult()
        {
            // Without a bond nothing is recalculated. The cash flow is reloaded first so that
            // interest income and reinvestment match the current dates and face amount.
            if (m_CurrentBondInfo != null)
            {
                SetCashFlowDataSource();
                // Holding-period yield without cost (yield row 1, record 0), read before the
                // yields are recomputed below. The price back-solving uses this figure.
                string FaceRate = ucGridYield.GridGetRowCell(1, 0).ToString();
                double volume = double.Parse(textTrade.Text);
                double Tax = 0;
                string ReinvestedEarningsRate = "0.00";
                // With taxes checked, the back-solving includes the reinvestment amount and takes
                // Tax from company-tax column 0 as a fraction. For example, 25 becomes 0.25.
                // Otherwise both stay zero.
                if (checkTaxes.Checked)
                {
                    ReinvestedEarningsRate = m_ReinvestedEarningsRate.ToString("f4");
                    DataRow dataRow = null;
                    if (m_CurrentBondInfo != null)
                    {
                        //根据现有债券债券类型，获得税务配置文件中的对应配置
                        dataRow = CacheTaxSettingSource.CompanyTaxesSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                    }
                    if (dataRow != null)
                    {
                        Tax = double.Parse(dataRow[0].ToString()) / 100;
                    }
                }
                int rowIndex = ucGridYield.GridFocusedRowIndex;
                int columnIndex = ucGridYield.GridFocusedColumnIndex;

                // Focus on the label row (0) is moved to row 1, so fun is always read from the
                // without-cost row or a row below it.
                if (rowIndex < 1)
                {
                    rowIndex = 1;
                }

                string fun = ucGridYield.GridGetRowCell(rowIndex, columnIndex).ToString();
                // BeginUpdate holds off repainting of the yield grid while its source and check
                // items change. The matching EndUpdate comes after the check marks are set.
                ucGridYield.GridControl.BeginUpdate();
                // Only modes 1 and 2 take a typed yield. A valid focused figure drives
                // CalculateHoldingPeriodRate through its record index, and anything else falls
                // back to the profit-and-loss derivation, which acts only in mode 0.
                if ((comboModel.SelectedIndex == 1) || (comboModel.SelectedIndex == 2))
                {
                    if (CommonHelper.JudgeStringValidity(fun))
                    {
                        CalculateHoldingPeriodRate(columnIndex, double.Parse(fun), true);
                    }
                    else
                    {
                        CalculateHoldingPeriodRate(-1, 0, true);
                    }
                }
                else
                {
                    CalculateHoldingPeriodRate(-1, 0, true);
                }
                ucGridYield.GridRefreshDataSource(m_YieldDataSource);
                // Modes 0 and 3 always mark the holding-period cell. Modes 1 and 2 mark the cell
                // the user focused.
                if ((comboModel.SelectedIndex == 0) || (comboModel.SelectedIndex == 3))
                {
                    SetGridYieldShowEditor(1, 0, fun);
                }
                else
                {
                    SetGridYieldShowEditor(rowIndex, columnIndex, fun);
                }
                ucGridYield.GridControl.EndUpdate();
                string buyPrice;
                string sellPrice;
                double interestIncome;
                switch (comboModel.SelectedIndex)
                {
                    case 1:
                    case 3:
                        #region 输入买入价格、收益率，计算卖出价格
                        // Sell net price = (holding% × buy settlement amount − I + I × Tax −
                        // reinvestment) ÷ face amount ÷ 100 + buy net price. For example, 1%,
                        // 5,000,000, I = 20,000 and face amount 500 give 30,000 ÷ 50,000 + 100 =
                        // 100.6. The variable sellPrice holds the buy settlement amount (trade row
                        // 9).
                        sellPrice = ucGridTradeSetting.GridGetRowCell(9, 0).ToString();
                        buyPrice = ucGridTradeSetting.GridGetRowCell(5, 0).ToString();
                        string tempBuyPrice = string.Empty;
                        if (CommonHelper.JudgeStringValidity(FaceRate, m_SellInterest, m_BuyInterest, sellPrice, buyPrice, m_InterestIncome))
                        {
                            // I = (sell − buy accrued interest) × face amount × 100 + coupon
                            // income. For example, (1.5 − 1.0) × 500 × 100 + 5,000 = 30,000.
                            interestIncome = (double.Parse(m_SellInterest) - double.Parse(m_BuyInterest)) * volume * 100 + double.Parse(m_InterestIncome);
                            double d = (double.Parse(FaceRate) / 100 * double.Parse(sellPrice) - interestIncome + interestIncome * Tax - double.Parse(ReinvestedEarningsRate)) / volume / 100 + double.Parse(buyPrice);
                            tempBuyPrice = d.ToString("f8");
                            ucGridTradeSetting.GridSetRowCell(5, 1, tempBuyPrice);
                        }
                        else
                        {
                            ucGridTradeSetting.GridSetRowCell(5, 1, "--");
                        }
                        #endregion
                        break;
                    case 2:
                        #region 输入卖出价格、收益率，计算买入价格
                        // Buy net price = (sell net price − h/100 × buy accrued + (I − I × Tax +
                        // reinvestment) ÷ face amount ÷ 100) ÷ (1 + h/100). For example, 101, h =
                        // 1, accrued 1.0 and I = 20,000 give 101.39 ÷ 1.01 = 100.38613861.
                        tempBuyPrice = ucGridTradeSetting.GridGetRowCell(5, 1).ToString();
                        if (CommonHelper.JudgeStringValidity(tempBuyPrice, FaceRate, m_BuyInterest, m_SellInterest))
                        {
                            interestIncome = (double.Parse(m_SellInterest) - double.Parse(m_BuyInterest)) * volume * 100 + double.Parse(m_InterestIncome);
                            double d = ((double.Parse(tempBuyPrice) - double.Parse(FaceRate) / 100 * double.Parse(m_BuyInterest) + (interestIncome - interestIncome * Tax + double.Parse(ReinvestedEarningsRate)) / volume / 100) / (1 + double.Parse(FaceRate) / 100));
                            buyPrice = d.ToString("f8");
                            ucGridTradeSetting.GridSetRowCell(5, 0, buyPrice);
                        }
                        else
                        {
                            ucGridTradeSetting.GridSetRowCell(5, 0, "--");
                        }
                        #endregion
                        break;
                    case 0:
                        break;
                }

                // Mode 0 already rebuilt the profit and loss inside CalculateHoldingPeriodRate.
                // The other modes rebuild it here, after the missing price has been written back,
                // so the breakdown uses that price.
                if (comboModel.SelectedIndex != 0)
                {
                    //在使用滚动条增加列名时，需要指定的列名
                    IList<string> fieldList = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8,col9,col10,col11,col12,col13,col14,col15,col16", ',');
                    SetProfitLossGrid(fieldList);
                    ucGridProfitLoss.GridRefreshDataSource(m_ProfitLossDataSource);
                }
            }
        }

        #endregion

        #region 窗体加载

        /// <summary>
        /// 窗体初始化
        /// </summary>
        private void HoldingPeriodGainsAnalysisMain_Load(object sender, EventArgs e)
        {
            // Order: saved tables are read, then the grids are built on them (possibly null), then
            // the detail panel is added, then the bond is resolved, and finally Loader requests
            // live data.
            AddHelpFileLink();
            GetDefaultData();
            CreateAllView();
            #region 加载控件
            // The detail panel is fixed to the holding-period kind. AddEvent attaches the
            // result-grid context menu once the panel raises its event.
            _comprenhensDetail = new ComprenhensDetail(CashBondType.Chiyoushouyi);
            _comprenhensDetail.AddEvent += new ComprenhensDetail.AddEventdelegate(AddEvent);
            splitContainerControl1.Panel2.Controls.Add(_comprenhensDetail);

            // Bond list loading runs on a worker thread. Loader requests the current bond's data,
            // so it waits for that thread.
            Thread sourceThread = new Thread(SourceLoader);
            sourceThread.Start();
            sourceThread.Join();
            // Invoke is called from the UI thread here, so Loader runs directly, after
            // SourceLoader has set m_CurrentBondInfo.
            Invoke(new LayoutProcess(Loader));
            #endregion
        }

        /// <summary>
        /// 添加帮助菜单
        /// </summary>
        private void AddHelpFileLink()
        {
            // The link sits 60 pixels from the right edge of the top panel and is anchored right,
            // so it follows the panel when it is resized.
            LinkLabel help = new LinkLabel();
            help.Text = "使用帮助";
            help.AutoSize = false;
            help.Size = new Size(60, 17);
            help.Location = new Point(this.Width - 60, 3);
            help.BackColor = Color.FromArgb(235, 236, 239);
            help.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            help.Click += new EventHandler(linkLabel_Click);
            this.panelControl4.Controls.Add(help);
            help.BringToFront();
        }
        /// <summary>
        /// Opens the help document through CommonHelper.ShowHelpFile.
        /// </summary>
        void linkLabel_Click(object sender, EventArgs e)
        {
            string url = @"http://help.example/Help/持有期分析使用帮助.pdf";
            CommonHelper.ShowHelpFile(url);
        }

        /// <summary>
        /// 初始化表格形式
        /// </summary>
        private void CreateAllView()
        {
            #region 交易设定
            // Date editors go on the trade and settlement date fields (1 and 3), and the
            // clearing-speed combo goes on field 2. The same mapping is applied again by
            // ucGridTradeSetting_GridCustomRecordCellEditForEditing.
            Dictionary<int, RepositoryItem> columnBind = new Dictionary<int, RepositoryItem>();
            columnBind.Add(1, m_RepositoryDateEdit);
            columnBind.Add(2, m_RepositoryComboBox);
            columnBind.Add(3, m_RepositoryDateEdit);

            // 取一行数据
            IList<string> rowList = StringHelper.SplitString("买入,卖出", ',');

            // 列名集合，列名为一界面显示名
            IList<string> fieldList = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8,col9,col10", ',');

            // 界面显示名
            IList<string> headerList = StringHelper.SplitString(" ,交易日期,清算速度,结算日期,剩余年限,净价,全价,应计利息,收益率(%),结算金额(元)", ',');

            ucGridTradeSetting.GridColumnRepositoryList = columnBind;
            ucGridTradeSetting.GridRowHeaderWidth = 150;
            ucGridTradeSetting.GridRowColumnWidth = 170;
            // The table may still be null at this point. The data arrives later through
            // GridRefreshDataSource once the TradeSet reply is applied.
            ucGridTradeSetting.CreateGridControl(headerList, fieldList, m_TradeSettingDataSource);
            #endregion

            #region 损益表
            fieldList = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col7,col8,col9,col10,col11,col12,col13,col14,col15,col16", ',');
            headerList = StringHelper.SplitString("卖出交易收入,    减:买入交易支出,资本利得,    减:营业税,    减:卖出手续费,    减:买入手续费,一.资本利得(税后),    应计利息变化,        加:付息收入,    利息收入,        减:利息税,二.利息收入(税后),三.再投资收益(税后),四.收益合计,    减:资金成本,五.扣除资金成本后收益", ',');
            ucGridProfitLoss.GridRowHeaderWidth = 150;
            ucGridProfitLoss.GridEditable = false;
            ucGridProfitLoss.GridFirstRowCenterAlignment = HorzAlignment.Near;
            ucGridProfitLoss.GridLayoutViewStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            ucGridProfitLoss.Dock = DockStyle.Fill;
            ucGridProfitLoss.CreateGridControl(headerList, fieldList, m_ProfitLossDataSource);
            #endregion

            #region 债券资料
            IList<string> rowTempList = StringHelper.SplitString("债券简称,发行期限,债券类型,剩余年限,当期票面利率(%),剩余天数,最新债券评级,最新份额(亿元),最新主体评级,下一付息日,上市地点,距付息日天数,发行日期,付息频率,起息日期,内含特殊条款,到期日期,条款行权日", ',');
            fieldList = StringHelper.SplitString("Column0,Column6,Column1,Column7,Column2,Column8,Column3,Column13,Column4,Column14,Column5,Column15,Column9,Column16,Column11,Column17,Column12,Column21", ',');
            // The same label-to-column mapping is used again by Update when the bond details
            // arrive.
            ucGridBondInfo.CreateGridControl(rowTempList, m_CurrentBondInfoSource, 4, fieldList);
            ucGridBondInfo.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            #endregion

            #region 收益率
            IList<string> rowTempList2 = StringHelper.SplitString("持有期收益率,复利年收益率,单利年收益率", ',');
            fieldList = StringHelper.SplitString("col1,col2,col3", ',');
            headerList = StringHelper.SplitString(" ,不计资金成本,扣除资金成本", ',');
            ucGridYield.GridRowHeaderWidth = 150;
            ucGridYield.GridRowColumnWidth = 112;
            ucGridYield.CreateGridControl(headerList, fieldList, m_YieldDataSource);
            #endregion
            #region 投资现金流
            // Indicator captions label the two prepended rows and the coupon rows that follow, in
            // the order SetCashFlowDataSource builds them.
            IList<string> fieldList5 = StringHelper.SplitString("投资开始,投资结束,期间派息", ',');
            ucGridCashFlow.GridShowIndicatorCaption = string.Empty;
            ucGridCashFlow.GridShowIndicatorContent = fieldList5;
            ucGridCashFlow.GridShowIndicator = true;
            ucGridCashFlow.GridShowIndicatorWidth = 150;
            List<GridDisplayFormat> displayFormat = new List<GridDisplayFormat>();
            displayFormat.Add(new GridDisplayFormat(0, FormatType.DateTime, "yyyy-MM-dd"));
            ucGridCashFlow.GridColumnDisplayFormatList = displayFormat;
            ucGridCashFlow.CreateGridControl(GridShowStyle.GridView, "Column0|时间,Column1|金额", m_CashFlowDataSource);
            ucGridCashFlow.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            ucGridCashFlow.GridView.ColumnPanelRowHeight = ucGridCashFlow.GridView.RowHeight;
            // The amount column is right-aligned. Its text is formatted by
            // ucGridCashFlow_GridCustomColumnDisplayText.
            if ((ucGridCashFlow.GridGetColumns())[1] != null)
            {
                (ucGridCashFlow.GridGetColumns())[1].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            }
            #endregion
            // Initial items are checked with value 0. Loader's InitializeRepositoryItem replaces
            // them with unchecked "--" items before the first data arrives.
            m_RepositoryCheckEdit50 = GetRepositoryItemCheck(0, "0", null);
            m_RepositoryCheckEdit51 = GetRepositoryItemCheck(0, "0", null);
            m_RepositoryCheckEdit60 = GetRepositoryItemCheck(0, "0", null);
            m_RepositoryCheckEdit61 = GetRepositoryItemCheck(0, "0", null);
            m_RepositoryCheckEdit80 = GetRepositoryItemCheck(0, "0", null);
            m_RepositoryCheckEdit81 = GetRepositoryItemCheck(0, "0", null);

            m_RepositoryCheckEdit00 = GetRepositoryItemCheck(0, "0", null);
            m_RepositoryCheckEdit01 = GetRepositoryItemCheck(0, "0", null);
            m_RepositoryCheckEdit02 = GetRepositoryItemCheck(0, "0", null);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        private void SourceLoader()
        {
            // Runs on the worker thread started by the Load handler and touches no controls. A
            // hard-coded default bond is used, replaced by the cached entry for the same code when
            // one exists.
            m_BondPrimaryInfoSource = CacheBondInfo.CacheBondPrimaryList;
            m_CurrentBondInfo = new BondPrimaryInfo();
            m_CurrentBondInfo.BondCode = "080025.IB";
            m_CurrentBondInfo.BondType = CouponKind.Fixed;
            m_CurrentBondInfo.TaxBondType = "国债";
            m_CurrentBondInfo.TradeMarket = TradeMarketType.BankMarket;
            // Without the cached entry, the constructed default (fixed coupon, interbank market)
            // stays in effect. Its tax type still selects rows in the tax tables.
            if ((m_BondPrimaryInfoSource != null) && (m_BondPrimaryInfoSource.ContainsKey("080025.IB")))
            {
                m_CurrentBondInfo = m_BondPrimaryInfoSource["080025.IB"];
            }
        }
        ///<summary>
        ///绑定数据
        /// </summary>
        private void BindingLoader()
        {
            // The handler is detached so that setting the text does not open the security
            // assistant popup.
            buttonBondCode.EditValueChanged -= new EventHandler(buttonBondInfo_EditValueChanged);
            // Tries up to three times, 500 ms apart, for a current bond. SourceLoader assigns one
            // before Loader starts, so the first pass succeeds unless the cache held a null entry.
            for (int i = 0; i < 3; i++)
            {
                if (m_CurrentBondInfo != null)
                {
                    buttonBondCode.Text = m_CurrentBondInfo.BondCode;
                    break;
                }
                Thread.Sleep(500);
            }
            buttonBondCode.EditValueChanged += new EventHandler(buttonBondInfo_EditValueChanged);

            // Keyboard input is forwarded to the security assistant from here on, after the
            // initial text is in place.
            buttonBondCode.KeyDown += new KeyEventHandler(buttonBondInfo_KeyDown);
            //输入投资分析加载数据
            _comprenhensDetail.CurrentEmCode = buttonBondCode.Text.Trim();
            // The detail panel is loaded for the initial bond code.
            _comprenhensDetail.RefreshData();
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        private void Loader()
        {
            // Fresh editor items must exist before the trade grid is loaded, because the TradeSet
            // reply handler reconfigures them.
            InitializeRepositoryItem();
            LoadTradeSettingGridControl();
            LoadBondInfoGridControl(false);
            // Invoke is called from the UI thread here, so BindingLoader runs directly.
            Invoke(new LayoutProcess(BindingLoader));
        }
        #endregion

        #region UCGridTradeSettingEvent
        /// <summary>
        /// 根据不同行列设定不同的仓库控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridTradeSetting_GridCustomRecordCellEditForEditing(object sender, DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventArgs e)
        {
            // While a cell is being edited, price, full-price and yield fields (5, 6, 8) use the
            // numeric editor on both sides. The display editor for those fields comes from
            // ucGridTradeSetting_GridCustomRecordCellEdit.
            if (e.RecordIndex == 0)
            {
                switch (e.Row.Index)
                {
                    case 5:
                    case 6:
                    case 8:
                        e.RepositoryItem = m_RepositoryText;
                        break;
                }
            }

            if (e.RecordIndex == 1)
            {
                switch (e.Row.Index)
                {
                    case 5:
                    case 6:
                    case 8:
                        e.RepositoryItem = m_RepositoryText;
                        break;
                }
            }
            // Date fields use the date editor, and field 2 uses the T+1/T+0 combo, for both the
            // buy and sell records.
            if (e.RecordIndex == 1 || e.RecordIndex == 0)
            {
                if (e.Row.Index == 1 || e.Row.Index == 3)
                {
                    e.RepositoryItem = m_RepositoryDateEdit;
                }
            }
            if (e.RecordIndex == 1 || e.RecordIndex == 0)
            {
                if (e.Row.Index == 2)
                {
                    e.RepositoryItem = m_RepositoryComboBox;
                }
            }
        }

        /// <summary>
        /// 表格格式根据数据变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridTradeSetting_GridHiddenEditor(object sender, EventArgs e)
        {
            // Does nothing before the grid has a data source. This can happen during the early
            // calls from Load.
            if (ucGridTradeSetting.DataSource == null)
            {
                return;
            }
            string value = string.Empty;
            // A null sender (used after each TradeSet reply) makes the net price the chosen input
            // on both sides and clears full price and yield.
            if (sender == null)
            {
                value = ucGridTradeSetting.GridGetRowCell(5, 0).ToString();
                m_RepositoryCheckEdit50 = GetRepositoryItemCheck(value, value, m_RepositoryCheckEdit50);
                m_RepositoryCheckEdit60.ValueChecked = null;
                m_RepositoryCheckEdit80.ValueChecked = null;
                value = ucGridTradeSetting.GridGetRowCell(5, 1).ToString();
                m_RepositoryCheckEdit51 = GetRepositoryItemCheck(value, value, null);
                m_RepositoryCheckEdit61.ValueChecked = null;
                m_RepositoryCheckEdit81.ValueChecked = null;
            }
            int rowIndex = ucGridTradeSetting.GridFocusedRowIndex;
            int columnIndex = ucGridTradeSetting.GridFocusedColumnIndex;
            // When focus is on a price or yield field, that cell becomes the chosen input of its
            // side. Otherwise, the side's three items are rebuilt from current values, keeping
            // their checked state.
            if (rowIndex == 5 || rowIndex == 6 || rowIndex == 8)
            {
                value = ucGridTradeSetting.GridGetRowCell(rowIndex, columnIndex).ToString();
                SetGridTradeSettingShowEditor(rowIndex, columnIndex, value);
            }
            else
            {
                SetGridTradeSettingShowEditor(-1, columnIndex, null);
            }
            // The refresh lets the grid pick up the new or updated check items.
            ucGridTradeSetting.GridRefreshDataSource(m_TradeSettingDataSource);
        }

        /// <summary>
        /// 表格格式根据数据变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridYield_GridHiddenEditor(object sender, EventArgs e)
        {
            // A null sender resets focus to row 1, record 0 (holding period without cost).
            // Otherwise the focused cell stays, and its check item is updated.
            int rowIndex = 0;
            int columnIndex = 0;
            if (sender == null)
            {
                rowIndex = 1;
                columnIndex = 0;
            }
            else
            {
                rowIndex = ucGridYield.GridFocusedRowIndex;
                columnIndex = ucGridYield.GridFocusedColumnIndex;
            }
            ucGridYield.GridSetRowCellFocused(rowIndex, columnIndex);
            string value = ucGridYield.GridGetRowCell(rowIndex, columnIndex).ToString();
            SetGridYieldShowEditor(rowIndex, columnIndex, value);
            ucGridYield.GridRefreshDataSource(m_YieldDataSource);
        }

        /// <summary>
        /// 设定交易信息表格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridTradeSetting_GridShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The label (0), remaining years (4), accrued interest (7) and settlement amount (9)
            // are computed by the service and cannot be edited.
            switch (ucGridTradeSetting.GridFocusedRowIndex)
            {
                case 0:
                case 4:
                case 7:
                case 9:
                    e.Cancel = true;
                    break;
            }

            // The side being solved for is locked. Mode 2 solves the buy price, so buy-side inputs
            // are blocked. Modes 1 and 3 solve the sell price, so sell-side inputs are blocked.
            if (ucGridTradeSetting.GridFocusedRowIndex == 5 || ucGridTradeSetting.GridFocusedRowIndex == 6 || ucGridTradeSetting.GridFocusedRowIndex == 8)
            {
                int columnIndex = ucGridTradeSetting.GridFocusedColumnIndex;
                int modelIndex = comboModel.SelectedIndex;
                if (columnIndex == 0 && modelIndex == 2)
                {
                    e.Cancel = true;
                }
                if (columnIndex == 1)
                {
                    if (modelIndex == 1 || modelIndex == 3)
                    {
                        e.Cancel = true;
                    }
                }
            }
            // The handler runs even when editing was cancelled, so check marks follow the focused
            // cell.
            ucGridTradeSetting_GridHiddenEditor(sender, null);
        }

        /// <summary>
        /// 不同行列定义不同仓库控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridTradeSetting_GridCustomRecordCellEdit(object sender, DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventArgs e)
        {
            // Outside editing, price, full-price and yield cells show a check editor whose caption
            // is the cell value and whose check shows whether that cell drives the calculation.
            string value = ucGridTradeSetting.GridGetRowCell(e.Row.Index, e.RecordIndex).ToString();
            switch (e.Row.Index)
            {
                case 5:
                    if (e.RecordIndex == 0)
                    {
                        if (m_RepositoryCheckEdit50 != null)
                        {
                            // The item's checked state is kept and only the caption is refreshed
                            // to the current value. For example, 100.5 shows as 100.5000.
                            m_RepositoryCheckEdit50 = GetRepositoryItemCheck(m_RepositoryCheckEdit50.ValueChecked, value, m_RepositoryCheckEdit50);
                            e.RepositoryItem = m_RepositoryCheckEdit50;
                        }
                    }
                    if (e.RecordIndex == 1)
                    {
                        if (m_RepositoryCheckEdit51 != null)
                        {
                            m_RepositoryCheckEdit51 = GetRepositoryItemCheck(m_RepositoryCheckEdit51.ValueChecked, value, m_RepositoryCheckEdit51);
                            e.RepositoryItem = m_RepositoryCheckEdit51;
                        }
                    }
                    break;
                case 6:
                    if (e.RecordIndex == 0)
                    {
                        if (m_RepositoryCheckEdit60 != null)
                        {
                            m_RepositoryCheckEdit60 = GetRepositoryItemCheck(m_RepositoryCheckEdit60.ValueChecked, value, m_RepositoryCheckEdit60);
                            e.RepositoryItem = m_RepositoryCheckEdit60;
                        }
                    }
                    if (e.RecordIndex == 1)
                    {
                        if (m_RepositoryCheckEdit61 != null)
                        {
                            m_RepositoryCheckEdit61 = GetRepositoryItemCheck(m_RepositoryCheckEdit61.ValueChecked, value, m_RepositoryCheckEdit61);
                            e.RepositoryItem = m_RepositoryCheckEdit61;
                        }
                    }
                    break;
                case 8:
                    if (e.RecordIndex == 0)
                    {
                        if (m_RepositoryCheckEdit80 != null)
                        {
                            m_RepositoryCheckEdit80 = GetRepositoryItemCheck(m_RepositoryCheckEdit80.ValueChecked, value, m_RepositoryCheckEdit80);
                            e.RepositoryItem = m_RepositoryCheckEdit80;
                        }
                    }
                    if (e.RecordIndex == 1)
                    {
                        if (m_RepositoryCheckEdit81 != null)
                        {
                            m_RepositoryCheckEdit81 = GetRepositoryItemCheck(m_RepositoryCheckEdit81.ValueChecked, value, m_RepositoryCheckEdit81);
                            e.RepositoryItem = m_RepositoryCheckEdit81;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 交易信息表格更新前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridTradeSetting_GridCellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            // Any edit to a trade cell triggers a TradeSet recalculation for that side. Without a
            // current bond nothing is requested.
            if (m_CurrentBondInfo != null)
            {
                SetGridTradeSettingShowEditor(e.Row.Index, e.RecordIndex, e.Value.ToString());
                string pricer = string.Empty;
                string calc = "0";
                if (e.RecordIndex == 0)
                {
                    // calcType follows the chosen input: 0 for net price, 1 for full price, 2 for
                    // yield. When more than one item is checked, the later checks win.
                    if (m_RepositoryCheckEdit50.ValueChecked != null)
                    {
                        pricer = m_RepositoryCheckEdit50.Caption;
                        calc = "0";
                    }
                    if (m_RepositoryCheckEdit60.ValueChecked != null)
                    {
                        pricer = m_RepositoryCheckEdit60.Caption;
                        calc = "1";
                    }
                    if (m_RepositoryCheckEdit80.ValueChecked != null)
                    {
                        pricer = m_RepositoryCheckEdit80.Caption;
                        calc = "2";
                    }
                }
                else
                {
                    if (m_RepositoryCheckEdit51.ValueChecked != null)
                    {
                        pricer = m_RepositoryCheckEdit51.Caption;
                        calc = "0";
                    }
                    if (m_RepositoryCheckEdit61.ValueChecked != null)
                    {
                        pricer = m_RepositoryCheckEdit61.Caption;
                        calc = "1";
                    }
                    if (m_RepositoryCheckEdit81.ValueChecked != null)
                    {
                        pricer = m_RepositoryCheckEdit81.Caption;
                        calc = "2";
                    }
                }
                // When the edited cell is itself a price or yield, its new value is sent.
                // Otherwise, for a date or clearing-speed edit, the chosen input's caption is
                // sent.
                if (e.Row.Index == 5 || e.Row.Index == 6 || e.Row.Index == 8)
                {
                    pricer = e.Value.ToString();
                }

                string tradeHand = ucGridTradeSetting.GridGetRowCell(2, e.RecordIndex).ToString();
                string cmd = "rpt name=TradeSet";
                string param = "emCode=" + m_CurrentBondInfo.BondCode;
                param += " value=" + pricer;
                param += " calcType=" + calc;
                // Clearing speed "T+1" is sent as 1 and anything else as 0.
                param += " tradeManner=" + ((tradeHand == "T+1") ? "1" : "0");
                // A settlement-date edit sends balanceDate. Every other edit sends the trade date.
                // Both use yyyyMMdd, and a date that fails to parse falls back to today.
                if (e.Row.Index == 3)
                {
                    DateTime balanceDate = DateTime.Now;
                    DateTime.TryParse(ucGridTradeSetting.GridGetRowCell(3, e.RecordIndex).ToString(), out balanceDate);
                    param += " balanceDate=" + balanceDate.ToString("yyyyMMdd");
                }
                else
                {
                    DateTime date = DateTime.Now;
                    DateTime.TryParse(ucGridTradeSetting.GridGetRowCell(1, e.RecordIndex).ToString(), out date);
                    param += " date=" + date.ToString("yyyyMMdd");
                }
                // Stored for Update1, which runs when the asynchronous reply arrives.
                this.recordIndex = e.RecordIndex;
                this.rowIndex = e.Row.Index;
                string str = string.Empty;
                if (!string.IsNullOrEmpty(param))
                {
                    str = cmd + " " + param;
                }
                else
                {
                    str = cmd;
                }
                Requestor.AsyncBindDataSource<DataTable>(str, RefreshTradeSetting, "Bond", null, "--", "f4");
            }
        }

        /// <summary>
        /// 更新交易面额
        /// </summary>
        /// <param name="dtSource"></param>
        void RefreshTradeSetting(DataTable dtSource)
        {
            // Marshals the TradeSet reply to the UI thread.
            UpdateDataSource ud = new UpdateDataSource(Update1);
            Invoke(ud, new Object[] { dtSource });
        }

        /// <summary>
        /// 调用WEB刷新数据
        /// </summary>
        /// <param name="dtSource"></param>
        void Update1(DataTable dtSource)
        {
            // Only the edited side's row is updated. A settlement-date edit (row 3) keeps the
            // trade date and remaining years. Check marks are then reapplied around the edited
            // cell.
            UpdateTradeSettingGridSource(recordIndex, dtSource, rowIndex);

            string value = ucGridTradeSetting.GridGetRowCell(rowIndex, recordIndex).ToString();
            SetGridTradeSettingShowEditor(rowIndex, recordIndex, value);
            ucGridTradeSetting.GridRefreshDataSource(m_TradeSettingDataSource);
        }

        /// <summary>
        /// 设定数据格式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridTradeSetting_GridCustomDrawRowValueCell(object sender, DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventArgs e)
        {
            // The editable-cell colours follow the same mode rules that
            // ucGridTradeSetting_GridShowingEditor enforces. For example, in mode 2 the buy price
            // cells are not highlighted.
            int index = comboModel.SelectedIndex;
            switch (e.Row.Index)
            {
                case 0:
                    e.Appearance.BackColor = GridColor.GridHeaderBackColor;
                    break;
                case 1:
                case 2:
                case 3:
                    e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                    e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    break;
                case 4:
                case 7:
                    #region 4:剩余年限　7:应计利息
                    e.CellText = CommonHelper.DoubleTryParser(e.CellValue, "f4");
                    #endregion
                    break;
                case 5:
                case 6:
                case 8:
                    // Buy-side inputs are highlighted unless the buy price is being solved (mode
                    // 2). Sell-side inputs are highlighted only in modes 0 and 2.
                    if (e.RecordIndex == 0 && index != 2)
                    {
                        e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                        e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    }
                    if (e.RecordIndex == 1)
                    {
                        if (index == 0 || index == 2)
                        {
                            e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                            e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                        }
                    }
                    e.CellText = CommonHelper.DoubleTryParser(e.CellValue, "f4");
                    break;
                case 9:
                    e.CellText = CommonHelper.DoubleTryParser(e.CellValue, "f4");
                    break;
            }

            // Any numeric cell is finally shown with four decimals and group separators. This
            // replaces the f4 text set above, so 5040000 shows as 5,040,000.0000.
            double weight = 0d;
            if (e.CellValue != null && double.TryParse(e.CellValue.ToString(), out weight))
            {
                e.CellText = weight.ToString("N4");
            }
        }

        /// <summary>
        /// 设定数据格式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridYield_GridCustomDrawRowValueCell(object sender, DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventArgs e)
        {
            // The without-cost row (1) is highlighted as editable only in modes 1 and 2, matching
            // ucGridYield_GridShowingEditor.
            switch (e.Row.Index)
            {
                case 0:
                    e.Appearance.BackColor = GridColor.GridHeaderBackColor;
                    break;
                case 1:
                    if (comboModel.SelectedIndex == 1 || comboModel.SelectedIndex == 2)
                    {
                        e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                        e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    }
                    break;
            }
        }

        void ucGridProfitLoss_GridCustomDrawRowValueCell(object sender, DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventArgs e)
        {
            // All values of the single profit-and-loss record are drawn in the editable-cell text
            // colour.
            if (e.RecordIndex == 0)
            {
                e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
            }
        }

        /// <summary>
        /// 债券资料
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridBondInfo_GridViewCustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Columns 0 and 2 get the header background.
            if (e.Column.ColumnHandle == 0 || e.Column.ColumnHandle == 2)
            {
                e.Appearance.BackColor = GridColor.GridHeaderBackColor;
            }
            // The cell at row 5, column 3 is shown without decimals. For example, 45.0 shows as
            // 45.
            if (e.Column.ColumnHandle == 3 && e.RowHandle == 5)
            {
                float price = 0;
                if (e.CellValue != null && float.TryParse(e.CellValue.ToString(), out price))
                {
                    e.DisplayText = price.ToString("F0");
                }
            }
        }
        #endregion

        #region 控件加载事件
        /// <summary>
        /// 债券代码改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void buttonBondInfo_EditValueChanged(object sender, EventArgs e)
        {
            // Typing in the code box opens the security assistant, with this control passed as the
            // ISecurityCallBack implementer. Programmatic text changes elsewhere detach this
            // handler first.
            SecuAsstAPI.Show(this.buttonBondCode, this, this);
            // The caret is put at the end of the text so that typing continues after the popup
            // opens.
            buttonBondCode.SelectionLength = 0;
            buttonBondCode.SelectionStart = this.buttonBondCode.Text.Length;
        }

        /// <summary>
        /// 收益率表格项发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridYield_GridCellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            // The typed yield becomes the chosen input, and the other two yields are derived from
            // it without rebuilding the profit and loss. The value must parse, which the numeric
            // mask and Validating handler support.
            SetGridYieldShowEditor(e.Row.Index, e.RecordIndex, e.Value.ToString());
            CalculateHoldingPeriodRate(e.RecordIndex, double.Parse(e.Value.ToString()), false);
            ucGridYield.GridRefreshDataSource(m_YieldDataSource);
        }

        /// <summary>
        /// 收益率表格项发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridYield_GridCustomRecordCellEdit(object sender, DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventArgs e)
        {
            // In modes 0 and 3 the yield is an output, so focus is pulled back to the
            // holding-period cell on every editor request from the grid.
            if (sender != null)
            {
                if (comboModel.SelectedIndex == 0 || comboModel.SelectedIndex == 3)
                {
                    ucGridYield.GridSetRowCellFocused(1, 0);
                }
            }
            if (e.Row.Index == 1)
            {
                string value = ucGridYield.GridGetRowCell(e.Row.Index, e.RecordIndex).ToString();
                switch (e.RecordIndex)
                {
                    case 0:
                        if (m_RepositoryCheckEdit00 != null)
                        {
                            m_RepositoryCheckEdit00 = GetRepositoryItemCheck(m_RepositoryCheckEdit00.ValueChecked, value, m_RepositoryCheckEdit00);
                            e.RepositoryItem = m_RepositoryCheckEdit00;
                        }
                        break;
                    case 1:
                        if (m_RepositoryCheckEdit01 != null)
                        {
                            m_RepositoryCheckEdit01 = GetRepositoryItemCheck(m_RepositoryCheckEdit01.ValueChecked, value, m_RepositoryCheckEdit01);
                            e.RepositoryItem = m_RepositoryCheckEdit01;
                        }
                        break;
                    case 2:
                        if (m_RepositoryCheckEdit02 != null)
                        {
                            m_RepositoryCheckEdit02 = GetRepositoryItemCheck(m_RepositoryCheckEdit02.ValueChecked, value, m_RepositoryCheckEdit02);
                            e.RepositoryItem = m_RepositoryCheckEdit02;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// While a yield in row 1 is being edited, the numeric text editor replaces the check
        /// editor.
        /// </summary>
        void ucGridYield_GridCustomRecordCellEditForEditing(object sender, DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventArgs e)
        {
            if (e.Row.Index == 1)
            {
                switch (e.RecordIndex)
                {
                    case 0:
                    case 1:
                    case 2:
                        e.RepositoryItem = m_RepositoryText;
                        break;
                }
            }
        }

        /// <summary>
        /// 收益率表格项发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridYield_GridShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Label (0) and after-cost (2) rows are read-only. Row 1 opens only in modes 1 and 2,
            // and opening it marks the focused yield as the chosen input.
            if (ucGridYield.GridFocusedRowIndex == 2 || ucGridYield.GridFocusedRowIndex == 0)
            {
                e.Cancel = true;
            }
            if (ucGridYield.GridFocusedRowIndex == 1)
            {
                if (comboModel.SelectedIndex == 0 || comboModel.SelectedIndex == 3)
                {
                    e.Cancel = true;
                    return;
                }
                int rowIndex = ucGridYield.GridFocusedRowIndex;
                int columnIndex = ucGridYield.GridFocusedColumnIndex;
                string value = ucGridYield.GridGetRowCell(rowIndex, columnIndex).ToString();
                SetGridYieldShowEditor(rowIndex, columnIndex, value);
                ucGridYield.GridRefreshDataSource();
            }
        }

        /// <summary>
        /// 更新附加信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridBondInfo_GridViewCustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            // Only row 7, column 3 gets the read-only memo editor, which lets long text be viewed.
            if (e.RowHandle == 7 && e.Column.ColumnHandle == 3)
            {
                e.RepositoryItem = m_RepositoryMemoEx;
            }
        }
        private void ucGridBondInfo_GridViewShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {

            // This is the single bond-info cell that may open an editor. Every other cell is
            // cancelled.
            if (ucGridBondInfo.GridFocusedRowIndex == 7 && ucGridBondInfo.GridFocusedColumnIndex == 3)
            {
                e.Cancel = false;
                return;
            }

            e.Cancel = true;
        }

        /// <summary>
        /// 当计算模式改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Modes 1 and 3 mark the sell net price as chosen, and mode 2 marks the buy net price,
            // because those are the cells that CalculateHoldingPeriodGainsResult overwrites.
            switch (comboModel.SelectedIndex)
            {
                case 0:
                    labelModel.Text = @"输入买入价格、卖出价格，计算持有期收益率";
                    break;
                case 1:
                    labelModel.Text = @"输入买入价格、持有期收益率，计算卖出价格";
                    SetGridTradeSettingShowEditor(5, 1, ucGridTradeSetting.GridGetRowCell(5, 1).ToString());
                    break;
                case 2:
                    labelModel.Text = @"输入卖出价格、持有期收益率，计算买入价格";
                    SetGridTradeSettingShowEditor(5, 0, ucGridTradeSetting.GridGetRowCell(5, 0).ToString());
                    break;
                case 3:
                    labelModel.Text = @"持有期收益率为0时输入买入价格，计算卖出价格";
                    SetGridTradeSettingShowEditor(5, 1, ucGridTradeSetting.GridGetRowCell(5, 1).ToString());
                    break;
            }
            ucGridTradeSetting.GridRefreshDataSource(m_TradeSettingDataSource);
            // Mode 3 sets every yield to zero and then recomputes only the after-cost column. For
            // example, a 2% cost rate over 0.5 years gives a holding figure of −0.9950 after cost.
            if (comboModel.SelectedIndex == 3)
            {
                m_YieldDataSource.Rows[0][1] = "0.0000";
                m_YieldDataSource.Rows[1][1] = "0.0000";
                m_YieldDataSource.Rows[2][1] = "0.0000";
                m_YieldDataSource.Rows[0][2] = "0.0000";
                m_YieldDataSource.Rows[1][2] = "0.0000";
                m_YieldDataSource.Rows[2][2] = "0.0000";
                CalculateDeductionFunds();
            }
            // Focus and check marks return to the holding-period cell after a mode change.
            ucGridYield_GridHiddenEditor(null, null);
            ucGridYield.GridRefreshDataSource(m_YieldDataSource);
        }

        /// <summary>
        /// 点击计算按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCalculate_Click(object sender, EventArgs e)
        {
            // In modes 0 and 3 the holding-period cell is re-marked after calculating, since it is
            // the result rather than an input.
            CalculateHoldingPeriodGainsResult();
            if (comboModel.SelectedIndex == 0 || comboModel.SelectedIndex == 3)
            {
                int rowIndex = 1;
                int columnIndex = 0;
                if (rowIndex == 1)
                {
                    string value = ucGridYield.GridGetRowCell(rowIndex, columnIndex).ToString();
                    SetGridYieldShowEditor(rowIndex, columnIndex, value);
                    ucGridYield.GridRefreshDataSource();
                }
            }
        }

        /// <summary>
        /// 选择债券代码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBondInfo_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The picker opens on a fixed block category. Only the first code of the chosen sector
            // is used.
            ImportByManual i = new ImportByManual();
            i.OImportByManualControl.OEBlockCategoryCode = BlockCodeItems.CWHot;
            i.ShowDialog();
            if (i.DialogResult == DialogResult.OK)
            {
                if (i.OImportByManualControl.CurrentSectorView != null)
                {
                    DataTable t = i.OImportByManualControl.CurrentSectorView.ToTable();
                    if ((t != null) && t.Rows.Count > 0)
                    {
                        // The code is set without triggering the assistant popup, then the bond
                        // switch runs explicitly.
                        this.buttonBondCode.EditValueChanged -= new EventHandler(buttonBondInfo_EditValueChanged);
                        this.buttonBondCode.Text = t.Rows[0][0].ToString();
                        this.buttonBondCode.EditValueChanged += new EventHandler(buttonBondInfo_EditValueChanged);

                        BondCodeSelectedChanged();
                        // The previous code is kept as the history code before the detail panel
                        // switches to the new one.
                        _comprenhensDetail.HistroyEmCode = _comprenhensDetail.CurrentEmCode;
                        _comprenhensDetail.CurrentEmCode = buttonBondCode.Text.Trim();
                        _comprenhensDetail.RefreshData();
                    }
                }
            }
            i.Dispose();
        }

        /// <summary>
        /// 保存测算结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSaveResult_Click(object sender, EventArgs e)
        {
            // Recalculation runs first, so the saved row reflects the current inputs rather than
            // the last displayed figures.
            CalculateHoldingPeriodGainsResult();
            if (m_CalculateResultDataSource == null)
            {
                m_CalculateResultDataSource = new DataTable();
                // Column names come from the keys of the dictionary returned by
                // CommonHelper.SplitString, in its enumeration order. SaveCalculateResult fills 23
                // positions by index.
                Dictionary<string, string> columnDictionary = CommonHelper.SplitString("Column1|债券代码,Column2|债券简称,Column3|交易面额(万元),Column4|资金成本, ^Column5|结算日期,Column6|净价,Column7|全价,Column8|结算金额,买入^Column9|结算日期,Column10|净价,Column11|全价,Column12|结算金额,卖出^Column13|持有期收益率,Column14|复利年收益率,Column15|单利年收益率,不计资金成本^Column16|持有期收益率,Column17|复利年收益率,Column18|单利年收益率,扣除资金成本^Column19|资本利得(税后),Column20|利息收入(税后),Column21|再投资收益(税后),Column22|收益合计,Column23|扣除成本后收益,持有期损益(元)", ',', '|', '^');
                foreach (var item in columnDictionary.Keys)
                {
                    m_CalculateResultDataSource.Columns.Add(item);
                }
            }
            SaveCalculateResult();
        }

        /// <summary>
        /// 添加事件
        /// </summary>
        private void AddEvent()
        {
            // The result grid may not exist yet when the panel raises its event, in which case
            // nothing is attached.
            if (_comprenhensDetail.CalculateResultView == null)
            {
                return;
            }
            _comprenhensDetail.CalculateResultView.GridPopupMenuShowing += new UCGridTableView.GridPopupMenuShowingHandler(ucGridCalculateResult_GridPopupMenuShowing);
        }

        /// <summary>
        /// 建立右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridCalculateResult_GridPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Only an empty menu gets the delete and clear entries, so a menu that already has
            // items is left as it is.
            if (e.Menu != null && e.Menu.Items.Count < 1)
            {
                e.Menu.Items.Add(new DXMenuItem("删除", ucGridCalculateResult_DeleteRow));
                e.Menu.Items.Add(new DXMenuItem("清空", ucGridCalculateResult_ClearRows));
            }
        }

        /// <summary>
        /// 删除所选行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridCalculateResult_DeleteRow(object sender, EventArgs e)
        {
            if (_comprenhensDetail.CalculateResultView == null)
            {
                return;
            }
            int[] selectedRows = _comprenhensDetail.CalculateResultView.GridGetSelectedRows();
            if (selectedRows != null && selectedRows.Length > 0)
            {
                // Rows are removed from the end of the selection array backwards. With handles in
                // ascending order, each removal leaves the lower positions still to be removed
                // unchanged.
                for (int i = selectedRows.Length - 1; i > -1; i--)
                {
                    m_CalculateResultDataSource.Rows.RemoveAt(selectedRows[i]);
                }
            }
        }

        /// <summary>
        /// 清空所有
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridCalculateResult_ClearRows(object sender, EventArgs e)
        {
            // All saved results are cleared only after the user confirms.
            DialogResult result = app.ShowMessageBox("债券计算器", "确定要删除所有已存结果吗?", MessageBoxButtonType.OKCancel, MessageBoxFormType.ConfirmationInformation);
            if (result == DialogResult.OK)
            {
                m_CalculateResultDataSource.Rows.Clear();
            }
        }


        /// <summary>
        /// 选择债券代码
        /// </summary>
        /// <param name="security"></param>
        public void SecurityCallBack(LanraVel.Security security)
        {
            // The ISecurityCallBack entry point. The chosen code is written without re-triggering
            // the popup, then the bond switch and detail panel refresh run as they do for the
            // picker.
            this.buttonBondCode.EditValueChanged -= new EventHandler(buttonBondInfo_EditValueChanged);
            this.buttonBondCode.Text = security.EmCode;
            this.buttonBondCode.EditValueChanged += new EventHandler(buttonBondInfo_EditValueChanged);

            BondCodeSelectedChanged();
            _comprenhensDetail.HistroyEmCode = _comprenhensDetail.CurrentEmCode;
            _comprenhensDetail.CurrentEmCode = buttonBondCode.Text.Trim();
            _comprenhensDetail.RefreshData();
        }

        /// <summary>
        /// 触发器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBondInfo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                CyriTo.IApp app = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
                // Key presses are forwarded to the security assistant. Any exception is logged and
                // does not reach the caller.
                SecuAsstAPI.KeyDownEvent(buttonBondCode, e);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券行情", "获取债券代码发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Global);
            }
        }
        #endregion

        #region 网格失去焦点时被调用
        /// <summary>
        /// 交易面额改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textTrade_Leave(object sender, EventArgs e)
        {
            // An invalid or negative face amount becomes 0.0000, so the parses below and in the
            // calculations succeed.
            if (!CommonHelper.JudgeStringValidity(textTrade.Text))
            {
                textTrade.Text = "0.0000";
            }
            else if (double.Parse(textTrade.Text) < 0)
            {
                textTrade.Text = "0.0000";
            }
            double price = double.Parse(textTrade.Text);
            string value = ucGridTradeSetting.GridGetRowCell(6, 0).ToString();
            if (CommonHelper.JudgeStringValidity(value))
            {
                // Settlement amounts are recomputed from each side's full price. For example, 500
                // × 100.8 × 100 = 5040000.00000000. Sides whose full price is "--" keep their old
                // amount.
                m_TradeSettingDataSource.Rows[0][9] = (price * double.Parse(value) * 100).ToString("f8");
            }
            value = ucGridTradeSetting.GridGetRowCell(6, 1).ToString();
            if (CommonHelper.JudgeStringValidity(value))
            {
                m_TradeSettingDataSource.Rows[1][9] = (price * double.Parse(value) * 100).ToString("f8");
            }
            ucGridTradeSetting.GridRefreshDataSource(m_TradeSettingDataSource);
        }

        /// <summary>
        /// 资金成本率改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textCostRate_Leave(object sender, EventArgs e)
        {
            // The cost rate is kept within 0–100 percent, and invalid text becomes 0.0000.
            if (!CommonHelper.JudgeStringValidity(textCostRate.Text))
            {
                textCostRate.Text = "0.0000";
            }
            else
            {
                if (double.Parse(textCostRate.Text) < 0)
                {
                    textCostRate.Text = "0.0000";
                }
                if (double.Parse(textCostRate.Text) > 100)
                {
                    textCostRate.Text = "100.0000";
                }
            }
            // Only the after-cost yields depend on the cost rate here. The profit-and-loss cost
            // row is updated on the next calculation.
            CalculateDeductionFunds();
        }

        /// <summary>
        /// 投资现金流
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridCashFlow_GridCustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            // Amounts in column 1 are shown with four decimals and group separators. For example,
            // 5025000 shows as 5,025,000.0000.
            if (e.Column.ColumnHandle == 1)//value
            {
                double weight = 0d;
                if (e.Value != null && double.TryParse(e.Value.ToString(), out weight))
                {
                    e.DisplayText = weight.ToString("N4");
                }
            }
        }
        #endregion

        #region 回车
        private void textTrade_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus on to the trade grid instead of staying in the box.
            if (e.KeyData == Keys.Enter)
            {
                ucGridTradeSetting.Focus();
            }
        }

        private void textCostRate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                // Enter moves focus on to the yield grid.
                ucGridYield.Focus();
            }
        }
        #endregion

        private void buttonBondCode_Properties_Click(object sender, EventArgs e)
        {
            // The code is saved and the box cleared on click, so a new code can be typed and the
            // old one restored if nothing is entered.
            oldValue = this.buttonBondCode.Text;
            this.buttonBondCode.Text = string.Empty;
        }

        private void buttonBondCode_Properties_Leave(object sender, EventArgs e)
        {
            // An empty box on leaving gets the saved code back, with the popup handler detached
            // while the text is set.
            if (string.IsNullOrEmpty(this.buttonBondCode.Text))
            {
                this.buttonBondCode.EditValueChanged -= new EventHandler(buttonBondInfo_EditValueChanged);
                this.buttonBondCode.Text = oldValue;
                this.buttonBondCode.EditValueChanged += new EventHandler(buttonBondInfo_EditValueChanged);
            }
        }
    }
}
