/*
 * Draws a single-series bar chart whose value column is chosen from the caption in Label and the
 * current item of ComboBox. InitCombox fills the combo according to the caption, after the
 * designer's "全部" item at index 0. GetStrFiter maps the same caption and the selected index to a
 * column name, and DarwBar plots STR_TIME against that column. Once AddEvent has run, each
 * selection change queries through the shared ScSearchBar and redraws. Callers set Label.Text
 * first, then call InitCombox and AddEvent; ClearViewData empties the chart for IClearData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using EmGraph;
using EmGraph.EMChart;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.BaseControls.Items.InvestmentMarket
{
    public partial class BarChartControlUnit : UserControl, IClearData
    {
        public BarChartControlUnit()
        {
            InitializeComponent();
            // The change handler is only attached later by AddEvent, so selecting index 0 here
            // never runs a query during construction.
            comboBox1.SelectedIndex = 0;
        }

        #region 属性

        /// <summary>
        /// Assigning replaces only the field that DarwBar, the handler and ClearViewData use. The
        /// control that InitializeComponent added to Controls stays on the form.
        /// </summary>
        public EMChart ChartControl
        {
            get { return chartControl1; }
            set { chartControl1 = value; }
        }

        public WellaNia.XtraEditors.EMComboBoxEdit ComboBox
        {
            get
            {
                return comboBox1;
            }
        }

        public Label Label
        {
            get
            {
                return label1;
            }
        }
        #endregion

        /// <summary>
        /// Picks the query's static name from the shared search bar's SelctionBox. Index 0 gives
        /// the name ending in 1, and any other index (including -1) gives the name ending in 2.
        /// </summary>
        public String GetStaticName()
        {
            if (ScSearchBar.SelctionBox.SelectedIndex != 0)
            {
                return "FSPE_FAXINGSHICHANGINFO2";
            }
            return "FSPE_FAXINGSHICHANGINFO1";
        }

        /// <summary>
        /// Builds three filters from the search bar: the start date as an inclusive lower bound,
        /// the end date as an inclusive upper bound, and the cycle type as an equality. Both dates
        /// are formatted as yyyy-MM-dd.
        /// </summary>
        public List<FilterMode> GetBarFilterModeForBar()
        {
            List<FilterMode> lstFilter = new List<FilterMode>();
            //起始日期
            FilterMode filterMode = new FilterMode();
            filterMode.BindParam = "DAT_XSKAISHIDATE";
            filterMode.Filter = FILTER.DAYUDENGYU;
            filterMode.Value = ScSearchBar.StartDate.DateTime.ToString("yyyy-MM-dd");
            lstFilter.Add(filterMode);

            //结束日期
            filterMode = new FilterMode();
            filterMode.BindParam = "DAT_XSJIESHUDATE";
            filterMode.Filter = FILTER.XIAOYUDENGYU;
            filterMode.Value = ScSearchBar.EndDate.DateTime.ToString("yyyy-MM-dd");
            lstFilter.Add(filterMode);

            //周期类型
            filterMode = new FilterMode();
            filterMode.BindParam = "STR_TIMETYPE";
            filterMode.Filter = FILTER.DENGYU;
            // Cycle index 0 maps to "周" and 1 to "月". Every other index, including -1 when nothing
            // is selected, falls through to "季".
            if (ScSearchBar.CycleBox.SelectedIndex == 0)
            {
                filterMode.Value = "周";
            }
            else if (ScSearchBar.CycleBox.SelectedIndex == 1)
            {
                filterMode.Value = "月";
            }
            else
            {
                filterMode.Value = "季";
            }
            lstFilter.Add(filterMode);
            return lstFilter;
        }

        /// <summary>
        /// Appends items after the existing "全部" entry, so the combo indexes line up with the cases
        /// in GetStrFiter. A caption that matches no case adds nothing. Calling it again appends
        /// the same items a second time.
        /// </summary>
        public void InitCombox()
        {
            switch (Label.Text)
            {
                case "收益方式":
                    ComboBox.Properties.Items.Add("保本固定型");
                    ComboBox.Properties.Items.Add("保本浮动型");
                    ComboBox.Properties.Items.Add("非保本型");
                    break;
                case "委托期月数":
                    ComboBox.Properties.Items.Add("1个月以内");
                    ComboBox.Properties.Items.Add("1~3个月");
                    ComboBox.Properties.Items.Add("3~6个月");
                    ComboBox.Properties.Items.Add("6~12个月");
                    ComboBox.Properties.Items.Add("12~24个月");
                    ComboBox.Properties.Items.Add("24个月以上");
                    ComboBox.Properties.Items.Add("未公布");
                    break;
                case "币种":
                    ComboBox.Properties.Items.Add("人民币");
                    ComboBox.Properties.Items.Add("美元");
                    ComboBox.Properties.Items.Add("港元");
                    ComboBox.Properties.Items.Add("澳大利亚元");
                    ComboBox.Properties.Items.Add("欧元");
                    ComboBox.Properties.Items.Add("其他货币");
                    break;
                case "预计收益率":
                    ComboBox.Properties.Items.Add("0~2%（含）");
                    ComboBox.Properties.Items.Add("2~3% (含)");
                    ComboBox.Properties.Items.Add("3~5%（含）");
                    ComboBox.Properties.Items.Add("5~8%（含）");
                    ComboBox.Properties.Items.Add("8%以上");
                    ComboBox.Properties.Items.Add("未公布");
                    break;
                case "基础资产":
                    ComboBox.Properties.Items.Add("股票");
                    ComboBox.Properties.Items.Add("债券");
                    ComboBox.Properties.Items.Add("利率");
                    ComboBox.Properties.Items.Add("票据");
                    ComboBox.Properties.Items.Add("信贷资产");
                    ComboBox.Properties.Items.Add("汇率");
                    ComboBox.Properties.Items.Add("商品");
                    ComboBox.Properties.Items.Add("其他");
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the chart as a text-axis bar chart with one series and draws the given table.
        /// The table must contain STR_TIME and the column that GetStrFiter returns.
        /// </summary>
        public void DarwBar(DataTable dt)
        {
            ChartControl.ChartType = ChartType.Bar;//绘制柱状图
            SeriesInfo series = new SeriesInfo();
            ChartControl.XAxisDataType = AxisType.Text;//设置横轴数据类型
            ChartControl.IsShowXAxisTile = false;//设置是否显示横轴标题
            ChartControl.IsShowYAxisTile = false;//设置是否显示纵轴标题
            series.XAxisFiledName = "STR_TIME"; //横轴
            // This is an empty string when the caption matches no case or the selected index has
            // no mapping, for example -1.
            series.YAxisFiledName = GetStrFiter(); //纵轴
            List<SeriesInfo> seriesInfos = new List<SeriesInfo>();
            seriesInfos.Add(series);
            // A new list replaces the previous series list on every call, so a draw never adds to
            // earlier series.
            ChartControl.SeriesInfos = seriesInfos;
            ChartControl.DrawChart(dt);
        }
        /// <summary>
        /// Maps the caption and the selected index to a column name. Index 0 ("全部") gives the
        /// column ending in HEJI or an equivalent total column. Each later index follows the order
        /// that InitCombox added its items. For example, the caption "币种" with index 2 selects
        /// "美元", the second added item, and returns "INT_USD". An unmatched caption or index
        /// returns "".
        /// </summary>
        public string GetStrFiter()
        {
            string str = "";
            switch (Label.Text)
            {
                case "收益方式":
                    switch (ComboBox.SelectedIndex)
                    {
                        case 0:
                            str = "INT_SHOUYIHEJI";
                            break;
                        case 1:
                            str = "INT_BBGD";
                            break;
                        case 2:
                            str = "INT_BBFD";
                            break;
                        case 3:
                            str = "INT_FBB";
                            break;
                    }
                    break;
                case "委托期月数":
                    switch (ComboBox.SelectedIndex)
                    {
                        case 0:
                            str = "INT_WEITUOHEJI";
                            break;
                        case 1:
                            str = "INT_1YINEI";
                            break;
                        case 2:
                            str = "INT_1TO3";
                            break;
                        case 3:
                            str = "INT_3TO6";
                            break;
                        case 4:
                            str = "INT_6TO12";
                            break;
                        case 5:
                            str = "INT_12TO24";
                            break;
                        case 6:
                            str = "INT_24YISHANG";
                            break;
                        case 7:
                            str = "INT_WEIGONGBU";
                            break;
                    }
                    break;
                case "币种":
                    switch (ComboBox.SelectedIndex)
                    {
                        case 0:
                            str = "INT_BIZHEJI";
                            break;
                        case 1:
                            str = "INT_RMB";
                            break;
                        case 2:
                            str = "INT_USD";
                            break;
                        case 3:
                            str = "INT_HKD";
                            break;
                        case 4:
                            str = "IND_AUD";
                            break;
                        case 5:
                            str = "IND_EUR";
                            break;
                        case 6:
                            str = "INT_QITA";
                            break;
                    }
                    break;
                case "预计收益率":
                    switch (ComboBox.SelectedIndex)
                    {
                        case 0:
                            str = "INT_YUJIHEJI";
                            break;
                        case 1:
                            str = "INT_0TO2RATE";
                            break;
                        case 2:
                            str = "INT_2TO3RATE";
                            break;
                        case 3:
                            str = "INT_3TO5RATE";
                            break;
                        case 4:
                            str = "INT_5TO8RATE";
                            break;
                        case 5:
                            str = "INT_8YSRATE";
                            break;
                        case 6:
                            str = "INT_WEIGONGBUBZ";
                            break;
                    }
                    break;
                case "基础资产":
                    switch (ComboBox.SelectedIndex)
                    {
                        case 0:
                            str = "INT_INTDUIXIANGHEJI";
                            break;
                        case 1:
                            str = "INT_GUPIAO";
                            break;
                        case 2:
                            str = "INT_ZHAIQUAN";
                            break;
                        case 3:
                            str = "INT_LILV";
                            break;
                        case 4:
                            str = "INT_PIAOJU";
                            break;
                        case 5:
                            str = "INT_XINDAI";
                            break;
                        case 6:
                            str = "INT_HUILV";
                            break;
                        case 7:
                            str = "INT_SHANGPIN";
                            break;
                        case 8:
                            str = "INT_QITADUIXINAG";
                            break;
                    }
                    break;
            }

            return str;
        }

        /// <summary>
        /// Each call adds another subscription, so calling it twice makes every selection change
        /// query and draw twice.
        /// </summary>
        public void AddEvent()
        {
            this.comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
        }

        /// <summary>
        /// Re-queries and redraws the bar chart whenever the combo selection changes.
        /// </summary>
        void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The old series are cleared before the query, so they are gone even if the query or
            // the draw fails below.
            if (ChartControl.SeriesInfos != null)
            {
                ChartControl.SeriesInfos.Clear();
            }
            // Sets the shared search bar's flag to "bar" before GetBarFilterMode is called on it.
            ScSearchBar.flag = "bar";
            // Any exception from the query, from reading Tables[0] or from drawing is caught and
            // discarded here.
            try
            {
                // When the search bar's caption is "收益到期日", a fixed static name ending in 5 is
                // used. Otherwise GetStaticName picks it from SelctionBox.
                if (ScSearchBar.label.Text == "收益到期日")
                {
                    DataSet Data = DataHelper.QueryData("FSPE_FAXINGSHICHANGINFO", ScSearchBar.GetBarFilterMode(), null, null, null, true, "FSPE_FAXINGSHICHANGINFO5");
                    DarwBar(Data.Tables[0]);
                }
                else
                {
                    DataSet Data = DataHelper.QueryData("FSPE_FAXINGSHICHANGINFO", ScSearchBar.GetBarFilterMode(), null, null, null, true, GetStaticName());
                    DarwBar(Data.Tables[0]);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 清除视图数据
        /// </summary>
        public void ClearViewData()
        {
            // Clearing is skipped when the chart has never been given a table.
            if (ChartControl.DataTable != null)
            {
                ChartControl.DataTable.Clear();
                ChartControl.ClearChart();
            }
        }
    }
}
