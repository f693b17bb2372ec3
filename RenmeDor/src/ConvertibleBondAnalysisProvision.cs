/*
 * Shows convertible-bond clause reports in five UCGridTableView grids on a bottom-tabbed control,
 * along with a bond-versus-stock trend page and a page holding ConvertibleBondAnalysisBalanceWarn.
 * On Load, the grids get their memo editors, date formats and column strings, and each grid is
 * hooked to a shared CustomDrawCell handler. That handler reformats numeric cells and paints
 * percentage columns as bars. Report rows are fetched lazily: the first time a grid page is
 * selected while its grid has no data source, an async request is sent, and the matching Bind
 * method refreshes that grid; each grid's right-click menu can request the data again or export it
 * to Excel. SetQuoteTrendCode and the tab handler both create the two QuoteTrendControl charts on
 * demand, and the stock chart gets its code from a static bond-to-stock table that is loaded once
 * and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using CyriTo;

using DraviNix;

using SolveZa.Base;
using BribeLio.Controls;

using ZenraBex;

using EmGraph;

namespace RenmeDor
{
    public partial class ConvertibleBondAnalysisProvision : XtraUserControl
    {
        /// <summary>
        /// 数据表中包含中进度需求的列名
        /// </summary>
        const string ProcessBarColumnCaptions = "进度条,余额占比";

        /// <summary>
        /// 回售条款跟踪报表名称
        /// </summary>
        const string ReportGridBackSaleTrack = @"rpt name=SellbackClause";
        /// <summary>
        /// 赎回条款跟踪报表名称
        /// </summary>
        const string ReportGridRansomTrack = @"rpt name=RedeemClause";
        /// <summary>
        /// 修正条款跟踪报表名称
        /// </summary>
        const string ReportGridCorrectTrack = @"rpt name=ModifyClause";
        /// <summary>
        /// 条款进度报表名称
        /// </summary>
        const string ReportGridProvisionProgress = @"rpt name=ClauseProgress";
        /// <summary>
        /// 利率条款报表名称
        /// </summary>
        const string ReportGridInterestRate = @"rpt name=RateClause";

        #region ---控件初始化
        /// <summary>
        /// Only builds the designer layout. The grids get their columns in the Load handler and
        /// their rows when their page is first selected.
        /// </summary>
        public ConvertibleBondAnalysisProvision()
        {
            InitializeComponent();
        }
        #endregion

        #region ---方法
        /// <summary>
        /// 绑定条款进度
        /// </summary>
        /// <param name="dtSource"></param>
        private void BinducGridProvisionProgress(DataTable dtSource)
        {
            // A null table returns early and leaves the grid's current rows untouched rather than
            // clearing them; each Bind method below uses the same guard.
            if (dtSource == null)
            {
                return;
            }
            // Called back by Requestor.AsyncBindDataSource for the ClauseProgress report, both on
            // the first visit to the page and on the right-click refresh.
            ucGridProvisionProgress.GridRefreshDataSource(dtSource);
        }

        /// <summary>
        /// 绑定回售条款
        /// </summary>
        /// <param name="dtSource"></param>
        private void BinducGridBackSaleTrack(DataTable dtSource)
        {
            // Same null guard as the progress grid, so a failed or empty request keeps the
            // previous sell-back rows on screen.
            if (dtSource == null)
            {
                return;
            }
            // Callback for the SellbackClause request, whether it came from the tab handler or
            // from the refresh menu item.
            ucGridBackSaleTrack.GridRefreshDataSource(dtSource);
        }

        /// <summary>
        /// 绑定赎回条款
        /// </summary>
        /// <param name="dtSource"></param>
        private void BinducGridRansomTrack(DataTable dtSource)
        {
            // A null result keeps the redemption rows already shown.
            if (dtSource == null)
            {
                return;
            }
            // Callback for the RedeemClause request from the tab handler and from the refresh
            // item.
            ucGridRansomTrack.GridRefreshDataSource(dtSource);
        }
        /// <summary>
        /// 绑定修正条款
        /// </summary>
        /// <param name="dtSource"></param>
        private void BinducGridCorrectTrack(DataTable dtSource)
        {
            // A null result keeps the adjustment rows already shown.
            if (dtSource == null)
            {
                return;
            }
            // Callback for the ModifyClause request from the tab handler and from the refresh
            // item.
            ucGridCorrectTrack.GridRefreshDataSource(dtSource);
        }

        /// <summary>
        /// 绑定利率条款
        /// </summary>
        /// <param name="dtSource"></param>
        private void BinducGridInterestRate(DataTable dtSource)
        {
            // A null result keeps the rate rows already shown.
            if (dtSource == null)
            {
                return;
            }
            // Callback for the RateClause request from the tab handler and from the refresh item.
            ucGridInterestRate.GridRefreshDataSource(dtSource);
        }

        /// <summary>
        /// 控件数据绑定，绑定报表名称，绑定挂间类型,绑定默认字段
        /// </summary>
        /// <param name="gridControl"></param>
        /// <param name="rptName"></param>
        /// <param name="style"></param>
        /// <param name="columName"></param>
        private void DataBindGridControl(UCGridTableView gridControl, string rptName, GridShowStyle style, string columName, int indexPage)
        {
            //调用控件，创建自定义表格，并进行绑定，表格列名
            gridControl.GridAllowSort = true;
            // Sorting is switched on before the grid is built. The column string pairs a field
            // name with a caption, for example Column0|债券代码, and the style picks a plain or banded
            // view.
            gridControl.CreateGridControl(style, columName, null);
        }

        /// <summary>
        /// 只读的备注编辑器
        /// </summary>
        private RepositoryItemMemoExEdit m_RepositoryMemoExEdit;

        /// <summary>
        /// 绑定可编辑的前端显示列
        /// </summary>
        private void DataBindGridRepositoryItem()
        {
            //需要重写数据类型编辑方式
            m_RepositoryMemoExEdit = new RepositoryItemMemoExEdit();
            // A single read-only memo editor instance is shared by every memo column of the four
            // tracking grids, so any change to its settings reaches all of them at once.
            m_RepositoryMemoExEdit.ReadOnly = true;
            m_RepositoryMemoExEdit.ReadOnly = true;

            //条款进度控件初始化，初始化后端数据显示方式
            var dicGridRepositoryItem = new Dictionary<int, RepositoryItem>();
            //创建列样式
            var lstGridFormat = new List<GridDisplayFormat>();
            // In the progress grid's column string, indexes 3, 5, 7, 9 and 11 are the four 日期
            // columns and 下次付息日; they are shown as yyyy-MM-dd.
            lstGridFormat.Add(new GridDisplayFormat(3, FormatType.DateTime, "yyyy-MM-dd"));
            lstGridFormat.Add(new GridDisplayFormat(5, FormatType.DateTime, "yyyy-MM-dd"));
            lstGridFormat.Add(new GridDisplayFormat(7, FormatType.DateTime, "yyyy-MM-dd"));
            lstGridFormat.Add(new GridDisplayFormat(9, FormatType.DateTime, "yyyy-MM-dd"));
            lstGridFormat.Add(new GridDisplayFormat(11, FormatType.DateTime, "yyyy-MM-dd"));
            // The progress grid gets only date formats here, with no memo editors and no editable
            // columns.
            ucGridProvisionProgress.GridColumnDisplayFormatList = lstGridFormat;

            //回售，赎回，修正，利率控件初始化，初始化后端数据显示方式
            dicGridRepositoryItem = new Dictionary<int, RepositoryItem>();
            // In the sell-back grid, indexes 10 and 13 are 触发日期 and 回售条款, the columns that can
            // hold long text.
            dicGridRepositoryItem.Add(10, m_RepositoryMemoExEdit);
            dicGridRepositoryItem.Add(13, m_RepositoryMemoExEdit);
            ucGridBackSaleTrack.GridColumnRepositoryItemList = dicGridRepositoryItem;
            // The memo columns are listed as editable so their popup can open, while ReadOnly on
            // the shared editor keeps the text from being changed.
            ucGridBackSaleTrack.GridColumnAllowEditList = new List<int> { 10, 13 };
            lstGridFormat = new List<GridDisplayFormat>();
            // Column 3 is 回售起始日 in the sell-back column string.
            lstGridFormat.Add(new GridDisplayFormat(3, FormatType.DateTime, "yyyy-MM-dd"));
            ucGridBackSaleTrack.GridColumnDisplayFormatList = lstGridFormat;

            // The redemption grid has the same column layout as the sell-back grid, so 10 and 13
            // again map to 触发日期 and the clause text, and 3 is 赎回起始日.
            dicGridRepositoryItem = new Dictionary<int, RepositoryItem>();
            dicGridRepositoryItem.Add(10, m_RepositoryMemoExEdit);
            dicGridRepositoryItem.Add(13, m_RepositoryMemoExEdit);
            ucGridRansomTrack.GridColumnRepositoryItemList = dicGridRepositoryItem;
            ucGridRansomTrack.GridColumnAllowEditList = new List<int> { 10, 13 };
            lstGridFormat = new List<GridDisplayFormat>();
            lstGridFormat.Add(new GridDisplayFormat(3, FormatType.DateTime, "yyyy-MM-dd"));
            ucGridRansomTrack.GridColumnDisplayFormatList = lstGridFormat;

            // The adjustment report has no separate clause-price column, so its columns are
            // shifted by one: 触发日期, 修正价格底线说明 and 向下修正条款 sit at 9, 11 and 12.
            dicGridRepositoryItem = new Dictionary<int, RepositoryItem>();
            dicGridRepositoryItem.Add(9, m_RepositoryMemoExEdit);
            dicGridRepositoryItem.Add(11, m_RepositoryMemoExEdit);
            dicGridRepositoryItem.Add(12, m_RepositoryMemoExEdit);
            ucGridCorrectTrack.GridColumnRepositoryItemList = dicGridRepositoryItem;
            // These editable indexes must match the memo keys above, or a memo column would stay
            // closed or a plain column would become editable.
            ucGridCorrectTrack.GridColumnAllowEditList = new List<int> { 9, 11, 12 };
            lstGridFormat = new List<GridDisplayFormat>();
            lstGridFormat.Add(new GridDisplayFormat(3, FormatType.DateTime, "yyyy-MM-dd"));
            ucGridCorrectTrack.GridColumnDisplayFormatList = lstGridFormat;

            // In the rate grid, 8 and 10 are 利率说明 and 补偿利率说明; this grid gets no date format list.
            dicGridRepositoryItem = new Dictionary<int, RepositoryItem>();
            dicGridRepositoryItem.Add(8, m_RepositoryMemoExEdit);
            dicGridRepositoryItem.Add(10, m_RepositoryMemoExEdit);
            ucGridInterestRate.GridColumnRepositoryItemList = dicGridRepositoryItem;
            ucGridInterestRate.GridColumnAllowEditList = new List<int> { 8, 10 };
        }

        /// <summary>
        /// 导出EXCEL文件
        /// </summary>
        /// <param name="gridView"></param>
        /// <param name="excelTitle"></param>
        private void GridExportExcel(UCGridTableView gridView, string excelTitle)
        {
            // Nothing happens when the grid has no rows, so the export menu item does nothing on a
            // page that has not been loaded.
            if (gridView.GridDataRowCount() > 0)
            {
                string tabTitle = excelTitle;
                // The title passes through CommonHelper.ReName. The result is then used both as
                // the GridView's Name and as the title handed to the export service.
                tabTitle = CommonHelper.ReName(tabTitle);

                gridView.GridGetGridView.Name = tabTitle;

                // The export goes through the export service reached via
                // ClientCallBack.GetInstance(), which receives the grid's underlying GridView.
                ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(gridView.GridGetGridView, tabTitle);
            }
        }

        //行情走势控件
        private QuoteTrendControl m_StockQuoteTrend = null;
        /// <summary>
        /// The bond chart lives in the split container's Panel1 and the stock chart in Panel2. Both
        /// start null and are created by whichever of SetQuoteTrendCode or the tab handler runs
        /// first.
        /// </summary>
        private QuoteTrendControl m_BondQuoteTrend = null;
        /// <summary>
        /// Static, so the lookup table is shared by every instance of this control. In each row,
        /// column 1 holds the bond code as text and column 3 the related stock code.
        /// </summary>
        private static DataTable bondLinkStock;
        /// <summary>
        /// 债券代码
        /// </summary>
        private int _bondCode;

        /// <summary>
        /// 创建“债股”走势控件
        /// </summary>
        /// <param name="stockCode"></param>
        /// <param name="bondCode"></param>
        public void SetQuoteTrendCode(int stockCode, int bondCode)
        {
            // Stored before anything else because UpdateData reads _bondCode when the async lookup
            // table arrives later.
            _bondCode = bondCode;
            //创建“相关‘股’”走势控件，加入容器
            if (m_StockQuoteTrend == null)
            {
                // The null check keeps exactly one chart per panel across repeated calls.
                m_StockQuoteTrend = new QuoteTrendControl();
                m_StockQuoteTrend.IsInstanceCreated = true;
                m_StockQuoteTrend.Dock = System.Windows.Forms.DockStyle.Fill;
                this.splitContainerQuotation.Panel2.Controls.Add(m_StockQuoteTrend);
            }

            //创建债券走势控件，加入容器
            if (m_BondQuoteTrend == null)
            {
                // Same lazy creation for the bond chart, placed in the left panel.
                m_BondQuoteTrend = new QuoteTrendControl();
                m_BondQuoteTrend.IsInstanceCreated = true;
                m_BondQuoteTrend.Dock = System.Windows.Forms.DockStyle.Fill;
                splitContainerQuotation.Panel1.Controls.Add(m_BondQuoteTrend);
            }
            //绑定对应报表数据源，在“前后台可支持股票编码的模式下弃用”
            if (m_StockQuoteTrend != null)
            {
                // If no table is cached, the full InnerStockCode report is requested once, and the
                // stock chart is set only when UpdateData receives it.
                if (bondLinkStock == null)
                {
                    string strReport = @"rpt name=InnerStockCode all=1";
                    Requestor.AsyncBindDataSource<DataTable>(strReport, BindBondAndStockData, @"Bond", default(string), @"--", @"f4");
                }

                else
                {
                    // Linear scan: the first row whose column 1 text equals the bond code supplies
                    // the stock code from column 3.
                    string strStockCode = string.Empty;
                    for (int i = 0; i < bondLinkStock.Rows.Count; i++)
                    {
                        if (bondLinkStock.Rows[i][1].ToString() == _bondCode.ToString())
                        {
                            strStockCode = bondLinkStock.Rows[i][3].ToString();
                            break;
                        }
                    }
                    // The stockCode argument is replaced here. A matched code is parsed into it;
                    // if no row matched, the empty string fails to parse and TryParse sets it to
                    // 0.
                    int.TryParse(strStockCode, out stockCode);
                    m_StockQuoteTrend.SetCode(stockCode, true);
                }
            }

            //更新“相关‘债券’”行情走势
            if (m_BondQuoteTrend != null)
            {
                // The bond chart is updated at once, even while the stock chart is still waiting
                // for the lookup table.
                m_BondQuoteTrend.SetCode(bondCode, true);
            }
        }

        private void BindBondAndStockData(DataTable dtSource)
        {
            // Control.Invoke runs UpdateData on the thread that owns this control and waits for
            // it, so the chart and the cached table are touched only from that thread.
            this.Invoke(new UpdateDataSource(this.UpdateData), dtSource);
        }

        private void UpdateData(DataTable dtSource)
        {
            if (dtSource == null)
            {
                return;
            }
            // Once the table is cached, later SetQuoteTrendCode calls from any instance take the
            // synchronous lookup branch instead of sending another request.
            bondLinkStock = dtSource;
            string strStockCode = string.Empty;
            int iStockCode = 0;
            // Uses the same match rule as SetQuoteTrendCode. If the bond is missing, iStockCode
            // stays 0 and the stock chart is set to code 0.
            for (int i = 0; i < bondLinkStock.Rows.Count; i++)
            {
                if (bondLinkStock.Rows[i][1].ToString() == _bondCode.ToString())
                {
                    strStockCode = bondLinkStock.Rows[i][3].ToString();
                    break;
                }
            }
            int.TryParse(strStockCode, out iStockCode);
            m_StockQuoteTrend.SetCode(iStockCode, true);
        }

        #endregion
        /// <summary>
        /// 初始化并绑定，“条款进度、回售、赎回、修正、利率”报表
        /// </summary>
        private void ConvertibleBondAnalysisProvision_Load(object sender, EventArgs e)
        {
            //创建报表列样式
            DataBindGridRepositoryItem();
            //是否显示序列号已前跳
            ucGridProvisionProgress.GridShowIndicator = true;
            // The captions 余额占比 and 进度条 in this list are parts of ProcessBarColumnCaptions, so
            // those cells are painted as bars by GridView_CustomDrawCell.
            DataBindGridControl(ucGridProvisionProgress, @"rpt name=ClauseProgress", GridShowStyle.BandGridView, "Column0|债券代码,Column1|债券名称,Column2|余额占比, ^Column3|日期,Column4|进度条,进入转股期^Column5|日期,Column6|进度条,进入赎回期^Column7|日期,Column8|进度条,进入回售期^Column9|日期,Column10|进度条,到期日期^Column11|下次付息日,  ", 0);

            // The designer sets GridView to null, so this subscription has to follow the
            // DataBindGridControl call above.
            ucGridProvisionProgress.GridView.CustomDrawCell += GridView_CustomDrawCell;
            //设置回售条款点击事件
            ucGridBackSaleTrack.GridViewIsEdit = true;
            // The row indicator is turned on for every grid, matching the progress grid above.
            ucGridBackSaleTrack.GridShowIndicator = true;
            //设置格式化数据类型
            ucGridBackSaleTrack.NeedSetHAlignmentString = @"交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,
单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益
回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,
正回购方首次成交金额(元),
到期还款金额(元),回购利息(元),总损益(元)
最新收益率 ,最新净价 成交收益率,
收益率差(%),价差 面额(万元),
卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,
前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)
买入信息,全价差额
净价差额,收益率差(BP),买卖价差
券面总额(万元),收益率,卖出信息
净价,全价,收益率(%),最近成交
票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,
加权平均收益率,麦考利久期
开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，
票面利率/参考利率(%),净价价差 收益率价差(bp)，
成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，
中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,
发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,
期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),
col12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),
col22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),
|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";
            // Column8 (进度条) gets a drawn bar. 触发次数 and 每年可回售次数 contain 次数 and so pass through the
            // whole-number branch of the draw handler.
            DataBindGridControl(ucGridBackSaleTrack, @"rpt name=SellbackClause", GridShowStyle.GridView, "Column0|债券代码,Column1|债券名称,Column2|触发条件,Column3|回售起始日,Column4|回售价,Column5|转股价,Column6|触发价,Column7|触发进度,Column8|进度条,Column9|触发情况,Column10|触发日期,Column11|触发次数,Column12|每年可回售次数,Column13|回售条款", 1);

            //格式化进度条
            ucGridBackSaleTrack.GridView.CustomDrawCell += GridView_CustomDrawCell;
            //设置赎回条款点击事件
            ucGridRansomTrack.GridViewIsEdit = true;
            // The caption list assigned next is identical for the sell-back, redemption,
            // adjustment and rate grids; a change meant for all four has to be made in each copy.
            ucGridRansomTrack.GridShowIndicator = true;
            //设置数据格式为带%格式
            ucGridRansomTrack.NeedSetHAlignmentString = @"交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,
单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益
回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,
正回购方首次成交金额(元),
到期还款金额(元),回购利息(元),总损益(元)
最新收益率 ,最新净价 成交收益率,
收益率差(%),价差 面额(万元),
卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,
前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)
买入信息,全价差额
净价差额,收益率差(BP),买卖价差
券面总额(万元),收益率,卖出信息
净价,全价,收益率(%),最近成交
票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,
加权平均收益率,麦考利久期
开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，
票面利率/参考利率(%),净价价差 收益率价差(bp)，
成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，
中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,
发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,
期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),
col12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),
col22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),
|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";
            // Same column shape as the sell-back report with 赎回 captions; the bar is again in
            // Column8 and the count columns are 11 and 12.
            DataBindGridControl(ucGridRansomTrack, @"rpt name=RedeemClause", GridShowStyle.GridView, "Column0|债券代码,Column1|债券名称,Column2|触发条件,Column3|赎回起始日,Column4|赎回价,Column5|转股价,Column6|触发价,Column7|触发进度,Column8|进度条,Column9|触发情况,Column10|触发日期,Column11|触发次数,Column12|每年可赎回次数,Column13|赎回条款", 2);
            ucGridRansomTrack.GridView.CustomDrawCell += GridView_CustomDrawCell;

            //设置修正条款点击事件
            ucGridCorrectTrack.GridViewIsEdit = true;
            ucGridCorrectTrack.GridShowIndicator = true;
            ucGridCorrectTrack.NeedSetHAlignmentString = @"交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,
单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益
回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,
正回购方首次成交金额(元),
到期还款金额(元),回购利息(元),总损益(元)
最新收益率 ,最新净价 成交收益率,
收益率差(%),价差 面额(万元),
卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,
前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)
买入信息,全价差额
净价差额,收益率差(BP),买卖价差
券面总额(万元),收益率,卖出信息
净价,全价,收益率(%),最近成交
票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,
加权平均收益率,麦考利久期
开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，
票面利率/参考利率(%),净价价差 收益率价差(bp)，
成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，
中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,
发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,
期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),
col12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),
col22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),
|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";
            // Column7 carries the bar here because this report lacks the clause-price column of
            // the other two tracking reports.
            DataBindGridControl(ucGridCorrectTrack, @"rpt name=ModifyClause", GridShowStyle.GridView, "Column0|债券代码,Column1|债券名称,Column2|触发条件,Column3|修正起始日,Column4|转股价,Column5|触发价,Column6|触发进度,Column7|进度条,Column8|触发情况,Column9|触发日期,Column10|触发次数,Column11|修正价格底线说明,Column12|向下修正条款", 3);
            ucGridCorrectTrack.GridView.CustomDrawCell += GridView_CustomDrawCell;

            //利率条款点击事件
            ucGridInterestRate.GridViewIsEdit = true;
            ucGridInterestRate.GridShowIndicator = true;
            //设置数据格式为带%格式
            ucGridInterestRate.NeedSetHAlignmentString = @"交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,
单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益
回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,
正回购方首次成交金额(元),
到期还款金额(元),回购利息(元),总损益(元)
最新收益率 ,最新净价 成交收益率,
收益率差(%),价差 面额(万元),
卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,
前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)
买入信息,全价差额
净价差额,收益率差(BP),买卖价差
券面总额(万元),收益率,卖出信息
净价,全价,收益率(%),最近成交
票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,
加权平均收益率,麦考利久期
开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，
票面利率/参考利率(%),净价价差 收益率价差(bp)，
成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，
中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,
发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,
期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),
col12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),
col22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),
|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";
            // No caption in this list is part of ProcessBarColumnCaptions, so the shared handler
            // only reformats the numeric cells of this grid.
            DataBindGridControl(ucGridInterestRate, @"rpt name=RateClause", GridShowStyle.BandGridView, "Column0|债券代码,Column1|债券名称, ^Column2|第1年,Column3|第2年,Column4|第3年,Column5|第4年,Column6|第5年,Column7|第6年,第N年利率^Column8|利率说明,Column9|补偿利率,Column10|补偿利率说明,  ", 4);
            ucGridInterestRate.GridView.CustomDrawCell += GridView_CustomDrawCell;
        }

        #region ---进度条格式化
        void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Attached to all five grids. A cell without a column or a value is left to the grid's
            // default display.
            if (e.Column == null || e.CellValue == null)
            {
                return;
            }
            double iValue = 0;

            // Only values that parse as a double are changed; text cells such as codes, names and
            // clause descriptions keep their original display.
            var strValue = e.CellValue.ToString();
            //对于不能转化处理的数据直接显示原始值
            if (!double.TryParse(strValue, out iValue))
            {
                return;
            }

            // string.Contains is a substring test against the comma-joined list, so a caption
            // qualifies if it is 进度条, 余额占比 or any part of that text, an empty caption included.
            if (!ProcessBarColumnCaptions.Contains(e.Column.Caption))
            {
                if (e.Column != null && e.Column.Caption != "")
                {
                    // Captions containing 次数 are counts and use N0, so 3 shows as 3. All other
                    // numeric cells use N4, so 1.5 shows as 1.5000.
                    if (e.Column.Caption.Contains("次数"))
                    {
                        e.DisplayText = iValue.ToString("N0");
                    }
                    else
                    {
                        e.DisplayText = iValue.ToString("N4");
                    }
                    //解决【此後无转股日】名称不能完全显示
                    if (e.CellValue.ToString() == Single.MaxValue.ToString())
                    {
                        // The cell text is compared with the text of Single.MaxValue and of
                        // Double.MaxValue, so a value equal to either shows as -- instead of its
                        // N4 text.
                        e.DisplayText = @"--";
                    }
                    if (e.CellValue.ToString() == Double.MaxValue.ToString())
                    {
                        e.DisplayText = @"--";
                        return;
                    }
                }
            }
            //对于符合条件的字段自动绘制进度条
            else
            {
                var gridView = sender as GridView;
                // The focused row is drawn in orange tones and other rows in blue, so focus is
                // read before any painting.
                var isFocused = e.RowHandle == gridView.FocusedRowHandle;
                if (!double.TryParse(strValue, out iValue))
                {
                    return;
                }
                // The text is centred and black so the percentage label sits over the middle of
                // the bar.
                e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
                e.Appearance.ForeColor = Color.Black;
                var b = new LinearGradientBrush(e.Bounds, Color.Gray, Color.Red, 0f);
                //初始化进度条位置，原点，宽度，高度
                int rectX = e.Bounds.X + 3, rectY = e.Bounds.Y + 2;
                // The track is inset 3 px on the left and right and 2 px on the top and bottom: an
                // 80x20 cell at (0,0) gives a track at (3,2) sized 74x16.
                int rectWidth = e.Bounds.Width - 6, rectHeight = e.Bounds.Height - 4;

                var color = new SolidBrush(Color.FromArgb(214, 230, 242));
                // The pale track is painted across the full inset width first, so a partial bar
                // shows how far the value is from 100.
                e.Graphics.FillRectangle(color, rectX, rectY, rectWidth, rectHeight);

                //处理带有%，进度条格式的数据
                double aa = rectWidth * (iValue / 100);
                // The value is taken as a percentage of the track: on a 74 px track, 50 gives 37
                // px and the text 50%. Math.Round uses banker's rounding, so 62.5 shows as 62%.
                int progressWidth = (int)Math.Round(aa, 0);
                var strDisplayTmp = ((int)Math.Round(iValue, 0)).ToString() + "%";
                e.DisplayText = strDisplayTmp;

                // A positive value too small to reach a whole pixel (0.5 on a 74 px track gives
                // 0.37) still gets a 1 px bar, so it is not drawn like zero.
                if (progressWidth == 0 && aa > 0)
                {
                    progressWidth = 1;
                }
                // Zero draws only the empty track; the 0% text has already been set above.
                if (progressWidth == 0)
                {
                    return;
                }
                //外框
                var rectOut = new Rectangle(new Point(rectX, rectY), new Size(progressWidth, rectHeight));
                // The outer rectangle covers the bar's full width and track height with a vertical
                // gradient whose colours depend on focus.
                if (isFocused)
                {
                    b = new LinearGradientBrush(rectOut, Color.FromArgb(240, 156, 86), Color.FromArgb(219, 125, 51), 90f);
                }
                else
                {
                    b = new LinearGradientBrush(rectOut, Color.FromArgb(137, 194, 241), Color.FromArgb(116, 178, 229), 90f);
                }
                e.Graphics.FillRectangle(b, rectOut);
                //内框
                rectOut = new Rectangle(new Point(rectX + 1, rectY + 1), new Size(progressWidth - 2 == 0 ? 1 : progressWidth - 2, rectHeight - 2 == 0 ? 1 : rectHeight - 2));
                // The inner rectangle is inset by 1 px on each side, and a width or height that
                // would come out as 0 is set to 1: a 2 px bar gives a 1 px inner fill.
                if (isFocused)
                {
                    b = new LinearGradientBrush(rectOut, Color.FromArgb(252, 171, 108), Color.FromArgb(226, 129, 52), 90f);
                }
                else
                {
                    b = new LinearGradientBrush(rectOut, Color.FromArgb(150, 204, 249), Color.FromArgb(117, 180, 233), 90f);
                }
                e.Graphics.FillRectangle(b, rectOut);
                // A lighter 1 px line along the inner rectangle's top edge gives the bar its
                // highlight.
                if (isFocused)
                {
                    var p = new Pen(Color.FromArgb(253, 189, 139));
                    e.Graphics.DrawLine(p, new System.Drawing.Point(rectX + 1, rectY + 1), new System.Drawing.Point(rectX + progressWidth - 2, rectY + 1));
                }
                else
                {
                    var p = new Pen(Color.FromArgb(169, 213, 249));
                    e.Graphics.DrawLine(p, new System.Drawing.Point(rectX + 1, rectY + 1), new System.Drawing.Point(rectX + progressWidth - 2, rectY + 1));
                }
            }
        }
        #endregion

        /// <summary>
        /// 创建“债股”走势控件
        /// </summary>
        /// <param name="e"></param>
        private void tabControlProvision_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            // Returns before any chart is created when no page is selected.
            if (this.tabControlProvision.SelectedTabPage == null)
            {
                return;
            }

            //创建“相关‘股’”走势控件，加入容器
            if (m_StockQuoteTrend == null)
            {
                // The charts are created here as well, so they exist when the trend page is
                // activated below even if SetQuoteTrendCode has never been called.
                m_StockQuoteTrend = new QuoteTrendControl();
                m_StockQuoteTrend.IsInstanceCreated = true;
                m_StockQuoteTrend.Dock = System.Windows.Forms.DockStyle.Fill;
                this.splitContainerQuotation.Panel2.Controls.Add(m_StockQuoteTrend);
            }

            //创建债券走势控件，加入容器
            if (m_BondQuoteTrend == null)
            {
                m_BondQuoteTrend = new QuoteTrendControl();
                m_BondQuoteTrend.IsInstanceCreated = true;
                m_BondQuoteTrend.Dock = System.Windows.Forms.DockStyle.Fill;
                splitContainerQuotation.Panel1.Controls.Add(m_BondQuoteTrend);
            }
            if (this.tabControlProvision.SelectedTabPage != null)
            {
                // Only the five grid pages pass this check. The trend page and the page holding
                // ConvertibleBondAnalysisBalanceWarn are excluded before the first child control
                // is cast to UCGridTableView.
                if (this.tabControlProvision.SelectedTabPage.Controls.Count > 0 && this.tabControlProvision.SelectedTabPage != xtraTabPageBondStock &&
                    this.tabControlProvision.SelectedTabPage != emTabPage3)
                {
                    var currTabPageControl = this.tabControlProvision.SelectedTabPage.Controls[0] as UCGridTableView;
                    if (currTabPageControl.GridControl != null)
                    {
                        // A null DataSource means the report has not been loaded yet, so each grid
                        // is fetched only on its first visit; later reloads come from the
                        // right-click refresh item.
                        if (currTabPageControl.GridControl.DataSource == null)
                        {
                            // The cases follow the page order set in the designer: 0 is the trend
                            // page, 1 to 5 are the grids in menu order, and 6 is the balance page,
                            // so 0 and 6 never reach this switch.
                            switch (tabControlProvision.SelectedTabPageIndex)
                            {
                                //条款进度
                                case 1:
                                    {
                                        Requestor.AsyncBindDataSource<DataTable>(ReportGridProvisionProgress, BinducGridProvisionProgress, @"Bond", default(string), @"--", @"f4");
                                    }
                                    break;
                                //回售条款跟踪
                                case 2:
                                    {
                                        Requestor.AsyncBindDataSource<DataTable>(ReportGridBackSaleTrack, BinducGridBackSaleTrack, @"Bond", default(string), default(string), default(string));
                                    }
                                    break;
                                //赎回条款跟踪
                                case 3:
                                    {
                                        Requestor.AsyncBindDataSource<DataTable>(ReportGridRansomTrack, BinducGridRansomTrack, @"Bond", default(string), default(string), default(string));
                                    }
                                    break;
                                //修正条款跟踪
                                case 4:
                                    {
                                        Requestor.AsyncBindDataSource<DataTable>(ReportGridCorrectTrack, BinducGridCorrectTrack, @"Bond", default(string), default(string), default(string));
                                    }
                                    break;
                                //利率条款跟踪
                                case 5:

                                    {
                                        Requestor.AsyncBindDataSource<DataTable>(ReportGridInterestRate, BinducGridInterestRate, @"Bond", default(string), default(string), default(string));
                                    }
                                    break;
                            }
                        }

                    }

                }
            }
            //债券行情走势切换
            if (this.tabControlProvision.SelectedTabPage == this.xtraTabPageBondStock)
            {
                // Subscribers are told about the switch before both charts are activated; no
                // subscriber is required.
                if (TabControlSelectedQuotationPage != null)
                {
                    TabControlSelectedQuotationPage(e);
                }
                m_BondQuoteTrend.Active = true;
                m_StockQuoteTrend.Active = true;
            }
            else
            {
                // Leaving the trend page deactivates only the charts that are currently active and
                // are not null.
                if (m_BondQuoteTrend != null && m_BondQuoteTrend.Active)
                {
                    m_BondQuoteTrend.Active = false;
                }
                if (m_StockQuoteTrend != null && m_StockQuoteTrend.Active)
                {
                    m_StockQuoteTrend.Active = false;
                }
            }
        }

        #region ---TabControlSelectedQuotationPageHandler
        /// <summary>
        /// Signature of the notification raised when the bond-stock trend page is selected; it
        /// passes on the tab control's change arguments unchanged.
        /// </summary>
        public delegate void TabControlSelectedQuotationPageHandler(EMTabPageChangedEventArgs e);
        /// <summary>
        /// TabControlSelected 行情切换
        /// </summary>
        public event TabControlSelectedQuotationPageHandler TabControlSelectedQuotationPage;
        #endregion

        #region --- 条款进度右键菜单及导出事件

        private void ucGridProvisionProgress_GridPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.Menu != null)
            {
                // Items are added only while the menu is empty, so a menu that already has entries
                // does not get refresh and export added again.
                if (e.Menu.Items.Count < 1)
                {
                    e.Menu.Items.Add(new DXMenuItem(@"刷新数据", ucGridProvisionProgress_RefreshGridData));
                    e.Menu.Items.Add(new DXMenuItem(@"导出Excel", ucGridProvisionProgress_ExportExcel));
                }
            }
        }


        /// <summary>
        /// 刷新条款进度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridProvisionProgress_RefreshGridData(object sender, EventArgs e)
        {
            //数据请求方式
            Requestor.AsyncBindDataSource<DataTable>(@"rpt name=ClauseProgress", BinducGridProvisionProgress, "Bond", default(string), @"--", @"f4");
        }

        /// <summary>
        /// 导出"条款进度"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridProvisionProgress_ExportExcel(object sender, EventArgs e)
        {
            // The export title is the page caption plus the current day as yyyyMMdd;
            // GridExportExcel does nothing when the grid is empty.
            GridExportExcel(ucGridProvisionProgress, @"条款进度_" + DateTime.Now.ToString("yyyyMMdd"));
        }
        #endregion

        #region --- 回售条款右键菜单及导出

        private void ucGridBackSaleTrack_GridPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.Menu != null)
            {
                // Same pattern as the progress grid: refresh and export are added only to an empty
                // menu.
                if (e.Menu.Items.Count < 1)
                {
                    e.Menu.Items.Add(new DXMenuItem(@"刷新数据", ucGridBackSaleTrack_RefreshGridData));
                    e.Menu.Items.Add(new DXMenuItem(@"导出Excel", ucGridBackSaleTrack_ExportExcel));
                }
            }
        }


        /// <summary>
        /// 刷新回售条款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridBackSaleTrack_RefreshGridData(object sender, EventArgs e)
        {
            //数据请求方式
            Requestor.AsyncBindDataSource<DataTable>(ReportGridBackSaleTrack, BinducGridBackSaleTrack, "Bond", default(string), @"--", @"f4");
        }

        /// <summary>
        /// 导出"“回售条款”
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridBackSaleTrack_ExportExcel(object sender, EventArgs e)
        {
            // The title is the sell-back page caption plus the current day as yyyyMMdd.
            GridExportExcel(ucGridBackSaleTrack, @"回售条款跟踪_" + DateTime.Now.ToString("yyyyMMdd"));
        }
        #endregion

        #region --- 赎回条款右键菜单及导出

        private void ucGridRansomTrack_GridPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.Menu != null)
            {
                // Same empty-menu check as the other grids.
                if (e.Menu.Items.Count < 1)
                {
                    e.Menu.Items.Add(new DXMenuItem(@"刷新数据", ucGridRansomTrack_RefreshGridData));
                    e.Menu.Items.Add(new DXMenuItem(@"导出Excel", ucGridRansomTrack_ExportExcel));
                }
            }
        }


        /// <summary>
        /// 刷新赎回条款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridRansomTrack_RefreshGridData(object sender, EventArgs e)
        {
            //数据请求方式
            Requestor.AsyncBindDataSource<DataTable>(ReportGridRansomTrack, BinducGridRansomTrack, "Bond", default(string), @"--", @"f4");
        }

        /// <summary>
        /// 导出赎回条款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridRansomTrack_ExportExcel(object sender, EventArgs e)
        {
            // The title is the redemption page caption plus the current day as yyyyMMdd.
            GridExportExcel(ucGridRansomTrack, @"赎回条款跟踪_" + DateTime.Now.ToString("yyyyMMdd"));
        }
        #endregion

        #region --- 修正条款右键菜单及导出

        private void ucGridCorrectTrack_GridPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.Menu != null)
            {
                // Same empty-menu check as the other grids.
                if (e.Menu.Items.Count < 1)
                {
                    e.Menu.Items.Add(new DXMenuItem(@"刷新数据", ucGridCorrectTrack_RefreshGridData));
                    e.Menu.Items.Add(new DXMenuItem(@"导出Excel", ucGridCorrectTrack_ExportExcel));
                }
            }
        }


        /// <summary>
        /// 刷新修正条款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridCorrectTrack_RefreshGridData(object sender, EventArgs e)
        {
            //数据请求方式
            Requestor.AsyncBindDataSource<DataTable>(ReportGridCorrectTrack, BinducGridCorrectTrack, "Bond", default(string), @"--", @"f4");
        }

        /// <summary>
        /// 导出"“修正条款”
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridCorrectTrack_ExportExcel(object sender, EventArgs e)
        {
            // The title is the adjustment page caption plus the current day as yyyyMMdd.
            GridExportExcel(ucGridCorrectTrack, @"修正条款跟踪_" + DateTime.Now.ToString("yyyyMMdd"));
        }
        #endregion

        #region --- 利率条款右键菜单及导出

        private void ucGridInterestRate_GridPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.Menu != null)
            {
                // Same empty-menu check as the other grids.
                if (e.Menu.Items.Count < 1)
                {
                    e.Menu.Items.Add(new DXMenuItem(@"刷新数据", ucGridInterestRate_RefreshGridData));
                    e.Menu.Items.Add(new DXMenuItem(@"导出Excel", ucGridInterestRate_ExportExcel));
                }
            }
        }


        /// <summary>
        /// 刷新利率条款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridInterestRate_RefreshGridData(object sender, EventArgs e)
        {
            //数据请求方式
            Requestor.AsyncBindDataSource<DataTable>(ReportGridInterestRate, BinducGridInterestRate, "Bond", default(string), @"--", @"f4");
        }

        /// <summary>
        /// 导出"利率条款”
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ucGridInterestRate_ExportExcel(object sender, EventArgs e)
        {
            // The title is the rate page caption plus the current day as yyyyMMdd.
            GridExportExcel(ucGridInterestRate, @"利率条款_" + DateTime.Now.ToString("yyyyMMdd"));
        }

        #endregion

        #region ---指定列数值格式化显示
        /// <summary>
        /// 回售条款报表列值格式化显示自定义
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridBackSaleTrack_GridCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // ColumnHandle follows the column string set at load: 4, 5 and 6 are 回售价, 转股价 and 触发价,
            // formatted by DataTypeHelper.GetValueIfMaxValue with 2 digits and -- as the
            // alternative text; 12 is 每年可回售次数 with 0 digits. Other columns keep their text.
            int handle = e.Column.ColumnHandle;
            if (handle == 4 || handle == 5 || handle == 6)
            {
                e.DisplayText = DataTypeHelper.GetValueIfMaxValue(e.Value, @"--", 2);
            }
            if (handle == 12)
            {
                e.DisplayText = DataTypeHelper.GetValueIfMaxValue(e.Value, @"--", 0);
            }
        }

        /// <summary>
        /// 赎回条款报表列值格式化显示自定义
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridRansomTrack_GridCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // Same handles as the sell-back grid: 赎回价, 转股价 and 触发价 get 2 digits, and 每年可赎回次数 gets
            // 0.
            int handle = e.Column.ColumnHandle;
            if (handle == 4 || handle == 5 || handle == 6)
            {
                e.DisplayText = DataTypeHelper.GetValueIfMaxValue(e.Value, @"--", 2);
            }
            if (handle == 12)
            {
                e.DisplayText = DataTypeHelper.GetValueIfMaxValue(e.Value, @"--", 0);
            }
        }

        /// <summary>
        /// 修正条款报表列值格式化显示自定义
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridCorrectTrack_GridCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // In the adjustment report, 4 and 5 are 转股价 and 触发价; CommonHelper.DoubleTryParser
            // formats them with the f4 specifier.
            int handle = e.Column.ColumnHandle;
            if (handle == 4 || handle == 5)
            {
                e.DisplayText = CommonHelper.DoubleTryParser(e.Value, @"f4");
            }
        }

        /// <summary>
        /// 利率条款报表列值格式化显示自定义
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridInterestRate_GridCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // 2 to 7 are the 第1年 to 第6年 rate columns and 9 is 补偿利率. Handle 8 (利率说明) is left alone
            // because it holds text.
            int handle = e.Column.ColumnHandle;
            if (handle == 2 || handle == 3 || handle == 4 || handle == 5 || handle == 6 || handle == 7 || handle == 9)
            {
                e.DisplayText = CommonHelper.DoubleTryParser(e.Value, @"f4");
            }
        }

        #endregion

    }
}
