/*
 * Shows a bond balance reminder table in a DevExpress user control. The constructor builds the
 * grid control through the designer part and wires its events. When the grid loads, the handler
 * defines eight columns, hooks custom cell drawing and asynchronously requests the "BalanceRemind"
 * report, whose callback pushes the returned table into the grid. The right-click menu offers the
 * same request again, plus an Excel export. The progress bar item field is released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using ZenraBex;


namespace RenmeDor
{
    /// <summary>
    /// 债券余额提醒
    /// </summary>
    public partial class ConvertibleBondAnalysisBalanceWarn : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ConvertibleBondAnalysisBalanceWarn()
        {
           
            // Creates ucGridWarn and subscribes ucGridWarn_Load, so the column and data setup
            // below runs when the grid loads, not in this constructor.
            this.InitializeComponent();
          
        }
        /// <summary>
        /// Runs once the grid control loads and sets up columns, drawing and the first data
        /// request.
        /// </summary>
        private void ucGridWarn_Load(object sender, EventArgs e)
        {
            // 绘制进度条
            m_RepositoryProgressBar = new RepositoryItemProgressBar(); //创建进度条
            m_RepositoryProgressBar.StartColor = GridColor.GridProgressBarStartColor;
            m_RepositoryProgressBar.EndColor = GridColor.GridProgressBarEndColor;
            m_RepositoryProgressBar.ShowTitle = true;
            m_RepositoryProgressBar.PercentView = true;
            m_RepositoryProgressBar.DisplayFormat.FormatType = FormatType.Numeric;
            m_RepositoryProgressBar.DisplayFormat.FormatString = "{0}%";
            Dictionary<int, RepositoryItem> intF = new Dictionary<int, RepositoryItem>();
            ucGridWarn.GridAllowSort = true;

            ucGridWarn.NeedSetHAlignmentString = "交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,\r\n" +
                "单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益\r\n" +
                "回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,\r\n" +
                "正回购方首次成交金额(元),\r\n" +
                "到期还款金额(元),回购利息(元),总损益(元)\r\n" +
                "最新收益率 ,最新净价 成交收益率,\r\n" +
                "收益率差(%),价差 面额(万元),\r\n" +
                "卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,\r\n" +
                "前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)\r\n" +
                "买入信息,全价差额\r\n净价差额,收益率差(BP),买卖价差\r\n" +
                "券面总额(万元),收益率,卖出信息\r\n" +
                "净价,全价,收益率(%),最近成交\r\n" +
                "票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,\r\n加权平均收益率,麦考利久期\r\n" +

                "开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，\r\n票面利率/参考利率(%),净价价差 收益率价差(bp)，\r\n" +
                "成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，\r\n中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,\r\n发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,\r\n" +
                "期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),\r\ncol12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),\r\ncol22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),\r\n" +
                "|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";

            // Entries are "ColumnN|caption". Column7's caption appears in
            // ProcessBarColumnCaptions, so GridView_CustomDrawCell paints it as a bar, and
            // captions in other columns get four decimals.
            ucGridWarn.CreateGridControl(GridShowStyle.GridView, "Column0|债券代码,Column1|债券名称,Column2|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),Column6|债券余额(万元),Column7|余额占比", null);
            // A 37.6 value in a cell 106 pixels wide gives an inner width of 100, a bar of 38
            // pixels and the text "38%".
            ucGridWarn.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
            string strVariable = "rpt name=BalanceRemind";
            // The callback skips a null table; the menu refresh sends this same request but passes
            // "--" and "f4" as the last two arguments.
            Requestor.AsyncBindDataSource<DataTable>(strVariable, BindDataForBindataForucGridWarn, "Bond", null, null, null);
        }
       
    }
}
